using System;
using System.Data;
using TeamServer.Configuration;
using TeamServer.Classes;
using TeamServer.Classes.Factory;
using TeamServer.Interfaces;
using TeamServer.Client.DataSynchronization;

namespace TeamServer.Client.SDK
{
	/// <summary>
	/// Type which represents personal information.
	/// </summary>
	public class TSPerson : TSGenericObject
	{
		#region Members

		/// <summary>
		/// Holds every field value; all public properties read and write through it and throw when
		/// it is null.
		/// </summary>
		private Classes.TSPerson		genPerson;
		private TSItemDetails			genDetails;						// Object which covers details of the item
		/// <summary>
		/// Used while the item is bound to the server, which is the mode the copy constructor
		/// selects.
		/// </summary>
		private IPersonAdapter			remoteAdapter;					// Data Adapter remote for connection to server.
		/// <summary>
		/// Left null unless ClassFactory.UseLocalData was true when the adapters were set up, so
		/// the Local work mode can bind a null adapter.
		/// </summary>
		private IPersonAdapter			localAdapter;					// Data Adapter local to keep track of and apply remote changes.		
		private TSEMails				emails;
		private TSAddresses				addresses;
		private TSPhones				phones;
		/// <summary>
		/// Created at most once, on the first switch to Local mode, so repeated switches never
		/// attach a second OnModified handler.
		/// </summary>
		private SynchItemEvents			synchEvents;

		#endregion

		#region Internal enumerations

		/// <summary>
		/// Enumeration of the personal info types.
		/// </summary>
		internal enum								AdapterModesEnum
		{
			/// <summary>
			/// LocalType work adapter.
			/// </summary>
			Local,
			/// <summary>
			/// RemoteType work adapter.
			/// </summary>
			Remote
		}

		#endregion

		#region Methods - Impelementation of abstract methods in parent class

		/// <summary>
		/// Returns the base TSItem.
		/// </summary>
		protected override TeamServer.Classes.TSItem GenericObject
		{
			get { return this.genPerson; }
		}

		#endregion

		#region Properties

		/// <summary>
		/// <para>Returns the ID of this item in the database or 0 if not set.</para>
		/// </summary>
		public int ID
		{
			get
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.ItemID;
			}
		}

		/// <summary>
		/// <para>Gets or sets the value of the item's name.</para>
		/// </summary>
		public string Name
		{
			get
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return genPerson.ItemName;
			}
			set
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.ItemName = value;
			}					
		}

		/// <summary>
		/// Gets or sets the value of the contact's first name.
		/// </summary>
		public string FirstName
		{
			get
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.FirstName;
			}
			set
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.FirstName = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the contact's last name.
		/// </summary>
		public string LastName
		{
			get
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.LastName;
			}
			set
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.LastName = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the contact's middle name.
		/// </summary>
		public string MiddleName
		{
			get
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.MiddleName;
			}
			set
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.MiddleName = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of contact's birth date.
		/// </summary>
		public DateTime Birthday
		{
			get
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.Birthday;
			}
			set
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.Birthday = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the contact's profession.
		/// </summary>
		public string Profession
		{
			get
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.Profession;
			}
			set
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.Profession = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the contact's IM address.
		/// IM stands for Instant Messenger.
		/// </summary>
		public string IM_Address
		{
			get
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.IM_Address;
			}
			set
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.IM_Address = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the contact's job title.
		/// </summary>
		public string JobTitle
		{
			get
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.JobTitle;
			}
			set
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.JobTitle = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the contact's title (name).
		/// </summary>
		public string Title
		{
			get
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.Title;
			}
			set
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.Title = value;
			}
		}		

		/// <summary>
		/// Gets or sets the value of the contact's native language of communications.
		/// </summary>
		public string Language
		{
			get 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.Language;
			}
			set 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.Language = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the contact's gender.
		/// </summary>
		public char Gender
		{
			get 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.Gender;
			}
			set 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.Gender = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the contact's nick name.
		/// </summary>
		public string NickName
		{
			get 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.NickName;
			}
			set 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.NickName = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the contact's government identification number.
		/// </summary>
		public int Goverment_ID_Number
		{
			get 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.Goverment_ID_Number;
			}
			set 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.Goverment_ID_Number = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the contact's organizational identification number.
		/// </summary>
		public int Organizational_ID_Number
		{
			get 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.Organizational_ID_Number;
			}
			set 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.Organizational_ID_Number = value;
			}
		}

		/// <summary>
		/// Gets or sets a Boolean value indicating whether a contact entry is private.
		/// Private items can only be read by owner. 
		/// </summary> 
		public bool IsPrivate
		{
			get 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.IsPrivate;
			}
			set 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.IsPrivate = value;
			}
		}

		/// <summary>
		/// Gets or sets the information about the spouse.
		/// </summary>
		public string Spouse
		{
			get 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.Spouse;
			}
			set 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.Spouse = value;
			}
		}

		/// <summary>
		/// Gets or sets the information about the kids.
		/// </summary>
		public string Children
		{
			get 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.Children;
			}
			set 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.Children = value;
			}
		}

		/// <summary>
		/// Gets or sets the information about the contact.
		/// </summary>
		public string Comment
		{
			get 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.Comment;
			}
			set 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.Comment = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL of the webpage. The URL could point to the 
		/// company or personal page. 
		/// </summary>
		public string WebPage
		{
			get 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				return this.genPerson.WebPage;
			}
			set 	
			{
				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");

				this.genPerson.WebPage = value;
			}
		}

		/// <summary>
		/// <para>Gets the details object, containing e-mails, addresses and phones.</para>
		/// </summary>
		public TSItemDetails Details
		{
			get 
			{
				// Cached after the first call; Refresh clears it so the next access reads the
				// details again from the underlying person.
				if (this.genDetails != null)
					return this.genDetails;

				if (this.genPerson == null)
					throw new Exception("Personal info is not initialized.");
				
				this.genDetails = this.genPerson.Details;	

				return this.genDetails;
			}
		}

		/// <summary>
		/// <para>Gets the e-mail addresses associated with this person. It is a TSEMails object.</para>
		/// <para>This structure is lazy-loaded, meaning it's only loaded when user makes a call to it.</para>
		/// </summary>
		/// <exception cref="Exception">Thrown when personal info is not initialized.</exception>
		public TSEMails							EMails
		{
			get 
			{
				if (this.emails == null)
				{
					if (this.genPerson == null)
						throw new Exception("Personal info could not be initialized.");

					// Goes through Details rather than genPerson directly so the wrappers share
					// the cached details object.
					this.emails = new TSEMails(this.Details.EMails);
				}

				return emails;
			}
		}

		/// <summary>
		/// <para>Gets the addresses associated with this person. It is a TSAddresses object.</para>
		/// <para>This structure is lazy-loaded, meaning it's only loaded when user makes a call to it.</para>
		/// </summary>
		/// <exception cref="Exception">Thrown when personal info is not initialized.</exception>
		public TSAddresses							Addresses
		{
			get 
			{
				if (this.addresses == null)
				{
					if (this.genPerson == null)
						throw new Exception("Personal info could not be initialized.");

					this.addresses = new TSAddresses(this.Details.Addresses);
				}
				
				return addresses;
			}
		}
		 
		/// <summary>
		/// <para>Gets the phones associated with this person. It is a TSPhones object.</para>
		/// <para>This structure is lazy-loaded, meaning there will be no request for retrieving phones until the 
		/// user gets them.</para>
		/// </summary>
		/// <exception cref="Exception">Thrown when personal info is not initialized.</exception>
		public TSPhones								Phones
		{
			get 
			{
				if (this.phones == null)
				{
					if (this.genPerson == null)
						throw new Exception("Personal info could not be initialized.");

					this.phones = new TSPhones(this.Details.Phones);
				}

				return phones;
			}
		}		

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor is internal so users can't create it directly, they can only request it by calling another objects.
		/// </summary>
		/// <param name="id">ID of the item</param>
		internal TSPerson(int id)
		{
			// Adapters must exist before SetWorkMode, which copies one of them onto genPerson.
			InitAdapters();

			InitGenPerson();


			if (this.genPerson == null)
				throw new Exception("Personal info is not initialized");	

			// Read runs on whatever adapter genPerson starts with, since the local adapter is only
			// bound afterwards.
			this.genPerson.Read(id);

			this.SetWorkMode(AdapterModesEnum.Local);
		}

		/// <summary>
		/// Creates a new contact item.
		/// </summary>
		internal TSPerson()
		{
			InitAdapters();

			InitGenPerson();			

			if (this.genPerson == null)
				throw new Exception("Personal info is not initialized.");		

			// New builds an empty record; the ID stays unset until the item is saved.
			this.genPerson.New();

			this.SetWorkMode(AdapterModesEnum.Local);
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>		
		internal TSPerson(Classes.TSPerson person)
		{
			InitAdapters();

			// Wraps the given object without copying it, so changes show through both references.
			this.genPerson = person;

			if (this.genPerson == null)
				throw new Exception("Personal info is not initialized.");

			// Unlike the other constructors this one stays in Remote mode and never subscribes to
			// sync events.
			this.SetWorkMode(AdapterModesEnum.Remote);
		}

		/// <summary>
		/// Sets no work mode, so the adapter genPerson had at construction is kept and no sync
		/// events are attached.
		/// </summary>
		internal TSPerson(DataSet dataSet)
		{
			this.InitAdapters();

			this.InitGenPerson();

			this.genPerson.DataSet = dataSet;
		}
		#endregion																				   

		#region Methods

		/// <summary>
		/// <para>Saves the item in database.</para>
		/// </summary>
		public					override	void								Save	(					)
		{
			base.Save();
			// Saving can change the detail rows, so the cached e-mail, phone and address wrappers
			// are rebuilt.
			this.Refresh();
		}

		/// <summary>
		/// <para>Reloads the item from the database, updating all the properties to correspond new item.</para>
		/// </summary>
		/// <exception cref="Exception">Thrown when specific item cannot be loaded</exception>
		public										void								Reload	(					)
		{			
			// Throws a NullReferenceException rather than the usual message when genPerson is
			// null.
			this.genPerson.Reload();
			this.Refresh();
		}

		/// <summary>
		/// Refreshes internal references. Must be called when contact changes.
		/// </summary>
		public										void								Refresh	(					)
		{
			// The fields are cleared before the getters below run, so each getter builds a fresh
			// wrapper over the current details.
			this.emails		= null;
			this.phones		= null;
			this.addresses  = null;
			this.genDetails = null;

			// Each of these calls also loads Details again, since genDetails was cleared above.
			this.EMails.Refresh();
			this.Phones.Refresh();
			this.Addresses.Refresh();
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// Initializes adapters for remote and local connection to be used by this item.
		/// </summary>
		private							void							InitAdapters		(										)
		{										 
			remoteAdapter		= (IPersonAdapter)ClassFactory.GetRemoteDataAdapter((int)Class.Person);
			if (ClassFactory.UseLocalData)
				localAdapter	= (IPersonAdapter)ClassFactory.GetLocalDataAdapter((int)Class.Person);
		}

		/// <summary>
		/// Creates the instance of the personal attributes
		/// </summary>
		/// <exception cref="Exception">Thrown when unable to create the instance.</exception>
		private							void							InitGenPerson	()
		{
			// A constructor never returns null, so the check below cannot fire; failures surface
			// as exceptions from the constructor itself.
			this.genPerson = new Classes.TSPerson();			

			if (this.genPerson == null)
				throw new Exception("Personal info could not be initialized.");
		}					 

		/// <summary>
		/// Details are not initialized here; they are loaded only when user asks for them.
		/// </summary>		
		private							void							InitDetails		(										)
		{
		}

		/// <summary>
		/// Sets the adapter to the specific mode, local or remote.
		/// </summary>
		/// <param name="mode">Mode to be set.</param>
		internal												void						SetWorkMode			(AdapterModesEnum mode				)
		{
			if (mode == AdapterModesEnum.Local)
			{
				if (genPerson == null)
					throw new Exception("Personal info is not initialized.");		

				genPerson.DataAdapter = localAdapter;	
		
				if (synchEvents == null)
				{
					// Subscribes by the parent folder ID, so this item hears modifications
					// reported for that folder.
					synchEvents = new SynchItemEvents(this, genPerson.ParentID);

					synchEvents.OnModified += new SynchItemsEvent(synchEvents_OnModified);
				}
			}
			else
			{
				if (genPerson == null)
					throw new Exception("Personal info is not initialized.");		

				genPerson.DataAdapter = remoteAdapter;
			}
		}

		/// <summary>
		/// Takes the new copy's data set as this item's own, so the wrapper shows the synchronized
		/// values; items of other types are ignored.
		/// </summary>
		void synchEvents_OnModified(TSGenericObject itemOld, TSGenericObject itemNew, DataSet changes)
		{
			if (!(itemNew is TSPerson))
				return;

			GenericObject.DataSet = ((TSPerson)itemNew).genPerson.DataSet;
		}

		/// <summary>
		/// Gets underlying dataset.
		/// </summary>
		private											DataSet						_getData				(										)
		{
			if (this.genPerson == null)
				throw new Exception("Personal info is not initialized.");

			// Reading Details first makes sure the detail tables are loaded into the data set
			// returned below.
			TSItemDetails details = this.genPerson.Details;

			return this.genPerson.DataSet;
		}

		/// <summary>
		/// Updates the default E-Mail address. Called by other classes internally when user changes his primary e-mail.
		/// </summary>
		/// <param name="newMail">New default e-mail address.</param>
		internal								void			UpdateDefaultEMail	(string	newMail			)
		{
			if (this.genPerson == null)
				throw new Exception("Personal info is not initialized.");

			// The e-mails wrapper calls this so the person record keeps its default address in
			// step.
			this.genPerson.UpdateDefaultEMail(newMail);
		}
		#endregion
	}
}
