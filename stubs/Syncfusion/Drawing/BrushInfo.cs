// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Drawing), written
// from the suite's callers: a brush description (a solid colour or a two-or-more colour gradient)
// that the controls of this stand-in paint their backgrounds with.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syncfusion.Drawing
{
	/// <summary>The direction of a gradient brush.</summary>
	public enum GradientStyle
	{
		None,
		Horizontal,
		Vertical,
		ForwardDiagonal,
		BackwardDiagonal
	}

	/// <summary>The colours of a gradient, in order.</summary>
	public class BrushInfoColorArrayList : ArrayList
	{
		public BrushInfoColorArrayList()
		{
		}

		public BrushInfoColorArrayList(Color[] colors)
		{
			if (colors != null)
				foreach (Color c in colors)
					Add(c);
		}

		internal Color[] ToColorArray()
		{
			Color[] result = new Color[Count];
			for (int i = 0; i < Count; i++)
				result[i] = (Color)this[i];
			return result;
		}
	}

	/// <summary>
	/// A solid or gradient fill. An empty BrushInfo paints nothing, so the control's BackColor
	/// shows through.
	/// </summary>
	[Serializable]
	public sealed class BrushInfo
	{
		private readonly GradientStyle gradientStyle_;
		private readonly Color[] colors_;

		public BrushInfo()
		{
			gradientStyle_ = GradientStyle.None;
			colors_ = new Color[0];
		}

		public BrushInfo(Color color)
		{
			gradientStyle_ = GradientStyle.None;
			colors_ = new Color[] { color };
		}

		public BrushInfo(GradientStyle gradientStyle, BrushInfoColorArrayList colors)
		{
			gradientStyle_ = gradientStyle;
			colors_ = colors == null ? new Color[0] : colors.ToColorArray();
		}

		internal bool IsEmpty
		{
			get { return colors_.Length == 0; }
		}

		/// <summary>The first colour: the solid colour, or where the gradient starts.</summary>
		internal Color BackColor
		{
			get { return colors_.Length == 0 ? Color.Empty : colors_[0]; }
		}

		/// <summary>Fills the rectangle; returns false (painting nothing) when the brush is empty.</summary>
		internal bool Fill(Graphics g, Rectangle bounds)
		{
			if (colors_.Length == 0 || bounds.Width <= 0 || bounds.Height <= 0)
				return false;
			if (colors_.Length == 1 || gradientStyle_ == GradientStyle.None)
			{
				using (SolidBrush b = new SolidBrush(colors_[0]))
					g.FillRectangle(b, bounds);
				return true;
			}
			LinearGradientMode mode;
			switch (gradientStyle_)
			{
				case GradientStyle.Vertical: mode = LinearGradientMode.Vertical; break;
				case GradientStyle.ForwardDiagonal: mode = LinearGradientMode.ForwardDiagonal; break;
				case GradientStyle.BackwardDiagonal: mode = LinearGradientMode.BackwardDiagonal; break;
				default: mode = LinearGradientMode.Horizontal; break;
			}
			Rectangle r = new Rectangle(bounds.X, bounds.Y, Math.Max(1, bounds.Width), Math.Max(1, bounds.Height));
			using (LinearGradientBrush b = new LinearGradientBrush(r, colors_[0], colors_[colors_.Length - 1], mode))
			{
				if (colors_.Length > 2)
				{
					ColorBlend blend = new ColorBlend(colors_.Length);
					for (int i = 0; i < colors_.Length; i++)
					{
						blend.Colors[i] = colors_[i];
						blend.Positions[i] = (float)i / (colors_.Length - 1);
					}
					b.InterpolationColors = blend;
				}
				g.FillRectangle(b, bounds);
			}
			return true;
		}
	}
}
