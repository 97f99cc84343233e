// Part of the stand-in host: the application being tested. The host's recognition engine and a
// real application are not here; this stand-in holds the application's objects (Test.xml's
// <Application> element, in the repository format) and shows them in a window of its own, where
// the user points at an object and where a highlighted object is shown selected.
using System;
using System.Windows.Forms;
using ObjectManagerLib;

namespace QTPHost
{
	public class ApplicationUnderTest : ObjectSelectionLib.IApplicationUnderTest
	{
		private readonly ObjectManager m_Objects = new ObjectManager("", true);
		private Form m_Window;

		public ApplicationUnderTest(System.Xml.XmlElement application)
		{
			if (application != null)
			{
				m_Objects.ReadObjects(application, null);
			}
		}

		public object Find(string fullPath)
		{
			return m_Objects.Find(fullPath);
		}

		/// <summary>A window listing the application's objects (of className, when given) as a tree keyed by full path.</summary>
		private Form NewWindow(string title, out TreeView tree, string className = null)
		{
			Form window = new Form();
			window.Text = title;
			window.ClientSize = new System.Drawing.Size(300, 320);
			tree = new TreeView();
			tree.SetBounds(8, 8, 284, 270);
			tree.HideSelection = false;
			foreach (TestObject o in m_Objects.Objects.FindAll(o => className == null || o.Class == className))
			{
				TreeNode[] parents = tree.Nodes.Find(o.ParentPath, true);
				(parents.Length == 0 ? tree.Nodes : parents[0].Nodes).Add(o.FullPath, o.Name);
			}
			tree.ExpandAll();
			window.Controls.Add(tree);
			return window;
		}

		public object PointAtObject(int hwndParent)
		{
			return Choose("Point at an object", null);
		}

		public object ChooseWebService(int hwndParent)
		{
			return Choose("Web Services", "WebService");
		}

		/// <summary>The spy: the object tree, and beside it the class and properties of the object pointed at.</summary>
		public void ShowSpy(int hwndParent)
		{
			TreeView tree;
			using (Form window = NewWindow("Object Spy", out tree))
			{
				ListBox details = new ListBox();
				details.SetBounds(300, 8, 240, 270);
				window.ClientSize = new System.Drawing.Size(550, 320);
				tree.AfterSelect += delegate
				{
					TestObject o = m_Objects.Find(tree.SelectedNode.Name);
					details.Items.Clear();
					details.Items.Add("Class: " + o.Class);
					foreach (System.Collections.Generic.KeyValuePair<string, string> property in o.Properties)
					{
						details.Items.Add(property.Key + " = " + property.Value);
					}
				};
				Button close = new Button();
				close.Text = "Close";
				close.DialogResult = DialogResult.Cancel;
				close.SetBounds(465, 288, 75, 23);
				window.Controls.Add(details);
				window.Controls.Add(close);
				window.CancelButton = close;
				window.ShowDialog();
			}
		}

		private object Choose(string title, string className)
		{
			TreeView tree;
			using (Form window = NewWindow(title, out tree, className))
			{
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds(136, 288, 75, 23);
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds(217, 288, 75, 23);
				window.Controls.Add(ok);
				window.Controls.Add(cancel);
				window.AcceptButton = ok;
				window.CancelButton = cancel;
				// Kept as it is chosen: closing the window may clear the tree's selection.
				string chosen = null;
				tree.AfterSelect += delegate { chosen = tree.SelectedNode == null ? null : tree.SelectedNode.Name; };
				if (window.ShowDialog() != DialogResult.OK || chosen == null)
				{
					return null;
				}
				return m_Objects.Find(chosen);
			}
		}

		public bool Highlight(string fullPath)
		{
			if (m_Objects.Find(fullPath) == null)
			{
				return false;
			}
			TreeView tree;
			if (m_Window == null || m_Window.IsDisposed)
			{
				m_Window = NewWindow("Application", out tree);
			}
			tree = (TreeView)m_Window.Controls[0];
			m_Window.Show();
			tree.SelectedNode = tree.Nodes.Find(fullPath, true)[0];
			return true;
		}

		/// <summary>The application's window, once something was highlighted in it.</summary>
		public Form Window
		{
			get { return m_Window; }
		}
	}
}
