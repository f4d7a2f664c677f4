// Stand-in for the TeamServer server (not part of this code): external (web) links to items
// (IExternalLinkAdapter), in the server database's tsExternalLinks. A link's name is its URL token.
using System;
using System.Data;
using TeamServer.Data;
using TeamServer.DataAdapters;
using TeamServer.Interfaces;

namespace TeamServer.RemoteDataAdapters
{
	public class RemoteExternalLinkAdapter : MarshalByRefObject, IExternalLinkAdapter
	{
		private const string SelectLinks = "SELECT L.EntryID, L.LinkName, L.LinkName AS URL, L.TargetID, L.OwnerID, L.DateCreated, L.ExpirationDate," +
			" T.ClassID, P.FirstName, P.LastName FROM tsExternalLinks L LEFT JOIN tsItems T ON T.ItemID = L.TargetID" +
			" LEFT JOIN tsUsers U ON U.ItemID = L.OwnerID LEFT JOIN tsPersons P ON P.ItemID = U.PersonID WHERE ";

		private DBConnection Connection
		{
			get { return DBConnection.GetConnection(); }
		}

		/// <summary>The links the condition selects, each with the path of its target (names from the root, '\' between) and, for a folder, its FolderType.</summary>
		private DataTable Links(string condition, params object[] values)
		{
			DataTable links = ServerSql.Table(Connection, "tsExternalLinks", SelectLinks + condition, values);
			links.Columns.Add("Path", typeof(string));
			links.Columns.Add("FolderType", typeof(int));
			foreach (DataRow link in links.Rows)
			{
				object folderType = ServerSql.Scalar(Connection, "SELECT CPValue FROM tsCustomProperties WHERE ItemID = ? AND Name = ?", link["TargetID"], "FolderType");
				if (folderType != null && folderType != DBNull.Value)
					link["FolderType"] = Convert.ToInt32(folderType);
				DataTable names = ServerSql.Table(Connection, "Path", "SELECT A.Name FROM tsTree R, tsItems A WHERE R.ItemID = ?" +
					" AND A.ItemID = R.AncestorID ORDER BY R.AncestorLevel", link["TargetID"]);
				string path = "";
				foreach (DataRow name in names.Rows)
					path += (path.Length > 0 ? "\\" : "") + name[0];
				link["Path"] = path;
			}
			links.AcceptChanges();
			return links;
		}

		/// <summary>The ExtLinkValidityLimit of the signed-in user's account (days from the link's creation; 0 or none: no limit).</summary>
		private void CheckValidity(DateTime created, DateTime expirationDate)
		{
			int days = Convert.ToInt32(ServerSql.Scalar(Connection, "SELECT ExtLinkValidityLimit FROM tsAccounts WHERE ItemID = ?",
				new UserAdapter(Connection).GetAccountID(Connection.CurrentUserID)));
			if (days > 0 && expirationDate > created.AddDays(days))
				throw new ValidityLimitException("A link may be valid for " + days + " days at most.");
		}

		public DataTable CreateLink(int targetID, int ownerID, DateTime expirationDate)
		{
			DateTime now = DateTime.Now;
			CheckValidity(now, expirationDate);
			string linkName = Guid.NewGuid().ToString("N");
			ServerSql.Execute(Connection, "INSERT INTO tsExternalLinks (LinkName, TargetID, OwnerID, DateCreated, ExpirationDate) VALUES (?, ?, ?, ?, ?)",
				linkName, targetID, ownerID, now, expirationDate);
			return GetLink(linkName);
		}

		public DataTable CreateLink(int targetID, int ownerID, int validityDays)
		{
			return CreateLink(targetID, ownerID, DateTime.Now.AddDays(validityDays));
		}

		public DataTable GetLink(string linkName)
		{
			return Links("L.LinkName = ?", linkName);
		}

		public DataTable GetLink(int targetID, int ownerID)
		{
			return Links("L.TargetID = ? AND L.OwnerID = ?", targetID, ownerID);
		}

		public DataTable GetLinkByID(int linkID)
		{
			return Links("L.EntryID = ?", linkID);
		}

		public DataTable GetLinks(int ownerID)
		{
			return Links("L.OwnerID = ?", ownerID);
		}

		/// <summary>The links to the folder and to everything below it.</summary>
		public DataTable GetLinks_byFolder(int folderID)
		{
			return Links("L.TargetID IN (SELECT ItemID FROM tsTree WHERE AncestorID = ?)", folderID);
		}

		/// <summary>Stores each row's ExpirationDate.</summary>
		public void UpdateLink(DataTable linkData)
		{
			foreach (DataRow link in linkData.Rows)
			{
				DataTable stored = GetLinkByID(Convert.ToInt32(link["EntryID"]));
				if (stored.Rows.Count == 0)
					throw new ItemNotExistsException("There is no link " + link["EntryID"] + ".");
				CheckValidity(Convert.ToDateTime(stored.Rows[0]["DateCreated"]), Convert.ToDateTime(link["ExpirationDate"]));
				ServerSql.Execute(Connection, "UPDATE tsExternalLinks SET ExpirationDate = ? WHERE EntryID = ?",
					Convert.ToDateTime(link["ExpirationDate"]), Convert.ToInt32(link["EntryID"]));
			}
		}

		public void DeleteLink(string linkName)
		{
			ServerSql.Execute(Connection, "DELETE FROM tsExternalLinks WHERE LinkName = ?", linkName);
		}

		public void DeleteLinkByID(int linkID)
		{
			ServerSql.Execute(Connection, "DELETE FROM tsExternalLinks WHERE EntryID = ?", linkID);
		}

		// The calls below are not made by the programs here (only 030's TSExternalAccess passes them on).
		public void AddLinkVisit(int linkID, string IP)
		{
			throw new NotSupportedException("AddLinkVisit is not served by this server.");
		}

		public void AddLinkVisit(int linkID, string IP, string sessionID)
		{
			throw new NotSupportedException("AddLinkVisit is not served by this server.");
		}

		public DataTable GetVisitsByLinkID(int linkID)
		{
			throw new NotSupportedException("GetVisitsByLinkID is not served by this server.");
		}

		public int GetExternalAccess(int linkID)
		{
			throw new NotSupportedException("GetExternalAccess is not served by this server.");
		}

		public DataSet GetExternalObject(int itemID)
		{
			throw new NotSupportedException("GetExternalObject is not served by this server.");
		}
	}
}
