// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: the events the grids and their models raise, with the
// arguments the handlers read and set.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	public delegate void GridCellClickEventHandler(object sender, GridCellClickEventArgs e);
	public delegate void GridCellButtonClickedEventHandler(object sender, GridCellButtonClickedEventArgs e);
	public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);
	public delegate void GridRowColSizeEventHandler(object sender, GridRowColSizeEventArgs e);
	public delegate void GridCurrentCellActivatingEventHandler(object sender, GridCurrentCellActivatingEventArgs e);
	public delegate void GridCurrentCellMovedEventHandler(object sender, GridCurrentCellMovedEventArgs e);
	public delegate void GridCellTextEventHandler(object sender, GridCellTextEventArgs e);
	public delegate void GridRowEventHandler(object sender, GridRowEventArgs e);
	public delegate void GridRowRangeEventHandler(object sender, GridRowRangeEventArgs e);
	public delegate void GridDrawCellEventHandler(object sender, GridDrawCellEventArgs e);
	public delegate void GridPrepareViewStyleInfoEventHandler(object sender, GridPrepareViewStyleInfoEventArgs e);
	public delegate void GridQueryCellInfoEventHandler(object sender, GridQueryCellInfoEventArgs e);
	public delegate void GridSaveCellInfoEventHandler(object sender, GridSaveCellInfoEventArgs e);
	public delegate void GridCutPasteEventHandler(object sender, GridCutPasteEventArgs e);

	/// <summary>A click or double-click on a cell, with the mouse event behind it.</summary>
	public class GridCellClickEventArgs : CancelEventArgs
	{
		private readonly int rowIndex_;
		private readonly int colIndex_;
		private readonly MouseEventArgs mouseEventArgs_;

		public GridCellClickEventArgs(int rowIndex, int colIndex, MouseEventArgs mouseEventArgs)
		{
			rowIndex_ = rowIndex;
			colIndex_ = colIndex;
			mouseEventArgs_ = mouseEventArgs;
		}

		public int RowIndex { get { return rowIndex_; } }

		public int ColIndex { get { return colIndex_; } }

		public MouseEventArgs MouseEventArgs { get { return mouseEventArgs_; } }
	}

	/// <summary>A mouse press on a cell, before the grid acts on it; Cancel stops the grid's own
	/// handling (selection and current cell).</summary>
	public class GridCellMouseEventArgs : CancelEventArgs
	{
		private readonly int rowIndex_;
		private readonly int colIndex_;
		private readonly MouseEventArgs mouseEventArgs_;

		public GridCellMouseEventArgs(int rowIndex, int colIndex, MouseEventArgs mouseEventArgs)
		{
			rowIndex_ = rowIndex;
			colIndex_ = colIndex;
			mouseEventArgs_ = mouseEventArgs;
		}

		public int RowIndex { get { return rowIndex_; } }

		public int ColIndex { get { return colIndex_; } }

		public MouseEventArgs MouseEventArgs { get { return mouseEventArgs_; } }
	}

	/// <summary>The button of a push-button cell was clicked.</summary>
	public class GridCellButtonClickedEventArgs : EventArgs
	{
		private readonly int rowIndex_;
		private readonly int colIndex_;

		public GridCellButtonClickedEventArgs(int rowIndex, int colIndex)
		{
			rowIndex_ = rowIndex;
			colIndex_ = colIndex;
		}

		public int RowIndex { get { return rowIndex_; } }

		public int ColIndex { get { return colIndex_; } }
	}

	/// <summary>The selection changed; Range is the range added, changed or removed, and is
	/// empty when the whole selection was cleared.</summary>
	public class GridSelectionChangedEventArgs : EventArgs
	{
		private readonly GridRangeInfo range_;

		public GridSelectionChangedEventArgs(GridRangeInfo range)
		{
			range_ = range ?? GridRangeInfo.Empty;
		}

		public GridRangeInfo Range { get { return range_; } }
	}

	/// <summary>Asks for a column's width (or a row's height); a handler that sets Size and
	/// Handled decides it.</summary>
	public class GridRowColSizeEventArgs : EventArgs
	{
		private readonly int index_;
		private int size_;
		private bool handled_;

		public GridRowColSizeEventArgs(int index, int size)
		{
			index_ = index;
			size_ = size;
		}

		public int Index { get { return index_; } }

		public int Size { get { return size_; } set { size_ = value; } }

		public bool Handled { get { return handled_; } set { handled_ = value; } }
	}

	/// <summary>A cell is about to become the current cell; a handler may send it to another
	/// column (column 0, the row header, leaves no cell to edit) or cancel.</summary>
	public class GridCurrentCellActivatingEventArgs : CancelEventArgs
	{
		private int rowIndex_;
		private int colIndex_;

		public GridCurrentCellActivatingEventArgs(int rowIndex, int colIndex)
		{
			rowIndex_ = rowIndex;
			colIndex_ = colIndex;
		}

		public int RowIndex { get { return rowIndex_; } set { rowIndex_ = value; } }

		public int ColIndex { get { return colIndex_; } set { colIndex_ = value; } }
	}

	/// <summary>The current cell moved; the grid's CurrentCell tells where from and to.</summary>
	public class GridCurrentCellMovedEventArgs : EventArgs
	{
	}

	/// <summary>Asks for the text a cell shows for its value; a handler that sets Text and
	/// Handled decides it.</summary>
	public class GridCellTextEventArgs : EventArgs
	{
		private readonly GridStyleInfo style_;
		private readonly object value_;
		private string text_;
		private bool handled_;

		public GridCellTextEventArgs(string text, object value, GridStyleInfo style)
		{
			text_ = text;
			value_ = value;
			style_ = style;
		}

		public GridStyleInfo Style { get { return style_; } }

		public object Value { get { return value_; } }

		public string Text { get { return text_; } set { text_ = value; } }

		public bool Handled { get { return handled_; } set { handled_ = value; } }
	}

	/// <summary>The current row is entered, left or edited; Cancel keeps the current cell where
	/// it is (or stops the edit).</summary>
	public class GridRowEventArgs : CancelEventArgs
	{
		private readonly int rowIndex_;

		public GridRowEventArgs(int rowIndex)
		{
			rowIndex_ = rowIndex;
		}

		public int RowIndex { get { return rowIndex_; } }
	}

	/// <summary>Rows From to To (grid row numbers) are deleted or about to be.</summary>
	public class GridRowRangeEventArgs : CancelEventArgs
	{
		private readonly int from_;
		private readonly int to_;

		public GridRowRangeEventArgs(int from, int to)
		{
			from_ = from;
			to_ = to;
		}

		public int From { get { return from_; } }

		public int To { get { return to_; } }
	}

	/// <summary>A cell is drawn (DrawCell, before the grid draws it: Cancel leaves the drawing to
	/// the handler) or has been drawn (CellDrawn).</summary>
	public class GridDrawCellEventArgs : CancelEventArgs
	{
		private readonly Graphics graphics_;
		private readonly Rectangle bounds_;
		private readonly int rowIndex_;
		private readonly int colIndex_;

		public GridDrawCellEventArgs(Graphics graphics, Rectangle bounds, int rowIndex, int colIndex)
		{
			graphics_ = graphics;
			bounds_ = bounds;
			rowIndex_ = rowIndex;
			colIndex_ = colIndex;
		}

		public Graphics Graphics { get { return graphics_; } }

		public Rectangle Bounds { get { return bounds_; } }

		public int RowIndex { get { return rowIndex_; } }

		public int ColIndex { get { return colIndex_; } }
	}

	/// <summary>A cell's style just before it is drawn; changes to Style change only how the
	/// cell looks this time.</summary>
	public class GridPrepareViewStyleInfoEventArgs : EventArgs
	{
		private readonly int rowIndex_;
		private readonly int colIndex_;
		private readonly GridStyleInfo style_;

		public GridPrepareViewStyleInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style)
		{
			rowIndex_ = rowIndex;
			colIndex_ = colIndex;
			style_ = style;
		}

		public int RowIndex { get { return rowIndex_; } }

		public int ColIndex { get { return colIndex_; } }

		public GridStyleInfo Style { get { return style_; } }
	}

	/// <summary>The model asks for a cell's style; a handler may change Style (the cell's value,
	/// ReadOnly, looks).</summary>
	public class GridQueryCellInfoEventArgs : EventArgs
	{
		private readonly int rowIndex_;
		private readonly int colIndex_;
		private readonly GridStyleInfo style_;

		public GridQueryCellInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style)
		{
			rowIndex_ = rowIndex;
			colIndex_ = colIndex;
			style_ = style;
		}

		public int RowIndex { get { return rowIndex_; } }

		public int ColIndex { get { return colIndex_; } }

		public GridStyleInfo Style { get { return style_; } }
	}

	/// <summary>The model is about to store a change to a cell (Style holds the change); a
	/// handler that sets Handled stores it itself.</summary>
	public class GridSaveCellInfoEventArgs : EventArgs
	{
		private readonly int rowIndex_;
		private readonly int colIndex_;
		private readonly GridStyleInfo style_;
		private bool handled_;

		public GridSaveCellInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style)
		{
			rowIndex_ = rowIndex;
			colIndex_ = colIndex;
			style_ = style;
		}

		public int RowIndex { get { return rowIndex_; } }

		public int ColIndex { get { return colIndex_; } }

		public GridStyleInfo Style { get { return style_; } }

		public bool Handled { get { return handled_; } set { handled_ = value; } }
	}

	/// <summary>A paste is about to happen; a handler that sets Handled has pasted itself.</summary>
	public class GridCutPasteEventArgs : EventArgs
	{
		private bool handled_;

		public bool Handled { get { return handled_; } set { handled_ = value; } }
	}
}
