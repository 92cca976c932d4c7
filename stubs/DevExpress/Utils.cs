// Stand-in for DevExpress.Utils (an outside library no registry serves): the view style a tree
// list paints its cells with, and its option and alignment enums.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
	[Flags]
	public enum StyleOptions
	{
		None = 0, StyleEnabled = 1, UseBackColor = 2, UseDrawFocusRect = 4, UseFont = 8,
		UseForeColor = 16, UseImage = 32, UseHorzAlignment = 64, UseVertAlignment = 128, UseWordWrap = 256
	}

	public enum HorzAlignment { Default, Near, Center, Far }

	public enum VertAlignment { Default, Top, Center, Bottom }

	/// <summary>Colours, font and alignment of a painted part (a cell, the focused cell).</summary>
	public class ViewStyle
	{
		public ViewStyle() : this("", "", System.Windows.Forms.Control.DefaultFont, "", StyleOptions.StyleEnabled, false, false, false,
			HorzAlignment.Default, VertAlignment.Center, null, SystemColors.Window, SystemColors.WindowText) { }

		public ViewStyle(string name, string parentName, Font font, string backColorName, StyleOptions options,
			bool wordWrap, bool drawFocusRect, bool gradient, HorzAlignment hAlignment, VertAlignment vAlignment,
			Image image, Color backColor, Color foreColor)
		{
			Name = name; ParentName = parentName; Font = font; Options = options; WordWrap = wordWrap;
			DrawFocusRect = drawFocusRect; HAlignment = hAlignment; VAlignment = vAlignment; Image = image;
			BackColor = backColor; ForeColor = foreColor;
		}

		public string Name { get; set; }
		public string ParentName { get; set; }
		public Font Font { get; set; }
		public StyleOptions Options { get; set; }
		public bool WordWrap { get; set; }
		public bool DrawFocusRect { get; set; }
		public HorzAlignment HAlignment { get; set; }
		public VertAlignment VAlignment { get; set; }
		public Image Image { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }

		public Brush BackBrush { get { return new SolidBrush(BackColor); } }
		public Brush ForeBrush { get { return new SolidBrush(ForeColor); } }

		public void FillRectangle(Graphics g, Rectangle r)
		{
			using (Brush b = BackBrush) g.FillRectangle(b, r);
		}
	}
}
