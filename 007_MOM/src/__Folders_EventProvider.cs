/*
 * Connects managed delegates to the events of a COM source through one connection point. The
 * constructor stores the source as a connection point container, and the first add_ call runs Init
 * to look up the connection point and start the helper list. Each add_ method advises a new sink
 * helper holding one delegate and records it with its cookie. Each remove_ method unadvises the
 * first helper whose delegate for that event equals the handler and releases the connection point
 * when none remain. Every add_ and remove_ method and Dispose lock on this provider, so the two
 * fields change only under that monitor.
 */
namespace MOM
{
    
    
    #pragma warning disable CS0108, CS0114
    /// <summary>
    ///__Folders_EventProvider implements simple connection point.  This is a wrapper around the complicated COM IConnectionPoint interface
    ///</summary>
    internal sealed partial class __Folders_EventProvider : MOM.__Folders_Event, System.IDisposable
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
            // The field is assigned only once FindConnectionPoint has returned. A failure surfaces
            // as an exception and leaves the provider uninitialised, so the next add_ call
            // retries.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            // This fixed identifier, built from a 16-byte array, is the only one this class
            // requests from the container.
            System.Guid tempGUID = new System.Guid(new byte[] { 17, 46, 100, 60, 68, 194, 172, 68, 136, 89, 105, 114, 206, 5, 94, 157 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tempGUID, out tempConnectionPoint);
            this.m_ConnectionPoint = tempConnectionPoint;
            // The list is recreated on every Init, so helpers from before a teardown are never
            // mixed with new ones.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        ///Register a __Folders_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_FolderAdd(MOM.__Folders_FolderAddEventHandler handler)
        {
            // Locking on this matches the lock (this) in Dispose. Monitor.Exit in the finally runs
            // on every path, including exceptions from Init or Advise.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null before the first subscription or after the last one was removed. Init then
                // fetches the connection point again.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Folders_SinkHelper tempSinkHelper = new MOM.__Folders_SinkHelper();
                int tempCookie = 0;
                // The COM source keeps the helper as its sink from here on. The returned cookie is
                // the only handle for detaching it later.
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_FolderAddDelegate = handler;
                // The helper is listed only after Advise succeeded, so every listed helper carries
                // the cookie that Unadvise needs.
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Folders_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_FolderAdd(MOM.__Folders_FolderAddEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // No list means nothing is advised, so the call returns without effect.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Folders_SinkHelper helper = ((MOM.__Folders_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Delegate.Equals matches on target and method. A null handler never
                        // matches, and helpers without a FolderAdd delegate are passed over.
                        if (((helper.m_FolderAddDelegate != null) 
                                    && helper.m_FolderAddDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Suppose two helpers are listed, one for FolderAdd and one for
                            // FolderChange. Removing the FolderAdd one sees tempCount 2 and keeps
                            // the connection point. Removing the FolderChange one later sees
                            // tempCount 1 and tears everything down.
                            if ((tempCount > 1))
                            {
                                break;
                            }
                            // Once the last helper is gone, the wrapper's count is decremented and
                            // both fields are cleared, which returns the provider to its state
                            // before Init.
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
        ///Register a __Folders_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_FolderChange(MOM.__Folders_FolderChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Folders_SinkHelper tempSinkHelper = new MOM.__Folders_SinkHelper();
                int tempCookie = 0;
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                // A helper registered here answers only to remove_FolderChange, because that
                // method compares this field.
                tempSinkHelper.m_FolderChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Folders_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_FolderChange(MOM.__Folders_FolderChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Folders_SinkHelper helper = ((MOM.__Folders_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_FolderChangeDelegate != null) 
                                    && helper.m_FolderChangeDelegate.Equals(handler)))
                        {
                            // The helper is removed from the list before Unadvise, and the loop
                            // breaks right after, so indices shifted by RemoveAt are never read.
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
        ///Register a __Folders_EventHandler on this IConnectionPoint
        ///</summary>
        public void add_FolderRemove(MOM.__Folders_FolderRemoveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                MOM.__Folders_SinkHelper tempSinkHelper = new MOM.__Folders_SinkHelper();
                int tempCookie = 0;
                this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                tempSinkHelper.m_dwCookie = tempCookie;
                // The FolderRemove handler shares the list and connection point with the other two
                // event kinds.
                tempSinkHelper.m_FolderRemoveDelegate = handler;
                this.m_aEventSinkHelpers.Add(tempSinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        ///Unregister a __Folders_EventHandler from this ConnectionPoint
        ///</summary>
        public void remove_FolderRemove(MOM.__Folders_FolderRemoveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tempCount = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < tempCount); index = (index + 1))
                    {
                        MOM.__Folders_SinkHelper helper = ((MOM.__Folders_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_FolderRemoveDelegate != null) 
                                    && helper.m_FolderRemoveDelegate.Equals(handler)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // The count covers helpers of all three event kinds, so teardown
                            // happens only when this removal empties the whole list.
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
        public __Folders_EventProvider(object source)
        {
            // The cast queries the source for IConnectionPointContainer and throws
            // InvalidCastException when the source lacks it. The lookup of the connection point
            // waits for the first add_ call.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(source));
        }
        
        /// <summary>
        ///Clean up managed and unmanaged resources
        ///</summary>
        public void Dispose()
        {
            // Uses the same monitor as the add_ and remove_ methods, so disposal never runs during
            // a registration.
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        foreach (__Folders_SinkHelper sinkHelper in m_aEventSinkHelpers)
                        {
                            // Every remaining helper is detached by its cookie before the wrapper
                            // is released. Dispose keeps the container, so a later add_ call would
                            // run Init again.
                            m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        }
                        m_aEventSinkHelpers = null;
                    }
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
