/*
 * Declares the runtime-callable class for a COM journal item. Each method is extern with
 * InternalCall, so the runtime forwards the call to the COM object by the listed DispId and no
 * managed body runs. ClassInterfaceType.None means no class interface is generated, so the object
 * is reached through the interfaces it implements. ComSourceInterfaces names the event interface
 * the COM object raises, and DefaultMember names Subject as the default member. DispIds and
 * marshalling attributes must match the COM type, or calls reach the wrong member or get garbled
 * arguments.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("22DD6F59-655F-4DCD-BB2F-35AA4550B6E6"), DefaultMember("Subject"), ComSourceInterfaces("MOM.__JournalItem\0\0")]
    public partial class JournalItemClass : _JournalItem, JournalItem, __JournalItem_Event
    {
        /// <summary>
        /// SaveMode crosses as its enum's underlying integer.
        /// </summary>
        [DispId(0x6003002E)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void doClose([In] OlInspectorClose SaveMode);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003002F)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030030)]
        public virtual extern void Delete();

        /// <summary>
        /// Modal is an optional VARIANT; if a C# caller omits it, Type.Missing is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030031)]
        public virtual extern void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// DestFldr goes as a typed interface pointer, but the moved item comes back only as
        /// IDispatch, so the caller must cast it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030032)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Move([In, MarshalAs(UnmanagedType.Interface)] MOM.MAPIFolder DestFldr);

        [DispId(0x60030033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PrintOut();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030034)]
        public virtual extern void Save();

        [DispId(0x60030035)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object varType);

        /// <summary>
        /// Forward, Reply and ReplyAll return typed MOM.MailItem pointers rather than IDispatch.
        /// </summary>
        [DispId(0x60030036)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern MOM.MailItem Forward();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030037)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MOM.MailItem Reply();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030038)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern MOM.MailItem ReplyAll();

        [DispId(0x60030039)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartTimer();

        [DispId(0x6003003A)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StopTimer();

        [DispId(0x6003003B)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ShowCategoriesDialog();

        /// <summary>
        /// get_Fields and set_Fields form the accessor pair of an indexed property keyed by the
        /// integer PropTag, written out as methods; values cross as VARIANTs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x6003003D), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object get_Fields([In] int PropTag);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003E)]
        public virtual extern void set_Fields([In] int PropTag, [In, MarshalAs(UnmanagedType.Struct)] object Value);

        /// <summary>
        /// GUID crosses as a BSTR and ID as a VARIANT, and the result is a plain int.
        /// </summary>
        [DispId(0x6003003F)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetIDsFromName([In, MarshalAs(UnmanagedType.BStr)] string GUID, [In, MarshalAs(UnmanagedType.Struct)] object ID);
    }
}
