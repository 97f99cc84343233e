// Stand-in for the Infragistics library (namespace Infragistics.Win), built on WinForms controls:
// appearances, value lists and the drop-down manager used by the toolbars stand-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }

	[Flags]
	public enum SpecialKeys { Shift = 1, Ctrl = 2, Alt = 4 }

	public enum ValueListDisplayStyle { Default, DisplayTextAndPicture }

	// Colors and image of a UI element; Changed tells the controls that show it.
	public class Appearance
	{
		private Color backColor, foreColor;
		private object image;

		internal event EventHandler Changed;

		public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
		// An object, as designer code assigns untyped resources; only an Image is shown.
		public object Image { get { return image; } set { image = value; OnChanged(); } }

		private void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
	}

	public class ValueList
	{
		public ValueList(int key) { ValueListItems = new ValueListItemsCollection(this); }

		internal event EventHandler Changed;

		public ValueListDisplayStyle DisplayStyle { get; set; }
		public int DropDownListMinWidth { get; set; }
		public ValueListItemsCollection ValueListItems { get; }

		internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
	}

	public class ValueListItemsCollection
	{
		private readonly List<ValueListItem> items = new List<ValueListItem>();
		private readonly ValueList owner;

		internal ValueListItemsCollection(ValueList owner) { this.owner = owner; }

		public int Count => items.Count;
		public ValueListItem this[int index] => items[index];

		public ValueListItem Add(string displayText)
		{
			ValueListItem item = new ValueListItem(displayText);
			items.Add(item);
			owner.OnChanged();
			return item;
		}

		public void Clear()
		{
			items.Clear();
			owner.OnChanged();
		}
	}

	public class ValueListItem
	{
		internal ValueListItem(string displayText) { DisplayText = displayText; }

		public object Tag { get; set; }
		public string DisplayText { get; }
		public Appearance Appearance { get; } = new Appearance();

		public override string ToString() => DisplayText;
	}

	// Knows the open toolbar drop-downs (menus, toolbar list), innermost last.
	public static class DropDownManager
	{
		private static readonly List<ToolStripDropDown> open = new List<ToolStripDropDown>();

		// Registers a drop-down of the toolbars of container (kept in its Tag).
		internal static void Track(ToolStripDropDown dropDown, Control container)
		{
			dropDown.Tag = container;
			dropDown.Opened += (s, e) => { open.Remove(dropDown); open.Add(dropDown); };
			dropDown.Closed += (s, e) => open.Remove(dropDown);
		}

		// The innermost open drop-down of owner's toolbars (of any when owner is null), or null.
		public static Control GetCurrentDropDownControl(Control owner)
		{
			Control form = owner?.FindForm() ?? owner;
			for (int i = open.Count - 1; i >= 0; i--)
			{
				Control container = open[i].Tag as Control;
				if (owner == null || container == null || container == owner || container == form)
				{
					return open[i];
				}
			}
			return null;
		}

		// Closes the given drop-down, or all when null. A mouse button held down inside an open drop-down
		// belongs to it, so it is then left open.
		public static void CloseDropDown(object dropDown)
		{
			if (Control.MouseButtons != MouseButtons.None && open.Exists(d => d.Bounds.Contains(Control.MousePosition)))
			{
				return;
			}
			ToolStripDropDown[] all = open.ToArray();
			for (int i = all.Length - 1; i >= 0; i--)
			{
				if (dropDown == null || dropDown == all[i])
				{
					all[i].Close(ToolStripDropDownCloseReason.CloseCalled);
				}
			}
		}
	}
}
