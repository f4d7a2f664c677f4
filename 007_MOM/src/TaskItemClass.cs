/*
 * Imports the task item coclass so .NET code can act on a task held by the COM server: close,
 * copy, delete, display, move, print, save and send it, assign it and respond to it, handle its
 * recurrence, and read or write raw properties. DefaultMember makes Subject the member that
 * late-bound callers reach with no name, and ComSourceInterfaces connects __TaskItem events to
 * handlers attached through __TaskItem_Event. Each method is an extern InternalCall with no body
 * here; the runtime forwards it to the matching member of _TaskItem or TaskItem and turns a
 * failure HRESULT into an exception. Copy, Move and StatusReport return untyped IDispatch
 * wrappers, while Assign, Respond and GetRecurrencePattern return typed interfaces.
 */
#pragma warning disable 1591

namespace MOM
{
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Reflection.DefaultMemberAttribute("Subject")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("MOM.__TaskItem\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("C6FF7B01-6005-4810-8FB9-06D813F1FFF6")]
    [System.Runtime.InteropServices.ComImport()]
    public partial class TaskItemClass : _TaskItem, TaskItem, __TaskItem_Event
    {
        /// <summary>
        /// SaveMode is an OlInspectorClose enum, passed as its integer value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809411)]
        public virtual extern void doClose([System.Runtime.InteropServices.InAttribute()] MOM.OlInspectorClose SaveMode);
        
        /// <summary>
        /// Copy returns an IDispatch typed as object, so cast it to the expected item interface
        /// before calling members on it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809412)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object Copy();
        
        /// <summary>
        /// Delete takes no arguments, and failures show up only as exceptions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809413)]
        public virtual extern void Delete();
        
        /// <summary>
        /// Modal is optional; a caller that has no value for it passes System.Type.Missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809414)]
        public virtual extern void Display([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// DestFldr is passed in as a MAPIFolder interface pointer, and the result comes back as an
        /// untyped IDispatch wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809415)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object Move([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] MOM.MAPIFolder DestFldr);
        
        /// <summary>
        /// PrintOut takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809416)]
        public virtual extern void PrintOut();
        
        /// <summary>
        /// Save has no arguments; SaveAs is the variant that takes a path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809417)]
        public virtual extern void Save();
        
        /// <summary>
        /// Path is a required BSTR, while varType is an optional VARIANT that can be left out with
        /// System.Type.Missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809418)]
        public virtual extern void SaveAs([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object varType);
        
        /// <summary>
        /// Assign takes no arguments and returns a MOM.TaskItem interface wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809419)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern MOM.TaskItem Assign();
        
        /// <summary>
        /// CancelResponseState takes no input and returns nothing, so its only effect is on the
        /// task object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809420)]
        public virtual extern void CancelResponseState();
        
        /// <summary>
        /// ClearRecurrencePattern takes no arguments; GetRecurrencePattern, just below, is the way
        /// to read the pattern.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809421)]
        public virtual extern void ClearRecurrencePattern();
        
        /// <summary>
        /// The pattern comes back as a MOM.RecurrencePattern interface wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809422)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern MOM.RecurrencePattern GetRecurrencePattern();
        
        /// <summary>
        /// MarkComplete takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809423)]
        public virtual extern void MarkComplete();
        
        /// <summary>
        /// fNoUI and fAdditionalTextDialog are VARIANTs with no Optional attribute, so both must be
        /// supplied on every call; Response is an enum passed as its integer value, and the result
        /// is a TaskItem interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809424)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern MOM.TaskItem Respond([System.Runtime.InteropServices.InAttribute()] MOM.OlTaskResponse Response, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object fNoUI, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object fAdditionalTextDialog);
        
        /// <summary>
        /// Send takes no arguments, so failures show up only as exceptions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809425)]
        public virtual extern void Send();
        
        /// <summary>
        /// As a COM member, SkipRecurrence's bool result is marshalled as a VARIANT_BOOL by
        /// default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809426)]
        public virtual extern bool SkipRecurrence();
        
        /// <summary>
        /// StatusReport returns an IDispatch typed as object, which needs a cast before use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809427)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object StatusReport();
        
        /// <summary>
        /// ShowCategoriesDialog takes no arguments and returns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809428)]
        public virtual extern void ShowCategoriesDialog();
        
        /// <summary>
        /// C# cannot declare a property that takes an argument, so the Fields property keyed by
        /// PropTag is exposed as this pair of accessor methods; get_Fields returns the value as a
        /// VARIANT converted to object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809430)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object get_Fields([System.Runtime.InteropServices.InAttribute()] int PropTag);
        
        /// <summary>
        /// set_Fields writes Value under the same PropTag; Value is marshalled as a VARIANT, so its
        /// managed type decides the variant type the COM object receives.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809431)]
        public virtual extern void set_Fields([System.Runtime.InteropServices.InAttribute()] int PropTag, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object Value);
        
        /// <summary>
        /// GUID crosses as a BSTR and ID as a VARIANT, both one-way inputs, and the result is a
        /// plain int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809432)]
        public virtual extern int GetIDsFromName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string GUID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object ID);
    }
}
