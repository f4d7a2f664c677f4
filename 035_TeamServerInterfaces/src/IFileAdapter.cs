/*
 * File operations added to the item adapter. Content moves in chunks: each UploadFile call writes
 * a buffer at an offset, and FlushFile or CancelFile then finish or drop the upload. A transfer is
 * named either by a temporary file name or by a body ID. Downloads use PrepareDownload and then
 * DownloadFile reads of count bytes from an offset, with the size returned through ref parameters.
 */
using System.Data;

namespace TeamServer.Interfaces
{
	#region Generic interface
	/// <summary>
	/// File adapter interface.
	/// </summary>
	public interface IFileAdapter : IItemAdapter
	{
		//this ones should be overrided because of filename parametr
		[TSSubmit]
		DataSet			CreateItem(DataSet dataset, string filename);
		[TSSubmit]
		DataSet			Update(DataSet ds, string filename);

		//Upload/download operations
		[TSSubmit]
		string			UploadFile(string filename, long offset, byte[] buffer);
		/// <summary>
		/// The string overload returns a string and this one an int, matching the tmp_filename and
		/// bodyID forms that FlushFile and CancelFile accept.
		/// </summary>
		[TSSubmit]
		int				UploadFile(int bodyID, string filename, long offset, byte[] buffer);

		/// <summary>
		/// The first two overloads take a parentID and return an int; the last two act on an
		/// existing fileID instead.
		/// </summary>
		[TSSubmit]
		int				FlushFile(string filename, string tmp_filename, int parentID);
		[TSSubmit]
		int				FlushFile(string filename, int bodyID, int parentID);
		[TSSubmit]
		int				FlushFile(int fileID, string tmp_filename);
		[TSSubmit]
		int				FlushFile(int fileID, int bodyID);

		[TSSubmit]
		void			CancelFile(string tmp_filename);
		[TSSubmit]
		void			CancelFile(int bodyID);

		/// <summary>
		/// The file size comes back through the ref argument, not the return value.
		/// </summary>
		[TSGet]
		string			PrepareDownload(int fileID, ref long filSize);
		[TSGet]
		string			PrepareDownload(int fileID, int revision, ref long fileSize);

		[TSGet]
		byte[]			DownloadFile(string filename, long offset, int count);
		/// <summary>
		/// Reading by fileID also reports the total size through fileSize, and the next overload
		/// adds a revision.
		/// </summary>
		[TSGet]
		byte[]			DownloadFile(int fileID, long offset, int count, ref long fileSize);
		[TSGet]
		byte[]			DownloadFile(int fileID, int revision, long offset, int count, ref long fileSize);
		[TSServer]
		long			ResumeFile(string filename); //returns offset for resuming download of file

		//body management
		[TSGet]
		DataTable		GetBody(int FileID, int RevisionID);
		[TSSubmit]
		void			DeleteBody(int bodyID);
	}
	#endregion
}
