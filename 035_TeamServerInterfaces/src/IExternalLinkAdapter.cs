/*
 * External links to a target for an owner, valid until a date or for a number of days. Links are
 * looked up by name, ID, owner or folder, and each visit is logged with an IP and optionally a
 * session ID.
 */
using System;
using System.Data;

namespace TeamServer.Interfaces
{
	#region Generic interface
	public interface IExternalLinkAdapter
	{
		DataTable CreateLink(int targetID, int ownerID, DateTime expirationDate);
		DataTable CreateLink(int targetID, int ownerID, int validityDays);
		DataTable GetLink(string linkName);
		DataTable GetLink(int targetID, int ownerID);
		DataTable GetLinkByID(int linkID);
		DataTable GetLinks(int ownerID);
		DataTable GetLinks_byFolder(int folderID);
		void UpdateLink(DataTable linkData);
		void DeleteLink(string linkName);
		void DeleteLinkByID(int linkID);
		void AddLinkVisit(int linkID, string IP);
		void AddLinkVisit(int linkID, string IP, string sessionID);
		DataTable GetVisitsByLinkID(int linkID);
		int GetExternalAccess(int linkID);
		DataSet GetExternalObject(int itemID);
	}
	#endregion
}
