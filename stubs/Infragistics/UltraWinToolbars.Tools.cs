// Stand-in for the Infragistics library (namespace Infragistics.Win.UltraWinToolbars), built on WinForms
// controls: tools, toolbars and their collections. The manager's Tools hold the root tools; toolbars and
// popup menus hold instances with the same keys, which use the root's SharedProps and state (the root is
// looked up by key on each use, so instances may be created before their roots).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This stub has only two of the styles Infragistics' ToolbarStyle offers.
	/// </summary>
	public enum ToolbarStyle { Default, OfficeXP }
	public enum ToolDisplayStyle { Default, ImageAndText, TextOnlyAlways }
	/// <summary>
	/// Floating is missing here, unlike Infragistics' DockedPosition, so no toolbar can float.
	/// </summary>
	public enum DockedPosition { Left, Right, Top, Bottom }

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
	public delegate void ToolEventHandler(object sender, ToolEventArgs e);
	public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);
	public delegate void BeforeShortcutKeyProcessedEventHandler(object sender, BeforeShortcutKeyProcessedEventArgs e);

	public class ToolEventArgs : EventArgs
	{
		public ToolEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; }
	}

	public class ToolClickEventArgs : ToolEventArgs
	{
		public ToolClickEventArgs(ToolBase tool) : base(tool) { }
	}

	public class BeforeToolbarListDropdownEventArgs : CancelEventArgs { }

	public class BeforeShortcutKeyProcessedEventArgs : CancelEventArgs
	{
		public BeforeShortcutKeyProcessedEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; }
	}

	public class AppearancesHolder
	{
		private Appearance appearance, onToolbar;
		private readonly EventHandler changed;

		internal AppearancesHolder(EventHandler changed) { this.changed = changed; }

		public Appearance Appearance { get { return Get(ref appearance); } set { Set(ref appearance, value); } }
		public Appearance AppearanceOnToolbar { get { return Get(ref onToolbar); } set { Set(ref onToolbar, value); } }

		// On a toolbar AppearanceOnToolbar's image comes first.
		internal Image GetImage(bool toolbar) => (toolbar ? onToolbar?.Image as Image : null) ?? appearance?.Image as Image;

		private Appearance Get(ref Appearance a)
		{
			if (a == null)
			{
				a = new Appearance();
				a.Changed += changed;
			}
			return a;
		}

		private void Set(ref Appearance a, Appearance value)
		{
			if (a != null) a.Changed -= changed;
			a = value;
			if (a != null) a.Changed += changed;
			changed(this, EventArgs.Empty);
		}
	}

	// Shared by a root tool and its instances; Changed makes the manager update the shown items.
	public class SharedProps
	{
		private string caption = "", category = "", toolTipText = "";
		private bool enabled = true, visible = true;
		private Shortcut shortcut;
		private ToolDisplayStyle displayStyle;

		internal event EventHandler Changed;

		internal SharedProps()
		{
			AppearancesSmall = new AppearancesHolder(OnChanged);
			AppearancesLarge = new AppearancesHolder(OnChanged);
		}

		public string Caption { get { return caption; } set { Set(ref caption, value); } }
		public string Category { get { return category; } set { Set(ref category, value); } }
		public string ToolTipText { get { return toolTipText; } set { Set(ref toolTipText, value); } }
		public bool Enabled { get { return enabled; } set { Set(ref enabled, value); } }
		public bool Visible { get { return visible; } set { Set(ref visible, value); } }
		public Shortcut Shortcut { get { return shortcut; } set { Set(ref shortcut, value); } }
		public ToolDisplayStyle DisplayStyle { get { return displayStyle; } set { Set(ref displayStyle, value); } }
		public AppearancesHolder AppearancesSmall { get; }
		public AppearancesHolder AppearancesLarge { get; }

		private void Set<T>(ref T field, T value)
		{
			field = value;
			OnChanged(this, EventArgs.Empty);
		}

		private void OnChanged(object sender, EventArgs e) { Changed?.Invoke(this, EventArgs.Empty); }
	}

	public class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
		public int Width { get; set; }
	}

	public abstract class ToolBase
	{
		private readonly SharedProps sharedProps = new SharedProps();
		internal UltraToolbarsManager RootManager;

		protected ToolBase(string key) { Key = key; }

		public string Key { get; }
		// The UltraToolbar or PopupMenuTool holding this instance; null for a root tool.
		public object Owner { get; internal set; }
		public SharedProps SharedProps => Root.sharedProps;
		public InstanceProps InstanceProps { get; } = new InstanceProps();
		public Shortcut ShortcutResolved => SharedProps.Shortcut;

		internal UltraToolbarsManager Manager => RootManager ?? (Owner as UltraToolbar)?.Manager ?? (Owner as ToolBase)?.Manager;

		// The manager's root tool of this key and type, else this tool.
		internal ToolBase Root
		{
			get
			{
				ToolBase root = Owner == null ? null : Manager?.Tools.List.Find(t => t.Key == Key);
				return root != null && root.GetType() == GetType() ? root : this;
			}
		}
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
	}

	public class StateButtonTool : ToolBase
	{
		/// <summary>
		/// optionSetKey is ignored in this stub, so state buttons of one option set are not made to
		/// act as a mutually exclusive group, as they do in Infragistics.
		/// </summary>
		public StateButtonTool(string key, string optionSetKey) : base(key) { }
	}

	public class PopupMenuTool : ToolBase
	{
		private readonly ToolsCollection tools;

		public PopupMenuTool(string key) : base(key) { tools = new ToolsCollection(this); }

		// The child tools are those of the root popup menu tool.
		public ToolsCollection Tools => ((PopupMenuTool)Root).tools;
	}

	public class ComboBoxTool : ToolBase
	{
		private ValueList valueList;
		private int selectedIndex = -1;

		public ComboBoxTool(string key) : base(key) { ValueList = new ValueList(0); }

		public event ToolEventHandler ToolValueChanged;
		// The list or the selection changed.
		internal event EventHandler StateChanged;

		private ComboBoxTool RootCombo => (ComboBoxTool)Root;

		public ValueList ValueList
		{
			get { return RootCombo.valueList; }
			set
			{
				ComboBoxTool root = RootCombo;
				if (root.valueList != null) root.valueList.Changed -= root.OnListChanged;
				root.valueList = value ?? new ValueList(0);
				root.valueList.Changed += root.OnListChanged;
				root.OnListChanged(root, EventArgs.Empty);
			}
		}

		// A new index, set by code or in the UI, raises the root tool's ToolValueChanged.
		public int SelectedIndex
		{
			get { return RootCombo.selectedIndex; }
			set
			{
				ComboBoxTool root = RootCombo;
				if (value < -1 || value >= root.valueList.ValueListItems.Count) throw new ArgumentOutOfRangeException("value");
				if (value == root.selectedIndex) return;
				root.selectedIndex = value;
				root.StateChanged?.Invoke(root, EventArgs.Empty);
				root.ToolValueChanged?.Invoke(root, new ToolEventArgs(root));
			}
		}

		public ValueListItem SelectedItem => SelectedIndex < 0 ? null : ValueList.ValueListItems[SelectedIndex];

		// A selection past the end of the changed list is dropped without an event.
		private void OnListChanged(object sender, EventArgs e)
		{
			if (selectedIndex >= valueList.ValueListItems.Count) selectedIndex = -1;
			StateChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	// The instance tools of a toolbar or popup menu tool.
	public class ToolsCollection
	{
		internal readonly List<ToolBase> List = new List<ToolBase>();
		private readonly object owner;

		internal ToolsCollection(object owner) { this.owner = owner; }

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools) tool.Owner = owner;
			List.AddRange(tools);
			((owner as UltraToolbar)?.Manager ?? (owner as ToolBase)?.Manager)?.Build();
		}
	}

	public class RootToolsCollection
	{
		internal readonly List<ToolBase> List = new List<ToolBase>();
		private readonly UltraToolbarsManager manager;

		internal RootToolsCollection(UltraToolbarsManager manager) { this.manager = manager; }

		public ToolBase this[int index] => List[index];
		public ToolBase this[string key] => List.Find(t => t.Key == key) ?? throw new KeyNotFoundException("No tool with the key " + key);

		public int IndexOf(string key) => List.FindIndex(t => t.Key == key);

		public void AddRange(ToolBase[] tools)
		{
			foreach (ToolBase tool in tools)
			{
				tool.Owner = null;
				tool.RootManager = manager;
			}
			List.AddRange(tools);
			manager.Build();
		}
	}

	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }
		/// <summary>
		/// AllowCustomize, AllowFloating and EditAppearance are only stored in this stub and change
		/// nothing; of these settings only AllowHiding and FillEntireRow are read.
		/// </summary>
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public DefaultableBoolean FillEntireRow { get; set; }
		public Appearance EditAppearance { get; set; }
	}

	public class UltraToolbar
	{
		private int dockedRow, dockedColumn;
		private bool visible = true, isMainMenuBar;

		public UltraToolbar(string key)
		{
			Key = key;
			Text = key;
			Tools = new ToolsCollection(this);
		}

		public string Key { get; }
		// The name shown in the toolbar list.
		public string Text { get; set; }
		public int DockedRow { get { return dockedRow; } set { dockedRow = value; Manager?.Relayout(); } }
		public int DockedColumn { get { return dockedColumn; } set { dockedColumn = value; Manager?.Relayout(); } }
		public bool Visible { get { return visible; } set { visible = value; Manager?.Relayout(); } }
		public bool IsMainMenuBar { get { return isMainMenuBar; } set { isMainMenuBar = value; Manager?.Build(); } }
		public bool ShowInToolbarList { get; set; } = true;
		public ToolbarSettings Settings { get; } = new ToolbarSettings();
		public ToolsCollection Tools { get; }

		internal UltraToolbarsManager Manager { get; set; }
		/// <summary>
		/// Every toolbar counts as docked at the top in this stub, unlike Infragistics, where
		/// DockedPosition is a public property that can be set.
		/// </summary>
		internal DockedPosition DockedPosition => DockedPosition.Top;
		internal ToolStrip Strip { get; set; }
		internal Size NeededSize { get; set; }
	}

	public class UltraToolbarsCollection
	{
		internal readonly List<UltraToolbar> List = new List<UltraToolbar>();
		private readonly UltraToolbarsManager manager;

		internal UltraToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }

		public UltraToolbar this[string key] => List.Find(t => t.Key == key) ?? throw new KeyNotFoundException("No toolbar with the key " + key);

		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar toolbar in toolbars) toolbar.Manager = manager;
			List.AddRange(toolbars);
			manager.Build();
		}
	}
}
