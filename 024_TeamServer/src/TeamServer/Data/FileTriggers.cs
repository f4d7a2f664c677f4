/*
 * Stores file bodies in tsBodies as reference-counted rows shared by file records, driven by the
 * insert, update and delete hooks of a BaseTrigger. On insert or update a row either points at an
 * existing body, whose RefCount is raised, or supplies a temp-folder file stored as a new body
 * with RefCount 1. Deletes run in two phases: BeforeDelete or BeforeDeleteRevision records the
 * affected body IDs in a field, and the matching On… hook decrements each one. Bodies whose count
 * falls to zero or below are removed. Statements use named @ parameters for SQL Server and
 * positional ? markers otherwise.
 */
using System;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Collections;

namespace TeamServer.Data
{

	public class FileTriggers : BaseTrigger
	{
		#region files table specific details

		private const string tblBody = "tsBodies";

		#endregion

		#region variables to for files

		/// <summary>
		/// Chunk size in bytes handed to SaveBLOB when a new body is streamed in.
		/// </summary>
		public static int BufferLength = 32768;

		private DBCommand cmdDeleteBody;
		private DBCommand cmdInsertBody;
		private DBCommand cmdSelectBody;

		/// <summary>
		/// Body IDs captured by the Before… delete hooks and used by the matching On… hook, so each
		/// pair must run in that order on the same instance.
		/// </summary>
		private ArrayList bodyID;

		/// <summary>
		/// Key column name spliced into the SELECTs of GetBodyID.
		/// </summary>
		public string PK = "ItemID";
		#endregion
        
		public FileTriggers(DBConnection conn, string table) : base(conn, 4, table)
		{
		}

		public int DecreaseBodyReference(int bodyID)
		{	
			string sqlsel;
			if (Connection.DbClient == DbClient.SqlServer)
				sqlsel = "SELECT RefCount-1 FROM tsBodies WHERE EntryID = @EntryID";
			else
				sqlsel = "SELECT RefCount-1 FROM tsBodies WHERE EntryID = ?";

			string sqlupdate;
			if (Connection.DbClient == DbClient.SqlServer)
				sqlupdate = "UPDATE tsBodies SET RefCount = RefCount - 1 Where EntryID = @EntryID";
			else
				sqlupdate = "UPDATE tsBodies SET RefCount = RefCount - 1 Where EntryID = ?";
			
			DBCommand cmdsel = Connection.CreateDBCommand(sqlsel);
			cmdsel.AddParameter("@EntryID", DbType.Int32, bodyID);
			int refcount = Convert.ToInt32(cmdsel.ExecuteScalar());
			
			cmdsel.CommandText = sqlupdate;
			cmdsel.ExecuteNonQuery();			
			return refcount;
		}


		public void DeleteBody(int bodyID)
		{
			// Built once and cached. Later calls point it at the connection and transaction the
			// DBConnection holds now, so it runs inside the currently active transaction.
			if (cmdDeleteBody == null)
			{
				string sql;
				if (Connection.DbClient == DbClient.SqlServer)
					sql = "DELETE FROM tsBodies Where EntryID = @EntryID";
				else
					sql = "DELETE FROM tsBodies Where EntryID = ?";
					
				cmdDeleteBody = Connection.CreateDBCommand(sql);				
				cmdDeleteBody.AddParameter("@EntryID",DbType.Int32, 0);			
				
			}
			else
			{
				cmdDeleteBody.Connection = this.Connection.Connection;
				cmdDeleteBody.Transaction = this.Connection.Transaction;				
			}

			// The decrement always happens; the row is deleted only when no reference remains, so
			// a count of 3 becomes 2 and the body stays.
			if (DecreaseBodyReference(bodyID) <= 0)
			{
				cmdDeleteBody.Parameter(0).Value =  bodyID;
				cmdDeleteBody.ExecuteNonQuery();
			}
		}

		public void IncreaseBodyReference(int bodyID)
		{
			string sqlupdate;
			if (Connection.DbClient == DbClient.SqlServer)
				sqlupdate = "UPDATE tsBodies SET RefCount = RefCount + 1 Where EntryID = @EntryID";
			else
				sqlupdate = "UPDATE tsBodies SET RefCount = RefCount + 1 Where EntryID = ?";
								
			DBCommand cmdupdate = Connection.CreateDBCommand(sqlupdate);
			cmdupdate.AddParameter("@EntryID",DbType.Int32,bodyID);
			cmdupdate.ExecuteNonQuery();			
		}

		/// <summary>
		/// Collects the non-null BodyID of every row whose key equals ItemID, through the retrying
		/// FillDataTable; the command and table are released in finally.
		/// </summary>
		public ArrayList GetBodyID(int ItemID)
		{
			ArrayList bodyIDList = new ArrayList();

			DBCommand cmdGetData = null;
			DataTable dt = null;
			try
			{
				string sql;
				if (Connection.DbClient == DbClient.SqlServer)
					sql = "SELECT BodyID FROM " + table + " WHERE " + PK + " = @ItemID";
				else
					sql = "SELECT BodyID FROM " + table + " WHERE " + PK + " = ?";

				cmdGetData = Connection.CreateDBCommand(sql);			
				cmdGetData.AddParameter("@ItemID", ItemID);
		
				dt = new DataTable("BodyIDs");
				DataAdapterHelper.FillDataTable(dt, cmdGetData, Connection);
		
				foreach(DataRow row in dt.Rows)
				{
					if (!row.IsNull(0))
						bodyIDList.Add(Convert.ToInt32(row[0]));
				}
			}
			finally
			{
				if (cmdGetData != null)
				{
					cmdGetData.Dispose();
					cmdGetData = null;
				}
				if (dt != null)
				{
					dt.Clear();
					dt.Dispose();
					dt = null;
				}
			}
			
			return bodyIDList;
		}

		public ArrayList GetBodyID(int itemID, int revision)
		{
			string sql;
			if (Connection.DbClient == DbClient.SqlServer)
				sql = "Select BodyID FROM " + table + " WHERE " + PK + " = @ItemID AND Revision = @Revision";
			else
				sql = "Select BodyID FROM " + table + " WHERE " + PK + " = ? AND Revision = ?";

			DBCommand cmd = Connection.CreateDBCommand(sql);
			cmd.AddParameter("@ItemID", itemID);
			cmd.AddParameter("@Revision", revision);

			ArrayList bodyIDList = new ArrayList();
			// ExecuteScalar gives null when no row matches and DBNull when BodyID is null, so the
			// list holds zero or one ID.
			object bodyID = cmd.ExecuteScalar();
			if (bodyID != null && bodyID != DBNull.Value)
				bodyIDList.Add(Convert.ToInt32(bodyID));			

			cmd.Dispose();
			cmd = null;

			return bodyIDList;
		}

		public override void BeforeDelete(int ItemID)
		{
			base.BeforeDelete(ItemID);
			this.bodyID = GetBodyID(ItemID);
		}

		public override void BeforeDeleteRevision(int ItemID, int revision)
		{
			this.bodyID = GetBodyID(ItemID, revision);
		}

		/// <summary>
		/// Uses the list captured by BeforeDeleteRevision for the same item.
		/// </summary>
		public override void OnDeleteRevision(int itemID, int revision)
		{
			foreach (int bid in bodyID)
				DeleteBody(bid);			
		}

		public override void OnDelete(int ItemID)
		{
			base.OnDelete(ItemID);
			
			if (bodyID == null) 
				return;
			foreach (int bid in bodyID)
				DeleteBody(bid);
		}

		public void InsertBody(DataRow row)
		{
		    // On input FileExtension carries the name of the uploaded file in the temp folder
		    // rather than an extension; it is replaced by the real extension at the end.
		    if (row["FileExtension"] == null || row["FileExtension"]==System.DBNull.Value)
				throw new ArgumentException("Cannot create file with an empty body.");

			// The body is the file the client uploaded (025 ImportExportAdapter.UploadFile), which is
			// kept inside the temporary folder.
			string folder = Path.GetFullPath(Path.GetTempPath()).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			// GetFullPath resolves ".." segments, and the folder ends with a separator. A name
			// like "..\x", or one that resolves into a sibling folder, therefore fails the prefix
			// test below.
			string file = Path.GetFullPath(Path.Combine(folder, (string)row["FileExtension"]));
			if (!file.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
				throw new UnauthorizedAccessException("The file is outside the temporary folder.");

			FileStream myfile=new FileStream(file, FileMode.Open, FileAccess.Read);

			if (myfile == null)
				throw new Exception("Invalid File Name.");

			if (cmdInsertBody == null)
			{				
				string sql;
				if (Connection.DbClient == DbClient.SqlServer)
					sql = "INSERT INTO tsBodies (EntryID, Filename, RefCount, ItemSize, FileExtension, Body, DateLoaded) VALUES (@EntryID, @Filename, @RefCount, @ItemSize, @FileExtension, '', @DateLoaded)";								
				else
					sql = "INSERT INTO tsBodies (EntryID, Filename, RefCount, ItemSize, FileExtension, Body, DateLoaded) VALUES(?,?,?,?, ?, '',?)";				
				
				cmdInsertBody =Connection.CreateDBCommand(sql);				
									
				cmdInsertBody.AddParameter("@EntryID",DbType.Int32);
				cmdInsertBody.AddParameter("@FileName",DbType.String);
				cmdInsertBody.AddParameter("@RefCount",0);
				cmdInsertBody.AddParameter("@ItemSize",DbType.Int32);		
				cmdInsertBody.AddParameter("@FileExtension",DbType.String);				
				cmdInsertBody.AddParameter("@DateLoaded",DbType.DateTime);
			}
			else
			{
				cmdInsertBody.Connection = this.Connection.Connection;
				cmdInsertBody.Transaction = this.Connection.Transaction;
			}

			string filename=(string)row["FileName"];
			string exten=Path.GetExtension(filename);

			int[] ids = null;
			using (DBConnection connection = DBConnection.CreateConnection())
			{
				// The new EntryID comes from a separate DBConnection that is disposed right after.
				ids = connection.GetNewID(tblBody, null, "EntryID", 1);
			}
			
			int newid=ids[0];
			row["BodyID"]=newid;

			// Arguments follow the order in which the parameters were added. RefCount starts at 0,
			// Body as an empty string, and ItemSize is the stream length cast to int.
			cmdInsertBody.ExecuteNonQuery(newid, filename, 0, (int)myfile.Length, exten, DateTime.Now);
			// The new body is referenced by this file
			IncreaseBodyReference(newid);

			var dbcmd = Connection.CreateDBCommand("");
			// Streams the file into the body with ID newid in BufferLength-byte chunks before the
			// file is closed.
			dbcmd.SaveBLOB(myfile,newid, BufferLength);
			myfile.Close();

			// FileName is written back unchanged, and FileExtension now holds the extension, e.g.
			// ".pdf" for "report.pdf".
			row["FileName"]=filename;
			row["FileExtension"] = exten;

			dbcmd.Dispose();
			dbcmd = null;

		}

		public override DataTable BeforeInsert(DataTable table)
		{
			// checkColumn is given BodyID and Int32 before the base insert processing runs.
			this.checkColumn(table, "BodyID", "System.Int32");
			return base.BeforeInsert(table);
		}

		public override DataRow BeforeInsert(DataRow row, DataTable updatedTable)
		{
			var insertedRow = base.BeforeInsert(row,updatedTable);

			// A nonzero BodyID shares an existing body and only raises its count. Null, DBNull or
			// 0 means a new body is uploaded from the temp file named in FileExtension.
			if (row["BodyID"]!=DBNull.Value && row["BodyID"]!=null && Convert.ToInt32(row["BodyID"])!=0)
				IncreaseBodyReference((int)row["BodyID"]);
			else
				InsertBody(row);

			if (row["FileName"]!=null && row["FileName"]!=DBNull.Value)
			{
				// Recomputed from FileName and copied onto the row returned by the base class,
				// which gets a FileExtension column added if it lacks one.
				row["FileExtension"] = Path.GetExtension(row["FileName"] as string);

				if (insertedRow != null)
				{
					if (!insertedRow.Table.Columns.Contains("FileExtension"))
					{
						insertedRow.Table.Columns.Add("FileExtension", row.Table.Columns["FileExtension"].DataType);
					}
					insertedRow["FileExtension"] = row["FileExtension"];
				}
			}

			return insertedRow;
		}

		/// <summary>
		/// An update reruns the insert logic with no target table. A row keeping a nonzero BodyID
		/// has that body's RefCount raised again, and a row without one uploads a new body.
		/// </summary>
		public override void BeforeUpdate(DataRow row, DataTable updatedTable)
		{
			base.BeforeUpdate(row, updatedTable);

			BeforeInsert(row, null);
		}
	}
}
