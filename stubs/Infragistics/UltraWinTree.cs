// Stand-in for the Infragistics library (namespace Infragistics.Win.UltraWinTree), built on WinForms
// controls: a TreeView with multi-selection (click selects one node, Ctrl+click adds or removes one),
// the selected nodes drawn highlighted (owner-drawn text).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public class UltraTreeNode : TreeNode
	{
		public UltraTreeNode(string key, string text) : base(text) { Name = key; }
		public object DataKey { get; set; }
	}

	// The selected nodes; nodes no longer in the tree drop out.
	public class SelectedNodesCollection
	{
		private readonly List<UltraTreeNode> nodes = new List<UltraTreeNode>();
		private readonly TreeView tree;

		internal SelectedNodesCollection(TreeView tree) { this.tree = tree; }

		public int Count { get { Prune(); return nodes.Count; } }
		public UltraTreeNode this[int index] { get { Prune(); return nodes[index]; } }

		public bool Contains(UltraTreeNode node) => nodes.Contains(node);

		public void Add(UltraTreeNode node)
		{
			if (node == null || nodes.Contains(node)) return;
			nodes.Add(node);
			tree.Invalidate();
		}

		public void Clear()
		{
			nodes.Clear();
			tree.Invalidate();
		}

		internal void Remove(UltraTreeNode node)
		{
			if (nodes.Remove(node)) tree.Invalidate();
		}

		private void Prune()
		{
			nodes.RemoveAll(n => n.TreeView != tree);
		}
	}

	public class UltraTree : TreeView
	{
		public UltraTree()
		{
			SelectedNodes = new SelectedNodesCollection(this);
			DrawMode = TreeViewDrawMode.OwnerDrawText;
		}

		public SelectedNodesCollection SelectedNodes { get; }

		// A click on the node already selected raises no AfterSelect, so it is handled here.
		protected override void OnMouseDown(MouseEventArgs e)
		{
			TreeNode node = GetNodeAt(e.Location);
			if (e.Button == MouseButtons.Left && node != null && node == SelectedNode) UpdateSelection(node, true);
			base.OnMouseDown(e);
		}

		protected override void OnDrawNode(DrawTreeNodeEventArgs e)
		{
			UltraTreeNode node = e.Node as UltraTreeNode;
			if (node == null || e.Bounds.IsEmpty || !SelectedNodes.Contains(node))
			{
				e.DrawDefault = true;
			}
			else
			{
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
				TextRenderer.DrawText(e.Graphics, node.Text, node.NodeFont ?? Font, e.Bounds, SystemColors.HighlightText,
					TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
			}
			base.OnDrawNode(e);
		}

		// SelectedNodes is brought in step before AfterSelect handlers run.
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			UpdateSelection(e.Node, e.Action == TreeViewAction.ByMouse);
			base.OnAfterSelect(e);
		}

		private void UpdateSelection(TreeNode node, bool byMouse)
		{
			UltraTreeNode ultraNode = node as UltraTreeNode;
			if (byMouse && (ModifierKeys & Keys.Control) != 0)
			{
				if (!SelectedNodes.Contains(ultraNode)) SelectedNodes.Add(ultraNode);
				else if (SelectedNodes.Count > 1) SelectedNodes.Remove(ultraNode);
			}
			else
			{
				SelectedNodes.Clear();
				SelectedNodes.Add(ultraNode);
			}
		}
	}
}
