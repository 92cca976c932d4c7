// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: the current cell of a grid view, where the keyboard acts and
// where the editor opens. Moving it raises CurrentCellActivating (whose handler may send it to
// another column), RowLeave and RowEnter when the row changes, and CurrentCellMoved. Storing an
// edit raises CurrentCellValidating and CurrentCellAcceptedChanges (either may cancel, and the
// editor stays open) and, when the editor closes, CurrentCellEditingComplete.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	public class GridCurrentCell
	{
		private readonly GridControlBase grid_;
		private int row_ = -1;
		private int col_ = -1;
		private int moveFromRow_ = -1;
		private bool editing_;
		private bool modified_;
		private bool active_ = true;
		private bool committing_;
		private GridCellRendererBase editRenderer_;

		internal GridCurrentCell(GridControlBase grid)
		{
			grid_ = grid;
		}

		public int RowIndex { get { return row_; } }

		public int ColIndex { get { return col_; } }

		/// <summary>The row the current cell was on before its last move.</summary>
		public int MoveFromRowIndex { get { return moveFromRow_; } }

		public bool HasCurrentCell { get { return row_ >= 0 && col_ >= 0; } }

		/// <summary>Whether the cell's editor is open.</summary>
		public bool IsEditing { get { return editing_; } }

		internal bool IsActive { get { return active_; } }

		public GridRangeInfo RangeInfo
		{
			get { return HasCurrentCell ? GridRangeInfo.Cell(row_, col_) : GridRangeInfo.Empty; }
		}

		/// <summary>The renderer of the current cell's type (the one editing it while its editor
		/// is open).</summary>
		public GridCellRendererBase Renderer
		{
			get
			{
				if (editRenderer_ != null)
					return editRenderer_;
				if (!HasCurrentCell)
					return null;
				return grid_.RendererFor(grid_.Model.GetCombinedCellStyle(row_, col_));
			}
		}

		public bool GetCurrentCell(out int rowIndex, out int colIndex)
		{
			rowIndex = row_;
			colIndex = col_;
			return HasCurrentCell;
		}

		public bool MoveTo(int rowIndex, int colIndex)
		{
			return MoveTo(rowIndex, colIndex, GridSetCurrentCellOptions.None);
		}

		/// <summary>Makes another cell current (see the file's opening comment); false when the
		/// move was refused or cancelled.</summary>
		public bool MoveTo(int rowIndex, int colIndex, GridSetCurrentCellOptions options)
		{
			if (!grid_.IsValidCurrentCell(rowIndex, colIndex))
				return false;
			if (rowIndex == row_ && colIndex == col_)
			{
				active_ = true;
				Finish(options);
				return true;
			}
			if (editing_)
			{
				if (committing_)
					CancelEdit();
				else if (!EndEdit())
					return false;
			}
			GridCurrentCellActivatingEventArgs a = new GridCurrentCellActivatingEventArgs(rowIndex, colIndex);
			grid_.RaiseCurrentCellActivating(a);
			if (a.Cancel)
				return false;
			rowIndex = a.RowIndex;
			colIndex = a.ColIndex;
			if (!grid_.IsValidCurrentCell(rowIndex, colIndex))
				return false;
			if (colIndex > 0 && !grid_.Model.GetCombinedCellStyle(rowIndex, colIndex).Enabled)
				return false;
			bool rowChanges = rowIndex != row_;
			if (rowChanges && row_ >= 0)
			{
				GridRowEventArgs leave = new GridRowEventArgs(row_);
				grid_.RaiseRowLeave(leave);
				if (leave.Cancel)
					return false;
				grid_.OnCurrentRowLeaving(row_);
			}
			int oldRow = row_, oldCol = col_;
			moveFromRow_ = row_;
			row_ = rowIndex;
			col_ = colIndex;
			active_ = true;
			if (rowChanges)
			{
				grid_.OnCurrentRowChanged(row_);
				grid_.RaiseRowEnter(new GridRowEventArgs(row_));
			}
			grid_.InvalidateRow(oldRow);
			grid_.InvalidateRow(row_);
			Finish(options);
			grid_.RaiseCurrentCellMoved(new GridCurrentCellMovedEventArgs());
			return true;
		}

		private void Finish(GridSetCurrentCellOptions options)
		{
			if ((options & GridSetCurrentCellOptions.MakeTopLeft) != 0)
				grid_.ScrollToTopLeft(row_, col_);
			else
				grid_.EnsureCellVisible(row_, col_);
			if ((options & GridSetCurrentCellOptions.SetFocus) != 0)
				grid_.FocusOnceActive();
		}

		/// <summary>Puts the current cell on another row without events (the bound list moved
		/// its position).</summary>
		internal void QuietMove(int rowIndex, int colIndex)
		{
			if (editing_ && rowIndex != row_)
				CancelEdit();
			if (rowIndex != row_)
				moveFromRow_ = row_;
			int old = row_;
			row_ = rowIndex;
			col_ = colIndex;
			grid_.InvalidateRow(old);
			grid_.InvalidateRow(row_);
		}

		/// <summary>Forgets the current cell (the model was replaced).</summary>
		internal void Reset()
		{
			if (editing_)
				CancelEdit();
			row_ = col_ = moveFromRow_ = -1;
			editRenderer_ = null;
		}

		public bool MoveDown()
		{
			return MoveBy(1, 0);
		}

		public bool MoveRight()
		{
			return MoveBy(0, 1);
		}

		internal bool MoveBy(int dRow, int dCol)
		{
			if (!HasCurrentCell)
				return MoveTo(Math.Max(1, grid_.FirstDataRow), Math.Max(1, grid_.FirstDataCol));
			int r = row_ + dRow, c = col_ + dCol;
			if (r < 1 || c < (grid_.Properties.RowHeaders ? 1 : 1) || r > grid_.LastRow || c > grid_.Model.ColCount)
				return false;
			return MoveTo(r, c, GridSetCurrentCellOptions.None);
		}

		public void BeginEdit()
		{
			BeginEdit(true);
		}

		/// <summary>Opens the editor on the current cell, unless the cell cannot be edited or a
		/// CurrentCellStartEditing or RowEditing handler cancels.</summary>
		public void BeginEdit(bool focusCellControl)
		{
			StartEditing(focusCellControl, null);
		}

		/// <summary>Opens the editor starting with the given text (a key typed into the
		/// cell); dropDown opens it for its drop-down, which asks no CurrentCellStartEditing.</summary>
		internal bool StartEditing(bool focus, string initialText, bool dropDown = false)
		{
			if (!HasCurrentCell || editing_ || !active_)
				return editing_;
			int row = row_, col = col_;
			GridStyleInfo style = grid_.Model.GetCombinedCellStyle(row, col);
			GridCellRendererBase renderer = grid_.RendererFor(style);
			if (renderer == null || !renderer.CanEdit(style) || !grid_.CanEditCell(row, col, style))
				return false;
			CancelEventArgs start = new CancelEventArgs();
			if (!dropDown)
				grid_.RaiseCurrentCellStartEditing(start);
			if (start.Cancel)
				return false;
			GridRowEventArgs rowEditing = new GridRowEventArgs(row);
			grid_.RaiseRowEditing(rowEditing);
			if (rowEditing.Cancel || !active_ || row != row_ || col != col_)
				return false;
			grid_.EnsureCellVisible(row, col);
			Rectangle bounds = grid_.GetCellBounds(row, col);
			editRenderer_ = renderer;
			editing_ = true;
			modified_ = false;
			renderer.StartEdit(row, col, style, bounds, initialText);
			if (initialText != null)
				modified_ = true;
			if (focus)
				renderer.FocusEditor();
			grid_.InvalidateRow(row);
			return true;
		}

		internal void SetModified()
		{
			if (editing_)
				modified_ = true;
		}

		/// <summary>
		/// Stores the editor's change in the cell: CurrentCellValidating, the store,
		/// CurrentCellAcceptedChanges (a cancel takes the change back). The editor stays open.
		/// </summary>
		public bool ConfirmChanges()
		{
			if (!editing_ || !modified_)
				return true;
			if (committing_)
				return false;
			committing_ = true;
			try
			{
				CancelEventArgs validating = new CancelEventArgs();
				grid_.RaiseCurrentCellValidating(validating);
				if (!editing_ || validating.Cancel)
					return false;
				return StoreValue(editRenderer_.GetEditedValue());
			}
			finally
			{
				committing_ = false;
			}
		}

		/// <summary>Stores a value in the current cell as an edit would (a check box click).</summary>
		internal bool CommitValue(object value)
		{
			if (!HasCurrentCell || committing_)
				return false;
			committing_ = true;
			try
			{
				CancelEventArgs validating = new CancelEventArgs();
				grid_.RaiseCurrentCellValidating(validating);
				if (validating.Cancel)
					return false;
				bool ok = StoreValue(value);
				if (ok)
					grid_.RaiseCurrentCellEditingComplete();
				return ok;
			}
			finally
			{
				committing_ = false;
			}
		}

		private bool StoreValue(object value)
		{
			int row = row_, col = col_;
			object undo = grid_.StoreCurrentCellValue(row, col, value);
			CancelEventArgs accepted = new CancelEventArgs();
			grid_.RaiseCurrentCellAcceptedChanges(accepted);
			if (accepted.Cancel)
			{
				grid_.RevertCurrentCellValue(row, col, undo);
				return false;
			}
			modified_ = false;
			return true;
		}

		/// <summary>Stores the editor's change and closes the editor; false (the editor staying
		/// open) when the change was refused.</summary>
		public bool EndEdit()
		{
			if (!editing_)
				return true;
			if (!ConfirmChanges())
				return false;
			if (!editing_)
				return true;
			StopEditing();
			grid_.RaiseCurrentCellEditingComplete();
			return true;
		}

		/// <summary>Closes the editor, dropping its change.</summary>
		public void CancelEdit()
		{
			if (editing_)
				StopEditing();
		}

		/// <summary>Closes the editor (dropping or storing its change) and leaves the cell
		/// inactive: typing no longer opens the editor until the cell is clicked or moved to.</summary>
		public void Deactivate(bool discardChanges)
		{
			if (editing_)
			{
				if (discardChanges)
					CancelEdit();
				else
					EndEdit();
			}
			active_ = false;
		}

		private void StopEditing()
		{
			GridCellRendererBase r = editRenderer_;
			int row = row_;
			editing_ = false;
			modified_ = false;
			editRenderer_ = null;
			if (r != null)
				r.HideEditor();
			grid_.InvalidateRow(row);
		}

		/// <summary>Moves the open editor with its cell.</summary>
		internal void PlaceEditor()
		{
			if (!editing_ || editRenderer_ == null)
				return;
			Rectangle bounds = grid_.GetCellBounds(row_, col_);
			if (bounds.IsEmpty)
				bounds = new Rectangle(-2000, -2000, 50, 20);
			editRenderer_.PlaceEditor(bounds);
		}
	}
}
