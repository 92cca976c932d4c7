// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms),
// written from the suite's callers: a container that splits the control it holds into two panes.
// Along its top edge (SplitBarHorizontal) and left edge (SplitBarVertical) lies a thin split bar;
// a double-click on one splits the view in two (top and bottom, or left and right) with a second
// pane showing the same grid model, and a double-click on it again closes the second pane. The
// divider between the panes can be dragged. PaneCreated and PaneClosing name the second pane.
using System;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Windows.Forms
{
	/// <summary>The split bars a SplitterControl offers.</summary>
	[Flags]
	public enum DynamicSplitBars
	{
		SplitBarVertical = 1,
		SplitBarHorizontal = 2
	}

	public delegate void SplitterPaneEventHandler(object sender, SplitterPaneEventArgs e);

	/// <summary>The pane created or about to close.</summary>
	public class SplitterPaneEventArgs : EventArgs
	{
		private readonly Control control_;

		public SplitterPaneEventArgs(Control control)
		{
			control_ = control;
		}

		public Control Control { get { return control_; } }
	}

	/// <summary>See the file's opening comment.</summary>
	public class SplitterControl : Control
	{
		private const int BarSize = 5;

		private DynamicSplitBars splitBars_;
		private Control main_;
		private Control pane_;
		private SplitContainer split_;
		private readonly Panel topBar_ = new Panel();
		private readonly Panel leftBar_ = new Panel();
		private bool arranging_;

		public SplitterControl()
		{
			foreach (Panel bar in new Panel[] { topBar_, leftBar_ })
			{
				bar.BackColor = SystemColors.ControlDark;
				bar.Visible = false;
			}
			topBar_.Cursor = Cursors.HSplit;
			leftBar_.Cursor = Cursors.VSplit;
			topBar_.DoubleClick += delegate { ToggleSplit(Orientation.Horizontal); };
			leftBar_.DoubleClick += delegate { ToggleSplit(Orientation.Vertical); };
			arranging_ = true;
			Controls.Add(topBar_);
			Controls.Add(leftBar_);
			arranging_ = false;
		}

		public DynamicSplitBars SplitBars
		{
			get { return splitBars_; }
			set
			{
				splitBars_ = value;
				ArrangeChildren();
			}
		}

		public bool ThemesEnabled { get; set; }

		public event SplitterPaneEventHandler PaneCreated;
		public event SplitterPaneEventHandler PaneClosing;

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (arranging_ || e.Control == topBar_ || e.Control == leftBar_ || e.Control == split_)
				return;
			if (main_ == null)
				main_ = e.Control;
			ArrangeChildren();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			if (!arranging_ && e.Control == main_)
				main_ = null;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ArrangeChildren();
		}

		private void ArrangeChildren()
		{
			bool top = (splitBars_ & DynamicSplitBars.SplitBarHorizontal) != 0;
			bool left = (splitBars_ & DynamicSplitBars.SplitBarVertical) != 0;
			Rectangle r = ClientRectangle;
			topBar_.Visible = top;
			leftBar_.Visible = left;
			int x = r.Left + (left ? BarSize : 0);
			int y = r.Top + (top ? BarSize : 0);
			if (top)
				topBar_.SetBounds(x, r.Top, Math.Max(0, r.Width - (x - r.Left)), BarSize);
			if (left)
				leftBar_.SetBounds(r.Left, y, BarSize, Math.Max(0, r.Height - (y - r.Top)));
			Rectangle content = new Rectangle(x, y, Math.Max(0, r.Right - x), Math.Max(0, r.Bottom - y));
			Control shown = split_ != null ? (Control)split_ : main_;
			if (shown != null)
			{
				shown.Dock = DockStyle.None;
				shown.Bounds = content;
				shown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			}
		}

		/// <summary>Splits the view in two (or closes the second pane when it is split).</summary>
		internal void ToggleSplit(Orientation orientation)
		{
			if (split_ != null)
			{
				CloseSplit();
				return;
			}
			if (main_ == null)
				return;
			Control pane = CreatePane(main_);
			if (pane == null)
				return;
			arranging_ = true;
			try
			{
				SplitContainer sc = new SplitContainer();
				sc.Orientation = orientation;
				Controls.Remove(main_);
				sc.Panel1.Controls.Add(main_);
				main_.Dock = DockStyle.Fill;
				pane.Dock = DockStyle.Fill;
				sc.Panel2.Controls.Add(pane);
				split_ = sc;
				pane_ = pane;
				Controls.Add(sc);
				ArrangeChildren();
				sc.SplitterDistance = Math.Max(sc.Panel1MinSize, (orientation == Orientation.Horizontal ? sc.Height : sc.Width) / 2);
			}
			finally
			{
				arranging_ = false;
			}
			if (PaneCreated != null)
				PaneCreated(this, new SplitterPaneEventArgs(pane));
		}

		private void CloseSplit()
		{
			Control pane = pane_;
			if (PaneClosing != null)
				PaneClosing(this, new SplitterPaneEventArgs(pane));
			arranging_ = true;
			try
			{
				SplitContainer sc = split_;
				split_ = null;
				pane_ = null;
				sc.Panel1.Controls.Remove(main_);
				Controls.Remove(sc);
				Controls.Add(main_);
				sc.Dispose();
				pane.Dispose();
				ArrangeChildren();
			}
			finally
			{
				arranging_ = false;
			}
		}

		/// <summary>A second view of the same kind on the same model (grids only).</summary>
		private static Control CreatePane(Control original)
		{
			GridControlBase grid = original as GridControlBase;
			if (grid == null)
				return null;
			GridControlBase pane;
			try
			{
				pane = (GridControlBase)Activator.CreateInstance(grid.GetType());
			}
			catch (Exception)
			{
				pane = new GridControl();
			}
			pane.Model = grid.Model;
			pane.Properties.GridLineColor = grid.Properties.GridLineColor;
			pane.Properties.BackgroundColor = grid.Properties.BackgroundColor;
			pane.Properties.RowHeaders = grid.Properties.RowHeaders;
			pane.Properties.ColHeaders = grid.Properties.ColHeaders;
			pane.FloatCellsMode = grid.FloatCellsMode;
			pane.AllowDrop = grid.AllowDrop;
			pane.Font = grid.Font;
			return pane;
		}
	}
}
