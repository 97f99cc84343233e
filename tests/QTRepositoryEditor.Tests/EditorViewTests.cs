/*
 * Exercises the repository editor form through its controls: each test opens the editor on a
 * loaded host test, drives combo boxes, toolbar tools, keys or window events, pumps the message
 * loop so the form reacts, and then asserts on the tree shape, title, tool states, event sink
 * counts and written files. The helpers and Ui.Get look up form members by their names as strings,
 * so renaming those members in the form breaks these tests. The closing and settings tests open
 * the form themselves, because they close it and reopen it against the same host.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dorvevia.QTP.ORObjectView;
using Dorvevia.QTP.QTRepositoryEditor;
using Infragistics.Win.UltraWinToolbars;
using QTPHost;
using Xunit;

namespace QTRepositoryEditor.Tests
{
	public class EditorViewTests
	{
		/// <summary>
		/// Flattens the tree's nodes to the text form OpeningTests.Shape gives, such as "Test
		/// Objects{Login{User;Password;OK;};};", where braces hold a node's children and a
		/// semicolon ends each node.
		/// </summary>
		private static string TreeShape(QTRepositoryForm form)
		{
			return OpeningTests.Shape(Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.Nodes);
		}

		/// <summary>
		/// The repository filter combo: index 0 is All Objects, 1 is Local Objects, and each later
		/// entry names one repository file, as the expected FilterItems lists show.
		/// </summary>
		private static ComboBoxTool Filter(QTRepositoryForm form)
		{
			return Ui.Get<ComboBoxTool>(form, "m_SorFilterCombo");
		}

		[Fact]
		public void SwitchingActionRebuildsTreeFilterAndEventAdvice()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			// Local Objects is chosen before the action switch so that the check below proves the
			// filter index survives the rebuild for the new action.
			Filter(form).SelectedIndex = 1;
			Ui.Get<ComboBox>(form, "ActionCombo").SelectedItem = "Action1";
			// Pumping lets the queued selection-change handling run before the asserts read the
			// rebuilt tree.
			Ui.Pump();
			Assert.Equal("Test Objects{Login{User;Password;OK;};};", TreeShape(form));
			Assert.Equal(new[] { "All Objects", "Local Objects", "Common.tsr" }, OpeningTests.FilterItems(form));
			Assert.Equal(1, Filter(form).SelectedIndex);
			Assert.Equal(Ui.Str("TITLE_LOCAL_REPOSITORY"), form.Text);
			// Only the shown action keeps a component-events sink, so the switch advises Action1
			// and unadvises Action2, the action shown before.
			Assert.Equal(1, host.Test.Find("Action1").Events[typeof(ActionInterfacesWrapperLib._DTestComponentEvents)].SinkCount);
			Assert.Equal(0, host.Test.Find("Action2").Events[typeof(ActionInterfacesWrapperLib._DTestComponentEvents)].SinkCount);

			// Action3 is expected to open read-only: the title gains the read-only suffix and the
			// add-objects tool is disabled.
			Ui.Get<ComboBox>(form, "ActionCombo").SelectedItem = "Action3";
			Ui.Pump();
			Assert.Equal(Ui.Str("TITLE_LOCAL_REPOSITORY") + Ui.Str("READ_ONLY"), form.Text);
			Assert.False(Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr").Tools["ToolAddObjects"].SharedProps.Enabled);
			});
		}

		[Fact]
		public void FilteringShowsOneRepositoryWithShadowParents()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			string commonPath = Path.Combine(host.TestFolder, "Common.tsr");
			// Index 2 is Common.tsr, so only its objects show, and its full path becomes both the
			// filter tooltip and the source box text of a selected object.
			Filter(form).SelectedIndex = 2;
			Ui.Pump();
			Assert.Equal("Test Objects{Main{Menu;Exit;};};", TreeShape(form));
			Assert.Equal(Ui.Str("TITLE_SPECIFIC_REPOSITORY") + "Common.tsr", form.Text);
			Assert.Equal(commonPath, Filter(form).SharedProps.ToolTipText);
			OpeningTests.Select(form, "Window(\"Main\").WinButton(\"Exit\")");
			Assert.Equal(commonPath, Ui.Get<TextBox>(form, "RepositorySourcetextBox").Text);

			// Under Local Objects, Main appears as a shadow parent that holds the local child
			// Print; selecting Main hides the source box and its label and shows the explanation
			// label instead.
			Filter(form).SelectedIndex = 1;
			Ui.Pump();
			Assert.Equal("Test Objects{Orders{Items;New Order;};Main{Print;};};", TreeShape(form));
			Assert.Equal(Ui.Str("TITLE_LOCAL_REPOSITORY"), form.Text);
			OpeningTests.Select(form, "Window(\"Main\")");
			Assert.False(Ui.Get<TextBox>(form, "RepositorySourcetextBox").Visible);
			Assert.False(Ui.Get<Label>(form, "RepLabel").Visible);
			Assert.True(Ui.Get<Label>(form, "ShadowNodeExplanationLabel").Visible);
			OpeningTests.Select(form, "Window(\"Main\").WinButton(\"Print\")");
			Assert.True(Ui.Get<TextBox>(form, "RepositorySourcetextBox").Visible);

			// All Objects merges the sets, so Main holds Print from the local objects plus Menu
			// and Exit from Common.tsr.
			Filter(form).SelectedIndex = 0;
			Ui.Pump();
			Assert.Equal(Ui.Str("TITLE_ALL_REPOSITORIES"), form.Text);
			Assert.Equal("Test Objects{Orders{Items;New Order;};Main{Print;Menu;Exit;};Order Details{Customer;Quantity;};};", TreeShape(form));
			});
		}

		[Fact]
		public void ViewModeSwitchesBetweenCompactAndFull()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			UltraToolbarsManager manager = Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr");
			// The minimum size and width are kept so that the return to full mode can be checked
			// against them.
			Size minimum = form.MinimumSize;
			int width = form.Width;
			// Compact mode hides the properties panel, narrows the form to at least 230 pixels,
			// pins the minimum width to the new width and moves the filter toolbar to row 2, and
			// the tool then offers full mode.
			Ui.ClickTool(form, "ViewModeTool");
			Assert.False(Ui.Get<Panel>(form, "PropsPanel").Visible);
			Assert.True(form.Width >= 230 && form.Width < width);
			Assert.Equal(form.Width, form.MinimumSize.Width);
			Assert.Equal(2, manager.Toolbars["QTFilterToolbar"].DockedRow);
			Assert.Equal(Ui.Str("FULL_MODE"), manager.Tools["ViewModeTool"].SharedProps.Caption);
			Assert.Equal(Ui.Str("FULL_MODE_TOOLTIP"), manager.Tools["ViewModeTool"].SharedProps.ToolTipText);

			// A second click restores the panel, the minimum size and the toolbar row, and
			// switches the caption back.
			Ui.ClickTool(form, "ViewModeTool");
			Assert.True(Ui.Get<Panel>(form, "PropsPanel").Visible);
			Assert.Equal(minimum, form.MinimumSize);
			Assert.Equal(1, manager.Toolbars["QTFilterToolbar"].DockedRow);
			Assert.Equal(Ui.Str("COMPACT_MODE"), manager.Tools["ViewModeTool"].SharedProps.Caption);
			Assert.Equal(Ui.Str("COMPACT_MODE_TOOLTIP"), manager.Tools["ViewModeTool"].SharedProps.ToolTipText);
			});
		}

		[Fact]
		public void ClosingClearsLaunchedOptionUnadvisesAndSavesSettings()
		{
			// WithEditor is not used here, because this test closes and reopens the editor itself.
			Ui.Run(() =>
			{
				Host host;
				QTRepositoryForm form = OpeningTests.Open(out host);
				// Settings are written under the folder named by XDG_CONFIG_HOME, which the test
				// reads to find the written files.
				string settings = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") + "/QTRepositoryEditor/";
				Assert.Equal(1, host.TestOptions.Get("IsORQTUILaunched"));
				form.SetBounds(40, 30, 600, 450);
				// Closing through the tool resets the launched option to 0 and drops every sink
				// the editor had advised on the application, the test and the shown action.
				Ui.ClickTool(form, "ToolClose");
				Assert.Equal(0, host.TestOptions.Get("IsORQTUILaunched"));
				Assert.Equal(0, host.ApplicationEvents[typeof(QTApplicationObjLib._IQTApplicationEvents)].SinkCount);
				Assert.Equal(0, host.ApplicationEvents[typeof(QTApplicationObjLib._IQTFrameEvents)].SinkCount);
				Assert.Equal(0, host.Test.Events[typeof(FlowIfsLib._DActionsEvents)].SinkCount);
				Assert.Equal(0, host.Test.Find("Action2").Events[typeof(ActionInterfacesWrapperLib._DTestComponentEvents)].SinkCount);
				Assert.True(File.Exists(settings + "ORQTUISettings.xml"));
				Assert.True(File.Exists(settings + "ORQTUIToolBarLayout.xml"));

				// A new editor on the same host restores the bounds that were saved on close.
				QTRepositoryForm again = Program.OpenEditor(host, null);
				again.Show();
				Ui.Pump(300);
				Assert.Equal(new Rectangle(40, 30, 600, 450), again.Bounds);
				again.Close();
			});
		}

		[Fact]
		public void HelpOpensTheEditorTopicFromMenuF1AndHelpRequest()
		{
			// Each help request is expected to add a line with the opened topic to this log, so
			// WaitLines waits for a line count.
			string log = Ui.HelpViewerLog();
			// The expected topic is the help file beside the test binaries, followed by "::/" and
			// the editor window's topic id.
			string topic = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CS_HelpID.CS_HelpID.DEFAULT_HELP_FILE) + "::/" + CS_HelpID.CS_HelpID.CS_ORM_OR_Window;
			OpeningTests.WithEditor((form, host) =>
			{
			Ui.ClickTool(form, "OREHelpTool");
			Assert.Equal(new[] { topic }, Ui.WaitLines(log, 1));
			Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.Focus();
			// F1 with the tree focused must add at least one request; the count is read afterwards
			// so the direct call below is checked on its own.
			Ui.Key(form, "F1");
			Assert.True(Ui.WaitLines(log, 2).Length >= 2);
			int count = File.ReadAllLines(log).Length;
			// Calling OnHelpRequested directly covers help that is requested without a key.
			Ui.Call(form, "OnHelpRequested", new HelpEventArgs(Point.Empty));
			Assert.Equal(topic, Ui.WaitLines(log, count + 1).Last());
			});
		}

		[Fact]
		public void SavedSettingsRestoreBoundsAndLayoutUnlessWrittenByAnotherType()
		{
			Ui.Run(() =>
			{
				Host host;
				QTRepositoryForm form = OpeningTests.Open(out host);
				string settings = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") + "/QTRepositoryEditor/ORQTUISettings.xml";
				// Row 2 differs from the default row 1, so a restored 2 proves that the toolbar
				// layout was saved.
				Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr").Toolbars["QTFilterToolbar"].DockedRow = 2;
				form.SetBounds(50, 40, 620, 460);
				form.Close();

				form = Program.OpenEditor(host, null);
				form.Show();
				Ui.Pump(300);
				Assert.Equal(new Rectangle(50, 40, 620, 460), form.Bounds);
				Assert.Equal(2, Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr").Toolbars["QTFilterToolbar"].DockedRow);
				form.Close();
				SettingsObj saved;
				// The settings file is a SOAP-serialized SettingsObj, so the test can read and
				// rewrite it.
				using (Stream stream = File.OpenRead(settings))
				{
					saved = (SettingsObj)new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Deserialize(stream);
				}
				Assert.Equal(620, saved.Width);

				// A changed AssemblyName marks the file as written by another type; the editor
				// must then ignore it, fall back to bounds 0,0,560,420 and row 1, and keep the
				// file as .bak.
				saved.AssemblyName = "Another.Settings, Another";
				using (Stream stream = File.Create(settings))
				{
					new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Serialize(stream, saved);
				}
				form = Program.OpenEditor(host, null);
				form.Show();
				Ui.Pump(300);
				Assert.Equal(new Rectangle(0, 0, 560, 420), form.Bounds);
				Assert.Equal(1, Ui.Get<UltraToolbarsManager>(form, "ultraToolbarsMngr").Toolbars["QTFilterToolbar"].DockedRow);
				Assert.True(File.Exists(settings + ".bak"));
				form.Close();
			});
		}

		[Fact]
		public void ToolbarListNeverOpens()
		{
			OpeningTests.WithEditor((form, host) =>
			{
			// The first control in the top dock area is the toolbar; the point 3 pixels in from
			// its right edge and 5 down is right-clicked with the real mouse, and no dropdown may
			// be open afterwards.
			Control toolbar = Ui.Get<Control>(form, "_ORBaseForm_Toolbars_Dock_Area_Top").Controls[0];
			Point point = toolbar.PointToScreen(new Point(toolbar.Width - 3, 5));
			form.Activate();
			System.Diagnostics.Process.Start("xdotool", "mousemove " + point.X + " " + point.Y + " click 3").WaitForExit();
			Ui.Pump(300);
			Assert.Null(Infragistics.Win.DropDownManager.GetCurrentDropDownControl(form));
			});
		}
	}
}
