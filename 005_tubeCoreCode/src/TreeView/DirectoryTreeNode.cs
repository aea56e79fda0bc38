using Microsoft.MediaCenter.UI;
using System;
using System.IO;

namespace tubeCore.Code.TreeView
{
    /// <summary>
    /// Tree node that represents a directory in the file system.
    /// </summary>
    public class DirectoryTreeNode : TreeNode
    {
        private string _fullPath = string.Empty;

        /// <summary>
        /// Gets or sets the full path of the directory.
        /// </summary>
        public string FullPath
        {
            get { return _fullPath; }
            set
            {
                _fullPath = value;
                // Recomputed on every assignment. A path that does not exist gives false without
                // listing anything.
                HasChildNodes = Directory.Exists(_fullPath) && Directory.GetDirectories(_fullPath).Length > 0;
            }
        }

        /// <summary>
        /// Constructs a new tree node that represents a directory.
        /// </summary>
        /// <param name="title">Caption to display for the node.</param>
        /// <param name="fullPath">Full path of the directory.</param>
        /// <param name="treeView">Tree view the node is part of.</param>
        public DirectoryTreeNode(string title, string fullPath, TreeView treeView)
            : base(title)
        {
            FullPath = fullPath;
            this.TreeView = treeView;
            // Every node subscribes to the shared tree view. A discarded node must call
            // StopWatchingCheckedNode, or it stays reachable from the tree view and keeps
            // receiving the event.
            this.TreeView.CheckedNodeChanged += new EventHandler<TreeNodeEventArgs>(TreeView_OnCheckedNodeChanged);
        }

        /// <summary>
        /// Gets the set of child nodes associated with a TreeNode.
        /// </summary>
        public override void GetChildNodes()
        {
            if (!string.IsNullOrEmpty(FullPath))
            {
                // Old children are unsubscribed recursively before the list is cleared.
                foreach (DirectoryTreeNode child in ChildNodes)
                {
                    child.StopWatchingCheckedNode();
                }
                ((ListDataSet)ChildNodes).Clear();
                // Only per-child failures are skipped; a FullPath that cannot be listed throws out
                // of this method.
                string[] directories = Directory.GetDirectories(FullPath);
                foreach (string directory in directories)
                {
                    // A subdirectory that cannot be accessed or listed is left out instead of
                    // aborting the whole listing.
                    try
                    {
                        var childNode = new DirectoryTreeNode(Path.GetFileName(directory), directory, this.TreeView);
                        childNode.Level = Level + 1;
                        childNode.TreeView = this.TreeView;
                        childNode.HasChildNodes = Directory.GetDirectories(childNode.FullPath).Length > 0;
                        ((ListDataSet)ChildNodes).Add(childNode);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        continue;
                    }
                    catch (DriveNotFoundException)
                    {
                        continue;
                    }
                    catch (IOException)
                    {
                        continue;
                    }
                }

                // If every subdirectory was skipped, the node reports no children.
                HasChildNodes = ((ListDataSet)ChildNodes).Count > 0;
            }
            
            base.GetChildNodes();
        }

        /// <summary>
        /// Gets or sets a string representation of the tree node.
        /// </summary>
        /// <returns>The full path of the directory.</returns>
        public override string ToString()
        {
            return FullPath;
        }

        /// <summary>
        /// Unsubscribes the node and its child nodes from the tree view, once they are discarded.
        /// </summary>
        private void StopWatchingCheckedNode()
        {
            // Delegates for the same method and target compare equal, so this new delegate removes
            // the one added in the constructor.
            this.TreeView.CheckedNodeChanged -= new EventHandler<TreeNodeEventArgs>(TreeView_OnCheckedNodeChanged);
            foreach (DirectoryTreeNode child in ChildNodes)
            {
                child.StopWatchingCheckedNode();
            }
        }

        private void TreeView_OnCheckedNodeChanged(object sender, TreeNodeEventArgs e)
        {
            // Keeps at most one node checked: each node unchecks itself unless it is the node
            // reported.
            Checked.Value = (e.Node == this);
        }
    }
}
