namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of NoteItemClass: its default interface, with the same IID as _NoteItem,
    /// so that new NoteItem() creates the class.
    /// </summary>
    [ComImport, Guid("5F327C89-7D7A-513B-8469-8790E106EBE1"), CoClass(typeof(NoteItemClass))]
    public interface NoteItem : _NoteItem
    {
    }

    /// <summary>
    /// Default interface of NoteItemClass. Its members are those of NoteItem___v0, which this
    /// version keeps unchanged.
    /// </summary>
    [ComImport, Guid("5F327C89-7D7A-513B-8469-8790E106EBE1"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), DefaultMember("Subject")]
    public interface _NoteItem : NoteItem___v0
    {
    }

    public partial class NoteItemClass
    {
        // The properties of NoteItem___v0, which _NoteItem extends.
        [DispId(1073938458)]
        public virtual extern Redemption.RDOMail m_varRDOmail { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938458)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938458)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(1745027096)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027096)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027095)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027095)] get; }
        [DispId(1745027094)]
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027094)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027093)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027093)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027092)]
        public virtual extern string Body { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027092)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027092)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027091)]
        public virtual extern string Categories { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027091)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027090)]
        public virtual extern OlNoteColor Color { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027090)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027090)] [param: In] set; }
        [DispId(1745027089)]
        public virtual extern DateTime CreationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027089)] get; }
        [DispId(1745027088)]
        public virtual extern string EntryID { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027088)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027087)]
        public virtual extern object GetInspector { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027087)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027086)]
        public virtual extern int Height { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] [param: In] set; }
        [DispId(1745027085)]
        public virtual extern DateTime LastModificationTime { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] get; }
        [DispId(1745027084)]
        public virtual extern int Left { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] [param: In] set; }
        [DispId(1745027083)]
        public virtual extern string MessageClass { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027082)]
        public virtual extern bool Saved { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] get; }
        [DispId(1745027081)]
        public virtual extern int Size { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] get; }
        [DispId(0)]
        public virtual extern string Subject { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1745027080)]
        public virtual extern int Top { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027080)] [param: In] set; }
        [DispId(1745027079)]
        public virtual extern int Width { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] [param: In] set; }
        [DispId(1745027078)]
        public virtual extern Links Links { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027078)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027077)]
        public virtual extern OlDownloadState DownloadState { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] get; }
        [DispId(1745027076)]
        public virtual extern ItemProperties ItemProperties { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027075)]
        public virtual extern OlRemoteStatus MarkForDownload { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027075)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027075)] [param: In] set; }
        [DispId(1745027074)]
        public virtual extern bool IsConflict { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] get; }
        [DispId(1745027073)]
        public virtual extern bool AutoResolvedWinner { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] get; }
        [DispId(1745027072)]
        public virtual extern Conflicts Conflicts { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027109)]
        public virtual extern VBA.Collection CategoriesCollection { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027109)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
