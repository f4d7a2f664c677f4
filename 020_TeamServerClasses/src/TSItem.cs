using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Xml;

using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;

namespace TeamServer.Classes
{
	/// <summary>
	/// Base of every business object: one item held in the DataSet of its class, whose tsItems row
	/// is the current row. Reads and saves go through the item adapter of the class; new items get
	/// negative temporary IDs until the server returns the real ones.
	/// </summary>
	public class TSItem : Component, IGenericClass
	{
		#region Fields
		protected int parentID;
		protected DataSet dataSet;
		/// <summary>
		/// Name of the tsItems table that holds the item rows.
		/// </summary>
		protected string table = Tables.ItemTable;

		private int classID = (int)Class.Item;
		private string classTableName;
		private int currentRowIndex = -1;
		private IItemAdapter dataAdapter;
		private IFileAdapter attachmentFileAdapter;
		private TSAttachment attachment;
		private TSCustomProperties customProperties;
		private static int lastTempID = 0;
		#endregion

		#region Construction
		public TSItem()
		{
		}

		public TSItem(IContainer container)
		{
			container.Add(this);
		}

		public TSItem(TSFolder parent)
		{
			parentID = parent.ItemID;
		}

		public TSItem(int parentID)
		{
			this.parentID = parentID;
		}

		/// <summary>
		/// An item over data already read, e.g. a synchronised data set.
		/// </summary>
		public TSItem(DataSet ds)
		{
			DataSet = ds;
		}
		#endregion

		#region Properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ClassID
		{
			get { return classID; }
			set { classID = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ClassInfo ClassInfo
		{
			get { return ClassFactory.GetClassInfo(classID); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string TableName
		{
			get
			{
				if (classTableName == null && ClassInfo != null)
					classTableName = ClassInfo.TableName;
				return classTableName;
			}
			set { classTableName = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual DataSet DataSet
		{
			get
			{
				if (dataSet == null)
					CreateDataSet();
				return dataSet;
			}
			set
			{
				dataSet = value;
				DataTable dt = (value != null) ? value.Tables[table] : null;
				currentRowIndex = (dt != null && dt.Rows.Count > 0) ? 0 : -1;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTable DataTable
		{
			get { return DataSet.Tables[table]; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int CurrentRowIndex
		{
			get { return currentRowIndex; }
			set { currentRowIndex = value; }
		}

		/// <summary>
		/// The tsItems row at CurrentRowIndex, or null when there is none.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataRow CurrentRow
		{
			get
			{
				DataSet ds = DataSet;
				DataTable dt = (ds != null) ? ds.Tables[table] : null;
				if (dt == null || currentRowIndex < 0 || currentRowIndex >= dt.Rows.Count)
					return null;
				return dt.Rows[currentRowIndex];
			}
		}

		/// <summary>
		/// A field by name through Get/SetProperty, so a generic class reaches its class row too
		/// (the SDK's items read and write fields so).
		/// </summary>
		public object this[string fieldName]
		{
			get { return GetProperty(fieldName); }
			set { SetProperty(fieldName, value); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ItemID
		{
			get
			{
				object id = get_property(CurrentRow, "ItemID");
				return (id == null || id == DBNull.Value) ? 0 : Convert.ToInt32(id);
			}
			set { set_property(CurrentRow, "ItemID", value); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ParentID
		{
			get
			{
				if (IsValidForRead(CurrentRow, "ParentID"))
					return Convert.ToInt32(CurrentRow["ParentID"]);
				return parentID;
			}
			set
			{
				parentID = value;
				set_property(CurrentRow, "ParentID", value);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ItemName
		{
			get
			{
				if (IsValidForRead(CurrentRow, "Name"))
					return Convert.ToString(CurrentRow["Name"]);
				return null;
			}
			set { set_property(CurrentRow, "Name", value); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Revision
		{
			get
			{
				if (IsValidForRead(CurrentRow, "Revision"))
					return Convert.ToInt32(CurrentRow["Revision"]);
				return 0;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int OwnerID
		{
			get
			{
				if (IsValidForRead(CurrentRow, "OwnerID"))
					return Convert.ToInt32(CurrentRow["OwnerID"]);
				return 0;
			}
			set { set_property(CurrentRow, "OwnerID", value); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime DateModified
		{
			get
			{
				if (IsValidForRead(CurrentRow, "DateModified"))
					return Convert.ToDateTime(CurrentRow["DateModified"]);
				return DateTime.MinValue;
			}
			set { set_property(CurrentRow, "DateModified", value); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ItemSize
		{
			get { return IntProperty("ItemSize"); }
		}

		/// <summary>
		/// ID of the user holding the lock, 0 when the item is not locked.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LockedBy
		{
			get { return IntProperty("LockedBy"); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TSPermissions AccessMask
		{
			get { return (TSPermissions)IntProperty("AccessMask"); }
		}

		private int IntProperty(string name)
		{
			object value = GetProperty(name);
			return (value == null || value == DBNull.Value) ? 0 : Convert.ToInt32(value);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsContainer
		{
			get { return ClassInfo != null && ClassInfo.IsContainer; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool HasChanges
		{
			get { return dataSet != null && dataSet.HasChanges(); }
		}

		/// <summary>
		/// The adapter of the item's class, made by CreateAdapter on first use unless one was set.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IItemAdapter DataAdapter
		{
			get
			{
				if (dataAdapter == null)
					dataAdapter = CreateAdapter();
				return dataAdapter;
			}
			set { dataAdapter = value; }
		}

		/// <summary>
		/// Adapter that takes the bodies of the attachments, the one of the file class.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IFileAdapter AttachmentFileAdapter
		{
			get
			{
				if (attachmentFileAdapter == null)
					attachmentFileAdapter = ClassFactory.GetDataAdapter(Class.File) as IFileAdapter;
				return attachmentFileAdapter;
			}
			set { attachmentFileAdapter = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TSAttachment Attachment
		{
			get
			{
				if (attachment == null)
					attachment = new TSAttachment(this);
				return attachment;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TSCustomProperties CustomProperties
		{
			get
			{
				if (customProperties == null)
					customProperties = new TSCustomProperties(this);
				return customProperties;
			}
		}
		#endregion

		#region Data set and rows
		protected virtual IItemAdapter CreateAdapter()
		{
			return ClassFactory.GetDataAdapter(ClassID) as IItemAdapter;
		}

		protected virtual void CreateDataSet()
		{
			ClassInfo ci = ClassInfo;
			if (ci != null)
				dataSet = ci.DataSet;
		}

		/// <summary>
		/// Takes the parent ID of the current row and puts the index back in range after the rows
		/// changed.
		/// </summary>
		protected virtual void reload_variables()
		{
			DataTable dt = (dataSet != null) ? dataSet.Tables[table] : null;
			if (dt == null || currentRowIndex >= dt.Rows.Count)
				currentRowIndex = (dt != null && dt.Rows.Count > 0) ? 0 : -1;
			if (IsValidForRead(CurrentRow, "ParentID"))
				parentID = Convert.ToInt32(CurrentRow["ParentID"]);
		}

		protected bool IsValidForRead(DataRow row, string field)
		{
			return row != null && row.RowState != DataRowState.Deleted && row.Table.Columns.Contains(field) && !row.IsNull(field);
		}

		/// <summary>
		/// Returns the column the field is written to, or null when the row has no such column.
		/// </summary>
		protected virtual string IsValidForWrite(DataRow row, string field)
		{
			if (row != null && row.RowState != DataRowState.Deleted && row.Table.Columns.Contains(field))
				return field;
			return null;
		}

		/// <summary>
		/// Value of the field (DBNull when empty), or null when the row has no such column.
		/// </summary>
		protected object get_property(DataRow row, string field)
		{
			string column = IsValidForWrite(row, field);
			return (column != null) ? row[column] : null;
		}

		protected void set_property(DataRow row, string field, object value)
		{
			string column = IsValidForWrite(row, field);
			if (column != null)
				row[column] = (value == null) ? DBNull.Value : value;
		}

		/// <summary>
		/// Writes the value only when it differs, so an unchanged field leaves the row unchanged.
		/// </summary>
		protected void set_check_property(DataRow row, string field, object value)
		{
			string column = IsValidForWrite(row, field);
			if (column == null)
				return;
			object newValue = (value == null) ? DBNull.Value : value;
			if (!row[column].Equals(newValue))
				row[column] = newValue;
		}

		public virtual void SetProperty(string name, object value)
		{
			set_property(CurrentRow, name, value);
		}

		public virtual object GetProperty(string name)
		{
			return get_property(CurrentRow, name);
		}

		public void MergeDataSet(DataSet ds)
		{
			TSBasic.MergeDataSet(DataSet, ds);
		}

		public void MergeDataSet(DataTable dt)
		{
			TSBasic.MergeDataSet(DataSet, dt);
		}

		/// <summary>
		/// Takes the current values of the given data set into this item's rows.
		/// </summary>
		public virtual void Refresh(DataSet ds)
		{
			MergeDataSet(ds);
			reload_variables();
		}

		public void Refresh()
		{
			Reload();
		}

		public virtual void Reload()
		{
			int itemID = ItemID;
			DataSet.Clear();
			attachment = null;
			customProperties = null;
			GetItem(itemID);
		}

		public bool RejectChanges()
		{
			if (dataSet == null || !dataSet.HasChanges())
				return false;
			dataSet.RejectChanges();
			reload_variables();
			return true;
		}

		public virtual void SetModified()
		{
			DataRow row = CurrentRow;
			row.AcceptChanges();
			row.SetModified();
		}

		/// <summary>
		/// Marks every row as added, so the next update inserts the item.
		/// </summary>
		public void SetNew()
		{
			foreach (DataTable dt in DataSet.Tables)
			{
				foreach (DataRow row in dt.Rows)
				{
					if (row.RowState == DataRowState.Deleted)
						continue;
					row.AcceptChanges();
					row.SetAdded();
				}
			}
		}

		public void SetAsSubmitted()
		{
			SetAsSubmitted(DataSet);
		}

		/// <summary>
		/// Flags every row with the "_SC" column, which tells the adapters that the data was
		/// already resolved.
		/// </summary>
		public static void SetAsSubmitted(DataSet ds)
		{
			foreach (DataTable dt in ds.Tables)
			{
				if (!dt.Columns.Contains("_SC"))
					dt.Columns.Add("_SC", typeof(bool));
				foreach (DataRow row in dt.Rows)
				{
					if (row.RowState != DataRowState.Deleted)
						row["_SC"] = true;
				}
			}
		}

		/// <summary>
		/// Marks every row that is not deleted as modified, so the next update writes it over the
		/// stored one.
		/// </summary>
		public static void SetModified(DataSet ds)
		{
			foreach (DataTable dt in ds.Tables)
			{
				foreach (DataRow row in dt.Rows)
				{
					if (row.RowState == DataRowState.Deleted)
						continue;
					row.AcceptChanges();
					row.SetModified();
				}
			}
		}

		public void SetParent(TSFolder parent)
		{
			ParentID = parent.ItemID;
		}
		#endregion

		#region Reading
		public virtual DataSet Read(int itemID)
		{
			DataSet source = DataAdapter.GetItem(itemID, DataSet.Clone());
			return ReadFrom(source);
		}

		public virtual DataSet Read(int itemID, int revision)
		{
			DataSet source = DataAdapter.GetItem(itemID, revision, DataSet.Clone());
			return ReadFrom(source);
		}

		private DataSet ReadFrom(DataSet source)
		{
			DataSet.Clear();
			attachment = null;
			customProperties = null;
			try
			{
				MergeDataSet(source);
			}
			finally
			{
				if (source != null) { source.Clear(); source.Dispose(); }
			}
			currentRowIndex = (DataTable.Rows.Count > 0) ? 0 : -1;
			reload_variables();
			return DataSet;
		}

		public virtual int GetItem(int itemID)
		{
			DataSet source = DataAdapter.GetItem(itemID, DataSet);
			try
			{
				MergeDataSet(source);
			}
			finally
			{
				if (source != null) { source.Clear(); source.Dispose(); }
			}
			int count = DataTable.Rows.Count;
			CurrentRowIndex = (count == 0) ? -1 : 0;
			reload_variables();
			return count;
		}

		public void LoadAttachments(bool includeBody)
		{
			DataTable dt = DataAdapter.GetAttachments(ItemID, includeBody);
			MergeDataSet(dt);
			attachment = null;
		}

		/// <summary>
		/// Takes the attachment rows changed after the given time into the item.
		/// </summary>
		public void RefreshAttachments(DataTable attachments, DateTime since)
		{
			if (attachments == null)
				return;
			DataTable changed = attachments.Clone();
			foreach (DataRow row in attachments.Rows)
			{
				if (row.RowState != DataRowState.Deleted && (row.IsNull("DateModified") || Convert.ToDateTime(row["DateModified"]) > since))
					changed.ImportRow(row);
			}
			MergeDataSet(changed);
			attachment = null;
		}

		public virtual int Exists()
		{
			return DataAdapter.Exists(ParentID, ItemName, classID);
		}
		#endregion

		#region Creating
		/// <summary>
		/// Starts a new item under the current parent, dropping the data held so far.
		/// </summary>
		public virtual void New()
		{
			AddItemRow("");
		}

		public virtual int Create(int classID, int parentID, string name)
		{
			ClassID = classID;
			return Create(parentID, name);
		}

		public virtual int Create(int parentID, string name)
		{
			this.parentID = parentID;
			AddItemRow(name);
			return ItemID;
		}

		private void AddItemRow(string name)
		{
			DataSet.Clear();
			attachment = null;
			customProperties = null;
			DataRow row = DataTable.NewRow();
			set_property(row, "ItemID", Interlocked.Decrement(ref lastTempID));
			set_property(row, "ClassID", classID);
			set_property(row, "ParentID", parentID);
			set_property(row, "Name", name);
			set_property(row, "Revision", 1);
			set_property(row, "DateModified", DateTime.Now);
			DataTable.Rows.Add(row);
			currentRowIndex = DataTable.Rows.IndexOf(row);
		}

		public static TSItem Create(ItemInfo info)
		{
			TSItem item = (TSItem)ClassFactory.CreateClass(info.ClassID);
			if (info.ItemID > 0)
				item.GetItem(info.ItemID);
			else
				item.Create(info.ParentID, info.Name);
			return item;
		}

		/// <summary>
		/// An item of the class named in the tsItems row, holding the given data set.
		/// </summary>
		public static TSItem Create(DataSet ds)
		{
			int itemClass = Convert.ToInt32(ds.Tables[Tables.ItemTable].Rows[0]["ClassID"]);
			TSItem item = (TSItem)ClassFactory.CreateClass(itemClass);
			item.DataSet = ds;
			return item;
		}
		#endregion

		#region Saving
		/// <summary>
		/// Uploads the bodies of new attachments before the rows go to the server.
		/// </summary>
		public void PrepareDataSetForUpdate()
		{
			if (attachment != null)
				attachment.PrepareTableForUpdate();
		}

		/// <summary>
		/// Puts the IDs the server gave into the rows and accepts the changes.
		/// </summary>
		public void ApplyIdentifiers(DataSet resDS)
		{
			if (resDS != null)
			{
				TSBasic.ApplyIdentifiers(DataSet, resDS);
				if (attachment != null)
					attachment.ApplyIdentifiers(resDS);
			}
			DataSet.AcceptChanges();
			reload_variables();
		}

		public virtual int CreateItem()
		{
			if (dataSet == null)
				return 0;
			PrepareDataSetForUpdate();
			ApplyIdentifiers(DataAdapter.CreateItem(dataSet));
			return ItemID;
		}

		public virtual void Update()
		{
			PrepareDataSetForUpdate();
			ApplyIdentifiers(DataAdapter.Update(dataSet));
		}

		public DataSet Update(DataSet diffgram)
		{
			return DataAdapter.Update(diffgram);
		}

		/// <summary>
		/// Creates a new item, sends the changes of an existing one, or the deletion.
		/// </summary>
		public virtual void Save()
		{
			DataRow row = CurrentRow;
			if (row == null)
				return;
			if (row.RowState == DataRowState.Added)
				CreateItem();
			else if (HasChanges)
				Update();
		}

		public bool Lock(bool lockStatus)
		{
			return DataAdapter.Lock(ItemID, lockStatus) >= 0;
		}

		public bool CheckOut()
		{
			return Lock(true);
		}

		public void CheckIn()
		{
			Save();
			Lock(false);
		}

		/// <summary>
		/// Renames the item on the server at once, leaving the row unchanged.
		/// </summary>
		public void UpdateName(string newName)
		{
			DataAdapter.UpdateName(ItemID, newName);
			DataRow row = CurrentRow;
			DataRowState state = row.RowState;
			row["Name"] = newName;
			if (state == DataRowState.Unchanged)
				row.AcceptChanges();
		}

		public virtual void Delete()
		{
			DataRow row = CurrentRow;
			if (row != null)
				row.Delete();
		}

		public void Delete(int itemID)
		{
			DataAdapter.Delete(itemID);
		}

		public void Move(int newParent)
		{
			DataAdapter.Move(ItemID, newParent);
			parentID = newParent;
		}

		public void Publish(int itemID, bool publish, int user)
		{
			DataAdapter.Publish(itemID, publish, user);
		}

		public IGenericClass Copy(int newParent, string newName)
		{
			int newID = DataAdapter.Copy(ItemID, newParent, newName);
			TSItem copy = (TSItem)ClassFactory.CreateClass(classID);
			copy.GetItem(newID);
			return copy;
		}

		/// <summary>
		/// Frees the data of the item; the object is not used afterwards.
		/// </summary>
		public void DropItem()
		{
			if (attachment != null)
				attachment.Dispose();
			attachment = null;
			customProperties = null;
			if (dataSet != null)
			{
				dataSet.Clear();
				dataSet.Dispose();
				dataSet = null;
			}
			Dispose();
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Appends an "item" element with the class ID and the rows of the item to rootNode.
		/// </summary>
		internal virtual XmlNode Serialize(XmlDocument doc, XmlNode rootNode)
		{
			XmlElement node = doc.CreateElement("item");
			node.SetAttribute("classid", Convert.ToString(classID));
			XmlElement data = doc.CreateElement("data");
			data.InnerXml = DataSet.GetXml();
			node.AppendChild(data);
			rootNode.AppendChild(node);
			return node;
		}

		internal virtual bool Deserialize(XmlNode root)
		{
			XmlNode data = root.SelectSingleNode("data");
			if (data == null || data.FirstChild == null)
				return false;
			DataSet.Clear();
			DataSet.ReadXml(new XmlNodeReader(data.FirstChild), XmlReadMode.IgnoreSchema);
			CurrentRowIndex = (DataTable.Rows.Count > 0) ? 0 : -1;
			reload_variables();
			return true;
		}

		protected static TSItem DeserializeItem(XmlNode node)
		{
			XmlAttribute classAttr = node.Attributes["classid"];
			if (classAttr == null)
				return null;
			TSItem item = ClassFactory.CreateClass(Convert.ToInt32(classAttr.Value)) as TSItem;
			if (item == null || !item.Deserialize(node))
				return null;
			return item;
		}
		#endregion

		#region Static methods
		private static IItemAdapter ItemAdapter
		{
			get { return (IItemAdapter)ClassFactory.GetDataAdapter(Class.Item); }
		}

		/// <summary>
		/// ID of the item of that class and name in the parent, 0 when there is none.
		/// </summary>
		public static int Exists(int parentID, string name, int classID)
		{
			return ItemAdapter.Exists(parentID, name, classID);
		}

		/// <summary>
		/// ID, parent, name and class of the item, or null when it does not exist.
		/// </summary>
		public static ItemInfo GetItemInfo(int itemID)
		{
			DataTable dt = ItemAdapter.GetItem(itemID, "ItemID,ParentID,Name,ClassID");
			if (dt == null || dt.Rows.Count == 0)
				return null;
			return new ItemInfo(dt.Rows[0]);
		}

		/// <summary>
		/// One field of the item's last revision as the adapter of its class reads it (revision 0:
		/// the class's own fields, not only tsItems'), or null when it is empty.
		/// </summary>
		public static object GetItemProperty(int itemID, Class itemClass, string name)
		{
			DataTable dt = ((IItemAdapter)ClassFactory.GetDataAdapter(itemClass)).GetItem(itemID, 0, name);
			if (dt == null || dt.Rows.Count == 0 || dt.Rows[0].IsNull(name))
				return null;
			return dt.Rows[0][name];
		}

		public static DataTable GetAllItems(int classID)
		{
			return ItemAdapter.GetItems(classID);
		}

		public static DataTable GetAllItems(int classID, string fieldList)
		{
			return ItemAdapter.GetItems(classID, fieldList);
		}

		public static void DeleteItem(int itemID)
		{
			ItemAdapter.Delete(itemID);
		}
		#endregion
	}
}
