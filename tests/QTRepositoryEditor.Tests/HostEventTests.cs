/*
 * Checks that the editor follows changes made on the host side: actions being added, split,
 * renamed or removed, another test being opened, the application being enabled, closed or exited,
 * and repository lists changing. Each test changes the host directly and then reads the action
 * combo, the filter combo, the title and the tree shape, so the editor must react to host events
 * with no input to the form. The last test calls the form's host-facing public methods itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorvevia.QTP.QTRepositoryEditor;
using Infragistics.Win.UltraWinToolbars;
using QTPHost;
using Xunit;

namespace QTRepositoryEditor.Tests
{
	public class HostEventTests
	{
		/// <summary>
		/// Names in the action combo, in their listed order.
		/// </summary>
		private static string[] Actions(QTRepositoryForm form)
		{
			return Ui.Get<ComboBox>(form, "ActionCombo").Items.Cast<string>().ToArray();
		}

		private static object Shown(QTRepositoryForm form)
		{
			return Ui.Get<ComboBox>(form, "ActionCombo").SelectedItem;
		}

		private static string Tree(QTRepositoryForm form)
		{
			return OpeningTests.Shape(Ui.Get<Dorvevia.QTP.ORObjectView.ORTreeControl>(form, "orTreeControl").ultraTree.Nodes);
		}

		[Fact]
		public void ActionEventsFollowTheTestsActions()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				// Added and split actions are appended to the end of the combo.
				host.Test.AddAction("Action4");
				host.Test.SplitAction("Action1", "Action5");
				Assert.Equal(new[] { "Action1", "Action2", "Action3", "Action4", "Action5" }, Actions(form));
				string shape = Tree(form);
				// Renaming the shown action updates the combo and the current action, and the tree
				// keeps its shape.
				host.Test.RenameAction("Action2", "Orders");
				Assert.Equal("Orders", Shown(form));
				Assert.Equal("Orders", form.GetCurrentSelectedAction());
				Assert.Equal(shape, Tree(form));
				Assert.DoesNotContain("Action2", Actions(form));
				// Removing another action leaves the shown one, its filter and title.
				Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo").SelectedIndex = 3;
				string title = form.Text;
				shape = Tree(form);
				host.Test.RemoveAction("Action1");
				Assert.Equal(new object[] { "Orders", 3, title, shape }, new object[] { Shown(form), Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo").SelectedIndex, form.Text, Tree(form) });
				// Removing the shown action moves the editor to Action3 and rebuilds the tree for
				// it.
				host.Test.RemoveAction("Orders");
				Assert.Equal("Action3", Shown(form));
				Assert.Equal("Test Objects{Reports{Close;};};", Tree(form));
			});
		}

		[Fact]
		public void OpeningAnotherTestRebindsTheEditor()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				string other = Ui.CopySampleTest();
				// The copied test is edited to open on Action3, so the rebound editor shows that
				// action.
				File.WriteAllText(Path.Combine(other, "Test.xml"), File.ReadAllText(Path.Combine(other, "Test.xml")).Replace("ActiveAction=\"Action2\"", "ActiveAction=\"Action3\""));
				Host next = host.OpenTest(other);
				Assert.Equal("Action3", Shown(form));
				// The actions sink moves from the old test to the new one.
				Assert.Equal(0, host.Test.Events[typeof(FlowIfsLib._DActionsEvents)].SinkCount);
				Assert.Equal(1, next.Test.Events[typeof(FlowIfsLib._DActionsEvents)].SinkCount);
				Assert.Equal("Test Objects{Reports{Close;};};", Tree(form));
				// The file database answers for the test open now.
				Ui.Get<ComboBox>(form, "ActionCombo").SelectedItem = "Action1";
				OpeningTests.Select(form, "Window(\"Main\").WinMenu(\"Menu\")");
				// A Common.tsr object now shows the new test's folder in its source path.
				Assert.Equal(Path.Combine(next.TestFolder, "Common.tsr"), Ui.Get<TextBox>(form, "RepositorySourcetextBox").Text);
			});
		}

		[Fact]
		public void ApplicationEnablingClosingAndExiting()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				// Enabling or disabling the host carries through to the editor's native window,
				// which IsWindowEnabled reads as 1 or 0.
				int handle = form.Handle.ToInt32();
				host.SetEnabled(false);
				Assert.Equal(0, QTRepositoryForm.IsWindowEnabled(handle));
				host.SetEnabled(true);
				Assert.Equal(1, QTRepositoryForm.IsWindowEnabled(handle));

				List<string> messages = new List<string>();
				Ui.AnswerMessage("OK", messages);
				// While the editor is visible the host may not close, and a message says why; once
				// the editor is hidden, closing is allowed.
				Assert.False(host.RequestClose());
				Assert.Equal(new[] { Ui.Str("IDS_CANNOT_CLOSE_QTP_WHEN_ORE_OPEN") }, messages);
				form.Hide();
				Assert.True(host.RequestClose());
				form.Show();
				// Exit resets the launched option once the message loop has run.
				host.Exit();
				Ui.Pump(100);
				Assert.Equal(0, host.TestOptions.Get("IsORQTUILaunched"));
			});
		}

		[Fact]
		public void RepositoriesListChangeRebuildsOnlyTheShownAction()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				ComboBoxTool filter = Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo");
				filter.SelectedIndex = 1;
				// Changing a repository list of an action that is not shown leaves the filter
				// alone.
				host.Test.Find("Action1").put_RepositoriesList(new[] { "[Resources]/Orders.tsr" }, 0);
				Assert.Equal(1, filter.SelectedIndex);
				// Changing the shown action's list rebuilds the filter items and resets the filter
				// to All Objects, with the matching title and tooltip.
				host.Test.Find("Action2").put_RepositoriesList(new[] { "[Resources]/Orders.tsr" }, 0);
				Assert.Equal(new[] { "All Objects", "Local Objects", "Orders.tsr" }, OpeningTests.FilterItems(form));
				Assert.Equal(0, filter.SelectedIndex);
				Assert.Equal(Ui.Str("TITLE_ALL_REPOSITORIES"), form.Text);
				Assert.Equal(Ui.Str("ALL_REPOSITORIES"), filter.SharedProps.ToolTipText);
			});
		}

		[Fact]
		public void SwitchingActionLeavesARepositorysFilter()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				// A repository filter set before the action switch becomes All Objects: a local
				// object shows LOCAL as its source, and an object from a repository can be copied
				// to local.
				Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo").SelectedIndex = 2;
				Ui.Get<ComboBox>(form, "ActionCombo").SelectedItem = "Action1";
				OpeningTests.Select(form, "Window(\"Login\").WinEdit(\"User\")");
				Assert.Equal(Ui.Str("LOCAL"), Ui.Get<TextBox>(form, "RepositorySourcetextBox").Text);
				Assert.Equal(Ui.Str("ALL_REPOSITORIES"), Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo").SharedProps.ToolTipText);
				OpeningTests.Select(form, "Window(\"Main\").WinMenu(\"Menu\")");
				Assert.True(Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr").Tools["CopyToLocal"].SharedProps.Enabled);
			});
		}

		[Fact]
		public void HostCallsOnTheEditor()
		{
			Ui.Run(() =>
			{
				Ui.NewSettingsFolder();
				Host host = Host.Load(Ui.CopySampleTest());
				QTRepositoryForm form = Program.OpenEditor(host, null);
				// SetInitActionAndSOR is called before Show and picks the action and filter index
				// that the form opens with.
				form.SetInitActionAndSOR("Action1", 2);
				form.Show();
				Ui.Pump(300);
				Assert.Equal("Action1", Shown(form));
				Assert.Equal(2, Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo").SelectedIndex);
				Assert.Equal("Action1", form.GetCurrentSelectedAction());
				Assert.False(form.IsInLearn());
				form.Close();

				form = Program.OpenEditor(host, null);
				// An empty action name and an out-of-range index fall back to the test's active
				// Action2 and index 0.
				form.SetInitActionAndSOR("", 9);
				form.Show();
				Ui.Pump(300);
				Assert.Equal("Action2", Shown(form));
				Assert.Equal(0, Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo").SelectedIndex);
				// SetUpFromExternalFind(true) makes the form read-only, as the title suffix shows.
				form.SetUpFromExternalFind(true);
				Assert.Equal(Ui.Str("TITLE_ALL_REPOSITORIES") + Ui.Str("READ_ONLY"), form.Text);
				form.DoMove(30, 40);
				Assert.Equal(new System.Drawing.Point(30, 40), form.Location);
				// SetOwner returns the previously set handle, so the second call gives back 1234.
				form.SetOwner(new IntPtr(1234));
				Assert.Equal(1234, form.SetOwner(IntPtr.Zero));
				form.EnableWindow(false);
				Assert.Equal(0, QTRepositoryForm.IsWindowEnabled(form.Handle.ToInt32()));
				form.EnableWindow(true);
				form.Close();
			});
		}
	}
}
