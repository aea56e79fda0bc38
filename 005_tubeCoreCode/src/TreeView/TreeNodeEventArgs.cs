using System;

namespace tubeCore.Code.TreeView
{
    /// <summary>
    /// Names the node a tree view event is about, such as its newly checked node.
    /// </summary>
    public class TreeNodeEventArgs : EventArgs
    {
        public TreeNodeEventArgs(TreeNode node)
        {
            Node = node;
        }

        public TreeNode Node { get; private set; }
    }
}
