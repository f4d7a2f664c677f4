#pragma warning disable 1591

namespace MOM
{
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("B1CC6FED-E9BD-41AA-A0B7-E5FC79B6810C")]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Reflection.DefaultMemberAttribute("Subject")]
    [global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("MOM.__AppointmentItem\0\0")]
    public partial class AppointmentItemClass : global::MOM._AppointmentItem, global::MOM.AppointmentItem, global::MOM.__AppointmentItem_Event {
        
        /// <summary>
        /// Closes the item's inspector; SaveMode is an OlInspectorClose value that the COM side
        /// uses to decide how pending changes are handled.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809413)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void doClose([global::System.Runtime.InteropServices.InAttribute()] global::MOM.OlInspectorClose SaveMode) ;
        
        /// <summary>
        /// The result is marshaled as a raw IDispatch and returned as object, so callers must cast
        /// it to the interface they expect before using it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809414)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object Copy() ;
        
        /// <summary>
        /// The call goes straight to the COM object, so any managed reference to this wrapper
        /// should not be used for item operations afterwards.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809415)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Delete() ;
        
        /// <summary>
        /// Modal is marshaled as a VARIANT; when a C# caller omits it, Type.Missing is passed and
        /// arrives as a "parameter not found" value, letting the COM side apply its own default.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809416)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Display([global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal) ;
        
        /// <summary>
        /// DestFldr is passed as a COM interface pointer. The moved item comes back as an untyped
        /// IDispatch object that needs a cast, and the existing reference should not be assumed to
        /// track the moved item.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809417)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object Move([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::MOM.MAPIFolder DestFldr) ;
        
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809418)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PrintOut() ;
        
        /// <summary>
        /// Persists the item's current state through the COM object; edits made through the other
        /// members are not stored until this or SaveAs runs.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809419)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Save() ;
        
        /// <summary>
        /// Path is marshaled as a BSTR, and the optional varType follows the same VARIANT rules as
        /// Display's Modal, so leaving it out defers the format choice to the COM side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809420)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveAs([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object varType) ;
        
        /// <summary>
        /// Removes recurrence on the COM object; it pairs with GetRecurrencePattern, which returns
        /// the pattern interface used to read or set recurrence.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809421)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ClearRecurrencePattern() ;
        
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809422)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MOM.MailItem ForwardAsVcal() ;
        
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809423)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MOM.RecurrencePattern GetRecurrencePattern() ;
        
        /// <summary>
        /// Response is an OlMeetingResponse value, and fNoUI and fAdditionalTextDialog are optional
        /// VARIANT flags. When a flag is omitted, Type.Missing is sent and the COM side uses its
        /// default. The returned MeetingItem can then be sent or edited separately.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809424)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::MOM.MeetingItem Respond([global::System.Runtime.InteropServices.InAttribute()] global::MOM.OlMeetingResponse Response, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object fNoUI, [global::System.Runtime.InteropServices.InAttribute(), global::System.Runtime.InteropServices.OptionalAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object fAdditionalTextDialog) ;
        
        /// <summary>
        /// This is an explicit interface implementation, so Send can only be called through a
        /// reference typed as _AppointmentItem, not through an AppointmentItemClass variable.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809425)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void global::MOM._AppointmentItem.Send() ;
        
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809426)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ShowCategoriesDialog() ;
        
        /// <summary>
        /// Reads a property addressed by the integer PropTag. The value comes back as a VARIANT
        /// converted to object, so its runtime type depends on the property.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809428)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object get_Fields([global::System.Runtime.InteropServices.In()] int PropTag) ;
        
        /// <summary>
        /// Writes the property named by PropTag; Value is marshaled as a VARIANT, so it must be a
        /// type that can be converted to one, or the interop call fails.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809429)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_Fields([global::System.Runtime.InteropServices.In()] int PropTag, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Value) ;
        
        /// <summary>
        /// GUID is sent as a BSTR and ID as a VARIANT; the returned int is meant for use as the
        /// PropTag argument of get_Fields and set_Fields.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809430)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int GetIDsFromName([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object ID) ;
        
        /// <summary>
        /// Returns the same item as a Redemption RDOAppointmentItem interface pointer, letting
        /// callers switch to that library's object model for this item.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1610809433)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern global::Redemption.RDOAppointmentItem GetRDO() ;
    }
}
