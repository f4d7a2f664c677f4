/*
 * Handles changes to class definitions held in the tsClasses and tsClassFields tables of a
 * DataSet, and turns row changes into schema work on per-class tables. A delete first checks that
 * each class table is empty, then drops non-builtin columns and then whole class tables; each
 * deleted row is restored so it can be read, and is deleted again afterwards. An insert fills
 * defaults for a new class: owner, table name and a table alias unique within the batch. It also
 * adds the builtin field rows a class table needs and obtains real FieldIDs, while a class whose
 * GUID is already known is matched against the stored definition and marked unchanged. Updates to
 * builtin classes and builtin fields are reverted.
 */
using System;
using System.Data;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Logger;
using TeamServer.Utils;
namespace TeamServer.Data
{
	public class ClassBuildTriggers : ITrigger
	{
		public const string FIELDID = "FieldID";
		private DBConnection conn;

		private bool doNotCheckPermissions;

		/// <summary>
		/// Falls back to DBConnection.GetConnection() on first use when the constructor got null or
		/// the setter cleared it. The queries and DDL calls here use this property, except the ID
		/// allocation in BeforeInsert(DataSet), which opens its own connection.
		/// </summary>
		public DBConnection Connection
		{
			get
			{
				if (this.conn == null)
				{
					this.conn = DBConnection.GetConnection();
				}
				return this.conn;
			}
			set
			{
				this.conn = value;
			}
		}

		public bool DoNotCheckPermissions
		{
			get
			{
				return this.doNotCheckPermissions;
			}
			set
			{
				this.doNotCheckPermissions = value;
			}
		}

		/// <summary>
		/// Names of the class and field tables looked up in the DataSets passed to the trigger
		/// methods.
		/// </summary>
		private string dsClass = "tsClasses";

		private string dsField = "tsClassFields";

		public ClassBuildTriggers(DBConnection conn)
		{
			this.conn = conn;
		}

		/// <summary>
		/// Works in three passes. The first pass only reads and runs before any DDL, so one
		/// non-empty class table aborts the whole delete before any column or table is dropped.
		/// </summary>
		public void BeforeDelete(DataSet ds)
		{
			DataTable dataTable = ds.Tables.Contains(this.dsClass) ? ds.Tables[this.dsClass] : null;
			DataTable dataTable2 = ds.Tables.Contains(this.dsField) ? ds.Tables[this.dsField] : null;
			if (dataTable != null)
			{
				foreach (DataRow classRow in dataTable.Rows)
				{
					// The row is already in Deleted state, so its current values cannot be read;
					// the Original version supplies the ClassID.
					int checkID = (int)classRow["ClassID", DataRowVersion.Original];
					ClassInfo checkInfo = ClassFactory.GetClassInfo(checkID);
					if (checkInfo != null && !this.IsTableEmpty(checkInfo.TableName))
					{
						throw new Exception("Cannot drop non-empty table. At first, delete all records belonging to class " + checkID);
					}
				}
			}
			if (dataTable2 != null)
			{
				foreach (DataRow fieldInfo in dataTable2.Rows)
				{
					// RejectChanges brings the deleted row back to Unchanged so its columns can be
					// read, and it is deleted again only after its column is dropped. A builtin
					// field, or a row whose class or field cannot be found, stays restored and so
					// is not deleted by this call.
					fieldInfo.RejectChanges();
					int num = (int)fieldInfo["ClassID"];
					_ = (int)fieldInfo["FieldID"];
					ClassInfo classInfo = ClassFactory.GetClassInfo(num);
					if (classInfo != null)
					{
						FieldInfo fieldInfo2 = classInfo.ClassFields[(int)fieldInfo["FieldID"]];
						if (fieldInfo2 != null && !fieldInfo2.IsBuiltin)
						{
							this.Connection.DropField(classInfo.TableName, fieldInfo2);
							fieldInfo.Delete();
						}
					}
				}
			}
			if (dataTable != null)
			{
				// Every row of the class table, whatever its state, is restored and passed to
				// BeforeDelete(int), which drops the table; the row is then marked Deleted again.
				foreach (DataRow row in dataTable.Rows)
				{
					row.RejectChanges();
					int classID = (int)row["ClassID"];
					this.BeforeDelete(classID);
					row.Delete();
				}
			}
		}

		public void BeforeDelete(DataTable table)
		{
		}

		public void OnDelete(DataTable table)
		{
		}

		public void OnDelete(int ClassID)
		{
		}

		/// <summary>
		/// Counts the rows of the class table; a null scalar also counts as empty.
		/// </summary>
		private bool IsTableEmpty(string tableName)
		{
			DBCommand dBCommand = this.Connection.CreateDBCommand("SELECT COUNT(*) FROM " + tableName);
			object obj = dBCommand.ExecuteScalar();
			return obj == null || Convert.ToInt32(obj) == 0;
		}

		private void DeleteFields(int classID)
		{
			// SQL Server takes a named parameter and other clients a positional '?'. The parameter
			// is added under the same name either way, so for the '?' form only its position
			// matters.
			string commandText = (this.Connection.DbClient != DbClient.SqlServer) ? "DELETE FROM tsClassFields WHERE ClassID = ?" : "DELETE FROM tsClassFields WHERE ClassID = @ClassID";
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			dBCommand.AddParameter("@ClassID", classID);
			dBCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Refuses the delete when ClassFactory does not know the class, when any class names it as
		/// BaseClassID, or when its table still holds rows. Only after all three checks pass are
		/// its tsClassFields rows deleted by SQL and its table dropped.
		/// </summary>
		public void BeforeDelete(int ClassID)
		{
			ClassInfo classInfo = ClassFactory.GetClassInfo(ClassID);
			if (classInfo == null)
			{
				throw new AccessViolationException("You have no access to class " + ClassID);
			}
			string tableName = classInfo.TableName;
			string commandText = (this.Connection.DbClient != DbClient.SqlServer) ? "SELECT COUNT(*) FROM tsClasses WHERE BaseClassID = ?" : "SELECT COUNT(*) FROM tsClasses WHERE BaseClassID = @BaseClassID";
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			dBCommand.AddParameter("@BaseClassID", ClassID);
			int num = (int)dBCommand.ExecuteScalar();
			if (num > 0)
			{
				throw new Exception("Cannot delete this class: it is a parent class for some other classes");
			}
			dBCommand.Dispose();
			dBCommand = null;
			if (!this.IsTableEmpty(tableName))
			{
				throw new Exception("Cannot drop non-empty table. At first, delete all records belonging to class " + ClassID);
			}
			this.DeleteFields(ClassID);
			this.Connection.DropTable(tableName);
		}

		public void BeforeDelete(int itemID, int classID)
		{
		}

		/// <summary>
		/// Reverts pending edits on any builtin class row, and on any field row whose field is
		/// builtin in its class, so this DataSet cannot change those definitions. Both tables must
		/// be present, and the method always returns null.
		/// </summary>
		public DataTable BeforeUpdate(DataSet ds)
		{
			DataTable dataTable = ds.Tables[this.dsField];
			DataTable dataTable2 = ds.Tables[this.dsClass];
			foreach (DataRow dataRow in dataTable2.Rows)
			{
				int classID = (int)dataRow["ClassID"];
				ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
				if (classInfo.IsBuiltin)
				{
					dataRow.RejectChanges();
				}
			}
			for (int num = 0; num < dataTable.Rows.Count; num++)
			{
				DataRow dataRow = dataTable.Rows[num];
				int num2 = (int)dataRow["FieldID"];
				int classID2 = (int)dataRow["ClassID"];
				ClassInfo classInfo2 = ClassFactory.GetClassInfo(classID2);
				if (classInfo2.ClassFields[num2] != null && classInfo2.ClassFields[num2].IsBuiltin)
				{
					dataRow.RejectChanges();
				}
			}
			return null;
		}

		public void BeforeUpdate(int ItemID)
		{
		}

		public virtual void AfterUpdate(DataTable dt)
		{
		}

		/// <summary>
		/// FriendlyName is set to the same text as FieldName.
		/// </summary>
		private void FillField(DataRow field, string Name, int Type, bool AllowNull, string Description)
		{
			field["FieldName"] = Name;
			field["FriendlyName"] = Name;
			field["DataTypeID"] = Type;
			field["AllowNull"] = AllowNull;
			field["Description"] = Description;
		}

		/// <summary>
		/// Prepares an added field row: it is never builtin, AllowNull defaults to false, and a
		/// blank FieldName is replaced by FriendlyName. The resulting name is looked up in
		/// tsReserved; a match throws, otherwise the method returns true.
		/// </summary>
		private bool OnInsertField(DataRow field)
		{
			field["Builtin"] = false;
			if (Convert.IsDBNull(field["AllowNull"]))
			{
				field["AllowNull"] = false;
			}
			string text = Convert.IsDBNull(field["FieldName"]) ? "" : ((string)field["FieldName"]);
			if (text.Trim().Length == 0)
			{
				field["FieldName"] = field["FriendlyName"];
			}
			DBConnection.GetConnection(TSSettingsEx.AdminConnectionSettings);
			// Single quotes in the name are doubled so the whole name stays inside one SQL string
			// literal.
			string commandText = "SELECT count(Name) FROM tsReserved WHERE NAME = '" + Convert.ToString(field["FieldName"]).Replace("'", "''") + "'";
			DBCommand dBCommand = this.Connection.CreateDBCommand(commandText);
			if (Convert.ToInt32(dBCommand.ExecuteScalar()) > 0)
			{
				throw new Exception("Field name '" + Convert.ToString(field["FieldName"]) + "'is a reserved keyword.");
			}
			return true;
		}

		public void OnInsert(DataSet ds)
		{
		}

		public void OnInsert(DataRow row)
		{
		}

		public void OnInsert(DataTable table)
		{
		}

		public DataTable BeforeInsert(DataTable table)
		{
			return null;
		}

		/// <summary>
		/// Only Added rows are prepared; modified or unchanged field rows pass through untouched.
		/// </summary>
		public void BeforeInsertField(DataRow field)
		{
			if (field.RowState != DataRowState.Added)
			{
				return;
			}
			this.OnInsertField(field);
		}

		/// <summary>
		/// Handles an Added class row in one of two ways, depending on whether ClassFactory already
		/// knows its ClassGUID.
		/// </summary>
		public void BeforeInsertClass(DataRow clas)
		{
			if (clas.RowState != DataRowState.Added)
			{
				return;
			}
			Guid classGUID = new Guid((string)clas["ClassGUID"]);
			ClassInfo classInfo = ClassFactory.GetClassInfo(classGUID);
			if (classInfo != null)
			{
				// A known GUID is accepted only if its name, BaseClassID and AllowRevisions equal
				// the stored class; any difference throws.
				if (!(classInfo.ClassName == (string)clas["ClassName"]) || classInfo.BaseClassID != (int)clas["BaseClassID"] || !(classInfo.AllowRevisions == Convert.ToBoolean(clas["AllowRevisions"])))
				{
					throw new Exception("The class with given GUID already exists in the system, but it differs from the current one.");
				}
				// Each incoming field must match the stored field of the same name in type,
				// nullability and trimmed Length, and it takes over that field's FieldID. For
				// example, an incoming Length of " 50 " matches a stored "50".
				DataRow[] childRows = clas.GetChildRows(clas.Table.ChildRelations["tsClassFields"]);
				FieldCollection classFields = classInfo.ClassFields;
				FieldCollection fieldCollection = new FieldCollection();
				DataRow[] array = childRows;
				foreach (DataRow dataRow in array)
				{
					string length = dataRow.IsNull("Length") ? null : ((string)dataRow["Length"]);
					if (length != null)
					{
						length = length.Trim();
					}
					FieldInfo fieldInfo = classFields[(string)dataRow["FieldName"]];
					if (fieldInfo == null || fieldInfo.DataType != (int)dataRow["DataTypeID"] || fieldInfo.AllowNull != Convert.ToBoolean(dataRow["AllowNull"]) || fieldInfo.FieldLength != length)
					{
						throw new Exception("The class with given GUID already exists in the system, but it differs from the current one.");
					}
					fieldCollection.Add(fieldInfo.FieldName, fieldInfo);
					dataRow["FieldID"] = fieldInfo.FieldID;
				}
				// Every stored non-builtin field must also appear among the incoming rows, so the
				// two definitions match in both directions.
				foreach (FieldInfo value in classFields)
				{
					if (!value.IsBuiltin && !fieldCollection.Contains(value.FieldName))
					{
						throw new Exception("The class with given GUID already exists in the system, but it differs from the current one.");
					}
				}
				// With the stored ClassID in place, the class row and its field rows are accepted
				// and become Unchanged, so they are not inserted again.
				clas["ClassID"] = classInfo.ClassID;
				clas.AcceptChanges();
				DataRow[] array2 = childRows;
				foreach (DataRow dataRow2 in array2)
				{
					dataRow2.AcceptChanges();
				}
				fieldCollection.Clear();
			}
			else
			{
				if (clas["BaseClassID"] == DBNull.Value)
				{
					throw new ArgumentException("Cannot create class without a Parent class ", "BaseClassID");
				}
				int num = Convert.ToInt32(clas["BaseClassID"]);
				if (num < 1)
				{
					throw new ArgumentException("Incorrect Parent class identifier " + num, "BaseClassID");
				}
				clas["Builtin"] = false;
				// The physical table name comes from the row's ClassID; for example, ClassID 42
				// gives zsExt42.
				clas["TableName"] = "zsExt" + clas["ClassID"];
				clas["OwnerID"] = this.Connection.CurrentUserID;
				if (this.Connection.CurrentUserID == 0)
				{
					throw new Exception("Current user is not set");
				}
				clas["IsItemClass"] = true;
				// The alias read from the database may already be held by another non-deleted row
				// in this batch, so it is bumped until it is free. For example, if the next alias
				// is tsC and another new class in the table already holds tsC, this class gets
				// tsD.
				string text = this.GetNextTableAlias();
				while (this.AliasInBatch(clas, text))
				{
					text = this.IncreaseLetter(text, text.Length - 1);
				}
				clas["TableAlias"] = text;
				clas["IsItemClass"] = true;
			}
		}

		/// <summary>
		/// Takes the greatest alias among the longest ones in tsClasses and increments it; a null
		/// result, or one shorter than three characters, starts at tsA. Limiting the search to the
		/// longest length matters because tsZ sorts above tsA0 as a string. For example, stored
		/// tsA, tsB and tsA0 give tsA0 and then tsA1.
		/// </summary>
		public string GetNextTableAlias()
		{
			DBCommand dBCommand = this.Connection.CreateDBCommand("Select MAX(TableAlias) FROM tsClasses  WHERE Len(TableAlias) = (SELECT MAX(LEN(TableAlias)) FROM tsClasses)");
			object obj = dBCommand.ExecuteScalar();
			dBCommand.Dispose();
			dBCommand = null;
			if (obj == null)
			{
				return "tsA";
			}
			string text = (string)obj;
			if (text.Length < 3)
			{
				return "tsA";
			}
			return this.IncreaseLetter(text, text.Length - 1);
		}

		/// <summary>
		/// True when another, non-deleted row of the same table already uses this alias.
		/// </summary>
		private bool AliasInBatch(DataRow clas, string alias)
		{
			foreach (DataRow dataRow in clas.Table.Rows)
			{
				if (dataRow != clas && dataRow.RowState != DataRowState.Deleted && alias.Equals(dataRow["TableAlias"]))
				{
					return true;
				}
			}
			return false;
		}

		private static string SetLetter(string str, int letterN, char letter)
		{
			char[] array = str.ToCharArray();
			array[letterN] = letter;
			return new string(array);
		}

		/// <summary>
		/// Increments one position of an alias, stepping through 0-9 and then A-Z. A Z at a later
		/// position carries into the position before it and resets to 0, so tsAZ becomes tsB0. A z
		/// or Z at position 2 resets every position from 2 onward to A and appends 0, so tsZ
		/// becomes tsA0.
		/// </summary>
		private string IncreaseLetter(string alias, int letterN)
		{
			bool flag = false;
			char c = alias[letterN];
			if (letterN == 2 && (c == 'z' || c == 'Z'))
			{
				for (int i = 2; i < alias.Length; alias = SetLetter(alias, i, 'A'), i++)
				{
				}
				return alias + "0";
			}
			if (c == 'Z')
			{
				alias = this.IncreaseLetter(alias, letterN - 1);
				flag = true;
			}
			if (flag)
			{
				alias = SetLetter(alias, letterN, '0');
			}
			else if (alias[letterN] == '9')
			{
				alias = SetLetter(alias, letterN, 'A');
			}
			else
			{
				alias = SetLetter(alias, letterN, (char)(alias[letterN] + 1));
			}
			return alias;
		}

		/// <summary>
		/// Adds the builtin field rows each newly added class gets: ItemID, Revision, ItemSize,
		/// DateCreated and EditorID, plus a RevComment of length 255 when AllowRevisions is set.
		/// They take temporary FieldIDs counting down from -200 across the batch; for example, a
		/// first class without revisions uses -200 to -204 and a second class with revisions uses
		/// -205 to -210.
		/// </summary>
		public DataTable BeforeInsert(DataSet ds)
		{
			DataTable dataTable = ds.Tables[this.dsField];
			int idByNETType = DataTypes.GetIdByNETType(typeof(int));
			int idByNETType2 = DataTypes.GetIdByNETType(typeof(string));
			int idByNETType3 = DataTypes.GetIdByNETType(typeof(DateTime));
			int num = -200;
			foreach (DataRow row in ds.Tables[this.dsClass].Rows)
			{
				if (row.RowState == DataRowState.Added)
				{
					int num2 = Convert.ToInt32(row["ClassID"]);
					DataRow dataRow = dataTable.NewRow();
					dataRow["ClassID"] = num2;
					dataRow["Builtin"] = true;
					dataRow["FieldID"] = num--;
					this.FillField(dataRow, "ItemID", idByNETType, false, "Identifier of the item");
					dataTable.Rows.Add(dataRow);
					dataRow = dataTable.NewRow();
					dataRow["ClassID"] = num2;
					dataRow["Builtin"] = true;
					dataRow["FieldID"] = num--;
					this.FillField(dataRow, "Revision", idByNETType, false, "Revision of the item");
					dataTable.Rows.Add(dataRow);
					dataRow = dataTable.NewRow();
					dataRow["ClassID"] = num2;
					dataRow["Builtin"] = true;
					dataRow["FieldID"] = num--;
					this.FillField(dataRow, "ItemSize", idByNETType, true, "Total size of the record");
					dataTable.Rows.Add(dataRow);
					dataRow = dataTable.NewRow();
					dataRow["ClassID"] = num2;
					dataRow["Builtin"] = true;
					dataRow["FieldID"] = num--;
					this.FillField(dataRow, "DateCreated", idByNETType3, true, "Date when the current record was created");
					dataTable.Rows.Add(dataRow);
					dataRow = dataTable.NewRow();
					dataRow["ClassID"] = num2;
					dataRow["Builtin"] = true;
					dataRow["FieldID"] = num--;
					this.FillField(dataRow, "EditorID", idByNETType, false, "User who's modified the item");
					dataTable.Rows.Add(dataRow);
					if (Convert.ToBoolean(row["AllowRevisions"]))
					{
						dataRow = dataTable.NewRow();
						dataRow["ClassID"] = num2;
						dataRow["Builtin"] = true;
						dataRow["FieldID"] = num--;
						this.FillField(dataRow, "RevComment", idByNETType2, true, "Revision comment");
						dataRow["Length"] = "255";
						dataTable.Rows.Add(dataRow);
					}
				}
			}
			// One new ID is requested for each row of the field table, including rows not added
			// here, on a separate short-lived connection. IDs are applied by row position, and a
			// zero leaves that row's current FieldID.
			int[] newID = null;
			using (DBConnection dBConnection = DBConnection.CreateConnection())
			{
				newID = dBConnection.GetNewID("tsClassFields", dataTable, "FieldID", dataTable.Rows.Count);
			}
			for (int num2 = 0; num2 < newID.Length; num2++)
			{
				DataRow dataRow = dataTable.Rows[num2];
				if (newID[num2] != 0)
				{
					dataRow["FieldID"] = newID[num2];
				}
			}
			return null;
		}

		public DataRow BeforeInsert(DataRow row, DataTable updatedDataTable)
		{
			return null;
		}
	}
}
