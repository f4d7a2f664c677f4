/*
 * Connects .NET handlers to a COM source's OptionsPagesAdd event through a connection point. The
 * constructor only stores the source as a connection point container. The first add calls Init,
 * which finds the connection point and creates the helper list. Each add advises a new sink helper
 * holding the handler and its cookie; remove unadvises the first matching helper and releases the
 * connection point once none remain. Dispose unadvises every helper, and all of these steps run
 * under a lock on this instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using Redemption;
using VBA;


namespace MOM
{
    internal sealed partial class __NameSpace_EventProvider : __NameSpace_Event, IDisposable
    {
        /// <summary>
        /// Set by the constructor and read only by Init to look up the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One sink helper per added handler; null before the first add, and again after the last
        /// remove or Dispose.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not yet found or already released; add checks this to decide whether Init
        /// must run.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        public void add_OptionsPagesAdd(__NameSpace_OptionsPagesAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                int cookie;
                __NameSpace_SinkHelper helper = new __NameSpace_SinkHelper();

                // Advise registers the helper as an event sink and returns the cookie that
                // Unadvise later needs to detach it.
                m_ConnectionPoint.Advise(helper, out cookie);

                helper.m_dwCookie = cookie;
                helper.m_OptionsPagesAddDelegate = handler;
                m_aEventSinkHelpers.Add(helper);

            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
       }

        public void remove_OptionsPagesAdd(__NameSpace_OptionsPagesAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int nSinks = m_aEventSinkHelpers.Count;
                    int nIndex = 0;

                    // Only the first helper whose delegate equals the handler is removed, so a
                    // handler added twice must also be removed twice.
                    for (nIndex = 0; nIndex < nSinks; nIndex++)
                    {
                        __NameSpace_SinkHelper s = 
                            (__NameSpace_SinkHelper)m_aEventSinkHelpers[nIndex];
                        if (s.m_OptionsPagesAddDelegate != null && 
                            s.m_OptionsPagesAddDelegate.Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(nIndex);
                            m_ConnectionPoint.Unadvise(s.m_dwCookie);
                            // nSinks was read before RemoveAt, so 1 means the list is now empty;
                            // the fields are reset so the next add runs Init again.
                            if (nSinks <= 1)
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
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        public __NameSpace_EventProvider(object objSource)
        {
            m_ConnectionPointContainer =
                (IConnectionPointContainer)objSource;
        }

        private void Init()
        {
            IConnectionPoint aCP = null;

            // Interface id of the event interface whose connection point is requested.
            Guid aGuid = new Guid(new byte[]{
                                        0x3D, 0xAA, 0x02, 0x33, 
                                        0xDE, 0x8D, 0x21, 0x4D, 
                                        0xB9, 0x05, 0x14, 0x99, 
                                        0x5D, 0x65, 0x7B, 0x9C,
            });
            m_ConnectionPointContainer.FindConnectionPoint(ref aGuid, out aCP);

            m_ConnectionPoint = (IConnectionPoint)aCP;

            m_aEventSinkHelpers = new ArrayList();
        }

        public void Dispose()
        {
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // Each remaining sink is unadvised before the connection point itself is
                        // released.
                        foreach (__NameSpace_SinkHelper sinkHelper in m_aEventSinkHelpers)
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
