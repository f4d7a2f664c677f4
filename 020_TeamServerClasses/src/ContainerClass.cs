using TeamServer.Configuration;

namespace TeamServer.Classes
{
	/// <summary>
	/// IDs of the built-in containers new items of a kind are placed in.
	/// </summary>
	public enum ContainerClass
	{
		Users = (int)FolderType.Users
	}
}
