using System;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Client.SDK.DB;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// The class which represents administration of TeamServer, i.e. company which using 
	/// this TeamServer software.
	/// </summary>
	public class TSCompany : TSGenericObject
	{
		#region Private members
		TeamServer.Classes.TSItemDetails genDetails;
		TSAccount currAccount;
		TSEMails emails;
		TSAddresses addresses;
		TSPhones phones;
		#endregion

		#region Protected members
		/// <summary>
		/// Persistence for the company goes through the administration account's item.
		/// </summary>
		protected override TeamServer.Classes.TSItem GenericObject
		{
			get { return currAccount.GenAccount; }
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets or sets name of a company.
		/// </summary>
		public string Name 
		{ 
			get 
			{ 
				if(currAccount.GenAccount == null) throw new Exception("Company info is not initialized.");
				return currAccount.GenAccount.CompanyName;
			} 
			set
			{
				if(currAccount.GenAccount == null) throw new Exception("Company info is not initialized.");
				currAccount.GenAccount.CompanyName = value; 
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Takes the administration account of the current session; this fails if there is no
		/// session or that account has no generic account.
		/// </summary>
		internal TSCompany()
		{
			currAccount = TSSession.CurrentSession.Administration;
			this.genDetails = currAccount.GenAccount.Details;
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets list of E-Mail addresses of a company.
		/// </summary>
		public TSEMails EMails
		{
			// The wrapper is created on first use and then reused.
			get 
			{
				if (emails == null)
				{
					emails = new TSEMails(genDetails.EMails);
				}
				return emails;
			}
		}

		/// <summary>
		/// Gets list of physical addresses of a company.
		/// </summary>
		public TSAddresses Addresses
		{
			get 
			{
				if (addresses == null)
				{
					addresses = new TSAddresses(genDetails.Addresses);
				}
				return addresses;
			}
		}                                   
		
		/// <summary>
		/// Gets list of phone numbers of a company.
		/// </summary>
		public TSPhones Phones
		{
			get 
			{
				if (phones == null)
				{
					phones = new TSPhones(genDetails.Phones);
				}
				return phones;
			}
		}
		#endregion

		/// <summary>
		/// The base save runs first so that the contact lists refresh from the stored state
		/// afterwards.
		/// </summary>
		public override void Save()
		{
			base.Save();
			EMails.Refresh();
			Phones.Refresh();
			Addresses.Refresh();
		}
	}
}
