/*
 * Keeps reminders in a local table whose columns the constructor defines, read and written through
 * TSReminderData. Loading merges tables fetched from an IEventAdapter, rows added here get
 * negative temporary ids, and Save sends added, modified and deleted rows to the adapter and then
 * accepts all changes.
 */
using System;
using System.Data;
using System.ComponentModel;
using TeamServer.Interfaces;


namespace TeamServer.Classes 
{
	[System.ComponentModel.DesignTimeVisible(true)]
	public class TSReminder : TSEntryList 
	{
		public TSReminderData this[int idx] 
		{
			get 
			{ 
				// Moves the shared cursor and returns the one shared data object; -1 to Count-1
				// are accepted, other values throw.
				data.idx = idx;
				return (TSReminderData)data; 
			}
		}

		protected override TSEntryData createEntryData() 
		{
			return new TSReminderData(table);
		}

		public TSReminder() :  base(new DataTable()) 
		{
			DataTable dt = this.DataTable;
			
			dt.TableName = "tsReminders";
			// The base constructor already built the data object over this table while it had no
			// columns; its view picks up the columns and rows added here and later.
			DataColumn colEntryID = dt.Columns.Add("EntryID", Type.GetType("System.Int32"));
			dt.Columns.Add("OwnerID", Type.GetType("System.Int32"));
			dt.Columns.Add("ReceipientID", Type.GetType("System.Int32"));
			dt.Columns.Add("ReferenceID", Type.GetType("System.Int32"));
			dt.Columns.Add("RemTime", Type.GetType("System.DateTime"));
			dt.Columns.Add("ReminderText", Type.GetType("System.String"));
			// EntryID becomes the primary key, which MoveTo and Delete search on and Merge matches
			// rows by.
			dt.Constraints.Add("PK", colEntryID, true);
		}

		IEventAdapter adapter;
		/// <summary>
		/// The adapter that is used to fill the Add/Save/Delete
		/// </summary>
		[Browsable(false), 
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public IEventAdapter RAdapter
		{
			get 
			{ 
				if(adapter == null) 
				{
					throw new Exception("Adapter is not set to the Reminder.");
				}

				return adapter;
			}
			set { adapter = value; }
		}

		int TmpID = 0;
		public void Add(DateTime Time, string ReminderText, int ToUserId)
		{
			DataRow newReminders = DataTable.NewRow();

			// Temporary ids count down from -1 so new rows stay distinct until Save; owner and
			// reference stay null.
			newReminders["EntryID"] = (--TmpID);
			newReminders["ReceipientID"] = ToUserId;
			newReminders["RemTime"] = Time;
			newReminders["ReminderText"] = ReminderText;

			DataTable.Rows.Add(newReminders);
			MoveTo(TmpID);
		}

		public void LoadOwnReminders()
		{
			DataTable targetTable = RAdapter.FillOwn();
			// Namespace is copied so the fetched table matches this one in the merge.
			targetTable.Namespace = DataTable.Namespace;

			DataTable.Merge(targetTable);
			targetTable.Dispose();
			targetTable = null;
		}

		public void LoadAssignedReminders(DateTime timeFrom, DateTime timeTo)
		{
			DataTable targetTable = RAdapter.FillAssigned(timeFrom, timeTo);
			targetTable.Namespace = DataTable.Namespace;

			DataTable.Merge(targetTable);

			targetTable.Dispose();
			targetTable = null;
		}

		public void LoadAssignedReminders()
		{
			DataTable targetTable = RAdapter.FillAssigned(DateTime.MinValue, DateTime.MaxValue);
			targetTable.Namespace = DataTable.Namespace;

			DataTable.Merge(targetTable);

			targetTable.Dispose();
			targetTable = null;
		}

		public void Save()
		{
			Identifiers ids;
			// Identifiers is a struct, so its fields can be set without construction; IDs stays
			// null when nothing was added.
			ids.TableName = "tsReminders";
			ids.IDs = null;

			DataTable rdt = DataTable.GetChanges(DataRowState.Added);
			if(rdt != null)
			{
				ids = RAdapter.Create(rdt);
				rdt.Dispose();
			}
			rdt = DataTable.GetChanges(DataRowState.Modified);
			if(rdt != null)
			{
				RAdapter.Update(rdt);
				rdt.Dispose();
			}
			rdt = DataTable.GetChanges(DataRowState.Deleted);
			if(rdt != null)
			{
				foreach(DataRow r in rdt.Rows)
				{
					// A deleted row's values can't be read, so the row is restored to read EntryID
					// and then deleted again.
					r.RejectChanges();
					RAdapter.Delete(Convert.ToInt32(r["EntryID"]));
					r.Delete();
				}
			}
			// ids from Create go to ApplyIdentifiers before AcceptChanges commits every row and
			// removes the deleted ones.
			TSBasic.ApplyIdentifiers(DataTable, ids);
			DataTable.AcceptChanges();
		}
	}
}
