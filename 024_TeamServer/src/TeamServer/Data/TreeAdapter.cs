/*
 * Keeps the item hierarchy in the table tsTree, where each item has one row per ancestor plus a
 * row for itself. Each row's AncestorLevel is the depth of that ancestor, so an item's own row
 * holds its own depth. AddItem copies the parent's rows and adds a self row one level deeper.
 * DeleteItem drops rows that mention the item, MoveItem re-links a whole subtree, and IsChildOf
 * checks whether one row exists. Each statement uses ? placeholders and is passed, with its
 * parameter names in placeholder order, to GetNormalizedCommandText on the lazily fetched
 * Connection.
 */
using System;
using System.Data;

namespace TeamServer.Data 
{
	/// <summary>
	/// Maintains the item hierarchy stored as item/ancestor pairs.
	/// </summary>
	public class TreeAdapter
	{
		#region static SQLCommands
		/// <summary>
		/// Yields a row when AncestorID is one of ItemID's ancestors, or ItemID itself through its
		/// self row; IsChildOf uses it.
		/// </summary>
		private static string sqlSelectAncestorLevel = 
			"SELECT AncestorLevel FROM tsTree WHERE ItemID = ? AND AncestorID = ?";
	
		/// <summary>
		/// {0} is the new item and {1} the parent. Each of the parent's rows is copied with
		/// AncestorLevel unchanged, so the new item inherits every ancestor at the same depth.
		/// </summary>
		private static string cmdTextAddItemToAncestors = 
			"INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) " +
			"SELECT {0}, AncestorID, AncestorLevel FROM tsTree WHERE ItemID = {1}";

		/// <summary>
		/// Reads the parent's own row, where ItemID equals AncestorID, and inserts the item as its
		/// own ancestor one level deeper. With the parent at depth 2, the item's self row gets 3;
		/// if the parent has no self row, nothing is inserted.
		/// </summary>
		private static string cmdTextAddItemItselfAsAncestor =
			"INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) " +
			"SELECT {0}, {1}, AncestorLevel + 1 FROM tsTree " +
			"WHERE ItemID = {2} AND ItemID = AncestorID";

		#endregion

		/// <summary>
		/// Both commands are built on the first AddItem call and reused by later calls on this
		/// instance.
		/// </summary>
		DBCommand cmdAddItemToAncestors;
		DBCommand cmdAddItemItselfAsAncestor;
		DBConnection conn;

		/// <summary>
		/// Gets/Sets connection used for all Data access
		/// </summary>
		public DBConnection Connection
		{
			// With no connection given to the constructor or setter, the first read calls
			// DBConnection.GetConnection and keeps the result.
			get 
			{
				if (conn == null)
					conn = DBConnection.GetConnection();

				return conn;
			}
			set
			{
				conn = value;
			}
		}
	
		public TreeAdapter()
		{
		}

		/// <summary>
		/// Use this constructor if you want to control DB connection
		/// </summary>
		/// <param name="conn">What connection to use</param>
		public TreeAdapter(DBConnection conn) 
		{
			this.conn = conn;
		}

		/// <summary>
		/// Adds a new item into the hierarchy tree
		/// </summary>
		/// <param name="itemID">item to add to the tree</param>
		/// <param name="parentID">where to add it</param>
		public void AddItem(int itemID, int parentID) 
		{
			//copy ancestors
			if (cmdAddItemToAncestors == null) 
			{
				// Both placeholders are filled with "?" and named in the same order, because the
				// values are later set by position.
				string cmdText = string.Format(cmdTextAddItemToAncestors, "?", "?");
				cmdText = Connection.GetNormalizedCommandText(cmdText,"@ItemID,@ParentID");
				cmdAddItemToAncestors = Connection.CreateDBCommand(cmdText);
				cmdAddItemToAncestors.AddParameter("@ItemID", DbType.Int32);
				cmdAddItemToAncestors.AddParameter("@ParentID", DbType.Int32);
			}
			else 
			{
				// A reused command is re-attached to the current connection and transaction, which
				// may have changed since the command was built.
				cmdAddItemToAncestors.Connection = Connection.Connection;
				cmdAddItemToAncestors.Transaction = Connection.Transaction;
			}
			cmdAddItemToAncestors.Parameter(0).Value = itemID;
			cmdAddItemToAncestors.Parameter(1).Value = parentID;

			//add item itself as ancestor
			if (cmdAddItemItselfAsAncestor == null) 
			{
				string cmdText = string.Format(cmdTextAddItemItselfAsAncestor, "?", "?", "?");
				cmdText = Connection.GetNormalizedCommandText(cmdText, "@ItemID1,@ItemID2,@ParentID");
				cmdAddItemItselfAsAncestor =  Connection.CreateDBCommand(cmdText);
				cmdAddItemItselfAsAncestor.AddParameter("@ItemID1" , DbType.Int32);
				cmdAddItemItselfAsAncestor.AddParameter("@ItemID2" , DbType.Int32);
				cmdAddItemItselfAsAncestor.AddParameter("@ParentID" , DbType.Int32);
			}
			else 
			{
				cmdAddItemItselfAsAncestor.Connection = Connection.Connection;
				cmdAddItemItselfAsAncestor.Transaction = Connection.Transaction;
			}
			cmdAddItemItselfAsAncestor.Parameter(0).Value = itemID;
			cmdAddItemItselfAsAncestor.Parameter(1).Value = itemID;
			cmdAddItemItselfAsAncestor.Parameter(2).Value = parentID;

			// Both inserts read only the parent's rows, so neither depends on rows the other
			// writes.
			cmdAddItemToAncestors.ExecuteNonQuery();
			cmdAddItemItselfAsAncestor.ExecuteNonQuery();
		}

		/// <summary>
		/// Deletes an item from the tree
		/// </summary>
		/// <param name="itemID">item to delete</param>
		public void DeleteItem(int itemID)  
		{
			// The first delete removes the item's self row and every descendant's link to the
			// item. The second removes the item's links to its ancestors. Descendants' rows for
			// ancestors above the item remain.
			string sqlText = Connection.GetNormalizedCommandText("DELETE FROM tsTree WHERE AncestorID = ?", "@ItemID"); 
			string sqlText2 = Connection.GetNormalizedCommandText("DELETE FROM tsTree WHERE ItemID = ?", "@ItemID");		

			DBCommand cmd = Connection.CreateDBCommand(sqlText);
			cmd.AddParameter("@ItemID", itemID);

			DBCommand cmd2 = Connection.CreateDBCommand(sqlText2);
			cmd2.AddParameter("@ItemID", itemID);

			cmd.ExecuteNonQuery();
			cmd2.ExecuteNonQuery();
			cmd.Dispose();
			cmd2.Dispose();
			cmd = null;
			cmd2 = null;
		}

		public void MoveItem(int itemID, int parentID) 
		{
			//check if item exists in the tree
			string sqlText = Connection.GetNormalizedCommandText(
				"SELECT AncestorLevel FROM tsTree WHERE ItemID = ? AND AncestorID = ?", 
				"@ItemID,@AncestorID");

			DBCommand cmd = Connection.CreateDBCommand(sqlText);
			cmd.AddParameter("@ItemID", itemID);
			cmd.AddParameter("@AncestorID", itemID);
			object ancestorLevel = cmd.ExecuteScalar();
			cmd.Dispose();
			cmd = null;
			// Nothing moves if the item has no self row; the same check follows for the new
			// parent.
			if (ancestorLevel == null) return;

			//check if parent item exists
			sqlText = Connection.GetNormalizedCommandText(
				"SELECT AncestorLevel FROM tsTree WHERE ItemID = ? AND AncestorID = ?",
				"@ItemID,@AncestorID");

			DBCommand cmd2 = Connection.CreateDBCommand(sqlText);
			cmd2.AddParameter("@ItemID", parentID);
			cmd2.AddParameter("@AncestorID",parentID);
			object newParentLevel = cmd2.ExecuteScalar();
			cmd2.Dispose();
			cmd2 = null;
			if (newParentLevel == null) return;

			//delete item's ancestors
			sqlText = 
				" DELETE FROM tsTree AS T WHERE "    +
				"T.ItemID in ("                     +
				"SELECT T1.ItemID  "                     +
				"FROM tsTree T1 WHERE T1.AncestorID = ?"  +
				") AND T.AncestorLevel < ? ";
			// Detaches every subtree member, the item included through its self row, from
			// ancestors shallower than the item, and keeps links inside the subtree.
			sqlText = Connection.GetNormalizedCommandText(sqlText, "@AncestorID,@AncestorLevel");

			DBCommand cmd3 = Connection.CreateDBCommand(sqlText);
			cmd3.AddParameter("@AncestorID", itemID);
			cmd3.AddParameter("@AncestorLevel", (int)ancestorLevel);
			cmd3.ExecuteNonQuery();
			cmd3.Dispose();
			cmd3 = null;

			//new interval
			int hierarchiLevel = (int)newParentLevel - (int)ancestorLevel + 1;

			//move an interval
			string cmdText = 
				"UPDATE tsTree AS T SET "  +
				"AncestorLevel = T.AncestorLevel + ? "  +
				"WHERE T.ItemID in ("                  +
				"SELECT T1.ItemID  FROM tsTree T1 WHERE T1.AncestorID = ?)"; 

			// Shifts every row of the subtree so the item lands one level below the new parent. An
			// item at depth 3 under a parent at depth 1 gets 1 - 3 + 1 = -1, so its self row
			// becomes 2.
			cmdText = Connection.GetNormalizedCommandText(cmdText, "@AncestorLevel,@AncestorID");
			// conn is already set at this point, because the earlier Connection reads created it.
			DBCommand cmd4 = conn.CreateDBCommand(cmdText);
			cmd4.AddParameter("@AncestorLevel",hierarchiLevel);
			cmd4.AddParameter("@AncestorID",itemID);
			cmd4.ExecuteNonQuery();
			cmd4.Dispose();
			cmd4 = null;

			//create links to new ancestor
			sqlText =
				"INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) " +
				"SELECT T2.ItemID, T3.AncestorID, T3.AncestorLevel " +
				"FROM tsTree T2, tsTree T3 " + 
				"WHERE T2.AncestorID = ? AND T3.ItemID = ?";

			// Pairs each subtree member with each of the new parent's rows, its self row included,
			// so the subtree gains the parent and all its ancestors at their own depths.
			sqlText = Connection.GetNormalizedCommandText(sqlText, "@AncestorID,@ItemID");
			DBCommand cmd5 = Connection.CreateDBCommand(sqlText);
			cmd5.AddParameter("@AncestorID", itemID);
			cmd5.AddParameter("@ItemID", parentID);
			cmd5.ExecuteNonQuery();
			cmd5.Dispose();
			cmd5 = null;
		}

		public bool IsChildOf(int itemID, int parentID) 
		{
			DBCommand cmd = 
				Connection.CreateDBCommand(
				Connection.GetNormalizedCommandText(sqlSelectAncestorLevel, "@ItemID,@AncestorID"));

			cmd.AddParameter("@ItemID", itemID);
			cmd.AddParameter("@AncestorID", parentID);
			object ancestorLevel = cmd.ExecuteScalar();
			cmd.Dispose();
			cmd = null;

			// Any row for the pair means parentID is an ancestor. Because of the self row, an item
			// in the tree also counts as a child of itself.
			if (ancestorLevel != null) return true;
			return false;
		}
	}
}
