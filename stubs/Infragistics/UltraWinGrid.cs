// Stand-in for the Infragistics library (namespace Infragistics.Win.UltraWinGrid), built on WinForms
// controls: UltraGrid wraps a DataGridView bound live to its DataSource (one band, one selected row)
// and raises the UltraGrid events from the DataGridView's.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinGrid
{
	public enum AllowAddNew { Default, No }
	public enum AutoFitStyle { None, ResizeAllColumns }
	public enum ButtonDisplayStyle { Default, OnCellActivate }
	public enum CellDisplayStyle { Default, FullEditorDisplay }
	public enum ViewStyle { MultiBand, SingleBand }
	public enum UltraGridAction { ExitEditMode, UndoCell }
	[Flags]
	public enum UltraGridState { InEdit = 1, Cell = 2, Row = 4 }

	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
	public delegate void BeforeCellUpdateEventHandler(object sender, BeforeCellUpdateEventArgs e);
	public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);

	public class AfterSelectChangeEventArgs : EventArgs { }

	public class BeforeCellUpdateEventArgs : CancelEventArgs
	{
		public BeforeCellUpdateEventArgs(UltraGridCell cell, object newValue) { Cell = cell; NewValue = newValue; }
		public UltraGridCell Cell { get; }
		public object NewValue { get; }
	}

	public class BeforeRowsDeletedEventArgs : CancelEventArgs
	{
		public bool DisplayPromptMsg { get; set; } = true;
	}

	public class GridKeyActionMapping
	{
		internal readonly Keys Key;
		internal readonly UltraGridAction Action;
		internal readonly UltraGridState StateDisallowed, StateRequired;
		internal readonly SpecialKeys KeysDisallowed, KeysRequired;

		public GridKeyActionMapping(Keys keyCode, UltraGridAction actionCode, UltraGridState stateDisallowed, UltraGridState stateRequired,
			SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
		{
			Key = keyCode;
			Action = actionCode;
			StateDisallowed = stateDisallowed;
			StateRequired = stateRequired;
			KeysDisallowed = specialKeysDisallowed;
			KeysRequired = specialKeysRequired;
		}
	}

	public class GridKeyActionMappings
	{
		/// <summary>
		/// The list starts empty, so only mappings the program adds run, and every other key keeps
		/// the DataGridView's own handling; Infragistics fills KeyActionMappings with the grid's
		/// default key mappings.
		/// </summary>
		internal readonly List<GridKeyActionMapping> List = new List<GridKeyActionMapping>();
		public void Add(GridKeyActionMapping mapping) { List.Add(mapping); }
	}

	public class UltraGridOverride
	{
		/// <summary>
		/// Of this class the stub reads only AllowUpdate and NullText. AllowAddNew, AllowDelete,
		/// CellDisplayStyle and GroupByRowDescriptionMask are stored but ignored, whereas
		/// Infragistics uses them to allow or forbid adding and deleting rows and to shape cells
		/// and group-by rows.
		/// </summary>
		public AllowAddNew AllowAddNew { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public DefaultableBoolean AllowUpdate { get; set; }
		public CellDisplayStyle CellDisplayStyle { get; set; }
		public string GroupByRowDescriptionMask { get; set; }
		public string NullText { get; set; }
	}

	public class ColumnHeader
	{
		public string Caption { get; set; }
		/// <summary>
		/// VisiblePosition is never read, so columns stay in the data source's order; in
		/// Infragistics it sets where the column is shown.
		/// </summary>
		public int VisiblePosition { get; set; }
	}

	public class UltraGridColumn
	{
		public UltraGridColumn(string key) { Key = key; }
		public string Key { get; }
		public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
		public Appearance CellButtonAppearance { get; set; }
		public Control EditorControl { get; set; }
		public string Format { get; set; }
		/// <summary>
		/// MaskInput is never applied here, while Infragistics limits what is typed into the cell
		/// to the mask.
		/// </summary>
		public string MaskInput { get; set; }
		public string NullText { get; set; }
		public ColumnHeader Header { get; } = new ColumnHeader();
		public int Width { get; set; }
	}

	public class ColumnsCollection
	{
		internal readonly List<UltraGridColumn> List = new List<UltraGridColumn>();
		public void AddRange(object[] columns) { List.AddRange(columns.Cast<UltraGridColumn>()); }
	}

	public class UltraGridBand
	{
		/// <summary>
		/// parentIndex is ignored, so no band has a parent; Infragistics makes the new band a child
		/// of the band at that index.
		/// </summary>
		public UltraGridBand(string key, int parentIndex) { Key = key; }
		public string Key { get; }
		public string AddButtonCaption { get; set; }
		public string AddButtonToolTipText { get; set; }
		public bool ColHeadersVisible { get; set; } = true;
		public ColumnsCollection Columns { get; } = new ColumnsCollection();
		public string SummaryFooterCaption { get; set; }
		public UltraGridOverride Override { get; } = new UltraGridOverride();
	}

	public class BandsCollection
	{
		private readonly List<UltraGridBand> list = new List<UltraGridBand>();

		public void Add(UltraGridBand band) { list.Add(band); }

		public UltraGridBand this[int index]
		{
			get
			{
				if (list.Count == 0) list.Add(new UltraGridBand("Band 0", -1));
				return list[index];
			}
		}
	}

	public class UltraGridLayout
	{
		internal UltraGridLayout() { }
		/// <summary>
		/// Appearance, ViewStyle and MaxRowScrollRegions are stored but never read here;
		/// Infragistics applies them to the grid's colours, band display and scroll regions.
		/// </summary>
		public Appearance Appearance { get; set; }
		public AutoFitStyle AutoFitStyle { get; set; }
		public BandsCollection Bands { get; } = new BandsCollection();
		public BandsCollection BandsSerializer => Bands;
		public UltraGridOverride Override { get; } = new UltraGridOverride();
		public ViewStyle ViewStyle { get; set; }
		public int MaxRowScrollRegions { get; set; }
	}

	public class UltraGridCell
	{
		private readonly int column;

		internal UltraGridCell(UltraGridRow row, int column) { Row = row; this.column = column; }

		public UltraGridRow Row { get; }
		// Setting the value raises BeforeCellUpdate, then writes the DataRow.
		public object Value { get { return Row.Grid.GetValue(Row.Row, column, false); } set { Row.Grid.SetValue(this, column, value); } }
		// The value before any edit: the DataRow's Original version, or the value the row was added with.
		public object OriginalValue => Row.Grid.GetValue(Row.Row, column, true);
		public bool IsInEditMode => Row.Grid.View.IsCurrentCellInEditMode && Row.Grid.View.CurrentCellAddress == new Point(column, Row.Index);
	}

	public class CellsCollection
	{
		private readonly UltraGridRow row;

		internal CellsCollection(UltraGridRow row) { this.row = row; }

		/// <summary>
		/// Each access builds a new UltraGridCell, so two reads of one cell give different objects;
		/// Infragistics hands back the same cell object each time.
		/// </summary>
		public UltraGridCell this[int index] => new UltraGridCell(row, index);
		public UltraGridCell this[string key] => new UltraGridCell(row, row.Grid.View.Columns[key].Index);
	}

	public class UltraGridRow
	{
		internal UltraGridRow(UltraGrid grid, DataGridViewRow row) { Grid = grid; Row = row; }

		internal UltraGrid Grid { get; }
		internal DataGridViewRow Row { get; }

		public int Index => Row.Index;
		public bool Selected { get { return Row.Selected; } set { Grid.SelectRow(Row, value); } }
		public CellsCollection Cells => new CellsCollection(this);
		// Raises BeforeRowsDeleted: false when cancelled, else the bound DataRow is removed.
		public bool Delete() => Grid.DeleteRow(Row);
	}

	public class RowsCollection
	{
		private protected readonly UltraGrid grid;
		private readonly bool selected;

		internal RowsCollection(UltraGrid grid, bool selected) { this.grid = grid; this.selected = selected; }

		public int Count => selected ? grid.View.SelectedRows.Count : grid.View.Rows.Count;
		/// <summary>
		/// Each access wraps the DataGridViewRow in a new UltraGridRow, so rows from two reads
		/// differ by reference; Infragistics returns the same row object.
		/// </summary>
		public UltraGridRow this[int index] => new UltraGridRow(grid, selected ? grid.View.SelectedRows[index] : grid.View.Rows[index]);
	}

	public class SelectedRowsCollection : RowsCollection
	{
		internal SelectedRowsCollection(UltraGrid grid) : base(grid, true) { }

		public void Clear() { grid.SelectRow(null, false); }
	}

	public class SelectedInfo
	{
		internal SelectedInfo(UltraGrid grid) { Rows = new SelectedRowsCollection(grid); }
		public SelectedRowsCollection Rows { get; }
	}

	public class UltraGrid : Control, ISupportInitialize
	{
		// The inner grid; its keys go through the key action mappings and reach UltraGrid.KeyDown. Enter
		// outside edit mode goes to the form. .NET sends keys through ProcessDialogKey, Mono through
		// OnKeyDown (grid) and ProcessKeyPreview (cell editor).
		private class GridView : DataGridView
		{
			private readonly UltraGrid grid;

			public GridView(UltraGrid grid) { this.grid = grid; }

			protected override bool IsInputKey(Keys keyData)
			{
				Keys key = keyData & Keys.KeyCode;
				return key == Keys.Delete || key == Keys.Insert || (key != Keys.Enter && base.IsInputKey(keyData));
			}

			protected override bool ProcessDialogKey(Keys keyData) => grid.ProcessKey(keyData) || base.ProcessDialogKey(keyData);

			protected override bool ProcessKeyPreview(ref Message m) =>
				(m.Msg == 0x100 && grid.ProcessKey((Keys)(int)m.WParam | ModifierKeys)) || base.ProcessKeyPreview(ref m);

			// Only the user activates a cell: a current cell moved by binding or by code raises nothing.
			internal bool userInput;

			protected override void OnKeyDown(KeyEventArgs e)
			{
				grid.OnKeyDown(e);
				userInput = true;
				if (e.KeyCode == Keys.Enter && !IsCurrentCellInEditMode) e.Handled = grid.ProcessKey(e.KeyData);
				else base.OnKeyDown(e);
				userInput = false;
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				userInput = true;
				base.OnMouseDown(e);
				userInput = false;
			}
		}

		// The editor button shown on the active cell; it never takes the focus from the cell.
		private class CellButton : Button
		{
			public CellButton() { SetStyle(ControlStyles.Selectable, false); }
		}

		private readonly CellButton cellButton = new CellButton { Visible = false };
		private readonly Dictionary<DataRow, object[]> addedValues = new Dictionary<DataRow, object[]>();
		private DataGridViewRow lastSelected;
		private object dataSource, revertValue;
		private bool suspendSelect, validating, undoRequested, revert;

		public UltraGrid()
		{
			View = new GridView(this)
			{
				Dock = DockStyle.Fill,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AllowUserToResizeRows = false,
				RowHeadersVisible = false,
				MultiSelect = false,
				SelectionMode = DataGridViewSelectionMode.FullRowSelect,
				EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2,
				BackgroundColor = SystemColors.Window
			};
			Rows = new RowsCollection(this, false);
			Selected = new SelectedInfo(this);
			View.Controls.Add(cellButton);
			Controls.Add(View);
			cellButton.Click += (s, e) => (cellButton.Tag as UltraTextEditor)?.PerformButtonClick(0);
			View.SelectionChanged += (s, e) => { if (((GridView)View).userInput) CheckSelection(); };
			View.CurrentCellChanged += (s, e) =>
			{
				UpdateEditorButton();
				if (View.CurrentCell != null && ((GridView)View).userInput) AfterCellActivate?.Invoke(this, EventArgs.Empty);
			};
			// A click on the active cell starts editing it.
			View.CellClick += (s, e) => { if (e.RowIndex >= 0 && View.CurrentCellAddress == new Point(e.ColumnIndex, e.RowIndex)) View.BeginEdit(true); };
			View.CellBeginEdit += (s, e) => e.Cancel = !AllowUpdate;
			View.CellValidating += OnCellValidating;
			View.CellEndEdit += OnCellEndEdit;
			View.DataBindingComplete += (s, e) => { ApplyLayout(); UpdateEditorButton(); };
			View.Scroll += (s, e) => UpdateEditorButton();
			View.SizeChanged += (s, e) => UpdateEditorButton();
			View.ColumnWidthChanged += (s, e) => UpdateEditorButton();
			View.RowsRemoved += (s, e) => UpdateEditorButton();
			View.EditingControlShowing += (s, e) => cellButton.BringToFront();
		}

		public event AfterSelectChangeEventHandler AfterSelectChange;
		public event BeforeCellUpdateEventHandler BeforeCellUpdate;
		public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
		public event EventHandler AfterCellActivate;

		public UltraGridLayout DisplayLayout { get; } = new UltraGridLayout();
		public GridKeyActionMappings KeyActionMappings { get; } = new GridKeyActionMappings();
		public RowsCollection Rows { get; }
		public SelectedInfo Selected { get; }
		internal DataGridView View { get; }

		// A DataTable (or DataView), bound live: rows added to or removed from it show at once.
		public object DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				addedValues.Clear();
				DataTable table = value as DataTable ?? (value as DataView)?.Table;
				if (table != null)
				{
					foreach (DataRow row in table.Rows) addedValues[row] = row.ItemArray;
					table.RowChanged += (s, e) => { if (e.Action == DataRowAction.Add) addedValues[e.Row] = e.Row.ItemArray; };
					table.RowDeleted += (s, e) => addedValues.Remove(e.Row);
					table.TableCleared += (s, e) => addedValues.Clear();
				}
				View.DataSource = value;
				ApplyLayout();
			}
		}

		// Setting it makes the row current; like binding, it raises no AfterCellActivate.
		public UltraGridRow ActiveRow
		{
			get { return View.CurrentRow == null ? null : new UltraGridRow(this, View.CurrentRow); }
			set
			{
				if (value == null)
				{
					View.CurrentCell = null;
				}
				else if (View.CurrentCell == null || View.CurrentCell.RowIndex != value.Index)
				{
					int column = View.CurrentCell?.ColumnIndex ?? View.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible)?.Index ?? -1;
					if (column >= 0) View.CurrentCell = value.Row.Cells[column];
				}
			}
		}

		public UltraGridCell ActiveCell => View.CurrentCell == null ? null : new UltraGridCell(ActiveRow, View.CurrentCell.ColumnIndex);

		// Gives the focus to the inner grid, unless it (or its cell editor) has it already.
		public new bool Focus() => View.ContainsFocus || View.Focus();

		public void BeginInit() { }
		public void EndInit() { ApplyLayout(); }

		public bool PerformAction(UltraGridAction action)
		{
			if (action == UltraGridAction.ExitEditMode) return View.EndEdit();
			// UndoCell: the cell being edited gets back the value it had before the edit.
			if (validating) undoRequested = true;
			else if (View.IsCurrentCellInEditMode) View.CancelEdit();
			return true;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			View.Focus();
		}

		// Runs the first matching key action mapping; else Enter outside edit mode goes to the form.
		private bool ProcessKey(Keys keyData)
		{
			bool editing = View.IsCurrentCellInEditMode;
			UltraGridState state = (editing ? UltraGridState.InEdit : 0) | (View.CurrentCell != null ? UltraGridState.Cell | UltraGridState.Row : 0);
			SpecialKeys special = ((keyData & Keys.Shift) != 0 ? SpecialKeys.Shift : 0)
				| ((keyData & Keys.Control) != 0 ? SpecialKeys.Ctrl : 0) | ((keyData & Keys.Alt) != 0 ? SpecialKeys.Alt : 0);
			GridKeyActionMapping mapping = KeyActionMappings.List.Find(m => m.Key == (keyData & Keys.KeyCode)
				&& (state & m.StateDisallowed) == 0 && (state & m.StateRequired) == m.StateRequired
				&& (special & m.KeysDisallowed) == 0 && (special & m.KeysRequired) == m.KeysRequired);
			if (mapping != null) return PerformAction(mapping.Action);
			return (keyData & Keys.KeyCode) == Keys.Enter && !editing && base.ProcessDialogKey(keyData);
		}

		private bool AllowUpdate
		{
			get
			{
				DefaultableBoolean allow = DisplayLayout.Bands[0].Override.AllowUpdate;
				return (allow == DefaultableBoolean.Default ? DisplayLayout.Override.AllowUpdate : allow) != DefaultableBoolean.False;
			}
		}

		private UltraGridColumn BandColumn(int column) => DisplayLayout.Bands[0].Columns.List.Find(c => c.Key == View.Columns[column].DataPropertyName);

		private void ApplyLayout()
		{
			View.ColumnHeadersVisible = DisplayLayout.Bands[0].ColHeadersVisible;
			View.AutoSizeColumnsMode = DisplayLayout.AutoFitStyle == AutoFitStyle.ResizeAllColumns
				? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
			foreach (DataGridViewColumn column in View.Columns)
			{
				column.SortMode = DataGridViewColumnSortMode.NotSortable;
				UltraGridColumn settings = BandColumn(column.Index);
				if (settings == null) continue;
				if (!string.IsNullOrEmpty(settings.Header.Caption)) column.HeaderText = settings.Header.Caption;
				if (settings.Width > 0) column.Width = settings.Width;
				column.DefaultCellStyle.Format = settings.Format;
				// The band's Override.NullText is skipped: a column without its own NullText takes
				// the layout's. Infragistics checks the band override before the layout's.
				column.DefaultCellStyle.NullValue = settings.NullText ?? DisplayLayout.Override.NullText;
			}
		}

		// Shows the first ButtonsRight button of the column's UltraTextEditor at the right end of the active cell.
		private void UpdateEditorButton()
		{
			DataGridViewCell cell = View.CurrentCell;
			UltraGridColumn column = cell == null ? null : BandColumn(cell.ColumnIndex);
			UltraTextEditor editor = column?.EditorControl as UltraTextEditor;
			bool show = editor != null && editor.ButtonsRight.Count > 0 && column.ButtonDisplayStyle != ButtonDisplayStyle.Default && AllowUpdate;
			Rectangle r = show ? View.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false) : Rectangle.Empty;
			cellButton.Visible = r.Width > 0 && r.Height > 0;
			if (!cellButton.Visible) return;
			int width = Math.Min(r.Height + 4, r.Width);
			cellButton.Bounds = new Rectangle(r.Right - width, r.Top, width, r.Height);
			cellButton.Text = string.IsNullOrEmpty(editor.ButtonsRight[0].Text) ? "..." : editor.ButtonsRight[0].Text;
			Color color = column.CellButtonAppearance?.ForeColor ?? Color.Empty;
			cellButton.ForeColor = color.IsEmpty ? SystemColors.ControlText : color;
			cellButton.Tag = editor;
			cellButton.BringToFront();
		}

		private void CheckSelection()
		{
			DataGridViewRow selected = View.SelectedRows.Count > 0 ? View.SelectedRows[0] : null;
			if (suspendSelect || selected == lastSelected) return;
			lastSelected = selected;
			AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs());
		}

		// Selects only row (or clears the selection), then raises AfterSelectChange once if it changed.
		internal void SelectRow(DataGridViewRow row, bool select)
		{
			suspendSelect = true;
			if (row == null || select) View.ClearSelection();
			if (row != null) row.Selected = select;
			suspendSelect = false;
			CheckSelection();
		}

		internal bool DeleteRow(DataGridViewRow row)
		{
			BeforeRowsDeletedEventArgs e = new BeforeRowsDeletedEventArgs();
			BeforeRowsDeleted?.Invoke(this, e);
			if (e.Cancel || (e.DisplayPromptMsg && MessageBox.Show(FindForm(), "Delete the selected row?", "Delete Rows", MessageBoxButtons.YesNo) != DialogResult.Yes))
			{
				return false;
			}
			if (View.IsCurrentCellInEditMode && View.CurrentCell.RowIndex == row.Index) View.CancelEdit();
			DataRow dataRow = (row.DataBoundItem as DataRowView)?.Row;
			if (dataRow != null) dataRow.Table.Rows.Remove(dataRow);
			else View.Rows.Remove(row);
			return true;
		}

		internal object GetValue(DataGridViewRow row, int column, bool original)
		{
			DataRow dataRow = (row.DataBoundItem as DataRowView)?.Row;
			if (dataRow == null) return row.Cells[column].Value;
			int index = dataRow.Table.Columns.IndexOf(View.Columns[column].DataPropertyName);
			object[] added;
			if (!original) return dataRow[index];
			if (dataRow.HasVersion(DataRowVersion.Original)) return dataRow[index, DataRowVersion.Original];
			return addedValues.TryGetValue(dataRow, out added) ? added[index] : dataRow[index];
		}

		internal void SetValue(UltraGridCell cell, int column, object value)
		{
			if (cell.IsInEditMode)
			{
				View.CancelEdit();
				View.EndEdit();
			}
			BeforeCellUpdateEventArgs e = new BeforeCellUpdateEventArgs(cell, value);
			BeforeCellUpdate?.Invoke(this, e);
			if (!e.Cancel) Write(cell.Row.Row, column, value);
		}

		private void Write(DataGridViewRow row, int column, object value)
		{
			DataRow dataRow = (row.DataBoundItem as DataRowView)?.Row;
			if (dataRow != null) dataRow[View.Columns[column].DataPropertyName] = value ?? DBNull.Value;
			else row.Cells[column].Value = value;
			View.InvalidateRow(row.Index);
		}

		// A user edit that changes the value raises BeforeCellUpdate; Cancel or UndoCell keeps the old value.
		private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (!View.IsCurrentCellInEditMode || validating) return;
			UltraGridCell cell = new UltraGridCell(new UltraGridRow(this, View.Rows[e.RowIndex]), e.ColumnIndex);
			object old = cell.Value;
			if (Convert.ToString(old) == Convert.ToString(e.FormattedValue)) return;
			BeforeCellUpdateEventArgs args = new BeforeCellUpdateEventArgs(cell, e.FormattedValue);
			validating = true;
			undoRequested = false;
			try
			{
				BeforeCellUpdate?.Invoke(this, args);
			}
			finally
			{
				validating = false;
			}
			revert = args.Cancel || undoRequested;
			revertValue = old;
		}

		private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (!revert) return;
			revert = false;
			Write(View.Rows[e.RowIndex], e.ColumnIndex, revertValue);
		}
	}
}
