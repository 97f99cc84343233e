using System;
using System.Collections;
using System.Windows.Forms;
using Dorvevia.QTP.RepositoryEditorBase;

namespace Dorvevia.QTP.ORObjectView
{
	/// <summary>Criteria of a find in the tree; an empty class list matches every class.</summary>
	public class FindData
	{
		public string m_sFindPropName;
		public string m_sFindPropValue;
		public string m_sFindLogicalName;
		public ArrayList m_FindMicClassArr;
		public bool m_bMatchCase;
		public bool m_bMatchWholeWord;
	}

	/// <summary>The modeless find and replace dialog of the editor.</summary>
	public class FindReplace : Form
	{
		public FindReplace(ORBaseForm owner, IntPtr rack)
		{
			throw new NotImplementedException();
		}

		public void EnableButtons(bool bEnable)
		{
			throw new NotImplementedException();
		}

		public void EnableReplace(bool bEnable)
		{
			throw new NotImplementedException();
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
				if (!row.IsNewRow && row.Cells[0].Value != null)
				{
					names.Add(row.Cells[0].Value.ToString());
					values.Add(row.Cells[1].Value == null ? "" : row.Cells[1].Value.ToString());
				}
			}
			try
			{
				if (m_ClassBox.Text.Trim().Length == 0)
				{
					throw new ArgumentException("Enter the class of the test object.");
				}
				m_OM.Add(m_ParentPath, m_ClassBox.Text.Trim(), m_NameBox.Text, (string[])names.ToArray(typeof(string)), values.ToArray());
			}
			catch (Exception error)
			{
				MessageBox.Show(this, error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			m_bObjectsAdded = true;
			DialogResult = DialogResult.OK;
		}
	}
}
