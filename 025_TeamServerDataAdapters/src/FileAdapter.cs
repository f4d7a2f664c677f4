/*
 * Stores file contents: each tsFiles row points through BodyID to a tsBodies row that holds the
 * binary data, a reference count and a load date. A body is written either whole by SetBody, which
 * moves the file to a newly numbered body in one transaction, or in chunks by UploadFile with a
 * body ID, which creates an unreferenced body and appends to it. FlushFile then binds a file item
 * to that body. Reads copy a body to a temporary file under the files folder or return byte ranges
 * of it, and CleanBodies purges old unreferenced bodies.
 */
namespace TeamServer.DataAdapters
{
    using System;

    using System.Data;
    using VB = Microsoft.VisualBasic;
    using System.IO;
    using vbFileSystem = Microsoft.VisualBasic.FileSystem;
    using Interfaces;
    using TeamServer.Data;
    using TeamServer.Configuration;
    using TeamServer.Classes.Factory;



    /// <summary>
    ///		Summary description for FileAdapter.
    ///		Implements the IFileAdapter Reporting interface
    /// </summary>
    public class FileAdapter : ClassTableAdapter, IFileAdapter
    {

        /// <summary>
        /// Table name passed to GetNewID when a new tsBodies EntryID is allocated.
        /// </summary>
        private const string tblBody = "tsBodies";
        /// <summary>
        /// Removes bodies that no file references and that were loaded before the cutoff passed as
        /// the single parameter.
        /// </summary>
        private const string sqlCleanUnusedBodies = @"   DELETE FROM tsBodies WHERE RefCount = 0 AND DateLoaded < ? ";

        /// <summary>
        /// Reused by GetBody as the fill adapter for the Body column; it is released in Dispose.
        /// </summary>
        private System.Data.Common.DbDataAdapter bodyAdapter;
        /// <summary>
        /// Whole-body insert: the new row starts with RefCount 1 because the caller immediately
        /// points one tsFiles row at it.
        /// </summary>
        private string sqlInsertBody = "INSERT INTO tsBodies (EntryID, Body, Filename, RefCount, ItemSize, FileExtension) VALUES(?,?,?,1,?, ?)";
        /// <summary>
        /// Same as the whole-body insert but without the Body column, for callers that stream the
        /// data in afterwards with SaveBLOB.
        /// </summary>
        private string sqlInsertNoBody = "INSERT INTO tsBodies (EntryID, Filename, RefCount, ItemSize, FileExtension) VALUES(?,?,1,?, ?)";
        private string sqlBodyUpdate = "UPDATE tsBodies SET body=? WHERE EntryID=?";
        /// <summary>
        /// The SELECT runs before the UPDATE, so the scalar is the count after the decrement: a
        /// RefCount of 3 returns 2 and leaves 2 stored.
        /// </summary>
        private string sqlDecreaseBodyReference = "SELECT RefCount-1 FROM tsBodies WHERE EntryID = ?; UPDATE tsBodies SET RefCount = RefCount - 1 Where EntryID = ?;";

        #region Constructor
        /// <summary>
        /// Binds the adapter to the File class; the body adapter is created from the connection
        /// that the base constructor sets up.
        /// </summary>
        public FileAdapter()
            : base(_TSClassID.File)
        {
            bodyAdapter = this.Connection.CreateDataAdapter();
        }

        public FileAdapter(DBConnection conn)
            : base(_TSClassID.File, conn)
        {
            bodyAdapter = this.Connection.CreateDataAdapter();
        }
        #endregion

        #region IGenericAdapter

        public override string TableName
        {
            get { return "tsFiles"; }
        }

        #endregion

        #region IFileAdapter 

        /// <summary>
        /// Returns a table named Body with the stored bytes for one revision of a file. The table
        /// is empty when that revision has no body, because a DBNull BodyID skips the fill.
        /// </summary>
        public DataTable GetBody(int FileID, int RevisionID)
        {
            // Reading requires the Read permission on the file for the current user; the check
            // runs before the connection is opened.
            TSPermissions permissions = (TSPermissions)this.GetEffectivePermissions(this.Connection.CurrentUserID, FileID);
            if (!PermissionAdapter.HasPermissions(permissions, TSPermissions.Read))
                throw new UnauthorizedAccessException();

            // The ? markers are matched, in order, to the names in the second argument.
            string sqlCmd = Connection.GetNormalizedCommandText("Select CT.BodyID FROM tsFiles CT WHERE ItemID = ? AND Revision = ?", "@ItemID,@Revision");
            DBCommand cmd = Connection.CreateDBCommand(sqlCmd);
            DataTable table = new DataTable("Body");

            System.Data.ConnectionState originalState = cmd.Connection.State;
            try
            {
                this.Connection.Open(this);
                //get bodyID
                cmd.AddParameter("@ItemID", FileID);
                cmd.AddParameter("@Revision", RevisionID);

                // A null scalar means no tsFiles row matched the ItemID and Revision; a DBNull
                // means the row exists but has no body.
                Object bodyID = cmd.ExecuteScalar();
                if (bodyID == null)
                    throw new Exception("The file specified does not exist or you have no permission to read it.");

                if (bodyID != System.DBNull.Value)
                {
                    int id = (int)bodyID;

                    // The same command object is reused for the body query, so the old parameters
                    // must be cleared before EntryID is added.
                    cmd.CommandText = Connection.GetNormalizedCommandText("SELECT Body FROM tsBodies WHERE EntryID = ?", "@EntryID");
                    cmd.Parameters.Clear();
                    cmd.AddParameter("@EntryID", id);

                    // The select joins any transaction already open on the connection, so a caller
                    // inside a transaction can read bodies it has not yet committed.
                    cmd.Transaction = (IDbTransaction)Connection.Transaction;
                    this.bodyAdapter.SelectCommand = cmd.Command;
                    this.bodyAdapter.SelectCommand.Transaction = cmd.Command.Transaction;

                    this.DataAdapterHelper.FillDataTable(table, this.bodyAdapter, Connection);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Open and Close are paired with this adapter as owner; the close runs on both
                // success and failure.
                this.Connection.Close(this);
            }

            return table;
        }

        /// <summary>
        /// Decreases the body reference.
        /// </summary>
        /// <param name="bodyID">The body ID.</param>
        /// <returns></returns>
        private int DecreaseBodyReference(int bodyID)
        {
            DBCommand cmd = Connection.CreateDBCommand(Connection.GetNormalizedCommandText(this.sqlDecreaseBodyReference, "@EntryID,@EntryID2"));
            cmd.AddParameter("@EntryID", bodyID);
            cmd.AddParameter("@EntryID2", bodyID);
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        public void SetBody(int FileID, DataTable table)
        {
            // Only the first row whose ItemID matches is used, and its Body must hold a byte
            // array. With no match, the call does nothing.
            DataRow[] rows = table.Select("ItemID = " + FileID);
            if (rows.Length == 0)
                return;
            SetBody(FileID, (byte[])rows[0]["Body"]);
        }

        /// <summary>
        /// Replaces a file's body by allocating a new body entry, not by overwriting the old one.
        /// The old body only loses one reference, so other files that share it keep their data.
        /// </summary>
        public void SetBody(int FileID, byte[] body)
        {
            this.GetItem(FileID);
            DataTable itemTable = this.GetItem(FileID);
            if (itemTable.Rows.Count < 1)
                throw new Exception("The file specified does not exist.");

            DataRow dr = itemTable.Rows[0];

            int bodyID;
            // A file with no body yet reads as 0, which skips the reference decrement below.
            if (dr["BodyID"] != System.DBNull.Value)
                bodyID = Convert.ToInt32(dr["BodyID"]);
            else
                bodyID = 0;

            DBConnection cn = Connection;
            try
            {
                cn.Open(this);
                // The permission check, the decrement, the insert and the tsFiles update all share
                // this transaction. A failure at any step rolls back every one of them.
                cn.BeginTransaction(this, IsolationLevel.ReadUncommitted);

                TSPermissions allowedPermissions = TSPermissions.ModifyOwn;
                // The Modify permission is required, though ModifyOwn is also passed as an allowed
                // permission.
                if (!PermissionAdapter.CheckPermissions(FileID, TSPermissions.Modify, allowedPermissions))
                    throw new Exception("You do not have enough permission to update the item " + FileID);

                if (bodyID != 0)
                    DecreaseBodyReference(bodyID);

                // The new ID is drawn through a separate connection that is disposed as soon as
                // the ID is read.
                using (DBConnection newCon = DBConnection.CreateConnection())
                {
                    bodyID = newCon.GetNewID(tblBody, null, null, 1)[0];
                }

                // GetNewID yielding 0 is treated as a failed allocation.
                if (bodyID == 0)
                    throw new Exception("Server is too busy to handle your request. Please, try again later.");

                DBCommand cmd = cn.CreateDBCommand(this.Connection.GetNormalizedCommandText(sqlInsertBody, "@EntryID,@Body,@FileName,@ItemSize,@FileExtension"));
                cmd.AddParameter("@EntryID", bodyID);
                cmd.AddParameter("@Body", DbType.Binary, body);
                cmd.AddParameter("@FileName", Convert.ToString(dr["FileName"]));
                cmd.AddParameter("@ItemSize", body.Length);
                cmd.AddParameter("@FileExtension", Convert.ToString(dr["FileExtension"]));
                cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();
                cmd.CommandText = Connection.GetNormalizedCommandText("UPDATE tsFiles SET BodyID = ?, ItemSize = ? WHERE ItemID = ? AND Revision = ? ", "@BodyID,@ItemSize,@ItemID,@Revision");

                cmd.AddParameter("@BodyID", bodyID);
                // The stored item size is the body length plus what CalculateSize reports for the
                // row. For example, 1000 body bytes plus a row size of 120 gives 1120.
                cmd.AddParameter("@ItemSize", body.Length + Connection.CalculateSize(dr));
                cmd.AddParameter("@ItemID", FileID);
                // The update targets the revision read from the item row, so only that revision is
                // moved to the new body.
                cmd.AddParameter("@Revision", Convert.ToInt32(dr[REVISION]));
                cmd.ExecuteNonQuery();

                cn.Commit(this);
                cn.Close(this);
            }
            catch (Exception e)
            {
                // Every failure, including the permission exception, rolls back and closes the
                // connection before the exception is passed on.
                cn.Rollback(this);
                cn.Close(this);
                throw e;
            }
        }

        /// <summary>
        /// Stream variant of the byte-array SetBody. The row is inserted without data, and then
        /// SaveBLOB copies the stream in pieces of FileTriggers.BufferLength bytes.
        /// </summary>
        public void SetBody(int FileID, System.IO.Stream body)
        {
            this.GetItem(FileID);
            DataTable itemTable = this.GetItem(FileID);
            if (itemTable.Rows.Count < 1)
                throw new Exception("The file specified does not exist.");

            DataRow dr = itemTable.Rows[0];

            int bodyID;
            if (dr["BodyID"] != System.DBNull.Value)
                bodyID = Convert.ToInt32(dr["BodyID"]);
            else
                bodyID = 0;

            DBConnection cn = Connection;
            try
            {
                cn.Open(this);
                cn.BeginTransaction(this, IsolationLevel.ReadUncommitted);

                TSPermissions allowedPermissions = TSPermissions.ModifyOwn;
                if (!PermissionAdapter.CheckPermissions(FileID, TSPermissions.Modify, allowedPermissions))
                    throw new Exception("You do not have enough permission to update the item " + FileID);

                if (bodyID != 0)
                    DecreaseBodyReference(bodyID);

                using (DBConnection newCon = DBConnection.CreateConnection())
                {
                    bodyID = newCon.GetNewID(tblBody, null, null, 1)[0];
                }

                if (bodyID == 0)
                    throw new Exception("Server is too busy to handle your request. Please, try again later.");

                DBCommand cmd = cn.CreateDBCommand(this.Connection.GetNormalizedCommandText(sqlInsertNoBody, "@EntryID,@FileName,@ItemSize,@FileExtension"));
                cmd.AddParameter("@EntryID", bodyID);
                cmd.AddParameter("@FileName", Convert.ToString(dr["FileName"]));
                // The stream length is cast to int, so a stream longer than int.MaxValue bytes
                // cannot be recorded correctly here.
                cmd.AddParameter("@ItemSize", (int)body.Length);
                cmd.AddParameter("@FileExtension", Convert.ToString(dr["FileExtension"]));
                cmd.ExecuteNonQuery();
                // SaveBLOB writes to the row inserted just above, so the insert must run first.
                cmd.SaveBLOB(body, bodyID, FileTriggers.BufferLength);

                cmd.Parameters.Clear();
                cmd.CommandText = Connection.GetNormalizedCommandText("UPDATE tsFiles SET BodyID = ?, ItemSize = ? WHERE ItemID = ? AND Revision = ? ", "@BodyID,@ItemSize,@ItemID,@Revision");

                cmd.AddParameter("@BodyID", bodyID);
                cmd.AddParameter("@ItemSize", (int)(body.Length + Connection.CalculateSize(dr)));
                cmd.AddParameter("@ItemID", FileID);
                cmd.AddParameter("@Revision", Convert.ToInt32(dr[REVISION]));
                cmd.ExecuteNonQuery();

                cn.Commit(this);
                cn.Close(this);
            }
            catch (Exception e)
            {
                cn.Rollback(this);
                cn.Close(this);
                throw e;
            }
        }


        #endregion

        /// <summary>
        /// Returns null when the dataset has no tsFiles table or the table has no rows. Otherwise
        /// it clears BodyID on the first row and writes the filename argument into its
        /// FileExtension column, then saves through the base Update.
        /// </summary>
        public DataSet Update(DataSet ds, string filename)
        {
            DataTable dt = ds.Tables[this.TableName];
            if (dt == null)
                return null;

            if (dt.Rows.Count == 0)
                return null;

            dt.Rows[0]["BodyID"] = 0;
            dt.Rows[0]["FileExtension"] = filename;
            DataSet retDs = this.Update(ds);
            return retDs;
        }

        /// <summary>
        /// Same guards as the Update overload. It writes the filename argument into FileExtension
        /// and creates the item through the base CreateItem.
        /// </summary>
        public DataSet CreateItem(DataSet ds, string filename)
        {
            DataTable dt = ds.Tables[this.TableName];
            if (dt == null)
                return null;

            if (dt.Rows.Count == 0)
                return null;

            dt.Rows[0]["FileExtension"] = filename;
            DataSet retDs = this.CreateItem(ds);
            return retDs;
        }

        #region IFileAdapter Members

        /// <summary>
        /// Chunked upload to a disk file, handled entirely by ImportExportAdapter.
        /// </summary>
        public string UploadFile(string filename, long offset, byte[] buffer)
        {
            ImportExportAdapter ia = new ImportExportAdapter(this.Connection);
            return ia.UploadFile(filename, offset, buffer);
        }

        /// <summary>
        /// Creates a new file item at revision 1 under parentID from a file that was uploaded to
        /// disk. FileExtension first gets the extension of the name ("report.pdf" gives ".pdf"),
        /// but Update(ds, tmp_filename) then overwrites it with tmp_filename and sets BodyID to 0.
        /// </summary>
        public int FlushFile(string filename, string tmp_filename, int parentID)
        {
            DataSet ds = this.ClassInfo.DataSet;
            //create item

            DataRow dr = ds.Tables["tsItems"].NewRow();
            // The item number 1 is a placeholder. The result is read from the dataset that Update
            // returns, not from this row.
            dr[ITEM] = 1;
            dr[CLASS] = this.ClassID;
            dr[REVISION] = 1;
            dr[PARENT] = parentID;
            dr[NAME] = filename;
            ds.Tables["tsItems"].Rows.Add(dr);

            //create file
            dr = ds.Tables["tsFiles"].NewRow();
            dr[ITEM] = 1;
            dr[REVISION] = 1;
            dr["FileName"] = filename;
            dr["FileExtension"] = Path.GetExtension(filename);
            dr["BodyID"] = 0;
            ds.Tables["tsFiles"].Rows.Add(dr);

            DataSet retds = this.Update(ds, tmp_filename);
            // Returns the ITEM value of the first tsItems row in the dataset that Update returns.
            return (int)retds.Tables["tsItems"].Rows[0][ITEM];
        }
        /// <summary>
        /// Creates a new file item bound to a body that already exists, such as one built by
        /// chunked UploadFile. The body is attached through the BodyID column, not copied.
        /// </summary>
        public int FlushFile(string filename, int bodyID, int parentID)
        {
            DataSet ds = this.ClassInfo.DataSet;
            //create item

            DataRow dr = ds.Tables["tsItems"].NewRow();
            dr[ITEM] = 1;
            dr[CLASS] = this.ClassID;
            dr[REVISION] = 1;
            dr[PARENT] = parentID;
            dr[NAME] = filename;
            ds.Tables["tsItems"].Rows.Add(dr);

            //create file
            dr = ds.Tables["tsFiles"].NewRow();
            dr[ITEM] = 1;
            dr[REVISION] = 1;
            dr["FileName"] = filename;
            dr["FileExtension"] = Path.GetExtension(filename);
            dr["BodyID"] = bodyID;
            ds.Tables["tsFiles"].Rows.Add(dr);

            DataSet retds = this.Update(ds);
            return (int)retds.Tables["tsItems"].Rows[0][ITEM];
        }

        /// <summary>
        /// Fills the class's dataset with the current data of one file item.
        /// </summary>
        protected DataSet LoadFile(int fileID)
        {
            DataSet ds = this.ClassInfo.DataSet;
            DataSet retds = this.GetItem(fileID, ds);
            return retds;
        }

        /// <summary>
        /// Reloads an existing file and saves it with BodyID 0 and the temporary file name, through
        /// the same path as the new-item overload. The file must exist, because Rows[0] is read
        /// without a check.
        /// </summary>
        public int FlushFile(int fileID, string tmp_filename)
        {
            DataSet ds = this.LoadFile(fileID);
            ds.Tables[this.TableName].Rows[0]["BodyID"] = 0;
            DataSet retds = Update(ds, tmp_filename);
            return Convert.ToInt32(retds.Tables["tsItems"].Rows[0][ITEM]);
        }

        /// <summary>
        /// Moves an existing file onto a different body by writing the new BodyID and saving the
        /// item.
        /// </summary>
        public int FlushFile(int fileID, int bodyID)
        {
            DataSet ds = this.LoadFile(fileID);
            ds.Tables[this.TableName].Rows[0]["BodyID"] = bodyID;
            DataSet retds = this.Update(ds);
            return Convert.ToInt32(retds.Tables["tsItems"].Rows[0][ITEM]);
        }

        /// <summary>
        /// Deletes an abandoned disk upload, but only inside the files folder. Any other path
        /// raises UnauthorizedAccessException before anything is deleted.
        /// </summary>
        public void CancelFile(string filename)
        {
            if (!IsInFilesPath(filename))
                throw new UnauthorizedAccessException("The file specified is not located in the files folder.");

            System.IO.File.Delete(filename);
        }

        /// <summary>
        /// The base is the full form of TSSettings.FilesPath, or the current directory when the
        /// setting is empty. Both paths go through GetFullPath, so ".." segments are resolved
        /// before the prefix test.
        /// </summary>
        private static bool IsInFilesPath(string filename)
        {
            string basePath = String.IsNullOrEmpty(TSSettings.FilesPath)
                ? Directory.GetCurrentDirectory()
                : Path.GetFullPath(TSSettings.FilesPath);
            // The base gets exactly one trailing separator, so with a base of C:\files,
            // C:\files\a.tmp matches and C:\files2\a.tmp does not.
            basePath = basePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(filename);
            // The comparison ignores case, so C:\FILES\a.tmp also matches.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Discards an uploaded body inside one transaction. The trigger raises the body's
        /// reference count and then calls DeleteBody, and a failure in either step rolls both back.
        /// </summary>
        public void CancelFile(int bodyID)
        {
            try
            {
                this.Connection.Open(this);
                this.Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
                FileTriggers ft = (FileTriggers)(object)this.trigger;
                ft.IncreaseBodyReference(bodyID);
                ft.DeleteBody(bodyID);

                this.Connection.Commit(this);
                this.Connection.Close(this);
            }
            catch (Exception exc)
            {
                this.Connection.Rollback(this);
                this.Connection.Close(this);
                throw exc;
            }
        }

        /// <summary>
        /// Returns the current length of a partially uploaded disk file, which is the offset where
        /// the next chunk should go. The path is checked against the files folder first, and the
        /// method returns -1 when the file does not exist.
        /// </summary>
        public long ResumeFile(string filename)
        {
            if (!IsInFilesPath(filename))
                throw new UnauthorizedAccessException("The file specified is not located in the files folder.");

            if (!System.IO.File.Exists(filename))
                return -1;

            FileStream fs = File.OpenRead(filename);
            long offset = fs.Length;
            fs.Close();
            return offset;
        }
        /// <summary>
        /// Prepare the specified file for downloading, return a temp file name containing the data, as well as the file size
        /// </summary>
        /// <param name="fileID"></param>
        /// <param name="fileSize"></param>
        /// <returns></returns>
        public string PrepareDownload(int fileID, int revision, ref long fileSize)
        {
            TSPermissions permissions = (TSPermissions)PermissionAdapter.GetEffectivePermissions(Connection.CurrentUserID, fileID);
            if (!PermissionAdapter.HasPermissions(permissions, TSPermissions.Read))
                throw new UnauthorizedAccessException("You have no permission to read this file.");

            ClassInfo classInfo =
                ClassFactory.GetClassInfo(_TSClassID.File);

            // The column name combines the File class table alias with "_BodyID". For an alias F,
            // it becomes F_BodyID.
            string sqlQuery = "{0}_BodyID";
            sqlQuery = String.Format(sqlQuery, classInfo.TableAlias);

            DataTable retTable = this.GetItem(fileID, revision, "ItemID, " + sqlQuery);

            if (retTable.Rows.Count == 0)
                return null;

            DataRow dr = retTable.Rows[0];

            // Create temporary file name
            int bodyID = Convert.ToInt32(dr[sqlQuery]);
            // GetTempFileName creates an empty file in the system temp folder. That file is
            // deleted, and only its unique name is reused under the files folder.
            String tmp_filename = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(tmp_filename);
            tmp_filename = System.IO.Path.Combine(TSSettings.FilesPath, System.IO.Path.GetFileName(tmp_filename));
            System.IO.FileStream file_stream = System.IO.File.Create(tmp_filename);
            DBCommand tmp_cmd = Connection.CreateDBCommand("");
            fileSize = tmp_cmd.RetrieveBLOB(bodyID, file_stream, FileTriggers.BufferLength);
            // A body of 0 bytes raises an exception after the stream is closed.
            if (fileSize == 0)
            {
                file_stream.Close();
                throw new Exception("The file specified does not contain any data.");
            }

            file_stream.Close();
            return tmp_filename;
        }

        /// <summary>
        /// Reads the size recorded for the body row, used as the total length for ranged reads.
        /// </summary>
        private long getFileSize(int bodyID)
        {
            string sqlQuery = Connection.GetNormalizedCommandText("SELECT ItemSize FROM tsBodies WHERE EntryID = ?", "@EntryID");
            DBCommand cmd = Connection.CreateDBCommand(sqlQuery);
            cmd.AddParameter("@EntryID", bodyID);
            return Convert.ToInt64(cmd.ExecuteScalar());
        }

        /// <summary>
        /// Returns the body ID of the file's current data, or -1 when GetItem returns no row. Read
        /// permission is checked first.
        /// </summary>
        private int getBodyID(int fileID)
        {
            TSPermissions permissions = (TSPermissions)PermissionAdapter.GetEffectivePermissions(Connection.CurrentUserID, fileID);
            if (!PermissionAdapter.HasPermissions(permissions, TSPermissions.Read))
                throw new UnauthorizedAccessException("You have no permission to read this file.");

            ClassInfo classInfo =
                ClassFactory.GetClassInfo(_TSClassID.File);

            string sqlQuery = "{0}_BodyID";
            sqlQuery = String.Format(sqlQuery, classInfo.TableAlias);

            DataTable retTable = this.GetItem(fileID, "ItemID, " + sqlQuery);

            if (retTable.Rows.Count == 0)
                return -1;

            DataRow dr = retTable.Rows[0];
            int bodyID = Convert.ToInt32(dr[sqlQuery]);

            return bodyID;
        }
        /// <summary>
        /// Revision-specific form of getBodyID. Its checks and its -1 result for a missing row
        /// match the single-argument overload.
        /// </summary>
        private int getBodyID(int fileID, int revision)
        {
            TSPermissions permissions = (TSPermissions)PermissionAdapter.GetEffectivePermissions(Connection.CurrentUserID, fileID);
            if (!PermissionAdapter.HasPermissions(permissions, TSPermissions.Read))
                throw new UnauthorizedAccessException("You have no permission to read this file.");

            ClassInfo classInfo =
                ClassFactory.GetClassInfo(_TSClassID.File);

            string sqlQuery = "{0}_BodyID";
            sqlQuery = String.Format(sqlQuery, classInfo.TableAlias);

            DataTable retTable = this.GetItem(fileID, revision, "ItemID, " + sqlQuery);

            if (retTable.Rows.Count == 0)
                return -1;

            DataRow dr = retTable.Rows[0];
            int bodyID = Convert.ToInt32(dr[sqlQuery]);

            return bodyID;
        }

        /// <summary>
        /// Same download preparation as the revision overload, but for the file's current body. It
        /// returns null only when the item row is missing, because a negative body ID is the no-row
        /// result.
        /// </summary>
        public string PrepareDownload(int fileID, ref long fileSize)
        {
            int bodyID = this.getBodyID(fileID);
            if (bodyID < 0)
                return null;

            // Create temporary file name:
            String tmp_filename = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(tmp_filename);
            tmp_filename = System.IO.Path.Combine(TSSettings.FilesPath, System.IO.Path.GetFileName(tmp_filename));
            System.IO.FileStream file_stream = File.Create(tmp_filename);
            DBCommand tmp_cmd = Connection.CreateDBCommand("");
            fileSize = tmp_cmd.RetrieveBLOB(bodyID, file_stream, FileTriggers.BufferLength);
            if (fileSize == 0)
            {
                file_stream.Close();
                throw new Exception("The file specified does not contain any data.");
            }

            file_stream.Close();
            return tmp_filename; // temp file name
        }

        /// <summary>
        /// Reads part of a disk file through ImportExportAdapter. The offset is cast to int, so
        /// offsets beyond int.MaxValue are not supported here.
        /// </summary>
        public byte[] DownloadFile(string filename, long offset, int count)
        {
            ImportExportAdapter ia = new ImportExportAdapter(this.Connection);
            return ia.DownloadFile(filename, (int)offset, count);
        }

        /// <summary>
        /// Returns count bytes of the file's current body starting at offset. A body ID of 0 means
        /// no body and gives an empty array with fileSize 0.
        /// </summary>
        public byte[] DownloadFile(int fileID, long offset, int count, ref long fileSize)
        {
            // fileSize is reset on entry, so the total is looked up from tsBodies on every call
            // and written back to the caller.
            fileSize = 0;
            int bodyID = this.getBodyID(fileID);
            if (bodyID == 0)
                return (byte[])new Byte[0]; //no body;
            if (fileSize == 0)
                fileSize = this.getFileSize(bodyID);

            DBCommand tmp_cmd = Connection.CreateDBCommand("");
            byte[] chunk = tmp_cmd.RetrieveBLOB(bodyID, offset, count, fileSize);
            return chunk;
        }

        /// <summary>
        /// Ranged read of a specific revision's body, with the same empty-array result for body ID
        /// 0 and the same size lookup.
        /// </summary>
        public byte[] DownloadFile(int fileID, int revision, long offset, int count, ref long fileSize)
        {
            fileSize = 0;
            int bodyID = this.getBodyID(fileID, revision);
            if (bodyID == 0)
                return (byte[])new Byte[0]; //no body;
            if (fileSize == 0)
                fileSize = this.getFileSize(bodyID);

            DBCommand tmp_cmd = Connection.CreateDBCommand("");
            byte[] chunk = tmp_cmd.RetrieveBLOB(bodyID, offset, count, fileSize);
            return chunk;
        }

        /// <summary>
        /// Appends a chunk to a body and returns its ID for the next call. A first call passes 0
        /// and gets a new body. Later calls pass the returned ID with growing offsets, such as 0,
        /// then 65536, then 131072 for 64 KB chunks.
        /// </summary>
        public int UploadFile(int bodyID, string fileName, long offset, byte[] buffer)
        {
            // The lock is static and shared by every upload in the process, so only one chunk is
            // written at a time.
            lock (DBConnection.LockObject)
            {
                DBConnection cn = Connection;
                DBCommand cmd = null, cmdIBodies = null;
                try
                {
                    cn.Open(this);
                    cn.BeginTransaction(this, IsolationLevel.ReadUncommitted);
                    if (bodyID != 0)
                    {
                        //Try to upload
                        cmd = cn.CreateDBCommand("");
                        // A successful append to an existing body commits and returns at once. The
                        // finally block still disposes the command.
                        if (cmd.SaveBLOB(bodyID, offset, buffer))
                        {
                            cn.Commit(this);
                            cn.Close(this);
                            return bodyID;
                        }
                    }
                    // When the append fails for a non-zero ID, that ID is kept, and the insert
                    // below creates a body row under it.
                    if (bodyID == 0)
                    {
                        using (DBConnection newCon = DBConnection.CreateConnection())
                        {
                            bodyID = newCon.GetNewID(tblBody, null, null, 1)[0];
                        }
                    }

                    if (bodyID == 0)
                        throw new Exception("Server is too busy to handle your request. Please, try again later.");

                    // The new body starts with an empty Body, a RefCount of 0 and the current time
                    // as DateLoaded. It stays eligible for CleanBodies until a file references it.
                    string sqlCmd = "INSERT INTO tsBodies (EntryID, Filename, RefCount, ItemSize, FileExtension, Body, DateLoaded) VALUES(?,?,?,?,?,'',?)";
                    sqlCmd = cn.GetNormalizedCommandText(sqlCmd, "@EntryID,@FileName,@RefCount,@ItemSize,@FileExtension,@DateLoaded");
                    cmdIBodies = cn.CreateDBCommand(sqlCmd);
                    cmdIBodies.AddParameter("@EntryID", bodyID);
                    cmdIBodies.AddParameter("@FileName", Path.GetFileName(fileName));
                    cmdIBodies.AddParameter("@RefCount", 0);
                    cmdIBodies.AddParameter("@ItemSize", buffer.Length);
                    cmdIBodies.AddParameter("@FileExtension", Path.GetExtension(fileName));
                    cmdIBodies.AddParameter("@DateLoaded", DateTime.Now);
                    cmdIBodies.ExecuteNonQuery();

                    cmd = cn.CreateDBCommand("");
                    // The chunk is written only after the row exists, because SaveBLOB needs the
                    // row to be present.
                    cmd.SaveBLOB(bodyID, offset, buffer);

                    cn.Commit(this);
                    cn.Close(this);
                }
                catch
                {
                    cn.Rollback(this);
                    cn.Close(this);
                    throw;
                }
                finally
                {
                    // Commands are disposed on every exit, including the early return and a
                    // rethrown failure.
                    if (cmd != null)
                    {
                        cmd.Dispose();
                        cmd = null;
                    }
                    if (cmdIBodies != null)
                    {
                        cmdIBodies.Dispose();
                        cmdIBodies = null;
                    }
                }
                return bodyID;
            }
        }

        /// <summary>
        /// Deletes a body through a FileTriggers instance for tsFiles on this adapter's connection,
        /// outside any transaction opened here.
        /// </summary>
        public void DeleteBody(int bodyID)
        {
            FileTriggers ft = new FileTriggers(Connection, "tsFiles");
            ft.DeleteBody(bodyID);
        }

        /// <summary>
        /// For example, a period of one day removes every body with RefCount 0 and a DateLoaded
        /// more than 24 hours before now.
        /// </summary>
        public void CleanBodies(TimeSpan notLoadedTimePeriod)
        {
            string sqlQuery = sqlCleanUnusedBodies;
            sqlQuery = Connection.GetNormalizedCommandText(sqlQuery, "@DateLoaded");

            DBCommand cmd = Connection.CreateDBCommand(sqlQuery);
            cmd.AddParameter("@DateLoaded", DateTime.Now.Subtract(notLoadedTimePeriod));
            cmd.ExecuteNonQuery();
        }

        #endregion

        /// <summary>
        /// Releases the body adapter once and nulls it, so a second Dispose skips it, then lets the
        /// base class release its own resources.
        /// </summary>
        public override void Dispose()
        {
            if (this.bodyAdapter != null)
            {
                this.bodyAdapter.Dispose();
                this.bodyAdapter = null;
            }
            base.Dispose();
        }
    }
}
