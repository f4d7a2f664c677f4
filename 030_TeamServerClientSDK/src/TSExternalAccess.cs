/*
 * Gives static access to external-link operations, and every call goes to one lazily created
 * remote link adapter. ConnectExternal resolves a link to an access ID and rewrites the shared
 * client configuration as an unauthenticated web-access session. It then verifies with empty
 * credentials and sets the factory's online flags by whether user info came back in the call
 * context. GetExternalObject turns a returned DataSet into a folder or a typed item according to
 * its ClassID.
 */
using System;
using System.Data;

using TeamServer.Logger;
using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.RemoteDataAdapters;
using TeamServer.Classes.Factory;

using TalleLix.Common;
using TeamServer.Client.Security;
using TeamServerRemoteComponents = TeamServer.Configuration.Class;
using TSClassType = TeamServer.Configuration.Class;


namespace TeamServer.Client.SDK
{
    public class TSExternalAccess
    {
        static private IExternalLinkAdapter linkAdapter;

        static private IExternalLinkAdapter LinkAdapter
        {
            // Created on first use and then shared by every later call.
            get { if (linkAdapter == null) linkAdapter = new RemoteExternalLinkAdapter(); return linkAdapter; }
        }

        static public DataTable CreateLink(int targetID, int ownerID, DateTime expirationDate)
        {
            return LinkAdapter.CreateLink(targetID, ownerID, expirationDate);
        }

        static public DataTable GetLinkByID(int linkID)
        {
            return LinkAdapter.GetLinkByID(linkID);
        }

        static public DataTable GetLink(int targetID, int ownerID)
        {
            return LinkAdapter.GetLink(targetID, ownerID);
        }

        static public DataTable GetLink(string linkName)
        {
            return LinkAdapter.GetLink(linkName);
        }

        static public DataTable GetLinks(int ownerID)
        {
            return LinkAdapter.GetLinks(ownerID);
        }

        static public void UpdateLink(DataTable linkData)
        {
            LinkAdapter.UpdateLink(linkData);
        }

        static public void DeleteLink(string linkName)
        {
            LinkAdapter.DeleteLink(linkName);
        }

        static public void DeleteLinkByID(int linkID)
        {
            LinkAdapter.DeleteLinkByID(linkID);
        }

        static public void AddLinkVisit(int linkID, string sessionID)
        {
            // Records the visit with a null IP.
            LinkAdapter.AddLinkVisit(linkID, null, sessionID);
        }

        static public void AddLinkVisit(int linkID, string IP, string sessionID)
        {
            LinkAdapter.AddLinkVisit(linkID, IP, sessionID);
        }

        static public DataTable GetVisitsByLinkID(int linkID)
        {
            return LinkAdapter.GetVisitsByLinkID(linkID);
        }

        static public bool ConnectExternal(int linkID)
        {
            // The returned ID becomes the login ID. A value of 0 or less makes the method return
            // false, but the configuration and online flags are still changed.
            int ID = LinkAdapter.GetExternalAccess(linkID);

            ClientConfiguration cc = ClientConfiguration.AppClientConfiguration;
            cc.Login = "";
            cc.LoginID = ID.ToString();
            cc.Password = "";
            cc.Authenticated = false;
            cc.AppGuid = OutShareSettings.WebAccessGuid.ToString();
            // The device GUID is read from the registry; when it is missing, a new one is
            // generated and written there.
            cc.DevGuid = DeviceGuid("ConnectExternal");

            IUserAdapter userAdapter = (IUserAdapter)ClassFactory.GetRemoteDataAdapter((int)TeamServerRemoteComponents.UserAdapter);
            userAdapter.Verify("", "");
            // Reads the User value from the remoting call context after Verify; a non-empty value
            // is taken as a successful connection.
            string userinfo = Convert.ToString(System.Runtime.Remoting.Messaging.CallContext.GetData("User"));
            if (!string.IsNullOrEmpty(userinfo))
            {
                // Disconnected and offline modes are cleared only on success, while Online is set
                // either way from the same test.
                ClassFactory.WorkDisconnected = false;
                ClassFactory.WorkOffline = false;
            }
            ClassFactory.Online = !string.IsNullOrEmpty(userinfo);
            if (ID > 0) return true;
            else return false;
            
        }

        static public TSGenericObject GetExternalObject(int itemID)
        {
            DataSet ds = LinkAdapter.GetExternalObject(itemID);
            // A null or table-less result gives null. Otherwise tsItems must hold a row, or the
            // indexing below throws.
            if (ds == null || ds.Tables.Count == 0) return null;
            DataRow dr = ds.Tables["tsItems"].Rows[0];
            int classID = Convert.ToInt32(dr["ClassID"]);
            TSGenericObject tsgo;
            switch (classID)
            {
                case (int)TSClassType.Folder: tsgo = TSFolder.CreateFolder(new object[] { ds }); break;
                // Other classes go to the item factory. Parent is read right after creation, and
                // the cast throws if the factory returns something other than a TSItem.
                default: tsgo = TSItemHeader.CreateItem(classID, new object[] { ds }); object parent = ((TSItem)tsgo).Parent; break;
            }
            return tsgo;

        }

        static private string DeviceGuid(string callingMethod)
        {
            try
            {
                string retVal = TSSettings.GetDevGuidFromRegistry();
                if (string.IsNullOrEmpty(retVal))
                {
                    string logMsg = "DevGuid is empty.";
                    // A missing GUID is generated and stored, and the new value is logged under
                    // the calling method's name.
                    retVal = TSSettings.SetDevGuidToRegistry();
                    logMsg += " New DevGuid = " + retVal;
                    TSLogger.LogData(callingMethod, logMsg);
                }
                return retVal;
            }
            catch (Exception e)
            {
                // Any failure is logged, and the caller gets Guid.Empty as a string instead of an
                // exception.
                TSLogger.LogError("Manager.DeviceGuid", e);
                return Guid.Empty.ToString();
            }
        }


    }
}
