// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: ranges of cells (a cell block, whole rows, whole columns, the
// table), lists of ranges, and the selection a grid model keeps.
using System;
using System.Collections;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>
	/// An immutable range of cells. Rows and columns are numbered as the grid numbers them: row 0
	/// is the column-header row and column 0 the row-header column. For whole rows Left and Right
	/// are 0; for whole columns Top and Bottom are 0; for the table all four are 0.
	/// </summary>
	[Serializable]
	public sealed class GridRangeInfo
	{
		private readonly GridRangeInfoType type_;
		private readonly int top_;
		private readonly int left_;
		private readonly int bottom_;
		private readonly int right_;

		private static readonly GridRangeInfo empty_ = new GridRangeInfo(GridRangeInfoType.Empty, 0, 0, 0, 0);

		private GridRangeInfo(GridRangeInfoType type, int top, int left, int bottom, int right)
		{
			type_ = type;
			top_ = Math.Min(top, bottom);
			bottom_ = Math.Max(top, bottom);
			left_ = Math.Min(left, right);
			right_ = Math.Max(left, right);
		}

		internal static GridRangeInfo Empty { get { return empty_; } }

		public static GridRangeInfo Cell(int row, int col)
		{
			return new GridRangeInfo(GridRangeInfoType.Cells, row, col, row, col);
		}

		public static GridRangeInfo Cells(int top, int left, int bottom, int right)
		{
			return new GridRangeInfo(GridRangeInfoType.Cells, top, left, bottom, right);
		}

		public static GridRangeInfo Row(int row)
		{
			return new GridRangeInfo(GridRangeInfoType.Rows, row, 0, row, 0);
		}

		public static GridRangeInfo Rows(int top, int bottom)
		{
			return new GridRangeInfo(GridRangeInfoType.Rows, top, 0, bottom, 0);
		}

		internal static GridRangeInfo Cols(int left, int right)
		{
			return new GridRangeInfo(GridRangeInfoType.Cols, 0, left, 0, right);
		}

		public static GridRangeInfo Table()
		{
			return new GridRangeInfo(GridRangeInfoType.Table, 0, 0, 0, 0);
		}

		internal GridRangeInfoType RangeType { get { return type_; } }

		public bool IsEmpty { get { return type_ == GridRangeInfoType.Empty; } }

		public int Top { get { return top_; } }

		public int Bottom { get { return bottom_; } }

		public int Left { get { return left_; } }

		public int Right { get { return right_; } }

		internal bool IsRows { get { return type_ == GridRangeInfoType.Rows; } }

		internal bool IsCols { get { return type_ == GridRangeInfoType.Cols; } }

		internal bool IsTable { get { return type_ == GridRangeInfoType.Table; } }

		/// <summary>The block of cells this range covers in a grid of the given size (whole rows
		/// and columns run from 1 to the last row or column); Empty when it covers none.</summary>
		internal GridRangeInfo ExpandRange(int rowCount, int colCount)
		{
			switch (type_)
			{
				case GridRangeInfoType.Empty:
					return this;
				case GridRangeInfoType.Rows:
					return colCount < 1 ? Empty : Cells(top_, 1, bottom_, colCount);
				case GridRangeInfoType.Cols:
					return rowCount < 1 ? Empty : Cells(1, left_, rowCount, right_);
				case GridRangeInfoType.Table:
					return rowCount < 1 || colCount < 1 ? Empty : Cells(1, 1, rowCount, colCount);
				default:
					return this;
			}
		}

		internal bool Contains(int row, int col)
		{
			switch (type_)
			{
				case GridRangeInfoType.Empty:
					return false;
				case GridRangeInfoType.Table:
					return true;
				case GridRangeInfoType.Rows:
					return row >= top_ && row <= bottom_;
				case GridRangeInfoType.Cols:
					return col >= left_ && col <= right_;
				default:
					return row >= top_ && row <= bottom_ && col >= left_ && col <= right_;
			}
		}

		/// <summary>True when every cell of the other range lies in this one.</summary>
		internal bool Contains(GridRangeInfo other)
		{
			if (other == null || other.IsEmpty || IsEmpty)
				return false;
			if (IsTable)
				return true;
			switch (other.type_)
			{
				case GridRangeInfoType.Table:
					return false;
				case GridRangeInfoType.Rows:
					return IsRows && other.top_ >= top_ && other.bottom_ <= bottom_;
				case GridRangeInfoType.Cols:
					return IsCols && other.left_ >= left_ && other.right_ <= right_;
				default:
					return Contains(other.top_, other.left_) && Contains(other.bottom_, other.right_);
			}
		}

		public override bool Equals(object obj)
		{
			GridRangeInfo other = obj as GridRangeInfo;
			return other != null && other.type_ == type_ && other.top_ == top_ && other.left_ == left_
				&& other.bottom_ == bottom_ && other.right_ == right_;
		}

		public override int GetHashCode()
		{
			return ((int)type_ * 31 + top_) * 31 + left_ ^ (bottom_ << 16) ^ right_;
		}

		public override string ToString()
		{
			switch (type_)
			{
				case GridRangeInfoType.Empty: return "Empty";
				case GridRangeInfoType.Table: return "T";
				case GridRangeInfoType.Rows: return "R" + top_ + (bottom_ != top_ ? ":R" + bottom_ : "");
				case GridRangeInfoType.Cols: return "C" + left_ + (right_ != left_ ? ":C" + right_ : "");
				default: return "R" + top_ + "C" + left_ + (bottom_ != top_ || right_ != left_ ? ":R" + bottom_ + "C" + right_ : "");
			}
		}
	}

	/// <summary>
	/// A list of ranges (an ArrayList of GridRangeInfo). The active range is the one added last.
	/// </summary>
	[Serializable]
	public class GridRangeInfoList : ArrayList
	{
		public GridRangeInfoList()
		{
		}

		public new GridRangeInfo this[int index]
		{
			get { return (GridRangeInfo)base[index]; }
			set { base[index] = value; }
		}

		public int Add(GridRangeInfo range)
		{
			return base.Add(range);
		}

		/// <summary>The range added last, or an empty range when the list is empty.</summary>
		public GridRangeInfo ActiveRange
		{
			get { return Count == 0 ? GridRangeInfo.Empty : this[Count - 1]; }
		}

		/// <summary>The ranges of this list that contain every cell of the given range.</summary>
		public GridRangeInfoList GetRangesContaining(GridRangeInfo range)
		{
			GridRangeInfoList result = new GridRangeInfoList();
			foreach (GridRangeInfo r in this)
				if (r.Contains(range))
					result.Add(r);
			return result;
		}

		internal bool AnyContains(int row, int col)
		{
			foreach (GridRangeInfo r in this)
				if (r.Contains(row, col))
					return true;
			return false;
		}
	}

	/// <summary>
	/// The selected ranges of a grid model. Every change raises the model's SelectionChanged with
	/// the range that changed (an empty range when the selection was cleared).
	/// </summary>
	public class GridModelSelections
	{
		private readonly GridModel model_;
		private readonly GridRangeInfoList ranges_ = new GridRangeInfoList();

		internal GridModelSelections(GridModel model)
		{
			model_ = model;
		}

		/// <summary>The selected ranges, the last one added being the active range. Callers
		/// should change the selection through this object, not the list.</summary>
		public GridRangeInfoList Ranges { get { return ranges_; } }

		public int Count { get { return ranges_.Count; } }

		public void Add(GridRangeInfo range)
		{
			if (range == null || range.IsEmpty)
				return;
			ranges_.Add(range);
			model_.RaiseSelectionChanged(range);
		}

		/// <summary>Removes every selected range.</summary>
		public void Clear()
		{
			if (ranges_.Count == 0)
				return;
			ranges_.Clear();
			model_.RaiseSelectionChanged(GridRangeInfo.Empty);
		}

		/// <summary>Replaces the active (last) range, as a drag with the mouse does.</summary>
		internal void ChangeActiveRange(GridRangeInfo range)
		{
			if (ranges_.Count == 0)
			{
				Add(range);
				return;
			}
			if (ranges_.ActiveRange.Equals(range))
				return;
			ranges_[ranges_.Count - 1] = range;
			model_.RaiseSelectionChanged(range);
		}

		internal void Remove(GridRangeInfo range)
		{
			int i = ranges_.IndexOf(range);
			if (i < 0)
				return;
			ranges_.RemoveAt(i);
			model_.RaiseSelectionChanged(range);
		}

		/// <summary>Quietly drops every range (the rows behind them went away).</summary>
		internal void Reset()
		{
			ranges_.Clear();
		}

		internal bool IsSelected(int row, int col)
		{
			return ranges_.AnyContains(row, col);
		}

		/// <summary>
		/// The selected ranges. With considerCurrentCell, a selection that is empty gives the
		/// current cell instead.
		/// </summary>
		public void GetSelectedRanges(out GridRangeInfoList ranges, bool considerCurrentCell)
		{
			ranges = new GridRangeInfoList();
			foreach (GridRangeInfo r in ranges_)
				ranges.Add(r);
			if (ranges.Count == 0 && considerCurrentCell)
			{
				GridCurrentCell cc = model_.CurrentCellOfActiveView;
				if (cc != null && cc.HasCurrentCell)
					ranges.Add(GridRangeInfo.Cell(cc.RowIndex, cc.ColIndex));
			}
		}

		/// <summary>
		/// The selected rows as whole-row ranges, top to bottom, each row once. With rangeRowsOnly
		/// only selections of whole rows (or the table) count; otherwise the rows touched by any
		/// selected range. With considerCurrentCell, an empty result gives the current cell's row.
		/// </summary>
		public GridRangeInfoList GetSelectedRows(bool rangeRowsOnly, bool considerCurrentCell)
		{
			int rowCount = model_.RowCount;
			bool[] rows = new bool[rowCount + 1];
			bool any = false;
			foreach (GridRangeInfo r in ranges_)
			{
				if (rangeRowsOnly && !r.IsRows && !r.IsTable)
					continue;
				int top, bottom;
				if (r.IsTable || r.IsCols)
				{
					top = 1;
					bottom = rowCount;
				}
				else
				{
					top = r.Top;
					bottom = r.Bottom;
				}
				for (int i = Math.Max(0, top); i <= Math.Min(rowCount, bottom); i++)
				{
					rows[i] = true;
					any = true;
				}
			}
			if (!any && considerCurrentCell)
			{
				GridCurrentCell cc = model_.CurrentCellOfActiveView;
				if (cc != null && cc.HasCurrentCell && cc.RowIndex >= 0 && cc.RowIndex <= rowCount)
					rows[cc.RowIndex] = true;
			}
			GridRangeInfoList result = new GridRangeInfoList();
			int start = -1;
			for (int i = 0; i <= rowCount + 1; i++)
			{
				bool on = i <= rowCount && rows[i];
				if (on && start < 0)
					start = i;
				else if (!on && start >= 0)
				{
					result.Add(GridRangeInfo.Rows(start, i - 1));
					start = -1;
				}
			}
			return result;
		}
	}
}
