using System;
using System.Collections;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Summary description for TSUsersInGroupList.
	/// </summary>
	public class TSUsersInGroupList : TSUsersList
	{
		/// <summary>
		/// The parent must be a TSUserGroup. Handlers are attached to static account events and to
		/// the owning account until the group is deleted (Detach).
		/// </summary>
		public TSUsersInGroupList(object parent):
			base(parent)
		{
            TSAccount.UserCreated += new TSAccount.EventUserCreatedHandler(TSAccount_UserCreated);
            TSAccount.UserDeleted += new TSAccount.EventUserDeletedHandler(TSAccount_UserDeleted);
			TSAccount acc = ((TSUserGroup)parent).Parent;
			acc.UserAdded		+= new TSAccount.EventUserAddedHandler(acc_UserAdded);
			acc.UserRemoved		+= new TSAccount.EventUserRemovedHandler(acc_UserRemoved);
		}

		/// <summary>
		/// Stops following the account events, for a deleted group, whose ID can no longer be read.
		/// </summary>
		internal void Detach()
		{
			TSAccount.UserCreated -= new TSAccount.EventUserCreatedHandler(TSAccount_UserCreated);
			TSAccount.UserDeleted -= new TSAccount.EventUserDeletedHandler(TSAccount_UserDeleted);
			Parent.Parent.UserAdded -= new TSAccount.EventUserAddedHandler(acc_UserAdded);
			Parent.Parent.UserRemoved -= new TSAccount.EventUserRemovedHandler(acc_UserRemoved);
		}
        
        private void TSAccount_UserCreated(TSUser user, ArrayList groups) 
        {

            // Adds a newly created user only when the creation's group list contains this group's
            // ID.
            if (groups.IndexOf(Parent.ID) >= 0)
            {
                AddToList(user);
            }
        }

        private void TSAccount_UserDeleted(TSUser user)
        {
            int i = IndexOf(user);
            if (i != -1)
            {
                // Removes from the local list only; the group itself is not changed.
                List.RemoveAt(i);
            }
        }

		private void acc_UserAdded(TSUser user, TSUserGroup userGroup)
		{
			// Changes addressed to this very group are skipped, as this list already handles them
			// through its own Add and Remove.
			if (Parent.ID == userGroup.ID)
				return;

			if (Parent.Type == TSUserGroup.GroupTypesEnum.Users)
				Add(user);
		}

		private void acc_UserRemoved(TSUser user, TSUserGroup userGroup)
		{
			if (Parent.ID == userGroup.ID)
				return;

			// Checks the type of the changed group, whereas the add handler checks the type of
			// this group.
			if (userGroup.Type == TSUserGroup.GroupTypesEnum.Users)
				Remove(user);
		}

		/// <summary>
		/// Gets the parent of this list, i. e. the group the collection contains users of.
		/// </summary>
		public TSUserGroup Parent
		{
			get	{return (TSUserGroup)base.parent;}
		}

		public int IndexOf(TSUser user)
		{
			// A null user is reported as not found rather than raising an error.
			if (user == null)
				return -1;
			return IndexOf(user.ID);
		}

		/// <summary>
		/// Adds a user to the group and to this list.
		/// </summary>
		/// <param name="id">Id of the user.</param>
		/// <returns>Returns the added user.</returns>
		public TSUser Add(int id)
		{
            // The user is added to the local list only when the group accepts it; null is returned
            // otherwise.
            TSUser u = TSSession.CurrentSession.Administration.Users.GetByID(id);
			if (Parent.Add(u))
			{
				AddToList(u);
				return u;
			}
			return null;
		}

		/// <summary>
		/// Adds a user to the group and to this list.
		/// </summary>
		/// <param name="login">Login of the user.</param>
		/// <returns>Returns the added user.</returns>
		public TSUser Add(string login)
		{
			TSUser u = TSSession.CurrentSession.Administration.Users[login];
			if (Parent.Add(u))
			{
				AddToList(u);
				return u;
			}
			return null;
		}

		/// <summary>
		/// Adds a user to the group and to this list.
		/// </summary>
		/// <param name="user">Instance of user.</param>
		/// <returns>Returns the added user.</returns>
		public TSUser Add(TSUser user)
		{
			if (Parent.Add(user))
				return AddToList(user);
			return null;
		}

		/// <summary>
		/// Adds only locally, without touching the group; a null user is ignored.
		/// </summary>
		internal TSUser AddToList(TSUser user)
		{
			if (user == null)
				return null;
			List.Add(user);
			return user;
		}

		/// <summary>
		/// For a users group in the current session's administration account, removal goes through
		/// the account's user list and the local entry is not removed here; otherwise the group and
		/// local list are both updated.
		/// </summary>
		public void RemoveAt(int index)
		{
			TSUser u = (TSUser)this[index];
			if (Parent.Type == TSUserGroup.GroupTypesEnum.Users && 
				Parent.Parent.ID == TSSession.CurrentSession.Administration.ID)
				Parent.Parent.Users.Remove(u);
			else
			{
				Parent.Remove(u);
				List.RemoveAt(index);
			}
		}

		/// <summary>
		/// Removes a user specified by login from the list and from the group.
		/// </summary>
		/// <param name="login">Login of the user.</param>
		public void Remove(string login)
		{
			int i = IndexOf(login);
			if (i >= 0 && i < List.Count)
				RemoveAt(i);
		}

		/// <summary>
		/// Removes a user from the list and from the group.
		/// </summary>
		/// <param name="user">User instance to remove.</param>
		public void Remove(TSUser user)
		{
			int i = IndexOf(user);
			if (i >= 0 && i < List.Count)
				RemoveAt(i);
		}
	}
}
