/*
 * Wraps an ADO.NET command so that every read through the Command property tags its SQL with the
 * current user and an application stamp. Most Execute methods open the shared DbConnection before
 * running and close it afterwards. The PermissionCheck overloads rewrite a SELECT, given as a
 * string or as an ISQLSelect, by joining a per-user ACL derived table and filtering on its
 * AccessMask with the CheckBitMask helpers, then store the result as the command text.
 * AddParameter overloads and the ToDbType/ToOleDbType tables turn .NET values and types into
 * provider parameters. The BLOB methods read and write tsBodies.Body in chunks through a SQL
 * Server text pointer, which requires the wrapped connection to be an OleDbConnection.
 */
namespace TeamServer.Data
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Data.OleDb;
    using System.Collections;
    using System.Text;
    using TeamServer.Configuration;
    using TeamServer.Classes.Factory;


/// <summary>
/// Callers must set DbConnection before executing anything, because OpenConnection and
/// CloseConnection go through that field rather than through the wrapped command's own connection.
/// </summary>
public class DBCommand : IDbCommand
	{
		/// <summary>
		/// Wrapped provider command. Most members forward to it, but members that read through
		/// Command get the stamped text.
		/// </summary>
		protected IDbCommand command;
        /// <summary>
        /// Opened and closed around each execution by OpenConnection/CloseConnection; a null value
        /// makes every Execute method that opens it fail.
        /// </summary>
        public DBConnection DbConnection;
        /// <summary>
        /// Written into the SQL comment stamp by Command; stays 0 unless set from inside the
        /// assembly.
        /// </summary>
        internal int User = 0;
        protected ConnectionState prevState;
        public static object lockObject = new object();

        /// <summary>
        /// Prepends the stamp lazily on each read, so the CommandText getter, Parameters,
        /// ExecuteReader, ExecuteScalar and ExecuteNonQuery all send stamped SQL. The wrapped
        /// command must derive from DbCommand, or the cast throws InvalidCastException.
        /// </summary>
        public virtual DbCommand Command
        {
            get
            {
                string stamp;
                string cmd;

                Guid g = DBConnection.CurrentAppGuid;
                stamp = g.ToString().Substring(0, 4);
                cmd = "/* " + User + "*/ /* A:" + stamp + " */";
                // The StartsWith test stops the stamp from being added again on repeated reads.
                if (!command.CommandText.StartsWith(cmd))
                    command.CommandText = cmd + command.CommandText;

                return (DbCommand)command;
            }
        }

		public DBCommand( IDbCommand command)
		{
			this.command = command;
		}

        /// <summary>
        /// Opening and closing go through DBConnection, so whether a nested Open/Close pair is safe
        /// depends on that class.
        /// </summary>
        public void OpenConnection()
        {
            DbConnection.Open();
        }

        public void CloseConnection()
        {
            DbConnection.Close();
        }

		public CommandType  CommandType
		{
			get 
			{
				return command.CommandType;
			}
			set 
			{
				command.CommandType = value;
			}
		}

		public IDbConnection Connection
		{
			get 
			{
				return command.Connection;
			}
			set 
			{
				command.Connection = value;
			}
		}

		public UpdateRowSource UpdatedRowSource
		{
			get 
			{
				return command.UpdatedRowSource;
			}
			set 
			{
				command.UpdatedRowSource = value;
			}
		}

		public virtual string CommandText
		{
			get 
			{
                // Reading the text goes through Command, so the value returned already carries the
                // stamp.
                return Command.CommandText;
			}
			set 
			{
				// Writes to the raw command, so newly set text has no stamp until Command is next
				// read.
				command.CommandText = value;
			}
		}

        /// <summary>
        /// Uses ACTIVATE | DETAILS | READ as the required set, with a non-exact match, so a row
        /// needs any one of those bits.
        /// </summary>
        public string PermissionCheck(int userID, string sql, int currentUser)
		{
            return PermissionCheck(userID, sql, currentUser, TSPermissions.ACTIVATE | TSPermissions.DETAILS | TSPermissions.READ);
		}

        public ISQLSelect PermissionCheck(int userID, ISQLSelect sql, int currentUser)
        {
            return PermissionCheck(userID, sql, currentUser, TSPermissions.ACTIVATE | TSPermissions.DETAILS | TSPermissions.READ);
        }

		/// <summary>
		/// Leaves a ? placeholder for the mask, so the caller must add that parameter in the
		/// position of the placeholder.
		/// </summary>
		public virtual string CheckBitMask( string fieldName)
		{
			string maskSql = "(({0} & ?) <> 0)";
			return string.Format(maskSql, fieldName);
		}

        /// <summary>
        /// For example, ("ACL.AccessMask", 5) gives "((ACL.AccessMask &amp; 5) &lt;&gt; 0)", which
        /// is true when any of the bits is set.
        /// </summary>
        public virtual string CheckBitMask( string fieldName,int permision)
        {
			string maskSql = "(({0} & {1}) <> 0)";
			return string.Format(maskSql,fieldName, permision);
        }

        /// <summary>
        /// True only when every bit of permission is set in the field.
        /// </summary>
        public virtual string CheckExactBitMask( string fieldName, int permission)
        {
			string maskSql = "(({0} & {1}) = {1})";
			return string.Format(maskSql,fieldName,permission);
        }

        /// <summary>
        /// True only when none of the bits of permission is set in the field.
        /// </summary>
        public virtual string CheckNegativeMask( string fieldName, int permission)
        {
			string maskSql = "(({0} & {1}) = 0)";
            return string.Format(maskSql, fieldName, permission);
        }

        public virtual string PermissionCheck(int userID, string sql, int currentUser, TSPermissions permissions)
        {
            return PermissionCheck(userID, sql, currentUser, permissions, TSPermissions.EMPTY, false);
        }

        /// <summary>
        /// Splits the statement as text into select list, WHERE condition and GROUP BY/ORDER BY
        /// tail. It then adds the four ACL columns, comma-joins the derived ACL table for
        /// currentUser, and rebuilds the WHERE as (old condition) AND join AND include mask AND
        /// exclude mask, followed by the tail.
        /// </summary>
        public virtual string PermissionCheck(int userID, string sql, int currentUser, 
            TSPermissions permissions, TSPermissions excludePermissions,bool exactMatch)
        {
            // A char array with no elements makes TrimStart remove whitespace. All matching below
            // works on this lowercased copy, so rewritten SQL comes out lowercase, while SQL that
            // is not rewritten is kept as passed in.
            string query = sql.ToLower().TrimStart(new char[0]);
            StringBuilder newSql = new StringBuilder("");
            string  tsItemsTable = "tsItems".ToLower();

            // SQL that already contains "acl" anywhere is left unchanged, which also stops an
            // already rewritten statement from getting a second ACL join.
            if (query.Contains("select") && query.Contains(tsItemsTable) && !query.Contains("acl"))
            {
                // the filter part of sql
                string sqlWhere = "";
                // a trailing GROUP BY or ORDER BY part of sql
                string sqlTail = "";
                // Only one tail is cut. GROUP BY is looked for first, so a statement with both
                // keeps ORDER BY inside the tail after GROUP BY.
                int idx = query.IndexOf(" group by ");
                if (idx < 0)
                    idx = query.IndexOf(" order by ");
                if (idx > 0)
                {
                    sqlTail = query.Substring(idx);
                    query = query.Remove(idx);
                }
                // A WHERE clause is cut off and its condition re-appended, in brackets, after the
                // ACL table. A GROUP BY or ORDER BY part is re-appended at the end.
                idx = query.IndexOf(" where ");
                if (idx > 0)
                {
                    sqlWhere = query.Substring(idx + " where ".Length);
                    query = query.Remove(idx);
                }

                newSql.Append(query);
                idx = query.IndexOf(" from ");

                // Without a FROM clause, the ACL columns go at the end of the select list.
                if (idx < 0)
                {
                    newSql.Append(", ACL.AccessMask ");

                    newSql.Append(", ACL.AllowPermission ");

                    newSql.Append(", ACL.DenyPermission ");

                    newSql.Append(", ACL.EffectivePermission ");
                }
                else
                {
                    // Each insert goes at the same index, so the columns end up in reverse order:
                    // EffectivePermission, DenyPermission, AllowPermission, AccessMask. The index
                    // is valid because newSql holds exactly query at this point.
                    newSql.Insert(idx, ", ACL.AccessMask ");
                    newSql.Insert(idx, ", ACL.AllowPermission ");
                    newSql.Insert(idx, ", ACL.DenyPermission ");
                    newSql.Insert(idx, ", ACL.EffectivePermission ");
                }

                newSql.Append(" ");

                // The first "itemid" left after the WHERE and tail were removed decides which
                // column is joined to ACL.ItemID.
                idx = query.IndexOf("itemid");

                string itemIDvar;

                // A value below 1 means either not found or found at position 0, and both cases
                // use CT.ItemID.
                if (idx < 1)
                {
                    itemIDvar = "CT.ItemID"; //  assume default name !
                }
                else
                {
                    int id = idx;
                    while (query[--id] != ' ' && query[id] != ',' && id >= 0);

                    // For "select ct.itemid, ct.name from tsitems ct", idx is 10 and the scan
                    // stops on the space at 6, so Substring(7, 9) yields "ct.itemid".
                    itemIDvar = query.Substring(id + 1, idx + 5 - id);  // 5 length of word ItemID
                }

                // The derived table is comma-joined after the last FROM item, so the ACL filter in
                // WHERE turns the join into a row filter.
                newSql.Append(" , (");
                newSql.Append( PermissionAdapter.GetSqlStringForDerivedTable(currentUser));
                newSql.Append(") AS ACL WHERE ");
                if (sqlWhere.Length > 0)
                    newSql.Append("(" + sqlWhere + ") AND ");
                newSql.Append(itemIDvar);
                newSql.Append(" = ACL.ItemID ");

                newSql.Append(" AND ");

                // An exact match needs all requested bits; otherwise any one requested bit is
                // enough.
                if (exactMatch)
                {
                    newSql.Append(this.CheckExactBitMask("ACL.AccessMask", Convert.ToInt16(permissions)));
                }
                else
                {
                    newSql.Append(this.CheckBitMask("ACL.AccessMask", (Int16)Convert.ToInt16(permissions)));
                }

                newSql.Append(" AND ");
                // Rows are dropped when any excluded bit is set in AccessMask.
                newSql.Append(this.CheckNegativeMask("ACL.AccessMask", Convert.ToInt16(excludePermissions)));
                newSql.Append(sqlTail);

                sql = newSql.ToString();
            }

            // Stored whether or not the query was rewritten, so the command always runs exactly
            // the returned text.
            this.CommandText = sql;

            return sql;
        }

        public virtual ISQLSelect PermissionCheck(int userID, ISQLSelect sqlSelect, int currentUser, TSPermissions permissions)
        { 
            return PermissionCheck(userID, sqlSelect, currentUser, permissions, TSPermissions.EMPTY, false);
        }

        /// <summary>
        /// Same rewrite as the string version, but done through the ISQLSelect builder, so fields,
        /// table and conditions are added structurally and no WHERE/tail splitting is needed. Masks
        /// are converted with ToInt32 here, not ToInt16.
        /// </summary>
        public virtual ISQLSelect PermissionCheck(int userID, ISQLSelect sqlSelect, int currentUser, 
            TSPermissions permissions, TSPermissions excludePermissions, bool exactMatch)
        {
			string query = sqlSelect.ToString();

            string tsItemsTable = "tsItems".ToLower();

			// Rewrites only when the rendered text begins with lowercase "select"; it does not
			// check for tsitems or an existing ACL join.
			if (query.StartsWith("select"))
			{
                sqlSelect.AddField("ACL.AccessMask");

                sqlSelect.AddField("ACL.AllowPermission");

                sqlSelect.AddField("ACL.DenyPermission");

                sqlSelect.AddField("ACL.EffectivePermission");

                int idx = query.IndexOf("itemid");

                string itemIDvar;

                if (idx < 1)
                {
                    itemIDvar = "CT.ItemID"; //  assume default name !
                }
                else
                {
                    // Unlike the string version, the backward scan also stops at '(' so a column
                    // wrapped in a function call is still taken with its qualifier.
                    int id = idx;
                    while (query[--id] != ' ' && query[id] != ',' && query[id] != '(' && id >= 0) ;

                    itemIDvar = query.Substring(id + 1, idx + 5 - id);  // 5 length of word ItemID
                }
                // The builder is changed in place and also returned, so the caller's instance
                // carries the ACL join.
                string aclTableQuery = PermissionAdapter.GetSqlStringForDerivedTable(currentUser);
                sqlSelect.AddTable("(" + aclTableQuery + ")" + " AS ACL");

                sqlSelect.AddCondition(itemIDvar + " = ACL.ItemID");

                if (exactMatch)
                {
                    sqlSelect.AddCondition(this.CheckExactBitMask("ACL.AccessMask", Convert.ToInt32(permissions)));
                }
                else
                {
                    sqlSelect.AddCondition(this.CheckBitMask("ACL.AccessMask", Convert.ToInt32(permissions)));
                }

                sqlSelect.AddCondition(this.CheckNegativeMask("ACL.AccessMask", Convert.ToInt32(excludePermissions)));
			}

			// Command text is rebuilt from the builder whether or not a rewrite happened.
			this.CommandText = sqlSelect.ToString();

			return sqlSelect;
		}

		public IDataParameterCollection Parameters
		{
			get
            {
                return this.Command.Parameters;
			}
		}

		public IDbTransaction Transaction
		{
			get	
			{
				return command.Transaction;
			}
			set 
			{
				command.Transaction = value;
			}
		}

		public int CommandTimeout
		{
			get 
			{
				return command.CommandTimeout;
			}
			set 
			{
				command.CommandTimeout = value;
			}
		}

		public IDbDataParameter CreateParameter()
		{
			return command.CreateParameter();
		}

		/// <summary>
		/// Adds a parameter without a value, and returns it so the caller can set Value and Size.
		/// </summary>
		public virtual IDbDataParameter AddParameter( string name, DbType type)
		{
			IDbDataParameter param = CreateParameter();
			param.ParameterName = name;
			param.DbType = type;
			command.Parameters.Add(param);
			return param;
		}

		/// <summary>
		/// Dispatches on the runtime type. Null is sent as a database NULL; any unlisted type is
		/// sent as a string through Convert.ToString.
		/// </summary>
		public void AddParameter( string name, object val)
		{
			// The tests match the exact boxed type, so a long of 5 matches no branch and is sent
			// as the string "5".
			if (val is double)
			{
				AddParameter( name, (double)val);
			}
			else if (val is decimal)
			{
				AddParameter( name, (decimal)val);
			}
			else if( val is string)
			{
				AddParameter( name, (string)val);
			}			
			else if( val is DateTime)
			{
				AddParameter( name, (DateTime)val);
			}
			else if (val is byte)
			{
				AddParameter(name, (byte)val);
			}
			else if (val is short)
			{
				AddParameter(name, (short)val);
			}
			else if( val is int)
			{
				AddParameter( name, (int)val);
			}
			else if( val is bool)
			{
				AddParameter( name, (bool)val);
			}
			else if( val is Guid)
			{
				AddParameter( name, (Guid)val);
			}
			else if (val is byte[])
			{
				AddParameter(name, (byte[])val);
			}
			else if (val == null)
			{
				AddParameter(name, DbType.String, DBNull.Value);
			}
			else
			{
				AddParameter(name, Convert.ToString(val));
			}
		}
		public virtual void AddParameter( string name, DateTime val)
		{
			AddParameter( name, DbType.DateTime, val);
		}

		public void AddParameter( string name, double val)
		{
			AddParameter( name, DbType.Double, val);
		}
		public void AddParameter( string name, decimal val)
		{
			AddParameter( name, DbType.Decimal, val);
		}

		public void AddParameter( string name, bool val)
		{
            AddParameter(name, DbType.Boolean, val);
		}

		public void AddParameter( string name, byte val)
		{
			AddParameter( name, DbType.Byte, val);
		}

		public void AddParameter( string name, short val)
		{
			AddParameter( name, DbType.Int16, val);
		}

		public void AddParameter( string name, int val)
		{
			AddParameter( name, DbType.Int32, val);
		}

		public void AddParameter( string name, byte[] data)
		{
			AddParameter( name, DbType.Binary, data);
		}

		/// <summary>
		/// Sent as a string in the default 36-character hyphenated form.
		/// </summary>
		public void AddParameter( string name, Guid val)
		{
			AddParameter( name, DbType.String, val.ToString());
		}

		public void AddParameter( string name, string val)
		{
            AddParameter(name, DbType.String, val);
		}

		public virtual void AddParameter( string name, DbType type, object val)
		{
			IDbDataParameter param = CreateParameter();
			param.ParameterName = name;
			param.DbType = type;
			param.Value = val;
			command.Parameters.Add( param);
		}

		/// <summary>
		/// A size of 0 or less leaves Size unset, so the provider infers it from the value.
		/// </summary>
		public virtual void AddParameter( string name, DbType type, int size, object val)
		{
			IDbDataParameter param = CreateParameter();
			param.ParameterName = name;
			param.DbType = type;
			if( size > 0)
			{
				param.Size = size;
			}
			param.Value = val;
			command.Parameters.Add( param);
		}

		public void AddParameter( string name, Type type, object val)
		{
			AddParameter( name, DBCommand.ToDbType( type), val);
		}

		/// <summary>
		/// Binds to a source column instead of a value, for use when a data adapter fills
		/// parameters from rows.
		/// </summary>
		public virtual void AddParameter( string name, DbType type, int size, string srcColumn)
		{
			IDbDataParameter param = CreateParameter();
			param.ParameterName = name;
			param.DbType = type;
			if( size > 0)
			{
				param.Size = size;
			}
			param.SourceColumn = srcColumn;
			command.Parameters.Add( param);
		}
	
		/// <summary>
		/// Compares runtime Type objects. Unlike ToOleDbType, Int64 has no case here and falls
		/// through to VarNumeric.
		/// </summary>
		public static DbType ToDbType( Type type)
		{
			if( type == Type.GetType( "System.Int32"))
			{
				return DbType.Int32;
			}
			else if( type == Type.GetType( "System.Int16"))
			{
				return DbType.Int16;
			}
			else if( type == Type.GetType( "System.String"))
			{
				return DbType.String;
			}
			else if( type == Type.GetType( "System.DateTime"))
			{
				return DbType.DateTime;
			}
			else if( type == Type.GetType( "System.Decimal"))
			{
				return DbType.Decimal;
			}
			else if( type == Type.GetType( "System.Double"))
			{
				return DbType.Double;
			}
			else if( type == Type.GetType( "System.Boolean"))
			{
				return DbType.Boolean;
			}
			else if( type == Type.GetType( "System.Byte[]"))
			{
				return DbType.Binary;
			}
			else if( type == Type.GetType( "System.Byte"))
			{
				return DbType.Byte;
			}
			else 
			{
				// Every unlisted type, such as Guid or Int64, maps to VarNumeric.
				return DbType.VarNumeric;
			}
		}

		/// <summary>
		/// Provider-specific counterpart of ToDbType: strings map to VarWChar, DateTime to
		/// DBTimeStamp, and Int64 to BigInt.
		/// </summary>
		public static OleDbType ToOleDbType( Type type)
		{
			if( type == Type.GetType( "System.Int32"))
			{
				return OleDbType.Integer;
			}
			else if( type == Type.GetType( "System.Int16"))
			{
				return OleDbType.SmallInt;
			}
			else if( type == Type.GetType( "System.String"))
			{
				return OleDbType.VarWChar;
			}
			else if( type == Type.GetType( "System.DateTime"))
			{
				return OleDbType.DBTimeStamp;
			}
			else if( type == Type.GetType( "System.Decimal"))
			{
				return OleDbType.Decimal;
			}
			else if( type == Type.GetType( "System.Double"))
			{
                return OleDbType.Double;
			}
			else if( type == Type.GetType( "System.Boolean"))
			{
				return OleDbType.Boolean;
			}
			else if( type == Type.GetType( "System.Byte[]"))
			{
				return OleDbType.Binary;
			}
			else if( type == Type.GetType( "System.Byte"))
			{
				return OleDbType.TinyInt;
			}
			else if (type == Type.GetType("System.Int64"))
			{
				return OleDbType.BigInt;
			}
			else
			{
				return OleDbType.VarNumeric;
			}
		}

		/// <summary>
		/// Passes size 0, so Size is left for the provider to infer.
		/// </summary>
		public void AddTypedParameter( string name, Type type, object val)
		{
			AddParameter( name, ToDbType( type), 0, val);
		}
	
		public void AddParameter( string name, Type type, string SourceColumn)
		{
			AddParameter( name, ToDbType( type), 0, SourceColumn);
		}
	
		public void AddParameter( string name, Type type)
		{
			AddParameter( name, ToDbType( type));
		}

		public void Cancel()
		{
			command.Cancel();
		}

		public void Prepare()
		{
			command.Prepare();
		}

		public virtual ArrayList ExecuteScalarReader( CommandBehavior behavior)
		{
			return ExecuteScalarReader( behavior,1);
		}

        /// <summary>
        /// Flattens the first paramN columns of every row into one list in row order. The
        /// connection is closed in finally even when reading throws.
        /// </summary>
        public virtual ArrayList ExecuteScalarReader(CommandBehavior behavior, int paramN)
		{
			// rows
			ArrayList rows = new ArrayList();
            OpenConnection();
			IDataReader reader = null;

			try
			{
                reader=this.ExecuteReader(behavior);
				while( reader.Read())
				{
					// With 3 rows and paramN 2 the list holds 6 values: r0c0, r0c1, r1c0, r1c1,
					// r2c0, r2c1. A paramN above the column count makes GetValue throw.
					for(int pos=0;pos<paramN;++pos)
					{
						rows.Add( reader.GetValue( pos));
					}
				}
			}
			finally
			{
				if( reader != null)
				{
					reader.Close();
				}
                CloseConnection();
			}
			return rows;
		}

		/// <summary>
		/// Returns all columns of the first row, or an empty list when the query yields no rows.
		/// </summary>
		public virtual ArrayList ExecuteSingleRowReader()
		{
			// single/last row
			ArrayList rows = new ArrayList();
            OpenConnection();
			IDataReader reader = null;

			try
			{
                reader = this.ExecuteReader(CommandBehavior.SingleRow);
				int pos = 0;
				if( reader.Read())
				{
					for( pos = 0; pos < reader.FieldCount; pos++)
					{
						rows.Add( reader.GetValue( pos));
					}
				}
			}
			finally
			{
				if( reader != null)
				{
					reader.Close();
				}
				CloseConnection();
			}
			return rows;
		}

		/// <summary>
		/// Does not open the connection, so callers must have opened it and must close the reader
		/// before closing it, as ExecuteScalarReader does.
		/// </summary>
		public virtual IDataReader ExecuteReader( CommandBehavior behavior)
		{
			command.Transaction = this.Transaction;
			IDataReader reader = this.Command.ExecuteReader( behavior);

			return reader;
		}

		IDataReader IDbCommand.ExecuteReader()
		{
			command.Transaction = this.Transaction;
			IDataReader reader = this.Command.ExecuteReader();
			return reader;
		}

		/// <summary>
		/// Opens the connection and closes it in finally, so the connection is released even when
		/// the query throws.
		/// </summary>
		public virtual object ExecuteScalar()
		{
			command.Transaction = this.Transaction;
			object o = null;

			OpenConnection();
			try
			{
                // ADO.NET returns null when there is no row and DBNull.Value for a NULL column, so
                // callers must check both.
                o = Command.ExecuteScalar();
			}
			finally
			{
				CloseConnection();
			}
			return o;
		}

        
        public virtual object ExecuteMultiCommandScalar()
        {
            return ExecuteScalar();
        }


        /// <summary>
        /// Assigns values by position to parameters that were already added; extra values make the
        /// indexer throw, and missing ones leave earlier values in place.
        /// </summary>
        public virtual int ExecuteNonQuery( params object[] parameters)
		{
			for( int i=0;i<parameters.Length;i++)
			{
				(command.Parameters[i] as IDataParameter).Value = parameters[i];
			}
			return this.ExecuteNonQuery();
		}

		/// <summary>
		/// Returns the affected-row count reported by the provider. The connection is closed on
		/// both the success and the failure path.
		/// </summary>
		public virtual int ExecuteNonQuery()
		{
            OpenConnection();
			Command.Transaction = Command.Transaction; 

			int rows;
			try
			{
                rows = Command.ExecuteNonQuery();
				
			}
            catch (Exception e)
            {
                // Closes before the exception propagates so that a failed statement does not leave
                // the connection open.
                CloseConnection();
                throw e;
            }

            CloseConnection();
			return rows;
		}
		

		public IDbDataParameter Parameter( int idx)
		{
			return command.Parameters[idx] as IDbDataParameter;
		}

		public IDbDataParameter Parameter( string paramName)
		{
			return command.Parameters[paramName] as IDbDataParameter;
		}

		/// <summary>
		/// For example, "Name" becomes "[Name]".
		/// </summary>
		public virtual string FormatFieldName( string fieldName)
		{
			return string.Format( "[{0}]", fieldName);
		}

		/// <summary>
		/// Runs as a single OLE DB batch on the current connection and transaction, and always
		/// returns true. The five parameters are added in the order of the five ? placeholders:
		/// pointer, offset, bytes, date and entry ID.
		/// </summary>
		protected virtual bool SaveBLOB( int bodyID, object pointer, long offset, byte[] buffer)
		{
			// --perform this operation ------------------------------
			OleDbCommand cmd = null;
			// Under the SQL Server UPDATETEXT syntax, a delete length of 0 inserts the buffer at
			// the offset without removing existing bytes. The second statement then stores the new
			// DATALENGTH as ItemSize.
			cmd = new OleDbCommand( "UPDATETEXT tsBodies.Body ? ? 0 ?" +
                                  ";UPDATE tsBodies SET ItemSize = DATALENGTH(Body), " +
                                  "DateLoaded = ? WHERE EntryID = ?"
								  ,(OleDbConnection)this.Connection);

			cmd.Transaction = (OleDbTransaction)Transaction;

			OleDbParameter paramPtr = cmd.Parameters.Add( "Pointer",OleDbType.Binary, 16 );
			paramPtr.Value = pointer;

            OleDbParameter iOffsetParam = cmd.Parameters.Add("Offset", OleDbType.Integer);
            iOffsetParam.Value = 0;

            cmd.Parameters.Add("Bytes", OleDbType.LongVarBinary, buffer.Length);

            cmd.Parameters.Add("DateLoaded", OleDbType.DBDate);

            cmd.Parameters.Add("EntryID", OleDbType.Integer);


            cmd.Parameters["Pointer"].Value = pointer;
            cmd.Parameters["Bytes"].Value = buffer;
            // Replaces the 0 set above, so the chunk is written at the caller's offset.
            cmd.Parameters["Offset"].Value = offset;
            cmd.Parameters["DateLoaded"].Value = DateTime.Now;
            cmd.Parameters["EntryID"].Value = bodyID;

            cmd.ExecuteNonQuery();

			return true;
		}

		/// <summary>
		/// Reads the 16-byte text pointer of Body for the entry into an output parameter. It needs
		/// an open OleDbConnection and uses the command's transaction.
		/// </summary>
		protected virtual object getBodyPtr( int bodyID)
		{
            OleDbCommand cmd = new OleDbCommand("SELECT ? = TEXTPTR(Body) " +
                                                "FROM tsBodies WHERE EntryID = ?"
                                                , (OleDbConnection)this.Connection);

			cmd.Transaction = (OleDbTransaction)this.Transaction;

			OleDbParameter paramPtr =cmd.Parameters.Add("Pointer", OleDbType.Binary, 16);
            paramPtr.Direction = ParameterDirection.Output;

            OleDbParameter iIDParam = cmd.Parameters.Add("EntryID", OleDbType.Integer);
			iIDParam.Value = bodyID;
			paramPtr.Direction = ParameterDirection.Output;

			cmd.ExecuteNonQuery();

			return paramPtr.Value;
		}

		/// <summary>
		/// Writes one chunk at a given offset, returning false without writing when the entry
		/// yields no pointer. The connection is closed in finally, including on that early return.
		/// </summary>
		public virtual bool SaveBLOB( int bodyID, long offset, byte[] buffer)
		{
			ConnectionState prevState = this.Connection.State;
			this.OpenConnection();

			try
			{
				object ptr = getBodyPtr( bodyID);
				if( ( ptr == null) || ( ptr == DBNull.Value))
				{
					return false;
				}

				SaveBLOB( bodyID, ptr, offset, buffer);
			}
			finally
			{
                CloseConnection();
			}
			return true;
		}

		/// <summary>
		/// Copies the stream from its current position in bufferLen chunks, each written at the
		/// next offset. It does not check the pointer the way the single-chunk overload does.
		/// </summary>
		public virtual bool SaveBLOB(Stream file, int ID,int bufferLen)
		{
			ConnectionState prevState = this.Connection.State;
			this.OpenConnection();

			try
			{
				object ptr = getBodyPtr( ID);

				BinaryReader reader = new BinaryReader( file);
				byte[] buffer = reader.ReadBytes( bufferLen);

				long offset = 0;
				while( buffer.Length > 0)
				{
					SaveBLOB( ID, ptr, offset, buffer);

					// A 2500-byte stream with bufferLen 1000 is written as 1000 bytes at 0, 1000
					// at 1000 and 500 at 2000; the loop ends when ReadBytes returns an empty
					// array.
					offset += bufferLen;
					buffer = reader.ReadBytes( bufferLen);
				}
				// Closing the BinaryReader also closes the caller's stream.
				reader.Close();
			}
			finally
			{
                CloseConnection();
			}
			return true;
		}

		/// <summary>
		/// Reads up to count bytes starting at offset using READTEXT, with totalSize used to clip
		/// the read.
		/// </summary>
		public virtual byte[] RetrieveBLOB( int bodyID, long offset, int count, long totalSize)
		{
			OpenConnection();
			byte[] buffer = null;

			try
			{
				object ptr = getBodyPtr( bodyID);

				// A start at or beyond the end returns an empty array instead of issuing READTEXT.
				if( offset >= totalSize)
				{
					return new byte[0];
				}

				// Clears the parameters and overwrites CommandText, so any earlier text and
				// parameters on this command are lost.
				Parameters.Clear();	

				this.CommandText = "READTEXT tsBodies.Body ? ? ?";

				IDbDataParameter paramPtr =this.AddParameter( "Pointer", DbType.Binary);
				paramPtr.Value = ptr;
				paramPtr.Size = 16;

				IDbDataParameter paramOffset =this.AddParameter( "Offset", DbType.Int32);
				paramOffset.Value = offset;

				// With offset 900, count 200 and totalSize 1000, 100 bytes are read.
				int bytes2read = ( int)(( offset + count > totalSize)? totalSize - offset: count);
				
				this.AddParameter( "ItemSize", bytes2read);

				buffer = (byte[] ) this.ExecuteScalar();
			}
			finally
			{
				CloseConnection();
			}
			return buffer;
		}

		/// <summary>
		/// Streams Body to fileStream in bufferSize chunks and returns 0 when there is no row.
		/// Otherwise it returns the stream's Length after writing, which counts only this body if
		/// the stream started empty.
		/// </summary>
		public virtual long RetrieveBLOB( int bodyID, Stream fileStream, int bufferSize)
		{
			Parameters.Clear();	

			CommandText = "SELECT Body FROM tsBodies WHERE EntryID = ?";
			this.AddParameter( "BodyID", bodyID);

			OpenConnection();
			IDataReader reader = null;
			byte[] buffer=	new byte[bufferSize];
			long length;

			try
			{
                // SequentialAccess requires the column to be read in increasing offsets, which the
                // loop below does.
                reader = ExecuteReader(CommandBehavior.SequentialAccess);
				if( !reader.Read())
				{
					reader.Close();
					return 0;
				}

				int offset = 0;
				long bytes = reader.GetBytes( 0, offset, buffer, 0, bufferSize);

				BinaryWriter fileWriter = new BinaryWriter( fileStream);

				// A 2500-byte body with bufferSize 1000 reads 1000 and 1000 inside the loop, then
				// 500, which is written after the loop.
				while( bytes == bufferSize)
				{
					fileWriter.Write( buffer);
					fileWriter.Flush();

					offset += bufferSize;
					bytes = reader.GetBytes( 0, offset, buffer, 0, bufferSize);
				}
                // Writes the bytes of the final chunk; a final read of 0 writes nothing.
                fileWriter.Write(buffer, 0, (int)bytes);
				// Length is read before Close because closing the BinaryWriter also closes
				// fileStream.
				length = fileStream.Length;
				

				fileWriter.Flush();
				fileWriter.Close();
			}
			finally
			{
                if (reader != null)
                {
                    reader.Close();
                }
                CloseConnection();
			}
			return length;
		}
        #region IDisposable Members

        /// <summary>
        /// Disposes only the wrapped command, ignoring any exception it throws; DbConnection is
        /// left to its owner.
        /// </summary>
        public virtual void Dispose()
        {
            if (command != null)
            {
                try
                {
                    command.Dispose();
                }
                catch
                { 
                }
            }
        }




        #endregion

	}
}
