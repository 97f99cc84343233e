/*
 * Drives the repository editor form opened by OpeningTests.WithEditor and checks its tree, toolbar
 * tools, name box and properties grid against Action2's test objects. Tree renders the object tree
 * as a nested string, so each expectation is written as an edit of All, the starting shape.
 * Property edits go through the DataGridView, the only child of AxTOPropsGridCtrl. Its CellEndEdit
 * handler sets the value later through BeginInvoke, so EditProperty pumps messages before anything
 * reads the object. Undo, redo, cut, paste and read-only mode are exercised through tools and
 * keys.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dorvevia.QTP.ORObjectView;
using Dorvevia.QTP.QTRepositoryEditor;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using QTPHost;
using Xunit;

namespace QTRepositoryEditor.Tests
{
	public class EditingTests
	{
		/// <summary>
		/// Full paths in Class("Name") form joined by dots; Print is a local object of Action2,
		/// while Exit under the same window is not, as its read-only name box shows.
		/// </summary>
		private const string Orders = "Window(\"Orders\")";
		private const string Print = "Window(\"Main\").WinButton(\"Print\")";

		private static string Tree(QTRepositoryForm form)
		{
			return OpeningTests.Shape(Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.Nodes);
		}

		private static bool Enabled(QTRepositoryForm form, string tool)
		{
			return Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr").Tools[tool].SharedProps.Enabled;
		}

		/// <summary>Types value into the value cell of a row of the properties grid; returns the grid.</summary>
		private static DataGridView EditProperty(QTRepositoryForm form, int row, string value)
		{
			DataGridView grid = (DataGridView)Ui.Get<Control>(form, "axTOPropsGridCtrl").Controls[0];
			grid.CurrentCell = grid.Rows[row].Cells[1];
			grid.BeginEdit(true);
			grid.EditingControl.Text = value;
			grid.EndEdit();
			Ui.Pump(100);
			return grid;
		}

		/// <summary>
		/// Each node's text is followed by its children in braces and a semicolon; Orders holds
		/// Items and New Order, Main holds Print, Menu and Exit, and Order Details holds Customer
		/// and Quantity.
		/// </summary>
		private const string All = "Test Objects{Orders{Items;New Order;};Main{Print;Menu;Exit;};Order Details{Customer;Quantity;};};";

		[Fact]
		public void DeleteUndoAndRedoFromToolsAndKeys()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			OpeningTests.Select(form, "Window(\"Main\").WinButton(\"Exit\")");
			// Exit is not local, so it cannot be deleted.
			Assert.False(Enabled(form, "ToolDelete"));
			OpeningTests.Select(form, Print);
			Ui.ClickTool(form, "ToolDelete");
			Assert.Equal(All.Replace("Print;", ""), Tree(form));
			Assert.Null(host.Test.Find("Action2").LocalObjects.Find(Print));
			Assert.True(Enabled(form, "ToolUndo"));
			Ui.ClickTool(form, "ToolUndo");
			Assert.Equal(All, Tree(form));
			Assert.True(Enabled(form, "ToolReDo"));
			// The shortcut keys are sent with the tree focused.
			Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.Focus();
			Ui.Key(form, "ctrl+y");
			Assert.Equal(All.Replace("Print;", ""), Tree(form));
			Ui.Key(form, "ctrl+z");
			Assert.Equal(All, Tree(form));

			// Several objects deleted together undo as one step.
			UltraTree tree = Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree;
			OpeningTests.Select(form, Print);
			// Adds Items to the selection beside Print, so one Delete removes both.
			tree.SelectedNodes.Add((UltraTreeNode)tree.Nodes.Find(Orders + ".WinList(\"Items\")", true)[0]);
			Ui.ClickTool(form, "ToolDelete");
			Assert.Equal(All.Replace("Print;", "").Replace("Items;", ""), Tree(form));
			Ui.ClickTool(form, "ToolUndo");
			Assert.Equal(All, Tree(form));
			});
		}

		[Fact]
		public void RenameThroughTheNameBoxRefusesEmptyAndSiblingNames()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			List<string> messages = new List<string>();
			OpeningTests.Select(form, Orders + ".WinList(\"Items\")");
			TextBox name = Ui.Get<TextBox>(form, "NameTextBox");
			// A sibling's name and the empty name are each refused with one message, and the box
			// goes back to Items.
			foreach (string refused in new[] { "New Order", "" })
			{
				name.Text = refused;
				Ui.AnswerMessage("OK", messages);
				Ui.Call(name, "OnKeyDown", new KeyEventArgs(Keys.Enter));
				Ui.Pump(100);
				Assert.Equal("Items", name.Text);
			}
			Assert.Equal(2, messages.Count);
			name.Text = "Item List";
			Ui.Call(name, "OnKeyDown", new KeyEventArgs(Keys.Enter));
			Assert.Equal(All.Replace("{Items;", "{Item List;"), Tree(form));
			// After Enter the node is renamed in place and stays selected.
			Assert.Equal("Item List", Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.SelectedNode.Text);
			});
		}

		[Fact]
		public void RenameToolRenamesAndRefusesASiblingName()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			List<string> messages = new List<string>();
			OpeningTests.Select(form, Orders + ".WinList(\"Items\")");
			Ui.AnswerMessage("OK", messages);
			Ui.ClickTool(form, "ToolRenameObject");
			// The rename tool starts an in-place edit; ctrl+a selects the old text before the new
			// name is typed and Return commits it.
			Ui.Key(form, "ctrl+a N e w space O r d e r Return");
			Ui.Pump(100);
			// The refusal shows the object manager's own reason, and the tree is unchanged.
			Assert.Equal(new[] { "Another object under the same parent is already named 'New Order'." }, messages);
			Assert.Equal(All, Tree(form));
			Ui.ClickTool(form, "ToolRenameObject");
			Ui.Key(form, "ctrl+a L i n e s Return");
			Ui.Pump(100);
			Assert.NotNull(host.Test.Find("Action2").LocalObjects.Find(Orders + ".WinList(\"Lines\")"));
			Assert.Equal(All.Replace("{Items;", "{Lines;"), Tree(form));
			});
		}

		[Fact]
		public void CutCopyPasteAndCopyOfTheRepositoryBox()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			Assert.False(Enabled(form, "ToolPaste"));
			OpeningTests.Select(form, Orders);
			Ui.ClickTool(form, "ToolCopy");
			Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.SelectedNode = Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.Nodes[0];
			Ui.ClickTool(form, "ToolPaste");
			// Pasting at the root adds a copy of Orders with its children, named Orders_1 and
			// placed after Orders.
			Assert.Equal(All.Replace("Order Details", "Orders_1{Items;New Order;};Order Details"), Tree(form));

			OpeningTests.Select(form, Print);
			Ui.ClickTool(form, "ToolCut");
			OpeningTests.Select(form, Orders);
			Ui.ClickTool(form, "ToolPaste");
			// Cut and paste moves Print from Main to Orders, both in the tree and in Action2.
			Assert.Contains("{Orders{Items;New Order;Print;};", Tree(form));
			Assert.Contains(";Main{Menu;Exit;};", Tree(form));
			Assert.NotNull(host.Test.Find("Action2").LocalObjects.Find(Orders + ".WinButton(\"Print\")"));

			TextBox source = Ui.Get<TextBox>(form, "RepositorySourcetextBox");
			source.Focus();
			source.SelectAll();
			Ui.ClickTool(form, "ToolCopy");
			// With the repository box focused, Copy copies its selected text, not the selected
			// objects.
			Assert.Equal("Local", Clipboard.GetText());
			});
		}

		[Fact]
		public void PropertyEditsCopyToLocalAndReadOnly()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			OpeningTests.Select(form, Print);
			EditProperty(form, 1, "Print All");
			Assert.Equal("Print All", host.Test.Find("Action2").LocalObjects.Find(Print).GetProperty("text"));
			Ui.ClickTool(form, "ToolUndo");
			// Undo restores the text property's earlier value.
			Assert.Equal("Print", host.Test.Find("Action2").LocalObjects.Find(Print).GetProperty("text"));

			OpeningTests.Select(form, "Window(\"Main\").WinButton(\"Exit\")");
			Assert.True(Ui.Get<TextBox>(form, "NameTextBox").ReadOnly);
			Assert.True(Enabled(form, "CopyToLocal"));
			// CopyToLocal copies Exit together with its parent Main; the source then shows Local,
			// and Main's children are reordered to Print, Exit, Menu.
			Ui.ClickTool(form, "CopyToLocal");
			Assert.NotNull(host.Test.Find("Action2").LocalObjects.Find("Window(\"Main\")"));
			Assert.NotNull(host.Test.Find("Action2").LocalObjects.Find("Window(\"Main\").WinButton(\"Exit\")"));
			Assert.Equal("Local", Ui.Get<TextBox>(form, "RepositorySourcetextBox").Text);
			Assert.Equal(All.Replace("Print;Menu;Exit;", "Print;Exit;Menu;"), Tree(form));

			form.DoReadOnly(true);
			OpeningTests.Select(form, Print);
			foreach (string tool in new[] { "ToolDelete", "ToolCut", "ToolPaste", "ToolRenameObject", "ToolDefineNewTestObject", "CopyToLocal" })
			{
				Assert.False(Enabled(form, tool), tool);
			}
			// Even a direct call of DeleteSelected changes nothing in read-only mode.
			Ui.Call(form, "DeleteSelected");
			Assert.Equal(All.Replace("Print;Menu;Exit;", "Print;Exit;Menu;"), Tree(form));
			});
		}

		[Fact]
		public void CopyToLocalOfSharedSiblingsIsOneUndoStep()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			UltraTree tree = Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree;
			OpeningTests.Select(form, "Window(\"Order Details\").WinEdit(\"Customer\")");
			tree.SelectedNodes.Add((UltraTreeNode)tree.Nodes.Find("Window(\"Order Details\").WinEdit(\"Quantity\")", true)[0]);
			Ui.ClickTool(form, "CopyToLocal");
			ObjectManager local = host.Test.Find("Action2").LocalObjects;
			// The four objects already local come first, then the shared parent once and both
			// siblings.
			Assert.Equal(new[] { "Order Details", "Customer", "Quantity" }, local.Objects.Skip(4).Select(o => o.Name));
			Ui.ClickTool(form, "ToolUndo");
			// One undo removes all three copied objects.
			Assert.Equal(4, local.Objects.Count);
			});
		}

		[Fact]
		public void PasteIsOneUndoStepNotUnderItsCutSelfAndAfterTheCutObjectIsGone()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			UltraTree tree = Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree;
			OpeningTests.Select(form, Orders);
			Ui.ClickTool(form, "ToolCopy");
			tree.SelectedNode = tree.Nodes[0];
			Ui.ClickTool(form, "ToolPaste");
			Ui.ClickTool(form, "ToolUndo");
			Assert.Equal(All, Tree(form));

			Ui.ClickTool(form, "ToolReDo");
			OpeningTests.Select(form, "Window(\"Orders_1\")");
			Ui.ClickTool(form, "ToolCut");
			OpeningTests.Select(form, "Window(\"Orders_1\").WinList(\"Items\")");
			// A cut object cannot be pasted under its own child.
			Assert.False(Enabled(form, "ToolPaste"));

			OpeningTests.Select(form, Print);
			Ui.ClickTool(form, "ToolCut");
			Ui.ClickTool(form, "ToolDelete");
			tree.SelectedNode = tree.Nodes[0];
			Ui.ClickTool(form, "ToolPaste");
			// The cut Print can still be pasted after it was deleted, and at the root it becomes a
			// top-level WinButton.
			Assert.NotNull(host.Test.Find("Action2").LocalObjects.Find("WinButton(\"Print\")"));
			});
		}

		[Fact]
		public void UndoKeysLeaveAnEditedCellAndAReadOnlyEditorAlone()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			TestObject print = host.Test.Find("Action2").LocalObjects.Find(Print);
			OpeningTests.Select(form, Print);
			DataGridView grid = EditProperty(form, 2, "3005");
			grid.CurrentCell = grid.Rows[1].Cells[1];
			grid.BeginEdit(true);
			// While a cell is being edited, ctrl+z goes to the cell: the earlier window id edit
			// stays 3005 and the cell stays in edit mode.
			Ui.Key(form, "X ctrl+z");
			Assert.Equal("3005", print.GetProperty("window id"));
			Assert.True(grid.IsCurrentCellInEditMode);
			// CancelEdit drops the typed X, so on EndEdit the cell equals the property and the
			// handler sets nothing.
			grid.CancelEdit();
			grid.EndEdit();

			OpeningTests.Select(form, Orders + ".WinList(\"Items\")");
			Ui.ClickTool(form, "ToolDelete");
			Ui.ClickTool(form, "ToolUndo");
			form.DoReadOnly(true);
			// Read-only mode disables undo and redo and ignores ctrl+y; leaving it enables both
			// again.
			Assert.False(Enabled(form, "ToolUndo") || Enabled(form, "ToolReDo"));
			Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.Focus();
			Ui.Key(form, "ctrl+y");
			Assert.Equal(All, Tree(form));
			form.DoReadOnly(false);
			Assert.True(Enabled(form, "ToolUndo") && Enabled(form, "ToolReDo"));
			form.SetUpFromExternalFind(true);
			// After SetUpFromExternalFind(true), ctrl+z undoes nothing and Undo is disabled.
			Ui.Key(form, "ctrl+z");
			Assert.Equal("3005", print.GetProperty("window id"));
			Assert.False(Enabled(form, "ToolUndo"));
			});
		}

		[Fact]
		public void DefineNewTestObjectUnderTheSelectedObject()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			List<string> messages = new List<string>();
			OpeningTests.Select(form, Orders);
			Ui.WhenDialog(window =>
			{
				AddNewObjectForm dialog = window as AddNewObjectForm;
				if (dialog == null)
				{
					return false;
				}
				TextBox[] boxes = dialog.Controls.OfType<TextBox>().ToArray();
				boxes[0].Text = "WinEdit";
				Ui.AnswerMessage("OK", messages);
				// With a class but no name, OK shows one message and keeps the dialog open.
				Ui.ClickButton(dialog, "OK");
				Assert.True(dialog.Visible);
				boxes[1].Text = "Total";
				Ui.ClickButton(dialog, "OK");
				return true;
			});
			Ui.ClickTool(form, "ToolDefineNewTestObject");
			Assert.Single(messages);
			Assert.Equal(All.Replace("New Order;", "New Order;Total;"), Tree(form));

			// Returns true only for the add dialog once Cancel is clicked, and the tree stays
			// unchanged.
			Ui.WhenDialog(window => window is AddNewObjectForm && Ui.ClickButton(window, "Cancel"));
			Ui.ClickTool(form, "ToolDefineNewTestObject");
			Assert.Equal(All.Replace("New Order;", "New Order;Total;"), Tree(form));

			// Under a repository filter, the user is asked to show all objects.
			Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo").SelectedIndex = 2;
			UltraTree tree = Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree;
			tree.SelectedNode = tree.Nodes[0];
			Ui.WhenDialog(window =>
			{
				AddNewObjectForm dialog = window as AddNewObjectForm;
				TextBox[] boxes = dialog == null ? null : dialog.Controls.OfType<TextBox>().ToArray();
				if (boxes != null)
				{
					boxes[0].Text = "Dialog";
					boxes[1].Text = "About";
					Ui.AnswerMessage("Yes", messages);
					Ui.ClickButton(dialog, "OK");
				}
				return dialog != null;
			});
			Ui.ClickTool(form, "ToolDefineNewTestObject");
			Assert.Equal(Ui.Str("CHANGE_FILTER_AFTER_ADD_OBJECTS"), messages[1]);
			// Answering Yes to CHANGE_FILTER_AFTER_ADD_OBJECTS resets the filter to its first
			// entry, so the new object appears in the tree.
			Assert.Equal(0, Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo").SelectedIndex);
			Assert.Contains("About;", Tree(form));
			});
		}
	}
}
