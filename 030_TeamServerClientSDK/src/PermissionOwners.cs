/*
 * Holds who has rights on one folder, as filled by GetPermissionOwners. Resolved groups and users
 * sit in lists parallel to their access and deny masks, and unmatched users go to externalUsers.
 * The raw owner table stays in usersInfo so OwnerInfo can query it by user ID.
 */
using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using System;
using System.Collections.Generic;
using TeamServer.Utils;
using System.Data;

namespace TeamServer.Client.SDK
{
	public class PermissionOwners
	{
		/// <summary>
		/// Raw owner rows with UserID, ClassID, AccessMask, DenyAccessMask and name and e-mail
		/// columns, which OwnerInfo reads.
		/// </summary>
		internal DataTable usersInfo;
		
		/// <summary>
		/// GetPermissionOwners adds to this list and its two mask lists together, so index i of
		/// each belongs to the same group.
		/// </summary>
		public List<TSUserGroup> userGroups;
		public List<TSPermissions> userGroupsAccessMasks;
		public List<TSPermissions> userGroupsDenyMasks;
		
		public List<TSUser> users;
		public List<Info> externalUsers;
		public List<TSPermissions> usersAccessMasks;
		public List<TSPermissions> usersDenyMasks;


		public DataTable OwnerInfoTable
		{
			get
			{
				// Clone copies only the schema, so callers get the column layout with no rows.
				return usersInfo.Clone();
			}
		}

		public Info OwnerInfo(int userID)
		{
			string searchExp = "UserID = " + userID;
			DataRow[] rows = usersInfo.Select(searchExp);
			// Only the first matching row is used; null means the ID is not in the table.
			if(rows.Length == 0)
				return null;

			Info acc = new Info();
			acc.AccountID = Functions.GetNotNullInt(rows[0]["AccountID"]);
			acc.AccountName = Functions.GetNotNullString(rows[0]["AccountName"]);
			acc.EMail = Functions.GetNotNullString(rows[0]["EAddress"]);
			acc.FullName = Functions.GetNotNullString(rows[0]["Title"]);
			// A space is added only after non-empty text, so Title "Dr", FirstName "A", LastName
			// "B" gives "Dr A B", and an empty title gives "A B".
			if(acc.FullName.Length > 0) acc.FullName += " ";
			acc.FullName += Functions.GetNotNullString(rows[0]["FirstName"]);
			if(acc.FullName.Length > 0) acc.FullName += " ";
			acc.FullName += Functions.GetNotNullString(rows[0]["LastName"]);
			acc.UserID = userID;
			acc.AccessMask = (TSPermissions) Convert.ToInt32(rows[0]["AccessMask"]);
			acc.DenyMask = (TSPermissions) Convert.ToInt32(rows[0]["DenyAccessMask"]);

			return acc;
		}

		internal PermissionOwners()
		{
			userGroups = new List<TSUserGroup>();
			users = new List<TSUser>();
			externalUsers = new List<Info>();
			userGroupsAccessMasks = new List<TSPermissions>();
			userGroupsDenyMasks = new List<TSPermissions>();
			usersAccessMasks = new List<TSPermissions>();
			usersDenyMasks = new List<TSPermissions>();
		}

		public class Info
		{
			public int AccountID;
			public string AccountName;
			public string EMail;
			public string FullName;
			public int UserID;
			public TSPermissions AccessMask;
			public TSPermissions DenyMask;
		}
	}
}
