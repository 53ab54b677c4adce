/*
 * Orders tree nodes by their Text, ignoring case. A null node sorts before any non-null node, and
 * two nulls count as equal.
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace Evrefen.SystemControl.Controls
{
    #region TreeNode sortieren



    public class TreeNodeComparer : IComparer<TreeNode>
    {
        public int Compare(TreeNode x, TreeNode y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null && y != null)
            {
                return -1;
            }
            else if (x != null && y == null)
            {
                return 1;
            }
            else
            {
                // With both nodes non-null, the comparison is on text alone and ignores case, so
                // "abc" and "ABC" return 0.
                return string.Compare(x.Text, y.Text, true);
            }
        }

    }

    #endregion
}
