/*
 * Describes a COM dispatch interface for a post-style mail item, so managed code can call an
 * unmanaged object through a runtime-callable wrapper. Every member is an extern with InternalCall
 * and has no managed body: the runtime marshals the arguments into COM types, calls the object,
 * and converts the result back. Strings travel as BSTR, object parameters marked Struct travel as
 * VARIANT, and typed interface results come back as COM interface pointers that are wrapped on
 * arrival. No state is kept on the managed side; each property read or method call goes to the COM
 * object.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace MOM
{

	/// <summary>
	/// The Guid is the interface ID used when a wrapped COM object is cast to this type; the cast
	/// queries the object for it and fails if the object does not support it. FHidden only flags
	/// the interface as hidden in type-library metadata. Because no InterfaceType is given, the
	/// runtime treats the interface as dual and calls members through vtable slots in declaration
	/// order. Reordering, inserting or removing members would call the wrong COM entry, and each
	/// get and set counts as its own slot.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[Guid("DA0FA9EC-0DA8-4479-8AFD-946A7DEE0598")]
	[DefaultMember("Subject")]
	[ComImport]
	public interface PostItem___v0
	{
		/// <summary>
		/// The setter hands the given Redemption object to the COM side as an interface pointer;
		/// the getter wraps whatever pointer comes back.
		/// </summary>
		[DispId(1073938478)]
		Redemption.RDOMail m_varRDOmail
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1073938478)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1073938478)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		[DispId(1745027116)]
		Application Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027116)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027115)]
		OlObjectClass Class
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027115)]
			get;
		}

		[DispId(1745027114)]
		NameSpace Session
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027114)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Parent, like GetInspector, Copy and Move, is returned as a plain IDispatch, so callers
		/// get an untyped object and must cast it or use late binding to reach its members.
		/// </summary>
		[DispId(1745027113)]
		object Parent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027113)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(1745027112)]
		Actions Actions
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027112)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027111)]
		Attachments Attachments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027111)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027110)]
		string BillingInformation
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
		string Body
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

		[DispId(1745027108)]
		string Categories
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027108)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027108)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027107)]
		string Companies
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027107)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027107)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027106)]
		string ConversationIndex
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027106)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027105)]
		string ConversationTopic
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027105)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Date properties use the default DateTime marshaling, which converts to and from the OLE
		/// Automation DATE type.
		/// </summary>
		[DispId(1745027104)]
		DateTime CreationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027104)]
			get;
		}

		[DispId(1745027103)]
		string EntryID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027103)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027102)]
		FormDescription FormDescription
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027102)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// GetInspector is declared as a read-only property rather than a method, so callers read
		/// it without parentheses.
		/// </summary>
		[DispId(1745027101)]
		object GetInspector
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027101)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		[DispId(1745027100)]
		OlImportance Importance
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
		DateTime LastModificationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027099)]
			get;
		}

		/// <summary>
		/// MAPIOBJECT comes back as a VARIANT converted to object, so its runtime type depends on
		/// what the COM side puts in it; test the type before casting.
		/// </summary>
		[DispId(1745027098)]
		object MAPIOBJECT
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027098)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}

		[DispId(1745027097)]
		string MessageClass
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027097)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027097)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027096)]
		string Mileage
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027096)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027096)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// bool members use the interop default for COM interfaces, VARIANT_BOOL, in which true is
		/// -1 on the COM side.
		/// </summary>
		[DispId(1745027095)]
		bool NoAging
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
		int OutlookInternalVersion
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027094)]
			get;
		}

		[DispId(1745027093)]
		string OutlookVersion
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027093)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027092)]
		bool Saved
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027092)]
			get;
		}

		[DispId(1745027091)]
		OlSensitivity Sensitivity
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
		int Size
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027090)]
			get;
		}

		/// <summary>
		/// Subject has DispId 0, the COM default-value ID, and the DefaultMember attribute on the
		/// interface also names it. Late-bound callers that invoke the object without a member name
		/// therefore read or write Subject.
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

		[DispId(1745027089)]
		bool UnRead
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
		UserProperties UserProperties
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027088)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		
		/// <summary>
		/// The enum is passed by value with no MarshalAs, so its numeric value reaches the COM side
		/// unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809389)]
		void doClose([In] OlInspectorClose SaveMode);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809390)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Copy();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809391)]
		void Delete();
		
		/// <summary>
		/// Modal is an optional VARIANT. If a C# caller omits it, the compiler supplies
		/// Type.Missing, which marshals as the COM "parameter not found" value and leaves the
		/// choice to the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809392)]
		void Display([MarshalAs(UnmanagedType.Struct)][Optional][In] object Modal);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809393)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		object Move([MarshalAs(UnmanagedType.Interface)][In] MAPIFolder DestFldr);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809394)]
		void PrintOut();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809395)]
		void Save();
		
		/// <summary>
		/// Path goes across as a BSTR, and varType is an optional VARIANT handled in the same way
		/// as Display's Modal.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809396)]
		void SaveAs([MarshalAs(UnmanagedType.BStr)][In] string Path, [MarshalAs(UnmanagedType.Struct)][Optional][In] object varType);

		/// <summary>
		/// ExpiryTime is settable, while the other date properties in this interface are read-only.
		/// </summary>
		[DispId(1745027087)]
		DateTime ExpiryTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027087)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027087)]
			[param: In]
			set;
		}

		[DispId(1745027086)]
		string HTMLBody
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027086)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027086)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027085)]
		DateTime ReceivedTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027085)]
			get;
		}

		[DispId(1745027084)]
		string SenderName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027084)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[DispId(1745027083)]
		DateTime SentOn
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027083)]
			get;
		}
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809397)]
		void ClearConversationIndex();
		
		/// <summary>
		/// Forward and Reply return a typed MailItem wrapper rather than IDispatch, so the result
		/// can be used without a cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809398)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem Forward();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809399)]
		void Post();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809400)]
		[return: MarshalAs(UnmanagedType.Interface)]
		MailItem Reply();

		[DispId(1745027082)]
		Links Links
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027082)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027081)]
		ItemProperties ItemProperties
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027081)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027080)]
		OlBodyFormat BodyFormat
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
		OlDownloadState DownloadState
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027079)]
			get;
		}
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809401)]
		void ShowCategoriesDialog();

		[DispId(1745027078)]
		int InternetCodepage
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027078)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027078)]
			[param: In]
			set;
		}

		[DispId(1745027077)]
		OlRemoteStatus MarkForDownload
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027077)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027077)]
			[param: In]
			set;
		}
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809402)]
		bool SetACLs();

		[DispId(1745027076)]
		bool IsConflict
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027076)]
			get;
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
		/// get_Fields and its partner set_Fields are declared as two separate methods rather than
		/// an indexed property. C# callers therefore invoke them by name with the integer PropTag,
		/// and the value moves as a VARIANT in both directions.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809404)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Fields([In] int PropTag);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809405)]
		void set_Fields([In] int PropTag, [MarshalAs(UnmanagedType.Struct)][In] object Value);
		
		/// <summary>
		/// ID is typed object and marshaled as a VARIANT, so any value convertible to a VARIANT can
		/// be passed; the COM side decides what it accepts.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809406)]
		int GetIDsFromName([MarshalAs(UnmanagedType.BStr)][In] string GUID, [MarshalAs(UnmanagedType.Struct)][In] object ID);

		/// <summary>
		/// CategoriesCollection has a DispId outside the descending run used by the other
		/// properties. Dispatch uses the ID as written, and its vtable slot is fixed by its
		/// position as the last member.
		/// </summary>
		[DispId(1745027135)]
		VBA.Collection CategoriesCollection
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027135)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
