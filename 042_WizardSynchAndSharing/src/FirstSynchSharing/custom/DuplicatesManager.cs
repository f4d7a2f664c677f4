using System.Collections.Generic;
using System.ComponentModel;
using TreeNodeTag = TalleLix.SDK.OlFolderTree.TreeNodeTag;

namespace WizardSynchAndSharing.FirstSynchSharing.custom
{
    /// <summary>
    /// Gives the duplicates page the folders the wizard is about to initialize: those of the shared
    /// static tree newly set to synchronize, or synchronized and newly set to share. Their items that
    /// are already on the server come back as duplicates on the first synchronization.
    /// </summary>
    public class DuplicatesManager : Component
    {
        public DuplicatesManager(IContainer container)
        {
            container.Add(this);
        }

        public List<TreeNodeTag> DuplicateFolders
        {
            get { return StaticOlFolderTree.TreeView.Folders; }
        }
    }
}
