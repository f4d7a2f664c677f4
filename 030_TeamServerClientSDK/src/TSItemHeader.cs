/*
 * Holds a lightweight header for a stored item (its id, class, name, modification date and parent
 * folder) and builds the full TSItem only when it is asked for. A header is filled from a database
 * row fetched through one static item adapter, from a folder's listing row with field values, from
 * a server-side item object, or, for a new item, from a name and class. Parent and Item are
 * resolved lazily and then cached. AttachmentCount asks, in turn, the loaded item, then the parent
 * folder, then the adapter. CreateItem uses class metadata and reflection to pick the concrete
 * TSItem type, and Copy, Move and Delete forward to the adapter or the server classes.
 */
using System;
using System.Text;
using System.Reflection;
using TeamServer.Utils;
using System.Data;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;
using GeneralClasses = TeamServer.Classes;

namespace TeamServer.Client.SDK
{
    public class TSItemHeader
    {
        /// <summary>
        /// Shared by every header. The first constructor call sets it through InitAdapter, and it
        /// is then used for lookups, attachment counts, copies and moves.
        /// </summary>
        internal static IItemAdapter itemAdapter;
        /// <summary>
        /// -1 means no creation class has been worked out yet.
        /// </summary>
        private int classIDForCreation = -1;
        /// <summary>
        /// -1 means the adapter has not been asked yet. Once fetched, the count is cached for the
        /// life of this header.
        /// </summary>
        private int attachmentCount = -1;
        private int id;
        private int classID;
        private string name;
        private DateTime dateModified;

        public int ID
        {
            get { return id; }
            internal set { id = value; }
        }

        public int ClassID
        {
            get { return classID; }
            internal set { classID = value; }
        }

        public string Name
        {
            get { return name; }
            internal set { name = value; }
        }

        public DateTime DateModified
        {
            get { return dateModified; }
            internal set { dateModified = value; }
        }

        public int AttachmentCount
        {
            get {
                // A loaded item's attachment list wins. Otherwise a resolved parent folder answers
                // for this ID. Only a header with neither queries the adapter, and only once.
                if (item == null)
                {
                    if (parent == null)
                    {
                        if (attachmentCount == -1)
                        {
                            attachmentCount = TSItemHeader.itemAdapter.GetAttachmentCount(this.ID);
                        }
                        return attachmentCount;
                    }
                    else
                        return parent.AttachmentCount(this.ID);

                }
                else
                    return item.Attachments.Count;
            }
        }

        /// <summary>
        /// 0 means no parent, so the Parent getter returns null.
        /// </summary>
        private int parentID;
        internal TSFolder parent = null;

        public TSFolder Parent
        {
            get {
                // Builds the folder from parentID on first access and caches it. For example,
                // parentID 12 with no cached folder calls CreateFolder(12) once.
                if (parent == null && parentID != 0)
                    parent = TSFolder.CreateFolder(parentID);
                return parent; 
            }
            internal set { parent = value; }
        }
        private TSItemFieldsList fields;

        public TSItemFieldsList Fields
        {
            get { return fields; }
        }

        private TSItem item;

        public TSItem Item
        {
            get
            {
                // Reading Item has the same effect as Load(false): the first read creates the
                // item, and later reads return the same instance.
                if (item == null)
                    return Load(false);
                return item;
            }
        }
        internal TSItemHeader(int id)
        {
            InitAdapter();
            InitFromDB(id);
        }
        internal TSItemHeader(int id, int classID)
        {
            InitAdapter();
            InitCreationClassID(classID);
            InitFromDB(id, classID);
        }
        internal TSItemHeader(string name, int classID, TSFolder parent)
        {
            InitAdapter();
            InitCreationClassID(classID);
            this.parent = parent;
            this.parentID = parent != null ? parent.ID : 0;
            // For a new item, the name, the classID and this header are passed to the constructor
            // of whichever type CreateItem picks, so the item exists before it has a stored id.
            item = CreateItem(classID, new object[] { name, classID, this });
        }
        /// <summary>
        /// The chained constructor sees a null parent and sets parentID to 0, which is then
        /// overwritten here so that Parent can load the folder later.
        /// </summary>
        internal TSItemHeader(string name, int classID, int parentID) : this(name, classID, (TSFolder)null)
        {
            this.parent = null;
            this.parentID = parentID;
        }

        /// <summary>
        /// Used for rows from a folder listing. The parent must not be null, because its ID is read
        /// at once.
        /// </summary>
        internal TSItemHeader(TSFolder parent, DataRow row, TSItemFieldsList fields)
        {
            InitAdapter();
            this.parent = parent;
            this.parentID = parent.ID;
            SetDataFromRow(row);
            // Must run after SetDataFromRow, because classID only gets its value from the row.
            InitCreationClassID(classID);
            InitFields(fields, row);
        }

        internal TSItemHeader(GeneralClasses.TSItem genItem)
        {
            InitAdapter();
            Refresh(genItem);
            // Runs after Refresh for the same reason: classID is copied from genItem there.
            InitCreationClassID(classID);
        }
        private void InitAdapter()
        {
            if (TSItemHeader.itemAdapter == null)
                TSItemHeader.itemAdapter = ClassFactory.GetDataAdapter(Class.Item) as IItemAdapter;
        }
        private void InitCreationClassID(int cID)
        {
            this.classIDForCreation = GetCreationClassID(cID);
        }

        /// <summary>
        /// Walks the class and its base classes and returns 4 if any of them has ID 4, otherwise 1.
        /// It also returns 1 when there is no session or no class list. For example, class 9 whose
        /// base class is 4 gives 4.
        /// </summary>
        private static int GetCreationClassID(int cID)
        {
            if (TSSession.CurrentSession != null && TSSession.CurrentSession.Classes != null)
            {
                TSClassInfo ci = TSSession.CurrentSession.Classes.GetByID(cID);
                while (ci != null)
                {
                    if (ci.ID == 4)
                        return ci.ID;
                    ci = ci.BaseClass;
                }
            }
            return 1;
        }

        protected internal static TSItem CreateItem(int classID, params object[] args)
        {
            ClassInfo ci = ClassFactory.GetClassInfo(classID);
            TypeAndAssembly taa = null;
            if (ci != null)
                taa = ci.SDKTypeAndAssembly;
            Assembly a = null;
            if (taa == null)
            {
                // With no class metadata or no SDK type, the plain TSItem in this assembly is
                // used.
                taa = new TypeAndAssembly(typeof(TSItem).FullName + "," + Assembly.GetExecutingAssembly().FullName);
                a = Assembly.GetExecutingAssembly();
            }
            else
                a = Assembly.Load(taa.AssemblyName);

            // NonPublic is included so that internal constructors can be matched. The args must
            // fit one constructor of the chosen type, or Activator throws.
            TSItem returnVal = (TSItem)Activator.CreateInstance(a.GetType(taa.TypeName), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, args, null);

            return returnVal;
        }

        private void InitItem()
        {
            int creationClass = this.classIDForCreation;
            if (creationClass == -1)
                creationClass = this.classID;
            item = CreateItem(classID, new object[] { this });
        }

        private string itemFields = null;
        private string ItemFields
        {
            get {
                // Built once and cached. The column order is item id, parent id, class id, name,
                // date modified.
                if (itemFields == null)
                    itemFields = new StringBuilder().Append(TSFolder.ITEM_ID_COL).Append(",").Append(TSFolder.PARENT_ID_COL).Append(",").Append(TSFolder.CLASS_ID_COL).Append(",").Append(TSFolder.NAME_COL).Append(",").Append(TSFolder.DATE_MODIFIED_COL).ToString();
                return itemFields;
            }
        }
        private void InitFromDB(int id)
        {
            // -1 is the unspecified-id value. An empty result set also throws, and only the first
            // row is used.
            if (id == -1)
                throw new Exception("Cannot get Class from server with unspecified ID.");

            DataTable dt = TSItemHeader.itemAdapter.GetItem(id, ItemFields);
            if (dt.Rows.Count == 0)
                throw new Exception("Item with ID " + id + " was not found in the DB.");

            DataRow dr = dt.Rows[0];
            SetDataFromRow(dr);
        }

        private void InitFromDB(int itemID, int classID)
        {
            // The same checks as the single-argument overload, but the adapter lookup is also
            // narrowed by classID.
            if (itemID == -1)
                throw new Exception("Cannot get Class from server with unspecified ID.");

            DataTable dt = TSItemHeader.itemAdapter.GetItem(itemID, classID, ItemFields);
            if (dt.Rows.Count == 0)
                throw new Exception("Item with ID " + itemID + " was not found in the DB.");

            DataRow dr = dt.Rows[0];
            SetDataFromRow(dr);
        }

        private void InitValues(string name, int classID)
        {
            this.name = name;
            this.classID = classID;
        }

        private void InitFields(TSItemFieldsList _fields, DataRow row)
        {
            fields = new TSItemFieldsList();
            TSItemField newField;
            foreach (TSItemField field in _fields)
            {
                newField = (TSItemField)field.Clone();
                // Each cloned field takes its value from the row column of the same name. The
                // field type comes from that value's runtime type, so a null column gives DBNull.
                newField.Value = row[newField.Name];
                newField.FieldType = row[newField.Name].GetType();
                fields.Add(newField);
            }
        }
        private void SetDataFromRow(DataRow row)
        {
            id = Functions.GetNotNullInt(row[TSFolder.ITEM_ID_COL]);
            classID = Functions.GetNotNullInt(row[TSFolder.CLASS_ID_COL]);
            name = Functions.GetNotNullString(row[TSFolder.NAME_COL]);
            dateModified = Functions.GetNotNullDateTime(row[TSFolder.DATE_MODIFIED_COL]);
            parentID = Functions.GetNotNullInt(row[TSFolder.PARENT_ID_COL]);
        }

        internal static TSItem GetItem(int id, int classID, int revision)
        {
            int creationClass = GetCreationClassID(classID);

            return CreateItem(classID, new object[] { id, revision });
        }

        public TSItem Load(bool forceLoad)
        {
            // Only the first call creates the item. forceLoad only matters after that, when it
            // refreshes the existing instance instead of replacing it.
            if (item == null)
            {
                InitItem();
            }
            else if (forceLoad)
                item.Refresh();
            return item;
        }

        internal void Refresh(GeneralClasses.TSItem genItem)
        {
            // The cached folder is kept only if it still matches the server's parent. Otherwise it
            // is cleared, so that Parent reloads from the new parentID.
            if (parent == null || parent.ID != genItem.ParentID)
            {
                parentID = genItem.ParentID;
                parent = null;
            }
            id = genItem.ItemID;
            name = genItem.ItemName;
            classID = genItem.ClassID;
            dateModified = genItem.DateModified;
            RefreshFields(genItem);
        }
        private void RefreshFields(GeneralClasses.TSItem genItem)
        {
            if (fields == null)
                fields = new TSItemFieldsList();
            fields.Clear();
            // Field names come from the parent folder's field list. With no resolved parent
            // folder, fields stays empty, even if parentID is set.
            if (parent == null)
                return;
            TSItemField field;
            foreach (TSItemField parentField in parent.ItemFields)
            {
                field = new TSItemField(parentField.Name);
                field.FieldType = parentField.FieldType;
                field.Value = genItem.GetProperty(parentField.Name);
                fields.Add(field);
            }
        }

        public override string ToString()
        {
            return "(" + id + ")" + name;
        }

        public TSItemHeader Copy(int targetID)
        {
            return Copy(targetID, this.name);
        }

        public TSItemHeader Copy(int targetID, string name)
        {
            // The adapter performs the copy and returns the new id. The returned header is then
            // loaded from the database by that id, so this header is left unchanged.
            int newID = itemAdapter.Copy(id, targetID, name);
            TSItemHeader newItem = new TSItemHeader(newID);
            return newItem;
        }

        public void Move(int targetID)
        {
            itemAdapter.Move(id, targetID);
            // After the server-side move, the cached folder is replaced by one built for the
            // target, so Parent reflects the move at once.
            this.parent = TSFolder.CreateFolder(targetID);
            parentID = targetID;
        }

        public void Delete()
        {
            TeamServer.Classes.TSItem.DeleteItem(id);
        }

        public void DropItem()
        {
            // Disposes the loaded item before dropping it, so the next Item access builds a fresh
            // one. DropItemInternal only clears the reference and does not dispose.
            if (item != null)
            {
                item.Dispose();
                item = null;
            }
        }
        internal void DropItemInternal()
        {
            item = null;
        }
    }
}
