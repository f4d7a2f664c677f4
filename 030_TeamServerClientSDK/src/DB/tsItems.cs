using TeamServer.Client.SDK;
using TeamServer.Classes;

namespace TeamServer.Client.SDK.DB
{
	/// <summary>
	/// Class with constants which represent Accounts class attributes.
	/// </summary>
	public abstract class tsItems {
	   
		/// <summary>
		/// Unique identifier of an account.
		/// </summary>
		public const string ITEM_ID_COLUMN = "ItemID";
	   
		/// <summary>
		/// Revision of an account.
		/// </summary>
		public const string REVISION_COLUMN = "Revision";
	   
		/// <summary>
		/// ID of an account which is currently parent to this one.
		/// </summary>
		public const string PARENT_ID_COLUMN = "ParentID";
	   
		/// <summary>
		/// ID of a class account which is belongs to.
		/// </summary>
		public const string CLASS_ID_COLUMN = "ClassID";
	   
		/// <summary>
		/// ID of an account which owns this account, i.e. account's owner ID.
		/// </summary>
		public const string OWNER_ID_COLUMN = "OwnerID";
	   
		/// <summary>
		/// Account's name.
		/// </summary>
		public const string NAME_COLUMN = "Name";
	   
		/// <summary>
		/// Date and time when account was modified last time.
		/// </summary>
		public const string DATE_MODIFIED_COLUMN = "DateModified";
	   
		/// <summary>
		/// If True, an account is published.
		/// </summary>
		public const string PUBLISHED_COLUMN = "Published";
	   
		/// <summary>
		/// If True, an account is "deleted".
		/// </summary>
		public const string DELETED_COLUMN = "Deleted";
	   
		/// <summary>
		/// Stores ID of an account which has locked this account. If
		/// this value is -1, an account is unlocked. 
		/// </summary>
		public const string LOCKED_BY_COLUMN = "LockedBy";
	}
}
