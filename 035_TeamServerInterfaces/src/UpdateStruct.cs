/*
 * Serializable holder for an item's revision, version numbers and length. CreateFromRow fills it
 * from a DataRow using the static column names, and UNSPECIFIED (-1) marks any value not set.
 */
using System;
using System.Data;

namespace TeamServer.Interfaces {
	[Serializable]
	public class UpdateStruct
	{
		static public string UPDATE_ID_COLUMN = "ItemID";
		static public string REVISION_COLUMN = "Revision";
		/// <summary>
		/// Column "Version" fills VersionBefore, while "VersionAfter" fills Version.
		/// </summary>
		static public string VERSION_BEFORE_COLUMN = "Version";
		static public string VERSION_COLUMN = "VersionAfter";
		static public string SUBVERSION_COLUMN = "SubVersion";
		static public string LENGTH_COLUMN = "Length";
		static public int UNSPECIFIED = -1;
		

		public int ItemID;
		public int Revision;
		public int VersionBefore;
		public int Version;
		public string SubVersion;
		public int Length;
		public string VersionString
		{
			get
			{
				// For example, Version 3 with SubVersion "1" gives "3.1", while a default instance
				// gives "-1.".
				return string.Format("{0}.{1}", Version, SubVersion);

			}
		}
		
		/// <summary>
		/// All numbers start at -1 and SubVersion starts as "".
		/// </summary>
		public UpdateStruct() : this(UNSPECIFIED, UNSPECIFIED) 
		{
		}

		public UpdateStruct(int itemID, int revision) : this(itemID, revision,
			UNSPECIFIED, UNSPECIFIED, "", UNSPECIFIED)
		{
		}

		public UpdateStruct(
			int itemID,
			int revision,
			int versionBefore,
			int version,
			string subVersion,
			int length)
		{
			ItemID = itemID;
			Revision = revision;
			VersionBefore = versionBefore;
			Version = version;
			SubVersion = subVersion;
			Length = length;
		}

		/// <summary>
		/// Each column is read on its own. A value that fails the cast, such as DBNull or a long,
		/// is swallowed by the catch and leaves that member at -1 or "". A column missing from the
		/// row makes the indexer throw outside the try, so that error reaches the caller.
		/// </summary>
		static public UpdateStruct CreateFromRow(System.Data.DataRow row)
		{
			UpdateStruct vers = new UpdateStruct();

			if(row[UPDATE_ID_COLUMN] != null)
			{
				try
				{
					vers.ItemID = (int)row[UPDATE_ID_COLUMN];
				}
				catch
				{
				}
			}
			
			if(row[REVISION_COLUMN] != null)
			{
				try
				{
					vers.Revision = (int)row[REVISION_COLUMN];
				}
				catch
				{
				}
			}
			
			if(row[VERSION_BEFORE_COLUMN] != null)
			{
				try
				{
					vers.VersionBefore = (int)row[VERSION_BEFORE_COLUMN];
				}
				catch
				{
				}
			}
			
			if(row[VERSION_COLUMN] != null)
			{
				try
				{
					vers.Version = (int)row[VERSION_COLUMN];
				}
				catch
				{
				}
			}
				
			if(row[SUBVERSION_COLUMN] != null)
			{
				try
				{
					vers.SubVersion = (string)row[SUBVERSION_COLUMN];
				}
				catch
				{
				}
			}

			if(row[LENGTH_COLUMN] != null)
			{
				try
				{
					vers.Length = (int)row[LENGTH_COLUMN];
				}
				catch
				{
				}
			}
				
			return vers;
		}
	}
}
