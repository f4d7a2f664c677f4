/*
 * Receives the OptionsPagesAdd callback from a COM event source and passes both ref arguments on
 * to the stored delegate; the internal constructor clears the delegate and the cookie.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace MOM
{
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class __NameSpace_SinkHelper : __NameSpace
    {
        public __NameSpace_OptionsPagesAddEventHandler m_OptionsPagesAddDelegate;

        public int m_dwCookie;

        /// <summary>
        /// Does nothing while the delegate is null; otherwise changes the handler makes to either
        /// ref argument flow back to the caller.
        /// </summary>
        public void OptionsPagesAdd(ref PropertyPages Pages, ref MAPIFolder Folder)
        {
            if (this.m_OptionsPagesAddDelegate != null)
            {
                this.m_OptionsPagesAddDelegate(ref Pages, ref Folder);
                return;
            }
        }

        internal __NameSpace_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OptionsPagesAddDelegate = null;
        }
    }
}
