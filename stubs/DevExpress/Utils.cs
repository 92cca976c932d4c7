// Stand-in for DevExpress.Utils (an outside library no registry serves): the view style a tree
// list paints its cells with, and its option and alignment enums.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
	[Flags]
	public enum StyleOptions
	{
		StyleEnabled = 1, UseBackColor = 2, UseDrawFocusRect = 4, UseFont = 8,
		UseForeColor = 16, UseImage = 32
	}

	public enum HorzAlignment { Default, Near }

	public enum VertAlignment { Center }

	/// <summary>Colours, font and alignment of a painted part (a cell, the focused cell).</summary>
	public class ViewStyle
	{
		public ViewStyle() : this("", "", System.Windows.Forms.Control.DefaultFont, "", StyleOptions.StyleEnabled, false, false, false,
			HorzAlignment.Default, VertAlignment.Center, null, SystemColors.Window, SystemColors.WindowText) { }

		public ViewStyle(string name, string parentName, Font font, string backColorName, StyleOptions options,
			bool wordWrap, bool drawFocusRect, bool gradient, HorzAlignment hAlignment, VertAlignment vAlignment,
			Image image, Color backColor, Color foreColor)
		{
			Font = font; BackColor = backColor; ForeColor = foreColor;
		}

		public Font Font { get; set; }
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
