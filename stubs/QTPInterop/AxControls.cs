// Stand-ins for the host's two ActiveX controls that the editor places on its form: the test
// object properties grid and the checkpoint UI, as plain WinForms controls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ObjectManagerLib;

namespace AxTestObjectPropsGridLib
{
	public class _ITOPropsGridCtrlEvents_OnButtonClickEvent
	{
	}

	public class _ITOPropsGridCtrlEvents_OnEditEvent
	{
	}

	public delegate void _ITOPropsGridCtrlEvents_OnButtonClickEventHandler(object sender, _ITOPropsGridCtrlEvents_OnButtonClickEvent e);
	public delegate void _ITOPropsGridCtrlEvents_OnEditEventHandler(object sender, _ITOPropsGridCtrlEvents_OnEditEvent e);

	/// <summary>Lists the properties of the selected test object.</summary>
	public class AxTOPropsGridCtrl : UserControl, ISupportInitialize
	{
		private DataGridView m_Grid = new DataGridView();
		private ITestObject m_TestObject;

		public event _ITOPropsGridCtrlEvents_OnButtonClickEventHandler OnButtonClick;
		public event _ITOPropsGridCtrlEvents_OnEditEventHandler OnEdit;

		public AxTOPropsGridCtrl()
		{
			m_Grid.Dock = DockStyle.Fill;
			m_Grid.AllowUserToAddRows = false;
			m_Grid.AllowUserToDeleteRows = false;
			m_Grid.RowHeadersVisible = false;
			m_Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			m_Grid.Columns.Add("Property", "Property");
			m_Grid.Columns.Add("Value", "Value");
			DataGridViewButtonColumn buttons = new DataGridViewButtonColumn();
			buttons.Text = "...";
			buttons.UseColumnTextForButtonValue = true;
			buttons.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			buttons.Width = 24;
			m_Grid.Columns.Add(buttons);
			m_Grid.Columns[0].ReadOnly = true;
			m_Grid.CellEndEdit += new DataGridViewCellEventHandler(m_Grid_CellEndEdit);
			m_Grid.CellContentClick += new DataGridViewCellEventHandler(m_Grid_CellContentClick);
			Controls.Add(m_Grid);
		}

		/// <summary>A row's "..." button raises OnButtonClick and starts editing that row's value.</summary>
		private void m_Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex != 2 || e.RowIndex < 0 || ReadOnly)
			{
				return;
			}
			if (OnButtonClick != null)
			{
				OnButtonClick(this, new _ITOPropsGridCtrlEvents_OnButtonClickEvent());
			}
			m_Grid.CurrentCell = m_Grid.Rows[e.RowIndex].Cells[1];
			m_Grid.BeginEdit(true);
		}

		/// <summary>An edited value is set on the test object (after the edit ends) and OnEdit is raised.</summary>
		private void m_Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			ITestObject testObject = m_TestObject;
			string name = (string)m_Grid.Rows[e.RowIndex].Cells[0].Value;
			object value = m_Grid.Rows[e.RowIndex].Cells[1].Value;
			if (testObject == null || Convert.ToString(value) == Convert.ToString(testObject.GetProperty(name)))
			{
				return;
			}
			BeginInvoke((MethodInvoker)delegate
			{
				try
				{
					testObject.SetProperty(name, value);
				}
				catch (Exception error)
				{
					MessageBox.Show(this, error.Message);
					TestObject = testObject;
				}
				if (OnEdit != null)
				{
					OnEdit(this, new _ITOPropsGridCtrlEvents_OnEditEvent());
				}
			});
		}

		public bool ReadOnly
		{
			get { return m_Grid.Columns[1].ReadOnly; }
			set { m_Grid.Columns[1].ReadOnly = value; }
		}

		/// <summary>The test object shown (an ObjectManagerLib.ITestObject), or null.</summary>
		public object TestObject
		{
			get { return m_TestObject; }
			set
			{
				m_TestObject = value as ITestObject;
				m_Grid.Rows.Clear();
				if (m_TestObject == null)
				{
					return;
				}
				foreach (string name in m_TestObject.PropertyNames)
				{
					m_Grid.Rows.Add(name, Convert.ToString(m_TestObject.GetProperty(name)));
				}
			}
		}

		public void BeginInit()
		{
			SuspendLayout();
		}

		public void EndInit()
		{
			ResumeLayout(false);
		}
	}
}

namespace AxCheckpointUILib
{
	/// <summary>The checkpoint settings pane; it holds no checkpoint in this stand-in.</summary>
	public class AxCheckpointUI : UserControl
	{
		public bool ReadOnly
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}
	}
}
