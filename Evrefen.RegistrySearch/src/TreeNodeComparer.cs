using System;
using System.Collections;
using System.Windows.Forms;

namespace Evrefen.RegistrySearch
{
	/// <summary>
	/// Sorts tree nodes by their text, without regard to case; a null node sorts first.
	/// </summary>
	internal class TreeNodeComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			TreeNode a = x as TreeNode;
			TreeNode b = y as TreeNode;
			if (a == null || b == null)
			{
				return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			}
			return String.Compare(a.Text, b.Text, true);
		}
	}
}
