/*
 * File adapter for the synchronizing client. It derives from SItemAdapter, so it inherits that
 * class's permission-check switch and its trigger selection by class ID. It also exposes the
 * IFileAdapter members for creating, uploading, flushing, cancelling and downloading file bodies.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TeamServer.Configuration;
using TeamServer.Interfaces;
using TeamServer.Classes;
using TeamServer.Data;


using TeamServer.Classes.Factory;
using TeamServer.DataAdapters;

namespace TeamServer.Client.DataSynchronization.SAdapters
{
    internal class SFileAdapter : SItemAdapter, IFileAdapter
    {
        #region Constructors

        /// <summary>
        /// Creates instance of FileAdapter.
        /// </summary>
        public SFileAdapter()
        {
        }

        /// <summary>
        /// Passes the connection to SItemAdapter, whose constructor turns permission checks off.
        /// </summary>
        public SFileAdapter(DBConnection conn) : base(conn)
        {
        }

        #endregion

        #region CreateItem

        public DataSet CreateItem(DataSet dataset, string filename)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public DataSet Update(DataSet ds, string filename)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region UploadFile

        public string UploadFile(string filename, long offset, byte[] buffer)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int UploadFile(int bodyID, string filename, long offset, byte[] buffer)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int FlushFile(string filename, string tmp_filename, int parentID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int FlushFile(string filename, int bodyID, int parentID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int FlushFile(int fileID, string tmp_filename)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int FlushFile(int fileID, int bodyID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CancelFile(string tmp_filename)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CancelFile(int bodyID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        #region Download

        public string PrepareDownload(int fileID, ref long filSize)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string PrepareDownload(int fileID, int revision, ref long fileSize)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #region DownloadFile

        public byte[] DownloadFile(string filename, long offset, int count)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public byte[] DownloadFile(int fileID, long offset, int count, ref long fileSize)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public byte[] DownloadFile(int fileID, int revision, long offset, int count, ref long fileSize)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public long ResumeFile(string filename)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public DataTable GetBody(int FileID, int RevisionID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DeleteBody(int bodyID)
        {
        }
        #endregion
    }

    #endregion

}
