/*
 * Provides one shared application-settings object based on ApplicationSettingsBase. The object is
 * created lazily the first time Value is read.
 */
namespace TeamServer.Client.SDK.Properties
{
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static Settings m_Value;
        private static object m_SyncObject = new object();

        [System.Diagnostics.DebuggerNonUserCode]
        public static Settings Value
        {
            get
            {
                // The outer test skips the lock once the instance exists. The inner test stops two
                // threads that both saw null from each creating an instance.
                if (m_Value == null)
                {
                    lock (m_SyncObject)
                    {
                        if (m_Value == null)
                        {
                            m_Value = new Settings();
                        }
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
