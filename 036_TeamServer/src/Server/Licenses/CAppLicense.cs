using System;
using System.Data;
using System.Collections;

namespace TeamServer.Server.Licenses
{
	public class CAppLicense:License
	{
		public override LicenseTypeEnum Type
		{
			get{ return LicenseTypeEnum.AccAppL; }
		}

		public override LicenseModeTypeEnum ModeType
		{
			get{ 
				// Per-connection licences are reported as Trial, so checkAssigns skips resizing
				// them and the mode checks reject them.
				if (base.ModeType==LicenseModeTypeEnum.PerConnection) return LicenseModeTypeEnum.Trial;
				return base.ModeType; 
			}
		}

		public virtual int DefaultDeviceCount
		{
			get{ 
				if( licRow["DefaultDeviceCount"] is DBNull)
					return 0;
				return Convert.ToInt32(licRow["DefaultDeviceCount"]); 
			}
			set
			{
				licRow["DefaultDeviceCount"] = value;
			}
		}
		
		public CAppLicense(DataSet ds):base(ds)
		{
		}

		#region AssignedTo

		/// <summary>
		/// Returns information about assignments to a "User", ordered by "LastAccess"
		/// (null if userID is not valid)
		/// </summary>
		/// <param name="userID">User ID</param>
		public AssignmentInformation [] AssignedToUser(int userID)
		{
			if( ModeType != LicenseModeTypeEnum.PerUser && ModeType !=LicenseModeTypeEnum.PerUserDevice)
				return null;

			// Sorted by LastAccess descending, so recently used seats come first; seats never
			// accessed sort last.
			DataRow []rows = licAssignTable.Select( string.Format("{0} = {1}", "UserID", userID), string.Format( "{0} DESC", "LastAccess") );
			
			// Null stands for both "wrong mode" and "no assignments"; callers cannot tell them
			// apart.
			if( rows == null || rows.Length == 0 )
				return null;

			return AssignmentInformation.GetFromRows( rows );
		}

		/// <summary>
		/// Returns information about assignments to a "Device", ordered by "LastAccess"
		/// (null if devGuid is not valid)
		/// </summary>
		/// <param name="devGuid">Device GUID</param>
		public AssignmentInformation [] AssignedToDevice(string devGuid)
		{
			if( ModeType != LicenseModeTypeEnum.PerDevice && ModeType != LicenseModeTypeEnum.PerUserDevice)
				return null;

			// Single quotes are doubled so the GUID text stays one string literal in the filter;
			// null matches an empty string.
			DataRow []rows = licAssignTable.Select( string.Format("{0} = '{1}'", "DevGUID", (devGuid ?? "").Replace("'", "''")), string.Format( "{0} DESC", "LastAccess") );
			
			if( rows == null || rows.Length == 0 )
				return null;

			return AssignmentInformation.GetFromRows( rows );
		}

		/// <summary>
		/// Returns information about the assignment to a "User" on a device, in device &amp; user mode
		/// </summary>
		/// <param name="userID">User ID</param>
		/// <param name="devGuid">Device GUID</param>
		public AssignmentInformation AssignedToUserDevice(int userID, string devGuid)
		{
			if( ModeType != LicenseModeTypeEnum.PerUserDevice )
				return null;

			DataRow []rows = licAssignTable.Select( 
				string.Format("{0} = {1} AND {2} = '{3}'", "UserID", userID, "DevGUID", (devGuid ?? "").Replace("'", "''")),
				string.Format( "{0} DESC", "LastAccess") );
			
			if( rows == null || rows.Length == 0 )
				return null;

			// Only the most recently accessed match is returned when several rows exist.
			return new AssignmentInformation( rows[0] );
		}

		/// <summary>
		/// Returns information about assignments to a "UserGroup", ordered by "LastAccess"
		/// (null if userGroupID is not valid)
		/// </summary>
		/// <param name="userGroupID">User group ID</param>
		/// <returns>Array of assignments, null if there are none</returns>
		public AssignmentInformation[] AssignedToUserGroup( int userGroupID)
		{
			if( ModeType != LicenseModeTypeEnum.PerUser && ModeType !=LicenseModeTypeEnum.PerUserDevice)
				return null;

			DataRow []rows = licAssignTable.Select( string.Format("{0} = {1}", "UserGroupID", userGroupID), string.Format( "{0} DESC", "LastAccess") );
			
			if( rows == null || rows.Length == 0 )
				return null;

			return AssignmentInformation.GetFromRows( rows );
		}

		/// <summary>
		/// Returns information about license assignment for a specific user that
		/// was given access to a license through a user group
		/// </summary>
		/// <param name="userID">The user id</param>
		/// <param name="userGroupID">The user group id</param>
		public AssignmentInformation[] AssignedToUserInGroup( int userID, int userGroupID)
		{
			if( ModeType != LicenseModeTypeEnum.PerUser && ModeType !=LicenseModeTypeEnum.PerUserDevice)
				return null;

			DataRow []rows = null;
			// Group ID 0 selects the user's seats that belong to no group.
			if( userGroupID != 0 )
				rows = licAssignTable.Select( string.Format("{0} = {1} AND {2} = {3}", "UserGroupID", userGroupID, "UserID", userID), string.Format( "{0} DESC", "LastAccess") );
			else
				rows = licAssignTable.Select( string.Format("{0} IS NULL AND {1} = {2}", "UserGroupID", "UserID", userID), string.Format( "{0} DESC", "LastAccess") );
			
			if( rows == null || rows.Length == 0 )
				return null;

			return AssignmentInformation.GetFromRows( rows );
		}

		#endregion

		#region AddAssign

		/// <summary>
		/// Assign a user to the earliest free license
		/// </summary>
		/// <param name="userID">User ID</param>
		/// <returns>The new assignment, null if no licenses are free</returns>
		public AssignmentInformation AddUserAssignment(int userID)
		{
			AssignmentInformation []asgns = AddUserAssignments(userID, 1);
			if( asgns != null && asgns.Length == 1 )
				return asgns[0];
			return null;
		}

		/// <summary>
		/// Adds assignments to a user
		/// </summary>
		/// <param name="userID">-</param>
		/// <param name="count">-</param>
		/// <returns>Array of new assignments, null if no licenses are free</returns>
		public AssignmentInformation[] AddUserAssignments(int userID, int count)
		{
			ArrayList newAssigns = new ArrayList();
			// Stops early when seats run out, so the array may be shorter than count.
			for( int i=0; i<count; i++)
			{
				AssignmentInformation assign = GetFreeAssign( );
				if( assign == null )
					break;
				assign.AssignToUser(userID);
				newAssigns.Add( assign );
			}

			if( newAssigns.Count == 0 )
				return null;
			
			AssignmentInformation []arr = new AssignmentInformation[ newAssigns.Count ];
			newAssigns.CopyTo(arr);
			return arr;
		}

		/// <summary>
		/// Sets a user assignment to a user group
		/// </summary>
		/// <param name="userID">User ID</param>
		/// <param name="userGroupID">User group ID</param>
		/// <param name="count">Number of assignments</param>
		public AssignmentInformation[] AddUserAssignments(int userID, int userGroupID, int count)
		{
			ArrayList newAssigns = new ArrayList();
			for( int i=0; i<count; i++)
			{
				// Takes seats already reserved for the group, or ungrouped seats when the group ID
				// is 0.
				AssignmentInformation assign = GetFreeUserGroupAssign( userGroupID );
				if( assign == null )
					break;
				assign.AssignToUser(userID);
				newAssigns.Add( assign );
			}

			if( newAssigns.Count == 0 )
				return null;
			
			AssignmentInformation []arr = new AssignmentInformation[ newAssigns.Count ];
			newAssigns.CopyTo(arr);
			return arr;
		}

		/// <summary>
		/// Sets a user group assignment
		/// </summary>
		/// <param name="userGroupID">User group ID</param>
		/// <param name="count">Number of assignments</param>
		public AssignmentInformation[] AddUserGroupAssignments(int userGroupID, int count)
		{
			ArrayList newAssigns = new ArrayList();
			for( int i=0; i<count; i++)
			{
				AssignmentInformation assign = GetFreeAssign( );
				if( assign == null )
					break;
				assign.AssignToUserGroup(userGroupID);
				newAssigns.Add( assign );
			}
			
			if( newAssigns.Count == 0 )
				return null;
			
			AssignmentInformation []arr = new AssignmentInformation[ newAssigns.Count ];
			newAssigns.CopyTo(arr);
			return arr;
		}

		/// <summary>
		/// Sets a user group assignment to another user group
		/// </summary>
		/// <param name="userGroupID">User group ID</param>
		/// <param name="parentUserGroupID">Parent user group ID</param>
		/// <param name="count">Number of assignments</param>
		public AssignmentInformation[] AddUserGroupAssignments(int userGroupID, int parentUserGroupID, int count)
		{
			ArrayList newAssigns = new ArrayList();
			for( int i=0; i<count; i++)
			{
				AssignmentInformation assign = GetFreeUserGroupAssign( parentUserGroupID );
				if( assign == null )
					break;
				assign.AssignToUserGroup(userGroupID);
				newAssigns.Add( assign );
			}

			if( newAssigns.Count == 0 )
				return null;
			
			AssignmentInformation []arr = new AssignmentInformation[ newAssigns.Count ];
			newAssigns.CopyTo(arr);
			return arr;
		}
		#endregion
	
		#region Remove
		/// <summary>
		/// Removes a user assignment from the license
		/// </summary>
		/// <param name="assignmentID">Assignment ID</param>
		public void RemoveUserAssignment( int assignmentID )
		{
			if(licAssignTable == null)
				return;

			DataRow []nstRows = licAssignTable.Select(string.Format("{0} = {1}", "EntryID", assignmentID) );
			
			if( nstRows==null || nstRows.Length==0 )
				return;

			// Only the user is cleared; any device or group on the row is kept.
			nstRows[0]["UserID"] = DBNull.Value;
			nstRows[0]["LastAccess"] = DBNull.Value;
		}

		/// <summary>
		/// Removes a device assignment from the license
		/// </summary>
		/// <param name="assignmentID">Assignment ID</param>
		public void RemoveDeviceAssignment( int assignmentID )
		{
			if(licAssignTable == null)
				return;

			DataRow []nstRows = licAssignTable.Select(string.Format("{0} = {1}", "EntryID", assignmentID) );
			
			if( nstRows==null || nstRows.Length==0 )
				return;

			nstRows[0]["DevGUID"] = DBNull.Value;
			nstRows[0]["LastAccess"] = DBNull.Value;
		}

		/// <summary>
		/// Removes all assignments to a user
		/// </summary>
		/// <param name="userID">User ID</param>
		public void RemoveAllUserAssignments(int userID)
		{
			if(licAssignTable == null)
				return;

			DataRow []nstRows = licAssignTable.Select(string.Format("{0} = {1}", "UserID", userID) );
			
			if( nstRows==null || nstRows.Length==0 )
				return;

			foreach( DataRow row in nstRows)
			{
				// The device is cleared too, unlike RemoveUserAssignment.
				row["UserID"] = DBNull.Value;
				row["DevGUID"] = DBNull.Value;
				row["LastAccess"] = DBNull.Value;
			}
		}

		/// <summary>
		/// Removes all assignments to a device
		/// </summary>
		/// <param name="guid">Device GUID</param>
		public void RemoveAllDeviceAssignments(Guid guid)
		{
			if(licAssignTable == null)
				return;

			// Guid formats as "D", e.g. "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx", so stored DevGUID
			// values must compare equal in that form.
			DataRow []nstRows = licAssignTable.Select(string.Format("{0} = '{1}'", "DevGUID", guid) );
			
			if( nstRows==null || nstRows.Length==0 )
				return;

			foreach( DataRow row in nstRows)
			{
				row["DevGUID"] = DBNull.Value;
				row["LastAccess"] = DBNull.Value;
			}
		}

		/// <summary>
		/// Sets a user assignment record to a new value. If the number
		/// specified is less than the current number, assignment will be removed
		/// If the number is greater than the current assignments, new assignments
		/// will be created. Device assignment is left intact
		/// </summary>
		/// <param name="userID">-</param>
		/// <param name="count">-</param>
		/// <returns>The user's assignments after the change</returns>
		public AssignmentInformation[] SetUserAssignments(int userID, int count)
		{
			if( count < 0 )
				throw new Exception("Assignment count may not be negative.");

			AssignmentInformation []asgns = AssignedToUser( userID );

			int curCount = 0;
			if( asgns != null )
				curCount = asgns.Length;

			//Less assignments
			if( curCount > count )
			{
				// Only seats with no device are freed, so fewer than curCount-count may go; e.g. 3
				// to 1 with two device-bound seats frees one.
				for(int i=curCount-count, k=0; i>0 && k<asgns.Length; k++)
				{
					if( asgns[k].DevGuid == Guid.Empty)
					{	asgns[k].RemoveFromUser();	i--; }
				}
			}
			else if( curCount < count )
			{
				// Depends on free seats being available; the returned array shows what was
				// actually reached.
				AddUserAssignments( userID, count - curCount);
			}
			
			return AssignedToUser( userID );
		}

		/// <summary>
		/// Sets a user group assignment record to a new value. If the number
		/// specified is less than the current number, assignment will be removed
		/// If the number is greater than the current assignments, new assignments
		/// will be created. 
		/// </summary>
		/// <param name="userGroupID">-</param>
		/// <param name="count">-</param>
		/// <returns>The user group's assignments after the change</returns>
		public AssignmentInformation[] SetUserGroupAssignments(int userGroupID, int count)
		{
			if( count < 0 )
				throw new Exception("Assignment count may not be negative.");

			AssignmentInformation []asgns = AssignedToUserGroup( userGroupID );

			int curCount = 0;
			if( asgns != null )
				curCount = asgns.Length;
			
			//Less assignments
			if( curCount > count )
			{
				for(int i=curCount-count, k=0; i>0 && k<asgns.Length; k++)
				{
					// Seats already handed to a user or device stay with the group.
					if( asgns[k].DevGuid == Guid.Empty && asgns[k].UserID == 0)
					{	asgns[k].RemoveFromUserGroup();	i--; }
				}
			}
			else if( curCount < count )
			{
				AddUserGroupAssignments( userGroupID, count - curCount);
			}

			return AssignedToUserGroup( userGroupID );
		}

		/// <summary>
		/// Sets a user group assignment record to a new value. If the number
		/// specified is less than the current number, assignment will be removed
		/// If the number is greater than the current assignments, new assignments
		/// will be created. 
		/// </summary>
		/// <param name="userGroupID">-</param>
		/// <param name="parentUserGroupID">-</param>
		/// <param name="count">-</param>
		/// <returns>The user group's assignments after the change</returns>
		public AssignmentInformation[] SetUserGroupAssignments(int userGroupID, int parentUserGroupID, int count)
		{
			if( count < 0 )
				throw new Exception("Assignment count may not be negative.");

			AssignmentInformation []asgns = AssignedToUserGroup( userGroupID );

			int curCount = 0;
			if( asgns != null )
				curCount = asgns.Length;
			
			//Less assignments
			if( curCount > count )
			{
				for(int i=curCount-count, k=0; i>0 && k<asgns.Length; k++)
				{
					if( asgns[k].DevGuid == Guid.Empty && asgns[k].UserID == 0 )
					{	asgns[k].RemoveFromUserGroup();	i--; }
				}
			}
			else if( curCount < count )
			{
				AddUserGroupAssignments( userGroupID, parentUserGroupID, count - curCount);
			}

			return AssignedToUserGroup( userGroupID );
		}

		/// <summary>
		/// Sets a specific user's assignment record to a new value. If the number
		/// specified is less than the current number, assignment will be removed
		/// If the number is greater than the current assignments, new assignments
		/// will be created.
		/// </summary>
		/// <param name="userID">-</param>
		/// <param name="userGroupID">-</param>
		/// <param name="count">-</param>
		/// <returns>The user's assignments in the group after the change</returns>
		public AssignmentInformation[] SetUserAssignments(int userID, int userGroupID, int count)
		{
			if( count < 0 )
				throw new Exception("Assignment count may not be negative.");

			AssignmentInformation []asgns = AssignedToUserInGroup( userID, userGroupID );

			int curCount = 0;
			if( asgns != null )
				curCount = asgns.Length;
			
			//Less assignments
			if( curCount > count )
			{
				for(int i=curCount-count, k=0; i>0 && k<asgns.Length; k++)
				{
					if( asgns[k].DevGuid == Guid.Empty)
					{	asgns[k].RemoveFromUser();	i--; }
				}
			}
			else if( curCount < count )
			{
				AddUserAssignments( userID, userGroupID, count - curCount);
			}

			return AssignedToUserInGroup( userID, userGroupID );
		}
		#endregion
	
		#region GetFreeAssign

		/// <summary>
		/// Get a free assignment
		/// </summary>
		/// <returns>Assignment guaranteed to be free</returns>
		public AssignmentInformation GetFreeAssign( int userID )
		{
			string condition = "";
			if( ModeType == LicenseModeTypeEnum.PerUserDevice)
				condition = string.Format("{0} = {1} AND {2} is NULL", "UserID", userID, "DevGUID");
			else 
				return null;

			DataRow []rows = licAssignTable.Select(condition);

			if(rows==null || rows.Length==0 )
				return null;
			else
			{
				return new AssignmentInformation(rows[0]);
			}
		}
	
		/// <summary>
		/// Get a free assignment
		/// </summary>
		/// <returns>Assignment guaranteed to be free</returns>
		public AssignmentInformation GetFreeAssign( )
		{
			string condition ="";
			if( ModeType == LicenseModeTypeEnum.PerUser )
				condition = string.Format("{0} is NULL AND {1} is NULL", "UserID", "UserGroupID");
			else if( ModeType == LicenseModeTypeEnum.PerDevice )
				condition = string.Format("{0} is NULL", "DevGUID");
			else 
				condition = string.Format("{0} is NULL AND {1} is NULL AND {2} is NULL", "UserID", "DevGUID", "UserGroupID");

			DataRow []rows = licAssignTable.Select(condition);

			// The first matching row in table order is chosen, not the oldest by access time.
			if(rows==null || rows.Length==0 )
				return null;
			else
			{
				return new AssignmentInformation(rows[0]);
			}
		}
		
		/// <summary>
		/// Get a free assignment that can be assigned to a user group
		/// </summary>
		/// <returns>Assignment guaranteed to be free</returns>
		public AssignmentInformation GetFreeUserGroupAssign( int userGroupID )
		{
			string condition ="";
			if( ModeType == LicenseModeTypeEnum.PerUser)
			{
				if( userGroupID == 0)
					condition = string.Format("{0} is NULL AND {1} IS NULL", "UserID", "UserGroupID");
				else
					condition = string.Format("{0} is NULL AND {1} = {2}", "UserID", "UserGroupID", userGroupID);
			}
			else if( ModeType == LicenseModeTypeEnum.PerDevice )
				return null;
			else
			{
				if( userGroupID == 0)
					condition = string.Format("{0} is NULL AND {1} is NULL AND {2} IS NULL", "UserID", "DevGUID", "UserGroupID");
				else
					condition = string.Format("{0} is NULL AND {1} is NULL AND {2} = {3}", "UserID", "DevGUID", "UserGroupID", userGroupID);
			}

			DataRow []rows = licAssignTable.Select(condition);

			if(rows==null || rows.Length==0 )
				return null;
			else
			{
				return new AssignmentInformation(rows[0]);
			}
		}
		#endregion
	}
}
