namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ItemsClass: its default interface and event interface, with the same
    /// IID as _Items, so that new Items() creates the class.
    /// </summary>
    [ComImport, Guid("395B7151-DE92-4198-8C21-360FBFA4EF60"), CoClass(typeof(ItemsClass))]
    public interface Items : _Items, __Items_Event
    {
    }

    /// <summary>
    /// Event side of the __Items source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __Items_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __Items_Event
    {
    }

    [ComVisible(false)]
    public delegate void __Items_ItemAddEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Item);

    [ComVisible(false)]
    public delegate void __Items_ItemChangeEventHandler([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object Item);

    public partial class ItemsClass
    {
        // The properties of Items___v1, which _Items extends.
        [DispId(0x40030007)]
        public virtual extern short i { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40030007)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40030007)] set; }
        [DispId(0x4003000A)]
        public virtual extern bool isOK { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4003000A)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x4003000A)] set; }
        [DispId(0x68030007)]
        public virtual extern Application Application { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007)] get; }
        [DispId(0x68030006)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006)] get; }
        [DispId(0x68030005)]
        public virtual extern NameSpace Session { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030005)] get; }
        [DispId(0x68030004)]
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030004)] get; }
        [DispId(0x68030003)]
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030003)] get; }
        [DispId(0x68030002)]
        public virtual extern object RawTable { [return: MarshalAs(UnmanagedType.Struct)] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030002)] get; }
        [DispId(0x68030001)]
        public virtual extern bool IncludeRecurrences { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030001)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030001)] set; }
    }
}
