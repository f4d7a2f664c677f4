using System;
using System.Data;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;

namespace TeamServer.ClientAdapters
{
	public class FileAdapterStub : ItemAdapterStub, IFileAdapter
	{
        /// <summary>
        /// Interface type the forwarded calls are resolved against. This is this class's own field,
        /// apart from any _type in the base class.
        /// </summary>
        private Type _type;

        public FileAdapterStub(int classID) : base(classID)
        {
            _type = this.GetType().GetInterface("IFileAdapter");
        }

        #region IFileAdapter Members

        public System.Data.DataSet CreateItem(System.Data.DataSet dataset, string filename)
        {
            return (DataSet) Invoke(_type, "CreateItem", dataset, filename);
        }

        public System.Data.DataSet Update(System.Data.DataSet ds, string filename)
        {
            return (DataSet) Invoke(_type, "Update", ds, filename);
        }

        public string UploadFile(string filename, long offset, byte[] buffer)
        {
            return (string) Invoke(_type, "UploadFile", filename, offset, buffer);
        }

        /// <summary>
        /// The signature is built from the runtime types of the arguments, so filename and buffer
        /// must be non-null. The result starts as bodyID and is returned unchanged when neither
        /// branch below runs.
        /// </summary>
        public int UploadFile(int bodyID, string filename, long offset, byte[] buffer)
        {
            object[] parameters = new object[] { bodyID, filename, offset, buffer };
            Type[] types = new Type[] { bodyID.GetType(), filename.GetType(), offset.GetType(), buffer.GetType() };
            int result = bodyID;
            System.Reflection.MemberInfo method = _type.GetMethod("UploadFile", types);
            // When online with submission on, the server's returned ID overwrites parameters[0],
            // so a following local call works on the server's body. For example, bodyID 0 goes in,
            // the server returns 57, and the local call then receives 57.
            if(ClassFactory.Online && ClassFactory.OnlineSubmit)
            {
                result = (int)InvokeServer(_type, method, parameters, classID, true, ClassFactory.UseLocalData);
                parameters[0] = result;
            }
            // Runs after the server call when local data is in use, and its result replaces the
            // server's as the return value.
            if (ClassFactory.UseLocalData)
            {
                result = (int)InvokeLocal(_type, method, parameters, classID, true);
            }

            return result;
        }

        public int FlushFile(string filename, string tmp_filename, int parentID)
        {
            return (int) Invoke(_type, "FlushFile", filename, tmp_filename, parentID);
        }

        public int FlushFile(string filename, int bodyID, int parentID)
        {
            return (int) Invoke(_type, "FlushFile", filename, bodyID, parentID);            
        }

        public int FlushFile(int fileID, string tmp_filename)
        {
            return (int) Invoke(_type, "FlushFile", fileID, tmp_filename);
        }

        public int FlushFile(int fileID, int bodyID)
        {
            return (int) Invoke(_type, "FlushFile", fileID, bodyID);            
        }

        public void CancelFile(string tmp_filename)
        {
            Invoke(_type, "CancelFile", tmp_filename);
        }

        public void CancelFile(int bodyID)
        {
            Invoke(_type, "CancelFile", bodyID);
        }

        /// <summary>
        /// This overload and the three fileID-based overloads below always throw, whatever the
        /// arguments.
        /// </summary>
        public string PrepareDownload(int fileID, ref long fileSize)
        {
            throw new Exception("This method is disabled in the adapter. Use ClassFactory.DataAdapter(Class.File) instead.");
        }

        public string PrepareDownload(int fileID, int revision, ref long fileSize)
        {
            throw new Exception("This method is disabled in the adapter. Use ClassFactory.DataAdapter(Class.File) instead.");         
        }

        public byte[] DownloadFile(int fileID, long offset, int count, ref long fileSize)
        {
            throw new Exception("This method is disabled in the adapter. Use ClassFactory.DataAdapter(Class.File) instead.");            
        }

        public byte[] DownloadFile(int fileID, int revision, long offset, int count, ref long fileSize)
        {
            throw new Exception("This method is disabled in the adapter. Use ClassFactory.DataAdapter(Class.File) instead.");                        
        }

        public byte[] DownloadFile(string filename, long offset, int count)
        {
            return (byte[])Invoke(_type, "DownloadFile", filename, offset, count);
        }

        public long ResumeFile(string filename)
        {
            return (long)Invoke(_type, "ResumeFile", filename);
        }

        public System.Data.DataTable GetBody(int FileID, int RevisionID)
        {
            return (DataTable) Invoke(_type, "GetBody", FileID, RevisionID);
        }

        public void DeleteBody(int bodyID)
        {
            Invoke(_type, "DeleteBody", bodyID);
        }

        #endregion
    }
}
