/*
 * Declares a dispatch event interface for an appointment item and a provider that lets .NET code
 * subscribe to its events through the COM connection-point protocol. The provider wraps an object
 * that must implement IConnectionPointContainer, and it looks up the connection point for the
 * events interface on the first subscription. Each add creates a new __AppointmentItem_SinkHelper,
 * advises it on that connection point, and stores the returned cookie and the single delegate in
 * the sink. The sink is then recorded in one list shared by every event kind. Each remove finds
 * the first sink holding an equal delegate and unadvises it by cookie; when that sink was the last
 * one in the list, the connection point is released so the next add starts over. All add and
 * remove accessors lock on the provider instance, so subscriptions from different threads are
 * serialized.
 */
namespace MOM
{
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Security;
	using System.Security.Permissions;

	/// <summary>
	/// Event interface seen by the COM source. Each member is routed by its DispId, so changing an
	/// id sends calls from the source to a different member. Parameters passed by ref, such as
	/// Cancel and Response, let a handler write a value back to the caller.
	/// </summary>
	[ComImport]
	[SuppressUnmanagedCodeSecurity]
	[TypeLibType(TypeLibTypeFlags.FDispatchable|TypeLibTypeFlags.FNonExtensible)]
	[Guid("00063003-0000-0000-C000-000000000046")]
	public interface AppointmentItemEvents
	{
		[DispId(2)]
		void Open(ref bool Cancel);

		[DispId(3)]
		void Custom_Action(object Action, ref object Response, ref bool Cancel);

		[DispId(4)]
		void CustomProperty_Change(object Name);

		[DispId(9)]
		void Forward(object Forward, ref bool Cancel);

		[DispId(5)]
		void Close(ref bool Cancel);

		[DispId(7)]
		void PropertyChange(object Name);

		/// <summary>
		/// Read uses dispatch id 0, and the ids 1 to 11 are spread over the members out of
		/// declaration order. Match by id, not by position, when editing.
		/// </summary>
		[DispId(0)]
		void Read();

		[DispId(8)]
		void Reply(object Response, ref bool Cancel);

		[DispId(10)]
		void ReplyAll(object Response, ref bool Cancel);

		[DispId(1)]
		void Send(ref bool Cancel);

		[DispId(6)]
		void Write(ref bool Cancel);

		[DispId(11)]
		void BeforeCheckNames(ref bool Cancel);
	
		/// <summary>
		/// The attachment and delete members use a separate high range of ids, 61441 to 61444,
		/// instead of continuing after 11.
		/// </summary>
		[DispId(61443)]
		void AttachmentAdd(Attachment Attachment);

		[DispId(61442)]
		void AttachmentRead(Attachment Attachment);

		[DispId(61441)]
		void BeforeAttachmentSave(Attachment Attachment, ref bool Cancel);

		[DispId(61444)]
		void BeforeDelete(object Item, ref bool Cancel);
	}

	internal sealed partial class __AppointmentItem_EventProvider : __AppointmentItem_Event, IDisposable
	{
		/// <summary>
		/// Set only by the constructor. Init reads it, so it must be non-null before the first add.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Holds one sink for each successful add, across all sixteen event kinds. It is null
		/// before the first add and becomes null again after the last sink is removed.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null until the first add and after the last remove. Add accessors treat null here as the
		/// signal to call Init.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Stores the connection point for the events interface and starts an empty sink list. It
		/// replaces any existing list, so it is called only while m_ConnectionPoint is null, which
		/// the add accessors check under the lock.
		/// </summary>
		private void Init()
		{
			IConnectionPoint connectionPoint = null;
			// The Guid(byte[]) constructor requires exactly sixteen bytes and uses them as given.
			Guid eventsInterfaceId = new Guid(new byte[]
			{
				196,
				41,
				203,
				193,
				38,
				105,
				150,
				74,
				153,
				119,
				161,
				3,
				82,
				22,
				243,
				126
			});
			// The interop signature returns void, so a failing HRESULT (for example, no such
			// connection point) surfaces as an exception before m_ConnectionPoint or the list are
			// assigned.
			m_ConnectionPointContainer.FindConnectionPoint(ref eventsInterfaceId, out connectionPoint);
			m_ConnectionPoint = connectionPoint;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		public event __AppointmentItem_onOpenEventHandler onOpen
		{
			// Initializes lazily, then advises a new sink. The cookie comes back through the out
			// argument straight into the sink's field. The delegate and list entry are set only
			// after Advise returns, so a throwing Advise leaves the list unchanged.
			add
			{
				lock (this)
				{
					// Null means either that nothing has been subscribed yet or that a remove tore
					// everything down. Both cases need a fresh lookup.
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					// Every add creates its own sink, even for a delegate that is already
					// subscribed. Adding the same handler twice advises twice and needs two
					// removes.
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_onOpenDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			// Returns at once if no add has happened or if every sink was already removed.
			// Removing a handler that was never added finds no match and changes nothing.
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					// count is read once and is not updated after RemoveAt. The loop stays in
					// range only because every path that removes an item also breaks out.
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						// Delegate.Equals compares target and method, so a new delegate for the
						// same method on the same object matches. Only the first matching sink is
						// removed.
						if (sinkHelper.m_onOpenDelegate != null && sinkHelper.m_onOpenDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							// count is the list size before removal and covers sinks of every
							// event kind. With count 3, two sinks remain and the connection point
							// is kept. With count 1, the list is now empty and everything is torn
							// down.
							if (count > 1)
							{
								break;
							}
							// Drops the runtime callable wrapper's reference, then clears both
							// fields so the next add on any event runs Init again.
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same add and remove pattern as onOpen, with the handler kept in m_CustomActionDelegate.
		/// Because the list is shared, removing the last CustomAction handler tears down the
		/// connection point only if no sink of any other kind remains.
		/// </summary>
		public event __AppointmentItem_CustomActionEventHandler CustomAction
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_CustomActionDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_CustomActionDelegate != null && sinkHelper.m_CustomActionDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_CustomPropertyChangeDelegate. A sink created here has only this
		/// delegate set, so the other delegate fields on it stay null, and the null checks in every
		/// remove loop skip it.
		/// </summary>
		public event __AppointmentItem_CustomPropertyChangeEventHandler CustomPropertyChange
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_CustomPropertyChangeDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_CustomPropertyChangeDelegate != null && sinkHelper.m_CustomPropertyChangeDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_ForwardDelegate. The event is named like the dispatch member
		/// Forward, whose first argument is also called Forward.
		/// </summary>
		public event __AppointmentItem_ForwardEventHandler Forward
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_ForwardDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_ForwardDelegate != null && sinkHelper.m_ForwardDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_onCloseDelegate. It corresponds to the dispatch member Close,
		/// whose Cancel parameter is by ref.
		/// </summary>
		public event __AppointmentItem_onCloseEventHandler onClose
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_onCloseDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_onCloseDelegate != null && sinkHelper.m_onCloseDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_PropertyChangeDelegate. It is separate from
		/// CustomPropertyChange, which uses its own delegate field and dispatch id.
		/// </summary>
		public event __AppointmentItem_PropertyChangeEventHandler PropertyChange
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_PropertyChangeDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_PropertyChangeDelegate != null && sinkHelper.m_PropertyChangeDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_ReadDelegate. It corresponds to the dispatch member with id 0.
		/// </summary>
		public event __AppointmentItem_ReadEventHandler Read
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_ReadDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_ReadDelegate != null && sinkHelper.m_ReadDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_ReplyDelegate. Removing a Reply handler never matches a
		/// ReplyAll sink, because each remove loop checks only its own delegate field.
		/// </summary>
		public event __AppointmentItem_ReplyEventHandler Reply
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_ReplyDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_ReplyDelegate != null && sinkHelper.m_ReplyDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_ReplyAllDelegate. Like every event here, each add costs one
		/// Advise call on the connection point.
		/// </summary>
		public event __AppointmentItem_ReplyAllEventHandler ReplyAll
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_ReplyAllDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_ReplyAllDelegate != null && sinkHelper.m_ReplyAllDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_SendDelegate.
		/// </summary>
		public event __AppointmentItem_SendEventHandler Send
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_SendDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_SendDelegate != null && sinkHelper.m_SendDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_onWriteDelegate. It corresponds to the dispatch member Write.
		/// </summary>
		public event __AppointmentItem_onWriteEventHandler onWrite
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_onWriteDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_onWriteDelegate != null && sinkHelper.m_onWriteDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_BeforeCheckNamesDelegate.
		/// </summary>
		public event __AppointmentItem_BeforeCheckNamesEventHandler BeforeCheckNames
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_BeforeCheckNamesDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_BeforeCheckNamesDelegate != null && sinkHelper.m_BeforeCheckNamesDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_AttachmentAddDelegate. It corresponds to the dispatch member
		/// with id 61443, which receives an Attachment.
		/// </summary>
		public event __AppointmentItem_AttachmentAddEventHandler AttachmentAdd
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_AttachmentAddDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_AttachmentAddDelegate != null && sinkHelper.m_AttachmentAddDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_AttachmentReadDelegate.
		/// </summary>
		public event __AppointmentItem_AttachmentReadEventHandler AttachmentRead
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_AttachmentReadDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_AttachmentReadDelegate != null && sinkHelper.m_AttachmentReadDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_BeforeAttachmentSaveDelegate.
		/// </summary>
		public event __AppointmentItem_BeforeAttachmentSaveEventHandler BeforeAttachmentSave
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_BeforeAttachmentSaveDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_BeforeAttachmentSaveDelegate != null && sinkHelper.m_BeforeAttachmentSaveDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same pattern, keyed on m_BeforeDeleteDelegate. As in every remove, count is captured
		/// before RemoveAt, and teardown happens only when this was the single sink left in the
		/// shared list.
		/// </summary>
		public event __AppointmentItem_BeforeDeleteEventHandler BeforeDelete
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__AppointmentItem_SinkHelper obj = new __AppointmentItem_SinkHelper();
					m_ConnectionPoint.Advise(obj, out obj.m_dwCookie);
					obj.m_BeforeDeleteDelegate = value;
					m_aEventSinkHelpers.Add(obj);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers == null)
					{
						return;
					}
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index = index + 1)
					{
						__AppointmentItem_SinkHelper sinkHelper = (__AppointmentItem_SinkHelper) m_aEventSinkHelpers[index];
						if (sinkHelper.m_BeforeDeleteDelegate != null && sinkHelper.m_BeforeDeleteDelegate.Equals(value))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count > 1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// The cast queries the object for IConnectionPointContainer and throws
		/// InvalidCastException if it does not implement it. No connection point is looked up until
		/// the first add.
		/// </summary>
		public __AppointmentItem_EventProvider(object ContainerObject)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer) ContainerObject;
		}

		/// <summary>
		/// Invokes Finalize through reflection, which dispatches to the most derived override for
		/// this instance. It then suppresses finalization so that cleanup does not run a second
		/// time from the finalizer queue.
		/// </summary>
		public void Dispose()
		{
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			GC.SuppressFinalize(this);
		}
	}
	
	/// <summary>
	/// Managed event surface that the provider implements. It carries the same Guid as
	/// AppointmentItemEvents and declares one event for each of its sixteen dispatch members.
	/// </summary>
	[ComImport]
	[SuppressUnmanagedCodeSecurity]
	[TypeLibType(TypeLibTypeFlags.FDispatchable|TypeLibTypeFlags.FNonExtensible)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("00063003-0000-0000-C000-000000000046")]
	public interface __AppointmentItem_Event
	{
		/// <summary>
		/// The events onOpen, onClose and onWrite correspond to the dispatch members Open, Close
		/// and Write, and CustomAction and CustomPropertyChange drop the underscore used in the
		/// dispatch names.
		/// </summary>
		event __AppointmentItem_onOpenEventHandler onOpen;

		event __AppointmentItem_CustomActionEventHandler CustomAction;

		event __AppointmentItem_CustomPropertyChangeEventHandler CustomPropertyChange;

		event __AppointmentItem_ForwardEventHandler Forward;

		event __AppointmentItem_onCloseEventHandler onClose;

		event __AppointmentItem_PropertyChangeEventHandler PropertyChange;

		event __AppointmentItem_ReadEventHandler Read;

		event __AppointmentItem_ReplyEventHandler Reply;

		event __AppointmentItem_ReplyAllEventHandler ReplyAll;

		event __AppointmentItem_SendEventHandler Send;

		event __AppointmentItem_onWriteEventHandler onWrite;

		event __AppointmentItem_BeforeCheckNamesEventHandler BeforeCheckNames;

		event __AppointmentItem_AttachmentAddEventHandler AttachmentAdd;

		event __AppointmentItem_AttachmentReadEventHandler AttachmentRead;

		event __AppointmentItem_BeforeAttachmentSaveEventHandler BeforeAttachmentSave;

		event __AppointmentItem_BeforeDeleteEventHandler BeforeDelete;
	}
}
