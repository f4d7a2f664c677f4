using System;
using System.IO;
using TeamServer.Classes;
using TeamServer.Configuration;
using GenericClasses = TeamServer.Classes;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Represents a Teamserver file class
	/// </summary>
	public class TSFile : TSItem
	{
		protected GenericClasses.TSFile GenItem
		{
			get
			{
				// This returns null when the wrapped item is not a file item, so every file member
				// then throws "File is not initialized."
				if(base.GenItem != null && base.GenItem is GenericClasses.TSFile)
					return (GenericClasses.TSFile)base.GenItem;
				else
					return null;
			}
		}

		/// <summary>
		/// File's name
		/// </summary>
		public override string Name
		{
			get
			{
				if(GenItem == null)
					throw new Exception("File is not initialized.");
				return GenItem.ItemName;
			}
			set
			{
				if(GenItem == null)
					throw new Exception("File is not initialized.");
				GenItem.ItemName = value;
			}
		}

		/// <summary>
		/// File's name in storage
		/// </summary>
		public string FileName
		{
			get
			{
				if(GenItem == null)
					throw new Exception("File is not initialized.");
				return GenItem.FileName;
			}
		}

		/// <summary>
		/// File's extension
		/// </summary>
		public string FileExtension
		{
			get
			{
				if(GenItem == null)
					throw new Exception("File is not initialized.");
				return GenItem.FileExtention;
			}
		}

		
		
		/// <summary>
		/// Header constructor
		/// </summary>
		/// <param name="header"></param>
        protected internal TSFile(TSItemHeader header)
            : this(header, UNSPECIFIED)
		{}

        protected internal TSFile(TSItemHeader header, int revision)
            : base(header, revision)
		{}


		/// <summary>
		/// Generic item constructor
		/// </summary>
		/// <param name="genItem">CGenericItem to be used.</param>
		protected internal TSFile(GenericClasses.TSItem GenItem) : base(GenItem)
		{}

		/// <summary>
		/// New File constructor
		/// </summary>
		/// <param name="fileName">the filepath of the file to be added</param>
		/// <param name="header">the header for this entry, represents the parent, id, and name.</param>
		internal TSFile(string fileName, TSItemHeader header) : this(new FileInfo(fileName), 4, header)
		{}

		/// <summary>
		/// New File constructor
		/// </summary>
		/// <param name="file">FileInfo object representing a file.</param>
		/// <param name="header">the header for this entry, represents the parent, id, and name.</param>
		internal TSFile(FileInfo file, TSItemHeader header) :this(file, 4, header)
		{}

		/// <summary>
		/// New File constructor
		/// </summary>
		/// <param name="fileName">File name</param>
		/// <param name="header">the header for this entry, represents the parent, id, and name.</param>
		internal TSFile(string fileName, int classID, TSItemHeader header) : this(new FileInfo(fileName), classID, header)
		{}

		/// <summary>
		/// New File constructor
		/// </summary>
		/// <param name="file">File</param>
		/// <param name="header">the header for this entry, represents the parent, id, and name.</param>
		internal TSFile(FileInfo file, int classID, TSItemHeader header) : base(file.Name, classID, header)
		{
			// The base constructor has already created the in-memory item named after the file.
			// The body is attached afterwards, and a missing file throws FileNotFoundException at
			// that point.
			this.SetFile(file);
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~TSFile()
		{
			// Dispose does not suppress finalization, so this runs even after an explicit Dispose.
			Dispose();
		}

		#region methods

		/// <summary>
		/// Sets the file to be used with the item
		/// </summary>
		/// <param name="filename">full path of the file</param>
		public void SetFile(string filename)
		{
			SetFile(new FileInfo(filename));
		}
			
		/// <summary>
		/// Sets the file to be used with the item
		/// </summary>
		/// <param name="file">the file object to use</param>
		public void SetFile(FileInfo file)
		{	
			// Existence is checked only at call time. The file must still be readable when SetBody
			// uses its full path.
			if(!file.Exists)	
				throw new FileNotFoundException();

			if(GenItem == null)	
				throw new Exception("File is not initialized.");
             
            GenItem.SetBody(file.FullName);		
        }
		
		/// <summary>
		/// Reads file from the back-end
		/// </summary>
		/// <returns>Readable stream</returns>
		public FileStream Read()
		{
			if(GenItem == null)	
				throw new Exception("File is not initialized.");

			// The stream from the generic item is passed to the caller unchanged.
			return GenItem.Read();
		}

		/// <summary>
		/// Writes backend file to an output stream
		/// </summary>
		/// <param name="fileName">output stream</param>
		public void Write(string fileName, Stream s)
		{
			if(GenItem == null)	
				throw new Exception("File is not initialized.");
			
			// The given file name is passed through as it stands, whatever the stored file name
			// is.
			GenItem.Write(fileName, s);
		}

		/// <summary>
		/// Writes backend file to an output stream
		/// </summary>
		/// <param name="s">output stream</param>
		public void Write(Stream s)
		{
			if(GenItem == null)	
				throw new Exception("File is not initialized.");
			// This overload needs the stored file name, so it fails for a null or empty FileName.
			if(GenItem.FileName == null || GenItem.FileName.Length == 0)
				throw new Exception("Filename is not set.");

			GenItem.Write(GenItem.FileName, s);
		}

		/// <summary>
		/// Cleans the object
		/// </summary>
		public void Dispose()
		{
			// This disposes the generic item shared with the base wrapper. Other wrappers built
			// from it by Clone hold the same object.
			if(GenItem != null)
				GenItem.Dispose();
		}
		#endregion
	}
}
