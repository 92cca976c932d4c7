// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: the settings the grids are configured with. Where the callers'
// designer code writes a setting as a number (a cast), the member it stands for has that value.
using System;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>The line of one side of a cell. Standard is a thin line; a cast 6 is Solid.</summary>
	public enum GridBorderStyle
	{
		None = 0,
		Standard = 1,
		Solid = 6
	}

	/// <summary>How wide a border line is drawn.</summary>
	public enum GridBorderWeight
	{
		Thin = 0,
		Thick = 2
	}

	public enum GridVerticalAlignment
	{
		Top,
		Middle,
		Bottom
	}

	public enum GridHorizontalAlignment
	{
		Left,
		Center,
		Right
	}

	/// <summary>
	/// What the user may select. Row selects whole rows; Multiple allows several ranges; AlphaBlend
	/// paints the selection as a translucent layer. Any value other than None also lets a grid that
	/// is not in list-box mode select cells, columns and the table.
	/// </summary>
	[Flags]
	public enum GridSelectionFlags
	{
		None = 0,
		Row = 1,
		Multiple = 2,
		AlphaBlend = 4
	}

	/// <summary>How column widths and row heights may be changed with the mouse: the headers'
	/// boundaries are dragged (ResizeSingle, ResizeAll, OnByDragging) or double-clicked to fit the
	/// text (OnDoubleClick, OnDoubleClickHitResize). The designer's cast 49 is
	/// ResizeSingle | InsideGrid | OutlineHeaders.</summary>
	[Flags]
	public enum GridResizeCellsBehavior
	{
		ResizeSingle = 1,
		ResizeAll = 2,
		OutlineBounds = 4,
		IgnoreHeaders = 8,
		InsideGrid = 16,
		OutlineHeaders = 32,
		AllowDragOutside = 64,
		OnByDragging = 128,
		OnDoubleClick = 256,
		OnDoubleClickHitResize = 512
	}

	/// <summary>How a click on a column header sorts a bound grid.</summary>
	public enum GridSortBehavior
	{
		None,
		NoSort,
		SingleClick,
		DoubleClick,
		ExactSingle
	}

	/// <summary>Flat cells or raised (3D) ones, the look of header buttons.</summary>
	public enum GridCellAppearance
	{
		Flat,
		Raised
	}

	/// <summary>When the frame around the current cell shows; the designer's cast 1 is
	/// GrayWhenLostFocus.</summary>
	[Flags]
	public enum GridShowCurrentCellBorder
	{
		AlwaysVisible = 0,
		GrayWhenLostFocus = 1,
		HideAlways = 2,
		WithoutFocus = 4,
		GrayOnLostFocus = 8,
		ShowWhileEditing = 16,
		ResizeOnEditing = 32,
		GreenSolidWhileShowFocus = 64
	}

	/// <summary>What opens a cell's editor besides typing: nothing, a click, or a double-click
	/// (the designer's cast 2).</summary>
	public enum GridCellActivateAction
	{
		None = 0,
		ClickOnCell = 1,
		DblClickOnCell = 2
	}

	public enum GridScrollbarMode
	{
		Automatic,
		Disabled,
		Enabled
	}

	/// <summary>Exclusive combo boxes accept only their list's entries; the others also take
	/// typed text.</summary>
	public enum GridDropDownStyle
	{
		Editable,
		Exclusive,
		Resizable
	}

	public enum GridBackgroundImageMode
	{
		Normal,
		Stretch
	}

	/// <summary>Mouse controllers of a grid; the designer's cast 80 is ResizeCells |
	/// ExcelLikeSelectionFrame.</summary>
	[Flags]
	public enum GridControllerOptions
	{
		ResizeCells = 16,
		ExcelLikeSelectionFrame = 64
	}

	/// <summary>Extras of GridCurrentCell.MoveTo: focus the grid, or scroll the cell to the
	/// top-left corner.</summary>
	[Flags]
	public enum GridSetCurrentCellOptions
	{
		None = 0,
		SetFocus = 1,
		MakeTopLeft = 2
	}

	/// <summary>Whether text too wide for its cell may float over empty neighbours.</summary>
	public enum GridFloatCellsMode
	{
		None,
		BeforeDisplayCalculation
	}

	/// <summary>What a GridRangeInfo covers.</summary>
	internal enum GridRangeInfoType
	{
		Empty,
		Cells,
		Rows,
		Cols,
		Table
	}
}
