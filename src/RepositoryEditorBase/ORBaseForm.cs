using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dorvevia.QTP.ORObjectView;
using ObjectManagerLib;
using IConnectionPoint = System.Runtime.InteropServices.ComTypes.IConnectionPoint;
using IConnectionPointContainer = System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;

namespace Dorvevia.QTP.RepositoryEditorBase
{
	/// <summary>
	/// Base of the object repository editor window: the tree of the object manager's test objects
	/// on one side, the selected object's name, class and properties on the other, and the
	/// commands that act on the object manager. The host hands in its object rack with SetRack.
	/// </summary>
	public class ORBaseForm : Form, _IUndoManagerEvents
	{
		protected IntPtr m_Rack = IntPtr.Zero;
		protected IObjectManager m_ObjMgr;
		protected bool m_bReadOnly;
		protected bool m_bCurrNodeIsShadow;
		/// <summary>Full path of the object shown in the properties pane.</summary>
		protected string m_PreviousSelectedItemPath = "";
		/// <summary>Set while a modal dialog of the editor is open.</summary>
		protected bool m_bIgnoreFrameEnableEvent;

		protected ORTreeControl orTreeControl;
		protected Panel TreePanel;
		protected Splitter splitter1;
		protected Panel PropsPanel;
		protected Panel TOPropsControlPanel;
		protected Label LogicalNameLabel;
		protected TextBox NameTextBox;
		protected Label Classlabel;
		protected Label MicClasslabel;
		protected Label ShadowNodeExplanationLabel;
		protected Label ObjPropsLabel;
		protected AxTestObjectPropsGridLib.AxTOPropsGridCtrl axTOPropsGridCtrl;
		protected AxCheckpointUILib.AxCheckpointUI axCheckpointUI;

		private IConnectionPoint m_UndoConnectionPoint;
		private int m_UndodwCookie;

		public ORBaseForm()
		{
			orTreeControl = new ORTreeControl();
			TreePanel = new Panel();
			splitter1 = new Splitter();
			PropsPanel = new Panel();
			TOPropsControlPanel = new Panel();
			LogicalNameLabel = new Label();
			NameTextBox = new TextBox();
			Classlabel = new Label();
			MicClasslabel = new Label();
			ShadowNodeExplanationLabel = new Label();
			ObjPropsLabel = new Label();
			axTOPropsGridCtrl = new AxTestObjectPropsGridLib.AxTOPropsGridCtrl();
			axCheckpointUI = new AxCheckpointUILib.AxCheckpointUI();

			ObjPropsLabel.Location = new Point(8, 76);
			ObjPropsLabel.Size = new Size(200, 16);
			ObjPropsLabel.Text = "Properties:";
			axCheckpointUI.Visible = false;
			TOPropsControlPanel.Controls.Add(axTOPropsGridCtrl);
			TOPropsControlPanel.Controls.Add(axCheckpointUI);
			PropsPanel.Controls.AddRange(new Control[] { TOPropsControlPanel, ShadowNodeExplanationLabel, Classlabel,
				MicClasslabel, ObjPropsLabel, LogicalNameLabel, NameTextBox });
			TreePanel.Controls.Add(orTreeControl);
			Controls.AddRange(new Control[] { TreePanel, splitter1, PropsPanel });

			orTreeControl.PostNodeSelected += new ORTreeControl.PostNodeSelectedHandler(ORTreeControl_PostNodeSelected);
			NameTextBox.KeyDown += new KeyEventHandler(NameTextBox_Commit);
			NameTextBox.Leave += new EventHandler(NameTextBox_Commit);
		}

		/// <summary>The tree, for the editor's own dialogs (find and replace).</summary>
		internal ORTreeControl TreeControl
		{
			get { return orTreeControl; }
		}

		/// <summary>The host's object rack (an IUnknown pointer), or IntPtr.Zero before a test opens.</summary>
		public void SetRack(IntPtr rack)
		{
			m_Rack = rack;
			orTreeControl.SetRack(rack);
		}

		public bool ReadOnly
		{
			get { return m_bReadOnly; }
			set
			{
				m_bReadOnly = value;
				orTreeControl.ReadOnly = value;
			}
		}

		/// <summary>Shows the selected node again, with the current read-only state.</summary>
		public void UpdateUI()
		{
			orTreeControl.RefreshSelectedNode();
		}

		#region Undo manager events

		/// <summary>Listens to the undo manager of om instead of the one listened to before.</summary>
		protected void AdviseUNDOMngrEvents(IObjectManager om)
		{
			if (m_UndodwCookie != 0)
			{
				m_UndoConnectionPoint.Unadvise(m_UndodwCookie);
				m_UndodwCookie = 0;
			}
			IConnectionPointContainer cpc = om as IConnectionPointContainer;
			if (cpc == null)
			{
				return;
			}
			Guid guidEvent = typeof(_IUndoManagerEvents).GUID;
			cpc.FindConnectionPoint(ref guidEvent, out m_UndoConnectionPoint);
			m_UndoConnectionPoint.Advise(this, out m_UndodwCookie);
		}

		public virtual void OnChangedUndoStackState(bool bStackEmpty)
		{
			UpdateUI();
		}

		public virtual void OnChangedRedoStackState(bool bStackEmpty)
		{
			UpdateUI();
		}

		protected bool canUndo()
		{
			IOleUndoManager undoManager = m_ObjMgr as IOleUndoManager;
			return !m_bReadOnly && undoManager != null && undoManager.UndoCount > 0;
		}

		protected bool canRedo()
		{
			IOleUndoManager undoManager = m_ObjMgr as IOleUndoManager;
			return !m_bReadOnly && undoManager != null && undoManager.RedoCount > 0;
		}

		#endregion

		#region Selection

		/// <summary>Shows the selected object's name, class and properties.</summary>
		protected virtual void ORTreeControl_PostNodeSelected(string ItemPath, string logicalName, bool bShadowNode)
		{
			m_bCurrNodeIsShadow = bShadowNode;
			m_PreviousSelectedItemPath = ItemPath;
			ITestObject testObject = (m_ObjMgr != null && ItemPath.Length > 0) ? m_ObjMgr.Item(ItemPath) : null;
			NameTextBox.Text = logicalName;
			MicClasslabel.Text = testObject == null ? "" : testObject.Class;
			axTOPropsGridCtrl.TestObject = testObject;
			ShadowNodeExplanationLabel.Visible = bShadowNode;
		}

		/// <summary>True when a test object (not the root) is selected.</summary>
		protected bool IsObjectSelected()
		{
			return orTreeControl.IsObjectSelected() && !orTreeControl.IsRootNodeSelected();
		}

		/// <summary>True when the selection holds only local objects of a writable editor.</summary>
		protected bool CanDelete()
		{
			return !m_bReadOnly && IsObjectSelected() && orTreeControl.AreSelectedNodesLocal();
		}

		protected bool CanCut()
		{
			return CanDelete();
		}

		protected bool CanCopy()
		{
			return IsObjectSelected() && !m_bCurrNodeIsShadow;
		}

		protected bool CanPaste()
		{
			return !m_bReadOnly && orTreeControl.HasCopiedObjects() && orTreeControl.IsObjectSelected() && !orTreeControl.IsSelectedNodeCut();
		}

		protected bool CanUpdateFromApp()
		{
			return CanDelete() && orTreeControl.ultraTree.SelectedNodes.Count == 1;
		}

		protected bool CanHighlight()
		{
			return IsObjectSelected() && orTreeControl.ultraTree.SelectedNodes.Count == 1;
		}

		/// <summary>
		/// True when a text box of the form has the focus and the shortcut is one of its own
		/// editing keys, so the command of the shortcut must not run.
		/// </summary>
		protected bool CanIgnoreShortcut(Shortcut shortcut)
		{
			// The active control of a control that holds others (the properties grid) is inside it.
			Control active = ActiveControl;
			while (active is ContainerControl)
			{
				active = ((ContainerControl)active).ActiveControl;
			}
			TextBoxBase textBox = active as TextBoxBase;
			if (textBox == null || !textBox.Focused)
			{
				return false;
			}
			switch (shortcut)
			{
				case Shortcut.CtrlZ:
				case Shortcut.CtrlY:
				case Shortcut.CtrlX:
				case Shortcut.CtrlC:
				case Shortcut.CtrlV:
				case Shortcut.Del:
					return true;
			}
			return false;
		}

		#endregion

		#region Commands

		public virtual void CopySelected()
		{
			if (CanCopy())
			{
				orTreeControl.CopySelected(false);
			}
		}

		protected void CutSelected()
		{
			if (CanCut())
			{
				orTreeControl.CopySelected(true);
			}
		}

		protected void PasteToSelected()
		{
			if (CanPaste())
			{
				orTreeControl.PasteToSelected();
			}
		}

		protected void DeleteSelected()
		{
			if (CanDelete())
			{
				orTreeControl.DeleteSelected();
			}
		}

		/// <summary>Starts editing the selected object's name in the tree.</summary>
		protected void RenameSelectedObject()
		{
			if (CanDelete() && orTreeControl.ultraTree.SelectedNodes.Count == 1)
			{
				orTreeControl.ultraTree.SelectedNode.BeginEdit();
			}
		}

		/// <summary>A name typed in the name box renames the selected object when Enter is pressed or the box is left.</summary>
		private void NameTextBox_Commit(object sender, EventArgs e)
		{
			KeyEventArgs key = e as KeyEventArgs;
			if ((key != null && key.KeyCode != Keys.Enter) || NameTextBox.ReadOnly || !CanDelete())
			{
				return;
			}
			TreeNode node = orTreeControl.ultraTree.SelectedNode;
			if (node != null && NameTextBox.Text != node.Text && !orTreeControl.RenameObject(node.Name, NameTextBox.Text))
			{
				NameTextBox.Text = node.Text;
			}
		}

		protected void Undo()
		{
			if (canUndo())
			{
				((IOleUndoManager)m_ObjMgr).UndoTo(null);
			}
		}

		protected void Redo()
		{
			if (canRedo())
			{
				((IOleUndoManager)m_ObjMgr).RedoTo(null);
			}
		}

		/// <summary>The application being tested, from the host's rack.</summary>
		private ObjectSelectionLib.IApplicationUnderTest ApplicationUnderTest()
		{
			TestObjectPropsGridLib.IObjectRack rack = (TestObjectPropsGridLib.IObjectRack)Marshal.GetObjectForIUnknown(m_Rack);
			Guid iid = typeof(ObjectSelectionLib.IApplicationUnderTest).GUID;
			return (ObjectSelectionLib.IApplicationUnderTest)rack.GetObject("ApplicationUnderTest", ref iid);
		}

		/// <summary>The selected object's counterpart in the application, or null (after telling the user) when it has none.</summary>
		private ITestObject ApplicationObjectOfSelection()
		{
			ITestObject applicationObject = ApplicationUnderTest().Find(orTreeControl.ultraTree.SelectedNode.Name) as ITestObject;
			if (applicationObject == null)
			{
				ResourceManager strings = new ResourceManager("QTRepositoryEditor.Res.Strings", typeof(ORBaseForm).Assembly);
				MessageBox.Show(this, strings.GetString("OBJECT_NOT_FOUND"), strings.GetString("IDS_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			return applicationObject;
		}

		/// <summary>
		/// Lets the user point at an application object and adds it, with the parents it needs, to
		/// the local objects. Returns whether anything was added.
		/// </summary>
		protected bool DoLearn(IntPtr hwndOwner)
		{
			orTreeControl.InLearnProcess = true;
			try
			{
				ObjectSelectionLib.IApplicationUnderTest application = ApplicationUnderTest();
				ITestObject pointed = application.PointAtObject(hwndOwner.ToInt32()) as ITestObject;
				ArrayList missing = new ArrayList();
				for (ITestObject o = pointed; o != null && m_ObjMgr.Item(o.FullPath) == null; o = application.Find(ParentPath(o)) as ITestObject)
				{
					missing.Insert(0, o);
				}
				orTreeControl.InTransaction("Add Objects", missing.Count > 1, delegate
				{
					string parentPath = null;
					foreach (ITestObject o in missing)
					{
						parentPath = AddCopy(parentPath ?? ParentPath(o), o);
					}
				});
				return missing.Count > 0;
			}
			finally
			{
				orTreeControl.InLearnProcess = false;
			}
		}

		private static string ParentPath(ITestObject o)
		{
			string step = o.Class + "(\"" + o.Name + "\")";
			return o.FullPath.Length > step.Length ? o.FullPath.Substring(0, o.FullPath.Length - step.Length - 1) : "";
		}

		/// <summary>Adds a copy of o under parentPath with a name that no sibling has; returns the copy's full path.</summary>
		private string AddCopy(string parentPath, ITestObject o)
		{
			string[] names = o.PropertyNames;
			object[] values = new object[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				values[i] = o.GetProperty(names[i]);
			}
			return m_ObjMgr.Add(parentPath, o.Class, orTreeControl.UniqueName(parentPath, o.Name), names, values).FullPath;
		}

		/// <summary>The selected object takes the property values of its application counterpart, in one undo step.</summary>
		protected void UpdateObjectFromAUT(int hwndOwner)
		{
			if (!CanUpdateFromApp())
			{
				return;
			}
			ITestObject applicationObject = ApplicationObjectOfSelection();
			if (applicationObject == null)
			{
				return;
			}
			ITestObject testObject = m_ObjMgr.Item(orTreeControl.ultraTree.SelectedNode.Name);
			orTreeControl.InTransaction("Update from Application", true, delegate
			{
				foreach (string name in applicationObject.PropertyNames)
				{
					testObject.SetProperty(name, applicationObject.GetProperty(name));
				}
			});
		}

		/// <summary>Shows the selected object's counterpart highlighted in the application.</summary>
		protected void HighlightActiveObject()
		{
			if (CanHighlight() && ApplicationObjectOfSelection() != null)
			{
				ApplicationUnderTest().Highlight(orTreeControl.ultraTree.SelectedNode.Name);
			}
		}

		protected void LaunchObjectSpyDlg(IntPtr hwndOwner)
		{
			ApplicationUnderTest().ShowSpy(hwndOwner.ToInt32());
		}

		/// <summary>Adds a web service test object that the user chooses to the local objects.</summary>
		protected void WebServicesLearnObject()
		{
			ITestObject service = ApplicationUnderTest().ChooseWebService(Handle.ToInt32()) as ITestObject;
			if (service != null && m_ObjMgr.Item(service.FullPath) == null)
			{
				AddCopy("", service);
			}
		}

		/// <summary>The selected test object, or null when none (or the root) is selected.</summary>
		protected object GetActiveObject()
		{
			return IsObjectSelected() ? m_ObjMgr.Item(orTreeControl.ultraTree.SelectedNode.Name) : null;
		}

		#endregion
	}
}
