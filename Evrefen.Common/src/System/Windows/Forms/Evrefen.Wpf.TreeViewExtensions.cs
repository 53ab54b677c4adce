/*
 * Extension methods that search a TreeNode's child nodes for the first node whose Text matches a
 * string, or for a given node, optionally descending further. The shorter overloads supply
 * defaults (current-culture comparison, no recursion) and end in the two full overloads.
 */
namespace System.Windows.Forms
{
    /// <summary/>
    public static class TreeViewExtensions
    {
        /// <summary/>
        public static TreeNode FindChildNode(this TreeNode treeNode, string nodeText)
        {
            return FindChildNode(treeNode, nodeText, StringComparison.CurrentCulture);
        }

        /// <summary/>
        public static TreeNode FindChildNode(this TreeNode treeNode, string nodeText, StringComparison comparisonType)
        {
            return FindChildNode(treeNode, nodeText, comparisonType, false);
        }

        /// <summary/>
        public static TreeNode FindChildNode(this TreeNode treeNode, string nodeText, StringComparison comparisonType, bool recursive)
        {
            // A null start node returns null instead of throwing.
            if (treeNode == null)
                return null;

            foreach (TreeNode objNode in treeNode.Nodes)
            {
                if (string.Equals(objNode.Text, nodeText, comparisonType))
                    return objNode;

                // Depth-first: a child's whole subtree is searched before its next sibling, so
                // with recursion a match deep under the first child wins over a later direct
                // child.
                if (recursive && objNode.Nodes.Count > 0)
                {
                    var objResult = FindChildNode(objNode, nodeText, comparisonType, true);

                    if (objResult != null)
                        return objResult;
                }
            }

            return null;
        }

        /// <summary/>
        public static TreeNode FindChildNode(this TreeNode treeNode, TreeNode nodeToSearch)
        {
            return FindChildNode(treeNode, nodeToSearch, false);
        }

        /// <summary/>
        public static TreeNode FindChildNode(this TreeNode treeNode, TreeNode nodeToSearch, bool recursive)
        {
            if (treeNode == null || nodeToSearch == null)
                return null;

            foreach (TreeNode objNode in treeNode.Nodes)
            {
                // The static object.Equals handles nulls and then defers to the node's own Equals.
                if (Equals(objNode, nodeToSearch))
                    return objNode;

                if (recursive && objNode.Nodes.Count > 0)
                {
                    var objResult = FindChildNode(objNode, nodeToSearch, true);

                    if (objResult != null)
                        return objResult;
                }
            }

            return null;
        }
    }
}
