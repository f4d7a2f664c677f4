/*
 * Wraps a MOM folder object so callers work with OutlookProvider types instead. Each property get
 * or set and each method call is passed straight through to the wrapped momMAPIFolder. Child
 * collections (Folders, Items) are wrapped in new objects on every read, and Parent is routed
 * through NameSpace.WrapObject, while UserPermissions and Views hand back the underlying objects
 * as they are. MoveTo and CopyTo unwrap the destination to its inner MOM folder, so the
 * destination must also be a wrapper from this class.
 */
using System;
using System.Collections.Generic;
using MOM;

namespace OutlookProvider
{
    public class MAPIFolder:IDisposable
    {
        /// <summary>
        /// Internal so that MoveTo and CopyTo can reach the inner MOM folder of another wrapper and
        /// pass it to the MOM call.
        /// </summary>
        internal MOM.MAPIFolder momMAPIFolder;
        private bool disposed = false;

        /// <summary>
        /// The cast throws InvalidCastException when obj is not a MOM.MAPIFolder. A null obj passes
        /// the cast and leaves the field null, so the first member used afterwards throws
        /// NullReferenceException.
        /// </summary>
        internal MAPIFolder(Object obj)
        {
            momMAPIFolder = (MOM.MAPIFolder)obj;
        }

        public string Description
        {
            get
            {
                return momMAPIFolder.Description;
            }
            set
            {
                momMAPIFolder.Description = value;
            }
        }
        public string Name
        {
            get
            {
                return momMAPIFolder.Name;
            }
            set
            {
                momMAPIFolder.Name = value;
            }
        }
        public bool WebViewOn
        {
            get
            {
                return momMAPIFolder.WebViewOn;
            }
            set
            {
                momMAPIFolder.WebViewOn = value;
            }
        }
        public string WebViewURL
        {
            get
            {
                return momMAPIFolder.WebViewURL;
            }
            set
            {
                momMAPIFolder.WebViewURL = value;
            }
        }
        public bool WebViewAllowNavigation
        {
            get
            {
                return momMAPIFolder.WebViewAllowNavigation;
            }
            set
            {
                momMAPIFolder.WebViewAllowNavigation = value;
            }
        }
        public string AddressBookName
        {
            get
            {
                return momMAPIFolder.AddressBookName;
            }
            set
            {
                momMAPIFolder.AddressBookName = value;
            }
        }
        public bool ShowAsOutlookAB
        {
            get
            {
                return momMAPIFolder.ShowAsOutlookAB;
            }
            set
            {
                momMAPIFolder.ShowAsOutlookAB = value;
            }
        }
        public bool InAppFolderSyncObject
        {
            get
            {
                return momMAPIFolder.InAppFolderSyncObject;
            }
            set
            {
                momMAPIFolder.InAppFolderSyncObject = value;
            }
        }
        public bool CustomViewsOnly
        {
            get
            {
                return momMAPIFolder.CustomViewsOnly;
            }
            set
            {
                momMAPIFolder.CustomViewsOnly = value;
            }
        }
        public OlShowItemCount ShowItemCount
        {
            get
            {
                return momMAPIFolder.ShowItemCount;
            }
            set
            {
                OlShowItemCount f = (OlShowItemCount)value;
                momMAPIFolder.ShowItemCount = f;
            }
        }
        public object Parent
        {
            get
            {
                 // Passed through NameSpace.WrapObject rather than returned directly, unlike
                 // UserPermissions and Views, which return the MOM objects unchanged.
                 return NameSpace.WrapObject(momMAPIFolder.Parent);
            }
        }
        public OlItemType DefaultItemType
        {
            get
            {
                // The MOM value is cast to OlItemType; a numeric value with no named member still
                // passes the cast unchanged.
                return (OlItemType)momMAPIFolder.DefaultItemType;
            }

        }
        public string DefaultMessageClass
        {
            get
            {
                return momMAPIFolder.DefaultMessageClass;
            }

        }
        public string EntryID
        {
            get
            {
                return momMAPIFolder.EntryID;
            }

        }
        public Folders Folders
        {
            get
            {
                // A fresh Folders wrapper is built on every read, so two reads return different
                // objects around the same MOM collection, and comparing them by reference gives
                // false.
                return new Folders(momMAPIFolder.Folders);
            }


        }
        public Items Items
        {
            get
            {
                // As with Folders, each read allocates a new Items wrapper around the current MOM
                // Items collection.
                return new Items(momMAPIFolder.Items);
            }


        }
        public string StoreID
        {
            get
            {
                return momMAPIFolder.StoreID;
            }

        }
        public int UnReadItemCount
        {
            get
            {
                return momMAPIFolder.UnReadItemCount;
            }

        }
        public object UserPermissions
        {
            get
            {
                return momMAPIFolder.UserPermissions;
            }

        }
        public string FolderPath
        {
            get
            {
                return momMAPIFolder.FolderPath;
            }

        }
        public object Views
        {
            get
            {
                return momMAPIFolder.Views;
            }

        }
        public string FullFolderPath
        {
            get
            {
                return momMAPIFolder.FullFolderPath;
            }

        }
        public bool IsSharePointFolder
        {
            get
            {
                return momMAPIFolder.IsSharePointFolder;
            }

        }

        public void Delete()
        {
            momMAPIFolder.Delete();
        }

        public void Display()
        {
            momMAPIFolder.Display();
        }

        public void MoveTo(MAPIFolder DestinationFolder)
        {
            // DestinationFolder is unwrapped to its inner field, so a null destination throws
            // NullReferenceException here before MOM is called.
            momMAPIFolder.MoveTo(DestinationFolder.momMAPIFolder);   
        }

        public void AddToPFFavorites()
        {
            momMAPIFolder.AddToPFFavorites();
        }

        /// <summary>
        /// Both arguments are typed as object and passed to MOM untouched, with no conversion or
        /// checking in this wrapper.
        /// </summary>
        public void AddToFavorites(object fNoUI, object Name)
        {
            momMAPIFolder.AddToFavorites(fNoUI, Name);    
        }

        public void CopyTo(MAPIFolder DestinationFolder)
        {
            // Same unwrapping as MoveTo: only a wrapper from this class can be the destination,
            // and its inner MOM folder is what MOM receives.
            momMAPIFolder.CopyTo(DestinationFolder.momMAPIFolder);
        }

        #region IDisposable Members

        /// <summary>
        /// Calls the private overload with true; the finalizer calls it with false, so the flag
        /// tells which of the two paths made the call.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

           
        }

        private void Dispose(bool managed)
        {
            
        }

        ~MAPIFolder()
        {
            Dispose(false);
        }

        #endregion
    }
}
