namespace MOM
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ApplicationClass: its default interface and event interface, with the
    /// same IID as _Application, so that new Application() creates the class.
    /// </summary>
    [ComImport, Guid("D368AEB5-0398-4127-A412-8D8E3E54B68D"), CoClass(typeof(ApplicationClass))]
    public interface Application : _Application, __Application_Event
    {
    }

    /// <summary>
    /// Event side of the __Application source interface, empty like __PostItem_Event: nothing here
    /// subscribes to these events; __Application_EventProvider and the sink helper keep the plumbing.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface __Application_Event
    {
    }

    public partial class ApplicationClass
    {
        // The properties of Application___v2, which _Application extends.
        [DispId(1745027086)]
        public virtual extern Application Application { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027086)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027085)]
        public virtual extern OlObjectClass Class { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027085)] get; }
        [DispId(1745027084)]
        public virtual extern NameSpace Session { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027084)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027083)]
        public virtual extern object Parent { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027083)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        [DispId(1745027082)]
        public virtual extern Assistant Assistant { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027082)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027081)]
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027081)] get; }
        [DispId(1745027080)]
        public virtual extern string Version { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027080)] get; }
        [DispId(1745027079)]
        public virtual extern COMAddIns COMAddIns { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027079)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027078)]
        public virtual extern Explorers Explorers { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027078)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027077)]
        public virtual extern Inspectors Inspectors { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027077)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027076)]
        public virtual extern LanguageSettings LanguageSettings { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027076)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027075)]
        public virtual extern string ProductCode { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1745027075)] get; }
        [DispId(1745027074)]
        public virtual extern AnswerWizard AnswerWizard { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027074)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027073)]
        public virtual extern MsoFeatureInstall FeatureInstall { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] [return: MarshalAs(UnmanagedType.I4)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027073)] [param: In] [param: MarshalAs(UnmanagedType.I4)] set; }
        [DispId(1745027072)]
        public virtual extern Reminders Reminders { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027072)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1745027103)]
        public virtual extern string LogLocation { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027103)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027103)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1745027104)]
        public virtual extern int LogSize { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027104)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1745027104)] [param: In] set; }
    }
}
