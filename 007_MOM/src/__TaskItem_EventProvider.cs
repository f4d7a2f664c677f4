/*
 * Connects .NET delegates to the event source of a COM object through its connection point. The
 * constructor only keeps the object as a connection point container. The first add call looks up
 * one connection point and starts the list of sinks. Each add wraps its handler in a new sink
 * helper, advises it, and keeps the returned cookie on the helper. Each remove finds the first
 * helper holding an equal delegate of its kind, unadvises that cookie and drops the helper. When
 * the last helper goes, or on Dispose, the connection point is released and both fields are
 * nulled, so a later add starts again through Init.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Threading;

namespace MOM
{
	    internal sealed partial class __TaskItem_EventProvider : __TaskItem_Event, IDisposable
        
	{
		/// <summary>
		/// Set only by the constructor and never released in this class; Init calls through it, so
		/// it must not be null when the first handler is added.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one helper per successful add, in subscription order. It is null before the first
		/// add, after the last remove and after Dispose, and the remove methods read null as
		/// "nothing subscribed".
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means no connection point is held. The add methods test it to decide whether Init
		/// must run, and Dispose tests it to decide whether there is anything to unadvise.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Runs only from an add method, under the instance monitor, and only while
		/// m_ConnectionPoint is null. It always starts a new empty helper list, which is correct
		/// because every path that nulls the connection point also nulls the list.
		/// </summary>
		private void Init()
		{
			IConnectionPoint tmpConnectionPoint;

			// Identifies the outgoing event interface whose connection point is requested; any
			// sink advised on that point is expected to answer for this interface.
			Guid tmpIID = new Guid(0xD0E3C813, 0x0B82A, 0x0401B, 0xA7, 0x007, 0x0A2, 0x061, 0x026, 0x020, 0x0A6, 0x076);
			// If the container has no connection point for this interface, COM interop turns the
			// failing HRESULT into an exception. In that case m_ConnectionPoint stays null, no
			// helper is created, and the next add simply tries Init again.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
			this.m_ConnectionPoint = (IConnectionPoint) tmpConnectionPoint;
			// A fresh list here also replaces the list that was nulled when the last handler was
			// removed.
			this.m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Every call advises a separate sink, even for a handler that is already subscribed. For
		/// example, adding handler H twice gives two helpers with two cookies, so H is called twice
		/// per event and needs two removes to detach fully.
		/// </summary>
		public void add_onOpen(__TaskItem_onOpenEventHandler handler)
		{
			// The add, remove and Dispose methods all lock this same instance monitor, so the list
			// and the connection point are never changed by two of them at once. The finally block
			// releases the monitor even when Init or Advise throws.
			Monitor.Enter(this);
			try
			{
				// Runs on the first subscription of any kind, and again on the first subscription
				// after the last removal or after Dispose.
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				// The cookie returned by Advise is the only key Unadvise accepts later, so it is
				// stored on the helper. If Advise throws, the helper is never listed, but a
				// connection point set up by Init stays held.
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_onOpenDelegate = handler;

				// The helper is listed only after Advise succeeds, so each list entry matches
				// exactly one live advise.
				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Searches the list in order and removes only the first helper whose onOpen delegate
		/// equals the handler. Delegate equality means the same method on the same target. A
		/// handler that was never added, or a null handler, finds no match and changes nothing.
		/// </summary>
		public void remove_onOpen(__TaskItem_onOpenEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				// Null when nothing is subscribed, either because no add ran yet or because the
				// last handler was removed or Dispose ran.
				if (m_aEventSinkHelpers != null)
				{
					// cnt is the count before any removal. The loop stops right after RemoveAt, so
					// it never reads an index that shifted.
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						// Helpers created by other add methods have this field null and are
						// skipped. Example: for the list [Read helper, onOpen A, onOpen A],
						// removing A skips index 0, removes index 1 and stops, so the second A
						// stays advised.
						if (tmpEventHelper.m_onOpenDelegate != null && tmpEventHelper.m_onOpenDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							// Ends the advise made for this helper, using the cookie that was
							// saved when it was added.
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							// cnt == 1 means the helper just removed was the only entry, so the
							// list is now empty. With two helpers, cnt is 2, and the connection
							// point is kept after one removal.
							if (cnt == 1)
							{
								// Releasing the wrapper and nulling both fields returns the object
								// to its unsubscribed state, so the next add runs Init again.
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Follows the same steps as add_onOpen. Only m_CustomActionDelegate is set on the new
		/// helper, so each helper carries a handler of exactly one kind.
		/// </summary>
		public void add_CustomAction(__TaskItem_CustomActionEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				// The sink is advised before its delegate field is set, so the source may already
				// hold the sink for a moment while the field is still null.
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_CustomActionDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Matches only on m_CustomActionDelegate. A handler of this kind can therefore never
		/// remove a helper created by another add method, even when the same helper list is shared.
		/// </summary>
		public void remove_CustomAction(__TaskItem_CustomActionEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_CustomActionDelegate != null && tmpEventHelper.m_CustomActionDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								// The connection point is shared by every event kind, so it is
								// released only when no helper of any kind is left, not when the
								// last CustomAction handler goes.
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Takes the same lock as every other subscription method. Adding a CustomPropertyChange
		/// handler while another thread removes a different kind is serialized, not interleaved.
		/// </summary>
		public void add_CustomPropertyChange(__TaskItem_CustomPropertyChangeEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_CustomPropertyChangeDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removing a handler that was added for a different event kind through this method finds
		/// nothing, because only m_CustomPropertyChangeDelegate is compared.
		/// </summary>
		public void remove_CustomPropertyChange(__TaskItem_CustomPropertyChangeEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_CustomPropertyChangeDelegate != null && tmpEventHelper.m_CustomPropertyChangeDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Creates one advised sink for each Forward handler; the number of advises on the
		/// connection point equals the total of handlers of all kinds.
		/// </summary>
		public void add_Forward(__TaskItem_ForwardEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_ForwardDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Stops after the first match, so one call detaches at most one Forward subscription.
		/// </summary>
		public void remove_Forward(__TaskItem_ForwardEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_ForwardDelegate != null && tmpEventHelper.m_ForwardDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// If this is the first subscription, Init runs before the helper is made, so
		/// m_ConnectionPoint and m_aEventSinkHelpers are both non-null when they are used below.
		/// </summary>
		public void add_onClose(__TaskItem_onCloseEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_onCloseDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The list is read and changed only while the instance monitor is held, which keeps cnt
		/// and the indexes consistent for the whole search.
		/// </summary>
		public void remove_onClose(__TaskItem_onCloseEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_onCloseDelegate != null && tmpEventHelper.m_onCloseDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Same add sequence: lazy Init, a new helper, Advise, save the cookie, store the
		/// PropertyChange handler, then list the helper.
		/// </summary>
		public void add_PropertyChange(__TaskItem_PropertyChangeEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_PropertyChangeDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Example: with one PropertyChange helper and nothing else listed, cnt is 1. Removing its
		/// handler unadvises it, releases the connection point and nulls the list.
		/// </summary>
		public void remove_PropertyChange(__TaskItem_PropertyChangeEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_PropertyChangeDelegate != null && tmpEventHelper.m_PropertyChangeDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// The handler is kept only in the helper; no event field on this class holds it, so
		/// detaching must go through remove_Read.
		/// </summary>
		public void add_Read(__TaskItem_ReadEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_ReadDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The null test on m_ReadDelegate comes first because helpers of other kinds leave this
		/// field unset.
		/// </summary>
		public void remove_Read(__TaskItem_ReadEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_ReadDelegate != null && tmpEventHelper.m_ReadDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Each Reply handler gets its own cookie; two different handlers never share an advise.
		/// </summary>
		public void add_Reply(__TaskItem_ReplyEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_ReplyDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// A Reply handler that is not in the list leaves the connection point and the list
		/// untouched.
		/// </summary>
		public void remove_Reply(__TaskItem_ReplyEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_ReplyDelegate != null && tmpEventHelper.m_ReplyDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Nothing stops the same ReplyAll handler from being added more than once; each add
		/// creates another sink and cookie.
		/// </summary>
		public void add_ReplyAll(__TaskItem_ReplyAllEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_ReplyAllDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Detaches one ReplyAll subscription per call, choosing the earliest one that was added.
		/// </summary>
		public void remove_ReplyAll(__TaskItem_ReplyAllEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_ReplyAllDelegate != null && tmpEventHelper.m_ReplyAllDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Subscribing the first Send handler may be the call that creates the connection point for
		/// all event kinds.
		/// </summary>
		public void add_Send(__TaskItem_SendEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_SendDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Example: the list holds [Send S, onClose C]. Removing S unadvises S's cookie, but cnt
		/// was 2, so the connection point stays in place for C.
		/// </summary>
		public void remove_Send(__TaskItem_SendEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_SendDelegate != null && tmpEventHelper.m_SendDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Follows the standard add sequence, storing the handler in m_onWriteDelegate.
		/// </summary>
		public void add_onWrite(__TaskItem_onWriteEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_onWriteDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// After the last helper is removed here, m_aEventSinkHelpers is null, so further remove
		/// calls of any kind return at once.
		/// </summary>
		public void remove_onWrite(__TaskItem_onWriteEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_onWriteDelegate != null && tmpEventHelper.m_onWriteDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Each BeforeCheckNames handler is advised separately and tracked by its own cookie.
		/// </summary>
		public void add_BeforeCheckNames(__TaskItem_BeforeCheckNamesEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_BeforeCheckNamesDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Compares with Delegate.Equals, so a new delegate built from the same method and target
		/// matches the one that was added.
		/// </summary>
		public void remove_BeforeCheckNames(__TaskItem_BeforeCheckNamesEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_BeforeCheckNamesDelegate != null && tmpEventHelper.m_BeforeCheckNamesDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Adds one AttachmentAdd subscription. A failure inside Init or Advise reaches the caller
		/// after the monitor is released.
		/// </summary>
		public void add_AttachmentAdd(__TaskItem_AttachmentAddEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_AttachmentAddDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Searches only m_AttachmentAddDelegate. A match leads to Unadvise with that helper's
		/// cookie and, if it was the last helper, to release of the connection point.
		/// </summary>
		public void remove_AttachmentAdd(__TaskItem_AttachmentAddEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_AttachmentAddDelegate != null && tmpEventHelper.m_AttachmentAddDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Uses the same lazy Init as every add method; the connection point is looked up once and
		/// reused until the last handler of any kind is removed.
		/// </summary>
		public void add_AttachmentRead(__TaskItem_AttachmentReadEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_AttachmentReadDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Does nothing when m_aEventSinkHelpers is null, so a remove before any add, or after
		/// Dispose, does not throw here.
		/// </summary>
		public void remove_AttachmentRead(__TaskItem_AttachmentReadEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_AttachmentReadDelegate != null && tmpEventHelper.m_AttachmentReadDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// Stores the handler in m_BeforeAttachmentSaveDelegate on a freshly advised helper.
		/// </summary>
		public void add_BeforeAttachmentSave(__TaskItem_BeforeAttachmentSaveEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_BeforeAttachmentSaveDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Removes at most one BeforeAttachmentSave helper, the first whose delegate equals the
		/// handler.
		/// </summary>
		public void remove_BeforeAttachmentSave(__TaskItem_BeforeAttachmentSaveEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_BeforeAttachmentSaveDelegate != null && tmpEventHelper.m_BeforeAttachmentSaveDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		/// <summary>
		/// This is the last add method and it repeats the same pattern: lazy Init, Advise, save the
		/// cookie, store the delegate, list the helper.
		/// </summary>
		public void add_BeforeDelete(__TaskItem_BeforeDeleteEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}

				__TaskItem_SinkHelper tmpSinkHelper = new __TaskItem_SinkHelper();

				Int32 cookie = 0;
				this.m_ConnectionPoint.Advise((object) tmpSinkHelper, out cookie);
				tmpSinkHelper.m_dwCookie = cookie;
				tmpSinkHelper.m_BeforeDeleteDelegate = handler;

				this.m_aEventSinkHelpers.Add((object) tmpSinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// As in the other remove methods, cnt == 1 covers the case where this removal empties the
		/// list, which leads to release of the shared connection point.
		/// </summary>
		public void remove_BeforeDelete(__TaskItem_BeforeDeleteEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					Int32 cnt = this.m_aEventSinkHelpers.Count;
					for (Int32 index = 0; index < cnt; index++)
					{
						__TaskItem_SinkHelper tmpEventHelper = (__TaskItem_SinkHelper) m_aEventSinkHelpers[index];
						if (tmpEventHelper.m_BeforeDeleteDelegate != null && tmpEventHelper.m_BeforeDeleteDelegate.Equals(handler))
						{
                            this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(tmpEventHelper.m_dwCookie);
							if (cnt == 1)
							{
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

/// <summary>
/// Only casts and stores the object; no connection point is looked up until the first add. An
/// object that does not implement IConnectionPointContainer makes the cast throw
/// InvalidCastException here.
/// </summary>
public __TaskItem_EventProvider(object objNative)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer) objNative;
		}

/// <summary>
/// Takes the same monitor as the add and remove methods. It unadvises every listed cookie, then
/// releases the connection point and nulls both fields. If no handler was ever added,
/// m_ConnectionPoint is null and this block does nothing. The container from the constructor is not
/// released.
/// </summary>
public void Dispose()
		{
			lock (this)
			{
				if (m_ConnectionPoint != null)
				{
					if (m_aEventSinkHelpers != null)
					{
						// Each listed helper holds one live advise, so each cookie is unadvised
						// exactly once here.
						foreach (__TaskItem_SinkHelper sinkHelper in m_aEventSinkHelpers)
						{
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						}
						// With the list null, later remove calls find nothing. A later add would
						// run Init again, because m_ConnectionPoint is nulled below.
						m_aEventSinkHelpers = null;
					}
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
				}
			}
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
		GC.SuppressFinalize(this);
		}
	}
}
