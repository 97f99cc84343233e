/*
 * Checks the export tools, which write the shown action's local objects to a repository file
 * chosen in a file dialog. Each test queues its dialog and message-box answers with
 * Ui.AnswerFileDialog and Ui.AnswerMessage before clicking the tool, because the click shows these
 * dialogs modally and the answers must already be waiting. The results are checked through the
 * host's file database, the files on disk and the objects an action loads once the new file is in
 * its repository list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dorvevia.QTP.QTRepositoryEditor;
using Infragistics.Win.UltraWinToolbars;
using QTPHost;
using Xunit;

namespace QTRepositoryEditor.Tests
{
	public class ExportTests
	{
		/// <summary>
		/// Reads a toolbar tool's enabled state by its key.
		/// </summary>
		private static bool Enabled(QTRepositoryForm form, string tool)
		{
			return Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr").Tools[tool].SharedProps.Enabled;
		}

		[Fact]
		public void ExportWritesTheLocalObjectsToALockedNewFile()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				string target = Path.Combine(host.TestFolder, "Exported");
				// A null answer cancels the dialog, so nothing is written and the tool stays
				// enabled.
				Ui.AnswerFileDialog(null);
				Ui.ClickTool(form, "ToolExport");
				Assert.False(File.Exists(target + ".tsr"));

				Assert.True(Enabled(form, "ToolExport"));
				// The name is given without an extension, and the export adds .tsr.
				Ui.AnswerFileDialog(target);
				Ui.ClickTool(form, "ToolExport");
				Assert.True(File.Exists(target + ".tsr"));
				Assert.True(host.FileDatabase.IsKnown(target + ".tsr"));
				// The file database knows the new file, but the file is no longer locked once the
				// export ends.
				Assert.False(host.FileDatabase.IsLocked(target + ".tsr"));
				// Loading the exported file into Action1 shows that the local objects kept their
				// property values.
				host.Test.Find("Action1").put_RepositoriesList(new[] { "[Resources]/Exported.tsr" }, 0);
				ObjectManagerLib.IObjectManager composite = host.Test.Find("Action1").Composite;
				Assert.Equal("&New Order", composite.Item("Window(\"Orders\").WinButton(\"New Order\")").GetProperty("text"));
				Assert.Equal("3003", composite.Item("Window(\"Main\").WinButton(\"Print\")").GetProperty("window id"));
			});
		}

		[Fact]
		public void LockRefusalsWriteNothing()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				List<string> messages = new List<string>();
				string common = Path.Combine(host.TestFolder, "Common.tsr");
				string before = File.ReadAllText(common);
				// A lock held by another user and machine; both names must appear in the refusal
				// message.
				QTApplicationObjLib.FileLockerDetails other = new QTApplicationObjLib.FileLockerDetails();
				other.sUser = "other";
				other.sMachine = "box";
				host.FileDatabase.SetLock(common, other);
				Ui.AnswerFileDialog(common);
				// The first answer confirms the Save prompt, and the second records the failure
				// message in messages.
				Ui.AnswerMessage("OK", null, "Save");
				Ui.AnswerMessage("OK", messages, Ui.Str("IDS_TITLE"));
				Ui.ClickTool(form, "ToolExport");

				// A lock held by this editor's own user also refuses the export, with a different
				// message.
				host.FileDatabase.SetLock(common, FileDatabase.Me);
				Ui.AnswerFileDialog(common);
				Ui.AnswerMessage("OK", null, "Save");
				Ui.AnswerMessage("OK", messages, Ui.Str("IDS_TITLE"));
				Ui.ClickTool(form, "ToolExport");

				string orders = Path.Combine(host.TestFolder, "Orders.tsr");
				// A read-only target gives the third refusal; the attribute is reset after the
				// click.
				File.SetAttributes(orders, FileAttributes.ReadOnly);
				Ui.AnswerFileDialog(orders);
				Ui.AnswerMessage("OK", null, "Save");
				Ui.AnswerMessage("OK", messages, Ui.Str("IDS_TITLE"));
				Ui.ClickTool(form, "ToolExport");
				File.SetAttributes(orders, FileAttributes.Normal);

				// Each message starts with the general failure text and a newline, then the
				// specific reason, in the order of the three attempts.
				string failed = Ui.Str("IDS_FAIL_EXPORT") + "\n";
				Assert.Equal(new[] { failed + string.Format(Ui.Str("IDS_FAIL_EXPORT_LOCKED_BY"), "other", "box"),
					failed + Ui.Str("IDS_FAIL_EXPORT_LOCKED_BY_ME_IN_ORM"), failed + Ui.Str("IDS_FAIL_EXPORT_TARGET_READ_ONLY") }, messages);
				// The contents of the locked file are unchanged.
				Assert.Equal(before, File.ReadAllText(common));
			});
		}

		[Fact]
		public void ExternalResourceIsLockedAfterTheExportAndCheckedIn_LockErrorsAreShown()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				// CheckIns records each check-in as folder|file|description; it is static, so it
				// is cleared first.
				List<string> checkIns = Dorvevia.QTP.OTAWrapper.QCExternalResources.ResourcesHelper.CheckIns;
				checkIns.Clear();
				// A target that begins with m_cERPrefix and is split by semicolons names an
				// external resource, here folder Subject and file Shared; the export writes it
				// under the store's Subject folder and checks it in once.
				Ui.AnswerFileDialog(QTRepositoryForm.m_cERPrefix + ";Subject;Shared");
				Ui.ClickTool(form, "ToolExport");
				string file = Path.Combine(host.FileDatabase.QCStore, "Subject", "Shared.tsr");
				Assert.True(File.Exists(file));
				Assert.True(host.FileDatabase.IsKnown(file));
				Assert.False(host.FileDatabase.IsLocked(file));
				Assert.Equal(new[] { "Subject|Shared.tsr|" + Ui.Str("DEFAULT_CHECKIN_DESCRIPTION") }, checkIns);

				List<string> messages = new List<string>();
				// A path inside a folder that does not exist must fail without creating that
				// folder.
				string missing = Path.Combine(host.TestFolder, "Missing", "Shared.tsr");
				Ui.AnswerFileDialog(missing);
				Ui.AnswerMessage("OK", messages, Ui.Str("IDS_TITLE"));
				Ui.ClickTool(form, "ToolExport");
				// A prefixed name with only a folder part fails too, and the message quotes it
				// with .tsr added.
				Ui.AnswerFileDialog(QTRepositoryForm.m_cERPrefix + ";Subject");
				Ui.AnswerMessage("OK", messages, Ui.Str("IDS_TITLE"));
				Ui.ClickTool(form, "ToolExport");
				string reason = Ui.Str("IDS_FAIL_EXPORT") + "\n" + Ui.Str("IDS_FAIL_EXPORT_REASON");
				Assert.Equal(2, messages.Count);
				Assert.StartsWith(reason + "The folder " + Path.GetDirectoryName(missing), messages[0]);
				Assert.StartsWith(reason + "'" + QTRepositoryForm.m_cERPrefix + ";Subject.tsr'", messages[1]);
				Assert.False(Directory.Exists(Path.GetDirectoryName(missing)));
				// Semicolons in a path without the prefix are part of an ordinary file name, so no
				// further check-in is made.
				Ui.AnswerFileDialog(Path.Combine(host.TestFolder, "Plain;Subject;Shared"));
				Ui.ClickTool(form, "ToolExport");
				Assert.True(File.Exists(Path.Combine(host.TestFolder, "Plain;Subject;Shared.tsr")));
				Assert.Single(checkIns);
			});
		}

		[Fact]
		public void ExportOverARepositoryInUseIsWhatItsActionsLoadAfterwards()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				// Overwrites Common.tsr, which the actions already use, after the Save prompt is
				// confirmed.
				Ui.AnswerFileDialog(Path.Combine(host.TestFolder, "Common.tsr"));
				Ui.AnswerMessage("OK", null, "Save");
				Ui.ClickTool(form, "ToolExport");
				ActionComponent action1 = host.Test.Find("Action1");
				action1.put_RepositoriesList(new[] { "[Resources]/Common.tsr" }, 0);
				// Print came from the shown action's local objects, so finding its window id in
				// Common.tsr shows that Action1 loads the exported content.
				Assert.Equal("3003", action1.Composite.Item("Window(\"Main\").WinButton(\"Print\")").GetProperty("window id"));
			});
		}

		[Fact]
		public void ExportAndReplaceMovesTheLocalObjectsIntoTheNewRepository()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				ActionComponent action = host.Test.Find("Action2");
				string target = Path.Combine(host.TestFolder, "Moved.tsr");
				// Export and replace empties the action's local set, appends the new file after
				// the two existing repositories, and makes the deletion undoable under a single
				// description.
				Assert.True(Enabled(form, "ToolExportAndReplace"));
				Ui.AnswerFileDialog(target);
				Ui.ClickTool(form, "ToolExportAndReplace");
				Assert.Empty(action.LocalObjects.Objects);
				Assert.Equal(new[] { "[Resources]/Common.tsr", "[Resources]/Orders.tsr", target }, action.Repositories);
				Assert.Equal(Ui.Str("IDS_DELETE_LOCAL_UNDO_DESC"), ((UndoUnit)action.LocalObjects.UndoStack.Peek()).Description);
				Assert.Equal(new[] { "All Objects", "Local Objects", "Common.tsr", "Orders.tsr", "Moved.tsr" }, OpeningTests.FilterItems(form));
				Assert.Equal("Test Objects{Main{Menu;Exit;Print;};Order Details{Customer;Quantity;};Orders{Items;New Order;};};",
					OpeningTests.Shape(Ui.Get<Dorvevia.QTP.ORObjectView.ORTreeControl>(form, "orTreeControl").ultraTree.Nodes));
				// With no local objects left, both export tools are disabled.
				Assert.False(Enabled(form, "ToolExport"));
				Assert.False(Enabled(form, "ToolExportAndReplace"));
			});
		}
	}
}
