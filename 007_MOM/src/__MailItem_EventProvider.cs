/*
 * Exposes the outgoing COM events of a container object as .NET events by giving each subscribed
 * handler its own sink object on one shared connection point. The constructor only stores the
 * container. The first add on any event calls Init, which finds the connection point and creates
 * the helper list, so those two fields are set and cleared together. Each add advises a new
 * __MailItem_SinkHelper, stores the cookie and handler on it, and appends it to the shared list.
 * Each remove unadvises the first helper whose field for that event equals the handler. When the
 * last helper goes, or on Dispose, the connection point is released and both fields return to
 * null, so a later add reconnects through Init.
 */
namespace MOM
{
	using System;
	using System.Runtime.InteropServices;

	[ComVisible(false), ClassInterface(ClassInterfaceType.None)]
	internal sealed class __MailItem_EventProvider : __MailItem_Event , IDisposable
	{
		/// <summary>
		/// Kept for the whole life of the instance, so Init can look the connection point up again
		/// after a remove or Dispose has released it.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds one __MailItem_SinkHelper per live subscription across all events, in the order
		/// they were added. It is null before the first add and again after the last remove or
		/// Dispose.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// A null value here is the signal every add checks: it means no subscription is live and
		/// Init must run before Advise.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Looks up the connection point for the fixed interface ID and starts an empty helper
		/// list. Only add accessors call it, inside the lock and only while m_ConnectionPoint is
		/// null.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
			// FindConnectionPoint matches these 16 bytes against the interface IDs of the
			// container's connection points.
			Guid guid = new Guid(new byte[] {247,30,131,48,167,20,127,77,177,166,235,80,56,82,238,214});
			// FindConnectionPoint takes the ID by ref. A failing HRESULT comes back as an
			// exception before either field is assigned, so the add that called Init fails and
			// leaves the state unchanged.
			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pCP);
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint) pCP;
			// The list is created here and not in the constructor, so it exists exactly when the
			// connection point does.
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
		
		/// <summary>
		/// Every accessor locks on the instance, as Dispose does, because all events share the one
		/// helper list and connection point.
		/// </summary>
		public event __MailItem_onOpenEventHandler onOpen
		{
			add
			{
				lock (this)
				{
					// This is reached on the very first add, or after the last handler of any
					// event was removed or Dispose ran; Init restores both fields.
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					// Each add gets its own helper and its own Advise call. Adding the same
					// handler twice creates two connections with two cookies, and one remove ends
					// only one of them.
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					// Advise runs before the helper is listed. If it throws, nothing is recorded,
					// so every listed helper carries a cookie that Unadvise can later use.
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					// Only the onOpen field is set. The helper's other delegate fields stay null,
					// which is how removes on other events skip it.
					sinkHelper.m_onOpenDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					// With no live subscriptions the list is null, and removing any handler does
					// nothing.
					if (m_aEventSinkHelpers != null)
					{
						// The count is read before removal. Example: with helpers [A, B, C] and a
						// match at index 1, helperCount is 3. B is removed and unadvised, and
						// because 3 is greater than 1 the connection point is kept.
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							// Helpers added through other events have a null onOpen field and are
							// passed over. A handler that was never added, or a null value,
							// matches nothing.
							if (sinkHelper.m_onOpenDelegate != null && sinkHelper.m_onOpenDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								// helperCount is the count before removal, so 1 means the list is
								// now empty. The connection point is released and both fields are
								// cleared so the next add runs Init.
								if (helperCount <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								// Leaving after the first match ends exactly one subscription per
								// call. It also keeps the loop from indexing past the list that
								// RemoveAt has just shortened.
								break;
							}
						}
					}
				}
			}
		}

		public event __MailItem_CustomActionEventHandler CustomAction
		{
			add
			{
				lock (this)
				{
					// Whichever event is subscribed first triggers Init, and every later add on
					// any event reuses that connection point.
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					// Only the CustomAction field is filled, so no other event's remove can match
					// this helper.
					sinkHelper.m_CustomActionDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							// Example: an onOpen helper at index 0 and a CustomAction helper at
							// index 1 give helperCount 2. Index 0 is skipped because its
							// CustomAction field is null, index 1 matches, and since 2 > 1 the
							// onOpen subscription stays connected.
							if (sinkHelper.m_CustomActionDelegate != null && sinkHelper.m_CustomActionDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_CustomPropertyChangeEventHandler CustomPropertyChange
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					// The cookie from Advise is the only handle for ending this connection, so it
					// is stored on the helper that also holds the handler.
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_CustomPropertyChangeDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_CustomPropertyChangeDelegate != null && sinkHelper.m_CustomPropertyChangeDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								// Because the list is shared, this release happens only when no
								// handler of any event remains, not just when the last
								// CustomPropertyChange handler is removed.
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_ForwardEventHandler Forward
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_ForwardDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							// If one handler was added to Forward twice, this finds the earlier
							// helper, and a second remove is needed to end the later one.
							if (sinkHelper.m_ForwardDelegate != null && sinkHelper.m_ForwardDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_onCloseEventHandler onClose
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_onCloseDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_onCloseDelegate != null && sinkHelper.m_onCloseDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								// The helper is still held in a local after RemoveAt, so its
								// cookie is available for Unadvise.
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_PropertyChangeEventHandler PropertyChange
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					// A handler is stored even if it is null, because nothing here checks value.
					// The helper is still advised and listed, but no remove can match it, since a
					// null field is skipped.
					sinkHelper.m_PropertyChangeDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_PropertyChangeDelegate != null && sinkHelper.m_PropertyChangeDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								// Example: a single PropertyChange subscription gives helperCount
								// 1. After removal and Unadvise, the connection point is released,
								// and a following add on any event calls Init again.
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_ReadEventHandler Read
		{
			add
			{
				lock (this)
				{
					// Read shares the lazy start with every other event, so subscribing only to
					// Read still creates the one connection point and list.
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					// The handler is assigned after Advise has returned, once the cookie is on the
					// helper.
					sinkHelper.m_ReadDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_ReadDelegate != null && sinkHelper.m_ReadDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_ReplyEventHandler Reply
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_ReplyDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							// Matching uses delegate equality, so a different delegate instance
							// with the same target and method also ends this subscription.
							if (sinkHelper.m_ReplyDelegate != null && sinkHelper.m_ReplyDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_ReplyAllEventHandler ReplyAll
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_ReplyAllDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							// ReplyAll has its own field, separate from Reply's. A delegate added
							// to both events lives in two helpers, and removing it from one leaves
							// the other connected.
							if (sinkHelper.m_ReplyAllDelegate != null && sinkHelper.m_ReplyAllDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_SendEventHandler Send
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_SendDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							// Example: after onOpen adds H1 and Send adds H2, the list is [h1,
							// h2]. Removing H2 from Send skips index 0 and matches index 1 with
							// helperCount 2, so h1 stays advised.
							if (sinkHelper.m_SendDelegate != null && sinkHelper.m_SendDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_onWriteEventHandler onWrite
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					// Advise receives the helper as the sink object, and the source makes its
					// callbacks on that object for as long as the cookie stays advised.
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_onWriteDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_onWriteDelegate != null && sinkHelper.m_onWriteDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_BeforeCheckNamesEventHandler BeforeCheckNames
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_BeforeCheckNamesDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						// The snapshot of the count also decides the release below, so it must be
						// taken before RemoveAt changes the list.
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_BeforeCheckNamesDelegate != null && sinkHelper.m_BeforeCheckNamesDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_AttachmentAddEventHandler AttachmentAdd
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					// The helper becomes reachable for remove and Dispose only once it is appended
					// here, after Advise succeeded.
					sinkHelper.m_AttachmentAddDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_AttachmentAddDelegate != null && sinkHelper.m_AttachmentAddDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_AttachmentReadEventHandler AttachmentRead
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_AttachmentReadDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_AttachmentReadDelegate != null && sinkHelper.m_AttachmentReadDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
								{
									// The connection point is released at most once per connect
									// cycle, because the field is set to null right after and the
									// next add gets a fresh one from Init.
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
						}
					}
				}
			}
		}

		public event __MailItem_BeforeAttachmentSaveEventHandler BeforeAttachmentSave
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					// Assigning the field after Advise keeps the same order as every other event's
					// add, so all helpers have the same shape.
					sinkHelper.m_BeforeAttachmentSaveDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_BeforeAttachmentSaveDelegate != null && sinkHelper.m_BeforeAttachmentSaveDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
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
			}
		}

		public event __MailItem_BeforeDeleteEventHandler BeforeDelete
		{
			add
			{
				lock (this)
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					__MailItem_SinkHelper sinkHelper = new __MailItem_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_BeforeDeleteDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
			}
			remove
			{
				lock (this)
				{
					if (m_aEventSinkHelpers != null)
					{
						int helperCount = m_aEventSinkHelpers.Count;
						for (int index = 0; index < helperCount; index++)
						{
							__MailItem_SinkHelper sinkHelper = (__MailItem_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_BeforeDeleteDelegate != null && sinkHelper.m_BeforeDeleteDelegate.Equals(value))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (helperCount <= 1)
								{
									// Clearing the list along with the connection point keeps the
									// rule that both are null or both are set. A later remove then
									// sees the null list and returns at once.
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Only casts and stores the container. For a COM object the cast queries for the container
		/// interface and throws InvalidCastException if it is missing. No connection is made until
		/// a handler is added.
		/// </summary>
		public __MailItem_EventProvider(Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
		}

		/// <summary>
		/// Takes the same lock as the event accessors, so it cannot interleave with an add or a
		/// remove.
		/// </summary>
		public void Dispose()
		{
			// Ends every remaining subscription and releases the connection point, then
			// suppresses finalization.
			lock (this)
			{
				// When nothing is subscribed, whether the provider was never used or already
				// disposed, only the call that suppresses finalization runs.
				if (m_ConnectionPoint != null)
				{
					if (m_aEventSinkHelpers != null)
					{
						// Every cookie still listed is unadvised before the connection point is
						// released, whichever event its helper belongs to.
						foreach (__MailItem_SinkHelper sinkHelper in m_aEventSinkHelpers)
						{
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						}
						m_aEventSinkHelpers = null;
					}
					// Afterwards both fields are null, so adding a handler later reconnects
					// through Init using the stored container.
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
				}
			}
			System.GC.SuppressFinalize(this);
		}
	}
}
