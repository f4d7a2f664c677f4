using System.Data;

namespace TeamServer.Classes
{
	/// <summary>
	/// Summary description for TSAddress.
	/// </summary>
	public class TSAddress : TSEntryList
	{
		private	TSDictionary dicCity;
		private	TSDictionary dicCountry;
		private	TSDictionary dicState;
		private TSItem tsItem;

		#region TSAddress-Specific Propoerties
		/// <summary>
		/// Gets the Address at the specified index.
		/// </summary>
		public TSAddressData this[int idx]
		{
			get
			{
				// Every call moves that one shared cursor, so a TSAddressData taken earlier now
				// reads the row at the new index.
				data.idx=idx;
				return (TSAddressData)data;
			}
		}

		/// <summary>
		/// The list keeps a single TSAddressData over the shared table, and the indexer moves it
		/// rather than making a new object.
		/// </summary>
		protected override TSEntryData createEntryData()
		{
			return new TSAddressData(this, table);
		}
		/// <summary>
		/// Gets a dictionary of standard Countries names.
		/// </summary>
		public TSDictionary Countries
		{
			get
			{
				// Each dictionary is loaded once, on first read; assigning null through the setter
				// makes the next read load it again.
				if(dicCountry==null)
				{
					dicCountry=new TSDictionary();
					dicCountry.GetData("Countries");
				}

				return dicCountry;
			}

            set { dicCountry = value; }
		}

		/// <summary>
		/// Gets a dictionary of standard States names.
		/// </summary>
		public TSDictionary States
		{
			get
			{
				if(dicState==null)
				{
					dicState=new TSDictionary();
					dicState.GetData("States");
				}

				return dicState;
			}

            set { dicState = value; }
		}

		/// <summary>
		/// Gets a dictionary of standard Cities names.
		/// </summary>
		public TSDictionary Cities
		{
			get
			{
				if(dicCity==null)
				{
					dicCity=new TSDictionary();
					dicCity.GetData("Cities");
				}

				return dicCity;
			}

            set { dicCity = value; }
		}
		#endregion

		/// <summary>
		/// Every new row in the table gets a temporary EntryID through the TableNewRow handler.
		/// </summary>
		public TSAddress(DataTable table) : base(table)
		{
			//Set Foreign Keys and Revisions
            DataTable.TableNewRow += new System.Data.DataTableNewRowEventHandler(DataTable_TableNewRow);
        }

		public TSAddress(TSItem item):this(item.DataSet.Tables["tsAddresses"])
		{
			tsItem=item;
		}

        private void DataTable_TableNewRow(object sender, System.Data.DataTableNewRowEventArgs e)
        {
            // This runs for any NewRow call on the table, even from other code, so such rows still
            // get a temporary ID.
            e.Row["EntryID"] = this.TempID;
            // A list built from a bare table has no item, so ItemID and Revision stay unset.
            if (this.tsItem != null)
            {
                e.Row["ItemID"] = this.tsItem.ItemID;
                e.Row["Revision"] = this.tsItem.Revision;
            }
        }
    }
}
