using System;
using System.Xml;
using System.Data;
using System.IO;

namespace TeamServer.Interfaces
{
	/// <summary>
	/// Export and import of whole tables, plus chunked file transfer between client and server.
	/// </summary>
	public interface IImportExportAdapter : IGenericAdapter
	{
		///<summary>
		///	Converts a table with the specified table name into delimited CSV-like array of bytes.
		/// Returns null if the tabel doesn't exist.
		/// The client can use this method to export a whole table to a byte[] Object (e.g. Contacts, Groups, Classes, Args)
		/// This method will not work with User tables
		/// </summary>
		/// <param name="TableName"> The name of the table that we want to export</param>
		///<returns>
		/// The method returns the specified table as byte[] object, where columns are splitted by '\t' and elements by '\n'
		/// Rows are splitted with '\n'
		/// </returns>
		[TSServer]
		byte[]	TableToCsvByteArray(string TableName);

		/// <summary>
		/// Reads a window of count bytes starting at offset; a client fetches a large file by
		/// calling repeatedly with a rising offset.
		/// </summary>
		[TSServer]
		byte[]	DownloadFile(string fileName, int offset, int count);

		/// <summary>
		/// Converts a table with the specified table name into delimited CSV-like file
		/// and returns path to the file
		/// </summary>
		/// <param name="TableName"> The name of the table that we want to export</param>
		///<returns>
		/// The method returns the path to the file with a temporary name
		/// </returns>
		[TSServer]
		string	TableToServerFile(string TableName);
        ///<summary>
        ///	Converts a table with the specified table ClassID into a datatable
        ///</summary>

        [TSServer]
        DataTable TableToDataTable(int ClassID);

        /// <summary>
        /// Same as the ClassID overload, but the table is chosen by name.
        /// </summary>
        [TSServer]
        DataTable TableToDataTable(string TableName);

		/// <summary>
		/// Converts a table with the specified table name into delimited CSV-like file
		/// and returns path to the file
		/// </summary>
		/// <param name="TableName"> The name of the table that we want to export</param>
		///<returns>
		/// The method returns the path to the file with a temporary name
		/// </returns>
		[TSServer]
		string	TableToServerFile(string TableName, int userID);
		
		/// <summary>
		///	Converts a table with the specified class ID into xml document.
		///  The client can use this method to export a whole table to a xml object (e.g. Contacts, Groups, Classes, Args)
		/// </summary>
		///<param name="classID">The class of the table that we want to export</param>
		///<returns>
		/// The method returns instance of the System.Xml.XmlDocument class
		///</returns>
		[TSServer]
		XmlDocument	TableToXmlDocument(int classID);
		/// <summary>
		///	Converts a table with the specified table name into xml document.
		///  The client can use this method to export a whole table to a xml object (e.g. Contacts, Groups, Classes, Args)
		/// </summary>
		///<param name="TableName">The name of the table that we want to export</param>
		///<returns>
		/// The method returns instance of the System.Xml.XmlDocument class
		///</returns>
		[TSServer]
		XmlDocument	TableToXmlDocument(string TableName);

		/// <summary>
		///	Converts a table with the specified CLass ID into xml DataDocument.
		///  The client can use this method to export a whole table to a xml object (e.g. Contacts, Groups, Classes, Args)
		/// </summary>
		///<param name="classID">The class of the table that we want to export</param>
		///<returns>
		/// The method returns instance of the System.Xml.XmlDataDocument class
		///</returns>
		[TSServer]
		XmlDataDocument TableToXmlDataDocument(int classID);

		/// <summary>
		/// Writes buf at offset into the server file, so chunks must arrive with offsets that match
		/// the bytes already written. Returns the server file name to use for later chunks.
		/// </summary>
		[TSServer]
		string UploadFile(string fileName, long offset, byte[] buf);

		///<summary>
		///	Loads table from byte[] object with a specified table name.
		/// <param name="ForceUpdate"> if true, the table is cleared before loading </param>
		/// <param name="ContinueUpdateOnError"> if true, the update continues in the case if a row cannot be proceded, otherwise the transaction is roolbacked</param>
		/// The method expects that elements are separated by '\t' and rows are separated by '\n'
		///</summary>
		[TSServer]
		void ToTable(byte[] bcsv, string TableName, bool ForceUpdate, bool ContinueUpdateOnError);

        /// <summary>
        /// Imports a file already uploaded with UploadFile, so large tables need not travel as one
        /// byte array.
        /// </summary>
        [TSServer]
        void ToTable(string serverFileName, string TableName, bool ForceUpdate, bool ContinueUpdateOnError);

        /// <summary>
        /// Has no access attribute, so it is not marked for the server like its neighbours.
        /// </summary>
        DataTable ToDataTable(string filename, string TableName);

		/// <summary>
		/// Lets a resumed upload or download find where to continue.
		/// </summary>
		[TSServer]
		long GetServerFileSize(string fileName);

		[TSServer]
		bool DeleteServerFile(string fileName);

		/// <summary>
		/// impLog is passed in and returned, so one log can collect results across several calls.
		/// </summary>
		[TSServer]
		ImportLog OutlookTable(int classID, DataTable table, ImportLog impLog);

		[TSServer]
		ImportLog ToClassTable(int classID, Stream csv);

		/// <summary>
		/// Returns the IDs of the created rows. ParentID places the new items under that parent.
		/// </summary>
		[TSServer]
		int[]     ToItemTable(Stream csv, bool addItemID, int ParentID);
		[TSServer]
		int[]     ToItemTable(Stream csv, bool addItemID);

        /// <summary>
        /// Takes no arguments and acts on every class at once.
        /// </summary>
        [TSServer]
        void ReregisterClasses();

	}
}
