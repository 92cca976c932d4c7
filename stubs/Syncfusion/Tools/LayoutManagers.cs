// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Tools),
// written from the suite's callers: layout managers that arrange the children of a container
// control each time it lays out: a card layout (one named child shown at a time, filling the
// container) and a flow layout (children placed in rows, with per-child constraints).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	/// <summary>
	/// What the layout managers share: the container they arrange, its margins, the sizes the
	/// designer registered for children, and when to lay out (on the container's Layout event,
	/// not while initialising, never re-entered).
	/// </summary>
	public abstract class LayoutManager : Component, ISupportInitialize
	{
		private Control container_;
		private int initCount_;
		private bool inLayout_;
		private readonly Hashtable minimumSizes_ = new Hashtable();
		private readonly Hashtable preferredSizes_ = new Hashtable();
		private readonly Hashtable visibleAtLayout_ = new Hashtable();
		private int topMargin_, bottomMargin_, horzNearMargin_, horzFarMargin_;
		// The manager arranging each container, so that a layout can ask a child's own layout.
		private static readonly Hashtable managers_ = new Hashtable();
		// The size each child had of its own before a layout sized it, and the size it was given.
		private static readonly ConditionalWeakTable<Control, Size[]> ownSizes_ = new ConditionalWeakTable<Control, Size[]>();

		protected LayoutManager(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		/// <summary>The control whose children are arranged.</summary>
		public Control ContainerControl
		{
			get { return container_; }
			set
			{
				if (container_ == value)
					return;
				if (container_ != null)
				{
					container_.Layout -= new LayoutEventHandler(container_Layout);
					container_.ControlAdded -= new ControlEventHandler(container_ControlsChanged);
					container_.ControlRemoved -= new ControlEventHandler(container_ControlsChanged);
					managers_.Remove(container_);
				}
				container_ = value;
				if (container_ != null)
				{
					managers_[container_] = this;
					container_.Layout += new LayoutEventHandler(container_Layout);
					container_.ControlAdded += new ControlEventHandler(container_ControlsChanged);
					container_.ControlRemoved += new ControlEventHandler(container_ControlsChanged);
				}
				LayoutContainer();
			}
		}

		public int TopMargin { get { return topMargin_; } set { topMargin_ = value; LayoutContainer(); } }
		public int BottomMargin { get { return bottomMargin_; } set { bottomMargin_ = value; LayoutContainer(); } }
		public int HorzNearMargin { get { return horzNearMargin_; } set { horzNearMargin_ = value; LayoutContainer(); } }
		public int HorzFarMargin { get { return horzFarMargin_; } set { horzFarMargin_ = value; LayoutContainer(); } }

		public void SetMinimumSize(Control control, Size size)
		{
			minimumSizes_[control] = size;
			LayoutContainer();
		}

		internal Size GetMinimumSize(Control control)
		{
			object o = minimumSizes_[control];
			return o == null ? Size.Empty : (Size)o;
		}

		public void SetPreferredSize(Control control, Size size)
		{
			preferredSizes_[control] = size;
			LayoutContainer();
		}

		/// <summary>The registered preferred size, or the control's own size: the one it had before
		/// a layout sized it, while it keeps the size given (an area narrow for a moment does not stick).</summary>
		internal Size GetPreferredSize(Control control)
		{
			object o = preferredSizes_[control];
			Size size = o == null ? OwnSize(control) : (Size)o;
			Size min = GetMinimumSize(control);
			return new Size(Math.Max(size.Width, min.Width), Math.Max(size.Height, min.Height));
		}

		private static Size OwnSize(Control control)
		{
			Size[] sizes;
			return ownSizes_.TryGetValue(control, out sizes) && control.Size == sizes[1] ? sizes[0] : control.Size;
		}

		/// <summary>Gives a child its bounds, keeping the size it had of its own.</summary>
		internal static void Place(Control control, Rectangle bounds)
		{
			Size own = OwnSize(control);
			control.Bounds = bounds;
			ownSizes_.Remove(control);
			ownSizes_.Add(control, new Size[] { own, control.Size });
		}

		/// <summary>The manager arranging the children of control, or null.</summary>
		internal static LayoutManager Of(Control control)
		{
			return managers_[control] as LayoutManager;
		}

		/// <summary>The part of the container's client area inside the margins.</summary>
		protected Rectangle LayoutArea
		{
			get
			{
				Rectangle r = container_.DisplayRectangle;
				return new Rectangle(r.X + horzNearMargin_, r.Y + topMargin_,
					Math.Max(0, r.Width - horzNearMargin_ - horzFarMargin_),
					Math.Max(0, r.Height - topMargin_ - bottomMargin_));
			}
		}

		/// <summary>Arranges the container's children now.</summary>
		public void LayoutContainer()
		{
			if (container_ == null || initCount_ > 0 || inLayout_ || container_.IsDisposed)
				return;
			inLayout_ = true;
			int width = container_.Width;
			try
			{
				container_.SuspendLayout();
				try
				{
					Arrange();
					visibleAtLayout_.Clear();
					foreach (Control c in container_.Controls)
						if (c.Visible)
							visibleAtLayout_[c] = true;
				}
				finally
				{
					container_.ResumeLayout(false);
				}
			}
			finally
			{
				inLayout_ = false;
			}
			// A parent that laid out again for the height taken here may have changed the width.
			if (container_.Width != width)
				LayoutContainer();
		}

		protected abstract void Arrange();

		private void container_Layout(object sender, LayoutEventArgs e)
		{
			LayoutContainer();
		}

		private void container_ControlsChanged(object sender, ControlEventArgs e)
		{
			if (e.Control != null)
			{
				e.Control.VisibleChanged -= new EventHandler(child_VisibleChanged);
				if (e.Control.Parent == container_)
					e.Control.VisibleChanged += new EventHandler(child_VisibleChanged);
			}
			// Through the container's layout, so that controls added while it is suspended are
			// arranged once, when it resumes.
			container_.PerformLayout();
		}

		// When the container is shown each child says so: they are arranged once, with the first.
		private void child_VisibleChanged(object sender, EventArgs e)
		{
			if (((Control)sender).Visible != visibleAtLayout_.ContainsKey(sender))
				LayoutContainer();
		}

		public void BeginInit()
		{
			initCount_++;
		}

		public void EndInit()
		{
			if (initCount_ > 0)
				initCount_--;
			LayoutContainer();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				ContainerControl = null;
			base.Dispose(disposing);
		}
	}

	/// <summary>How the selected card is placed; every mode fills the area inside the margins.</summary>
	public enum CardLayoutMode
	{
		Stacked,
		HorizontalMargins
	}

	/// <summary>
	/// Shows one child of the container at a time: the one whose card name is SelectedCard. It
	/// fills the container inside the margins; the other named children are hidden.
	/// </summary>
	public class CardLayout : LayoutManager
	{
		private readonly Hashtable cardNames_ = new Hashtable();
		private string selectedCard_ = string.Empty;
		private CardLayoutMode layoutMode_;

		public CardLayout(IContainer container) : base(container)
		{
		}

		public void SetCardName(Control control, string cardName)
		{
			if (control == null)
				return;
			if (string.IsNullOrEmpty(cardName))
				cardNames_.Remove(control);
			else
				cardNames_[control] = cardName;
			LayoutContainer();
		}

		internal string GetCardName(Control control)
		{
			return control == null ? null : cardNames_[control] as string;
		}

		/// <summary>The name of the card shown; setting it shows that card and hides the rest.</summary>
		public string SelectedCard
		{
			get { return selectedCard_; }
			set
			{
				value = value ?? string.Empty;
				if (selectedCard_ == value)
					return;
				selectedCard_ = value;
				LayoutContainer();
			}
		}

		public CardLayoutMode LayoutMode
		{
			get { return layoutMode_; }
			set { layoutMode_ = value; LayoutContainer(); }
		}

		protected override void Arrange()
		{
			Rectangle area = LayoutArea;
			foreach (Control c in ContainerControl.Controls)
			{
				string name = GetCardName(c);
				if (name == null)
					continue;
				bool show = name == selectedCard_;
				if (show)
				{
					if (c.Bounds != area)
						c.Bounds = area;
					if (!c.Visible)
						c.Visible = true;
				}
				else if (c.Visible)
					c.Visible = false;
			}
		}
	}

	/// <summary>How a flow layout places each row (or, for ChildConstraints, each control by its constraint).</summary>
	public enum FlowAlignment
	{
		Near,
		Center,
		Far,
		Justify,
		ChildConstraints,
		Left,
		Right,
		Top,
		TopLeft,
		Middle
	}

	/// <summary>Horizontal placement of a control in its row.</summary>
	public enum HorzFlowAlign
	{
		Left,
		Center,
		Right,
		Justify,
		Fill,
		Stretch
	}

	/// <summary>Vertical placement of a control in its row; WrapToNext ends the row after it.</summary>
	public enum VertFlowAlign
	{
		Top,
		Center,
		Bottom,
		Fill,
		WrapToNext
	}

	/// <summary>How one control takes part in a flow layout.</summary>
	public class FlowLayoutConstraints
	{
		private readonly bool active_;
		private readonly HorzFlowAlign horzAlign_;
		private readonly VertFlowAlign vertAlign_;
		private readonly bool expandHorizontally_;
		private readonly bool expandVertically_;
		private readonly bool proportional_;

		public FlowLayoutConstraints(bool active, HorzFlowAlign horzAlign, VertFlowAlign vertAlign,
			bool expandHorizontally, bool expandVertically, bool proportional)
		{
			active_ = active;
			horzAlign_ = horzAlign;
			vertAlign_ = vertAlign;
			expandHorizontally_ = expandHorizontally;
			expandVertically_ = expandVertically;
			proportional_ = proportional;
		}

		internal bool Active { get { return active_; } }
		internal HorzFlowAlign HAlign { get { return horzAlign_; } }
		internal VertFlowAlign VAlign { get { return vertAlign_; } }
		internal bool ExpandHorizontally { get { return expandHorizontally_; } }
		internal bool ExpandVertically { get { return expandVertically_; } }
		internal bool Proportional { get { return proportional_; } }

		/// <summary>Whether the control takes the width left in its row.</summary>
		internal bool FillsRow
		{
			get { return active_ && (horzAlign_ == HorzFlowAlign.Fill || horzAlign_ == HorzFlowAlign.Stretch || horzAlign_ == HorzFlowAlign.Justify); }
		}
	}

	/// <summary>
	/// Places the container's visible children left to right in rows (in Controls order), HGap
	/// apart, starting a new row when the next one does not fit, expands horizontally or the
	/// previous one asks for it (VertFlowAlign.WrapToNext); rows are VGap apart. A control whose
	/// constraint fills takes the width left in its row, one with a proportional share the height
	/// left below the rows. With AutoHeight the container's height follows the rows.
	/// </summary>
	public class FlowLayout : LayoutManager
	{
		private readonly Hashtable constraints_ = new Hashtable();
		private FlowAlignment alignment_ = FlowAlignment.Near;
		private bool autoHeight_;
		private int hGap_ = 5;
		private int vGap_ = 5;

		public FlowLayout(IContainer container) : base(container)
		{
		}

		public FlowAlignment Alignment { get { return alignment_; } set { alignment_ = value; LayoutContainer(); } }
		public bool AutoHeight { get { return autoHeight_; } set { autoHeight_ = value; LayoutContainer(); } }
		public int HGap { get { return hGap_; } set { hGap_ = value; LayoutContainer(); } }
		public int VGap { get { return vGap_; } set { vGap_ = value; LayoutContainer(); } }

		public void SetConstraints(Control control, FlowLayoutConstraints constraints)
		{
			if (control == null)
				return;
			if (constraints == null)
				constraints_.Remove(control);
			else
				constraints_[control] = constraints;
			LayoutContainer();
		}

		internal FlowLayoutConstraints GetConstraints(Control control)
		{
			return control == null ? null : constraints_[control] as FlowLayoutConstraints;
		}

		private sealed class Cell
		{
			public Control Control;
			public Size Size;
			public FlowLayoutConstraints Constraints;
			public bool OwnHeight;
			public bool EndsFullRow;
		}

		/// <summary>
		/// The rows the visible children make in an area this wide: each cell with its width (those
		/// that fill widened by the width left in their row) and height (a child that is itself a
		/// container with AutoHeight as tall as its own rows at that width).
		/// </summary>
		private ArrayList Rows(int areaWidth)
		{
			ArrayList rows = new ArrayList();
			ArrayList row = new ArrayList();
			int rowWidth = 0;
			bool rowFull = false;

			foreach (Control c in ContainerControl.Controls)
			{
				if (!c.Visible)
					continue;
				Cell cell = new Cell();
				cell.Control = c;
				cell.Constraints = GetConstraints(c);
				cell.Size = GetPreferredSize(c);
				if (cell.Constraints != null && !cell.Constraints.Active)
					cell.Constraints = null;
				int needed = (row.Count > 0 ? hGap_ : 0) + cell.Size.Width;
				// A control that expands horizontally starts a row of its own.
				if (row.Count > 0 && (rowFull || rowWidth + needed > areaWidth || (cell.Constraints != null && cell.Constraints.ExpandHorizontally)))
				{
					((Cell)row[row.Count - 1]).EndsFullRow = !rowFull && rowWidth + needed > areaWidth;
					rows.Add(row);
					row = new ArrayList();
					rowWidth = 0;
					needed = cell.Size.Width;
				}
				row.Add(cell);
				rowWidth += needed;
				rowFull = cell.Constraints != null && cell.Constraints.VAlign == VertFlowAlign.WrapToNext;
			}
			if (row.Count > 0)
				rows.Add(row);

			foreach (ArrayList r in rows)
			{
				int width = hGap_ * (r.Count - 1);
				int fillers = 0;
				foreach (Cell cell in r)
				{
					width += cell.Size.Width;
					if (cell.Constraints != null && cell.Constraints.FillsRow)
						fillers++;
				}
				foreach (Cell cell in r)
				{
					if (fillers > 0 && cell.Constraints != null && cell.Constraints.FillsRow)
						cell.Size.Width += Math.Max(0, areaWidth - width) / fillers;
					// Mono draws no line of a label that does not fit: a label is as tall as its text
					// needs at its width.
					if (cell.Control is Label && cell.Control.Text.Length > 0)
						cell.Size.Height = Math.Max(cell.Size.Height, cell.Control.GetPreferredSize(new Size(Math.Min(cell.Size.Width, areaWidth), 0)).Height);
					FlowLayout inner = Of(cell.Control) as FlowLayout;
					if (inner != null && inner.autoHeight_ && cell.Control.Dock != DockStyle.Fill)
					{
						cell.Size.Height = inner.Measure(cell.Size.Width);
						cell.OwnHeight = true;
					}
				}
			}
			return rows;
		}

		private static int RowHeight(ArrayList row)
		{
			int height = 0;
			foreach (Cell cell in row)
				height = Math.Max(height, cell.Size.Height);
			return height;
		}

		/// <summary>The height of the rows with the gaps between them.</summary>
		private int Height(ArrayList rows)
		{
			int height = rows.Count > 0 ? -vGap_ : 0;
			foreach (ArrayList r in rows)
				height += RowHeight(r) + vGap_;
			return height;
		}

		/// <summary>The height the container takes with AutoHeight when it is this wide (with its
		/// border and the edges its display area leaves, as a group box's caption).</summary>
		internal int Measure(int width)
		{
			Control container = ContainerControl;
			int edgeWidth = container.Width - Math.Min(container.ClientSize.Width, container.DisplayRectangle.Width);
			return Extent(Rows(Math.Max(0, width - edgeWidth - HorzNearMargin - HorzFarMargin)));
		}

		/// <summary>The container's height that holds these rows.</summary>
		private int Extent(ArrayList rows)
		{
			Control container = ContainerControl;
			int edgeHeight = container.Height - Math.Min(container.ClientSize.Height, container.DisplayRectangle.Height);
			return TopMargin + Height(rows) + BottomMargin + edgeHeight;
		}

		protected override void Arrange()
		{
			Control container = ContainerControl;
			Rectangle area = LayoutArea;
			ArrayList rows = Rows(area.Width);

			// The height left below the rows goes to the rows whose controls ask for a proportional
			// share, to those controls.
			int shared = 0;
			foreach (ArrayList r in rows)
				foreach (Cell cell in r)
					if (cell.Constraints != null && cell.Constraints.Proportional)
					{
						shared++;
						break;
					}
			int spareHeight = autoHeight_ ? 0 : area.Height - Height(rows);
			if (shared > 0 && spareHeight > 0)
				foreach (ArrayList r in rows)
				{
					int height = RowHeight(r);
					foreach (Cell cell in r)
						if (cell.Constraints != null && cell.Constraints.Proportional)
							cell.Size.Height = height + spareHeight / shared;
				}

			int y = area.Y;
			foreach (ArrayList r in rows)
			{
				int height = RowHeight(r);
				int width = hGap_ * (r.Count - 1);
				bool filled = false;
				foreach (Cell cell in r)
				{
					width += cell.Size.Width;
					filled |= cell.Constraints != null && cell.Constraints.FillsRow;
				}
				int spare = Math.Max(0, area.Width - width);

				// A row with a control that fills has no width left; otherwise the row is aligned.
				int x = area.X;
				int gapExtra = 0;
				if (!filled)
				{
					FlowAlignment align = alignment_;
					if (align == FlowAlignment.ChildConstraints)
					{
						FlowLayoutConstraints first = ((Cell)r[0]).Constraints;
						HorzFlowAlign h = first == null ? HorzFlowAlign.Left : first.HAlign;
						align = h == HorzFlowAlign.Center ? FlowAlignment.Center : h == HorzFlowAlign.Right ? FlowAlignment.Right : FlowAlignment.Left;
					}
					switch (align)
					{
						case FlowAlignment.Center:
						case FlowAlignment.Middle:
							x += spare / 2;
							break;
						case FlowAlignment.Far:
						case FlowAlignment.Right:
							x += spare;
							break;
						// As in justified text, only a row the next control did not fit in is spread.
						case FlowAlignment.Justify:
							if (r.Count > 1 && ((Cell)r[r.Count - 1]).EndsFullRow)
								gapExtra = spare / (r.Count - 1);
							break;
					}
				}

				foreach (Cell cell in r)
				{
					int w = Math.Min(cell.Size.Width, Math.Max(0, area.Right - x));
					if (w <= 0)
						w = cell.Size.Width;
					int h = cell.Size.Height;
					int top = y;
					VertFlowAlign v = cell.Constraints == null ? VertFlowAlign.Top : cell.Constraints.VAlign;
					if (cell.Constraints != null && cell.Constraints.ExpandVertically)
						v = VertFlowAlign.Fill;
					switch (v)
					{
						case VertFlowAlign.Center: top = y + (height - h) / 2; break;
						case VertFlowAlign.Bottom: top = y + height - h; break;
						// A container with AutoHeight keeps the height of its own rows.
						case VertFlowAlign.Fill: h = cell.OwnHeight ? h : height; break;
					}
					Rectangle bounds = new Rectangle(x, top, w, h);
					if (cell.Control.Bounds != bounds)
						Place(cell.Control, bounds);
					x += w + hGap_ + gapExtra;
				}
				y += height + vGap_;
			}

			if (autoHeight_ && container.Dock != DockStyle.Fill && !(container is Form))
			{
				int wanted = Extent(rows);
				if (wanted > 0 && container.Height != wanted)
					container.Height = wanted;
			}
		}
	}
}
