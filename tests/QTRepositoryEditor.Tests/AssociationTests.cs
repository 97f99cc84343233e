/*
 * Drives the associated-repositories dialog (ActionSorsAdminFrm) on a copied sample test and
 * checks both its controls and what OK writes back to the host's actions. Helpers read the grid of
 * repository paths and the two action list boxes by control name, select a row or an item, and
 * open the dialog modelessly with one row made active. Each test runs inside Ui.Run and then reads
 * the actions' stored repository lists from the Host. As the assertions show, the sample has
 * Common.tsr and Orders.tsr: Action1 uses Common, and Action2 uses Common then Orders.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorvevia.QTP.QTRepositoryEditor;
using Infragistics.Win.UltraWinGrid;
using QTPHost;
using Xunit;

namespace QTRepositoryEditor.Tests
{
	public class AssociationTests
	{
		private static UltraGrid Grid(ActionSorsAdminFrm dialog)
		{
			return Ui.Get<UltraGrid>(dialog, "m_SorsGrid");
		}

		/// <summary>
		/// Cell 0 of each row holds the repository path; the result is in grid order, so a caller
		/// that compares it as a set sorts it first.
		/// </summary>
		private static string[] Rows(ActionSorsAdminFrm dialog)
		{
			UltraGrid grid = Grid(dialog);
			return Enumerable.Range(0, grid.Rows.Count).Select(i => grid.Rows[i].Cells[0].Value.ToString()).ToArray();
		}

		private static string[] Items(ActionSorsAdminFrm dialog, string list)
		{
			return Ui.Get<ListBox>(dialog, list).Items.Cast<string>().ToArray();
		}

		/// <summary>
		/// Selects the row and also makes it the active row, then pumps messages, because the
		/// action lists are expected to follow the active row.
		/// </summary>
		private static void SelectRow(ActionSorsAdminFrm dialog, string path)
		{
			UltraGrid grid = Grid(dialog);
			UltraGridRow row = grid.Rows[System.Array.IndexOf(Rows(dialog), path)];
			row.Selected = true;
			grid.ActiveRow = row;
			Ui.Pump(50);
		}

		/// <summary>
		/// Clears any earlier selection so that a following move button acts on this item alone.
		/// </summary>
		private static void SelectItem(ActionSorsAdminFrm dialog, string list, string item)
		{
			ListBox listBox = Ui.Get<ListBox>(dialog, list);
			listBox.ClearSelected();
			listBox.SelectedItem = item;
		}

		/// <summary>
		/// select is the path of the row to make active, or "" for none. Show, not ShowDialog,
		/// keeps the test thread free to drive the dialog, and the pump lets it fill its rows
		/// before callers read them.
		/// </summary>
		private static ActionSorsAdminFrm Open(Host host, string select)
		{
			ActionSorsAdminFrm dialog = new ActionSorsAdminFrm(host.RackPointer, select);
			dialog.Show();
			Ui.Pump(200);
			return dialog;
		}

		/// <summary>
		/// Gives the stored form of the action's repositories, such as "[Resources]/Common.tsr",
		/// not the local paths shown in the grid.
		/// </summary>
		private static string[] Repositories(Host host, string action)
		{
			return host.Test.Find(action).Repositories.ToArray();
		}

		[Fact]
		public void OpeningSelectingAndMovingActions()
		{
			Ui.Run(() =>
			{
				Host host = Host.Load(Ui.CopySampleTest());
				string common = Path.Combine(host.TestFolder, "Common.tsr");
				string orders = Path.Combine(host.TestFolder, "Orders.tsr");
				ActionSorsAdminFrm dialog = Open(host, orders);
				// Sorted because only the set of rows is checked here, not their order.
				Assert.Equal(common + "|" + orders, string.Join("|", Rows(dialog).OrderBy(r => r)));
				Assert.Equal(orders, Grid(dialog).ActiveRow.Cells[0].Value);
				Assert.Equal(new[] { "Action2" }, Items(dialog, "m_SelectedActionsList"));
				Assert.Equal(new[] { "Action1" }, Items(dialog, "m_AvailableActionsList"));

				SelectItem(dialog, "m_AvailableActionsList", "Action1");
				Ui.ClickButton(dialog, ">");
				// A moved action is appended, not sorted, so Orders now lists Action2 before
				// Action1.
				Assert.Equal(new[] { "Action2", "Action1" }, Items(dialog, "m_SelectedActionsList"));
				Assert.Empty(Items(dialog, "m_AvailableActionsList"));
				// Each row keeps its own order of actions: Common shows Action1 first, and
				// returning to Orders shows the appended order again.
				SelectRow(dialog, common);
				Assert.Equal(new[] { "Action1", "Action2" }, Items(dialog, "m_SelectedActionsList"));
				SelectRow(dialog, orders);
				Assert.Equal(new[] { "Action2", "Action1" }, Items(dialog, "m_SelectedActionsList"));

				Ui.ClickButton(dialog, "<<");
				Assert.Empty(Items(dialog, "m_SelectedActionsList"));
				// ">>" after "<<" restores the same order, Action2 then Action1.
				Ui.ClickButton(dialog, ">>");
				Assert.Equal(new[] { "Action2", "Action1" }, Items(dialog, "m_SelectedActionsList"));
				SelectItem(dialog, "m_SelectedActionsList", "Action2");
				// OnDoubleClick is called directly; a double-click moves the selected item back to
				// the available list, as "<" does.
				Ui.Call(Ui.Get<ListBox>(dialog, "m_SelectedActionsList"), "OnDoubleClick", System.EventArgs.Empty);
				Assert.Equal(new[] { "Action2" }, Items(dialog, "m_AvailableActionsList"));
				SelectItem(dialog, "m_SelectedActionsList", "Action1");
				Ui.ClickButton(dialog, "<");
				// The available list also appends, so Action1 follows Action2.
				Assert.Equal(new[] { "Action2", "Action1" }, Items(dialog, "m_AvailableActionsList"));
				dialog.Close();
			});
		}

		[Fact]
		public void ReadOnlyTestDisablesEditingAndWritesNothing()
		{
			Ui.Run(() =>
			{
				string folder = Ui.CopySampleTest();
				string testFile = Path.Combine(folder, "Test.xml");
				// The Replace needs this exact attribute text; if Test.xml lacks it, nothing
				// changes and the title check fails.
				File.WriteAllText(testFile, File.ReadAllText(testFile).Replace("Template=\"0\" ReadOnly=\"0\"", "Template=\"0\" ReadOnly=\"1\""));
				Host host = Host.Load(folder);
				ActionSorsAdminFrm dialog = Open(host, "");
				Assert.EndsWith(Ui.Str("IDS_READ_ONLY"), dialog.Text);
				Assert.False(Ui.Get<Button>(dialog, "m_AddSorBtn").Enabled);
				Assert.False(Ui.Get<Button>(dialog, "m_BtnAddAllActions").Enabled);
				Ui.ClickButton(dialog, "OK");
				Assert.False(dialog.Visible);
				// OK in read-only mode closes the dialog and leaves Action2's list as it was.
				Assert.Equal(new[] { "[Resources]/Common.tsr", "[Resources]/Orders.tsr" }, Repositories(host, "Action2"));
			});
		}

		[Fact]
		public void AddingRepositories()
		{
			Ui.Run(() =>
			{
				Host host = Host.Load(Ui.CopySampleTest());
				string added = Path.Combine(host.TestFolder, "Added.tsr");
				File.WriteAllText(added, "<Repository/>");
				ActionSorsAdminFrm dialog = Open(host, "");
				List<string> messages = new List<string>();

				// A null answer cancels the file dialog, so no row is added (still 2).
				Ui.AnswerFileDialog(null);
				Ui.ClickButton(dialog, "Add...");
				Assert.Equal(2, Rows(dialog).Length);

				Ui.AnswerFileDialog(added);
				Ui.ClickButton(dialog, "Add...");
				// The new file becomes the active row, with no action associated yet and both
				// actions available.
				Assert.Equal(added, Grid(dialog).ActiveRow.Cells[0].Value);
				Assert.Empty(Items(dialog, "m_SelectedActionsList"));
				Assert.Equal(new[] { "Action1", "Action2" }, Items(dialog, "m_AvailableActionsList").OrderBy(a => a));

				Ui.AnswerFileDialog(added);
				Ui.AnswerMessage("OK", messages);
				Ui.ClickButton(dialog, "Add...");
				Assert.Equal(new[] { Ui.Str("ITEM_ALREADY_EXISTS") }, messages);
				// The duplicate is refused and adds no row (still 3).
				Assert.Equal(3, Rows(dialog).Length);

				Ui.AnswerFileDialog(Path.Combine(host.TestFolder, "Missing.tsr"));
				Ui.AnswerMessage("OK", messages);
				Ui.ClickButton(dialog, "Add...");
				Assert.Equal(Ui.Str("IDS_FILE_NOT_FOUND"), messages[1]);
				// A missing file is reported but still added, giving 4 rows.
				Assert.Equal(4, Rows(dialog).Length);
				dialog.Close();
			});
		}

		[Fact]
		public void DeletingRepositoryAsksAndDropsItFromEveryAction()
		{
			Ui.Run(() =>
			{
				Host host = Host.Load(Ui.CopySampleTest());
				string common = Path.Combine(host.TestFolder, "Common.tsr");
				ActionSorsAdminFrm dialog = Open(host, common);
				List<string> messages = new List<string>();
				// No keeps both rows; Yes on the next Remove deletes the Common row, and the
				// remaining row, at index 0, becomes active.
				Ui.AnswerMessage("No", messages);
				Ui.ClickButton(dialog, "Remove");
				Assert.Equal(new[] { Ui.Str("DELETE_ROWS_MSG") }, messages);
				Assert.Equal(2, Rows(dialog).Length);

				Ui.AnswerMessage("Yes", messages);
				Ui.ClickButton(dialog, "Remove");
				Assert.Equal(new[] { Path.Combine(host.TestFolder, "Orders.tsr") }, Rows(dialog));
				Assert.Equal(0, Grid(dialog).ActiveRow.Index);
				Ui.ClickButton(dialog, "OK");
				// Action1 had only Common, so it is left with none, while Action2 keeps Orders.
				Assert.Empty(Repositories(host, "Action1"));
				Assert.Equal(new[] { "[Resources]/Orders.tsr" }, Repositories(host, "Action2"));
			});
		}

		[Fact]
		public void RenamingRepositoryKeepsItsPlaceInEachAction()
		{
			Ui.Run(() =>
			{
				Host host = Host.Load(Ui.CopySampleTest());
				string common = Path.Combine(host.TestFolder, "Common.tsr");
				string orders = Path.Combine(host.TestFolder, "Orders.tsr");
				string shared = Path.Combine(host.TestFolder, "Shared.tsr");
				File.WriteAllText(shared, "<Repository/>");
				ActionSorsAdminFrm dialog = Open(host, common);
				List<string> messages = new List<string>();
				UltraGridRow row = Grid(dialog).ActiveRow;

				// An empty path is refused with IDS_FILE_EMPTY, and another row's path with
				// ITEM_ALREADY_EXISTS; each time the cell goes back to Common.
				Ui.AnswerMessage("OK", messages);
				row.Cells[0].Value = "";
				Ui.Pump(100);
				Ui.AnswerMessage("OK", messages);
				row.Cells[0].Value = orders;
				Ui.Pump(100);
				Assert.Equal(new[] { Ui.Str("IDS_FILE_EMPTY"), Ui.Str("ITEM_ALREADY_EXISTS") }, messages);
				Assert.Equal(common, row.Cells[0].Value);

				row.Cells[0].Value = shared;
				Assert.Equal(shared, row.Cells[0].Value);
				// A file the database cannot convert is kept as chosen, as Add... keeps it.
				SelectRow(dialog, orders);
				Ui.AnswerFileDialog("[QC-RESOURCE];Orders");
				Ui.AnswerMessage("OK", messages);
				// The "..." button is searched among the buttons of the grid's first child control
				// and clicked through OnClick, opening the file dialog answered above for the
				// Orders row.
				Ui.Call(Grid(dialog).Controls[0].Controls.OfType<Button>().Single(b => b.Text == "..."), "OnClick", System.EventArgs.Empty);
				Ui.ClickButton(dialog, "OK");
				Assert.Equal(new[] { "[Resources]/Shared.tsr" }, Repositories(host, "Action1"));
				// The renamed repository keeps Common's place, so Action2 lists Shared before
				// Orders.
				Assert.Equal(new[] { "[Resources]/Shared.tsr", "[QC-RESOURCE];Orders.tsr" }, Repositories(host, "Action2"));
			});
		}

		/// <summary>
		/// A rename must be written even for an action taken off the renamed row, and when the
		/// renamed row is then deleted.
		/// </summary>
		[Fact]
		public void RenamedRepositoryTakenFromAnActionOrDeletedIsWrittenForEveryAction()
		{
			Ui.Run(() =>
			{
				Host host = Host.Load(Ui.CopySampleTest());
				string common = Path.Combine(host.TestFolder, "Common.tsr");
				string shared = Path.Combine(host.TestFolder, "Shared.tsr");
				File.WriteAllText(shared, "<Repository/>");
				ActionSorsAdminFrm dialog = Open(host, common);
				Grid(dialog).ActiveRow.Cells[0].Value = shared;
				SelectItem(dialog, "m_SelectedActionsList", "Action2");
				Ui.ClickButton(dialog, "<");
				Ui.ClickButton(dialog, "OK");
				Assert.Equal(new[] { "[Resources]/Shared.tsr" }, Repositories(host, "Action1"));
				// Action2 was taken off the renamed row, so it keeps only Orders, and Shared goes
				// to Action1 alone.
				Assert.Equal(new[] { "[Resources]/Orders.tsr" }, Repositories(host, "Action2"));

				dialog = Open(host, shared);
				// Renaming back to Common and then removing the row leaves Action1 with no
				// repository.
				Grid(dialog).ActiveRow.Cells[0].Value = common;
				Ui.AnswerMessage("Yes", null);
				Ui.ClickButton(dialog, "Remove");
				Ui.ClickButton(dialog, "OK");
				Assert.Empty(Repositories(host, "Action1"));
				Assert.Equal(new[] { "[Resources]/Orders.tsr" }, Repositories(host, "Action2"));
			});
		}

		[Fact]
		public void OkFromTheEditorWritesChangedActionsAndTheEditorFollows()
		{
			Ui.Run(() =>
			{
				Host host;
				QTRepositoryForm form = OpeningTests.Open(out host);
				List<string> messages = new List<string>();
				string common = Path.Combine(host.TestFolder, "Common.tsr");
				// The callback returns false for any other window and true once it has handled
				// this dialog.
				Ui.WhenDialog(window =>
				{
					ActionSorsAdminFrm dialog = window as ActionSorsAdminFrm;
					if (dialog == null)
					{
						return false;
					}
					SelectRow(dialog, common);
					SelectItem(dialog, "m_SelectedActionsList", "Action2");
					Ui.ClickButton(dialog, "<");
					SelectRow(dialog, Path.Combine(host.TestFolder, "Orders.tsr"));
					Ui.ClickButton(dialog, "<<");
					// Orders now has no action, so OK warns SOR_NOT_ASSOCIATED_WARNING; Cancel on
					// that warning keeps the dialog open.
					Ui.AnswerMessage("Cancel", messages);
					Ui.ClickButton(dialog, "OK");
					Assert.True(dialog.Visible);
					Ui.ClickButton(dialog, ">>");
					Ui.ClickButton(dialog, "OK");
					return true;
				});
				Ui.ClickTool(form, "AssociationAdminTool");
				Assert.Equal(new[] { Ui.Str("SOR_NOT_ASSOCIATED_WARNING") }, messages);
				Assert.Equal(new[] { "[Resources]/Common.tsr", "[Resources]/Orders.tsr" }, Repositories(host, "Action1"));
				Assert.Equal(new[] { "[Resources]/Orders.tsr" }, Repositories(host, "Action2"));
				// The editor's repository filter now lists only Orders.tsr, matching Action2's new
				// list.
				Assert.Equal(new[] { "All Objects", "Local Objects", "Orders.tsr" }, OpeningTests.FilterItems(form));
				form.Close();
			});
		}

		[Fact]
		public void CancelHelpTooltipsAndResizing()
		{
			string log = Ui.HelpViewerLog();
			Ui.Run(() =>
			{
				Host host = Host.Load(Ui.CopySampleTest());
				ActionSorsAdminFrm dialog = Open(host, Path.Combine(host.TestFolder, "Common.tsr"));
				Ui.ClickButton(dialog, "<<");
				// Cancel discards the "<<", so Action1 keeps Common.
				Ui.ClickButton(dialog, "Cancel");
				Assert.False(dialog.Visible);
				Assert.Equal(new[] { "[Resources]/Common.tsr" }, Repositories(host, "Action1"));

				dialog = Open(host, Path.Combine(host.TestFolder, "Common.tsr"));
				Ui.ClickButton(dialog, "Help");
				// Help is expected to log the help file beside the test binaries, then "::/" and
				// the administrator topic id.
				Assert.Equal(new[] { Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, CS_HelpID.CS_HelpID.DEFAULT_HELP_FILE) + "::/"
					+ CS_HelpID.CS_HelpID.CS_OR_Associated_Repositories_Administrator }, Ui.WaitLines(log, 1));

				ListBox associated = Ui.Get<ListBox>(dialog, "m_SelectedActionsList");
				// y = one item height + 3 falls inside the second item, Action2 for the Common
				// row.
				Ui.Call(associated, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, associated.ItemHeight + 3, 0));
				Assert.Equal("Action2", Ui.Get<ToolTip>(dialog, "toolTip1").GetToolTip(associated));

				dialog.Width += 120;
				Ui.Pump(50);
				Button add = Ui.Get<Button>(dialog, "m_BtnAddAction");
				// After widening by 120, the available group ends 25 pixels left of the add button
				// and the associated group starts 10 pixels right of it.
				Assert.Equal(add.Left - 25, Ui.Get<GroupBox>(dialog, "m_AvailableActionsgroupBox").Width);
				Assert.Equal(add.Right + 10, Ui.Get<GroupBox>(dialog, "m_AssociatedActionsGroupBox").Left);
				dialog.Close();
			});
		}
	}
}
