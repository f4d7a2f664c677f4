/*
 * Describes a folder for display in a list without loading the whole folder. A header is built
 * either from given values or from a DataRow whose columns vary: A_-prefixed columns win over
 * plain ones, and missing columns give defaults. The row constructor can replace the name and path
 * with the owner's full name. The Folder property and Load create the real TSFolder on demand
 * through createFolder. createFolder uses the type ClassFactory registers for folders, or TSFolder
 * itself if none is registered.
 */
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using System;
using System.Data;
using TeamServer.Logger;
using System.Reflection;
using TeamServer.Utils;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// TSFolderHeader contains info which can be displayed in the list.
	/// </summary>
	public class TSFolderHeader
	{
		int id;
		int classID;
		string name;
		DateTime dateModified;
		DateTime dateCreated;
		int parentID;
		int ownerID;
		int folderType;
		/// <summary>
		/// Starts empty so that FolderPath falls back to Name until an AccountPath column sets it.
		/// </summary>
		string folderPath = "";

		TSPermissions accessPermissions;
		TSPermissions allowPermissions;
		TSPermissions denyPermissions;
		TSPermissions effectivePermissions;

		TSFolder folder;

		/// <summary>
		/// Gets folder ID
		/// </summary>
		public int ID
		{
			get { return id; }
			internal set { id = value; }
		}
	
		/// <summary>
		/// Gets folder's class ID
		/// </summary>
		public int ClassID
		{
			// Always the folder class value, whatever row the header was built from.
			get { return (int)TeamServer.Configuration.Class.Folder; }
		}
	
		/// <summary>
		/// Name of the folder
		/// </summary>
		public string Name
		{
			get { return name; }
			internal set { name = value; }
		}
	
		/// <summary>
		/// Gets/Sets DateModified property of current folder.
		/// </summary>
		public DateTime DateModified
		{
			get { return dateModified; }
			internal set { dateModified = value; }
		}
	
		/// <summary>
		/// Gets/Sets DateCreated property.
		/// </summary>
		public DateTime DateCreated
		{
			get { return dateCreated; }
			internal set { dateCreated = value; }
		}
	
		/// <summary>
		/// Gets/Sets ParentID property.
		/// </summary>
		public int ParentID
		{
			get { return parentID; }
			internal set { parentID = value; }
		}
	
		/// <summary>
		/// Gets/Sets the ID of the folder owner.
		/// </summary>
		public int OwnerID
		{
			get { return ownerID; }
			internal set { ownerID = value; }
		}

		/// <summary>
		/// -1 when the row has no FolderType column; 0 for headers built from explicit values.
		/// </summary>
		public int FolderType{get{return folderType;}}

		public string FolderPath
		{ get{	if(string.IsNullOrEmpty(folderPath)) return this.Name; else return folderPath; }	}

		/// <summary>
		/// These masks are 0 when the row lacks the column, and always 0 for headers built from
		/// explicit values.
		/// </summary>
		public TSPermissions AccessPermissions{ get{ return this.accessPermissions; }	}
		public TSPermissions AllowPermissions{ get{ return this.allowPermissions; }	}
		public TSPermissions DenyPermissions{ get{ return this.denyPermissions; }	}
		public TSPermissions EffectivePermissions{ get{ return this.effectivePermissions; }	}

		/// <summary>
		/// Gets the folder object corresponding to this header.
		/// </summary>
		public TSFolder Folder
		{
			get
			{
				// Load(false) only creates the folder if needed and does not refresh one already
				// loaded.
				if(folder == null)
					return Load(false);
				return folder;
			}
		}
	
		/// <summary>
		/// Path, folder type and permission masks keep their defaults here, so FolderPath returns
		/// Name.
		/// </summary>
		internal TSFolderHeader(int id, string name, int parentID, int ownerID, DateTime dateCreated, DateTime dateModified)
		{
			this.id = id;
			this.name = name;
			this.parentID = parentID;
			this.ownerID = ownerID;
			this.dateCreated = dateCreated;
			this.dateModified = dateModified;
		}

		internal TSFolderHeader(DataRow fullRow)
		{
			// Rows with A_ columns use those; otherwise the plain column must exist, or the
			// indexer throws.
			ID			= fullRow.Table.Columns.Contains("A_ItemID") ? Convert.ToInt32(fullRow["A_ItemID"]):Convert.ToInt32(fullRow["ItemID"]);
			ParentID	= fullRow.Table.Columns.Contains("A_ParentID") ? Convert.ToInt32(fullRow["A_ParentID"]):Convert.ToInt32(fullRow["ParentID"]);
			Name		= fullRow.Table.Columns.Contains("A_Name") ? Convert.ToString(fullRow["A_Name"]):Convert.ToString(fullRow["Name"]);

			OwnerID		= fullRow.Table.Columns.Contains("A_OwnerID") ? Convert.ToInt32(fullRow["A_OwnerID"]) : Convert.ToInt32(fullRow["OwnerID"]);

			// A DBNull date is replaced by the current time. DateCreated tries C_DateCreated, then
			// DateCreated, then uses the current time if neither column exists.
			DateModified= fullRow.Table.Columns.Contains("A_DateModified") ? ( fullRow["A_DateModified"] is DBNull ? DateTime.Now : Convert.ToDateTime(fullRow["A_DateModified"])) : ( fullRow["DateModified"] is DBNull ? DateTime.Now : Convert.ToDateTime(fullRow["DateModified"]));
			DateCreated= fullRow.Table.Columns.Contains("C_DateCreated") ? ( fullRow["C_DateCreated"] is DBNull ? DateTime.Now : Convert.ToDateTime(fullRow["C_DateCreated"])) : ( fullRow.Table.Columns.Contains("DateCreated") ? ( fullRow["DateCreated"] is DBNull ? DateTime.Now : Convert.ToDateTime(fullRow["DateCreated"])) : DateTime.Now );

			folderType		= fullRow.Table.Columns.Contains("FolderType") ? Convert.ToInt32(fullRow["FolderType"]):(-1);
			folderPath		= fullRow.Table.Columns.Contains("AccountPath") ? Convert.ToString(fullRow["AccountPath"]):"";

			accessPermissions	= (TSPermissions) ( fullRow.Table.Columns.Contains("AccessMask") ? Convert.ToInt32(fullRow["AccessMask"]) : 0 );
			allowPermissions	= (TSPermissions) ( fullRow.Table.Columns.Contains("AllowPermission") ? Convert.ToInt32(fullRow["AllowPermission"]) : 0 );
			denyPermissions		= (TSPermissions) ( fullRow.Table.Columns.Contains("DenyPermission") ? Convert.ToInt32(fullRow["DenyPermission"]) : 0 );
			effectivePermissions = (TSPermissions)( fullRow.Table.Columns.Contains("EffectivePermission") ? Convert.ToInt32(fullRow["EffectivePermission"]) : 0 );

			// This reads the plain OwnerID column, not A_OwnerID, into a local that hides the
			// field.
			if(fullRow.Table.Columns.Contains("OwnerFullName") && fullRow.Table.Columns.Contains("OwnerID"))
			{
				string ownerName = Convert.ToString(fullRow["OwnerFullName"]);
				int ownerID = Convert.ToInt32(fullRow["OwnerID"]);
				if(!string.IsNullOrEmpty(ownerName))
				{
					// With OwnerID 42, OwnerFullName "Owner" and path "42\Docs", the "42" prefix
					// is cut, giving "Owner\Docs". If the path is only the name (as when there is
					// no AccountPath), it becomes "Owner".
					if(FolderPath.StartsWith(string.Format("{0}{1}", ownerID, '\\')))
						folderPath = ownerName + FolderPath.Substring(ownerID.ToString().Length);
					else if(string.Compare(FolderPath, Name, StringComparison.CurrentCultureIgnoreCase)==0)
						folderPath = ownerName;

					// The name is replaced by the owner's name whenever that name is non-empty,
					// even if the path was left unchanged.
					Name = ownerName;
				}
			}
		}
		
		
		/// <summary>
		/// Initialize actual folder.
		/// </summary>
		void initFolder()
		{
			// The folder ID is the only constructor argument passed to the created folder.
			folder = createFolder(new object[] { ID });
		}

		/// <summary>
		/// Creates a folder by assigned parameters.
		/// </summary>
		/// <param name="args">An array of objects that is passed to an instanciated folder.</param>
		/// <returns>A folder.</returns>
		protected internal static TSFolder createFolder(object[] args)
		{
			ClassInfo info = ClassFactory.GetClassInfo(Class.Folder);
			TypeAndAssembly ta = null;
			// Without class info or an SDK type, the fallback below is TSFolder from this
			// assembly.
			if(info != null)
				ta = info.SDKTypeAndAssembly;
			Assembly assembly = null;
			if(ta == null)
			{
				ta = new TypeAndAssembly(typeof(TSFolder).FullName + "," + Assembly.GetExecutingAssembly().FullName);
				assembly = Assembly.GetExecutingAssembly();
			}
			else
			{
				// A registered type is loaded from its named assembly, which must be loadable.
				assembly = Assembly.Load(ta.AssemblyName);
			}
			// NonPublic in the flags lets Activator use internal or private constructors; args
			// must match one of them, here a single ID.
			return (TSFolder)Activator.CreateInstance(assembly.GetType(ta.TypeName), BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic, null, args, null);
		}

		/// <summary>
		/// Loads actual folder info.
		/// </summary>
		/// <returns>Folder object.</returns>
		public TSFolder Load(bool forceLoad)
		{
			// The first call creates the folder without refreshing it; later calls refresh it only
			// when forceLoad is true and otherwise return the cached object.
			if(folder == null)
				initFolder();
			else if(forceLoad)
				folder.Refresh();

			return folder;
		}

		/// <summary>
		/// Performs converting of TSFolderHeader to string.
		/// </summary>
		/// <returns>A string that identify current object.</returns>
		public override string ToString()
		{
			// For ID 7 and name "Docs" this gives "[(7) Docs]".
			return "[("+ID+") "+Name+"]";
		}
	}
}
