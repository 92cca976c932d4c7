// Stands in for TX Text Control's ButtonBar (an outside library no registry serves): a tool strip
// with the buttons ButtonPositions names (a separator after each one ButtonSeparators marks), which
// act on the TextControl it was last given to and then raise Click.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TXTextControl
{
	public class ButtonBar : ToolStrip
	{
		private Button[] positions = new Button[0];
		private bool[] separators = new bool[0];

		public ButtonBar()
		{
			GripStyle = ToolStripGripStyle.Hidden;
		}

		internal TextControl TextControl { get; set; }

		/// <summary>The bar is as high as its buttons, whatever height it is given.</summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, GetPreferredSize(Size.Empty).Height, specified);
		}

		public ButtonBarBorderStyle BorderStyle { get; set; }
		public int[] ButtonOffsets { get; set; }
		public ButtonStyle ButtonStyle { get; set; }

		public Button[] ButtonPositions
		{
			get { return positions; }
			set
			{
				positions = value ?? new Button[0];
				Build();
			}
		}

		public bool[] ButtonSeparators
		{
			get { return separators; }
			set
			{
				separators = value ?? new bool[0];
				Build();
			}
		}

		private void Build()
		{
			Items.Clear();
			for (int i = 0; i < positions.Length; i++)
			{
				Button button = positions[i];
				if (button == Button.None)
					continue;
				string[] captions = { "", "Cut", "Copy", "Find", "B", "I", "U", "Left", "Center", "Right", "Indent -", "Indent +" };
				ToolStripButton item = new ToolStripButton(captions[(int)button]) { Name = button.ToString(), Tag = button };
				if (button == Button.Bold || button == Button.Italic || button == Button.Underlined)
					item.Font = new Font(Font, button == Button.Bold ? FontStyle.Bold : button == Button.Italic ? FontStyle.Italic : FontStyle.Underline);
				item.Click += delegate { Press(button); };
				Items.Add(item);
				if (i < separators.Length && separators[i])
					Items.Add(new ToolStripSeparator());
			}
		}

		private void Press(Button button)
		{
			TextControl text = TextControl;
			if (text == null)
				return;
			switch (button)
			{
				case Button.Cut: text.Cut(); break;
				case Button.Copy: text.Copy(); break;
				case Button.Find: text.FindDialog(); break;
				case Button.Bold: text.ToggleStyle(FontStyle.Bold); break;
				case Button.Italic: text.ToggleStyle(FontStyle.Italic); break;
				case Button.Underlined: text.ToggleStyle(FontStyle.Underline); break;
				case Button.Left: text.Align(HorizontalAlignment.Left); break;
				case Button.Center: text.Align(HorizontalAlignment.Center); break;
				case Button.Right: text.Align(HorizontalAlignment.Right); break;
				case Button.DecreaseIndent: text.Indent(-360); break;
				case Button.IncreaseIndent: text.Indent(360); break;
			}
			text.Focus();
			OnClick(EventArgs.Empty);
		}
	}
}
