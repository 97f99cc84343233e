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

		private static Button AddButton(Form window, string text, DialogResult result, int x)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			button.SetBounds(x, 288, 75, 23);
			window.Controls.Add(button);
			return button;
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
				window.Controls.Add(details);
				window.CancelButton = AddButton(window, "Close", DialogResult.Cancel, 465);
				window.ShowDialog();
			}
		}

		private object Choose(string title, string className)
		{
			TreeView tree;
			using (Form window = NewWindow(title, out tree, className))
			{
				window.AcceptButton = AddButton(window, "OK", DialogResult.OK, 136);
				window.CancelButton = AddButton(window, "Cancel", DialogResult.Cancel, 217);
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
