using System;
using System.Data;
using System.IO;
using TeamServer.Utils;
using System.Collections;
using TeamServer.Classes.Factory;

namespace TeamServer.Data {
    public class FileTriggers : BaseTrigger {
        private const string tblBody = "tsBodies";

        public string PK = "ItemID";

        private DBCommand cmdDecreaseReference = null;
        private DBCommand cmdIncreaseReference = null;

        private DBCommand cmdDeleteBody = null;
        private DBCommand cmdInsertBody = null;
        private DBCommand cmdSelectBody = null;
        public static string sqlInsertBody = "INSERT INTO tsBodies (EntryID, Filename, RefCount, ItemSize, FileExtension, Body, DateLoaded) VALUES(?,?,?,?, ?, '',?)";
        private string sqlIncreaseBodyReference = "UPDATE tsBodies SET RefCount = RefCount + 1 Where EntryID = ?";
        private string sqlDecreaseBodyReference = "SELECT RefCount-1 FROM tsBodies WHERE EntryID = ?; UPDATE tsBodies SET RefCount = RefCount - 1 Where EntryID = ?;";
        private string sqlDeleteBody = "DELETE FROM tsBodies Where EntryID = ?";

        // Bufferlength for loading files, 32k worked best.  Not a huge difference.
        public static int BufferLength = 32768;


        private ArrayList bodyID;

        public FileTriggers(DBConnection conn, string table) : base(conn, (int)Data.Classes.ClassTable.File, table) {
        }


        /// <summary>
        /// And decrease by 1, the reference count of a body
        /// </summary>
        /// <param name="bodyID"></param>
        /// <returns>The new reference count</returns>
        public int DecreaseBodyReference(int bodyID)
        {
            if (cmdDecreaseReference == null)
            {
                cmdDecreaseReference = conn.CreateDBCommand(sqlDecreaseBodyReference);
                cmdDecreaseReference.AddParameter("EntryID", DbType.Int32, null);
                cmdDecreaseReference.AddParameter("EntryID2", DbType.Int32, null);
            }

            cmdDecreaseReference.Parameter(0).Value = bodyID;
            // we add another parameter at the end of the list, and we assign the ID to that parameter
            cmdDecreaseReference.Parameter(1).Value = bodyID;

            // Include this command in any current transaction
            cmdDecreaseReference.Transaction = conn.Transaction;

            return Convert.ToInt32(cmdDecreaseReference.ExecuteMultiCommandScalar());
        }

        /// <summary>
        /// Deletes a body
        /// </summary>
        /// <param name="bodyID"></param>
        public void DeleteBody(int bodyID)
        {
            if (cmdDeleteBody == null)
            {
                cmdDeleteBody = conn.CreateDBCommand(sqlDeleteBody);
                cmdDeleteBody.AddParameter("BodyID", DbType.Int32, 0);
            }

            // Decrease reference.  If it reaches 0, delete the item
            if (DecreaseBodyReference(bodyID) <= 0)
            {
                cmdDeleteBody.Parameter(0).Value = bodyID;
                // Include this command in the current transaction
                cmdDeleteBody.Transaction = conn.Transaction;
                cmdDeleteBody.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// increments the reference count of a body
        /// </summary>
        /// <param name="bodyID"></param>
        public void IncreaseBodyReference(int bodyID)
        {
            if (cmdIncreaseReference == null)
            {
                cmdIncreaseReference = conn.CreateDBCommand(sqlIncreaseBodyReference);
                cmdIncreaseReference.AddParameter("BodyID", DbType.Int32, null);
            }

            // Include this command in the current transaction
            cmdIncreaseReference.Transaction = conn.Transaction;

            cmdIncreaseReference.Parameter(0).Value = bodyID;
            cmdIncreaseReference.ExecuteNonQuery();
        }

        /// <summary>
        /// Get all body IDs associated with the ItemID
        /// </summary>
        /// <param name="ItemID"></param>
        /// <returns></returns>
        /// 
        public ArrayList GetBodyID(int ItemID)
        {
            cmdSelectBody = conn.CreateDBCommand("Select BodyID FROM " + table + " WHERE " + PK + " = ? ");
            cmdSelectBody.AddParameter(PK, ItemID);
            ArrayList values = new ArrayList();
            IDataReader rdr = cmdSelectBody.ExecuteReader(CommandBehavior.Default);
            try
            {
                while (rdr.Read())
                {
                    object val = rdr.GetValue(0);
                    if (val != null && val != DBNull.Value)
                    {
                        values.Add(Convert.ToInt32(val));
                    }
                }
            }
            finally
            {
                rdr.Close();
            }
            cmdSelectBody.Dispose();
            cmdSelectBody = null;
            return values;
        }
        /// <summary>
        /// Get all body IDs associated with the ItemID
        /// </summary>
        /// <param name="ItemID"></param>
        /// <returns></returns>
        /// 
        public ArrayList GetBodyID(int ItemID, int Revision)
        {
            DBCommand cmdGetBody = conn.CreateDBCommand("Select BodyID FROM " + table + " WHERE " + PK + " = ? AND Revision = ?");
            cmdGetBody.AddParameter(PK, ItemID);
            cmdGetBody.AddParameter("Revision", Revision);
            ArrayList values = new ArrayList();
            object rdr = cmdGetBody.ExecuteScalar();
            if (rdr != null)
            {
                values.Add(rdr);
            }
                       
            cmdGetBody.Dispose();
            cmdGetBody = null;
            return values;
        }

        #region Overloading some triggers

        public override void BeforeDelete(int ItemID) {
            base.BeforeDelete(ItemID);
            // Get all body associated with this itemID
            bodyID = this.GetBodyID(ItemID);
        }

    

       

        public override void BeforeDeleteRevision(int ItemID, int revision)
        {

            // Get all body associated with this itemID
            bodyID = GetBodyID(ItemID, revision);
        }
        public override void OnDeleteRevision(int itemID, int revision)
        {
            foreach (int b in bodyID)
            {
                DeleteBody(b);
            }
        }

        public override void OnDelete(int ItemID) {
            base.OnDelete(ItemID);

            // Delete all the associated bodies.
            if (bodyID == null)
            {
                // maybe there is no file at all
                return;
            }
            foreach (int b in bodyID)
            {
                DeleteBody(b);
            }

        }

        #endregion

        public void InsertBody(DataRow row){

            // create a new body from the filename
            if (row["FileExtension"] == null || row["FileExtension"] == DBNull.Value)
            {
                throw new ArgumentException("Cannot create file with an empty body.");
            }
            // The body is the file the client uploaded (025 ImportExportAdapter.UploadFile), which is
            // kept inside the temporary folder.
            string folder = Path.GetFullPath(Path.GetTempPath()).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fileName = Path.GetFullPath(Path.Combine(folder, (string)row["FileExtension"]));
            if (!fileName.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The file is outside the temporary folder.");
            }
            FileStream objFile = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
            if (objFile == null)
            {
                throw new Exception("Invalid File Name.");
            }
            if (cmdInsertBody == null)
            {
                cmdInsertBody = conn.CreateDBCommand(sqlInsertBody);
                cmdInsertBody.AddParameter("EntryID", System.Data.DbType.Int32);
                cmdInsertBody.AddParameter("FileName", System.Data.DbType.String);
                cmdInsertBody.AddParameter("RefCount", 0);
                cmdInsertBody.AddParameter("ItemSize", System.Data.DbType.Int32);
                cmdInsertBody.AddParameter("FileExtension", System.Data.DbType.String);
                cmdInsertBody.AddParameter("DateTime", System.Data.DbType.DateTime);
            }
            // Try to get the FileName from the server filename
            string strServerName = (string)row["FileName"];
            string strExtenxion = strServerName.IndexOf('.') >= 0 ? strServerName.Substring(strServerName.IndexOf('.')) : "";
            int[] idList = DBConnection.GetNewID(FileTriggers.tblBody, null, "EntryID", 1);
            int nID = idList[0];
            //Update our current row with the ID to save in the Files table
            row["BodyID"] = nID;
            cmdInsertBody.Transaction = conn.Transaction;
            cmdInsertBody.ExecuteNonQuery(nID, strServerName, 0, (int)objFile.Length, strExtenxion, DateTime.Now);
            // The new body is referenced by this file
            IncreaseBodyReference(nID);

            // Save the blob to the database
            DBCommand cmd = conn.CreateDBCommand("");
            cmd.SaveBLOB(objFile, nID, BufferLength);
            objFile.Close();
            //Update our current row so the clients see the updated information
            row["FileName"] = strServerName;
            row["FileExtension"] = strExtenxion;
        }

        // The table must contain a BodyID
        public override DataTable BeforeInsert(DataTable table) {
            checkColumn(table, "BodyID", "System.Int32");
            return base.BeforeInsert(table);
        }        
        
        public override DataRow BeforeInsert(DataRow row, DataTable updatedTable){
            DataRow updatedRow = base.BeforeInsert(row, updatedTable);
             if (row["BodyID"] != DBNull.Value  && row["BodyID"] != null  && Convert.ToInt32(row["BodyID"]) != 0)
            {
                // I already know the body ID of this file
                IncreaseBodyReference((int)row["BodyID"]);
            }
            else
            {
                // We have to insert a new body and increase the count.
                // We have a new file to store!
                InsertBody(row);
            }
            // Add a column for the file Extension;
            if (row["FileName"] != null && row["FileName"] != DBNull.Value)
            {
                row["FileExtension"] = Path.GetExtension(row["FileName"] as string);
                if (updatedRow != null)
                {
                    if (!updatedRow.Table.Columns.Contains("FileExtension"))
                    {
                        updatedRow.Table.Columns.Add("FileExtension", row.Table.Columns["FileExtension"].DataType);
                    }
                    updatedRow["FileExtension"] = row["FileExtension"];
                }
            }
            return updatedRow;
        }



        public override void BeforeUpdate(DataRow row, DataTable updatedTable)
        {
            // Updating a file means that we've made some changes and we need to create a 
            // new body.
            base.BeforeUpdate(row, updatedTable);
            BeforeInsert(row, null);
        }




    }

}
