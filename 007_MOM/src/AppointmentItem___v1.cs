/*
 * Declares a COM dual interface for reading and writing an appointment item's properties and
 * calling its methods. Every call is routed by the runtime to the underlying COM object, not to
 * managed code. The interface holds no state of its own. A caller gets an instance by casting a
 * COM runtime callable wrapper to this type, which runs QueryInterface for the GUID below, and
 * each access then crosses into that object. Properties that return other interfaces (recipients,
 * attachments, links, the Redemption item) hand back further wrappers, each an independent COM
 * reference. Declaration order fixes the vtable layout, so members must not be reordered, inserted
 * or removed.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace MOM
{
	/// <summary>
	/// ComImport without an InterfaceType attribute makes the runtime treat this as a dual
	/// interface. Early-bound calls use vtable slots in declaration order after the IDispatch
	/// methods, and late-bound calls use the DispId values. Both the order and the ids must match
	/// the COM object's own layout, or calls reach the wrong member.
	/// </summary>
	[ComImport()]
	[Guid("AB65E4A1-7D14-4DA5-B392-CFAE88CCA0FF")]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[DefaultMember("Subject")]
	public interface AppointmentItem___v1
	{
		/// <summary>
		/// This read-write property is typed as a Redemption appointment object, so any assembly
		/// compiling against this interface needs the Redemption interop types. Setting it passes
		/// an interface pointer into the COM object. Reading it returns a wrapper over the pointer
		/// that the object hands back.
		/// </summary>
		[DispId(1073938502)]
		Redemption.RDOAppointmentItem m_varRDOmail
		{
			// The getter and setter repeat the property's DispId because IDispatch tells a
			// property get from a put by invoke flags, not by id. Changing one accessor's id alone
			// would split the property for late-bound callers.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1073938502)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1073938502)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		/// <summary>
		/// This property has only a getter, so assigning to it from C# is a compile error, not a
		/// runtime failure.
		/// </summary>
		[DispId(1745027140)]
		Application Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027140)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027139)]
		OlObjectClass Class
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027139)]
			get;
		}

		[DispId(1745027138)]
		NameSpace Session
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027138)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// The parent comes back as a late-bound IDispatch object. Casting it to a typed interface
		/// runs QueryInterface and throws InvalidCastException if the object does not support that
		/// interface.
		/// </summary>
		[DispId(1745027137)]
		object Parent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027137)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(1745027136)]
		Actions Actions
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027136)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027135)]
		Attachments Attachments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027135)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// String properties marshal as BSTR: the runtime copies the text across the boundary and
		/// frees the native string. A null managed string is sent as a null BSTR.
		/// </summary>
		[DispId(1745027134)]
		string BillingInformation
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027134)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027134)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027133)]
		string Body
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027133)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027133)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027132)]
		string Categories
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027132)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027132)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027131)]
		string Companies
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027131)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027131)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027130)]
		string ConversationIndex
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027130)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027129)]
		string ConversationTopic
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027129)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// DateTime marshals as an OLE Automation DATE, a double counting days. The value carries
		/// no time-zone information.
		/// </summary>
		[DispId(1745027128)]
		DateTime CreationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027128)]
			get;
		}

		[DispId(1745027127)]
		string EntryID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027127)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027126)]
		FormDescription FormDescription
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027126)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// This is declared as a property, not a method, so C# reads it without parentheses. It
		/// returns an IDispatch object that must be cast before typed use.
		/// </summary>
		[DispId(1745027125)]
		object GetInspector
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027125)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// Enum-typed members travel as their underlying integer. Because C# allows casting any int
		/// to an enum, a value outside the declared members is passed through unchecked.
		/// </summary>
		[DispId(1745027124)]
		OlImportance Importance
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027124)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027124)]
			[param: In]
			set;
		}

		[DispId(1745027123)]
		DateTime LastModificationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027123)]
			get;
		}

		[DispId(1745027122)]
		string MessageClass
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
		string Mileage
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

		/// <summary>
		/// In COM interop a bool defaults to VARIANT_BOOL, where true is sent as -1 and false as 0.
		/// </summary>
		[DispId(1745027120)]
		bool NoAging
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027120)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027120)]
			[param: In]
			set;
		}

		[DispId(1745027119)]
		int OutlookInternalVersion
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027119)]
			get;
		}

		[DispId(1745027118)]
		string OutlookVersion
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027118)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Only a getter is declared, so callers can observe this flag but cannot set it through
		/// this interface.
		/// </summary>
		[DispId(1745027117)]
		bool Saved
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027117)]
			get;
		}

		[DispId(1745027116)]
		OlSensitivity Sensitivity
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027116)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027116)]
			[param: In]
			set;
		}

		[DispId(1745027115)]
		int Size
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027115)]
			get;
		}

		/// <summary>
		/// DispId 0 is the IDispatch default-member id and matches the DefaultMember attribute on
		/// the interface. A late-bound call on the item that names no member therefore reaches
		/// Subject.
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

		[DispId(1745027114)]
		bool UnRead
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027114)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027114)]
			[param: In]
			set;
		}

		[DispId(1745027113)]
		UserProperties UserProperties
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027113)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Takes an OlInspectorClose value by value; the [In] marks the direction, and nothing is
		/// copied back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809413)]
		void doClose([In] OlInspectorClose SaveMode);

		/// <summary>
		/// The copy is returned as a late-bound object distinct from this one. Callers cast it to
		/// the interface they need, which runs QueryInterface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809414)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809415)]
		void Delete();

		/// <summary>
		/// The optional VARIANT can be left out; C# then passes Type.Missing, which marshals as the
		/// COM "parameter not found" error value used to signal an absent argument. Passing null
		/// instead sends VT_EMPTY, which is not the same as omitting it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809416)]
		void Display([In][Optional][MarshalAs(UnmanagedType.Struct)] object Modal);

		/// <summary>
		/// The destination folder is passed as an interface pointer. The moved item comes back as a
		/// separate IDispatch object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809417)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Move([In][MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809418)]
		void PrintOut();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809419)]
		void Save();

		/// <summary>
		/// Path is sent as a BSTR, and varType is an optional VARIANT with the same
		/// omit-versus-null rule as Display.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809420)]
		void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string Path, [In][Optional][MarshalAs(UnmanagedType.Struct)] object varType);

		[DispId(1745027112)]
		bool AllDayEvent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027112)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027112)]
			[param: In]
			set;
		}

		[DispId(1745027111)]
		OlBusyStatus BusyStatus
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027111)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027111)]
			[param: In]
			set;
		}

		[DispId(1745027110)]
		int Duration
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027110)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027110)]
			[param: In]
			set;
		}

		/// <summary>
		/// momEnd, Start and Duration are independent properties, each marshaled on its own. This
		/// interface enforces no relation among them, so any consistency rule lives on the COM
		/// side.
		/// </summary>
		[DispId(1745027109)]
		DateTime momEnd
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027109)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027109)]
			[param: In]
			set;
		}

		[DispId(1745027108)]
		bool IsOnlineMeeting
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027108)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027108)]
			[param: In]
			set;
		}

		/// <summary>
		/// Read-only; no setter exists on this interface for IsRecurring.
		/// </summary>
		[DispId(1745027107)]
		bool IsRecurring
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027107)]
			get;
		}

		[DispId(1745027106)]
		string Location
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027106)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027106)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027105)]
		OlMeetingStatus MeetingStatus
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027105)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027105)]
			[param: In]
			set;
		}

		[DispId(1745027104)]
		bool NetMeetingAutoStart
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
		string NetMeetingOrganizerAlias
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027103)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027103)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027102)]
		string NetMeetingServer
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027102)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027102)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027101)]
		OlNetMeetingType NetMeetingType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027101)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027101)]
			[param: In]
			set;
		}

		[DispId(1745027100)]
		string OptionalAttendees
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027100)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027100)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027099)]
		string Organizer
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027099)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// The returned collection is a COM reference held by a runtime wrapper. It stays alive
		/// until the wrapper is finalized or released with Marshal.ReleaseComObject.
		/// </summary>
		[DispId(1745027098)]
		Recipients Recipients
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027098)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027097)]
		OlRecurrenceState RecurrenceState
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027097)]
			get;
		}

		/// <summary>
		/// A plain 32-bit integer; the interface itself places no range limit on it.
		/// </summary>
		[DispId(1745027096)]
		int ReminderMinutesBeforeStart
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
		bool ReminderSet
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027095)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027095)]
			[param: In]
			set;
		}

		[DispId(1745027094)]
		bool ReminderOverrideDefault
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
		bool ReminderPlaySound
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
		string ReminderSoundFile
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027092)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027092)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027091)]
		DateTime ReplyTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027091)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027091)]
			[param: In]
			set;
		}

		[DispId(1745027090)]
		string RequiredAttendees
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027090)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027090)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027089)]
		string Resources
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027089)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027089)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027088)]
		bool ResponseRequested
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027088)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027088)]
			[param: In]
			set;
		}

		[DispId(1745027087)]
		OlResponseStatus ResponseStatus
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027087)]
			get;
		}

		[DispId(1745027086)]
		DateTime Start
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027086)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027086)]
			[param: In]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809421)]
		void ClearRecurrencePattern();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809422)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem ForwardAsVcal();

		/// <summary>
		/// The pattern is returned as a typed interface, so no cast or extra QueryInterface is
		/// needed before use. A null interface pointer from COM arrives as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809423)]
		[return: MarshalAs(UnmanagedType.Interface)]
		RecurrencePattern GetRecurrencePattern();

		[DispId(1745027085)]
		DateTime RecurrenceRangeEnd
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027085)]
			get;
		}

		/// <summary>
		/// The response kind is an enum by value, and the two trailing arguments are optional
		/// VARIANTs. The resulting meeting item is returned as a typed interface and is null if the
		/// COM side returns a null pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809424)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MeetingItem Respond([In] OlMeetingResponse Response, [In][Optional][MarshalAs(UnmanagedType.Struct)] object fNoUI, [In][Optional][MarshalAs(UnmanagedType.Struct)] object fAdditionalTextDialog);

		/// <summary>
		/// Takes no arguments and returns nothing; any failure surfaces as a COMException carrying
		/// the HRESULT.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809425)]
		void Send();

		[DispId(1745027084)]
		string NetMeetingDocPathName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027084)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027084)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027083)]
		string NetShowURL
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027083)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027083)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027082)]
		Links Links
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027082)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027081)]
		bool ConferenceServerAllowExternal
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027081)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027081)]
			[param: In]
			set;
		}

		[DispId(1745027080)]
		string ConferenceServerPassword
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027080)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027080)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027079)]
		ItemProperties ItemProperties
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027079)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027078)]
		OlDownloadState DownloadState
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027078)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809426)]
		void ShowCategoriesDialog();

		[DispId(1745027077)]
		int InternetCodepage
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027077)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027077)]
			[param: In]
			set;
		}

		[DispId(1745027076)]
		OlRemoteStatus MarkForDownload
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
		bool IsConflict
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027075)]
			get;
		}

		[DispId(1745027074)]
		string MeetingWorkspaceURL
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027074)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027073)]
		bool AutoResolvedWinner
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027073)]
			get;
		}

		[DispId(1745027072)]
		Conflicts Conflicts
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027072)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Declared as an explicit get_/set_ method pair keyed by an int, not as an indexed
		/// property, so C# calls these methods by name. The returned value is a VARIANT whose .NET
		/// type depends on what the COM object puts in it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809428)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Fields([In] int PropTag);

		/// <summary>
		/// Value is marshaled as a VARIANT from its runtime type. For example, an int becomes
		/// VT_I4, a string becomes VT_BSTR and null becomes VT_EMPTY.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809429)]
		void set_Fields([In] int PropTag, [In][MarshalAs(UnmanagedType.Struct)] object Value);

		/// <summary>
		/// GUID is sent as a BSTR, and ID as a VARIANT, so the argument's runtime type decides its
		/// variant type. The result comes back as a 32-bit int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809430)]
		int GetIDsFromName([In][MarshalAs(UnmanagedType.BStr)] string GUID, [In][MarshalAs(UnmanagedType.Struct)] object ID);

		/// <summary>
		/// Returns a VBA.Collection interface, so compiling against this member also needs the VBA
		/// interop types. Only a getter is declared.
		/// </summary>
		[DispId(1745027159)]
		VBA.Collection CategoriesCollection
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027159)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Returns the same Redemption type as the m_varRDOmail property, but through a separate
		/// method and DispId. Nothing in this interface states whether the two yield the same
		/// object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809433)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Redemption.RDOAppointmentItem GetRDO();
	}
}
