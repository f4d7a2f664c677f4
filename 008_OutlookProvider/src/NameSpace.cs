/*
 * Wraps an MOM.NameSpace COM object and exposes its folders, address lists, stores, recipients and
 * logon calls through this provider's wrapper types. Each member casts the held object to
 * MOM._NameSpace and forwards the call, and most wrap the raw result in a provider class.
 * WrapObject picks that wrapper by testing the result's runtime type. Logon and Logoff adjust a
 * shared login counter. Dispose releases the held COM reference until its count reaches zero, and
 * the static Dispose(object) does the same for any object after first trying the wrapper Dispose
 * methods.
 */
using System;

namespace OutlookProvider
{
	public class NameSpace : IDisposable
    {

        #region Private Properties

        /// <summary>
        /// Set once the release loop has run, so later Dispose calls only log and do nothing else.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Raw COM object behind every member; only some members check it for null before casting
        /// it to MOM._NameSpace.
        /// </summary>
        private MOM.NameSpace momNamespace;

        #endregion

        #region Private Methods

        /// <summary>
        /// Tests run in the listed order and the first matching type decides the wrapper; a null
        /// input gives null.
        /// </summary>
        internal static object WrapObject(object obj)
        {
            if (obj == null)
                return null;


            if (obj is MOM.MAPIFolder)
                return new MAPIFolder(obj);

            if (obj is MOM.Recipients)
                return new Recipients(obj);

            if (obj is MOM.Attachments)
                return new Attachments(obj);

            if (obj is MOM.NameSpace)
                return new NameSpace(obj);

            if (obj is MOM.AddressEntries)
                return new AddressEntries(obj);

            if (obj is MOM.AddressEntry)
                return new AddressEntry(obj);

            if (obj is MOM.AddressList)
                return new AddressList(obj);

            if (obj is MOM.AddressLists)
                return new AddressLists(obj);

            if (obj is MOM.ApplicationClass)
                return new Application(obj);

            if (obj is MOM.Attachment)
                return new Attachment(obj);

            // Exception here is built from an object, so it is this provider's wrapper; the file
            // writes System.Exception in full wherever it means the .NET type.
            if (obj is MOM.Exception)
                return new Exception(obj);

            if (obj is MOM.Exceptions)
                return new Exceptions(obj);

            if (obj is MOM.Folders)
                return new Folders(obj);

            if (obj is MOM.ItemProperties)
                return new ItemProperties(obj);

            if (obj is MOM.ItemProperty)
                return new ItemProperty(obj);

            if (obj is MOM.Items)
                return new Items(obj);

            if (obj is MOM.Link)
                return new Link(obj);

            if (obj is MOM.Links)
                return new Links(obj);

            if (obj is MOM.Recipient)
                return new Recipient(obj);

            if (obj is MOM.RecurrencePattern)
                return new RecurrencePattern(obj);

            if (obj is MOM.Reminder)
                return new Reminder(obj);

            if (obj is MOM.Reminders)
                return new Reminders(obj);

            if (obj is MOM.Results)
                return new Results(obj);

            if (obj is MOM.Search)
                return new Search(obj);

            if (obj is MOM.UserProperties)
                return new UserProperties(obj);

            if (obj is MOM.UserProperty)
                return new UserProperty(obj);

            // Any type not listed above ends here, so callers that cast the result to MAPIFolder
            // get null rather than a wrapper.
            return null;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Static, so every instance reports the same value held by ProviderFactory.
        /// </summary>
        public static OutlookProviderType Provider
        {
            get
            {
                return ProviderFactory.Provider;
            }
        }

        #endregion

        #region Consructors

        /// <summary>
        /// Used by WrapObject; an argument that is not an MOM.NameSpace throws InvalidCastException
        /// here.
        /// </summary>
        public NameSpace(object nameSpace)
            : base()
        {
            this.momNamespace = (MOM.NameSpace)nameSpace;
        }

        public NameSpace(MOM.NameSpace nameSpace)
            : base()
        {
            this.momNamespace = nameSpace;
        }

        public void Dispose()
        {

            this.Dispose(true);
        }

        private void Dispose(bool managed)
        {

            // Logged before the disposed check, so repeated calls still write a log line.
            if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
                TeamServer.Logger.TSLogger.LogDebug(
                    "MOM:::NameSpace.Dispose", "XXXXXXXXX --- Disposing Namespace object..."
                    );

            if (!this.disposed)
            {
                try
                {
                    int iCount = 0;

                    do
                    {
                        iCount = 0;

                        // ReleaseComObject returns the remaining reference count of the runtime
                        // wrapper, so the inner loop repeats until it reaches zero; with a count
                        // of 3 the calls return 2, 1 and 0.
                        if (this.momNamespace != null)
                            do
                            {
                                iCount = System.Runtime.InteropServices.Marshal.ReleaseComObject(this.momNamespace);
                            } while (iCount > 0);

                    } while (iCount > 0);

                    // Skipped if a release throws, but the flag below is still set, so a failed
                    // release is never retried.
                    GC.SuppressFinalize(this);
                }
                catch
                {
                }
                this.disposed = true;
            }
        }
        /// <summary>
        /// Tries wrapper types first so that their own Dispose logic runs. Each attempt has its own
        /// try block, so if a wrapper's Dispose throws, control falls through to the next check
        /// instead of leaving.
        /// </summary>
        public static void Dispose(object o)
        {
            int iCount = 0;

            if (o == null)
                return;

            try
            {
                if (o is MAPIFolder)
                {
                    ((MAPIFolder)o).Dispose();
                    return; 
                }
            }
            catch { }

            try
            {
                if(o is BaseItem)
                {
                    ((BaseItem)o).Dispose();
                    return;
                }
            }
            catch { }

            try
            {
                // Non-COM objects that are neither wrapper type are silently ignored.
                if (System.Runtime.InteropServices.Marshal.IsComObject(o))
                    do
                    {
                        iCount = System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
                    } while (iCount > 0);
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Empty finalizer: COM references are released only when Dispose is called explicitly.
        /// </summary>
        ~NameSpace()
        {
        }

        #endregion

        #region Public Methods

        public Application Application
        {
            get
            {
                if (TeamServer.Configuration.TSSettingsEx.LogEnabled)
                    TeamServer.Logger.TSLogger.LogDebug("MOM:::NameSpace.Application", "get");
                  
                if (this.momNamespace == null)
                    return null;

                // A new Application wrapper is built on every get.
                return new Application((object)((MOM._NameSpace)this.momNamespace).Application);
            }
        }
        public object Parent
        {
            get
            {
                // The parent's wrapper type depends on its runtime type; an unrecognised parent
                // yields null.
                return WrapObject(((MOM._NameSpace)this.momNamespace).Parent);
            }
        }
        public Folders Folders
        {
            get
            {
                // Each get builds a new Folders wrapper around the COM collection.
                return new Folders(((MOM._NameSpace)this.momNamespace).Folders);
            }
        }
        public AddressLists AddressLists
        {
            get
            {
                return new AddressLists(((MOM._NameSpace)this.momNamespace).AddressLists);
            }
        }
        public bool Offline
        {
            get
            {
                return ((MOM._NameSpace)this.momNamespace).Offline;
            }
        }
        public string Type
        {
            get
            {
                return ((MOM._NameSpace)this.momNamespace).momType;
            }
        }
        public OlExchangeConnectionMode ExchangeConnectionMode
        {
            get
            {
                // Converts between the two enums by numeric value only.
                return (OlExchangeConnectionMode)((MOM._NameSpace)this.momNamespace).ExchangeConnectionMode;
            }
        }

        public void Logon(object profile, object password, object showDialog, object newSession)
        {
            ((MOM._NameSpace)this.momNamespace).Logon(profile, password, showDialog, newSession);

            // The shared counter is raised only after Logon returns, so a failed logon leaves it
            // unchanged.
            TeamServer.Utils.Functions.MOMLogins++;
        }

        public void Logoff()
        {
            ((MOM._NameSpace)this.momNamespace).Logoff();

            // Lowered after Logoff returns; keeping it balanced with Logon depends on callers
            // pairing the two.
            TeamServer.Utils.Functions.MOMLogins--;
        }

        public void RefreshRemoteHeaders()
        {
            ((MOM._NameSpace)this.momNamespace).RefreshRemoteHeaders();
        }
        public void AddStore(object store)
        {
            ((MOM._NameSpace)this.momNamespace).AddStore(store);
        }

        /// <summary>
        /// Format must hold a value that unboxes to MOM.OlStoreType, and DisplayName must be
        /// non-null for ToString; both conversions happen before the COM call.
        /// </summary>
        public void AddStoreRDO(string Path, object Format, object DisplayName) 
        { 
            object path = Path;
            MOM.OlStoreType iType = (MOM.OlStoreType)Format;
            string DsiplayName = DisplayName.ToString();
            ((MOM._NameSpace)this.momNamespace).AddStoreEx2(path, iType, DsiplayName);
        }

        public void RemoveStore(MAPIFolder folder)
        {
            // Unwraps the raw folder from the provider wrapper; a null folder throws here.
            MOM.MAPIFolder _folder = folder.momMAPIFolder;
            ((MOM._NameSpace)this.momNamespace).RemoveStore(_folder);
        }

        public void Dial(object ContactItem)
        {
            ((MOM._NameSpace)this.momNamespace).Dial(ContactItem);
        }

        public void AddStoreEx(object Store, OlStoreType iType)
        {
            // Numeric cast, so both enums must share values.
            MOM.OlStoreType _iType = (MOM.OlStoreType)iType;
            ((MOM._NameSpace)this.momNamespace).AddStoreEx(Store, _iType);
        }

        public BaseItem GetItemFromID(string entryID, string storeID)
        {
            // Boxed for the COM signature; a null storeID is passed on as null.
            object _storeID = (object)storeID;

            if (this.momNamespace == null)
                return null;

            // BaseItem.CreateItem decides which item wrapper matches the returned COM object.
            return BaseItem.CreateItem((object)((MOM._NameSpace)this.momNamespace).GetItemFromID(entryID, _storeID));
        }

        public MAPIFolder GetFolderFromID(string entryID, string storeID)
        {
            object _storeID = (object)storeID;

            if (this.momNamespace == null)
                return null;

            // A null result passes the cast, but a non-folder wrapper from WrapObject would raise
            // InvalidCastException.
            return (MAPIFolder)WrapObject(
                ((MOM._NameSpace)this.momNamespace).GetFolderFromID(entryID, _storeID)
                );
        }
        public MAPIFolder GetDefaultFolder(OlDefaultFolders defaultFolder)
        {
            // Converted before the try block so the catch can include the value in its message.
            MOM.OlDefaultFolders iFolder = (MOM.OlDefaultFolders)defaultFolder;

            try
            {
                if (this.momNamespace == null)
                    return null;

                return (MAPIFolder)WrapObject(
                    ((MOM._NameSpace)this.momNamespace).GetDefaultFolder(iFolder)
                    );
            }
            catch (System.Exception ex)
            {
                // Shows the enum name and both numeric forms; for a defaultFolder of 6 the message
                // reads "GetDefaultFolder(defaultFolder = <name>(6 - 6)); innerExeptionMessage =
                // ...", since the cast keeps the number.
                System.Exception newExc = new System.Exception(
                    "GetDefaultFolder(defaultFolder = "
                    + iFolder.ToString()
                    + "(" + (int)iFolder + " - "
                    + (int)defaultFolder + "));"
                    + "  innerExeptionMessage = " + ex.Message
                    , ex);

                // The original exception stays attached as the inner exception.
                throw newExc;
            }
        }

        public Recipient CreateRecipient(string RecipientName)
        {
            if (this.momNamespace == null)
                return null;

            // Always returns a new Recipient wrapper around whatever the COM call gives back.
            return new Recipient(
                 ((MOM._NameSpace)this.momNamespace).CreateRecipient(RecipientName)
                );
        }

        public Recipient GetRecipientFromID(string EntryID)
        {
            if (this.momNamespace == null)
                return null;

            return new Recipient(
                ((MOM._NameSpace)this.momNamespace).GetRecipientFromID(EntryID)
                 );
        }
        public MAPIFolder GetSharedDefaultFolder(Recipient Recipient, OlDefaultFolders FolderType)
        {
            MOM.OlDefaultFolders _folderType = (MOM.OlDefaultFolders)FolderType;

            if (this.momNamespace == null)
                return null;

            // Unwraps momRecipient from the provider Recipient; a null Recipient throws before the
            // COM call.
            return (MAPIFolder)WrapObject(((MOM._NameSpace)this.momNamespace).GetSharedDefaultFolder(Recipient.momRecipient, _folderType));
        }

        public MAPIFolder PickFolder()
        {
            if (this.momNamespace == null)
                return null;

            // WrapObject turns a null COM result into null, so callers must check the returned
            // folder.
            return (MAPIFolder)WrapObject(
                ((MOM._NameSpace)this.momNamespace).PickFolder()
                );
        }
        #endregion

    }
}
