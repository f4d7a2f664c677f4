using System;
using System.Collections;
using System.Data;
using System.IO;
using TeamServer.Interfaces;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;

namespace TeamServer.ImportExport{
	/// <summary>
	/// This class manages the downloading of the data from the server.
	/// </summary>
	public class ExportCSV{
		private TeamServer.Interfaces.IImportExportAdapter adapter;
		private bool serverSide;
		private DataSet serverClasses;
		private DownloadEventHandler downloadProgress = null;

		/// <summary>
		/// ExportCSV constructor - sets ServerSide property to true
		/// </summary>
		public ExportCSV (){
			serverSide = true;
			adapter = GetAdapter ();
		}

		/// <summary>
		/// This event is fired as we're exporting the data. Any number of tables could be exported together.
		/// </summary>
		public event DownloadEventHandler DownloadProgress {
			add {
				downloadProgress += value;
			}
			remove {
				downloadProgress -= value;
			}
		}


		/// <summary>
		/// Local or server side activity -- default is true.
		/// </summary>
		public bool ServerSide{
			get{
				return serverSide;
			}
			set{
				//if there's a change in the ServerSide property, let's realloc adapter
				if (serverSide != value){
					serverSide = value;
					adapter = GetAdapter ();
				}
			}
		}

		/// <summary>
		/// Returns instance of adaptor depending on ServerSide property.
		/// </summary>
		/// <returns>Returns IImportExportAdapter</returns>
		protected IImportExportAdapter GetAdapter (){
			if (serverSide)
				return (ClassFactory.GetRemoteDataAdapter (ClassGUID.ImportExport) as IImportExportAdapter);
			else if (ClassFactory.UseLocalData)
				return (ClassFactory.GetLocalDataAdapter(ClassGUID.ImportExport) as IImportExportAdapter);
			else
				return null;
		}

		/// <summary>
		/// Used for exporting user data only, by user ID
		/// </summary>
		/// <param name="path">Local path to the files</param>
		/// <param name="userID">User ID</param>
		public void ExportData (string path, int userID){
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);

			// Class tables are exported unfiltered even for a single user, since the import needs
			// every class definition to register the item classes.
			DownloadTable ("tsClasses", path);
			DownloadTable ("tsClassFields", path);

			DownloadTable ("tsACL", userID, path);
			DownloadTable ("tsItems", userID, path);
			DownloadTable ("tsCustomProperties", userID, path);
			DownloadTable ("tsAttachments", userID, path);
			DownloadTable ("tsBodies", userID, path);
			DownloadTable ("tsAddresses", userID, path);
			DownloadTable ("tsMailAddresses", userID, path);
			DownloadTable ("tsPhones", userID, path);
			DownloadTable ("tsTree", userID, path);

			// download item classes that aren't in the core classes.
			DataTable tableList = adapter.TableToDataTable (ImportExport.Groups.Admin);		// get the admin group, since we use a back door into these tables.
			foreach (DataRow row in tableList.Rows){	// now cycle through this group
				// Only public item class tables are added here, so admin-only non-item tables stay
				// out of a per-user export.
				if (!Convert.ToBoolean(row["IsPrivate"]) && Convert.ToBoolean(row["IsItemClass"]))	// download this table if it's not an internal class
					DownloadTable ((string)row["TableName"], userID, path);
			}
		}

		/// <summary>
		/// Standard server dump - download all non-private tables. We do a table list
		/// to pick up on any added classes.
		/// </summary>
		/// <param name="path">Path to the files</param>
		public void ExportData (string path){
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);

			//first the structurals
			DownloadTable("tsClasses", path);
			DownloadTable("tsClassFields", path);

			DownloadTable ("tsItems", path);
			DownloadTable ("tsACL", path);
			DownloadTable ("tsCustomProperties", path);
			DownloadTable ("tsAttachments", path);
			DownloadTable ("tsBodies", path);
			DownloadTable ("tsAddresses", path);
			DownloadTable ("tsMailAddresses", path);
			DownloadTable ("tsPhones", path);
			DownloadTable ("tsTree", path);
			DownloadTable ("tsFolders", path);
			DownloadTable ("tsUsers", path);
			DownloadTable ("tsUserGroups", path);
			DownloadTable ("tsUserInGroups", path);
			DownloadTable ("tsUserProfiles", path);
			DownloadTable ("tsReminders", path);

			DataTable tableList = adapter.TableToDataTable (ImportExport.Groups.Admin);		// get the admin group, since we use a back door into these tables.
			foreach (DataRow row in tableList.Rows){	// now cycle through this group
				// Every non-private table in the admin list is exported, including tables already
				// written above, which are then overwritten with the same content.
				if (!Convert.ToBoolean(row["IsPrivate"]))	// download this table if it's not an internal class
					DownloadTable ((string)row["TableName"], path);
			}
		}

		/// <summary>
		/// Actual download worker method for downloading files from the server
		/// </summary>
		/// <param name="serverFilename">Server side part file name</param>
		/// <param name="localFilename">Local filename to save to</param>
		/// <param name="tableName">Name of the table being downloaded</param>
		private void DownloadFile (string serverFilename, string localFilename, string tableName){
			int fileSize = (int)adapter.GetServerFileSize (serverFilename);
			int origSize = fileSize;
			// The first event fires before any bytes arrive, with DownloadedSize at zero and
			// TotalSize as reported by the server.
			DownloadEventArgs de = new DownloadEventArgs (tableName, fileSize);

			if (downloadProgress != null)
				downloadProgress (this, de);

			// An empty or missing server file writes no local file at all, so no zero-byte CSV
			// appears for an empty table.
			if (fileSize > 0){
				FileStream fs = new FileStream (localFilename, FileMode.Create);
				int downSize = 1024 * 32;

				int offset = 0;
				do {								// download the file in pieces
					int csize;

					// The loop stops on an empty chunk or once the reported size is used up, so a
					// server that returns less than the reported size still ends.
					byte[] b = adapter.DownloadFile (serverFilename, offset, downSize);
					csize = b.Length;

					if (csize == 0)					// end of file
						break;

					fs.Write (b, 0, csize);			// append to the file

					offset += csize;
					fileSize -= csize;				// decrement the file size of the amt downloaded
	
					if (downloadProgress != null){
						// The same event args object is reused; with a 100000-byte file after two
						// 32 KB chunks this reports 65536.
						de.DownloadedSize = (origSize - fileSize);	// recalculate the bytes downloaded
						downloadProgress (this, de);
					}
				} while (fileSize > 0);				// end of the file

				fs.Close ();
			}
		}

		/// <summary>
		/// Download the table without any userID filter
		/// </summary>
		/// <param name="tableName">Table to download</param>
		/// <param name="path">Destination folder</param>
		private void DownloadTable (string tableName, string path){
			// A user ID of zero exports the table unfiltered.
			DownloadTable (tableName, 0, path);
		}

		/// <summary>
		/// Export the table to local file
		/// </summary>
		/// <param name="tableName">Name of the table to export</param>
		/// <param name="userID">ID of the user to export data for; pass 0 to export all data</param>
		/// <param name="path">Destination folder</param>
		private void DownloadTable (string tableName, int userID, string path){
			string localFilename = Path.Combine(path, tableName + ".csv");
			string serverFile = null;

			try {
				// A null server file means the table produced nothing to export, and the table is
				// skipped without an event.
				serverFile = adapter.TableToServerFile (tableName, userID);

				if (serverFile == null)
					return;

				DownloadFile (serverFile, localFilename, tableName);
			} finally{
				// The server side temp file is deleted even when the download throws, but only if
				// one was created.
				if (serverFile != null)
					adapter.DeleteServerFile (serverFile);
			}
		}

		/// <summary>
		/// Uploads a single file and imports it into the table named after the file
		/// </summary>
		/// <param name="tableName">Local path of the file to import</param>
		public void ImportFile (string tableName){
			string serverFile = UploadFile (tableName);

			try{
				// Unlike UploadTable, the last argument here is true, and the file is always
				// uploaded whatever ServerSide says.
				adapter.ToTable (serverFile, Path.GetFileNameWithoutExtension(tableName), true, true);
			}finally{
				adapter.DeleteServerFile (serverFile);
			}
		}

		/// <summary>
		/// This method is used for uploading classes so that we can upload other tables after this
		/// does its job -- it's important to know what are in the classes, since that's where we get
		/// our metadata
		/// </summary>
		/// <param name="path">the path to the classes files</param>
		private void UploadClasses (string path){
			UploadTable ("tsClasses", path);
			UploadTable ("tsClassFields", path);
			// Classes must be re-registered after their tables load, otherwise the loop in
			// ImportData cannot find the metadata for the custom item tables.
			adapter.ReregisterClasses ();
		}

		/// <summary>
		/// Worker method that uploads the table
		/// </summary>
		/// <param name="tableName">Name of the table to upload</param>
		/// <param name="path">location of the files locally</param>
		private void UploadTable (string tableName, string path){
			string serverFile;

			tableName = Path.Combine (path, tableName + ".csv");
			// Missing CSV files are skipped silently, so a partial export folder still imports.
			if (!File.Exists(tableName))	// if the file doesn't exist, then don't upload it.
				return;

			// When not server side the adapter reads the local file directly and nothing is
			// uploaded or deleted.
			if (ServerSide)
				serverFile = UploadFile (tableName);
			else
				serverFile = tableName;

			try{
				adapter.ToTable (serverFile, Path.GetFileNameWithoutExtension(tableName), true, false);
			} catch {
				throw;
			} finally {
				if (ServerSide)
					adapter.DeleteServerFile (serverFile);
			}
		}

		/// <summary>
		/// This function returns the class for the table name from the registered classes list.
		/// </summary>
		/// <param name="tableName">The table for which we need classinfo</param>
		/// <returns></returns>
		private ClassInfo GetClassInfo (string tableName){
			foreach (ClassInfo info in ClassFactory.RegisteredClasses){
				if (info.DataTable != null && info.DataTable.TableName == tableName)
					return info;
			}

			return null;
		}

		private DataSet getServerClasses (string path){
			// The class CSVs are read once and cached; later calls ignore the path argument.
			if (serverClasses == null){
				string tempPath = Path.Combine (path, "tsClasses.csv");
				DataTable classTable = adapter.ToDataTable (tempPath, "tsClasses");
				
				tempPath = Path.Combine (path, "tsClassFields.csv");
				DataTable classFields = adapter.ToDataTable (tempPath, "tsClassFields");

				serverClasses = ClassFactory.GetClassInfo (Class.ClassBuilder).DataSet;
				serverClasses.Merge (classTable);
				serverClasses.Merge (classFields);
			}

			return serverClasses;
		}
		/// <summary>
		/// This function will take a table name, and from the serverClasses dataset
		/// locate the table details (former classes) and upload those classes to the 
		/// server and then register them.
		/// </summary>
		/// <param name="tableName">The table for which class has to be loaded</param>
		/// <returns></returns>
		private ClassInfo LoadClass (string tableName, string path){
			DataSet srvClasses = getServerClasses (path);

			if (srvClasses == null)
				return null;

			// Single quotes are doubled so the table name cannot break the Select filter
			// expression.
			DataRow[] selRows = srvClasses.Tables["tsClasses"].Select("TableName = '" + tableName.Replace("'", "''") + "'");

			if (selRows.Length == 0)
				return null;

			DataSet fill = ClassFactory.GetClassInfo (Class.ClassBuilder).DataSet;

			fill.Tables["tsClasses"].ImportRow (selRows[0]);
			DataRow[] child;

			// Relations[0] is taken to link tsClasses to tsClassFields in the ClassBuilder data
			// set.
			child = selRows[0].GetChildRows (srvClasses.Relations[0]);

			foreach (DataRow row in child)
				fill.Tables["tsClassFields"].ImportRow (row);

			IClassBuilderAdapter cadapter = (IClassBuilderAdapter) ClassFactory.GetLocalDataAdapter (ClassGUID.ClassBuilder);
			// The class is created through the local ClassBuilder adapter before it is registered,
			// so the table exists before its data arrives.
			cadapter.CreateItem (fill);

			ClassInfo info = new ClassInfo ();
			ClassFactory.FillClassInfo(info, selRows[0], child);

			ClassFactory.RegisterClass (info);
			return info;
		}

		/// <summary>
		/// Imports data from the specified folder
		/// </summary>
		/// <param name="path">Folder</param>
		public void ImportData (string path){
			UploadClasses (path); //first upload the classes that classbuilder uses

			//now for other structurals, upload them manually
			UploadTable ("tsACL", path);
			UploadTable ("tsItems", path);
			UploadTable ("tsCustomProperties", path);
			UploadTable ("tsBodies", path);
			UploadTable ("tsAttachments", path);
			UploadTable ("tsAddresses", path);
			UploadTable ("tsMailAddresses", path);
			UploadTable ("tsPhones", path);
			UploadTable ("tsTree", path);

			// These tables were uploaded above, so the file loop must skip them to avoid importing
			// the same rows twice.
			Hashtable uploaded = new Hashtable ();
			uploaded.Add ("tsACL", 1);
			uploaded.Add ("tsItems", 1);
			uploaded.Add ("tsCustomProperties", 1);
			uploaded.Add ("tsBodies", 1);
			uploaded.Add ("tsAttachments", 1);
			uploaded.Add ("tsAddresses", 1);
			uploaded.Add ("tsMailAddresses", 1);
			uploaded.Add ("tsPhones", 1);
			uploaded.Add ("tsTree", 1);
			uploaded.Add ("tsClasses", 1);
			uploaded.Add ("tsClassFields", 1);

			//find all the csv files in the path
			string[] classes = Directory.GetFiles (path, "*.csv");
			string file;
			ClassInfo info;
			ClassCollection bases;

			foreach (string sfile in classes){
				file = Path.GetFileNameWithoutExtension(sfile);		// excel csv filename minus extension is our tablename

				// Any CSV whose name was already processed, including base classes uploaded
				// earlier, is skipped.
				if (uploaded.ContainsKey (file))			// we've processed this table, skip
					continue;

				info = GetClassInfo (file);

				// If a table has no registered class and no row in tsClasses.csv, its file is
				// ignored.
				if (info == null){		// class hasn't been registered before, load it
					info = LoadClass (file, path);		// load and register the class 
				}

				if (info != null){
					bases = info.BaseClasses;		// upload the base classes

					// Base class tables are uploaded before the derived table, and each only once.
					foreach (ClassInfo binfo in bases){
						if (!uploaded.ContainsKey (binfo.TableName)){
							UploadTable (binfo.TableName, path);
							uploaded.Add (binfo.TableName, 1);
						}
					}

					uploaded.Add (file, 1);			// add table to the processed queue
					UploadTable (file, path);		// upload the main table
				}
			}
		}

		/// <summary>
		/// This function uploads the file to the server
		/// </summary>
		/// <param name="filename">The name of the local side file</param>
		/// <returns>The server side name of the file</returns>
		private string UploadFile (string filename){
			string serverFile = null;
			FileStream readStream = null;
			long offset = 0;

			try {
				readStream = new FileStream (filename, FileMode.Open);
				// File length is cast to int, so progress and sizes assume files under 2 GB.
				int remain = (int) readStream.Length;		// we need to know when we're done
				offset = 0;
				DownloadEventArgs de = new DownloadEventArgs (filename, remain);

				int cSize = 1024 * 32;						// 32K chunk size to upload

				do {
					byte[] bytes = new byte[cSize];
					int read = readStream.Read (bytes, 0, cSize);

					if (read == 0)							// we're at the end of the file
						break;
					if (read < cSize)						// send only the bytes read
						Array.Resize (ref bytes, read);
					
					// The first call passes a null server name; the adapter returns the name that
					// the following chunks append to.
					serverFile = adapter.UploadFile (serverFile, offset, bytes);

					remain -= read;							// this is for us to determine when to stop
					offset += read;

					if (downloadProgress != null){
						// Progress reports the cumulative byte count, for example 65536 after two
						// full chunks.
						de.DownloadedSize = (int)offset;
						downloadProgress (this, de);
					}

				} while (remain > 0);						// we're done now
			} finally {
				if (readStream != null){
					readStream.Close ();
					readStream = null;
				}
			}

			return serverFile;
		}
	}
}
