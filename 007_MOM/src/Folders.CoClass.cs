namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of FoldersClass: its default interface and event interface, with the same
    /// IID as _Folders, so that new Folders() creates the class.
    /// </summary>
    [ComImport, Guid("BFE638AA-8146-4078-9137-5BAC2FCC7F90"), CoClass(typeof(FoldersClass))]
    public interface Folders : _Folders, __Folders_Event
    {
    }

    public partial interface _Folders
    {
        int Count { get; }
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    /// <summary>
    /// Event side of the __Folders source interface; OutlookProvider forwards these events.
    /// </summary>
    [ComEventInterface(typeof(__Folders), typeof(__Folders_EventProvider)), ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __Folders_Event
    {
        event __Folders_FolderAddEventHandler FolderAdd;
        event __Folders_FolderChangeEventHandler FolderChange;
        event __Folders_FolderRemoveEventHandler FolderRemove;
    }

    [ComVisible(false)]
    public delegate void __Folders_FolderAddEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref MAPIFolder Folder);

    [ComVisible(false)]
    public delegate void __Folders_FolderChangeEventHandler([In, Out, MarshalAs(UnmanagedType.Interface)] ref MAPIFolder Folder);

    public partial class FoldersClass
    {
        // The properties _Folders declares for OutlookProvider.
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern event __Folders_FolderAddEventHandler FolderAdd;
        public virtual extern event __Folders_FolderChangeEventHandler FolderChange;
        public virtual extern event __Folders_FolderRemoveEventHandler FolderRemove;
    }

    /// <summary>
    /// The provider's add_/remove_ methods carry the connection-point work; these route the
    /// interface's events to them.
    /// </summary>
    internal sealed partial class __Folders_EventProvider
    {
        event __Folders_FolderAddEventHandler __Folders_Event.FolderAdd { add { add_FolderAdd(value); } remove { remove_FolderAdd(value); } }
        event __Folders_FolderChangeEventHandler __Folders_Event.FolderChange { add { add_FolderChange(value); } remove { remove_FolderChange(value); } }
        event __Folders_FolderRemoveEventHandler __Folders_Event.FolderRemove { add { add_FolderRemove(value); } remove { remove_FolderRemove(value); } }
    }
}
