/*
 * Bridges events raised by a COM object to .NET delegates through the COM connection-point
 * protocol. The constructor stores the source object as an IConnectionPointContainer. The first
 * add_ call runs Init, which looks up a single connection point by a fixed interface GUID and
 * creates the list of sink helpers. Each add_ call creates a new __DocumentItem_SinkHelper,
 * advises it on that shared connection point, stores the returned cookie and one handler delegate
 * in it, and appends it to the list. Each remove_ call unadvises the first helper whose matching
 * delegate equals the handler, and when that was the last helper it releases the connection point
 * and clears both fields, so the next add_ call goes through Init again. Every add and remove call
 * locks on the instance, so they run one at a time.
 */
namespace MOM {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Runtime.InteropServices.ComTypes;
    internal sealed partial class __DocumentItem_EventProvider : __DocumentItem_Event, IDisposable {
        
        /// <summary>
        /// Set once by the constructor and never cleared here, so Init can run again after the last
        /// handler is removed and the connection point has been released.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper per successful add_ call, in the order added. It is null before
        /// the first add_ call and again after the last helper is removed, and the remove_ methods
        /// treat null as "nothing to remove".
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// The single connection point that every sink helper is advised on. The add_ methods use
        /// null as the sign that Init has to run first, and the remove_ methods set it back to null
        /// after releasing it when their list becomes empty.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only from the add_ methods, inside their lock, when m_ConnectionPoint is null. It
        /// resolves the connection point and starts a fresh, empty helper list, so any earlier list
        /// must already be discarded.
        /// </summary>
        private void Init() {
            IConnectionPoint tempConnectionPoint = null;
            // The GUID is built from a fixed 16-byte array and names the outgoing event interface
            // that is requested from the container.
            Guid tempGuid = new Guid(new byte[] {
                        105,
                        134,
                        189,
                        237,
                        15,
                        114,
                        180,
                        65,
                        182,
                        185,
                        244,
                        220,
                        209,
                        97,
                        183,
                        66});
            // Through the ComTypes interop declaration, a failing HRESULT here surfaces as an
            // exception, so m_ConnectionPoint and the helper list stay unchanged and the calling
            // add_ method ends without advising.
            m_ConnectionPointContainer.FindConnectionPoint(ref tempGuid, out tempConnectionPoint);
            m_ConnectionPoint = ((IConnectionPoint)(tempConnectionPoint));
            // Created only after the lookup succeeds, so a non-null list always goes together with
            // a connection point obtained by this Init call.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Registers an onOpen handler by giving it a sink helper of its own. Adding the same
        /// handler twice advises two helpers with two cookies, and it then takes two remove_onOpen
        /// calls to take both out.
        /// </summary>
        public void add_onOpen(__DocumentItem_onOpenEventHandler handler) {
            lock (this) {
                // On the first add_ call, or on the first one after the last handler was removed,
                // the connection point and list are rebuilt here before anything is advised.
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                // Each helper carries exactly one non-null delegate field, the one for the event
                // type this method adds. The remove_ methods depend on this to match helpers by
                // the field for their own event.
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                // Advise hands the helper to the COM source as an event sink and returns a cookie
                // that identifies this one subscription. If it throws, the helper is never added
                // to the list.
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                // The cookie is kept on the helper because Unadvise in the remove_ methods needs
                // it to cut exactly this subscription.
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_onOpenDelegate = handler;
                // Appended only after Advise has succeeded, so every helper in the list holds a
                // live cookie.
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes at most one registration for this onOpen handler: the earliest one added whose
        /// onOpen delegate equals it. Calls made before any add_, after the list was cleared, or
        /// with a handler that was never added change nothing.
        /// </summary>
        public void remove_onOpen(__DocumentItem_onOpenEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    // helperCount is read once, before any removal, and serves both as the loop
                    // bound and as the test of whether the list becomes empty.
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            // Delegate equality compares the invocation target and the method, so
                            // a separately created delegate for the same method on the same object
                            // also matches. Helpers created for other event types have a null
                            // onOpen field and are skipped.
                            if (((tempSinkHelper.m_onOpenDelegate != null) 
                                        && (tempSinkHelper.m_onOpenDelegate.Equals(handler) == true))) {
                                // The helper leaves the list before Unadvise runs, so if Unadvise
                                // throws, the helper is already gone and the lock statement still
                                // releases the lock.
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                // This tests the count from before the removal. Example: with
                                // helpers [A, B] and B matching, helperCount is 2, the loop skips
                                // index 0, removes index 1, unadvises B and stops here, which
                                // leaves [A] and keeps the connection point.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Reached only when the matched helper was the only one,
                                // helperCount 1. The runtime wrapper of the connection point is
                                // released, and both fields are nulled so the next add_ call runs
                                // Init again.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                // Only the first match is removed; the loop never looks at the
                                // rest of the list after a removal.
                                break;
                            }
                            // The index moves forward only when nothing was removed, so no element
                            // is skipped by a shift from RemoveAt.
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a CustomAction handler with the same steps as add_onOpen: Init runs if needed,
        /// then a new helper is advised, takes its cookie and the handler, and is appended.
        /// </summary>
        public void add_CustomAction(__DocumentItem_CustomActionEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                // Every event type shares this one connection point, so handlers of different
                // types all receive their own cookies from the same source.
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_CustomActionDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Same search and teardown as remove_onOpen, but it matches on the CustomAction delegate
        /// field. Only the earliest equal registration is removed.
        /// </summary>
        public void remove_CustomAction(__DocumentItem_CustomActionEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_CustomActionDelegate != null) 
                                        && (tempSinkHelper.m_CustomActionDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                // The connection point is kept here because other helpers,
                                // possibly for other event types, are still advised on it.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Reached when this CustomAction helper was the last helper of any
                                // event type, not just the last CustomAction one.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a CustomPropertyChange handler with its own helper and cookie. The helper is
        /// appended only after Advise succeeds.
        /// </summary>
        public void add_CustomPropertyChange(__DocumentItem_CustomPropertyChangeEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_CustomPropertyChangeDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest registration whose CustomPropertyChange delegate equals the
        /// handler. If nothing matches, the loop runs to helperCount and the list stays as it was.
        /// </summary>
        public void remove_CustomPropertyChange(__DocumentItem_CustomPropertyChangeEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_CustomPropertyChangeDelegate != null) 
                                        && (tempSinkHelper.m_CustomPropertyChangeDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Releasing the connection point here is safe for later adds only
                                // because m_ConnectionPoint is nulled right after, which makes the
                                // next add_ call look it up again.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a Forward handler. The Init check and the Advise call both run inside the
        /// lock, so two threads adding at once cannot both run Init.
        /// </summary>
        public void add_Forward(__DocumentItem_ForwardEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_ForwardDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest matching Forward registration. A null m_aEventSinkHelpers, meaning
        /// no live helpers, makes this a no-op.
        /// </summary>
        public void remove_Forward(__DocumentItem_ForwardEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_ForwardDelegate != null) 
                                        && (tempSinkHelper.m_ForwardDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Releases the connection point once the list is empty. Example:
                                // one Forward helper and nothing else gives helperCount 1, so this
                                // branch runs and both fields become null.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers an onClose handler in a new helper on the shared connection point and stores
        /// its cookie for a later remove_onClose.
        /// </summary>
        public void add_onClose(__DocumentItem_onCloseEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_onCloseDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest registration whose onClose delegate equals the handler, unadvising
        /// it by its stored cookie.
        /// </summary>
        public void remove_onClose(__DocumentItem_onCloseEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_onCloseDelegate != null) 
                                        && (tempSinkHelper.m_onCloseDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // The list was one element long before the removal, so it is empty
                                // now. The connection point is released and both fields are
                                // cleared.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a PropertyChange handler. Like every add_ method, it creates a helper per call
        /// instead of reusing one helper for several events.
        /// </summary>
        public void add_PropertyChange(__DocumentItem_PropertyChangeEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_PropertyChangeDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest matching PropertyChange registration. The match looks only at this
        /// event's delegate field, so a CustomPropertyChange helper with the same handler is not
        /// affected.
        /// </summary>
        public void remove_PropertyChange(__DocumentItem_PropertyChangeEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_PropertyChangeDelegate != null) 
                                        && (tempSinkHelper.m_PropertyChangeDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Teardown after the last helper of any type; the next add_ call
                                // of any event type will run Init.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a Read handler with a new helper, a fresh cookie from Advise, and an append to
        /// the shared list.
        /// </summary>
        public void add_Read(__DocumentItem_ReadEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_ReadDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest registration whose Read delegate equals the handler. Later
        /// duplicates stay advised.
        /// </summary>
        public void remove_Read(__DocumentItem_ReadEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_ReadDelegate != null) 
                                        && (tempSinkHelper.m_ReadDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Runs only when helperCount was 1 before the removal, so no other
                                // subscription still depends on the connection point.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a Reply handler. If Init throws on a first call, nothing is advised and the
        /// fields stay null.
        /// </summary>
        public void add_Reply(__DocumentItem_ReplyEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_ReplyDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest matching Reply registration by Unadvise on its stored cookie.
        /// </summary>
        public void remove_Reply(__DocumentItem_ReplyEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_ReplyDelegate != null) 
                                        && (tempSinkHelper.m_ReplyDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Releases and clears the connection point after the single
                                // remaining helper has been removed.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a ReplyAll handler with its own helper and cookie on the shared connection
        /// point.
        /// </summary>
        public void add_ReplyAll(__DocumentItem_ReplyAllEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_ReplyAllDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest registration whose ReplyAll delegate equals the handler. A helper
        /// for Reply with the same handler is not matched, because only this field is compared.
        /// </summary>
        public void remove_ReplyAll(__DocumentItem_ReplyAllEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_ReplyAllDelegate != null) 
                                        && (tempSinkHelper.m_ReplyAllDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Both fields are cleared together, which keeps the rule that a
                                // non-null list goes with a live connection point.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a Send handler by advising a new helper and recording its cookie and delegate.
        /// </summary>
        public void add_Send(__DocumentItem_SendEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_SendDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest matching Send registration. With helpers [A, B, C] where only C
        /// matches, the loop checks indexes 0 and 1, removes index 2, and stops at the helperCount
        /// test.
        /// </summary>
        public void remove_Send(__DocumentItem_SendEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_SendDelegate != null) 
                                        && (tempSinkHelper.m_SendDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Reached only when the removed Send helper was the single entry
                                // in the list.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers an onWrite handler with its own helper. Repeated calls with the same handler
        /// each create and advise another helper.
        /// </summary>
        public void add_onWrite(__DocumentItem_onWriteEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_onWriteDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest registration whose onWrite delegate equals the handler. Unmatched
        /// handlers leave the state unchanged.
        /// </summary>
        public void remove_onWrite(__DocumentItem_onWriteEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_onWriteDelegate != null) 
                                        && (tempSinkHelper.m_onWriteDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Last helper gone, so the connection point wrapper is released
                                // and both fields are reset for a later Init.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a BeforeCheckNames handler through a newly advised helper on the shared
        /// connection point.
        /// </summary>
        public void add_BeforeCheckNames(__DocumentItem_BeforeCheckNamesEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_BeforeCheckNamesDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest matching BeforeCheckNames registration and unadvises it with its
        /// cookie.
        /// </summary>
        public void remove_BeforeCheckNames(__DocumentItem_BeforeCheckNamesEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_BeforeCheckNamesDelegate != null) 
                                        && (tempSinkHelper.m_BeforeCheckNamesDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Teardown runs only when the list held exactly one helper before
                                // the removal.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers an AttachmentAdd handler. The cookie is stored before the helper is appended,
        /// so every helper in the list can be unadvised.
        /// </summary>
        public void add_AttachmentAdd(__DocumentItem_AttachmentAddEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_AttachmentAddDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest registration whose AttachmentAdd delegate equals the handler.
        /// </summary>
        public void remove_AttachmentAdd(__DocumentItem_AttachmentAddEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_AttachmentAddDelegate != null) 
                                        && (tempSinkHelper.m_AttachmentAddDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Releases the connection point once no helper of any event type
                                // is left.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers an AttachmentRead handler with a new helper, its own cookie and an append to
        /// the list.
        /// </summary>
        public void add_AttachmentRead(__DocumentItem_AttachmentReadEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_AttachmentReadDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest matching AttachmentRead registration. A null list makes the call do
        /// nothing.
        /// </summary>
        public void remove_AttachmentRead(__DocumentItem_AttachmentReadEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_AttachmentReadDelegate != null) 
                                        && (tempSinkHelper.m_AttachmentReadDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // The removed helper was the only one, so both shared fields are
                                // cleared after the release.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a BeforeAttachmentSave handler by advising a new helper on the shared
        /// connection point.
        /// </summary>
        public void add_BeforeAttachmentSave(__DocumentItem_BeforeAttachmentSaveEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_BeforeAttachmentSaveDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest registration whose BeforeAttachmentSave delegate equals the
        /// handler.
        /// </summary>
        public void remove_BeforeAttachmentSave(__DocumentItem_BeforeAttachmentSaveEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_BeforeAttachmentSaveDelegate != null) 
                                        && (tempSinkHelper.m_BeforeAttachmentSaveDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Runs only for helperCount 1; with more helpers the loop has
                                // already stopped at the break above.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Registers a BeforeDelete handler with its own helper, cookie and list entry.
        /// </summary>
        public void add_BeforeDelete(__DocumentItem_BeforeDeleteEventHandler handler) {
            lock (this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                __DocumentItem_SinkHelper tempSinkHelper = new __DocumentItem_SinkHelper();
                int tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_BeforeDeleteDelegate = handler;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest matching BeforeDelete registration and unadvises it by cookie.
        /// </summary>
        public void remove_BeforeDelete(__DocumentItem_BeforeDeleteEventHandler handler) {
            lock (this) {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int helperIndex = 0;
                    if ((0 < helperCount)) {
                        do {
                            __DocumentItem_SinkHelper tempSinkHelper = ((__DocumentItem_SinkHelper)(m_aEventSinkHelpers[helperIndex]));
                            if (((tempSinkHelper.m_BeforeDeleteDelegate != null) 
                                        && (tempSinkHelper.m_BeforeDeleteDelegate.Equals(handler) == true))) {
                                m_aEventSinkHelpers.RemoveAt(helperIndex);
                                m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((helperCount > 1)) {
                                    break;
                                }
                                // Releases the connection point after the last helper is removed
                                // and resets both fields so a later add_ call starts again with
                                // Init.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            helperIndex = (helperIndex + 1);
                        }
                        while ((helperIndex < helperCount));
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the container; no connection point is looked up until the first add_ call.
        /// The cast throws InvalidCastException if the object does not implement
        /// IConnectionPointContainer.
        /// </summary>
        public __DocumentItem_EventProvider(object container) {
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }

        /// <summary>
        /// Runs the instance's finalization path immediately and then tells the runtime not to run
        /// it again.
        /// </summary>
        public void Dispose() {
            // Finalize is looked up on object as a non-public instance method. MethodInfo.Invoke
            // dispatches virtually, so the most-derived Finalize override for this instance is the
            // one that runs.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Suppressing finalization after the explicit call keeps the garbage collector from
            // running Finalize a second time.
            GC.SuppressFinalize(this);
        }
    }
}
