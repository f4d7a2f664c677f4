/*
 * Manages group membership on top of the container adapter: it lists, counts and updates a group's
 * users, and adds or removes one user or an array of users. Remove calls return an int; add calls
 * return nothing.
 */
using System.Data;
using TeamServer.Configuration;

namespace TeamServer.Interfaces
{
    public interface IUserGroupAdapter : IGenericContainerAdapter, IItemAdapter, IGenericAdapter
    {
        [TSServer]
        DataTable GetUsers(int GroupID);
        [TSServer]
        void UpdateUsers(DataTable userInGroup);
        [TSServer]
        int UserCount(int GroupID);
        [TSServer]
        int RemoveUserFromGroup(int GroupID, int UserID);
        [TSServer]
        int RemoveUsersFromGroup(int GroupID, int[] UserIDs);
        /// <summary>
        /// Takes GroupID before UserID, the reverse of IUserAdapter.AddUserToGroup, so a swapped
        /// call still compiles.
        /// </summary>
        [TSServer]
        void AddUserToGroup(int GroupID, int UserID);
        [TSServer]
        void AddUsersToGroup(int GroupID, int[] usersIDs);
    }
}
