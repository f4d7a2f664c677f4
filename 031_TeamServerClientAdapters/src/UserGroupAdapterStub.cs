/*
 * Exposes IUserGroupAdapter through a stub for a class ID chosen by the caller. InvokeMethod sends
 * every call to InvokeServer, with no local route, and passes whether the called method carries
 * TSSubmitAttribute, inherited ones included. The public methods forward by name through the
 * inherited Invoke and cast the result.
 */
using System;
using System.Data;
using System.Reflection;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;

namespace TeamServer.ClientAdapters
{
	public class UserGroupAdapterStub : GenericContainerAdapterStub, IUserGroupAdapter
	{
		private Type _type;

		public UserGroupAdapterStub(int classID) : base(classID)
		{
			_type = GetType().GetInterface("IUserGroupAdapter");
		}

		protected override object InvokeMethod(System.Type type, System.Reflection.MemberInfo method, object[] parameters)
		{
			return InvokeServer(type, method, parameters, classID, method.IsDefined(typeof(TSSubmitAttribute),true), false);
		}

		#region IUserGroupAdapter Members

		public DataTable GetUsers(int GroupID)
		{
			return (DataTable)Invoke(_type,"GetUsers",GroupID);
		}

		public void UpdateUsers(DataTable userInGroup)
		{
			Invoke(_type,"UpdateUsers", userInGroup);
		}

		public int UserCount(int GroupID)
		{
			// The (int) unboxing cast throws if the server call yields null.
			return (int)Invoke(_type,"UserCount", GroupID);
		}

		public int RemoveUserFromGroup(int GroupID, int UserID)
		{
			return (int)Invoke(_type,"RemoveUserFromGroup", GroupID, UserID);
		}

		public int RemoveUsersFromGroup(int GroupID, int[] UserIDs)
		{
			// The int[] is passed as one argument, not spread into the params array.
			return (int)Invoke(_type,"RemoveUsersFromGroup", GroupID, UserIDs);
		}

		public void AddUserToGroup(int GroupID, int UserID)
		{
			Invoke(_type,"AddUserToGroup", GroupID, UserID);
		}

		public void AddUsersToGroup(int GroupID, int[] usersIDs)
		{
			Invoke(_type,"AddUsersToGroup", GroupID, usersIDs);
		}
		#endregion
	}
}
