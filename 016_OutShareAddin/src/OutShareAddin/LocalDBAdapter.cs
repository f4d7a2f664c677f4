/*
 * Answers yes/no questions about Outlook folders and items from the synchronizer's local SQLite
 * database, keyed by an Outlook entry ID and store ID pair. Each query method creates a command on
 * the one shared connection, binds both IDs and opens the connection. It runs the query, then
 * closes the connection and disposes the command in finally, so the connection is open only during
 * a call. Any exception is logged and becomes false. FreePhysicalMemory is a separate static
 * throttle that runs the memory release at most once per ten minutes.
 */
using System;
using System.Data;
using System.Data.Common;

using TalleLix.Common;
using TeamServer.Logger;

namespace OutShareAddin
{
	public class LocalDBAdapter
	{
		#region Queries
		/// <summary>
		/// Each query takes two positional ? parameters: entry ID first, then store ID.
		/// </summary>
		private const string SelectIsSynchronizable = 		"SELECT SynchOn FROM tsFolders WHERE OlEntryID = ? AND OlStoreID = ?";
		/// <summary>
		/// Goes from the Outlook item to its local item, then to the parent folder's row, and
		/// returns that folder's SynchOn.
		/// </summary>
		private const string SelectIsParentSynchronizable = "SELECT F.SynchOn FROM tsOlItem O, tsItems I, tsFolders F WHERE O.OlEntryID = ? AND O.OlStoreID = ? AND O.ItemID = I.ItemID AND I.ParentID = F.ItemID";
		/// <summary>
		/// The left join keeps the folder row; T.ItemID is NULL when tsTree has no row placing this
		/// folder under ancestor 503.
		/// </summary>
		private const string SelectIsLinked = "SELECT SynchOn, T.ItemID FROM tsFolders F left join tsTree T on (F.ItemID = T.ItemID and T.AncestorID = 503) WHERE F.OlEntryID = ? AND F.OlStoreID = ?";
		#endregion //Queries
		private DbConnection conn;
		/// <summary>
		/// Static, so every adapter shares the throttle; it is set when the type initializes, so
		/// the first release can happen ten minutes after that.
		/// </summary>
		private static DateTime nextTime2FreePhysicalMemory = DateTime.Now.AddMinutes(10);
		private const int minutes2FreePhysicalMemory = 10;

		public LocalDBAdapter(string connStr)
		{
			// The Synchronizer's local database is SQLite here (no Jet): its provider instead of OleDb.
			conn = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection();
			conn.ConnectionString = connStr;
		}

		protected static void FreePhysicalMemory()
		{
			// Calls before the scheduled time return at once without touching memory.
			if (DateTime.Now < nextTime2FreePhysicalMemory)
			{
				return;
			}
			try
			{
				int res = TeamServer.Utils.SystemMonitor.TSSystemMemory.FreePhysicalMemory();
				TSLogger.LogDebug("AddIn.LocalDBAdapter::FreePhysicalMemory", string.Format("Resulting amount of physical memory: {0} KB", res));

			}
			catch (Exception e)
			{
				TSLogger.LogError("AddIn.LocalDBAdapter::FreePhysicalMemory", e);
			}
			finally
			{
				// Rescheduled in finally, so a failed release still waits the full interval before
				// the next try.
				nextTime2FreePhysicalMemory = DateTime.Now.AddMinutes(minutes2FreePhysicalMemory);
			}
		}

		public bool IsItemSynchronizable(string entryID, string storeID)
		{
			TSLogger.LogDebug("AddIn.LocalDBAdapter::IsItemSynchronizable", "Start Sub");
			DbCommand cmd = null;
			try
			{
				cmd = this.conn.CreateCommand();

				cmd.CommandText = SelectIsParentSynchronizable;

				IDbDataParameter prmEntryID = cmd.CreateParameter();
				prmEntryID.ParameterName = "EntryID";
				prmEntryID.DbType = DbType.String;
				prmEntryID.Value = entryID;

				IDbDataParameter prmStoreID = cmd.CreateParameter();
				prmStoreID.ParameterName = "StoreID";
				prmStoreID.DbType = DbType.String;
				prmStoreID.Value = storeID;

				// Parameters bind by position, so these Add calls must follow the order of the ?s
				// in the query.
				cmd.Parameters.Add(prmEntryID);
				cmd.Parameters.Add(prmStoreID);

				conn.Open();
				TSLogger.LogDebug("AddIn.LocalDBAdapter::IsItemSynchronizable", "Return");
				// ExecuteScalar returns null when there is no row, and Convert.ToBoolean(null) is
				// false, so unknown items count as not synchronizable; a NULL SynchOn makes the
				// conversion throw, which the catch also turns into false.
				return System.Convert.ToBoolean(cmd.ExecuteScalar());
			}
			catch (Exception exc)
			{
				TSLogger.LogError("OutShareAddin::LocalDBAdapter::IsFolderSynchronizable", exc);
				return false;
			}
			finally
			{
				this.conn.Close();
				if (cmd != null)
				{
					cmd.Dispose();
				}
				TSLogger.LogDebug("AddIn.LocalDBAdapter::IsItemSynchronizable", "End Sub");
			}
		}


		public bool IsFolderSynchronizable(string entryID, string storeID)
		{
			TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderSynchronizable", "Start Sub");
			DbCommand cmd = null;
			try
			{
				cmd = this.conn.CreateCommand();

				cmd.CommandText = SelectIsSynchronizable;

				IDbDataParameter prmEntryID = cmd.CreateParameter();
				prmEntryID.ParameterName = "EntryID";
				prmEntryID.DbType = DbType.String;
				prmEntryID.Value = entryID;

				IDbDataParameter prmStoreID = cmd.CreateParameter();
				prmStoreID.ParameterName = "StoreID";
				prmStoreID.DbType = DbType.String;
				prmStoreID.Value = storeID;

				cmd.Parameters.Add(prmEntryID);
				cmd.Parameters.Add(prmStoreID);

				conn.Open();
				TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderSynchronizable", "Return");
				// Same rules as for items: a folder with no row gives false.
				return System.Convert.ToBoolean(cmd.ExecuteScalar());
			}
			catch (Exception exc)
			{
				TSLogger.LogError("OutShareAddin::LocalDBAdapter::IsFolderSynchronizable", exc);
				return false;
			}
			finally
			{
				this.conn.Close();
				if (cmd != null)
				{
					cmd.Dispose();
				}
				TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderSynchronizable", "End Sub");
			}
		}

		public bool IsFolderLinked(string entryID, string storeID)
		{
            TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderLinked", "Start Sub");
			DbCommand cmd = null;
			DbDataReader reader = null;
			try
			{
				cmd = this.conn.CreateCommand();
				cmd.CommandText = SelectIsLinked;

				IDbDataParameter prmEntryID = cmd.CreateParameter();
				prmEntryID.ParameterName = "EntryID";
				prmEntryID.DbType = DbType.String;
				prmEntryID.Value = entryID;

				IDbDataParameter prmStoreID = cmd.CreateParameter();
				prmStoreID.ParameterName = "StoreID";
				prmStoreID.DbType = DbType.String;
				prmStoreID.Value = storeID;

				cmd.Parameters.Add(prmEntryID);
				cmd.Parameters.Add(prmStoreID);

				conn.Open();
				reader = cmd.ExecuteReader();

				// True only when a row exists, SynchOn is true and column 1 is NULL, meaning
				// tsTree does not place the folder under ancestor 503; no row, or a SynchOn of
				// false, gives false.
				if (reader.Read() && reader.GetBoolean(0) && reader.IsDBNull(1))
				{

					TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderLinked", "Return true");
					return true;
				}
				TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderLinked", "Return false");
				return false;
			}
			catch (Exception exc)
			{
				TSLogger.LogError("OutShareAddin::LocalDBAdapter::IsFolderSynchronizable", exc);
				return false;
			}
			finally
			{
				this.conn.Close();
				if (reader != null)
				{
					reader.Dispose();
				}
				if (cmd != null)
				{
					cmd.Dispose();
				}
				TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderLinked", "End Sub");
			}
		}

		public bool IsFolderAbleToSynchronizeAndNotSet(string entryID, string storeID)
		{
            TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderAbleToSynchronizeAndNotSet", "Start Sub");
			DbCommand cmd = null;
			try
			{
				cmd = this.conn.CreateCommand();

				cmd.CommandText = SelectIsSynchronizable;

				IDbDataParameter prmEntryID = cmd.CreateParameter();
				prmEntryID.ParameterName = "EntryID";
				prmEntryID.DbType = DbType.String;
				prmEntryID.Value = entryID;

				IDbDataParameter prmStoreID = cmd.CreateParameter();
				prmStoreID.ParameterName = "StoreID";
				prmStoreID.DbType = DbType.String;
				prmStoreID.Value = storeID;

				cmd.Parameters.Add(prmEntryID);
				cmd.Parameters.Add(prmStoreID);

				conn.Open();
				TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderAbleToSynchronizeAndNotSet", "Return");
				// Negates SynchOn: 0 gives true and 1 gives false, while a missing row gives null,
				// then false, then true, so unknown folders also return true.
				return !System.Convert.ToBoolean(cmd.ExecuteScalar());
			}
			catch (Exception exc)
			{
				TSLogger.LogError("OutShareAddin::LocalDBAdapter::IsFolderAbleToSynchronize", exc);
				return false;
			}
			finally
			{
				conn.Close();
				if (cmd != null)
				{
					cmd.Dispose();
				}
				TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderAbleToSynchronizeAndNotSet", "End Sub");
			}
		}

		public bool IsFolderAbleToSynchronize(string entryID, string storeID)
		{

            TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderAbleToSynchronize", "Start Sub");
			DbCommand cmd = null;
			try
			{
				cmd = this.conn.CreateCommand();

				cmd.CommandText = "SELECT Count(*) FROM tsFolders WHERE OlEntryID = ? AND OlStoreID = ?";

				IDbDataParameter prmEntryID = cmd.CreateParameter();
				prmEntryID.ParameterName = "EntryID";
				prmEntryID.DbType = DbType.String;
				prmEntryID.Value = entryID;

				IDbDataParameter prmStoreID = cmd.CreateParameter();
				prmStoreID.ParameterName = "StoreID";
				prmStoreID.DbType = DbType.String;
				prmStoreID.Value = storeID;

				cmd.Parameters.Add(prmEntryID);
				cmd.Parameters.Add(prmStoreID);

				conn.Open();
				TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderAbleToSynchronize", "Return");
				// Counts matching rows, so the result is true whenever the folder is recorded at
				// all, whatever its SynchOn.
				return (System.Convert.ToInt32(cmd.ExecuteScalar()) > 0);
			}
			catch (Exception exc)
			{
				TSLogger.LogError("OutShareAddin::LocalDBAdapter::IsFolderAbleToSynchronize", exc);
				return false;
			}
			finally
			{
				this.conn.Close();
				if (cmd != null)
				{
					cmd.Dispose();
				}
				TSLogger.LogDebug("AddIn.LocalDBAdapter::IsFolderAbleToSynchronize", "End Sub");
			}
		}
	}
}
