/*
 * Exposes IImportExportAdapter through a stub that forwards each call by name, with its arguments,
 * to the inherited Invoke and casts the result. InvokeMethod sends a call to InvokeServer while
 * ServerSide is true; otherwise it calls InvokeLocal when ClassFactory.UseLocalData is set, and
 * yields null if not. Both routes pass whether the method carries TSSubmitAttribute. LoadAdapter
 * and LoadLocalAdapter ignore their classID and ask ClassFactory for the ImportExport adapter,
 * remote or local. UploadFile is the only method that resolves its own method and calls
 * InvokeMethod directly.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Reflection;
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using TeamServer.Interfaces;


namespace TeamServer.ClientAdapters
{
	public class ImportExportAdapterStub : GenericAdapterStub,  IImportExportAdapter
	{
		private Type _type;
		/// <summary>
		/// No constructor parameter sets this, so switching to the client side means assigning the
		/// public field after construction.
		/// </summary>
		public bool ServerSide = true;
		public ImportExportAdapterStub () : base (-1)
		{
			_type = GetType().GetInterface("IImportExportAdapter");
		}

		protected override object InvokeMethod(System.Type type, System.Reflection.MemberInfo method, object[] parameters)
		{
			if (ServerSide)
			{
				return InvokeServer(type, method, parameters, classID, method.IsDefined(typeof(TSSubmitAttribute), true),false);
			}else{
				if (ClassFactory.UseLocalData)
					return InvokeLocal(type, method, parameters, classID, method.IsDefined(typeof(TSSubmitAttribute),true));
				else
					return null;
			}
		}


		/// <summary>
		/// The classID argument is unused; the remote adapter comes from ClassGUID.ImportExport in
		/// every case.
		/// </summary>
		protected override IGenericAdapter LoadAdapter(int classID)
		{
			
			return ClassFactory.GetRemoteDataAdapter(ClassGUID.ImportExport);
		}

		#region Члены IGenericAdapter

		/// <summary>
		/// Local counterpart of LoadAdapter, which also ignores classID.
		/// </summary>
		internal override IGenericAdapter LoadLocalAdapter(int classID)
		{
			return ClassFactory.GetLocalDataAdapter(ClassGUID.ImportExport);
		}

		#endregion
		#region IImportExportAdapter Members

		public DataTable ToDataTable(string filename, string TableName)
		{
			return (DataTable)Invoke(_type, "ToDataTable", filename, TableName);
		}

		public byte[] TableToCsvByteArray(string TableName)
		{
			return (byte[])Invoke(_type, "TableToCsvByteArray", TableName);
		}

		public byte[] DownloadFile(string fileName, int offset, int count)
		{
			return (byte[])Invoke(_type, "DownloadFile", fileName, offset, count);
		}

		public string TableToServerFile(string TableName)
		{
			return (string)Invoke(_type, "TableToServerFile", TableName);
		}

		public string TableToServerFile(string TableName, int userID)
		{
			return (string)Invoke(_type, "TableToServerFile", TableName, userID);
		}

		public DataTable TableToDataTable(int ClassID)
		{
			return (DataTable)Invoke(_type, "TableToDataTable", ClassID);
		}

		public DataTable TableToDataTable(string TableName)
		{
			return (DataTable)Invoke(_type, "TableToDataTable", TableName);
		}

		public XmlDocument TableToXmlDocument(int classID)
		{
			return (XmlDocument)Invoke(_type, "TableToXmlDocument", classID);
		}

		public XmlDocument TableToXmlDocument(string TableName)
		{
			return (XmlDocument)Invoke(_type, "TableToXmlDocument", TableName);
		}

		public XmlDataDocument TableToXmlDataDocument(int classID)
		{
			return (XmlDataDocument)Invoke(_type, "TableToXmlDataDocument", classID);
		}

		public string UploadFile(string fileName, long offset, byte[] buf)
		{
			// GetMethod with an exact parameter list (string, long, and the runtime type of buf)
			// picks this overload. buf.GetType() is byte[] for any buffer, and a null buf throws
			// NullReferenceException before any call is made.
			return (string) InvokeMethod(_type, _type.GetMethod("UploadFile", new Type[] {typeof(string), typeof(long), buf.GetType()}), new object[] {fileName, offset, buf});
		}

		public void ToTable(byte[] bcsv, string TableName, bool ForceUpdate, bool ContinueUpdateOnError)
		{
			Invoke(_type, "ToTable", bcsv, TableName, ForceUpdate, ContinueUpdateOnError);
		}

		public void ToTable(string serverFileName, string TableName, bool ForceUpdate, bool ContinueUpdateOnError)
		{
			Invoke(_type, "ToTable", serverFileName, TableName, ForceUpdate, ContinueUpdateOnError);
		}

		public long GetServerFileSize(string fileName)
		{
			// The unboxing casts here and in DeleteServerFile need the exact boxed type: a boxed
			// int cast to long would throw InvalidCastException.
			return (long)Invoke(_type, "GetServerFileSize", fileName);
		}

		public bool DeleteServerFile(string fileName)
		{
			return (bool)Invoke(_type, "DeleteServerFile", fileName);
		}

		public ImportLog OutlookTable(int classID, DataTable table, ImportLog impLog)
		{
			return (ImportLog)Invoke(_type, "OutlookTable", classID, table, impLog);
		}

		public ImportLog ToClassTable(int classID, System.IO.Stream csv)
		{
			return (ImportLog) Invoke(_type, "ToClassTable", classID, csv);
		}

		public int[] ToItemTable(Stream csv, bool addItemID, int ParentID)
		{
			return (int[]) Invoke(_type, "ToItemTable", csv, addItemID, ParentID);
		}

		public int[] ToItemTable(Stream csv, bool addItemID)
		{
			return (int[]) Invoke(_type, "ToItemTable", csv, addItemID);
		}


		#endregion

		public void ReregisterClasses()
		{
			Invoke(_type, "ReregisterClasses");
		}
	}
}
