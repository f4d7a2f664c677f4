/*
 * Defines user and item permission calls that perform no work: AddPermissions, DeletePermissions
 * and UpdatePermissions return 0, and GetPermissions returns TSPermissions.None for any arguments.
 */
namespace TeamServer.Classes
{
    public class TSPermission
    {
		public TSPermission()
		{
		}

		public int AddPermissions(int userID, int itemID, TeamServer.Configuration.TSPermissions accessMask)
		{
			return 0;
		}

		public int DeletePermissions(int userID, int itemID)
		{
			return 0;
		}

		public TeamServer.Configuration.TSPermissions GetPermissions(int userID, int itemID)
		{
			return TeamServer.Configuration.TSPermissions.None;
		}

		public int UpdatePermissions(int userID, int itemID, TeamServer.Configuration.TSPermissions accessMask)
		{
			return 0;
		}
    }
}
