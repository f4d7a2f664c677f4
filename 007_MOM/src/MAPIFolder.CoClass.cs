namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of MAPIFolderClass: its default interface, with the same IID as
    /// _MAPIFolder, so that new MAPIFolder() creates the class.
    /// </summary>
    [ComImport, Guid("15574803-C6CE-4A11-96E8-5AE35FE19967"), CoClass(typeof(MAPIFolderClass))]
    public interface MAPIFolder : _MAPIFolder
    {
    }

    public partial class MAPIFolderClass
    {
        // The properties of MAPIFolder___v0, which _MAPIFolder extends.
        [DispId(1073938460)]
        public virtual extern Redemption.RDOFolder m_varRDOfolder { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1073938460)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1073938460)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }
        [DispId(1745027098)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027098)] get; }
        [DispId(1745027097)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027097)] get; }
        [DispId(1745027096)]
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027096)] get; }
        [DispId(1745027095)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1745027095)] get; }
        [DispId(1745027094)]
        public virtual extern OlItemType DefaultItemType { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027094)] get; }
        [DispId(1745027093)]
        public virtual extern string DefaultMessageClass { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027093)] get; }
        [DispId(1745027092)]
        public virtual extern string Description { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027092)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027092)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027091)]
        public virtual extern string EntryID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027091)] get; }
        [DispId(1745027090)]
        public virtual extern Folders Folders { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027090)] get; }
        [DispId(1745027089)]
        public virtual extern Items Items { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027089)] get; }
        [DispId(0)]
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(0)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027088)]
        public virtual extern string StoreID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027088)] get; }
        [DispId(1745027087)]
        public virtual extern int UnReadItemCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027087)] get; }
        [DispId(1745027086)]
        public virtual extern object UserPermissions { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1745027086)] get; }
        [DispId(1745027085)]
        public virtual extern bool WebViewOn { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] [param: In] set; }
        [DispId(1745027084)]
        public virtual extern string WebViewURL { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027084)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027083)]
        public virtual extern bool WebViewAllowNavigation { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] [param: In] set; }
        [DispId(1745027082)]
        public virtual extern string AddressBookName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027082)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027081)]
        public virtual extern bool ShowAsOutlookAB { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027081)] [param: In] set; }
        [DispId(1745027080)]
        public virtual extern string FolderPath { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027080)] get; }
        [DispId(1745027079)]
        public virtual extern bool InAppFolderSyncObject { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] [param: In] set; }
        [DispId(1745027078)]
        public virtual extern View CurrentView { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027078)] get; }
        [DispId(1745027077)]
        public virtual extern bool CustomViewsOnly { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] [param: In] set; }
        [DispId(1745027076)]
        public virtual extern object Views { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1745027076)] get; }
        [DispId(1745027075)]
        public virtual extern Redemption.RDOFolder MAPIOBJECT { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027075)] get; }
        [DispId(1745027074)]
        public virtual extern string FullFolderPath { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027074)] get; }
        [DispId(1745027073)]
        public virtual extern bool IsSharePointFolder { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] get; }
        [DispId(1745027072)]
        public virtual extern OlShowItemCount ShowItemCount { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] [param: In] set; }
    }
}
