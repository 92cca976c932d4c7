// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: the unbound grid, whose model holds the cells themselves
// (the spreadsheet's sheet), and the text box that shows and edits the current cell of the grids
// wired to it (a formula bar).
using System;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Styles;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>A grid whose model holds its cells; headers show column letters and row
	/// numbers.</summary>
	public class GridControl : GridControlBase
	{
		public GridControl()
		{
		}

		/// <summary>The number of rows (below the header row).</summary>
		public int RowCount
		{
			get { return Model.RowCount; }
			set { Model.RowCount = value; }
		}

		/// <summary>The number of columns (right of the header column).</summary>
		public int ColCount
		{
			get { return Model.ColCount; }
			set { Model.ColCount = value; }
		}
	}

	/// <summary>
	/// A text box that shows the current cell's value (a formula as entered) of the grid last
	/// active among those wired to it. Enter stores what was typed in that cell (one undo step)
	/// and returns to the grid; Escape puts the cell's value back.
	/// </summary>
	public class GridAwareTextBox : TextBox
	{
		private readonly System.Collections.Generic.List<GridControlBase> grids_ = new System.Collections.Generic.List<GridControlBase>();
		private GridControlBase active_;
		private Color disabledBackColor_ = SystemColors.Control;
		private Color enabledBackColor_ = SystemColors.Window;
		private bool filling_;
		private bool dirty_;

		public GridAwareTextBox()
		{
		}

		public Color DisabledBackColor
		{
			get { return disabledBackColor_; }
			set { disabledBackColor_ = value; UpdateLook(); }
		}

		public Color EnabledBackColor
		{
			get { return enabledBackColor_; }
			set { enabledBackColor_ = value; UpdateLook(); }
		}

		/// <summary>Follows the grid's current cell from now on.</summary>
		public void WireGrid(GridControlBase grid)
		{
			if (grid == null || grids_.Contains(grid))
				return;
			grids_.Add(grid);
			grid.CurrentCellMoved += OnGridCurrentCellMoved;
			grid.CurrentCellEditingComplete += OnGridChanged;
			grid.Enter += OnGridEnter;
			grid.ModelDataChanged += OnGridChanged;
			active_ = grid;
			ShowCell();
		}

		/// <summary>Stops following the grid.</summary>
		public void UnwireGrid(GridControlBase grid)
		{
			if (grid == null || !grids_.Remove(grid))
				return;
			grid.CurrentCellMoved -= OnGridCurrentCellMoved;
			grid.CurrentCellEditingComplete -= OnGridChanged;
			grid.Enter -= OnGridEnter;
			grid.ModelDataChanged -= OnGridChanged;
			if (active_ == grid)
				active_ = grids_.Count > 0 ? grids_[0] : null;
			ShowCell();
		}

		private void OnGridEnter(object sender, EventArgs e)
		{
			active_ = (GridControlBase)sender;
			ShowCell();
		}

		private void OnGridCurrentCellMoved(object sender, GridCurrentCellMovedEventArgs e)
		{
			active_ = (GridControlBase)sender;
			ShowCell();
		}

		private void OnGridChanged(object sender, EventArgs e)
		{
			if (sender == active_ && !Focused)
				ShowCell();
		}

		/// <summary>Shows the active grid's current cell.</summary>
		private void ShowCell()
		{
			filling_ = true;
			try
			{
				GridCurrentCell cc = active_ == null ? null : active_.CurrentCell;
				if (cc == null || !cc.HasCurrentCell || cc.RowIndex < 1 || cc.ColIndex < 1)
				{
					Text = string.Empty;
					ReadOnly = true;
				}
				else
				{
					GridStyleInfo style = active_.Model.GetCombinedCellStyle(cc.RowIndex, cc.ColIndex);
					Text = style.Text;
					ReadOnly = !active_.CanEditCell(cc.RowIndex, cc.ColIndex, style);
				}
				dirty_ = false;
			}
			finally
			{
				filling_ = false;
			}
			UpdateLook();
		}

		private void UpdateLook()
		{
			BackColor = ReadOnly || !Enabled ? disabledBackColor_ : enabledBackColor_;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (!filling_)
				dirty_ = true;
			base.OnTextChanged(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			if ((keyData & Keys.KeyCode) == Keys.Enter || (keyData & Keys.KeyCode) == Keys.Escape)
				return true;
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && !e.Shift)
			{
				Store();
				if (active_ != null)
					active_.Focus();
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
			else if (e.KeyCode == Keys.Escape)
			{
				ShowCell();
				if (active_ != null)
					active_.Focus();
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
			base.OnKeyDown(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			Store();
			base.OnLeave(e);
		}

		/// <summary>Stores the typed text in the current cell.</summary>
		private void Store()
		{
			if (!dirty_ || ReadOnly || active_ == null)
				return;
			GridCurrentCell cc = active_.CurrentCell;
			if (!cc.HasCurrentCell || cc.RowIndex < 1 || cc.ColIndex < 1)
				return;
			if (cc.IsEditing)
				cc.CancelEdit();
			dirty_ = false;
			GridStyleInfo delta = new GridStyleInfo();
			delta.CellValue = Text;
			active_.Model.ChangeCells(GridRangeInfo.Cell(cc.RowIndex, cc.ColIndex), delta, StyleModifyType.Override);
		}
	}
}
