/*
 * Declares a COM-imported interface through which managed code drives an existing note-item
 * object, with one dispatch id per member. The runtime supplies every call, since all members are
 * InternalCall. MarshalAs attributes set how values cross the boundary: strings as BSTRs, objects
 * as interface or IDispatch pointers, and loose arguments as VARIANTs. Properties cover the note's
 * text, categories, colour, window bounds, timestamps and download and conflict state. Methods
 * close, copy, delete, display, move, print and save it, and get_Fields, set_Fields and
 * GetIDsFromName give raw property access by integer tag.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VBA;

namespace MOM
{
    /// <summary>
    /// ComImport means no managed class implements this interface, DefaultMember sends nameless
    /// late-bound access to Subject, and FHidden keeps the type out of type-library browsers. With
    /// no InterfaceType attribute the interface is dual, so the order of declarations fixes the
    /// vtable slot of each accessor and method. Reordering, inserting or removing members shifts
    /// those slots and sends calls to the wrong entry.
    /// </summary>
    [Guid("349508ED-7095-41EC-AC5C-A27C6A77C481")]
    [DefaultMember("Subject")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface NoteItem___v0
    {
        /// <summary>
        /// A read-write slot typed as a Redemption RDOMail. Both accessors pass it as a COM
        /// interface pointer, not IDispatch, so the setter needs an object that implements that
        /// interface.
        /// </summary>
        [DispId(1073938458)]
        Redemption.RDOMail m_varRDOmail
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1073938458)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1073938458)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(1745027096)]
        Application Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027096)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1745027095)]
        OlObjectClass Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027095)]
            get;
        }

        [DispId(1745027094)]
        NameSpace Session
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027094)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Parent comes back as an IDispatch typed object, so callers must cast it or use late
        /// binding to reach the container.
        /// </summary>
        [DispId(1745027093)]
        object Parent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027093)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Body and Categories travel as BSTRs in both directions, and Categories is a single
        /// string. CategoriesCollection, declared last, exposes a VBA.Collection instead.
        /// </summary>
        [DispId(1745027092)]
        string Body
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027092)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027092)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1745027091)]
        string Categories
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027091)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027091)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Takes an OlNoteColor, which runs from 0 (olBlue) to 4 (olWhite) and crosses the boundary
        /// as its integer value.
        /// </summary>
        [DispId(1745027090)]
        OlNoteColor Color
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027090)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027090)]
            [param: In]
            set;
        }

        /// <summary>
        /// CreationTime and LastModificationTime have only getters and are marshalled as COM DATE
        /// values into DateTime.
        /// </summary>
        [DispId(1745027089)]
        DateTime CreationTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027089)]
            get;
        }

        [DispId(1745027088)]
        string EntryID
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027088)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Declared as a property although its name reads like a method, so callers read it without
        /// parentheses and cast the IDispatch object it returns.
        /// </summary>
        [DispId(1745027087)]
        object GetInspector
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027087)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(1745027086)]
        int Height
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027086)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027086)]
            [param: In]
            set;
        }

        [DispId(1745027085)]
        DateTime LastModificationTime
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027085)]
            get;
        }

        [DispId(1745027084)]
        int Left
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027084)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027084)]
            [param: In]
            set;
        }

        [DispId(1745027083)]
        string MessageClass
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027083)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027083)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Saved and Size have getters only, so neither can be assigned through this interface.
        /// </summary>
        [DispId(1745027082)]
        bool Saved
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027082)]
            get;
        }

        [DispId(1745027081)]
        int Size
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027081)]
            get;
        }

        /// <summary>
        /// DispId 0 is the COM default-value id and matches the DefaultMember attribute. Only a
        /// getter is declared, so Subject is read-only here.
        /// </summary>
        [DispId(0)]
        string Subject
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1745027080)]
        int Top
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027080)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027080)]
            [param: In]
            set;
        }

        [DispId(1745027079)]
        int Width
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027079)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027079)]
            [param: In]
            set;
        }

        /// <summary>
        /// SaveMode is an OlInspectorClose: 0 saves, 1 discards, 2 prompts for save.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        void doClose([In] OlInspectorClose SaveMode);

        /// <summary>
        /// Copy and Move both return the resulting item as an IDispatch object. Move needs DestFldr
        /// as a MAPIFolder interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809370)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809371)]
        void Delete();

        /// <summary>
        /// Modal is optional and is sent as a VARIANT, so a C# caller can leave it out entirely.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809372)]
        void Display([In][Optional][MarshalAs(UnmanagedType.Struct)] object Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809373)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In][MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809374)]
        void PrintOut();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809375)]
        void Save();

        /// <summary>
        /// varType is an optional object sent as a VARIANT, so the compiler accepts any boxed value
        /// here, an OlSaveAsType member included.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809376)]
        void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string Path, [In][Optional][MarshalAs(UnmanagedType.Struct)] object varType);

        [DispId(1745027078)]
        Links Links
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027078)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// DownloadState reports 0 for header only and 1 for the full item. MarkForDownload below
        /// reads and writes an OlRemoteStatus from 0 to 4.
        /// </summary>
        [DispId(1745027077)]
        OlDownloadState DownloadState
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027077)]
            get;
        }

        [DispId(1745027076)]
        ItemProperties ItemProperties
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027076)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1745027075)]
        OlRemoteStatus MarkForDownload
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027075)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027075)]
            [param: In]
            set;
        }

        /// <summary>
        /// IsConflict, AutoResolvedWinner and Conflicts have getters only.
        /// </summary>
        [DispId(1745027074)]
        bool IsConflict
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027074)]
            get;
        }

        [DispId(1745027073)]
        bool AutoResolvedWinner
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027073)]
            get;
        }

        [DispId(1745027072)]
        Conflicts Conflicts
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027072)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Raw property access is split into the methods get_Fields and set_Fields rather than a C#
        /// indexed property, so callers call them by name with an integer PropTag. Values in both
        /// directions cross as VARIANTs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809378)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Fields([In] int PropTag);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809379)]
        void set_Fields([In] int PropTag, [In][MarshalAs(UnmanagedType.Struct)] object Value);

        /// <summary>
        /// Takes the GUID as a BSTR and ID as a VARIANT, and returns an int, the same type that
        /// get_Fields and set_Fields accept as PropTag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809380)]
        int GetIDsFromName([In][MarshalAs(UnmanagedType.BStr)] string GUID, [In][MarshalAs(UnmanagedType.Struct)] object ID);

        /// <summary>
        /// Declared last, so its vtable slot follows GetIDsFromName even though its dispatch id is
        /// listed with the properties.
        /// </summary>
        [DispId(1745027109)]
        VBA.Collection CategoriesCollection
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027109)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
