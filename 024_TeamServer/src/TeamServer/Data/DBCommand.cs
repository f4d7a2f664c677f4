/*
 * Wraps a provider DbCommand to add typed parameter helpers, retrying execution, permission
 * filtering and chunked BLOB access. Each execute method opens the shared DBConnection with this
 * command, binds the connection and any open transaction to the inner command, and closes the
 * connection in a finally block, so every Open has a matching Close. The PermissionCheck overloads
 * rewrite a SELECT, given as text or through ISQLSelect, to join a per-user ACL derived table and
 * filter on its AccessMask bits, then store the result as CommandText. The BLOB methods read and
 * write tsBodies.Body through TEXTPTR, UPDATETEXT and READTEXT, or through a sequential reader.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Collections;
using System.Data.Common;
using System.Threading;
using TeamServer.Configuration;
using TeamServer.Logger;
using System.Collections.Generic;
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;
using TeamServer.Utils;


namespace TeamServer.Data
{
	/// <summary>
	/// Implements IDbCommand by forwarding to the wrapped command. The execute, reader and BLOB
	/// methods dereference the DBConnection property, so it must be set before any of them is
	/// called.
	/// </summary>
	public class DBCommand : IDbCommand
	{

		protected const int maxParametersNumber = 2078;
		private DBConnection dbConnection;
		/// <summary>
		/// Created by the DataAdapterHelper property on first use. The reader methods fill
		/// DataTables through it.
		/// </summary>
		private DbDataAdapterHelper dataAdapterHelper = null;
		/// <summary>
		/// The provider command that the IDbCommand members delegate to. It is set once, by the
		/// constructor.
		/// </summary>
		protected DbCommand command;

		public DBConnection DBConnection
		{
			get { return this.dbConnection; }
			set { this.dbConnection = value; }
		}

		private DbDataAdapterHelper DataAdapterHelper
		{
			get
			{
				if (this.dataAdapterHelper == null)
					this.dataAdapterHelper = new DbDataAdapterHelper();

				return this.dataAdapterHelper;
			}
		}

		public virtual DbCommand Command
		{
			get { return this.command; }
		}

		/// <summary>
		/// The execute methods try a statement up to tryCount times and sleep delayTime
		/// milliseconds after each failure. A call that keeps failing can therefore block for about
		/// 10 × 100 = 1000 ms before the last exception is rethrown.
		/// </summary>
		private int tryCount = 10;
		private int delayTime = 100;

		#region constructor
		public DBCommand(IDbCommand command)
		{
			// The explicit cast throws InvalidCastException for a command that does not derive
			// from DbCommand. A null argument passes through and leaves command null.
			this.command = (DbCommand)command;
		}
		/// <summary>
		/// Destructor of the command class
		/// </summary>
		~DBCommand()
		{
			this.Dispose();
		}

		public virtual void Dispose()
		{
		}
		#endregion

		#region IDbCommand Members

		///<exclude />
		public CommandType CommandType
		{
			get { return command.CommandType; }
			set { command.CommandType = value; }
		}

		///<exclude />
		public IDbConnection Connection
		{
			get
			{
				return command.Connection;
			}
			// The as casts turn a connection or transaction of another type into null instead of
			// throwing.
			set { command.Connection = value as DbConnection; }
		}

		///<exclude />
		public IDbTransaction Transaction
		{
			get { return command.Transaction; }
			set { command.Transaction = value as DbTransaction; }
		}

		///<exclude />
		public UpdateRowSource UpdatedRowSource
		{
			get { return command.UpdatedRowSource; }
			set { command.UpdatedRowSource = value; }
		}

		///<exclude />
		public virtual string CommandText
		{
			get { return command.CommandText; }
			set { command.CommandText = value; }
		}

		public string PermissionCheck(int userID, string sql, int currentUser)
		{
			// The default rights are View, RemoveView and Read (an item the user may read, such as one
			// of a folder shared with Read, PermissionAdapter's derived table), and any one of them is
			// enough to pass because the non-exact mask check is used.
			return PermissionCheck(userID, sql, currentUser, TSPermissions.View | TSPermissions.RemoveView | TSPermissions.Read);
		}


		/// <summary>
		/// Uses the same default rights as the overload above. The ACL derived table is built from
		/// userIDplaceHolder instead of a numeric user id.
		/// </summary>
		public string PermissionCheck(int userID, string sql, string userIDplaceHolder)
		{
			return PermissionCheck(userID, sql, userIDplaceHolder, TSPermissions.View | TSPermissions.RemoveView | TSPermissions.Read);
		}
		public ISQLSelect PermissionCheck(int userID, ISQLSelect sql, int currentUser)
		{
			return PermissionCheck(userID, sql, currentUser,
					TSPermissions.View | TSPermissions.RemoveView | TSPermissions.Read);
		}
		public ISQLSelect PermissionCheck(int userID, ISQLSelect sql, string userIDplaceHolder)
		{
			return PermissionCheck(userID, sql, userIDplaceHolder,
					TSPermissions.View | TSPermissions.RemoveView | TSPermissions.Read);
		}

		public virtual string CheckBitMask(string fieldName)
		{
			// The ? is a positional placeholder, so the caller must add a matching parameter at
			// the right position in the parameter list.
			string mask = "(({0} & ?) <> 0)";
			return String.Format(mask, fieldName);
		}
		public virtual string CheckBitMask(string fieldName, string parameterName)
		{
			string mask = "(({0} & " + parameterName + ") <> 0)";
			return String.Format(mask, fieldName);
		}
		/// <summary>
		/// Inlines the mask as a literal. With permision 5 this gives ((ACL.AccessMask &amp; 5)
		/// &lt;&gt; 0), which holds when either the 1 bit or the 4 bit is set.
		/// </summary>
		public virtual string CheckBitMask(string fieldName, int permision)
		{
			string mask = "(({0} & {1}) <> 0)";
			return String.Format(mask, fieldName, permision);
		}
		/// <summary>
		/// Requires every bit of the mask. With permission 5, an AccessMask of 7 passes because (7
		/// &amp; 5) = 5, but 4 fails because (4 &amp; 5) = 4.
		/// </summary>
		public virtual string CheckExactBitMask(string fieldName, int permission)
		{
			string mask = "(({0} & {1}) = {1})";
			return String.Format(mask, fieldName, permission);
		}
		/// <summary>
		/// Holds only when none of the bits is set. With permission 0, (x &amp; 0) = 0 is always
		/// true, so overloads that pass 0 for excludePermissions exclude nothing.
		/// </summary>
		public virtual string CheckNegativeMask(string fieldName, int permission)
		{
			string mask = "(({0} & {1}) = 0)";
			return String.Format(mask, fieldName, permission);
		}
		public virtual string PermissionCheck(int userID, string sql, int currentUser,
					TSPermissions permissions)
		{
			// The shorter overloads pass 0 for excludePermissions and false for exactMatch, so any
			// single requested bit is enough.
			return PermissionCheck(userID, sql, currentUser, permissions, 0, false);
		}
		public virtual string PermissionCheck(int userID, string sql, string userIDplaceHolder,
					TSPermissions permissions)
		{
			return PermissionCheck(userID, sql, userIDplaceHolder, permissions, 0, false);
		}
		public virtual string PermissionCheck(int userID, string sql, int currentUser,
				TSPermissions permissions, TSPermissions excludePermissions, bool exactMatch)
		{

			// The numeric-user path passes a null placeholder. The placeholder path passes
			// currentUser as 0, and the derived-table choice below then uses only the placeholder.
			return PermissionCheck(userID, sql, currentUser, null, permissions, excludePermissions, exactMatch);
		}
		public virtual string PermissionCheck(int userID, string sql, string userIDplaceHolder,
				TSPermissions permissions, TSPermissions excludePermissions, bool exactMatch)
		{

			return PermissionCheck(userID, sql, 0, userIDplaceHolder, permissions, excludePermissions, exactMatch);
		}
		public virtual string PermissionCheck(int userID, string sql, int currentUser, string userIDplaceHolder,
				TSPermissions permissions, TSPermissions excludePermissions, bool exactMatch)
		{


			// Works on an upper-cased copy, so a rewritten statement, string literals included,
			// comes back in upper case. The original sql is kept only when the test below fails.
			string command = sql.ToUpper().TrimStart();

			StringBuilder statement = new StringBuilder("");

			// Only text that contains SELECT and TSITEMS and does not contain ACL is rewritten.
			// Because the rewritten text contains ACL, passing it through again leaves it
			// unchanged.
			string tsItems = "tsItems".ToUpper();

			//			Check if this is a select query on tsItems
			if (command.Contains("SELECT") && command.Contains(tsItems) && !command.Contains("ACL"))
			{
				//				Append where clause for our use	

				//Separate the WHERE clause from the main SQL Query
				String head = ""; //head will hold our "WHERE clause" hopefully
				String tail = "";
				// A trailing GROUP BY, or else ORDER BY, is moved into tail and appended after the
				// new conditions. It is split off only if the text from it onward has equal counts
				// of ( and ). For example, " ORDER BY X) AS T" stays in place because it closes a
				// subquery.
				int tailIndex = command.IndexOf(" GROUP BY ");
				if (tailIndex < 0)
					tailIndex = command.IndexOf(" ORDER BY ");
				if (tailIndex > 0 && command.Substring(tailIndex).Split('(').Length == command.Substring(tailIndex).Split(')').Length)
				{
					tail = command.Substring(tailIndex);
					command = command.Remove(tailIndex);
				}

				// Everything after the first WHERE becomes head, wrapped in parentheses so an OR
				// cannot escape the ANDs added later. For example, WHERE A=1 OR B=2 becomes WHERE
				// (A=1 OR B=2).
				int whereIndex = command.IndexOf(" WHERE ");
				if (whereIndex > 0)
				{
					head = " WHERE (" + command.Substring(whereIndex + " WHERE ".Length) + ")";
					command = command.Remove(whereIndex);
				}

				statement.Append(command);
				// command now matches the text in statement, so fromPosition points just before
				// FROM there too. Each insert goes at the same index, so the columns end up
				// reversed: ,ACL.DenyPermission,ACL.AllowPermission,ACL.AccessMask FROM.
				int fromPosition = command.IndexOf(" FROM ");
				if (fromPosition < 0)
				{
					statement.Append(",ACL.AccessMask");
					statement.Append(",ACL.AllowPermission");
					statement.Append(",ACL.DenyPermission");
				}
				else
				{
					statement.Insert(fromPosition, ",ACL.AccessMask");
					statement.Insert(fromPosition, ",ACL.AllowPermission");
					statement.Insert(fromPosition, ",ACL.DenyPermission");
				}
				statement.Append(" ");


				// Takes the first ITEMID that is not the end of a longer name. An index below 1
				// (absent or at position 0) falls back to CT.ItemID, so the query must then alias a table as CT.
				int indexItemID = command.IndexOf("ITEMID");
				while (indexItemID > 0 && (Char.IsLetterOrDigit(command[indexItemID - 1]) || command[indexItemID - 1] == '_'))
					indexItemID = command.IndexOf("ITEMID", indexItemID + 1);
				string itemIDColumn;
				if (indexItemID < 1) //no specifed primary column
				{
					itemIDColumn = "CT.ItemID";
				}
				else
				{
					//Retrieve the table prefix of ItemID column
					int index = indexItemID;
					// Walks back to the preceding whitespace or comma to pick up the table prefix; e.g.
					// "SELECT T.ITEMID" gives "T.ITEMID". The index is tested before it is used.
					do
					{
						index--;
					} while ((index >= 0) && !Char.IsWhiteSpace(command[index]) && (command[index] != ','));
					// For "SELECT T.ITEMID", the loop stops at the space at 6, and indexItemID is
					// 9. The substring starts at 7 with length 9 + 5 - 6 = 8, running through the
					// final D of ITEMID.
					itemIDColumn = command.Substring(index + 1, (indexItemID + 5) - index);
				}

				// The derived table is added as one more comma-separated source after the existing
				// FROM list, so items are matched to ACL rows only by the ItemID condition
				// appended below.
				statement.Append(" , (");
				// A non-empty placeholder is passed to the derived-table builder in place of the
				// numeric currentUser.
				if (String.IsNullOrEmpty(userIDplaceHolder))
				{
					statement.Append(PermissionAdapter.GetSqlStringForDerivedTable(currentUser));
				}
				else
				{
					statement.Append(PermissionAdapter.GetSqlStringForDerivedTable(userIDplaceHolder));
				}
				statement.Append(") AS ACL ");
				statement.Append(head);

				// With no WHERE in the original, head is empty and the conditions start a new
				// WHERE.
				statement.Append(head.Length > 0 ? " AND " : " WHERE ");
				statement.Append(itemIDColumn);
				statement.Append(" = ACL.ItemID ");

				statement.Append(" AND ");
				// Convert.ToInt16 throws OverflowException for a flags value above 32767. The
				// ISQLSelect path converts with ToInt32 instead.
				if (exactMatch)
				{
					statement.Append(CheckExactBitMask("ACL.AccessMask",
						 Convert.ToInt16(permissions)));
				}
				else
				{
					statement.Append(CheckBitMask("ACL.AccessMask",
						Convert.ToInt16(permissions)));
				}
				statement.Append(" AND ");
				statement.Append(CheckNegativeMask("ACL.AccessMask", Convert.ToInt16(excludePermissions)));
				// The result has the shape SELECT … FROM …, (derived) AS ACL WHERE (original) AND
				// X.ITEMID = ACL.ItemID AND ((ACL.AccessMask & p) <> 0) AND ((ACL.AccessMask & e)
				// = 0), followed by the tail.
				statement.Append(tail);

				sql = statement.ToString();
			}
			// Both paths store the final text on the wrapped command, so the caller can execute
			// this command right after the call.
			this.CommandText = sql;
			return sql;
		}

		public virtual ISQLSelect PermissionCheck(int userID, ISQLSelect sqlSelect, int currentUser,
				TSPermissions permissions)
		{
			return PermissionCheck(userID, sqlSelect, currentUser, permissions, 0, false);
		}
		public virtual ISQLSelect PermissionCheck(int userID, ISQLSelect sqlSelect, string userIDplaceHolder,
				TSPermissions permissions)
		{
			return PermissionCheck(userID, sqlSelect, userIDplaceHolder, permissions, 0, false);
		}

		public virtual ISQLSelect PermissionCheck(int userID, ISQLSelect sqlSelect, int currentUser,
				TSPermissions permissions, TSPermissions excludePermissions, bool exactMatch)
		{

			return PermissionCheck(userID, sqlSelect, currentUser, null, permissions, excludePermissions, exactMatch);
		}
		public virtual ISQLSelect PermissionCheck(int userID, ISQLSelect sqlSelect, string userIDplaceHolder,
				TSPermissions permissions, TSPermissions excludePermissions, bool exactMatch)
		{
			return PermissionCheck(userID, sqlSelect, 0, userIDplaceHolder, permissions, excludePermissions, exactMatch);
		}
		public virtual ISQLSelect PermissionCheck(int userID, ISQLSelect sqlSelect, int currentUser, string userIDplaceHolder,
				TSPermissions permissions, TSPermissions excludePermissions, bool exactMatch)
		{

			// The text is only inspected here. Unlike the string path, any statement that starts
			// with SELECT is rewritten, whatever its tables. Fields, the ACL table and the
			// conditions go through the ISQLSelect object, so no WHERE, GROUP BY or ORDER BY
			// splitting happens.
			string command = sqlSelect.ToString().ToUpper();

			//			Check if this is a select query
			if (command.StartsWith("SELECT"))
			{
				sqlSelect.AddField("ACL.AccessMask");
				sqlSelect.AddField("ACL.AllowPermission");
				sqlSelect.AddField("ACL.DenyPermission");

				int indexItemID = command.IndexOf("ITEMID");
				while (indexItemID > 0 && (Char.IsLetterOrDigit(command[indexItemID - 1]) || command[indexItemID - 1] == '_'))
					indexItemID = command.IndexOf("ITEMID", indexItemID + 1);
				string itemIDColumn;
				if (indexItemID < 1) //no specifed primary column
				{
					itemIDColumn = "CT.ItemID";
				}
				else
				{
					//Retrieve the table prefix of ItemID column
					int index = indexItemID;
					// Conditions come back in parentheses, so an opening one also ends the prefix.
					do
					{
						index--;
					} while ((index >= 0) && !Char.IsWhiteSpace(command[index]) && (command[index] != ',') && (command[index] != '('));
					itemIDColumn = command.Substring(index + 1, (indexItemID + 5) - index);
				}
				if (String.IsNullOrEmpty(userIDplaceHolder))
				{
					sqlSelect.AddTable("(" + PermissionAdapter.GetSqlStringForDerivedTable(currentUser) + ") AS ACL");
				}
				else
				{
					sqlSelect.AddTable("(" + PermissionAdapter.GetSqlStringForDerivedTable(userIDplaceHolder) + ") AS ACL");
				}
				// Three conditions are added one call each, in this order: the item join, the
				// required bits, and the excluded bits.
				sqlSelect.AddCondition(itemIDColumn + " = ACL.ItemID");
				if (exactMatch)
				{
					sqlSelect.AddCondition(CheckExactBitMask("ACL.AccessMask",
						 Convert.ToInt32(permissions)));
				}
				else
				{
					sqlSelect.AddCondition(CheckBitMask("ACL.AccessMask",
						Convert.ToInt32(permissions)));
				}
				sqlSelect.AddCondition(CheckNegativeMask("ACL.AccessMask", Convert.ToInt32(excludePermissions)));

			}
			// The text is read back from sqlSelect after the additions, so CommandText includes
			// the ACL join.
			this.CommandText = sqlSelect.ToString();

			return sqlSelect;
		}

		///<exclude />
		public IDataParameterCollection Parameters
		{
			get { return this.Command.Parameters; }
		}

		///<exclude />
		public int CommandTimeout
		{
			get { return command.CommandTimeout; }
			set { command.CommandTimeout = value; }
		}

		///<exclude />
		public IDbDataParameter CreateParameter()
		{
			return command.CreateParameter();
		}

		/// <summary>
		/// Adds a typed parameter without a value, for the caller to fill through the returned
		/// object. ExecuteNonQuery(params object[]) fills such parameters by position.
		/// </summary>
		public virtual DbParameter AddParameter(string name, DbType type)
		{
			DbParameter p = CreateParameter() as DbParameter;
			p.ParameterName = name;
			p.DbType = type;
			command.Parameters.Add(p);
			return p;

		}

		public void AddParameter(string name, object val)
		{
			// Dispatches on the runtime type; long and any other type fall through to their
			// string form, and a null value becomes a database NULL.
			if (val is Double)
				AddParameter(name, (double)val);
			else
				if (val is decimal)
					AddParameter(name, (decimal)val);
				else
					if (val is string)
						AddParameter(name, (string)val);
					else
						if (val is DateTime)
							AddParameter(name, (DateTime)val);
						else
							if (val is byte)
								AddParameter(name, (byte)val);
							else
								if (val is short)
									AddParameter(name, (short)val);
								else
									if (val is int)
										AddParameter(name, (int)val);
									else
										if (val is bool)
											AddParameter(name, (bool)val);
										else
											if (val is Guid)
												AddParameter(name, (Guid)val);
											else
												if (val is byte[])
													AddParameter(name, (byte[])val);
												else
													if (val == null)
														AddParameter(name, DbType.String, DBNull.Value);
													else
														AddParameter(name, Convert.ToString(val));
		}

		public virtual void AddParameter(string name, DateTime val)
		{
			AddParameter(name, DbType.DateTime, val);
		}

		public void AddParameter(string name, double val)
		{
			AddParameter(name, DbType.Double, val);
		}

		public void AddParameter(string name, decimal val)
		{
			AddParameter(name, DbType.Decimal, val);
		}

		public void AddParameter(string name, bool val)
		{
			AddParameter(name, DbType.Boolean, val);
		}

		public void AddParameter(string name, byte val)
		{
			AddParameter(name, DbType.Byte, val);
		}

		public void AddParameter(string name, short val)
		{
			AddParameter(name, DbType.Int16, val);
		}

		public void AddParameter(string name, int val)
		{
			AddParameter(name, DbType.Int32, val);
		}

		public void AddParameter(string name, byte[] data)
		{
			AddParameter(name, DbType.Binary, data);
		}

		/// <summary>
		/// A Guid is sent as its default 36-character hyphenated string, with DbType.String.
		/// </summary>
		public void AddParameter(string name, Guid val)
		{
			AddParameter(name, DbType.String, val.ToString());
		}

		public void AddParameter(string name, long val)
		{
			AddParameter(name, DbType.Int64, val);
		}

		public void AddParameter(string name, string val)
		{
			AddParameter(name, DbType.String, val);
		}

		public void AddParameter(string name, Type type, object val)
		{
			AddParameter(name, ToDbType(type), val);
		}

		/// <summary>
		/// All the value overloads end here. Parameters are appended, so for ? placeholders the
		/// order of calls must match the order of ? in the SQL.
		/// </summary>
		public virtual void AddParameter(string name, System.Data.DbType type, object val)
		{
			IDbDataParameter p = this.CreateParameter();
			p.ParameterName = name;
			p.DbType = type;
			p.Value = val;
			command.Parameters.Add(p);
		}

		/// <summary>
		/// A size of 0 or less leaves Size at the provider default. AddTypedParameter passes 0 and
		/// so always gets that default.
		/// </summary>
		public virtual void AddParameter(string name, System.Data.DbType type, int size, object val)
		{
			IDbDataParameter p = this.CreateParameter();
			p.ParameterName = name;
			p.DbType = type;
			if (size > 0)
				p.Size = size;
			p.Value = val;
			command.Parameters.Add(p);
		}

		/// <summary>
		/// Binds the parameter to a DataTable column by SourceColumn rather than to a value. An
		/// adapter then takes the value from each row it updates.
		/// </summary>
		public virtual void AddParameter(string name, System.Data.DbType type, int size, string srcColumn)
		{
			IDbDataParameter p = this.CreateParameter();
			p.ParameterName = name;
			p.DbType = type;
			if (size > 0)
				p.Size = size;
			p.SourceColumn = srcColumn;
			command.Parameters.Add(p);
		}



		/// <summary>
		/// Compares exact runtime Type objects. A type that is not listed, such as
		/// Nullable&lt;int&gt; or Single, falls back to VarNumeric.
		/// </summary>
		public static DbType ToDbType(Type type)
		{
			if (type == Type.GetType("System.Int64"))
				return DbType.Int64;
			if (type == Type.GetType("System.Int32"))
				return DbType.Int32;
			if (type == Type.GetType("System.Int16"))
				return DbType.Int16;
			if (type == Type.GetType("System.String"))
				return DbType.String;
			// DateTime maps to DateTime, so the provider stores dates in its own format (SQLite
			// keeps them as ISO 8601 text); ToOleDbType maps it to VarChar.
			if (type == Type.GetType("System.DateTime"))
				return DbType.DateTime;
			if (type == Type.GetType("System.Decimal"))
				return DbType.Decimal;
			if (type == Type.GetType("System.Double"))
				return DbType.Double;
			if (type == Type.GetType("System.Boolean"))
				return DbType.Boolean;
			if (type == Type.GetType("System.Byte[]"))
				return DbType.Binary;
			if (type == Type.GetType("System.Byte"))
				return DbType.Byte;
			return DbType.VarNumeric;
		}

		/// <summary>
		/// Mirrors ToDbType with OleDb types. It uses the same fallback to VarNumeric for unlisted
		/// types.
		/// </summary>
		public static OleDbType ToOleDbType(Type type)
		{
			if (type == Type.GetType("System.Int64"))
				return OleDbType.BigInt;
			if (type == Type.GetType("System.Int32"))
				return OleDbType.Integer;
			if (type == Type.GetType("System.Int16"))
				return OleDbType.SmallInt;
			if (type == Type.GetType("System.String"))
				return OleDbType.VarWChar;
			if (type == Type.GetType("System.DateTime"))
				return OleDbType.VarChar;
			if (type == Type.GetType("System.Decimal"))
				return OleDbType.Decimal;
			if (type == Type.GetType("System.Double"))
				return OleDbType.Double;
			if (type == Type.GetType("System.Boolean"))
				return OleDbType.Boolean;
			if (type == Type.GetType("System.Byte[]"))
				return OleDbType.Binary;
			if (type == Type.GetType("System.Byte"))
				return OleDbType.TinyInt;
			return OleDbType.VarNumeric;
		}

		public void AddTypedParameter(string name, Type type, object val)
		{
			AddParameter(name, DBCommand.ToDbType(type), 0, val);
		}

		public void AddParameter(string name, Type type, string sourceColumn)
		{
			AddParameter(name, DBCommand.ToDbType(type), 0, sourceColumn);
		}

		public void AddParameter(string name, Type type)
		{
			AddParameter(name, DBCommand.ToDbType(type));
		}

		///<exclude />
		public void Cancel()
		{
			command.Cancel();
		}

		///<exclude />
		public void Prepare()
		{
			command.Prepare();
		}

		///<exclude />
		public virtual ArrayList ExecuteScalarReader(CommandBehavior behavior)
		{
			return ExecuteScalarReader(behavior, 1);
		}

		/// <summary>
		/// Flattens the filled table row by row, taking the first paramN columns of each row. For a
		/// 4-column result with 3 rows and paramN 2, the list holds 6 values: r0c0, r0c1, r1c0, and
		/// so on. A paramN larger than the column count is cut down to the column count.
		/// </summary>
		public virtual ArrayList ExecuteScalarReader(CommandBehavior behavior, int paramN)
		{

			ArrayList list = new ArrayList();
			DataTable table = null;

			try
			{
				table = new DataTable();

				this.DataAdapterHelper.FillDataTable(table, this, this.dbConnection);

				int columns_number = table.Columns.Count;
				columns_number = Math.Min(columns_number, paramN);

				foreach (DataRow row in table.Rows)
				{
					for (int index = 0; index < columns_number; index++)
					{
						list.Add(row[index]);
					}
				}

			}
			finally
			{
				// The table is disposed even when filling throws.
				if (table != null)
				{
					table.Dispose();
					table = null;
				}
			}
			return list;
		}

		/// <summary>
		/// Executes the query, and returns the values of all 
		/// columns of the first row in the result set. Additional 
		/// rows are ignored.
		/// </summary>
		/// <returns></returns>
		public virtual ArrayList ExecuteSingleRowReader()
		{
			ArrayList list = new ArrayList();
			DataTable table = null;
			DbDataAdapter adapter = null;
			try
			{
				table = new DataTable();
				// Unlike ExecuteScalarReader, this method creates an adapter from the connection
				// with the wrapped command as SelectCommand. The helper then returns the number of
				// rows filled.
				adapter = dbConnection.CreateDataAdapter();
				adapter.SelectCommand = this.Command;

				int total = this.DataAdapterHelper.FillDataTable(table, adapter, this.dbConnection);

				// With zero rows, the returned list is empty rather than null.
				if (total > 0)
				{
					DataRow firstRow = table.Rows[0];
					int columns_number = table.Columns.Count;

					for (int index = 0; index < columns_number; index++)
						list.Add(firstRow[index]);
				}
			}
			finally
			{
				// The adapter and the table are released in the finally block whether or not
				// filling succeeded.
				if (adapter != null)
				{
					adapter.Dispose();
					adapter = null;
				}

				if (table != null)
				{
					table.Clear();
					table.Dispose();
					table = null;
				}
			}
			return list;
		}

		///<exclude />
		[Obsolete("", true)]
		public IDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		///<exclude />
		[Obsolete("", true)]
		public virtual IDataReader ExecuteReader(CommandBehavior behavior)
		{
			// Unlike the other execute methods, this one does not open the connection, so it needs
			// dbConnection.Connection to be open already. The Obsolete attribute with true makes
			// any call to it a compile error.
			command.Connection = this.dbConnection.Connection;
			if (command.Transaction == null && this.dbConnection.Transaction != null)
				command.Transaction = this.dbConnection.Transaction;
			return command.ExecuteReader(behavior);
		}

		public virtual object ExecuteScalar()
		{
			object value = null;

			try
			{
				// Open here is paired with Close(this) in the finally block, so every exit,
				// including a rethrown exception, releases the connection.
				this.dbConnection.Open(this);
				command.Connection = this.dbConnection.Connection;
				// A transaction already set on the command is kept. The connection's transaction
				// is attached only when the command has none.
				if (command.Transaction == null && this.dbConnection.Transaction != null)
					command.Transaction = this.dbConnection.Transaction;

				Exception lastException = null;
				// Inside the loop, an InvalidOperationException reopens the connection before the
				// next try, and an OleDbException only waits. Any other exception rebinds the
				// connection and transaction. A success clears lastException and leaves the loop.
				for (int count = 0; count < this.tryCount; count++)
				{
					try
					{
						lastException = null;
						value = command.ExecuteScalar();
						break;
					}
					catch (InvalidOperationException ex)
					{
						lastException = ex;
						System.Threading.Thread.Sleep(this.delayTime);

						this.dbConnection.Open(this);

						continue;
					}
					catch (OleDbException ex)
					{
						lastException = ex;
						System.Threading.Thread.Sleep(this.delayTime);

						continue;
					}
					catch (Exception ex)
					{
						lastException = ex;
						System.Threading.Thread.Sleep(this.delayTime);
						command.Connection = this.dbConnection.Connection;
						if (command.Transaction == null && this.dbConnection.Transaction != null)
							command.Transaction = this.dbConnection.Transaction;
					}
				}

				// After tryCount failures, only the last exception is rethrown, so the earlier
				// ones are lost.
				if (lastException != null)
					throw lastException;

				// SQLite gives counts and other integer expressions as Int64 where Jet gave the
				// Int32 the callers cast to.
				if (value is long && (long)value == (int)(long)value && command is Mono.Data.Sqlite.SqliteCommand)
					value = (int)(long)value;
				// The round-trip test in the step above keeps large values as long. For example,
				// 42L becomes 42, but 5000000000L stays a long.
				return value;
			}
			finally
			{
				this.dbConnection.Close(this);
			}
		}

		[Obsolete("", true)]
		public virtual object ExecuteMultiCommandScalar()
		{
			return ExecuteScalar();
		}

		/// <summary>
		/// executes a query that is not expecting a return value/result set
		/// </summary>
		/// <returns>int</returns>
		public virtual int ExecuteNonQuery(params object[] parameters)
		{
			// Values are assigned by position to parameters that must already exist, such as those
			// added with AddParameter(name, type). Passing more values than parameters throws from
			// the collection indexer.
			for (int i = 0; i < parameters.Length; i++)
			{
				command.Parameters[i].Value = parameters[i];
			}

			return ExecuteNonQuery();
		}

		/// <summary>
		/// executes a query that is not expecting a return value/result set
		/// </summary>
		/// <returns>int</returns>
		public virtual int ExecuteNonQuery()
		{
			int returnValue = 0;

			try
			{
				// Follows the same Open/Close pairing and transaction binding as ExecuteScalar.
				this.dbConnection.Open(this);

				command.Connection = this.dbConnection.Connection;
				if (command.Transaction == null && this.dbConnection.Transaction != null)
					command.Transaction = this.dbConnection.Transaction;

				Exception lastException = null;
				// The retry policy matches ExecuteScalar, with two differences. A SqlException
				// ends the loop at once and is rethrown, and any other exception also reopens the
				// connection before rebinding.
				for (int count = 0; count < this.tryCount; count++)
				{
					try
					{
						lastException = null;
						returnValue = command.ExecuteNonQuery();
						break;
					}
					catch (InvalidOperationException ex)
					{
						lastException = ex;
						System.Threading.Thread.Sleep(this.delayTime);

						this.dbConnection.Open(this);

						continue;
					}
					catch (SqlException ex)
					{
						lastException = ex;
						break; //We don't wnat to delay Web request so much
					}
					catch (OleDbException ex)
					{
						lastException = ex;
						System.Threading.Thread.Sleep(this.delayTime);

						continue;
					}
					catch (Exception ex)
					{
						lastException = ex;
						System.Threading.Thread.Sleep(this.delayTime);

						this.dbConnection.Open(this);
						command.Connection = this.dbConnection.Connection;
						if (command.Transaction == null && this.dbConnection.Transaction != null)
							command.Transaction = this.dbConnection.Transaction;
					}
				}
													
				if (lastException != null)
					throw lastException;
			}
			finally
			{
				this.dbConnection.Close(this);
			}
			// Returns the affected-row count reported by the successful attempt.
			return returnValue;
		}
		public static string In2Parameters(ref int[] IDs, string ParamPrefix)
		{
			return Functions.GetInParametersString(IDs);
		}
		public void AddInParameters(ref int[] IDs, string ParamPrefix)
		{
		}

		public static string In2Parameters(DataTable table, string idColumn, string ParamPrefix)
		{
			return Functions.GetInParametersString(table, idColumn);
		}
		public void AddInParameters(DataTable table, string idColumn, string ParamPrefix)
		{
		}

		public IDbDataParameter Parameter(int idx)
		{
			// Both accessors cast the stored entry to IDbDataParameter, which every DbParameter
			// implements.
			return (IDbDataParameter)this.command.Parameters[idx];
		}

		public IDbDataParameter Parameter(string paramName)
		{
			return (IDbDataParameter)this.command.Parameters[paramName];
		}

		public virtual string FormatFieldName(string fieldName)
		{
			// Wraps the name in square brackets, so Body becomes [Body]. The method is virtual, so
			// a subclass can override it.
			return String.Format("[{0}]", fieldName);
		}


		#endregion

		#region BLOBs
		/// <summary>
		/// Inserts buffer into tsBodies.Body at offset through the text pointer, with a delete
		/// length of 0, then refreshes ItemSize and DateLoaded in the same batch. Non-SQL Server
		/// clients get ? placeholders, bound by insertion order, so the order pointer, offset,
		/// bytes, date, entry must be kept.
		/// </summary>
		protected virtual bool SaveBLOB(int bodyID, Object pointer, long offset, byte[] buffer)
		{
			string SQL = null;
			if (DBConnection.DbClient == DbClient.SqlServer)
				SQL = "UPDATETEXT tsBodies.Body @Pointer @Offset 0 @Bytes;" +
				"UPDATE tsBodies SET ItemSize = DATALENGTH(Body), DateLoaded = @DateLoaded WHERE EntryID = @EntryID";
			else
				SQL = "UPDATETEXT tsBodies.Body ? ? 0 ?;" +
				"UPDATE tsBodies SET ItemSize = DATALENGTH(Body), DateLoaded = ? WHERE EntryID = ?";

			DBCommand cmdUpdateBody = DBConnection.CreateDBCommand(SQL);
			cmdUpdateBody.AddParameter("@Pointer", System.Data.DbType.Binary, 16, pointer);
			cmdUpdateBody.AddParameter("@Offset", System.Data.DbType.Int32, offset);
			cmdUpdateBody.AddParameter("@Bytes", System.Data.DbType.Binary, buffer.Length, buffer);
			cmdUpdateBody.AddParameter("@DateLoaded", System.Data.DbType.DateTime, System.DateTime.Now);
			cmdUpdateBody.AddParameter("@EntryID", System.Data.DbType.Int32, bodyID);
			cmdUpdateBody.ExecuteNonQuery();
			cmdUpdateBody.Dispose();
			cmdUpdateBody = null;
			return true;
		}

		/// <summary>
		/// Reads the row's 16-byte TEXTPTR for Body into an output parameter, whose value is read
		/// after the command runs. When no pointer is found the value stays null or DBNull, which
		/// SaveBLOB(int, long, byte[]) checks.
		/// </summary>
		protected virtual object GetBodyPtr(int bodyID)
		{
			//First get a pointer to the body field			
			string SQL = "SELECT ? = TEXTPTR(Body) FROM tsBodies WHERE EntryID = ?";
			// The ? text is passed together with the parameter names @Pointer and @EntryID, in the
			// order they are added below.
			SQL = DBConnection.GetNormalizedCommandText(SQL, "@Pointer,@EntryID");

			DBCommand cmdGetBodyPtr = DBConnection.CreateDBCommand(SQL);
			cmdGetBodyPtr.AddParameter("@Pointer", System.Data.DbType.Binary, 16, null);
			DbParameter parPointer = cmdGetBodyPtr.Parameter("@Pointer") as DbParameter;
			parPointer.Direction = ParameterDirection.Output;

			cmdGetBodyPtr.AddParameter("@EntryID", System.Data.DbType.Int32, bodyID);


			cmdGetBodyPtr.ExecuteNonQuery();
			cmdGetBodyPtr.Dispose();
			cmdGetBodyPtr = null;
			return parPointer.Value;
		}


		/// <summary>
		/// Returns false without writing when the body has no pointer. Otherwise it writes one
		/// chunk.
		/// </summary>
		public virtual bool SaveBLOB(int bodyID, long offset, byte[] buffer)
		{
			object pointer = this.GetBodyPtr(bodyID);
			if (pointer == null || pointer == DBNull.Value)
				return false;

			SaveBLOB(bodyID, pointer, offset, buffer);

			return true;
		}

		/// <summary>
		/// Wraps the pointer lookup and every chunk write in one Open/Close pair. It reads
		/// bufferLen bytes at a time until ReadBytes returns an empty array. For example, a
		/// 2500-byte stream with bufferLen 1000 is written at offsets 0, 1000 and 2000, and the
		/// last chunk holds 500 bytes.
		/// </summary>
		public virtual bool SaveBLOB(Stream file, int bodyID, int bufferLen)
		{
			//Lets read bufferLen bytes for each read from the stream and save it back to database.
			try
			{
				this.DBConnection.Open(this);

				object pointer = this.GetBodyPtr(bodyID);

				BinaryReader inStream = new BinaryReader(file);
				byte[] buffer = inStream.ReadBytes(bufferLen);

				long offset = 0;
				while (buffer.Length > 0)
				{
					this.SaveBLOB(bodyID, pointer, offset, buffer);
					offset += bufferLen;
					buffer = inStream.ReadBytes(bufferLen);
				}

				// Closing the BinaryReader also closes the caller's stream.
				inStream.Close();
			}
			finally
			{
				this.DBConnection.Close(this);
			}
			return true;
		}

		/// <summary>
		/// Returns up to count bytes starting at offset, within a totalSize given by the caller and
		/// not read from the row.
		/// </summary>
		public virtual byte[] RetrieveBLOB(int bodyID, long offset, int count, long totalSize)
		{
			byte[] retData = null;
			DBCommand cmdRead = null;

			try
			{
				this.DBConnection.Open(this);

				object pointer = this.GetBodyPtr(bodyID);

				if (offset >= totalSize)
					return new byte[0];

				// For example, offset 900, count 200 and totalSize 1000 give 1000 - 900 = 100
				// bytes. Offset 0 with count 200 gives 200 bytes.
				int sizeToRetrieve = (int)((offset + count) > totalSize ? totalSize - offset : count);

				string SQL = null;
				if (DBConnection.DbClient == DbClient.SqlServer)
					SQL = "READTEXT tsBodies.Body @Pointer @Offset @ItemSize";
				else
					SQL = "READTEXT tsBodies.Body ? ? ?";

				cmdRead = DBConnection.CreateDBCommand(SQL);
				cmdRead.AddParameter("@Pointer", System.Data.DbType.Binary, 16, pointer);
				cmdRead.AddParameter("@Offset", System.Data.DbType.Int32, offset);
				cmdRead.AddParameter("@ItemSize", System.Data.DbType.Int32, sizeToRetrieve);
				// READTEXT returns the bytes as the single scalar value, which is cast to byte[].
				retData = (byte[])cmdRead.ExecuteScalar();
			}
			finally
			{
				this.DBConnection.Close(this);

				if (cmdRead != null)
				{
					cmdRead.Dispose();
					cmdRead = null;
				}
			}
			return retData;
		}


		/// <summary>
		/// Streams one row's Body into fileStream. The SequentialAccess reader pulls the value in
		/// bufferSize pieces instead of loading it whole.
		/// </summary>
		public virtual long RetrieveBLOB(int bodyID, Stream fileStream, int bufferSize)
		{
			DBCommand cmdRead = null;
			IDataReader dataReader = null;
			byte[] readbuff = new byte[bufferSize];
			long totalSize = 0;
			try
			{
				this.DBConnection.Open(this);

				string SQL = null;
				if (DBConnection.DbClient == DbClient.SqlServer)
					SQL = "SELECT Body FROM tsBodies WHERE EntryID = @BodyID";
				else
					SQL = "SELECT Body FROM tsBodies WHERE EntryID = ?";
				cmdRead = DBConnection.CreateDBCommand(SQL);
				cmdRead.AddParameter("@BodyID", System.Data.DbType.Int32, bodyID);
				// The inner command is run directly, outside DBCommand's execute methods, so its
				// connection and transaction are bound by hand here.
				cmdRead.Command.Connection = this.DBConnection.Connection;
				if (cmdRead.Command.Transaction == null && this.DBConnection.Transaction != null)
					cmdRead.Command.Transaction = this.DBConnection.Transaction;


				dataReader = cmdRead.Command.ExecuteReader(CommandBehavior.SequentialAccess);

				if (dataReader.Read()) //Just get one row
				{
					int offsetToWriteFrom = 0;
					long sizeReceived = dataReader.GetBytes(0, offsetToWriteFrom, readbuff, 0, bufferSize);
					BinaryWriter bw = new BinaryWriter(fileStream);
					// A full buffer means more data may follow. The first short read ends the
					// loop, and only that many bytes are written. For example, 2500 bytes with
					// bufferSize 1000 are read as 1000, 1000 and then 500.
					while (sizeReceived == bufferSize)
					{
						bw.Write(readbuff);
						bw.Flush();

						offsetToWriteFrom += bufferSize;
						sizeReceived = dataReader.GetBytes(0, offsetToWriteFrom, readbuff, 0, bufferSize);
					}

					bw.Write(readbuff, 0, (int)sizeReceived);
					// Length is read before bw.Close, which also closes fileStream. It counts
					// everything in the stream, so any content the stream held before is included.
					// With no matching row, nothing is written and 0 is returned.
					totalSize = fileStream.Length;
					bw.Flush();
					bw.Close();
					bw = null;
				}
			}
			finally
			{
				// The reader is closed first, then the command is disposed, and the connection is
				// released last.
				if (dataReader != null)
				{
					dataReader.Close();
					dataReader = null;
				}

				if (cmdRead != null)
				{
					cmdRead.Dispose();
					cmdRead = null;
				}

				this.DBConnection.Close(this);
			}
			return totalSize;

		}
		#endregion
	}
}
