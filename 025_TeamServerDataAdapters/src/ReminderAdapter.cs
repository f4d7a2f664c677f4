using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using TeamServer.Interfaces;
using TeamServer.Data;

namespace TeamServer.DataAdapters
{
	/// <summary>
	/// ReminderAdapter implements IEventAdapter and operates with reminders.
	/// Also it's base class for SchedullerAdapter. Schedullers as special kind 
	/// of Reminders are supported here too.
	/// </summary>
	public class ReminderAdapter : IEventAdapter
	{
		protected DbDataAdapter		Adapter;
		private DBCommand			cmdDelete;
		private DBConnection		conn = null;
		private DbDataAdapterHelper	dataAdapterHelper = null;
		
		
		/// <summary> sqlSelect returns SELECT command text.
		/// It's marked virtual to make it easier to redefine when your Discipline
		/// has to override ReminderAdapter interface
		/// </summary>
		/// <returns>sql statement for the select command</returns>
		protected virtual string sqlSelect 
		{
			get 
			{
				string sqlSelect = 
					"SELECT EntryID, OwnerID, RecipientID, ReferenceID, Time, "
					+ "ReminderText " +
					"FROM tsReminders ";
				return sqlSelect;
			}			
		}
		
		/// <summary>Deletion statement for the current reminder</summary>
		/// <returns>sql statement for the delete command</returns>
		protected virtual string sqlDeleteReminder
		{
			get
			{
				string sqlDelete = " DELETE From "
					+ TableName + " WHERE EntryID = ? AND OwnerID = ?";
				return sqlDelete;
			}
		}

        /// <summary>Lower time bound condition</summary>
        /// <returns>where time for starter</returns>
        protected virtual string sqlWhereTime1
        {
            get
            {
                return " Time > ?";
            }
        }

        /// <summary>Upper time bound condition</summary>
        /// <returns>where time for ender</returns>
        protected virtual string sqlWhereTime2
        {
            get
            {
                return " Time <  ? ";
            }
        }

        /// <summary>Database table name</summary>
        /// <returns>table name</returns>
        protected virtual string TableName
        {
            get
            {
                return "tsReminders";
            }
        }

        protected virtual string DSTableName
        {
            get
            {
                return "tsReminders";
            }
        }

		/// <summary>
		/// Returns connection
		/// </summary>
		public DBConnection Connection
		{
			get
			{
				if (conn == null)
				{
					conn = DBConnection.GetConnection();
				}
				return conn;
			}
		}

		/// <summary>
		/// Handles data adapter operations
		/// </summary>
		protected DbDataAdapterHelper DataAdapterHelper
		{
			get
			{
				if (dataAdapterHelper == null)
				{
					dataAdapterHelper = new DbDataAdapterHelper();
				}
				return (dataAdapterHelper);
			}
		}
		/// <summary>
		/// The positional "?" placeholders are rewritten by GetNormalizedCommandText using the
		/// parameter names given alongside each clause.
		/// </summary>
		protected string sqlWhereOwner = " OwnerID = ? ";
		protected string sqlWhereReceipient = " RecipientID = ? ";
		public ReminderAdapter()
		{
			Adapter = Connection.CreateDataAdapter();
			// Rows from the adapter's default "Table" result are mapped onto DSTableName, so
			// subclasses that override it get their own DataSet table name.
			Adapter.TableMappings.Add("Table", DSTableName);
		}

		public System.Data.DataSet New(bool isEmpty)
		{
			return null;
		}
		public Identifiers Create(DataTable table)
		{
			Identifiers identifiers;
			identifiers.TableName = DSTableName;
			ArrayList idPairs = new ArrayList();
			IDPair idPair;
			idPair.NewRev = -1;
			// Only added rows are sent. GetChanges returns null when nothing was added, and empty
			// identifiers are returned then.
			DataTable T = table.GetChanges(DataRowState.Added);
			if (T == null)
			{
				identifiers.IDs = new IDPair[0];
				return (identifiers);
			}
			int[] Ids = null;
			// IDs are fetched on a separate connection that is disposed at once, outside the
			// transaction opened below.
			using (DBConnection newConn = DBConnection.CreateConnection())
			{
				Ids = newConn.GetNewID(TableName, T, "EntryID", T.Rows.Count);
			}
			int i = 0;
			foreach (System.Data.DataRow r in T.Rows)
			{
				idPair.OldID = Convert.ToInt32(r["EntryID"]);
				// Each placeholder EntryID is paired with the server ID at the same position, so
				// the ID array must hold one entry per added row in row order. A zero ID means
				// none was issued, and the whole create stops before anything is written.
				idPair.NewID = Ids[i++];
				if (idPair.NewID == 0)
				{
					throw new Exception("Server is too busy to handle your request. Please, try again later.");
				}
				r["EntryID"] = idPair.NewID;
				// The owner is always the current user, whatever the row held. Delete relies on
				// this, since it only removes rows whose OwnerID matches the caller.
				r["OwnerID"] = Connection.CurrentUserID;
				idPairs.Add(idPair);
			}
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				Connection.SetAdapterCommandsFromCommand(Adapter, this.sqlSelect);
				DataAdapterHelper.UpdateDataTable(T, Adapter, Connection);
				Connection.Commit(this);
				Connection.Close(this);
			}
			catch (Exception ex)
			{
				Connection.Rollback(this);
				Connection.Close(this);
				// The pairs are dropped on failure so no caller sees old-to-new mappings for rows
				// that were rolled back.
				idPairs.Clear();
				throw ex;
			}
			identifiers.IDs = new IDPair[idPairs.Count];
			idPairs.CopyTo(identifiers.IDs, 0);
			idPairs.Clear();
			return (identifiers);
		}
		public void Update(DataTable table)
		{
			// Only modified rows are saved. Added and deleted rows in the table are left untouched
			// here.
			DataTable T = table.GetChanges(DataRowState.Modified);
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				Connection.SetAdapterCommandsFromCommand(Adapter, this.sqlSelect);
				DataAdapterHelper.UpdateDataTable(T, Adapter, Connection);
				Connection.Commit(this);
				Connection.Close(this);
			}
			catch (Exception ex)
			{
				Connection.Rollback(this);
				Connection.Close(this);
				throw ex;
			}
		}
		public void Delete(int reminderID)
		{
			try
			{
				Connection.Open(this);
				Connection.BeginTransaction(this, IsolationLevel.ReadUncommitted);
				this.cmdDelete = Connection.CreateDBCommand(
					Connection.GetNormalizedCommandText(this.sqlDeleteReminder, "@ID,@OwnerID"));
				cmdDelete.AddParameter("@ID", reminderID);
				cmdDelete.AddParameter("@OwnerID", Connection.CurrentUserID);
				// The delete matches both EntryID and OwnerID, so zero affected rows covers both a
				// missing reminder and one owned by someone else. Both cases are reported as a
				// permission failure and rolled back.
				int res = cmdDelete.ExecuteNonQuery();
				if (res == 0)
				{
					throw new Exception("You have no permission to delete the event (" + reminderID + ")");
				}
				cmdDelete.Dispose();
				cmdDelete = null;
				Connection.Commit(this);
				Connection.Close(this);
			}
			catch (Exception ex)
			{
				Connection.Rollback(this);
				Connection.Close(this);
				if (cmdDelete != null)
				{
					cmdDelete.Dispose();
				}
				cmdDelete = null;
				throw ex;
			}
		}

		/// <summary> Returns the reminders owned by the current user
		/// </summary>
		public DataTable FillOwn()
		{
			DataTable T = new DataTable(DSTableName);
			DBCommand cmd = Connection.CreateDBCommand(
				Connection.GetNormalizedCommandText(
				sqlSelect + " WHERE " + sqlWhereOwner, "@OwnerID"));
			cmd.AddParameter("@OwnerID", Connection.CurrentUserID);
			DataAdapterHelper.FillDataTable(T, cmd, Connection);
			cmd.Dispose();
			cmd = null;
			return(T);
		}

		/// <summary> Returns the reminders assigned to the current user, optionally
		/// restricted to the given time range
		/// </summary>
		public virtual DataTable FillAssigned(DateTime timeFrom, DateTime timeTo)
		{
			// The table is named "tsReminders" directly rather than through DSTableName.
			DataTable T = new DataTable("tsReminders");
            // MinValue for timeFrom and MaxValue for timeTo mean "unbounded", so that side of the
            // range adds no condition.
            bool timeStartDefined = timeFrom != DateTime.MinValue;
            bool timeEndDefined = timeTo != DateTime.MaxValue;
			DBCommand cmd = Connection.CreateDBCommand(
				Connection.GetNormalizedCommandText(
				sqlSelect + " WHERE " + sqlWhereReceipient, "@RecipientID"));
			cmd.AddParameter("@RecipientID", Connection.CurrentUserID);
			if (timeStartDefined)
			{
				// Both bounds are exclusive. A reminder exactly at timeFrom or timeTo is not
				// returned.
				cmd.CommandText += Connection.GetNormalizedCommandText(" AND " + sqlWhereTime1, "@TimeFrom");
				cmd.AddParameter("@TimeFrom", timeFrom);
			}
			if (timeEndDefined)
			{
				cmd.CommandText += Connection.GetNormalizedCommandText(" AND " + sqlWhereTime2, "@TimeTo");
				cmd.AddParameter("@TimeTo", timeTo);
			}
			DataAdapterHelper.FillDataTable(T, cmd, Connection);
			cmd.Dispose();
            cmd = null;
            return (T);
		}
	}
}
