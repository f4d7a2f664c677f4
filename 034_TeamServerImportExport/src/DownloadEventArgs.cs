using System;

namespace TeamServer.ImportExport{
	/// <summary>
	/// Delegate definition for supplying export/import progress data
	/// </summary>
	public delegate void DownloadEventHandler (object sender, DownloadEventArgs e);

	/// <summary>
	/// Event arguments supplying export/import data
	/// </summary>
	public class DownloadEventArgs : EventArgs{
		private string fileName;
		private int fileSize;
		private int downloadedSize;

		/// <summary>
		/// DownloadEventArgs constructor
		/// </summary>
		/// <param name="filename">File to be downloaded</param>
		/// <param name="filesize">Total file size</param>
		public DownloadEventArgs (string filename, int filesize){
			downloadedSize = 0;
			fileName = filename;
			fileSize = filesize;
		}
		/// <summary>
		/// Currently downloaded from file size.
		/// </summary>
		public int DownloadedSize{
			get{
				return downloadedSize;
			}
			internal set{
				downloadedSize = value;
			}
		}

		/// <summary>
		/// Name of the table being downloaded
		/// </summary>
		public string TableName{
			get{
				// TableName returns the name given to the constructor, which for uploads is the
				// local file path, not a table name.
				return fileName;
			}
		}

		/// <summary>
		/// TotalSize of the file being downloaded.
		/// </summary>
		public int TotalSize{
			get{
				return fileSize;
			}
		}
	}
}
