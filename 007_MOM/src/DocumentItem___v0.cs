/*
 * Describes a hidden COM dual interface for a document item: read-only and read-write properties
 * plus methods, each tagged with a DispId and marshaling rules, none carrying managed code.
 * Strings cross as BSTRs, object arguments and results as VARIANTs or IDispatch pointers, and
 * enums and dates as their COM equivalents. Because the interface is ComImport and sets no
 * InterfaceType, it is treated as dual, and members map to vtable slots in declaration order, so
 * reordering, inserting or removing members shifts every later slot. DocumentItemClass uses the
 * same method DispIds on its extern methods.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MOM
{
	/// <summary>
	/// DefaultMember points reflection and VB-style default access at Subject, in step with the
	/// DispId(0) given to Subject below.
	/// </summary>
	[DefaultMember("Subject")]
	[Guid("4FE6C154-FD38-4E17-B6DE-89245E0D340B")]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComImport]
	public interface DocumentItem___v0
	{
		/// <summary>
		/// The getter and setter share a DispId far outside the range the other properties use, and
		/// the value crosses as an interface pointer to an external library's RDOMail type.
		/// </summary>
		[DispId(1073938469)]
		Redemption.RDOMail m_varRDOmail
		{
			[DispId(1073938469)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1073938469)]
			[param: MarshalAs(UnmanagedType.Interface)]
			[param: In]
			set;
		}

		/// <summary>
		/// Apart from Subject, which uses 0, the properties from here down to Conflicts take
		/// DispIds counting down by one from 1745027107 to 1745027072, interleaved with methods;
		/// each id has to match what the COM object assigns to that member.
		/// </summary>
		[DispId(1745027107)]
		Application Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(1745027107)]
			get;
		}

		[DispId(1745027106)]
		OlObjectClass Class
		{
			[DispId(1745027106)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(1745027105)]
		NameSpace Session
		{
			[DispId(1745027105)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// Parent comes back as an IDispatch pointer typed object, so its concrete type is only
		/// known at run time.
		/// </summary>
		[DispId(1745027104)]
		object Parent
		{
			[DispId(1745027104)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(1745027103)]
		Actions Actions
		{
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(1745027103)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(1745027102)]
		Attachments Attachments
		{
			[DispId(1745027102)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(1745027101)]
		string BillingInformation
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1745027101)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027101)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		[DispId(1745027100)]
		string Body
		{
			[DispId(1745027100)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027100)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			set;
		}

		[DispId(1745027099)]
		string Categories
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027099)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027099)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027098)]
		string Companies
		{
			[DispId(1745027098)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1745027098)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(1745027097)]
		string ConversationIndex
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1745027097)]
			get;
		}

		[DispId(1745027096)]
		string ConversationTopic
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027096)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// CreationTime can only be read here; the COM DATE value is marshaled to a DateTime.
		/// </summary>
		[DispId(1745027095)]
		DateTime CreationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027095)]
			get;
		}

		[DispId(1745027094)]
		string EntryID
		{
			[DispId(1745027094)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(1745027093)]
		FormDescription FormDescription
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(1745027093)]
			get;
		}

		/// <summary>
		/// GetInspector is declared as a read-only property rather than a method, so it is read
		/// without parentheses, and its result is an untyped dispatch object.
		/// </summary>
		[DispId(1745027092)]
		object GetInspector
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			[DispId(1745027092)]
			get;
		}

		[DispId(1745027091)]
		OlImportance Importance
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027091)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027091)]
			set;
		}

		[DispId(1745027090)]
		DateTime LastModificationTime
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027090)]
			get;
		}

		/// <summary>
		/// MAPIOBJECT is returned as a VARIANT, so what the caller receives depends on what the COM
		/// side puts in it.
		/// </summary>
		[DispId(1745027089)]
		object MAPIOBJECT
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			[DispId(1745027089)]
			get;
		}

		[DispId(1745027088)]
		string MessageClass
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1745027088)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027088)]
			set;
		}

		[DispId(1745027087)]
		string Mileage
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027087)]
			get;
			[DispId(1745027087)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(1745027086)]
		bool NoAging
		{
			[DispId(1745027086)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[DispId(1745027086)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(1745027085)]
		int OutlookInternalVersion
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027085)]
			get;
		}

		[DispId(1745027084)]
		string OutlookVersion
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027084)]
			get;
		}

		/// <summary>
		/// Saved can only be read through this interface.
		/// </summary>
		[DispId(1745027083)]
		bool Saved
		{
			[DispId(1745027083)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(1745027082)]
		OlSensitivity Sensitivity
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027082)]
			get;
			[param: In]
			[DispId(1745027082)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(1745027081)]
		int Size
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027081)]
			get;
		}

		/// <summary>
		/// DispId 0 is the COM value id, which makes Subject the default property for late-bound
		/// access and matches DefaultMember above.
		/// </summary>
		[DispId(0)]
		string Subject
		{
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(0)]
			[param: MarshalAs(UnmanagedType.BStr)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(1745027080)]
		bool UnRead
		{
			[DispId(1745027080)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[DispId(1745027080)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(1745027079)]
		UserProperties UserProperties
		{
			[DispId(1745027079)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Methods use DispIds from 1610809380 upward, and DocumentItemClass declares the same ids
		/// on its extern methods, so both bind to the same COM members.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809380)]
		void doClose([In] OlInspectorClose SaveMode);

		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(1610809381)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Copy();

		[DispId(1610809382)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Delete();

		/// <summary>
		/// Modal is optional and crosses as a VARIANT, so callers may omit it or pass any value the
		/// COM side accepts.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809383)]
		void Display([In][Optional][MarshalAs(UnmanagedType.Struct)] object Modal);

		/// <summary>
		/// DestFldr crosses as an interface pointer; the result is an untyped dispatch object.
		/// </summary>
		[DispId(1610809384)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object Move([MarshalAs(UnmanagedType.Interface)][In] MAPIFolder DestFldr);

		[DispId(1610809385)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void PrintOut();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809386)]
		void Save();

		/// <summary>
		/// Path crosses as a BSTR; varType is an optional VARIANT that callers may omit.
		/// </summary>
		[DispId(1610809387)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void SaveAs([In][MarshalAs(UnmanagedType.BStr)] string Path, [In][Optional][MarshalAs(UnmanagedType.Struct)] object varType);

		[DispId(1745027078)]
		Links Links
		{
			[DispId(1745027078)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(1745027077)]
		OlDownloadState DownloadState
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027077)]
			get;
		}

		[DispId(1610809388)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ShowCategoriesDialog();

		[DispId(1745027076)]
		ItemProperties ItemProperties
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027076)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		/// <summary>
		/// MarkForDownload is read-write and marshaled as the OlRemoteStatus enum's underlying
		/// integer.
		/// </summary>
		[DispId(1745027075)]
		OlRemoteStatus MarkForDownload
		{
			[DispId(1745027075)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1745027075)]
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(1745027074)]
		bool IsConflict
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1745027074)]
			get;
		}

		[DispId(1745027073)]
		bool AutoResolvedWinner
		{
			[DispId(1745027073)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[DispId(1745027072)]
		Conflicts Conflicts
		{
			[DispId(1745027072)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// get_Fields and set_Fields form a read and write pair on separate DispIds; both are keyed
		/// by an int PropTag and carry the value as a VARIANT.
		/// </summary>
		[DispId(1610809390)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_Fields([In] int PropTag);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809391)]
		void set_Fields([In] int PropTag, [MarshalAs(UnmanagedType.Struct)] [In] object Value);

		/// <summary>
		/// GUID is taken as a string, not a System.Guid, and ID as a VARIANT; the int result is
		/// whatever the COM side returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809392)]
		int GetIDsFromName([In][MarshalAs(UnmanagedType.BStr)] string GUID, [In][MarshalAs(UnmanagedType.Struct)] object ID);

		/// <summary>
		/// The DispId 1745027121 lies above the downward-counting property run, and as the last
		/// member its vtable slot follows all others; the value comes back as a VBA Collection
		/// interface.
		/// </summary>
		[DispId(1745027121)]
		VBA.Collection CategoriesCollection
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(1745027121)]
			get;
		}
	}
}
