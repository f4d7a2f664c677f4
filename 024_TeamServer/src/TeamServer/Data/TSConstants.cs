using TeamServer.Configuration;

namespace TeamServer.Data
{
	/// <summary>
	/// Table names under the names the data layer uses; the values are those of Configuration.Tables.
	/// </summary>
	public struct TSTableNames
	{
		public const string Items = Tables.ItemTable;
		public const string ACL = Tables.ACL;
		public const string Tree = Tables.Tree;
		public const string Users = Tables.User;
		public const string UserGroups = Tables.UserGroups;
		public const string UserInGroups = Tables.UserInGroups;
	}

	/// <summary>
	/// Class IDs (values of Configuration.Class) as int constants, for SQL text and int comparisons.
	/// </summary>
	public struct TSClassID
	{
		public const int Folder = (int)Class.Folder;
	}

	public struct _TSClassID
	{
		public const int File = (int)Class.File;
	}

	public struct TSObjectKind
	{
		public const int User = (int)Class.User;
		public const int UserGroup = (int)Class.UserGroup;
	}

	public struct ObjectTypes
	{
		public const int Person = (int)Class.Person;
	}

	public struct MetaBase
	{
		public const int UserType = (int)Class.User;
	}

	/// <summary>
	/// The system (root) account, which is the root folder 1.
	/// </summary>
	public struct FixedUser
	{
		public const int System = (int)DefaultIDs.RootFolder;
	}

	/// <summary>
	/// The fixed folder of the users (FolderType.Users).
	/// </summary>
	public struct SpecialIDs
	{
		public const int SystemUsers = (int)FolderType.Users;
	}

	/// <summary>
	/// tsUpdatedItems status values (Configuration.UpdatedItemStatus).
	/// </summary>
	public struct ItemStatus
	{
		public const int Deleted = (int)UpdatedItemStatus.Deleted;
		public const int New = (int)UpdatedItemStatus.New;
	}
}
