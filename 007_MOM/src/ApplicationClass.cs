/*
 * Wraps the creatable COM application coclass, where every method forwards through the runtime to
 * the COM object. Most methods return late-bound IDispatch objects that callers cast to the
 * interface they expect, while GetNamespace, AdvancedSearch and MyItems return typed interfaces.
 * The class also implements __Application_Event, so handlers attached through it are wired to the
 * COM source interface named in ComSourceInterfaces.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A08B2973-D555-4991-A89E-14369CD58206")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [ComSourceInterfaces("MOM.__Application\0\0")]
    public partial class ApplicationClass : _Application, Application, __Application_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x6003000f)]
        public virtual extern object ActiveExplorer();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x60030010)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object ActiveInspector();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x60030011)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object CreateItem([In, MarshalAs(UnmanagedType.I4)] OlItemType ItemType);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x60030012)]
        public virtual extern object CreateItemFromTemplate([In, MarshalAs(UnmanagedType.BStr)] string TemplatePath, [In, MarshalAs(UnmanagedType.Struct), Optional] object InFolder);
        [DispId(0x60030013)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object CreateObject([MarshalAs(UnmanagedType.BStr), In] string ObjectName);
        [DispId(0x60030014)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern NameSpace GetNamespace([MarshalAs(UnmanagedType.BStr), In] string strType);
        [DispId(0x60030015)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Quit();
        [DispId(0x60030016)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object ActiveWindow();
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x60030017)]
        public virtual extern object CopyFile([In, MarshalAs(UnmanagedType.BStr)] string FilePath, [MarshalAs(UnmanagedType.BStr), In] string DestFolderPath);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x60030018)]
        public virtual extern Search AdvancedSearch([MarshalAs(UnmanagedType.BStr), In] string Scope, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Filter, [Optional, MarshalAs(UnmanagedType.Struct), In] object SearchSubFolders, [MarshalAs(UnmanagedType.Struct), In, Optional] object Tag);
        [DispId(0x60030019)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsSearchSynchronous([In, MarshalAs(UnmanagedType.BStr)] string LookInFolders);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x6003001a)]
        public virtual extern void GetNewNickNames([MarshalAs(UnmanagedType.Struct), In] object pvar);
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x6003001e)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Items MyItems();
    }
}
