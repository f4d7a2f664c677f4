using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TeamServer.Configuration;
using TeamServer.Utils;
using TeamServer.Classes;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// TSUserList class
	/// </summary>
	public class TSUsersList : TSBaseList<TSUser, object>
	{
		/// <summary>
		/// Subscribes to the static TSAccount.UserDeleted event, so every list built here stays
		/// referenced by that event and keeps removing deleted users.
		/// </summary>
		internal TSUsersList(object parent)
			: base(parent)
		{
			TSAccount.UserDeleted += new TSAccount.EventUserDeletedHandler(TSAccount_UserDeleted);
		}

		private void TSAccount_UserDeleted(TSUser user)
		{
			// Matches by reference or by ID, so a different instance of the same account is
			// removed too.
			int i = IndexOf(user);

			if(i != -1)
				List.RemoveAt(i);
		}

		/// <summary>
		/// Gets parent object
		/// </summary>
		public TSAccount Parent
		{
			get{ return (TSAccount)parent; }
		}

		/// <summary>
		/// Gets TSUser object from this list by its login name
		/// </summary>
		public virtual TSUser this[string login]
		{
			get
			{
				// A login containing "@" is treated as an e-mail address and compared
				// case-insensitively; a plain login is compared exactly, case included.
				bool loginMode = login.Contains("@");
				
				foreach(TSUser u in List)
				{
					if(loginMode && u.EMail.ToLower().CompareTo(login.ToLower()) == 0)
						return u;
					if(!loginMode && u.Login.CompareTo(login) == 0)
						return u;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns index of TSUser object into list with "login" login name
		/// </summary>
		/// <returns>index of TSUser object into list with "login" login name</returns>
		public int IndexOf(string login)
		{
			for(int i = 0; i < List.Count; i++)
				if(((TSUser)List[i]).Login.CompareTo(login) == 0)
					return i;
			return -1;
		}

		/// <summary>
		/// Finds item with defined ID.
		/// </summary>
		/// <param name="ID">ID to find user for.</param>
		/// <returns>Index of corresponding user.</returns>
		public int IndexOf(int ID)
		{
			// ID 0 never matches, even if an unsaved user in the list has ID 0.
			if(ID == 0)
				return -1;

			for(int i = 0; i < List.Count; i++)
				if(((TSUser)List[i]).ID == ID)
					return i;
			return -1;
		}

		/// <summary>
		/// Finds index of user object in this user collection
		/// </summary>
		/// <param name="user">User object to find index for</param>
		/// <returns>Index of the object in collection or -1 if obejct is not found</returns>
		public int IndexOf(TSUser user)
		{
			if(user == null)
				return -1;

			int i = 0;
			foreach(TSUser u in List)
			{
				// Falls back to ID equality only for saved users with a positive ID; unsaved
				// users match by reference alone.
				if(object.ReferenceEquals(u, user) || (user.ID > 0 && u.ID == user.ID))
					return i;
				i++;
			}
			return -1;
		}

		/// <summary>
		/// Adds user to this list by login name
		/// </summary>
		/// <param name="login">
		/// Login name of TSUser object to add to this list
		/// </param>
		public virtual TSUser Add(string login)
		{
			TSUser newUser = TSUser.Create(login);
			return this.Add(newUser);
		}

		/// <summary>
		/// Removes user from this list by login name
		/// </summary>
		/// <param name="login">
		/// Login name of the user to remove
		/// </param>
		public void Remove(string login)
		{
			int i = IndexOf(login);

			if(i >= 0 && i < List.Count)
				this.RemoveAt(i);
		}

		public void Remove(TSUser user)
		{
			int i = IndexOf(user);

			if(i >= 0 && i < List.Count)
				this.RemoveAt(i);
		}
		
		/// <summary>
		/// Removes user from this list with defined index
		/// </summary>
		/// <param name="index">
		/// Index of user to remove from this list
		/// </param>
		public void RemoveAt(int index)
		{
			// Does not remove from List directly: a saved user is deleted on the server, and the
			// list drops it through the UserDeleted handler.
			TSUser userToRemove = this[index];

			if(userToRemove.ID > 0)
			{
				userToRemove.Delete();
				return;
			}

			// Users with no positive ID were never saved, so only the deleted notification is
			// raised, which removes them from this list through the handler.
			TSSession.CurrentSession.Administration.OnUserDeleted(userToRemove);
		}
		

		/// <summary>
		/// Gets user from collection by it ID.
		/// </summary>
		/// <param name="id">ID of user to find.</param>
		/// <returns>Returns user object.</returns>
		public TSUser GetByID(int id)
		{
			int index = IndexOf(id);
			if(index == -1)
				return null;
			return this[index];
		}
	}
}
