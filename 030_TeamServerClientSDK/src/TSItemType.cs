using TeamServer.Classes;
using TeamServer.Configuration;
using TeamServer.Utils;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Access permissions.
	/// </summary>
	public enum PermissionType
	{
		/// <summary>
		/// Numbers are not in declaration order: Access is 0 and Deny is 1.
		/// </summary>
		Deny      = 1,  // find Denied
		Access    = 0, // find Allowed
		Effective = 2,  // find Effective, i.e. combined Allowed minus Denied
		Allow     = Access,
	}

	/// <summary>
	/// Returns an int choice for a name clash, whereas ConflictEvent returns the item to keep.
	/// </summary>
	public delegate int NameConflictEvent(TSItem itemOld, TSItem itemNew);
	public delegate TSItem ConflictEvent(TSItem itemOld, TSItem itemNew);
}
