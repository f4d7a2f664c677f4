/*
 * Moves table data between the client and the server through an import/export data adapter that
 * both classes get lazily from the class factory. Export returns tables as DataTable or XML, or as
 * CSV streams: small tables arrive in one byte array, and large ones are written to a server file
 * and pulled down in 8192-byte chunks. Import does the reverse. It pushes a local file up in
 * chunks, loads a file into a table, and turns CSV streams into items. LongFileToTable chains
 * upload, server-side load and deletion of the server copy, in that order.
 */
using System;
using System.IO;
using System.Data;
using TeamServer.Interfaces;
using System.Xml;
using TeamServer.Configuration;
using TeamServer.Classes.Factory;

namespace TeamServer.Classes
{
	#region Export
	public class Export
	{	
		private IImportExportAdapter dataAdapter;
		public IImportExportAdapter DataAdapter
		{
			get
			{
				// The adapter is created from the factory on first use unless a caller has already
				// set one. If the factory result is not an IImportExportAdapter, the field stays
				// null and the factory is asked again on the next access.
				if (dataAdapter == null)
					dataAdapter =  ClassFactory.GetDataAdapter(TeamServer.Configuration.ClassGUID.ImportExport) as IImportExportAdapter;
				return dataAdapter;
			}
			set
			{
				dataAdapter = value;
			}
		}

		public char Delimiter = '\"';
		public char Separator = ',';
		public string Eol = "\r\n";

		public Export()
		{
		}
		public DataTable TableToDataTable(int classID)
		{
			return DataAdapter.TableToDataTable(classID);
		}
		public DataTable TableToDataTable(string TableName)
		{
			return DataAdapter.TableToDataTable(TableName);
		}
		public XmlDocument TableToXmlDocument(int classID)
		{
			return DataAdapter.TableToXmlDocument(classID);
		}
		public XmlDocument TableToXmlDocument(string TableName)
		{
			return DataAdapter.TableToXmlDocument(TableName);
		}
		public XmlDataDocument TableToXmlDataDocument(int classID)
		{
			return DataAdapter.TableToXmlDataDocument(classID);
		}


		/// <summary>
		/// Pulls the file one 8192-byte block at a time at offsets 0, 8192, 16384 and so on, and
		/// stops at the first block shorter than 8192. A 20000-byte file takes 8192, 8192 and 3616
		/// bytes. A 16384-byte file needs a third call, which returns 0 bytes and ends the loop.
		/// </summary>
		public Stream DownloadFile(string fileName)
		{
			MemoryStream ret = new MemoryStream();
			int len = 8192;
			int offset = 0;
			int res;
			do
			{
				byte[] buf = this.DataAdapter.DownloadFile(fileName, offset * len, len);
				res = buf.Length;
				if (res > 0)
				{
					ret.Write(buf, 0, buf.Length);
					offset++;
				}
			}
			while (res == len);
			// The stream is returned at its start, ready to be read.
			ret.Position = 0;
			return ret;
		}
		public Stream LongTableToCsvStream(string TableName)
		{
			// The server writes the table to a file of its own and returns that file's name, which
			// DownloadFile then pulls down in chunks. TableToCsvStream below gets the whole CSV in
			// one array instead.
			string fileName = DataAdapter.TableToServerFile(TableName);
			return DownloadFile(fileName);
		}
		public Stream TableToCsvStream(string TableName)
		{
			byte[] buf = DataAdapter.TableToCsvByteArray(TableName);
			// The stream wraps buf and starts at position 0, so it can be read at once.
			MemoryStream output = new MemoryStream(buf);
			return output;
		}
	}
	#endregion

	#region Import
	public class Import
	{
		private ImportLog impLog;
		private System.Collections.ArrayList impLogArr;
		private IImportExportAdapter adapter;

		public IImportExportAdapter DataAdapter
		{
			get
			{
				if (adapter == null)
					adapter = ClassFactory.GetDataAdapter(TeamServer.Configuration.ClassGUID.ImportExport) as IImportExportAdapter;
				return adapter;
			}
			set
			{
				adapter = value;
			}
		}
		
		public char Delimiter = '\"';
		public char Separator = ',';
		public string Eol = "\r\n";

		public Import()
		{
			impLogArr = new System.Collections.ArrayList();
			impLog = new ImportLog();
		}

		public string UploadFile(string filePath)
		{
			FileStream fstrm = null;
			BinaryReader brdr = null;
			try
			{
				fstrm = new FileStream(filePath, FileMode.Open);
				brdr = new BinaryReader(fstrm);
				string fileName = null;

				// Each block is sent with the running byte offset and the server file name from
				// the previous call; the name is null on the first call. The loop also sends the
				// final empty block. A 10000-byte file therefore makes calls at offsets 0 (8192
				// bytes), 8192 (1808 bytes) and 10000 (0 bytes), and an empty file still makes one
				// call.
				int len = 8192;
				long total = 0;
				bool read;
				do
				{
					read = true;
					byte[] buf = brdr.ReadBytes(len);
					if (buf.Length == 0)
						read = false;
					fileName = (string)DataAdapter.UploadFile(fileName, total, buf);
					total += buf.Length;
				}
				while(read);

				brdr.Close();
				brdr = null;
				fstrm.Close();
				fstrm = null;
				return fileName;
			}
			catch (Exception exc)
			{
				if (brdr != null)
				{
					brdr.Close();
					brdr = null;
				}
				if (fstrm != null)
				{
					fstrm.Close();
					fstrm = null;
				}
				throw exc;
			}
		}

		public void ToTable(string fileName, string TableName, bool ForceUpdate, bool ContinueUpdateOnError)
		{
			FileStream fstrm = null;
			BinaryReader brdr = null;
			try
			{
				fstrm = new FileStream(fileName, FileMode.Open);
				brdr = new BinaryReader(fstrm);

				// The whole local file is read into memory in one call; its length is cast to int
				// for ReadBytes.
				byte[] buf = brdr.ReadBytes((int)fstrm.Length);

				// The caller's TableName and ForceUpdate are passed here.
				this.DataAdapter.ToTable(buf, TableName, ForceUpdate, ContinueUpdateOnError);
				brdr.Close();
				brdr = null;
				fstrm.Close();
				fstrm = null;
			}
			catch (Exception exc)
			{
				if (brdr != null)
				{
					brdr.Close();
					brdr = null;
				}
				if (fstrm != null)
				{
					fstrm.Close();
					fstrm = null;
				}
				throw exc;
			}
		}

		private ImportLog OutlookTable(int classID, DataTable table)
		{
			return this.DataAdapter.OutlookTable((int)classID, table, null);
		}

		public void LongFileToTable(string fileName, string TableName, bool ForceUpdate, bool ContinueUpdateOnError)
		{
			// UploadFile has already read DataAdapter, which fills the adapter field, so the field
			// is set by the time it is used on the next two lines. The server copy is deleted only
			// after ToTable returns.
			string serverFileName = UploadFile(fileName);
			adapter.ToTable(serverFileName, TableName, ForceUpdate, ContinueUpdateOnError);
			adapter.DeleteServerFile(serverFileName);
		}
		public int[] ToItemTable(Stream csv, bool addItemID, int ParentID)
		{
			return this.DataAdapter.ToItemTable(csv,addItemID,ParentID);
		}
		public int[] ToItemTable(Stream csv, bool addItemID)
		{
			return this.DataAdapter.ToItemTable(csv,addItemID);
		}
	}
	#endregion
}
