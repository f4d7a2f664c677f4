/*
 * Declares a COM interface that the runtime binds to an existing COM object, so no member here has
 * a managed body and every call goes through the runtime's COM stubs. The interface reads related
 * objects such as the session, the window collections, the reminders and add-ins, and plain text
 * values. It also creates items and objects, runs searches, copies files and quits. Each failed
 * HRESULT from the object surfaces as a COMException, because no member sets PreserveSig.
 */
namespace MOM
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The Guid is the interface ID the runtime asks the object for. Without an InterfaceType
    /// attribute, a ComImport interface is treated as dual, so early-bound calls use vtable slots
    /// in declaration order. Reordering, adding or removing members here would send calls to the
    /// wrong slots. FDispatchable also allows late-bound calls through IDispatch by DispId.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("2F634ECE-999D-4D8C-9CF7-61F7160BD0F0")]
    [ComImport]
    public interface Application___v0
    {
        /// <summary>
        /// The DispId must match the one in the object's type library for late binding to reach
        /// this property. The returned interface pointer is wrapped in a runtime callable wrapper.
        /// </summary>
        [DispId(1745027086)]
        Application Application { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027086)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// No MarshalAs is given here, so the enum crosses as its underlying 32-bit integer.
        /// </summary>
        [DispId(1745027085)]
        OlObjectClass Class { [DispId(1745027085)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(1745027084)]
        NameSpace Session { [DispId(1745027084)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Parent comes back typed only as IDispatch, so callers must cast it or call it
        /// late-bound.
        /// </summary>
        [DispId(1745027083)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027083)] get; }
        [DispId(1745027082)]
        Assistant Assistant { [DispId(1745027082)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// The BSTR the object returns is copied into a managed string.
        /// </summary>
        [DispId(1745027081)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027081)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(1745027080)]
        string Version { [DispId(1745027080)][return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809359)]
        object ActiveExplorer();
        [DispId(1610809360), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActiveInspector();
        /// <summary>
        /// The enum argument is passed as a 32-bit integer. The result is a plain IDispatch object
        /// that callers cast to the interface they expect.
        /// </summary>
        [DispId(1610809361)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object CreateItem([In, MarshalAs(UnmanagedType.I4)] OlItemType ItemType);
        /// <summary>
        /// The optional parameter marshals as a VARIANT, so callers who omit it pass Type.Missing
        /// rather than null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1610809362)]
        object CreateItemFromTemplate([In, MarshalAs(UnmanagedType.BStr)] string TemplatePath, [Optional, In, MarshalAs(UnmanagedType.Struct)] object InFolder);
        /// <summary>
        /// The name is passed as a BSTR, and the new object comes back only as IDispatch.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809363)]
        object CreateObject([In, MarshalAs(UnmanagedType.BStr)] string ObjectName);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809364)]
        NameSpace GetNamespace([MarshalAs(UnmanagedType.BStr), In] string strType);
        /// <summary>
        /// The call gives no result. A failure comes back only as a thrown COMException.
        /// </summary>
        [DispId(1610809365), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Quit();
        [DispId(1745027079)]
        COMAddIns COMAddIns { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027079)] get; }
        [DispId(1745027078)]
        Explorers Explorers { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027078)] get; }
        [DispId(1745027077)]
        Inspectors Inspectors { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027077)] get; }
        [DispId(1745027076)]
        LanguageSettings LanguageSettings { [DispId(1745027076), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027075)]
        string ProductCode { [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027075)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(1745027074)]
        AnswerWizard AnswerWizard { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027074)] get; }
        /// <summary>
        /// The getter and setter share one DispId, and both marshal the enum as a 32-bit integer.
        /// </summary>
        [DispId(1745027073)]
        MsoFeatureInstall FeatureInstall { [return: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027073)] get; [param: In, MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027073)] set; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809366)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActiveWindow();
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1610809367), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object CopyFile([MarshalAs(UnmanagedType.BStr), In] string FilePath, [MarshalAs(UnmanagedType.BStr), In] string DestFolderPath);
        /// <summary>
        /// Each of the three optional VARIANT arguments can be left as Type.Missing. The Search
        /// interface is returned typed rather than as IDispatch.
        /// </summary>
        [DispId(1610809368), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Search AdvancedSearch([In, MarshalAs(UnmanagedType.BStr)] string Scope, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Filter, [Optional, MarshalAs(UnmanagedType.Struct), In] object SearchSubFolders, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Tag);
        /// <summary>
        /// With no MarshalAs, a bool in a COM interface marshals as VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809369)]
        bool IsSearchSynchronous([In, MarshalAs(UnmanagedType.BStr)] string LookInFolders);
        /// <summary>
        /// The argument is passed in as a VARIANT, and nothing is returned.
        /// </summary>
        [DispId(1610809370)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetNewNickNames([MarshalAs(UnmanagedType.Struct), In] object pvar);
        [DispId(1745027072)]
        Reminders Reminders { [return: MarshalAs(UnmanagedType.Interface)] [DispId(1745027072)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(1610809374)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        Items MyItems();
        /// <summary>
        /// This property and the one below have both a getter and a setter, each bound to the same
        /// DispId.
        /// </summary>
        [DispId(1745027103)]
        string LogLocation { [DispId(1745027103)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [DispId(1745027103)] set; }
        /// <summary>
        /// The int crosses unchanged as a 32-bit value, so it needs no MarshalAs.
        /// </summary>
        [DispId(1745027104)]
        int LogSize { [DispId(1745027104)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [param: In] [DispId(1745027104)][MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    }
}
