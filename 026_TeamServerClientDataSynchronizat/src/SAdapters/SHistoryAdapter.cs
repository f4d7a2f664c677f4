/*
 * Keeps a record of synchronization runs in the tsSynchHistory table and reads it back. A run is
 * opened with SynchronizationStarted, which returns its ID; that ID must then be passed to
 * SynchronizationCompleted or SynchronizationFailed, which set the end time and status on the same
 * row. Each command property builds a fresh command on the shared, lazily created connection every
 * time it is read. The calling method disposes that command in a finally block and clears the
 * field, so no command survives between calls.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using TeamServer.Data;
using TeamServer.Logger;
using TeamServer.Utils;

namespace TeamServer.Client.DataSynchronization.SAdapters
{
	/// <summary>
	/// Adaptador de los eventos de sincronización.
	/// </summary>
	public class SHistoryAdapter
	{
		private const string Table = "tsSynchHistory";

		private const string COL_STARTTIME		 = "StartTime";
		private const string COL_ENDTIME		 = "EndTime";
		private const string COL_FAILREASON		 = "FailReason";
		private const string COL_SYNCSTATUS		 = "SynchStatus";		

		/// <summary>
		/// Shared connection for the command properties and GetHistory; it is created on first use
		/// by Connection and is never closed here.
		/// </summary>
		private DBConnection  conn = null;

		private DBCommand cmd_FSInsert		= null;
		private DBCommand cmd_FSUpdate		= null;
		private DBCommand cmd_FSFailed		= null;
		private DBCommand cmd_CheckConflicts= null;
						
		private DbDataAdapterHelper	dataAdapterHelper = null;

		public DBConnection Connection 
		{
			get {
				if (conn == null)
				{
					conn = DBConnection.CreateConnection();
				}
				return conn;
			}
		}

		private DbDataAdapterHelper DataAdapterHelper {
			get {				
				if (dataAdapterHelper == null) 
				{
					dataAdapterHelper = new DbDataAdapterHelper();
				}
				return dataAdapterHelper;
			}
		}
		public SHistoryAdapter()
		{

		}

		#region Comandos

		private DBCommand cmd_GetLastSynchronization = null;
		/// <summary>
		/// Rebuilt on every read and stored in the field so that GetLastSynchronizationTime can
		/// dispose it afterwards.
		/// </summary>
		private DBCommand Cmd_GetLastSynchronization 
		{
			get 
			{	
				#region sql

				string sql = "SELECT MAX(EndTime)"
					+ " FROM tsSynchHistory"
					+ " WHERE SynchStatus = " + Convert.ToInt32(SStatus.Successfull);					

				#endregion

				cmd_GetLastSynchronization = Connection.CreateDBCommand(sql);
				
				return cmd_GetLastSynchronization;
			}
		}

		private DBCommand Cmd_CheckConflicts 
		{
			get 
			{	
				#region sql

				// Counts the items whose ParentID equals the fixed value in the query;
				// CheckConflicts treats any count above zero as conflicts.
				string sql = "SELECT COUNT(*)"
					+ " FROM tsItems"
					+ " WHERE ParentID = 505 ";

				#endregion

				cmd_CheckConflicts = Connection.CreateDBCommand(sql);
				
				return cmd_CheckConflicts;
			}
		}

		
		private DBCommand Cmd_FSInsert 
		{
			get 
			{
				#region sql

				string sql = "INSERT INTO tsSynchHistory"
					+ " (SynchID,StartTime,SynchStatus)"
					+ " VALUES (?,?,?)";

				#endregion

				// The ? markers are matched by position, so the AddParameter calls must follow the
				// column order of the SQL. The values given here are placeholders; the real values
				// come from ExecuteNonQuery.
				cmd_FSInsert = Connection.CreateDBCommand(sql);

				cmd_FSInsert.AddParameter("SynchID", 0);				
				cmd_FSInsert.AddParameter(COL_STARTTIME	, DateTime.Now);
				cmd_FSInsert.AddParameter(COL_SYNCSTATUS, 0);
				return cmd_FSInsert;
			}
		}
		private DBCommand Cmd_FSUpdate 
		{
			get 
			{				
				#region sql

				string sql = "UPDATE tsSynchHistory"
					+ " SET EndTime=?, SynchStatus= ?"
					+ " WHERE SynchID = ? ";

				#endregion

				// Parameter order EndTime, SynchStatus, SynchID matches the SET and WHERE markers;
				// reordering would write the ID into the status column.
				cmd_FSUpdate = Connection.CreateDBCommand(sql );
				cmd_FSUpdate.AddParameter(COL_ENDTIME	   , DateTime.Now);					
				cmd_FSUpdate.AddParameter(COL_SYNCSTATUS   , 0);
				cmd_FSUpdate.AddParameter("SynchID"		   , 0);

				return cmd_FSUpdate;
			}
		}

		private DBCommand Cmd_FSFailed 
		{
			get 
			{				
				#region sql
				
				string sql = "UPDATE tsSynchHistory"
					+ " SET EndTime=?, SynchStatus= ?, FailReason = ?"
					+ " WHERE SynchID = ? ";

				#endregion
				
				cmd_FSFailed = Connection.CreateDBCommand(sql) ;
				
				cmd_FSFailed.AddParameter(COL_ENDTIME	   , DateTime.Now);						
				cmd_FSFailed.AddParameter(COL_SYNCSTATUS   , 0);
				cmd_FSFailed.AddParameter(COL_FAILREASON   , "");
				cmd_FSFailed.AddParameter("SynchID"		   , 0);

				return cmd_FSFailed;
			}
		}
		#endregion

		#region Publics para manipular historicos de sincronización

		/// <summary>
		/// Inject on database a synchronization.
		/// </summary>
		/// <returns>The ID of synchronization execution.</returns>
		public int NewSynchronization()
		{
			// Uses its own short-lived connection rather than the shared one, and takes the first
			// of the one ID requested from GetNewID.
			int newSynchID = 0;			
			using (DBConnection conn = DBConnection.CreateConnection())
			{
				newSynchID = conn.GetNewID(Table, null, null, 1)[0];
			}
			return newSynchID;
		}

		/// <summary>
		/// Register the historial of a connection.
		/// </summary>
		/// <returns>id del registro de historico.</returns>
		public int SynchronizationStarted ()
		{					
			int synchID = NewSynchronization();

			try 
			{
				// The arguments follow the parameter order SynchID, StartTime, SynchStatus, so the
				// row starts with status 0 and no end time.
				Cmd_FSInsert.ExecuteNonQuery(synchID, DateTime.Now, 0);				
				return synchID;
			}
			finally 
			{ 
				if (cmd_FSInsert != null) 
				{ 
					cmd_FSInsert.Dispose(); 
					cmd_FSInsert = null; }
			} 
		}

		/// <summary>
		///  Set state of a succesfull synchronization execution
		/// </summary>
		/// <param name="synchID">The ID of a succesfull connection</param>
		public void SynchronizationCompleted (int synchID)
		{			
			// For example, if the conflict query counts 3 items, the row is closed with Conflicts
			// instead of Successfull. GetLastSynchronizationTime then ignores that run, because it
			// reads only Successfull rows.
			int SynchStatusValue = CheckConflicts() == true ? Convert.ToInt32 (SStatus.Conflicts) : Convert.ToInt32(SStatus.Successfull);
			try 
			{
				Cmd_FSUpdate.ExecuteNonQuery(DateTime.Now	 , SynchStatusValue, synchID);				
			}
			finally 
			{ 
				if (cmd_FSUpdate != null) 
				{ 
					cmd_FSUpdate.Dispose(); 
					cmd_FSUpdate = null;} 
			} 
		}


		/// <summary>
		/// Check if there are conflicted elements.
		/// </summary>
		/// <returns>True if there is conflicts, otherwise false.</returns>
		private bool CheckConflicts()
		{						
			bool resultValue;
			try 
			{
				// A NULL result from ExecuteScalar becomes 0 through Convert.ToInt32, which counts
				// as no conflicts.
				resultValue = Convert.ToInt32(Cmd_CheckConflicts.ExecuteScalar()) > 0 ? true : false;
			}
			finally 
			{ 
				if (cmd_CheckConflicts != null) 
				{ 
					cmd_CheckConflicts.Dispose(); 
					cmd_CheckConflicts = null;} 
			} 
			return resultValue;
		}

		/// <summary>
		///  Set state of a unsucessfull synchronization execution
		/// </summary>
		/// <param name="synchID">The ID of the unsuccesfull connection</param>
		/// <param name="reason">The reason of the failture</param>
		/// <param name="exMessage">The internal exception message. For debug purposes.</param>
		public void SynchronizationFailed(int synchID, SStatus reason, string exMessage)
		{			
			try 
			{
				// The reason enum is stored as its integer value in SynchStatus, and the exception
				// text is stored as FailReason.
				this.Cmd_FSFailed.ExecuteNonQuery(DateTime.Now, Convert.ToInt32(reason), exMessage, synchID);
			}
			finally 
			{ 
				if (cmd_FSFailed != null) 
				{ 
					cmd_FSFailed.Dispose(); 
					cmd_FSFailed = null;} 
			} 
		}
		#endregion

		#region getHistory

		/// <summary>
		///  Get history of changes from a datetime.
		/// </summary>
		/// <param name="since">From which date take the changes.</param>
		/// <returns>A datatable containing the history.</returns>
		internal DataTable GetHistory(DateTime since)
		{
			DataTable dt = new DataTable("History");
			
			// The comparison is strict, so a run that started exactly at since is not returned.
			string sqlStatement = "SELECT * FROM tsSynchHistory WHERE StartTime > ?";
			DBCommand cmd = null;
			try 
			{
				cmd = Connection.CreateDBCommand(sqlStatement);
				cmd.AddParameter  ( "since"		 ,since			);
				DataAdapterHelper.FillDataTable(dt, cmd, Connection);
				return dt;
			}
			finally 
			{ 			
				if (cmd != null) 
				{ 
					cmd.Dispose(); 
					cmd = null;} 
			} 			
		}

		#endregion

		#region GetLastSynchronization

		/// <summary>
		/// Get last successful synchronization.
		/// </summary>
		/// <returns>Datetime of last synchronization.</returns>
		internal DateTime GetLastSynchronizationTime()
		{			
			try 
			{
				object lastSynch = Cmd_GetLastSynchronization.ExecuteScalar();
				// When no successful run exists, MAX returns NULL and the current time is
				// returned, so callers cannot tell "never synchronized" from "just synchronized".
				if (lastSynch == null || lastSynch == DBNull.Value)
					return DateTime.Now;
				else
					return Convert.ToDateTime(lastSynch);
			}
			finally 
			{ 				
				if (cmd_GetLastSynchronization != null) 
				{ 
					cmd_GetLastSynchronization.Dispose(); 
					cmd_GetLastSynchronization = null;} 
			} 			
		}
		#endregion
	}
}
