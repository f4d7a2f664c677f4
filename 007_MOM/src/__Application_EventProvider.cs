/*
 * Connects managed delegates to the events of a COM source through one connection point. The
 * constructor only stores the source as a connection point container. The first add_ call runs
 * Init, which looks up the connection point and creates the helper list. Each add_ method advises
 * a new sink helper holding one delegate and records it with its cookie in that shared list. Each
 * remove_ method unadvises the first helper whose delegate for that event equals the handler and
 * releases the connection point once no helper remains. Every add_ and remove_ method and Dispose
 * lock on the provider itself, so the fields change only under that monitor.
 */
namespace MOM
{
    
    
    #pragma warning disable CS0108, CS0114
    /// <summary>
    ///__Application_EventProvider implements simple connection point.  This is a wrapper around the complicated COM IConnectionPoint interface
    ///</summary>
    internal sealed partial class __Application_EventProvider : MOM.__Application_Event, System.IDisposable
    {
        
        /// <summary>
        ///The underlying System.Runtime.InteropServices.ComTypes.IConnectionPointContainer implementation
        ///</summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        ///The sink helpers registered on the connection point
        ///</summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        ///The underlying System.Runtime.InteropServices.ComTypes.IConnectionPoint implementation
        ///</summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        ///Initialize the event provider by getting the IConnectionPoint that handles the events associated with the interface
        ///</summary>
        private void Init()
        {
            // FindConnectionPoint fills this local, and the field is assigned only after the call
            // returns. A failing lookup, which COM interop raises as an exception, therefore
            // leaves m_ConnectionPoint null, and the next add_ call tries again.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            // Init asks the container for this one fixed interface identifier, built from a
            // 16-byte array. It is the only identifier this provider ever requests.
            System.Guid tempGUID = new System.Guid(new byte[] { 187, 152, 162, 172, 64, 228, 82, 73, 149, 123, 196, 199, 211, 88, 197, 20 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tempGUID, out tempConnectionPoint);
            this.m_ConnectionPoint = tempConnectionPoint;
            // The list is created together with the connection point, so the two fields are set
            // and cleared as a pair. Both are null before the first add and after the last remove
            // or Dispose, and both are set otherwise.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        ///Register a __Application_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_ItemSend(MOM.__Application_ItemSendEventHandler handler)
        {
            // Monitor.Enter on this is the same monitor Dispose takes with lock (this), so adds,
            // removes and disposal of this provider run one at a time. The finally below releases
            // it even when Init or Advise throws.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null connection point means nothing has been registered yet or the last
                // handler was removed. In either case Init fetches it again and starts an empty
                // helper list.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // Every registration gets its own helper, even for a handler that is already
                // registered. Adding the same delegate twice yields two helpers and two cookies,
                // and it needs two remove calls.
                MOM.__Application_SinkHelper tempSinkHelper = new MOM.__Application_SinkHelper();
                int tempCookie = 0;
                // Advise hands the helper to the COM source as an event sink and returns a cookie
                // for this connection. If Advise throws, the helper is never added to the list.
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                // The cookie is kept on the helper because Unadvise, in the remove_ methods and in
                // Dispose, needs it to cancel exactly this connection.
                tempSinkHelper.m_dwCookie = tempCookie;
                // Only the ItemSend field is assigned here. The remove_ methods for other events
                // match on their own fields, not on this one.
                tempSinkHelper.m_ItemSendDelegate = handler;
                // The list is the only managed record of live connections. The remove_ methods and
                // Dispose walk it to find cookies.
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Application_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_ItemSend(MOM.__Application_ItemSendEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null list means no connection point is held: it was never initialised, was
                // torn down by the last remove, or was disposed. The call then does nothing, and
                // removing a handler that was never added is likewise a silent no-op.
                if ((this.m_aEventSinkHelpers != null))
                {
                    // The count is read once before the loop, and it also decides below whether
                    // this removal emptied the list. The loop breaks right after any removal, so
                    // the stale count is never used as an index.
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Application_SinkHelper helper = ((MOM.__Application_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Delegate equality compares target and method, so a separately built
                        // delegate for the same method and target matches. A null handler never
                        // matches, and helpers that carry no ItemSend delegate are skipped.
                        if (((helper.m_ItemSendDelegate != null) 
                                    && helper.m_ItemSendDelegate.Equals(handler)))
                        {
                            // The helper leaves the list before Unadvise runs, and only the first
                            // match is removed per call.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // With three helpers, tempCount is 3, so the method stops after
                            // removing one and keeps the connection point for the other two. With
                            // a single helper, tempCount is 1, and the code falls through to
                            // release the connection point.
                            if ((tempCount > 1))
                            {
                                break;
                            }
                            // ReleaseComObject decrements the runtime callable wrapper's count on
                            // the connection point. m_ConnectionPointContainer is kept, so a later
                            // add_ call can run Init again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            // Nulling both fields restores the state from before the first add,
                            // which the null checks in the add_ and remove_ methods rely on.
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
        ///Register a __Application_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_NewMail(MOM.__Application_NewMailEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The connection point and list are shared by every event kind, so a NewMail
                // subscription may reuse a connection point first fetched for another event.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Application_SinkHelper tempSinkHelper = new MOM.__Application_SinkHelper();
                int tempCookie = 0;
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                // Only the NewMail field is set. Because all event kinds share one list, removing
                // the last helper of any kind releases the connection point for all of them.
                tempSinkHelper.m_NewMailDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Application_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_NewMail(MOM.__Application_NewMailEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Application_SinkHelper helper = ((MOM.__Application_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_NewMailDelegate != null) 
                                    && helper.m_NewMailDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // tempCount counts helpers of every event kind, not only NewMail ones,
                            // so the connection point survives while any other subscription
                            // remains.
                            if ((tempCount > 1))
                            {
                                break;
                            }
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
        ///Register a __Application_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_Reminder(MOM.__Application_ReminderEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // Each helper is advised on its own, so the COM source holds one sink per
                // subscribed delegate rather than one per provider.
                MOM.__Application_SinkHelper tempSinkHelper = new MOM.__Application_SinkHelper();
                int tempCookie = 0;
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_ReminderDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Application_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_Reminder(MOM.__Application_ReminderEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Application_SinkHelper helper = ((MOM.__Application_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // When the same delegate was registered twice for Reminder, the earliest
                        // helper in the list matches. The later duplicate stays advised until
                        // another remove_Reminder call.
                        if (((helper.m_ReminderDelegate != null) 
                                    && helper.m_ReminderDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((tempCount > 1))
                            {
                                break;
                            }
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
        ///Register a __Application_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_OptionsPagesAdd(MOM.__Application_OptionsPagesAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Application_SinkHelper tempSinkHelper = new MOM.__Application_SinkHelper();
                int tempCookie = 0;
                // Advise runs while the monitor is held, so a remove_ or Dispose on another thread
                // cannot release the connection point between the null check above and this call.
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_OptionsPagesAddDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Application_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_OptionsPagesAdd(MOM.__Application_OptionsPagesAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Application_SinkHelper helper = ((MOM.__Application_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_OptionsPagesAddDelegate != null) 
                                    && helper.m_OptionsPagesAddDelegate.Equals(handler)))
                        {
                            // The helper is removed from the list before Unadvise. If Unadvise
                            // throws, Dispose will not try this cookie again.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((tempCount > 1))
                            {
                                break;
                            }
                            // Reached only when this was the sole helper, so the now-empty list
                            // and the wrapper are both dropped rather than kept.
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
        ///Register a __Application_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_Startup(MOM.__Application_StartupEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // If Init throws here, the finally releases the monitor and both fields stay
                    // null. The handler is then not registered, and a later call retries the
                    // lookup.
                    this.Init();
                }
                MOM.__Application_SinkHelper tempSinkHelper = new MOM.__Application_SinkHelper();
                int tempCookie = 0;
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                // The StartupDelegate field is what remove_Startup compares against, so it must
                // hold the same handler the caller will later pass to remove.
                tempSinkHelper.m_StartupDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Application_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_Startup(MOM.__Application_StartupEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Application_SinkHelper helper = ((MOM.__Application_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_StartupDelegate != null) 
                                    && helper.m_StartupDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // As in every remove_ method, this threshold looks at the whole shared
                            // list, so a Startup helper removed while others exist only unadvises
                            // itself.
                            if ((tempCount > 1))
                            {
                                break;
                            }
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
        ///Register a __Application_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_Quit(MOM.__Application_QuitEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null connection point here can also follow Dispose: Dispose does not clear the
                // container, so subscribing after disposal runs Init and advises again.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Application_SinkHelper tempSinkHelper = new MOM.__Application_SinkHelper();
                int tempCookie = 0;
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_QuitDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Application_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_Quit(MOM.__Application_QuitEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Application_SinkHelper helper = ((MOM.__Application_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_QuitDelegate != null) 
                                    && helper.m_QuitDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // A single remaining Quit helper gives tempCount 1, so its removal
                            // releases the connection point, and the next add_ of any kind
                            // rebuilds it.
                            if ((tempCount > 1))
                            {
                                break;
                            }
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
        ///Register a __Application_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_AdvancedSearchComplete(MOM.__Application_AdvancedSearchCompleteEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Application_SinkHelper tempSinkHelper = new MOM.__Application_SinkHelper();
                int tempCookie = 0;
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                // The cookie is copied onto the helper while the monitor is still held, so a
                // concurrent remove always sees it set.
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_AdvancedSearchCompleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Application_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_AdvancedSearchComplete(MOM.__Application_AdvancedSearchCompleteEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Application_SinkHelper helper = ((MOM.__Application_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The helper's delegate is the receiver of Equals, so the comparison works
                        // for any handler value the caller passes, including null.
                        if (((helper.m_AdvancedSearchCompleteDelegate != null) 
                                    && helper.m_AdvancedSearchCompleteDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((tempCount > 1))
                            {
                                break;
                            }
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
        ///Register a __Application_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_AdvancedSearchStopped(MOM.__Application_AdvancedSearchStoppedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Application_SinkHelper tempSinkHelper = new MOM.__Application_SinkHelper();
                int tempCookie = 0;
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                // Even a handler already subscribed for another event gets a separate helper and
                // cookie for AdvancedSearchStopped.
                tempSinkHelper.m_AdvancedSearchStoppedDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Application_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_AdvancedSearchStopped(MOM.__Application_AdvancedSearchStoppedEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Application_SinkHelper helper = ((MOM.__Application_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_AdvancedSearchStoppedDelegate != null) 
                                    && helper.m_AdvancedSearchStoppedDelegate.Equals(handler)))
                        {
                            // Only the first matching helper is removed, and the loop exits
                            // immediately, so list positions shifted by RemoveAt are never read.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((tempCount > 1))
                            {
                                break;
                            }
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
        ///Register a __Application_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_MAPILogonComplete(MOM.__Application_MAPILogonCompleteEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                // Init runs at most once per lifetime of the connection point, because every add_
                // checks the field under the same monitor.
                MOM.__Application_SinkHelper tempSinkHelper = new MOM.__Application_SinkHelper();
                int tempCookie = 0;
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_MAPILogonCompleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Application_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_MAPILogonComplete(MOM.__Application_MAPILogonCompleteEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Application_SinkHelper helper = ((MOM.__Application_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_MAPILogonCompleteDelegate != null) 
                                    && helper.m_MAPILogonCompleteDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((tempCount > 1))
                            {
                                break;
                            }
                            // The wrapper is released only when the list has just become empty,
                            // never while other helpers still rely on it for Unadvise.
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
        ///Register a __Application_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_NewMailEx(MOM.__Application_NewMailExEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Application_SinkHelper tempSinkHelper = new MOM.__Application_SinkHelper();
                int tempCookie = 0;
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                // Each helper holds exactly one of the delegate fields assigned by the add_
                // methods, here NewMailEx.
                tempSinkHelper.m_NewMailExDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Application_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_NewMailEx(MOM.__Application_NewMailExEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Application_SinkHelper helper = ((MOM.__Application_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_NewMailExDelegate != null) 
                                    && helper.m_NewMailExDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // A count above 1 means at least one helper is still advised after
                            // this removal, so the provider stays connected.
                            if ((tempCount > 1))
                            {
                                break;
                            }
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
        ///Construction
        ///</summary>
        public __Application_EventProvider(object source)
        {
            // The cast queries the source for IConnectionPointContainer and throws
            // InvalidCastException if the source does not implement it. No connection point is
            // fetched until the first add_ call. A null source passes the cast and fails only when
            // Init dereferences it.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(source));
        }
        
        /// <summary>
        ///Clean up managed and unmanaged resources
        ///</summary>
        public void Dispose()
        {
            // Takes the same monitor as the add_ and remove_ methods, so disposal cannot
            // interleave with a registration in progress.
            lock (this)
            {
                // When no connection point is held, there is nothing to undo. A second Dispose
                // call also skips this block.
                if (m_ConnectionPoint != null)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        foreach (__Application_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        {
                            // Each remaining helper, whatever event it serves, is detached by its
                            // own cookie before the wrapper is released.
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        }
                        m_aEventSinkHelpers = null;
                    }
                    // Released only after all Unadvise calls, because those calls go through this
                    // wrapper.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                }
            }
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
    #pragma warning restore CS0108, CS0114
}
