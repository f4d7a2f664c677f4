/*
 * Declares a COM-imported mail item interface. Managed code uses it to read and change a message
 * held by a COM server. The runtime builds a wrapper for the server object and forwards each
 * property access and method call to it, so no member has a managed body. Strings cross as BSTRs,
 * object parameters marked Struct as VARIANTs, and interface-typed results as COM interface
 * pointers. Beside the message fields and actions, the interface offers a Redemption.RDOMail both
 * as a settable property and through GetRDO, and raw value access by tag through get_Fields and
 * set_Fields. No InterfaceType attribute is given, so the runtime treats the interface as dual,
 * and the declaration order of members must match the server's slot layout.
 */
namespace MOM
{
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// ComImport with this Guid makes the runtime query the server object for exactly this
	/// interface id when a COM object is cast to the interface. If the server does not support that
	/// id, the cast throws InvalidCastException. DefaultMember names Subject, which also carries
	/// DispId 0, so callers that ask the object for its default value reach the subject.
	/// </summary>
	[ComImport]
	[Guid("3FAF79A6-CF53-4D89-BD68-CE0987B7E4FD")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[DefaultMember("Subject")]
	public interface MailItem___v1
	{
		/// <summary>
		/// Read-write slot that carries a Redemption.RDOMail as a COM interface pointer. The setter
		/// hands the given object to the server. GetRDO, the last member of the interface, is a
		/// separate method that also returns an RDOMail.
		/// </summary>
		[DispId(1073938516)]
		Redemption.RDOMail m_varRDOmail
		{
			// InternalCall marks the accessor as having no managed code. The call goes through the
			// runtime wrapper to the COM object, and a failing HRESULT returned by the server
			// surfaces in managed code as an exception.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1073938516)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			// The In marking means the value only travels to the server; nothing is copied back to
			// the caller after the call.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1073938516)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		/// <summary>
		/// Application, Session and Parent are read-only. Each read asks the server again and
		/// returns an interface pointer wrapped by the runtime.
		/// </summary>
		[DispId(1745027155)]
		Application Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027155)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027154)]
		OlObjectClass Class
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027154)]
			get;
		}

		[DispId(1745027153)]
		NameSpace Session
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027153)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Parent is typed only as an IDispatch object, so its concrete interface is known only at
		/// run time; callers must cast it or bind late.
		/// </summary>
		[DispId(1745027152)]
		object Parent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027152)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(1745027151)]
		Actions Actions
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027151)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027150)]
		Attachments Attachments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027150)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Every string property in this interface marshals both ways as a BSTR. A null string
		/// passes to the server as a null BSTR.
		/// </summary>
		[DispId(1745027149)]
		string BillingInformation
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027149)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027149)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027148)]
		string Body
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027148)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027148)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027147)]
		string Categories
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027147)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027147)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027146)]
		string Companies
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027146)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027146)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// ConversationIndex and ConversationTopic expose only getters here, so managed code cannot
		/// assign them through these properties.
		/// </summary>
		[DispId(1745027145)]
		string ConversationIndex
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027145)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027144)]
		string ConversationTopic
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027144)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// DateTime values in a COM interface use default marshalling, which converts them to and
		/// from the COM DATE type on each access.
		/// </summary>
		[DispId(1745027143)]
		DateTime CreationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027143)]
			get;
		}

		[DispId(1745027142)]
		string EntryID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027142)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027141)]
		FormDescription FormDescription
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027141)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Although its name reads like an action, GetInspector is a read-only property. It returns
		/// a plain IDispatch object that the caller must cast.
		/// </summary>
		[DispId(1745027140)]
		object GetInspector
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027140)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(1745027139)]
		OlImportance Importance
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027139)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027139)]
			[param: In]
			set;
		}

		[DispId(1745027138)]
		DateTime LastModificationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027138)]
			get;
		}

		/// <summary>
		/// The getter returns a VARIANT that the runtime unwraps into an object. The runtime type
		/// of that object depends on what the server places in the VARIANT.
		/// </summary>
		[DispId(1745027137)]
		object MAPIOBJECT
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027137)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(1745027136)]
		string MessageClass
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027136)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027136)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027135)]
		string Mileage
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027135)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027135)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// Bool properties in a COM interface marshal as VARIANT_BOOL by default, so the server
		/// sees its own true and false values rather than one-byte booleans.
		/// </summary>
		[DispId(1745027134)]
		bool NoAging
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027134)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027134)]
			[param: In]
			set;
		}

		[DispId(1745027133)]
		int OutlookInternalVersion
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027133)]
			get;
		}

		[DispId(1745027132)]
		string OutlookVersion
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027132)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027131)]
		bool Saved
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027131)]
			get;
		}

		[DispId(1745027130)]
		OlSensitivity Sensitivity
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027130)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027130)]
			[param: In]
			set;
		}

		/// <summary>
		/// Size is read-only and comes back as a 32-bit int.
		/// </summary>
		[DispId(1745027129)]
		int Size
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027129)]
			get;
		}

		/// <summary>
		/// DispId 0 makes Subject the default value of the dispatch object. It must stay 0 to match
		/// the DefaultMember attribute on the interface; any other value would break default-value
		/// access from late-bound callers.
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

		[DispId(1745027128)]
		bool UnRead
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027128)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027128)]
			[param: In]
			set;
		}

		[DispId(1745027127)]
		UserProperties UserProperties
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027127)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// doClose passes its OlInspectorClose argument as the enum's underlying integer, in the In
		/// direction only.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809428)]
		void doClose([In] OlInspectorClose SaveMode);

		/// <summary>
		/// Copy and Move both return IDispatch objects rather than a typed interface. Move takes
		/// its destination as a MAPIFolder interface pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809429)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809430)]
		void Delete();

		/// <summary>
		/// Modal is optional. When a C# caller omits it, the compiler supplies Type.Missing, which
		/// reaches the server as a VARIANT marked as a missing argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809431)]
		void Display([In][Optional][MarshalAs(UnmanagedType.Struct)] object Modal);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809432)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Move([In][MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809433)]
		void PrintOut();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809434)]
		void Save();

		/// <summary>
		/// Path is required and goes as a BSTR. varType is optional and goes as a VARIANT; omitting
		/// it sends Type.Missing just as Display does.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809435)]
		void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string Path, [In][Optional][MarshalAs(UnmanagedType.Struct)] object varType);

		[DispId(1745027126)]
		bool AlternateRecipientAllowed
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027126)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027126)]
			[param: In]
			set;
		}

		[DispId(1745027125)]
		bool AutoForwarded
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027125)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027125)]
			[param: In]
			set;
		}

		/// <summary>
		/// BCC and CC are plain BSTR properties; this interface does no parsing or validation of
		/// their text on either side.
		/// </summary>
		[DispId(1745027124)]
		string BCC
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027124)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027124)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027123)]
		string CC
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

		/// <summary>
		/// DeferredDeliveryTime, ExpiryTime and FlagDueBy are settable DateTime values. Each get
		/// and set converts through DATE separately.
		/// </summary>
		[DispId(1745027122)]
		DateTime DeferredDeliveryTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027122)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027122)]
			[param: In]
			set;
		}

		[DispId(1745027121)]
		bool DeleteAfterSubmit
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027121)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027121)]
			[param: In]
			set;
		}

		[DispId(1745027120)]
		DateTime ExpiryTime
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
		DateTime FlagDueBy
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027119)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027119)]
			[param: In]
			set;
		}

		[DispId(1745027118)]
		string FlagRequest
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027118)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027118)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027117)]
		OlFlagStatus FlagStatus
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027117)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027117)]
			[param: In]
			set;
		}

		/// <summary>
		/// HTMLBody, Body and RTFBody are three independent string properties here; the interface
		/// does not tie them together, and BodyFormat is a separate enum property further down.
		/// </summary>
		[DispId(1745027116)]
		string HTMLBody
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027116)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027116)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027115)]
		bool OriginatorDeliveryReportRequested
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027115)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027115)]
			[param: In]
			set;
		}

		[DispId(1745027114)]
		bool ReadReceiptRequested
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027114)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027114)]
			[param: In]
			set;
		}

		/// <summary>
		/// The four ReceivedBy and ReceivedOnBehalfOf strings are read-only BSTRs returned by the
		/// server.
		/// </summary>
		[DispId(1745027113)]
		string ReceivedByEntryID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027113)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027112)]
		string ReceivedByName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027112)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027111)]
		string ReceivedOnBehalfOfEntryID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027111)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027110)]
		string ReceivedOnBehalfOfName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027110)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027109)]
		DateTime ReceivedTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027109)]
			get;
		}

		[DispId(1745027108)]
		bool RecipientReassignmentProhibited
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
		/// Recipients and ReplyRecipients both return the Recipients interface, while
		/// ReplyRecipientNames gives a read-only string instead of a collection.
		/// </summary>
		[DispId(1745027107)]
		Recipients Recipients
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027107)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027106)]
		bool ReminderSet
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027106)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027106)]
			[param: In]
			set;
		}

		[DispId(1745027105)]
		bool ReminderOverrideDefault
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
		bool ReminderPlaySound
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
		string ReminderSoundFile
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

		/// <summary>
		/// ReminderTime is a settable DateTime, separate from the ReminderSet,
		/// ReminderOverrideDefault and ReminderPlaySound flags declared above it.
		/// </summary>
		[DispId(1745027102)]
		DateTime ReminderTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027102)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027102)]
			[param: In]
			set;
		}

		/// <summary>
		/// RemoteStatus and MarkForDownload further down share the OlRemoteStatus enum type but
		/// have distinct DispIds, so they are separate server properties.
		/// </summary>
		[DispId(1745027101)]
		OlRemoteStatus RemoteStatus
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
		string ReplyRecipientNames
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027100)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027099)]
		Recipients ReplyRecipients
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027099)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027098)]
		string RTFBody
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027098)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027098)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// A C# property has one type. Here the getter returns a MAPIFolder interface while the
		/// setter accepts any object marshalled as IDispatch, so the pair is declared as two
		/// methods. They share one DispId and one property name on the COM side, but managed
		/// callers invoke them as ordinary methods.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1745027097)]
		[SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		MAPIFolder get_SaveSentMessageFolder();

		/// <summary>
		/// The argument is marshalled as IDispatch, so any object the runtime can expose through
		/// IDispatch is accepted at this point. Checking that it is a folder is left to the server.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1745027097)]
		[SpecialName]
		void set_SaveSentMessageFolder([In][MarshalAs(UnmanagedType.IDispatch)] object p0);

		[DispId(1745027096)]
		string SenderName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027096)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Sent and Submitted are read-only flags. Managed code cannot set them through this
		/// interface.
		/// </summary>
		[DispId(1745027095)]
		bool Sent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027095)]
			get;
		}

		[DispId(1745027094)]
		DateTime SentOn
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027094)]
			get;
		}

		[DispId(1745027093)]
		string SentOnBehalfOfName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027093)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027093)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027092)]
		bool Submitted
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027092)]
			get;
		}

		/// <summary>
		/// momTo is a read-write BSTR property like CC and BCC. Early-bound calls through this
		/// interface use its slot position, not the managed member name.
		/// </summary>
		[DispId(1745027091)]
		string momTo
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027091)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027091)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027090)]
		string VotingOptions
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
		string VotingResponse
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

		/// <summary>
		/// Takes no arguments and returns nothing. Any failure reported by the server arrives as an
		/// exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809436)]
		void ClearConversationIndex();

		/// <summary>
		/// Forward, Reply and ReplyAll return the MailItem interface type, not this interface.
		/// Callers therefore see only the members that MailItem declares.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809437)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem Forward();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809438)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem Reply();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809439)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem ReplyAll();

		/// <summary>
		/// Send has no parameters and no return value. A failure reported by the server surfaces as
		/// an exception, so callers check for success by catching rather than by a result.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809440)]
		void Send();

		[DispId(1745027088)]
		Links Links
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027088)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027087)]
		ItemProperties ItemProperties
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027087)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027086)]
		OlBodyFormat BodyFormat
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027086)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027086)]
			[param: In]
			set;
		}

		/// <summary>
		/// DownloadState is read-only, unlike BodyFormat just above it.
		/// </summary>
		[DispId(1745027085)]
		OlDownloadState DownloadState
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027085)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809441)]
		void ShowCategoriesDialog();

		/// <summary>
		/// InternetCodepage is a raw int in both directions; this declaration does not check the
		/// value against any range.
		/// </summary>
		[DispId(1745027084)]
		int InternetCodepage
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027084)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027084)]
			[param: In]
			set;
		}

		[DispId(1745027083)]
		OlRemoteStatus MarkForDownload
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027083)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027083)]
			[param: In]
			set;
		}

		/// <summary>
		/// IsConflict and AutoResolvedWinner are read-only flags, and the related Conflicts
		/// collection is returned as an interface pointer.
		/// </summary>
		[DispId(1745027082)]
		bool IsConflict
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027082)]
			get;
		}

		[DispId(1745027081)]
		bool IsIPFax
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
		OlFlagIcon FlagIcon
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027080)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027080)]
			[param: In]
			set;
		}

		[DispId(1745027079)]
		bool HasCoverSheet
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
		bool AutoResolvedWinner
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027078)]
			get;
		}

		[DispId(1745027077)]
		Conflicts Conflicts
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027077)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// SenderEmailAddress and SenderEmailType are read-only strings, separate from the
		/// SenderName property declared earlier.
		/// </summary>
		[DispId(1745027076)]
		string SenderEmailAddress
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027076)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027075)]
		string SenderEmailType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027075)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027074)]
		bool EnableSharedAttachments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027074)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027074)]
			[param: In]
			set;
		}

		/// <summary>
		/// Permission and PermissionService are read-write enums that marshal as their underlying
		/// integers.
		/// </summary>
		[DispId(1745027073)]
		OlPermission Permission
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027073)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027073)]
			[param: In]
			set;
		}

		[DispId(1745027072)]
		OlPermissionService PermissionService
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027072)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027072)]
			[param: In]
			set;
		}

		/// <summary>
		/// Reads one value by an integer property tag. The result comes back as a VARIANT, so its
		/// managed type depends on what the server stores under that tag; callers must test or cast
		/// it. Unlike SaveSentMessageFolder, the get and set here have different DispIds.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809442)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Fields([In] int PropTag);

		/// <summary>
		/// Writes Value under PropTag. Value travels as a VARIANT, so the managed type the caller
		/// passes decides the VARIANT type the server receives.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809443)]
		void set_Fields([In] int PropTag, [In][MarshalAs(UnmanagedType.Struct)] object Value);

		/// <summary>
		/// GUID is passed as a BSTR and ID as a VARIANT, so this declaration does not fix the type
		/// of ID. The server's answer comes back as a 32-bit int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809444)]
		int GetIDsFromName([In][MarshalAs(UnmanagedType.BStr)] string GUID, [In][MarshalAs(UnmanagedType.Struct)] object ID);

		/// <summary>
		/// CategoriesCollection returns a VBA.Collection interface, separate from the Categories
		/// string property near the top.
		/// </summary>
		[DispId(1745027173)]
		VBA.Collection CategoriesCollection
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027173)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

        /// <summary>
        /// GetRDO is the last slot in the interface. New members can be appended after it without
        /// moving any existing slot, but inserting a member above it shifts every later slot and
        /// breaks calls that rely on the server's layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809447)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Redemption.RDOMail GetRDO();
	}
}
