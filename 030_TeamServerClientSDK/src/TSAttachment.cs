using System;
using TeamServer.Configuration;									
using System.Data;
using TeamServer.Classes;
using System.IO;
using TeamServer.Logger;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Wraps one attachment record, found by ID within the basic attachment structure that holds
	/// all of an item's attachments.
	/// </summary>
	public class TSAttachment
	{
		#region Members

		private TeamServer.Classes.TSAttachment			basic;
		private TSAttachmentsList						list;
		/// <summary>
		/// Updated by basic_AttachmentIDChanged when the record gets a new ID, so it stays valid
		/// after a save.
		/// </summary>
		private int										id;
		private string									fileName;
		/// <summary>
		/// Size and file name are read when the wrapper is built and again on Load, so they can lag
		/// behind the record.
		/// </summary>
		private int										size;

		#endregion

		#region Properties
		
		/// <summary>
		/// Gets or sets the custom application information associated with attachment.
		/// </summary>
		public string									CustomInfo					
		{
			get 
			{
				this.basic.MoveTo(this.id);
				return this.basic.CustomInfo;
			}
			set 
			{
				this.basic.MoveTo(this.id);
				this.basic.CustomInfo = value;
			}
		}

		/// <summary>
		/// Gets the owner item of this attachment.
		/// </summary>
		/// <exception cref="Exception">Thrown when list has not been initialized.</exception>
		public TSItem									Parent
		{
			get
			{
				if (this.list == null)
					throw new Exception("Attachments list is not initialized.");						
			
				return this.list.Parent;
			}
		}

		/// <summary>
		/// Gets the database ID of this attachment.
		/// </summary>
		public int										ID
		{
			get
			{
				return this.id;
			}
		}

		/// <summary>
		/// Gets the ID of item body which should contain this attachment, or 0 if not initialized.
		/// </summary>
		public int										BodyID
		{
			get
			{
				if (this.basic == null)
					return 0;

				return this.basic.BodyID;
			}
		}

		/// <summary>
		/// Gets the filename of the attachment on the disk.
		/// </summary>
		public string									FileName
		{
			get
			{
				return this.fileName;
			}
		}

		/// <summary>
		/// Gets the local path on the disk if attachment has been already downloaded. The Load() function downloads the
		/// attachment if it's not cached.
		/// </summary>
		public string									LocalPath
		{
			get
			{
				basic.MoveTo(id);
				string	path = basic.FullFileName;
						
				// A missing or deleted cached file triggers a download, and the path is read again
				// afterwards because Load can change it.
				if (path == null || !File.Exists(path))
					this.Load();

				return basic.FullFileName;
			}
		}

		/// <summary>
		/// Gets the size of the attachment in bytes.
		/// </summary>
		public int										Size
		{
			get
			{
				return this.size;
			}
		}

		/// <summary>
		/// Checks whether this attachment is deleted on the server.
		/// </summary>
		/// <returns>True if record doesn't exist or is deleted, otherwise false.</returns>
		public bool										IsDeleted
		{
			get
			{
				// MoveTo also changes the current row of the shared structure, so later reads of
				// basic depend on this call.
				if (basic.MoveTo(id) == false)
					return true;

				if (basic.CurrentRow.RowState == DataRowState.Deleted)
					return true;

				return false;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Internal contructor so it could not be created manually by client.
		/// </summary>
		internal TSAttachment(TSAttachmentsList list, TeamServer.Classes.TSAttachment basic, int id)
		{
			this.list	= list;
			
			this.basic	= basic;
						
			this.id		= id;

			// If the ID is not found, size stays 0 and the file name null without any error.
			this.readBasicInfo();

			// The handler remains attached for as long as basic lives, so basic keeps this wrapper
			// reachable.
			basic.AttachmentIDChanged += new TeamServer.Classes.TSAttachment.IDChanged(basic_AttachmentIDChanged);
		}

		/// <summary>
		/// Reads size and file name of the attachment.
		/// </summary>
		private bool							readBasicInfo		()
		{
			if (this.basic.MoveTo(this.id))
			{
				this.size		= this.basic.Size;
				this.fileName	= this.basic.FileName;

				return true;
			}

			return false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// <para>Creates and returns FileStream structure for local disk read operation.</para>
		/// <para>If attachment does not exist locally then it's downloaded before returning.</para>
		/// </summary>
		/// <returns>FileStream for reading the attachment.</returns>
		/// <exception cref="Exception">Thrown when basic structure is not initialized.</exception>
		public									FileStream					Read				()
		{
			if (this.basic == null)
				throw new Exception("Attachments structure is not initialized.");
			
			// Positions the shared structure on this attachment before LocalPath reads
			// FullFileName.
			this.basic.MoveTo(this.id);

			FileStream		stream	= new FileStream(this.LocalPath, FileMode.Open, FileAccess.Read);

			return stream;			
		}

		/// <summary>
		/// Writes stream data to the body of the attachment.
		/// </summary>
		/// <param name="s">Incoming stream for data to be added.</param>
		public									void						Write				(Stream		s	)
		{									
			// Reads in 4096-byte chunks until Read returns 0; the whole body is held in memory and
			// set once at the end.
			byte[] buffer  = new byte[4096];

			MemoryStream result = new MemoryStream();
			
			int len;
			
			do
			{
				len = s.Read(buffer, 0, buffer.Length);
							
				if (len <= 0)
				{
					byte[] data = result.ToArray();

					// Reached once per Write, on the end-of-stream pass, so an empty stream sets
					// an empty body.
					this.basic.SetBody(data);						
				}
				else
					result.Write(buffer, 0, len);
			}
			while (len > 0);

			result.Close();
			// Closes the caller's stream as well, so it cannot be used after Write.
			s.Close();
		}

		/// <summary>
		/// Loads the attachment if it doesn't already contain any body.
		/// </summary>
		/// <exception cref="Exception">Thrown when attachments structure has not been initialized.</exception>
		public									void						Load				(							)
		{
			if (this.basic == null)
				throw new Exception("Attachments structure is not initialized.");

			this.readBasicInfo();
			
			if (this.basic.MoveTo(this.id))
			{
				this.basic.DownloadBodyToTemp();
			}
			else
				throw new Exception("Attachment with given ID does not exist in this item.");
		}

		#endregion

		private void basic_AttachmentIDChanged(int oldID, int newID)
		{
			// Only reacts when the changed ID belongs to this attachment, because every attachment
			// on basic gets this event.
			if (id == oldID)
				id = newID;
		}

	}
}
