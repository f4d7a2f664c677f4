namespace TeamServer.ClientAdapters.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings m_Value;
        
        private static object m_SyncObject = new object();
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static Settings Value {
			get {
				if (m_Value == null) {
					global::System.Threading.Monitor.Enter(m_SyncObject);
					try {
						if (m_Value == null) {
							m_Value = new Settings();
						}
					}
					finally {
						global::System.Threading.Monitor.Exit(m_SyncObject);
					}
				}
				return m_Value;
			}
		}
    }
}
