/*
 * Hands out one shared Settings instance, created lazily on the first read of Value under a lock.
 */
namespace TeamServer.Classes.Factory.Properties {
    
    
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings m_Value ;
        private static object m_SyncObject = new object ();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static Settings Value 
        {
          get 
          {
            // Once the instance exists, this check skips the lock.
            if ((m_Value == null))
            {
                System.Threading.Monitor.Enter(m_SyncObject);
                try
                {
                    // Checked again because another thread may have created the instance while
                    // this one waited at Enter.
                    if ((m_Value == null))
                    {
                        m_Value = new Settings ();
                    }
                }
                finally
                {
                    // Runs even if the constructor throws, so the lock is always released.
                    System.Threading.Monitor.Exit(m_SyncObject);
                }
            }
            return m_Value;
          }
        }

        public Settings()
        {
        }
    }
}
