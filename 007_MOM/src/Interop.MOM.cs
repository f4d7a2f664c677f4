/*
 * Bridges COM connection-point events from a meeting item object to .NET delegates. The provider
 * wraps an object that must be an IConnectionPointContainer. The first handler added for any event
 * looks up one connection point for a fixed interface ID, and every later add or remove goes
 * through that same connection point. Each add creates its own sink helper, registers it with
 * Advise and keeps the returned cookie. Each remove finds the helper holding an equal delegate,
 * calls Unadvise with that cookie and, once the last helper is gone, releases the connection point
 * so the next add starts over. All adds and removes lock on the provider instance.
 */
namespace MOM {
    
    
    /// <summary>
    ///EventProvider for _MeetingItem
    ///</summary>
    internal sealed class __MeetingItem_EventProvider : MOM.__MeetingItem_Event, System.IDisposable {
        
        /// <summary>
        /// Set once by the constructor and never cleared. Init queries it each time the connection
        /// point has to be looked up again, for example after the last handler was removed.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Sink helpers in subscription order, one per successful add. It is null before the first
        /// add and again after the last remove. Remove methods test it for null, so a remove before
        /// any add does nothing.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not connected: add methods call Init when it is null, and remove methods
        /// release and clear it when they take out the last helper. Init sets both this and the
        /// helper list, and the teardown clears both, so the two are null or non-null together.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the event interface and starts an empty helper list.
        /// Callers hold the lock and call it only while m_ConnectionPoint is null, which is also
        /// the only state in which the list is null, so no list with advised helpers is replaced.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // The interface ID is built from a fixed 16-byte array by the Guid byte-array
            // constructor, which reads the first three fields little-endian.
            System.Guid tmpIID = new System.Guid(new byte[] {131, 74, 19, 18, 166, 167, 206, 68, 181, 95, 235, 207, 242, 22, 140, 182});
            // The interop signature for FindConnectionPoint declares no PreserveSig, so a failure
            // HRESULT, such as the container not exposing this interface, surfaces as an
            // exception. In that case Init stops here, m_ConnectionPoint stays null and the
            // calling add throws without changing any state.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmpConnectionPoint));
            // The list is created here rather than in the constructor, so it exists only while a
            // connection point is held.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes one onOpen handler. Every add method below follows the same sequence: connect
        /// lazily, advise a new helper, record its cookie and delegate, then append it to the list.
        /// Adding the same delegate twice creates two helpers with two cookies, and each one needs
        /// its own remove.
        /// </summary>
        public void add_onOpen(__MeetingItem_onOpenEventHandler handler) {
            unchecked {
                // Locking on the provider instance serializes every add and remove, so Init, the
                // Advise call and the list update form one step with respect to the other
                // accessors.
                System.Threading.Monitor.Enter(this);
                try {
                    // The connection is made lazily: the first add, or the first add after the
                    // last handler was removed, looks the connection point up again.
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    // Each handler gets its own helper and therefore its own advise cookie, so
                    // handlers can be removed independently of one another.
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    // Advise runs before the helper is added to the list. If it throws, the
                    // finally block releases the lock and the list is left unchanged, although a
                    // connection point obtained by Init during this call stays held.
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    // The cookie is the only key that Unadvise accepts, so it must be stored on
                    // the helper for the matching remove.
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_onOpenDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    // Exiting in the finally block keeps the lock from being held forever when
                    // Init or Advise throws.
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes the first helper whose onOpen delegate equals handler, using
        /// Delegate.Equals, which compares method and target. If nothing matches, or no handler was
        /// ever added, it returns quietly. Only one helper is removed per call, so a delegate added
        /// twice needs two removes.
        /// </summary>
        public void remove_onOpen(__MeetingItem_onOpenEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    // A null list means no connection is held, either before the first add or
                    // after the last remove, so there is nothing to unadvise.
                    if ((this.m_aEventSinkHelpers != null)) {
                            // count is the size before removal. The loop stops at the first match,
                            // so removing from the list inside the loop never shifts an element
                            // that the loop still has to visit.
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                // Helpers added for other events have a null onOpen delegate, so
                                // the null check skips them and the comparison matches only
                                // helpers made by add_onOpen. The check also keeps Equals from
                                // being called on null.
                                if (((tmpSinkHelper.m_onOpenDelegate != null) 
                                            && tmpSinkHelper.m_onOpenDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    // Unadvise uses the cookie saved by the add method and
                                    // detaches only this helper from the shared connection point.
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    // count was taken before RemoveAt, so count > 1 means other
                                    // helpers remain and the connection point is kept. For
                                    // example, with 3 helpers count is 3: one is removed, 2 remain
                                    // and the loop breaks here. With 1 helper count is 1, and
                                    // execution falls through to the teardown.
                                    if ((count > 1)) {
                                        break;
                                    }
                                    // Releases the runtime callable wrapper for the connection
                                    // point once no helper is left. The container reference is
                                    // kept, so a later add can call Init again.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    // Clearing the list as well as the connection point restores
                                    // the not-connected state. The next add checks for that state,
                                    // and later removes treat it as nothing to do.
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                            }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a CustomAction handler through the same lock, lazy Init, Advise and append
        /// sequence as add_onOpen. The helper is later identified only by its
        /// m_CustomActionDelegate field.
        /// </summary>
        public void add_CustomAction(__MeetingItem_CustomActionEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_CustomActionDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper whose CustomAction delegate equals handler. Helpers for all
        /// events share one list, so a CustomAction remove tears down the shared connection
        /// whenever it takes out the last helper of any kind.
        /// </summary>
        public void remove_CustomAction(__MeetingItem_CustomActionEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_CustomActionDelegate != null) 
                                            && tmpSinkHelper.m_CustomActionDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    // For example, one CustomAction helper plus one onOpen helper
                                    // gives count 2. Removing the CustomAction helper breaks here,
                                    // and the onOpen subscription stays advised.
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a CustomPropertyChange handler. If Init has to run and throws, nothing is
        /// advised and no helper is created, so a later call starts again from the not-connected
        /// state.
        /// </summary>
        public void add_CustomPropertyChange(__MeetingItem_CustomPropertyChangeEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_CustomPropertyChangeDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one CustomPropertyChange helper. A handler that was never added, or a null
        /// handler, matches nothing because Equals with null is false, and the list and connection
        /// are left untouched.
        /// </summary>
        public void remove_CustomPropertyChange(__MeetingItem_CustomPropertyChangeEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_CustomPropertyChangeDelegate != null) 
                                            && tmpSinkHelper.m_CustomPropertyChangeDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a Forward handler on its own helper and cookie. A null handler is advised and
        /// listed as well, and remove_Forward, which skips null delegates, will not match that
        /// helper.
        /// </summary>
        public void add_Forward(__MeetingItem_ForwardEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_ForwardDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes the first matching Forward helper. The scan reads the list by index while
        /// holding the lock, so an add appending to the same list cannot run at the same time.
        /// </summary>
        public void remove_Forward(__MeetingItem_ForwardEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_ForwardDelegate != null) 
                                            && tmpSinkHelper.m_ForwardDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes an onClose handler. Each add assigns one delegate field on a fresh helper, so
        /// a helper belongs to a single event even though all events share one connection point and
        /// one list.
        /// </summary>
        public void add_onClose(__MeetingItem_onCloseEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_onCloseDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes the first onClose helper equal to handler. With two onClose helpers for the
        /// same delegate, the first call removes the one added earlier and a second call removes
        /// the other.
        /// </summary>
        public void remove_onClose(__MeetingItem_onCloseEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_onCloseDelegate != null) 
                                            && tmpSinkHelper.m_onCloseDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a PropertyChange handler. The cookie from Advise is written to the helper
        /// before the helper is listed, so any helper found in the list already carries the cookie
        /// its remove needs.
        /// </summary>
        public void add_PropertyChange(__MeetingItem_PropertyChangeEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_PropertyChangeDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one PropertyChange helper. Matching uses delegate equality, not reference
        /// identity, so a newly created delegate for the same method and target removes a helper
        /// that was added with an earlier instance.
        /// </summary>
        public void remove_PropertyChange(__MeetingItem_PropertyChangeEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_PropertyChangeDelegate != null) 
                                            && tmpSinkHelper.m_PropertyChangeDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a Read handler. When the provider is already connected, this takes one Advise
        /// call and one list append and skips Init.
        /// </summary>
        public void add_Read(__MeetingItem_ReadEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_ReadDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one Read helper. Only the helper that leaves the list is unadvised; helpers
        /// for other events keep their cookies and stay connected.
        /// </summary>
        public void remove_Read(__MeetingItem_ReadEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_ReadDelegate != null) 
                                            && tmpSinkHelper.m_ReadDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a Reply handler on a new helper and cookie, connecting first if no connection
        /// point is held.
        /// </summary>
        public void add_Reply(__MeetingItem_ReplyEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_ReplyDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one Reply helper. If it was the last helper of any event, it releases the
        /// connection point, which returns the provider to the state it had right after
        /// construction.
        /// </summary>
        public void remove_Reply(__MeetingItem_ReplyEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_ReplyDelegate != null) 
                                            && tmpSinkHelper.m_ReplyDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    // The check uses the pre-removal size, so the teardown below
                                    // runs only when the list has just become empty: a count of 1
                                    // before means 0 after.
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a ReplyAll handler. It fills m_ReplyAllDelegate rather than the Reply field,
        /// so remove_Reply never matches helpers created here and remove_ReplyAll never matches
        /// Reply helpers.
        /// </summary>
        public void add_ReplyAll(__MeetingItem_ReplyAllEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_ReplyAllDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one ReplyAll helper. Like every remove, it returns without error when the
        /// list is null or holds no equal ReplyAll delegate.
        /// </summary>
        public void remove_ReplyAll(__MeetingItem_ReplyAllEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_ReplyAllDelegate != null) 
                                            && tmpSinkHelper.m_ReplyAllDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a Send handler using the shared add sequence. The connection point and the
        /// list, the only state it touches, are read and written only inside the lock.
        /// </summary>
        public void add_Send(__MeetingItem_SendEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_SendDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes the first Send helper equal to handler, then keeps or drops the shared
        /// connection depending on whether any other helper remains.
        /// </summary>
        public void remove_Send(__MeetingItem_SendEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_SendDelegate != null) 
                                            && tmpSinkHelper.m_SendDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes an onWrite handler. Handlers for different events can be added in any order,
        /// and whichever add comes first triggers Init.
        /// </summary>
        public void add_onWrite(__MeetingItem_onWriteEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_onWriteDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one onWrite helper. After the teardown branch has run, a later remove for
        /// any event finds a null list and does nothing until some add reconnects.
        /// </summary>
        public void remove_onWrite(__MeetingItem_onWriteEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_onWriteDelegate != null) 
                                            && tmpSinkHelper.m_onWriteDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a BeforeCheckNames handler on its own advised helper. That helper's cookie is
        /// the value remove_BeforeCheckNames later passes to Unadvise.
        /// </summary>
        public void add_BeforeCheckNames(__MeetingItem_BeforeCheckNamesEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_BeforeCheckNamesDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one BeforeCheckNames helper. The list keeps add order and the scan runs
        /// from index 0, so when duplicates exist the earliest one is removed first.
        /// </summary>
        public void remove_BeforeCheckNames(__MeetingItem_BeforeCheckNamesEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_BeforeCheckNamesDelegate != null) 
                                            && tmpSinkHelper.m_BeforeCheckNamesDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes an AttachmentAdd handler. Like every add, it grows the shared list by one
        /// entry on success and by none if Init or Advise throws.
        /// </summary>
        public void add_AttachmentAdd(__MeetingItem_AttachmentAddEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_AttachmentAddDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one AttachmentAdd helper. For example, with helpers [AttachmentAdd A, Read
        /// B], removing A sees count 2, so only A is unadvised and the connection point stays for
        /// B.
        /// </summary>
        public void remove_AttachmentAdd(__MeetingItem_AttachmentAddEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_AttachmentAddDelegate != null) 
                                            && tmpSinkHelper.m_AttachmentAddDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes an AttachmentRead handler. It reuses the connection point already held by any
        /// earlier subscription, whatever event that subscription was for.
        /// </summary>
        public void add_AttachmentRead(__MeetingItem_AttachmentReadEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_AttachmentReadDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one AttachmentRead helper. The match must be both non-null and equal, so
        /// helpers belonging to AttachmentAdd or other events are passed over even though they sit
        /// in the same list.
        /// </summary>
        public void remove_AttachmentRead(__MeetingItem_AttachmentReadEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_AttachmentReadDelegate != null) 
                                            && tmpSinkHelper.m_AttachmentReadDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a BeforeAttachmentSave handler through the same locked sequence, storing the
        /// Advise cookie on the helper before the helper is appended.
        /// </summary>
        public void add_BeforeAttachmentSave(__MeetingItem_BeforeAttachmentSaveEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_BeforeAttachmentSaveDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one BeforeAttachmentSave helper. It reads the cookie from the helper it has
        /// just removed from the list, because the cookie is not kept anywhere else.
        /// </summary>
        public void remove_BeforeAttachmentSave(__MeetingItem_BeforeAttachmentSaveEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_BeforeAttachmentSaveDelegate != null) 
                                            && tmpSinkHelper.m_BeforeAttachmentSaveDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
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
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a BeforeDelete handler, connecting lazily if this is the first subscription
        /// or the first one since the last full removal.
        /// </summary>
        public void add_BeforeDelete(__MeetingItem_BeforeDeleteEventHandler handler) {
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                            this.Init();
                    }
                    __MeetingItem_SinkHelper tmpSinkHelper = new __MeetingItem_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_BeforeDeleteDelegate = handler;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one BeforeDelete helper. This method follows the same rules as the other
        /// removes: first match only, a silent return when nothing matches, and teardown only when
        /// the last helper leaves.
        /// </summary>
        public void remove_BeforeDelete(__MeetingItem_BeforeDeleteEventHandler handler) {
            int count = 0;
            int cookie = 0;
            unchecked {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                            count = this.m_aEventSinkHelpers.Count;
                            for (int tmpCnt = 0; (tmpCnt < count); tmpCnt = (tmpCnt + 1)) {
                                __MeetingItem_SinkHelper tmpSinkHelper = ((__MeetingItem_SinkHelper)(this.m_aEventSinkHelpers[tmpCnt]));
                                if (((tmpSinkHelper.m_BeforeDeleteDelegate != null) 
                                            && tmpSinkHelper.m_BeforeDeleteDelegate.Equals(handler))) {
                                    this.m_aEventSinkHelpers.RemoveAt(tmpCnt);
                                    cookie = tmpSinkHelper.m_dwCookie;
                                    this.m_ConnectionPoint.Unadvise(cookie);
                                    if ((count > 1)) {
                                        break;
                                    }
                                    // When this was the only helper, the shared connection point
                                    // is released here even though handlers for other events may
                                    // be added again later, and those adds reconnect through Init.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                            }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Only stores the container, so no connection point is looked up until the first add.
        /// Casting a COM object that does not implement IConnectionPointContainer throws
        /// InvalidCastException here.
        /// </summary>
        public __MeetingItem_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs finalization through reflection, then tells the garbage collector not to finalize
        /// this instance again.
        /// </summary>
        public void Dispose() {
            // GetMethod on typeof(object) finds the non-public instance Finalize method, and
            // Invoke calls it on this instance with no arguments.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Suppressing finalization after the explicit call keeps the collector from running
            // the finalizer a second time for this instance.
            System.GC.SuppressFinalize(this);
        }
    }
}
