using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.FileIO;

using TeamServer.Configuration;
using TeamServer.Data;
using TeamServer.Logger;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;

namespace TeamServer.DataAdapters
{
	/// <summary>
	/// Imports and exports table data as csv and xml.
	/// </summary>
	public class ImportExportAdapter : MarshalByRefObject, IImportExportAdapter, IGenericAdapter
	{
		#region Class Constructor & destructor

		public ImportExportAdapter()
		{
			conn = DBConnection.GetConnection();
			adapter = Connection.CreateDataAdapter();
			impLogArr = new ArrayList();
			impLog = new ImportLog();
		}

		public ImportExportAdapter(DBConnection conn)
		{
			this.conn	= conn;
			adapter		= this.conn.CreateDataAdapter();
			impLogArr	= new ArrayList();
			impLog		= new ImportLog();
		}

		#endregion

		#region ClassInfo

		public int ClassID
		{
			get{return 0;}
		}


		#endregion

		#region Fields
		private string fileName;
		private System.Data.Common.DbDataAdapter adapter;
		private ImportLog impLog;
		private ArrayList impLogArr;
		private DataTable tbl;
		private StringBuilder sbuildWHERE;


		#endregion

		#region Properties
		private DBConnection conn;
		private DBConnection Connection
		{
			get
			{
				if(conn==null)
					conn = DBConnection.GetConnection();
				return conn;
			}
		}

		private DbDataAdapterHelper dataAdapterHelper;
		private DbDataAdapterHelper DataAdapterHelper
		{
			get
			{
				if(this.dataAdapterHelper == null)
					this.dataAdapterHelper = new DbDataAdapterHelper();
				return dataAdapterHelper;
			}
		}
		#endregion

		#region Public Members

		public char Delimiter = '\"';
		public char Separator = ',';
		public string Eol = "\x0D\x0A";

		private string selectAll = "SELECT * FROM ";
		private string selectCount = "SELECT COUNT(*) FROM ";




		#endregion
		#region Adapter Implementation

		public DataSet Update(DataSet ds)
		{
			return null;
		}
		
		public DataTable GetItem(int itemID)
		{
			return null;
		}

		public DataSet CreateItem(DataSet ds)
		{
			return null;
		}

		public void Delete(int itemID)
		{}


		public bool DeleteServerFile(string fileName)
		{
			try
			{
				if(fileName == null && File.Exists(this.fileName))
					File.Delete(this.fileName);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public long GetServerFileSize(string fileName)
		{
			FileInfo fi = new FileInfo(GetTempFilePath(fileName));
			if(!fi.Exists)
				return 0;
			return fi.Length;
		}

		public byte[] DownloadFile(string fileName, int offset, int count)
		{
			FileStream fsSrc = new FileStream(GetTempFilePath(fileName), FileMode.Open); 

			byte[] buf = new byte[ Math.Min(count, fsSrc.Length - offset) ];

			fsSrc.Position = offset;
			fsSrc.Read(buf, 0, buf.Length);
			fsSrc.Close();

			return buf;
		}

		/// <summary>
		/// Creates a csv file from all the records in a table and returns the file name as a string
		/// </summary>
		/// <param name="TableName">Name of table whose records need to be exported as a .csv file</param>
		/// <returns>A temporary .csv file name, which has all the records from the table specified</returns>
		public string TableToServerFile(string TableName, int userID) // throws Exception
		{
			byte[] buf = TableToCsvByteArray(TableName, userID);
			if(buf == null)
				return null;

			string tempName = Path.GetTempFileName();
			FileStream fs = new FileStream(tempName, FileMode.Create, FileAccess.Write);
			fs.Write(buf, 0, buf.Length);
			fs.Close();
			buf = null;

			return tempName;
		}

		public string TableToServerFile(string TableName)
		{
			return TableToServerFile(TableName, 0);
		}
	
		public DataTable TableToDataTable(int classID)
		{
			ClassInfo classInfo = ClassFactory.GetClassInfo(classID);
			DataTable dt	= classInfo.DataTable;

			Connection.SetAdapterCommandsFromCommand(adapter, classInfo.SelectCommandText);
			DataAdapterHelper.FillDataTable(dt, adapter, Connection);
			return dt;
		}

		public DataTable TableToDataTable(string TableName)
		{
			return TableToDataTable(TableName, 0);
		}

		protected DataTable BodyToDataTable(string TableName, int userID)
		{
			// outlook - export body with files
			string con1 = " CT.EntryID = F.BodyID AND F.ItemID = I.ItemID AND F.Revision = I.Revision";
			string con2 = " CT.EntryID = A.BodyID AND A.ItemID = I.ItemID ";

			DataTable dt	= TableToDataTable(TableName, userID, con1, "tsFiles F");

			DataTable tnew	= TableToDataTable(TableName, userID, con2, "tsAttachments A");
			dt.Merge(tnew);

			return dt;
		}

		public DataTable TableToDataTable(string TableName, int userID)
		{
			if(TableName == "tsBodies")
			{
				return BodyToDataTable(TableName, userID);
			}
			else if(TableName == "tsMailAddresses" || TableName == "tsPhones" || TableName == "tsAddresses" || TableName == "tsTree")
			{
				// export ancestors tree
				return TableToDataTable(TableName, userID, "CT.ItemID = I.ItemID", null);
			}

			return TableToDataTable(TableName, userID, null, null);
		}

		public DataTable TableToDataTable(string TableName, int userID, string condition, string joinTable)
		{
			bool isBody = TableName == "tsBodies";
			DataTable tbl = new DataTable(TableName);

			DBCommand cmd = Connection.CreateDBCommand(selectAll + TableName);

			// if this flag is set to false
			// it means that superclass table doesn't
			// contain item id field and we 
			// can't control item for permissions right
			bool bItemIDExists = false;

			if(userID > 0)
			{
				StringBuilder queryBuild = new StringBuilder("SELECT ");

				// add only datatable columns to select query
				// if superclass table have item id then
				// bitItemIDExists flag set to true
				adapter.SelectCommand = cmd.Command;
				adapter.SelectCommand.Transaction = cmd.Command.Transaction;
				adapter.FillSchema(tbl, SchemaType.Source);

				if(!isBody)
				foreach(DataColumn dc in tbl.Columns)
				{
					if(dc.ColumnName == "ItemID")
						bItemIDExists = true;
					queryBuild.Append(" CT." + dc.ColumnName);
					queryBuild.Append(",");
				}
				else
					queryBuild.Append(" distinct ct.EntryID,");
				queryBuild.Remove(queryBuild.Length - 1, 1);

				queryBuild.Append(" FROM ");
				queryBuild.Append(TableName);
				queryBuild.Append(" CT");
				
				ISQLSelect sqlSel = ProviderFactory.CreateSQLSelect();
				sqlSel.AddSelect(queryBuild.ToString());
				
				if(!bItemIDExists && condition != null)
				{
					// no item id

					sqlSel.AddTable(joinTable);
					sqlSel.AddCondition(condition);
				}
				else 
				{
					if(condition != null)
						sqlSel.AddCondition(condition);

					sqlSel.AddInnerJoin(TableName + " CT", "tsItems I", "CT.ItemID = I.ItemID");
				}

				
				// adding inner join for tsClasses, using IsPrivate = false
				sqlSel.AddInnerJoin("tsClasses CL", "tsItems I", Connection.GetNormalizedCommandText(
					"CL.ClassID = I.ClassID AND CL.isPrivate = ?" , "@isPrivate"));

				sqlSel.AddCondition(" EXISTS \r\n\t\t\t\t\t(SELECT TT.AncestorID  FROM tsTree TT  WHERE TT.ItemID = I.ItemID AND TT.AncestorID = 1 ) ");

				if(isBody)
				{
					// outlook - export body with files operation
					sqlSel.AddCondition("ct.entryID = bb.EntryID");
					cmd.PermissionCheck(Connection.CurrentUserID, sqlSel, userID);

					cmd.CommandText = string.Format(
						"SELECT * FROM tsBodies bb WHERE EXISTS ({0})", cmd.CommandText);
				}
				else
					cmd.PermissionCheck(Connection.CurrentUserID, sqlSel, userID);
				
				cmd.AddParameter("@isPrivate", false);
			}
			
			adapter.SelectCommand = cmd.Command;
			adapter.SelectCommand.Transaction = cmd.Command.Transaction;
			DataAdapterHelper.FillDataTable(tbl, adapter, Connection);
			return tbl;
		}
		
        
		public Stream TableToStream(int classID)
		{
			DataTable dt	= TableToDataTable(classID);

			MemoryStream ms = new MemoryStream();
			dt.WriteXml(ms);
			ms.Position = 0;

			return ms;
		}

		public Stream TableToStream(string TableName)
		{
			DataTable dt	= TableToDataTable(TableName);

			MemoryStream ms = new MemoryStream();
			dt.WriteXml(ms);
			ms.Position = 0;

			return ms;
		}

		public XmlDocument TableToXmlDocument(int classID)
		{
			XmlDocument xd = new XmlDocument();
			xd.Load(TableToStream(classID));

			return xd;
		}

		public XmlDocument TableToXmlDocument(string TableName)
		{
			NameTable nt = new NameTable();
			XmlDocument xd = new XmlDocument(nt);
			xd.Load(TableToStream(TableName));
			// Set TableName for reimpot in table
			XmlAttribute xa = xd.CreateAttribute("TableName");
			xa.Value = TableName;
			xd.DocumentElement.SetAttributeNode(xa);
			return xd;
		}

		/// <summary>
		/// Creates a csv MemoryStream from all the records in a table and returns it as a byte array
		/// </summary>
		/// <param name="TableName">Name of the table whose records need to be exported as a .csv file</param>
		/// <returns>A csv file with all the records from the table specified</returns>
		public byte[] TableToCsvByteArray(string TableName)
		{
			return TableToCsvByteArray(TableName, 0);	// throws Exception
		}
		
		public byte[] TableToCsvByteArray(string TableName, int userID)
		{
			MemoryStream ms = (MemoryStream)TableToCsvStream(TableName, userID); // throws Exception
			if(ms == null)
				return null;

			byte[] bytes	= ms.ToArray();
			ms.Close();
			return bytes;
		}

		/// <summary>
		/// This method just re-registers already registered class with its old classID.
		/// New cached columns will be added, removed columns deleted.
		/// </summary>
		public void ReregisterClasses()
		{
			ClassBuilderAdapter cba = new ClassBuilderAdapter();
			DataSet ds1 = null;
			try
			{
				// just for fast obtaining
				ds1 = ClassFactory.GetClassInfo(Class.Class).DataSet;

				ds1.Merge(cba.Fill(ds1.Tables["tsClasses"]));
				ds1.Merge(cba.FillFields());

				DataTable dataTypes = cba.GetDataTypes();

				foreach(DataRow drClass in ds1.Tables["tsClasses"].Rows)
				{
					try
					{
						DataRow[] drFields = drClass.GetChildRows("tsClassFields");
						Connection.CreateTable(drClass, drFields, dataTypes);
						ClassFactory.RegisterClass(drClass, drFields);
					}
					catch
					{
					}
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				if(ds1 != null)
				{
					ds1.Clear();
					ds1.Dispose();
					ds1 = null;
				}

				if(cba != null)
				{
					cba.Dispose();
					cba = null;
				}
			}
		}

		/// <summary>
		/// Gets a csv Stream object that contains all the records in a table (TableName parameter)
		/// </summary>
		/// <param name="TableName">Name of the table whose records are to be exported</param>
		/// <param name="userID">id of user, for which export table will be filtered by permissions</param>
		/// <returns>A csv Stream object with all records from the specified table</returns>
		public Stream TableToCsvStream(string TableName, int userID)
		{
			System.Text.Encoding encode = new UTF8Encoding();
			byte chKav = encode.GetBytes("\"")[0];

			byte sepComma		= (byte)Separator;

			byte[] eol = encode.GetBytes(Eol);
			
			DataTable tbl	= TableToDataTable(TableName, userID);
			if(tbl.Rows.Count == 0)
				return null;
			
			string colNames	= GetColumnNames(tbl);

			MemoryStream st	= new MemoryStream();

			byte[] by		= encode.GetBytes(colNames);

			st.Write(by, 0, by.Length);
			st.Write(eol, 0, 2);

			// size of byte array data written
			int cnt;
			byte [] bufLength;

			foreach(DataRow dr in tbl.Rows)
			{
				for(int i=0; i < tbl.Columns.Count; i++)
				{
					if(i > 0)
						st.WriteByte(sepComma);

					if(tbl.Columns[i].DataType == Type.GetType("System.Byte[]"))
					{
						// if column type is binary image, write size of immage
						// and after that  - all bytes
						cnt = dr.IsNull(i) ? 0 : ((byte[])dr[i]).Length;

						// write size of array
						bufLength = new byte[4];
						for (int n = 0; n < 4; n ++)
							bufLength[n] = (byte) (cnt >> (8 * n));
						st.Write(bufLength, 0, 4);

						if(cnt > 0)
							st.Write((byte[])dr[i], 0, cnt);
					}
					else if(!dr.IsNull(i))
					{
						string sData	= dr[i].ToString();
						sData			= sData.Replace("\"", "\"\"");
						byte [] byData	= encode.GetBytes(sData);

						st.WriteByte(chKav);
						st.Write(byData, 0, byData.Length);
						st.WriteByte(chKav);
					}
				}
				st.Write(eol, 0, 2);
			}

			return st;
		}

		public XmlDataDocument TableToXmlDataDocument(int classID)
		{
			DataTable dt = TableToDataTable(classID);
			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
			XmlDataDocument xdd = new XmlDataDocument(ds);
			return xdd;
		}

		/// <summary>
		/// Takes the "Server" .csv file and imports all the records in a table (TableName)
		/// </summary>
		/// <param name="serverFileName">Name of the "Server" .csv file</param>
		/// <param name="TableName">Name of the table into which the records are to be imported</param>
		public void ToTable(string serverFileName, string TableName, bool ForceUpdate, bool ContinueUpdateOnError)
		{
			FileStream fs = new FileStream(GetTempFilePath(serverFileName), FileMode.Open);

			try
			{
				ToTable(fs, TableName, ForceUpdate, ContinueUpdateOnError);
			}
			finally
			{
				fs.Close();
			}
		}

		public void ToTable(byte[] bcsv, string TableName, bool ForceUpdate, bool ContinueUpdateOnError)
		{
			MemoryStream ms = new MemoryStream(bcsv);
			ToTable(ms, TableName, ForceUpdate, ContinueUpdateOnError);
			ms.Close();
			ms = null;
		}

		/// <summary>
		/// Reads a .csv file into a table with the schema of the specified database table
		/// </summary>
		/// <param name="filename">Name of the .csv file</param>
		/// <param name="TableName">Name of the database table</param>
		/// <returns>Table filled with the file records</returns>
		public DataTable ToDataTable(string filename, string TableName)
		{
			DataTable table = new DataTable(TableName);
			FileStream stream = null;

			try
			{
				string query	= selectAll + TableName;

				Connection.SetAdapterCommandsFromCommand(adapter, query);

				adapter.FillSchema(table, SchemaType.Mapped);

				stream = File.Open(GetTempFilePath(filename), FileMode.Open);
				ToDataTable(stream, TableName, table);

			}
			finally
			{
				if(stream != null)
					stream.Close();
			}

			return table;
		}

		/// <summary>
		/// Reads csv records into the schema table and returns the imported column names
		/// </summary>
		/// <param name="dt">Schema table created by ToDataTable() method</param>
		private string ToDataTable(Stream csv, string TableName, DataTable dt)
		{
			DataColumn[] pks = dt.PrimaryKey;
			ArrayList primaryKeys = new ArrayList();
			int i;

			for(i = 0; i < pks.Length; i ++)
				primaryKeys.Add(pks[i].ColumnName);
			
			// check if binary column exists
			bool binary = false;
			foreach(DataColumn dc in dt.Columns)
				if(dc.DataType == Type.GetType("System.Byte[]"))
				{
					binary = true;
					break;
				}

			BinaryFieldParser parser = new BinaryFieldParser(csv, binary, dt.Columns);

			parser.Delimiters = new string[] {","};
			parser.TrimWhiteSpace = true;

			ArrayList columnNames = new ArrayList();
			string colNames = "";
			string fld = "";
		
			// read header
			object[] firstFields = parser.ReadFields(true);
			string[] firstFieldString = new string[firstFields.Length];
			firstFields.CopyTo(firstFieldString, 0);

			for(i = 0; i < firstFieldString.Length; i ++)
			{
				if(dt.Columns[firstFieldString[i]] != null)
				{
					columnNames.Add(i);
					if(colNames.Length > 0)
						colNames += ",";
					colNames += firstFieldString[i];
				}
			}

			try
			{
				object[] fields = null;
				while (parser.EndOfData == false)
				{					
					fields		 = parser.ReadFields(false);
					DataRow row = dt.NewRow();
					for(i = 0; i < columnNames.Count; i ++)
					{
						string colName = firstFieldString[(int)columnNames[i]];
						try
						{
							if((int)columnNames[i] > fields.Length - 1)
								fld =  "";
							else
							{
								if(dt.Columns[colName].DataType == Type.GetType("System.Byte[]"))
								{
									// binary value
									if( fields[(int)columnNames[i]] == null )
										row[colName] = DBNull.Value;
									else 
										row[colName] = (byte[])fields[(int)columnNames[i]];
									// cannot convert binary to string
									continue;
								}
								else 
									fld = (string)fields[(int)columnNames[i]];
							}

							if(fld.ToLower() == "null" || fld.Trim() == "")
							{
								// if it's string then need to allow edit: replace with empty string
								if(dt.Columns[colName].DataType == typeof(string))
									row[colName] = "";
								else
									row[colName] = DBNull.Value;
							}
							else 
								row[colName] = fld;
						}
						catch(Exception ex)
						{
							if (row.Table.Columns[colName].DataType.Equals(System.Type.GetType("System.Byte")))
							{
								try
								{
									bool b = XmlConvert.ToBoolean(fld.ToLower());
									if(b)
										row[colName] = 1;
									else
										row[colName] = 0;
								}
								catch
								{
									row[colName] = XmlConvert.ToByte(fld);
								}
							}
							else if (row.Table.Columns[colName].DataType.Equals(System.Type.GetType("System.Boolean")))
								row[colName] = XmlConvert.ToBoolean(fld);
							else if (	row.Table.Columns[colName].DataType.Equals(System.Type.GetType("System.Decimal")) 
								||		row.Table.Columns[colName].DataType.Equals(System.Type.GetType("System.Single")))
								row[colName] = fld.Replace('.', ',');
							else
								throw ex;
						}
					}
				
					dt.Rows.Add(row);
				}
			}
			catch{ throw; }
			return colNames;
		}

		/// <summary>
		/// This method needs a schema table, then will create commands, and fill it with data
		/// </summary>
		/// <param name="csv">stream - data from importing</param>
		/// <param name="TableName">name of table</param>
		/// <param name="ForceUpdate">if TRUE - replace old record with new data in it, and throw no error</param>
		/// <param name="ContinueUpdateOnError">TRUE - if even one record has errors, throw error after commit other records</param>
		public void ToTable(Stream csv, string TableName, bool ForceUpdate, bool ContinueUpdateOnError)
		{
			DataTable dt			= new DataTable(TableName);
			DataTable accepted		= new DataTable(TableName);
			string query	= selectAll + TableName;
				
			// create adapter to save current table data to DB Table
			Connection.SetAdapterCommandsFromCommand(adapter, query);
			string hasError = "Update errors :";
			// fill schema for every new opened table
			// inside import - fill schemaTable
			adapter.FillSchema(dt, SchemaType.Mapped);
			adapter.FillSchema(accepted, SchemaType.Mapped);

			// prepare update query
			DataColumn[] pk = dt.PrimaryKey;
			ArrayList primaryKeys = new ArrayList();
			for(int i = 0; i < pk.Length; i ++)
				primaryKeys.Add(pk[i].ColumnName);
			
			GetUpdateCommand(dt, pk);

			adapter.ContinueUpdateOnError = ContinueUpdateOnError;

			string tableColumns = ToDataTable(csv, TableName, dt);

			// check forced update
			if(pk.Length > 0)
			{
				foreach(DataRow row in dt.Rows)
				{
					if(ForceUpdate)
					{
						// replace old record in ftom with new
						DBCommand dc = Connection.CreateDBCommand(selectCount + TableName + " " + sbuildWHERE.ToString());
					
						for(int i = 0; i < pk.Length; i ++)
						{
							dc.CommandText = Connection.GetNormalizedCommandText(dc.CommandText, "@PK" + i.ToString());
							dc.AddParameter("@PK" + i.ToString(), row[pk[i].ColumnName].GetType(), row[pk[i].ColumnName]);
						}
					
						int iRows = (int)dc.ExecuteScalar();
						if(iRows > 0)
						{
							row.AcceptChanges();
							row.SetModified();
						}
					}
				}
			}

			bool bErrors = false;
			
			// update rows and fill errors in accepted table
			string str = "Table " + dt.TableName + ": \n\r";
			int iLine = 0;
			
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				
				Connection.SetAdapterCommandsFromCommand(adapter, "SELECT " + tableColumns + " FROM " + TableName);
				adapter.ContinueUpdateOnError = ContinueUpdateOnError;
				DataAdapterHelper.UpdateDataTable(dt, adapter, Connection);
				
				Connection.Commit(this);
				Connection.Close(this);

				if(bErrors)
					throw new Exception(hasError);
			}
			catch(Exception ex)
			{
				Connection.Rollback(this);
				Connection.Close(this);

				if(dt.Rows != null)
				{
					foreach(DataRow dr in dt.Rows)
					{
						iLine++;
						if(dr.HasErrors == true)
						{
							str += "Error in line " + iLine.ToString() + dr.RowError + ";";
						}
					}
					throw new Exception(str);
				}
				throw ex;
			}
		}

		/// <summary>
		/// This method designed for CSV import from Outlook
		/// It accepts auto-generated columns, as "Title,FirstName,MiddleName,LastName" - outlook title
		/// </summary>
		public void ToClassTable(Stream csv, int ClassID)
		{
			string tableColumns		= CsvToClassTable(csv, ClassID);
			ClassInfo ci			= ClassFactory.GetClassInfo(ClassID);

			// create adapter to save current table data to DB Table
			Connection.SetAdapterCommandsFromCommand(adapter, "SELECT " + tableColumns + " from " + ci.TableName);
			DataAdapterHelper.UpdateDataTable(tbl, adapter, Connection);
		}

		/// <summary>
		/// Appends a block of an uploaded file to a temporary server file
		/// </summary>
		/// <param name="fileName">Name of the server file, null for the first block</param>
		/// <param name="offset">Position of the block in the file</param>
		/// <param name="buf">Block data</param>
		/// <returns>Name of the server file</returns>
		public string UploadFile(string fileName, long offset, byte[] buf)
		{
			int blocksize = buf.Length;

			if (blocksize > 0)
			{
				// first client message
				if(fileName == null)
				{
					// create local temporary file without name
					this.fileName	= Path.GetTempFileName();
					fileName		= this.fileName;
				}
				else
				{
					GetTempFilePath(fileName);
				}

				// open the file to write the block at its offset
				FileStream fsDest = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write); 

				if(fsDest.Length < offset)
				{
					throw new ArgumentException("Cannot write to offset specified: the file size is too small.");
				}

				// if writing offset less than length - overwrite file
				fsDest.Seek(offset, SeekOrigin.Begin);

				fsDest.Write(buf, 0, buf.Length);

				fsDest.Close();
			}

			return fileName;
		}

		public ImportLog ToClassTable(int classID, Stream csv)
		{
			DataTable tbl = CsvToOutlookTable(csv, classID);
			impLog.IDs	 = this.MakeIDArray(impLogArr);
			OutlookTable(classID, tbl, impLog);

			return impLog;
		}

		public void ToTable(XmlDocument doc)
		{
			DataTable TempTable = new DataTable();
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);

				Connection.SetAdapterCommandsFromCommand(adapter, selectAll + KnownTableName(doc.DocumentElement.GetAttribute("TableName")));
				adapter.FillSchema(TempTable, SchemaType.Mapped);
				TempTable.ReadXml(new StringReader(doc.InnerXml));

				DataAdapterHelper.UpdateDataTable(TempTable, adapter, Connection);

				Connection.Commit(this);
				Connection.Close(this);
			}
			catch(Exception ex)
			{
				Connection.Rollback(this);
				Connection.Close(this);

				string errorText = "";
				if(TempTable.Rows != null)
				{
					int iLine = 0;
					foreach(DataRow dr in TempTable.Rows)
					{
						iLine ++;
						if(dr.HasErrors == true)
						{
							errorText += "Error in line " + iLine.ToString() + dr.RowError + ";";
						}
					}
					throw new Exception(errorText);
				}
				else
				{
					throw ex;
				}
			}
		}

		public void ToTable(XmlDocument doc, bool ContinueUpdateOnError)
		{
			DataTable TempTable = new DataTable();
			bool committed = false;
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);

				Connection.SetAdapterCommandsFromCommand(adapter, selectAll + KnownTableName(doc.DocumentElement.GetAttribute("TableName")));
				adapter.FillSchema(TempTable, SchemaType.Mapped);
				TempTable.ReadXml(new StringReader(doc.InnerXml));

				adapter.ContinueUpdateOnError = ContinueUpdateOnError;
				DataAdapterHelper.UpdateDataTable(TempTable, adapter, Connection);

				Connection.Commit(this);
				committed = true;
				Connection.Close(this);
				//if TempTable has errors, send first error to client
				if(TempTable.HasErrors)
					throw new Exception("Import error: Data Store cannot accept some rows.");
			}
			catch(Exception ex)
			{
				string errorText = "";
				if(TempTable.Rows != null)
				{
					int iLine = 0;
					foreach(DataRow dr in TempTable.Rows)
					{
						iLine ++;
						if(dr.HasErrors == true)
						{
							errorText += "Error in line " + iLine.ToString() + " -> " + dr.RowError + ";";
						}
					}
					if(!committed)
					{
						Connection.Rollback(this);
						Connection.Close(this);
					}
					throw new Exception (errorText, ex);
				}
				else
				{
					if(!ContinueUpdateOnError)
					{
						Connection.Rollback(this);
						Connection.Close(this);
					}
					Connection.Rollback(this);
					Connection.Close(this);
					throw ex;
				}
			}
		}

		public void ToTable(XmlDataDocument doc)
		{
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				
				foreach(DataTable dt in doc.DataSet.Tables)
				{
					Connection.SetAdapterCommandsFromCommand(adapter, "SELECT " + GetColumnNames(dt) + " FROM " + dt.TableName);
					// reload data table into db
					DataAdapterHelper.UpdateDataTable(dt, adapter, Connection);
				}

				Connection.Commit(this);
				Connection.Close(this);
			}
			catch(Exception ex)
			{
				string error = ex.Message;

				foreach(DataTable dt in doc.DataSet.Tables)
				{
					if(dt.Rows != null)
					{
						int iLine = 0;
						foreach(DataRow dr in dt.Rows)
						{
							iLine ++;
							if(dr.HasErrors == true)
							{
								error += "Error in Table " + dt.TableName + "in row " + iLine.ToString() + " " + dr.RowError + ";";
							}
						}
					}
				}
				Connection.Rollback(this);
				Connection.Close(this);
				throw new Exception (error);
			}
		}

		public void ToTable(XmlDataDocument doc, bool ContinueUpdateOnError)
		{
			bool committed = false;
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
                
				foreach(DataTable dt in doc.DataSet.Tables)
				{
					Connection.SetAdapterCommandsFromCommand(adapter, "SELECT " + GetColumnNames(dt) + " FROM " + dt.TableName);
					adapter.ContinueUpdateOnError = ContinueUpdateOnError;
					DataAdapterHelper.UpdateDataTable(dt, adapter, Connection);
				}

				Connection.Commit(this);
				committed = true;
				Connection.Close(this);

				// if TempTable has errors, send first error to client
				if(doc.DataSet.HasErrors)
					throw new Exception("Import error: Data Store cannot accept some rows.");
			}
			catch(Exception ex)
			{
				string error = ex.Message;
				foreach(DataTable dt in doc.DataSet.Tables)
				{
					if(dt.Rows != null)
					{
						int iLine = 0;
						foreach(DataRow dr in dt.Rows)
						{
							iLine ++;
							if(dr.HasErrors == true)
							{
								error += "Error in Table " + dt.TableName + "in row " + iLine.ToString() + " " + dr.RowError + ";";
							}
						}
					}
				}
				if(!committed)
				{
					Connection.Rollback(this);
					Connection.Close(this);
				}
				throw new Exception (error, ex);
			}
		}

		/// <summary>
		/// Parses file string and adds rows to a temporary datatable,
		/// then it writes to database the data with item identifiers
		/// </summary>
		/// <param name="csv">Stream with .csv file from client</param>
		/// <param name="ParentID">parentID for new items in server</param>
		/// <returns>Array of new created ItemIDs</returns>
		public int[] ToItemTable(Stream csv, bool addItemID, int ParentID)
		{
			int[] ids = null;
			try
			{
				string tableColumns = CsvToClassTable(csv, 1);
				ClassInfo ci		= ClassFactory.GetClassInfo(1);
				if(addItemID)
				{
					ids = AddIds();
					tableColumns += ",ItemID";
				}
				tbl.Columns.Add("ParentID", Type.GetType("System.Int32"));
				tableColumns += ",ParentID";
				foreach(DataRow dr in tbl.Rows)
					dr["ParentID"] = ParentID;
				
				Connection.SetAdapterCommandsFromCommand(adapter, "SELECT " + tableColumns + " from " + ci.TableName);
				DataAdapterHelper.UpdateDataTable(tbl, adapter, Connection);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			
			return ids;
		}

		public int[] ToItemTable(Stream csv, bool addItemID)
		{
			int[] ids = null;
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);

				string tableColumns = CsvToClassTable(csv, 1);
				ClassInfo ci		= ClassFactory.GetClassInfo(1);
				if(addItemID)
				{
					ids = AddIds();
					tableColumns += ",ItemID";
				}

				Connection.SetAdapterCommandsFromCommand(adapter, "SELECT " + tableColumns + " from " + ci.TableName);
				DataAdapterHelper.UpdateDataTable(tbl, adapter, Connection);

				Connection.Commit(this);
				Connection.Close(this);
			}
			catch(Exception ex)
			{
				Connection.Rollback(this);
				Connection.Close(this);

				throw ex;
			}
			
			return ids;
		}


		private DBCommand GetUpdateCommand(DataTable dt, DataColumn[] pkdcs)
		{
			DataTable tmp = dt.Clone();

			// collect prmary key columns
			ArrayList primaryKeys = new ArrayList();
			for(int i = 0; i < pkdcs.Length; i ++)
				primaryKeys.Add(pkdcs[i].ColumnName);

			StringBuilder sb = new StringBuilder("UPDATE " + dt.TableName + " SET ");
			sbuildWHERE		 = new StringBuilder("WHERE ");

			foreach(DataColumn dc in tmp.Columns)
			{
				if(primaryKeys.Contains(dc.ColumnName))
					sbuildWHERE.Append(dc.ColumnName + "=?" + " AND ");
				else
					sb.Append(dc.ColumnName + "=?" + ", ");			
			}
			
			// remove the extra comma
			sbuildWHERE.Remove(sbuildWHERE.Length - 4, 4);
			sb.Remove(sb.Length - 2, 1);

			string queryString	= sb.ToString() + " " + sbuildWHERE.ToString();

			DBCommand cmd = Connection.CreateDBCommand(queryString);
			
			// store the parameters
			foreach(DataColumn dc in dt.Columns)
				if(!primaryKeys.Contains(dc.ColumnName))
				{
					cmd.CommandText = Connection.GetNormalizedCommandText(cmd.CommandText, "@p_" + dc.ColumnName);
					cmd.AddParameter("@p_" + dc.ColumnName, dc.DataType);
					
				}
			
			// store the parameters
			for(int i = 0; i < pkdcs.Length; i ++)
			{
				cmd.CommandText = Connection.GetNormalizedCommandText(cmd.CommandText, "@p_" + pkdcs[i].ColumnName);
				cmd.AddParameter("@p_" + pkdcs[i].ColumnName, pkdcs[i].DataType);
			}
			
			return cmd;
		}

		private string CsvToClassTable(Stream csv, int ClassID)
		{
			ClassInfo ci		= ClassFactory.GetClassInfo(ClassID);
			FieldCollection fc	= ci.ClassFields;
			string colNames		= "";

			tbl = new DataTable(ci.TableName);
			try
			{
				TextFieldParser objCSVParser		= new TextFieldParser(csv);
				objCSVParser.Delimiters = new string[] {","};

				string[] firstColumns	= objCSVParser.ReadFields();

				ArrayList columnNames	= new ArrayList();

				for(int i = 0; i < firstColumns.Length; i ++)
				{
					FieldInfo curFi = fc.GetFieldInfoByFriendlyName(firstColumns[i]);

					if(curFi != null)
					{
						tbl.Columns.Add(curFi.FieldName, curFi.GetDataType());
						columnNames.Add(i);
						colNames += curFi.FieldName + ',';
					}
				}

				string[] fields	= objCSVParser.ReadFields();

				while ( fields != null )
				{
					DataRow row = tbl.NewRow();
					for (int i=0; i < columnNames.Count; i++)
					{
						try
						{
							row[i] = fields[(int)columnNames[i]];
						}
						catch (Exception ex)
						{
							if(row.Table.Columns[i].DataType.Equals(System.Type.GetType("System.Boolean")))
							{
								try
								{
									row[i] = XmlConvert.ToBoolean(fields[(int)columnNames[i]]);
								}
								catch(Exception exx)
								{
									throw exx;
								}
							}
							else 
								throw ex;
						}
					}
					tbl.Rows.Add(row);
					fields	= objCSVParser.ReadFields();
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return colNames.Substring(0, colNames.Length - 1);
		}

		private IDPairLog[] MakeIDArray(ArrayList identifiers)
		{
			IDPairLog[] log;
			log = new IDPairLog[identifiers.Count];
			for(int i = 0; i < identifiers.Count; i ++)
			{
				log[i]		= (IDPairLog)identifiers[i];
			}
			identifiers.Clear();
			identifiers = null;
			return log;
		}

		private int[] AddIds()
		{
			tbl.Columns.Add("ItemID", Type.GetType("System.Int32"));
			int[] ids	= new int[tbl.Rows.Count];
			int i		= 0;
			foreach(DataRow dr in tbl.Rows)
			{
				ids[i] = Connection.GetNewItemID();
				dr["ItemID"] = ids[i];
				i++;
			}
			
			return ids;
		}

		private static string GetTempFilePath(string fileName)
		{
			string baseDir = Path.GetFullPath(Path.GetTempPath());
			if(!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseDir += Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(fileName);
			if(!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
				throw new UnauthorizedAccessException("The file is outside the temporary folder.");
			return fullPath;
		}

		/// <summary>
		/// The database's own name of the table named tableName (the connection must be open); a
		/// name that is no table of the database is refused.
		/// </summary>
		private string KnownTableName(string tableName)
		{
			foreach(DataRow dr in Connection.Connection.GetSchema("Tables").Rows)
			{
				if(string.Compare(Convert.ToString(dr["TABLE_NAME"]), tableName, true) == 0)
					return Convert.ToString(dr["TABLE_NAME"]);
			}
			throw new ArgumentException("Unknown table: " + tableName);
		}

		private string GetColumnNames(DataTable dt)
		{
			string ret = "";
			foreach(DataColumn dc in dt.Columns)
				ret += dc.ColumnName + ',';
			return ret.Substring(0, ret.Length - 1);
		}

		
		/// <summary>
		/// This method will use when someone sends .csv files
		/// </summary>
		/// <param name="memStream">.csv file which need to be imported in data source</param>
		/// <param name="classID">class ID of the data source class</param>
		/// <returns></returns>
		private DataTable CsvToOutlookTable(Stream memStream, int classID)
		{
			ArrayList colParserInfo	= new ArrayList();
			
			ClassInfo ci			= ClassFactory.GetClassInfo(classID);
			DataTable table			= new DataTable(ci.TableName);
			TextFieldParser objCSVParser		= new TextFieldParser(memStream);

			objCSVParser.Delimiters = new string[] {","};
            
			string[] specificA	= objCSVParser.ReadFields();

			string[] columnsA	= objCSVParser.ReadFields();

			IdType idT;// row option data
						
			for(int i = 0; i < specificA.Length; i ++)
			{
				FieldCollection fc	= ci.ClassFields;
				FieldInfo fi		= fc.GetFieldInfoByFriendlyName(specificA[i]);
				if(fi != null)
				{
					table.Columns.Add(fi.FieldName, fi.GetDataType());
					idT			= new IdType();
					idT.Id		= i;
					idT.ColType = fi.GetDataType();
					idT.sLength	= fi.FieldLength;

					colParserInfo.Add(idT);
				}
			}

			object[] objT	= new object[colParserInfo.Count];

			int iLine		= 0;

			while(columnsA != null)
			{
				IDPairLog impLogT	= new IDPairLog();
				impLogT.StrID		= iLine;

				DataRow row			= table.NewRow();
				
				for(int i = 0; i < colParserInfo.Count; i ++)
				{						
					if(columnsA.Length - 1  < ((IdType)colParserInfo[i]).Id)
						row[i]	= DBNull.Value;
					else
					{
						System.Type colDatatType	= ((IdType)colParserInfo[i]).ColType;
							
						if(colDatatType.Equals(typeof(String)) 
							&& columnsA[((IdType)colParserInfo[i]).Id].Length > Convert.ToInt32(((IdType)colParserInfo[i]).sLength))
							columnsA[((IdType)colParserInfo[i]).Id] = 
							columnsA[((IdType)colParserInfo[i]).Id].Substring(0, Convert.ToInt32(((IdType)colParserInfo[i]).sLength));
							
						objT[i]				= columnsA[((IdType)colParserInfo[i]).Id];
						
						try
						{
							row[i]				= objT[i];
						}
						catch
						{
							row[i] = DBNull.Value;
							impLogT.ConvertError = impLogT.ConvertError + " Error accept Value " + objT[i] + " to row " + row[i].ToString() + ", accepted Null";
						}
					}
				}

				iLine ++;
				table.Rows.Add(row);
				impLogArr.Add(impLogT);
				columnsA = objCSVParser.ReadFields();//read row's
			}

			return table;
		}

		public ImportLog OutlookTable(int classID, DataTable table, ImportLog impLog)
		{
			if(impLog.IDs.Length == 0)
			{
				impLog.IDs	= new IDPairLog[table.Rows.Count];
			}
			try
			{
				ClassInfo		ci = ClassFactory.GetClassInfo(classID);
				FieldCollection fc = ci.ClassFields;
				
				bool hasParent = false;
				bool hasClass = false;
				bool hasOwner = false;
				
				bool hasItemID = false;
				bool hasRevision = false;
				bool hasModified = false;
				bool hasCreated = false;
				bool hasEditor = false;


				foreach(DataColumn dc in new ArrayList(table.Columns))
				{
					if(dc.ColumnName == "ParentID")
						hasParent = true;
					if(dc.ColumnName == "ClassID")
						hasClass = true;
					if(dc.ColumnName == "OwnerID")
						hasOwner = true;
					if(dc.ColumnName == "ItemID")
						hasItemID = true;
					if(dc.ColumnName == "Revision")
						hasRevision = true;
					if(dc.ColumnName == "DateModified")
						hasModified = true;
					if(dc.ColumnName == "DateCreated")
						hasCreated = true;
					if(dc.ColumnName == "EditorID")
						hasEditor = true;

					if(!fc.Contains(dc.ColumnName))
						table.Columns.Remove(dc);
				}
				

				int i			= 0;

				if(ci.ClassID == 1)
				{
					if(!hasClass)
						throw new Exception("Import error: item Class definition does not exist in the system.");

					Type typeColInt = System.Type.GetType("System.Int32");
					
					if(!hasOwner)
					{
						DataColumn dc_OwnerID	= new DataColumn("OwnerID",		typeColInt);
						table.Columns.Add(dc_OwnerID);
					}
					
					if(!hasModified)
					{
						DataColumn dc_DateModified	= new DataColumn("DateModified",		System.Type.GetType("System.DateTime"));
						table.Columns.Add(dc_DateModified);
					}
					
					if(!hasRevision)
					{
						DataColumn dcItm_Revision		= new DataColumn("Revision",		typeColInt);
						table.Columns.Add(dcItm_Revision);
					}
					
					if(!hasItemID)
					{
						DataColumn dcItm_ItemID			= new DataColumn("ItemID",			typeColInt);
						table.Columns.Add(dcItm_ItemID);
					}
					
					if(!hasParent)
					{
						DataColumn dcItm_ParentID		= new DataColumn("ParentID",		typeColInt);
						table.Columns.Add(dcItm_ParentID);
					}
					foreach(DataRow dr in table.Rows)				// foreach parse table
					{
						if(dr["ItemID"] == DBNull.Value)			// if itemID column is NULL
						{
							dr["ItemID"]	= Connection.GetNewItemID();	// change to new one
							impLog.IDs[i].NewID = (int)dr["ItemID"];
						}
						else if((int)dr["ItemID"] <= 0)
						{
							impLog.IDs[i].StrID	= (int)dr["ItemID"];
							dr["ItemID"]	= Connection.GetNewItemID();
							impLog.IDs[i].NewID	= (int)dr["ItemID"];
						}
						else
						{
							impLog.IDs[i].StrID	= (int)dr["ItemID"];
							impLog.IDs[i].NewID	= (int)dr["ItemID"];
						}
						
						if(dr["DateModified"] == DBNull.Value)
							dr["DateModified"] = System.DateTime.Now;
						
						if(dr["OwnerID"] == DBNull.Value)
							dr["OwnerID"] = Connection.CurrentUserID;
						
						if(dr["Revision"] == DBNull.Value)
							dr["Revision"] = 1;
						
						if(dr["ParentID"] == DBNull.Value)
							dr["ParentID"] =1 ;
						
						i ++;
					}
				}
				else
				{
					Type typeColInt = System.Type.GetType("System.Int32");
                    
					if(!hasItemID)
					{
						DataColumn dcItm_ItemID	= new DataColumn("ItemID", typeColInt);
						table.Columns.Add(dcItm_ItemID);
					}
					if(!hasRevision)
					{
						DataColumn dcItm_Revision= new DataColumn("Revision", typeColInt);
						table.Columns.Add(dcItm_Revision);
					}
					if(!hasCreated)
					{
						DataColumn dcItm_Revision = new DataColumn("DateCreated", System.Type.GetType("System.DateTime"));
						table.Columns.Add(dcItm_Revision);
					}
					if(!hasEditor)
					{
						DataColumn dcItm_EditorID= new DataColumn("EditorID", typeColInt);
						table.Columns.Add(dcItm_EditorID);
					}
					
					foreach(DataRow dr in table.Rows)
					{
						//judging by firsts columns, error check
						if (dr["ItemID"] == System.DBNull.Value)
						{
							impLog.IDs[i].ConvertError = "Item id not exist";
							impLog.IDs[i].StrID		= i;
						}
						else
						{
							impLog.IDs[i].StrID		= ((int)dr["ItemID"]);
							impLog.IDs[i].NewID = (int)dr["ItemID"];
						}

						if(dr["Revision"] == DBNull.Value)
							dr["Revision"] = 1;

						if(dr["EditorID"] == DBNull.Value)
							dr["EditorID"] = Connection.CurrentUserID;

						if(dr["DateCreated"] == DBNull.Value)
							dr["DateCreated"] = System.DateTime.Now;
						i ++;
					}
				}

				string query	= "SELECT ";
				foreach(DataColumn dc in table.Columns)
					query		+= dc.ColumnName + ',';
				query			= query.Substring(0, query.Length - 1) + " ";
				query			+= "FROM " + ci.TableName + " WHERE ItemID = 0 ";

				DataTable dtt	= new DataTable();
				MemoryStream ms = new MemoryStream();
				
				table.WriteXmlSchema(ms);
				ms.Position = 0;
				dtt.ReadXmlSchema(ms);

				Connection.SetAdapterCommandsFromCommand(adapter, query); // create adapter to save current table data to DB Table
				
				i = 0;
				foreach(DataRow dr in table.Rows)
				{
					try
					{
						dtt.Rows.Clear();
						dtt.AcceptChanges();
						dtt.Rows.Add(dr.ItemArray);
						DataAdapterHelper.UpdateDataTable(dtt, adapter, Connection);
					}
					catch
					{
						impLog.IDs[i].AcceptError = "Error insert this row in DB";
					}
					i ++;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			return impLog;
		}
		// Declare a structure for row define
		public struct IdType
		{
			// serialized collection column
			public int Id;
			// column type
			public Type ColType;
			// column length;
			public string sLength;
		}

		#endregion

		public void Dispose()
		{
			if(adapter != null)
			{
				adapter.Dispose();
				adapter = null;
			}
		}

	}
}
