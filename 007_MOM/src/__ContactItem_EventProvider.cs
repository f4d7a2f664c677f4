/*
 * Subscribes .NET delegates to the ContactItem events of a COM object that acts as a connection
 * point container, and removes them again. Each add_ method locks the provider, finds the
 * connection point on first use through Init, advises a new sink helper carrying the one delegate,
 * and appends that helper to a list shared by all event kinds. Each remove_ method finds the first
 * helper holding an equal delegate of its kind and unadvises its cookie. When the last helper of
 * any kind goes, the connection point is released and both fields return to null, so the next add
 * runs Init again. Dispose unadvises whatever remains and releases the connection point.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
namespace MOM
{
	internal sealed partial class __ContactItem_EventProvider : global::MOM.__ContactItem_Event, IDisposable
	{
		/// <summary>
		/// Set once by the constructor and never cleared, so Init can look the connection point up
		/// again after it has been released by a removal or by Dispose.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// One list holds sink helpers for every event kind together, in the order they were added.
		/// It is null until the first add and again after the last removal or after Dispose, which
		/// is why the remove_ methods test it before scanning.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means no live subscription; each add_ method tests this field, not the list, to
		/// decide whether Init must run first.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;
		/// <summary>
		/// Fills both m_ConnectionPoint and m_aEventSinkHelpers. It is only called under the lock
		/// and only while m_ConnectionPoint is null, so the fresh list never replaces one that
		/// still holds advised helpers.
		/// </summary>
		private void Init()
		{
			IConnectionPoint connectionPoint = null;
			// The source interface id is built from a fixed 16-byte array and passed by reference,
			// as FindConnectionPoint requires, to select the matching connection point on the
			// container.
			Guid sourceInterfaceId = new Guid(new byte[]
			{
				10,
				5,
				249,
				188,
				39,
				62,
				2,
				65,
				155,
				230,
				56,
				150,
				150,
				154,
				98,
				0
			});
			// A failing HRESULT from this interop call comes back as an exception. In that case
			// m_ConnectionPoint stays null, and the calling add_ method's finally block still
			// releases the lock.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref sourceInterfaceId, out connectionPoint);
			this.m_ConnectionPoint = (IConnectionPoint)connectionPoint;
			this.m_aEventSinkHelpers = new ArrayList();
		}
		/// <summary>
		/// Registers h for the onOpen event. Every call makes its own Advise, even when h is
		/// already subscribed, so adding the same handler twice gives two helpers and two cookies,
		/// and it then needs two removals.
		/// </summary>
		public void add_onOpen(__ContactItem_onOpenEventHandler h)
		{
			// Takes the same monitor that Dispose takes with lock(this), so adds, removals and
			// disposal never interleave on one provider. It is entered before the try, so the
			// finally only runs Exit once the lock is held.
			Monitor.Enter(this);
			checked
			{
				try
				{
					// This branch is taken on first use, after the last handler of any kind was
					// removed, or after Dispose.
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					// Each subscription gets its own helper. Only the one delegate field set below
					// is non-null on it.
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					// Advise hands the helper to the COM object as a sink and returns the cookie
					// that identifies this one connection.
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					// The cookie is kept on the helper because Unadvise in the remove_ methods and
					// in Dispose needs it to cut this exact connection.
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_onOpenDelegate = h;
					// The helper reaches the list only after Advise succeeded. If Advise throws,
					// nothing is recorded and the lock is still released.
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first subscription whose onOpen delegate equals h. If no helper matches, or
		/// the list is null, it does nothing. Helpers for other event kinds are skipped because
		/// their onOpen field is null.
		/// </summary>
		public void remove_onOpen(__ContactItem_onOpenEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					// The list is null before any add and after the connection was torn down, so
					// removing a handler in that state is a silent no-op.
					if (this.m_aEventSinkHelpers != null)
					{
						// The count is read once before any removal. The loop ends at the first
						// match, so the later shift of indexes by RemoveAt never affects the scan.
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							// With an empty list count is 0 and lastIndex is -1, so the loop exits
							// at once. The checked block cannot overflow here because count is
							// never negative.
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							// object.Equals on delegates compares target and method, so a delegate
							// newly built from the same method and instance matches the one stored
							// by add_onOpen.
							if (sinkHelper.m_onOpenDelegate != null && object.Equals(sinkHelper.m_onOpenDelegate, h))
							{
								// The helper leaves the list before Unadvise, and its cookie is
								// still read from the local sinkHelper variable.
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								// count is the size before RemoveAt, so a value of 1 means this
								// was the last helper of any kind. For example, with 3 helpers and
								// a match at index 1, two remain and the connection point stays
								// alive. With 1 helper the list is now empty and the whole
								// connection is torn down.
								if (count <= 1)
								{
									// Releasing the runtime callable wrapper and nulling both
									// fields puts the provider back in its unused state, so a
									// later add calls Init again.
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								// Only the first match is removed, even if the same handler was
								// added more than once.
								break;
							}
							else
							{
								// A helper for a different event kind, or one with a different
								// delegate, moves the scan to the next index.
								index++;
							}
						}
					}
				}
				finally
				{
					// Exit runs even if Unadvise or ReleaseComObject throws, so the monitor is
					// never left held.
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Same steps as add_onOpen, but the new helper carries h in its CustomAction field.
		/// </summary>
		public void add_CustomAction(__ContactItem_CustomActionEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_CustomActionDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Scans the shared list for the first helper whose CustomAction delegate equals h,
		/// unadvises it, and tears the connection down if it was the last helper.
		/// </summary>
		public void remove_CustomAction(__ContactItem_CustomActionEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_CustomActionDelegate != null && object.Equals(sinkHelper.m_CustomActionDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								// As in every remove_ method, the teardown depends on the total
								// number of helpers across all event kinds, not just CustomAction
								// ones.
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Advises a fresh helper carrying h as its CustomPropertyChange delegate, running Init
		/// first if no connection point is held.
		/// </summary>
		public void add_CustomPropertyChange(__ContactItem_CustomPropertyChangeEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_CustomPropertyChangeDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes only the first helper with an equal CustomPropertyChange delegate. Handlers of
		/// other kinds keep the connection point alive.
		/// </summary>
		public void remove_CustomPropertyChange(__ContactItem_CustomPropertyChangeEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_CustomPropertyChangeDelegate != null && object.Equals(sinkHelper.m_CustomPropertyChangeDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to Forward through its own helper and cookie. The helper is appended to the
		/// shared list only after Advise returns.
		/// </summary>
		public void add_Forward(__ContactItem_ForwardEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_ForwardDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first Forward subscription equal to h. An unknown h or a null list leaves
		/// everything as it was.
		/// </summary>
		public void remove_Forward(__ContactItem_ForwardEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_ForwardDelegate != null && object.Equals(sinkHelper.m_ForwardDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								// Here count is the size before removal. A value of 1 means the
								// list is empty now, so the connection point is released.
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to onClose under the provider lock, with the same lazy Init and one Advise
		/// per call as the other add_ methods.
		/// </summary>
		public void add_onClose(__ContactItem_onCloseEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_onCloseDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first onClose subscription equal to h and unadvises its cookie.
		/// </summary>
		public void remove_onClose(__ContactItem_onCloseEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_onCloseDelegate != null && object.Equals(sinkHelper.m_onCloseDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to PropertyChange. The cookie returned by Advise is stored on the helper so
		/// it can be unadvised later.
		/// </summary>
		public void add_PropertyChange(__ContactItem_PropertyChangeEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_PropertyChangeDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first helper whose PropertyChange delegate equals h, releasing the
		/// connection point if no helpers remain.
		/// </summary>
		public void remove_PropertyChange(__ContactItem_PropertyChangeEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_PropertyChangeDelegate != null && object.Equals(sinkHelper.m_PropertyChangeDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to Read through a newly advised helper.
		/// </summary>
		public void add_Read(__ContactItem_ReadEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_ReadDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first Read subscription equal to h. A handler added twice needs a second
		/// call to be removed fully.
		/// </summary>
		public void remove_Read(__ContactItem_ReadEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_ReadDelegate != null && object.Equals(sinkHelper.m_ReadDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to Reply, running Init first when m_ConnectionPoint is null.
		/// </summary>
		public void add_Reply(__ContactItem_ReplyEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_ReplyDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first helper with an equal Reply delegate and unadvises its cookie.
		/// </summary>
		public void remove_Reply(__ContactItem_ReplyEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_ReplyDelegate != null && object.Equals(sinkHelper.m_ReplyDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to ReplyAll with its own helper and cookie.
		/// </summary>
		public void add_ReplyAll(__ContactItem_ReplyAllEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_ReplyAllDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first ReplyAll subscription equal to h, tearing the connection down if it
		/// was the only helper left.
		/// </summary>
		public void remove_ReplyAll(__ContactItem_ReplyAllEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_ReplyAllDelegate != null && object.Equals(sinkHelper.m_ReplyAllDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to Send through a newly advised helper appended to the shared list.
		/// </summary>
		public void add_Send(__ContactItem_SendEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_SendDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first helper whose Send delegate equals h. Helpers of other kinds are
		/// stepped over.
		/// </summary>
		public void remove_Send(__ContactItem_SendEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_SendDelegate != null && object.Equals(sinkHelper.m_SendDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to onWrite, running Init lazily as in the other add_ methods.
		/// </summary>
		public void add_onWrite(__ContactItem_onWriteEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_onWriteDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first onWrite subscription equal to h and unadvises it.
		/// </summary>
		public void remove_onWrite(__ContactItem_onWriteEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_onWriteDelegate != null && object.Equals(sinkHelper.m_onWriteDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to BeforeCheckNames with a separate Advise call.
		/// </summary>
		public void add_BeforeCheckNames(__ContactItem_BeforeCheckNamesEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_BeforeCheckNamesDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first helper whose BeforeCheckNames delegate equals h.
		/// </summary>
		public void remove_BeforeCheckNames(__ContactItem_BeforeCheckNamesEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_BeforeCheckNamesDelegate != null && object.Equals(sinkHelper.m_BeforeCheckNamesDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to AttachmentAdd. If Advise throws, the lock is released and no helper is
		/// recorded.
		/// </summary>
		public void add_AttachmentAdd(__ContactItem_AttachmentAddEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_AttachmentAddDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first AttachmentAdd subscription equal to h, releasing the connection point
		/// when the list empties.
		/// </summary>
		public void remove_AttachmentAdd(__ContactItem_AttachmentAddEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_AttachmentAddDelegate != null && object.Equals(sinkHelper.m_AttachmentAddDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to AttachmentRead through its own helper and cookie.
		/// </summary>
		public void add_AttachmentRead(__ContactItem_AttachmentReadEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_AttachmentReadDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first helper with an equal AttachmentRead delegate and unadvises its cookie.
		/// </summary>
		public void remove_AttachmentRead(__ContactItem_AttachmentReadEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_AttachmentReadDelegate != null && object.Equals(sinkHelper.m_AttachmentReadDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to BeforeAttachmentSave, running Init first if needed.
		/// </summary>
		public void add_BeforeAttachmentSave(__ContactItem_BeforeAttachmentSaveEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_BeforeAttachmentSaveDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first BeforeAttachmentSave subscription equal to h.
		/// </summary>
		public void remove_BeforeAttachmentSave(__ContactItem_BeforeAttachmentSaveEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_BeforeAttachmentSaveDelegate != null && object.Equals(sinkHelper.m_BeforeAttachmentSaveDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Subscribes h to BeforeDelete with a separate Advise call under the provider lock.
		/// </summary>
		public void add_BeforeDelete(__ContactItem_BeforeDeleteEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					__ContactItem_SinkHelper sinkHelper = new __ContactItem_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
					sinkHelper.m_dwCookie = dwCookie;
					sinkHelper.m_BeforeDeleteDelegate = h;
					this.m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Removes the first helper whose BeforeDelete delegate equals h. When it was the last
		/// helper of any kind, the connection point is released and both fields are nulled.
		/// </summary>
		public void remove_BeforeDelete(__ContactItem_BeforeDeleteEventHandler h)
		{
			Monitor.Enter(this);
			checked
			{
				try
				{
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count;
						int index = 0;
						int lastIndex;
						while (true)
						{
							lastIndex = count - 1;
							if (index > lastIndex)
							{
								break;
							}
							__ContactItem_SinkHelper sinkHelper = (__ContactItem_SinkHelper)this.m_aEventSinkHelpers[index];
							if (sinkHelper.m_BeforeDeleteDelegate != null && object.Equals(sinkHelper.m_BeforeDeleteDelegate, h))
							{
								this.m_aEventSinkHelpers.RemoveAt(index);
								this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
									break;
								}
								break;
							}
							else
							{
								index++;
							}
						}
					}
				}
				finally
				{
					Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Only stores the container. No connection point is looked up until the first handler is
		/// added.
		/// </summary>
		public __ContactItem_EventProvider(object objectWithEvents)
		{
			// The cast throws InvalidCastException if objectWithEvents does not implement
			// IConnectionPointContainer, so a wrong object fails here rather than on the first
			// add.
			this.m_ConnectionPointContainer = (IConnectionPointContainer)objectWithEvents;
		}
		/// <summary>
		/// Unadvises every remaining helper of every kind and releases the connection point. A
		/// second call skips that block because m_ConnectionPoint is already null.
		/// </summary>
		public void Dispose()
		{
			// lock(this) uses the same monitor as the add_ and remove_ methods, so disposal cannot
			// run while one of them is in progress.
			lock (this)
			{
				if (m_ConnectionPoint != null)
				{
					if (m_aEventSinkHelpers != null)
					{
						// Each cookie stored when its helper was advised is handed back here, so
						// every connection still open is cut.
						foreach (__ContactItem_SinkHelper sinkHelper in m_aEventSinkHelpers)
						{
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						}
						// Nulling the list makes later remove_ calls no-ops. A later add_ call
						// would run Init again, because m_ConnectionPointContainer is still held.
						m_aEventSinkHelpers = null;
					}
					// Releases the runtime callable wrapper for the connection point, just as the
					// remove_ methods do when the last helper goes.
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
				}
			}
			// Finalize is looked up on object by reflection and invoked on this instance, outside
			// the lock.
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
			// Tells the garbage collector not to finalize this instance later, since Dispose has
			// already done the cleanup.
			GC.SuppressFinalize(this);
		}
	}
}
