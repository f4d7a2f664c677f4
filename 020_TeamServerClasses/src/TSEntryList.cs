/*
 * Wraps a DataTable as a list of entries with one shared cursor. TSEntryData holds the table, a
 * lazily built DataView that shows only current rows, and the index of the row it points at; its
 * accessors read and write columns of that row and fall back to defaults when the index or column
 * is missing. TSEntryList owns the table, creates its TSEntryData through an overridable factory,
 * and moves the cursor by position or by primary key value. It is its own enumerator and gives out
 * the same TSEntryData object as Current on every step, so two loops over one list share one
 * position.
 */
using System;
using System.Data;
using System.ComponentModel;

using System.Collections;

namespace TeamServer.Classes 
{
	public class TSEntryData
	{
		protected DataTable table;
		protected int currentRowIndex;
		/// <summary>
		/// Created on first read of View; the CurrentRows filter hides deleted rows, so Count and
		/// every position skip them.
		/// </summary>
		private DataView view;

		internal DataRow CurrentRow
		{
			get 
			{ 
				// Indexes the view, not the table, so positions count only the rows the view
				// shows.
				return View[idx].Row;
			}
		}

		internal DataView View 
		{
			get 
			{
				if(view == null) 
				{
					view = new DataView(this.table);
					view.RowStateFilter = DataViewRowState.CurrentRows;
				}

				return view;
			}
		}

		public int EntryID
		{
			// Returns 0 when the cursor is off the view or the table has no EntryID column.
			get {return this.IsValid("EntryID") ? Convert.ToInt32(View[currentRowIndex].Row["EntryID"]) : 0 ;}
		}

		protected bool IsValid(string fieldName)
		{
			// True only with a table, a cursor inside 0..View.Count-1 and a column of that name;
			// every accessor in TSReminderData checks this first.
			return (this.table != null && this.currentRowIndex >= 0 && this.currentRowIndex < View.Count) && this.table.Columns.Contains(fieldName);
		}

		internal int idx 
		{
			get { return this.currentRowIndex; }
			set
			{
				// -1 is accepted as "before the first row", which MoveNext and Reset rely on;
				// anything below -1 or at View.Count and above throws.
				if(value >= -1 && value < View.Count)
					this.currentRowIndex = value;
				else
					throw new IndexOutOfRangeException();
			}
		}

		public TSEntryData(DataTable table) 
		{
			this.table = table;
			// Starts on the first visible row, or at -1 when the table has none.
			this.currentRowIndex = ( View.Count > 0) ? 0 : -1;
		}
	}

	/// <summary>
	/// Typed accessors for one reminder row; getters return a fallback (current time, null or -1)
	/// when IsValid fails, and setters then do nothing.
	/// </summary>
	public class TSReminderData : TSEntryData
	{
		internal TSReminderData(DataTable table) : base(table) {}

		[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public DateTime Time
		{
			get 
			{
				if(this.IsValid("RemTime"))
					return Convert.ToDateTime(CurrentRow["RemTime"]);
				return DateTime.Now;
			}
			set 
			{ 
				if(IsValid("RemTime")) 
					CurrentRow["RemTime"] = value;
			}
		}

		[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public string ReminderText
		{
			get 
			{ 
				return (this.IsValid("ReminderText")) ? Convert.ToString(CurrentRow["ReminderText"]) : null; 
			}
			set
			{
				if(IsValid("ReminderText"))
					CurrentRow["ReminderText"] = value;
			}
		}

		protected int FromUserID 
		{
			get 
			{ 
				return (this.IsValid("OwnerID")) ? Convert.ToInt32(CurrentRow["OwnerID"]) : -1; 
			}
			set
			{
				if(IsValid("OwnerID"))
					CurrentRow["OwnerID"] = value;
			}
		}

		private int ToUserID 
		{
			get 
			{ 
				return (this.IsValid("ReceipientID")) ? Convert.ToInt32(CurrentRow["ReceipientID"]) : -1; 
			}
			set
			{
				if(IsValid("ReceipientID"))
					CurrentRow["ReceipientID"] = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public TSUser FromUser
		{
			get 
			{ 
				return null;
			}
			set
			{
				// Stores only the user's ItemID in OwnerID, so value must not be null.
				this.FromUserID = value.ItemID;
			}
		}

		[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public TSUser ToUser
		{
			get 
			{ 
				return null;
			}
			set
			{
				this.ToUserID = value.ItemID;
			}
		}

		private int ReferenceID 
		{
			get 
			{ 
				return (this.IsValid("ReferenceID")) ? Convert.ToInt32(CurrentRow["ReferenceID"]) : -1; 
			}
			set
			{
				if(IsValid("ReferenceID"))
					CurrentRow["ReferenceID"] = value;
			}
		}

		[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public TSItem ReferenceItem 
		{
			get { return null; }
			set { ReferenceID = value.ItemID; }
		}
	}

	public class TSEntryList : Component , IEnumerator, IEnumerable, IListSource
	{
		protected DataTable table;
		private int tempId;

		/// <summary>
		/// Each read decrements first: -1, then -2, and so on.
		/// </summary>
		protected int TempID { get { return (tempId = tempId - 1); } }

		public DataTable DataTable { get { return table; } }
		
		[Browsable(false), 
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public DataRow CurrentRow { get { return data.CurrentRow; } }

		[Browsable(false), 
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public int CurrentRowIndex
		{
			get { return data.idx; }
			set { data.idx = value; }
		}

		[Browsable(false), 
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public int Count { get { return (data.View != null) ? data.View.Count : 0; } }

		protected virtual void SetDefaults(DataRow row) 
		{}

		/// <summary>
		/// Adds a row with subclass defaults and leaves the shared cursor on it, found by its
		/// EntryID; SetDefaults must fill EntryID, or the int cast throws.
		/// </summary>
		public virtual TSEntryData Add()
		{
			DataRow row = this.table.NewRow();
			this.SetDefaults(row);
			this.table.Rows.Add(row);
			MoveTo((int)row["EntryID"]);
			return data;
		}

		public bool MoveNext()
		{
			// Past the last row the cursor goes back to -1 so the next loop starts over, and false
			// ends the foreach.
			if(data.idx + 1 >= Count) 
			{ 
				data.idx = -1; return false;
			}
			data.idx++;
			
			return true;
		}

		private int findRowInView(DataView view, int intValue)
		{
			// Matches against the first primary key column only, read as int; returns -1 when the
			// table has no key or no visible row matches.
			DataColumn[] key = this.table.PrimaryKey;
			if(key.Length == 0) return -1;

			int len = view.Count;
			for(int i = 0; i < len; i++)
			{
				if((int)data.View[i].Row[key[0].ColumnName] == intValue) return i;
			}

			return -1;
		}

		public bool MoveTo(int ID)
		{
			if(data.View == null) return false;
			// A miss sets the cursor to -1 rather than leaving it where it was.
			data.idx = findRowInView(data.View, ID);
			return data.idx >= 0;
		}

		public virtual bool Delete(int ID)
		{
			if(this.table == null) return false;


			// Looked up in the filtered view, so a row already deleted counts as missing and false
			// is returned.
			int idx = findRowInView(data.View, ID);
			if(idx == -1) return false;

			DataRow row = data.View[idx].Row;

			if(row != null)
			{
				// Marks the row deleted, which drops it from the view at once; it stays in the
				// table until changes are accepted, except a row that was only added, which is
				// removed outright.
				row.Delete();
				return true;
			}
			return false;
		}

		public TSEntryList() {}

		protected override void Dispose( bool disposing )
		{		
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected virtual TSEntryData createEntryData()
		{
			return new TSEntryData(this.table);
		}

		public TSEntryList(DataTable table) : this()
		{
			this.table = table;
			// table is set before this call because the factory, possibly a subclass override,
			// builds its view over it.
			data = createEntryData();
		}

		#region COMPONENT_CODE
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion COMPONENT_CODE

		protected TSEntryData data;
		#region IListSource Members

		public IList GetList()
		{
			// Bound controls get the filtered view, so they see only current rows.
			return data.View;
		}

		public bool ContainsListCollection
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region IEnumerator Members

		public object Current
		{
			get
			{
				// Always the same TSEntryData object; its values change as the cursor moves, so
				// read them before the next MoveNext.
				return data;
			}
		}

		public void Reset()
		{
			data.idx = -1;
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			// Resets the shared cursor and returns this list, so starting a new foreach restarts
			// any loop already running over it.
			this.Reset();
			return this;
		}

		#endregion
	}
}
