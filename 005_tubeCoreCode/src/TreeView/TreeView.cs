/*
 * Tracks which of a tree's top-level nodes is checked, defaulting to the first child. A change
 * raises both a property notice and CheckedNodeChanged.
 */
using Microsoft.MediaCenter.UI;

namespace tubeCore.Code.TreeView
{
    public class TreeView : ModelItem
    {
        public event System.EventHandler<TreeNodeEventArgs> CheckedNodeChanged;

        private TreeNode _checkedNode;

        public TreeNode CheckedNode
        {
            get
            {
                // Until a node is set, reads fall back to the first child and store it. If that
                // child is not a TreeNode, the result is null.
                if (_checkedNode == null 
                    && ChildNodes.Count > 0)
                {
                    _checkedNode = ChildNodes[0] as TreeNode;
                }
                return _checkedNode;
            }
            set
            {
                if (_checkedNode != value)
                {
                    _checkedNode = value;
                    FirePropertyChanged("CheckedNode");
                    if (CheckedNodeChanged != null)
                    {
                        // Reads CheckedNode back through the getter, so setting it to null on a
                        // non-empty tree reports ChildNodes[0] as the new node.
                        TreeNodeEventArgs eventArgs = new TreeNodeEventArgs(CheckedNode);
                        CheckedNodeChanged(this, eventArgs);
                    }
                }
            }
        }

        public ArrayListDataSet ChildNodes
        {
            get
            {
                return _childNodes;
            }
            set
            {
                _childNodes = value;
            }
        }

        private ArrayListDataSet _childNodes = new ArrayListDataSet();

    }
}
