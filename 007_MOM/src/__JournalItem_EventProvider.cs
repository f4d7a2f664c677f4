/*
 * Bridges the COM connection-point events of the object passed to the constructor to .NET
 * delegates of the __JournalItem_*EventHandler types. The constructor keeps that object as an
 * IConnectionPointContainer. The first add_ call runs Init, which finds the connection point and
 * creates the list of sink helpers. Every add_ method advises its own new
 * __JournalItem_SinkHelper, stores the returned cookie and one handler in it, and appends it to
 * the shared list. Each remove_ method unadvises the first helper holding an equal delegate of its
 * kind. When the list empties, the connection point is released, and Dispose tears down whatever
 * remains.
 */
#pragma warning disable CS1591

namespace MOM
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    /// <summary>
    /// __JournalItem event provider class
    /// </summary>
    internal sealed partial class __JournalItem_EventProvider 
            : __JournalItem_Event, IDisposable 
    {
        /// <summary>
        /// Reference to IConnectionPointContainer instance.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// A dynamic list containing references to the event handlers attached to 
        /// delegates hooked up to connection pointss.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Reference to IConnectionPoint instance.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Event provider initializer.
        /// </summary>
        private void Init()
        {
            // tmp receives the out value, and the field is assigned only after FindConnectionPoint
            // returns. If the lookup throws, m_ConnectionPoint stays null and the next add_ call
            // runs Init again.
            IConnectionPoint tmp = null;
            // The interface ID of the outgoing interface whose connection point is requested. The
            // first literal is larger than int.MaxValue, so unchecked keeps its bit pattern as a
            // negative int instead of failing to compile.
            Guid tmpGuid = new Guid(unchecked((int)0xDCBC200F), unchecked((short)0x7197),
                    unchecked((short)0x4247), 0x9B, 0x9C, 0xAE, 0x9D, 0x0B, 0x60,
                    0xEC, 0xCB);
            // Asks the container kept by the constructor for the matching connection point. Init
            // needs that container, so it cannot succeed if the constructor was given null.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid,
                    out tmp);
            // From here on, m_ConnectionPoint being non-null is the flag every add_ method checks
            // to skip Init.
            this.m_ConnectionPoint = tmp;
            // A fresh list is created on each Init. After the last remove_ nulls the list, the
            // next add_ therefore starts with an empty one.
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Subscribes one onOpen handler by giving it its own sink helper and its own COM advise
        /// cookie. Adding the same handler twice creates two helpers and two cookies.
        /// </summary>
        public void add_onOpen(__JournalItem_onOpenEventHandler handler)
        {
            // The same monitor on this instance is taken by every add_ and remove_ method and by
            // Dispose, so list and connection point changes never interleave.
            System.Threading.Monitor.Enter(this);
            try 
            { 
                // The field is null before the first subscription and again after the last remove_
                // or Dispose has released it. In both cases the connection point is looked up
                // again.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Each helper is meant to carry exactly one delegate, and remove_ methods rely on
                // that to tell which event a helper belongs to.
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                // Registers the helper as an event sink. The returned cookie is the only handle
                // Unadvise accepts later, so it must be kept.
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                // The cookie and the handler are stored only after Advise returns, so they are set
                // on the helper after it is already registered.
                tmp.m_dwCookie = dwCookie;
                tmp.m_onOpenDelegate = handler;
                // Only after Advise succeeds is the helper kept in the list. If Advise throws,
                // nothing is appended and the exception leaves through the finally.
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                // Runs on both success and exception, so a failing Init or Advise never leaves the
                // monitor held.
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Cancels one onOpen subscription whose stored delegate equals handler. If no helper
        /// matches, or nothing was ever subscribed, the method does nothing.
        /// </summary>
        public void remove_onOpen(__JournalItem_onOpenEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                // A null list means no subscriptions exist, either before Init or after the last
                // one was removed, so there is nothing to search.
                if (this.m_aEventSinkHelpers != null)
                {
                    // The size is read before the loop. Reusing it as the bound is workable
                    // because the loop breaks right after its single RemoveAt.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        // Helpers built for other events leave m_onOpenDelegate null and are
                        // skipped. Delegate Equals matches the same target and method, so a new
                        // delegate over the same method also matches.
                        if (tmp.m_onOpenDelegate != null && 
                                tmp.m_onOpenDelegate.Equals(handler) == true)
                        {
                            // The helper is dropped from the list first, then its cookie is
                            // unadvised. If Unadvise throws, the helper is already gone from the
                            // list.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // count is the size before removal. For example, with count 1 the list
                            // is now empty and the connection point is released; with count 3, two
                            // helpers remain and nothing else changes.
                            if (count == 1)
                            {
                                // Drops this runtime callable wrapper's reference to the
                                // connection point, since no subscriptions remain.
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Nulling both fields restores the state before Init, so the next
                                // add_ call looks up the connection point again.
                                this.m_aEventSinkHelpers = null;
                            }
                            // Only the first match is removed, so a handler added twice needs two
                            // remove_ calls.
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
        /// Same scheme as add_onOpen, but the handler goes into m_CustomActionDelegate. Each call
        /// costs one Advise on the COM connection point.
        /// </summary>
        public void add_CustomAction(
                __JournalItem_CustomActionEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                // Lazily runs Init when no connection point is held, which also recreates the
                // helper list.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // Stored after Advise has already returned the cookie.
                tmp.m_CustomActionDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first helper whose m_CustomActionDelegate equals handler. Helpers of other
        /// events are skipped because that field is null on them.
        /// </summary>
        public void remove_CustomAction(
                __JournalItem_CustomActionEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_CustomActionDelegate != null && 
                                tmp.m_CustomActionDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvise uses the cookie saved by add_CustomAction for this exact
                            // helper.
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // Pre-removal count of 1 means this was the last subscription of any
                            // event kind, so the shared connection point is released.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes a CustomPropertyChange handler through a new helper and its own cookie,
        /// initializing on first use.
        /// </summary>
        public void add_CustomPropertyChange(
                __JournalItem_CustomPropertyChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // Only this delegate field is set on the helper, which lets
                // remove_CustomPropertyChange find it later.
                tmp.m_CustomPropertyChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Searches the helpers for an equal m_CustomPropertyChangeDelegate. It removes at most one
        /// and does nothing when the list is null.
        /// </summary>
        public void remove_CustomPropertyChange(
                __JournalItem_CustomPropertyChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_CustomPropertyChangeDelegate != null && 
                                tmp.m_CustomPropertyChangeDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // Release happens only when the removed helper was the only entry, not
                            // merely the only CustomPropertyChange entry.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // The next add_ for any event goes through Init again.
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes a Forward handler. Like the others, it shares the one connection point and
        /// list with every event kind.
        /// </summary>
        public void add_Forward(__JournalItem_ForwardEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                // The helper is registered before its delegate field is set.
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                tmp.m_ForwardDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes the first matching Forward handler. Remaining Forward handlers with equal
        /// delegates stay advised.
        /// </summary>
        public void remove_Forward(__JournalItem_ForwardEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        // The null test keeps helpers for other events from being compared with
                        // handler.
                        if (tmp.m_ForwardDelegate != null && 
                                tmp.m_ForwardDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Leaves the loop right after the removal, because the captured count
                            // no longer matches the list size.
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
        /// Subscribes an onClose handler via its own advised helper.
        /// </summary>
        public void add_onClose(__JournalItem_onCloseEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                // A failure here propagates to the caller after the monitor is released, and the
                // list is left unchanged.
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                tmp.m_onCloseDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one onClose subscription matching handler. It returns quietly if there is none.
        /// </summary>
        public void remove_onClose(__JournalItem_onCloseEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_onCloseDelegate != null && 
                                tmp.m_onCloseDelegate.Equals(handler) == true)
                        {
                            // The index i is valid because the list has not changed since it was
                            // read at this position.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // Other helpers, including other onClose handlers, keep the connection
                            // point alive.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes a PropertyChange handler. The connection point is looked up on the first
        /// subscription of any kind.
        /// </summary>
        public void add_PropertyChange(
                __JournalItem_PropertyChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // Each helper holds exactly one delegate, here the PropertyChange one.
                tmp.m_PropertyChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Finds the first helper whose m_PropertyChangeDelegate equals handler, then unadvises it
        /// and drops it.
        /// </summary>
        public void remove_PropertyChange(
                __JournalItem_PropertyChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_PropertyChangeDelegate != null && 
                                tmp.m_PropertyChangeDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // The cookie stored at add time identifies this subscription to the
                            // connection point.
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Both fields are null together after the last removal, matching
                                // the state before Init.
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes a Read handler with a dedicated helper and cookie.
        /// </summary>
        public void add_Read(__JournalItem_ReadEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                // The connection point is non-null here because Init ran either just now or on an
                // earlier add_.
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                tmp.m_ReadDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes the first Read handler equal to handler. Matching is by delegate equality,
        /// not by reference identity.
        /// </summary>
        public void remove_Read(__JournalItem_ReadEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_ReadDelegate != null && 
                                tmp.m_ReadDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // Unadvised only after removal from the list, under the same monitor.
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Stops after one removal even if more helpers match.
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
        /// Subscribes a Reply handler, with one Advise per call.
        /// </summary>
        public void add_Reply(__JournalItem_ReplyEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // A helper with only m_ReplyDelegate set is what remove_Reply looks for.
                tmp.m_ReplyDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one Reply subscription matching handler, or does nothing if the list is null or
        /// has no match.
        /// </summary>
        public void remove_Reply(__JournalItem_ReplyEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_ReplyDelegate != null && 
                                tmp.m_ReplyDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // The last subscription of any kind releases the shared connection
                            // point.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes a ReplyAll handler through its own helper and cookie.
        /// </summary>
        public void add_ReplyAll(__JournalItem_ReplyAllEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // Stored after Advise, like every other add_.
                tmp.m_ReplyAllDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Drops the first helper carrying an equal ReplyAll delegate and unadvises its cookie.
        /// </summary>
        public void remove_ReplyAll(__JournalItem_ReplyAllEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_ReplyAllDelegate != null && 
                                tmp.m_ReplyAllDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // Only a single-entry list triggers the release and reset.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes a Send handler. Duplicates are allowed and each gets a separate cookie.
        /// </summary>
        public void add_Send(__JournalItem_SendEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // The helper keeps only the Send delegate, so other remove_ methods skip it.
                tmp.m_SendDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes the first Send handler equal to handler.
        /// </summary>
        public void remove_Send(__JournalItem_SendEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_SendDelegate != null && 
                                tmp.m_SendDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // The pre-removal count decides the release; with count 2, one helper
                            // remains and the connection point stays.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes an onWrite handler, initializing the connection point if none is held.
        /// </summary>
        public void add_onWrite(__JournalItem_onWriteEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // The cookie is already on the helper when this delegate is set.
                tmp.m_onWriteDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one matching onWrite subscription. A handler that was never added leaves
        /// everything as it was.
        /// </summary>
        public void remove_onWrite(__JournalItem_onWriteEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_onWriteDelegate != null && 
                                tmp.m_onWriteDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // Releasing here means the next add_ of any event must find the
                            // connection point again.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes a BeforeCheckNames handler via a new advised helper.
        /// </summary>
        public void add_BeforeCheckNames(
                __JournalItem_BeforeCheckNamesEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // Only this delegate field is filled on the helper.
                tmp.m_BeforeCheckNamesDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Finds and unadvises the first helper with an equal BeforeCheckNames delegate.
        /// </summary>
        public void remove_BeforeCheckNames(
                __JournalItem_BeforeCheckNamesEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_BeforeCheckNamesDelegate != null && 
                                tmp.m_BeforeCheckNamesDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // Pre-removal count of 1 means the list is now empty.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes an AttachmentAdd handler, one helper and cookie per call.
        /// </summary>
        public void add_AttachmentAdd(
                __JournalItem_AttachmentAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // The helper is identified later only by this field being non-null and equal.
                tmp.m_AttachmentAddDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first AttachmentAdd subscription matching handler.
        /// </summary>
        public void remove_AttachmentAdd(
                __JournalItem_AttachmentAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_AttachmentAddDelegate != null && 
                                tmp.m_AttachmentAddDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // The connection point stays while any helper of any event kind is
                            // still listed.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes an AttachmentRead handler. It shares the connection point and list with all
        /// other events.
        /// </summary>
        public void add_AttachmentRead(
                __JournalItem_AttachmentReadEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // Stored on the helper after it has been advised.
                tmp.m_AttachmentReadDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes one AttachmentRead handler equal to handler.
        /// </summary>
        public void remove_AttachmentRead(
                __JournalItem_AttachmentReadEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_AttachmentReadDelegate != null && 
                                tmp.m_AttachmentReadDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // Resets to the state before Init once the only helper is gone.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes a BeforeAttachmentSave handler through its own advised helper.
        /// </summary>
        public void add_BeforeAttachmentSave(
                __JournalItem_BeforeAttachmentSaveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // This is the single delegate field set on this helper.
                tmp.m_BeforeAttachmentSaveDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first helper with an equal BeforeAttachmentSave delegate.
        /// </summary>
        public void remove_BeforeAttachmentSave(
                __JournalItem_BeforeAttachmentSaveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_BeforeAttachmentSaveDelegate != null && 
                                tmp.m_BeforeAttachmentSaveDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // Release happens only when the list held exactly this one helper.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Subscribes a BeforeDelete handler, lazily initializing the connection point.
        /// </summary>
        public void add_BeforeDelete(
                __JournalItem_BeforeDeleteEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __JournalItem_SinkHelper tmp = 
                        new __JournalItem_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(tmp, out dwCookie);
                tmp.m_dwCookie = dwCookie;
                // After Advise, so the helper is registered before this field is filled.
                tmp.m_BeforeDeleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmp);
            }
            finally 
            { 
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one BeforeDelete subscription matching handler, or returns if none exists.
        /// </summary>
        public void remove_BeforeDelete(
                __JournalItem_BeforeDeleteEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try 
            { 
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __JournalItem_SinkHelper tmp = 
                                (__JournalItem_SinkHelper)
                                this.m_aEventSinkHelpers[i];
                        if (tmp.m_BeforeDeleteDelegate != null && 
                                tmp.m_BeforeDeleteDelegate.Equals(handler) == true)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
                            // The last subscription releases the connection point and nulls the
                            // list.
                            if (count == 1)
                            {
                                Marshal.ReleaseComObject(
                                        this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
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
        /// Only stores the event source. No connection point is looked up until the first add_
        /// call.
        /// </summary>
        public __JournalItem_EventProvider(object pUnk)
        {
            // The explicit interface cast throws InvalidCastException if the object does not
            // implement IConnectionPointContainer. A null pUnk passes the cast, and Init then
            // throws NullReferenceException on first use.
            this.m_ConnectionPointContainer =
                    (IConnectionPointContainer)pUnk;
        }
        
        /// <summary>
        /// Unadvises every remaining subscription of all event kinds, releases the connection
        /// point, and then removes this instance from finalization.
        /// </summary>
        public void Dispose()
        {
            // This object will be cleaned up by the Finalize method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            lock (this)
            {
                // A null connection point means nothing is subscribed or it was already released,
                // so the teardown inside is skipped. A second Dispose call does no COM work here.
                if (m_ConnectionPoint != null)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // Each remaining helper's cookie is unadvised, whichever event its
                        // delegate belongs to.
                        foreach (__JournalItem_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        {
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        }
                        // Nulling the list matches the state remove_ methods leave after the last
                        // subscription.
                        m_aEventSinkHelpers = null;
                    }
                    // Drops this wrapper's reference to the connection point after all cookies are
                    // unadvised.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    // With the field null, a later add_ call would run Init again and re-find the
                    // connection point through the stored container.
                    m_ConnectionPoint = null;
                }
            }
            // Uses reflection to find the non-public instance Finalize method declared on object
            // and invokes it directly on this instance, outside the lock.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Tells the garbage collector not to queue this instance's finalizer.
            System.GC.SuppressFinalize(this);
        }
    }
}
