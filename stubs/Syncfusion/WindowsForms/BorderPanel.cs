// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms),
// written from the suite's callers: a panel that frames one hosted control with a painted border
// of set widths, an inner edge drawn sunken or raised, and rounded corners.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms
{
	/// <summary>How the inner edge around the hosted control is drawn.</summary>
	public enum BorderPanelState
	{
		/// <summary>
		/// BorderPanel hosts one control docked to fill it and paints a background behind that
		/// control, clipped to the outer corner radii. Inside the four Dimensions it draws an
		/// outlined, filled inner rectangle with its own radii. A change to Dimensions or to either
		/// set of radii arrives through that object's Changed event, which resets Padding to each
		/// width plus the 2-pixel inner edge and then repaints. Each radius is cut to half the
		/// shorter side of the rectangle when the path is built.
		/// </summary>
		Flat,
		Sunken,
		Raised
	}

	/// <summary>The widths of the four sides of a border.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BorderPanelDimensions
	{
		private int top_, bottom_, left_, right_;
		internal event EventHandler Changed;

		public int Top { get { return top_; } set { top_ = Math.Max(0, value); OnChanged(); } }
		public int Bottom { get { return bottom_; } set { bottom_ = Math.Max(0, value); OnChanged(); } }
		public int Left { get { return left_; } set { left_ = Math.Max(0, value); OnChanged(); } }
		public int Right { get { return right_; } set { right_ = Math.Max(0, value); OnChanged(); } }

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>The radii of the four corners of a border.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BorderPanelCornerSettings
	{
		private int topLeft_, topRight_, bottomLeft_, bottomRight_;
		internal event EventHandler Changed;

		public BorderPanelCornerSettings()
		{
		}

		public BorderPanelCornerSettings(int all)
		{
			All = all;
		}

		/// <summary>Sets all four corners; reads a radius only when all four agree (else -1).</summary>
		public int All
		{
			get { return (topLeft_ == topRight_ && topLeft_ == bottomLeft_ && topLeft_ == bottomRight_) ? topLeft_ : -1; }
			set { topLeft_ = topRight_ = bottomLeft_ = bottomRight_ = Math.Max(0, value); OnChanged(); }
		}

		public int TopLeft { get { return topLeft_; } set { topLeft_ = Math.Max(0, value); OnChanged(); } }
		public int TopRight { get { return topRight_; } set { topRight_ = Math.Max(0, value); OnChanged(); } }
		public int BottomLeft { get { return bottomLeft_; } set { bottomLeft_ = Math.Max(0, value); OnChanged(); } }
		public int BottomRight { get { return bottomRight_; } set { bottomRight_ = Math.Max(0, value); OnChanged(); } }

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		internal GraphicsPath GetPath(Rectangle r)
		{
			GraphicsPath path = new GraphicsPath();
			int tl = Math.Min(topLeft_, Math.Min(r.Width, r.Height) / 2);
			int tr = Math.Min(topRight_, Math.Min(r.Width, r.Height) / 2);
			int bl = Math.Min(bottomLeft_, Math.Min(r.Width, r.Height) / 2);
			int br = Math.Min(bottomRight_, Math.Min(r.Width, r.Height) / 2);
			if (tl > 0) path.AddArc(r.Left, r.Top, tl * 2, tl * 2, 180, 90); else path.AddLine(r.Left, r.Top, r.Left, r.Top);
			if (tr > 0) path.AddArc(r.Right - tr * 2, r.Top, tr * 2, tr * 2, 270, 90); else path.AddLine(r.Right, r.Top, r.Right, r.Top);
			if (br > 0) path.AddArc(r.Right - br * 2, r.Bottom - br * 2, br * 2, br * 2, 0, 90); else path.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
			if (bl > 0) path.AddArc(r.Left, r.Bottom - bl * 2, bl * 2, bl * 2, 90, 90); else path.AddLine(r.Left, r.Bottom, r.Left, r.Bottom);
			path.CloseFigure();
			return path;
		}
	}

	/// <summary>
	/// Frames its Control: the border (Dimensions wide, filled with Background) surrounds an inner
	/// edge in InnerColor, and the hosted control fills what is left.
	/// </summary>
	public class BorderPanel : Panel
	{
		private const int InnerEdge = 2;
		private BrushInfo background_ = new BrushInfo(SystemColors.Control);
		private Control control_;
		private readonly BorderPanelDimensions dimensions_ = new BorderPanelDimensions();
		private Color innerColor_ = SystemColors.Control;
		private BorderPanelCornerSettings innerCornerRadius_ = new BorderPanelCornerSettings(0);
		private BorderPanelCornerSettings cornerRadius_ = new BorderPanelCornerSettings(0);
		private BorderPanelState innerState_ = BorderPanelState.Flat;

		public BorderPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
			dimensions_.Changed += new EventHandler(settings_Changed);
			innerCornerRadius_.Changed += new EventHandler(settings_Changed);
			cornerRadius_.Changed += new EventHandler(settings_Changed);
			UpdatePadding();
		}

		public BrushInfo Background
		{
			get { return background_; }
			set { background_ = value ?? new BrushInfo(); Invalidate(); }
		}

		/// <summary>The framed control; it is docked to fill the inside of the border.</summary>
		public Control Control
		{
			get { return control_; }
			set
			{
				if (control_ == value)
					return;
				if (control_ != null && control_.Parent == this)
					Controls.Remove(control_);
				control_ = value;
				if (control_ != null)
				{
					control_.Dock = DockStyle.Fill;
					Controls.Add(control_);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BorderPanelDimensions Dimensions
		{
			get { return dimensions_; }
		}

		public Color InnerColor
		{
			get { return innerColor_; }
			set { innerColor_ = value; Invalidate(); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public BorderPanelCornerSettings InnerCornerRadius
		{
			get { return innerCornerRadius_; }
		}

		public BorderPanelState InnerState
		{
			get { return innerState_; }
			set { innerState_ = value; Invalidate(); }
		}

		public BorderPanelCornerSettings CornerRadius
		{
			get { return cornerRadius_; }
			set
			{
				cornerRadius_.Changed -= new EventHandler(settings_Changed);
				cornerRadius_ = value ?? new BorderPanelCornerSettings(0);
				cornerRadius_.Changed += new EventHandler(settings_Changed);
				Invalidate();
			}
		}

		private void settings_Changed(object sender, EventArgs e)
		{
			UpdatePadding();
			Invalidate();
		}

		private void UpdatePadding()
		{
			Padding = new Padding(dimensions_.Left + InnerEdge, dimensions_.Top + InnerEdge,
				dimensions_.Right + InnerEdge, dimensions_.Bottom + InnerEdge);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle outer = ClientRectangle;
			if (outer.Width <= 0 || outer.Height <= 0)
				return;
			using (SolidBrush parentBack = new SolidBrush(Parent != null ? Parent.BackColor : SystemColors.Control))
				e.Graphics.FillRectangle(parentBack, outer);
			SmoothingMode old = e.Graphics.SmoothingMode;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (GraphicsPath path = cornerRadius_.GetPath(new Rectangle(0, 0, outer.Width - 1, outer.Height - 1)))
			{
				Region clip = e.Graphics.Clip;
				e.Graphics.SetClip(path, CombineMode.Intersect);
				if (!background_.Fill(e.Graphics, outer))
					using (SolidBrush b = new SolidBrush(BackColor))
						e.Graphics.FillRectangle(b, outer);
				e.Graphics.Clip = clip;
			}
			Rectangle inner = new Rectangle(dimensions_.Left, dimensions_.Top,
				outer.Width - dimensions_.Left - dimensions_.Right, outer.Height - dimensions_.Top - dimensions_.Bottom);
			if (inner.Width > 1 && inner.Height > 1)
			{
				using (GraphicsPath path = innerCornerRadius_.GetPath(new Rectangle(inner.X, inner.Y, inner.Width - 1, inner.Height - 1)))
				{
					using (SolidBrush b = new SolidBrush(innerColor_))
						e.Graphics.FillPath(b, path);
					Color light = innerState_ == BorderPanelState.Raised ? ControlPaint.LightLight(innerColor_) : ControlPaint.Dark(innerColor_);
					using (Pen p = new Pen(innerState_ == BorderPanelState.Flat ? ControlPaint.Dark(innerColor_) : light))
						e.Graphics.DrawPath(p, path);
				}
			}
			e.Graphics.SmoothingMode = old;
		}
	}
}
