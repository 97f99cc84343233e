/*
 * Two dialogs of the object tree editor. FindReplace builds a fresh FindData from its boxes on
 * each click, stores it in the editor tree's m_FindData and then asks the tree to find or replace,
 * so the tree always works with the criteria on screen. AddNewObjectForm reads a class, a name and
 * a grid of property pairs and passes them to the object manager's Add under the parent path taken
 * in Init. Init must supply the object manager before OK is pressed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Dorvevia.QTP.RepositoryEditorBase;

namespace Dorvevia.QTP.ORObjectView
{
	/// <summary>Criteria of a find in the tree; an empty class list matches every class.</summary>
	public class FindData
	{
		/// <summary>
		/// Empty means any property name; otherwise the name must be equal, case included.
		/// </summary>
		public string m_sFindPropName;
		/// <summary>
		/// Searched as literal text (escaped into a regex) inside the property value; empty matches
		/// any value.
		/// </summary>
		public string m_sFindPropValue;
		public string m_sFindLogicalName;
		/// <summary>
		/// Compared with each object's Collection; the dialog puts in at most one class.
		/// </summary>
		public ArrayList m_FindMicClassArr;
		/// <summary>
		/// Both flags shape the regex that the tree builds for every text criterion.
		/// </summary>
		public bool m_bMatchCase;
		public bool m_bMatchWholeWord;
	}

	/// <summary>
	/// The modeless find and replace dialog of the editor: its criteria go into the tree's
	/// m_FindData; Find Next selects the next matching object, Replace and Replace All change the
	/// matching objects through the object manager.
	/// </summary>
	public class FindReplace : Form
	{
		private ORBaseForm m_Editor;
		private TextBox m_NameBox = new TextBox();
		private TextBox m_ClassBox = new TextBox();
		private TextBox m_PropNameBox = new TextBox();
		private TextBox m_PropValueBox = new TextBox();
		private TextBox m_ReplaceBox = new TextBox();
		private CheckBox m_MatchCase = new CheckBox();
		private CheckBox m_WholeWord = new CheckBox();
		private Button m_FindNext = new Button();
		private Button m_Replace = new Button();
		private Button m_ReplaceAll = new Button();

		public FindReplace(ORBaseForm owner, IntPtr rack)
		{
			m_Editor = owner;
			Text = "Find and Replace";
			ClientSize = new System.Drawing.Size(380, 180);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			string[] labels = { "Name:", "Class:", "Property:", "Value:", "Replace with:" };
			TextBox[] boxes = { m_NameBox, m_ClassBox, m_PropNameBox, m_PropValueBox, m_ReplaceBox };
			for (int i = 0; i < boxes.Length; i++)
			{
				Label label = new Label();
				label.Text = labels[i];
				// Labels sit 4 px below their boxes to line up the text. The fifth row gets 24 px
				// more to leave room for the check boxes: i = 4 gives a box at 10 + 112 + 24 =
				// 146, below the check boxes at 122.
				label.SetBounds(10, 14 + i * 28 + (i == 4 ? 24 : 0), 85, 20);
				boxes[i].SetBounds(95, 10 + i * 28 + (i == 4 ? 24 : 0), 180, 20);
				Controls.Add(label);
				Controls.Add(boxes[i]);
			}
			m_MatchCase.Text = "Match case";
			m_MatchCase.SetBounds(95, 122, 90, 20);
			m_WholeWord.Text = "Match whole word";
			m_WholeWord.SetBounds(185, 122, 130, 20);
			m_FindNext.Text = "Find Next";
			m_Replace.Text = "Replace";
			m_ReplaceAll.Text = "Replace All";
			Button close = new Button();
			close.Text = "Close";
			Button[] buttons = { m_FindNext, m_Replace, m_ReplaceAll, close };
			for (int i = 0; i < buttons.Length; i++)
			{
				// Stacked in one column at y = 10, 40, 70 and 100.
				buttons[i].SetBounds(290, 10 + i * 30, 80, 23);
			}
			m_FindNext.Click += new EventHandler(m_FindNext_Click);
			m_Replace.Click += new EventHandler(m_Replace_Click);
			// Both replace buttons share one handler, which tells them apart by sender.
			m_ReplaceAll.Click += new EventHandler(m_Replace_Click);
			close.Click += delegate { Close(); };
			Controls.AddRange(new Control[] { m_MatchCase, m_WholeWord, m_FindNext, m_Replace, m_ReplaceAll, close });
			// Enter runs Find Next.
			AcceptButton = m_FindNext;
		}

		public void EnableButtons(bool bEnable)
		{
			m_FindNext.Enabled = bEnable;
			m_Replace.Enabled = bEnable;
			m_ReplaceAll.Enabled = bEnable;
		}

		/// <summary>The replace part is usable only while the editor is writable.</summary>
		public void EnableReplace(bool bEnable)
		{
			m_ReplaceBox.Enabled = bEnable;
			// The buttons are hidden rather than disabled, so a read-only editor shows only the
			// find part.
			m_Replace.Visible = bEnable;
			m_ReplaceAll.Visible = bEnable;
		}

		/// <summary>Hands the dialog's criteria to the tree.</summary>
		private ORTreeControl SetCriteria()
		{
			FindData find = new FindData();
			find.m_sFindLogicalName = m_NameBox.Text;
			find.m_FindMicClassArr = new ArrayList();
			// An empty class box leaves the list empty, which matches every class.
			if (m_ClassBox.Text.Length > 0)
			{
				find.m_FindMicClassArr.Add(m_ClassBox.Text);
			}
			find.m_sFindPropName = m_PropNameBox.Text;
			find.m_sFindPropValue = m_PropValueBox.Text;
			find.m_bMatchCase = m_MatchCase.Checked;
			find.m_bMatchWholeWord = m_WholeWord.Checked;
			ORTreeControl tree = m_Editor.TreeControl;
			tree.m_FindData = find;
			return tree;
		}

		private void m_FindNext_Click(object sender, EventArgs e)
		{
			string errorMsg = null;
			bool bJustWarning = false;
			// DoFind(true) starts after the selected node and wraps around. When nothing matches,
			// errorMsg holds the no-match text and bJustWarning is true, so a warning icon is
			// shown.
			if (!SetCriteria().DoFind(true, ref errorMsg, ref bJustWarning))
			{
				MessageBox.Show(this, errorMsg, Text, MessageBoxButtons.OK, bJustWarning ? MessageBoxIcon.Warning : MessageBoxIcon.Error);
			}
		}

		/// <summary>Replace changes the selected object when it matches, then finds the next; Replace All changes every match.</summary>
		private void m_Replace_Click(object sender, EventArgs e)
		{
			ORTreeControl tree = SetCriteria();
			try
			{
				// With false, only the selected node is changed, and only if it matches and is
				// neither read-only, shared nor a shadow node.
				tree.DoReplace(m_ReplaceBox.Text, sender == m_ReplaceAll);
			}
			catch (Exception error)
			{
				MessageBox.Show(this, error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Only Replace moves on to the next match; Replace All stops, and a failed replace
			// returns before this.
			if (sender == m_Replace)
			{
				m_FindNext_Click(sender, e);
			}
		}
	}

	/// <summary>
	/// The dialog that defines a new test object: its class, logical name and description
	/// properties. OK adds it under the active object (or at the top) through the object manager.
	/// </summary>
	public class AddNewObjectForm : Form
	{
		private TextBox m_ClassBox = new TextBox();
		private TextBox m_NameBox = new TextBox();
		private DataGridView m_PropertiesGrid = new DataGridView();
		private ObjectManagerLib.IObjectManager m_OM;
		private string m_ParentPath = "";
		private bool m_bObjectsAdded;

		/// <summary>usage: how the description is used; nObjects: how many objects the dialog defines.</summary>
		public AddNewObjectForm(ObjectManagerLib.tagParamUsage usage, int nObjects)
		{
			Text = "Define New Test Object";
			ClientSize = new System.Drawing.Size(360, 300);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			Label classLabel = new Label();
			classLabel.Text = "Class:";
			classLabel.SetBounds(10, 14, 90, 20);
			m_ClassBox.SetBounds(100, 10, 250, 20);
			Label nameLabel = new Label();
			nameLabel.Text = "Name:";
			nameLabel.SetBounds(10, 42, 90, 20);
			m_NameBox.SetBounds(100, 38, 250, 20);
			Label propertiesLabel = new Label();
			propertiesLabel.Text = "Description properties:";
			propertiesLabel.SetBounds(10, 70, 200, 20);
			m_PropertiesGrid.SetBounds(10, 90, 340, 165);
			m_PropertiesGrid.RowHeadersVisible = false;
			m_PropertiesGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			m_PropertiesGrid.Columns.Add("Property", "Property");
			m_PropertiesGrid.Columns.Add("Value", "Value");
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(194, 266, 75, 23);
			ok.Click += new EventHandler(ok_Click);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			// Cancel closes through its DialogResult. OK has none, so a refused add leaves the
			// dialog open with its entries.
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(275, 266, 75, 23);
			Controls.AddRange(new Control[] { classLabel, m_ClassBox, nameLabel, m_NameBox, propertiesLabel, m_PropertiesGrid, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>activeObject: the ObjectManagerLib.ITestObject to add under, or null for the top.</summary>
		public void Init(IntPtr rack, ObjectManagerLib.IObjectManager om, object activeObject)
		{
			m_OM = om;
			ObjectManagerLib.ITestObject parent = activeObject as ObjectManagerLib.ITestObject;
			// An empty parent path adds the object at the top level.
			m_ParentPath = parent == null ? "" : parent.FullPath;
		}

		public bool ObjectsAdded
		{
			get { return m_bObjectsAdded; }
		}

		private void ok_Click(object sender, EventArgs e)
		{
			ArrayList names = new ArrayList();
			ArrayList values = new ArrayList();
			foreach (DataGridViewRow row in m_PropertiesGrid.Rows)
			{
				// Skips the grid's new-row placeholder and rows with no property name; a missing
				// value is sent as an empty string.
				if (!row.IsNewRow && row.Cells[0].Value != null)
				{
					names.Add(row.Cells[0].Value.ToString());
					values.Add(row.Cells[1].Value == null ? "" : row.Cells[1].Value.ToString());
				}
			}
			try
			{
				// Checked inside the try so that a missing class is reported the same way as a
				// refusal by the object manager.
				if (m_ClassBox.Text.Trim().Length == 0)
				{
					throw new ArgumentException("Enter the class of the test object.");
				}
				// Names and values are parallel arrays in grid order; the class is trimmed but the
				// name is passed as typed.
				m_OM.Add(m_ParentPath, m_ClassBox.Text.Trim(), m_NameBox.Text, (string[])names.ToArray(typeof(string)), values.ToArray());
			}
			catch (Exception error)
			{
				MessageBox.Show(this, error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Set only after Add succeeded. Setting DialogResult closes the dialog when it was
			// shown with ShowDialog, and callers can then read ObjectsAdded.
			m_bObjectsAdded = true;
			DialogResult = DialogResult.OK;
		}
	}
}
