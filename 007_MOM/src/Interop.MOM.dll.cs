/*
 * Declares managed views of COM event contracts: handler delegates plus two dispatch-only
 * interfaces whose sixteen members are reached by DispId. A COM source raises an event by calling
 * IDispatch::Invoke with a DispId. The runtime then routes that call to the member carrying the
 * same DispId on an object that implements the interface. The delegates give managed code handler
 * shapes for the same events. Many members take Cancel by reference in both directions, so a value
 * the handler writes goes back to the caller. Nothing here holds state; every type is a
 * declaration, and the runtime supplies the marshalling.
 */
namespace MOM
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Handler shape for the check-names event. Because the ref bool is marked In and Out, a
    /// handler sees the incoming Cancel value and can hand a changed one back. ComVisible(false)
    /// keeps the delegate out of what COM can see.
    /// </summary>
    [ComVisible(false)]
    public delegate void __AppointmentItem_BeforeCheckNamesEventHandler([In()] [Out()] ref bool Cancel);
    
    /// <summary>
    /// The Read delegates are the only parameterless delegates in the file, so a Read handler
    /// receives nothing and cannot cancel.
    /// </summary>
    [ComVisible(false)]
    public delegate void __AppointmentItem_ReadEventHandler();
    
    [ComVisible(false)]
    public delegate void __AppointmentItem_SendEventHandler([In()] [Out()] ref bool Cancel);
    
    [ComVisible(false)]
    public delegate void __AppointmentItem_onCloseEventHandler([In()] [Out()] ref bool Cancel);
    
    [ComVisible(false)]
    public delegate void __AppointmentItem_onOpenEventHandler([In()] [Out()] ref bool Cancel);
    
    [ComVisible(false)]
    public delegate void __AppointmentItem_onWriteEventHandler([In()] [Out()] ref bool Cancel);
    
    /// <summary>
    /// COM finds this contract by the Guid, so changing it stops the source's events from reaching
    /// an implementation. InterfaceIsIDispatch makes every call go through IDispatch::Invoke rather
    /// than a custom vtable. FNonExtensible limits the dispatch surface to the members listed here.
    /// </summary>
    [ComImport()]
    [Guid("BCF9050A-3E27-4102-9BE6-3896969A6200")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface __ContactItem
    {
        
        /// <summary>
        /// Dispatch matches calls by DispId, not by name or declaration order, so renumbering a
        /// member sends the event to the wrong method. Example: an Invoke with DispId 1 lands here
        /// whatever the member is called.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onOpen([In()] [Out()] ref bool Cancel);
        
        /// <summary>
        /// Action and Response cross as raw IDispatch pointers and are typed as object. A handler
        /// must therefore use late binding or a cast to read them, and it may replace either one
        /// through the ref.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CustomAction([In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In()] [Out()] ref bool Cancel);
        
        /// <summary>
        /// The name arrives as a BSTR converted to a managed string. Because it is passed by ref,
        /// any reassignment is marshalled back to the caller.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CustomPropertyChange([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Name);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Forward([In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In()] [Out()] ref bool Cancel);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onClose([In()] [Out()] ref bool Cancel);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PropertyChange([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Name);
        
        /// <summary>
        /// Read takes no arguments, matching the parameterless Read delegates.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Read();
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Reply([In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In()] [Out()] ref bool Cancel);
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ReplyAll([In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In()] [Out()] ref bool Cancel);
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Send([In()] [Out()] ref bool Cancel);
        
        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onWrite([In()] [Out()] ref bool Cancel);
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BeforeCheckNames([In()] [Out()] ref bool Cancel);
        
        /// <summary>
        /// Unlike the object parameters, Attachment is marshalled as a typed interface pointer, so
        /// the runtime obtains that specific interface instead of plain IDispatch.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AttachmentAdd([In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);
        
        [DispId(14)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AttachmentRead([In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);
        
        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BeforeAttachmentSave([In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment, [In()] [Out()] ref bool Cancel);
        
        /// <summary>
        /// The item about to be deleted comes as an IDispatch object. Setting Cancel to true is
        /// returned to the caller through the In/Out ref.
        /// </summary>
        [DispId(16)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BeforeDelete([In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In()] [Out()] ref bool Cancel);
    }
    
    /// <summary>
    /// The __ContactItem delegates mirror interface members with identical parameters:
    /// BeforeCheckNames (DispId 12), Read (7), Send (10), onClose (5), onOpen (1) and onWrite (11).
    /// A signature change on one side must be made on the other.
    /// </summary>
    [ComVisible(false)]
    public delegate void __ContactItem_BeforeCheckNamesEventHandler([In()] [Out()] ref bool Cancel);
    
    [ComVisible(false)]
    public delegate void __ContactItem_ReadEventHandler();
    
    [ComVisible(false)]
    public delegate void __ContactItem_SendEventHandler([In()] [Out()] ref bool Cancel);
    
    [ComVisible(false)]
    public delegate void __ContactItem_onCloseEventHandler([In()] [Out()] ref bool Cancel);
    
    [ComVisible(false)]
    public delegate void __ContactItem_onOpenEventHandler([In()] [Out()] ref bool Cancel);
    
    [ComVisible(false)]
    public delegate void __ContactItem_onWriteEventHandler([In()] [Out()] ref bool Cancel);
    
    /// <summary>
    /// Member names, DispIds 1 through 16 and parameter marshalling are the same as in
    /// __ContactItem. Only the Guid differs, and the Guid decides which source the contract binds
    /// to.
    /// </summary>
    [ComImport()]
    [Guid("CDCEA339-290E-422A-BA18-E4A5FAB5E6FF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface __DistListItem
    {
        
        /// <summary>
        /// Same rule as the other interface: DispId 1 must stay on onOpen for the source's first
        /// event to arrive here.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onOpen([In()] [Out()] ref bool Cancel);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CustomAction([In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Action, [In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In()] [Out()] ref bool Cancel);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CustomPropertyChange([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Name);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Forward([In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Forward, [In()] [Out()] ref bool Cancel);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onClose([In()] [Out()] ref bool Cancel);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void PropertyChange([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Name);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Read();
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Reply([In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In()] [Out()] ref bool Cancel);
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ReplyAll([In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Response, [In()] [Out()] ref bool Cancel);
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Send([In()] [Out()] ref bool Cancel);
        
        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onWrite([In()] [Out()] ref bool Cancel);
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BeforeCheckNames([In()] [Out()] ref bool Cancel);
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AttachmentAdd([In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);
        
        [DispId(14)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AttachmentRead([In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment);
        
        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BeforeAttachmentSave([In()] [Out()] [MarshalAs(UnmanagedType.Interface)] ref Attachment Attachment, [In()] [Out()] ref bool Cancel);
        
        /// <summary>
        /// Highest DispId in this contract. A member the source raises with a DispId not declared
        /// here has no target.
        /// </summary>
        [DispId(16)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BeforeDelete([In()] [Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object Item, [In()] [Out()] ref bool Cancel);
    }
    
    /// <summary>
    /// The __DistListItem delegates follow the same pattern, taking Cancel by ref in both
    /// directions so a handler can veto the operation.
    /// </summary>
    [ComVisible(false)]
    public delegate void __DistListItem_BeforeCheckNamesEventHandler([In()] [Out()] ref bool Cancel);
    
    /// <summary>
    /// Parameterless, paired with Read at DispId 7.
    /// </summary>
    [ComVisible(false)]
    public delegate void __DistListItem_ReadEventHandler();
    
    [ComVisible(false)]
    public delegate void __DistListItem_SendEventHandler([In()] [Out()] ref bool Cancel);
    
    /// <summary>
    /// Matches onClose at DispId 5; setting Cancel to true flows back through the In/Out ref.
    /// </summary>
    [ComVisible(false)]
    public delegate void __DistListItem_onCloseEventHandler([In()] [Out()] ref bool Cancel);
}
