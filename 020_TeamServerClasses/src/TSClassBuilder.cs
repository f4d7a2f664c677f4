/*
 * Keeps a local DataSet of class rows ("tsClasses") and field rows ("tsClassFields"). It fills
 * that DataSet from a class-builder adapter resolved through ClassFactory, merging results in with
 * TSBasic.MergeDataSet, and sends local edits back through the same adapter. One current row backs
 * the class-attribute properties, and AddClass, GetClass, the ClassID setter and ApplyIdentifiers
 * move it. New classes and fields get negative temporary IDs from one shared counter. Update later
 * hands the adapter's result to ApplyIdentifiers, which swaps in the server IDs, registers newly
 * added classes with ClassFactory and accepts all changes. Data binding sees the DataSet's view
 * manager through IListSource.
 */
using System;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Runtime.Remoting;
using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;

namespace TeamServer.Classes
{
	/// <summary>
	/// TSClassBuilder represents classes and their fields.
	/// Classes and class fields are held as DataTables and could be modified.
	/// </summary>
	public class TSClassBuilder : System.ComponentModel.Component, IListSource
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected int	   userID;

		/// <summary>
		/// -1 means no current row; the CurrentRowIndex setter keeps currentRow in step with this
		/// index.
		/// </summary>
		int currentRowIndex = -1 ;
		protected string superClassName;
		/// <summary>
		/// Shared by AddClass and AddField and decremented on each call. For example, a first
		/// AddClass gets -1 and a following AddField gets -2. Because the setters treat ClassID
		/// &gt; 0 as an already created class, rows carrying these negative IDs stay editable.
		/// </summary>
		protected int TempID = -1;
		/// <summary>
		/// Resolved lazily by the DataAdapter property, or assigned directly through it.
		/// </summary>
		protected IClassBuilderAdapter adapter;

		public IList GetList()
		{
			// The view manager lets bound controls reach each table and relation by name.
			return dataSet.DefaultViewManager;
		}

		public bool ContainsListCollection
		{
			get { return true; }
		}


		private DataSet dataSet;
		private DataRow currentRow;				

		public TSClassBuilder()
		{
			// Takes the DataSet held by the class info registered for the ClassBuilder GUID
			// instead of reading a schema file. InitializeComponent is not called here, so
			// components stays null, which Dispose tolerates.
			dataSet = ClassFactory.GetClassInfo(TeamServer.Configuration.ClassGUID.ClassBuilder).DataSet ;
		}
		public TSClassBuilder(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();

			
			dataSet = new DataSet();
			string schemaPath = null;
			// At design time the schema path comes from ClassFactory.SchemaFilePath; at run time
			// it is ClassBuilderClass.xsd under ClassFactory.SchemasPath.
			if (DesignMode)
			{
				schemaPath = ClassFactory.SchemaFilePath ("ClassBuilder");
			}
			else
			{
				schemaPath = System.IO.Path.Combine (ClassFactory.SchemasPath, "ClassBuilderClass.xsd");
			}
			// If no schema file is found the DataSet has no tables, so ClassTable and FieldTable
			// return null.
			if (schemaPath != null && File.Exists(schemaPath)) 
			{
				dataSet.ReadXmlSchema(schemaPath);
			}
		}
		

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion


		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public int CurrentRowIndex
		{
			get { return currentRowIndex; }
			set
			{
				currentRowIndex = value;
				// An out-of-range index clears the current row instead of throwing. With 3 rows,
				// both -1 and 3 give null.
				if (currentRowIndex <0 || currentRowIndex >= ClassTable.Rows.Count)
					currentRow = null;
				else
					currentRow = ClassTable.Rows[currentRowIndex];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public DataRow CurrentRow
		{
			get { return currentRow; }
			// Setting the row directly leaves currentRowIndex unchanged, so the index and the row
			// can differ afterwards.
			set { currentRow = value; }
		}

		[Browsable(true)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public DataSet DataSet
		{
			get { return dataSet; }
			set { dataSet = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public IClassBuilderAdapter DataAdapter
		{
			get 
			{ 
				if (adapter == null)
				{
					// Resolved once, on first access, and cached; a null result from the factory
					// throws.
					adapter = (IClassBuilderAdapter)ClassFactory.GetDataAdapter (TeamServer.Configuration.ClassGUID.ClassBuilder);
					if (adapter == null)
						throw new Exception ("Class Builder is not configured properly. Can not set the adapter");
				}
				return adapter; 
			}
			set { adapter = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public DataTable ClassTable
		{
			get { return dataSet.Tables["tsClasses"]; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public DataTable FieldTable
		{
			get { return dataSet.Tables["tsClassFields"]; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public string ClassTableName
		{
			get { return ("tsClasses"); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public string FieldTableName
		{
			get { return ("tsClassFields"); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public string ClassFieldsRelationName
		{
			// Yields "tsClasses.tsClassFields".
			get { return (ClassTableName + ".tsClassFields"); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public int UserID
		{
			get { return userID; }
			set { userID = value; }
		}

		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public int ClassID
		{
			get
			{
				// Returns 0 when no row is current. A temporary row returns its negative ID.
				if (currentRow != null)
					return (int)currentRow["ClassID"];
				return 0;
			}
			set
			{
				// Only loaded rows can be selected; the first match becomes current, and
				// currentRowIndex is not updated.
				DataRow[] drClass = ClassTable.Select (@"ClassID = " + value.ToString());
				if (drClass.Length == 0)
					throw new Exception ("Specified class is not loaded.");
				currentRow = drClass[0];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Guid ClassGUID
		{
			get
			{
				if (currentRow != null)
					return new Guid (Convert.ToString(currentRow["ClassGUID"]));
				return Guid.Empty;
			}
			set
			{
				// A positive ClassID marks a class that already exists on the server. This setter
				// writes without an IsValid check, so a current row must exist. The GUID is stored
				// in its string form, which is what GetClass(Guid) matches against.
				if (ClassID > 0)
					throw new Exception ("Cannot change class GUID on already created class.");
				currentRow["ClassGUID"] = value.ToString();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ClassName
		{
			get
			{
				if (!IsValid("ClassName"))
					return null;
				return (string)currentRow["ClassName"];
			}
			set
			{
				if (ClassID > 0)
					throw new Exception ("Cannot change class Name on already created class.");
				currentRow["ClassName"] = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowRevision
		{
			get
			{
				// Like the other IsValid-guarded setters below, this one silently does nothing
				// when there is no current row or no such column.
				if (!IsValid("AllowRevisions"))
					return false;
				return Convert.ToBoolean(currentRow["AllowRevisions"]);				
			}
			set
			{
				if (IsValid("AllowRevisions"))
					currentRow["AllowRevisions"] = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Description
		{
			get
			{
				if (!IsValid("Description")) 
					return ("");
				return ((string)currentRow["Description"]);
			}
			set
			{
				if (IsValid("Description"))
					currentRow["Description"] = value;
			}
		}


		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsContainer
		{
			get
			{
				if (!IsValid("isContainer"))
					return false;
				return Convert.ToBoolean(currentRow["isContainer"]);				
			}
			set
			{
				if (IsValid("isContainer"))
					currentRow["isContainer"] = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public int SuperClassID
		{
			get 
			{ 
				object bclassID = null;
				// -1 stands for no base class: no current row, no column, or a null or DBNull
				// value all give -1.
				if (IsValid("BaseClassID"))
					bclassID = currentRow["BaseClassID"];
				if (bclassID != null && bclassID != DBNull.Value)
					return (int)bclassID; 
				return -1;
			}
			set
			{
				if (ClassID > 0)
					throw new Exception ("Cannot change super class for already created sub-class.");
				// The ClassID > 0 check runs before the column check, so an existing class throws
				// even if the column is absent.
				if (IsValid ("BaseClassID"))
					currentRow["BaseClassID"] = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public string SuperClassName
		{
			get
			{
				// Both null and DBNull in an existing column fall through to the lookup below.
				bool hasColumn = IsValid("SuperClassName");
				if (hasColumn && currentRow["SuperClassName"] != null && currentRow["SuperClassName"] != DBNull.Value)
					return(string)currentRow["SuperClassName"];

				// The name is resolved through ClassFactory.GetClassInfo, and -1 yields an empty
				// string. The result is cached in a SuperClassName column, which is added to
				// ClassTable if it is missing. Writing the cached value turns an Unchanged row
				// into Modified.
				int cid = SuperClassID;
				string superCN = cid == -1? "": ClassFactory.GetClassInfo (cid).ClassName;
				if (!hasColumn)
					ClassTable.Columns.Add ("SuperClassName");
				currentRow["SuperClassName"] = superCN;

				return superCN;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Builds a detached row, fills it through the property setters, then adds it to
		/// ClassTable. It returns the temporary negative ClassID.
		/// </summary>
		public int AddClass (int baseClassID, Guid classGUID, 
			string name, bool allowRevisions, string description, bool isContainer)
		{
			DataSet ds = DataSet;
			if (ClassTable == null)
				throw new Exception("DataSet error: cannot load Field table.");

			currentRow = ClassTable.NewRow();

			// ClassID must be set first. The setters that follow read ClassID, which casts this
			// column to int, and a negative value lets their ClassID > 0 checks pass. For example,
			// with TempID at -1 the row gets -1 and TempID becomes -2.
			currentRow["ClassID"] = TempID--;
			SuperClassID = baseClassID;
			ClassGUID = classGUID;
			ClassName = name;
			AllowRevision = allowRevisions;
			Description = description;
			IsContainer = isContainer;

			// Remaining columns get fixed values for a user-created item class.
			currentRow["OwnerID"] = UserID;
			currentRow["Builtin"] = false;
			currentRow["TableName"] = "";
			currentRow["IsItemClass"] = true;
			currentRow["TableAlias"] = "";
			currentRow["IsPrivate"] = false;

			ClassTable.Rows.Add (currentRow);
			return ClassID ;
		}

		private bool IsValid(string field)
		{
			// True only when a row is current and its table has the named column; the property
			// accessors use it to skip absent columns.
			return (currentRow != null && currentRow.Table.Columns.Contains(field));
		}

		/// <summary>
		/// Each result table is matched to a local table by name. In each result row, column 1
		/// holds the temporary ID, looked up through the local primary key, and column 0 holds the
		/// new ID. For example, a row (57, -1) rekeys local row -1 to 57. A null result only
		/// accepts all changes.
		/// </summary>
		private void ApplyIdentifiers (DataSet resDS)
		{
			if (resDS == null)
			{
				dataSet.AcceptChanges();
				return;
			}			

			foreach (DataTable dt in resDS.Tables)
			{
				//assuming resulting table always has ID and UID!!!
				DataTable oldDT = dataSet.Tables [dt.TableName];
				if (oldDT != null)
				{
					// Only the first primary-key column is rewritten, so every matched local table
					// needs a primary key.
					DataColumn dc = oldDT.PrimaryKey[0];
					foreach (DataRow dr in dt.Rows)
					{
						// find old row and update
						DataRow rw = oldDT.Rows.Find (dr[1]);
						if (rw != null)
						{
							rw[dc] = dr[0];
							//if class was added, register it locally 
							if (oldDT == ClassTable && rw.RowState == DataRowState.Added)
							{
								CurrentRow = rw;
								ClassFactory.RegisterClass (ClassID, ClassName, SuperClassID, ClassGUID);
							}
							rw.AcceptChanges();
						}
					}
				}
			}
			dataSet.AcceptChanges();
		}

		/// <summary>
		/// Same rekeying as the private overload, but driven by explicit OldID/NewID pairs; it does
		/// not register classes with ClassFactory.
		/// </summary>
		public void ApplyIdentifiers (Identifiers[] ids)
		{
			if (ids == null)
			{
				dataSet.AcceptChanges();
				return;
			}			

			foreach (Identifiers id in ids)
			{
				DataTable dt = dataSet.Tables [id.TableName];
				if (dt != null)					
				{
					DataColumn dc = dt.PrimaryKey[0];
					foreach (IDPair idp in id.IDs)
					{
						DataRow rw = dt.Rows.Find (idp.OldID);
						if (rw != null)
						{
							rw[dc] = idp.NewID;
							rw.AcceptChanges();
						}
					}
				}
			}
			dataSet.AcceptChanges();
		}

		public void Update ()
		{
			// Errors in the DataSet throw; with no pending changes the adapter is not called at
			// all.
			if (dataSet.HasErrors)
				throw new Exception("Cannot perform update: DataSet contains errors.");

			if (!dataSet.HasChanges())
				return;

			// The adapter's result goes to ApplyIdentifiers, which replaces temporary IDs and
			// accepts the changes.
			ApplyIdentifiers (DataAdapter.Update (dataSet));
		}

		/// <summary>
		/// Sends the caller's DataSet, which the parameter name shadows; the local DataSet is
		/// neither changed nor accepted.
		/// </summary>
		public void Update (DataSet dataSet)
		{
			DataAdapter.Update (dataSet);
		}

		public DataTable GetClass (int classID)
		{
			DataTable table = DataAdapter.GetItem(classID);
			int rows = table.Rows.Count;
			// Empty results are not merged. The lookup below still selects the class if it was
			// loaded earlier; if the class is not found, the current row is left as it was.
			if (rows > 0)
			{
				TSBasic.MergeDataSet (dataSet, table);
			}

			DataRow[] classes  = ClassTable.Select ("ClassID = " + classID);
			if (classes.Length != 0)		// set the row with new data as current
				CurrentRowIndex = ClassTable.Rows.IndexOf (classes[0]);
			return table;
		}

		public DataTable GetClass (Guid classGUID)
		{
			DataTable table = DataAdapter.GetClass(classGUID);
			int rows = table.Rows.Count;
			if (rows > 0)
			{
				TSBasic.MergeDataSet (dataSet, table);
			}

			// A GUID string contains no LIKE wildcards, so this behaves as an equality test on the
			// stored string form.
			DataRow[] classes  = ClassTable.Select ("ClassGUID LIKE '" + classGUID.ToString() + "'");
			if (classes.Length != 0)		// set the row with new data as current
				CurrentRowIndex = ClassTable.Rows.IndexOf (classes[0]);
			return table;
		}

		public DataTable GetExtensions (int classID)
		{
			// The result is returned without being merged into the local DataSet.
			DataTable table = DataAdapter.FillExtensions (classID);
			return table;
		}

		public DataTable GetBuiltinClasses ()
		{
			// FillBuiltIn(true) asks for built-in classes; GetUserDefinedClasses passes false.
			DataTable resTable = DataAdapter.FillBuiltIn(true);
			TSBasic.MergeDataSet (dataSet, resTable);
			return resTable;
		}

		public DataTable GetUserDefinedClasses ()
		{
			DataTable resTable = DataAdapter.FillBuiltIn(false);
			TSBasic.MergeDataSet (dataSet, resTable);
			return resTable;
		}

		public DataTable GetClasses ()
		{
			DataTable resTable = GetClasses(null);
			TSBasic.MergeDataSet (dataSet, resTable);
			return resTable;
		}

		/// <summary>
		/// Static: it resolves its own adapter on each call instead of the cached one, and it does
		/// not merge; the instance GetClasses() does the merge.
		/// </summary>
		public static DataTable GetClasses (string fieldList)
		{
			IClassBuilderAdapter adapter = 
				(IClassBuilderAdapter)ClassFactory.GetDataAdapter (TeamServer.Configuration.ClassGUID.ClassBuilder) ;
			if (adapter == null)
				throw new Exception ("The application is not configured to browse Classes.");
			DataTable resTable = adapter.Fill (fieldList);

			return resTable;
		}

		public void ReadClasses (bool builtIn, bool userDefined)
		{
			GetClasses (builtIn, userDefined, null);
		}

		public void GetClasses (bool builtIn, bool userDefined, string fieldList)
		{
			// If both flags are false nothing is fetched. If both are true every class is fetched.
			// If only one is true, FillBuiltIn(builtIn, ...) picks that kind.
			if (!builtIn && !userDefined)
				return;
			DataTable resTable;
			if (builtIn && userDefined)
				resTable = GetClasses (fieldList);
			else
				resTable = DataAdapter.FillBuiltIn(builtIn, fieldList);

			TSBasic.MergeDataSet (dataSet, resTable);

		}

		/// <summary>
		/// Fetches all classes' fields and updates class builder dataset
		/// </summary>
		public void ReadFields ()
		{
			// The whole DataSet is passed to the adapter, and the table it returns is merged back
			// in.
			DataTable resTable = DataAdapter.FillFields(DataSet);
			DataTable fieldTB = FieldTable;
			TSBasic.MergeDataSet (dataSet, resTable);
		}

		public void SetNew ()
		{
			foreach (DataTable dt in dataSet.Tables)
			{
				// SetAdded only works on Unchanged rows, so changes are accepted first. This also
				// drops rows that were pending deletion. Afterwards every row is marked Added, so
				// a following Update sends every row as an insert.
				dt.AcceptChanges();
				foreach (DataRow dr in dt.Rows)
				{
					dr.AcceptChanges();
					dr.SetAdded();
				}
			}
		}


		/// <summary>
		/// Fetches class fields and updates dataset
		/// </summary>
		/// <param name="classID">Class ID</param>
		public void ReadFields (int classID)
		{
			// FieldTable is handed to the adapter, and the result is then merged into the DataSet.
			DataTable table = DataAdapter.FillFields (classID, FieldTable);
			TSBasic.MergeDataSet (dataSet, table);
		}

		/// <summary>
		/// Fetches class fields, merge them with the passed table and reurn merged table
		/// </summary>
		/// <param name="classID"></param>
		/// <param name="table"></param>
		/// <returns>Merged with class fields table</returns>
		public DataTable ReadFields (int classID, DataTable table)
		{
			// Unlike the overload above, this one does not merge the result into the local
			// DataSet.
			return DataAdapter.FillFields (classID, table);
		}

		/// <summary>
		/// Adds a field to the class
		/// </summary>
		/// <param name="classID">Class ID</param>
		/// <param name="name">Field Name</param>
		/// <param name="type">Data type ID</param>
		/// <param name="length">Length</param>
		/// <param name="allowNull">TRUE if should allow nulls</param>
		/// <param name="defaultValue">Default value</param>
		/// <param name="description">Description</param>
		/// <returns>Assigned Field ID</returns>
		public int AddField (int classID, 
			string name, 
			int type,
			string length,
			bool allowNull,
			string defaultValue,
			string description)
		{
			// first arrage the class row
			DataRow[] foundRows = ClassTable.Select ("ClassID = " + classID);
			// A class that is not yet loaded is fetched first. If the server has none either,
			// foundRows[0] below throws.
			if (foundRows.Length == 0)
			{
				GetClass (classID);	// will add automatically to the dataset
				foundRows = ClassTable.Select ("ClassID = " + classID);
			}
			//Now we got a class row
			bool isBuiltin = Convert.ToBoolean (foundRows[0]["Builtin"]);
			if (isBuiltin)
				throw new Exception ("Cannot add Field to built-in class");

			// OK, we can add the field
			DataTable fields = FieldTable;
			DataRow newRow = fields.NewRow();

			newRow["ClassID"] = classID;
			// The temporary ID comes from the same counter as classes; for example, after an
			// AddClass that took -1 this field gets -2. The name is used for both FriendlyName and
			// FieldName.
			newRow["FieldID"] = TempID--;
			newRow["FriendlyName"] = name;
			newRow["FieldName"] = name;
			newRow["DataTypeID"] = type;
			newRow["Length"] = length;
			newRow["AllowNull"] = allowNull;
			newRow["DefaultValue"] = defaultValue;
			newRow["Description"] = description;
			newRow["Builtin"] = false;
			fields.Rows.Add (newRow);
			fields = null;
			return (int)newRow["FieldID"];
		}

		/// <summary>
		/// Removes specified class
		/// </summary>
		/// <param name="classID">Class ID</param>
		public void Remove (int classID)
		{
			DataTable ct = ClassTable;
			// The server delete runs first. The local field rows and then the class row are
			// deleted and accepted, so they disappear without leaving a pending delete for Update
			// to resend.
			DataAdapter.Delete(classID);
			DataRow[] foundRows = ct.Select ("ClassID = " + classID);

			if (foundRows.Length != 0)
			{
				DataRow curRow = foundRows[0];

				DataRow[] fieldRows  = FieldTable.Select ("ClassID = " + classID);

				foreach (DataRow fr in fieldRows)
				{
					fr.Delete();
					fr.AcceptChanges();
				}

				curRow.Delete();
				curRow.AcceptChanges();
				curRow = null;
			}
			ct = null;
		}

		/// <summary>
		/// Removes field from the class
		/// </summary>
		/// <param name="classID">Class ID</param>
		/// <param name="fieldID">Field ID</param>
		public void RemoveField (int classID, int fieldID)
		{
			DataTable ft = FieldTable;
			// The lookup uses FieldTable's primary key.
			DataRow fRow = FieldTable.Rows.Find(fieldID);

			// The placeholder rows are accepted before Delete so the field ends up in the Deleted
			// state, and a later Update then sends the removal.
			if (fRow == null)
			{
				// if not found - create a dummy to mark field as deleted on server
				DataTable ct = ClassTable;
				DataRow cRow = ct.Rows.Find (classID);
				if (cRow == null)
				{
					cRow = ct.NewRow();
					cRow["ClassID"] = classID;
					ct.Rows.Add (cRow);
					cRow.AcceptChanges();
				}

				fRow = ft.NewRow();				
				fRow["FieldID"] = fieldID;
				fRow["ClassID"] = classID;
				ft.Rows.Add (fRow);
				fRow.AcceptChanges();
			}
			
			// The delete is left pending, not accepted, until Update sends it.
			fRow.Delete();
			fRow = null;
		}

		/// <summary>
		/// Removes field from the class
		/// </summary>
		/// <param name="classID">Class ID</param>
		/// <param name="fieldName">Field name</param>
		public void RemoveField (int classID, string fieldName)
		{
			int fieldID = 0;
			// Embedded single quotes are doubled for the filter expression, and a null name is
			// treated as empty.
			DataRow[] fieldRows = FieldTable.Select ("ClassID = " + classID + " AND FieldName='" + (fieldName ?? "").Replace("'", "''") + "'");
			// A local hit is deleted only when exactly one loaded field of that class has that
			// name. Otherwise the ID is looked up on the server.
			if (fieldRows != null && fieldRows.Length == 1)
			{
				fieldRows[0].Delete();
				fieldRows = null;
				return;
			}

			// Gets the ID from the server, then falls back to the ID-based overload, which records
			// a pending delete.
			fieldID = DataAdapter.GetFieldID (classID, fieldName);
			RemoveField (classID, fieldID);
		}

		/// <summary>
		/// Updates fields in the remote DB
		/// </summary>
		/// <param name="fields">Custom dataset containing field rows to update</param>
		public void UpdateFields (DataSet fields)
		{
			DataAdapter.Update (fields);
		}

		/// <summary>
		/// Gets field rows belonging to the specified class
		/// </summary>
		/// <param name="classID">Class ID</param>
		/// <returns>Array of field rows</returns>
		public DataRow[] GetFields (int classID)
		{
			DataRow[] res = ClassTable.Select ("ClassID = " + classID);
			DataTable resTable;
			// When the class is not loaded, the class is fetched and merged; an empty result
			// throws.
			if (res.Length == 0) //class is not loaded
			{
				resTable = DataAdapter.Fill(classID);
				if (resTable.Rows.Count == 0)
					throw new Exception ("There is no such class in the system.");
				TSBasic.MergeDataSet (dataSet, resTable);
			}
			// now just go get the fields.
			DataRow[] res1 = FieldTable.Select ("ClassID=" + classID);
			if (res1.Length == 0)
			{
				// Fields are fetched only when none of them are loaded. The merge copies the
				// fetched rows into the DataSet, but the array returned is the fetched table's
				// rows, not the merged copies.
				DataTable fields = DataAdapter.FillFields(classID);
				res1 = fields.Select();
				dataSet.Merge (res1);
			}
			return res1;
		}

		/// <summary>
		/// Gets field row by its ID
		/// </summary>
		/// <param name="classID">Class ID</param>
		/// <param name="fieldID">Field ID</param>
		/// <returns>Field row</returns>
		public DataRow GetField (int classID, int fieldID)
		{
			// A row still missing after the fetch is returned as null.
			DataRow row = FieldTable.Rows.Find (fieldID);
			if (row == null) // try to find in DB
			{
				GetFields(classID);
				row = FieldTable.Rows.Find (fieldID);
			}
			return row;
		}
		#endregion Methods
	}
}
