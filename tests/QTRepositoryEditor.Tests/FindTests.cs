/*
 * Tests find and replace, both through the modeless FindReplace dialog held in the form's
 * m_findDlg member and through the public Find method. The dialog tests fill its text boxes in
 * control order with Fill and press buttons by caption, then read the selected tree node's name to
 * see where the search stopped. The replace test checks the changed properties in Action2's local
 * objects and that Undo restores them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dorvevia.QTP.ORObjectView;
using Dorvevia.QTP.QTRepositoryEditor;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace QTRepositoryEditor.Tests
{
	public class FindTests
	{
		/// <summary>
		/// The selected node's name is the object's full description path, as in
		/// Window("Main").WinButton("Exit").
		/// </summary>
		private static string Selected(QTRepositoryForm form)
		{
			return Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.SelectedNode.Name;
		}

		/// <summary>
		/// Fills the text boxes in the order Controls lists them; the tests pass name, class,
		/// property, value, then replacement, and any boxes past the given texts keep their text.
		/// </summary>
		private static void Fill(FindReplace dialog, params string[] texts)
		{
			TextBox[] boxes = dialog.Controls.OfType<TextBox>().ToArray();
			for (int i = 0; i < texts.Length; i++)
			{
				boxes[i].Text = texts[i];
			}
		}

		[Fact]
		public void FindDialogIsOneModelessDialogThatFollowsTheEditor()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				// Ctrl+F is sent with the tree focused so that the shortcut reaches the form.
				Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.Focus();
				Ui.Key(form, "ctrl+f");
				FindReplace dialog = Ui.Get<FindReplace>(form, "m_findDlg");
				Assert.True(dialog.Visible);
				Assert.Same(form, dialog.Owner);
				// The toolbar Find tool reuses the open dialog instead of creating a second one.
				Ui.ClickTool(form, "ToolFind");
				Assert.Same(dialog, Ui.Get<FindReplace>(form, "m_findDlg"));
				// The dialog hides and shows along with its owner.
				form.Visible = false;
				Assert.False(dialog.Visible);
				form.Visible = true;
				Assert.True(dialog.Visible);

				// Read-only mode hides Replace All, and leaving it shows the button again.
				form.DoReadOnly(true);
				Assert.False(dialog.Controls.OfType<Button>().First(b => b.Text == "Replace All").Visible);
				form.DoReadOnly(false);
				Assert.True(dialog.Controls.OfType<Button>().First(b => b.Text == "Replace All").Visible);

				OpeningTests.Select(form, "Window(\"Main\").WinButton(\"Print\")");
				DataGridView grid = (DataGridView)Ui.Get<Control>(form, "axTOPropsGridCtrl").Controls[0];
				// Opening a property cell for editing disables the dialog until the edit ends.
				Ui.Call(grid, "OnCellContentClick", new DataGridViewCellEventArgs(2, 1));
				Assert.False(dialog.Enabled);
				grid.EditingControl.Text = "Print Now";
				grid.EndEdit();
				Ui.Pump(100);
				Assert.True(dialog.Enabled);

				// Closing clears m_findDlg, so the next launch builds a new dialog.
				Ui.ClickButton(dialog, "Close");
				Assert.Null(Ui.Get<FindReplace>(form, "m_findDlg"));
				form.LaunchFindDlg();
				Assert.NotSame(dialog, Ui.Get<FindReplace>(form, "m_findDlg"));
			});
		}

		[Fact]
		public void FindNextWrapsAndReportsNoMatch()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				form.LaunchFindDlg();
				FindReplace dialog = Ui.Get<FindReplace>(form, "m_findDlg");
				// Searches by class WinEdit only; after two more presses Customer is selected
				// again, so the search wraps.
				Fill(dialog, "", "WinEdit");
				Ui.ClickButton(dialog, "Find Next");
				Assert.Equal("Window(\"Order Details\").WinEdit(\"Customer\")", Selected(form));
				Ui.ClickButton(dialog, "Find Next");
				Ui.ClickButton(dialog, "Find Next");
				Assert.Equal("Window(\"Order Details\").WinEdit(\"Customer\")", Selected(form));

				List<string> messages = new List<string>();
				// A name with no match shows FIND_NO_MATCH and keeps the current selection.
				Fill(dialog, "Nothing", "");
				Ui.AnswerMessage("OK", messages);
				Ui.ClickButton(dialog, "Find Next");
				Assert.Equal(new[] { Ui.Str("FIND_NO_MATCH") }, messages);
				Assert.Equal("Window(\"Order Details\").WinEdit(\"Customer\")", Selected(form));
			});
		}

		[Fact]
		public void PublicFindMatchesNameClassPropertyAndCase()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				// Find takes name, class, property, value and three flags: the first makes the
				// name case-sensitive, the second requires a whole-name match, and the third, when
				// set, moves here from New Order to Print.
				Assert.True(form.Find("Exit", "", "", "", false, false, false));
				Assert.Equal("Window(\"Main\").WinButton(\"Exit\")", Selected(form));
				Assert.False(form.Find("Nothing", "", "", "", false, false, false));
				Assert.False(form.Find("exit", "", "", "", true, false, false));
				Assert.True(form.Find("exit", "", "", "", false, false, false));
				// Property and value match on window id 2002, which belongs to New Order.
				Assert.True(form.Find("", "", "window id", "2002", false, true, false));
				Assert.Equal("Window(\"Orders\").WinButton(\"New Order\")", Selected(form));
				Assert.False(form.Find("Orde", "", "", "", false, true, false));
				Assert.True(form.Find("Orde", "", "", "", false, false, false));
				Assert.True(form.Find("", "WinButton", "", "", false, false, false));
				Assert.Equal("Window(\"Orders\").WinButton(\"New Order\")", Selected(form));
				Assert.True(form.Find("", "WinButton", "", "", false, false, true));
				Assert.Equal("Window(\"Main\").WinButton(\"Print\")", Selected(form));
			});
		}

		[Fact]
		public void ReplaceChangesWritableMatchesUndoably()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				form.LaunchFindDlg();
				FindReplace dialog = Ui.Get<FindReplace>(form, "m_findDlg");
				// Replaces nativeclass Button with PushButton on WinButton objects; only local
				// objects change, so Exit, loaded from a repository, keeps Button.
				Fill(dialog, "", "WinButton", "nativeclass", "Button", "PushButton");
				Ui.ClickButton(dialog, "Replace All");
				QTPHost.ObjectManager local = host.Test.Find("Action2").LocalObjects;
				Assert.Equal("PushButton", local.Find("Window(\"Main\").WinButton(\"Print\")").GetProperty("nativeclass"));
				Assert.Equal("PushButton", local.Find("Window(\"Orders\").WinButton(\"New Order\")").GetProperty("nativeclass"));
				Assert.Equal("Button", host.Test.Find("Action2").Composite.Item("Window(\"Main\").WinButton(\"Exit\")").GetProperty("nativeclass"));
				Assert.True(Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr").Tools["ToolReplace"].SharedProps.Enabled);
				// Undo restores the value that Replace All changed.
				Ui.ClickTool(form, "ToolUndo");
				Assert.Equal("Button", local.Find("Window(\"Main\").WinButton(\"Print\")").GetProperty("nativeclass"));
				// With no name to find, no name changes.
				Fill(dialog, "", "", "", "", "X");
				Ui.ClickButton(dialog, "Replace All");
				Assert.NotNull(local.Find("Window(\"Orders\").WinList(\"Items\")"));

				// Replace renames the match that Find selected, and a FIND_NO_MATCH message is
				// expected afterwards.
				Fill(dialog, "Items", "", "", "", "Lines");
				form.Find("Items", "", "", "", false, false, false);
				List<string> messages = new List<string>();
				Ui.AnswerMessage("OK", messages);
				Ui.ClickButton(dialog, "Replace");
				Assert.NotNull(local.Find("Window(\"Orders\").WinList(\"Lines\")"));
				Assert.Equal(new[] { Ui.Str("FIND_NO_MATCH") }, messages);
			});
		}
	}
}
