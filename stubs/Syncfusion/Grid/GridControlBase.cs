// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: the grid view, a custom-painted control that shows a
// GridModel. Row 0 (column headers) and column 0 (row headers) stay in place while the other
// rows and columns scroll. The mouse selects cells, rows, columns or (in list-box mode) rows,
// moves the current cell, resizes columns and rows at the header boundaries and sorts bound grids
// at their column headers; keys move the current cell, typing or F2 opens its editor, Enter, Tab
// and the arrows store the edit and move, Escape drops it. The view raises the grid events the
// suite's handlers subscribe (clicks, drawing, current cell, rows).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Styles;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>Looks of a grid: background, header rows and columns shown, line colours.</summary>
	public class GridProperties
	{
		private readonly GridControlBase grid_;
		private Color backgroundColor_ = SystemColors.AppWorkspace;
		private bool rowHeaders_ = true;
		private bool colHeaders_ = true;
		private bool markColHeader_ = true;
		private bool buttons3D_ = true;
		private Color fixedLinesColor_ = SystemColors.ControlDark;
		private Color gridLineColor_ = SystemColors.ControlDark;
		private Color resizingCellsLinesColor_ = Color.Black;

		internal GridProperties(GridControlBase grid)
		{
			grid_ = grid;
		}

		/// <summary>The colour of the area below and right of the cells.</summary>
		public Color BackgroundColor { get { return backgroundColor_; } set { backgroundColor_ = value; grid_.OnPropertiesChanged(); } }

		/// <summary>Whether column 0, the row headers, shows.</summary>
		public bool RowHeaders { get { return rowHeaders_; } set { rowHeaders_ = value; grid_.OnPropertiesChanged(); } }

		/// <summary>Whether row 0, the column headers, shows.</summary>
		public bool ColHeaders { get { return colHeaders_; } set { colHeaders_ = value; grid_.OnPropertiesChanged(); } }

		/// <summary>Whether the current cell's column header is marked.</summary>
		public bool MarkColHeader { get { return markColHeader_; } set { markColHeader_ = value; grid_.OnPropertiesChanged(); } }

		public bool Buttons3D { get { return buttons3D_; } set { buttons3D_ = value; grid_.OnPropertiesChanged(); } }

		/// <summary>The colour of the lines under and beside the headers.</summary>
		public Color FixedLinesColor { get { return fixedLinesColor_; } set { fixedLinesColor_ = value; grid_.OnPropertiesChanged(); } }

		public Color GridLineColor { get { return gridLineColor_; } set { gridLineColor_ = value; grid_.OnPropertiesChanged(); } }

		/// <summary>The colour of the line shown while a column or row is resized.</summary>
		public Color ResizingCellsLinesColor { get { return resizingCellsLinesColor_; } set { resizingCellsLinesColor_ = value; } }
	}

	/// <summary>The grid view; see the file's opening comment.</summary>
	public class GridControlBase : Control, ISupportInitialize
	{
		private struct Span
		{
			internal int Index;
			internal int Start;
			internal int Size;

			internal Span(int index, int start, int size)
			{
				Index = index;
				Start = start;
				Size = size;
			}

			internal int End { get { return Start + Size; } }
		}

		private GridModel model_;
		private readonly GridProperties properties_;
		private readonly GridCurrentCell currentCell_;
		private readonly HScrollBar hScroll_;
		private readonly VScrollBar vScroll_;
		private int topRow_ = 1;
		private int leftCol_ = 1;
		private int updateCount_;
		private int initCount_;
		private bool layoutPending_;

		private GridCellActivateAction activateCurrentCellBehavior_ = GridCellActivateAction.DblClickOnCell;
		private GridSelectionFlags allowSelection_ = GridSelectionFlags.Row | GridSelectionFlags.Multiple | GridSelectionFlags.AlphaBlend;
		private Color alphaBlendSelectionColor_ = Color.FromArgb(64, SystemColors.Highlight);
		private SelectionMode listBoxSelectionMode_ = SelectionMode.None;
		private GridResizeCellsBehavior resizeColsBehavior_ = GridResizeCellsBehavior.ResizeSingle;
		private GridResizeCellsBehavior resizeRowsBehavior_ = GridResizeCellsBehavior.ResizeSingle;
		private GridShowCurrentCellBorder showCurrentCellBorderBehavior_ = GridShowCurrentCellBorder.AlwaysVisible;
		private GridScrollbarMode hScrollBehavior_ = GridScrollbarMode.Automatic;
		private GridScrollbarMode vScrollBehavior_ = GridScrollbarMode.Automatic;
		private GridFloatCellsMode floatCellsMode_ = GridFloatCellsMode.None;
		private BorderStyle borderStyle_ = BorderStyle.None;
		private int minResizeColSize_ = 5;

		// mouse state
		private int downRow_ = -1;
		private int downCol_ = -1;
		private bool dragSelecting_;
		private int anchorRow_ = -1;
		private int anchorCol_ = -1;
		private int resizeIndex_ = -1;
		private bool resizingCols_;
		private int resizeStart_;
		private int resizeOrigin_;
		private int resizeLine_ = -1;
		private readonly HashSet<long> floating_ = new HashSet<long>();

		public GridControlBase()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
			properties_ = new GridProperties(this);
			currentCell_ = new GridCurrentCell(this);
			hScroll_ = new HScrollBar();
			vScroll_ = new VScrollBar();
			hScroll_.Visible = false;
			vScroll_.Visible = false;
			hScroll_.ValueChanged += delegate { OnScrollBarsMoved(); };
			vScroll_.ValueChanged += delegate { OnScrollBarsMoved(); };
			Controls.Add(hScroll_);
			Controls.Add(vScroll_);
			BackColor = SystemColors.Window;
			SetModel(CreateModel());
		}

		/// <summary>The model a new view of this kind starts with.</summary>
		internal virtual GridModel CreateModel()
		{
			return new GridModel();
		}

		#region model and shortcuts to it

		/// <summary>The model this view shows; assigning another shows that one.</summary>
		public GridModel Model
		{
			get { return model_; }
			set
			{
				if (value != null && value != model_)
					SetModel(value);
			}
		}

		internal virtual void SetModel(GridModel model)
		{
			if (model_ != null)
			{
				currentCell_.Reset();
				foreach (GridCellModelBase cm in model_.CellModels.All)
					cm.ForgetRenderer(this);
				model_.DetachView(this);
			}
			model_ = model;
			model_.AttachView(this);
			model_.SetDefaultFont(Font);
			topRow_ = 1;
			leftCol_ = 1;
			if (model_.RowCount >= 1 && model_.ColCount >= 1 && IsPlainGrid)
				currentCell_.QuietMove(1, 1);
			OnModelChanged();
		}

		/// <summary>Unbound grids start with the first cell current.</summary>
		internal virtual bool IsPlainGrid { get { return true; } }

		public GridProperties Properties { get { return properties_; } }

		public GridCurrentCell CurrentCell { get { return currentCell_; } }

		public GridModelSelections Selections { get { return model_.Selections; } }

		public GridBaseStylesMap BaseStylesMap { get { return model_.BaseStylesMap; } }

		public GridStyleInfo TableStyle
		{
			get { return model_.TableStyle; }
			set { model_.TableStyle = value; }
		}

		public GridCellModelCollection CellModels { get { return model_.CellModels; } }

		public GridModelCommandStack CommandStack { get { return model_.CommandStack; } }

		public GridModelCutPaste CutPaste { get { return model_.CutPaste; } }

		/// <summary>The column widths; assigning an indexer copies its sizes (a designer's saved
		/// widths; nothing when it is null).</summary>
		public GridModelRowColSizeIndexer ColWidths
		{
			get { return model_.ColWidths; }
			set { model_.CopySizes(value, false); }
		}

		public int DefaultRowHeight
		{
			get { return model_.DefaultRowHeight; }
			set { model_.DefaultRowHeight = value; }
		}

		public int DefaultColWidth
		{
			get { return model_.DefaultColWidth; }
			set { model_.DefaultColWidth = value; }
		}

		public bool Modified
		{
			get { return model_.Modified; }
			set { model_.Modified = value; }
		}

		/// <summary>The combined style of a cell; setting its properties changes the cell.</summary>
		public GridStyleInfo this[int rowIndex, int colIndex]
		{
			get { return model_[rowIndex, colIndex]; }
		}

		#endregion

		#region settings

		public GridCellActivateAction ActivateCurrentCellBehavior
		{
			get { return activateCurrentCellBehavior_; }
			set { activateCurrentCellBehavior_ = value; }
		}

		public GridSelectionFlags AllowSelection
		{
			get { return allowSelection_; }
			set { allowSelection_ = value; }
		}

		public Color AlphaBlendSelectionColor
		{
			get { return alphaBlendSelectionColor_; }
			set { alphaBlendSelectionColor_ = value; Invalidate(); }
		}

		/// <summary>Anything but None makes a click select whole rows, as in a list box (One: a
		/// single row; MultiSimple: clicks toggle rows; MultiExtended: Ctrl toggles, Shift
		/// extends).</summary>
		public SelectionMode ListBoxSelectionMode
		{
			get { return listBoxSelectionMode_; }
			set { listBoxSelectionMode_ = value; }
		}

		public GridResizeCellsBehavior ResizeColsBehavior
		{
			get { return resizeColsBehavior_; }
			set { resizeColsBehavior_ = value; }
		}

		public GridResizeCellsBehavior ResizeRowsBehavior
		{
			get { return resizeRowsBehavior_; }
			set { resizeRowsBehavior_ = value; }
		}

		public GridShowCurrentCellBorder ShowCurrentCellBorderBehavior
		{
			get { return showCurrentCellBorderBehavior_; }
			set { showCurrentCellBorderBehavior_ = value; Invalidate(); }
		}

		public GridScrollbarMode HScrollBehavior
		{
			get { return hScrollBehavior_; }
			set { hScrollBehavior_ = value; RequestLayout(); }
		}

		public GridScrollbarMode VScrollBehavior
		{
			get { return vScrollBehavior_; }
			set { vScrollBehavior_ = value; RequestLayout(); }
		}

		/// <summary>BeforeDisplayCalculation lets left-aligned text run on over empty cells to
		/// its right.</summary>
		public GridFloatCellsMode FloatCellsMode
		{
			get { return floatCellsMode_; }
			set { floatCellsMode_ = value; Invalidate(); }
		}

		public BorderStyle BorderStyle
		{
			get { return borderStyle_; }
			set { borderStyle_ = value; UpdateStyles(); RequestLayout(); }
		}

		/// <summary>The border lies outside the client area, as a window's edge does.</summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				if (borderStyle_ == BorderStyle.Fixed3D)
					cp.ExStyle |= 0x200; // WS_EX_CLIENTEDGE
				else if (borderStyle_ == BorderStyle.FixedSingle)
					cp.Style |= 0x800000; // WS_BORDER
				return cp;
			}
		}

		/// <summary>The narrowest a column can be dragged.</summary>
		public int MinResizeColSize
		{
			get { return minResizeColSize_; }
			set { minResizeColSize_ = Math.Max(0, value); }
		}

		/// <summary>Whether a double-click on a header boundary fits the column to its text.</summary>
		public bool AllowResizeToFit { get; set; } = true;

		/// <summary>
		/// This stub only stores the setting and nothing reads it, so selected columns can never be
		/// dragged to a new place. In Syncfusion's grid, turning it on lets the user drag selected
		/// columns by their headers to move them.
		/// </summary>
		public bool AllowDragSelectedCols { get; set; }

		/// <summary>
		/// The stub stores these flags but never reads them. Resizing at the header boundaries
		/// depends only on ResizeColsBehavior and ResizeRowsBehavior, so taking ResizeCells out of
		/// this value does not turn resizing off here. In Syncfusion's grid it does.
		/// </summary>
		public GridControllerOptions ControllerOptions { get; set; } = GridControllerOptions.ResizeCells | GridControllerOptions.ExcelLikeSelectionFrame;

		/// <summary>Whether Enter moves to the next row (otherwise it only stores the edit).</summary>
		public bool WantEnterKey { get; set; } = true;

		/// <summary>
		/// This stub only stores the setting and nothing reads it. The current cell keeps the same
		/// border and moves the same way whichever value is set. In Syncfusion's grid, this
		/// property switches the current cell to Excel-like behaviour.
		/// </summary>
		public bool ExcelLikeCurrentCell { get; set; }

		/// <summary>
		/// This stub only stores the setting, and the ExcelLikeSelectionFrame flag in
		/// ControllerOptions is not read either. Selections are only filled with
		/// AlphaBlendSelectionColor and never get a frame around them. Syncfusion's grid draws an
		/// Excel-like frame around the selection when this is set.
		/// </summary>
		public bool ExcelLikeSelectionFrame { get; set; }

		public bool FillSplitterPane { get; set; }

		/// <summary>
		/// This stub only stores the setting. Because the view follows the horizontal bar's
		/// ValueChanged, it already scrolls while the thumb is being dragged, whatever the value.
		/// In Syncfusion's grid, scrolling during the drag happens only when this is true.
		/// </summary>
		public bool HorizontalThumbTrack { get; set; }

		/// <summary>
		/// This stub only stores the setting. Because the view follows the vertical bar's
		/// ValueChanged, it already scrolls while the thumb is being dragged, whatever the value.
		/// In Syncfusion's grid, scrolling during the drag happens only when this is true.
		/// </summary>
		public bool VerticalThumbTrack { get; set; }

		/// <summary>
		/// This stub only stores the setting and never shows a tip while the vertical bar is
		/// dragged. Syncfusion's grid shows a scroll tip with the row position when this is set.
		/// </summary>
		public bool VerticalScrollTips { get; set; }

		public bool SmartSizeBox { get; set; }

		public bool SmoothControlResize { get; set; }

		/// <summary>
		/// This stub only stores the setting. Cells, headers and scroll bars are painted the same
		/// way whatever the value. Syncfusion's grid draws with the system's visual styles when
		/// this is set.
		/// </summary>
		public bool ThemesEnabled { get; set; }

		/// <summary>
		/// This stub only stores the setting. Here the parent shows through only when
		/// Properties.BackgroundColor has zero alpha, because OnPaint then paints the parent's
		/// background and content behind the cells. In Syncfusion's grid, this property itself
		/// makes the background transparent.
		/// </summary>
		public bool TransparentBackground { get; set; }

		public bool OptimizeInsertRemoveCells { get; set; }

		/// <summary>The horizontal scroll bar; its Scroll event tells of the user's scrolling.</summary>
		public HScrollBar HScrollBar { get { return hScroll_; } }

		/// <summary>The vertical scroll bar; its Scroll event tells of the user's scrolling.</summary>
		public VScrollBar VScrollBar { get { return vScroll_; } }

		#endregion

		#region events

		public event GridCellClickEventHandler CellClick;
		public event GridCellClickEventHandler CellDoubleClick;
		public event GridCellButtonClickedEventHandler CellButtonClicked;
		public event GridDrawCellEventHandler DrawCell;
		public event GridDrawCellEventHandler CellDrawn;
		public event GridPrepareViewStyleInfoEventHandler PrepareViewStyleInfo;
		public event GridCurrentCellActivatingEventHandler CurrentCellActivating;
		public event GridCurrentCellMovedEventHandler CurrentCellMoved;
		public event KeyEventHandler CurrentCellKeyDown;
		public event KeyEventHandler CurrentCellKeyUp;
		public event KeyPressEventHandler CurrentCellKeyPress;
		public event CancelEventHandler CurrentCellStartEditing;
		public event CancelEventHandler CurrentCellValidating;
		public event CancelEventHandler CurrentCellAcceptedChanges;
		public event EventHandler CurrentCellEditingComplete;
		public event ControlEventHandler CurrentCellControlGotFocus;
		public event ControlEventHandler CurrentCellControlLostFocus;
		public event PopupClosedEventHandler CurrentCellCloseDropDown;
		public event GridRowEventHandler RowEnter;
		public event GridRowEventHandler RowLeave;
		public event GridRowEventHandler RowEditing;
		public event GridRowRangeEventHandler RowsDeleting;
		public event GridRowRangeEventHandler RowsDeleted;

		internal void RaiseCellButtonClicked(int row, int col)
		{
			if (CellButtonClicked != null)
				CellButtonClicked(this, new GridCellButtonClickedEventArgs(row, col));
		}

		internal void RaiseCurrentCellActivating(GridCurrentCellActivatingEventArgs e)
		{
			if (CurrentCellActivating != null)
				CurrentCellActivating(this, e);
		}

		internal void RaiseCurrentCellMoved(GridCurrentCellMovedEventArgs e)
		{
			if (CurrentCellMoved != null)
				CurrentCellMoved(this, e);
		}

		internal void RaiseCurrentCellKeyDown(KeyEventArgs e)
		{
			if (CurrentCellKeyDown != null)
				CurrentCellKeyDown(this, e);
		}

		internal void RaiseCurrentCellKeyUp(KeyEventArgs e)
		{
			if (CurrentCellKeyUp != null)
				CurrentCellKeyUp(this, e);
		}

		internal void RaiseCurrentCellKeyPress(KeyPressEventArgs e)
		{
			if (CurrentCellKeyPress != null)
				CurrentCellKeyPress(this, e);
		}

		internal void RaiseCurrentCellStartEditing(CancelEventArgs e)
		{
			if (CurrentCellStartEditing != null)
				CurrentCellStartEditing(this, e);
		}

		internal void RaiseCurrentCellValidating(CancelEventArgs e)
		{
			if (CurrentCellValidating != null)
				CurrentCellValidating(this, e);
		}

		internal void RaiseCurrentCellAcceptedChanges(CancelEventArgs e)
		{
			if (CurrentCellAcceptedChanges != null)
				CurrentCellAcceptedChanges(this, e);
		}

		internal void RaiseCurrentCellEditingComplete()
		{
			if (CurrentCellEditingComplete != null)
				CurrentCellEditingComplete(this, EventArgs.Empty);
		}

		internal void RaiseCurrentCellControlGotFocus(Control c)
		{
			model_.ActiveView = this;
			if (CurrentCellControlGotFocus != null)
				CurrentCellControlGotFocus(this, new ControlEventArgs(c));
		}

		internal void RaiseCurrentCellControlLostFocus(Control c)
		{
			if (CurrentCellControlLostFocus != null)
				CurrentCellControlLostFocus(this, new ControlEventArgs(c));
		}

		internal void RaiseCurrentCellCloseDropDown(PopupClosedEventArgs e)
		{
			if (CurrentCellCloseDropDown != null)
				CurrentCellCloseDropDown(this, e);
		}

		internal void RaiseRowEnter(GridRowEventArgs e)
		{
			if (RowEnter != null)
				RowEnter(this, e);
		}

		internal void RaiseRowLeave(GridRowEventArgs e)
		{
			if (RowLeave != null)
				RowLeave(this, e);
		}

		internal void RaiseRowEditing(GridRowEventArgs e)
		{
			if (RowEditing != null)
				RowEditing(this, e);
		}

		internal void RaiseRowsDeleting(GridRowRangeEventArgs e)
		{
			if (RowsDeleting != null)
				RowsDeleting(this, e);
		}

		internal void RaiseRowsDeleted(GridRowRangeEventArgs e)
		{
			if (RowsDeleted != null)
				RowsDeleted(this, e);
		}

		/// <summary>A mouse press on a cell; the grid selects and moves the current cell here,
		/// unless the arguments are cancelled.</summary>
		protected virtual void OnCellMouseDown(GridCellMouseEventArgs e)
		{
			if (e.Cancel)
				return;
			HandleCellMouseDown(e.RowIndex, e.ColIndex, e.MouseEventArgs);
		}

		protected virtual void OnCellClick(GridCellClickEventArgs e)
		{
			if (CellClick != null)
				CellClick(this, e);
		}

		protected virtual void OnCellDoubleClick(GridCellClickEventArgs e)
		{
			if (CellDoubleClick != null)
				CellDoubleClick(this, e);
		}

		#endregion

		#region hooks for bound grids

		/// <summary>The last row the current cell may go to.</summary>
		internal virtual int LastRow { get { return model_.RowCount; } }

		internal int FirstDataRow { get { return 1; } }

		internal int FirstDataCol { get { return 1; } }

		internal virtual bool ShowsRowMarker { get { return false; } }

		internal virtual int SortDirectionOf(int col)
		{
			return 0;
		}

		internal virtual bool IsBooleanColumn(int col)
		{
			return false;
		}

		internal virtual bool CanEditCell(int row, int col, GridStyleInfo style)
		{
			return row >= 1 && col >= 1 && style.Enabled && !style.ReadOnly;
		}

		internal virtual void OnCurrentRowLeaving(int row)
		{
		}

		internal virtual void OnCurrentRowChanged(int row)
		{
		}

		/// <summary>Stores an edited value; returns what RevertCurrentCellValue needs to take it
		/// back.</summary>
		internal virtual object StoreCurrentCellValue(int row, int col, object value)
		{
			GridStyleInfo before = model_.GetStoredStyleCopy(row, col);
			GridStyleInfo delta = new GridStyleInfo();
			delta.CellValue = value;
			model_.ChangeCells(GridRangeInfo.Cell(row, col), delta, StyleModifyType.Override);
			return before;
		}

		internal virtual void RevertCurrentCellValue(int row, int col, object undo)
		{
			model_.CommandStack.DiscardLast();
			model_.PutStoredStyle(row, col, undo as GridStyleInfo);
			model_.OnDataChanged(GridRangeInfo.Cell(row, col));
		}

		/// <summary>Deletes the selected rows (bound grids that allow it); false when there was
		/// nothing to delete.</summary>
		internal virtual bool DeleteSelectedRows()
		{
			return false;
		}

		internal virtual void SortByColumn(int col)
		{
		}

		internal virtual bool SortsOn(bool doubleClick)
		{
			return false;
		}

		#endregion

		#region layout

		internal bool IsValidCurrentCell(int row, int col)
		{
			return row >= 1 && row <= LastRow && col >= 0 && col <= model_.ColCount;
		}

		internal GridCellRendererBase RendererFor(GridStyleInfo style)
		{
			GridCellModelBase cm = model_.CellModels[style.CellType] ?? model_.CellModels["TextBox"];
			return cm.GetRenderer(this);
		}

		private int RowSize(int row)
		{
			if (row == 0 && !properties_.ColHeaders)
				return 0;
			return model_.RowHeights.GetSize(row);
		}

		private int ColSize(int col)
		{
			if (col == 0 && !properties_.RowHeaders)
				return 0;
			return model_.ColWidths.GetSize(col);
		}

		/// <summary>The area the cells are drawn in: the client area beside the scroll bars.</summary>
		internal Rectangle GridArea
		{
			get
			{
				Rectangle r = ClientRectangle;
				if (vScroll_.Visible)
					r.Width -= vScroll_.Width;
				if (hScroll_.Visible)
					r.Height -= hScroll_.Height;
				if (r.Width < 0) r.Width = 0;
				if (r.Height < 0) r.Height = 0;
				return r;
			}
		}

		private List<Span> VisibleRows(Rectangle area)
		{
			List<Span> list = new List<Span>();
			int y = area.Top;
			int h0 = RowSize(0);
			if (h0 > 0)
			{
				list.Add(new Span(0, y, h0));
				y += h0;
			}
			int last = LastRow;
			for (int r = Math.Max(1, topRow_); r <= last && y < area.Bottom; r++)
			{
				int h = RowSize(r);
				if (h <= 0)
					continue;
				list.Add(new Span(r, y, h));
				y += h;
			}
			return list;
		}

		private List<Span> VisibleCols(Rectangle area)
		{
			List<Span> list = new List<Span>();
			int x = area.Left;
			int w0 = ColSize(0);
			if (w0 > 0)
			{
				list.Add(new Span(0, x, w0));
				x += w0;
			}
			int last = model_.ColCount;
			for (int c = Math.Max(1, leftCol_); c <= last && x < area.Right; c++)
			{
				int w = ColSize(c);
				if (w <= 0)
					continue;
				list.Add(new Span(c, x, w));
				x += w;
			}
			return list;
		}

		/// <summary>The bounds of a cell in the view, or an empty rectangle when it is not
		/// shown.</summary>
		internal Rectangle GetCellBounds(int row, int col)
		{
			Rectangle area = GridArea;
			Span? rs = null, cs = null;
			foreach (Span s in VisibleRows(area))
				if (s.Index == row)
				{
					rs = s;
					break;
				}
			if (rs == null)
				return Rectangle.Empty;
			foreach (Span s in VisibleCols(area))
				if (s.Index == col)
				{
					cs = s;
					break;
				}
			if (cs == null)
				return Rectangle.Empty;
			return new Rectangle(cs.Value.Start, rs.Value.Start, cs.Value.Size, rs.Value.Size);
		}

		/// <summary>The cell under a point of the view; false when there is none.</summary>
		public bool PointToRowCol(Point pt, out int rowIndex, out int colIndex)
		{
			rowIndex = -1;
			colIndex = -1;
			Rectangle area = GridArea;
			if (!area.Contains(pt))
				return false;
			foreach (Span s in VisibleRows(area))
				if (pt.Y >= s.Start && pt.Y < s.End)
				{
					rowIndex = s.Index;
					break;
				}
			foreach (Span s in VisibleCols(area))
				if (pt.X >= s.Start && pt.X < s.End)
				{
					colIndex = s.Index;
					break;
				}
			if (rowIndex < 0 || colIndex < 0)
			{
				rowIndex = -1;
				colIndex = -1;
				return false;
			}
			return true;
		}

		private int VisibleScrollRows(Rectangle area)
		{
			int n = 0;
			foreach (Span s in VisibleRows(area))
				if (s.Index > 0 && s.End <= area.Bottom)
					n++;
			return Math.Max(1, n);
		}

		private int VisibleScrollCols(Rectangle area)
		{
			int n = 0;
			foreach (Span s in VisibleCols(area))
				if (s.Index > 0 && s.End <= area.Right)
					n++;
			return Math.Max(1, n);
		}

		internal void EnsureCellVisible(int row, int col)
		{
			Rectangle area = GridArea;
			if (area.Height <= 0 || area.Width <= 0)
				return;
			bool changed = false;
			if (row >= 1)
			{
				if (row < topRow_)
				{
					topRow_ = row;
					changed = true;
				}
				else
				{
					int guard = 0;
					while (guard++ < 100000)
					{
						bool visible = false;
						foreach (Span s in VisibleRows(area))
							if (s.Index == row && s.End <= area.Bottom)
								visible = true;
						if (visible || topRow_ >= row)
							break;
						topRow_++;
						changed = true;
					}
				}
			}
			if (col >= 1)
			{
				if (col < leftCol_)
				{
					leftCol_ = col;
					changed = true;
				}
				else
				{
					int guard = 0;
					while (guard++ < 100000)
					{
						bool visible = false;
						foreach (Span s in VisibleCols(area))
							if (s.Index == col && s.End <= area.Right)
								visible = true;
						if (visible || leftCol_ >= col)
							break;
						leftCol_++;
						changed = true;
					}
				}
			}
			if (changed)
				AfterScroll();
		}

		internal void ScrollToTopLeft(int row, int col)
		{
			if (row >= 1)
				topRow_ = Math.Min(row, Math.Max(1, LastRow));
			if (col >= 1)
				leftCol_ = Math.Min(col, Math.Max(1, model_.ColCount));
			AfterScroll();
		}

		private void AfterScroll()
		{
			UpdateScrollBars();
			currentCell_.PlaceEditor();
			Invalidate();
		}

		private bool updatingScrollBars_;

		/// <summary>Shows the scroll bars the content needs and sets their ranges.</summary>
		internal void UpdateScrollBars()
		{
			if (updatingScrollBars_ || model_ == null)
				return;
			updatingScrollBars_ = true;
			try
			{
				Rectangle inner = ClientRectangle;
				int rows = LastRow, cols = model_.ColCount;
				int totalH = RowSize(0);
				for (int r = 1; r <= rows && totalH <= inner.Height * 4 + 1000; r++)
					totalH += RowSize(r);
				int totalW = ColSize(0);
				for (int c = 1; c <= cols; c++)
					totalW += ColSize(c);
				bool needV = vScrollBehavior_ == GridScrollbarMode.Enabled
					|| (vScrollBehavior_ == GridScrollbarMode.Automatic && (totalH > inner.Height || topRow_ > 1));
				bool needH = hScrollBehavior_ == GridScrollbarMode.Enabled
					|| (hScrollBehavior_ == GridScrollbarMode.Automatic && (totalW > inner.Width || leftCol_ > 1));
				int sw = SystemInformation.VerticalScrollBarWidth, sh = SystemInformation.HorizontalScrollBarHeight;
				vScroll_.Visible = needV;
				hScroll_.Visible = needH;
				if (needV)
					vScroll_.SetBounds(inner.Right - sw, inner.Top, sw, Math.Max(0, inner.Height - (needH ? sh : 0)));
				if (needH)
					hScroll_.SetBounds(inner.Left, inner.Bottom - sh, Math.Max(0, inner.Width - (needV ? sw : 0)), sh);
				Rectangle area = GridArea;
				topRow_ = Math.Max(1, Math.Min(topRow_, Math.Max(1, rows)));
				leftCol_ = Math.Max(1, Math.Min(leftCol_, Math.Max(1, cols)));
				int pageRows = VisibleScrollRows(area);
				int pageCols = VisibleScrollCols(area);
				vScroll_.Minimum = 1;
				vScroll_.Maximum = Math.Max(1, rows);
				vScroll_.LargeChange = Math.Max(1, Math.Min(pageRows, Math.Max(1, rows)));
				vScroll_.SmallChange = 1;
				vScroll_.Value = Math.Max(vScroll_.Minimum, Math.Min(topRow_, vScroll_.Maximum));
				hScroll_.Minimum = 1;
				hScroll_.Maximum = Math.Max(1, cols);
				hScroll_.LargeChange = Math.Max(1, Math.Min(pageCols, Math.Max(1, cols)));
				hScroll_.SmallChange = 1;
				hScroll_.Value = Math.Max(hScroll_.Minimum, Math.Min(leftCol_, hScroll_.Maximum));
			}
			finally
			{
				updatingScrollBars_ = false;
			}
		}

		private void OnScrollBarsMoved()
		{
			if (updatingScrollBars_)
				return;
			topRow_ = vScroll_.Value;
			leftCol_ = hScroll_.Value;
			currentCell_.PlaceEditor();
			Invalidate();
		}

		private void RequestLayout()
		{
			if (initCount_ > 0 || updateCount_ > 0)
			{
				layoutPending_ = true;
				return;
			}
			UpdateScrollBars();
			currentCell_.PlaceEditor();
			Invalidate();
		}

		/// <summary>Raised when the model's cells, sizes or shape changed.</summary>
		internal event EventHandler ModelDataChanged;

		/// <summary>The model changed: sizes, values or shape.</summary>
		internal virtual void OnModelChanged()
		{
			if (ModelDataChanged != null)
				ModelDataChanged(this, EventArgs.Empty);
			if (currentCell_.HasCurrentCell && currentCell_.RowIndex > LastRow)
			{
				if (LastRow >= 1)
					currentCell_.QuietMove(LastRow, currentCell_.ColIndex);
				else
					currentCell_.Reset();
			}
			RequestLayout();
		}

		internal void OnPropertiesChanged()
		{
			RequestLayout();
		}

		internal void InvalidateGrid()
		{
			if (updateCount_ == 0)
				Invalidate();
		}

		internal void InvalidateRow(int row)
		{
			if (row < 0 || updateCount_ > 0)
				return;
			Rectangle area = GridArea;
			foreach (Span s in VisibleRows(area))
				if (s.Index == row)
				{
					Invalidate(new Rectangle(area.Left, s.Start - 1, area.Width, s.Size + 2));
					return;
				}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			RequestLayout();
		}

		/// <summary>A form's scaling moves the scroll bars inside too: they are placed again.</summary>
		protected override void ScaleCore(float dx, float dy)
		{
			base.ScaleCore(dx, dy);
			RequestLayout();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			model_.SetDefaultFont(Font);
			RequestLayout();
		}

		public void BeginUpdate()
		{
			updateCount_++;
		}

		public void EndUpdate()
		{
			if (updateCount_ > 0 && --updateCount_ == 0)
			{
				layoutPending_ = false;
				RequestLayout();
			}
		}

		public void BeginInit()
		{
			initCount_++;
		}

		public void EndInit()
		{
			if (initCount_ > 0 && --initCount_ == 0)
			{
				layoutPending_ = false;
				RequestLayout();
			}
		}

		public override void Refresh()
		{
			UpdateScrollBars();
			base.Refresh();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			RequestLayout();
		}

		#endregion

		#region painting

		/// <summary>Whether the cell's text is drawn by the floating-text pass of this paint.</summary>
		internal bool IsFloatingText(int row, int col)
		{
			return floating_.Contains(GridModel.Key(row, col));
		}

		/// <summary>A cell's style for drawing: combined, then PrepareViewStyleInfo.</summary>
		internal GridStyleInfo GetViewStyle(int row, int col)
		{
			GridStyleInfo style = model_.GetCombinedCellStyle(row, col);
			if (PrepareViewStyleInfo != null)
				PrepareViewStyleInfo(this, new GridPrepareViewStyleInfoEventArgs(row, col, style));
			return style;
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			if (updateCount_ > 0)
				return;
			if (layoutPending_ && initCount_ == 0)
			{
				layoutPending_ = false;
				UpdateScrollBars();
			}
			// A transparent grid background shows the parent's background behind the grid.
			if (properties_.BackgroundColor.A == 0 && Parent != null)
			{
				Point o = Parent.PointToClient(PointToScreen(Point.Empty));
				System.Drawing.Drawing2D.GraphicsState state = g.Save();
				g.TranslateTransform(-o.X, -o.Y);
				PaintEventArgs pe = new PaintEventArgs(g, new Rectangle(o, ClientSize));
				InvokePaintBackground(Parent, pe);
				InvokePaint(Parent, pe);
				g.Restore(state);
			}
			else
				using (SolidBrush bg = new SolidBrush(properties_.BackgroundColor.A == 0 ? BackColor : properties_.BackgroundColor))
					g.FillRectangle(bg, ClientRectangle);
			Rectangle area = GridArea;
			List<Span> rows = VisibleRows(area);
			List<Span> cols = VisibleCols(area);
			floating_.Clear();
			Region oldClip = g.Clip;
			g.SetClip(area);
			try
			{
				foreach (Span rs in rows)
				{
					GridStyleInfo[] styles = new GridStyleInfo[cols.Count];
					for (int i = 0; i < cols.Count; i++)
						styles[i] = GetViewStyle(rs.Index, cols[i].Index);
					if (floatCellsMode_ != GridFloatCellsMode.None && rs.Index > 0)
						MarkFloatingText(rs, cols, styles);
					for (int i = 0; i < cols.Count; i++)
						PaintCell(g, rs, cols[i], styles[i]);
					if (floatCellsMode_ != GridFloatCellsMode.None && rs.Index > 0)
						PaintFloatingText(g, rs, cols, styles, area);
				}
				PaintSelection(g, rows, cols);
				PaintCurrentCellBorder(g, rows, cols);
				if (resizeLine_ >= 0)
					using (Pen p = new Pen(properties_.ResizingCellsLinesColor))
					{
						p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						if (resizingCols_)
							g.DrawLine(p, resizeLine_, area.Top, resizeLine_, area.Bottom);
						else
							g.DrawLine(p, area.Left, resizeLine_, area.Right, resizeLine_);
					}
			}
			finally
			{
				g.Clip = oldClip;
			}
			base.OnPaint(e);
		}

		private void PaintCell(Graphics g, Span rs, Span cs, GridStyleInfo style)
		{
			Rectangle bounds = new Rectangle(cs.Start, rs.Start, cs.Size, rs.Size);
			GridDrawCellEventArgs de = new GridDrawCellEventArgs(g, bounds, rs.Index, cs.Index);
			if (DrawCell != null)
				DrawCell(this, de);
			if (!de.Cancel)
			{
				GridCellRendererBase renderer = RendererFor(style);
				System.Drawing.Drawing2D.GraphicsState state = g.Save();
				g.IntersectClip(bounds);
				renderer.Draw(g, bounds, rs.Index, cs.Index, style);
				g.Restore(state);
			}
			PaintCellLines(g, bounds, rs.Index, cs.Index, style);
			if (CellDrawn != null)
				CellDrawn(this, new GridDrawCellEventArgs(g, bounds, rs.Index, cs.Index));
		}

		private void PaintCellLines(Graphics g, Rectangle b, int row, int col, GridStyleInfo style)
		{
			bool header = row == 0 || col == 0;
			Color line = header ? properties_.FixedLinesColor : properties_.GridLineColor;
			GridBordersInfo borders = style.Borders;
			DrawSide(g, borders.Right, line, b.Right - 1, b.Top, b.Right - 1, b.Bottom - 1, true);
			DrawSide(g, borders.Bottom, line, b.Left, b.Bottom - 1, b.Right - 1, b.Bottom - 1, true);
			DrawSide(g, borders.Left, line, b.Left, b.Top, b.Left, b.Bottom - 1, false);
			DrawSide(g, borders.Top, line, b.Left, b.Top, b.Right - 1, b.Top, false);
		}

		private static void DrawSide(Graphics g, GridBorder border, Color gridLine, int x1, int y1, int x2, int y2, bool gridLineWhenUnset)
		{
			if (border == null)
			{
				if (!gridLineWhenUnset)
					return;
				using (Pen p = new Pen(gridLine))
					g.DrawLine(p, x1, y1, x2, y2);
				return;
			}
			if (border.Style == GridBorderStyle.None)
				return;
			Color c = border.Color.IsEmpty ? (border.Style == GridBorderStyle.Standard ? gridLine : Color.Black) : border.Color;
			using (Pen p = new Pen(c, border.Width))
				g.DrawLine(p, x1, y1, x2, y2);
		}

		/// <summary>Left-aligned, unwrapped text longer than its cell runs on over empty cells to
		/// its right; those cells are marked so their own drawing leaves the text out.</summary>
		private void MarkFloatingText(Span rs, List<Span> cols, GridStyleInfo[] styles)
		{
			using (Graphics mg = CreateGraphics())
				for (int i = 0; i < cols.Count; i++)
				{
					GridStyleInfo s = styles[i];
					if (cols[i].Index == 0 || s.WrapText || s.HorizontalAlignment != GridHorizontalAlignment.Left)
						continue;
					string text = s.FormattedText;
					if (string.IsNullOrEmpty(text) || i + 1 >= cols.Count || !string.IsNullOrEmpty(styles[i + 1].FormattedText))
						continue;
					if (mg.MeasureString(text, s.Font.GdipFont).Width + 4 > cols[i].Size)
						floating_.Add(GridModel.Key(rs.Index, cols[i].Index));
				}
		}

		private void PaintFloatingText(Graphics g, Span rs, List<Span> cols, GridStyleInfo[] styles, Rectangle area)
		{
			for (int i = 0; i < cols.Count; i++)
			{
				if (!floating_.Contains(GridModel.Key(rs.Index, cols[i].Index)))
					continue;
				int right = cols[i].End;
				for (int j = i + 1; j < cols.Count && string.IsNullOrEmpty(styles[j].FormattedText); j++)
					right = cols[j].End;
				Rectangle bounds = new Rectangle(cols[i].Start, rs.Start, right - cols[i].Start, rs.Size);
				GridCellPainter.DrawText(g, GridCellPainter.ContentBounds(bounds, styles[i]), styles[i], styles[i].FormattedText);
			}
		}

		private void PaintSelection(Graphics g, List<Span> rows, List<Span> cols)
		{
			if (model_.Selections.Count == 0)
				return;
			GridCurrentCell cc = currentCell_;
			using (SolidBrush b = new SolidBrush(alphaBlendSelectionColor_.A == 255 ? Color.FromArgb(96, alphaBlendSelectionColor_) : alphaBlendSelectionColor_))
				foreach (Span rs in rows)
				{
					if (rs.Index == 0)
						continue;
					foreach (Span cs in cols)
					{
						if (cs.Index == 0)
							continue;
						if (!model_.Selections.IsSelected(rs.Index, cs.Index))
							continue;
						if (listBoxSelectionMode_ == SelectionMode.None && cc.HasCurrentCell && cc.RowIndex == rs.Index && cc.ColIndex == cs.Index)
							continue;
						g.FillRectangle(b, cs.Start, rs.Start, cs.Size, rs.Size);
					}
				}
		}

		private void PaintCurrentCellBorder(Graphics g, List<Span> rows, List<Span> cols)
		{
			GridCurrentCell cc = currentCell_;
			if (!cc.HasCurrentCell || (showCurrentCellBorderBehavior_ & GridShowCurrentCellBorder.HideAlways) != 0)
				return;
			bool focused = ContainsFocus;
			if (!focused && (showCurrentCellBorderBehavior_ & GridShowCurrentCellBorder.WithoutFocus) != 0)
				return;
			Rectangle b = Rectangle.Empty;
			foreach (Span rs in rows)
				if (rs.Index == cc.RowIndex)
					foreach (Span cs in cols)
						if (cs.Index == cc.ColIndex)
							b = new Rectangle(cs.Start, rs.Start, cs.Size, rs.Size);
			if (b.IsEmpty || b.Width < 3 || b.Height < 3)
				return;
			Color c = Color.Black;
			if (!focused && (showCurrentCellBorderBehavior_ & (GridShowCurrentCellBorder.GrayWhenLostFocus | GridShowCurrentCellBorder.GrayOnLostFocus)) != 0)
				c = Color.Gray;
			else if ((showCurrentCellBorderBehavior_ & GridShowCurrentCellBorder.GreenSolidWhileShowFocus) != 0)
				c = Color.Green;
			using (Pen p = new Pen(c, 2))
				g.DrawRectangle(p, b.X + 1, b.Y + 1, b.Width - 2, b.Height - 2);
		}

		#endregion

		#region mouse

		/// <summary>Which column or row boundary of the headers a point is on (-1 for none).</summary>
		private int HitResizeBoundary(Point pt, out bool cols)
		{
			cols = false;
			Rectangle area = GridArea;
			if (!area.Contains(pt))
				return -1;
			List<Span> rows = VisibleRows(area);
			List<Span> columns = VisibleCols(area);
			bool inColHeader = rows.Count > 0 && rows[0].Index == 0 && pt.Y < rows[0].End;
			bool inRowHeader = columns.Count > 0 && columns[0].Index == 0 && pt.X < columns[0].End;
			bool allowCols = (resizeColsBehavior_ & (GridResizeCellsBehavior.ResizeSingle | GridResizeCellsBehavior.ResizeAll | GridResizeCellsBehavior.OnByDragging)) != 0;
			bool allowRows = (resizeRowsBehavior_ & (GridResizeCellsBehavior.ResizeSingle | GridResizeCellsBehavior.ResizeAll | GridResizeCellsBehavior.OnByDragging)) != 0;
			if (inColHeader && allowCols)
				foreach (Span s in columns)
					if (Math.Abs(pt.X - (s.End - 1)) <= 2)
					{
						cols = true;
						return s.Index;
					}
			if (inRowHeader && allowRows)
				foreach (Span s in rows)
					if (s.Index > 0 && Math.Abs(pt.Y - (s.End - 1)) <= 2)
						return s.Index;
			return -1;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (CanFocus && !ContainsFocus)
				Focus();
			model_.ActiveView = this;
			bool cols = false;
			int boundary = e.Button == MouseButtons.Left ? HitResizeBoundary(e.Location, out cols) : -1;
			if (boundary >= 0)
			{
				if (e.Clicks >= 2 && AllowResizeToFit)
				{
					if (cols)
						model_.ColWidths.ResizeToFit(GridRangeInfo.Cols(boundary, boundary));
					else
						model_.RowHeights.ResizeToFit(GridRangeInfo.Rows(boundary, boundary));
				}
				else
				{
					resizeIndex_ = boundary;
					resizingCols_ = cols;
					resizeStart_ = cols ? e.X : e.Y;
					resizeOrigin_ = cols ? model_.ColWidths.GetSize(boundary) : model_.RowHeights.GetSize(boundary);
					resizeLine_ = resizeStart_;
					Capture = true;
				}
			}
			else
			{
				int row, col;
				if (PointToRowCol(e.Location, out row, out col))
				{
					downRow_ = row;
					downCol_ = col;
					OnCellMouseDown(new GridCellMouseEventArgs(row, col, e));
					if (e.Clicks >= 2)
						HandleDoubleClick(row, col, e);
				}
				else
				{
					downRow_ = downCol_ = -1;
				}
			}
			base.OnMouseDown(e);
		}

		private bool Selects(MouseButtons button)
		{
			return allowSelection_ != GridSelectionFlags.None && (model_.Options.SelectCellsMouseButtonsMask & button) != 0;
		}

		private void HandleCellMouseDown(int row, int col, MouseEventArgs e)
		{
			if (e.Clicks >= 2)
				return;
			bool selects = Selects(e.Button);
			bool ctrl = (ModifierKeys & Keys.Control) != 0;
			bool shift = (ModifierKeys & Keys.Shift) != 0;
			bool multiple = (allowSelection_ & GridSelectionFlags.Multiple) != 0;
			GridModelSelections sel = model_.Selections;
			if (row == 0)
			{
				if (col == 0)
				{
					if (selects && listBoxSelectionMode_ == SelectionMode.None)
					{
						sel.Clear();
						sel.Add(GridRangeInfo.Table());
					}
				}
				else if (selects && listBoxSelectionMode_ == SelectionMode.None && !SortsOn(false) && !SortsOn(true))
				{
					if (!(ctrl && multiple))
						sel.Clear();
					sel.Add(GridRangeInfo.Cols(col, col));
					anchorRow_ = 0;
					anchorCol_ = col;
					dragSelecting_ = true;
				}
				return;
			}
			bool listMode = listBoxSelectionMode_ != SelectionMode.None && allowSelection_ != GridSelectionFlags.None;
			if (selects)
			{
				if (listMode || col == 0)
					SelectRowByClick(row, ctrl, shift);
				else
				{
					if (shift && anchorRow_ >= 1 && anchorCol_ >= 1)
						sel.ChangeActiveRange(GridRangeInfo.Cells(anchorRow_, anchorCol_, row, col));
					else
					{
						if (!(ctrl && multiple))
							sel.Clear();
						sel.Add(GridRangeInfo.Cell(row, col));
						anchorRow_ = row;
						anchorCol_ = col;
					}
					dragSelecting_ = e.Button == MouseButtons.Left;
				}
			}
			int targetCol = col == 0 ? (currentCell_.ColIndex >= 1 ? currentCell_.ColIndex : (IsValidCurrentCell(row, 1) ? 1 : 0)) : col;
			if (!currentCell_.MoveTo(row, targetCol))
				return;
			if (col == 0 || e.Button != MouseButtons.Left)
				return;
			GridStyleInfo style = model_.GetCombinedCellStyle(row, col);
			Rectangle bounds = GetCellBounds(row, col);
			GridCellRendererBase renderer = RendererFor(style);
			bool actsOnClick = renderer is GridPushButtonCellRenderer || CanEditCell(row, col, style);
			if (currentCell_.ColIndex == col && currentCell_.RowIndex == row && actsOnClick
				&& renderer.OnCellClick(row, col, style, bounds, e.Location))
				return;
			if (activateCurrentCellBehavior_ == GridCellActivateAction.ClickOnCell && currentCell_.ColIndex == col)
				currentCell_.BeginEdit(true);
		}

		private void SelectRowByClick(int row, bool ctrl, bool shift)
		{
			GridModelSelections sel = model_.Selections;
			bool multiple = listBoxSelectionMode_ == SelectionMode.MultiSimple || listBoxSelectionMode_ == SelectionMode.MultiExtended
				|| (listBoxSelectionMode_ == SelectionMode.None && (allowSelection_ & GridSelectionFlags.Multiple) != 0);
			if (listBoxSelectionMode_ == SelectionMode.MultiSimple || (multiple && ctrl))
			{
				GridRangeInfo r = GridRangeInfo.Row(row);
				bool found = false;
				foreach (GridRangeInfo existing in sel.Ranges.ToArray(typeof(GridRangeInfo)))
					if (existing.Contains(r))
					{
						sel.Remove(existing);
						if (existing.Top < row)
							sel.Add(GridRangeInfo.Rows(existing.Top, row - 1));
						if (existing.Bottom > row)
							sel.Add(GridRangeInfo.Rows(row + 1, existing.Bottom));
						found = true;
					}
				if (!found)
					sel.Add(r);
				anchorRow_ = row;
			}
			else if (multiple && shift && anchorRow_ >= 1)
			{
				model_.SuspendChangeEvents();
				sel.Reset();
				model_.ResumeChangeEvents();
				sel.Add(GridRangeInfo.Rows(anchorRow_, row));
			}
			else
			{
				model_.SuspendChangeEvents();
				sel.Reset();
				model_.ResumeChangeEvents();
				sel.Add(GridRangeInfo.Row(row));
				anchorRow_ = row;
				dragSelecting_ = multiple;
			}
			anchorCol_ = 0;
		}

		private void HandleDoubleClick(int row, int col, MouseEventArgs e)
		{
			if (row == 0 && col > 0 && SortsOn(true))
				SortByColumn(col);
			OnCellDoubleClick(new GridCellClickEventArgs(row, col, e));
			if (row >= 1 && col >= 1 && e.Button == MouseButtons.Left
				&& activateCurrentCellBehavior_ != GridCellActivateAction.None
				&& currentCell_.RowIndex == row && currentCell_.ColIndex == col && !currentCell_.IsEditing)
				currentCell_.BeginEdit(true);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (resizeIndex_ >= 0)
			{
				int pos = resizingCols_ ? e.X : e.Y;
				int min = resizingCols_ ? minResizeColSize_ : 4;
				int size = Math.Max(min, resizeOrigin_ + pos - resizeStart_);
				resizeLine_ = resizeStart_ + size - resizeOrigin_;
				Invalidate();
			}
			else if (dragSelecting_ && (e.Button & MouseButtons.Left) != 0)
			{
				int row, col;
				if (PointToRowCol(e.Location, out row, out col))
				{
					if (anchorCol_ == 0 && row >= 1)
						model_.Selections.ChangeActiveRange(GridRangeInfo.Rows(anchorRow_, row));
					else if (anchorRow_ == 0 && col >= 1)
						model_.Selections.ChangeActiveRange(GridRangeInfo.Cols(anchorCol_, col));
					else if (anchorRow_ >= 1 && anchorCol_ >= 1 && row >= 1 && col >= 1)
						model_.Selections.ChangeActiveRange(GridRangeInfo.Cells(anchorRow_, anchorCol_, row, col));
				}
			}
			else if (e.Button == MouseButtons.None)
			{
				bool cols;
				int b = HitResizeBoundary(e.Location, out cols);
				Cursor = b >= 0 ? (cols ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (resizeIndex_ >= 0)
			{
				int pos = resizingCols_ ? e.X : e.Y;
				int min = resizingCols_ ? minResizeColSize_ : 4;
				int size = Math.Max(min, resizeOrigin_ + pos - resizeStart_);
				if (resizingCols_)
					model_.ColWidths[resizeIndex_] = size;
				else
					model_.RowHeights[resizeIndex_] = size;
				resizeIndex_ = -1;
				resizeLine_ = -1;
				Capture = false;
				Invalidate();
			}
			else
			{
				dragSelecting_ = false;
				int row, col;
				if (e.Clicks < 2 && PointToRowCol(e.Location, out row, out col) && row == downRow_ && col == downCol_)
				{
					if (row == 0 && col > 0 && e.Button == MouseButtons.Left && SortsOn(false))
						SortByColumn(col);
					OnCellClick(new GridCellClickEventArgs(row, col, e));
				}
			}
			base.OnMouseUp(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			int lines = -e.Delta / 120 * 3;
			if (lines == 0)
				return;
			int max = Math.Max(1, LastRow);
			int top = Math.Max(1, Math.Min(max, topRow_ + lines));
			if (top != topRow_)
			{
				topRow_ = top;
				AfterScroll();
			}
		}

		#endregion

		#region keyboard

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Enter:
				case Keys.Escape:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
					return true;
				case Keys.Tab:
					return (keyData & Keys.Control) == 0;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>Typed characters are the grid's (they open the current cell's editor), not the
		/// form's mnemonics.</summary>
		protected override bool IsInputChar(char charCode)
		{
			return true;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			RaiseCurrentCellKeyDown(e);
			if (!e.Handled)
				HandleGridKey(e);
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			RaiseCurrentCellKeyUp(e);
			base.OnKeyUp(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			RaiseCurrentCellKeyPress(e);
			GridCurrentCell cc = currentCell_;
			if (!e.Handled && !char.IsControl(e.KeyChar) && !(e.KeyChar == ' ' && SpaceActsOnCell())
				&& cc.HasCurrentCell && !cc.IsEditing && cc.IsActive)
			{
				if (cc.StartEditing(true, e.KeyChar.ToString()))
					e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		private bool SpaceActsOnCell()
		{
			if (!currentCell_.HasCurrentCell || currentCell_.IsEditing)
				return false;
			GridStyleInfo style = model_.GetCombinedCellStyle(currentCell_.RowIndex, currentCell_.ColIndex);
			GridCellRendererBase r = RendererFor(style);
			return r is GridCheckBoxCellRenderer || r is GridPushButtonCellRenderer;
		}

		private void HandleGridKey(KeyEventArgs e)
		{
			GridCurrentCell cc = currentCell_;
			bool shift = e.Shift;
			switch (e.KeyCode)
			{
				case Keys.Up: MoveByKey(-1, 0, shift); e.Handled = true; break;
				case Keys.Down: MoveByKey(1, 0, shift); e.Handled = true; break;
				case Keys.Left: MoveByKey(0, -1, shift); e.Handled = true; break;
				case Keys.Right: MoveByKey(0, 1, shift); e.Handled = true; break;
				case Keys.Tab: MoveByKey(0, shift ? -1 : 1, false); e.Handled = true; break;
				case Keys.Enter:
					if (WantEnterKey)
						MoveByKey(shift ? -1 : 1, 0, false);
					e.Handled = true;
					break;
				case Keys.PageUp: MoveByKey(-VisibleScrollRows(GridArea), 0, shift); e.Handled = true; break;
				case Keys.PageDown: MoveByKey(VisibleScrollRows(GridArea), 0, shift); e.Handled = true; break;
				case Keys.Home:
					if (cc.HasCurrentCell)
						cc.MoveTo(e.Control ? 1 : cc.RowIndex, 1);
					e.Handled = true;
					break;
				case Keys.End:
					if (cc.HasCurrentCell)
						cc.MoveTo(e.Control ? Math.Max(1, LastRow) : cc.RowIndex, Math.Max(1, model_.ColCount));
					e.Handled = true;
					break;
				case Keys.F2:
					cc.BeginEdit(true);
					e.Handled = true;
					break;
				case Keys.Space:
					if (cc.HasCurrentCell && !cc.IsEditing)
					{
						GridStyleInfo style = model_.GetCombinedCellStyle(cc.RowIndex, cc.ColIndex);
						if (CanEditCell(cc.RowIndex, cc.ColIndex, style) || RendererFor(style) is GridPushButtonCellRenderer)
							if (RendererFor(style).OnCellKey(cc.RowIndex, cc.ColIndex, style, Keys.Space))
								e.Handled = true;
					}
					break;
				case Keys.Delete:
					if (DeleteSelectedRows())
						e.Handled = true;
					else if (IsPlainGrid)
					{
						model_.Clear(true);
						e.Handled = true;
					}
					break;
				case Keys.C:
					if (e.Control)
					{
						model_.CutPaste.Copy();
						e.Handled = true;
					}
					break;
				case Keys.X:
					if (e.Control && IsPlainGrid)
					{
						model_.CutPaste.Cut();
						e.Handled = true;
					}
					break;
				case Keys.V:
					if (e.Control && IsPlainGrid)
					{
						model_.CutPaste.Paste();
						e.Handled = true;
					}
					break;
			}
		}

		private void MoveByKey(int dRow, int dCol, bool extend)
		{
			GridCurrentCell cc = currentCell_;
			if (!cc.HasCurrentCell)
			{
				if (LastRow >= 1)
					cc.MoveTo(1, model_.ColCount >= 1 ? 1 : 0);
				return;
			}
			int row = Math.Max(1, Math.Min(LastRow, cc.RowIndex + dRow));
			int col = cc.ColIndex + dCol;
			if (col < 1)
				col = cc.ColIndex == 0 ? 0 : 1;
			col = Math.Min(model_.ColCount, col);
			int fromRow = cc.RowIndex, fromCol = cc.ColIndex;
			if (!cc.MoveTo(row, col))
				return;
			GridModelSelections sel = model_.Selections;
			if (allowSelection_ == GridSelectionFlags.None)
				return;
			if (listBoxSelectionMode_ != SelectionMode.None)
			{
				if (extend && listBoxSelectionMode_ == SelectionMode.MultiExtended && anchorRow_ >= 1)
					sel.ChangeActiveRange(GridRangeInfo.Rows(anchorRow_, row));
				else
				{
					model_.SuspendChangeEvents();
					sel.Reset();
					model_.ResumeChangeEvents();
					sel.Add(GridRangeInfo.Row(row));
					anchorRow_ = row;
				}
			}
			else if (extend)
			{
				if (anchorRow_ < 1 || anchorCol_ < 1)
				{
					anchorRow_ = fromRow;
					anchorCol_ = fromCol;
				}
				sel.ChangeActiveRange(GridRangeInfo.Cells(anchorRow_, Math.Max(1, anchorCol_), row, Math.Max(1, col)));
			}
			else if (sel.Count > 0)
			{
				sel.Clear();
				anchorRow_ = row;
				anchorCol_ = col;
			}
			else
			{
				anchorRow_ = row;
				anchorCol_ = col;
			}
		}

		/// <summary>Keys in an open editor: the current-cell key event first; then Escape drops
		/// the edit, Enter and Tab (and Up and Down in one-line editors) store it and move.</summary>
		internal void OnEditorKeyDown(KeyEventArgs e)
		{
			RaiseCurrentCellKeyDown(e);
			if (e.Handled)
				return;
			GridCurrentCell cc = currentCell_;
			if (!cc.IsEditing)
				return;
			Control editor = cc.Renderer == null ? null : cc.Renderer.Control;
			TextBox tb = editor as TextBox;
			ComboBox combo = editor as ComboBox;
			bool dropped = combo != null && combo.DroppedDown;
			switch (e.KeyCode)
			{
				case Keys.Escape:
					if (dropped)
						return;
					cc.CancelEdit();
					e.Handled = true;
					e.SuppressKeyPress = true;
					break;
				case Keys.Enter:
					if (tb != null && tb.AcceptsReturn && !e.Control)
						return;
					if (dropped)
						return;
					if (cc.EndEdit() && WantEnterKey)
						MoveByKey(e.Shift ? -1 : 1, 0, false);
					e.Handled = true;
					e.SuppressKeyPress = true;
					break;
				case Keys.Tab:
					if (cc.EndEdit())
						MoveByKey(0, e.Shift ? -1 : 1, false);
					e.Handled = true;
					e.SuppressKeyPress = true;
					break;
				case Keys.Up:
				case Keys.Down:
					if (dropped || (tb != null && tb.Multiline) || combo != null || editor is DateTimePicker)
						return;
					if (cc.EndEdit())
						MoveByKey(e.KeyCode == Keys.Up ? -1 : 1, 0, false);
					e.Handled = true;
					break;
			}
		}

		internal void OnEditorKeyPress(KeyPressEventArgs e)
		{
			RaiseCurrentCellKeyPress(e);
		}

		/// <summary>Ctrl+V in an editor: ClipboardPaste first; true when a handler pasted.</summary>
		internal bool OnEditorPaste()
		{
			GridCutPasteEventArgs e = new GridCutPasteEventArgs();
			model_.RaiseClipboardPaste(e);
			return e.Handled;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			model_.ActiveView = this;
			// focus given to the grid while its current cell is edited goes on to the editor
			if (currentCell_.IsEditing)
				currentCell_.Renderer.FocusEditor();
			Invalidate();
		}

		/// <summary>Focuses the grid, and again once its window is active (a message box just
		/// closed: Mono's activation of a main window then gives the focus to its active document
		/// window instead of back to the control that had it).</summary>
		internal void FocusOnceActive()
		{
			Focus();
			Form form = FindForm();
			if (form != null && form.IsMdiContainer && Form.ActiveForm != form)
				Application.AddMessageFilter(new RefocusOnActivate(this, form.Handle));
		}

		private sealed class RefocusOnActivate : IMessageFilter
		{
			private readonly GridControlBase grid_;
			private readonly IntPtr form_;
			private readonly int until_ = Environment.TickCount + 3000;

			internal RefocusOnActivate(GridControlBase grid, IntPtr form)
			{
				grid_ = grid;
				form_ = form;
			}

			public bool PreFilterMessage(ref Message m)
			{
				bool activated = m.Msg == 0x0006 && m.HWnd == form_ && m.WParam != IntPtr.Zero; // WM_ACTIVATE
				if (activated || Environment.TickCount > until_)
					Application.RemoveMessageFilter(this);
				if (activated && !grid_.IsDisposed)
					grid_.BeginInvoke((MethodInvoker)delegate { if (!grid_.IsDisposed) grid_.Focus(); });
				return false;
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		protected override void OnEnter(EventArgs e)
		{
			model_.ActiveView = this;
			base.OnEnter(e);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && model_ != null)
			{
				foreach (GridCellModelBase cm in model_.CellModels.All)
					cm.ForgetRenderer(this);
				model_.DetachView(this);
			}
			base.Dispose(disposing);
		}
	}
}
