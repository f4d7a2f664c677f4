using System;
using System.Data;
using System.Data.Common;
using TeamServer.Interfaces;
using TeamServer.Data;

namespace TeamServer.DataAdapters
{
	/// <summary>
	/// SchedulerAdapter
	/// </summary>
	public class SchedulerAdapter : ReminderAdapter
	{		
		protected DbDataAdapter		schedulAdapter;
		protected DictionaryAdapter	dictionary;
		protected ITrigger			trigger;
		
		/// <summary> sqlSelect for the scheduler. EntryID (reservationID),
		/// ReferenceID (resource ID) </summary>
		/// <returns>sql statement for the select command</returns>
		protected override string sqlSelect 
		{
			get
			{
				return sqlSelectSchedulers;
			}
		}
		
		/// <summary> sqlWhereTime. Selects schedulers that are active at the given
		/// point in time
		/// </summary>
		/// <returns>sql where clause for the time range</returns>
		protected string sqlWhereTime
		{
			get 
			{
				return " (StartDate < ? AND (EndDate >  ? OR NoEndDate = 1)) ";
			}
		}

		protected override string TableName
		{
			get
			{
				return "tsSchedulers";
			}
		}

		protected override string DSTableName
		{
			get
			{
				// The DataSet table name is spelled differently from the database table name in
				// TableName. Code that looks up this table in a DataSet must use this spelling.
				return "tsSchedullers";
			}
		}


		private string sqlSelectSchedulers = 
			"SELECT EntryID, OwnerID, RecipientID, ReferenceID, "
			+ "Text, StartDate, EndDate, Occurrences, Interval, ReccurenceTypeID, NoEndDate "
			+ "FROM tsSchedulers";

		public SchedulerAdapter()
		{
		}
		/// <summary> Returns the schedulers assigned to the current user, optionally
		/// restricted to those active at the start or end of the given time range
		/// </summary>
		public override DataTable FillAssigned(DateTime timeFrom, DateTime timeTo)
		{
			DataTable T = new DataTable(DSTableName);
			bool timeStartDefined = timeFrom != DateTime.MinValue;
			bool timeEndDefined = timeTo != DateTime.MaxValue;
			DBCommand cmd = Connection.CreateDBCommand(
				Connection.GetNormalizedCommandText(
				sqlSelect + " WHERE " + sqlWhereReceipient, "@RecipientID"));
			cmd.AddParameter("@RecipientID", Connection.CurrentUserID);
			if (timeStartDefined)
			{
				// Each time point selects schedulers active at that instant: started before it and
				// not yet ended, or open-ended. The same value is bound to both placeholders.
				cmd.CommandText += " AND (" + Connection.GetNormalizedCommandText(sqlWhereTime, "@TimeFrom,@TimeTo");
				cmd.AddParameter("@TimeFrom", timeFrom);
				cmd.AddParameter("@TimeTo", timeFrom);
			}
			if (timeEndDefined)
			{
				// With both bounds given, the result is schedulers active at timeFrom OR at
				// timeTo, not those overlapping the whole range. For example, one running only
				// between the two points is not returned.
				cmd.CommandText += timeStartDefined ? " OR " : " AND (";
				cmd.CommandText += Connection.GetNormalizedCommandText(sqlWhereTime, "@TimeFrom,@TimeTo");
				// The parameters are added in placeholder order, so these two follow the timeFrom
				// pair when both bounds are set.
				cmd.AddParameter("@TimeFrom", timeTo);
				cmd.AddParameter("@TimeTo", timeTo);
			}
			if (timeStartDefined || timeEndDefined)
			{
				// The closing parenthesis matches the one opened by whichever bound came first.
				// Without it, the OR would escape the RecipientID condition.
				cmd.CommandText += ")";
			}
			DataAdapterHelper.FillDataTable(T, cmd, Connection);
			cmd.Dispose();
			cmd = null;
			return(T);
		}
	}
}
