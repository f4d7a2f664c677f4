/*
 * Keeps an in-memory copy of tsClasses and tsClassFields in one instance stored in the current
 * AppDomain, and answers property lookups on classes and fields from it. The copy is loaded when
 * the instance is built and reloaded by Refresh; each read and the reload lock the same DataSet.
 * Lookups by ID use the tables' primary keys, while lookups by class and field name run a row
 * filter.
 */
using System.Data;
namespace TeamServer.Data
{
	public class ClassDBFactory
	{
		private const string tblClass = "tsClasses";

		private const string tblField = "tsClassFields";

		private const string dsField = "Field";

		private const string dsClass = "Class";

		private const string relClassField = "FK_ClassField";

		private DataSet classDS;

		private DataTable classTable;

		private DataTable fieldTable;

		private System.Data.Common.DbDataAdapter adapter;

		private DbDataAdapterHelper dataAdapterHelper;

		/// <summary>
		/// The first access creates the instance and stores it in the AppDomain data slot named
		/// ClassDBFactory; later accesses return the stored instance.
		/// </summary>
		public static ClassDBFactory Factory
		{
			get
			{
				ClassDBFactory classDBFactory = (ClassDBFactory)System.AppDomain.CurrentDomain.GetData("ClassDBFactory");
				if (classDBFactory == null)
				{
					classDBFactory = new ClassDBFactory();
					System.AppDomain.CurrentDomain.SetData("ClassDBFactory", classDBFactory);
				}
				return classDBFactory;
			}
		}

		private DbDataAdapterHelper DataAdapterHelper
		{
			get
			{
				if (this.dataAdapterHelper == null)
				{
					this.dataAdapterHelper = new DbDataAdapterHelper();
				}
				return this.dataAdapterHelper;
			}
		}

		/// <summary>
		/// Builds the key schema, fills both tables on a temporary connection and then disposes
		/// that connection. The adapter is kept so Refresh can reuse it.
		/// </summary>
		protected ClassDBFactory()
		{
			DBConnection dBConnection = DBConnection.CreateConnection();
			this.adapter = dBConnection.CreateDataAdapter();
			this.adapter.TableMappings.Add("Table", "Class");
			this.classDS = this.GetDataset();
			this.Fill(dBConnection);
			dBConnection.Dispose();
			dBConnection = null;
			this.classTable = this.classDS.Tables["Class"];
			this.fieldTable = this.classDS.Tables["Field"];
		}

		/// <summary>
		/// Throws when no class row has this ID and returns null for a DBNull value, which lets
		/// callers such as IsBuiltinClass turn null into false.
		/// </summary>
		private object GetClassProperty(int classID, string propertyName)
		{
			lock (this.classDS)
			{
				DataRow dataRow = this.classTable.Rows.Find(classID);
				if (dataRow == null)
				{
					throw new System.Exception("There is no class in the system with class Identifier " + System.Convert.ToString(classID));
				}
				if (dataRow.IsNull(propertyName))
				{
					return null;
				}
				return dataRow[propertyName];
			}
		}

		private object GetFieldProperty(int fieldID, string propertyName)
		{
			lock (this.classDS)
			{
				DataRow dataRow = this.fieldTable.Rows.Find(fieldID);
				if (dataRow == null)
				{
					throw new System.Exception("There is no field in the system with Identifier " + System.Convert.ToString(fieldID));
				}
				if (dataRow.IsNull(propertyName))
				{
					return null;
				}
				return dataRow[propertyName];
			}
		}

		/// <summary>
		/// Unlike the lookups by ID, a missing class or field name returns null instead of
		/// throwing. GetFieldID turns that null into an exception and _IsFieldExists into false;
		/// only the first matching row is used.
		/// </summary>
		private object GetFieldProperty(int classID, string fieldName, string propertyName)
		{
			object result = null;
			lock (this.classDS)
			{
				DataRow[] array = this.fieldTable.Select("ClassID = " + classID + " AND FieldName = '" + fieldName + "'");
				if (array.Length == 0)
				{
					return null;
				}
				result = array[0][propertyName];
			}
			if (result == System.DBNull.Value)
			{
				return null;
			}
			return result;
		}

		public void Refresh()
		{
			// The cache is cleared before it is refilled; readers wait on the same lock until the
			// refill completes.
			lock (this.classDS)
			{
				this.classDS.Clear();
				DBConnection conn = DBConnection.CreateConnection();
				this.Fill(conn);
				conn.Dispose();
				conn = null;
			}
		}

		public string GetClassName(int classID)
		{
			return (string)this.GetClassProperty(classID, "ClassName");
		}

		public bool IsAllowRevisions(int classID)
		{
			return System.Convert.ToBoolean(this.GetClassProperty(classID, "AllowRevisions"));
		}

		public bool IsBuiltinClass(int classID)
		{
			object classProperty = this.GetClassProperty(classID, "Builtin");
			return classProperty != null && System.Convert.ToBoolean(classProperty);
		}

		public bool IsBuiltinField(int fieldID)
		{
			object fieldProperty = this.GetFieldProperty(fieldID, "Builtin");
			if (fieldProperty == null)
			{
				return false;
			}
			return System.Convert.ToBoolean(fieldProperty);
		}

		public string GetFieldName(int fieldID)
		{
			return (string)this.GetFieldProperty(fieldID, "FieldName");
		}

		public string TableName(int classID)
		{
			return (string)this.GetClassProperty(classID, "TableName");
		}

		public string DefaultFieldValue(int fieldID)
		{
			object fieldProperty = this.GetFieldProperty(fieldID, "DefaultValue");
			if (fieldProperty != null)
			{
				return ((string)fieldProperty).Trim();
			}
			return null;
		}

		public int GetFieldID(int classID, string fieldName)
		{
			object fieldProperty = this.GetFieldProperty(classID, fieldName, "FieldID");
			if (fieldProperty == null)
			{
				throw new System.Exception("There is no field " + fieldName + " in the system class " + System.Convert.ToString(classID));
			}
			return (int)fieldProperty;
		}

		public bool _IsFieldExists(int classID, string fieldName)
		{
			object fieldProperty = this.GetFieldProperty(classID, fieldName, "FieldID");
			return fieldProperty != null;
		}

		/// <summary>
		/// Declares only the key columns: ClassID as the primary key of Class, FieldID as the
		/// primary key of Field, and the FK_ClassField relation, which by default also adds a
		/// foreign-key constraint. The other columns read by the getters arrive with the fill.
		/// </summary>
		private DataSet GetDataset()
		{
			DataSet dataSet = new DataSet();
			DataTable dataTable = dataSet.Tables.Add("Class");
			DataColumn column = dataTable.Columns.Add("ClassID", System.Type.GetType("System.Int32"));
			dataTable.Constraints.Add("PK", column, true);
			DataTable dataTable2 = dataSet.Tables.Add("Field");
			dataTable2.Columns.Add("ClassID", System.Type.GetType("System.Int32"));
			dataTable2.Columns.Add("FieldID", System.Type.GetType("System.Int32"));
			dataTable2.Constraints.Add("PK", dataTable2.Columns["FieldID"], true);
			dataSet.Relations.Add("FK_ClassField", dataSet.Tables["Class"].Columns["ClassID"], dataTable2.Columns["ClassID"]);
			return dataSet;
		}

		/// <summary>
		/// One adapter fills both tables by switching its table mapping between Class and Field.
		/// Classes are filled first because the relation's constraint needs each field's ClassID to
		/// exist in Class.
		/// </summary>
		private void Fill(DBConnection conn)
		{
			DBCommand dBCommand = conn.CreateDBCommand("SELECT * FROM tsClasses");
			this.adapter.SelectCommand = dBCommand.Command;
			this.adapter.TableMappings[0].DataSetTable = "Class";
			this.DataAdapterHelper.FillDataSet(this.classDS, this.adapter, conn);
			DBCommand dBCommand2 = conn.CreateDBCommand("SELECT * FROM tsClassFields");
			this.adapter.SelectCommand = dBCommand2.Command;
			this.adapter.TableMappings[0].DataSetTable = "Field";
			this.DataAdapterHelper.FillDataTable(this.classDS.Tables["Field"], this.adapter, conn);
			dBCommand2.Dispose();
			dBCommand.Dispose();
		}
	}
}
