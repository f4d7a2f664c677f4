/*
 * Attaches a PST data file to the default Outlook profile through COM interop and gives its root
 * folder a display name. It starts Outlook, logs on to MAPI, adds the store, finds it among the
 * profile's stores by file path, renames its root folder, then logs off and releases each COM
 * object.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office;
using Microsoft.Office.Interop;
using Microsoft.Office.Interop.Outlook;
using System.Security.Principal;
using Outlook = Microsoft.Office.Interop.Outlook;







namespace OutlookNativeProvider
{
    public class PSTManage
    {
        public static void AddStore(string PSTpath, string PSTName)
        {
            Outlook.Application ol = new Outlook.Application();

            Outlook.NameSpace ns = ol.GetNamespace("MAPI");

            // Missing.Value picks the default profile; the two false arguments show no logon
            // dialog and ask for no new session.
            ns.Logon(Missing.Value, Missing.Value, false, false);

            ns.AddStore(PSTpath);

            try
            {
                // The newly attached store is found by matching its file path, and its root
                // folder is renamed.
                Outlook.MAPIFolder store = null;
                foreach (Outlook.Store s in ns.Stores)
                {
                    if (string.Equals(s.FilePath, PSTpath, System.StringComparison.OrdinalIgnoreCase))
                    {
                        store = s.GetRootFolder();
                        break;
                    }
                }
                // If no store's path matches PSTpath, the root folder stays null and the rename is
                // skipped.
                if (store != null)
                {
                    store.Name = PSTName;
                    Marshal.ReleaseComObject(store);
                    store = null;
                }
            }
            catch
            {
            }

            // The empty catch swallows any failure in the lookup or rename, so logoff and the
            // releases below still run.
            ns.Logoff();

            if (ns != null)
            {
                Marshal.ReleaseComObject(ns);
                ns = null;
            }

            if (ol != null)
            {
                Marshal.ReleaseComObject(ol);
                ol = null;
            }
        }
      

        


    }
}
