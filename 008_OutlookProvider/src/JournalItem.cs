/*
 * Wraps one MOM.JournalItem for use through BaseItem. A single field, set by the constructor or by
 * the momObject setter, backs every member. Plain values pass through unchanged, object-valued
 * members get a fresh wrapper on each call, and Parent and Recipients go through
 * NameSpace.WrapObject. On top of the shared item members, it adds journal members such as the Doc
 * flags, Type, ContactNames, timer control and reply methods.
 */
using System;
using System.Security;


namespace OutlookProvider
{
	/// <summary>
	/// JournalItem class
	/// </summary>
	public	class JournalItem : BaseItem
	{
        private bool disposed;

		/// <summary>
		/// The wrapped journal entry. Every member dereferences it, so a null value makes each
		/// access throw NullReferenceException.
		/// </summary>
		private MOM.JournalItem momJournalItem;
		/// <summary>
		/// Lets code typed as BaseItem reach the same field. The setter casts first, so a
		/// non-journal value throws InvalidCastException and the current object is kept.
		/// </summary>
		protected override object momObject
		{
			get
			{
				return this.momJournalItem;
			}
			set
			{
				this.momJournalItem = (MOM.JournalItem)value;
			}
		}

		/// <summary>
		/// Internal construction with an immediate cast, so a wrong argument type fails when the
		/// wrapper is created.
		/// </summary>
		internal JournalItem(object obj)
		{
			this.momJournalItem = (MOM.JournalItem)obj;
		}	
	
		#region Properties
		/// <summary>
		/// Like the other plain properties here, this forwards get and set to the wrapped member of
		/// the same name, with no caching or checks.
		/// </summary>
		public string	BillingInformation	
		{
			get{return this.momJournalItem.BillingInformation;}
			set{this.momJournalItem.BillingInformation = value;}
		}

		public override string	Body	
		{
			get{return this.momJournalItem.Body;}
			set{this.momJournalItem.Body = value;}
		}

		public string	Categories	
		{
			get{return this.momJournalItem.Categories;}
			set{this.momJournalItem.Categories = value;}
		}

		public string	Companies	
		{
			get{return this.momJournalItem.Companies;}
			set{this.momJournalItem.Companies = value;}
		}

		public MOM.OlImportance	Importance	
		{
			get{return this.momJournalItem.Importance;}
			set{MOM.OlImportance eValue = value; this.momJournalItem.Importance = eValue;}
		}

		public string	MessageClass	
		{
			get{return this.momJournalItem.MessageClass;}
			set{this.momJournalItem.MessageClass = value;}
		}

		public string	Mileage	
		{
			get{return this.momJournalItem.Mileage;}
			set{this.momJournalItem.Mileage = value;}
		}

		public bool	NoAging	
		{
			get{return this.momJournalItem.NoAging;}
			set{this.momJournalItem.NoAging = value;}
		}

		public MOM.OlSensitivity	Sensitivity	
		{
			get{return this.momJournalItem.Sensitivity;}
			set{MOM.OlSensitivity eValue = value; this.momJournalItem.Sensitivity = eValue;}
		}

		public override string	Subject	
		{
			get{return this.momJournalItem.Subject;}
			set{this.momJournalItem.Subject = value;}
		}

		public bool	UnRead	
		{
			get{return this.momJournalItem.UnRead;}
			set{this.momJournalItem.UnRead = value;}
		}

		public bool	DocPosted	
		{
			get{return this.momJournalItem.DocPosted;}
			set{this.momJournalItem.DocPosted= value;}
		}

		public bool	DocPrinted	
		{
			get{return this.momJournalItem.DocPrinted;}
			set{this.momJournalItem.DocPrinted = value;}
		}

		public bool	DocRouted	
		{
			get{return this.momJournalItem.DocRouted;}
			set{this.momJournalItem.DocRouted = value;}
		}

		public bool	DocSaved	
		{
			get{return this.momJournalItem.DocSaved;}
			set{this.momJournalItem.DocSaved = value;}
		}

		/// <summary>
		/// The int goes through unchecked; zero or negative values are left for the wrapped object
		/// to accept or reject.
		/// </summary>
		public int	Duration	
		{
			get{return this.momJournalItem.Duration;}
			set{this.momJournalItem.Duration = value;}
		}

		/// <summary>
		/// Backed by the wrapped member momEnd, not End.
		/// </summary>
		public System.DateTime End
		{
			get{return this.momJournalItem.momEnd;}
			set{this.momJournalItem.momEnd = value;}
		}

		/// <summary>
		/// Backed by the wrapped member momType, not Type; keep the mapping when changing either
		/// side.
		/// </summary>
		public string	Type	
		{
			get{return this.momJournalItem.momType;}
			set{this.momJournalItem.momType = value;}
		}

		public System.DateTime Start
		{
			get{return this.momJournalItem.Start;}
			set{this.momJournalItem.Start = value;}
		}

		public MOM.OlRemoteStatus	MarkForDownload	
		{
			get{return this.momJournalItem.MarkForDownload;}
			set{MOM.OlRemoteStatus eValue = value; this.momJournalItem.MarkForDownload = eValue;}
		}

		public Application	Application	
		{
			get{return new Application(this.momJournalItem.Application);}
		}

		public MOM.OlObjectClass	Class	
		{
			get{return this.momJournalItem.Class;}
		}

		public NameSpace	Session	
		{
			get{return new NameSpace(this.momJournalItem.Session);}
		}

		public object 	Parent	
		{
			get{return NameSpace.WrapObject(this.momJournalItem.Parent);}
		}

		public Attachments	Attachments	
		{
			get{return new Attachments(this.momJournalItem.Attachments);}
		}

		public string	ConversationIndex	
		{
			get{return this.momJournalItem.ConversationIndex;}
		}

		public string	ConversationTopic	
		{
			get{return this.momJournalItem.ConversationTopic;}
		}

		public override System.DateTime CreationTime
		{
			get{return this.momJournalItem.CreationTime;}
		}

		public string	EntryID	
		{
			get{return this.momJournalItem.EntryID;}
		}

		public object 	GetInspector	
		{
			get{return this.momJournalItem.GetInspector;}
		}

		public override System.DateTime LastModificationTime
		{
			get{return this.momJournalItem.LastModificationTime;}
		}

		/// <summary>
		/// Exposed as the raw object from the wrapped item, with no wrapper.
		/// </summary>
		public object 	MAPIOBJECT	
		{
			get{return this.momJournalItem.MAPIOBJECT;}
		}

		public long	OutlookInternalVersion	
		{
			get{return this.momJournalItem.OutlookInternalVersion;}
		}

		public string	OutlookVersion	
		{
			get{return this.momJournalItem.OutlookVersion;}
		}

		public bool	Saved	
		{
			get{return this.momJournalItem.Saved;}
		}

		/// <summary>
		/// Typed long here, while the appointment wrapper exposes Size as int.
		/// </summary>
		public long	Size	
		{
			get{return this.momJournalItem.Size;}
		}

		public UserProperties	UserProperties	
		{
			get{return new UserProperties(this.momJournalItem.UserProperties);}
		}

		/// <summary>
		/// Goes through NameSpace.WrapObject and then casts, so a result that is not a Recipients
		/// throws InvalidCastException.
		/// </summary>
		public Recipients	Recipients	
		{
			get{return (Recipients)NameSpace.WrapObject(this.momJournalItem.Recipients);}
		}	

		public Links	Links	
		{
			get{return new Links(this.momJournalItem.Links);}
		}

		public MOM.OlDownloadState	DownloadState	
		{
			get{return this.momJournalItem.DownloadState;}
		}

		public ItemProperties	ItemProperties	
		{
			get{return new ItemProperties(this.momJournalItem.ItemProperties);}
		}

		public bool	IsConflict	
		{
			get{return this.momJournalItem.IsConflict;}
		}

		public bool	AutoResolvedWinner	
		{
			get{return this.momJournalItem.AutoResolvedWinner;}
		}

		public string	ContactNames	
		{
			get{return this.momJournalItem.ContactNames;}
			set{this.momJournalItem.ContactNames = value;}
		}

		#endregion Properties
		#region Methods
		/// <summary>
		/// Forwards the save mode to the wrapped member doClose.
		/// </summary>
		public void	Close(MOM.OlInspectorClose SaveMode)	
		{
			MOM.OlInspectorClose eValue = SaveMode;
			this.momJournalItem.doClose(eValue);
		}

		public void	Delete()	
		{
			this.momJournalItem.Delete();
		}

		public void	Display(object Modal)	
		{
			this.momJournalItem.Display(Modal);
		}

		public void	PrintOut()	
		{
			this.momJournalItem.PrintOut();
		}

		public override void	Save()	
		{
			this.momJournalItem.Save();
		}

		public override void	SaveAs(string Path, object varType)	
		{
			this.momJournalItem.SaveAs(Path, varType);
		}

		/// <summary>
		/// This wrapper keeps no timer state of its own. Whether StopTimer without a prior
		/// StartTimer is allowed is decided by the wrapped object.
		/// </summary>
		public void	StartTimer()	
		{
			this.momJournalItem.StartTimer();
		}

		public void	StopTimer()	
		{
			this.momJournalItem.StopTimer();
		}

		public void	ShowCategoriesDialog()	
		{
			this.momJournalItem.ShowCategoriesDialog();
		}

		/// <summary>
		/// Returns the copy unwrapped, unlike Forward, Reply and ReplyAll, which wrap their
		/// results.
		/// </summary>
		public object 	Copy()	
		{
			return this.momJournalItem.Copy();
		}

		/// <summary>
		/// Reads DestFldr.momMAPIFolder first, so a null folder throws NullReferenceException
		/// before any move. The result is returned unwrapped.
		/// </summary>
		public object 	Move(MAPIFolder DestFldr)	
		{
			return this.momJournalItem.Move(DestFldr.momMAPIFolder);
		}

		/// <summary>
		/// Forward, Reply and ReplyAll each wrap the returned message in a new MailItem on every
		/// call.
		/// </summary>
		public MailItem 	Forward()	
		{
			return new MailItem(this.momJournalItem.Forward());
		}

		public MailItem 	Reply()	
		{
			return new MailItem(this.momJournalItem.Reply());
		}

		public MailItem 	ReplyAll()	
		{
			return new MailItem(this.momJournalItem.ReplyAll());
		}

		/// <summary>
		/// PropTag is passed unchanged, and the raw value is returned.
		/// </summary>
		public override object 	get_Fields(int PropTag)	
		{
			return this.momJournalItem.get_Fields(PropTag);
		}

		public override void    set_Fields(int PropTag, object Value)	
		{
			this.momJournalItem.set_Fields(PropTag, Value);
		}

		/// <summary>
		/// Forwards to the wrapped member GetIDsFromName (singular) with both arguments unchanged.
		/// </summary>
		public override int 	GetIDsFromNames(string GUID, object ID)	
		{
			return this.momJournalItem.GetIDsFromName(GUID, ID);
		}
		#endregion Methods

	}
}
