/*
 * Connects .NET handlers to the COM connection point of a container object for one event source
 * interface. Each added handler gets its own sink helper, which is advised on a single shared
 * IConnectionPoint; the cookie that Advise returns is kept on the helper so the matching remove
 * method can unadvise it. The connection point is looked up by Init only when the first handler is
 * added, and is released when the last helper is removed or when Dispose runs. Every add and
 * remove method, and Dispose, locks on the provider instance, so the connection point field and
 * the helper list always change together under one lock.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;
using System.Threading;

namespace MOM
{
    internal sealed partial class __DistListItem_EventProvider : __DistListItem_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and never cleared. Init reads it each time the connection
        /// point has to be found again, so handlers can be added after the last one was removed or
        /// after Dispose.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper per added handler, across all event kinds, in the order they were
        /// added. It is null before the first add and again after the last removal or Dispose. It
        /// is non-null exactly when m_ConnectionPoint is non-null, because Init sets both and every
        /// release path clears both.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// A null value means no connection is open. The add methods test this field to decide
        /// whether to call Init. The remove methods test the helper list instead, which is null at
        /// the same times.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Asks the container for the connection point of the event interface named by the GUID
        /// below, then starts an empty helper list. It is only called from the add methods, with
        /// the provider lock held and while m_ConnectionPoint is null, so replacing the list never
        /// discards live helpers.
        /// </summary>
        private void Init()
        {
            IConnectionPoint ppCP = null;
            // Guid(byte[]) needs exactly 16 bytes, given in the Guid's own field layout. The
            // resulting value must match the source interface the container exposes, or the lookup
            // below fails.
            Guid riid = new Guid(new byte[]
            {
                57,
                163,
                206,
                205,
                14,
                41,
                42,
                66,
                186,
                24,
                228,
                165,
                250,
                181,
                230,
                byte.MaxValue
            });
            // FindConnectionPoint in the ComTypes interface returns void, so a failing HRESULT
            // (for example, an unsupported interface) is thrown as an exception. In that case both
            // fields stay null, and the calling add method's finally still releases the lock.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            this.m_ConnectionPoint = (IConnectionPoint)ppCP;
            // The list is created only together with a newly found connection point. This keeps
            // the rule that both fields are null or both are set.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Registers an onOpen handler. Under the lock it opens the connection if needed, advises a
        /// new helper, records the cookie and the handler on that helper, and appends it to the
        /// list. Adding the same handler twice creates two helpers and two advisories, and each
        /// remove call takes away only one of them.
        /// </summary>
        public void add_onOpen(__DistListItem_onOpenEventHandler handler)
        {
            // Locking on the provider itself matches the lock(this) in Dispose, so registration
            // cannot interleave with teardown. The lock is taken before the null test so that two
            // threads cannot both run Init.
            Monitor.Enter(this);
            try
            {
                // The first add of any event kind triggers the lookup. Later adds reuse the same
                // connection point.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Each handler gets a helper of its own, even when several handlers are for the
                // same event. Only the onOpen field is filled here, so the other event fields on
                // this helper stay null and the other remove methods skip it.
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // Advise hands the helper to the COM source as its sink and returns a cookie that
                // identifies this one connection. If Advise throws, the helper is never added to
                // the list, but a connection point that Init just found stays held.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                // The cookie is the only handle Unadvise accepts later, so it has to be stored
                // before the helper can be removed.
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                _DistListItem_SinkHelper.m_onOpenDelegate = handler;
                // Appending keeps registration order, and the remove methods scan in that same
                // order.
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                // The lock is released even when Init or Advise throws.
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters one onOpen handler. It scans the helpers from the front, takes the first one
        /// whose onOpen delegate equals the argument, drops it from the list and unadvises its
        /// cookie. If nothing matches, or no handler was ever added, nothing changes.
        /// </summary>
        public void remove_onOpen(__DistListItem_onOpenEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // A null list means no connection is open, so there is nothing to unadvise.
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count is taken before any removal. The loop stops right after RemoveAt,
                    // so the shift in indexes after a removal never matters.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Delegate.Equals matches on the same target object and method, so passing
                        // an equivalent new delegate instance still finds the entry. The null test
                        // skips helpers that were registered for other events.
                        if (_DistListItem_SinkHelper.m_onOpenDelegate != null && _DistListItem_SinkHelper.m_onOpenDelegate.Equals(handler))
                        {
                            // The helper leaves the list before Unadvise is called. If Unadvise
                            // throws, the list no longer holds this entry, but the connection
                            // point is still held.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // The count taken before removal was at most 1, so the list is now
                            // empty. Example: with one onOpen helper, count is 1, RemoveAt leaves
                            // the list empty, and the connection is released. With three helpers,
                            // count is 3, two remain, and the connection stays open.
                            if (count <= 1)
                            {
                                // ReleaseComObject drops this wrapper's reference to the
                                // connection point. Nulling both fields afterwards lets the next
                                // add call Init and find it again.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a CustomAction handler in the same way as add_onOpen: one fresh helper, one
        /// Advise call, and the handler is stored in the helper's CustomAction field.
        /// </summary>
        public void add_CustomAction(__DistListItem_CustomActionEventHandler handler)
        {
            // Taken on the provider, as in every other add and remove method, so this method is
            // serialised with all of them and with Dispose.
            Monitor.Enter(this);
            try
            {
                // If an earlier removal or Dispose released the connection point, this opens a new
                // one through the stored container.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // The returned cookie differs for each advised sink, which is what lets two
                // registrations of the same handler be undone one at a time.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // Only the CustomAction field is set. The remove_CustomAction scan relies on that
                // field alone.
                _DistListItem_SinkHelper.m_CustomActionDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters the first CustomAction handler equal to the argument. Helpers added for
        /// other events are left in place, and the connection is released only if this helper was
        /// the last one in the list.
        /// </summary>
        public void remove_CustomAction(__DistListItem_CustomActionEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // This count covers helpers of every event kind, not only CustomAction.
                    // Example: after add_onOpen(a) and add_CustomAction(b), count is 2, so
                    // removing b keeps the connection open for a.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // The first match wins. With the same handler added twice, the earlier
                        // registration is removed first.
                        if (_DistListItem_SinkHelper.m_CustomActionDelegate != null && _DistListItem_SinkHelper.m_CustomActionDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise uses the cookie that this helper's own Advise call
                            // returned.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // This branch can only be reached when this helper was the sole entry
                            // in the list.
                            if (count <= 1)
                            {
                                // After this release, a later add of any event kind goes through
                                // Init again.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a CustomPropertyChange handler: a new helper is advised on the shared
        /// connection point and keeps both its cookie and the handler.
        /// </summary>
        public void add_CustomPropertyChange(__DistListItem_CustomPropertyChangeEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // Same lazy lookup as the other add methods. Whichever add runs first pays for
                // Init.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Not reused across handlers. Each registration adds exactly one list entry and
                // one advisory.
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // The handler is kept in the CustomPropertyChange field of this helper, and its
                // other event fields stay null.
                _DistListItem_SinkHelper.m_CustomPropertyChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters the first matching CustomPropertyChange handler. The scan, Unadvise and
        /// release steps are the same as in the other remove methods.
        /// </summary>
        public void remove_CustomPropertyChange(__DistListItem_CustomPropertyChangeEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // No list means no handlers of any kind, so the call has no effect.
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // A null handler argument never matches, because Equals on a non-null
                        // delegate returns false for null.
                        if (_DistListItem_SinkHelper.m_CustomPropertyChangeDelegate != null && _DistListItem_SinkHelper.m_CustomPropertyChangeDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // The helper has already left the list when Unadvise runs.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Example: add_CustomPropertyChange(p) then
                            // remove_CustomPropertyChange(p) gives count 1 at the scan, so the
                            // connection point is released and both fields return to null.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a Forward handler on the shared connection, following the same lock, lazy-init
        /// and Advise sequence as the other add methods.
        /// </summary>
        public void add_Forward(__DistListItem_ForwardEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // Runs only when no connection is open, which keeps one connection point per
                    // provider.
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // A single connection point carries every advised helper. The cookie is what tells
                // them apart when unadvising.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // Kept in the helper's Forward field. remove_Forward matches against this field
                // only.
                _DistListItem_SinkHelper.m_ForwardDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters one Forward handler. Other Forward registrations of the same handler stay
        /// advised until they are removed by further calls.
        /// </summary>
        public void remove_Forward(__DistListItem_ForwardEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // This captured count decides below whether the connection is released.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Helpers for other events have a null Forward field and fail this test
                        // before Equals is called.
                        if (_DistListItem_SinkHelper.m_ForwardDelegate != null && _DistListItem_SinkHelper.m_ForwardDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise is called while the lock is still held, so no add can
                            // advise on the same connection point at the same moment.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Only the helper that emptied the list causes a release. Example:
                            // after two add_Forward calls, the first removal sees count 2 and
                            // keeps the connection, and the second sees count 1 and releases it.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers an onClose handler. It shares the same list and the same connection point as
        /// every other event kind in this provider.
        /// </summary>
        public void add_onClose(__DistListItem_onCloseEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // If Init throws here, no helper is created and the lock is released in the
                // finally block.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // Advise receives the helper object itself as the sink for this registration.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // The handler goes into the onClose field. The cookie has been stored on the line
                // above so that it can be unadvised later.
                _DistListItem_SinkHelper.m_onCloseDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters the first onClose helper whose delegate equals the argument, then releases
        /// the connection if the list is now empty.
        /// </summary>
        public void remove_onClose(__DistListItem_onCloseEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count is read from the full helper list, not just the onClose entries.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Equality is by delegate value, so a lambda written twice as two separate
                        // instances with different targets does not match.
                        if (_DistListItem_SinkHelper.m_onCloseDelegate != null && _DistListItem_SinkHelper.m_onCloseDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Removes this sink from the COM source by its cookie.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Both fields are cleared together so that the rule that both are null
                            // or both are set still holds.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a PropertyChange handler as a separate helper with its own cookie.
        /// </summary>
        public void add_PropertyChange(__DistListItem_PropertyChangeEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // A provider whose last handler was removed reconnects here, using the container
                // kept since construction.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // On success, the connection point returns the cookie through dwCookie, which
                // starts at 0 only as an initial value.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // Only PropertyChange is set on this helper. remove_PropertyChange finds it by
                // that field.
                _DistListItem_SinkHelper.m_PropertyChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters one PropertyChange handler. When there is no match, it returns without
        /// touching the list or the connection point.
        /// </summary>
        public void remove_PropertyChange(__DistListItem_PropertyChangeEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // Read once. The loop stops after the first removal, so the list never shrinks
                    // while it is being scanned.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // The scan goes front to back, so the oldest equal registration is the one
                        // removed.
                        if (_DistListItem_SinkHelper.m_PropertyChangeDelegate != null && _DistListItem_SinkHelper.m_PropertyChangeDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Undoes the Advise made in add_PropertyChange for this helper.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Example: the list holds [onOpen, PropertyChange], so count is 2 and
                            // the connection stays open after the PropertyChange helper goes,
                            // leaving [onOpen].
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a Read handler, with the same steps and locking as the other add methods.
        /// </summary>
        public void add_Read(__DistListItem_ReadEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // The lazy lookup means a provider that never gets a handler never queries its
                // container for the connection point.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // The cookie is written into the helper right after this call, before the helper
                // is added to the list.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // The Read field holds the handler. Any other event fields on this new helper stay
                // null.
                _DistListItem_SinkHelper.m_ReadDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters the first Read helper equal to the argument. If that empties the list, the
        /// connection point is released.
        /// </summary>
        public void remove_Read(__DistListItem_ReadEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // Together with the break after each removal, this fixed count means at most
                    // one helper is removed per call.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Helpers advised through other add methods are skipped here because their
                        // Read field is null.
                        if (_DistListItem_SinkHelper.m_ReadDelegate != null && _DistListItem_SinkHelper.m_ReadDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // The stored cookie identifies exactly this helper's advisory.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // At most one helper was left before the removal, so none remain now.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a Reply handler: it creates a helper, advises it, stores the cookie and the
        /// handler, and appends it to the list.
        /// </summary>
        public void add_Reply(__DistListItem_ReplyEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // Shares the single connection point with every event kind, and opens it if it is
                // missing.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // Each Advise call adds one more sink to the same connection point.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // The handler is stored in the Reply field.
                _DistListItem_SinkHelper.m_ReplyDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters one Reply handler, following the same steps as the other remove methods.
        /// </summary>
        public void remove_Reply(__DistListItem_ReplyEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // Counts the helpers of all event kinds present before this removal.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Only the first equal Reply delegate is matched.
                        if (_DistListItem_SinkHelper.m_ReplyDelegate != null && _DistListItem_SinkHelper.m_ReplyDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Done after RemoveAt, while the lock is held.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Example: add_Reply(r1), add_Reply(r2), remove_Reply(r1) gives count
                            // 2, so r2 stays advised and the connection stays open.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a ReplyAll handler in its own helper on the shared connection point.
        /// </summary>
        public void add_ReplyAll(__DistListItem_ReplyAllEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // Init also creates the list that the Add call below depends on.
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // The out parameter receives the cookie for this sink.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // The ReplyAll field is the one remove_ReplyAll compares against.
                _DistListItem_SinkHelper.m_ReplyAllDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters the first ReplyAll helper equal to the argument.
        /// </summary>
        public void remove_ReplyAll(__DistListItem_ReplyAllEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count is taken before RemoveAt, as in every remove method.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // A handler added under a different event never matches, because its
                        // ReplyAll field is null.
                        if (_DistListItem_SinkHelper.m_ReplyAllDelegate != null && _DistListItem_SinkHelper.m_ReplyAllDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Cancels this helper's connection to the COM source.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Reaching this branch means the list is now empty, so the wrapper is
                            // released and both fields are cleared.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a Send handler with one new helper and one Advise call.
        /// </summary>
        public void add_Send(__DistListItem_SendEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // Runs only while no connection is open.
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // The helper becomes the sink for this registration.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // The handler is kept on the helper's Send field.
                _DistListItem_SinkHelper.m_SendDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters one Send handler. If no helper matches, the call returns with nothing
        /// changed.
        /// </summary>
        public void remove_Send(__DistListItem_SendEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // This count includes helpers of every event kind.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Matches the earliest equal Send registration.
                        if (_DistListItem_SinkHelper.m_SendDelegate != null && _DistListItem_SinkHelper.m_SendDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise uses this helper's stored cookie.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Example: with only one Send helper registered, count is 1, so it is
                            // removed and the connection point is released.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers an onWrite handler on the shared connection, as a separate helper.
        /// </summary>
        public void add_onWrite(__DistListItem_onWriteEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // Reconnects through the stored container if the connection was released
                    // earlier.
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // Each call advises a distinct sink object and gets its own cookie back.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // Stored in the onWrite field, which remove_onWrite scans.
                _DistListItem_SinkHelper.m_onWriteDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters the first onWrite helper whose delegate equals the argument.
        /// </summary>
        public void remove_onWrite(__DistListItem_onWriteEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // Used only for the loop bound and for the test of whether this was the last
                    // helper.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // The null check comes first, so Equals is never called on a missing
                        // delegate.
                        if (_DistListItem_SinkHelper.m_onWriteDelegate != null && _DistListItem_SinkHelper.m_onWriteDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // The helper is unadvised after leaving the list.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Releases the connection only when no helpers of any kind remain.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a BeforeCheckNames handler in a new helper advised on the shared connection
        /// point.
        /// </summary>
        public void add_BeforeCheckNames(__DistListItem_BeforeCheckNamesEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // Lazily finds the connection point and creates the list.
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // The cookie returned here is the key that remove_BeforeCheckNames later passes to
                // Unadvise.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // Only the BeforeCheckNames field is set on this helper.
                _DistListItem_SinkHelper.m_BeforeCheckNamesDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters one BeforeCheckNames handler, scanning from the front.
        /// </summary>
        public void remove_BeforeCheckNames(__DistListItem_BeforeCheckNamesEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count is taken once. The break after a match ends the scan.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Other event kinds are ignored through their null field.
                        if (_DistListItem_SinkHelper.m_BeforeCheckNamesDelegate != null && _DistListItem_SinkHelper.m_BeforeCheckNamesDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Undoes the Advise for the matched helper only.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // The list is empty once this single helper has been removed, so the
                            // connection is released.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers an AttachmentAdd handler in its own helper.
        /// </summary>
        public void add_AttachmentAdd(__DistListItem_AttachmentAddEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // Opens the shared connection point if it is not open yet.
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // Advises the new helper and receives its cookie.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // The handler is kept in the AttachmentAdd field.
                _DistListItem_SinkHelper.m_AttachmentAddDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters the first matching AttachmentAdd handler. The connection is kept while other
        /// helpers remain.
        /// </summary>
        public void remove_AttachmentAdd(__DistListItem_AttachmentAddEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // Counts helpers of every kind before the removal.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Equality by delegate value, first match only.
                        if (_DistListItem_SinkHelper.m_AttachmentAddDelegate != null && _DistListItem_SinkHelper.m_AttachmentAddDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise uses the cookie taken from the removed helper.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Example: the list holds [AttachmentAdd], count is 1, and after
                            // removal the connection point is released.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers an AttachmentRead handler with a fresh helper and a fresh cookie.
        /// </summary>
        public void add_AttachmentRead(__DistListItem_AttachmentReadEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // Init runs only while no connection is held.
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // The new sink is advised on the shared connection point.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // Stored in the AttachmentRead field, the one remove_AttachmentRead compares.
                _DistListItem_SinkHelper.m_AttachmentReadDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters one AttachmentRead handler from the front of the list.
        /// </summary>
        public void remove_AttachmentRead(__DistListItem_AttachmentReadEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // A single read of the count bounds this scan.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Skips helpers whose AttachmentRead field is null.
                        if (_DistListItem_SinkHelper.m_AttachmentReadDelegate != null && _DistListItem_SinkHelper.m_AttachmentReadDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Disconnects only this helper's advisory.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Releases the connection once the last helper is gone.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a BeforeAttachmentSave handler in its own advised helper.
        /// </summary>
        public void add_BeforeAttachmentSave(__DistListItem_BeforeAttachmentSaveEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // Lazily opens the shared connection point.
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // Each registration gets a distinct cookie from the connection point.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // The handler is kept in the BeforeAttachmentSave field.
                _DistListItem_SinkHelper.m_BeforeAttachmentSaveDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters the first BeforeAttachmentSave helper equal to the argument.
        /// </summary>
        public void remove_BeforeAttachmentSave(__DistListItem_BeforeAttachmentSaveEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // Counts all helpers before removing one.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Only the first equal delegate is removed on each call.
                        if (_DistListItem_SinkHelper.m_BeforeAttachmentSaveDelegate != null && _DistListItem_SinkHelper.m_BeforeAttachmentSaveDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise is called with the helper's own cookie.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // An empty list after removal means the connection point is released
                            // and both fields are nulled.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Registers a BeforeDelete handler on the shared connection, as a separate helper.
        /// </summary>
        public void add_BeforeDelete(__DistListItem_BeforeDeleteEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    // Opens the connection point on first use, or after it was released.
                    this.Init();
                }
                __DistListItem_SinkHelper _DistListItem_SinkHelper = new __DistListItem_SinkHelper();
                int dwCookie = 0;
                // Advise returns the cookie for this sink.
                this.m_ConnectionPoint.Advise(_DistListItem_SinkHelper, out dwCookie);
                _DistListItem_SinkHelper.m_dwCookie = dwCookie;
                // The handler is kept in the BeforeDelete field.
                _DistListItem_SinkHelper.m_BeforeDeleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(_DistListItem_SinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unregisters one BeforeDelete handler. When there is no match, nothing changes.
        /// </summary>
        public void remove_BeforeDelete(__DistListItem_BeforeDeleteEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // The count from before the removal is used in the test below.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __DistListItem_SinkHelper _DistListItem_SinkHelper = (__DistListItem_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Matches the oldest equal BeforeDelete registration.
                        if (_DistListItem_SinkHelper.m_BeforeDeleteDelegate != null && _DistListItem_SinkHelper.m_BeforeDeleteDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Cancels this helper's advisory.
                            this.m_ConnectionPoint.Unadvise(_DistListItem_SinkHelper.m_dwCookie);
                            // Example: with [onClose, BeforeDelete], count is 2, so only the
                            // helper is removed and onClose stays connected.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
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
        /// Casts the argument to IConnectionPointContainer. An object that does not implement it
        /// causes an InvalidCastException here rather than later. No connection point is looked up
        /// until a handler is added.
        /// </summary>
        public __DistListItem_EventProvider(object connectionPointContainer_Renamed)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer_Renamed;
        }

        /// <summary>
        /// Under the lock, every remaining helper is unadvised in list order, then the list is
        /// dropped and the connection point wrapper is released. Because the container stays
        /// stored, a later add still calls Init and reconnects. A second call finds
        /// m_ConnectionPoint null and skips the teardown.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // Enumerates helpers of every event kind, using each stored cookie. If an
                        // Unadvise call throws, the loop stops and neither field is cleared.
                        foreach (__DistListItem_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        {
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        }
                        m_aEventSinkHelpers = null;
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                }
            }
            // Calls Object's Finalize through reflection on this instance, outside the lock, and
            // then suppresses later finalization by the garbage collector.
            typeof(object).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
