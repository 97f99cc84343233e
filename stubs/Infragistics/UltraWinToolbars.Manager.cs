// Stand-in for the Infragistics library (namespace Infragistics.Win.UltraWinToolbars), built on WinForms
// controls: the manager shows each UltraToolbar as a ToolStrip (a MenuStrip for the main menu bar) in the
// dock area of its position, runs the tools' shortcuts and saves/loads the layout as XML.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Infragistics.Win.UltraWinToolbars
{
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		// A shown item and the instance tool it shows.
		private class Bound
		{
			public ToolStripItem Item;
			public ToolBase Tool;
			public bool OnToolbar;
		}

		internal readonly List<UltraToolbarsDockArea> Areas = new List<UltraToolbarsDockArea>();
		private readonly List<Bound> bound = new List<Bound>();
		private readonly List<ToolBase> openPopups = new List<ToolBase>();
		private readonly HashSet<object> hooked = new HashSet<object>();
		private Control container;
		private bool initializing, syncing;

		public UltraToolbarsManager(IContainer components)
		{
			components?.Add(this);
			Tools = new RootToolsCollection(this);
			Toolbars = new UltraToolbarsCollection(this);
		}

		public event ToolClickEventHandler ToolClick;
		public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;
		public event BeforeShortcutKeyProcessedEventHandler BeforeShortcutKeyProcessed;

		public RootToolsCollection Tools { get; }
		public UltraToolbarsCollection Toolbars { get; }
		/// <summary>
		/// ShowFullMenusDelay and Style are only stored in this stub and change nothing that is
		/// shown, unlike Infragistics, where Style sets how the toolbars and menus are drawn.
		/// </summary>
		public int ShowFullMenusDelay { get; set; }
		public ToolbarStyle Style { get; set; }
		// The instance of the innermost popup menu tool whose drop-down is open, else null.
		public ToolBase ActiveTool => openPopups.LastOrDefault();

		// The form whose keys are seen first (KeyPreview) to run the tools' shortcuts.
		public Control DockWithinContainer
		{
			get { return container; }
			set
			{
				if (container is Form old) old.KeyDown -= ContainerKeyDown;
				container = value;
				if (value is Form form)
				{
					form.KeyPreview = true;
					form.KeyDown += ContainerKeyDown;
				}
			}
		}

		public void BeginInit() { initializing = true; }

		public void EndInit()
		{
			initializing = false;
			Build();
		}

		// Applies a layout written by SaveAsXml to the toolbars and root tools of the same keys.
		public void LoadFromXml(Stream stream)
		{
			XElement layout = XElement.Load(stream);
			bool wasInitializing = initializing;
			initializing = true;
			try
			{
				foreach (XElement e in layout.Elements("Toolbar"))
				{
					UltraToolbar toolbar = Toolbars.List.Find(t => t.Key == (string)e.Attribute("Key"));
					if (toolbar == null) continue;
					toolbar.DockedRow = (int?)e.Attribute("DockedRow") ?? toolbar.DockedRow;
					toolbar.DockedColumn = (int?)e.Attribute("DockedColumn") ?? toolbar.DockedColumn;
					toolbar.Visible = (bool?)e.Attribute("Visible") ?? toolbar.Visible;
				}
				foreach (XElement e in layout.Elements("Tool"))
				{
					ToolBase tool = Tools.List.Find(t => t.Key == (string)e.Attribute("Key"));
					if (tool != null) tool.SharedProps.Visible = (bool?)e.Attribute("Visible") ?? tool.SharedProps.Visible;
				}
			}
			finally
			{
				initializing = wasInitializing;
				Refresh();
			}
		}

		/// <summary>
		/// saveUserCustomizations is ignored in this stub, and only each toolbar's row, column and
		/// visibility and each root tool's visibility are written, unlike Infragistics, which saves
		/// the manager's whole layout.
		/// </summary>
		public void SaveAsXml(Stream stream, bool saveUserCustomizations)
		{
			new XElement("ToolbarsLayout",
				Toolbars.List.Select(t => new XElement("Toolbar", new XAttribute("Key", t.Key),
					new XAttribute("DockedRow", t.DockedRow), new XAttribute("DockedColumn", t.DockedColumn), new XAttribute("Visible", t.Visible))),
				Tools.List.Select(t => new XElement("Tool", new XAttribute("Key", t.Key), new XAttribute("Visible", t.SharedProps.Visible))))
				.Save(stream);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) DockWithinContainer = null;
			base.Dispose(disposing);
		}

		// Creates the strips and their items anew.
		internal void Build()
		{
			if (initializing) return;
			bound.Clear();
			openPopups.Clear();
			foreach (UltraToolbar toolbar in Toolbars.List)
			{
				toolbar.Strip?.Dispose();
				ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
				strip.Dock = DockStyle.None;
				strip.AutoSize = false;
				// With the grip hidden and no drag handling, the user cannot move a toolbar to
				// another row or float it, as Infragistics allows.
				strip.GripStyle = ToolStripGripStyle.Hidden;
				strip.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) ShowToolbarList(strip, e.Location); };
				// Item sizes settle once the strip is shown: lay out again then, after the strip's own layout.
				strip.LayoutCompleted += (s, e) =>
				{
					if (strip.IsHandleCreated && UltraToolbarsDockArea.StripSize(strip) != toolbar.NeededSize) strip.BeginInvoke((Action)Relayout);
				};
				AddItems(strip.Items, toolbar.Tools.List, !toolbar.IsMainMenuBar, 0);
				toolbar.Strip = strip;
			}
			Refresh();
		}

		private void AddItems(ToolStripItemCollection items, List<ToolBase> tools, bool onToolbar, int depth)
		{
			foreach (ToolBase tool in tools)
			{
				ToolBase root = tool.Root;
				if (tool.InstanceProps.IsFirstInGroup && items.Count > 0) Bind(new ToolStripSeparator(), tool, items, onToolbar);
				ToolStripItem item;
				if (root is PopupMenuTool popup)
				{
					ToolStripDropDownItem dropDownItem = onToolbar ? (ToolStripDropDownItem)new ToolStripDropDownButton() : new ToolStripMenuItem();
					if (depth < 8) AddItems(dropDownItem.DropDownItems, popup.Tools.List, false, depth + 1);
					DropDownManager.Track(dropDownItem.DropDown, container);
					dropDownItem.DropDown.Opened += (s, e) => openPopups.Add(tool);
					dropDownItem.DropDown.Closed += (s, e) => openPopups.Remove(tool);
					item = dropDownItem;
				}
				else if (root is ComboBoxTool)
				{
					ToolStripComboBox combo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false };
					if (tool.InstanceProps.Width > 0) combo.Width = tool.InstanceProps.Width;
					combo.SelectedIndexChanged += (s, e) =>
					{
						if (!syncing && combo.SelectedIndex >= 0) ((ComboBoxTool)tool).SelectedIndex = combo.SelectedIndex;
					};
					item = combo;
				}
				else
				{
					// For a StateButtonTool the checked state lives only on the shown item in this
					// stub, so its instances are not kept in step; Infragistics keeps it on the
					// tool itself through its Checked property.
					item = onToolbar ? (ToolStripItem)new ToolStripButton { CheckOnClick = root is StateButtonTool }
						: new ToolStripMenuItem { CheckOnClick = root is StateButtonTool };
					item.Click += (s, e) => OnToolClick(tool.Root);
				}
				Bind(item, tool, items, onToolbar);
			}
		}

		private void Bind(ToolStripItem item, ToolBase tool, ToolStripItemCollection items, bool onToolbar)
		{
			if (!(item is ToolStripSeparator)) item.Name = tool.Key;
			items.Add(item);
			bound.Add(new Bound { Item = item, Tool = tool, OnToolbar = onToolbar });
			ToolBase root = tool.Root;
			if (hooked.Add(root.SharedProps)) root.SharedProps.Changed += (s, e) => Refresh();
			if (root is ComboBoxTool combo && hooked.Add(combo)) combo.StateChanged += (s, e) => Refresh();
		}

		// Shows the current SharedProps and state of each tool on its items, then lays out again.
		private void Refresh()
		{
			if (initializing) return;
			syncing = true;
			foreach (Bound b in bound)
			{
				ToolStripItem item = b.Item;
				ToolBase root = b.Tool.Root;
				SharedProps props = root.SharedProps;
				item.Available = props.Visible;
				if (item is ToolStripSeparator) continue;
				item.Enabled = props.Enabled;
				item.ToolTipText = props.ToolTipText;
				if (item is ToolStripComboBox combo)
				{
					SyncCombo(combo, (ComboBoxTool)root);
					continue;
				}
				Image image = props.AppearancesSmall.GetImage(b.OnToolbar);
				item.Text = props.Caption;
				item.Image = image;
				item.DisplayStyle = !b.OnToolbar || props.DisplayStyle == ToolDisplayStyle.ImageAndText ? ToolStripItemDisplayStyle.ImageAndText
					: image == null || props.DisplayStyle == ToolDisplayStyle.TextOnlyAlways ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.Image;
				// The shortcut is only shown: the manager runs shortcuts itself (ShortcutKeys would run them twice).
				if (item is ToolStripMenuItem menuItem) menuItem.ShortcutKeyDisplayString = props.Shortcut == Shortcut.None ? null
					: TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)props.Shortcut);
			}
			syncing = false;
			Relayout();
		}

		private static void SyncCombo(ToolStripComboBox combo, ComboBoxTool tool)
		{
			ValueListItemsCollection items = tool.ValueList.ValueListItems;
			bool same = combo.Items.Count == items.Count;
			for (int i = 0; same && i < items.Count; i++) same = ReferenceEquals(combo.Items[i], items[i]);
			if (!same)
			{
				combo.Items.Clear();
				for (int i = 0; i < items.Count; i++) combo.Items.Add(items[i]);
			}
			if (combo.SelectedIndex != tool.SelectedIndex) combo.SelectedIndex = tool.SelectedIndex;
		}

		private void OnToolClick(ToolBase root) { ToolClick?.Invoke(this, new ToolClickEventArgs(root)); }

		// A key equal to an enabled, visible root tool's shortcut clicks the tool unless the handler cancels.
		private void ContainerKeyDown(object sender, KeyEventArgs e)
		{
			ToolBase tool = Tools.List.Find(t => t.SharedProps.Shortcut != Shortcut.None && (Keys)t.SharedProps.Shortcut == e.KeyData
				&& t.SharedProps.Enabled && t.SharedProps.Visible);
			if (tool == null) return;
			BeforeShortcutKeyProcessedEventArgs args = new BeforeShortcutKeyProcessedEventArgs(tool);
			BeforeShortcutKeyProcessed?.Invoke(this, args);
			if (args.Cancel) return;
			e.Handled = true;
			e.SuppressKeyPress = true;
			OnToolClick(tool);
		}

		// The context menu that shows and hides toolbars, unless BeforeToolbarListDropdown cancels it.
		internal void ShowToolbarList(Control control, Point location)
		{
			BeforeToolbarListDropdownEventArgs args = new BeforeToolbarListDropdownEventArgs();
			BeforeToolbarListDropdown?.Invoke(this, args);
			if (args.Cancel) return;
			ContextMenuStrip menu = new ContextMenuStrip();
			foreach (UltraToolbar toolbar in Toolbars.List.Where(t => t.ShowInToolbarList))
			{
				ToolStripMenuItem item = new ToolStripMenuItem(toolbar.Text) { Checked = toolbar.Visible, Enabled = toolbar.Settings.AllowHiding != DefaultableBoolean.False };
				item.Click += (s, e) => toolbar.Visible = !toolbar.Visible;
				menu.Items.Add(item);
			}
			DropDownManager.Track(menu, container);
			menu.Closed += (s, e) => control.BeginInvoke((Action)menu.Dispose);
			menu.Show(control, location);
		}

		internal void Relayout()
		{
			if (initializing) return;
			foreach (UltraToolbarsDockArea area in Areas) area.LayoutToolbars();
		}
	}

	// Holds the strips of the toolbars docked at its position: in rows by DockedRow, each row left to right
	// by DockedColumn; it sizes itself to its rows.
	public class UltraToolbarsDockArea : Control
	{
		private DockedPosition position;
		private UltraToolbarsManager manager;
		private bool inLayout;

		public UltraToolbarsDockArea() { DockedPosition = DockedPosition.Top; }

		public DockedPosition DockedPosition
		{
			get { return position; }
			set
			{
				position = value;
				Dock = new[] { DockStyle.Left, DockStyle.Right, DockStyle.Top, DockStyle.Bottom }[(int)value];
				LayoutToolbars();
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return manager; }
			set
			{
				manager?.Areas.Remove(this);
				manager = value;
				manager?.Areas.Add(this);
				manager?.Build();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right) manager?.ShowToolbarList(this, e.Location);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			LayoutToolbars();
		}

		// The size the strip's shown items need (Mono's ToolStrip.GetPreferredSize grows with the current size).
		internal static Size StripSize(ToolStrip strip)
		{
			Size size = Size.Empty;
			foreach (ToolStripItem item in strip.Items)
			{
				if (!item.Available) continue;
				Size itemSize = item.GetPreferredSize(Size.Empty);
				size.Width += itemSize.Width + item.Margin.Horizontal;
				size.Height = Math.Max(size.Height, itemSize.Height + item.Margin.Vertical);
			}
			return size + strip.Padding.Size;
		}

		internal void LayoutToolbars()
		{
			if (inLayout || manager == null) return;
			inLayout = true;
			List<UltraToolbar> shown = new List<UltraToolbar>();
			foreach (UltraToolbar toolbar in manager.Toolbars.List.Where(t => t.Strip != null && t.DockedPosition == position))
			{
				if (toolbar.Strip.Parent != this) Controls.Add(toolbar.Strip);
				toolbar.Strip.Visible = toolbar.Visible;
				if (toolbar.Visible) shown.Add(toolbar);
			}
			shown = shown.OrderBy(t => t.DockedRow).ThenBy(t => t.DockedColumn).ToList();
			int y = 0, width = 0;
			for (int i = 0; i < shown.Count; )
			{
				int row = shown[i].DockedRow, x = 0, height = 0, first = i;
				for (; i < shown.Count && shown[i].DockedRow == row; i++) shown[i].NeededSize = StripSize(shown[i].Strip);
				// A row wider than the area shrinks its widest toolbars; their last items go to the overflow button.
				int[] widths = shown.GetRange(first, i - first).Select(t => t.NeededSize.Width).ToArray();
				for (int excess = widths.Sum() - ClientSize.Width; excess > 0 && ClientSize.Width > 0; )
				{
					int widest = Array.IndexOf(widths, widths.Max()), cut = Math.Min(excess, widths[widest] - 60);
					if (cut <= 0) break;
					widths[widest] -= cut;
					excess -= cut;
				}
				for (int j = first; j < i; j++)
				{
					Size size = new Size(widths[j - first], shown[j].NeededSize.Height);
					if (shown[j].Settings.FillEntireRow == DefaultableBoolean.True) size.Width = Math.Max(size.Width, ClientSize.Width - x);
					shown[j].Strip.Bounds = new Rectangle(x, y, size.Width, size.Height);
					x += size.Width;
					height = Math.Max(height, size.Height);
				}
				y += height;
				width = Math.Max(width, x);
			}
			if (position == DockedPosition.Top || position == DockedPosition.Bottom) Height = y;
			else Width = width;
			inLayout = false;
		}
	}
}
