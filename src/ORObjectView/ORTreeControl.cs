using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using ObjectManagerLib;

namespace Dorvevia.QTP.ORObjectView
{
	/// <summary>
	/// The tree of an object manager's test objects under one root node. Each node's key is the
	/// object's full path and its DataKey the object's TestObjectSkeletonEx. A filtered tree shows
	/// the objects of one repository; their parents that belong elsewhere appear as shadow nodes.
	/// </summary>
	public class ORTreeControl : UserControl
	{
		private const string ROOT_NODE_TEXT = "Test Objects";

		public delegate void PostNodeModifiedHandler(string ItemPath, string logicalName);
		public event PostNodeModifiedHandler PostNodeModified;
		public delegate void PostNodeSelectedHandler(string ItemPath, string logicalName, bool bShadowNode);
		public event PostNodeSelectedHandler PostNodeSelected;
		/// <summary>ORPath: the "LOCAL" string for a local object, a repository vpath, or "".</summary>
		public delegate void PostNodeSelectedHandlerInQTEx(bool bNodeReadOnly, string ORPath);
		public event PostNodeSelectedHandlerInQTEx PostNodeSelectedInQTEx;

		public UltraTree ultraTree;
		public FindData m_FindData;
		/// <summary>True during a group of removals, for all but the last.</summary>
		public bool m_bIsInMultipleDelete;

		private IObjectManager m_OM;
		private IntPtr m_Rack = IntPtr.Zero;
		/// <summary>null = all repositories, "" = local objects, else a repository vpath.</summary>
		private string m_FilterVPath;
		private bool m_bReadOnly;
		private bool m_bInLearnProcess;
		private ArrayList m_CopiedObjects = new ArrayList();
		private string m_LocalText;

		public ORTreeControl()
		{
			ultraTree = new UltraTree();
			ultraTree.Dock = DockStyle.Fill;
			ultraTree.HideSelection = false;
			ultraTree.AfterSelect += new TreeViewEventHandler(ultraTree_AfterSelect);
			Controls.Add(ultraTree);
			m_LocalText = new ResourceManager("QTRepositoryEditor.Res.Strings", typeof(ORTreeControl).Assembly).GetString("LOCAL");
		}

		public bool ReadOnly
		{
			get { return m_bReadOnly; }
			set { m_bReadOnly = value; }
		}

		public bool InLearnProcess
		{
			get { return m_bInLearnProcess; }
		}

		public void SetRack(IntPtr rack)
		{
			m_Rack = rack;
		}

		public void SetOMMAndOM(IObjectManager om)
		{
			m_OM = om;
		}

		/// <summary>Drops the object manager and empties the tree.</summary>
		public void ReleaseOM()
		{
			m_OM = null;
			ultraTree.SelectedNodes.Clear();
			ultraTree.Nodes.Clear();
		}

		/// <summary>Shows every object of om; bExpandAll opens every node.</summary>
		public void BuildTreeFromOM(IObjectManager om, bool bExpandAll)
		{
			m_OM = om;
			BuildTree(null);
			if (bExpandAll)
			{
				ultraTree.ExpandAll();
			}
		}

		/// <summary>Shows the objects of one repository vpath ("" = the local objects).</summary>
		public void BuildFilteredTree(string vPath)
		{
			BuildTree(vPath);
			ultraTree.ExpandAll();
		}

		private void BuildTree(string vPath)
		{
			m_FilterVPath = vPath;
			ultraTree.BeginUpdate();
			ultraTree.SelectedNodes.Clear();
			ultraTree.Nodes.Clear();
			UltraTreeNode root = new UltraTreeNode("", ROOT_NODE_TEXT);
			ultraTree.Nodes.Add(root);
			IObjectManagerEx omEx = m_OM as IObjectManagerEx;
			if (omEx != null)
			{
				// The first skeleton of each path describes its node; the shown ones are those of
				// the filtered repository.
				Hashtable known = new Hashtable();
				Hashtable shown = new Hashtable();
				ArrayList shownOrder = new ArrayList();
				IEnumTestObjectInfoEx items = null;
				omEx.EnumItemsInfoEx((int)tagEnumItemsFlags.ENUM_ALL_LEVELS, ref items);
				TestObjectSkeletonEx item = new TestObjectSkeletonEx();
				uint fetched = 0;
				items.Next(1, ref item, ref fetched);
				while (fetched == 1)
				{
					string path = FullPath(item.Parent, item.Collection, item.Name);
					if (!known.Contains(path))
					{
						known[path] = item;
					}
					if (!shown.Contains(path) && (vPath == null || item.Repository == vPath))
					{
						shown[path] = item;
						shownOrder.Add(path);
					}
					items.Next(1, ref item, ref fetched);
				}
				Hashtable nodes = new Hashtable();
				foreach (string path in shownOrder)
				{
					UltraTreeNode node = EnsureNode(path, known, nodes, root);
					node.DataKey = shown[path];
					node.Tag = null;
					node.ForeColor = ultraTree.ForeColor;
				}
			}
			ultraTree.EndUpdate();
			ultraTree.SelectedNode = root;
		}

		/// <summary>The node of path, created with its parents; a new node is a shadow node.</summary>
		private UltraTreeNode EnsureNode(string path, Hashtable known, Hashtable nodes, UltraTreeNode root)
		{
			UltraTreeNode node = (UltraTreeNode)nodes[path];
			if (node != null)
			{
				return node;
			}
			TestObjectSkeletonEx item;
			if (known.Contains(path))
			{
				item = (TestObjectSkeletonEx)known[path];
			}
			else
			{
				item = ParsePath(path);
			}
			UltraTreeNode parent = item.Parent.Length == 0 ? root : EnsureNode(item.Parent, known, nodes, root);
			node = new UltraTreeNode(path, item.Name);
			node.DataKey = item;
			node.Tag = true;
			node.ForeColor = SystemColors.GrayText;
			parent.Nodes.Add(node);
			nodes[path] = node;
			return node;
		}

		/// <summary>Full path of an object: its parent's path, a dot, and Class("Name").</summary>
		public static string FullPath(string parentPath, string className, string name)
		{
			string step = className + "(\"" + name + "\")";
			return (parentPath == null || parentPath.Length == 0) ? step : parentPath + "." + step;
		}

		/// <summary>Splits a full path into its last step's class and name and its parent's path.</summary>
		private static TestObjectSkeletonEx ParsePath(string path)
		{
			TestObjectSkeletonEx item = new TestObjectSkeletonEx();
			int quoteEnd = path.LastIndexOf("\")");
			int quoteStart = path.LastIndexOf("(\"", quoteEnd);
			int stepStart = 0;
			bool bInQuotes = false;
			for (int i = 0; i < quoteStart; i++)
			{
				if (path[i] == '"')
				{
					bInQuotes = !bInQuotes;
				}
				else if (path[i] == '.' && !bInQuotes)
				{
					stepStart = i + 1;
				}
			}
			item.Collection = path.Substring(stepStart, quoteStart - stepStart);
			item.Name = path.Substring(quoteStart + 2, quoteEnd - quoteStart - 2);
			item.Parent = stepStart == 0 ? "" : path.Substring(0, stepStart - 1);
			item.Repository = "";
			return item;
		}

		private bool IsShadow(TreeNode node)
		{
			return node.Tag is bool && (bool)node.Tag;
		}

		private void ultraTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			RefreshSelectedNode();
		}

		/// <summary>Raises the selection events for the selected node.</summary>
		public void RefreshSelectedNode()
		{
			UltraTreeNode node = ultraTree.SelectedNode as UltraTreeNode;
			if (node == null)
			{
				return;
			}
			bool bShadow = IsShadow(node);
			string orPath = "";
			bool bNodeReadOnly = true;
			string logicalName = "";
			if (node.Parent != null)
			{
				TestObjectSkeletonEx item = (TestObjectSkeletonEx)node.DataKey;
				logicalName = item.Name;
				if (!bShadow)
				{
					orPath = item.Repository.Length == 0 ? m_LocalText : item.Repository;
					bNodeReadOnly = m_bReadOnly || item.IsShared == 1;
				}
			}
			if (PostNodeSelected != null)
			{
				PostNodeSelected(node.Name, logicalName, bShadow);
			}
			if (PostNodeSelectedInQTEx != null)
			{
				PostNodeSelectedInQTEx(bNodeReadOnly, orPath);
			}
		}

		public bool IsObjectSelected()
		{
			return ultraTree.SelectedNodes.Count > 0;
		}

		public bool IsRootNodeSelected()
		{
			for (int i = 0; i < ultraTree.SelectedNodes.Count; i++)
			{
				if (ultraTree.SelectedNodes[i].Parent == null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>True when every selected node is a local object (not shared, not a shadow).</summary>
		public bool AreSelectedNodesLocal()
		{
			for (int i = 0; i < ultraTree.SelectedNodes.Count; i++)
			{
				UltraTreeNode node = ultraTree.SelectedNodes[i];
				if (node.Parent == null || IsShadow(node) || ((TestObjectSkeletonEx)node.DataKey).IsShared == 1)
				{
					return false;
				}
			}
			return ultraTree.SelectedNodes.Count > 0;
		}

		public bool HasCopiedObjects()
		{
			return m_CopiedObjects.Count > 0;
		}

		public void ResetCopyPasteMembers()
		{
			m_CopiedObjects.Clear();
		}

		/// <summary>Selects the node of a full path; false when the tree has none.</summary>
		public bool SelectNode(string fullPath)
		{
			TreeNode[] found = ultraTree.Nodes.Find(fullPath, true);
			if (found.Length == 0)
			{
				return false;
			}
			ultraTree.SelectedNode = found[0];
			return true;
		}

		/// <summary>True while a node's name is being edited; bEndEdit ends that edit (bCancel drops it).</summary>
		public bool IsInEditMode(bool bEndEdit, bool bCancel)
		{
			TreeNode node = ultraTree.SelectedNode;
			if (node == null || !node.IsEditing)
			{
				return false;
			}
			if (bEndEdit)
			{
				node.EndEdit(bCancel);
			}
			return true;
		}

		/// <summary>True when a find has been set up and the tree may be changed.</summary>
		public bool canReplace()
		{
			return m_FindData != null && !m_bReadOnly;
		}

		public void CopyToLocal()
		{
			throw new NotImplementedException();
		}

		public bool DoFind(bool bIgnoreMe, ref string errorMsg, ref bool errorIsJustWarning)
		{
			throw new NotImplementedException();
		}
	}
}
