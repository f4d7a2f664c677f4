using System.Data;

namespace OutShare.OlItems.Common
{
	/// <summary>
	/// The server's sharing calls on folders (the remote folder adapter implements it).
	/// </summary>
	public interface IOshFolderAdapter
	{
		/// <summary>
		/// The users whose e-mail address this is: rows ItemID, Domain (their account's name),
		/// FullName.
		/// </summary>
		DataTable GetUsersByEmail(string email);
		/// <summary>
		/// Gives the user or user group the permissions (TSPermissions) on the folder; None takes the
		/// share away.
		/// </summary>
		void ShareFolder(int userID, int folderID, int permissions);
		/// <summary>
		/// The same for an e-mail address, optionally as "domain\address"; an address of no user is
		/// shared to a temporary user made for it.
		/// </summary>
		void ShareFolder(string userName, int folderID, int permissions);
		/// <summary>Takes all shares of the folder away.</summary>
		void StopSharing(int folderID);
		/// <summary>Gives the folders under the folder the folder's shares.</summary>
		void SetSameSharing(int folderID);
	}
}
