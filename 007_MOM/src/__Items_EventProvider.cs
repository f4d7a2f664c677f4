namespace MOM {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.Runtime.InteropServices.ComTypes;


    internal sealed partial class __Items_EventProvider : __Items_Event, System.IDisposable
    {

        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Shared by all three events; holds one sink helper per added handler. It is null until
        /// the first add and again after the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        // The private CLR ConnectionPoint. 
        private IConnectionPoint m_ConnectionPoint;

        // Initialization method.
        // Find the connection point.
        // Create ArrayList for holding event sinks.
        private void Init()
        {
            IConnectionPoint pCP = null;

            // Passed as the IID of the outgoing interface whose connection point is requested; the
            // container must expose that interface.
            Guid clsid = new Guid("AA829890-19B2-4809-9DBB-80212CC22BCB");

            m_ConnectionPointContainer.FindConnectionPoint(
                ref clsid,
                out pCP);

            m_ConnectionPoint = (IConnectionPoint)pCP;

            m_aEventSinkHelpers = new ArrayList();
        }

        // ItemAdd.

        // Add a sink to handle the event.
        public void add_ItemAdd(__Items_ItemAddEventHandler handler)
        {
            // Add and remove for all three events lock the same object, so the list and the
            // connection point change under one lock.
            System.Threading.Monitor.Enter(this);
            try
            {
                // The connection point is looked up lazily on the first add, and again after the
                // last remove has released it.
                if (m_ConnectionPoint == null) Init();

                // Create a sink helper, the object that actually
                // handles the COM events.
                __Items_SinkHelper sinkHelper = new __Items_SinkHelper();

                Int32 cookie;
                // Every handler gets its own sink helper and Advise cookie, so three handlers mean
                // three COM connections; the cookie is kept to Unadvise exactly this one later.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ItemAddDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);

            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        // Remove a sink. 
        public void remove_ItemAdd(__Items_ItemAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Walk the list of sink helpers and see if one is the
                // one we are trying to remove. If so, call Unadvise.
                if (m_aEventSinkHelpers != null)
                {
                    int numSinks = m_aEventSinkHelpers.Count;
                    int i = 0;

                    for (; i < numSinks; i++)
                    {
                        __Items_SinkHelper sink = (__Items_SinkHelper)m_aEventSinkHelpers[i];
                        // Each helper carries only one event's delegate, so the null check skips
                        // helpers created for ItemChange and ItemRemove.
                        if (sink.m_ItemAddDelegate != null && sink.m_ItemAddDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sink.m_dwCookie);

                            // numSinks was read before RemoveAt, so 1 here means the shared list
                            // is now empty for all three events. Nulling both fields makes the
                            // next add call Init again.
                            if (numSinks == 1)
                            {
                                // Release the ConnectionPoint.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Free exhausted resources.
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }

                            // Stops at the first match, so a handler added twice needs two
                            // removals. A handler never added, or a list that is already null,
                            // leaves everything unchanged.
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


        // ItemChange.

        // Add a sink to handle the event.
        public void add_ItemChange(__Items_ItemChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                // Create a sink helper, the object that actually
                // handles the COM events.
                __Items_SinkHelper sinkHelper = new __Items_SinkHelper();

                Int32 cookie;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ItemChangeDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);

            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        // Remove a sink. 
        public void remove_ItemChange(__Items_ItemChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Walk the list of sink helpers and see if one is the
                // one we are trying to remove. If so, call Unadvise.
                if (m_aEventSinkHelpers != null)
                {
                    int numSinks = m_aEventSinkHelpers.Count;
                    int i = 0;

                    for (; i < numSinks; i++)
                    {
                        __Items_SinkHelper sink = (__Items_SinkHelper)m_aEventSinkHelpers[i];
                        // Only helpers made by add_ItemChange have this delegate set.
                        if (sink.m_ItemChangeDelegate != null && sink.m_ItemChangeDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sink.m_dwCookie);

                            // The connection is released only when this removal empties the list
                            // shared with the other two events.
                            if (numSinks == 1)
                            {
                                // Release the ConnectionPoint.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Free exhausted resources.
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
                System.Threading.Monitor.Exit(this);
            }

        }


        // ItemRemove.

        // Add a sink to handle the event.
        public void add_ItemRemove(__Items_ItemRemoveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null) Init();

                // Create a sink helper, the object that actually
                // handles the COM events.
                __Items_SinkHelper sinkHelper = new __Items_SinkHelper();

                Int32 cookie;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_ItemRemoveDelegate = handler;

                m_aEventSinkHelpers.Add(sinkHelper);

            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        // Remove a sink. 
        public void remove_ItemRemove(__Items_ItemRemoveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Walk the list of sink helpers and see if one is the
                // one we are trying to remove. If so, call Unadvise.
                if (m_aEventSinkHelpers != null)
                {
                    int numSinks = m_aEventSinkHelpers.Count;
                    int i = 0;

                    for (; i < numSinks; i++)
                    {
                        __Items_SinkHelper sink = (__Items_SinkHelper)m_aEventSinkHelpers[i];
                        // Only helpers made by add_ItemRemove have this delegate set.
                        if (sink.m_ItemRemoveDelegate != null && sink.m_ItemRemoveDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(sink.m_dwCookie);

                            // The connection is released only when this removal empties the list
                            // shared with the other two events.
                            if (numSinks == 1)
                            {
                                // Release the ConnectionPoint.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                // Free exhausted resources.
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
                System.Threading.Monitor.Exit(this);
            }

        }

        public __Items_EventProvider(Object container)
        {
            // Throws InvalidCastException if the container does not implement
            // IConnectionPointContainer; no connection point is looked up until the first add.
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        public void Dispose()
        {
            // Runs the finalizer logic now; SuppressFinalize then keeps the garbage collector from
            // running it a second time.
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        foreach (__Items_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        {
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        }
                        m_aEventSinkHelpers = null;
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                }
            }
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }

    }
}
