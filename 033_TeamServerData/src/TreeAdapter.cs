/*
 * Maintains tsTree, a closure table holding one row per ancestor of each item plus a row for the
 * item itself (AncestorID equal to ItemID). AncestorLevel in each row is the depth of that
 * ancestor, so an item's own row holds its own depth. All methods are static and run their SQL on
 * the DBConnection passed in. AddItem, DeleteItem and MoveItem rewrite rows, while IsChildOf only
 * reads them.
 */
namespace TeamServer.Data {
	public class TreeAdapter	{
		
		/// <summary>
		/// Lookup shared by IsChildOf.
		/// </summary>
		private static string sqlSelectAncestorLevel = "SELECT AncestorLevel FROM tsTree Where ItemID = ? AND AncestorID = ?";

		public static void AddItem(int itemID, int parentID, DBConnection conn)
		{
			string sqlSelectParent = "INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) SELECT ?, AncestorID, AncestorLevel FROM tsTree WHERE ItemID = ?";
			string sqlInsertSelf = "INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) SELECT ?, ?, AncestorLevel + 1 FROM tsTree WHERE ItemID = ? AND ItemID = AncestorID";
			
			DBCommand cmd = conn.CreateDBCommand(sqlSelectParent);
			// Values are added in the order of the ? placeholders: the new item first, then the
			// parent.
			cmd.AddParameter("ItemID", itemID);
			cmd.AddParameter("ParentID", parentID);

			DBCommand cmd2 = conn.CreateDBCommand(sqlInsertSelf);
			cmd2.AddParameter("ItemID1", itemID);
			cmd2.AddParameter("ItemID2", itemID);
			cmd2.AddParameter("ParentID", parentID);
			
			cmd.ExecuteNonQuery();
			cmd2.ExecuteNonQuery();

			cmd.Dispose();
			cmd2.Dispose();

			cmd = null;
			cmd2 = null;
		}

		/// <summary>
		/// First removes every row that names the item as ancestor, which covers its own row and
		/// its descendants' links to it, then any remaining rows of the item itself. Descendants
		/// keep their other ancestor rows.
		/// </summary>
		public static void DeleteItem(int itemID, DBConnection conn)
		{
			string sqlDeleteTree = "DELETE FROM tsTree WHERE AncestorID = ?";
			string sqlDeleteSelf = "DELETE FROM tsTree WHERE ItemID = ?";

			DBCommand cmd = conn.CreateDBCommand(sqlDeleteTree);
			cmd.AddParameter("ItemID", itemID);
			DBCommand cmd2 = conn.CreateDBCommand(sqlDeleteSelf);
			cmd2.AddParameter("ItemID", itemID);
			cmd.ExecuteNonQuery();
			cmd2.ExecuteNonQuery();
			cmd.Dispose();
			cmd2.Dispose();

			cmd = null;
			cmd2 = null;
		}

		/// <summary>
		/// Moves an item with its whole subtree under a new parent; does nothing if either the item
		/// or the parent has no row for itself.
		/// </summary>
		public static void MoveItem(int itemID, int parentID, DBConnection conn)
		{
			string sSelectItemLevel = "SELECT AncestorLevel FROM tsTree WHERE ItemID = ? AND AncestorID = ?";
			DBCommand cmdItem = conn.CreateDBCommand(sSelectItemLevel);
			cmdItem.AddParameter("ItemID", itemID);
			cmdItem.AddParameter("AncestorID", itemID);
			object itemLevel = cmdItem.ExecuteScalar();
			cmdItem.Dispose();
			cmdItem = null;

			if (itemLevel == null)
				return;

			string sSelectParentLevel = "SELECT AncestorLevel FROM tsTree WHERE ItemID = ? AND AncestorID = ?";
			DBCommand cmdParent = conn.CreateDBCommand(sSelectParentLevel);
			cmdParent.AddParameter("ItemID", parentID);
			cmdParent.AddParameter("AncestorID", parentID);
			object parentLevel = cmdParent.ExecuteScalar();
			cmdParent.Dispose();
			cmdParent = null;

			if (parentLevel == null)
				return;
			
			// Removes, for the item and every descendant, the links to ancestors above the item
			// (levels below the item's depth). This depends on the old depth, so it runs before
			// levels are shifted.
			string sDeleteSubtree = "DELETE tsTree FROM (tsTree INNER JOIN tsTree T2 " +
												" ON tsTree.ItemID = T2.ItemID AND T2.AncestorID = ?) WHERE tsTree.AncestorLevel < ?";
			
			DBCommand cmdDeleteSubtree = conn.CreateDBCommand(sDeleteSubtree);
			cmdDeleteSubtree.AddParameter("AncestorID", itemID);
			cmdDeleteSubtree.AddParameter("AncestorLevel", (int)itemLevel);
			cmdDeleteSubtree.ExecuteNonQuery();
			cmdDeleteSubtree.Dispose();
			cmdDeleteSubtree = null;
			
			// All remaining rows of the subtree shift by the same amount, so the item lands one
			// level below the parent. For example, an item at depth 3 moved under a parent at
			// depth 1 gives a delta of 1 - 3 + 1 = -1 and a new depth of 2.
			int levelDelta = (int)parentLevel - (int)itemLevel + 1;
			string sUpdateLevel = "UPDATE tsTree SET tsTree.AncestorLevel = tsTree.AncestorLevel + ? " +
				"FROM tsTree INNER JOIN tsTree T2 ON tsTree.ItemID = T2.ItemID WHERE T2.AncestorID = ?";
			
			DBCommand cmdUpdateTree = conn.CreateDBCommand(sUpdateLevel);
			cmdUpdateTree.AddParameter("AncestorLevel", levelDelta);
			cmdUpdateTree.AddParameter("AncestorID", itemID);
			cmdUpdateTree.ExecuteNonQuery();
			cmdUpdateTree.Dispose();
			cmdUpdateTree = null;

			// Each subtree item (found through its single row with AncestorID equal to the moved
			// item) receives a copy of every row of the new parent, the parent's own row included.
			// These levels are already correct, so this step runs after the shift.
			string sUpdateAfterDelete = "INSERT INTO tsTree (ItemID, AncestorID, AncestorLevel) "+
										"SELECT T2.ItemID, T3.AncestorID, T3.AncestorLevel " +
										"FROM tsTree T2, tsTree T3 "+
										"WHERE T2.AncestorID = ? AND T3.ItemID = ?";
			
			DBCommand cmdUpdateAfterDelete = conn.CreateDBCommand(sUpdateAfterDelete);
			cmdUpdateAfterDelete.AddParameter("AncestorID", itemID);
			cmdUpdateAfterDelete.AddParameter("ItemID", parentID);
			cmdUpdateAfterDelete.ExecuteNonQuery();
			cmdUpdateAfterDelete.Dispose();
			cmdUpdateAfterDelete = null;
		}

		/// <summary>
		/// True when a row links the item to the parent; because each item has a row for itself, an
		/// item also counts as its own child.
		/// </summary>
		public static bool IsChildOf(int itemID, int parentID, DBConnection conn)
		{
			DBCommand cmdCheckParent = conn.CreateDBCommand(sqlSelectAncestorLevel);
			cmdCheckParent.AddParameter("ItemID", itemID);
			cmdCheckParent.AddParameter("AncestorID", parentID);
			object res = cmdCheckParent.ExecuteScalar();
			cmdCheckParent.Dispose();
			cmdCheckParent = null;
			return (res != null);
		}
	}
}
