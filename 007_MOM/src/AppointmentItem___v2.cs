/*
 * Declares a hidden COM interface through which managed code calls an appointment object that
 * lives in native code. Every accessor and method is an InternalCall stub, so the runtime forwards
 * each call across the COM boundary and marshals arguments and results according to the attributes
 * on it. The managed side keeps no state, and each property read is a fresh call into the COM
 * object. The interface has no InterfaceType attribute, so it is treated as dual: the declaration
 * order of members fixes the vtable slots that early-bound calls use, and the DispId values serve
 * dispatch callers. Strings travel as BSTRs, object-typed values as VARIANTs or IDispatch
 * pointers, and typed objects as interface pointers wrapped in runtime callable wrappers.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MOM
{
    /// <summary>
    /// Marks the type as an imported COM interface with no managed implementation. The Guid is the
    /// interface identifier the runtime requests from the COM object when a wrapper is cast to this
    /// type, so it must match the native interface exactly or the cast throws InvalidCastException.
    /// TypeLibType 16 is the Hidden flag, which hides the type from browsing tools without changing
    /// calls. DefaultMember names Subject, which also carries DispId 0, so reflection and
    /// late-bound callers asking for the default member reach the same property.
    /// </summary>
    [DefaultMember("Subject")]
    [Guid("F6A2F210-9F00-4749-B579-F20CD7B812BF")]
    [TypeLibType((short)16)]
    [ComImport]
    public interface AppointmentItem___v2
    {
        /// <summary>
        /// A read-write property whose value crosses the boundary as a
        /// Redemption.RDOAppointmentItem interface pointer in both directions. Its DispId lies
        /// outside the descending run used by the other properties. Because it is declared first,
        /// it takes the first slot after the IUnknown and IDispatch methods. Moving it, or any
        /// later member, shifts every following slot and sends early-bound calls to the wrong
        /// native function.
        /// </summary>
        [DispId(1073938502)]
        Redemption.RDOAppointmentItem m_varRDOmail
        {
            // InternalCall leaves the accessor without a body, and the runtime supplies a stub
            // that calls through the COM vtable. The return MarshalAs wraps the returned pointer
            // in a runtime callable wrapper, and a null pointer comes back as null.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1073938502)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            // The setter takes its own slot right after the getter, so a property with both
            // accessors uses two slots in declaration order. In marks the argument as passed to
            // native code only, with nothing copied back.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1073938502)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        /// <summary>
        /// Read-only, because there is no set accessor, so Application cannot be assigned through
        /// this interface; each read is a new call into the COM object.
        /// </summary>
        [DispId(1745027140)]
        Application Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027140)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Enum values need no MarshalAs because they cross as their underlying integer. A number
        /// from the native side that matches no named member still arrives as an OlObjectClass
        /// value without error.
        /// </summary>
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
        /// Parent comes back as a plain IDispatch object rather than a typed interface, so callers
        /// must cast it or use late binding. Casting to an interface the object does not support
        /// throws InvalidCastException.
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
        /// On return, the marshaller converts the BSTR to a managed string and frees the native
        /// copy; a null BSTR reads as null.
        /// </summary>
        [DispId(1745027134)]
        string BillingInformation
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1745027134)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // On set, the managed string is copied into a newly allocated BSTR for the duration of
            // the call, and passing null sends a null BSTR.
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

        /// <summary>
        /// A read-only string. Like every get-only member here, it reserves a single slot, so
        /// adding a setter would insert a slot and shift every member after it.
        /// </summary>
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
        /// DateTime crosses as an OLE Automation DATE, a double counting days from 30 December
        /// 1899; for example, 1.5 reads back as noon on 31 December 1899.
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
        /// Despite its name, GetInspector is a property, so it is read without parentheses. It
        /// returns the native result as an IDispatch object for the caller to cast.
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
        /// Read-write, and the setter passes the enum's integer value in; nothing on the managed
        /// side checks that the value is a defined member.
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
        /// For COM interop a bool crosses as a VARIANT_BOOL by default, so true is sent as -1 and
        /// any nonzero value read back becomes true.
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
        /// Only a getter is declared, so Saved can be read here but cannot be assigned.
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
        /// DispId 0 is DISPID_VALUE, the dispatch default member, which is why this property pairs
        /// with the DefaultMember attribute on the interface. Late-bound code that reads or writes
        /// the object's value without a member name lands here.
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
        /// Methods use their own DispId run, ascending from this value and separate from the
        /// descending property run. Early-bound calls ignore DispIds and go by slot, while
        /// IDispatch callers rely on them, so both the order and the numbers must stay as declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809413)]
        void doClose([In] OlInspectorClose SaveMode);

        /// <summary>
        /// Copy returns an IDispatch object, not a typed interface, so callers cast the result to
        /// the interface they need.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809414)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Copy();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809415)]
        void Delete();

        /// <summary>
        /// Optional object parameters marshal as VARIANTs. A C# caller may omit Modal, in which
        /// case Type.Missing is passed and reaches native code as a VARIANT marked
        /// parameter-not-found.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809416)]
        void Display([In][Optional][MarshalAs(UnmanagedType.Struct)] object Modal);

        /// <summary>
        /// The destination folder goes in as an interface pointer, and whatever the native call
        /// returns comes back as an IDispatch object; passing null sends a null pointer.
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
        /// Path is sent as a BSTR and varType as an optional VARIANT, so an int, a string or an
        /// omitted argument are all accepted on the managed side, and only the native code
        /// interprets them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809420)]
        void SaveAs(
            [In][MarshalAs(UnmanagedType.BStr)] string Path, [In][Optional][MarshalAs(UnmanagedType.Struct)] object varType);

        /// <summary>
        /// Properties resume after the first method group. Since slots follow declaration order,
        /// this interleaving of properties and methods is part of the binary layout and must not be
        /// regrouped.
        /// </summary>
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

        /// <summary>
        /// Duration is a plain 32-bit integer read and written by value; nothing on the managed
        /// side ties it to Start or momEnd.
        /// </summary>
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
        /// momEnd is used as it stands. Early-bound calls reach the native function by position, so
        /// what binds is this member's place in the order and, for dispatch callers, its DispId.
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
        /// Read-only here. The recurrence operations on this interface are the
        /// ClearRecurrencePattern and GetRecurrencePattern methods further down.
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

        /// <summary>
        /// Each attendee list is exposed as a single BSTR string in both directions. Any splitting
        /// or joining of names is left to the caller and the native object.
        /// </summary>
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
        /// Recipients returns a collection interface inside a runtime callable wrapper, which holds
        /// a reference on the native object until it is released or collected.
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
        /// An int passed by value with no range check in managed code, so negative or very large
        /// values go straight to the native setter.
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

        /// <summary>
        /// Start is a read-write DateTime carried as an OLE Automation DATE. A value set here can
        /// come back with its sub-millisecond part rounded away, and DateTime.Kind is not carried
        /// across the boundary.
        /// </summary>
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

        /// <summary>
        /// ForwardAsVcal and GetRecurrencePattern return typed interfaces, so their results need no
        /// cast, unlike Copy and Move, which return IDispatch objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809422)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MailItem ForwardAsVcal();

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
        /// Respond takes the response as an enum plus two optional VARIANT flags; callers that omit
        /// fNoUI or fAdditionalTextDialog pass Type.Missing for them. The result comes back as a
        /// MeetingItem wrapper, or null if the native call returns a null pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809424)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MeetingItem Respond(
            [In] OlMeetingResponse Response, 
            [In][Optional][MarshalAs(UnmanagedType.Struct)] object fNoUI, 
            [In][Optional][MarshalAs(UnmanagedType.Struct)] object fAdditionalTextDialog);

        /// <summary>
        /// Send takes no arguments and returns nothing. As with every member here, signatures are
        /// not PreserveSig, so a failing native HRESULT is turned into an exception, a COMException
        /// when no more specific mapping exists.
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

        /// <summary>
        /// InternetCodepage is an int passed by value both ways, and managed code does not check
        /// that it names a real code page.
        /// </summary>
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

        /// <summary>
        /// IsConflict and the later AutoResolvedWinner are read-only bools, each received as a
        /// VARIANT_BOOL.
        /// </summary>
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
        /// Fields is split into get_Fields and set_Fields because C# cannot declare a named indexed
        /// property, so callers invoke them as methods with the property tag. The returned VARIANT
        /// becomes an object according to its variant type, for example VT_I4 to int and VT_BSTR to
        /// string, so callers must check the runtime type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809428)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Fields([In] int PropTag);

        /// <summary>
        /// Value is wrapped in a VARIANT chosen from its managed type: an int goes as VT_I4, a
        /// string as VT_BSTR, a bool as VT_BOOL, and null as VT_EMPTY. This method follows
        /// get_Fields in both DispId and slot, so the pair must stay together in this order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809429)]
        void set_Fields([In] int PropTag, [In][MarshalAs(UnmanagedType.Struct)] object Value);

        /// <summary>
        /// Both arguments go in only, GUID as a BSTR and ID as a VARIANT, so ID may be given as a
        /// number or a string. Because the signature is not PreserveSig, the native HRESULT is
        /// checked and the int returned here is the native method's retval output.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809430)]
        int GetIDsFromName([In][MarshalAs(UnmanagedType.BStr)] string GUID, [In][MarshalAs(UnmanagedType.Struct)] object ID);

        /// <summary>
        /// CategoriesCollection returns a VBA.Collection interface pointer. Its DispId stands above
        /// the descending property run, but its slot is still fixed by its place near the end of
        /// the interface.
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
        /// GetRDO returns the same Redemption.RDOAppointmentItem type as m_varRDOmail, but through
        /// a method call rather than a property read. As the last declared member, it is where any
        /// new member must follow, so that every earlier slot stays in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809433)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Redemption.RDOAppointmentItem GetRDO();
    }
}
