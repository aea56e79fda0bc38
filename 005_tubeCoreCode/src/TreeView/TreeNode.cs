using System.Collections;
using Microsoft.MediaCenter.UI;

namespace tubeCore.Code.TreeView
{
    /// <summary>
    /// A node of a tree view: its title (Description), its depth, its child nodes, and whether it
    /// is the tree's checked node. Checking it makes it the tree's CheckedNode.
    /// </summary>
    public class TreeNode : ModelItem
    {
        private readonly ArrayListDataSet _childNodes;
        private bool _hasChildNodes;

        public TreeNode(string title)
        {
            Description = title;
            _childNodes = new ArrayListDataSet(this);
            Checked = new BooleanChoice(this, title);
            Checked.ChosenChanged += (sender, e) =>
            {
                if (Checked.Value && TreeView != null)
                {
                    TreeView.CheckedNode = this;
                }
            };
        }

        public TreeView TreeView { get; set; }

        public int Level { get; set; }

        public BooleanChoice Checked { get; private set; }

        public IList ChildNodes
        {
            get { return _childNodes; }
        }

        public bool HasChildNodes
        {
            get { return _hasChildNodes; }
            set
            {
                if (_hasChildNodes != value)
                {
                    _hasChildNodes = value;
                    FirePropertyChanged("HasChildNodes");
                }
            }
        }

        /// <summary>
        /// Fills ChildNodes; a derived node adds its children, then calls this to announce them.
        /// </summary>
        public virtual void GetChildNodes()
        {
            FirePropertyChanged("ChildNodes");
        }
    }
}
