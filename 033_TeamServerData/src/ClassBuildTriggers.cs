/*
 * Maintains class definitions and their fields in the tsClasses and tsClassFields tables, and
 * keeps each class's physical table in step with them. Deleting reverts each deleted row so its
 * values can be read, drops the matching column or table, then marks the row deleted again.
 * Updating reverts changes to builtin classes and fields. Inserting a class either maps it onto an
 * existing class with the same GUID or fills in owner, table name and a generated alias. The
 * dataset-level insert adds builtin field rows with temporary IDs before real IDs are fetched, and
 * all database work goes through the DBConnection given to the constructor.
 */
namespace TeamServer.Data {
	using System;
	using TeamServer.Classes.Factory;
	using System.Data ;
	using TeamServer.Configuration ;
	using TeamServer.Utils ;
	using TeamServer.Interfaces;


	public class ClassBuildTriggers : ITrigger	{
		public const string FIELDID = "FieldID";
		private DBConnection conn;
		/// <summary>
		/// Names of the class and field tables looked up in incoming datasets; the triggers read
		/// only these two tables.
		/// </summary>
		private string dsClass = "tsClasses", dsField = "tsClassFields";
		
		public ClassBuildTriggers(DBConnection conn)
		{
			this.conn = conn;
		}

		public void BeforeDelete (System.Data.DataSet ds)
		{
			// Either table may be absent from the dataset; an absent table is simply skipped.
			System.Data.DataTable edits = ds.Tables.Contains(dsClass) ? ds.Tables[dsClass] : null;
			System.Data.DataTable cols = ds.Tables.Contains(dsField) ? ds.Tables[dsField] : null;
			int classID;

			if (cols != null)
			{
				foreach (System.Data.DataRow row in cols.Rows)
				{
					// A row in the Deleted state cannot be read through its current version, so
					// its changes are rejected first; this returns it to its original values so
					// ClassID and FieldID can be read.
					row .RejectChanges ();
					classID = (int)row ["ClassID"];
					int itemID = (int)row [FIELDID];
					ClassInfo ci = ClassFactory .GetClassInfo (classID);
					if (ci != null)
					{
						FieldInfo fi = ci.ClassFields [(int)row [FIELDID]];
						// Only non-builtin fields of a known class lose their column and are
						// deleted again; builtin fields, or fields whose class or field info is
						// not found, stay in their reverted state, so their deletion is undone.
						if (fi != null && !fi .IsBuiltin)
						{
							conn.DropField(ci.TableName, fi);
							row.Delete();
						}
					}
				}
			}

			if (edits != null)
			{
				foreach (System.Data.DataRow edit in edits.Rows)
				{
					// Same revert-then-read step as for fields; BeforeDelete(int) throws if the
					// class cannot be removed, and the row is marked deleted again only after its
					// table is dropped.
					edit.RejectChanges ();
					classID = (int)edit ["ClassID"];
					
					BeforeDelete (classID);
					edit.Delete();
				}
			}
		}
		
		public void BeforeDelete (System.Data.DataTable table)
		{
		}

		public void OnDelete (System.Data.DataTable table)
		{
		}
		
		public void OnDelete (int ClassID)
		{
		}

		/// <summary>
		/// Runs COUNT(*) on the given table; a null result counts as empty, and any count above
		/// zero as not empty.
		/// </summary>
		private bool IsTableEmpty (string tableName)
		{
			DBCommand cmd = conn .CreateDBCommand ("SELECT COUNT(*) FROM " + tableName);
			object result = cmd.ExecuteScalar();
			return result == null || Convert.ToInt32(result) == 0;
		}

		/// <summary>
		/// Removes every tsClassFields row of the class directly in the database, without going
		/// through the dataset.
		/// </summary>
		private void DeleteFields (int classID)
		{
			DBCommand cmd = conn .CreateDBCommand ("DELETE FROM tsClassFields WHERE ClassID = ?");
			cmd.AddParameter("ClassID", classID);
			cmd.ExecuteNonQuery ();
		}

		/// <summary>
		/// Performs checks before deleting a class, then drops its fields and table.
		/// </summary>
		/// <param name="ClassID">An id of the class that is going to be deleted.</param>
		public void BeforeDelete (int ClassID)
		{
			// The checks run in a fixed order before anything is removed: the class must resolve,
			// no class may name it as BaseClassID, and its table must hold no rows. Only then are
			// its field rows deleted and its table dropped, so a failed check leaves data and
			// schema unchanged.
			ClassInfo ci = ClassFactory .GetClassInfo (ClassID);
			if (ci == null)
				throw new System .AccessViolationException ("You have no access to class " + ClassID);
			string tableName = ci.TableName;
			
			string sql;
			sql = "SELECT COUNT(*) FROM tsClasses WHERE BaseClassID = ?";
			DBCommand cmd = conn .CreateDBCommand (sql);
			cmd.AddParameter("BaseClassID", ClassID);
			
			int rez = (int)cmd.ExecuteScalar ();
			if (rez > 0)
				throw new System .Exception ("Cannot delete this class: it is a parent class for some other classes");

			cmd.Dispose ();
			cmd = null;

			if (!IsTableEmpty (tableName))
				throw new System.Exception("Cannot drop non-empty table. At first, delete all records belonging to class " + ClassID);

			DeleteFields (ClassID);
			conn.DropTable(tableName);
		}



		/// <summary>
		/// Performs a check of a information and restricts some actions
		/// </summary>
		public DataTable BeforeUpdate(DataSet ds)
		{
			// Both tsClassFields and tsClasses must be present in the dataset. Edits to builtin
			// class rows and builtin field rows are rolled back with RejectChanges so they are not
			// written, while other rows pass through unchanged.
			System .Data.DataTable dt = ds.Tables [dsField];
			System .Data.DataTable edits = ds.Tables [dsClass];
			foreach (System .Data.DataRow edit in edits.Rows)
			{
				ClassInfo ci = ClassFactory .GetClassInfo ((int)edit ["ClassID"]);
				if (ci.IsBuiltin)
					edit .RejectChanges ();
			}

			int classID;
			int fieldID;


			for (int i = 0; i < dt .Rows .Count; i++)
			{
				DataRow row = dt.Rows[i];
				fieldID = (int)row[FIELDID];
				classID = (int)row ["ClassID"];
				
				ClassInfo ci = ClassFactory .GetClassInfo (classID);
				if (ci.ClassFields [fieldID] != null && ci.ClassFields [fieldID].IsBuiltin)
					row .RejectChanges ();
			}

			return null;
		}

		public void BeforeUpdate(int ItemID)
		{
		}

		public virtual void AfterUpdate(DataTable dt)
		{
		}

		//fills field's attributes, use it for builtin attributes
		private void FillField (DataRow field, string Name, int Type, bool AllowNull, string Description)
		{
			// Builtin fields use the same text for FieldName and FriendlyName.
			field ["FieldName"] = Name;
			field ["FriendlyName"] = Name;
			field ["DataTypeID"]	= Type;
			field ["AllowNull"] = AllowNull;
			field ["Description"] = Description;
		}

		/// <summary>
		/// Normalises a newly added field row: Builtin is forced to false, a DBNull AllowNull
		/// becomes false, and an empty or whitespace FieldName is replaced by FriendlyName. The
		/// resulting name is then looked up in tsReserved; a match throws, otherwise the method
		/// returns true.
		/// </summary>
		private bool OnInsertField(DataRow field)
		{
			field ["Builtin"] = false;
			
			if (Convert.IsDBNull (field ["AllowNull"]))
				field ["AllowNull"] = false;

			string fieldName = Convert.IsDBNull (field ["FieldName"]) ? "" : (string)field ["FieldName"];
			if (fieldName.Trim () .Length == 0)
				field ["FieldName"] = field ["FriendlyName"] ;

			// Check for reserved keywords
			DBConnection .Create (TSSettings .AdminConnectionString);
			DBCommand command = conn .CreateDBCommand ("SELECT count(Name) FROM tsReserved WHERE NAME = ?");
			command.AddParameter("Name", Convert .ToString(field ["FieldName"]));
			if (Convert.ToInt32(command.ExecuteScalar()) > 0)
				throw new Exception("Field name '" + Convert.ToString(field ["FieldName"]) + "'is a reserved keyword.");
			return true;
		}

		public void OnInsert (System.Data.DataSet ds)
		{
		}

		public void OnInsert (DataRow row)
		{
		}

		public void OnInsert (DataTable table)
		{
		}

		/// <summary>
		/// Performs some checks before processing data in a table.
		/// </summary>
		/// <returns>Always null.</returns>
		public DataTable BeforeInsert (System.Data.DataTable table)
		{
			return null;
		}

		public void BeforeInsertField (DataRow field)
		{
			// Only rows in the Added state are normalised; modified or unchanged field rows are
			// left alone.
			if (field.RowState != System .Data .DataRowState .Added)
				return;

			OnInsertField (field);
		}

		/// <summary>
		/// Performs some checks before row inserts into a table.
		/// </summary>
		/// <param name="clas">A row that's going to be inserted in a table.</param>
		public void BeforeInsertClass (DataRow clas)
		{
			// Rows not in the Added state are ignored.
			if (clas.RowState != System.Data.DataRowState.Added)
				return;

			Guid classGUID = new Guid ((string)clas ["ClassGUID"]);
			ClassInfo ci = ClassFactory .GetClassInfo (classGUID);
			// A class with this GUID already exists, so the incoming definition must match it in
			// name, base class, revision setting and every field, or an exception is thrown.
			if (ci != null)
			{
				if (ci.ClassName == (string)clas ["ClassName"]
					&& ci.BaseClassID == (int)clas ["BaseClassID"]
					&& ci.AllowRevisions == Convert .ToBoolean (clas ["AllowRevisions"]))
				{
					DataRow [] childFields = clas .GetChildRows (clas .Table .ChildRelations ["tsClassFields"]);
					FieldCollection siteFields = ci .ClassFields;
					FieldCollection workingFields = new FieldCollection ();
					foreach (DataRow field in childFields)
					{
						// The incoming Length is trimmed before the compare, and a DBNull length
						// compares as null.
						string length = field ["Length"] == DBNull.Value ? null : (string)field ["Length"];
						if (length != null)
							length = length.Trim ();

						FieldInfo fi = siteFields [(string)field ["FieldName"]];
						if (fi == null
							|| fi.DataType != (int)field ["DataTypeID"]
							|| fi.AllowNull != Convert .ToBoolean(field ["AllowNull"])
							|| fi.FieldLength != length)
						{
							throw new Exception ("The class with given GUID already exists in the system, but it differs from the current one.");
						}

						// A matching field takes the existing FieldID, so the incoming row points
						// at the stored field.
						workingFields .Add (fi .FieldName, fi);
						field [FIELDID] = fi .FieldID;
					}

					// Reverse check: every non-builtin stored field must also appear in the
					// incoming set, so an extra stored field counts as a difference too.
					foreach (FieldInfo fi in siteFields)
					{
						if (!fi.IsBuiltin && !workingFields .Contains (fi .FieldName))
						{
							throw new Exception ("The class with given GUID already exists in the system, but it differs from the current one.");
						}
					}

					// The row takes the existing ClassID, and AcceptChanges moves the class and
					// its field rows out of the Added state so they are not inserted again.
					clas ["ClassID"] = ci .ClassID;
					clas .AcceptChanges ();
					foreach (DataRow field in childFields)
						field .AcceptChanges ();
					
					workingFields.Clear ();
				}

				else 
					throw new Exception ("The class with given GUID already exists in the system, but it differs from the current one.");
			}
			else
			{
				// A new class needs a BaseClassID of at least 1; DBNull or a value below 1 throws
				// ArgumentException.
				if (clas ["BaseClassID"] == System .DBNull .Value)
					throw new System .ArgumentException ("Cannot create class without a Parent class ", "BaseClassID");

				int baseID = Convert .ToInt32 (clas ["BaseClassID"]);
				if (baseID < 1)
					throw new System .ArgumentException ("Incorrect Parent class identifier " + baseID, "BaseClassID");

				clas ["Builtin"] = false;
				// The physical table name is built from the ClassID the row holds at this point,
				// for example ClassID 42 gives zsExt42.
				clas ["TableName"] = "zsExt" + clas ["ClassID"] .ToString ();
				clas ["OwnerID"] = conn.CurrentUser;
				
				// A current user of 0 fails the insert.
				if (conn.CurrentUser == 0)	
					throw new Exception("Current user is not set");
				
				clas ["IsItemClass"] = true;
				// The alias comes from the aliases already stored and is moved past any alias
				// already given to another class in the same batch.
				string newAlias = GetNextTableAlias();
				while (AliasInBatch (clas, newAlias))
					newAlias = IncreaseLetter (newAlias, newAlias.Length - 1);
				clas ["TableAlias"] = newAlias;
				clas ["IsItemClass"] = true;			
			}
		}

		/// <summary>
		/// Generates a short letter alias, for example: tsA, tsA0, A1.. A9, AA,.. AZ, AAZ..AZZ, AAA...ZZZ
		/// </summary>

		public string GetNextTableAlias()
		{

			// step 1 - get max alias of longest alias
			DBCommand cmd = conn.CreateDBCommand("Select MAX(TableAlias) " +
					"FROM tsClasses " + 
					" WHERE Len(TableAlias) = (SELECT MAX(LEN(TableAlias)) FROM tsClasses)");

			// The query takes the greatest alias among those of maximum length, so tsB beats tsA,
			// but tsA0 beats both. No result, or an alias shorter than three characters, yields
			// tsA; otherwise the last character is advanced by IncreaseLetter.
			object result = cmd.ExecuteScalar();
			cmd.Dispose();
			cmd = null;

			if (result == null)
				return "tsA";

			string alias = (string) result	;

			if (alias.Length < 3)
				return "tsA";
			
			//step 2 - increase the alias
			return this.IncreaseLetter(alias, alias.Length - 1);
		}

		/// <summary>
		/// Looks for the alias among the other non-deleted rows of the same class table; a DBNull
		/// alias never matches.
		/// </summary>
		private bool AliasInBatch(DataRow clas, string alias)
		{
			foreach (DataRow other in clas.Table.Rows)
			{
				if (other != clas && other.RowState != DataRowState.Deleted && alias.Equals(other["TableAlias"]))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns a copy of str with the character at letterN replaced; str itself is not changed.
		/// </summary>
		private static string SetLetter(string str, int letterN, char letter)
		{
			char [] chars =	str.ToCharArray();
			chars[ letterN ] = letter;
			return new string(chars);
		}


		/// <summary>
		/// Advances the alias like a counter from its last position, where each position runs 0-9
		/// then A-Z and index 2 is the lowest position ever touched. For example, tsA becomes tsB,
		/// tsA0 becomes tsA1, tsA9 becomes tsAA, and tsAZ carries into index 2 to give tsB0. When
		/// index 2 itself holds Z or z, every character from index 2 on becomes A and a 0 is
		/// appended, so tsZ becomes tsA0 and the alias grows by one.
		/// </summary>
		private string IncreaseLetter(string alias, int letterN)
		{
					
			bool over = false;

			char oldLetter = alias[letterN];

			//first letter
			if (letterN == 2)
			{
				if (oldLetter == 'z' || oldLetter == 'Z')
				{
					for(int i = 2; i<alias.Length;  i ++)
						alias = SetLetter(alias, i, 'A');
					return alias + "0";
				}
			}
								

			// A Z carries into the position to its left, and this position restarts at 0.
			if (oldLetter == 'Z') // 0 -> A, A->B... Z overlap
			{
				alias = IncreaseLetter(alias, letterN - 1); //increase previous
				over = true;
			}
			
			if (over)			// zero letter
				alias = SetLetter(alias, letterN, '0');
			else if (alias[letterN] == '9')
				alias = SetLetter( alias, letterN, 'A') ;
			else alias = SetLetter( alias, letterN, (char)(alias[letterN] + 1));
			
			return alias;
			

		}
	
		/// <summary>
		/// Performs a range of checks before inserting data into a table
		/// </summary>
		/// <returns>Always null.</returns>
		public DataTable BeforeInsert (System.Data.DataSet ds)
		{

			System.Data.DataTable dt = ds.Tables [dsField];
			DataRow row, child;
			int classID;
			// The data type IDs for int, string and DateTime are resolved once and reused for
			// every builtin field row.
			int dataTypeInteger = DataTypes.GetIdByNETType (typeof (int));
			int dataTypeText = DataTypes.GetIdByNETType (typeof (string));
			int dataTypeDate = DataTypes.GetIdByNETType (typeof (DateTime));

			//decrement this field to get temporary field IDs before DBConnection.GetNewID
			int nullFieldID = -200;
			

			// Every class row in the Added state gets five builtin field rows (ItemID, Revision,
			// ItemSize, DateCreated and EditorID), plus a RevComment text field of length 255 when
			// AllowRevisions is true.
			foreach (DataRow clas in ds .Tables ["tsClasses"] .Rows)
			{
				if (clas.RowState == DataRowState.Added)
				{
					classID = Convert.ToInt32(clas["ClassID"]);

					row = dt.NewRow();
					row["ClassID"]		= classID ;
					row["Builtin"]		= true;
					// Each builtin row takes the next temporary negative ID, so rows stay distinct
					// until real IDs arrive; for example, two added classes, one with revisions,
					// get IDs -200 to -210.
					row[FIELDID]	= nullFieldID--;
					FillField (row, "ItemID", dataTypeInteger, false, "Identifier of the item");
					dt.Rows.Add(row);
					
					row = dt.NewRow();
					row["ClassID"]		= classID;
					row["Builtin"]		= true;
					row[FIELDID]	= nullFieldID--;
					FillField (row, "Revision", dataTypeInteger, false, "Revision of the item");
					dt.Rows.Add(row);

					row = dt.NewRow();
					row["ClassID"]		= classID;
					row["Builtin"]		= true;
					row[FIELDID]	= nullFieldID--;
					FillField (row, "ItemSize", dataTypeInteger, true, "Total size of the record");
					dt.Rows.Add(row);

					row = dt.NewRow();
					row["ClassID"]		= classID ;
					row["Builtin"]		= true;
					row[FIELDID]	= nullFieldID--;
					FillField (row, "DateCreated", dataTypeDate, true, "Date when the current record was created");
					dt.Rows.Add(row);				

					row = dt.NewRow();
					row["ClassID"]		= classID;
					row["Builtin"]		= true;
					row[FIELDID]	= nullFieldID--;
					FillField (row, "EditorID", dataTypeInteger, false, "User who's modified the item");
					dt.Rows.Add(row);
	
					if (Convert.ToBoolean(clas["AllowRevisions"]))
					{
						row = dt.NewRow();
						row["ClassID"]		= classID;
						row["Builtin"]		= true;
						row[FIELDID]	= nullFieldID--;
						FillField (row, "RevComment", dataTypeText, true, "Revision comment");
						row["Length"] = "255";
						dt.Rows.Add(row);
					}
				}
				
			}
			
			// IDs are requested for every row in the field table, including rows that were already
			// there, and are applied by position; a returned 0 leaves that row's current FieldID
			// in place.
			int [] ids = DBConnection.GetNewID ("tsClassFields", dt, FIELDID, dt.Rows.Count);		
			int newID;
			
			for(int i = 0; i < ids.Length; i ++)
			{
				child = dt.Rows[i];
				
				newID = ids [i];
				if (newID != 0)
				{
					child[FIELDID] = newID;
				}
			}
			return null;
		}
		/// <summary>
		/// Performs a range of checks before inserting a single row.
		/// </summary>
		/// <returns>Always null.</returns>
		public DataRow BeforeInsert(DataRow row, DataTable updatedDataTable)
		{
			return null;
		}
	}
}
