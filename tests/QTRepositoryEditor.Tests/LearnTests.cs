using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dorvevia.QTP.ORObjectView;
using Dorvevia.QTP.QTRepositoryEditor;
using Xunit;

namespace QTRepositoryEditor.Tests
{
	public class LearnTests
	{
		/// <summary>Points at the application object of a full path (null cancels) in the next pointing window.</summary>
		private static void PointAt(string fullPath, System.Action whilePointing = null, string title = "Point at an object")
		{
			// Handles only the next window with this title; other windows are passed over by
			// returning false.
			Ui.WhenDialog(window =>
			{
				if (window.Text != title)
				{
					return false;
				}
				if (whilePointing != null)
				{
					// Runs while the pointing window is open, so the editor's state can be
					// observed mid-pointing.
					whilePointing();
				}
				TreeView tree = (TreeView)window.Controls[0];
				if (fullPath == null)
				{
					return Ui.ClickButton(window, "Cancel");
				}
				// The path must exist in the pointing window's tree, otherwise indexing the result
				// throws.
				tree.SelectedNode = tree.Nodes.Find(fullPath, true)[0];
				return Ui.ClickButton(window, "OK");
			});
		}

		private static string Selected(QTRepositoryForm form)
		{
			return Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.SelectedNode.Name;
		}

		[Fact]
		public void LocateInRepositorySelectsThePointedObject()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				PointAt("Window(\"Main\").WinButton(\"Exit\")");
				Ui.ClickTool(form, "ToolShowObjectFromAUT");
				Assert.Equal("Window(\"Main\").WinButton(\"Exit\")", Selected(form));

				List<string> messages = new List<string>();
				// An object the repository does not hold brings up a not-found message.
				PointAt("Window(\"Help\")");
				Ui.AnswerMessage("OK", messages);
				Ui.ClickTool(form, "ToolShowObjectFromAUT");
				Assert.Equal(new[] { Ui.Str("OBJECT_NOT_FOUND") }, messages);
				// Cancelling the pointer leaves the selection where it was.
				PointAt(null);
				Ui.ClickTool(form, "ToolShowObjectFromAUT");
				Assert.Equal("Window(\"Main\").WinButton(\"Exit\")", Selected(form));
			});
		}

		[Fact]
		public void AddObjectsLearnsThePointedObjectWithItsParents()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				bool inLearn = false;
				PointAt("Window(\"Login\").WinButton(\"Cancel\")", () => inLearn = form.IsInLearn());
				Ui.ClickTool(form, "ToolAddObjects");
				// The editor is in learn mode only while the pointing window is open.
				Assert.True(inLearn);
				Assert.False(form.IsInLearn());
				QTPHost.ObjectManager local = host.Test.Find("Action2").LocalObjects;
				// The parent window is learned along with the pointed object.
				Assert.Equal("Login", local.Find("Window(\"Login\")").GetProperty("text"));
				Assert.Equal("Cancel", local.Find("Window(\"Login\").WinButton(\"Cancel\")").GetProperty("text"));
				Assert.Contains("Login{Cancel;};", OpeningTests.Shape(Ui.Get<ORTreeControl>(form, "orTreeControl").ultraTree.Nodes));
				PointAt(null);
				Ui.ClickTool(form, "ToolAddObjects");
				// The count is the starting four plus the window and button just learned;
				// cancelling adds nothing.
				Assert.Equal(4 + 2, local.Objects.Count);
			});
		}

		[Fact]
		public void AddedObjectsTakeANameNoSiblingHas()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				foreach (string name in new[] { "Login", "OrdersService" })
				{
					// Siblings named Login and OrdersService already exist, so learned objects
					// take a _1 suffix.
					host.Test.Find("Action2").Composite.Add("", "Dialog", name, new string[0], new object[0]);
				}
				PointAt("Window(\"Login\").WinButton(\"Cancel\")");
				Ui.ClickTool(form, "ToolAddObjects");
				QTPHost.ObjectManager local = host.Test.Find("Action2").LocalObjects;
				Assert.Equal("Cancel", local.Find("Window(\"Login_1\").WinButton(\"Cancel\")").GetProperty("text"));
				PointAt("WebService(\"OrdersService\")", null, "Web Services");
				Ui.ClickTool(form, "WebServicesAddObjectsTool");
				Assert.NotNull(local.Find("WebService(\"OrdersService_1\")"));
			});
		}

		[Fact]
		public void UpdateFromApplicationAndHighlight()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				List<string> messages = new List<string>();
				Ui.Get<ComboBox>(form, "ActionCombo").SelectedItem = "Action1";
				Ui.Pump();
				OpeningTests.Select(form, "Window(\"Login\").WinEdit(\"User\")");
				Ui.ClickTool(form, "ToolUpdateFromApplication");
				QTPHost.ObjectManager local = host.Test.Find("Action1").LocalObjects;
				Assert.Equal("User name:", local.Find("Window(\"Login\").WinEdit(\"User\")").GetProperty("attached text"));
				Ui.ClickTool(form, "ToolUndo");
				// One undo restores the value the update replaced.
				Assert.Equal("User:", local.Find("Window(\"Login\").WinEdit(\"User\")").GetProperty("attached text"));
				OpeningTests.Select(form, "Window(\"Login\").WinEdit(\"Password\")");
				// Password is not in the application, so updating it brings up a not-found
				// message; it is checked together with the highlight one below.
				Ui.AnswerMessage("OK", messages);
				Ui.ClickTool(form, "ToolUpdateFromApplication");

				OpeningTests.Select(form, "Window(\"Main\").WinButton(\"Exit\")");
				Ui.ClickTool(form, "ToolHighlightObjectInAUT");
				Assert.True(host.ApplicationUnderTest.Window.Visible);
				Assert.Equal("Window(\"Main\").WinButton(\"Exit\")", ((TreeView)host.ApplicationUnderTest.Window.Controls[0]).SelectedNode.Name);
				OpeningTests.Select(form, "Window(\"Login\").WinEdit(\"Password\")");
				Ui.AnswerMessage("OK", messages);
				Ui.ClickTool(form, "ToolHighlightObjectInAUT");
				Assert.Equal(new[] { Ui.Str("OBJECT_NOT_FOUND"), Ui.Str("OBJECT_NOT_FOUND") }, messages);
				// Highlighting leaves the application window open, so it is closed here.
				host.ApplicationUnderTest.Window.Close();
			});
		}

		[Fact]
		public void ObjectSpyListsThePointedObject()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				string[] shown = null;
				Ui.WhenDialog(window =>
				{
					if (window.Text != "Object Spy")
					{
						return false;
					}
					TreeView tree = (TreeView)window.Controls[0];
					tree.SelectedNode = tree.Nodes.Find("Window(\"Main\").WinButton(\"Exit\")", true)[0];
					shown = ((ListBox)window.Controls[1]).Items.Cast<string>().ToArray();
					return Ui.ClickButton(window, "Close");
				});
				Ui.ClickTool(form, "ToolOpenObjectSpy");
				Assert.Equal(new[] { "Class: WinButton", "nativeclass = Button", "text = Exit" }, shown);
			});
		}

		[Fact]
		public void WebServicesToolFollowsTheAddInAndAddsTheChosenService()
		{
			OpeningTests.WithEditor((form, host) =>
			{
				Assert.True(Ui.Get<Infragistics.Win.UltraWinToolbars.UltraToolbarsManager>(form, "ultraToolbarsMngr").Tools["WebServicesAddObjectsTool"].SharedProps.Visible);
				PointAt("WebService(\"OrdersService\")", null, "Web Services");
				Ui.ClickTool(form, "WebServicesAddObjectsTool");
				Assert.Equal("http://localhost/orders?wsdl", host.Test.Find("Action2").LocalObjects.Find("WebService(\"OrdersService\")").GetProperty("wsdl"));
			});
			Ui.Run(() =>
			{
				Ui.NewSettingsFolder();
				string folder = Ui.CopySampleTest();
				string testFile = System.IO.Path.Combine(folder, "Test.xml");
				// Without the WebServices add-in listed in Test.xml, the web services tool is
				// hidden.
				System.IO.File.WriteAllText(testFile, System.IO.File.ReadAllText(testFile).Replace("AddIns=\"WebServices\"", "AddIns=\"\""));
				QTRepositoryForm form = QTPHost.Program.OpenEditor(QTPHost.Host.Load(folder), null);
				form.Show();
				Ui.Pump(300);
				Assert.False(Ui.Get<Infragistics.Win.UltraWinToolbars.UltraToolbarsManager>(form, "ultraToolbarsMngr").Tools["WebServicesAddObjectsTool"].SharedProps.Visible);
				form.Close();
			});
		}
	}
}
