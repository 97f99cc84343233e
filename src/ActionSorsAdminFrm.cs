/*
 * Edits which repository files each action of the active test uses, keeping two maps in step: one
 * from a repository path to the names of the actions that use it, and one from an action name to
 * its repository paths. The constructor reads both maps from the test flow through COM objects on
 * the object rack, and Load fills the grid with one row per repository path. Choosing a row fills
 * the two list boxes from the maps. Leaving that row, or pressing OK, copies the list boxes back
 * into both maps through UpdateSORHashTables, keyed by m_CurrSorPath. OK then writes each changed
 * list back to its action and closes the dialog.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using FlowIfsLib;
using System.Reflection;
using System.Data;
using System.Resources;
using System.IO;
using Dorvevia.QTP.NetUtils;
using Infragistics.Win.UltraWinGrid;
using ActionInterfacesWrapperLib;

namespace Dorvevia.QTP.QTRepositoryEditor
{

	/// <summary> 
	/// Summary description for ActionSorsAdminFrm.
	/// </summary>
	public class ActionSorsAdminFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raw interface pointer supplied by the caller. Each method that needs the rack wraps it
		/// again with GetObjectForIUnknown and releases that wrapper when done.
		/// </summary>
		private IntPtr m_Rack = System.IntPtr.Zero;
		/*Class members*/
		private ActionInterfacesWrapperLib.ITestComponentContainer m_testComponentContainer = null;
		/// <summary>
		/// Key is a repository path in UI form. Value is an ArrayList of the names of the actions
		/// that use it. A path added with the Add button starts with an empty list.
		/// </summary>
		private System.Collections.Hashtable m_SORToContainingActionsHash;	//SorToActionHash
		/// <summary>
		/// Key is an action name. Value is an ArrayList of repository UI paths in the order the
		/// action lists them. Actions with no repositories still have an entry, so they appear in
		/// the available list.
		/// </summary>
		private System.Collections.Hashtable m_ActionToAssociatedSORsHash; //ActionToSorHash
		/// <summary>
		/// Loaded from the string resources of the assembly that holds QTRepositoryForm. It
		/// supplies the message texts, captions, file filter and extension.
		/// </summary>
		private System.Resources.ResourceManager m_StringResourceMngr = null;
		/// <summary>
		/// Converts paths between the virtual form stored in actions and the UI form shown in the
		/// grid. When it is null, paths are used unconverted.
		/// </summary>
		private QTApplicationObjLib.IQTFileDB3  m_pQTFileDB = null;		
		/// <summary>
		/// Used only by ValidateFilePath, to turn a virtual path into a local path before checking
		/// that the file exists.
		/// </summary>
		private TestStorageHelperLib.IFileLocator4 m_pFileLocator = null;
		/// <summary>
		/// Repository whose actions the two list boxes show. An empty string means no repository is
		/// current. UpdateSORHashTables writes the list boxes back under this key, so it must run
		/// before this value changes.
		/// </summary>
		private string m_CurrSorPath = "";
		/// <summary>
		/// Maps a grid cell's original value to the path it was renamed to. OK uses it to match
		/// paths read from an action against the renamed entries in the maps.
		/// </summary>
		private System.Collections.Hashtable m_OriginalSorNameTORenamedSorHash;
		/// <summary>
		/// Set from the flow when the constructor runs. When true, editing is disabled,
		/// UpdateSORHashTables is not called on row changes, and OK only closes the dialog.
		/// </summary>
		private bool m_bReadOnly = false;

		/// <summary>
		/// Data source of the grid, with a single "Sors" column. Rows are only ever appended, so a
		/// row index in this table is the same row index in the grid.
		/// </summary>
		private System.Data.DataTable m_SorsDataTable = null;
		
		//	this flag is required when we change the sor's path from the grid view (N_N)
		private bool m_bIgnoreCellUpdate = false;

		/// <summary>
		/// Path to make the active row when the grid is first filled. When it is empty, the first
		/// row is used instead.
		/// </summary>
		private string m_sorToSelect = "";

		private System.Windows.Forms.GroupBox m_AvailableActionsgroupBox;
		private System.Windows.Forms.GroupBox m_AssociatedActionsGroupBox;
		private System.Windows.Forms.Button m_BtnOK;
		private System.Windows.Forms.Button m_BtnCancel;
		private System.Windows.Forms.Button m_BtnHelp;
		private System.Windows.Forms.Button m_BtnAddAction;
		private System.Windows.Forms.Button m_BtnAddAllActions;
		private System.Windows.Forms.Label RepositoriesLabel;
		private System.Windows.Forms.Button m_DelSorBtn;
		private System.Windows.Forms.Button m_AddSorBtn;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button m_BtnRemoveAction;
		private System.Windows.Forms.Button m_BtnRemoveAllActions;
		private System.Windows.Forms.GroupBox groupBox_line;
		/// <summary>
		/// One row per repository path. Editing a cell renames the path through BeforeCellUpdate
		/// and ReplaceLabelEdit.
		/// </summary>
		private Infragistics.Win.UltraWinGrid.UltraGrid m_SorsGrid;
		public Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditor1;
		/// <summary>
		/// Actions tied to the current repository. UpdateSORHashTables reads its items as the new
		/// association, so the maps only change when that method runs.
		/// </summary>
		private System.Windows.Forms.ListBox m_SelectedActionsList;
		/// <summary>
		/// Actions of the flow that are not tied to the current repository, rebuilt on every row
		/// change.
		/// </summary>
		private System.Windows.Forms.ListBox m_AvailableActionsList;

		/// <summary>
		/// rack is the caller's object rack pointer. SORUIPathToSelect is the UI path of the row to
		/// select first. Any exception thrown during setup is swallowed, which leaves the dialog
		/// with whatever state had been built so far.
		/// </summary>
		public ActionSorsAdminFrm(System.IntPtr rack, String SORUIPathToSelect)
		{
			// Setup order matters. The grid's data table must exist before Load adds rows. The
			// file database must be fetched before the flow is read, so that repository paths are
			// converted to UI form while the maps are built.
			try
			{
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_Rack = rack;
			m_ActionToAssociatedSORsHash = new System.Collections.Hashtable();
			m_SORToContainingActionsHash = new System.Collections.Hashtable();
			m_OriginalSorNameTORenamedSorHash = new System.Collections.Hashtable();
			m_sorToSelect = SORUIPathToSelect;

			// Looks up the string table by name in the assembly that contains QTRepositoryForm,
			// not in this form's own resources.
			m_StringResourceMngr = new System.Resources.ResourceManager("QTRepositoryEditor.Res.Strings", System.Reflection.Assembly.GetAssembly(typeof(QTRepositoryForm)));

			// Creates and binds the data table. It must run before InitUIWithSORs, which adds rows
			// to it.
			InitGridSettings();

			//get the QTFileDB and the file locator interfaces off our object rack
			//and save them for use as needed
			this.GetQTFileDBAndLocator();

			//Get the flow object to retrieve the information we need.
			this.RetrieveTestFlowAndActions();
			
			}
			catch(Exception e)
			{
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer components are disposed here. The COM references this form holds
			// are released in the Closing handler instead.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ActionSorsAdminFrm));
			Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Sors");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.m_AvailableActionsgroupBox = new System.Windows.Forms.GroupBox();
			this.m_AvailableActionsList = new System.Windows.Forms.ListBox();
			this.m_AssociatedActionsGroupBox = new System.Windows.Forms.GroupBox();
			this.m_SelectedActionsList = new System.Windows.Forms.ListBox();
			this.m_BtnOK = new System.Windows.Forms.Button();
			this.m_BtnCancel = new System.Windows.Forms.Button();
			this.m_BtnHelp = new System.Windows.Forms.Button();
			this.m_BtnAddAction = new System.Windows.Forms.Button();
			this.m_BtnAddAllActions = new System.Windows.Forms.Button();
			this.m_BtnRemoveAction = new System.Windows.Forms.Button();
			this.m_BtnRemoveAllActions = new System.Windows.Forms.Button();
			this.RepositoriesLabel = new System.Windows.Forms.Label();
			this.m_DelSorBtn = new System.Windows.Forms.Button();
			this.m_AddSorBtn = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox_line = new System.Windows.Forms.GroupBox();
			this.m_SorsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
			this.m_AvailableActionsgroupBox.SuspendLayout();
			this.m_AssociatedActionsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_SorsGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraTextEditor1
			// 
			this.ultraTextEditor1.AccessibleDescription = resources.GetString("ultraTextEditor1.AccessibleDescription");
			this.ultraTextEditor1.AccessibleName = resources.GetString("ultraTextEditor1.AccessibleName");
			this.ultraTextEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ultraTextEditor1.Anchor")));
			this.ultraTextEditor1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ultraTextEditor1.BackgroundImage")));
			editorButton1.AccessibleDescription = resources.GetString("editorButton1.AccessibleDescription");
			editorButton1.AccessibleName = resources.GetString("editorButton1.AccessibleName");
			editorButton1.Text = resources.GetString("editorButton1.Text");
			this.ultraTextEditor1.ButtonsRight.Add(editorButton1);
			this.ultraTextEditor1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ultraTextEditor1.Dock")));
			this.ultraTextEditor1.Enabled = ((bool)(resources.GetObject("ultraTextEditor1.Enabled")));
			this.ultraTextEditor1.Font = ((System.Drawing.Font)(resources.GetObject("ultraTextEditor1.Font")));
			this.ultraTextEditor1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ultraTextEditor1.ImeMode")));
			this.ultraTextEditor1.Location = ((System.Drawing.Point)(resources.GetObject("ultraTextEditor1.Location")));
			this.ultraTextEditor1.Name = "ultraTextEditor1";
			this.ultraTextEditor1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ultraTextEditor1.RightToLeft")));
			this.ultraTextEditor1.Size = ((System.Drawing.Size)(resources.GetObject("ultraTextEditor1.Size")));
			this.ultraTextEditor1.TabIndex = ((int)(resources.GetObject("ultraTextEditor1.TabIndex")));
			this.ultraTextEditor1.Text = resources.GetString("ultraTextEditor1.Text");
			this.toolTip1.SetToolTip(this.ultraTextEditor1, resources.GetString("ultraTextEditor1.ToolTip"));
			this.ultraTextEditor1.Visible = ((bool)(resources.GetObject("ultraTextEditor1.Visible")));
			this.ultraTextEditor1.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.ultraTextEditor1_EditorButtonClick);
			// 
			// m_AvailableActionsgroupBox
			// 
			this.m_AvailableActionsgroupBox.AccessibleDescription = resources.GetString("m_AvailableActionsgroupBox.AccessibleDescription");
			this.m_AvailableActionsgroupBox.AccessibleName = resources.GetString("m_AvailableActionsgroupBox.AccessibleName");
			this.m_AvailableActionsgroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_AvailableActionsgroupBox.Anchor")));
			this.m_AvailableActionsgroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_AvailableActionsgroupBox.BackgroundImage")));
			this.m_AvailableActionsgroupBox.Controls.Add(this.m_AvailableActionsList);
			this.m_AvailableActionsgroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_AvailableActionsgroupBox.Dock")));
			this.m_AvailableActionsgroupBox.Enabled = ((bool)(resources.GetObject("m_AvailableActionsgroupBox.Enabled")));
			this.m_AvailableActionsgroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_AvailableActionsgroupBox.Font")));
			this.m_AvailableActionsgroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_AvailableActionsgroupBox.ImeMode")));
			this.m_AvailableActionsgroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_AvailableActionsgroupBox.Location")));
			this.m_AvailableActionsgroupBox.Name = "m_AvailableActionsgroupBox";
			this.m_AvailableActionsgroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_AvailableActionsgroupBox.RightToLeft")));
			this.m_AvailableActionsgroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_AvailableActionsgroupBox.Size")));
			this.m_AvailableActionsgroupBox.TabIndex = ((int)(resources.GetObject("m_AvailableActionsgroupBox.TabIndex")));
			this.m_AvailableActionsgroupBox.TabStop = false;
			this.m_AvailableActionsgroupBox.Text = resources.GetString("m_AvailableActionsgroupBox.Text");
			this.toolTip1.SetToolTip(this.m_AvailableActionsgroupBox, resources.GetString("m_AvailableActionsgroupBox.ToolTip"));
			this.m_AvailableActionsgroupBox.Visible = ((bool)(resources.GetObject("m_AvailableActionsgroupBox.Visible")));
			// 
			// m_AvailableActionsList
			// 
			this.m_AvailableActionsList.AccessibleDescription = resources.GetString("m_AvailableActionsList.AccessibleDescription");
			this.m_AvailableActionsList.AccessibleName = resources.GetString("m_AvailableActionsList.AccessibleName");
			this.m_AvailableActionsList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_AvailableActionsList.Anchor")));
			this.m_AvailableActionsList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_AvailableActionsList.BackgroundImage")));
			this.m_AvailableActionsList.ColumnWidth = ((int)(resources.GetObject("m_AvailableActionsList.ColumnWidth")));
			this.m_AvailableActionsList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_AvailableActionsList.Dock")));
			this.m_AvailableActionsList.Enabled = ((bool)(resources.GetObject("m_AvailableActionsList.Enabled")));
			this.m_AvailableActionsList.Font = ((System.Drawing.Font)(resources.GetObject("m_AvailableActionsList.Font")));
			this.m_AvailableActionsList.HorizontalExtent = ((int)(resources.GetObject("m_AvailableActionsList.HorizontalExtent")));
			this.m_AvailableActionsList.HorizontalScrollbar = ((bool)(resources.GetObject("m_AvailableActionsList.HorizontalScrollbar")));
			this.m_AvailableActionsList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_AvailableActionsList.ImeMode")));
			this.m_AvailableActionsList.IntegralHeight = ((bool)(resources.GetObject("m_AvailableActionsList.IntegralHeight")));
			this.m_AvailableActionsList.ItemHeight = ((int)(resources.GetObject("m_AvailableActionsList.ItemHeight")));
			this.m_AvailableActionsList.Location = ((System.Drawing.Point)(resources.GetObject("m_AvailableActionsList.Location")));
			this.m_AvailableActionsList.Name = "m_AvailableActionsList";
			this.m_AvailableActionsList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_AvailableActionsList.RightToLeft")));
			this.m_AvailableActionsList.ScrollAlwaysVisible = ((bool)(resources.GetObject("m_AvailableActionsList.ScrollAlwaysVisible")));
			this.m_AvailableActionsList.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.m_AvailableActionsList.Size = ((System.Drawing.Size)(resources.GetObject("m_AvailableActionsList.Size")));
			this.m_AvailableActionsList.TabIndex = ((int)(resources.GetObject("m_AvailableActionsList.TabIndex")));
			this.toolTip1.SetToolTip(this.m_AvailableActionsList, resources.GetString("m_AvailableActionsList.ToolTip"));
			this.m_AvailableActionsList.Visible = ((bool)(resources.GetObject("m_AvailableActionsList.Visible")));
			this.m_AvailableActionsList.DoubleClick += new System.EventHandler(this.m_AvailableActionsList_DoubleClick);
			this.m_AvailableActionsList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_AvailableActionsList_MouseMove);
			// 
			// m_AssociatedActionsGroupBox
			// 
			this.m_AssociatedActionsGroupBox.AccessibleDescription = resources.GetString("m_AssociatedActionsGroupBox.AccessibleDescription");
			this.m_AssociatedActionsGroupBox.AccessibleName = resources.GetString("m_AssociatedActionsGroupBox.AccessibleName");
			this.m_AssociatedActionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_AssociatedActionsGroupBox.Anchor")));
			this.m_AssociatedActionsGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_AssociatedActionsGroupBox.BackgroundImage")));
			this.m_AssociatedActionsGroupBox.Controls.Add(this.m_SelectedActionsList);
			this.m_AssociatedActionsGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_AssociatedActionsGroupBox.Dock")));
			this.m_AssociatedActionsGroupBox.Enabled = ((bool)(resources.GetObject("m_AssociatedActionsGroupBox.Enabled")));
			this.m_AssociatedActionsGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_AssociatedActionsGroupBox.Font")));
			this.m_AssociatedActionsGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_AssociatedActionsGroupBox.ImeMode")));
			this.m_AssociatedActionsGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_AssociatedActionsGroupBox.Location")));
			this.m_AssociatedActionsGroupBox.Name = "m_AssociatedActionsGroupBox";
			this.m_AssociatedActionsGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_AssociatedActionsGroupBox.RightToLeft")));
			this.m_AssociatedActionsGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_AssociatedActionsGroupBox.Size")));
			this.m_AssociatedActionsGroupBox.TabIndex = ((int)(resources.GetObject("m_AssociatedActionsGroupBox.TabIndex")));
			this.m_AssociatedActionsGroupBox.TabStop = false;
			this.m_AssociatedActionsGroupBox.Text = resources.GetString("m_AssociatedActionsGroupBox.Text");
			this.toolTip1.SetToolTip(this.m_AssociatedActionsGroupBox, resources.GetString("m_AssociatedActionsGroupBox.ToolTip"));
			this.m_AssociatedActionsGroupBox.Visible = ((bool)(resources.GetObject("m_AssociatedActionsGroupBox.Visible")));
			// 
			// m_SelectedActionsList
			// 
			this.m_SelectedActionsList.AccessibleDescription = resources.GetString("m_SelectedActionsList.AccessibleDescription");
			this.m_SelectedActionsList.AccessibleName = resources.GetString("m_SelectedActionsList.AccessibleName");
			this.m_SelectedActionsList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_SelectedActionsList.Anchor")));
			this.m_SelectedActionsList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_SelectedActionsList.BackgroundImage")));
			this.m_SelectedActionsList.ColumnWidth = ((int)(resources.GetObject("m_SelectedActionsList.ColumnWidth")));
			this.m_SelectedActionsList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_SelectedActionsList.Dock")));
			this.m_SelectedActionsList.Enabled = ((bool)(resources.GetObject("m_SelectedActionsList.Enabled")));
			this.m_SelectedActionsList.Font = ((System.Drawing.Font)(resources.GetObject("m_SelectedActionsList.Font")));
			this.m_SelectedActionsList.HorizontalExtent = ((int)(resources.GetObject("m_SelectedActionsList.HorizontalExtent")));
			this.m_SelectedActionsList.HorizontalScrollbar = ((bool)(resources.GetObject("m_SelectedActionsList.HorizontalScrollbar")));
			this.m_SelectedActionsList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_SelectedActionsList.ImeMode")));
			this.m_SelectedActionsList.IntegralHeight = ((bool)(resources.GetObject("m_SelectedActionsList.IntegralHeight")));
			this.m_SelectedActionsList.ItemHeight = ((int)(resources.GetObject("m_SelectedActionsList.ItemHeight")));
			this.m_SelectedActionsList.Location = ((System.Drawing.Point)(resources.GetObject("m_SelectedActionsList.Location")));
			this.m_SelectedActionsList.Name = "m_SelectedActionsList";
			this.m_SelectedActionsList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_SelectedActionsList.RightToLeft")));
			this.m_SelectedActionsList.ScrollAlwaysVisible = ((bool)(resources.GetObject("m_SelectedActionsList.ScrollAlwaysVisible")));
			this.m_SelectedActionsList.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.m_SelectedActionsList.Size = ((System.Drawing.Size)(resources.GetObject("m_SelectedActionsList.Size")));
			this.m_SelectedActionsList.TabIndex = ((int)(resources.GetObject("m_SelectedActionsList.TabIndex")));
			this.toolTip1.SetToolTip(this.m_SelectedActionsList, resources.GetString("m_SelectedActionsList.ToolTip"));
			this.m_SelectedActionsList.Visible = ((bool)(resources.GetObject("m_SelectedActionsList.Visible")));
			this.m_SelectedActionsList.DoubleClick += new System.EventHandler(this.m_SelectedActionsList_DoubleClick);
			this.m_SelectedActionsList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_SelectedActionsList_MouseMove);
			// 
			// m_BtnOK
			// 
			this.m_BtnOK.AccessibleDescription = resources.GetString("m_BtnOK.AccessibleDescription");
			this.m_BtnOK.AccessibleName = resources.GetString("m_BtnOK.AccessibleName");
			this.m_BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_BtnOK.Anchor")));
			this.m_BtnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_BtnOK.BackgroundImage")));
			this.m_BtnOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_BtnOK.Dock")));
			this.m_BtnOK.Enabled = ((bool)(resources.GetObject("m_BtnOK.Enabled")));
			this.m_BtnOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_BtnOK.FlatStyle")));
			this.m_BtnOK.Font = ((System.Drawing.Font)(resources.GetObject("m_BtnOK.Font")));
			this.m_BtnOK.Image = ((System.Drawing.Image)(resources.GetObject("m_BtnOK.Image")));
			this.m_BtnOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnOK.ImageAlign")));
			this.m_BtnOK.ImageIndex = ((int)(resources.GetObject("m_BtnOK.ImageIndex")));
			this.m_BtnOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_BtnOK.ImeMode")));
			this.m_BtnOK.Location = ((System.Drawing.Point)(resources.GetObject("m_BtnOK.Location")));
			this.m_BtnOK.Name = "m_BtnOK";
			this.m_BtnOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_BtnOK.RightToLeft")));
			this.m_BtnOK.Size = ((System.Drawing.Size)(resources.GetObject("m_BtnOK.Size")));
			this.m_BtnOK.TabIndex = ((int)(resources.GetObject("m_BtnOK.TabIndex")));
			this.m_BtnOK.Text = resources.GetString("m_BtnOK.Text");
			this.m_BtnOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnOK.TextAlign")));
			this.toolTip1.SetToolTip(this.m_BtnOK, resources.GetString("m_BtnOK.ToolTip"));
			this.m_BtnOK.Visible = ((bool)(resources.GetObject("m_BtnOK.Visible")));
			this.m_BtnOK.Click += new System.EventHandler(this.m_BtnOK_Click);
			// 
			// m_BtnCancel
			// 
			this.m_BtnCancel.AccessibleDescription = resources.GetString("m_BtnCancel.AccessibleDescription");
			this.m_BtnCancel.AccessibleName = resources.GetString("m_BtnCancel.AccessibleName");
			this.m_BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_BtnCancel.Anchor")));
			this.m_BtnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_BtnCancel.BackgroundImage")));
			this.m_BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_BtnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_BtnCancel.Dock")));
			this.m_BtnCancel.Enabled = ((bool)(resources.GetObject("m_BtnCancel.Enabled")));
			this.m_BtnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_BtnCancel.FlatStyle")));
			this.m_BtnCancel.Font = ((System.Drawing.Font)(resources.GetObject("m_BtnCancel.Font")));
			this.m_BtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("m_BtnCancel.Image")));
			this.m_BtnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnCancel.ImageAlign")));
			this.m_BtnCancel.ImageIndex = ((int)(resources.GetObject("m_BtnCancel.ImageIndex")));
			this.m_BtnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_BtnCancel.ImeMode")));
			this.m_BtnCancel.Location = ((System.Drawing.Point)(resources.GetObject("m_BtnCancel.Location")));
			this.m_BtnCancel.Name = "m_BtnCancel";
			this.m_BtnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_BtnCancel.RightToLeft")));
			this.m_BtnCancel.Size = ((System.Drawing.Size)(resources.GetObject("m_BtnCancel.Size")));
			this.m_BtnCancel.TabIndex = ((int)(resources.GetObject("m_BtnCancel.TabIndex")));
			this.m_BtnCancel.Text = resources.GetString("m_BtnCancel.Text");
			this.m_BtnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnCancel.TextAlign")));
			this.toolTip1.SetToolTip(this.m_BtnCancel, resources.GetString("m_BtnCancel.ToolTip"));
			this.m_BtnCancel.Visible = ((bool)(resources.GetObject("m_BtnCancel.Visible")));
			this.m_BtnCancel.Click += new System.EventHandler(this.m_BtnCancel_Click);
			// 
			// m_BtnHelp
			// 
			this.m_BtnHelp.AccessibleDescription = resources.GetString("m_BtnHelp.AccessibleDescription");
			this.m_BtnHelp.AccessibleName = resources.GetString("m_BtnHelp.AccessibleName");
			this.m_BtnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_BtnHelp.Anchor")));
			this.m_BtnHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_BtnHelp.BackgroundImage")));
			this.m_BtnHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_BtnHelp.Dock")));
			this.m_BtnHelp.Enabled = ((bool)(resources.GetObject("m_BtnHelp.Enabled")));
			this.m_BtnHelp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_BtnHelp.FlatStyle")));
			this.m_BtnHelp.Font = ((System.Drawing.Font)(resources.GetObject("m_BtnHelp.Font")));
			this.m_BtnHelp.Image = ((System.Drawing.Image)(resources.GetObject("m_BtnHelp.Image")));
			this.m_BtnHelp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnHelp.ImageAlign")));
			this.m_BtnHelp.ImageIndex = ((int)(resources.GetObject("m_BtnHelp.ImageIndex")));
			this.m_BtnHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_BtnHelp.ImeMode")));
			this.m_BtnHelp.Location = ((System.Drawing.Point)(resources.GetObject("m_BtnHelp.Location")));
			this.m_BtnHelp.Name = "m_BtnHelp";
			this.m_BtnHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_BtnHelp.RightToLeft")));
			this.m_BtnHelp.Size = ((System.Drawing.Size)(resources.GetObject("m_BtnHelp.Size")));
			this.m_BtnHelp.TabIndex = ((int)(resources.GetObject("m_BtnHelp.TabIndex")));
			this.m_BtnHelp.Text = resources.GetString("m_BtnHelp.Text");
			this.m_BtnHelp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnHelp.TextAlign")));
			this.toolTip1.SetToolTip(this.m_BtnHelp, resources.GetString("m_BtnHelp.ToolTip"));
			this.m_BtnHelp.Visible = ((bool)(resources.GetObject("m_BtnHelp.Visible")));
			this.m_BtnHelp.Click += new System.EventHandler(this.m_BtnHelp_Click);
			// 
			// m_BtnAddAction
			// 
			this.m_BtnAddAction.AccessibleDescription = resources.GetString("m_BtnAddAction.AccessibleDescription");
			this.m_BtnAddAction.AccessibleName = resources.GetString("m_BtnAddAction.AccessibleName");
			this.m_BtnAddAction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_BtnAddAction.Anchor")));
			this.m_BtnAddAction.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_BtnAddAction.BackgroundImage")));
			this.m_BtnAddAction.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_BtnAddAction.Dock")));
			this.m_BtnAddAction.Enabled = ((bool)(resources.GetObject("m_BtnAddAction.Enabled")));
			this.m_BtnAddAction.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_BtnAddAction.FlatStyle")));
			this.m_BtnAddAction.Font = ((System.Drawing.Font)(resources.GetObject("m_BtnAddAction.Font")));
			this.m_BtnAddAction.Image = ((System.Drawing.Image)(resources.GetObject("m_BtnAddAction.Image")));
			this.m_BtnAddAction.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnAddAction.ImageAlign")));
			this.m_BtnAddAction.ImageIndex = ((int)(resources.GetObject("m_BtnAddAction.ImageIndex")));
			this.m_BtnAddAction.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_BtnAddAction.ImeMode")));
			this.m_BtnAddAction.Location = ((System.Drawing.Point)(resources.GetObject("m_BtnAddAction.Location")));
			this.m_BtnAddAction.Name = "m_BtnAddAction";
			this.m_BtnAddAction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_BtnAddAction.RightToLeft")));
			this.m_BtnAddAction.Size = ((System.Drawing.Size)(resources.GetObject("m_BtnAddAction.Size")));
			this.m_BtnAddAction.TabIndex = ((int)(resources.GetObject("m_BtnAddAction.TabIndex")));
			this.m_BtnAddAction.Text = resources.GetString("m_BtnAddAction.Text");
			this.m_BtnAddAction.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnAddAction.TextAlign")));
			this.toolTip1.SetToolTip(this.m_BtnAddAction, resources.GetString("m_BtnAddAction.ToolTip"));
			this.m_BtnAddAction.Visible = ((bool)(resources.GetObject("m_BtnAddAction.Visible")));
			this.m_BtnAddAction.Click += new System.EventHandler(this.m_BtnAddAction_Click);
			// 
			// m_BtnAddAllActions
			// 
			this.m_BtnAddAllActions.AccessibleDescription = resources.GetString("m_BtnAddAllActions.AccessibleDescription");
			this.m_BtnAddAllActions.AccessibleName = resources.GetString("m_BtnAddAllActions.AccessibleName");
			this.m_BtnAddAllActions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_BtnAddAllActions.Anchor")));
			this.m_BtnAddAllActions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_BtnAddAllActions.BackgroundImage")));
			this.m_BtnAddAllActions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_BtnAddAllActions.Dock")));
			this.m_BtnAddAllActions.Enabled = ((bool)(resources.GetObject("m_BtnAddAllActions.Enabled")));
			this.m_BtnAddAllActions.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_BtnAddAllActions.FlatStyle")));
			this.m_BtnAddAllActions.Font = ((System.Drawing.Font)(resources.GetObject("m_BtnAddAllActions.Font")));
			this.m_BtnAddAllActions.Image = ((System.Drawing.Image)(resources.GetObject("m_BtnAddAllActions.Image")));
			this.m_BtnAddAllActions.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnAddAllActions.ImageAlign")));
			this.m_BtnAddAllActions.ImageIndex = ((int)(resources.GetObject("m_BtnAddAllActions.ImageIndex")));
			this.m_BtnAddAllActions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_BtnAddAllActions.ImeMode")));
			this.m_BtnAddAllActions.Location = ((System.Drawing.Point)(resources.GetObject("m_BtnAddAllActions.Location")));
			this.m_BtnAddAllActions.Name = "m_BtnAddAllActions";
			this.m_BtnAddAllActions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_BtnAddAllActions.RightToLeft")));
			this.m_BtnAddAllActions.Size = ((System.Drawing.Size)(resources.GetObject("m_BtnAddAllActions.Size")));
			this.m_BtnAddAllActions.TabIndex = ((int)(resources.GetObject("m_BtnAddAllActions.TabIndex")));
			this.m_BtnAddAllActions.Text = resources.GetString("m_BtnAddAllActions.Text");
			this.m_BtnAddAllActions.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnAddAllActions.TextAlign")));
			this.toolTip1.SetToolTip(this.m_BtnAddAllActions, resources.GetString("m_BtnAddAllActions.ToolTip"));
			this.m_BtnAddAllActions.Visible = ((bool)(resources.GetObject("m_BtnAddAllActions.Visible")));
			this.m_BtnAddAllActions.Click += new System.EventHandler(this.m_BtnAddAllActions_Click);
			// 
			// m_BtnRemoveAction
			// 
			this.m_BtnRemoveAction.AccessibleDescription = resources.GetString("m_BtnRemoveAction.AccessibleDescription");
			this.m_BtnRemoveAction.AccessibleName = resources.GetString("m_BtnRemoveAction.AccessibleName");
			this.m_BtnRemoveAction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_BtnRemoveAction.Anchor")));
			this.m_BtnRemoveAction.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_BtnRemoveAction.BackgroundImage")));
			this.m_BtnRemoveAction.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_BtnRemoveAction.Dock")));
			this.m_BtnRemoveAction.Enabled = ((bool)(resources.GetObject("m_BtnRemoveAction.Enabled")));
			this.m_BtnRemoveAction.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_BtnRemoveAction.FlatStyle")));
			this.m_BtnRemoveAction.Font = ((System.Drawing.Font)(resources.GetObject("m_BtnRemoveAction.Font")));
			this.m_BtnRemoveAction.Image = ((System.Drawing.Image)(resources.GetObject("m_BtnRemoveAction.Image")));
			this.m_BtnRemoveAction.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnRemoveAction.ImageAlign")));
			this.m_BtnRemoveAction.ImageIndex = ((int)(resources.GetObject("m_BtnRemoveAction.ImageIndex")));
			this.m_BtnRemoveAction.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_BtnRemoveAction.ImeMode")));
			this.m_BtnRemoveAction.Location = ((System.Drawing.Point)(resources.GetObject("m_BtnRemoveAction.Location")));
			this.m_BtnRemoveAction.Name = "m_BtnRemoveAction";
			this.m_BtnRemoveAction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_BtnRemoveAction.RightToLeft")));
			this.m_BtnRemoveAction.Size = ((System.Drawing.Size)(resources.GetObject("m_BtnRemoveAction.Size")));
			this.m_BtnRemoveAction.TabIndex = ((int)(resources.GetObject("m_BtnRemoveAction.TabIndex")));
			this.m_BtnRemoveAction.Text = resources.GetString("m_BtnRemoveAction.Text");
			this.m_BtnRemoveAction.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnRemoveAction.TextAlign")));
			this.toolTip1.SetToolTip(this.m_BtnRemoveAction, resources.GetString("m_BtnRemoveAction.ToolTip"));
			this.m_BtnRemoveAction.Visible = ((bool)(resources.GetObject("m_BtnRemoveAction.Visible")));
			this.m_BtnRemoveAction.Click += new System.EventHandler(this.m_BtnRemoveAction_Click);
			// 
			// m_BtnRemoveAllActions
			// 
			this.m_BtnRemoveAllActions.AccessibleDescription = resources.GetString("m_BtnRemoveAllActions.AccessibleDescription");
			this.m_BtnRemoveAllActions.AccessibleName = resources.GetString("m_BtnRemoveAllActions.AccessibleName");
			this.m_BtnRemoveAllActions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_BtnRemoveAllActions.Anchor")));
			this.m_BtnRemoveAllActions.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_BtnRemoveAllActions.BackgroundImage")));
			this.m_BtnRemoveAllActions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_BtnRemoveAllActions.Dock")));
			this.m_BtnRemoveAllActions.Enabled = ((bool)(resources.GetObject("m_BtnRemoveAllActions.Enabled")));
			this.m_BtnRemoveAllActions.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_BtnRemoveAllActions.FlatStyle")));
			this.m_BtnRemoveAllActions.Font = ((System.Drawing.Font)(resources.GetObject("m_BtnRemoveAllActions.Font")));
			this.m_BtnRemoveAllActions.Image = ((System.Drawing.Image)(resources.GetObject("m_BtnRemoveAllActions.Image")));
			this.m_BtnRemoveAllActions.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnRemoveAllActions.ImageAlign")));
			this.m_BtnRemoveAllActions.ImageIndex = ((int)(resources.GetObject("m_BtnRemoveAllActions.ImageIndex")));
			this.m_BtnRemoveAllActions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_BtnRemoveAllActions.ImeMode")));
			this.m_BtnRemoveAllActions.Location = ((System.Drawing.Point)(resources.GetObject("m_BtnRemoveAllActions.Location")));
			this.m_BtnRemoveAllActions.Name = "m_BtnRemoveAllActions";
			this.m_BtnRemoveAllActions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_BtnRemoveAllActions.RightToLeft")));
			this.m_BtnRemoveAllActions.Size = ((System.Drawing.Size)(resources.GetObject("m_BtnRemoveAllActions.Size")));
			this.m_BtnRemoveAllActions.TabIndex = ((int)(resources.GetObject("m_BtnRemoveAllActions.TabIndex")));
			this.m_BtnRemoveAllActions.Text = resources.GetString("m_BtnRemoveAllActions.Text");
			this.m_BtnRemoveAllActions.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_BtnRemoveAllActions.TextAlign")));
			this.toolTip1.SetToolTip(this.m_BtnRemoveAllActions, resources.GetString("m_BtnRemoveAllActions.ToolTip"));
			this.m_BtnRemoveAllActions.Visible = ((bool)(resources.GetObject("m_BtnRemoveAllActions.Visible")));
			this.m_BtnRemoveAllActions.Click += new System.EventHandler(this.m_BtnRemoveAllActions_Click);
			// 
			// RepositoriesLabel
			// 
			this.RepositoriesLabel.AccessibleDescription = resources.GetString("RepositoriesLabel.AccessibleDescription");
			this.RepositoriesLabel.AccessibleName = resources.GetString("RepositoriesLabel.AccessibleName");
			this.RepositoriesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("RepositoriesLabel.Anchor")));
			this.RepositoriesLabel.AutoSize = ((bool)(resources.GetObject("RepositoriesLabel.AutoSize")));
			this.RepositoriesLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.RepositoriesLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("RepositoriesLabel.Dock")));
			this.RepositoriesLabel.Enabled = ((bool)(resources.GetObject("RepositoriesLabel.Enabled")));
			this.RepositoriesLabel.Font = ((System.Drawing.Font)(resources.GetObject("RepositoriesLabel.Font")));
			this.RepositoriesLabel.Image = ((System.Drawing.Image)(resources.GetObject("RepositoriesLabel.Image")));
			this.RepositoriesLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RepositoriesLabel.ImageAlign")));
			this.RepositoriesLabel.ImageIndex = ((int)(resources.GetObject("RepositoriesLabel.ImageIndex")));
			this.RepositoriesLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("RepositoriesLabel.ImeMode")));
			this.RepositoriesLabel.Location = ((System.Drawing.Point)(resources.GetObject("RepositoriesLabel.Location")));
			this.RepositoriesLabel.Name = "RepositoriesLabel";
			this.RepositoriesLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("RepositoriesLabel.RightToLeft")));
			this.RepositoriesLabel.Size = ((System.Drawing.Size)(resources.GetObject("RepositoriesLabel.Size")));
			this.RepositoriesLabel.TabIndex = ((int)(resources.GetObject("RepositoriesLabel.TabIndex")));
			this.RepositoriesLabel.Text = resources.GetString("RepositoriesLabel.Text");
			this.RepositoriesLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("RepositoriesLabel.TextAlign")));
			this.toolTip1.SetToolTip(this.RepositoriesLabel, resources.GetString("RepositoriesLabel.ToolTip"));
			this.RepositoriesLabel.Visible = ((bool)(resources.GetObject("RepositoriesLabel.Visible")));
			// 
			// m_DelSorBtn
			// 
			this.m_DelSorBtn.AccessibleDescription = resources.GetString("m_DelSorBtn.AccessibleDescription");
			this.m_DelSorBtn.AccessibleName = resources.GetString("m_DelSorBtn.AccessibleName");
			this.m_DelSorBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_DelSorBtn.Anchor")));
			this.m_DelSorBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_DelSorBtn.BackgroundImage")));
			this.m_DelSorBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_DelSorBtn.Dock")));
			this.m_DelSorBtn.Enabled = ((bool)(resources.GetObject("m_DelSorBtn.Enabled")));
			this.m_DelSorBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_DelSorBtn.FlatStyle")));
			this.m_DelSorBtn.Font = ((System.Drawing.Font)(resources.GetObject("m_DelSorBtn.Font")));
			this.m_DelSorBtn.Image = ((System.Drawing.Image)(resources.GetObject("m_DelSorBtn.Image")));
			this.m_DelSorBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_DelSorBtn.ImageAlign")));
			this.m_DelSorBtn.ImageIndex = ((int)(resources.GetObject("m_DelSorBtn.ImageIndex")));
			this.m_DelSorBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_DelSorBtn.ImeMode")));
			this.m_DelSorBtn.Location = ((System.Drawing.Point)(resources.GetObject("m_DelSorBtn.Location")));
			this.m_DelSorBtn.Name = "m_DelSorBtn";
			this.m_DelSorBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_DelSorBtn.RightToLeft")));
			this.m_DelSorBtn.Size = ((System.Drawing.Size)(resources.GetObject("m_DelSorBtn.Size")));
			this.m_DelSorBtn.TabIndex = ((int)(resources.GetObject("m_DelSorBtn.TabIndex")));
			this.m_DelSorBtn.Text = resources.GetString("m_DelSorBtn.Text");
			this.m_DelSorBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_DelSorBtn.TextAlign")));
			this.toolTip1.SetToolTip(this.m_DelSorBtn, resources.GetString("m_DelSorBtn.ToolTip"));
			this.m_DelSorBtn.Visible = ((bool)(resources.GetObject("m_DelSorBtn.Visible")));
			this.m_DelSorBtn.Click += new System.EventHandler(this.m_DelSorBtn_Click);
			// 
			// m_AddSorBtn
			// 
			this.m_AddSorBtn.AccessibleDescription = resources.GetString("m_AddSorBtn.AccessibleDescription");
			this.m_AddSorBtn.AccessibleName = resources.GetString("m_AddSorBtn.AccessibleName");
			this.m_AddSorBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_AddSorBtn.Anchor")));
			this.m_AddSorBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_AddSorBtn.BackgroundImage")));
			this.m_AddSorBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_AddSorBtn.Dock")));
			this.m_AddSorBtn.Enabled = ((bool)(resources.GetObject("m_AddSorBtn.Enabled")));
			this.m_AddSorBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_AddSorBtn.FlatStyle")));
			this.m_AddSorBtn.Font = ((System.Drawing.Font)(resources.GetObject("m_AddSorBtn.Font")));
			this.m_AddSorBtn.Image = ((System.Drawing.Image)(resources.GetObject("m_AddSorBtn.Image")));
			this.m_AddSorBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_AddSorBtn.ImageAlign")));
			this.m_AddSorBtn.ImageIndex = ((int)(resources.GetObject("m_AddSorBtn.ImageIndex")));
			this.m_AddSorBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_AddSorBtn.ImeMode")));
			this.m_AddSorBtn.Location = ((System.Drawing.Point)(resources.GetObject("m_AddSorBtn.Location")));
			this.m_AddSorBtn.Name = "m_AddSorBtn";
			this.m_AddSorBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_AddSorBtn.RightToLeft")));
			this.m_AddSorBtn.Size = ((System.Drawing.Size)(resources.GetObject("m_AddSorBtn.Size")));
			this.m_AddSorBtn.TabIndex = ((int)(resources.GetObject("m_AddSorBtn.TabIndex")));
			this.m_AddSorBtn.Text = resources.GetString("m_AddSorBtn.Text");
			this.m_AddSorBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_AddSorBtn.TextAlign")));
			this.toolTip1.SetToolTip(this.m_AddSorBtn, resources.GetString("m_AddSorBtn.ToolTip"));
			this.m_AddSorBtn.Visible = ((bool)(resources.GetObject("m_AddSorBtn.Visible")));
			this.m_AddSorBtn.Click += new System.EventHandler(this.m_AddSorBtn_Click);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// groupBox_line
			// 
			this.groupBox_line.AccessibleDescription = resources.GetString("groupBox_line.AccessibleDescription");
			this.groupBox_line.AccessibleName = resources.GetString("groupBox_line.AccessibleName");
			this.groupBox_line.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox_line.Anchor")));
			this.groupBox_line.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox_line.BackgroundImage")));
			this.groupBox_line.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox_line.Dock")));
			this.groupBox_line.Enabled = ((bool)(resources.GetObject("groupBox_line.Enabled")));
			this.groupBox_line.Font = ((System.Drawing.Font)(resources.GetObject("groupBox_line.Font")));
			this.groupBox_line.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox_line.ImeMode")));
			this.groupBox_line.Location = ((System.Drawing.Point)(resources.GetObject("groupBox_line.Location")));
			this.groupBox_line.Name = "groupBox_line";
			this.groupBox_line.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox_line.RightToLeft")));
			this.groupBox_line.Size = ((System.Drawing.Size)(resources.GetObject("groupBox_line.Size")));
			this.groupBox_line.TabIndex = ((int)(resources.GetObject("groupBox_line.TabIndex")));
			this.groupBox_line.TabStop = false;
			this.groupBox_line.Text = resources.GetString("groupBox_line.Text");
			this.toolTip1.SetToolTip(this.groupBox_line, resources.GetString("groupBox_line.ToolTip"));
			this.groupBox_line.Visible = ((bool)(resources.GetObject("groupBox_line.Visible")));
			// 
			// m_SorsGrid
			// 
			this.m_SorsGrid.AccessibleDescription = resources.GetString("m_SorsGrid.AccessibleDescription");
			this.m_SorsGrid.AccessibleName = resources.GetString("m_SorsGrid.AccessibleName");
			this.m_SorsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_SorsGrid.Anchor")));
			this.m_SorsGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_SorsGrid.BackgroundImage")));
			this.m_SorsGrid.Cursor = System.Windows.Forms.Cursors.Arrow;
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			this.m_SorsGrid.DisplayLayout.Appearance = appearance1;
			this.m_SorsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridBand1.AddButtonCaption = resources.GetString("ultraGridBand1.AddButtonCaption");
			ultraGridBand1.AddButtonToolTipText = resources.GetString("ultraGridBand1.AddButtonToolTipText");
			ultraGridBand1.ColHeadersVisible = false;
			ultraGridColumn1.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.OnCellActivate;
			appearance2.ForeColor = System.Drawing.Color.Black;
			ultraGridColumn1.CellButtonAppearance = appearance2;
			ultraGridColumn1.EditorControl = this.ultraTextEditor1;
			ultraGridColumn1.Format = resources.GetString("ultraGridColumn1.Format");
			ultraGridColumn1.Header.Caption = resources.GetString("resource.Caption");
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.MaskInput = resources.GetString("ultraGridColumn1.MaskInput");
			ultraGridColumn1.NullText = resources.GetString("ultraGridColumn1.NullText");
			ultraGridColumn1.Width = 331;
			ultraGridBand1.Columns.AddRange(new object[] {
																 ultraGridColumn1});
			ultraGridBand1.SummaryFooterCaption = resources.GetString("ultraGridBand1.SummaryFooterCaption");
			this.m_SorsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.m_SorsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.m_SorsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.m_SorsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
			this.m_SorsGrid.DisplayLayout.Override.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FullEditorDisplay;
			this.m_SorsGrid.DisplayLayout.Override.GroupByRowDescriptionMask = resources.GetString("resource.GroupByRowDescriptionMask");
			this.m_SorsGrid.DisplayLayout.Override.NullText = resources.GetString("resource.NullText");
			this.m_SorsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.m_SorsGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_SorsGrid.Dock")));
			this.m_SorsGrid.Enabled = ((bool)(resources.GetObject("m_SorsGrid.Enabled")));
			this.m_SorsGrid.Font = ((System.Drawing.Font)(resources.GetObject("m_SorsGrid.Font")));
			this.m_SorsGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_SorsGrid.ImeMode")));
			this.m_SorsGrid.Location = ((System.Drawing.Point)(resources.GetObject("m_SorsGrid.Location1")));
			this.m_SorsGrid.Name = "m_SorsGrid";
			this.m_SorsGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_SorsGrid.RightToLeft")));
			this.m_SorsGrid.Size = ((System.Drawing.Size)(resources.GetObject("m_SorsGrid.Size")));
			this.m_SorsGrid.TabIndex = ((int)(resources.GetObject("m_SorsGrid.TabIndex")));
			this.m_SorsGrid.Text = resources.GetString("m_SorsGrid.Text");
			this.toolTip1.SetToolTip(this.m_SorsGrid, resources.GetString("m_SorsGrid.ToolTip"));
			this.m_SorsGrid.Visible = ((bool)(resources.GetObject("m_SorsGrid.Visible")));
			this.m_SorsGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.m_SorsGrid_AfterSelectChange);
			this.m_SorsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.m_SorsGrid_BeforeCellUpdate);
			this.m_SorsGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.m_SorsGrid_BeforeRowsDeleted);
			this.m_SorsGrid.AfterCellActivate += new System.EventHandler(this.m_SorsGrid_AfterCellActivate);
			this.m_SorsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_SorsGrid_KeyDown);
			// 
			// ActionSorsAdminFrm
			// 
			this.AcceptButton = this.m_BtnOK;
			this.CancelButton = this.m_BtnCancel;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.ultraTextEditor1);
			this.Controls.Add(this.m_SorsGrid);
			this.Controls.Add(this.groupBox_line);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_AddSorBtn);
			this.Controls.Add(this.m_DelSorBtn);
			this.Controls.Add(this.RepositoriesLabel);
			this.Controls.Add(this.m_BtnRemoveAllActions);
			this.Controls.Add(this.m_BtnRemoveAction);
			this.Controls.Add(this.m_BtnAddAllActions);
			this.Controls.Add(this.m_BtnAddAction);
			this.Controls.Add(this.m_BtnHelp);
			this.Controls.Add(this.m_BtnCancel);
			this.Controls.Add(this.m_BtnOK);
			this.Controls.Add(this.m_AvailableActionsgroupBox);
			this.Controls.Add(this.m_AssociatedActionsGroupBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ActionSorsAdminFrm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ActionSorsAdminFrm_Closing);
			this.SizeChanged += new System.EventHandler(this.ActionSorsAdminFrm_SizeChanged);
			this.Load += new System.EventHandler(this.ActionSorsAdminFrm_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ActionSorsAdminFrm_HelpRequested);
			((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
			this.m_AvailableActionsgroupBox.ResumeLayout(false);
			this.m_AssociatedActionsGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_SorsGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Binds a fresh one-column table to the grid, hides the headers and allows one scroll
		/// region. It also maps Enter to commit an edit.
		/// </summary>
		private void InitGridSettings()
		{
			m_SorsDataTable = new DataTable("SORs");
			m_SorsDataTable.Columns.Add("Sors");
			m_SorsGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;
			m_SorsGrid.DataSource = m_SorsDataTable;
			m_SorsGrid.DisplayLayout.MaxRowScrollRegions = 1;
			// While a cell is being edited, Enter with neither Ctrl nor Alt held ends edit mode.
			// Ending the edit commits the value and raises BeforeCellUpdate.
			m_SorsGrid.KeyActionMappings.Add(new GridKeyActionMapping(System.Windows.Forms.Keys.Enter,
				UltraGridAction.ExitEditMode, 0, UltraGridState.InEdit,
				Infragistics.Win.SpecialKeys.Ctrl | Infragistics.Win.SpecialKeys.Alt, 0));
		}
		/// <summary>
		/// Runs after the constructor, so both maps have already been read from the flow. Any
		/// failure while filling the UI is swallowed.
		/// </summary>
		private void ActionSorsAdminFrm_Load(object sender, System.EventArgs e)
		{
			try
			{
			//Init all lists according to the action and SORs lists we've received from
			//the flow.
			this.InitUIWithSORs();

			}
			catch(Exception exc)
			{
			}
		}

		/// <summary>
		/// Empties the grid rows, through the bound table, and both list boxes. The maps are left
		/// as they are.
		/// </summary>
		private void ResetLists()
		{
			try
			{
				this.m_SorsDataTable.Rows.Clear();
				this.m_AvailableActionsList.Items.Clear();
				this.m_SelectedActionsList.Items.Clear();

			}
			catch(Exception e)
			{
			}
		}

		/// <summary>
		/// Releases any container held before and takes the "ActiveFlow" object from the rack. It
		/// then rebuilds both maps from every non-external component that GetComponent returns for
		/// indexes 1 up to one less than the count.
		/// </summary>
		private void RetrieveTestFlowAndActions()
		{
			TestObjectPropsGridLib.IObjectRack objectRack = null;
			if (m_testComponentContainer != null) 
			{
				if (Marshal.IsComObject(m_testComponentContainer)) Marshal.ReleaseComObject(m_testComponentContainer);
			}
			m_testComponentContainer = null;

			try
			{
				// The 'as' cast yields null if the pointer is not a rack, and the method then
				// returns with the maps unchanged.
				objectRack = Marshal.GetObjectForIUnknown(m_Rack) as TestObjectPropsGridLib.IObjectRack;
				if (objectRack == null) 
				{
					return;
				}
				
				//Get the test flow and test action objects
				System.Guid riid = System.Runtime.InteropServices.Marshal.GenerateGuidForType(typeof(ActionInterfacesWrapperLib.ITestComponentContainer));
				this.m_testComponentContainer = objectRack.GetObject("ActiveFlow", ref riid) as ITestComponentContainer;
				if (m_testComponentContainer == null) 
				{
					return;
				}

				//Check whether the test is read only
				try
				{
					FlowIfsLib.IPersistFileAdv6 FileAdv = (FlowIfsLib.IPersistFileAdv6)m_testComponentContainer;
					// If the container does not support this interface, the cast throws and
					// m_bReadOnly keeps its false value.
					m_bReadOnly = FileAdv.IsReadOnly2();
				}
				catch
				{
				}

				// The loop below starts at index 1. For example, a count of 3 visits components 1
				// and 2.
				int ActionsCount = 0;
				m_testComponentContainer.GetComponentCount(ref ActionsCount);

				//Get the actions that are associated with this action from the flow
				this.m_ActionToAssociatedSORsHash.Clear();

				// Each component is released in the finally block right after its repository list
				// is read, so the work after that point uses only the copied strings.
				for(int Action = 1; Action < ActionsCount; Action++)
				{
					//get the action object
					ActionInterfacesWrapperLib.ITestComponent component= null;
					m_testComponentContainer.GetComponent(Action, ref component);
					string ActionName = component.Name;
					// External components are left out of both maps, so they never show in either
					// list box.
					if (component.IsExternal == 1) 
					{                     
						//In the event of an external action, we are going to backout of this
						if (System.Runtime.InteropServices.Marshal.IsComObject(component)) System.Runtime.InteropServices.Marshal.ReleaseComObject(component);
						continue;
					}

					//get the SORs associated with the action.
					ActionInterfacesWrapperLib.IAction3 ActionObject = (ActionInterfacesWrapperLib.IAction3)component;
					string[] ReposNamesDirArray = null;
					int nRepositoriesCount = 0;
					
					try
					{
						// The finally block releases the component even if this call throws.
						// ActionObject is the same runtime wrapper as component, so one release
						// covers both.
						ActionObject.get_RepositoriesList(ref ReposNamesDirArray, ref nRepositoriesCount);
					}
					finally
					{
						if (System.Runtime.InteropServices.Marshal.IsComObject(component)) System.Runtime.InteropServices.Marshal.ReleaseComObject(component);
						ActionObject = null;
						component = null;
					}

					System.Collections.ArrayList ReposNamesArray = new System.Collections.ArrayList();
					if ((ReposNamesDirArray != null) && (ReposNamesDirArray.Length > 0)) 
					{
						for (int nReposCnt = 0; nReposCnt < ReposNamesDirArray.Length; nReposCnt++)
						{
							// A path that fails to convert is dropped by itself, without stopping
							// the other paths of the action.
							try
							{								
								string Repos_Path = ReposNamesDirArray[nReposCnt];

								//When requesting the SORs names from the actions - we get the path to the SOR in the resource directory
								//Before adding the SOR to the lists we should convert it to the UI representation.
								if (m_pQTFileDB != null)
								{
									// Actions store virtual paths, while the grid and the maps use
									// the UI form returned here.
									string UIRepos_Path = m_pQTFileDB.GetUIStringFromVPath(Repos_Path);
									ReposNamesArray.Add(UIRepos_Path);
								}
								else
								{
									ReposNamesArray.Add(Repos_Path);
								}

							}
							catch(Exception genExc)
							{}
						}
					}
					//update the m_ActionToSorHash with the actions to sors mapping 
					m_ActionToAssociatedSORsHash[ActionName] = ReposNamesArray;

					//fill the m_SORToContainingActionsHash with the SORs to containing action. Use
					//the above ReposNamesArray array 
					for(int kk = 0; kk < ReposNamesArray.Count; kk++)
					{							
						// Builds the reverse map. For example, Action1 [S1,S2] and Action2 [S2]
						// give S1 [Action1] and S2 [Action1,Action2]. A path used by no action
						// does not get a key.
						string SORName = (string)ReposNamesArray[kk];								
							
						System.Collections.ArrayList ActionArray = null;
						// The first action to use a path creates its list, and later actions
						// append to the same list.
						if(this.m_SORToContainingActionsHash.Contains(SORName))
						{
							ActionArray = (System.Collections.ArrayList)this.m_SORToContainingActionsHash[SORName];
						}
						else
						{
							ActionArray = new System.Collections.ArrayList();
						}
						ActionArray.Add(ActionName);
						this.m_SORToContainingActionsHash[SORName] = ActionArray;						
					}



				}
			}
			catch(Exception ex)
			{
			}			
			finally 
			{
				// Only the rack wrapper is released here. The container is kept in
				// m_testComponentContainer for OK and released in Closing.
				if (objectRack != null) 
				{
					if (System.Runtime.InteropServices.Marshal.IsComObject(objectRack)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objectRack);
				}
			}
		}

		/// <summary>
		/// Turns cell editing and all six editing buttons off when bReadOnly is true.
		/// InitUIWithSORs is the only caller here.
		/// </summary>
		private void SetReadOnlyMode(bool bReadOnly) 
		{
			m_SorsGrid.DisplayLayout.Bands[0].Override.AllowUpdate = bReadOnly? Infragistics.Win.DefaultableBoolean.False : Infragistics.Win.DefaultableBoolean.True;
			m_AddSorBtn.Enabled = !bReadOnly;
			m_DelSorBtn.Enabled = !bReadOnly;
			m_BtnAddAction.Enabled = !bReadOnly;
			m_BtnAddAllActions.Enabled = !bReadOnly;
			m_BtnRemoveAction.Enabled = !bReadOnly;
			m_BtnRemoveAllActions.Enabled = !bReadOnly;

			if (bReadOnly) 
			{
				String ReadOnlyStr = m_StringResourceMngr.GetString("IDS_READ_ONLY");
				// Appends the read-only text to the current window caption.
				this.Text += ReadOnlyStr;
			}
		}

		/// <summary>
		/// Clears the grid and lists, applies read-only mode, then adds one row per key of the
		/// reverse map. Rows follow the Hashtable's enumeration order, not the order used by the
		/// actions.
		/// </summary>
		private void InitUIWithSORs()
		{
			try
			{
				//clean the GUI lists
				this.ResetLists();	
				SetReadOnlyMode(m_bReadOnly);


				//fill m_SORToContainingActionsHash into the SORs grid
				System.Collections.IDictionaryEnumerator SorHashEnumerator = this.m_SORToContainingActionsHash.GetEnumerator();
				// The rows added here take their order from the Hashtable, so the grid is not
				// sorted.
				SorHashEnumerator.Reset();
				while (SorHashEnumerator.MoveNext())
				{
					string SorPath = (string)SorHashEnumerator.Key;
					this.m_SorsDataTable.Rows.Add(new Object[]{SorPath});
					// The row just appended is the last one, so the same index is used in the
					// table and the grid.
					UltraGridRow theRow = m_SorsGrid.Rows[m_SorsDataTable.Rows.Count - 1];
					// If m_sorToSelect matches no row, no row is selected, because the fallback
					// below applies only when m_sorToSelect is empty.
					if (m_sorToSelect == SorPath)
					{
						m_SorsGrid.ActiveRow = theRow;
						theRow.Selected = true;
					}

				}

				//Init UI to show first row

				if (this.m_SorsDataTable.Rows.Count > 0 && m_sorToSelect == "")
				{
					// With no path requested, the first row becomes active so that its actions can
					// be shown.
					UltraGridRow theRow = m_SorsGrid.Rows[0];
					m_SorsGrid.ActiveRow = theRow;
					theRow.Selected = true;
				}
				this.m_SorsGrid.Focus();

			}
			catch(Exception e)
			{
			}
		}
		/// <summary>
		/// Fetches the file locator from the rack and the file database from a newly created
		/// application object. Both are kept in fields until Closing. It returns false if any step
		/// throws, and the constructor ignores the result.
		/// </summary>
		private bool GetQTFileDBAndLocator()
		{
			TestObjectPropsGridLib.IObjectRack objectRack = null;
			QTApplicationObjLib.IQTApplication App = null;
			try
			{
				// This is a hard cast, unlike the one in RetrieveTestFlowAndActions, so a pointer
				// that is not a rack throws and the method returns false.
				objectRack = (TestObjectPropsGridLib.IObjectRack)Marshal.GetObjectForIUnknown(m_Rack);
				System.Guid riid = System.Runtime.InteropServices.Marshal.GenerateGuidForType(typeof(TestStorageHelperLib.IFileLocator4));
				m_pFileLocator = (TestStorageHelperLib.IFileLocator4)objectRack.GetObject("RACK_FILE_LOCATOR",ref riid);

				// Creates the application COM object late-bound from its ProgID.
				object oObj=Microsoft.VisualBasic.Interaction.CreateObject("Dorvevia.QTApplicationImpl", "");
				App=(QTApplicationObjLib.IQTApplication)oObj;
				// The application wrapper is released in finally, but the object taken from it is
				// kept in m_pQTFileDB.
				m_pQTFileDB =(QTApplicationObjLib.IQTFileDB3) App.GetAdditionalObject("QTPluginMgrObject");

				return true;
			}
			catch(Exception e)
			{
				return false;
			}
			finally 
			{
				if (objectRack != null) 
				{
					if (System.Runtime.InteropServices.Marshal.IsComObject(objectRack)) System.Runtime.InteropServices.Marshal.ReleaseComObject(objectRack);
				}
				if (App != null) 
				{
					if (System.Runtime.InteropServices.Marshal.IsComObject(App)) System.Runtime.InteropServices.Marshal.ReleaseComObject(App);
				}
			}
		}

		/// <summary>
		/// Returns false only when the path is already in the grid. A missing file produces a
		/// warning but still returns true. Exceptions from the locator are left for the caller to
		/// catch.
		/// </summary>
		private bool ValidateFilePath(string sorUIPath)
		{
			//Validate that the SOR to add is different from those in the SORs list and 
			//that it points to an existing file.
			for(int i = 0; i < this.m_SorsDataTable.Rows.Count; i++)
			{
				// Compares exact strings, so paths that differ only in case count as different.
				string temp = this.m_SorsDataTable.Rows[i].ItemArray[0].ToString();
				if (temp == sorUIPath)
				{
					this.ShowMessage("ITEM_ALREADY_EXISTS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			// Without both COM helpers, the existence check is skipped and the path is accepted.
			if (m_pFileLocator == null || m_pQTFileDB == null)
			{
				return true;
			}
			string sorPath = sorUIPath;
			try
			{	
				// If the conversion throws, sorPath keeps the value passed in, which is then
				// treated as a virtual path already.
				sorPath = m_pQTFileDB.GetVPathFromUIStringEx(sorUIPath, QTApplicationObjLib.DB_FILE_TYPE.QT_TEST_ACTION_RESOURCE);
			}
			catch
			{
				//It was already a vpath
			}
			string localPathNGetArgs = "";
			string localPath = "";
			// Fills localPath and localPathNGetArgs from the virtual path.
			m_pFileLocator.Resolve2(sorPath,TestStorageHelperLib.LookForFileATag.LOOK_FOR_FILE_NORMALIZE_WEB_PATH, ref localPath, ref localPathNGetArgs);
					
			// The existence check runs only when the two resolved strings are equal.
			if (localPath == localPathNGetArgs)
			{
				FileInfo fLocal = new FileInfo(localPath);
				if (!fLocal.Exists)
				{
					ShowMessage("IDS_FILE_NOT_FOUND", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			return true;
		}

		/// <summary>
		/// Shows a message box built from the resource text with ID MessageID and the common title.
		/// It returns the button the user chose.
		/// </summary>
		private DialogResult ShowMessage(string MessageID, MessageBoxButtons btns, MessageBoxIcon mbIcon)
		{
			DialogResult res;

			// Get the resource string message
			string sMessage = m_StringResourceMngr.GetString(MessageID);

			// Validation so that we have the resource string
			if(sMessage == null)
			{
				// If the resource is missing, the ID text itself is shown.
				sMessage = MessageID;
			}

			// Get the Title message
			string sTitle = m_StringResourceMngr.GetString("IDS_TITLE");

			// display the message.
			res = MessageBox.Show(sMessage,  sTitle, btns, mbIcon);
			return res;
		}
		
		private void ShowHelp()
		{
			
			// Opens the help topic for this dialog in the default help file.
			Dorvevia.QTP.NetUtils.LaunchQTHelp.ShowHelp(CS_HelpID.CS_HelpID.CS_OR_Associated_Repositories_Administrator, CS_HelpID.CS_HelpID.DEFAULT_HELP_FILE, "");
		}

		/// <summary>
		/// Follows the rack to "FrameRack", then to "RepositoriesLoader", and calls
		/// ClearMissingSors on it. If any step yields null, the method stops, and every exception
		/// is swallowed. OK calls it once, before it writes any action.
		/// </summary>
		private void ClearRepLoaderMissingSors()
		{
			try
			{
				//get the rack interface
				TestObjectPropsGridLib.IObjectRack rackObject =(TestObjectPropsGridLib.IObjectRack) Marshal.GetObjectForIUnknown(m_Rack);
				if (rackObject == null) 
				{
					return;
				}
				// Each object is released as soon as the next one in the chain has been taken from
				// it.
				string strCLSID = "FrameRack";
				Type iType = typeof(TestObjectPropsGridLib.IObjectRack);
				Guid riid = System.Runtime.InteropServices.Marshal.GenerateGuidForType(iType);
				TestObjectPropsGridLib.IObjectRack frameRack = null;
				try
				{
					//get the frame rack from the rack 
					frameRack = (TestObjectPropsGridLib.IObjectRack)rackObject.GetObject(strCLSID,ref riid);						
				}
				catch	
				{
				}	
			
				if (Marshal.IsComObject(rackObject)) Marshal.ReleaseComObject(rackObject);
				if (frameRack == null) 
				{
					return;
				}

				//get RepositoriesLoader from the frame rack
				strCLSID = "RepositoriesLoader";
				Type iType1 = typeof(RepositorisloaderLib.IRepositoriesLoader);
				Guid riid1 = System.Runtime.InteropServices.Marshal.GenerateGuidForType(iType1);
				RepositorisloaderLib.IRepositoriesLoader RepositoriesLoaderObject = null;
				try
				{
					RepositoriesLoaderObject = (RepositorisloaderLib.IRepositoriesLoader)
						frameRack.GetObject(strCLSID,ref riid1);						
				}
				catch	
				{
				}
				if (Marshal.IsComObject(frameRack)) Marshal.ReleaseComObject(frameRack);
				if (RepositoriesLoaderObject == null) 
				{
					return;
				}
				// This is a hard cast, so a loader without the missing-repositories interface
				// throws into the outer catch rather than yielding null.
				RepositorisloaderLib.IMissingSorsHandler missingSorsHandler = 
					(RepositorisloaderLib.IMissingSorsHandler)RepositoriesLoaderObject;
				if (missingSorsHandler != null) 
				{
				 missingSorsHandler.ClearMissingSors();
				}
				

				if (Marshal.IsComObject(RepositoriesLoaderObject)) Marshal.ReleaseComObject(RepositoriesLoaderObject);


			}
			catch (Exception e)
			{
				//not really critical
			}		
		}

		/// <summary>
		/// Renames oldSorPath to newSorPath in both maps, after checking the new path. On rejection
		/// it undoes the grid cell and returns false. Item is the grid row index, used to read the
		/// cell's original value.
		/// </summary>
		private bool ReplaceLabelEdit(string newSorPath, string oldSorPath, int Item)
		{
			// If the name is unchanged, or there is no new value, the edit is accepted without
			// touching the maps.
			if (newSorPath == oldSorPath || newSorPath == null)
			{
				return true;
			}

			if (newSorPath == "")
			{
				ShowMessage("IDS_FILE_EMPTY", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Puts back the cell's previous text before the edit is refused.
				m_SorsGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.UndoCell);
				return false;
			}
			bool checkPath = false;
			try
			{
				// A false result here means the path is a duplicate. If the call throws, a
				// not-found warning is shown and the rename still goes ahead.
				checkPath = ValidateFilePath(newSorPath);	
			}
			catch (Exception ex)
			{
				ShowMessage("IDS_FILE_NOT_FOUND", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				checkPath = true;
			}

			if (!checkPath)
			{
				m_SorsGrid.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.UndoCell);
				return false;
			}

			//update the m_SORToContainingActionsHash : 1. remove from m_SORToContainingActionsHash 
			//the oldSorPath and create a new one with the key newSorPath and the same value that was connected
			//to the old key.
			System.Collections.ArrayList OldSorsContaining = (System.Collections.ArrayList)this.m_SORToContainingActionsHash[oldSorPath];
			this.m_SORToContainingActionsHash.Remove(oldSorPath);
			this.m_SORToContainingActionsHash[newSorPath] = OldSorsContaining;

			//2. build a new m_ActionToAssociatedSORsHash - run over this hash and look for the old key
			//in the value - if there - remove it from its ArrayList and put the New vale instead.
			System.Array ActionToSORHasharr = Array.CreateInstance(typeof(string), m_ActionToAssociatedSORsHash.Count);
			m_ActionToAssociatedSORsHash.Keys.CopyTo(ActionToSORHasharr, 0);
			
			for(int i = 0; i < ActionToSORHasharr.Length; i++)
			{

				string ActionPath =(string) ActionToSORHasharr.GetValue(i);
				//if the action contains the oldSorPath in it's list -
				//remove the oldSorPath from the list and add the newSorPath instead
				if (OldSorsContaining.Contains(ActionPath))
				{
					ArrayList temp = (ArrayList)m_ActionToAssociatedSORsHash[ActionPath]; 
					// The new path takes the old path's position. For example, [S1,S2] with S1
					// renamed to S3 becomes [S3,S2].
					int indexOfOldSor = temp.IndexOf(oldSorPath);				
					temp.Remove(oldSorPath);
					temp.Insert(indexOfOldSor, newSorPath);
					m_ActionToAssociatedSORsHash[ActionPath] = temp;   
				}
			}

			//keep the current selected sor so we could modify its containing actions.
			this.m_CurrSorPath = newSorPath;
			
			// The cell's original value is the key that OK looks up when it reads paths back from
			// the actions.
			string originalSorPath = m_SorsGrid.Rows[Item].Cells["Sors"].OriginalValue.ToString();
			
			this.m_OriginalSorNameTORenamedSorHash[originalSorPath] = newSorPath;
	
			return true;
		}

		/// <summary>
		/// True when the path is a key of the reverse map. Paths that were added but have no
		/// actions yet also count.
		/// </summary>
		public bool DoesSorExistInSorsList(string SORUIPath)
		{
			if ((SORUIPath == null) || (SORUIPath == ""))
			{
				return false;
			}

			return (m_SORToContainingActionsHash.ContainsKey(SORUIPath));
		}

		//When adding a new SOR its associated actions should be updated.
		// The assosiated actions here are the SelectedActionsHash.
		//We must update the hash to keep the association for every changes.
		//This method is called if Add button was pressed when switching selection and before exiting the dialog
		private void UpdateSORHashTables()
		{
			// Failures are swallowed, which can leave the two maps updated only partly.
			try
			{
				//here all we have to update is the ActionToSorsHash => add/remove actions from the appropriate SOR's ArrayList
				System.Collections.ArrayList AssociatedActions = (System.Collections.ArrayList)this.m_SORToContainingActionsHash[m_CurrSorPath];

				// Takes a copy of the selected list box, so later changes to the list box do not
				// change the map.
				System.Collections.ArrayList NewAssociatedActions = new System.Collections.ArrayList();
				for(int i = 0; i < this.m_SelectedActionsList.Items.Count; i++)
				{
					NewAssociatedActions.Add(this.m_SelectedActionsList.Items[i]);
				}

				//reset the m_SORToContainingActionsHash to the new values : here we replace all arrays list but 
				//we could do it smarter - i.e. add only the different actions from the outer loop in
				//the ArrayList	of the SOR) - this would be faster (of course we can't do the same for 
				//m_ActionToAssociatedSORsHash so we will leave it as it is.
				this.m_SORToContainingActionsHash[m_CurrSorPath] = NewAssociatedActions;

				//Update m_ActionToAssociatedSORsHash according to m_SORToContainingActionsHash
				//use 2 array lists - to include actions that they're SORs list have ben changed 
				//then update the m_ActionToAssociatedSORsHash (for better efficiency - otherwise we get
				// a unhandled exception)
				System.Array ActionToSORHashArr = Array.CreateInstance(typeof(string), m_ActionToAssociatedSORsHash.Count);
				// Keys are copied before the loop for the same reason as in ReplaceLabelEdit.
				this.m_ActionToAssociatedSORsHash.Keys.CopyTo(ActionToSORHashArr, 0);
				for(int i = 0; i < ActionToSORHashArr.Length; i++)
				{
					string ActionPath = (string)ActionToSORHashArr.GetValue(i);
					ArrayList ActionToSORsArr = (ArrayList)m_ActionToAssociatedSORsHash[ActionPath];

						//if the action exists - it should add the current SOR name to it's list
						if (NewAssociatedActions.Contains(ActionPath))
						{
							//add the sor in this place even if it exists - it will not be added - we can check it above
							if (!ActionToSORsArr.Contains(m_CurrSorPath))
							{
								// The current path is appended at the end of the list. For
								// example, if A1 lists [S1] and S2 is current with A1 selected, A1
								// becomes [S1,S2]. An unselected action that listed S2 loses it.
								ActionToSORsArr.Add(m_CurrSorPath);
							}
						} 
						else
						{
							//It should remove the current SOR from it's list.
							ActionToSORsArr.Remove(m_CurrSorPath);
						}
						// ActionToSORsArr is already the stored list, so this assignment keeps the
						// same list in place.
						m_ActionToAssociatedSORsHash[ActionPath] = ActionToSORsArr;
					}               
			}
			catch(Exception e)
			{
			}
		}


		//this method is intended to handle with SORs that are not connected to any action.
		//example - when the user in sor management dialog - replace the path of the sor -
		//in this case - the sor has no more actions in the hash table - in this method
		//just to let the user know that these SORs will be removed from the file_connections.xml
		private void HandleNonAssociatedSors(out bool bCancel)
		{	
			// Sets bCancel when any repository has no actions and the user cancels the warning. If
			// the user chooses OK, such repositories stay in the map but appear in no action's
			// list, so OK writes them nowhere.
			bCancel = false;

			try
			{
				//run over the m_SORToContainingActionsHash - and first look for the SORs that have
				// an empty list of actions - at this stage - in case we find one - we should ask the
				// user if he agree to remove such sors from the test.
				bool bDirtySors = false;
				System.Collections.IDictionaryEnumerator SorToActionEnumerator = this.m_SORToContainingActionsHash.GetEnumerator();
				SorToActionEnumerator.Reset();
				// The loop stops at the first empty list, so the user sees one warning whatever
				// the number of empty repositories.
				while(SorToActionEnumerator.MoveNext() && !bDirtySors)
				{
					//	get the current sor's association ArrayList
					ArrayList AssociatedSors = (ArrayList)SorToActionEnumerator.Value;
					if (AssociatedSors == null || AssociatedSors.Count <= 0)
					{
						bDirtySors = true;
					}
				}

				//				if we found a sor that isn't connected any action - prompt the user that it'll be
				//				ommited from all the actions after the save is done
				if (bDirtySors)
				{
					DialogResult res = ShowMessage("SOR_NOT_ASSOCIATED_WARNING",
						MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

					if (res == DialogResult.Cancel) 
					{				
						bCancel = true;
					}
				}
			}
			catch(Exception ex)
			{
			}
		}
		// handle add button clicking
		private void m_BtnAddAction_Click(object sender, System.EventArgs e)
		{
			// The buttons and double-clicks below only move items between the two list boxes. The
			// maps change only when UpdateSORHashTables runs later.
			MoveLVItems(m_AvailableActionsList, m_SelectedActionsList, false);
		}

		// handles the add all button clicking
		private void m_BtnAddAllActions_Click(object sender, System.EventArgs e)
		{
			MoveLVItems(m_AvailableActionsList,m_SelectedActionsList, true);
		}

		// handles the remove button clicking
		private void m_BtnRemoveAction_Click(object sender, System.EventArgs e)
		{
			MoveLVItems(m_SelectedActionsList, m_AvailableActionsList, false);
		}

		// handles the remove all button clicking
		private void m_BtnRemoveAllActions_Click(object sender, System.EventArgs e)
		{
			MoveLVItems(m_SelectedActionsList, m_AvailableActionsList, true);
		}


		// handles the double clicking in the available actions list
		private void m_AvailableActionsList_DoubleClick(object sender, System.EventArgs e)
		{
			MoveLVItems(m_AvailableActionsList, m_SelectedActionsList, false);
		}

		// handles the double clicking in the selected actions list
		private void m_SelectedActionsList_DoubleClick(object sender, System.EventArgs e)
		{
			MoveLVItems(m_SelectedActionsList, m_AvailableActionsList, false);
		}

		/*Methods*/
		private void MoveLVItems(System.Windows.Forms.ListBox sourceLv, System.Windows.Forms.ListBox targetLv, bool moveAll)
		{
			// Copies the items to move into a separate list first, because removing from the
			// source while iterating its SelectedItems would change that collection.
			System.Collections.ArrayList selItems = new System.Collections.ArrayList(); 
			if (moveAll)
			{
				selItems.AddRange(sourceLv.Items);
			}
			else
			{
				selItems.AddRange(sourceLv.SelectedItems);
			}
			try
			{
				int newItem;
				// Each moved item is selected in the target. Remove drops the first equal string
				// from the source, so duplicate names move one at a time.
				foreach (string ownItem in selItems)
				{
					newItem = targetLv.Items.Add(ownItem);
					targetLv.SetSelected(newItem, true);
					sourceLv.Items.Remove(ownItem);
				}
				targetLv.Focus();
			}
			catch(Exception e)
			{
			}
		}

		// handle the cancel button clicking
		private void m_BtnCancel_Click(object sender, System.EventArgs e)
		{
			// Closing without OK writes nothing to the flow, because only OK calls
			// put_RepositoriesList.
			this.Close();
		}

		/// <summary>
		/// Handle the add sor button clicking - opens a dialog for the SORs selection 
		/// </summary>
		private void m_AddSorBtn_Click(object sender, System.EventArgs e)
		{
			// Lets the user pick a file, converts it to UI form when possible, checks it, and then
			// adds it as a new row with an empty action list. The new row becomes selected and
			// active.
			try
			{
				string FilePath = null;
				string strFilter = m_StringResourceMngr.GetString("FILE_FILTER");
				string strTitle = m_StringResourceMngr.GetString("FILE_ADD_REPOSITORY_DLG_CAPTION");
				bool bCanceled = false;
				// A false result covers both cancelling the dialog and a failed browse, and in
				// either case nothing is added.
				bool Browseret = Dorvevia.QTP.NetUtils.FileOperations.BrowseForFile("", strFilter, ref FilePath, true, false, true
					, strTitle, strTitle, "", false, false, ref bCanceled);
				if (!Browseret) 
				{
					return;
				}

				// Built from the raw chosen path before any conversion, so the extension test in
				// the catch below looks at what the user picked.
				FileInfo SORFileInfo = new FileInfo(FilePath);
				
				//convert the SORPath to it's UI tab path.
				string _SORPath = FilePath;
				if (m_pQTFileDB != null)
				{
					//if we can't its because it's an outer file
					try
					{
						// If conversion fails, the chosen path is kept as it is.
						_SORPath = m_pQTFileDB.GetUIStringFromVPath(FilePath);
					}
					catch(Exception)
					{
						//Ignore
					}
				}

				//Verify that the Sor to be added doesn't exist in the Sors List and if it points to an existing file.
				bool Validated =false;
				try
				{
					Validated = ValidateFilePath(_SORPath);	
				}
				catch(Exception ex)
				{
					//If the file doesn't exist the following exception can be raised: NOT_FOUND_VPATH
					if (SORFileInfo.Extension != "")
					{
						//Show msg that file doesn't exist but don't cancel the Add sor operation
						//file was given.
						ShowMessage("IDS_FILE_NOT_FOUND", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						Validated = true;
					}
					else
						//Add external actions extension to the vpath and try again
					{
						string ExtensionStr = m_StringResourceMngr.GetString("TSR_FILE_EXTENSION");
						_SORPath += ExtensionStr;
						try
						{
							Validated = ValidateFilePath(_SORPath);	
						}
						catch(Exception)
						{
							ShowMessage("IDS_FILE_NOT_FOUND", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							Validated = true;
						}
					}               
				}
				
				if (!Validated)
				{
					return;
				}

				// The new path starts with no actions, so HandleNonAssociatedSors warns on OK
				// unless actions are given to it first.
				this.m_SORToContainingActionsHash[_SORPath] = new System.Collections.ArrayList();

				if (m_SorsGrid.Selected.Rows.Count > 0) 
				{
					m_SorsGrid.Selected.Rows.Clear();
				}
				this.m_SorsDataTable.Rows.Add(new Object[]{_SORPath});
				// The appended row is the last grid row, matching the table index.
				UltraGridRow theRow = m_SorsGrid.Rows[m_SorsDataTable.Rows.Count - 1];

				m_SorsGrid.Selected.Rows.Clear();
				theRow.Selected = true;
				m_SorsGrid.ActiveRow = theRow;
				
				m_SorsGrid.Focus();

			}			
			catch(Exception acc)
			{}
		}


		/// <summary>
		/// Handle the delete sor button clicking - removes a sor from the SorsHash and
		/// the ActionToSorHash			
		/// </summary>
		private void m_DelSorBtn_Click(object sender, System.EventArgs e)
		{
			// Deletes the active row after a confirmation prompt, moves selection to a
			// neighbouring row, and removes the path from both maps.
			try
			{
				if (this.m_SorsGrid.ActiveRow == null)
				{
					return;
				}
				
				//remove from the m_SORToContainingActionsHash and m_ActionToAssociatedSORsHash
				//the current SORs script name.
				int currentIndex = this.m_SorsGrid.ActiveRow.Index;
				// The path is read before Delete, because the row is gone afterwards.
				string currentSORPath = this.m_SorsDataTable.Rows[currentIndex].ItemArray[0].ToString();

				// Delete raises BeforeRowsDeleted, and it returns false when the user answers No
				// there.
				if(!m_SorsGrid.Rows[currentIndex].Delete())
				{
					//cancelled the delete.
					return;
				}

				// Selects the row now at the same index, or the one before it if the last row was
				// deleted. For example, deleting index 2 of 3 rows selects index 1.
				if (m_SorsGrid.Rows.Count > 0)
				{
					if (m_SorsGrid.Rows.Count > currentIndex)
					{
						UltraGridRow theRow = m_SorsGrid.Rows[currentIndex];
						theRow.Selected = true;
						m_SorsGrid.ActiveRow = theRow;
					}
					else
					{
						UltraGridRow theRow = m_SorsGrid.Rows[currentIndex - 1];
						theRow.Selected = true;
						m_SorsGrid.ActiveRow = theRow;
					}

				}
				else
				{
					//means that we don't have sors yet - so its path equals ""
					m_CurrSorPath = "";
				}

				// Removes the path from the list of each action that contained it. Actions missing
				// from that list were never linked to it.
				ArrayList actionsContaining = (ArrayList)m_SORToContainingActionsHash[currentSORPath];
				foreach(string strActionPath in actionsContaining)
				{
					System.Collections.ArrayList sorsArr = (System.Collections.ArrayList)m_ActionToAssociatedSORsHash[strActionPath];
					sorsArr.Remove(currentSORPath);
					m_ActionToAssociatedSORsHash[strActionPath] = sorsArr;
				}
				
				//remove from the hash table
				this.m_SORToContainingActionsHash.Remove(currentSORPath);
				//if we don't have any SOR in the test - remove all actions from selected and available boxes
				if (this.m_SorsDataTable.Rows.Count <= 0)
				{
					// With no rows left, there is no repository to show actions for.
					m_AvailableActionsList.Items.Clear();
					m_SelectedActionsList.Items.Clear();
				}
			}
			catch(Exception ex)
			{
			}
		}
       
		/// <summary>
		/// Handle the OK button clicking -	updates the ActionToSORsHash and associates
		///		the SORs with the actions in the flow.
		/// </summary>
		private void m_BtnOK_Click(object sender, System.EventArgs e)
		{
			// Copies pending list edits into the maps and confirms repositories with no actions.
			// It then rewrites the repository list of each non-external action whose list changed,
			// and closes the dialog. Any failure also closes it.
			try
			{
				//If we are in read only mode - no need to do anything in case of OK but close the dialog
				if (m_bReadOnly)
				{
					Close();
					return;
				}

				//Save changes made until now to the current SOR
				if (m_CurrSorPath != "")
				{
					// Without this step, edits made to the current row's lists would be lost,
					// since they only reach the maps when the row changes.
					this.UpdateSORHashTables();
				}
				
				//Handle non associated SORs
				bool bCancel = false;
				HandleNonAssociatedSors(out bCancel);
				if (bCancel)   //the user decided to cancel from the selection of the sors
				{
					return;
				}

				//write the updated actions with their new associated sors to the flow
				//iterate over the array.
				int ActionsCount = 0;
				try
				{
					// If the count cannot be read, no action can be written, so the dialog just
					// closes.
					m_testComponentContainer.GetComponentCount(ref ActionsCount);
				}
				catch (Exception exObjectExc)
				{
					//File in read only - None of the flows were loaded - so we can't have
					//any actions to update in any case. Just close the dialog.
					this.Close();
					return;
				}

				// Clears the missing-repository record once, before the actions are rewritten.
				ClearRepLoaderMissingSors();

				// Visits the same index range as RetrieveTestFlowAndActions, indexes 1 up to one
				// less than the count.
				for (int Action = 1; Action < ActionsCount; Action++)
				{
					//Get the action
					ActionInterfacesWrapperLib.ITestComponent component =null;
					m_testComponentContainer.GetComponent(Action, ref component);
					string ActionPath = component.Name;

					if (component.IsExternal != 0) 
					{
						//no need to handle external actions
						if (System.Runtime.InteropServices.Marshal.IsComObject(component)) System.Runtime.InteropServices.Marshal.ReleaseComObject(component);
						continue;
					}

					//Get the SORs associated with the action
					System.Collections.ArrayList ActionListArr = (System.Collections.ArrayList)this.m_ActionToAssociatedSORsHash[ActionPath];
					// Sized to the action's final number of paths, before any entries are removed.
					string[] ActionArr = new string[ActionListArr.Count];

					ActionInterfacesWrapperLib.IAction3 ActionObject = (ActionInterfacesWrapperLib.IAction3)component;

					string[] ReposNamesDirArray = null;
					int nRepositoriesCount = 0;
					ActionObject.get_RepositoriesList(ref ReposNamesDirArray, ref nRepositoriesCount);

					int WriteActionCount = 0;
					bool hasChanged = false;
					//run over the list and keep in their order the sors that are still associated
					//with the action (in their original path) or that were renamed.
					if (ReposNamesDirArray != null) 
					{
						// A difference in length already means the list has to be rewritten.
						if (ReposNamesDirArray.Length != ActionListArr.Count)
						{
							hasChanged = true;
						}
						foreach(string SOR in ReposNamesDirArray)
						{             //for case of virtual sors

							string strSor = SOR;

							if (this.m_pQTFileDB != null)
							{
								try
								{
									// The map holds UI paths, so each stored virtual path is
									// converted before it is compared. If conversion fails, it is
									// compared as it stands.
									strSor = m_pQTFileDB.GetUIStringFromVPath(SOR);
								}
								catch (Exception vpathExc)
								{
									//The path to the SOR is not something that can be converted to UI representation.
									//In this case we will compare it as it is - the vpath returned by the 
									//GetRepositoriesList is exactly the same path in the ActionToSORsHash 
								}
							}                
							if (ActionListArr.Contains(strSor))
							{
								// hasChanged is set when the match is not at the front of what is
								// left, so a reordering counts as a change. Stored [A,B] against a
								// list of [A,B] matches at 0 each time, but against [B,A] A
								// matches at 1.
								if (ActionListArr.IndexOf(strSor) != 0) 
								{
									hasChanged = true;
								}
								// A kept entry is written back in its original virtual form, SOR
								// rather than strSor.
								ActionArr[WriteActionCount] = SOR;
								WriteActionCount++;
								// And remove it from the list since it was already written
								ActionListArr.Remove(strSor);
							}
							//	Or that SOR was renamed, and the action still uses the new name.
							else if (m_OriginalSorNameTORenamedSorHash.Contains(strSor) && ActionListArr.Contains(m_OriginalSorNameTORenamedSorHash[strSor]))
							{
								hasChanged = true;
								string NewSorName = (string)m_OriginalSorNameTORenamedSorHash[strSor];
								string strAddRenamedSor = NewSorName;
								if (m_pQTFileDB != null)
								{
									try
									{
										//Spaces are not supported in vpath and therefor should be converted
										strAddRenamedSor =
											m_pQTFileDB.GetVPathFromUIStringEx(NewSorName, QTApplicationObjLib.DB_FILE_TYPE.QT_TEST_ACTION_RESOURCE);
									}
									catch (Exception vpathExc)
									{
										//The uipath to the SOR is not something that can be converted to a vpath.
										//In this case we will copy it as it is to ActionArr.
									}
								}
								ActionArr[WriteActionCount] = strAddRenamedSor;
								WriteActionCount++;
								// And remove it from the list since it was already written
								ActionListArr.Remove(NewSorName);
							}
							else
							{
								//if the SOR is not in our hash - it has been removed
								//(using the Manage SORs button) so the action has changed.
								hasChanged = true;
							}				
						}
					} 
					else
					{
						//no sors associated to action in the QTP file
						if (ActionListArr.Count > 0)
						{
							// The action had no repositories before but has some now.
							hasChanged = true;
						}
					}
					if (hasChanged)
					{
						//write the remaining sors (that weren't copied in the first loop)
						for (int SorsCnt = 0 ; SorsCnt < ActionListArr.Count; SorsCnt++)
						{
							string SOR = (string)ActionListArr[SorsCnt];
							try
							{
								string ReposVPath = SOR;
								try
								{
									// Any failure of this conversion leaves the UI path written
									// unchanged.
									ReposVPath  = m_pQTFileDB.GetVPathFromUIStringEx(SOR, QTApplicationObjLib.DB_FILE_TYPE.QT_TEST_ACTION_RESOURCE);
								}
								catch (Exception vpathExc)
								{
									//The path to the SOR is not something that can be converted to a vpath.
									//In this case we will copy it as it is to ActionArr.
								}
								ActionArr[WriteActionCount + SorsCnt] = ReposVPath;
							}
							catch (Exception)
							{
							}
						}

						try
						{
							// Writes the whole new array, replacing the action's previous list.
							ActionObject.put_RepositoriesList(ActionArr, 0);
						}
						finally 
						{
							if (System.Runtime.InteropServices.Marshal.IsComObject(component)) System.Runtime.InteropServices.Marshal.ReleaseComObject(component);
						}
					}
					else if (System.Runtime.InteropServices.Marshal.IsComObject(component))
					{
						System.Runtime.InteropServices.Marshal.ReleaseComObject(component);
					}
				}
								
				// Only the actions that changed are written, and the form then closes, which
				// raises Closing.
				this.Close();
			}
			catch(Exception ex)
			{
				this.Close();
			}

		}

		/// <summary>
		/// Releases the three COM objects held in fields. It runs for every close, whether through
		/// OK, Cancel or the window itself.
		/// </summary>
		private void ActionSorsAdminFrm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_pQTFileDB != null)
			{
				if (Marshal.IsComObject(m_pQTFileDB)) Marshal.ReleaseComObject(m_pQTFileDB);
			}
			if (m_pFileLocator != null)
			{
				if (Marshal.IsComObject(m_pFileLocator)) Marshal.ReleaseComObject(m_pFileLocator);
			}
			if (m_testComponentContainer != null)
			{
				if (Marshal.IsComObject(m_testComponentContainer)) Marshal.ReleaseComObject(m_testComponentContainer);
			}
		}

		private void m_BtnHelp_Click(object sender, System.EventArgs e)
		{
			ShowHelp();
		}
		
		private void ActionSorsAdminFrm_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			ShowHelp();
		}

		/// <summary>
		/// Handles a cell edit in the grid. It is skipped while the editor button is writing the
		/// cell, which would otherwise apply the same rename twice.
		/// </summary>
		private void m_SorsGrid_BeforeCellUpdate(object sender, Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventArgs e)
		{
			if (m_bIgnoreCellUpdate)
				return;
			
			// The old value comes from the cell before the change, and the row index is used to
			// reach the cell's original value.
			bool isOk = ReplaceLabelEdit(e.NewValue.ToString(), e.Cell.Value.ToString(),e.Cell.Row.Index);
			if(!isOk)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Copies the lists of the previous repository into the maps, then refills both list boxes
		/// for the first selected row.
		/// </summary>
		private void m_SorsGrid_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
		{
			try
			{
				
				// Clearing the selection leaves m_CurrSorPath and the lists as they are.
				if (m_SorsGrid.Selected.Rows.Count <= 0)
				{
					return;
				}

				// The flush must run before m_CurrSorPath is reassigned, because it writes under
				// the old key.
				if (m_CurrSorPath != "" && !m_bReadOnly)
				{
					this.UpdateSORHashTables();
				}

				int currentIndex = m_SorsGrid.Selected.Rows[0].Index;
				string currentSORPath = this.m_SorsDataTable.Rows[currentIndex].ItemArray[0].ToString();
				m_CurrSorPath = currentSORPath;

				// A row whose path is not in the map returns here and leaves the previous actions
				// shown.
				System.Collections.ArrayList ActionsArr = (System.Collections.ArrayList)m_SORToContainingActionsHash[currentSORPath];
				if (ActionsArr == null)
				{
					return;
				}

				m_SelectedActionsList.Items.Clear();
				//Fill the selected actions list
				for(int kk = 0; kk < ActionsArr.Count; kk++)
				{
					m_SelectedActionsList.Items.Add(ActionsArr[kk]);
				}

				// The available list gets every action name that is not selected. For example,
				// actions A1, A2 and A3 with the current path linked to [A2] show A1 and A3, in
				// Hashtable order.
				m_AvailableActionsList.Items.Clear();
				//Fill the available actions list
				System.Collections.IDictionaryEnumerator ActionHashEnumerator = this.m_ActionToAssociatedSORsHash.GetEnumerator();
				ActionHashEnumerator.Reset();

				while (ActionHashEnumerator.MoveNext())
				{
					string ActionToRun = (string)ActionHashEnumerator.Key;
					if (!ActionsArr.Contains(ActionToRun))
					{
						m_AvailableActionsList.Items.Add(ActionToRun);
					}
				}
				//Focus here to avoid having the focus on the editor while deleting the row because it
				// has the focus.
				m_SorsGrid.Focus();

			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// Replaces the grid's own delete prompt with a Yes/No box. No cancels the delete, and
		/// Delete in m_DelSorBtn_Click then returns false.
		/// </summary>
		private void m_SorsGrid_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
		{
			//We are not using this message
			e.DisplayPromptMsg = false;

			string Title = m_StringResourceMngr.GetString("IDS_TITLE");
			string Message = m_StringResourceMngr.GetString("DELETE_ROWS_MSG");
			DialogResult Result = MessageBox.Show(this, Message, Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(DialogResult.No == Result)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Does the same refresh as AfterSelectChange, but for the active row. It returns early
		/// when the active path is already current, so merely re-activating a cell neither flushes
		/// nor rebuilds the lists.
		/// </summary>
		private void m_SorsGrid_AfterCellActivate(object sender, System.EventArgs e)
		{
			try
			{
				if (m_SorsGrid.ActiveRow == null)
				{
					return;
				}
				int currentIndex = m_SorsGrid.ActiveRow.Index;
				string currentSORPath = this.m_SorsDataTable.Rows[currentIndex].ItemArray[0].ToString();

				if (currentSORPath == m_CurrSorPath)
				{
					//Nothing has changed
					return;
				}

				if (m_CurrSorPath != "" && !m_bReadOnly)
				{
					this.UpdateSORHashTables();
				}
				m_CurrSorPath = currentSORPath;
				System.Collections.ArrayList ActionsArr = (System.Collections.ArrayList)m_SORToContainingActionsHash[currentSORPath];
				if (ActionsArr == null)
				{
					return;
				}

				m_SelectedActionsList.Items.Clear();
				//Fill the selected actions list
				for(int kk = 0; kk < ActionsArr.Count; kk++)
				{
					m_SelectedActionsList.Items.Add(ActionsArr[kk]);
				}

				m_AvailableActionsList.Items.Clear();
				//Fill the available actions list
				System.Collections.IDictionaryEnumerator ActionHashEnumerator = this.m_ActionToAssociatedSORsHash.GetEnumerator();
				ActionHashEnumerator.Reset();

				while (ActionHashEnumerator.MoveNext())
				{
					string ActionToRun = (string)ActionHashEnumerator.Key;
					if (!ActionsArr.Contains(ActionToRun))
					{
						m_AvailableActionsList.Items.Add(ActionToRun);
					}
				}
				//Focus here to avoid having the focus on the editor while deleting the row because it
				// has the focus.
				m_SorsGrid.Focus();

			}
			catch(Exception ex)
			{
			}
		}

		/// <summary>
		/// Handle the cell editor button clicking - replaces the path of the active sor
		/// with a file selected by the user
		/// </summary>
		private void ultraTextEditor1_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			// Replaces the active row's path with a file the user picks. The cell is written only
			// when ReplaceLabelEdit accepts the new path.
			string FilePath = null;
			string strFilter = m_StringResourceMngr.GetString("FILE_FILTER");
			string strTitle = m_StringResourceMngr.GetString("FILE_ADD_REPOSITORY_DLG_CAPTION");
			bool bCanceled = false;
			bool Browseret = Dorvevia.QTP.NetUtils.FileOperations.BrowseForFile("", strFilter, ref FilePath, true, false, true
				, strTitle, strTitle, "", false, false, ref bCanceled);
			if (!Browseret) 
			{
				return;
			}

			FileInfo SORFileInfo = new FileInfo(FilePath);
			string ExtensionStr;
			// An extension-less path gets the TSR extension before conversion.
			if (SORFileInfo.Extension == "")
			{
				// A path without an extension gets the resource extension before conversion. The
				// Add button, by contrast, appends it only after validation fails.
				ExtensionStr = m_StringResourceMngr.GetString("TSR_FILE_EXTENSION");
				FilePath = FilePath + ExtensionStr;
			}
				
			//convert the SORPath to it's UI tab path.
			string _SORPath = FilePath;
			if (m_pQTFileDB != null)
			{
				//if we can't its because it's an outer file
				try
				{
					_SORPath = m_pQTFileDB.GetUIStringFromVPath(FilePath);
				}
				catch(Exception)
				{
					//Ignore
				}
			}

			// Set before ReplaceLabelEdit and the cell write, so the Value assignment below does
			// not go through BeforeCellUpdate again.
			m_bIgnoreCellUpdate = true;
			// Uses the active row, so a row must be active when the editor button is clicked.
			int currentIndex = this.m_SorsGrid.ActiveRow.Index;
			string currentSORPath = this.m_SorsDataTable.Rows[currentIndex].ItemArray[0].ToString();
			bool bResult = ReplaceLabelEdit(_SORPath, currentSORPath,currentIndex);
			if (bResult)
			{
				// The cell is written only after ReplaceLabelEdit has updated both maps.
				this.m_SorsGrid.ActiveRow.Cells[0].Value = _SORPath;
				m_SorsDataTable.Rows[currentIndex].ItemArray[0] = _SORPath;
			}
			// Cleared so that later edits typed into cells are checked again.
			m_bIgnoreCellUpdate = false;
		
		}
		//Add the delete and insert keys to the shortcut of this window.
		protected override bool ProcessDialogKey(Keys keyData)
		{
			//Delete
			if (keyData == Keys.Delete)
			{
				// Delete removes the row only when no cell is being edited, so inside an edit the
				// key still deletes text.
				if (m_SorsGrid.ActiveCell == null || !m_SorsGrid.ActiveCell.IsInEditMode)
				{
					// The handlers ignore their arguments, so null is passed as the event
					// arguments.
					m_DelSorBtn_Click(this, null);
					return true;
				}
			}
			//Insert
			else if (keyData == Keys.Insert)
			{
				// Insert always opens the Add dialog, even during a cell edit.
				m_AddSorBtn_Click(this, null);
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		private void m_SorsGrid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Delete || e.KeyData == Keys.Insert)
			{
				// Sends Delete and Insert pressed while the grid has focus through the same
				// handling as dialog keys.
				ProcessDialogKey(e.KeyData);
			}
		}

		private void m_SelectedActionsList_MouseMove(object sender, MouseEventArgs e)
		{
			string currentItem = "";
			// IndexFromPoint returns -1 when the pointer is over no item, and the tooltip is then
			// set to an empty string.
			int currentIndex = m_SelectedActionsList.IndexFromPoint(e.X, e.Y);
			if (currentIndex > -1)
			{
				currentItem = this.m_SelectedActionsList.Items[currentIndex] as String;
			}

			// The tooltip is set only when the text changes, so it is not reset on every mouse
			// move.
			if (this.toolTip1.GetToolTip(this.m_SelectedActionsList) != currentItem)
			{
				this.toolTip1.SetToolTip(this.m_SelectedActionsList, currentItem);
			}
		}

		private void m_AvailableActionsList_MouseMove(object sender, MouseEventArgs e)
		{
			string currentItem = "";
			int currentIndex = m_AvailableActionsList.IndexFromPoint(e.X, e.Y);
			if (currentIndex > -1)
			{
				currentItem = this.m_AvailableActionsList.Items[currentIndex] as String;
			}

			if (this.toolTip1.GetToolTip(this.m_AvailableActionsList) != currentItem)
			{
				this.toolTip1.SetToolTip(this.m_AvailableActionsList, currentItem);
			}
		}

		private void ActionSorsAdminFrm_SizeChanged(object sender, System.EventArgs e)
		{
			// Both group boxes get the same width, 25 pixels less than the Add button's left edge.
			// For example, Left 300 gives 275, and the associated box starts 10 pixels past the
			// button's right edge.
			m_AvailableActionsgroupBox.Width = m_BtnAddAction.Left - 25;

			m_AssociatedActionsGroupBox.Width = m_BtnAddAction.Left - 25;
			m_AssociatedActionsGroupBox.Left = m_BtnAddAction.Right + 10;
		}
	}
}
