namespace TeamServer.Classes
{
	using System;
	using System.Data;
	using System.ComponentModel;

	using TeamServer.Classes.Factory;

	/// <summary>
	/// One profile row of a user, read from the user's dataset table.
	/// </summary>
	public class TSUserProfileData : TSEntryData
	{
		TSUser user;

		internal TSUserProfileData(DataTable table, TSUser user) : base(table)
		{
			this.user = user;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public int ProfileID
		{
			get { return this.EntryID; }
		}

		/// <summary>
		/// Body of the profile
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ProfileBody
		{
			get {
                // Returns null when the column is not valid for the current row.
                if (!IsValid("XMLDescription"))
                    return null;
				DataRow curRow = this.CurrentRow;
				// The body is loaded lazily: DBNull means it has not been fetched yet.
				if (curRow["XMLDescription"]==System.DBNull.Value) {
					DataRowState state = curRow.RowState;
					curRow["XMLDescription"] = user.UserAdapter.GetProfile(user.ItemID, this.ProfileID);
					// A missing profile becomes an empty string so the cast below cannot fail and
					// it is not fetched again.
					if (curRow["XMLDescription"] == System.DBNull.Value)
						curRow["XMLDescription"] = "";
					// Loading the body must not mark an unchanged row as modified, or Save would
					// send it back.
					if (state == DataRowState.Unchanged) 
						curRow.AcceptChanges();
				}
				return (string)this.CurrentRow["XMLDescription"];
			}
			set 
            {
                if (!IsValid("XMLDescription"))
                    return;
                table.Rows[currentRowIndex]["XMLDescription"] = value; 
            }
		}

		/// <summary>
		/// Sets the ActiveProfileID in tsUserTable to this profile id
		/// </summary>
		public void SetAsActive()
		{			
            // ActiveProfileID is a column of the user table, not of the profile table; the user row
            // is only changed when that table has it.
            if (!user.DataTable.Columns.Contains("ActiveProfileID")) return;
			// Finds the user row by primary key; nothing happens if the row is absent.
			DataRow row = user.DataTable.Rows.Find(user.ItemID);
			if (row==null) return;
			row["ActiveProfileID"] = this.ProfileID;
		}
    }

	[DesignTimeVisible(true)]
	public class TSUserProfile : TSEntryList
	{
		private int id = 0;

		public TSUserProfile(System.ComponentModel.IContainer container)
		{
			this.table = new DataTable();
			this.currentProfile = -1;
		}

		int userID = 0;
		TSUser user;
	
		public TSUserProfileData this[int idx]
		{
			// Moves the shared data object to the index and returns it, so earlier returned
			// references follow the new position.
			get { data.idx = idx; return (TSUserProfileData)data; }
		}

		public TSUserProfileData Get(int id)
		{
			MoveTo(id);
			return (TSUserProfileData)data;
		}
	
		protected override TSEntryData createEntryData()
		{
			return new TSUserProfileData(this.user.DataSet.Tables[MainTable], this.user);
		}
		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected string MainTable { get { return "tsUserProfiles";}}

		private int currentProfile = -1;

		public string error = "";

		public TSUserProfile(int userID, TSUser parent)
		{			
			this.userID = userID;
			this.user = parent;
			// A user ID of 0 or less loads nothing and leaves the table empty.
			if (userID<=0) return;
			DataTable table = user.UserAdapter.FillProfileIDs(userID);
			// Merge this table with dataset
			TSBasic.MergeDataSet(parent.DataSet, table);	// Toss new table into main DS
			this.table = parent.DataSet.Tables[MainTable];
			// The last loaded profile becomes current; an empty table gives -1.
			currentProfile = this.table.Rows.Count-1;
			this.table.TableNewRow += new DataTableNewRowEventHandler(DataTable_TableNewRow);		// Handle New Rows
		}

		/// <summary>
		/// Adds a new profile to the list.
		/// </summary>
		/// <param name="ProfileBody">body of the profile</param>
		public void AddUserProfile(string ProfileBody) 
		{
			DataRow newRow = this.table.NewRow();
			// New profiles get negative IDs, -1, -2 and so on, so they cannot clash with stored
			// positive IDs.
			newRow["EntryID"] = --id;
			newRow["UserID"] = this.userID;
			newRow["XMLDescription"] = ProfileBody;

			this.table.Rows.Add(newRow);
		}

		/// <summary>
		/// Removes a profile from the list.
		/// </summary>
		/// <param name="profileID">the id of the profile to remove</param>
		public void RemoveUserProfile(int profileID) 
		{
			if (table==null) return;
			DataRow[] rows = table.Select("EntryID = " + profileID);
			foreach(DataRow row in rows) {
				row.Delete();
			}
		}
				
		public bool Save()
		{
			error = "";
			// Nothing to send when there are no pending changes.
			if (this.table.GetChanges()==null) return true;
			try {
				user.UserAdapter.UpdateProfiles(this.table.GetChanges());
				// Changes are accepted only after the adapter succeeds; on failure they stay
				// pending and error holds the message.
				this.table.AcceptChanges();
			} catch (Exception e) {
				error = e.Message;
				return false;
			}
			return true;
		}
		
		public void Reload(int newUserID) 
		{
			this.userID = newUserID;
			DataTable profileList = user.UserAdapter.FillProfileIDs(userID);
			TSBasic.MergeDataSet(this.user.DataSet, profileList);	// Toss new table into main DS
			this.table = user.DataSet.Tables["tsUserProfiles"];
			// Unlike the constructor, the first profile becomes current here.
			this.currentProfile = (this.table.Rows.Count>0) ? 0: -1;
		}

		private void DataTable_TableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
		{
			DataRow newRow = e.Row;
			// Each new row gets a temporary ID and this user's item ID, then becomes the current
			// row.
			newRow["EntryID"] = TempID;
			newRow["ItemID"] = this.user.ItemID;
			this.MoveTo((int)newRow["EntryID"]);
		}		
	}
}
