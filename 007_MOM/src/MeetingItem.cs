/*
 * Declares the COM dispatch interface through which managed code reads, writes and acts on a
 * meeting item. Each member is marked InternalCall and the interface is imported with ComImport,
 * so the runtime's interop layer supplies every body and forwards each call to the underlying COM
 * object by its DispId. A property's getter and setter repeat the same DispId, so both reach the
 * same COM member. Per the MarshalAs attributes, strings cross as BSTRs, item objects as interface
 * or IDispatch pointers, and loosely typed values as VARIANTs. Most members move single values; a
 * few, such as Save, Send, Move and Delete, act on the item, and Forward, Reply and
 * GetAssociatedAppointment hand back other item types.
 */
namespace MOM
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using VBA;

	/// <summary>
	/// ComImport makes this a projection of an existing COM interface identified by the Guid, so it
	/// has no managed implementation. FDispatchable marks it as reachable through IDispatch.
	/// DefaultMember names Subject as the default member, which matches DispId 0 on that property.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("14B85DDE-FE48-41F3-AA26-2CF415C3D0C2")]
	[DefaultMember("Subject")]
	public interface MeetingItem___v0
	{
		/// <summary>
		/// Unlike the other object-valued properties here, this one has a setter as well as a
		/// getter. In both directions the Redemption.RDOMail crosses as an interface pointer rather
		/// than as IDispatch.
		/// </summary>
		[DispId(1073938491)]
		Redemption.RDOMail m_varRDOmail
		{
			// InternalCall leaves the body to the runtime's COM interop layer, which forwards the
			// call to the imported object; the same applies to every accessor and method below.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1073938491)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			// [param: In] marks the value as flowing only to the COM side, so nothing is
			// marshalled back when the setter returns.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1073938491)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		/// <summary>
		/// Application, like Session and Parent below, is get-only. The returned interface pointer
		/// is wrapped in a runtime callable wrapper typed as Application.
		/// </summary>
		[DispId(1745027129)]
		Application Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027129)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027128)]
		OlObjectClass Class
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027128)]
			get;
		}

		[DispId(1745027127)]
		NameSpace Session
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027127)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Parent comes back as an untyped IDispatch-backed object rather than a typed interface,
		/// so callers must cast it or use late binding to reach its members.
		/// </summary>
		[DispId(1745027126)]
		object Parent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027126)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(1745027125)]
		Actions Actions
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027125)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027124)]
		Attachments Attachments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027124)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// BStr marshaling converts between .NET strings and COM BSTRs in both directions. The same
		/// pattern repeats for every string property and string parameter below.
		/// </summary>
		[DispId(1745027123)]
		string BillingInformation
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027123)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027123)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027122)]
		string Body
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027122)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027122)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027121)]
		string Categories
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027121)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027121)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027120)]
		string Companies
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027120)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027120)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027119)]
		string ConversationIndex
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027119)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027118)]
		string ConversationTopic
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027118)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// A DateTime with no MarshalAs uses the interop default, the OLE Automation DATE type;
		/// this holds for every date property in the interface.
		/// </summary>
		[DispId(1745027117)]
		DateTime CreationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027117)]
			get;
		}

		[DispId(1745027116)]
		string EntryID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027116)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027115)]
		FormDescription FormDescription
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027115)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Although the name reads like a method, GetInspector is a get-only property. Callers read
		/// it without parentheses and receive an untyped IDispatch-backed object.
		/// </summary>
		[DispId(1745027114)]
		object GetInspector
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027114)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// Enum-typed properties such as Importance, Sensitivity and FlagStatus carry no MarshalAs
		/// and cross as their underlying integer values.
		/// </summary>
		[DispId(1745027113)]
		OlImportance Importance
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027113)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027113)]
			[param: In]
			set;
		}

		[DispId(1745027112)]
		DateTime LastModificationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027112)]
			get;
		}

		/// <summary>
		/// MAPIOBJECT is returned as a VARIANT (MarshalAs Struct), so the managed object holds
		/// whatever the COM side placed in it and must be checked or cast before use.
		/// </summary>
		[DispId(1745027111)]
		object MAPIOBJECT
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027111)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(1745027110)]
		string MessageClass
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027110)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027110)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027109)]
		string Mileage
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027109)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027109)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// A bool with no MarshalAs crosses as VARIANT_BOOL, the interop default for COM interface
		/// members; the same holds for every boolean property and for the AddToCalendar argument.
		/// </summary>
		[DispId(1745027108)]
		bool NoAging
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027108)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027108)]
			[param: In]
			set;
		}

		[DispId(1745027107)]
		int OutlookInternalVersion
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027107)]
			get;
		}

		[DispId(1745027106)]
		string OutlookVersion
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027106)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027105)]
		bool Saved
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027105)]
			get;
		}

		[DispId(1745027104)]
		OlSensitivity Sensitivity
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027104)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027104)]
			[param: In]
			set;
		}

		[DispId(1745027103)]
		int Size
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027103)]
			get;
		}

		/// <summary>
		/// DispId 0 is the dispatch value member, so late-bound code that reads the item as a plain
		/// value reaches Subject.
		/// </summary>
		[DispId(0)]
		string Subject
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027102)]
		bool UnRead
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027102)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027102)]
			[param: In]
			set;
		}

		[DispId(1745027101)]
		UserProperties UserProperties
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027101)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// SaveMode is an enum passed by value as its underlying integer, so it needs no MarshalAs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809402)]
		void doClose([In] OlInspectorClose SaveMode);

		/// <summary>
		/// The copy comes back as an untyped IDispatch-backed object, not as a MeetingItem___v0, so
		/// callers must cast it before using typed members.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809403)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809404)]
		void Delete();

		/// <summary>
		/// Modal is an optional VARIANT, so callers may leave it out entirely.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809405)]
		void Display([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Modal);

		/// <summary>
		/// The destination folder is passed in as an interface pointer. The result comes back as an
		/// untyped IDispatch-backed object rather than a typed item.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809406)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Move([In] [MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809407)]
		void PrintOut();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809408)]
		void Save();

		/// <summary>
		/// Path crosses as a BSTR and varType as an optional VARIANT, so the second argument may be
		/// omitted.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809409)]
		void SaveAs([In] [MarshalAs(UnmanagedType.BStr)] string Path, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object varType);

		[DispId(1745027100)]
		bool AutoForwarded
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027100)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027100)]
			[param: In]
			set;
		}

		[DispId(1745027099)]
		DateTime DeferredDeliveryTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027099)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027099)]
			[param: In]
			set;
		}

		[DispId(1745027098)]
		bool DeleteAfterSubmit
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027098)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027098)]
			[param: In]
			set;
		}

		[DispId(1745027097)]
		DateTime ExpiryTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027097)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027097)]
			[param: In]
			set;
		}

		[DispId(1745027096)]
		DateTime FlagDueBy
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027096)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027096)]
			[param: In]
			set;
		}

		[DispId(1745027095)]
		string FlagRequest
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027095)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027095)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027094)]
		OlFlagStatus FlagStatus
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027094)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027094)]
			[param: In]
			set;
		}

		[DispId(1745027093)]
		bool OriginatorDeliveryReportRequested
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027093)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027093)]
			[param: In]
			set;
		}

		[DispId(1745027092)]
		DateTime ReceivedTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027092)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027092)]
			[param: In]
			set;
		}

		[DispId(1745027091)]
		Recipients Recipients
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027091)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027090)]
		bool ReminderSet
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027090)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027090)]
			[param: In]
			set;
		}

		[DispId(1745027089)]
		DateTime ReminderTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027089)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027089)]
			[param: In]
			set;
		}

		[DispId(1745027088)]
		Recipients ReplyRecipients
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027088)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// SaveSentMessageFolder is exposed as a pair of SpecialName accessor methods that share
		/// one DispId, not as a C# property. Callers therefore invoke get_SaveSentMessageFolder and
		/// set_SaveSentMessageFolder directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027087)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MAPIFolder get_SaveSentMessageFolder();

		/// <summary>
		/// The setter accepts any object marshalled as IDispatch, while the getter returns a typed
		/// MAPIFolder interface, so the types on the two sides of this pair differ.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027087)]
		void set_SaveSentMessageFolder([In] [MarshalAs(UnmanagedType.IDispatch)] object p0);

		[DispId(1745027086)]
		string SenderName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027086)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027085)]
		bool Sent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027085)]
			get;
		}

		[DispId(1745027084)]
		DateTime SentOn
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027084)]
			get;
		}

		[DispId(1745027083)]
		bool Submitted
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027083)]
			get;
		}

		/// <summary>
		/// Forward returns a MeetingItem interface, while Reply and ReplyAll below return MailItem,
		/// so the results of these calls are handled through different types.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809410)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MeetingItem Forward();

		/// <summary>
		/// AddToCalendar crosses as VARIANT_BOOL, and the result is a typed AppointmentItem
		/// interface pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809411)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AppointmentItem GetAssociatedAppointment([In] bool AddToCalendar);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809412)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem Reply();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809413)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem ReplyAll();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809414)]
		void Send();

		[DispId(1745027082)]
		Links Links
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027082)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027081)]
		OlDownloadState DownloadState
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027081)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809415)]
		void ShowCategoriesDialog();

		[DispId(1745027080)]
		ItemProperties ItemProperties
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027080)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027079)]
		OlRemoteStatus MarkForDownload
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027079)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027079)]
			[param: In]
			set;
		}

		[DispId(1745027078)]
		bool IsConflict
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027078)]
			get;
		}

		[DispId(1745027077)]
		string MeetingWorkspaceURL
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027077)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027076)]
		OlFlagIcon FlagIcon
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027076)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027076)]
			[param: In]
			set;
		}

		[DispId(1745027075)]
		bool AutoResolvedWinner
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027075)]
			get;
		}

		[DispId(1745027074)]
		Conflicts Conflicts
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027074)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027073)]
		string SenderEmailAddress
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027073)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027072)]
		string SenderEmailType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027072)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// get_Fields and set_Fields are plain methods with separate DispIds rather than one
		/// indexed property, so reading and writing a field by its integer PropTag takes two
		/// distinct calls. The value crosses as a VARIANT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809417)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Fields([In] int PropTag);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809418)]
		void set_Fields([In] int PropTag, [In] [MarshalAs(UnmanagedType.Struct)] object Value);

		/// <summary>
		/// The GUID string crosses as a BSTR and ID as a VARIANT, so ID may be any type the COM
		/// side accepts; the method returns an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809419)]
		int GetIDsFromName([In] [MarshalAs(UnmanagedType.BStr)] string GUID, [In] [MarshalAs(UnmanagedType.Struct)] object ID);

		/// <summary>
		/// The property is get-only and typed with the fully qualified VBA.Collection, returned as
		/// an interface pointer. It is separate from the string-valued Categories property above,
		/// which can also be set.
		/// </summary>
		[DispId(1745027148)]
		VBA.Collection CategoriesCollection
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027148)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
