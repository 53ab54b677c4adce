/*
 * Orders tree nodes alphabetically by text, ignoring case, with null nodes placed before any
 * non-null node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Evrefen.RegistryCleanUP.Controls
{
  public class TreeNodeComparer : IComparer<TreeNode>
  {
    #region IComparer<TreeNode> Members

    public int Compare(TreeNode x, TreeNode y)
    {
      if (x == null && y == null) return 0;
      if (x == null && y != null) return -1;
      if (x != null && y == null) return 1;

      // Uses the current culture, so "Keys" and "keys" compare equal (0).
      return String.Compare(x.Text, y.Text, true);
    }

    #endregion
  }
}
