/*
 * Declares the COM task-item interface, extending TaskItem with item actions, recurrence handling
 * and raw field access by integer property tag. The runtime forwards every call to the underlying
 * COM object. Results typed object come back as late-bound IDispatch references, and parameters
 * typed object cross as VARIANTs.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using Redemption;
    using VBA;

    /// <summary>
    /// With no InterfaceType attribute the interface is treated as dual, so calls bind through
    /// vtable slots in declaration order; moving or removing a member would shift every later slot.
    /// DefaultMember makes Subject the member that default late-bound access resolves to.
    /// </summary>
    [TypeLibType((short) 0x10d0)]
    [DefaultMember("Subject")]
    [Guid("519855FF-80F9-469E-8478-370C790B1CFA")]
    [ComImport]
    public interface _TaskItem : TaskItem
    {
        [DispId(0x60030043)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void doClose([In] OlInspectorClose SaveMode);
        [DispId(0x60030044)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030045)]
        void Delete();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030046)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        [DispId(0x60030047), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        [DispId(0x60030048)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PrintOut();
        [DispId(0x60030049), MethodImpl(MethodImplOptions.InternalCall)]
        void Save();
        [DispId(0x6003004a), MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAs([In, MarshalAs(UnmanagedType.BStr)] string Path, [In, Optional, MarshalAs(UnmanagedType.Struct)] object varType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem Assign();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004c)]
        void CancelResponseState();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004d)]
        void ClearRecurrencePattern();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RecurrencePattern GetRecurrencePattern();
        [DispId(0x6003004f), MethodImpl(MethodImplOptions.InternalCall)]
        void MarkComplete();
        /// <summary>
        /// Unlike Modal in Display, fNoUI and fAdditionalTextDialog are not optional, so callers
        /// must supply both as boxed values.
        /// </summary>
        [DispId(0x60030050), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TaskItem Respond([In] OlTaskResponse Response, [In, MarshalAs(UnmanagedType.Struct)] object fNoUI, [In, MarshalAs(UnmanagedType.Struct)] object fAdditionalTextDialog);
        [DispId(0x60030051), MethodImpl(MethodImplOptions.InternalCall)]
        void Send();
        /// <summary>
        /// The bool result uses default COM interop marshaling, which reads a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030052)]
        bool SkipRecurrence();
        [DispId(0x60030053), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object StatusReport();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030054)]
        void ShowCategoriesDialog();
        /// <summary>
        /// get_Fields and set_Fields are the getter and setter of a Fields value indexed by an int
        /// property tag; the value crosses as a VARIANT in both directions.
        /// </summary>
        [DispId(0x60030056), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Fields([In] int PropTag);
        [DispId(0x60030057), MethodImpl(MethodImplOptions.InternalCall)]
        void set_Fields([In] int PropTag, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030058)]
        int GetIDsFromName([In, MarshalAs(UnmanagedType.BStr)] string GUID, [In, MarshalAs(UnmanagedType.Struct)] object ID);
    }
}
