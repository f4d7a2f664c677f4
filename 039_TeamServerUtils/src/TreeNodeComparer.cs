using System;
using System.Collections;
using System.Windows.Forms;

namespace TeamServer.Utils
{
	/// <summary>
	/// Implements comparison of the Text member of TreeNodes.
	/// </summary>
	public class TreeNodeComparer : System.Collections.IComparer
	{
		public int Compare(Object x, Object y)
		{
			TreeNode nodeX = x as TreeNode;
			TreeNode nodeY = y as TreeNode;
			// Items that are not TreeNodes become null and throw here; the comparison is a
			// culture-aware text compare.
			return String.Compare(nodeX.Text, nodeY.Text);
		}
	}
}
