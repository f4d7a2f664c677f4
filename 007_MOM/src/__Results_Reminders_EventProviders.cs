/*
 * Connects COM connection-point events to .NET delegates for two source interfaces: one provider
 * covers three item events and the other covers six reminder events. Each provider keeps the
 * object passed to its constructor as a connection-point container. The first add_ call runs Init,
 * which looks up the connection point by a fixed interface GUID and starts an empty helper list.
 * Every add_ call advises a new sink helper and appends it to a list shared by all events of that
 * provider. The matching remove_ call unadvises the first helper holding an equal handler, and
 * tears the connection down once the list would be empty. Every add and remove call locks on the
 * provider instance.
 */
#pragma warning disable 1591

namespace MOM
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    internal sealed partial class __Results_EventProvider : MOM.__Results_Event, System.IDisposable
    {
        
        /// <summary>
        /// Set once by the constructor and never cleared here; Init queries it again whenever the
        /// connection point has to be found after a full teardown.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per add_ call across all three item events, in subscription order.
        /// It is null before the first add_ and again after the last helper is removed, which turns
        /// remove_ calls on an idle provider into no-ops.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null until the first add_ and again after the last helper is removed; the add_ methods
        /// test this field, not the list, to decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Runs only from the add_ methods, under the instance lock, when no connection point is
        /// held; it also starts a fresh empty helper list, which is consistent only because the
        /// list is null at that moment.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // The sixteen bytes form the GUID of the source interface whose connection point is
            // requested; they are passed to the Guid constructor as they stand.
            System.Guid g__Results = new System.Guid(new byte[] {
                    155,
                    171,
                    130,
                    228,
                    61,
                    182,
                    175,
                    64,
                    149,
                    50,
                    173,
                    194,
                    96,
                    142,
                    25,
                    119});
            // The container returns the matching connection point through the out parameter, and
            // the guid is passed by reference as the interface signature requires.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g__Results, out pCP);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public void add_ItemAdd(MOM.__Results_ItemAddEventHandler handler)
        {
            // Locks on the provider itself, so concurrent add and remove calls cannot interleave
            // the null check, the Advise call and the list update.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // Lazy setup: the connection point is looked up only when the first handler is
                    // attached, or again after the last one was detached.
                    this.Init();
                }
                // Each subscription gets its own helper, so attaching the same handler twice
                // creates two helpers, each with its own cookie.
                MOM.__Results_SinkHelper helper = new __Results_SinkHelper();
                int cookie = 0;
                // Advise hands the helper to the COM source and returns the cookie that Unadvise
                // needs later. If Advise throws, the helper never reaches the list and the finally
                // block still releases the lock.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ItemAddDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_ItemAdd(MOM.__Results_ItemAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means nothing was attached or everything was already detached, so
                // nothing happens.
                if ((this.m_aEventSinkHelpers != null))
                {
                    // The count is read before any removal and is used afterwards to tell whether
                    // the removed helper was the only one left.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1))
                    {
                        MOM.__Results_SinkHelper helper = ((MOM.__Results_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Only the ItemAdd slot is compared, so helpers made for other events
                        // never match. Delegate equality compares target and method, so an equal
                        // delegate built elsewhere also matches.
                        if (((helper.m_ItemAddDelegate != null) 
                                    && (helper.m_ItemAddDelegate.Equals(handler) == true)))
                        {
                            // Only the first matching helper is removed before the loop stops, so
                            // a handler attached twice needs two remove calls.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // For example, with one ItemAdd helper and one ItemChange helper, the
                            // count is 2, so removing either one stops here. A later remove then
                            // sees a count of 1 and takes the teardown path below.
                            if ((count > 1))
                            {
                                break;
                            }
                            // The last helper of any event is gone, so the connection point is
                            // released and both fields are nulled; the next add_ call runs Init
                            // again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same sequence as add_ItemAdd, but the handler goes into the helper's ItemChange slot.
        /// The helper still shares the list and the connection point with the other events.
        /// </summary>
        public void add_ItemChange(MOM.__Results_ItemChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // The connection point may have been torn down by any event's remove_ call, so
                    // it is looked up again here if needed.
                    this.Init();
                }
                MOM.__Results_SinkHelper helper = new __Results_SinkHelper();
                int cookie = 0;
                // The cookie returned here is the only key that can later unadvise this particular
                // helper.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ItemChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_ItemChange(MOM.__Results_ItemChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Detaching a handler that was never attached, or after a teardown, leaves all
                // state unchanged.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1))
                    {
                        MOM.__Results_SinkHelper helper = ((MOM.__Results_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Matches only helpers whose ItemChange slot holds a handler equal to the
                        // one given.
                        if (((helper.m_ItemChangeDelegate != null) 
                                    && (helper.m_ItemChangeDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // With other helpers still registered, the shared connection point
                            // must stay advised for them.
                            if ((count > 1))
                            {
                                break;
                            }
                            // The count was 1, so the list is empty now; the connection point is
                            // released and the state returns to what it was before the first add_.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches an ItemRemove handler through its own helper and cookie, in the same way as the
        /// other item events.
        /// </summary>
        public void add_ItemRemove(MOM.__Results_ItemRemoveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Results_SinkHelper helper = new __Results_SinkHelper();
                int cookie = 0;
                // Advise runs before the cookie and delegate are stored on the helper; the list
                // entry is added only after Advise returns.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ItemRemoveDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_ItemRemove(MOM.__Results_ItemRemoveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1))
                    {
                        MOM.__Results_SinkHelper helper = ((MOM.__Results_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Only the ItemRemove slot is checked here, so a handler attached to a
                        // different event is not detached by this call.
                        if (((helper.m_ItemRemoveDelegate != null) 
                                    && (helper.m_ItemRemoveDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // A count above 1 means other subscriptions remain and only this
                            // helper's cookie is unadvised.
                            if ((count > 1))
                            {
                                break;
                            }
                            // Teardown happens only when the removed helper was the sole entry,
                            // whichever event it belonged to.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Only stores the container; no COM call happens until the first add_. The cast throws
        /// InvalidCastException if the object does not expose IConnectionPointContainer.
        /// </summary>
        public __Results_EventProvider(object aContainer)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(aContainer));
        }
        
        public void Dispose()
        {
            // Finds Finalize on object through reflection with instance and non-public binding
            // flags, then invokes it on this provider.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Tells the runtime not to run this instance's finalizer afterwards, since Dispose has
            // already invoked Finalize.
            System.GC.SuppressFinalize(this);
        }
    }
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    internal sealed partial class __Reminders_EventProvider : MOM.__Reminders_Event, System.IDisposable
    {
        
        /// <summary>
        /// Kept for the provider's whole life; Init asks it for the reminder connection point each
        /// time a fresh connection is needed.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One helper per add_ call across all six reminder events. It is null before the first
        /// add_ and after the last removal.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Shared by all six reminder events; it is non-null only while at least one helper is
        /// advised on it.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only from the add_ methods, under the lock, when the connection point is null; it
        /// replaces the helper list with an empty one.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // The GUID built from these bytes names the reminder source interface, and its
            // connection point is requested below.
            System.Guid g__Reminders = new System.Guid(new byte[] {
                    84,
                    247,
                    150,
                    70,
                    176,
                    219,
                    146,
                    78,
                    148,
                    30,
                    28,
                    157,
                    56,
                    113,
                    29,
                    233});
            // The connection point comes back through the out parameter and is stored for every
            // later Advise and Unadvise call.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g__Reminders, out pCP);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pCP));
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public void add_BeforeReminderShow(MOM.__Reminders_BeforeReminderShowEventHandler handler)
        {
            // The same instance lock guards every reminder add and remove call, so list and cookie
            // updates stay consistent.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // Lazily connects on the first attachment, or after a remove_ call released
                    // the connection point.
                    this.Init();
                }
                MOM.__Reminders_SinkHelper helper = new __Reminders_SinkHelper();
                int cookie = 0;
                // Each helper is advised separately, so the source holds one advise per attached
                // handler, each identified by its own cookie.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_BeforeReminderShowDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_BeforeReminderShow(MOM.__Reminders_BeforeReminderShowEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means there is nothing to detach.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1))
                    {
                        MOM.__Reminders_SinkHelper helper = ((MOM.__Reminders_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Only helpers whose BeforeReminderShow slot holds an equal delegate are
                        // candidates; the first one found is removed.
                        if (((helper.m_BeforeReminderShowDelegate != null) 
                                    && (helper.m_BeforeReminderShowDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // More than one helper before removal means the connection stays open
                            // for the rest.
                            if ((count > 1))
                            {
                                break;
                            }
                            // The helper just removed was the only one, so the shared connection
                            // point is released and the fields are reset for a later Init.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches a ReminderAdd handler with its own helper; duplicates are allowed and each gets
        /// a separate cookie.
        /// </summary>
        public void add_ReminderAdd(MOM.__Reminders_ReminderAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // Runs Init when no connection is held, which also creates the empty helper
                    // list used below.
                    this.Init();
                }
                MOM.__Reminders_SinkHelper helper = new __Reminders_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ReminderAddDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_ReminderAdd(MOM.__Reminders_ReminderAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1))
                    {
                        MOM.__Reminders_SinkHelper helper = ((MOM.__Reminders_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Compares only the ReminderAdd slot; helpers for other reminder events
                        // are skipped.
                        if (((helper.m_ReminderAddDelegate != null) 
                                    && (helper.m_ReminderAddDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: with three helpers, the count is 3 and one removal leaves
                            // two, with the connection still open.
                            if ((count > 1))
                            {
                                break;
                            }
                            // Reached only with a count of 1, so the released connection point has
                            // no helpers left.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same attach sequence as the other reminder events, with the handler stored in the
        /// ReminderChange slot.
        /// </summary>
        public void add_ReminderChange(MOM.__Reminders_ReminderChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Reminders_SinkHelper helper = new __Reminders_SinkHelper();
                int cookie = 0;
                // If Advise throws, the exception leaves the method, no helper is recorded, and
                // the finally block releases the lock.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ReminderChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_ReminderChange(MOM.__Reminders_ReminderChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1))
                    {
                        MOM.__Reminders_SinkHelper helper = ((MOM.__Reminders_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Matches only helpers whose ReminderChange slot holds a delegate with the
                        // same target and method.
                        if (((helper.m_ReminderChangeDelegate != null) 
                                    && (helper.m_ReminderChangeDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Stops after the first match so that only one subscription is undone
                            // per call.
                            if ((count > 1))
                            {
                                break;
                            }
                            // Full teardown: the connection point is released and both fields are
                            // cleared, so the next add_ must find the connection point again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches a ReminderFire handler in the same way; its helper sits in the list alongside
        /// helpers for the other reminder events.
        /// </summary>
        public void add_ReminderFire(MOM.__Reminders_ReminderFireEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Reminders_SinkHelper helper = new __Reminders_SinkHelper();
                int cookie = 0;
                // The returned cookie is stored on the helper because remove_ReminderFire needs it
                // to unadvise exactly this helper.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ReminderFireDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_ReminderFire(MOM.__Reminders_ReminderFireEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1))
                    {
                        MOM.__Reminders_SinkHelper helper = ((MOM.__Reminders_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Only the ReminderFire slot is tested, so a handler attached to another
                        // reminder event is left alone.
                        if (((helper.m_ReminderFireDelegate != null) 
                                    && (helper.m_ReminderFireDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Other helpers remain, so only this helper's cookie is unadvised.
                            if ((count > 1))
                            {
                                break;
                            }
                            // No helpers remain, so the connection point is released and the state
                            // is reset.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches a ReminderRemove handler; each call adds one more helper, even when the same
        /// handler is given again.
        /// </summary>
        public void add_ReminderRemove(MOM.__Reminders_ReminderRemoveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Reminders_SinkHelper helper = new __Reminders_SinkHelper();
                int cookie = 0;
                // Advise registers the new helper with the source, and its cookie is saved on the
                // helper just after.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ReminderRemoveDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_ReminderRemove(MOM.__Reminders_ReminderRemoveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1))
                    {
                        MOM.__Reminders_SinkHelper helper = ((MOM.__Reminders_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Finds the first helper whose ReminderRemove slot holds an equal
                        // delegate.
                        if (((helper.m_ReminderRemoveDelegate != null) 
                                    && (helper.m_ReminderRemoveDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Keeps the connection open while other subscriptions exist.
                            if ((count > 1))
                            {
                                break;
                            }
                            // The last subscription is gone, so the connection point is released
                            // and the next add_ starts from Init.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches a Snooze handler through a new advised helper, following the same pattern as
        /// the other reminder events.
        /// </summary>
        public void add_Snooze(MOM.__Reminders_SnoozeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Reminders_SinkHelper helper = new __Reminders_SinkHelper();
                int cookie = 0;
                // Each Snooze subscription gets a separate cookie from the connection point.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_SnoozeDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_Snooze(MOM.__Reminders_SnoozeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; (i < count); i = (i + 1))
                    {
                        MOM.__Reminders_SinkHelper helper = ((MOM.__Reminders_SinkHelper)(this.m_aEventSinkHelpers[i]));
                        // Only the Snooze slot is compared, and only the first equal handler is
                        // detached.
                        if (((helper.m_SnoozeDelegate != null) 
                                    && (helper.m_SnoozeDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // A count above 1 before removal leaves other helpers attached, so the
                            // connection point is kept.
                            if ((count > 1))
                            {
                                break;
                            }
                            // Reached only when this helper was the sole entry; the connection
                            // point is released and both fields are cleared.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Stores the container only; the reminder connection point is not looked up until an add_
        /// method calls Init.
        /// </summary>
        public __Reminders_EventProvider(object aContainer)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(aContainer));
        }
        
        public void Dispose()
        {
            // Invokes object's Finalize through reflection on this instance, as the item
            // provider's Dispose does.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Suppresses the runtime finalizer for this instance once Dispose has run.
            System.GC.SuppressFinalize(this);
        }
    }
}
#pragma warning restore 1591
