// Stand-in for the Infragistics library (namespace Infragistics.Win.UltraWinEditors), built on WinForms
// controls: a TextBox with buttons on its right. As a grid column's EditorControl its first button is
// shown on the grid's active cell (see UltraGrid) and raises this editor's EditorButtonClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

	public class EditorButtonEventArgs : EventArgs
	{
		public EditorButtonEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; }
	}

	public class EditorButton
	{
		public string AccessibleDescription { get; set; }
		public string AccessibleName { get; set; }
		public string Text { get; set; }
	}

	public class EditorButtonsCollection
	{
		private readonly List<EditorButton> list = new List<EditorButton>();
		private readonly UltraTextEditor editor;

		internal EditorButtonsCollection(UltraTextEditor editor) { this.editor = editor; }

		public int Count => list.Count;
		public EditorButton this[int index] => list[index];

		/// <summary>
		/// Buttons can only be added and read in this stub; the Infragistics collection can also
		/// remove and clear them.
		/// </summary>
		public void Add(EditorButton button)
		{
			list.Add(button);
			int index = list.Count - 1;
			Button shown = new Button
			{
				Text = string.IsNullOrEmpty(button.Text) ? "..." : button.Text,
				AccessibleName = button.AccessibleName,
				AccessibleDescription = button.AccessibleDescription,
				Dock = DockStyle.Right,
				Width = 24
			};
			shown.Click += (s, e) => editor.PerformButtonClick(index);
			editor.Controls.Add(shown);
		}
	}

	public class UltraTextEditor : Control, ISupportInitialize
	{
		private readonly TextBox textBox = new TextBox { Dock = DockStyle.Fill };

		public UltraTextEditor()
		{
			ButtonsRight = new EditorButtonsCollection(this);
			Controls.Add(textBox);
			Size = new Size(100, textBox.PreferredHeight);
		}

		public event EditorButtonEventHandler EditorButtonClick;

		public EditorButtonsCollection ButtonsRight { get; }
		public override string Text { get { return textBox.Text; } set { textBox.Text = value; } }

		public void BeginInit() { }
		public void EndInit() { }

		internal void PerformButtonClick(int index)
		{
			if (index < ButtonsRight.Count) EditorButtonClick?.Invoke(this, new EditorButtonEventArgs(ButtonsRight[index]));
		}
	}
}
