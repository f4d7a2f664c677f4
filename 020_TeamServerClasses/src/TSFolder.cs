namespace TeamServer.Classes {
	#region using
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Data;
	using System.Xml;
	using TeamServer.Configuration;
	using TeamServer.Interfaces;
	using TeamServer.Logger;
	using TeamServer.Classes.Factory;
	#endregion
	
	/// <summary>
	/// class representing a folder on the server
	/// </summary>
	public class TSFolder : TSGenericClass {
		#region Definitions
		private const string SynchOnColName = "SynchOn";
		
		#endregion
	
		#region Class Data
		
		protected ItemInfoCollection children;
		
		//hack to store deleted children until they're flushed
		private Hashtable deletedChildren;
		
		private IGenericContainerAdapter folderAdapter;
		private bool hasChanges;
		
		private int startRecord = 0;
		private int maxRecords = 0;
		private bool retrieveTotalRowCount = false;
		private int totalRowCount = 0;
		private string sort = null;
		
		private int chidrenCount = -1;
		#endregion
		
		#region Construction
		
		/// <summary>
		/// Creates an instance in a design environment
		/// </summary>
		/// <param name="container"></param>
		public TSFolder(IContainer container) : base(container) {}
		#endregion
		
		#region HackProperties
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		public override int TheClass {
			get { return (int)Class.BPMFolder;}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override int ClassID {
			get { return TheClass;}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SynchOn {
			get {return Convert.ToBoolean(GetProperty(SynchOnColName));}
			set {SetProperty(SynchOnColName,value);}
		}
		#endregion
		
		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasChildren { 
			get {
				// The count is fetched from the adapter once and cached; -1 marks not yet fetched.
				// It is never reset here, so later adds or deletes do not change it.
				if (this.chidrenCount == -1)
					chidrenCount = FolderAdapter.HasChildren(ItemID);
				return chidrenCount>0;
			}
		}
		
		/// <summary>
		/// Creates the data adapter used to retrieve the data for this instance.
		/// </summary>
		protected IFolderAdapter CreateAdapter() {
			return ClassFactory.GetDataAdapter(ClassID) as IFolderAdapter;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int ChildrenCount {
			get {
				// Shares the cached count with HasChildren; both use the value returned by the
				// adapter's HasChildren call.
				if (this.chidrenCount == -1)
					chidrenCount = FolderAdapter.HasChildren(ItemID);
				return chidrenCount;
			}
		}
		/// <summary>
		/// Returns true if the data has changed; false otherwise.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool HasChanges {
			// Pending child adds set hasChanges without touching the data set, so both sources
			// must be checked.
			get { return hasChanges || DataSet.HasChanges();}
		}
		
		/// <summary>
		/// Returns the database table name this data instance represents.
		/// </summary>
		protected override string tableName {
			// Only this exact class maps to the folder table; any other class ID falls back to the
			// base table name.
			get {
				if (ClassID == TheClass)
					return "tsFolders";
				return base.tableName;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IGenericContainerAdapter FolderAdapter { 
			get {
				// Cached after the first access; the base adapter must implement
				// IGenericContainerAdapter or the cast throws.
				if (folderAdapter == null)
					folderAdapter = (IGenericContainerAdapter)base.DataAdapter;
				return folderAdapter;
			}
		}

		
		/// <summary>
		/// Paging settings used by the instance listing methods; MaximumRows of 0 is what the
		/// unpaged calls in this class pass.
		/// </summary>
		public int StartRowIndex {
			get {return startRecord;}
			set {startRecord = value;}
		}
		public int MaximumRows {
			get {return maxRecords;}
			set {maxRecords = value;}
		}
		public bool RetrieveTotalRowCount {
			get {return retrieveTotalRowCount;}
			set {retrieveTotalRowCount = value;}
		}
		/// <summary>
		/// Filled as an out value by each listing call, so it reflects only the most recent query.
		/// </summary>
		public int TotalRowCount {
			get {return totalRowCount;}
		}
		
		public string Sort{
			get {return sort;}
			set {sort = value;}
		}
		#endregion
		
		#region Factory Methods
		
		/// <summary>
		/// Initializes a new instance of the Folder class.
		/// </summary>
		public TSFolder() {
			children = new ItemInfoCollection();
		}
		
		/// <summary>
		/// Initializes a new instance of the Folder class.
		/// </summary>
		/// <param name="parent">The parent folder.</param>
		public TSFolder(TSFolder parent) : base(parent) {
			children = new ItemInfoCollection();
		}
		
		/// <summary>
		/// Initializes a new instance of the Folder class.
		/// </summary>
		/// <param name="parent">The ID of the parent folder.</param>
		public TSFolder(int parentID) : base(parentID) {
			children = new ItemInfoCollection();
		}
		
		/// <summary>
		/// Initializes a new instance of the Folder class.
		/// </summary>
		/// <param name="parent">The ID of the parent folder.</param>
		public TSFolder(int unused, int parentID) : base(parentID) {
			children = new ItemInfoCollection();
		}
		
		
		/// <summary>
		/// Returns a Folder instance containing all projects associated with this user context.
		/// </summary>
		public static TSFolder GetRootFolder() {
			// Item 1 is read as the root folder.
			TSFolder rf = new TSFolder();
			rf.GetItem(1);
			return rf;
		}
		/// <summary>
		/// Returns a  ItemInfo instance containing all projects associated with this user context and release
		/// </summary>
		public static ItemInfo GetRootFolderInfo()
		{
			TSFolder rf = new TSFolder();
			rf.GetItem(1);
			// Only the identity fields are copied out, so the temporary folder can be disposed
			// before returning.
			ItemInfo fi = new ItemInfo(rf.ItemID,rf.ParentID,rf.ItemName,(int)Class.BPMFolder);
			rf.Dispose();
			rf = null;
			return  fi;
		}
		#endregion
		
		#region Shared Framework Methods
		public static DataTable GetFolder(int folderID, string fieldList) {
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			return adapter.GetItem(folderID, fieldList);
		}
		#endregion
		
		#region Folder Framework Methods
		
		/// <summary>
		/// Retrieves all sub-folders within this folder.
		/// </summary>
		public ItemInfoCollection GetSubFolders() {
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			ItemInfoCollection rv = new ItemInfoCollection();
			DataTable dt = adapter.GetChildContainers(ItemID, "ItemID, Name, ParentID", startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			rv.AddRange(dt, Class.BPMFolder);
			return rv;
		}
		
		/// <summary>
		/// Retrieves all sub-folders within this folder.
		/// </summary>
		public ItemInfoCollection GetSubFoldersFromServer()
		{
			// Same query as GetSubFolders, but against the remote adapter instead of the default
			// one.
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetRemoteDataAdapter((int)Class.BPMFolder);
			ItemInfoCollection rv = new ItemInfoCollection();

			DataTable dt = adapter.GetChildContainers(ItemID, "ItemID, Name, ParentID", startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			rv.AddRange(dt, Class.BPMFolder);
			return rv;
		}
		/// <summary>
		/// Retrieves all items within this folder.
		/// </summary>
		public ItemInfoCollection GetItems() {
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			ItemInfoCollection rv = new ItemInfoCollection();
			DataTable dt = adapter.GetChildItems(ItemID, "ItemID, Name, ParentID, ClassID", startRecord, maxRecords,
			                                     retrieveTotalRowCount, out totalRowCount, sort);
			rv.AddRange(dt);
			return rv;
		}
		/// <summary>
		/// Retrieves all items within this folder.
		/// </summary>
		public static DataTable GetSubFolders(int parentID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {	
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			DataTable dt = adapter.GetChildContainers(parentID, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			return 	dt;
		}
		/// <summary>
		/// Retrieves all items within this folder.
		/// </summary>
		public static DataTable GetSubFolders(int parentID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			DataTable dt = adapter.GetChildContainers(parentID, fieldList, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			return 	dt;
		}
		
		/// <summary>
		/// Retrieves all items within this folder.
		/// </summary>
		public static DataTable GetItems(int parentID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {	
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			DataTable dt = adapter.GetChildItems(parentID, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			return 	dt;
		}
		/// <summary>
		/// Retrieves all items within this folder.
		/// </summary>
		public static DataTable GetItems(int parentID, int classID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {	
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			DataTable dt = adapter.GetChildren(parentID, classID, fieldList,  startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			return 	dt;
		}
		
		/// <summary>
		/// Retrieves all items within this folder.
		/// </summary>
		public static DataTable GetChildren(int parentID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {	
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			DataTable dt = adapter.GetChildren(parentID, fieldList,  startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			return 	dt;
		}
		
		
		/// <summary>
		/// Retrieves all items within this folder.
		/// </summary>
		public static DataTable GetItems(int parentID, string fieldList, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {	
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			DataTable dt = adapter.GetChildItems(parentID, fieldList,  startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			return 	dt;
		}
		
		/// <summary>
		/// Retrieves all child items whose name matches the search pattern
		/// </summary>
		/// <returns>A Datatable containing the requested fields of the matching child items</returns>
		public static DataTable GetItems(int parentID, string fieldList, string searchPattern, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			// Filters child names with a parameterized LIKE, so the search pattern is passed as a
			// value, not spliced into SQL.
			SQLFilterStruct sql;
			sql.ClassID = 1;
			sql.ShortFieldName = "Name";
			sql.Operations = new ArrayList((string[])new String[]{"LIKE ?"});
			sql.Conditions = new ArrayList((object[])new object[]{searchPattern});
			DataTable dt = adapter.GetChildItems(parentID, fieldList,  new SQLFilterStruct[] {sql}, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			return 	dt;
		}
		
		/// <summary>
		/// Retrieves all child items that is a file of a certain type
		/// </summary>
		/// <returns>A Datatable containing the Id and Name of all child files</returns>
		public static DataTable GetFiles(int parentID, string fieldList, string searchPattern, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {	
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			DataTable dt = adapter.GetChildren(parentID, (int)Class.BPMFile, fieldList, searchPattern, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount,sort);
			return dt;
		}
		
		/// <summary>
		///  Returns a <c>ItemInfoCollection</c> containing the subfolders in a specified folder 
		/// </summary>
		/// <param name="parentID">ID of the parent folder</param>
		public static ItemInfoCollection GetSubFoldersInfo(int parentID) {
			return GetSubItemsInfo(parentID, (int)Class.BPMFolder);
		}
		
		/// <summary>
		/// Once the folder has an ID, every pending child is repointed to it, so children added
		/// before creation end up under the new folder.
		/// </summary>
		public override int CreateItem() {
			int rv = base.CreateItem();
			if (children != null && children.Count > 0 ) {
				foreach (ItemInfo childInfo in children) {
					childInfo.ParentID = rv;
					if (childInfo.Item != null)
						childInfo.Item.SetParent(this);
				}
			}
			return rv;
		}
		
		/// <summary>
		/// Deleted children are kept keyed by ID until Save; Hashtable.Add throws if the same child
		/// ID is deleted twice before a save.
		/// </summary>
		internal void DeleteChild(TSItem child) {
			if (children != null)
				children.Remove(child.ItemID);
			if (deletedChildren == null)
				deletedChildren = new Hashtable(1);
			deletedChildren.Add(child.ItemID, child);
		}
		/// <summary>
		/// Deletes one object (item/folder/wequiz) residing in this folder 
		/// </summary>
		/// <param name="childName">Name of the object to be deleted</param>
		/// <param name="childClass">The childClass is one of TSConstants.CLASS_I*</param>
		public void DeleteChild(string childName, int childClass) {
			ItemInfo childInfo = GetChild(childName, childClass);
			if (childInfo != null) 
				DeleteChild(childInfo.ItemID);
		}
		
		public ItemInfo GetChild(string childName, int childClass) {
			ItemInfoCollection es =  GetChildren();
			foreach (ItemInfo info in es){
				if  (info.ClassID == childClass && info.Name == childName)
				{
					return info;
				}
			}
			return null;
		}
		
		
		/// <summary>
		/// Deletes one object (item/folder/wequiz) residing in this folder 
		/// </summary>
		/// <param name="childID">The ID of the child folder to be deleted</param>
		public void DeleteChild(int childID) {
			// Only children held in the in-memory collection are deleted here; an ID not in the
			// collection is ignored silently.
			int childIndex = children.IndexOf(childID);
			if (childIndex < 0)
				return;
			// A loaded child is deleted and saved at once; an unloaded one is deleted by ID
			// through Delete.
			if (children[childIndex].Item != null) {
				children[childIndex].Item.Delete();
				children[childIndex].Item.Save();
			} else
				Delete(childID);
			children.RemoveAt(childIndex);
		}
		
		/// <summary>
		/// Returns an ItemInfoCollection containing the children of this folder.
		/// </summary>
		public ItemInfoCollection GetChildren() {
			ItemInfoCollection rv = new ItemInfoCollection();
			// Reads all children unpaged (start 0, max 0) but still overwrites totalRowCount and
			// uses the current sort.
			rv.AddRange(GetChildren(this.ItemID, "ItemID, Name, ParentID, ClassID", 0, 0, false, out totalRowCount, sort));
			return rv;
		}
		
		/// <summary>
		/// Finds and returns a child object
		/// </summary>
		/// <param name="childID">The ID of the child folder to be found</param>
		/// <param name="recursively">When true, the search will be performed recursively through the descendants</param>
		/// <returns>A TSItem instance corresponding to the child</returns>
		public TSItem Find(int childID, bool recursively) {
			// The folder matches itself first; then direct children; only then are child folders
			// searched depth-first.
			if (this.ItemID == childID)
				return this;
			
			foreach (ItemInfo info in children) {
				if (info.ItemID == childID)
					return ItemInfo.GetItem(info);
			}
			
			if (recursively) {
				foreach (ItemInfo info in children) {
					// Each child is loaded to test whether it is a folder, so a recursive search
					// can read many items.
					TSItem item = ItemInfo.GetItem(info);
					
					if (item is TSFolder) {
						item = ((TSFolder)item).Find(childID, recursively);
						if (item != null)
							return item;
					}
				}
			}
			return null;
		}
		
		
		/// <summary>
		/// Returns a dataTable instance containing all items for this folder.
		/// </summary>
		public DataTable GetItemsTable() {
			DataTable dt = GetChildren(ItemID, "ItemID,Name,ClassID,ParentID", 0, 0, false, out totalRowCount, sort);
			// The rows are appended to the in-memory children as well as returned, so calling this
			// twice adds duplicates.
			children.AddRange(dt);
			return dt;
		}
		
		/// <summary>
		/// Returns an structure containing information about the specified object in the database
		/// </summary>
		public static ItemInfoCollection GetSubItemsInfo(int parentID, int classID) {
			int useless;
			return GetSubItemsInfo(parentID, classID, 0, 0, false, out useless, null);
		}
		
		/// <summary>
		/// Returns an structure containing information about the specified object in the database
		/// </summary>
		/// <param name="parentID">The ID of the parent folder</param>
		/// <param name="classID">One of CLASS_I*; 0 means all items</param>
		/// <returns>A structure</returns>
		public static ItemInfoCollection GetSubItemsInfo(int parentID, int classID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {	
			IGenericContainerAdapter pda = (IGenericContainerAdapter)ClassFactory.GetDataAdapter((int)Class.BPMFolder);
			DataTable dt;
			
			// A class ID of 0 or less lists all child items without a filter; a positive ID limits
			// the list to that class.
			if (classID > 0 )
				dt = pda.GetChildren(parentID, classID, "ItemID,ParentID,Name,ClassID", startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			else
				dt=pda.GetChildItems(parentID, "ItemID,ParentID,Name,ClassID", (SQLFilterStruct[])null, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
			
			ItemInfoCollection rv = new ItemInfoCollection();
			
			foreach (DataRow dr in dt.Rows) {
				rv.Add(dr);
			}
			
			return rv;
		}
		
		/// <summary>
		/// Returns an structure containing information about the specified object in the database
		/// </summary>
		public static ItemInfoCollection GetFilesInfo(int parentID) {
			return GetSubItemsInfo(parentID, (int)Class.BPMFile);
		}
		
		/// <summary>
		/// Returns a datatable instance containing the files in this folder.
		/// </summary>
		public DataTable GetFiles() {
			int totalRowCount = 0; 
			return FolderAdapter.GetChildren(ItemID, (int)Class.BPMFile, 0, 0, false, out totalRowCount, sort);
		}

		/// <summary>
		/// Returns a datatable instance containing the files in this folder.
		/// </summary>
		public static DataTable GetFiles(int folderID, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {	
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter(Class.BPMFolder);
			return 	adapter.GetChildren(folderID, (int)Class.BPMFile, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
		}
		
		/// <summary>
		/// Returns a datatable instance containing the files in this folder.
		/// </summary>
		public DataTable GetFiles(string search_pattern) {
			return FolderAdapter.GetChildren(ItemID, (int)Class.BPMFile, search_pattern, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
		}
		/// <summary>
		/// Returns a datatable instance containing the files in this folder.
		/// </summary>
		public static DataTable GetFiles(int folderID, string search_pattern, int startRecord, int maxRecords, bool retrieveTotalRowCount, out int totalRowCount, string sort) {
			IGenericContainerAdapter adapter = (IGenericContainerAdapter)ClassFactory.GetDataAdapter(Class.BPMFolder);
			return 	  adapter.GetChildren(folderID, (int)Class.BPMFile, search_pattern, startRecord, maxRecords, retrieveTotalRowCount, out totalRowCount, sort);
		}
		
		
		
		/// <summary>
		/// Adds an item to this folder;
		/// </summary>
		public ItemInfo AddItem(string name) {
			TSItem ti = new TSItem();
			// The new item is created with this folder's ParentID, while the other overloads use
			// this folder's ItemID.
			ti.Create((int)Class.BPMItem, this.ParentID, name);
			return AddItem(ti);
		}
		
		/// <summary>
		/// Adds an item to this folder;
		/// </summary>
		public ItemInfo AddItem(string name, int classID) {
			// Plain items go through the name-only overload; any other class must be registered
			// with the factory or this throws.
			if (classID == (int)Class.BPMItem)
				return AddItem(name);

			TSGenericClass tgc = (TSGenericClass)ClassFactory.CreateClass(classID);
			if (tgc == null)
				throw new Exception("The specified class is not registered in the system (" + classID + ")");
				
			tgc.Create(ItemID, name);
			return AddItem((TSItem)tgc);
		}
		
		/// <summary>
		/// Adds an item to this folder;
		/// </summary>
		public ItemInfo AddItem(string name, Guid classGuid) {
			TSItem ti = (TSItem)ClassFactory.CreateClass(classGuid);
			if (ti == null)
				throw new Exception("The specified class is not registered in the system (" + classGuid.ToString() + ")");
			
			ti.Create(this.ItemID, name);
			return AddItem(ti);
		}
		
		/// <summary>
		/// Adds a file to this folder;
		/// </summary>
		public ItemInfo AddFile(string path) {
			TSFile ti = new TSFile();
			ti.New(path);
			return AddItem(ti);
		}
		
		/// <summary>
		/// Adds an item to this folder;
		/// </summary>
		public ItemInfo AddItem(TSItem item) {
			// The child is only added in memory and marks the folder changed; nothing is written
			// until Save.
			ItemInfo info = new ItemInfo(item);
			item.SetParent(this);
			children.Add(info);
			this.hasChanges = true;
			return info;
		}
		
		/// <summary>
		/// Adds a new sub-folder to this folder
		/// </summary>
		/// <param name="folderName">name of the child folder</param>
		/// <returns>ItemInfo of the added folder</returns>
		public ItemInfo AddSubFolder(string folderName) {
			TSFolder tf = new TSFolder(this);
			tf.New();
			tf.ItemName = folderName;
			tf.ParentID = ItemID;
			return AddItem(tf);
		}
		
		#endregion Data Retrieval Methods
		
		#region Database Update Methods
		/// <summary>
		/// Saves the changes made to this instance. If no changes were made, this operation has no effect.
		/// </summary>
		public override void Save() {
			// The row state is captured before base.Save runs, because saving accepts the row and
			// would hide whether the folder was newly added, deleted or modified; the switch below
			// depends on the earlier state.
			DataRowState oldState = CurrentItemRow.RowState;
			
			if (DataSet.HasChanges())
				base.Save();
			
			switch (oldState) {
				case DataRowState.Added:
					// A newly added folder has no saved children yet, so every child is created
					// from its info if needed and saved, and the generated ID is copied back into
					// the info.
					if ( children != null && children.Count >0) {
						foreach(ItemInfo info in children) {
							if (info.Item == null)
								info.Item = TSItem.Create(info);
							info.Item.Save();
							info.ItemID = info.Item.ItemID;
						}
					}
					break;
				// When the folder itself was deleted, pending children and pending deletions are
				// dropped rather than saved.
				case DataRowState.Deleted:
					if (children != null)
						children.Clear();
					if (deletedChildren != null)
						deletedChildren.Clear();
					break;
				default:	
					// For an existing folder, only loaded children that changed or are containers
					// are saved; containers are always saved so their own nested changes are
					// flushed.
					if (children != null) {
						foreach(ItemInfo info in children) {
							if (info.Item != null) {
								if (info.Item.HasChanges || info.Item.IsContainer) {
									info.Item.Save();
									info.ItemID = info.Item.ItemID;
								}
							}
						}
					}
					break;
			}
			
			// Deferred child deletions run after the folder and its children are saved, and the
			// table is cleared so a second Save does not delete them again.
			if (deletedChildren != null) {
				foreach(int childID in deletedChildren.Keys)
					TSItem.DeleteItem(childID);
				deletedChildren.Clear();
			}
			// Cleared last so HasChanges reports false only after children and deletions have been
			// written.
			hasChanges = false;
			
		}
		
		#endregion
		
		#region Reload
		/// <summary>
		/// Reloads the data from the database.
		/// </summary>
		public override void Reload() {
			base.Reload();
		}

		#endregion
		
		#region Shared Methods
		/// <summary>
		/// Returns a Folder instance corresponding to the data given.
		/// </summary>
		public static TSFolder CreateFolder(int parentID, string name) {
			TSFolder rv = new TSFolder(parentID);
			rv.New();
			rv.ItemName = name;
			rv.Save();
			return rv;
		}
		/// <summary>
		/// Returns a Folder instance containing the specified folder data
		/// </summary>
		/// <param name="folderID">The id of the folder to retrieve.</param>
		public static TSFolder GetFolder(int folderID) {
			TSFolder rv = new TSFolder();
			rv.Read(folderID);
			return rv;
		}
		/// <summary>
		/// Returns a DataTable instance with all the folders recorded in the database
		/// </summary>
		public static DataTable GetAllItems() {
			return TSItem.GetAllItems((int)Class.BPMFolder);
		}
		
		/// <summary>
		/// Returns a DataTable instance with all the folders recorded in the database
		/// with the specified fields as columns
		/// </summary>
		public static DataTable GetAllItems(string fieldList) {
			return TSItem.GetAllItems((int)Class.BPMFolder, fieldList);
		}
		
		/// <summary>
		/// Returns the ID a folder
		/// </summary>
		/// <param name="parentID">The ID of the folder to search in</param>
		/// <param name="itemName">the name of the folder to find</param>
		public static int GetItemID(int parentID, string itemName) {
			IGenericContainerAdapter pda = (IGenericContainerAdapter)(ClassFactory.GetDataAdapter((int)Class.BPMFolder));
			SQLFilterStruct sql;
			sql.ClassID = 1;
			sql.ShortFieldName = "Name";
			sql.Operations = new ArrayList((string[])new String[]{"LIKE ?"});
			sql.Conditions = new ArrayList((object[])new object[]{itemName});
			DataTable dt = pda.GetChildItems(parentID, "ItemID,Name", new SQLFilterStruct[] {sql});
			foreach (DataRow dr in dt.Rows) {
				// LIKE may match loosely, so the exact name is checked again ignoring case; 0
				// means no match.
				if (string.Compare(itemName, dr["Name"] as string, true) == 0)
					return (int)dr["ItemID"];
			}
			return 0;
		}
		#endregion
		
		#region Synchronization
		/// <summary>
		/// Merges the specified data set with the current data in the specified table and returns 
		/// the result.
		/// </summary>
		protected void MergeItems(DataSet source) {
			// The source data set is wrapped in a folder so its ID and revision can be read
			// through the normal properties.
			TSFolder sourceFolder = new TSFolder();
			sourceFolder.DataSet = source;
			
			this.ItemID = sourceFolder.ItemID;
			this.CurrentItemRow["Revision"] = sourceFolder.Revision;
			
			foreach (DataRow cp in source.Tables["tsCustomProperties"].Rows) {
				// Quotes in the name are doubled so the Select filter expression stays valid.
				DataRow[] targetRow = this.DataSet.Tables["tsCustomProperties"].Select("Name = '" + Convert.ToString(cp["Name"]).Replace("'", "''")+"'");
				// Properties missing here are imported; existing ones only take the source
				// EntryID, keeping local values.
				if (targetRow.Length == 0) {
					this.DataSet.Tables["tsCustomProperties"].ImportRow(cp);
				}
				else
					targetRow[0]["EntryID"] = cp["EntryID"];
			}
		}
		
		/// <summary>
		/// Returns the ID of the item identified by the specific name.
		/// </summary>
		public static int Exists(int parentID, string name) {
			return TSItem.Exists(parentID, name,(int)Class.BPMFolder);
		}
		
		/// <summary>
		/// Returns the ID of the item identified by the specific name.
		/// </summary>
		public override int Exists() {
			// Nothing below runs when the base check finds no item.
			int itemID = base.Exists();
			if (itemID != 0) {
				// update item on server (if there)
				if (ClassFactory.Online && ClassFactory.OnlineSubmit) {
					IFolderAdapter remPda = (IFolderAdapter)ClassFactory.GetRemoteDataAdapter((int)Class.BPMFolder);
					// The remote item is merged, locked, updated and always unlocked in finally; a
					// lost connection skips remote sync.
					try {
						DataSet remItem = remPda.GetItem(itemID, DataSet.Clone());
						MergeItems(remItem);
						base.SetModified();
						remPda.Lock(itemID, true);
						try {
							remPda.Update(DataSet);
						}
						finally {
							remPda.Lock(itemID, false);
						}
					} catch (ConnectionException) {
						// do not sync if there is no connection
					}
				}
				// modify local one
				if (ClassFactory.UseLocalData) {
					IFolderAdapter localPda = (IFolderAdapter)ClassFactory.GetLocalDataAdapter((int)Class.BPMFolder);
					// The local store is looked up by parent and name, so the item is inserted
					// when missing there and updated otherwise.
					itemID = localPda.Exists(ParentID, ItemName, (int)Class.BPMFolder);
					if (itemID == 0)
						base.SetNew();
					else {
						DataSet localItem = localPda.GetItem(itemID, DataSet.Clone());
						MergeItems(localItem);
						base.SetModified();
					}
					localPda.Update(DataSet);
					base.SetModified();
				}
			}
			// Returns 0 in every path, even when the item was found and synced.
			return 0;
		}
		#endregion
		
		#region Serializeable
		internal override XmlNode Serialize(XmlDocument doc, XmlNode rootNode) {
			XmlNode subnode = base.Serialize(doc, rootNode);
			
			// serialize the children
			if (children != null && children.Count > 0) {
				// A loaded child writes its full data; an unloaded one writes only an Info element
				// with its identity attributes.
				XmlNode snc = doc.CreateElement("children");
				subnode.AppendChild(snc);
				
				foreach (ItemInfo info in children) {
					if (info.Item != null)
						info.Item.Serialize(doc, snc);
					else {
						XmlNode node = doc.CreateElement("Info");
						XmlAttribute nameAttr;
						nameAttr = doc.CreateAttribute("id");
						nameAttr.Value = Convert.ToString(info.ItemID);
						node.Attributes.Append(nameAttr);
						nameAttr = doc.CreateAttribute("name");
						nameAttr.Value = info.Name;
						node.Attributes.Append(nameAttr);
						nameAttr = doc.CreateAttribute("classid");
						nameAttr.Value = Convert.ToString(info.ClassID);
						node.Attributes.Append(nameAttr);
						nameAttr = doc.CreateAttribute("parent");
						nameAttr.Value = Convert.ToString(info.ParentID);
						node.Attributes.Append(nameAttr);
						nameAttr = doc.CreateAttribute("acl");
						nameAttr.Value = Convert.ToString(info.AccessMask);
						node.Attributes.Append(nameAttr);
						
						snc.AppendChild(node);
					}
				}
			}
			return subnode;
		}
		
		internal override bool Deserialize(XmlNode root) {
			if (!base.Deserialize(root))
				return false;
			
			// Only the first children element is read; the method returns right after it.
			foreach (XmlNode node in root.ChildNodes) {
				if (node.Name == "children") {
					foreach (XmlNode childNode in node.ChildNodes) {
						ItemInfo childInfo = null;
						// Info elements need all five attributes; a missing one makes GetNamedItem
						// return null and reading Value throws.
						if (childNode.Name == "Info") {
							int id = Convert.ToInt32(childNode.Attributes.GetNamedItem("id").Value);
							string name = childNode.Attributes.GetNamedItem("name").Value;
							int classId = Convert.ToInt32(childNode.Attributes.GetNamedItem("classid").Value);
							int acl = Convert.ToInt32(childNode.Attributes.GetNamedItem("acl").Value);
							int parent = Convert.ToInt32(childNode.Attributes.GetNamedItem("parent").Value);
							childInfo = new ItemInfo(id,parent, name, classId, acl);
						}
						else {
							TSItem childItem = DeserializeItem(childNode);
							// Children that cannot be deserialized are skipped.
							if (childItem == null)
								continue;
							childInfo = new ItemInfo(childItem);
							if (children == null)
								children = new ItemInfoCollection();
						}
						children.Add(childInfo);
					}
					return true;
					}
			}
			return true;
		}
		#endregion
		
		#region Copy methods
		/// <summary>
		/// Updates the data with rows from a different source.
		/// </summary>
		/// <param name="fullRow">The source row.</param>
		public  void  ImportRow(DataRow fullRow)
		{
			New();
			
			// set the data
	        ItemID	=	fullRow.Table.Columns.Contains("A_ItemID")?Convert.ToInt32(fullRow["A_ItemID"]):Convert.ToInt32(fullRow["ItemID"]);
	        ParentID =	fullRow.Table.Columns.Contains("A_ParentID")?Convert.ToInt32(fullRow["A_ParentID"]):Convert.ToInt32(fullRow["ParentID"]);
	        ItemName = 	fullRow.Table.Columns.Contains("A_Name")?Convert.ToString(fullRow["A_Name"]):Convert.ToString(fullRow["Name"]);
	        OwnerID  = 	fullRow.Table.Columns.Contains("A_OwnerID")?(Convert.ToInt32(fullRow["A_OwnerID"])):(Convert.ToInt32(fullRow["OwnerID"]));
	        // A null modification or creation date falls back to the current time; a missing
	        // creation column does too.
	        DateModified = fullRow.Table.Columns.Contains("A_DateModified")?((fullRow["A_DateModified"] is System.DBNull)?(System.DateTime.Now):(Convert.ToDateTime(fullRow["A_DateModified"]))):((fullRow["DateModified"] is System.DBNull)?(System.DateTime.Now):(Convert.ToDateTime(fullRow["DateModified"])));
	        DateCreated = fullRow.Table.Columns.Contains("C_DateCreated")?((fullRow["C_DateCreated"] is System.DBNull)?(System.DateTime.Now):(Convert.ToDateTime(fullRow["C_DateCreated"]))):(fullRow.Table.Columns.Contains("DateCreated")?((fullRow["DateCreated"] is System.DBNull)?(System.DateTime.Now):(Convert.ToDateTime(fullRow["DateCreated"]))):(System.DateTime.Now));
			// Changes are accepted so the imported folder is not reported as having unsaved edits.
			dataSet.AcceptChanges();
		}
		#endregion
	}
}
