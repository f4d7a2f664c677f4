using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;

using TeamServer.Utils;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Client;
using TeamServer.Client.Security;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;
using TeamServer.Data;
using TeamServer.Logger;
using GenericClasses = TeamServer.Classes;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Summary description for Item.
	/// </summary>
	[Serializable]
	public class TSItem : TSGenericObject
	{
        #region variables

		protected const int UNSPECIFIED = -1;
		/// <summary>
		/// Every member that reads or writes item data goes through this object. Most of them throw
		/// "Item is not initialized." while it is null.
		/// </summary>
		private GenericClasses.TSItem genItem;
		private SynchItemEvents events;
		private IItemAdapter itemAdapter;
		private DBConnection conn;
		private IItemAdapter dataAdapter;
        private TSItemHeader header;
        private TSHistory history;
		private TSDataParser fields;
		private TSCustomFields customFields;
		private bool attachmentsLoaded;
		private TSAttachmentsList attachments;
        #endregion

		#region internal properties

		internal protected GenericClasses.TSItem GenItem
		{
			get{ return genItem; }
		}

		protected override GenericClasses.TSItem GenericObject
		{
			// Every read through this property rebinds the generic item to ItemAdapter and its
			// current connection. This replaces the class-specific adapter that InitFromDB
			// assigned, so base-class operations such as Save always go through the item adapter
			// (the local one with local data).
			get { genItem.DataAdapter = this.ItemAdapter; return genItem;}
		}

		#endregion

		#region serialization and events

		/// <summary>
		/// Serialization constructor
		/// </summary>
		/// <param name="si"></param>
		/// <param name="context"></param>
		protected TSItem(SerializationInfo si, StreamingContext context) : base(si, context)
		{	}

		/// <summary>
		/// Get object data from serialization
		/// </summary>
		/// <param name="si"></param>
		/// <param name="context"></param>
		public override void GetObjectData(SerializationInfo si, StreamingContext context)
		{
			base.GetObjectData(si, context);
		}

		/// <summary>
		/// Represents the item Modified event; it is not raised, and handlers are not kept, while
		/// the item has no synchronization events (local data off, or the dummy constructor).
		/// </summary>
		public event SynchItemsEvent OnModified
		{
			add{ if (events != null) events.OnModified += value; }
			remove { if (events != null) events.OnModified -= value; }
		}

		/// <summary>
		/// Gets the DA of the item
		/// </summary>
		public IItemAdapter ItemAdapter
		{
			get
			{
				if(this.itemAdapter == null)
				{
					// The adapter is created once: the local one with local data, else the server's
					// (an online client such as the console keeps no database). The local one's
					// connection is reassigned on every read so that a Connection set later is
					// picked up; any adapter assigned through the setter must then be a
					// TeamServer.DataAdapters.ItemAdapter, or the cast below throws.
					itemAdapter = ClassFactory.GetDataAdapter(Class.Item) as IItemAdapter;
				}

				if (ClassFactory.UseLocalData)
					((TeamServer.DataAdapters.ItemAdapter)itemAdapter).Connection = Connection;

				return itemAdapter;
			}
			set
			{
				itemAdapter = value;
			}
		}

		protected object this[string fieldName]
		{
			get
			{
				return ((GenericClasses.TSItem)GenItem)[fieldName];
			}
			set
			{
				((GenericClasses.TSItem)GenItem)[fieldName] = value;
			}
		}

		protected DBConnection Connection
		{
			get
			{
				if(conn == null)
				{
					conn = DBConnection.GetConnection();
				}

				return conn;
			}
			set { conn = value; }
		}

		public IItemAdapter DataAdapter
		{
			get
			{
				// Built once, from the ClassID of the generic item present at first access.
				// InitFromDB assigns genItem before it reads this property, so ClassID comes from
				// the newly created item.
				if(dataAdapter == null)
					dataAdapter = CreateAdapter(ClassID);
				return dataAdapter;
			}
		}


		/// <summary>
		/// Subclasses can override this to supply a different adapter for a class ID. A null result
		/// is returned unchanged.
		/// </summary>
		protected virtual IItemAdapter CreateAdapter(int classID)
		{
			IItemAdapter ida = ClassFactory.GetDataAdapter(classID) as IItemAdapter;
			return ida;
		}

		/// <summary>
		/// Item's dataset
		/// </summary>
		public virtual DataSet DataSet
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				return ((GenericClasses.TSItem)GenItem).DataSet;
			}
		}

		/// <summary>
		/// Item's global identifier
		/// </summary>
		public virtual int ItemID
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				return ((GenericClasses.TSItem)GenItem).ItemID;
			}
            protected set
            {
                ((GenericClasses.TSItem)this.GenItem)["ItemID"] = value;
            }
		}

		/// <summary>
		/// Item's Class
		/// </summary>
		public int ClassID
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				return ((GenericClasses.TSItem)GenItem).ClassID;
			}
		}

		/// <summary>
		/// Returns the item class name
		/// </summary>
		public string ClassName
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				return ((GenericClasses.TSItem)GenItem).ClassInfo.ClassName;
			}
		}

		/// <summary>
		/// Item's creator
		/// </summary>
		public int Owner
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				return ((GenericClasses.TSItem)GenItem).OwnerID;
			}
		}

		/// <summary>
		/// Returns the editor of the item.
		/// </summary>
		public int Editor
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				if(((GenericClasses.TSItem)GenItem) is GenericClasses.TSGenericClass)
				{
					return ((GenericClasses.TSGenericClass)((GenericClasses.TSItem)GenItem)).EditorID;
				}
				else
				{
					// UNSPECIFIED (-1) is returned when the generic item is not a TSGenericClass.
					return UNSPECIFIED;//item does not hold information about the editor.
				}
			}
		}

		/// <summary>
		/// Item's name
		/// </summary>
		public virtual string Name
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				return ((GenericClasses.TSItem)GenItem).ItemName;
			}
			set
			{
				((GenericClasses.TSItem)GenItem).ItemName = value;
			}
		}

		/// <summary>
		/// Item's parent
		/// </summary>
		public TSFolder Parent
		{
			get
			{
				// The header is built from the generic item on first use. This covers constructors
				// that never received a header.
				if(header == null) InitHeader();
				if(header == null)
					throw new Exception("Item Header is not initialized.");
				return header.Parent;
			}
			protected set
			{
				if(header == null) InitHeader();
				if(header == null)
					throw new Exception("Item Header is not initialized.");
				header.Parent = value;
			}
        }

		/// <summary>
		/// Item's parent ID
		/// </summary>
		public int ParentID
		{
			get
			{
				if(((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				return ((GenericClasses.TSItem)GenItem).ParentID;
			}
		}

		public bool IsParentLoaded
		{
			// Unlike Parent, this never loads the header, so it is false until something has built
			// it.
			get { return header != null && header.parent != null; }
		}

		/// <summary>
		/// Item's revision
		/// </summary>
		public int Revision
		{
			get
			{
				if(((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				return ((GenericClasses.TSItem)GenItem).Revision;
			}
            protected set
            {
                ((GenericClasses.TSItem)GenItem)["Revision"] = value;
            }
		}
		
		/// <summary>
		/// Overall item size in bytes.
		/// </summary>
		public int Size
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				return ((GenericClasses.TSItem)GenItem).ItemSize;
			}
		}

		/// <summary>
		/// Provides access to some item's properties
		/// </summary>
		public TSItemHeader Header
		{
			// This can be null. Unlike Parent, it does not build the header on demand.
			get { return header; }
		}

        /// <summary>
        /// Item's History
        /// </summary>
        public TSHistory History
        {
            get
            {
                if (history == null) InitHistory();
                if (history == null)
                        throw new Exception("History is not initialized.");
                return history;
            }
        }

		/// <summary>
		/// Determines whether the item is locked or not.
		/// </summary>
		public bool Locked
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				// A LockedBy of 0 means nobody holds the lock.
				if(((GenericClasses.TSItem)GenItem).LockedBy == 0)//not locked
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// Returns item's LockState enumerator
		/// </summary>
		public LockStateEnum LockState
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
	
				if(((GenericClasses.TSItem)GenItem).LockedBy == 0)//not locked
				{
					return LockStateEnum.Unlocked;
				}
				else if(((GenericClasses.TSItem)GenItem).LockedBy == TSSession.CurrentSession.CurrentUserID)
				{
					return LockStateEnum.LockedSelf;
				}
				else
				{
					return LockStateEnum.LockedOther;
				}
			}
		}

		/// <summary>
		/// Returns the ID of the user which locked the item.
		/// </summary>
		public int LockedBy
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");

				return ((GenericClasses.TSItem)GenItem).LockedBy;
			}
		}

		/// <summary>
		/// Returns the item's modify date
		/// </summary>
		public DateTime DateModified
		{
			get
			{
				if( ((GenericClasses.TSItem)GenItem) == null)
					throw new Exception("Item is not initialized.");
				return ((GenericClasses.TSItem)GenItem).DateModified;
			}
            protected set
            {
                ((GenericClasses.TSItem)GenItem)["DateModified"] = value;
            }
		}

		/// <summary>
		/// Gives access to item native fileds
		/// </summary>
		public TSDataParser Fields
		{
			get
			{
				if (fields == null)
					InitFields();
				if (fields == null)
					throw new Exception("Fields could not be initialized.");

				return fields;
			}
		}


		/// <summary>
		/// Gives access to item custom fileds
		/// </summary>
		public TSCustomFields CustomFields
		{
			get
			{
				if (customFields == null)
					InitFields();
				if (customFields == null)
					throw new Exception("Custom fields could not be initialized.");

				return customFields;
			}
		}

		/// <summary>
		/// Checks whether the attachments were already loaded
		/// </summary>
		public bool AttachmentsLoaded
		{
			// This reports whether the cached list exists. InitFromGenItem and Update clear it,
			// and the next Attachments read reloads it.
			get { return attachments != null; }
		}

		/// <summary>
		/// Retrieves the item's attachments list
		/// </summary>
		public TSAttachmentsList Attachments
		{
			get
			{
				if (attachments == null)
				{
					// Attachments are loaded into the generic item first, then wrapped. The
					// wrapper is cached until the generic item is replaced.
					GenItem.LoadAttachments(false);
					attachments = new TSAttachmentsList(this, GenItem.Attachment);
					attachmentsLoaded = true;
				}

				return attachments;
			}
		}

        #endregion 

		#region initialization
        
        /// <summary>
		/// Dummy constructor
		/// </summary>
		protected internal TSItem() 
        {}

        /// <summary>
        /// Constructs an item based on its identifier with the latest revision.
        /// </summary>
        /// <param name="itemID">Item's identifier</param>
        protected internal TSItem(int itemID)
            : this(new TSItemHeader(itemID), UNSPECIFIED)
        {
        }

        /// <summary>
        /// Constructs an item based on its identifier and revision number.
        /// </summary>
        /// <param name="itemID">Item's identifier</param>
        /// <param name="revision">Revision number (-1 for latest revision)</param>
        protected internal TSItem(int itemID, int revision)
            : this(new TSItemHeader(itemID), revision)
        {
        }

		/// <summary>
		/// DE Constructor
		/// </summary>
		/// <param name="itemID">Item identifier</param>
		/// <param name="revision">Revision number, -1 for latest revision</param>
		/// <param name="classID">Item's Class ID</param>
		protected internal TSItem(int itemID, int revision, int classID )
		{
			// This is the constructor CreateInstance(classID, itemID) invokes by reflection with
			// {itemID, -1, classID}. SDK subtypes must expose the same (int, int, int) signature.
			// History is only created for an explicit revision, and the header is left to lazy
			// loading.
			InitFromDB(itemID, classID, revision);

			if(revision != UNSPECIFIED) InitHistory();

            InitEvents();
		}

		/// <summary>
		/// Header constructor
		/// </summary>
		/// <param name="header">an item header for white loading only the item, basic DATA.</param>
		protected internal TSItem(TSItemHeader header) : this(header, UNSPECIFIED)
		{
        }


        /// <summary>
        /// Complete constructor
        /// </summary>
        /// <param name="header"></param>
        /// <param name="revision"></param>
        protected internal TSItem(TSItemHeader header, int revision)
		{
			// The header must be set first, because its ID and ClassID drive the read.
			InitHeader(header);
			InitFromDB(header.ID, header.ClassID, revision);
			InitHistory();

            InitEvents();
		}

		/// <summary>
		/// Dataset constructor
		/// </summary>
		/// <param name="ds">a dataset represnting an item</param>
		protected internal TSItem(DataSet ds)
		{
			int itemClassID = 0;

			try
			{
				// The class ID comes from the first row of the "tsItems" table. A missing table,
				// an empty table or a non-numeric value all surface as the same generic exception.
				itemClassID = Convert.ToInt32(ds.Tables["tsItems"].Rows[0]["ClassID"]);
			}
			catch
			{
				throw new Exception("Unabled to create item from given dataset.");
			}

			// CreateItem loads an unregistered class on demand.
			GenericClasses.TSItem gi = CreateItem(itemClassID);

			gi.DataSet = ds;

			InitFromGenItem(gi);

            InitEvents();
		}

		/// <summary>
		/// Generic item constructor
		/// </summary>
		/// <param name="genItem">CGenericItem to be used.</param>
		protected internal TSItem(GenericClasses.TSItem genItem)
		{
			InitFromGenItem(genItem);

            InitEvents();
		}

		/// <summary>
		/// New Item constructor
		/// </summary>
		/// <param name="name">Item's name</param>
		/// <param name="classID">Item's class identifier</param>
		/// <param name="header">the header for this item entry, represents the parent, id, and name.</param>
		protected internal TSItem(string name, int classID, TSItemHeader header)
		{
			// The header, and its Parent, must be non-null, because the parent folder ID is taken
			// from it.
			if(header == null)
			{
				throw new Exception("Header cannot be null.");
			}

			InitHeader(header);

			// The in-memory item must exist before handlers attach to its DataTable. _refresh then
			// rebuilds the header from the new item.
			CreateInMem(name, classID, header.Parent.ID);
			InitHandlers();
			_refresh();

            InitEvents();									
		}

        /// <summary>
        /// New Item constructor
        /// </summary>
        protected internal TSItem(string name, int classID, int parentID)
        {
            CreateInMem(name, classID, parentID);
            InitHandlers();
            _refresh();

            InitEvents();	
        }

		/// <summary>
		/// Creates an item with specific identifier
		/// </summary>
		/// <param name="itemID"></param>
		/// <returns>TSItem with specific identifier</returns>
		public static TSItem GetItem(int itemID)
		{
			// The class is looked up first so that the SDK subtype registered for that class is
			// instantiated.
			ItemInfo info = GenericClasses.TSItem.GetItemInfo(itemID);

			if(info == null)
			{
				throw new ItemNotExistsException();
			}

			return CreateInstance(info.ClassID, itemID);
		}

		/// <summary>
		/// Creates an instance of an item based on class ID
		/// </summary>
		/// <param name="classID">the item's class id</param>
		/// <returns>An instance of a TS Item</returns>
		public static TSItem CreateInstance(int classID)
		{
			ClassInfo info = ClassFactory.GetClassInfo(classID);

			TypeAndAssembly ta;

			if(info != null)
			{
				ta = info.SDKTypeAndAssembly;
			}
			else
			{
				// For an unknown class, this falls back to plain TSItem from this assembly.
				ta = new TypeAndAssembly(typeof(TSItem).FullName + "," + Assembly.GetExecutingAssembly().FullName);
			}

			TSItem i = ClassFactory.CreateInstance(ta) as TSItem;

			return i;
		}

		/// <summary>
		/// Creates an instance of an item based on class ID and item ID
		/// Creates the instance and initializes it
		/// </summary>
		/// <param name="classID">the item's class id</param>
		/// <param name="itemID">the item's id</param>
		/// <returns>An instance of a TS Item</returns>
		public static TSItem CreateInstance(int classID, int itemID)
		{
			ClassInfo info = ClassFactory.GetClassInfo(classID);

			TypeAndAssembly ta;

			if(info != null)
			{
				ta = info.SDKTypeAndAssembly;
			}
			else
			{
				ta = new TypeAndAssembly(typeof(TSItem).FullName + "," + Assembly.GetExecutingAssembly().FullName);
			}

			TSItem i = ClassFactory.CreateInstance(ta, new object [] {itemID, UNSPECIFIED, classID}) as TSItem;

			return i;
		}

        protected GenericClasses.TSItem CreateItem(int classID)
        {
            GenericClasses.TSItem item = (GenericClasses.TSItem)ClassFactory.CreateClass(classID);

            // Load the class definition once and retry. The result can still be null, and callers
            // check for that.
            if (item == null) // Perhaps class does not exist. Load it!
            {
                TSClassBuilder.Load(classID);

                item = (GenericClasses.TSItem)ClassFactory.CreateClass(classID);
            }

            return item;
        }

        private void InitHeader(TSItemHeader header)
		{
			this.header = header;
		}

        private void InitHeader()
        {
            header = new TSItemHeader(GenItem);
        }

        private void InitHistory()
        {
            history = new TSHistory(this);
        }

        protected void InitFromDB(int id, int classID)
        {

            // An existing generic item of the same class is reused and only re-read. A new one is
            // created and bound to the class adapter only when the class differs.
            if (genItem == null || this.genItem.ClassID != classID)
            {
                this.genItem = CreateItem(classID);

                if (this.genItem == null)
                    throw new Exception("Item is not initialized.");

                this.genItem.DataAdapter = DataAdapter;
            }



            genItem.Read(id);
        }


        protected void InitFromDB(int itemID, int classID, int revision)
        {

            if (genItem == null || this.genItem.ClassID != classID)
            {
                this.genItem = CreateItem(classID);

                if (this.genItem == null)
                    throw new Exception("Item is not initialized.");

                this.genItem.DataAdapter = DataAdapter;
            }


            // UNSPECIFIED (-1) reads the latest revision.
            if (revision == UNSPECIFIED)
            {
                genItem.Read(itemID);
            }
            else
            {		
                genItem.Read(itemID, revision);
            }
        }

		protected void InitFromGenItem(GenericClasses.TSItem genItem)
		{
            this.genItem = genItem;
			// The new generic item must be in place before handlers attach to its DataTable and
			// before the header is built from it. The cached attachments belong to the previous
			// item, so they are dropped.
			InitHandlers();
			InitHeader();

			attachments = null;
			fields = null;
			customFields = null;
			history = null;
		}

		protected void InitHandlers()
		{
			// Unsubscribing first keeps repeated calls from adding duplicate handlers. Removing a
			// handler that was never added has no effect.
			DisposeHandlers();

			//subscribes to various events 
			((GenericClasses.TSItem)GenItem).DataTable.RowChanged += new DataRowChangeEventHandler(DataTable_RowChanged);
            ((GenericClasses.TSItem)GenItem).DataTable.Disposed += new EventHandler(DataTable_Disposed);
		}

		protected void DisposeHandlers()
		{
			((GenericClasses.TSItem)GenItem).DataTable.RowChanged -= new DataRowChangeEventHandler(DataTable_RowChanged);
			((GenericClasses.TSItem)GenItem).DataTable.Disposed -= new EventHandler(DataTable_Disposed);
		}

		private void InitFields()
		{
			if (fields == null)
				fields = new TSDataParser((GenericClasses.TSItem)GenItem);
			if (customFields == null)
				customFields = new TSCustomFields((GenericClasses.TSItem)GenItem);
		}

        private void InitEvents()
        {
            // When local data is off, events stays null, and OnModified handlers are not kept.
            if (!ClassFactory.UseLocalData)
                return;

            // The subscription is tied to the parent ID held at construction time.
            events = new SynchItemEvents(this, genItem.ParentID);
        }

		/// <summary>
		/// Creates TSItem in memory
		/// </summary>
		/// <param name="name">item's name</param>
		/// <param name="classID">item's class ID</param>
		/// <param name="parentID">the item's parent folder ID</param>
		private void CreateInMem(string name, int classID, int parentID)
		{
            this.genItem = CreateItem(classID);
			// CreateItem returns null when the class cannot be created even after loading it.
			if(this.genItem == null) 
			{
				throw new Exception("Invalid ClassID.");
			}

			((GenericClasses.TSItem)GenItem).New();

			((GenericClasses.TSItem)GenItem).ItemName = name;
			((GenericClasses.TSItem)GenItem).ParentID = parentID;
		}

		/// <summary>
        /// Creates a copy of an item and returns an instance of the new item
        /// </summary>
        /// <param name="targetID">Identifier of target folder</param>
        /// <returns>TSItem instance referencing the new item</returns>
		public TSItem Copy(int targetID)
		{
			// The copy keeps the current name.
			return Copy(targetID, Name);
		}

		/// <summary>
        /// Creates a copy of an item and returns an instance of the new item
        /// </summary>
        /// <param name="targetID">Identifier of target folder</param>
        /// <param name="name">New item's name</param>
        /// <returns>TSItem instance referencing the new item</returns>
		public TSItem Copy(int targetID, string name)
		{
			// The server copies the item and returns the new ID. The result is always a plain
			// TSItem read at its latest revision, whatever the class.
			int id = ItemAdapter.Copy(this.ItemID, targetID, name);
			TSItem i = new TSItem(id);

			return i;
		}

		/// <summary>
        /// Moves an item
        /// </summary>
        /// <param name="targetID">Identifier of target folder</param>
		public void Move(int targetID)
		{
			ItemAdapter.Move(this.ItemID, targetID);
			if (header != null)
			{
                // The parent is replaced with a new folder object for the target. Nothing else in
                // the generic item is re-read here.
                header.Parent = new TSFolder(targetID);
			}
			else
			{
				InitHeader();
				header.Parent = new TSFolder(targetID);
			}
		}

		/// <summary>
		/// Saves the item
		/// </summary>
		public override void Save()
		{
			base.Save();

			// The header is rebuilt from the saved generic item, so it reflects the values written
			// by the save.
			_refresh();
		}

		/// <summary>
		/// Saves item with the specified revision comment
		/// </summary>
		/// <param name="revisionComment">The comment</param>
		public override void Save(string revisionComment)
		{
			base.Save(revisionComment);
			_refresh();
		}

		/// <summary>
		/// Undos acll the changes made to the item.
		/// </summary>
		public void UndoChanges()
		{
			// RejectChanges reverts every table in the dataset to its last accepted state. The
			// header and the cached fields are not refreshed.
			if( ((GenericClasses.TSItem)GenItem) == null)
                throw new Exception("Item is not initialized.");

			((GenericClasses.TSItem)GenItem).DataSet.RejectChanges();
		}

		/// <summary>
		/// Refreshes the item from the database
		/// </summary>
		public void Refresh()
		{
			if( ((GenericClasses.TSItem)GenItem) == null)
                throw new Exception("Item is not initialized.");

			((GenericClasses.TSItem)GenItem).Refresh();
			_refresh();
		}

		/// <summary>
		/// Checks whether the item has the given permissions.
		/// </summary>
		/// <param name="permissions">the permissions to check</param>
		/// <returns>true, if the item has all the permissions specified in the permissions parameter.</returns>
		public bool HasPermissions(TSPermissions permissions)
		{
			// Permissions are checked on the server for the session user, so a session is
			// required.
			if(TSSession.CurrentSession == null)
				throw new Exception("Session is not initialized.");

			return ItemAdapter.HasPermissions(TSSession.CurrentSession.CurrentUserID, this.ItemID, permissions);
		}

		/// <summary>
		/// Checks if the item matches the given filter
		/// </summary>
		/// <param name="filter">A filter to be checked</param>
		/// <returns>true, if the items mathes the filter</returns>
		public bool Matches(TSFilter filter)
		{
			if( ((GenericClasses.TSItem)GenItem) == null)
				throw new Exception("Item is not initialized.");


			DataSet ds = ((GenericClasses.TSItem)GenItem).DataSet;
			// cc is the base classes followed by the item's own class. cc[0] gives the first
			// table, and the last entry gives the item's own table.
			ClassCollection cc = ((GenericClasses.TSItem)GenItem).ClassInfo.BaseClasses;
			cc.Add(((GenericClasses.TSItem)GenItem).ClassInfo);
			TeamServer.Interfaces.SQLFilterStruct [] SFSts = filter.GenerateFilterArray();

			string tableName = cc[0].TableName;
			string baseClassCriteria = "";

			string targetTableName = cc[cc.Count - 1].TableName;
			string targetClassCriteria = "";

			foreach(TeamServer.Interfaces.SQLFilterStruct sfs in SFSts)
			{
				int idx = cc.IndexOf(sfs.ClassID);
				// IndexOf returns -1, which equals UNSPECIFIED, when the filter's class is not in
				// this item's hierarchy. Such a filter never matches.
				if(idx == UNSPECIFIED)
				{
					return false;
				}

				//determine the field name
				string fieldName;

				// Entries at index 0 and 1 use the short field name. Deeper classes use the full
				// field name.
				if(idx == 0 || idx == 1)// represents the items or base class table
				{
					fieldName = sfs.ShortFieldName;
				}
				else
				{
					fieldName = sfs.FieldName;
				}

				//now build the conditions:
				string whereClause = "";

				for (int i = 0; i < sfs.Conditions.Count; i++)
				{
					if(i > 0) whereClause += " AND "; 
					string value;
					// DateTime uses ToString() in the invariant culture. Strings get quotes, with
					// embedded quotes doubled, as in O'Neil → 'O''Neil'. Other values are inserted
					// as they stand.
					if(sfs.Conditions[i] is DateTime)
					{
						value = string.Format("'{0}'",((DateTime)sfs.Conditions[i]).ToString(System.Globalization.CultureInfo.InvariantCulture));
					}
					else if(sfs.Conditions[i] is string)
					{
						value = string.Format("'{0}'",sfs.Conditions[i].ToString().Replace("'", "''"));
					}
					else
					{
						value = sfs.Conditions[i].ToString();
					}

					// Each operation holds a "?" placeholder for the value. For example, field
					// Size, operation "> ?" and condition 100 give " Size > 100 ". Several
					// conditions on one field are joined with AND.
					whereClause += string.Format(" {0} {1} ",fieldName, sfs.Operations[i].ToString().Replace("?", value));

				}

				// Only index 0 feeds the first table's criteria. Every other index, including 1,
				// is tested against the item's own table.
				if(idx == 0)// represents the items or base class table
				{
					if(baseClassCriteria.Length > 0) baseClassCriteria += " AND ";
					baseClassCriteria += " (" + whereClause + ") ";
				}
				else
				{
					if(targetClassCriteria.Length > 0) targetClassCriteria += " AND ";
					targetClassCriteria += " (" + whereClause + ") ";
				}
			}

			DataTable dt = ds.Tables[tableName];

			if(dt == null)
			{
				return false;
			}

			// An empty criteria string makes Select return all rows, so a table with no filter
			// only needs at least one row.
			DataRow[] dr = dt.Select(baseClassCriteria);

			if(dr.Length == 0)
			{
				return false;
			}

			dt = ds.Tables[targetTableName];

			if(dt == null)
			{
				return false;
			}

			dr = dt.Select(targetClassCriteria);

			if(dr.Length == 0)
			{
				return false;
			}

			dt = null;
            ds = null;
            dr = null;

            return true;
		}
		#endregion

		#region internal

        private void _refresh()
        {
            // The header is created when absent and refreshed in place otherwise, so existing
            // references to it stay valid.
            if (header == null)
                this.header = new TSItemHeader(GenItem);
            else
                header.Refresh(GenItem);
        }	

		#endregion

		#region events
		private void DataTable_RowChanged(object sender, DataRowChangeEventArgs e)
		{

		}

		private void DataTable_Disposed(object sender, EventArgs e)
		{
            // When the table is disposed, the item stops listening to it.
            DisposeHandlers();
		}

		#endregion

		#region member classes and functions

		/// <summary>
		/// LockState returns these values.
		/// </summary>
		public enum LockStateEnum{LockedSelf=0, LockedOther=1, Unlocked=2};

		#endregion

		/// <summary>
		/// Created a clone of the item with a new identity, no DS is sent to the sub object, as it creates its duplicates from DB.
		/// </summary>
		/// <returns>A new identity for a copy of this item.</returns>
		protected internal TSItem Clone()
		{
			// This makes a new wrapper around the same generic item, with no database read. It has
			// the same ItemID and subscribes its own handlers to the shared DataTable.
			TSItem item = new TSItem(this.GenItem);
			
			return item;
		}

		protected internal void Update(GenericClasses.TSItem item)
		{
			// This rebinds the wrapper to another generic item. Handlers are re-subscribed, the
			// header is rebuilt and cached attachments are dropped.
			InitFromGenItem(item);
		}
    }
}
