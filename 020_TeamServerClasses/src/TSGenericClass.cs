/*
 * Wraps an item whose data spans a shared item row (tsItems, reached through the base CurrentRow
 * and CurrentRowIndex) and a class-specific row in the table named by the class's ClassInfo. Two
 * cursors are kept. The base index points into the item rows, and the private currentRowIndex
 * points into the class rows. Each load path (DataSet setter, CurrentRowIndex setter, Read,
 * GetItem, LoadHistory, New) resyncs the class cursor from the item cursor, mostly through the
 * DataRelation named after the class table. Base-class columns appear either plainly or as
 * "<alias>_<field>", and TableAlias drives that name resolution.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.OleDb;

using TeamServer.Classes.Factory;
using TeamServer.Logger;

namespace TeamServer.Classes 
{
	public class TSGenericClass : TSItem 
	{
		private string[] tableAlias;

		private string[] TableAlias 
		{
			get 
			{
				// Built on first use. Slot 0 holds the class's own alias and the remaining slots
				// hold the base classes in reverse order, so base classes [A, B] give [own, B, A].
				// With no base classes the array has one entry.
				if(tableAlias == null)
				{
					ClassInfo thisClassInfo = ClassFactory.GetClassInfo(ClassID);
					if(thisClassInfo.BaseClasses != null)
						tableAlias = new string[thisClassInfo.BaseClasses.Count + 1];
					else
						tableAlias = new string[1];

					tableAlias[0] = thisClassInfo.TableAlias;

					for(int idx = 0; idx < tableAlias.Length - 1; idx++)
					{
						tableAlias[tableAlias.Length - 1 - idx] = thisClassInfo.BaseClasses[idx].TableAlias;
					}
				}
				return tableAlias;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(true)]
			public virtual int TheClass
		{
			// TheClass only forwards to ClassID. The constructors assign ClassID = TheClass, so a
			// subclass that overrides TheClass fixes its class at construction.
			get { return ClassID; }
			set {
				ClassID = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
			[Browsable(true)]
			public override int ClassID
		{
			get 
			{ 
				// A stored class ID of 1 is reported as 0.
				if(base.ClassID == 1)
					return 0;
				return base.ClassID;
			}
			set {
				base.ClassID = value;
				// The cached dataset belongs to the previous class, so it is dropped whenever the
				// class changes.
				dataSet = null;
			}
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
			public int EditorID 
		{
			get
			{ return Convert.ToInt32(get_property(CurrentRow, "EditorID")); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
			[Browsable(true)]
			public DateTime DateCreated
		{
			get 
			{ 
				// Throws rather than returning a default when the column cannot be read from the
				// class row.
				if(IsValidForRead(CurrentRow, "DateCreated"))
					return Convert.ToDateTime(CurrentRow["DateCreated"]);
				throw new Exception("This item is not loaded."); 
			}
			protected set 
			{
				string field = IsValidForWrite(CurrentRow, "DateCreated");
				if(field != null) CurrentRow[field] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public int CurrentRevision 
		{
			get 
			{ 
				// Falls back to the item's own Revision when the class row has no readable
				// Revision column.
				if(IsValidForRead(CurrentRow, "Revision")) return (int)CurrentRow["Revision"];
				return this.Revision;
			}
		}

		public string RevisionComment
		{
			get
			{ 
				// Null when the field cannot be read; otherwise the value is cast to string.
				object val = get_property(CurrentRow, "RevComment");
				if(val != null) return (string)val;
				return null;				
			}
			set { set_property(CurrentRow, "RevComment", value); }
		}

		protected virtual string tableName 
		{
			get {
				// Uses the base TableName unless a subclass makes TheClass differ from ClassID, in
				// which case the table field is used.
				if(ClassID == TheClass) return this.TableName;
				return table;
			}
		}

		protected DataRelation relation
		{
			get {
				// The relation from item row to class row carries the same name as the class
				// table. The indexer yields null when the dataset has no relation by that name.
				return DataSet.Relations[ClassFactory.GetClassInfo(ClassID).TableName];
			}
		}

		/// <summary>
		/// Index of the class-specific row in DataTable, separate from the base index of the item
		/// row; -1 means not yet resolved.
		/// </summary>
		private int currentRowIndex = -1;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public DataTable DataTable
		{
			get { 
				// An empty or missing table name in ClassInfo falls back to the adapter's table
				// name. Null is returned when the dataset lacks that table.
				ClassInfo ci = ClassFactory.GetClassInfo(ClassID);
				string tableName = ci.TableName;
				if(tableName == "" || tableName == null)
					tableName = this.DataAdapter.GetTableName();

				if(!base.DataSet.Tables.Contains(tableName)) return null;
				return base.DataSet.Tables[tableName];  
			}
		}

		public override DataSet DataSet 
		{
			get { return base.DataSet ; }
			set
			{ 
				base.DataSet = value;
				DataTable dt = DataTable;
				// A newly assigned dataset points the class cursor at its first class row, or at
				// -1 when there is none.
				if(dt != null && dt.Rows.Count > 0)
				{
					currentRowIndex = 0;
					return;
				}
					
				currentRowIndex = -1;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public DataRow CurrentRow 
		{
			get 
			{
				// No item row means no class row either.
				if(CurrentItemRow != null)
				{
					// An unresolved cursor takes the first class row already loaded. If none is
					// loaded, the class row for the current ItemID and Revision is fetched and
					// merged, and null is returned if that still yields no rows. The fetched
					// dataset is cleared and disposed whether or not the merge succeeds.
					if(currentRowIndex == -1)
					{
						DataTable dt = DataTable;
						if(dt != null && dt.Rows.Count > 0)
							currentRowIndex = 0;
						else
						{
							DataSet source = DataAdapter.GetItem(ItemID, Revision, ClassInfo.DataSet);
							try
							{
								MergeDataSet(source);
								if(DataTable.Rows.Count > 0) 
									currentRowIndex = 0;
								else
									return null;
							}
							catch
							{
								throw;
							}
							finally
							{
								// Cleanup code
								if(source != null) { source.Clear(); source.Dispose(); source = null; }
							}
						}
					}
					
					return DataTable.Rows[currentRowIndex];
				}

				return null;
			}
		}

		/// <summary>
		/// This is the datarow of actual item id
		/// </summary>
		[Browsable(false), 
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public DataRow CurrentItemRow {
			// The shared item record, as opposed to the class-specific CurrentRow.
			get { return base.CurrentRow; }
		}

		[Browsable(false), 
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public override int CurrentRowIndex {
			get {
				return base.CurrentRowIndex;
			}
			set {
				// Moving the item cursor also moves the class cursor to the first child of the new
				// item row through relation, or to -1 when there is none. Any exception is
				// swallowed, leaving both cursors as far as they got.
				try {
					base.CurrentRowIndex = value;
					
					if (base.CurrentRow == null) { 
						return; 
					}

					DataRow[] child = base.CurrentRow.GetChildRows(this.relation);
					if(child.Length == 0) { 
						currentRowIndex = -1; 
					}					
					else {
						currentRowIndex = this.DataTable.Rows.IndexOf(child[0]);
					}
				}
				catch(Exception ex) {
					string l = ex.Message;
				}
			}
		}

		/// <summary>
		/// Default constructor which calls the base class' constructor
		/// </summary>
		public TSGenericClass(System.ComponentModel.IContainer container) : base(container)
		{
			// Assigns base.ClassID directly, so unlike the other constructors this one does not
			// drop the cached dataset.
			base.ClassID = TheClass;
		}

		/// <summary>
		/// Default constructor which calls the base class' constructor
		/// </summary>
		public TSGenericClass() : base()
		{
			this.ClassID = TheClass;
		}

		/// <summary>
		/// This constructor initializes the object with the parent object
		/// </summary>
		/// <param name="parent"></param>
		public TSGenericClass(TSFolder parent) : base(parent)
		{
			this.ClassID = TheClass;
		}

		/// <summary>
		/// This constructor initializes the object with the parent ID 
		/// </summary>
		/// <param name="parentID"></param>
		public TSGenericClass(int parentID) : base(parentID)
		{
			this.ClassID = TheClass;
		}

		/// <summary>
		/// Import item and base item datarows from other source
		/// </summary>
		/// <param name="itemRow"></param>
		public void ImportData(DataRow itemRow)
		{
			// 1. Cleanup the dataset
			DataSet.Clear();

			// check if the table and dataset is set
			if(itemRow.Table == null || itemRow.Table.DataSet == null) return;

			// The source dataset must hold a relation named after this class's table, and the item
			// row must have at least one child through it. Otherwise nothing is imported after the
			// clear above.
			DataRelation r = itemRow.Table.DataSet.Relations[ClassFactory.GetClassInfo(ClassID).TableName];
			if(r == null) return;

			DataRow[] childs = itemRow.GetChildRows(r);
			if(childs.Length == 0) return;
			
			// 2. Import the base rows first
			dataSet.Tables["tsItems"].ImportRow(itemRow);
			// The cursor is set before the class row is imported, so the class cursor lands on -1.
			// CurrentRow later resolves it to the first row, which is the one imported next.
			CurrentRowIndex = 0;

			// Only the first child row is imported.
			DataTable.ImportRow(childs[0]);

			// load custom properties.
			try 
			{
				// Custom property and attachment rows are copied best-effort; a failure in either
				// block is ignored.
				r = itemRow.Table.DataSet.Relations["tsCustomProperties"];
				if(r != null)
				{
					DataRow[] props = itemRow.GetChildRows(r);
					foreach(DataRow crow in props)
					{
						dataSet.Tables["tsCustomProperties"].ImportRow(crow);
					}
				}
			}
			catch{}

			try 
			{
				r = itemRow.Table.DataSet.Relations["tsAttachments"];
				if(r != null)
				{
					DataRow[] props = itemRow.GetChildRows(r);
					foreach(DataRow crow in props)
					{
						dataSet.Tables["tsAttachments"].ImportRow(crow);
					}
				}
			}
			catch{}
		}

		/// <summary>
		/// Splits one flattened row into one row per class in the hierarchy. A column named
		/// "&lt;alias&gt;_&lt;field&gt;" goes into field of the class with that alias, so
		/// "bug_Title" becomes Title for the class whose alias is bug. Columns without a matching
		/// prefix are ignored.
		/// </summary>
		public void Import(DataRow row)
		{
			ClassInfo ci = ClassFactory.GetClassInfo(ClassID);

			ClassCollection baseClasses = ci.BaseClasses;
			baseClasses.Add(ci);	// also store the class itself

			foreach(ClassInfo cinfo in baseClasses)
			{
				DataRow nr = cinfo.DataTable.NewRow();
				foreach(DataColumn c in row.Table.Columns)
				{
					if(c.ColumnName.StartsWith(cinfo.TableAlias + "_") )
					{
						// The name is cut at its first underscore.
						string orgName = c.ColumnName.Substring(c.ColumnName.IndexOf('_') + 1);
						nr[orgName] = row[c];
					}
				}
				
				nr.Table.Rows.Add(nr);	// ImportRow copies nothing from a detached row
				// The row is added to the ClassInfo's own table, and a copy goes into the
				// same-named table of this item's dataset.
				DataSet.Tables[cinfo.DataTable.TableName].ImportRow(nr);
			}
		}

		/// <summary>
		/// This property sets some value on all the tables in the dataset
		/// </summary>
		/// <param name="name">Name of the property or field</param>
		/// <param name="value">Value to set to</param>
		public override void SetProperty(string name, object value)
		{
			DataSet ds = DataSet;
			ds.EnforceConstraints = false;
			// Walks the tables from last to first, skipping the final two, and writes the value
			// into the row at the class cursor in each. Constraint checking is off during the
			// loop. Errors are logged and rethrown.
			for(int idx = ds.Tables.Count - 3; idx >= 0; idx--)
			{
				try 
				{
					set_check_property(ds.Tables[idx].Rows[currentRowIndex], name, value);
				}
				catch(Exception ex)
				{
					TSLogger.LogError("TSGenericClass.SetProperty " + name, ex);
					throw;
				}
			}
			ds.EnforceConstraints = true;
		}

		/// <summary>
		/// Returns a property of the current record
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public override object GetProperty(string name)
		{
			// The item row wins; the class row is consulted only when the item row yields null.
			object tRet = get_property(CurrentItemRow, name);
			if(tRet != null) return tRet;

			tRet = get_property(CurrentRow, name);
			if(tRet != null) return tRet;

			return null;
		}

		protected void SetCheckProperty(DataRow row, string fieldName, object value)
		{
			set_check_property(CurrentRow, fieldName, value);
		}

		/// <summary>
		/// Create the dataset
		/// </summary>
		protected override void CreateDataSet()
		{
			ClassInfo cf = ClassFactory.GetClassInfo(ClassID);
			// In the designer, or when the class is unknown, an empty dataset is built. It is
			// given the schema file for the raw base.ClassID if that file exists. Otherwise the
			// ClassInfo's dataset is used.
			if(DesignMode || cf == null)
			{
				try 
				{
					dataSet = new DataSet();
					string filePath = ClassFactory.SchemaFilePath((TeamServer.Configuration.Class)base.ClassID);
					if(System.IO.File.Exists(filePath))
						dataSet.ReadXmlSchema(filePath);
				}
				catch
				{
					throw;
				}
			}
			else
			{
				dataSet = cf.DataSet;
			}
		}

		public override void SetModified()
		{
			base.SetModified();			
			// DataRow.SetModified works only on an Unchanged row, so pending changes are accepted
			// first.
			CurrentRow.AcceptChanges();
			CurrentRow.SetModified();
		}

		public override DataSet Read(int itemID)
		{
			base.Read(itemID);
			// Takes the base item cursor as the class cursor.
			this.currentRowIndex = base.CurrentRowIndex;
			return DataSet;
		}

		public override DataSet Read(int itemID, int revision)
		{
			base.Read(itemID, revision);
			// The class cursor points at the first loaded class row, or at -1 when the revision
			// loaded none.
			this.currentRowIndex = (DataTable.Rows.Count == 0 )? -1 : 0;
			return this.DataSet;
		}

		public override int GetItem(int itemID)
		{
			DataSet source = this.DataAdapter.GetItem(itemID, this.DataSet);

			try
			{
				MergeDataSet(source);
			}
			catch {} // Failing is not important
			finally
			{
				// Cleanup code
				if(source != null) { source.Clear(); source.Dispose(); source = null; }
			}

			// Returns the number of class rows now held, which can include rows loaded earlier.
			// Setting CurrentRowIndex and then calling reload_variables relinks the class cursor
			// to the item row's child.
			int l = DataTable.Rows.Count;
			CurrentRowIndex = (l == 0) ? -1 : 0;
                
			reload_variables();
			return l;
		}

		public void LoadHistory(int revisionFrom, int revisionTill)
		{
			DataTable dt = this.DataAdapter.GetItemHistory(this.ItemID, revisionFrom, revisionTill);

			try
			{
				// History rows are merged into the same dataset, so the cursors are reset
				// afterwards exactly as in GetItem.
				MergeDataSet(dt);
			}
			catch {}

			int l = DataTable.Rows.Count;
			CurrentRowIndex = (l == 0) ? -1 : 0;
                
			reload_variables();
		}

		protected override string IsValidForWrite(DataRow row, string field)
		{
			// Returns the resolved column name or null. The name as given is tried first. For a
			// name with an underscore after its first character, only the part after the first
			// underscore is tried. Otherwise each alias is checked for "<alias>_<field>" and then
			// the plain field: for aliases [bug, item] and Title, the order is bug_Title, Title,
			// item_Title, Title.
			if(base.IsValidForWrite(row, field) != null)
				return field;

			if(row == null) return null;

			int idx = field.IndexOf('_');
			if(idx > 0)
			{
				field = field.Substring(idx + 1);
				if(base.IsValidForWrite(row, field) != null) return field;
				return null;
			}

			DataColumnCollection dcc = row.Table.Columns;
			string tpl = "{0}_" + field;

			string c;
			foreach(string tname in TableAlias)
			{
				c = string.Format(tpl, tname);
				if(dcc.Contains(c)) return c;
				if(dcc.Contains(field)) return field;
			}

			return null;
		}

		protected override void reload_variables()
		{
			base.reload_variables();
			// Same linking as the CurrentRowIndex setter, but errors are not swallowed.
			if(base.CurrentRow == null)
			{
				currentRowIndex = -1;
				return;
			}

			DataRow[] child = base.CurrentRow.GetChildRows(this.relation);
			if(child.Length > 0)
				currentRowIndex = this.DataTable.Rows.IndexOf(child[0]);
			else
				currentRowIndex = -1;
		}

		public override void Reload()
		{
			base.Reload();
		}

		private void SetDefault(DataRow row, string Alias, FieldInfo field)
			{
			string rowname = field.FieldName;
			// The plain field name is tried first, then "<Alias>_<field>". A field with neither
			// column is skipped.
			if(!row.Table.Columns.Contains(rowname)) 
			{
				rowname = Alias + '_' + field.FieldName;
				if(!row.Table.Columns.Contains(rowname)) 
					return;
			}

			// Only nulls in non-nullable fields are filled: an empty string, zero for the numeric
			// types, false, or the current time. Other types stay null.
			if(row.IsNull(rowname) && !field.AllowNull)
			{
				if(field.GetDataType() == typeof(string))
					row[rowname] = "";
				else if(
					field.GetDataType() == typeof(int) || 
					field.GetDataType() == typeof(short) ||
					field.GetDataType() == typeof(long) ||
					field.GetDataType() == typeof(byte) ||
					field.GetDataType() == typeof(double) ||
					field.GetDataType() == typeof(decimal))
					row[rowname] = 0;
				else if(field.GetDataType() == typeof(bool))
					row[rowname] = false;
				else if(field.GetDataType() == typeof(DateTime))
					row[rowname] = DateTime.Now;
			}

			return;
		}

		protected virtual void SetDefaults(DataRow row)
			{
			// Defaults are applied for each class in the hierarchy, using its alias as prefix. An
			// unknown class leaves the row untouched.
			ClassInfo cf = ClassFactory.GetClassInfo(ClassID);
			if(cf == null) return;

			ClassCollection baseClasses = cf.BaseClasses;
			baseClasses.Add(cf);	// also store the class itself

			FieldCollection fields;
			string tablePrefix;
			foreach(ClassInfo ci in baseClasses)
			{
				fields = ci.ClassFields;
				tablePrefix = ci.TableAlias;

				foreach(FieldInfo field in fields)
					this.SetDefault(row, tablePrefix, field);
			}
		}

		public override void Delete()
		{
			// After the base deletion, the shared item row is also marked deleted in the dataset.
			base.Delete();

			CurrentItemRow.Delete();
		}

		public override int Create(int classID, int parentID, string name)
		{
			this.ClassID = classID;
			return Create(parentID, name);
		}

		public override int Create(int parentID, string name)
		{
			// New creates the records with an empty name. The name is set afterwards, and the
			// returned ItemID is the one base.Create produced.
			this.parentID = parentID;
			New();
			ItemName = name;
			return ItemID;
		}

		public override void New()
		{
			// The item record is created first so its ItemID and Revision can be copied into the
			// class row's key columns. These are named plainly for the class itself and
			// alias-prefixed for base classes, starting at TableAlias index 1 because index 0 is
			// the class's own alias.
			base.Create(this.ParentID, "");

			// first attach the space for the OldNew record
			DataTable dt = this.DataTable;
			DataRow newRow = dt.NewRow();
			this.SetDefaults(newRow);
			int itemID = base.ItemID;
			int revision = this.Revision;

			DataColumnCollection dcc = dt.Columns;
			if(dcc.Contains("ItemID"))
				newRow["ItemID"] = itemID;
			if(dcc.Contains("Revision"))
				newRow["Revision"] = revision;

			for(int i = 1; i < TableAlias.Length; i++)
			{
				if(dcc.Contains(TableAlias[i] + "_ItemID"))
					newRow[TableAlias[i] + "_ItemID"] = itemID;
				if(dcc.Contains(TableAlias[i] + "_Revision"))
					newRow[TableAlias[i] + "_Revision"] = revision;
			}


			// reload_variables then points the class cursor at this new row through the relation.
			dt.Rows.Add(newRow);
			this.reload_variables();
		}

		/// <summary>
		/// Gets partial history of the item
		/// </summary>
		/// <param name="fieldList">Fields to retrieve</param>
		/// <returns>Table with the items</returns>
		public DataTable GetHistory(string fieldList)
		{
			// Fetched straight from the adapter and not merged into the dataset.
			return this.DataAdapter.GetItemHistory(ItemID, fieldList);
		}
	}
}
