using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Dorvevia.QTP.ORObjectView;
using Dorvevia.QTP.QTRepositoryEditor;
using Infragistics.Win.UltraWinToolbars;
using QTPHost;
using Xunit;

namespace QTRepositoryEditor.Tests
{
	public class OpeningTests
	{
		/// <summary>The tree as text: each node's text with its children in braces.</summary>
		internal static string Shape(TreeNodeCollection nodes)
		{
			StringBuilder text = new StringBuilder();
			foreach (TreeNode node in nodes)
			{
				text.Append(node.Text);
				if (node.Nodes.Count > 0)
				{
					text.Append("{").Append(Shape(node.Nodes)).Append("}");
				}
				text.Append(";");
			}
			return text.ToString();
		}

		/// <summary>
		/// Display texts in list order, so positions match SelectedIndex.
		/// </summary>
		internal static string[] FilterItems(QTRepositoryForm form)
		{
			ComboBoxTool filter = Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo");
			return Enumerable.Range(0, filter.ValueList.ValueListItems.Count)
				.Select(i => filter.ValueList.ValueListItems[i].DisplayText).ToArray();
		}

		internal static QTRepositoryForm Open(out Host host, string initialAction = null)
		{
			// A new settings folder and a fresh copy of the sample test mean one test's changes do
			// not carry into the next.
			Ui.NewSettingsFolder();
			host = Host.Load(Ui.CopySampleTest());
			QTRepositoryForm form = Program.OpenEditor(host, initialAction);
			form.Show();
			// Lets the editor finish loading before tests inspect it.
			Ui.Pump(300);
			return form;
		}

		/// <summary>Runs test on the editor opened on a copy of the sample test, and closes it.</summary>
		internal static void WithEditor(System.Action<QTRepositoryForm, Host> test, string initialAction = null)
		{
			Ui.Run(() =>
			{
				Host host;
				QTRepositoryForm form = Open(out host, initialAction);
				try
				{
					test(form, host);
				}
				finally
				{
					// Closes the form even when an assertion fails, so no form is left open.
					form.Close();
				}
			});
		}

		internal static void Select(QTRepositoryForm form, string fullPath)
		{
			// Fails the test if the path is not in the tree; the pump lets the detail pane follow
			// the selection.
			Assert.True(Ui.Get<ORTreeControl>(form, "orTreeControl").SelectNode(fullPath));
			Ui.Pump(50);
		}

		[Fact]
		public void OpeningShowsActionsFiltersTreeAndSelectedObject()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			ComboBox actions = Ui.Get<ComboBox>(form, "ActionCombo");
			Assert.Equal(new[] { "Action1", "Action2", "Action3" }, actions.Items.Cast<string>());
			Assert.Equal("Action2", actions.SelectedItem);
			Assert.Equal(new[] { "All Objects", "Local Objects", "Common.tsr", "Orders.tsr" }, FilterItems(form));
			Assert.Equal(0, Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo").SelectedIndex);
			TreeView tree = Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree;
			Assert.Equal("Test Objects{Orders{Items;New Order;};Main{Print;Menu;Exit;};Order Details{Customer;Quantity;};};",
				Shape(tree.Nodes));

			RootToolsCollection tools = Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr").Tools;
			Assert.False(tools["ToolDelete"].SharedProps.Enabled);
			// Nothing is selected yet, so Delete is off.
			Assert.False(tools["ToolUndo"].SharedProps.Enabled);
			Assert.True(tools["ToolAddObjects"].SharedProps.Enabled);

			Select(form, "Window(\"Main\").WinButton(\"Print\")");
			Assert.Equal("Print", Ui.Get<TextBox>(form, "NameTextBox").Text);
			Assert.Equal("WinButton", Ui.Get<Label>(form, "MicClasslabel").Text);
			Assert.Equal("Local", Ui.Get<TextBox>(form, "RepositorySourcetextBox").Text);
			DataGridView grid = (DataGridView)Ui.Get<Control>(form, "axTOPropsGridCtrl").Controls[0];
			Assert.Equal("text", grid.Rows[1].Cells[0].Value);
			Assert.Equal("Print", grid.Rows[1].Cells[1].Value);
			Assert.True(tools["ToolDelete"].SharedProps.Enabled);

			Select(form, "Window(\"Main\").WinButton(\"Exit\")");
			// Exit comes from Common.tsr, so the source box shows its file path and Delete stays
			// off.
			Assert.Equal(Path.Combine(host.TestFolder, "Common.tsr"), Ui.Get<TextBox>(form, "RepositorySourcetextBox").Text);
			Assert.False(tools["ToolDelete"].SharedProps.Enabled);
			});
		}

		[Fact]
		public void InitialActionIsSelectedAndExternalActionIsReadOnly()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			Assert.Equal("Action3", Ui.Get<ComboBox>(form, "ActionCombo").SelectedItem);
			// Action3 is external: only the two fixed filters are listed, and the editor is
			// read-only.
			Assert.Equal(new[] { "All Objects", "Local Objects" }, FilterItems(form));
			Assert.EndsWith(Ui.Str("READ_ONLY"), form.Text);
			Select(form, "Window(\"Reports\").WinButton(\"Close\")");
			RootToolsCollection tools = Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr").Tools;
			Assert.False(tools["ToolDelete"].SharedProps.Enabled);
			Assert.False(tools["ToolAddObjects"].SharedProps.Enabled);
			}, "Action3");
		}
	}
}
