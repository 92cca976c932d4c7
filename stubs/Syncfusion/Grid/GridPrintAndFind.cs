// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: printing a grid (its used cells, page after page, headers
// repeated) and the find and replace dialog that searches a grid's cells.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Syncfusion.Styles;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>
	/// Prints the cells of a grid that hold something (for a bound grid, all its rows), with the
	/// header row and column as the grid shows them, as many pages across and down as they need.
	/// A document printed for real follows the print dialog's choice: only the selected block
	/// (Selection) or only some pages (SomePages); a preview document shows every page.
	/// </summary>
	public class GridPrintDocument : PrintDocument
	{
		private readonly GridControlBase grid_;
		private readonly bool printPreview_;
		private int top_, left_, bottom_, right_;
		private int pageRow_, pageCol_;
		private int pageNumber_;

		public GridPrintDocument(GridControlBase grid)
			: this(grid, false)
		{
		}

		/// <summary>printPreview marks a document made for a preview window.</summary>
		public GridPrintDocument(GridControlBase grid, bool printPreview)
		{
			grid_ = grid;
			printPreview_ = printPreview;
			DocumentName = string.IsNullOrEmpty(grid.Text) ? "Grid" : grid.Text;
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			grid_.CurrentCell.EndEdit();
			GridModel m = grid_.Model;
			top_ = 1;
			left_ = 1;
			bottom_ = 0;
			right_ = 0;
			GridRangeInfoList ranges;
			m.Selections.GetSelectedRanges(out ranges, false);
			if (!printPreview_ && PrinterSettings.PrintRange == PrintRange.Selection && ranges.Count > 0)
			{
				GridRangeInfo r = ranges.ActiveRange.ExpandRange(m.RowCount, m.ColCount);
				top_ = Math.Max(1, r.Top);
				left_ = Math.Max(1, r.Left);
				bottom_ = r.Bottom;
				right_ = r.Right;
			}
			else if (grid_ is GridDataBoundGrid)
			{
				bottom_ = m.RowCount;
				right_ = m.ColCount;
			}
			else
			{
				for (int r = 1; r <= m.RowCount; r++)
					for (int c = 1; c <= m.ColCount; c++)
					{
						GridStyleInfo stored = m.GetStoredStyle(r, c);
						if (stored != null && !string.IsNullOrEmpty(GridModel.ValueToText(stored.CellValue)))
						{
							bottom_ = Math.Max(bottom_, r);
							right_ = Math.Max(right_, c);
						}
					}
			}
			pageRow_ = top_;
			pageCol_ = left_;
			pageNumber_ = 1;
		}

		/// <summary>The last column and row that fit on the page starting at the current page
		/// position.</summary>
		private void MeasurePage(Rectangle bounds, out int lastCol, out int lastRow)
		{
			GridModel m = grid_.Model;
			int headerHeight = grid_.Properties.ColHeaders ? m.RowHeights.GetSize(0) : 0;
			int headerWidth = grid_.Properties.RowHeaders ? m.ColWidths.GetSize(0) : 0;
			int x = bounds.Left + headerWidth;
			lastCol = pageCol_;
			for (int c = pageCol_; c <= right_; c++)
			{
				int w = m.ColWidths.GetSize(c);
				if (x + w > bounds.Right && c > pageCol_)
					break;
				x += w;
				lastCol = c;
			}
			int y = bounds.Top + headerHeight;
			lastRow = pageRow_;
			for (int r = pageRow_; r <= bottom_; r++)
			{
				int h = m.RowHeights.GetSize(r);
				if (y + h > bounds.Bottom && r > pageRow_)
					break;
				y += h;
				lastRow = r;
			}
		}

		/// <summary>Moves to the next page (across first, then down); false after the last.</summary>
		private bool NextPage(int lastCol, int lastRow)
		{
			pageNumber_++;
			if (lastCol < right_)
			{
				pageCol_ = lastCol + 1;
				return true;
			}
			if (lastRow < bottom_)
			{
				pageCol_ = left_;
				pageRow_ = lastRow + 1;
				return true;
			}
			return false;
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			GridCellPainter.MonoPrinting = Type.GetType("Mono.Runtime") != null && !PrintController.IsPreview;
			try
			{
				PrintPage(e);
			}
			finally
			{
				GridCellPainter.MonoPrinting = false;
			}
		}

		private void PrintPage(PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = e.MarginBounds;
			GridModel m = grid_.Model;
			if (bottom_ < top_ || right_ < left_)
			{
				e.HasMorePages = false;
				return;
			}
			int lastCol, lastRow;
			bool somePages = !printPreview_ && PrinterSettings.PrintRange == PrintRange.SomePages;
			if (somePages)
			{
				// pages before the first one asked for are laid out but not printed
				while (pageNumber_ < PrinterSettings.FromPage)
				{
					MeasurePage(bounds, out lastCol, out lastRow);
					if (!NextPage(lastCol, lastRow))
					{
						e.HasMorePages = false;
						return;
					}
				}
			}
			MeasurePage(bounds, out lastCol, out lastRow);
			int headerHeight = grid_.Properties.ColHeaders ? m.RowHeights.GetSize(0) : 0;
			int headerWidth = grid_.Properties.RowHeaders ? m.ColWidths.GetSize(0) : 0;
			int cy = bounds.Top;
			if (headerHeight > 0)
			{
				PrintRow(g, 0, bounds.Left, cy, headerWidth, headerHeight, pageCol_, lastCol);
				cy += headerHeight;
			}
			for (int r = pageRow_; r <= lastRow; r++)
			{
				int h = m.RowHeights.GetSize(r);
				PrintRow(g, r, bounds.Left, cy, headerWidth, h, pageCol_, lastCol);
				cy += h;
			}
			e.HasMorePages = NextPage(lastCol, lastRow) && !(somePages && pageNumber_ > PrinterSettings.ToPage);
		}

		private void PrintRow(Graphics g, int row, int left, int y, int headerWidth, int height, int firstCol, int lastCol)
		{
			GridModel m = grid_.Model;
			int x = left;
			if (headerWidth > 0)
			{
				PrintCell(g, row, 0, new Rectangle(x, y, headerWidth, height));
				x += headerWidth;
			}
			for (int c = firstCol; c <= lastCol; c++)
			{
				int w = m.ColWidths.GetSize(c);
				PrintCell(g, row, c, new Rectangle(x, y, w, height));
				x += w;
			}
		}

		private void PrintCell(Graphics g, int row, int col, Rectangle bounds)
		{
			GridStyleInfo style = grid_.GetViewStyle(row, col);
			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			g.IntersectClip(bounds);
			grid_.RendererFor(style).Draw(g, bounds, row, col, style);
			g.Restore(state);
			using (Pen p = new Pen(Color.Gray))
				g.DrawRectangle(p, bounds.X, bounds.Y, bounds.Width, bounds.Height);
		}
	}

	/// <summary>Where a find and replace dialog searches: the cells of one grid.</summary>
	public class GridFindReplaceDialogSink
	{
		private readonly GridControlBase grid_;

		public GridFindReplaceDialogSink(GridControlBase grid)
		{
			grid_ = grid;
		}

		private static bool Matches(string cellText, string what, bool matchCase, bool wholeCell)
		{
			if (string.IsNullOrEmpty(what) || cellText == null)
				return false;
			StringComparison cmp = matchCase ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
			return wholeCell ? string.Equals(cellText, what, cmp) : cellText.IndexOf(what, cmp) >= 0;
		}

		/// <summary>Moves the current cell to the next cell (row by row, after the current one,
		/// wrapping round) whose text holds the searched text; false when none does.</summary>
		internal bool FindNext(string what, bool matchCase, bool wholeCell)
		{
			GridModel m = grid_.Model;
			int rows = m.RowCount, cols = m.ColCount;
			if (rows < 1 || cols < 1)
				return false;
			GridCurrentCell cc = grid_.CurrentCell;
			int start = cc.HasCurrentCell ? (Math.Max(1, cc.RowIndex) - 1) * cols + Math.Max(1, cc.ColIndex) - 1 : -1;
			int total = rows * cols;
			for (int i = 1; i <= total; i++)
			{
				int n = (start + i) % total;
				int r = n / cols + 1, c = n % cols + 1;
				if (Matches(m.GetCombinedCellStyle(r, c).Text, what, matchCase, wholeCell))
				{
					cc.MoveTo(r, c, GridSetCurrentCellOptions.SetFocus);
					return true;
				}
			}
			return false;
		}

		/// <summary>Replaces the searched text in the current cell when it holds it, then finds
		/// the next one.</summary>
		internal bool ReplaceCurrent(string what, string with, bool matchCase, bool wholeCell)
		{
			GridCurrentCell cc = grid_.CurrentCell;
			if (cc.HasCurrentCell && cc.RowIndex >= 1 && cc.ColIndex >= 1)
			{
				GridStyleInfo style = grid_.Model.GetCombinedCellStyle(cc.RowIndex, cc.ColIndex);
				if (Matches(style.Text, what, matchCase, wholeCell) && grid_.CanEditCell(cc.RowIndex, cc.ColIndex, style))
				{
					if (cc.IsEditing)
						cc.CancelEdit();
					GridStyleInfo delta = new GridStyleInfo();
					delta.CellValue = Replace(style.Text, what, with, matchCase, wholeCell);
					grid_.Model.ChangeCells(GridRangeInfo.Cell(cc.RowIndex, cc.ColIndex), delta, StyleModifyType.Override);
				}
			}
			return FindNext(what, matchCase, wholeCell);
		}

		/// <summary>Replaces the searched text in every cell holding it (one undo step); the
		/// number of cells changed.</summary>
		internal int ReplaceAll(string what, string with, bool matchCase, bool wholeCell)
		{
			GridModel m = grid_.Model;
			int count = 0;
			if (grid_.CurrentCell.IsEditing)
				grid_.CurrentCell.EndEdit();
			m.CommandStack.BeginTransaction();
			try
			{
				for (int r = 1; r <= m.RowCount; r++)
					for (int c = 1; c <= m.ColCount; c++)
					{
						GridStyleInfo style = m.GetCombinedCellStyle(r, c);
						if (!Matches(style.Text, what, matchCase, wholeCell) || !grid_.CanEditCell(r, c, style))
							continue;
						GridStyleInfo delta = new GridStyleInfo();
						delta.CellValue = Replace(style.Text, what, with, matchCase, wholeCell);
						m.ChangeCells(GridRangeInfo.Cell(r, c), delta, StyleModifyType.Override);
						count++;
					}
			}
			finally
			{
				m.CommandStack.EndTransaction();
			}
			return count;
		}

		private static string Replace(string text, string what, string with, bool matchCase, bool wholeCell)
		{
			if (wholeCell)
				return with;
			StringComparison cmp = matchCase ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int pos = 0;
			while (true)
			{
				int i = text.IndexOf(what, pos, cmp);
				if (i < 0)
					break;
				sb.Append(text, pos, i - pos).Append(with);
				pos = i + what.Length;
			}
			sb.Append(text, pos, text.Length - pos);
			return sb.ToString();
		}
	}

	/// <summary>
	/// The find (and replace) window, one for the program. SetState points it at a grid and says
	/// whether the replace part shows; closing it only hides it.
	/// </summary>
	public class GridFindReplaceDialog : Form
	{
		private static GridFindReplaceDialog instance_;

		private readonly TextBox findText_ = new TextBox();
		private readonly TextBox replaceText_ = new TextBox();
		private readonly Label findLabel_ = new Label();
		private readonly Label replaceLabel_ = new Label();
		private readonly CheckBox matchCase_ = new CheckBox();
		private readonly CheckBox wholeCell_ = new CheckBox();
		private readonly Button findNext_ = new Button();
		private readonly Button replace_ = new Button();
		private readonly Button replaceAll_ = new Button();
		private readonly Button close_ = new Button();
		private GridFindReplaceDialogSink sink_;

		/// <summary>The program's find and replace window.</summary>
		public static GridFindReplaceDialog Instance
		{
			get
			{
				if (instance_ == null || instance_.IsDisposed)
					instance_ = new GridFindReplaceDialog();
				return instance_;
			}
		}

		private GridFindReplaceDialog()
		{
			Text = "Find";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(400, 130);
			findLabel_.Text = "Find what:";
			findLabel_.SetBounds(8, 12, 85, 20);
			findText_.SetBounds(95, 10, 200, 20);
			replaceLabel_.Text = "Replace with:";
			replaceLabel_.SetBounds(8, 40, 85, 20);
			replaceText_.SetBounds(95, 38, 200, 20);
			matchCase_.Text = "Match case";
			matchCase_.SetBounds(8, 70, 140, 20);
			wholeCell_.Text = "Match entire cell";
			wholeCell_.SetBounds(8, 94, 160, 20);
			findNext_.Text = "Find Next";
			findNext_.SetBounds(305, 8, 88, 24);
			replace_.Text = "Replace";
			replace_.SetBounds(305, 36, 88, 24);
			replaceAll_.Text = "Replace All";
			replaceAll_.SetBounds(305, 64, 88, 24);
			close_.Text = "Close";
			close_.SetBounds(305, 96, 88, 24);
			findNext_.Click += delegate { DoFind(); };
			replace_.Click += delegate
			{
				if (sink_ != null && !sink_.ReplaceCurrent(findText_.Text, replaceText_.Text, matchCase_.Checked, wholeCell_.Checked))
					NotFound();
			};
			replaceAll_.Click += delegate
			{
				if (sink_ == null)
					return;
				int n = sink_.ReplaceAll(findText_.Text, replaceText_.Text, matchCase_.Checked, wholeCell_.Checked);
				MessageBox.Show(this, n == 0 ? "The search text was not found." : n + " cell(s) replaced.", Text);
			};
			close_.Click += delegate { Hide(); };
			Controls.AddRange(new Control[] { findLabel_, findText_, replaceLabel_, replaceText_, matchCase_, wholeCell_, findNext_, replace_, replaceAll_, close_ });
			AcceptButton = findNext_;
			CancelButton = close_;
		}

		/// <summary>Points the window at a grid, starts it with a search text and shows or hides
		/// the replace part.</summary>
		public void SetState(GridFindReplaceDialogSink sink, string text, bool replace)
		{
			sink_ = sink;
			findText_.Text = text ?? string.Empty;
			replaceLabel_.Visible = replace;
			replaceText_.Visible = replace;
			replace_.Visible = replace;
			replaceAll_.Visible = replace;
		}

		private void DoFind()
		{
			if (sink_ != null && !sink_.FindNext(findText_.Text, matchCase_.Checked, wholeCell_.Checked))
				NotFound();
		}

		private void NotFound()
		{
			MessageBox.Show(this, "The search text was not found.", Text);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
			base.OnFormClosing(e);
		}
	}
}
