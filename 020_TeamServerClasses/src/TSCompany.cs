/*
 * TSCompany is an item class with class code 7 that also talks to a company-specific adapter.
 * Details builds its TSItemDetails on first access and merges the company's phones, addresses and
 * e-mail tables into the item's DataSet. Reload discards it so the next access loads everything
 * again. CreateItem creates the item through the base class and then links it to RelatedAccount
 * when that value is positive.
 */
using System.ComponentModel;
using System.Data;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;

namespace TeamServer.Classes
{
	/// <summary>
	/// Summary description for TSCompany.
	/// </summary>
	internal class TSCompany : TSGenericClass
	{
        #region Private Fields
        private TSItemDetails info;
        private ICompanyAdapter companyAdapter;
        private int accountID;
		#endregion
		#region Construction

		public TSCompany(System.ComponentModel.IContainer container) : base(container)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
            if (DesignMode)
            {
                // Reading Details in design mode forces the detail tables to load.
                TSItemDetails tmp = Details;
            }
		}
		#endregion

		#region Class-specific Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override int TheClass
		{
			get { return 7; }
		}

		protected override string tableName
		{
			get
			{
				// "tsCompanies" is used only while ClassID is 0; otherwise the base name applies.
				if(ClassID==0)
					return "tsCompanies";
				return base.tableName;
			}
		}

		/// <summary>
		/// Gets the detail information for this company.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TSItemDetails Details
		{
			get
			{
				if(info==null)
				{
					info = new TSItemDetails(DataSet, this);

                    DataTable table;
					//Load phones
					table = CompanyAdapter.LoadPhones(ItemID);
					// MergeDataSet turns off constraint checking and merges the rows into the
					// item's DataSet. The loaded table is then cleared and disposed because its
					// rows now live there. Addresses and e-mails follow the same steps below.
					TSBasic.MergeDataSet(dataSet,table);
					table.Clear();
					table.Dispose();
					table=null;

                    //Load addresses
                    table = CompanyAdapter.LoadAddresses(ItemID);
                    TSBasic.MergeDataSet(dataSet, table);
                    table.Clear();
                    table.Dispose();
                    table = null;

                    //Load mail addresses
                    table = CompanyAdapter.LoadEMails(ItemID);
                    TSBasic.MergeDataSet(dataSet, table);
                    table.Clear();
                    table.Dispose();
                    table = null;
				}
				return info;
			}
		}

		#endregion

		#region TSGenericClass

		protected override IItemAdapter CreateAdapter()
		{
			return (IItemAdapter)ClassFactory.GetRemoteDataAdapter(this.TheClass);
		}

        /// <summary>
        /// Returns the specialized CompanyAdapter for this class.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ICompanyAdapter CompanyAdapter
		{
			get
			{
				if(companyAdapter==null)
					companyAdapter=(ICompanyAdapter)DataAdapter;
				return companyAdapter;
			}
		}
		#endregion

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int RelatedAccount
		{
			get{return accountID;}
			set{accountID=value;}
		}


		#region Public Methods
		public TSCompany() {	}

		public TSCompany(int OwnerID) : base(OwnerID)
		{
		}


		public override void Reload()
		{
			info=null;
			base.Reload();
		}

		#region Create Item
		public override int CreateItem()
		{
			base.CreateItem();
			// Runs after base.CreateItem so that ItemID refers to the newly created item; an
			// accountID of 0 or less skips the link.
			if(accountID>0)
				this.CompanyAdapter.RelateToAccount(this.ItemID,accountID);

			return ItemID;
		}
		#endregion

		#region Exists
		public static int Exists(int parentID, string name)
		{
			// Passes class code 7, the same value TheClass returns.
			return TSItem.Exists(parentID, name, 7);
		}
		#endregion

		#endregion


	}
}
