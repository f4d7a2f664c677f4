/*
 * Keeps a file item's row data together with its content (its body), which is stored on the server
 * and held locally in a temporary copy. SetBody and Write put new content into that copy and reset
 * BodyID. Save and Update upload the copy through an IFileAdapter to get a body id and then
 * persist the row. Read returns the local copy, or downloads it first when the item already
 * exists. Uploads and downloads move the body in chunks, report progress through LoadEventArgs,
 * and let a handler cancel the transfer.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Data;



using TeamServer.Classes;
using TeamServer.Configuration;
using TeamServer.Logger;
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;

namespace TeamServer.Classes
{
	public class TSFile : TSGenericClass
	{
		/// <summary>
		/// Local temporary copy of the body. SetBody, Write and Read assign it, Save and Update
		/// upload from it, and Dispose deletes it.
		/// </summary>
		private FileInfo tmpfile;
		/// <summary>
		/// Only the FileName setter assigns this. FileExtention therefore returns null until
		/// FileName has been set on this instance, even when the row holds an extension.
		/// </summary>
		private string fileExtension;
		private static object lockObjectForStaticMethods = new object();
		/// <summary>
		/// Cached adapter, filled on first use by the FileAdapter property.
		/// </summary>
		private IFileAdapter fileAdapter;
		/// <summary>
		/// Chunk size in kilobytes. The transfer loops multiply it by 1024, giving 65536 bytes per
		/// chunk.
		/// </summary>
		private int bufferLength = 64;
		#region Internal Class to hande the events on for load operation
		/// <summary>
		/// Progress data passed to the handler after each chunk. Setting Cancel in the handler
		/// stops the running transfer loop.
		/// </summary>
		public class LoadEventArgs:System.EventArgs
		{
			protected long total_length = 0;
			protected long done_length = 0;
			protected bool cancel = false;
			protected string fileName;
			public LoadEventArgs(long total,long done,string filename):base()
			{
				total_length = total;
				done_length = done;
				cancel = false;
				fileName=filename;
			}

			public long FileLength
			{
				get
				{
					return this.total_length;
				}
			}

			public long LengthDone
			{
				get
				{
					return this.done_length;
				}
				// Only the transfer loops in this class advance it, setting it to the running byte
				// offset after each chunk.
				internal set
				{
					this.done_length = value;
				}
			}
			/// <summary>
			/// Checked right after each progress call. Upload loops then call CancelFile, and
			/// download loops stop, after which a file shorter than the reported length is deleted.
			/// </summary>
			public bool Cancel
			{
				get
				{
					return this.cancel;
				}
				set
				{
					this.cancel = value;
				}
			}
			public string FileName
			{
				get
				{
					return this.fileName;
				}
			}
		}
		#endregion


		/// <summary>
		/// Hides the base ItemName so that assigning a name also runs the FileName setter, which
		/// keeps the FileName and FileExtension columns in step.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),Browsable(false)]

		public new string ItemName
		{
			get
			{
				return base.ItemName;
			}
			set
			{
				this.FileName = value;
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FileName
		{
			get
			{
				// Null or DBNull in the row both yield null; any other value is cast to string.
				object FileName = this.get_property(CurrentRow,"FileName");
				if(FileName==null || FileName == DBNull.Value)
					return null;
				else
					return (string) this.get_property(CurrentRow,"FileName");				
			}
			set
			{
				// Only the name part is stored. For "C:\docs\a.txt" the column gets "a.txt" and
				// the extension ".txt", while base.ItemName receives the full value.
				this.set_property(CurrentRow,"FileName",Path.GetFileName(value));
				this.set_property(CurrentRow,"FileExtension",Path.GetExtension(value));
				fileExtension = Path.GetExtension(value);
				base.ItemName = value;
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FileExtention
		{
			get
			{
				return fileExtension;
			}
		}

		public int BodyID
		{
			get
			{
				// Zero stands for "no uploaded body yet". Save checks for it before deciding to
				// upload on a new row.
				object FileId = this.get_property(CurrentRow,"BodyID");
				if(FileId==null || FileId == DBNull.Value)
					return 0;
				else
					return (int) this.get_property(CurrentRow,"BodyID");				
			}
			set
			{
				this.set_property(CurrentRow,"BodyID" ,value);
			}
		}
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private IFileAdapter FileAdapter
		{
			get
			{
				// Resolved from ClassID through the factory. If the result is not an IFileAdapter
				// the field stays null, and the next access tries again.
				if (this.fileAdapter == null)
					this.fileAdapter = ClassFactory.GetDataAdapter(ClassID) as IFileAdapter;
				return this.fileAdapter; 
			}
		}
		
		#region events
		/// <summary>
		/// Backing delegate for the event, with add and remove guarded by a lock on this. Download
		/// and GetBody pass it on; Save and Update upload without progress.
		/// </summary>
		private EventHandler userOnLoadProgressEvent=null;
		public event EventHandler LoadProgressEvent
		{
			add
			{
				lock(this) 
				{
					userOnLoadProgressEvent += value;
				}
			}
			remove
			{
				lock(this) 
				{
					userOnLoadProgressEvent -= value;
				}
			}
		}
		#endregion

		#region Constructors
		public TSFile():base()
		{
		}

		public TSFile(System.ComponentModel.IContainer container):base(container)
		{
		}
		#endregion

		/// <summary>
		/// base.New must run first, because SetBody writes FileName and BodyID into CurrentRow.
		/// </summary>
		public void New(string filename)
		{
			base.New();
			SetBody(filename);
		}

		public void SetBody(string fileName)
		{
			FileInfo file = new FileInfo(fileName);
			// A missing source fails here, before any existing temporary copy is deleted or
			// replaced.
			if(file.Exists == false)
				throw new FileNotFoundException("File " + file.FullName + " does not exist.");

			string fname;
			// Saved items get a fresh name ending in "_curr". The earlier copy is left in place.
			if(this.ItemID>0)	//we can not delete it, a copy of it might be used by others.
				fname=this.GenCurrTempFileName();
			else
			{
				// For an unsaved item the previous copy belongs only to this object, so it is
				// removed before a new name is made.
				if(this.tmpfile != null)
					this.tmpfile.Delete();
				fname = this.GenTempFileName();
			}
			string path = Path.GetDirectoryName(fname);
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			// Overwrite is allowed, in case the generated name already exists.
			file.CopyTo(fname,true);
			// Clearing BodyID makes the next Save on an added row upload this new content rather
			// than reuse an old body.
			this.BodyID=0;
			this.tmpfile = new FileInfo(fname);
			// FileName first gets the full source path, then ItemName sets it again from
			// file.Name, leaving base.ItemName as the short name.
			this.FileName = fileName;
            ItemName = file.Name;
		}

		/// <summary>
		/// Returns the byte count written, or 0 when the download stopped short. A positive
		/// Revision selects the revision-specific download.
		/// </summary>
		public int Download(string filename)
		{
			if(Revision>0)
				return this.DownloadFile(this.ItemID,this.Revision,filename,this.userOnLoadProgressEvent,this.FileAdapter);
			else
				return this.DownloadFile(this.ItemID,filename,this.userOnLoadProgressEvent,this.FileAdapter);
		}

		/// <summary>
		/// Transfer a body to a different server, no linck to database
		/// </summary>
		/// <param name="fromServer"></param>
		/// <returns></returns>
		public int TransferBody(bool fromServer)
		{
			// Uses the stored item id, body id and name; see the four-argument overload for
			// direction handling.
			return this.TransferBody(this.ItemID,this.BodyID,this.FileName,fromServer);
		}
		/// <summary>
		/// Read a file from the system, if it is a local file just copy it
		/// else it would be downloaed from the manager
		/// </summary>
		/// <returns></returns>
		public FileStream Read()
		{
			// The name is random, so for an item with no body yet this file will not exist, and
			// Read throws below.
			if(tmpfile == null)
				tmpfile = new FileInfo(this.GenTempFileName());

			// An unsaved item has no server copy, so only the local file can serve the read.
			if(this.ItemID<=0)
			{
				if(tmpfile.Exists)
					return tmpfile.OpenRead();
				else 
					throw (new Exception("File is not found."));
			}
			else
			{
				if(tmpfile.Exists)
				{
					// An empty local copy is treated as an incomplete download: it is deleted and
					// fetched again.
					if(tmpfile.Length==0)
					{
						tmpfile.Delete();
						return GetBody(tmpfile.FullName);
					}
					return tmpfile.OpenRead();
				}
				else
					return GetBody(tmpfile.FullName);
			}
		}

		//Write a file, create a temp file and generate a file name for it
		public void Write(string fileName,Stream s)
		{
			// Same naming rules as SetBody, but the content comes from a stream. The stream is
			// copied in 4096-byte blocks until Read returns 0.
			string tempName;
			if(this.ItemID>0)
				tempName = this.GenCurrTempFileName();
			else
			{
				if(tmpfile != null)
					tmpfile.Delete();
				tempName = this.GenTempFileName();
			}
			this.BodyID = 0;
			tmpfile = new FileInfo(tempName);
			this.FileName = fileName;
			this.ItemName =fileName;
			byte[] byteBuffer = new byte[4096];
			FileStream wstream = tmpfile.OpenWrite();
			try
			{
				int bytesRead;
				do
				{
					bytesRead = s.Read(byteBuffer,0,byteBuffer.Length);
					if(bytesRead >0)
						wstream.Write(byteBuffer,0,bytesRead);
				}while(bytesRead >0);
			}
			catch{throw;}
			finally
			{
				wstream.Close();
				wstream.Dispose();
				// The caller's stream is closed here as well, even when copying fails.
				s.Close();
			}
		}
		/// <summary>
		/// Get the file from the manager
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		private FileStream GetBody(string fileName)
		{
			// Downloads into tmpfile.FullName, which Read passes in as fileName, then opens the
			// result for read and write.
			if(Revision>0)
				this.DownloadFile(this.ItemID,Revision,tmpfile.FullName,this.userOnLoadProgressEvent,this.FileAdapter);
			else
				this.DownloadFile(this.ItemID,tmpfile.FullName,this.userOnLoadProgressEvent,this.FileAdapter);
			FileStream f = new FileStream(fileName,FileMode.Open,FileAccess.ReadWrite);
			return f;
		}

		/// <summary>
		/// Save the file and body if there are changes
		/// </summary>
		public override void Save()
		{
			// New rows are created with their body, deleted rows go to the base save, and any
			// other state is updated under a lock.
			switch(this.CurrentRow.RowState)
			{
				case DataRowState.Added:
					// The body is uploaded before the row is created, so the row refers to a body
					// that already exists.
					if(this.BodyID==0)	// first
						this.BodyID = this.UploadFile(this.FileName,tmpfile.FullName,
							null,		// no progress event
							this.FileAdapter,0);
					// If creating the row fails, the just-uploaded body is deleted when
					// DataAdapter is an IFileAdapter, and the error is rethrown.
					try
					{
						this.PrepareDataSetForUpdate();
						DataSet changes = ((IGenericAdapter)this.DataAdapter).CreateItem(this.dataSet);
						this.ApplyIdentifiers(changes);
					}
					catch
					{
						if(this.DataAdapter is IFileAdapter)
							((IFileAdapter)this.DataAdapter).DeleteBody(this.BodyID);
						throw;
					}
					// Once the item has an id, the local copy is renamed to a fresh random name in
					// the Temp folder; MoveTo also repoints tmpfile.
					if(this.ItemID>0 && tmpfile!=null)
                        tmpfile.MoveTo(GenTempFileName());
					break;
				case DataRowState.Deleted:
					base.Save();
					break;
				default:
					// The lock is released in finally, so a failing Update does not leave the item
					// locked.
					this.Lock(true);
					try
					{
						this.Update();
						if(this.tmpfile!=null)
							tmpfile.MoveTo(GenTempFileName());
					}
					finally
					{
						this.Lock(false);
					}
					break;

			}
		}

		// Update the file and attributes
		public override void Update()
		{
			// Any existing local copy is uploaded with body id 0, so each Update requests a new
			// body and stores its id before the base update.
			if(tmpfile!=null)
				this.BodyID = this.UploadFile(this.FileName,tmpfile.FullName,null,this.FileAdapter,0);			
			base.Update ();
		}

        /// <summary>
        /// Best effort: any failure while deleting the local copy is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (tmpfile != null && tmpfile.Exists)
                    tmpfile.Delete();
            }
            catch { };
        }
        #region gen file name
        private string GenTempFileName()
        {
            return GenTempFileName(this.ItemID, this.Revision, "", "");
        }

        private string GenCurrTempFileName()
        {
            // Appends "_curr" to a fresh random name, so the path looks like "<random>_curr"
            // inside the Temp folder.
            return GenTempFileName(this.ItemID,this.Revision,"","") + "_curr";
        }

        /// <summary>
        /// The prefix and suffix given here are not passed on; the call always uses an empty
        /// extension.
        /// </summary>
        public static string GenTempFileName(int ItemID,int Revision,string prefix,string suffix)
        {
            return GenTempFileName(ItemID, Revision, "", "", "");
        }
        /// <summary>
        /// Prefix, suffix and the ItemID and Revision values do not affect the name; each call
        /// returns a new unique name from Path.GetRandomFileName, placed in the Temp folder under
        /// TSSettings.FilesPath.
        /// </summary>
        public static string GenTempFileName(int ItemID, int Revision, string prefix, string suffix, string extension)
        {
            string location;
            string path = System.IO.Path.Combine(TSSettings.FilesPath,"Temp");
            if (System.IO.Directory.Exists(path) == false)
                System.IO.Directory.CreateDirectory(path);

            // Path.GetRandomFileName gives a unique name without creating a file; only its name
            // is reused here.
            location = Path.GetRandomFileName();
            // The random extension is dropped and the requested one added. For example,
            // "k3j2a9xq.w1e" with ".txt" becomes "k3j2a9xq.txt".
            location = Path.Combine(path, Path.GetFileNameWithoutExtension(location) + extension);
            return location;
        }
        #endregion
        #region static upload/download functions

        /// <summary>
        /// This function upload the files stream to the binary table again and again, using 
        /// the given file adapter.
        /// </summary>
		public int UploadFile(string filename, string sourcefile, 
								EventHandler progressEvent,		
								TeamServer.Interfaces.IFileAdapter adapter,
								int bodyID)
		{
			// Reads sourcefile and sends it to the adapter chunk by chunk. The returned body id is
			// fed into the next call, so the first call with id 0 creates a body and later calls
			// add data at the given offset.
			FileStream stream = null;
			BinaryReader reader = null;
            // With no display name given, the source path is used as the name.
            if (filename == null)
                filename = sourcefile;
			try
			{		
				stream		= new FileStream(sourcefile,FileMode.Open,FileAccess.Read);
				reader		= new BinaryReader(stream);
				TSFile.LoadEventArgs lea = new TSFile.LoadEventArgs(stream.Length,0,filename);

                // A remoting proxy gets 65536-byte chunks, while a local adapter gets the whole
                // file in one read. Over a proxy, a 200,000-byte file is sent as 65536, 65536,
                // 65536 and 3392 bytes.
                int countRead = (int)stream.Length;
                if (System.Runtime.Remoting.RemotingServices.IsTransparentProxy(adapter))
                {
                    countRead = bufferLength * 1024;
                }
                else
                {
                    countRead = (int)countRead;
                }

				long offset = 0;
                // The first chunk is read before the do-while loop, so an empty file still sends
                // one zero-length chunk.
                byte[] buf = 
                    reader.ReadBytes(countRead);
                if (TSSettingsEx.LogEnabled)
                    TSLogger.LogDebug("TeamServer.Classes.TSFile::UploadFile()", 
                        "filename=" + filename + " sourcefile=" + sourcefile);

				//read the file, write it to the database.
				do
				{
                    if (TSSettingsEx.LogEnabled)
                        TSLogger.LogDebug("TeamServer.Classes.TSFile::UploadFile()",
                            "filename=" + filename + " sourcefile=" + sourcefile +
                            " bodyID=" + bodyID + " offset=" + offset + " countRead=" + countRead +
                            " buf.Length=" + buf.Length);
                    // Up to four attempts (ii from 0 to 3). Only the last failure is rethrown.
                    for (int ii=0;ii<=3;ii++)
                    {
                        try
                        {
                            bodyID = adapter.UploadFile(bodyID,filename,offset,buf);
                            break;
                        }
                        catch
                        {
                            if (ii == 3)
                                throw;
                        }
                    }
					// Advances by the bytes actually sent, so the final short chunk yields the
					// exact file length.
					offset += buf.Length;
					if(progressEvent!=null)
					{
						lea.LengthDone = offset;
						progressEvent(filename,lea);
						// On cancel the server body is cancelled and the loop ends. The id
						// returned is the one of that cancelled body.
						if(lea.Cancel)
						{
							adapter.CancelFile(bodyID);
							break;
						}
					}
                    buf = reader.ReadBytes(countRead);
				}while(buf.Length>0);
                if (TSSettingsEx.LogEnabled)
                    TSLogger.LogDebug("TeamServer.Classes.TSFile::UploadFile()",
                        "filename=" + filename + " Done.");
			}
			catch(Exception exc)
			{
                // This error entry is written whether or not logging is enabled, before the
                // exception is rethrown.
                TSLogger.LogDebug("TeamServer.Classes.TSFile::UploadFile()",
                    "filename=" + filename + " ERROR.");
				throw exc;
			}
			finally
			{ 
				if(reader!=null)
				{
					reader.Close();
					reader = null;
				}
				if(stream!=null)
				{
					stream.Close();
					stream.Dispose();
					stream = null;
				}
			}
			return bodyID;
		}

        public int UploadFile(string filename, byte[] fileBuffer,
                                EventHandler progressEvent,
                                TeamServer.Interfaces.IFileAdapter adapter,
                                int bodyID)
        {
            // In-memory variant: it always uses 65536-byte chunks and makes no retries.
            try
            {
                TSFile.LoadEventArgs lea = new TSFile.LoadEventArgs(fileBuffer.Length, 0, filename);

                int countRead = bufferLength * 1024;

                long offset = 0;
                byte[] buf =
                    new byte[fileBuffer.Length > countRead ? countRead : fileBuffer.Length];
                Array.Copy(fileBuffer, offset, buf, 0, buf.Length);

                //read the file, write it to the database.
                do
                {
                    if (TSSettingsEx.LogEnabled)
                        TSLogger.LogDebug("TeamServer.Classes.TSFile::UploadFile()",
                            "filename=" + filename + " bodyID=" + bodyID + " offset=" + offset +
                            " fileBuffer.Length=" + fileBuffer.Length + " buf.Length=" + buf.Length);
                    bodyID = adapter.UploadFile(bodyID, filename, offset, buf);
                    offset += buf.Length;
                    if (progressEvent != null)
                    {
                        lea.LengthDone = offset;
                        progressEvent(filename, lea);
                        if (lea.Cancel)
                        {
                            adapter.CancelFile(bodyID);
                            break;
                        }
                    }
                    // Once the rest fits in one chunk, buf is resized to the remainder. For
                    // 100,000 bytes: 65536, then 34464, then a zero-length buf that ends the loop.
                    if (offset + countRead >= fileBuffer.Length)
                        buf = new byte[fileBuffer.Length - offset];
                    Array.Copy(fileBuffer, offset, buf, 0, buf.Length);
                } while (buf.Length > 0);
                if (TSSettingsEx.LogEnabled)
                    TSLogger.LogDebug("TeamServer.Classes.TSFile::UploadFile(string, byte[], ...)",
                        "filename=" + filename + " Done.");
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return bodyID;
        }

        //Move a file from one server to another
		public int TransferBody(int fileID,int bodyID,string filename,bool fromServer)
		{
			TeamServer.Interfaces.IFileAdapter adapter1,adapter2;

			// fromServer reads from the remote adapter and writes locally, keeping the given body
			// id. The other direction resets bodyID to 0 so the remote side creates a new body.
			if(fromServer)
			{
				// Get the remote adapter, this is the source file
				adapter1 = (TeamServer.Interfaces.IFileAdapter) TeamServer.Classes.Factory.ClassFactory.GetRemoteDataAdapter((int)TeamServer.Configuration.Class.File);
				//Get the Local adapter, destination file
				adapter2 = (TeamServer.Interfaces.IFileAdapter) TeamServer.Classes.Factory.ClassFactory.GetLocalDataAdapter((int)TeamServer.Configuration.Class.File);
			}
			else
			{
				adapter1 = (TeamServer.Interfaces.IFileAdapter) TeamServer.Classes.Factory.ClassFactory.GetLocalDataAdapter((int)TeamServer.Configuration.Class.File);
				adapter2 = (TeamServer.Interfaces.IFileAdapter) TeamServer.Classes.Factory.ClassFactory.GetRemoteDataAdapter((int)TeamServer.Configuration.Class.File);
				bodyID = 0;
			}
			long length =0;
			int offset = 0;
			// Copies in 32768-byte chunks until the source returns an empty buffer.
			int bufferedCount = 32768;
			while(true)
			{
				byte[] buf = adapter1.DownloadFile(fileID,offset,bufferedCount,ref length);
				if(buf.Length==0)
					break;
				bodyID = adapter2.UploadFile(bodyID,filename,offset,buf);
				offset += bufferedCount;
			}
			return bodyID;
		}

		// Download using file id, 
		public int DownloadFile(int fileID,string filename,EventHandler progressEvent,TeamServer.Interfaces.IFileAdapter adapter)
		{
			long length =0;
			// Creates or truncates the target before the first request.
			FileStream stream = File.Create(filename);
			BinaryWriter writer = new BinaryWriter(stream);
			LoadEventArgs lea=null;
			long offset=0;
			try
			{
				while(true)
				{
                    // Each chunk is requested from a File adapter taken from ClassFactory.
                    TeamServer.Interfaces.IFileAdapter fileAdapter = (TeamServer.Interfaces.IFileAdapter)
                            TeamServer.Classes.Factory.ClassFactory.GetDataAdapter(TeamServer.Configuration.
                            Class.File);
					byte[] buf = fileAdapter.DownloadFile(fileID,offset,bufferLength*1024,ref length);
					// The total length is only known after the first call fills it through ref, so
					// the event args are built then.
					if(lea == null)
						lea = new LoadEventArgs(length,0,filename);
					offset =offset + buf.Length;
					if(buf.Length ==0)
						break;
					writer.Write(buf);
					writer.Flush();
					if(progressEvent!=null)
					{
						lea.LengthDone = offset;
						progressEvent(filename,lea);
						if(lea.Cancel)
							break;
					}
				}
			}
			finally
			{ 
				writer.Close();
				stream.Close();
			}
			// A download that stopped early, for example cancelled after 65536 of 150,000 bytes,
			// deletes the partial file and returns 0. Otherwise the byte count is returned as int.
			if(offset<length)
			{
				File.Delete(filename);
                return 0;
			}
			
			else
				return (int)offset;
		}


		/// <summary>
		/// Same flow as the overload without a revision, but each chunk request is tried up to four
		/// times on ConnectionException. Other exceptions propagate at once.
		/// </summary>
		public int DownloadFile(int fileID,int revision,string filename,EventHandler progressEvent,TeamServer.Interfaces.IFileAdapter adapter)
		{
			long length =0;
			FileStream stream = File.Create(filename);
			BinaryWriter writer = new BinaryWriter(stream);
			LoadEventArgs lea=null;
			long offset=0;
			try
			{
				while(true)
				{
                    TeamServer.Interfaces.IFileAdapter fileAdapter = (TeamServer.Interfaces.IFileAdapter)
                            TeamServer.Classes.Factory.ClassFactory.GetDataAdapter(TeamServer.Configuration.
                            Class.File);
					byte[] buf = null;
					for(int ii=0;ii<=3;ii++)
					{
						try
						{
							buf = fileAdapter.DownloadFile(fileID,revision,offset,bufferLength*1024,ref length);
							break;
						}
						catch(TeamServer.Interfaces.ConnectionException)
						{
							if(ii==3)
								throw;
						}
					}
					if(lea == null)
						lea = new LoadEventArgs(length,0,filename);
					offset =offset + buf.Length;
					if(buf.Length ==0)
						break;
					writer.Write(buf);
					writer.Flush();
					if(progressEvent!=null)
					{
						lea.LengthDone = offset;
						progressEvent(filename,lea);
						if(lea.Cancel)
							break;
					}
				}
			}
			finally
			{ 
				writer.Close();
				stream.Close();
			}
			//Suppose to return the checksum, but we return the package size
			if (offset < length)
			{
				File.Delete(filename);
                return 0;
			}
			
			else
				return (int)offset;
		}

		#endregion

        protected override TeamServer.Interfaces.IItemAdapter CreateAdapter()
        {
            // Gives the base class the same lazily resolved file adapter that the transfers use.
            return FileAdapter;
        }
	}
}
