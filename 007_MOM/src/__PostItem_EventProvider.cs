/*
 * Exposes the COM events of a post item as .NET add/remove methods by registering one sink object
 * per handler on a single connection point. The connection point is looked up lazily from the
 * container passed to the constructor, the first time any add method runs, and is released again
 * when the last registered sink is removed or when Dispose runs. Every add creates a new sink,
 * calls Advise on it, and keeps the sink with its cookie in a shared list. Every remove searches
 * that list for the first sink whose slot for that event holds an equal delegate, then unadvises
 * it. All of these methods lock on the instance, so the list and the connection point change
 * together.
 */
#pragma warning disable 1591

namespace MOM {
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;


    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    internal sealed partial class __PostItem_EventProvider : __PostItem_Event, IDisposable {
        
        /// <summary>
        /// The object supplied at construction, cast to the connection point container interface;
        /// Init asks it for the event connection point, and it is kept for every later
        /// re-initialisation.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One entry per registered handler, each holding the Advise cookie and a single delegate.
        /// It is null before the first add and again after the last sink is removed or Dispose
        /// runs, so every remove method checks it for null first.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null until the first add and after the list has been emptied by a remove or by Dispose.
        /// The add methods test this field, not the list, to decide whether Init must run.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only from the add methods while the instance lock is held, and only when
        /// m_ConnectionPoint is null. It fetches the connection point for one event interface and
        /// starts an empty sink list, so the two fields become non-null together.
        /// </summary>
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            // The interface ID of the event interface whose connection point is requested, built
            // from a fixed 16-byte array.
            Guid tmpIID = new Guid(new byte[] { 0xe5, 0x53, 220, 158, 0x39, 2, 0x4e, 0x4a, 0x88, 0x31, 0xc0, 0x56, 0x70, 0xe7, 0x2a, 0xb6 });
            // The IID is passed by reference, as the container interface requires. If the
            // container does not support this interface, the call throws through COM interop,
            // m_ConnectionPoint stays null and the calling add method registers nothing.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            // A fresh list replaces any earlier one; Init runs only after both fields have been
            // nulled, so no registered sink is dropped here.
            m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Registers handler for onOpen. Each call adds its own sink and cookie, even for a
        /// delegate already registered, so adding the same handler twice means it must be removed
        /// twice.
        /// </summary>
        public void add_onOpen(__PostItem_onOpenEventHandler handler) {
            // The same lock as every other add/remove and as Dispose, so a lazy Init and the list
            // mutation cannot interleave with a concurrent remove that nulls the fields.
            Monitor.Enter(this);
            try {
                // This lazy setup means no COM connection exists until a handler is first
                // attached, and it is rebuilt after the last handler is removed.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                // A new sink per handler, so each registration has its own cookie and can be
                // unadvised on its own.
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                // Advise hooks the sink to the source object and returns the cookie that Unadvise
                // later needs. If it throws, the finally block still releases the lock and the
                // list is left unchanged.
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                // Stored on the sink itself, because remove and Dispose find the cookie only
                // through the list entry.
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the onOpen slot is set on this sink, which is why the remove methods can
                // match on that one field.
                tmpSinkHelper.m_onOpenDelegate = handler;
                // Added only after Advise succeeded, so every entry in the list has a valid
                // cookie.
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes at most one registration of handler for onOpen: the first list entry whose
        /// onOpen delegate equals it by delegate equality. An unmatched handler, or a call with no
        /// sinks registered, changes nothing.
        /// </summary>
        public void remove_onOpen(__PostItem_onOpenEventHandler handler) {
            Monitor.Enter(this);
            try {
                // Null here means nothing has been added, or the last sink was already removed or
                // disposed; the method then does nothing.
                if ((this.m_aEventSinkHelpers != null)) {
                    // The count is taken before any removal and drives both the loop bound and the
                    // later decision about whether this was the last sink.
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Sinks registered for other events leave this slot null and are
                            // skipped, so one shared list serves all seventeen events.
                            if (((tmpSinkHelper.m_onOpenDelegate != null) 
                                        && tmpSinkHelper.m_onOpenDelegate.Equals(handler))) {
                                // Removing at index is safe only because the loop stops right
                                // after; continuing would skip the element that shifted into this
                                // index.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The cookie taken from the matched sink cancels its Advise on the
                                // source object.
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // Example: with three sinks registered, cnt is 3, so the match is
                                // removed and the loop ends with the connection point still held
                                // for the remaining two. With one sink, cnt is 1 and the teardown
                                // below runs.
                                if ((1 < cnt)) {
                                    break;
                                }
                                // Reached only when the removed sink was the sole entry. The
                                // connection point's COM reference is released so the source is no
                                // longer held.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Both fields are nulled together, which sends the next add back
                                // through Init and makes later removes return early.
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a CustomAction handler on a new sink, following the same lock, lazy Init,
        /// Advise and store sequence as add_onOpen.
        /// </summary>
        public void add_CustomAction(__PostItem_CustomActionEventHandler handler) {
            Monitor.Enter(this);
            try {
                // Any add method can trigger Init, so whichever event is attached first creates
                // the shared connection point.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // The handler goes into the CustomAction slot; this sink's other delegate slots
                // are not set here.
                tmpSinkHelper.m_CustomActionDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters the first sink whose CustomAction delegate equals handler. If that sink was
        /// the only entry of any kind, the connection point is released as well.
        /// </summary>
        public void remove_CustomAction(__PostItem_CustomActionEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    // The count covers sinks for every event, so releasing requires this to be the
                    // only sink overall, not merely the only CustomAction one.
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_CustomActionDelegate != null) 
                                        && tmpSinkHelper.m_CustomActionDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // A count above one means other sinks, possibly for different
                                // events, still depend on the connection point, so it is kept.
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a CustomPropertyChange handler, adding one more sink and cookie to the shared
        /// list.
        /// </summary>
        public void add_CustomPropertyChange(__PostItem_CustomPropertyChangeEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                // The cookie comes back only through the out parameter; the zero it starts with is
                // not read if Advise throws.
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_CustomPropertyChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters one matching CustomPropertyChange sink. Delegates added more than once need
        /// one call per registration.
        /// </summary>
        public void remove_CustomPropertyChange(__PostItem_CustomPropertyChangeEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_CustomPropertyChangeDelegate != null) 
                                        && tmpSinkHelper.m_CustomPropertyChangeDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // Example: after an onOpen sink and a CustomPropertyChange sink
                                // were added, cnt is 2 here, so removing the latter keeps the
                                // connection point alive for the onOpen sink.
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a Forward handler on its own sink.
        /// </summary>
        public void add_Forward(__PostItem_ForwardEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ForwardDelegate = handler;
                // The list is guaranteed non-null at this point because it is created in Init
                // together with the connection point tested above.
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters the first Forward sink whose delegate equals handler.
        /// </summary>
        public void remove_Forward(__PostItem_ForwardEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // The null test comes first so that sinks created for other events,
                            // whose Forward slot is unset, are never asked to compare.
                            if (((tmpSinkHelper.m_ForwardDelegate != null) 
                                        && tmpSinkHelper.m_ForwardDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers an onClose handler on its own sink.
        /// </summary>
        public void add_onClose(__PostItem_onCloseEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_onCloseDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters one onClose registration, tearing down the connection point if it was the
        /// last sink of any kind.
        /// </summary>
        public void remove_onClose(__PostItem_onCloseEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_onCloseDelegate != null) 
                                        && tmpSinkHelper.m_onCloseDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                // After this release, m_ConnectionPoint is nulled at once so that
                                // no later call reaches the released object.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a PropertyChange handler on its own sink.
        /// </summary>
        public void add_PropertyChange(__PostItem_PropertyChangeEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_PropertyChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters the first PropertyChange sink whose delegate equals handler.
        /// </summary>
        public void remove_PropertyChange(__PostItem_PropertyChangeEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_PropertyChangeDelegate != null) 
                                        && tmpSinkHelper.m_PropertyChangeDelegate.Equals(handler))) {
                                // The entry is taken off the list before Unadvise. If Unadvise
                                // throws, the sink is already gone from the list and the exception
                                // leaves the method after the lock is released.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a Read handler on its own sink.
        /// </summary>
        public void add_Read(__PostItem_ReadEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ReadDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters one matching Read sink.
        /// </summary>
        public void remove_Read(__PostItem_ReadEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    // With an empty but non-null list the loop body never runs.
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_ReadDelegate != null) 
                                        && tmpSinkHelper.m_ReadDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a Reply handler on its own sink.
        /// </summary>
        public void add_Reply(__PostItem_ReplyEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ReplyDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters the first Reply sink whose delegate equals handler.
        /// </summary>
        public void remove_Reply(__PostItem_ReplyEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_ReplyDelegate != null) 
                                        && tmpSinkHelper.m_ReplyDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            // The index advances only when the current entry did not match,
                            // because a match always leaves the loop.
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a ReplyAll handler on its own sink.
        /// </summary>
        public void add_ReplyAll(__PostItem_ReplyAllEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ReplyAllDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters one matching ReplyAll sink.
        /// </summary>
        public void remove_ReplyAll(__PostItem_ReplyAllEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_ReplyAllDelegate != null) 
                                        && tmpSinkHelper.m_ReplyAllDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a Send handler on its own sink.
        /// </summary>
        public void add_Send(__PostItem_SendEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_SendDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters the first Send sink whose delegate equals handler.
        /// </summary>
        public void remove_Send(__PostItem_SendEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_SendDelegate != null) 
                                        && tmpSinkHelper.m_SendDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers an onWrite handler on its own sink.
        /// </summary>
        public void add_onWrite(__PostItem_onWriteEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_onWriteDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters one matching onWrite sink.
        /// </summary>
        public void remove_onWrite(__PostItem_onWriteEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_onWriteDelegate != null) 
                                        && tmpSinkHelper.m_onWriteDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a BeforeCheckNames handler on its own sink.
        /// </summary>
        public void add_BeforeCheckNames(__PostItem_BeforeCheckNamesEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_BeforeCheckNamesDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters the first BeforeCheckNames sink whose delegate equals handler.
        /// </summary>
        public void remove_BeforeCheckNames(__PostItem_BeforeCheckNamesEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_BeforeCheckNamesDelegate != null) 
                                        && tmpSinkHelper.m_BeforeCheckNamesDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers an AttachmentAdd handler on its own sink.
        /// </summary>
        public void add_AttachmentAdd(__PostItem_AttachmentAddEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_AttachmentAddDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters one matching AttachmentAdd sink.
        /// </summary>
        public void remove_AttachmentAdd(__PostItem_AttachmentAddEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_AttachmentAddDelegate != null) 
                                        && tmpSinkHelper.m_AttachmentAddDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers an AttachmentRead handler on its own sink.
        /// </summary>
        public void add_AttachmentRead(__PostItem_AttachmentReadEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_AttachmentReadDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters the first AttachmentRead sink whose delegate equals handler.
        /// </summary>
        public void remove_AttachmentRead(__PostItem_AttachmentReadEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_AttachmentReadDelegate != null) 
                                        && tmpSinkHelper.m_AttachmentReadDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a BeforeAttachmentSave handler on its own sink.
        /// </summary>
        public void add_BeforeAttachmentSave(__PostItem_BeforeAttachmentSaveEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_BeforeAttachmentSaveDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters one matching BeforeAttachmentSave sink.
        /// </summary>
        public void remove_BeforeAttachmentSave(__PostItem_BeforeAttachmentSaveEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_BeforeAttachmentSaveDelegate != null) 
                                        && tmpSinkHelper.m_BeforeAttachmentSaveDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Registers a BeforeDelete handler on its own sink.
        /// </summary>
        public void add_BeforeDelete(__PostItem_BeforeDeleteEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                __PostItem_SinkHelper tmpSinkHelper = new __PostItem_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_BeforeDeleteDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unregisters the first BeforeDelete sink whose delegate equals handler, releasing the
        /// connection point if no other sink remains.
        /// </summary>
        public void remove_BeforeDelete(__PostItem_BeforeDeleteEventHandler handler) {
            Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int cnt = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < cnt) {
                        do {
                            __PostItem_SinkHelper tmpSinkHelper = ((__PostItem_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_BeforeDeleteDelegate != null) 
                                        && tmpSinkHelper.m_BeforeDeleteDelegate.Equals(handler))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                if ((1 < cnt)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < cnt));
                    }
                }
            }
            finally {
                Monitor.Exit(this);
            }
        }
        
        /// <summary>Initializes a new instance of __PostItem_EventProvider for the specified ConnectionPointContainer object.</summary>
        /// <param name="connectionPointContainer">The container supplied during construction of this event provider object.</param>
        public __PostItem_EventProvider(object connectionPointContainer) {
            // The cast throws InvalidCastException if the object does not implement the container
            // interface. No connection point is requested here; that waits for the first add.
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(connectionPointContainer));
        }
        
        /// <summary>
        /// Unadvises every remaining sink and releases the connection point, leaving both fields
        /// null. Called on a provider that has no handlers, it only runs the calls after the lock
        /// block.
        /// </summary>
        public void Dispose() {
            // The lock statement takes the same monitor as the Monitor.Enter calls in the add and
            // remove methods.
            lock (this)
            {
                // A null connection point means nothing is registered, either never or after the
                // last remove, so there is nothing to unadvise.
                if (m_ConnectionPoint != null)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // Each stored cookie is unadvised, so the source object stops calling into
                        // every sink registered through this provider.
                        foreach (__PostItem_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        {
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        }
                        // The list is dropped after the loop rather than inside it, because an
                        // ArrayList must not be changed while it is being enumerated.
                        m_aEventSinkHelpers = null;
                    }
                    // Released after all the Unadvise calls, which need the live connection point.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                }
            }
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Finalization is suppressed for this instance once the cleanup above has run.
            GC.SuppressFinalize(this);
        }
    }
}

#pragma warning restore 1591
