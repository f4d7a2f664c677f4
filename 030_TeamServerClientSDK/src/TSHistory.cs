using TeamServer.Classes.Factory;
using TeamServer.Configuration;
using System;
using TeamServer.Interfaces;
using System.Data;
using TeamServer.Classes;
using TeamServer.Utils;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// A class which contains history information about the instance of the TSItem object.
	/// </summary>
	public class TSHistory
	{
		#region Private fields
		private TSItem parent;

		/// <summary>
		/// The column names depend on the item's class, so they are looked up from its class info
		/// before each query.
		/// </summary>
		private string ITEM_ID_COL = "";
		private string CLASS_ID_COL = "";
		private string REVISION_COL = "";
		private string REV_COMMENT_COL = "";
		private string DATE_CREATED_COL = "";
		private string EDITOR_ID_COL = "";

		private string fieldlist = "";
		#endregion

		#region Constructors / Destructors
		internal TSHistory(TSItem parent)
		{
			this.parent = parent;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Gets all history items list for the instance of the TSItem object.
		/// </summary>
		/// <returns>The list of history items.</returns>
		public TSHistoryList Get()
		{
			InitFields();
			return FillHistoryList(fieldlist, null);
		}
		
		/// <summary>
		/// Gets history items list of the TSItem object for the current user.
		/// </summary>
		/// <returns>The list of history items.</returns>
		public TSHistoryList GetOwn()
		{
			return GetByUser(TSSession.CurrentSession.CurrentUser);
		}

		/// <summary>
		/// Gets history items list of the TSItem object for a user you set.
		/// </summary>
		/// <returns>The list of history items.</returns>
		public TSHistoryList GetByUser(TSUser user)
		{
			InitFields();

			TSFilter filter = new TSFilter();
			filter.Add(TSSession.CurrentSession.Classes.Get(parent.ClassID).Field("EditorID"), TSFilter.OperationsEnum.Equal, user.ID);

			return FillHistoryList(fieldlist, filter.GenerateFilterArray());
		}
		#endregion

		#region Private methods
		private void InitFields()
		{
			TSClassInfo ci = TSSession.CurrentSession.Classes.Get(parent.ClassID);

			this.ITEM_ID_COL = ci.Field("ItemID");
			this.CLASS_ID_COL = ci.Field("ClassID");
			this.REVISION_COL = ci.Field("Revision");
			this.REV_COMMENT_COL = ci.Field("RevComment");
			this.DATE_CREATED_COL = ci.Field("DateCreated");
			this.EDITOR_ID_COL = ci.Field("EditorID");

			// Columns the class does not map (null) are left out of the select list; a trailing
			// comma remains if DateCreated alone is unmapped.
			this.fieldlist = (ITEM_ID_COL == null ? "" : ITEM_ID_COL + ", ") + (CLASS_ID_COL == null ? "" : CLASS_ID_COL + ", ") + (REVISION_COL == null ? "" : REVISION_COL + ", ") +
								(REV_COMMENT_COL == null ? "" : REV_COMMENT_COL + ", ") + (EDITOR_ID_COL == null ? "" : EDITOR_ID_COL + ", ") + (DATE_CREATED_COL == null ? "" : DATE_CREATED_COL);
		}

		private TSHistoryList FillHistoryList(string fields, SQLFilterStruct[] filter)
		{
			TSHistoryList lst = new TSHistoryList();
			if(parent == null)
				throw new Exception("Parent item of History is not initialized.");

			DataTable table = parent.ItemAdapter.GetItemHistory(parent.ItemID, fields, filter);

			// Rows are read in reverse, so the list order is the opposite of the table order.
			for(int i=table.Rows.Count-1; i>=0; i--)
			{
				DataRow row = table.Rows[i];
				lst.Add(new TSHistoryItem(
							(int)row[REVISION_COL],
							REV_COMMENT_COL != null ? "" + row[REV_COMMENT_COL] : "",
							(DateTime)row[DATE_CREATED_COL],
							(int)row[ITEM_ID_COL],
							(int)row[CLASS_ID_COL],
							(int)row[EDITOR_ID_COL]
							)
				);
			}
			return lst;
		}
		#endregion
	}
}
