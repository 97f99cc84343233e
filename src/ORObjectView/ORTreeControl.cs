using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using ObjectManagerLib;
using IConnectionPoint = System.Runtime.InteropServices.ComTypes.IConnectionPoint;
using IConnectionPointContainer = System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;

namespace Dorvevia.QTP.ORObjectView
{
	/// <summary>
	/// The tree of an object manager's test objects under one root node. Each node's key is the
	/// object's full path and its DataKey the object's TestObjectSkeletonEx. A filtered tree shows
	/// the objects of one repository; their parents that belong elsewhere appear as shadow nodes.
	/// The tree follows every change of the object manager (it listens to its undo manager) and
	/// makes the changes that the editor's commands ask for.
	/// </summary>
	public class ORTreeControl : UserControl, _IUndoManagerEvents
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
		/// <summary>The copied objects (CopiedObject), with the paths to remove when they were cut.</summary>
		private ArrayList m_CopiedObjects = new ArrayList();
		private ArrayList m_CutPaths = new ArrayList();
		private string m_LocalText;
		private IConnectionPoint m_UndoConnectionPoint;
		private int m_UndodwCookie;

		/// <summary>A copied object: its class, name, properties and children.</summary>
		private class CopiedObject
		{
			public string Class;
			public string Name;
			public string[] PropertyNames;
			public object[] Values;
			public ArrayList Children = new ArrayList();
		}

		public ORTreeControl()
		{
			ultraTree = new UltraTree();
			ultraTree.Dock = DockStyle.Fill;
			ultraTree.HideSelection = false;
			ultraTree.AfterSelect += new TreeViewEventHandler(ultraTree_AfterSelect);
			ultraTree.LabelEdit = true;
			ultraTree.BeforeLabelEdit += new NodeLabelEditEventHandler(ultraTree_BeforeLabelEdit);
			ultraTree.AfterLabelEdit += new NodeLabelEditEventHandler(ultraTree_AfterLabelEdit);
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
			internal set { m_bInLearnProcess = value; }
		}

		public void SetRack(IntPtr rack)
		{
			m_Rack = rack;
		}

		public void SetOMMAndOM(IObjectManager om)
		{
			if (om == m_OM)
			{
				return;
			}
			AdviseChanges(null);
			m_OM = om;
			AdviseChanges(om);
		}

		/// <summary>Listens to the changes of om (none for null) instead of those listened to before.</summary>
		private void AdviseChanges(IObjectManager om)
		{
			if (m_UndodwCookie != 0)
			{
				m_UndoConnectionPoint.Unadvise(m_UndodwCookie);
				m_UndodwCookie = 0;
			}
			IConnectionPointContainer cpc = om as IConnectionPointContainer;
			if (cpc != null)
			{
				Guid guidEvent = typeof(_IUndoManagerEvents).GUID;
				cpc.FindConnectionPoint(ref guidEvent, out m_UndoConnectionPoint);
				m_UndoConnectionPoint.Advise(this, out m_UndodwCookie);
			}
		}

		/// <summary>Each change of the object manager moves its undo stack: the tree is built again.</summary>
		public void OnChangedUndoStackState(bool bStackEmpty)
		{
			if (!m_bIsInMultipleDelete && m_OM != null)
			{
				Rebuild();
			}
		}

		public void OnChangedRedoStackState(bool bStackEmpty)
		{
		}

		/// <summary>Builds the tree again with the same filter, keeping the selected object selected.</summary>
		public void Rebuild()
		{
			UltraTreeNode selected = ultraTree.SelectedNode as UltraTreeNode;
			string path = selected == null ? "" : selected.Name;
			BuildFilteredTree(m_FilterVPath);
			while (path.Length > 0 && !SelectNode(path))
			{
				path = ParsePath(path).Parent;
			}
			if (PostNodeModified != null)
			{
				PostNodeModified(path, selected == null ? "" : selected.Text);
			}
		}

		/// <summary>Drops the object manager and empties the tree.</summary>
		public void ReleaseOM()
		{
			SetOMMAndOM(null);
			ultraTree.SelectedNodes.Clear();
			ultraTree.Nodes.Clear();
		}

		/// <summary>Shows every object of om; bExpandAll opens every node.</summary>
		public void BuildTreeFromOM(IObjectManager om, bool bExpandAll)
		{
			SetOMMAndOM(om);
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
			m_CutPaths.Clear();
		}

		/// <summary>True when the selected node is a cut object or lies under one: the cut objects cannot be pasted there.</summary>
		public bool IsSelectedNodeCut()
		{
			TreeNode node = ultraTree.SelectedNode;
			while (node != null && !m_CutPaths.Contains(node.Name))
			{
				node = node.Parent;
			}
			return node != null;
		}

		/// <summary>The selected nodes, without those under another selected node.</summary>
		private ArrayList SelectedTopNodes()
		{
			ArrayList nodes = new ArrayList();
			for (int i = 0; i < ultraTree.SelectedNodes.Count; i++)
			{
				TreeNode node = ultraTree.SelectedNodes[i];
				TreeNode parent = node.Parent;
				while (parent != null && !ultraTree.SelectedNodes.Contains((UltraTreeNode)parent))
				{
					parent = parent.Parent;
				}
				if (parent == null && node.Parent != null)
				{
					nodes.Add(node);
				}
			}
			return nodes;
		}

		/// <summary>Runs change in one undo transaction when it makes several changes.</summary>
		internal void InTransaction(string description, bool bSeveral, MethodInvoker change)
		{
			IObjectManagerEx omEx = (IObjectManagerEx)m_OM;
			OMUndoTransaction transaction = null;
			if (bSeveral)
			{
				omEx.OpenUndoTransaction(ref transaction, description);
			}
			bool bSuccess = false;
			try
			{
				change();
				bSuccess = true;
			}
			finally
			{
				if (transaction != null)
				{
					((IOleUndoManager)m_OM).Close(transaction, bSuccess ? 1 : 0);
				}
			}
		}

		/// <summary>Removes the selected objects, with their children, from the object manager.</summary>
		public void DeleteSelected()
		{
			ArrayList nodes = SelectedTopNodes();
			InTransaction("Delete", nodes.Count > 1, delegate
			{
				foreach (TreeNode node in nodes)
				{
					m_OM.Remove(node.Name, null);
				}
			});
		}

		/// <summary>Keeps the selected objects with their children; bCut removes them when they are pasted.</summary>
		public void CopySelected(bool bCut)
		{
			ResetCopyPasteMembers();
			foreach (TreeNode node in SelectedTopNodes())
			{
				m_CopiedObjects.Add(Copy(node));
				if (bCut)
				{
					m_CutPaths.Add(node.Name);
				}
			}
		}

		private CopiedObject Copy(TreeNode node)
		{
			ITestObject testObject = m_OM.Item(node.Name);
			CopiedObject copy = new CopiedObject();
			copy.Class = testObject.Class;
			copy.Name = testObject.Name;
			copy.PropertyNames = testObject.PropertyNames;
			copy.Values = new object[copy.PropertyNames.Length];
			for (int i = 0; i < copy.Values.Length; i++)
			{
				copy.Values[i] = testObject.GetProperty(copy.PropertyNames[i]);
			}
			foreach (TreeNode child in node.Nodes)
			{
				copy.Children.Add(Copy(child));
			}
			return copy;
		}

		/// <summary>Adds copies of the copied objects under the selected node, each under a name no sibling has.</summary>
		public void PasteToSelected()
		{
			TreeNode target = ultraTree.SelectedNode;
			if (target == null || m_CopiedObjects.Count == 0)
			{
				return;
			}
			ArrayList copies = new ArrayList(m_CopiedObjects);
			ArrayList cutPaths = new ArrayList(m_CutPaths);
			InTransaction("Paste", true, delegate
			{
				foreach (string path in cutPaths)
				{
					if (m_OM.Item(path) != null)
					{
						m_OM.Remove(path, null);
					}
				}
				foreach (CopiedObject copy in copies)
				{
					Paste(copy, target.Name, target);
				}
			});
			if (cutPaths.Count > 0)
			{
				ResetCopyPasteMembers();
			}
		}

		private void Paste(CopiedObject copy, string parentPath, TreeNode parent)
		{
			string name = parent == null ? copy.Name : UniqueName(parentPath, copy.Name);
			ITestObject added = m_OM.Add(parentPath, copy.Class, name, copy.PropertyNames, copy.Values);
			foreach (CopiedObject child in copy.Children)
			{
				Paste(child, added.FullPath, null);
			}
		}

		/// <summary>name, or else name_1, name_2 ...: the first name that no object under parentPath has.</summary>
		internal string UniqueName(string parentPath, string name)
		{
			ArrayList taken = new ArrayList();
			IEnumTestObjectInfoEx items = null;
			((IObjectManagerEx)m_OM).EnumItemsInfoEx((int)tagEnumItemsFlags.ENUM_ALL_LEVELS, ref items);
			TestObjectSkeletonEx item = new TestObjectSkeletonEx();
			uint fetched = 0;
			items.Next(1, ref item, ref fetched);
			while (fetched == 1)
			{
				if (item.Parent == parentPath)
				{
					taken.Add(item.Name);
				}
				items.Next(1, ref item, ref fetched);
			}
			string unique = name;
			for (int n = 1; taken.Contains(unique); n++)
			{
				unique = name + "_" + n;
			}
			return unique;
		}

		private void ultraTree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			e.CancelEdit = m_bReadOnly || e.Node.Parent == null || IsShadow(e.Node) || ((TestObjectSkeletonEx)((UltraTreeNode)e.Node).DataKey).IsShared == 1;
		}

		private void ultraTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (e.Label == null)
			{
				return;
			}
			e.CancelEdit = true;
			string path = e.Node.Name;
			string name = e.Label;
			BeginInvoke((MethodInvoker)delegate { RenameObject(path, name); });
		}

		/// <summary>Renames an object through the object manager; a refused name is explained to the user.</summary>
		public bool RenameObject(string fullPath, string newName)
		{
			try
			{
				m_OM.Rename(fullPath, newName);
				TestObjectSkeletonEx item = ParsePath(fullPath);
				SelectNode(FullPath(item.Parent, item.Collection, newName));
				return true;
			}
			catch (Exception e)
			{
				MessageBox.Show(this, e.Message, ParentForm == null ? "" : ParentForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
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

		/// <summary>Copies the selected shared objects, with the parents they need and their children, into the local objects.</summary>
		public void CopyToLocal()
		{
			ArrayList nodes = SelectedTopNodes();
			// The nodes are not refreshed inside the transaction: each parent is copied once.
			Hashtable copiedParents = new Hashtable();
			InTransaction("Copy to Local", true, delegate
			{
				foreach (TreeNode node in nodes)
				{
					ArrayList parents = new ArrayList();
					for (TreeNode parent = node.Parent; parent.Parent != null && !copiedParents.Contains(parent); parent = parent.Parent)
					{
						parents.Insert(0, parent);
						copiedParents[parent] = true;
					}
					foreach (TreeNode parent in parents)
					{
						AddLocal(parent, false);
					}
					AddLocal(node, true);
				}
			});
		}

		/// <summary>Adds a local copy of a node's object when it is not local, and of its children with bChildren.</summary>
		private void AddLocal(TreeNode node, bool bChildren)
		{
			TestObjectSkeletonEx item = (TestObjectSkeletonEx)((UltraTreeNode)node).DataKey;
			if (item.IsShared == 1 || IsShadow(node))
			{
				CopiedObject copy = Copy(node);
				m_OM.Add(item.Parent, copy.Class, copy.Name, copy.PropertyNames, copy.Values);
			}
			if (bChildren)
			{
				foreach (TreeNode child in node.Nodes)
				{
					AddLocal(child, true);
				}
			}
		}

		/// <summary>
		/// Selects the next node (after the selected one with bIgnoreMe, else from it), wrapping
		/// around, whose object matches m_FindData; false, with a warning in errorMsg, when none does.
		/// </summary>
		public bool DoFind(bool bIgnoreMe, ref string errorMsg, ref bool errorIsJustWarning)
		{
			ArrayList nodes = new ArrayList();
			AddNodes(ultraTree.Nodes, nodes);
			int start = Math.Max(0, nodes.IndexOf(ultraTree.SelectedNode) + (bIgnoreMe ? 1 : 0));
			for (int i = 0; i < nodes.Count; i++)
			{
				UltraTreeNode node = (UltraTreeNode)nodes[(start + i) % nodes.Count];
				if (Matches(node))
				{
					ultraTree.SelectedNode = node;
					return true;
				}
			}
			errorMsg = new ResourceManager("QTRepositoryEditor.Res.Strings", typeof(ORTreeControl).Assembly).GetString("FIND_NO_MATCH");
			errorIsJustWarning = true;
			return false;
		}

		/// <summary>
		/// Replaces, through the object manager, the matched property value (or, without a property
		/// criterion, the matched part of the logical name) of the selected node, or of every
		/// writable matching node with bAll, in one undo step. Returns how many objects changed.
		/// </summary>
		public int DoReplace(string replaceWith, bool bAll)
		{
			ArrayList nodes = new ArrayList();
			AddNodes(ultraTree.Nodes, nodes);
			ArrayList targets = new ArrayList();
			foreach (UltraTreeNode node in nodes)
			{
				if ((bAll || node == ultraTree.SelectedNode) && Matches(node) && !m_bReadOnly && !IsShadow(node)
					&& ((TestObjectSkeletonEx)node.DataKey).IsShared == 0)
				{
					targets.Add(node.Name);
				}
			}
			FindData find = m_FindData;
			InTransaction("Replace", targets.Count > 1, delegate
			{
				// Renames change the paths below, so the deepest objects go first.
				for (int i = targets.Count - 1; i >= 0; i--)
				{
					ITestObject testObject = m_OM.Item((string)targets[i]);
					if (IsEmpty(find.m_sFindPropName) && IsEmpty(find.m_sFindPropValue))
					{
						// With no logical name to find, no part of the name is matched.
						if (!IsEmpty(find.m_sFindLogicalName))
						{
							m_OM.Rename(testObject.FullPath, Pattern(find.m_sFindLogicalName).Replace(testObject.Name, replaceWith));
						}
					}
					else
					{
						foreach (string name in testObject.PropertyNames)
						{
							string value = Convert.ToString(testObject.GetProperty(name));
							if ((IsEmpty(find.m_sFindPropName) || name == find.m_sFindPropName) && TextMatches(value, find.m_sFindPropValue))
							{
								testObject.SetProperty(name, IsEmpty(find.m_sFindPropValue) ? replaceWith : Pattern(find.m_sFindPropValue).Replace(value, replaceWith));
							}
						}
					}
				}
			});
			return targets.Count;
		}

		private static void AddNodes(TreeNodeCollection nodes, ArrayList list)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Parent != null)
				{
					list.Add(node);
				}
				AddNodes(node.Nodes, list);
			}
		}

		private static bool IsEmpty(string text)
		{
			return text == null || text.Length == 0;
		}

		/// <summary>A node matches when its object meets every criterion given.</summary>
		private bool Matches(UltraTreeNode node)
		{
			FindData find = m_FindData;
			if (find == null || IsShadow(node))
			{
				return false;
			}
			TestObjectSkeletonEx item = (TestObjectSkeletonEx)node.DataKey;
			if (!TextMatches(item.Name, find.m_sFindLogicalName)
				|| (find.m_FindMicClassArr != null && find.m_FindMicClassArr.Count > 0 && !find.m_FindMicClassArr.Contains(item.Collection)))
			{
				return false;
			}
			if (IsEmpty(find.m_sFindPropName) && IsEmpty(find.m_sFindPropValue))
			{
				return true;
			}
			ITestObject testObject = m_OM.Item(node.Name);
			foreach (string name in testObject.PropertyNames)
			{
				if ((IsEmpty(find.m_sFindPropName) || name == find.m_sFindPropName)
					&& TextMatches(Convert.ToString(testObject.GetProperty(name)), find.m_sFindPropValue))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>An empty pattern matches everything; else the pattern is found in text (as a whole word with m_bMatchWholeWord).</summary>
		private bool TextMatches(string text, string pattern)
		{
			return IsEmpty(pattern) || Pattern(pattern).IsMatch(text);
		}

		private System.Text.RegularExpressions.Regex Pattern(string pattern)
		{
			string expression = System.Text.RegularExpressions.Regex.Escape(pattern);
			if (m_FindData.m_bMatchWholeWord)
			{
				expression = @"(?<!\w)" + expression + @"(?!\w)";
			}
			return new System.Text.RegularExpressions.Regex(expression,
				m_FindData.m_bMatchCase ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}
	}
}
