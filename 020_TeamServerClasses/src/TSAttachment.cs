/*
 * Manages the attachments of a TSItem as rows of the parent DataSet's "tsAttachments" table, with
 * TSAttachment acting as a cursor over those rows. Attachment content is not kept in the DataSet.
 * It lives in temporary files, and a private "Body" table maps each AttachmentID to that file's
 * path, stored as UTF-16 bytes. New attachments are added with a BodyID of 0.
 * PrepareTableForUpdate uploads them through the parent's AttachmentFileAdapter before a submit,
 * and Reload and ApplyIdentifiers carry the server-assigned IDs back afterwards. Downloads go
 * through the parent's IItemAdapter, either in a single call to a temp file or in chunks to a
 * chosen file with progress events.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Text;
using System.IO;

namespace TeamServer.Classes
{
	/// <summary>
	/// Represents an attachment of an item.
	/// </summary>
	public class TSAttachmentData:TSEntryData
	{
		internal string FilePath;

		internal TSAttachmentData(DataTable table):base(table){}
	}
	/// <summary>
	/// Summary description for TSAttachment.
	/// </summary>
    [DesignTimeVisible(true)]
	public class TSAttachment:TSEntryList, System.IDisposable
	{
		/// <summary>
		/// The delegate to fire when the ID has changed, mostly after a submit.
		/// </summary>
		public delegate void IDChanged(int oldID, int newID);
		#region fields
		/// <summary>
		/// The parent ItemID of the Attachment.
		/// </summary>
		int itemID;

		/// <summary>
		/// The parent Revision ID of the Attachment
		/// </summary>
		int itemRevision;

		/// <summary>
		/// A reference the parent TSItem to allow access to the parent table.
		/// </summary>
		TSItem ParentItem;

		/// <summary>
		/// The table that will be created to hold the Attachment Body.
		/// </summary>
		private DataTable bodyTable=null;

		/// <summary>
		/// Event to fire when Progress needs to be notified.
		/// </summary>
		private EventHandler progressEvent=null;

		/// <summary>
		/// Eventhandler to fire when the load is complete.
		/// </summary>
		private EventHandler loadComplete=null;

		/// <summary>
		/// Notify external tables about the changed attachment IDs.
		/// </summary>
		private IDChanged attachmentIDChanged=null;

		/// <summary>
		/// Returns a new typed TSAttachmentData Object.
		/// </summary>
		protected override TSEntryData createEntryData()
		{
			// Every entry object is built over the same shared attachments table that the
			// constructor takes from the parent DataSet.
			return new TSAttachmentData(table);
		}

		#endregion
		#region Internal Property Accessors

		/// <summary>
		/// The table name associated with this TSAttachment.
		/// </summary>
		protected string TableName
		{
			// Must match the table name passed to the base constructor, because the constructor
			// looks the table up again by this name.
			get { return "tsAttachments"; }
		}

		private TeamServer.Interfaces.IItemAdapter DataAdapter
		{
			get
			{
				// All server traffic goes through the parent item's adapter, so the parent must
				// outlive this object.
				return ParentItem.DataAdapter;
			}
		}
		#endregion
		#region Construction and Destruction
		public TSAttachment(TSItem parent) : base(parent.DataSet.Tables["tsAttachments"])
		{
			itemID = parent.ItemID;
			itemRevision = parent.Revision;
			table = parent.DataSet.Tables[this.TableName];
			// The cursor starts on the last existing row; for an empty table the index is -1.
			this.CurrentRowIndex = table.Rows.Count - 1;
			ParentItem = parent;
		}

		#endregion
		#region Public Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AttachmentID
		{
			get
			{
				// Until a submit, this is the temporary id assigned by AddNew, not a server id.
				return Convert.ToInt32(CurrentRow["EntryID"]);
			}
		}

		public int ItemID
		{
			get
			{
				// When the row carries no ItemID, the value falls back to the item id taken from
				// the parent at construction or at the last Reload.
				if(CurrentRow.IsNull("ItemID"))
					return itemID;
				return Convert.ToInt32(CurrentRow["ItemID"]);
			}
		}

		public int Revision
		{
			get
			{
				// Falls back to the parent's revision the same way ItemID does.
				if(CurrentRow.IsNull("Revision"))
					return itemRevision;
				return Convert.ToInt32(CurrentRow["Revision"]);
			}
		}

        public string Encoding
        {
            get
            {
                if (CurrentRow.IsNull("Encoding"))
                    return null;
                else
                    return  Convert.ToString(CurrentRow["Encoding"]);
            }
        }

		public int BodyID
		{
			get
			{
				return Convert.ToInt32(CurrentRow["BodyID"]);
			}
		}

        public DateTime DateModified
        {
            get
            {
                // An unset date is reported as DateTime.MinValue rather than null.
                if (CurrentRow.IsNull("DateModified"))
                    return DateTime.MinValue;
                else 
                    return Convert.ToDateTime(CurrentRow["DateModified"]);
            }
        }
        
		public int Size
		{
			get
			{
				return Convert.ToInt32(CurrentRow["AttachmentSize"]);
			}
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FileName
		{
			get
			{
				if(CurrentRow.IsNull("FileName"))
					return null;
				return Convert.ToString(CurrentRow["FileName"]);
			}
			set
			{
				CurrentRow["FileName"]=value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FullFileName
		{
			get
			{
				// The Body column holds UTF-16 bytes of the temp file path written by
				// WriteToTempFile, so the result is that path, not the attachment content. It is
				// null when no body row or no path exists.
				DataRow row = Bodies.Rows.Find(this.AttachmentID);
				if (row == null) 
					return null;
				if (row.IsNull("Body"))
					return null;
                System.Text.Encoding encoding = new System.Text.UnicodeEncoding();
                string s = new string(encoding.GetChars((byte[])(row["Body"])));
                encoding = null;
                return s;
			}
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
		public string CustomInfo
		{
			get
			{
				if(CurrentRow.IsNull("CustomInfo"))
					return null;
				return Convert.ToString(CurrentRow["CustomInfo"]);
			}
			set
			{
				CurrentRow["CustomInfo"]=value;
			}
		}

		#endregion

		#region Character Table Methods

		private DataTable Bodies
		{
			get
			{
				// Created on first use and kept outside the parent DataSet. Passing true makes
				// AttachmentID the primary key, which is what lets Rows.Find look rows up by
				// attachment id.
				if (bodyTable == null) 
				{
					bodyTable = new DataTable("Body");
					DataColumn col = bodyTable.Columns.Add("AttachmentID", typeof(int));
					bodyTable.Columns.Add("BodyID", typeof(int));
					bodyTable.Columns.Add("Body", typeof(byte[]));
					bodyTable.Constraints.Add("PK", col, true);
				}
				return bodyTable;
			}
		}

		private DataRow NewBodyRow()
		{
			DataRow row = Bodies.NewRow();

			row["AttachmentID"]=this.AttachmentID;
			// A null Body makes WriteToTempFile generate a fresh temp path for this row.
			row["BodyID"]=0;
			row["Body"]=null;
			Bodies.Rows.Add(row);
			return row;
			
		}

		#endregion
		#region Public Methods
		/// <summary>
		/// Sets the body of the attachment.
		/// </summary>
		public void SetBody(byte[] body)
		{
			// SetBody writes the bytes to a temp file and records their length. Setting BodyID to
			// 0 on the attachment row marks it for upload in PrepareTableForUpdate.
			DataRow row = Bodies.Rows.Find(this.AttachmentID);
			if (row == null)
			{
				row = this.NewBodyRow();
			}
			row["BodyID"] = 0;
            WriteToTempFile(body, row);
            // The size is kept on the attachment row once the file has been written.
            CurrentRow["AttachmentSize"] = body.Length;
			CurrentRow["BodyID"]=0;
		}

        private void WriteToTempFile(byte[] body, DataRow row)
        {
            string ext = "";
            // The extension is taken from FileName, so "report.pdf" gives ".pdf"; an empty
            // FileName gives no extension.
            if (!string.IsNullOrEmpty(this.FileName))
            {
                ext = Path.GetExtension(this.FileName);
            }

            // Get file path
            String tempFileName = row.IsNull("Body") ? null : new System.Text.UnicodeEncoding().GetString((byte[])row["Body"]);

            // Generate path, if file does not exist
            if (string.IsNullOrEmpty(tempFileName))
            {
                // A path is generated only when the row has none. Later calls for the same
                // attachment then overwrite the same file instead of creating new ones.
                tempFileName = TSFile.GenTempFileName(this.ParentItem.ItemID, this.ParentItem.Revision, "a", this.AttachmentID.ToString(), ext);
                System.Text.Encoding encoding = new System.Text.UnicodeEncoding();
                row["Body"] = encoding.GetBytes(tempFileName);
                encoding = null;
            }

            WriteToTempFile(body, tempFileName);
        }

        public static void WriteToTempFile(byte[] body, string tempFileName)
        {
            // Any existing file is deleted first and missing directories are created. The whole
            // array is then written in one call, so the file ends up holding exactly the given
            // bytes.
            FileInfo wrfi = new FileInfo(tempFileName);

            // Replace file, if it exists
            if (wrfi.Exists)
            {
                wrfi.Delete();
            }

            // Create directories, if one does not exist
            if (!wrfi.Directory.Exists)
            {
                wrfi.Directory.Create();
            }

            // Write body into the temp file
            FileStream fs = wrfi.OpenWrite();
            fs.Write(body, 0, body.Length);
            fs.Close();
            fs = null;
            wrfi = null;
        }

		/// <summary>
		/// Returns false when the download throws or returns null, leaving the body table as it
		/// was. On success the bytes go to the row's temp file, and the attachment's BodyID is
		/// copied to the body row.
		/// </summary>
		protected bool SaveBody()
		{
			byte[] body = null;
			DataRow row = Bodies.Rows.Find(this.AttachmentID);
	
			if (row!= null && row.IsNull("Body") == false)
			{
                string s = Convert.ToString(row["Body"]);
                if (File.Exists(s))
                {
                    // File already has been downloaded
                    return true;
                }
			}

			try
			{
				// The item id used here is the one held on this object, not the current row's
				// ItemID column.
				body = this.DataAdapter.DownloadAttachment(itemID, this.AttachmentID);
			}
			catch
			{
				return false;
			}
			
			if (body == null)
				return false;

			if (row == null) 
			{
				row = this.NewBodyRow();
			}

            WriteToTempFile(body, row);
			row["BodyID"]=CurrentRow["BodyID"];

			body = null;
			return true;
		}

        public string DownloadBodyToTemp()
        {
            // The result of SaveBody is not checked; a missing body row afterwards is what yields
            // null.
            SaveBody();
            DataRow row = Bodies.Rows.Find(this.AttachmentID);
            if (row == null)
                return null;

			return this.FullFileName;
        }
		
		
		/// <summary>
		/// Event fired when there is progress during an attachment load.
		/// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public event EventHandler LoadProgressEvent
		{
			add{progressEvent+=value;}
			remove{progressEvent-=value;}
			
		}

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public event EventHandler LoadCompleteEvent
		{
			add{loadComplete+=value;}
			remove{loadComplete-=value;}
		}
		/// <summary>
		/// Downloads the body of the item to a specific fully qualified file name.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <param name="chunkSize">Size of a chunk to download in kilobytes.</param>
		public void DownloadBody(string fileName, int chunkSize)
		{
            // The sender of the completion event is the target file name. It fires after the loop
            // ends, whether the download finished or was cancelled by a progress handler.
            DownloadBody(fileName, this.ParentItem.ItemID, this.data.EntryID, this.progressEvent, this.DataAdapter, chunkSize);
			if(loadComplete!=null)
				loadComplete.Invoke(fileName, null);
		}
		/// <summary>
		/// Downloads the body of the item to a file
		/// </summary>
		public void DownloadBody(string filename, int itemID, int attachmentID, EventHandler progressEvent, Interfaces.IItemAdapter adapter, int bufferLength)
		{
			long fileLength=0;
			
				// File.Create truncates an existing file, so a cancelled or failed download leaves
				// a partial file behind.
				FileStream theFile = File.Create(filename);
				BinaryWriter writer = new BinaryWriter(theFile);
				
			TeamServer.Classes.TSFile.LoadEventArgs args=null;
			long loadedBytes = 0;

			
				try
				{
					while(true)
					{
                        // Each request asks for bufferLength kilobytes starting at loadedBytes;
                        // for example, bufferLength 64 requests 65536 bytes at offsets 0, 65536
                        // and so on. fileLength is filled in by the adapter.
                        byte[] block = adapter.DownloadAttachment(itemID, attachmentID, loadedBytes, bufferLength * 1024, ref fileLength);

						// The event args are built once, from the total length reported by the
						// first response.
						if(args==null)
							args = new TeamServer.Classes.TSFile.LoadEventArgs(fileLength, 0, filename);
						

						loadedBytes+=block.Length;
												
						// All bytes are read
						if (block.Length == 0)
						{
							// An empty block marks the end of the data.
							break;
						}

						writer.Write(block);
                        writer.Flush();

						if(progressEvent!=null)
						{
							args.LengthDone=loadedBytes;
							progressEvent.Invoke(filename, args);

							// A handler can stop the download by setting Cancel on the args it
							// receives.
							if(args.Cancel)
								break;
						}
					}
				}
				finally
				{
					writer.Close();
					theFile.Close();
				}
		}

        protected void UploadBody(string fileName)
        {
            Int32 id = 0;
			using (TSFile file = new TSFile())
			{
                id = file.UploadFile(null, fileName,this.progressEvent, this.ParentItem.AttachmentFileAdapter, 0);
			}
            // The new id is stored on the attachment row and in column 1 of the matching body row,
            // which is its BodyID column.
            CurrentRow["BodyID"] =id;
            if (this.bodyTable != null)
            {
				DataRow r = bodyTable.Rows.Find(CurrentRow["EntryID"]);
                if (r != null)
                {
                    r[1] = id;
                }
            }
        }

		public void UpdateBody()
		{
				UploadBody(this.CurrentRow);
		}

        protected void UploadBody(DataRow row)
        {
            String fileName = Convert.ToString(row["FileName"]);
            // Rows given in-memory bytes by AddNew(filename, body) are sent directly. Other rows
            // are uploaded from the path stored in FileName, which must not be empty.
            if (row.Table.Columns.Contains("Body") && !row.IsNull("Body"))
            {
                row["BodyID"] = this.ParentItem.AttachmentFileAdapter.UploadFile(0, fileName, 0, row["Body"] as byte[]);
                // After upload, only the bare file name is kept, so the local directory is not
                // stored.
                row["Filename"] = Path.GetFileName(fileName);
            }
            else
            {
                if (string.IsNullOrEmpty(fileName))
                    throw new Exception("Attachment name is not set");
                using (TSFile file = new TSFile())
                {
                    row["BodyID"] = file.UploadFile(fileName, fileName, this.progressEvent, this.ParentItem.AttachmentFileAdapter, 0);
                }
                row["Filename"] = Path.GetFileName(fileName);
            }
        }

		#endregion
		#region Internal Methods
		/// <summary>
		/// Reloads the current attachment data.
		/// </summary>
		public void Reload(DataRow Item)
		{
			// Direct casts require the parent row's ItemID and Revision to be non-null ints.
			this.itemID=(int)Item["ItemID"];
			this.itemRevision=(int)Item["Revision"];
			// The cursor moves to the first row, or to -1 when the table is empty.
			CurrentRowIndex=(this.table.Rows==null || this.table.Rows.Count==0)?-1:0;

			if (this.bodyTable != null)
			{
				int id;
				foreach (DataRow row in this.DataTable.Rows)
				{
					if (row["BodyID"]!= System.DBNull.Value)
					{
						id = Convert.ToInt32(row["BodyID"]);
						if (id != 0)
						{
							DataRow[] rows = this.bodyTable.Select("BodyID= " + id);
							if (rows.Length != 0)
							{
								rows[0][0] = row["EntryID"];
							}
						}
					}
				}
			}
		}

		public void AddNew(string filename)
		{
			FileInfo f = new FileInfo(filename);
			if (f.Exists == false)
			{
				// Only an existing file is accepted. Its full path is stored as FileName and its
				// length as AttachmentSize; the bytes are read later, at upload time.
				throw new ArgumentException("The file specified does not exist.");
			}

			DataRow row = table.NewRow();

			row["FileName"]=filename;
			row["EntryID"]=this.TempID;
			row["ItemID"]=itemID;
			// A BodyID of 0 marks the row as not yet uploaded.
			row["BodyID"]=0;
			row["Revision"]=this.itemRevision;
			row["AttachmentSize"]=f.Length;

			this.table.Rows.Add(row);
			this.MoveTo((int)row["EntryID"]);
			return;
		}

		public void AddNew(string filename, byte[] body)
		{
			// The Body column is added only here. Once it exists, UploadBody sends stored bytes
			// instead of reading a file for any row where it is non-null.
			if (!this.table.Columns.Contains("Body"))
			{
				// The Body column is added to the shared table when first needed; after that,
				// UploadBody sends bytes for every row that holds a body.
				this.table.Columns.Add("Body", typeof(byte[]));
			}

			DataRow row = table.NewRow();

			row["FileName"]=filename;
			row["EntryID"]=this.TempID;
			row["ItemID"]=itemID;
			row["BodyID"]=0;
			row["Revision"]=this.itemRevision;
			row["AttachmentSize"]=body.Length;
			row["Body"]=body;

			this.table.Rows.Add(row);
			this.MoveTo((int)row["EntryID"]);
			return;


		}

        public void AddNew(string name, byte[] body, string encoding)
        {
            DataRow row = table.NewRow();

            row["FileName"] = name;
            row["EntryID"] = this.TempID;
            row["ItemID"] = itemID;
            row["Revision"] = this.itemRevision;
            // BodyID is not set here. SetBody sets it to 0 after writing the temp file, which it
            // can do because the cursor is first placed on the new row.
            row["Encoding"] = encoding;


            this.table.Rows.Add(row);

            this.CurrentRowIndex = this.table.Rows.IndexOf(row);
            this.SetBody(body);
        }

        public bool Remove(int attachmentID)
        {
            if (!MoveTo(attachmentID))
                return false;

			DataRow row = CurrentRow;
			// The cursor is moved off the row before Delete. The matching body row is then removed
			// and accepted so that Find no longer returns it, while its temp file stays on disk.
			MoveNext();
            row.Delete();

            if (bodyTable != null)
            {
                DataRow r = bodyTable.Rows.Find(attachmentID);
                if (r != null)
                {
                    r.Delete();
                    bodyTable.AcceptChanges();
                }
            }


            return true;
        }

		public bool Remove(string fileName)
		{
			// IndexOf returns a position in the data view, and MoveToIndex stores that position as
			// the cursor index.
			int idx = this.IndexOf(fileName);
			if (idx == -1)
			{
				return false;
			}
			this.MoveToIndex(idx);
			DataRow row = this.CurrentRow;
			int i = (int)row["EntryID"];
			this.MoveNext();
			row.Delete();

			if (bodyTable != null)
			{
				DataRow r = bodyTable.Rows.Find(i);
				if ( r != null)
				{
					r.Delete();
					bodyTable.AcceptChanges();
				}
			}
			return true;
		}
        
		/// <summary>
		/// Moves the attachment index to the next record.
		/// </summary>
		public void Move(int direction)
		{
				data.idx++;
		}
		/// <summary>
		/// Moves to the specified row index.
		/// </summary>
		public bool MoveToIndex(int index)
		{
			// Indexes outside the table's row count are rejected with false instead of throwing.
			if (index < 0 || index >= this.table.Rows.Count)
				return false;
			try 
			{
				this.data.idx = index;
			}
			catch(IndexOutOfRangeException)
			{
				return false;
			}
			return true;
		}

		public int IndexOf(string filename)
		{
			// Single quotes are doubled for the Select expression, so "O'Neil.txt" becomes
			// 'O''Neil.txt'. Null is treated as an empty name.
			string escapedName = (filename ?? string.Empty).Replace("'", "''");
			DataRow[] rows = this.table.Select("Filename = '" + escapedName + "'", string.Empty, System.Data.DataViewRowState.CurrentRows);
			if (rows.Length == 0)
			{
				return -1;
			}

			// The table match is converted to its position in the data view, which can differ from
			// its position in the table. When several rows share the name, only the first match is
			// located.
			for (int idx = 0; idx < this.data.View.Count; idx++)
			{
				if (rows[0] == data.View[idx].Row)
				{
					return idx;
				}
			}
			return -1;


		}
		#endregion

		#region Internal Implementation

		/// <summary>
		/// This function makes sure that all the unsubmitted attachments are proper on the
		/// server.
		/// </summary>
		internal void PrepareTableForUpdate()
		{
			foreach (DataRow row in this.DataTable.Rows)
			{
				// Only added or modified rows are considered; unchanged and deleted rows are
				// skipped.
				switch (row.RowState)
				{
					case DataRowState.Unchanged:
						break;
					case DataRowState.Deleted:
						break;
					default:
						int id = Convert.ToInt32(row["BodyID"]);
						// && binds tighter than ||, so this reads as id == 0 || (OnlineSubmit &&
						// id < 0). A negative BodyID triggers an upload only in online-submit
						// mode.
						if (id == 0 || Factory.ClassFactory.OnlineSubmit && id < 0) 
						{
							this.UploadBody(row); //new item which needs to be uploaded
						}
						break;

				}
			}
		}

		#endregion
		#region IDisposable Members

		public event IDChanged AttachmentIDChanged
		{
			add
			{
				attachmentIDChanged += value;
			}

			remove
			{
				attachmentIDChanged -= value;
			}
		}

		/// <summary>
		/// Each row of the server's result table is reported to subscribers with its "ID" value as
		/// the old id and its "EntryID" value as the new id. Nothing happens without subscribers or
		/// without that table.
		/// </summary>
		internal void ApplyIdentifiers(DataSet resDS)
		{
			DataTable tbl = resDS.Tables["tsAttachments"];
			if (tbl != null && this.attachmentIDChanged != null)
			{
				foreach (DataRow row in tbl.Rows)
				{
					attachmentIDChanged.Invoke((int)row["ID"], (int)row["EntryID"]);
				}
			}
		}

		public void Dispose()
		{
			// Only the private body table is released. The shared attachments table belongs to the
			// parent DataSet, and the temp files stay on disk.
			if (this.bodyTable != null)
			{
				this.bodyTable.Clear();
				this.bodyTable.Dispose();
				this.bodyTable = null;
			}
		}

		#endregion
		#region Destructor
		~TSAttachment()
		{
			// The finalizer runs the same cleanup as Dispose.
			this.Dispose();
		}

		#endregion

	}
}
