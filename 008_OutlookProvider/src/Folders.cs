using System.Collections;

namespace OutlookProvider
{
    /// <summary>
    /// The subfolders of a folder or of the session. Indexes are 1-based or folder names, as in the
    /// object model; the three folder events are forwarded from the MOM collection with the folder
    /// wrapped.
    /// </summary>
    public class Folders : IEnumerable
    {
        private MOM.Folders momFolders;

        private string cashed_ParentEntryID;
        private string cashed_ParentStoreID;

        private FoldersEvents_FolderAddEventHandler folderAdd;
        private FoldersEvents_FolderChangeEventHandler folderChange;
        private FoldersEvents_FolderRemoveEventHandler folderRemove;

        internal Folders(object obj)
        {
            momFolders = (MOM.Folders)obj;
        }

        public int Count
        {
            get { return momFolders.Count; }
        }

        public object Parent
        {
            get { return NameSpace.WrapObject(momFolders.Parent); }
        }

        /// <summary>
        /// The parent folder's ids, read once on first use and kept, so a subscriber can still be
        /// matched to its folder after the folder is gone. Only for a collection whose parent is a
        /// folder.
        /// </summary>
        public string Cashed_ParentEntryID
        {
            get
            {
                CashParentIDs();
                return cashed_ParentEntryID;
            }
        }

        public string Cashed_ParentStoreID
        {
            get
            {
                CashParentIDs();
                return cashed_ParentStoreID;
            }
        }

        private void CashParentIDs()
        {
            if (cashed_ParentEntryID != null)
                return;
            MOM.MAPIFolder parent = (MOM.MAPIFolder)momFolders.Parent;
            cashed_ParentStoreID = parent.StoreID;
            cashed_ParentEntryID = parent.EntryID;
        }

        public MAPIFolder this[object index]
        {
            get { return (MAPIFolder)NameSpace.WrapObject(momFolders.Item(index)); }
        }

        public MAPIFolder Add(string Name, OlDefaultFolders varType)
        {
            return (MAPIFolder)NameSpace.WrapObject(momFolders.Add(Name, (MOM.OlDefaultFolders)varType));
        }

        /// <summary>
        /// GetFirst and GetNext share the collection's cursor; past the last folder GetNext gives
        /// null.
        /// </summary>
        public MAPIFolder GetFirst()
        {
            return (MAPIFolder)NameSpace.WrapObject(momFolders.GetFirst());
        }

        public MAPIFolder GetNext()
        {
            return (MAPIFolder)NameSpace.WrapObject(momFolders.GetNext());
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
                yield return this[i];
        }

        // The MOM event is hooked while this wrapper has at least one handler of that event.
        public event FoldersEvents_FolderAddEventHandler FolderAdd
        {
            add
            {
                if (folderAdd == null)
                    momFolders.FolderAdd += new MOM.__Folders_FolderAddEventHandler(OnFolderAdd);
                folderAdd += value;
            }
            remove
            {
                folderAdd -= value;
                if (folderAdd == null)
                    momFolders.FolderAdd -= new MOM.__Folders_FolderAddEventHandler(OnFolderAdd);
            }
        }

        public event FoldersEvents_FolderChangeEventHandler FolderChange
        {
            add
            {
                if (folderChange == null)
                    momFolders.FolderChange += new MOM.__Folders_FolderChangeEventHandler(OnFolderChange);
                folderChange += value;
            }
            remove
            {
                folderChange -= value;
                if (folderChange == null)
                    momFolders.FolderChange -= new MOM.__Folders_FolderChangeEventHandler(OnFolderChange);
            }
        }

        public event FoldersEvents_FolderRemoveEventHandler FolderRemove
        {
            add
            {
                if (folderRemove == null)
                    momFolders.FolderRemove += new MOM.__Folders_FolderRemoveEventHandler(OnFolderRemove);
                folderRemove += value;
            }
            remove
            {
                folderRemove -= value;
                if (folderRemove == null)
                    momFolders.FolderRemove -= new MOM.__Folders_FolderRemoveEventHandler(OnFolderRemove);
            }
        }

        private void OnFolderAdd(ref MOM.MAPIFolder Folder)
        {
            FoldersEvents_FolderAddEventHandler handler = folderAdd;
            if (handler != null)
                handler(new MAPIFolder(Folder));
        }

        private void OnFolderChange(ref MOM.MAPIFolder Folder)
        {
            FoldersEvents_FolderChangeEventHandler handler = folderChange;
            if (handler != null)
                handler(new MAPIFolder(Folder));
        }

        private void OnFolderRemove()
        {
            FoldersEvents_FolderRemoveEventHandler handler = folderRemove;
            if (handler != null)
                handler();
        }
    }
}
