using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace com.quasato.gui
{
    /// <summary>
    /// TreeView that keeps several selected nodes in SelectedNodes. A plain click selects only the
    /// clicked node, Ctrl+click adds or removes it, and Shift+click adds every visible node from the
    /// last clicked one to it. Selected nodes are shown highlighted.
    /// </summary>
    public class MultiSelectTreeview : TreeView
    {
        private List<TreeNode> selectedNodes = new List<TreeNode>();
        private TreeNode lastNode;

        /// <summary>
        /// The same list instance is kept while nodes are added and removed; nodes no longer in
        /// this tree (after a rebuild) drop out. Setting null gives an empty selection.
        /// </summary>
        public List<TreeNode> SelectedNodes
        {
            get
            {
                selectedNodes.RemoveAll(node => node.TreeView != this);
                return selectedNodes;
            }
            set
            {
                foreach (TreeNode node in selectedNodes)
                {
                    paintNode(node, false);
                }
                selectedNodes = value ?? new List<TreeNode>();
                foreach (TreeNode node in selectedNodes)
                {
                    paintNode(node, true);
                }
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null && (e.Button == MouseButtons.Left || !selectedNodes.Contains(e.Node)))
            {
                if ((ModifierKeys & Keys.Control) == Keys.Control)
                {
                    if (selectedNodes.Remove(e.Node))
                    {
                        paintNode(e.Node, false);
                    }
                    else
                    {
                        selectNode(e.Node);
                    }
                }
                else if ((ModifierKeys & Keys.Shift) == Keys.Shift && lastNode != null && lastNode.TreeView == this)
                {
                    TreeNode from = lastNode.Bounds.Top <= e.Node.Bounds.Top ? lastNode : e.Node;
                    TreeNode to = from == lastNode ? e.Node : lastNode;
                    for (TreeNode node = from; node != null; node = node.NextVisibleNode)
                    {
                        selectNode(node);
                        if (node == to)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    SelectedNodes = new List<TreeNode>();
                    selectNode(e.Node);
                }
                lastNode = e.Node;
            }
            base.OnNodeMouseClick(e);
        }

        private void selectNode(TreeNode node)
        {
            if (!selectedNodes.Contains(node))
            {
                selectedNodes.Add(node);
                paintNode(node, true);
            }
        }

        private void paintNode(TreeNode node, bool selected)
        {
            // Only the background: mono draws the tree's own selected node in the node's text
            // colour without a background while the tree has no focus.
            node.BackColor = selected ? SystemColors.Highlight : Color.Empty;
        }
    }
}
