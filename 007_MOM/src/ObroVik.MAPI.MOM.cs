/*
 * Forwards folder add, change and remove callbacks, received through the __Folders interface, to
 * whichever delegates are assigned to the public fields. Each callback checks its own delegate and
 * does nothing when it is null, so any subset of handlers may be attached.
 */
namespace MOM {
    
    
    /// <summary>
    /// __Folders_SinkHelper
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __Folders_SinkHelper : __Folders {
        /// <summary>
        /// FolderAdd
        /// </summary>
        public __Folders_FolderAddEventHandler m_FolderAddDelegate;
        
        /// <summary>
        /// FolderChange
        /// </summary>
        public __Folders_FolderChangeEventHandler m_FolderChangeDelegate;
        
        /// <summary>
        /// FolderRemove
        /// </summary>
        public __Folders_FolderRemoveEventHandler m_FolderRemoveDelegate;
        
        /// <summary>
        /// m_dwCookie
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The folder is passed by ref, so a handler that reassigns it also changes the caller's
        /// reference.
        /// </summary>
        public void FolderAdd(ref MAPIFolder a) {
            if ((this.m_FolderAddDelegate != null)) {
                this.m_FolderAddDelegate(ref a);
            }
        }
        
        public void FolderChange(ref MAPIFolder a) {
            if ((this.m_FolderChangeDelegate != null)) {
                this.m_FolderChangeDelegate(ref a);
            }
        }
        
        /// <summary>
        /// Unlike the other two callbacks, removal carries no folder argument.
        /// </summary>
        public void FolderRemove() {
            if ((this.m_FolderRemoveDelegate != null)) {
                this.m_FolderRemoveDelegate();
            }
        }
        /// <summary>
        /// Internal, so only this assembly creates the sink; all delegates start null and the
        /// cookie starts at zero.
        /// </summary>
        internal __Folders_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_FolderAddDelegate = null;
            this.m_FolderChangeDelegate = null;
            this.m_FolderRemoveDelegate = null;
        }
    }
}
