/*
 * Keeps a back/forward navigation history of TreeView nodes, with position as the cursor.
 * AddWayPoint drops any forward entries and appends a node. Back and Forward move the cursor and
 * call Activate, which selects the node in its tree. Activate sets Enabled to false while it does
 * this, so any AddWayPoint call made during the selection is ignored.
 */
using System.Collections.Generic;

namespace DomainAdminConsole
{
    public class HistoryClass
    {
        /// <summary>
        /// Index of the current entry in nodes. It is -1 when the history is empty.
        /// </summary>
        private int position;
        private List<System.Windows.Forms.TreeNode> nodes;

        public HistoryClass() 
        {
            nodes = new List<System.Windows.Forms.TreeNode>();
            position = -1;
        }

        public int Count {
            get { return nodes.Count;  }
        }

        public bool BackAvailable { 
            get { return position > 0; }
        }

        public bool ForwardAvailable
        {
            get { return position < Count - 1; }
        }

        private bool enabled = true;
        public bool Enabled
        {
            get { return enabled;  }
            set { enabled = value; }
        }

        public void AddWayPoint(System.Windows.Forms.TreeNode node)
        {
            if (enabled)
            {
                // Discards entries after the cursor. For example, with 4 nodes and position 1,
                // indices 2 and 3 are removed before the new node is appended.
                while (Count > position + 1)
                {
                    nodes.RemoveAt(position + 1);
                }

                // A node equal to the current entry is not added again, although the forward
                // entries have already been dropped.
                if (position >= 0 && nodes[position] == node) return;
                nodes.Add(node);
                position = nodes.Count - 1;
            }

        }

        public bool Back()
        {
            bool success = false;
            // Steps past nodes that are no longer in a tree. If every earlier entry fails, the
            // loop ends with position at 0 and returns false, so the cursor has still moved.
            while (!success && BackAvailable)
            {
                position--;
                success = Activate();
            }
            return success;
        }

        public bool Forward()
        {
            bool success = false;
            while (!success && ForwardAvailable)
            {
                position++;
                success = Activate();
            }
            return success;
        }
        
        public bool Activate()
        {
            if (Count == 0) return false;

            // The previous Enabled value is saved so it can be restored on both return paths.
            bool enabled = Enabled;
            Enabled = false;

            System.Windows.Forms.TreeNode node = nodes[position];
            if (node.TreeView == null)
            {
                Enabled = enabled;
                return false;
            }
            node.TreeView.SelectedNode = nodes[position];

            Enabled = enabled;
            return true;
        }

        public void Clear()
        {
            nodes.Clear();
            // The list is empty here, so this sets position back to -1.
            position = nodes.Count - 1;
        }
    }
}
