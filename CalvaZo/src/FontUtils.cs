/*
 * Measures GDI+ text: a line-height probe and two helpers that return the tight bounding box of a
 * whole string through MeasureCharacterRanges. One helper measures inside a fixed large box, the
 * other inside caller bounds without clipping. If measuring throws, the error dialog is shown and
 * the unmeasured layout rectangle is returned.
 */
using System;
using System.Drawing;

namespace CalvaZo
{
	public abstract class FontUtils {
		public static float MaxHeight(Graphics g, Font f)
		{
			// The sample mixes descenders and a capital so the height covers a full line.
			return g.MeasureString("fgW", f).Height;
		}

		public static RectangleF MeasureString(Graphics graphics, string text, System.Drawing.Font font) {
			// Null or empty text yields a zero rectangle at the origin.
			if (text==null || text=="") return new RectangleF(0, 0, 0, 0);
			StringFormat format = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);
			// This 3000 by 3000 box is also what gets returned if measuring fails.
			RectangleF layoutRect = new RectangleF(0,0,3000,3000);
			try {
				CharacterRange[] ranges = 
				{
					new CharacterRange(0, text.Length)
				};
				Region[] regions = new Region[1];
				format.SetMeasurableCharacterRanges(ranges);
				regions = graphics.MeasureCharacterRanges(text, font, layoutRect, format);
				layoutRect = regions[0].GetBounds(graphics);
			} 
			catch (Exception exp) {
				ErrorReportForm.ShowDialog(String.Empty,exp);
			}

			return layoutRect;
		}

		public static RectangleF GetStringBounds(Graphics graphics, string text, System.Drawing.Font font, RectangleF bounds) {
			// Empty text keeps the caller's origin but has zero size.
			if (text == null || text == "") return new RectangleF(bounds.X, bounds.Y, 0, 0);
			// NoClip lets the measured region extend past the caller's bounds.
			StringFormat format = new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.MeasureTrailingSpaces);
			RectangleF layoutRect = bounds;

			try {
				CharacterRange[] ranges = 
				{
					new CharacterRange(0, text.Length)
				};
				Region[] regions = new Region[1];
				format.SetMeasurableCharacterRanges(ranges);
				regions = graphics.MeasureCharacterRanges(text, font, layoutRect, format);
				layoutRect = regions[0].GetBounds(graphics);
			} 
			catch (Exception exp) {
				ErrorReportForm.ShowDialog(String.Empty,exp);
			}

			return layoutRect;
		}

	}
}
