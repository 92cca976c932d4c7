/*
 * Drives the spreadsheet window as a user would. Cells are typed through the cell editor, and
 * commands are clicked through the ToolStrip items that the bar manager built for each bar item.
 * Dialogs are answered by functions passed to Suite.Answering; Press, On and FileName build these,
 * and other test classes import them. Each answer returns false, without acting, for a form it
 * does not match. Each test instance gets its own temp folder and records the sheet windows it
 * opens, and Dispose closes those windows and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlroNor;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Xunit;
using ZentaLor;

using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	/// <summary>
	/// The spreadsheet (ZentaLor) as its program builds it: SpreadSheetForm with its menus,
	/// toolbars and dialogs, the dialogs answered by a timer.
	/// </summary>
	public class SpreadsheetTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test saves into a folder of its own.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "sheets-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Only windows opened through Sheet are recorded here. The start-up test uses this list to
		/// tell the window Main opens from these.
		/// </summary>
		readonly List<Form> forms = new List<Form>();

		public SpreadsheetTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			foreach (Form f in forms.Where(f => !f.IsDisposed))
			{
				// Clearing Modified first keeps Close from asking whether to save, which no answer
				// is waiting for during cleanup.
				Grid(f).Modified = false;
				f.Close();
				f.Dispose();
			}
			// The recursive delete also removes the .ses and .chart files the tests saved.
			Directory.Delete(dir, true);
		}

		static GridControl Grid(Form f)
		{
			// The grid is read from the form's gridControl1 field through Suite.Field.
			return Field<GridControl>(f, "gridControl1");
		}

		/// <summary>A sheet window shown as Main shows it (or opened from a file).</summary>
		SpreadSheetForm Sheet(string fileName = null)
		{
			// With a file name the window opens that sheet; without one it starts empty.
			SpreadSheetForm f = fileName == null ? new SpreadSheetForm() : new SpreadSheetForm(fileName);
			forms.Add(f);
			f.Show();
			// DoEvents runs the messages Show queued, so the window is fully up before the test
			// drives it.
			Application.DoEvents();
			return f;
		}

		/// <summary>Clicks the menu entry or toolbar button the form's bar manager built for its
		/// bar item field.</summary>
		static void Click(Form f, string barItemField)
		{
			BarItem item = Field<BarItem>(f, barItemField);
			// Each ToolStrip item's Tag carries an Item field, read by reflection. The view whose
			// Item is the very bar item object (reference equality) is clicked, and First throws
			// if none matches.
			ToolStripItem view = Views(Nested(f).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()))
				.First(v => v.Tag != null && v.Tag.GetType().GetField("Item").GetValue(v.Tag) == item);
			view.PerformClick();
		}

		static IEnumerable<ToolStripItem> Views(IEnumerable<ToolStripItem> items)
		{
			// Walks items depth first, yielding each item before the items of its drop-down.
			foreach (ToolStripItem i in items)
			{
				yield return i;
				ToolStripDropDownItem dd = i as ToolStripDropDownItem;
				if (dd != null)
				{
					// The drop-down is shown before its items are read, and its items are copied
					// with ToArray while it is open.
					dd.ShowDropDown();
					foreach (ToolStripItem sub in Views(dd.DropDownItems.Cast<ToolStripItem>().ToArray()))
						yield return sub;
					dd.HideDropDown();
				}
			}
		}

		/// <summary>Types text into a cell as the user does: in the cell's editor, which Enter
		/// closes.</summary>
		static void Type(GridControl grid, int row, int col, string text)
		{
			// Entering the cell, putting text in its editor and ending the edit commits the text
			// just as typing and pressing Enter would.
			grid.CurrentCell.MoveTo(row, col);
			grid.CurrentCell.BeginEdit();
			((GridTextBoxCellRenderer)grid.CurrentCell.Renderer).TextBox.Text = text;
			grid.CurrentCell.EndEdit();
		}

		static string Shown(GridControl grid, int row, int col)
		{
			// FormattedText is what the cell displays; a typed 2 shows as "2.00".
			return grid[row, col].FormattedText;
		}

		internal static Button Button(Form f, string text)
		{
			// Access-key ampersands are stripped, so "&Save" matches "Save"; null when no button
			// has the text.
			return f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == text);
		}

		internal static Func<Form, bool> Press(string button)
		{
			return f =>
			{
				Button b = Button(f, button);
				// Returning false leaves this form unanswered, so the answer can apply to a later
				// window.
				if (b == null)
					return false;
				// After the timer's tick, so that a window the button opens is answered too.
				f.BeginInvoke(new Action(b.PerformClick));
				return true;
			};
		}

		internal static Func<Form, bool> On<T>(Action<T> answer) where T : Form
		{
			return f =>
			{
				// Matches by runtime type; for any other form the answer does nothing and returns
				// false.
				if (!(f is T))
					return false;
				answer((T)f);
				return true;
			};
		}

		/// <summary>Answers Mono's file dialog: picks the file type (1-based, if given), types the
		/// name and presses Save or Open.</summary>
		internal static Func<Form, bool> FileName(string path, int filterIndex = 0)
		{
			return f =>
			{
				// Only a DialogForm carrying a Save or an Open button counts as the file dialog.
				if (f.GetType().Name != "DialogForm" || (Button(f, "Save") ?? Button(f, "Open")) == null)
					return false;
				ComboBox[] boxes = f.Controls.OfType<ComboBox>().ToArray();
				// The file-type box is the drop-down list whose first entry holds a "*." pattern.
				// filterIndex 2 sets SelectedIndex 1, and 0 keeps the dialog's own choice.
				ComboBox types = boxes.FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDownList && c.Items.Count > 0 && c.Items[0].ToString().Contains("*."));
				if (types != null && filterIndex > 0)
					types.SelectedIndex = filterIndex - 1;
				// The name box is the one editable combo box of exactly type ComboBox, not a
				// subclass; Single throws if there are none or several.
				boxes.Single(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
				return Press(Button(f, "Save") != null ? "Save" : "Open")(f);
			};
		}

		static BorderPanel[] Charts(SpreadSheetForm f)
		{
			// Charts live on the grid as BorderPanel children, one panel per chart.
			return Grid(f).Controls.OfType<BorderPanel>().ToArray();
		}

		/// <summary>Inserts a chart of the selected block through Insert > Chart and the chart
		/// wizard.</summary>
		static void InsertChart(SpreadSheetForm f, GridRangeInfo block, string type, bool seriesInColumns, string name)
		{
			GridControl grid = Grid(f);
			// The block replaces any selection, so the chart draws from it alone.
			grid.Selections.Clear();
			grid.Selections.Add(block);
			Answering(() => Click(f, "brItmInsChart"), On<ChartPopUp>(p =>
			{
				Find<ComboBox>(p, "cmbChartType").SelectedItem = type;
				Find<RadioButton>(p, seriesInColumns ? "rbCols" : "rbRows").Checked = true;
				Find<TextBox>(p, "txtChartName").Text = name;
				// The fixed axis titles are the ones the save-and-open test reads back from the
				// reopened chart.
				Find<TextBox>(p, "txtXaxis").Text = "Student";
				Find<TextBox>(p, "txtYaxis").Text = "Mark";
				Find<Button>(p, "btnSave").PerformClick();
			}));
		}

		[Fact]
		public void TheProgramStartsWithAnEmptySheet()
		{
			SpreadSheetForm started = null;
			int cells = -1;
			// Invoking Main runs the program's own start-up. A timer on the message loop checks
			// every 300 ms for a sheet window this instance did not open. Once found, it counts
			// the non-empty cells, stops itself and closes the window.
			using (Timer timer = new Timer())
			{
				timer.Interval = 300;
				timer.Tick += delegate
				{
					started = Application.OpenForms.OfType<SpreadSheetForm>().FirstOrDefault(f => !forms.Contains(f));
					if (started == null)
						return;
					GridControl grid = Grid(started);
					cells = Enumerable.Range(1, grid.RowCount).Sum(r => Enumerable.Range(1, grid.ColCount).Count(c => Shown(grid, r, c) != ""));
					timer.Stop();
					started.Close();
				};
				timer.Start();
				typeof(SpreadSheetForm).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			}
			Assert.Equal("Spreadsheet", started.Text);
			Assert.Equal(135, Grid(started).RowCount);
			Assert.Equal(26, Grid(started).ColCount);
			Assert.Equal(0, cells);
		}

		[Fact]
		public void ValuesAndFormulasComputeAndRecompute()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			Type(grid, 1, 1, "2");
			Type(grid, 1, 2, "3.5");
			// C1 = 2 + 3.5 * 2 = 9, and A2 = 2 + 3.5 + 9 = 14.5.
			Type(grid, 1, 3, "=A1+B1*2");
			Type(grid, 2, 1, "=SUM(A1:C1)");
			Assert.Equal("2.00", Shown(grid, 1, 1));
			Assert.Equal("9.00", Shown(grid, 1, 3));
			Assert.Equal("14.50", Shown(grid, 2, 1));

			// With A1 = 10, C1 becomes 10 + 7 = 17 and A2 becomes 10 + 3.5 + 17 = 30.5. The cell
			// text keeps the formula, and only the display shows the value.
			Type(grid, 1, 1, "10");
			Assert.Equal("17.00", Shown(grid, 1, 3));
			Assert.Equal("30.50", Shown(grid, 2, 1));
			Assert.Equal("=A1+B1*2", grid[1, 3].Text);
			Assert.True(grid.Modified);
		}

		[Fact]
		public void ASheetSavedWithItsChartOpensAgainAndIsListedAsRecent()
		{
			string path = Path.Combine(dir, "marks.ses");
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			Type(grid, 1, 1, "4");
			Type(grid, 2, 1, "6");
			Type(grid, 1, 2, "5");
			Type(grid, 2, 2, "7");
			Type(grid, 3, 1, "=A1*A2");
			// A 2 by 2 block with series in columns gives two series. The first holds column A's 4
			// and 6.
			InsertChart(f, GridRangeInfo.Cells(1, 1, 2, 2), "Line", true, "Marks");

			// A name without ".ses" is refused; then the sheet is saved under the name given.
			List<string> shown = Answering(() => Click(f, "btnSaveSpreadSheet"),
				FileName(Path.Combine(dir, "marks.txt")), Press("OK"), FileName(path));
			// The answers run in order: the .txt name, OK on the refusal message, then the .ses
			// name. The chart is saved beside the sheet as marks.chart.
			Assert.Equal(new[] { "Save As", "ElneDor: Please enter valid file name", "Save As" }, shown);
			Assert.False(File.Exists(Path.Combine(dir, "marks.txt")));
			Assert.True(File.Exists(path));
			Assert.True(File.Exists(Path.Combine(dir, "marks.chart")));
			Assert.Equal(path, f.Text);
			Assert.False(grid.Modified);
			DataTable recent = DataAccess.GetMostRecentDocuments();
			Assert.Contains(recent.Rows.Cast<DataRow>(), r => (string)r["Document_path"] == path
				&& (MRUDocumentType)Convert.ToInt32(r["Document_type"]) == MRUDocumentType.Spreadsheet);

			// File > Open in a new window brings back the cells, the formula and the chart.
			SpreadSheetForm again = Sheet();
			Answering(() => Click(again, "btnOpenSpreadSheet"), FileName(path));
			GridControl g = Grid(again);
			Assert.Equal(path, again.Text);
			Assert.Equal("=A1*A2", g[3, 1].Text);
			// A3 = A1 * A2 = 4 * 6 = 24.
			Assert.Equal("24.00", Shown(g, 3, 1));
			ChartControl chart = (ChartControl)Charts(again).Single().Control;
			Assert.Equal("Marks", chart.Text);
			Assert.Equal(new[] { "Student", "Mark" }, new[] { chart.Axes[0].Title, chart.Axes[1].Title });
			Assert.Equal(2, chart.Series.Count);
			Assert.Equal(ChartSeriesType.Line, chart.Series[0].Type);
			Assert.Equal(new[] { 4.0, 6.0 }, Enumerable.Range(0, chart.Series[0].Points.Count).Select(i => chart.Series[0].Points[i].YValues[0]));

			// Its chart deleted and the sheet saved, it opens without it; opened in a window that
			// shows another sheet's chart, it shows none.
			SpreadSheetForm other = Sheet(path);
			again.ActiveBorderPanel = Charts(again).Single();
			Field<ContextMenu>(again, "contextMenu2").MenuItems.Cast<MenuItem>().Single(m => m.Text == "Delete").PerformClick();
			// A sheet that already has a file name saves without any dialog.
			Assert.Empty(Answering(() => Click(again, "btnSaveSpreadSheet")));
			Assert.Empty(Charts(Sheet(path)));
			// Only the file dialog is shown. Reopening replaces other's old chart with the file's
			// chart list, which is now empty.
			Assert.Equal(new[] { "Open" }, Answering(() => Click(other, "btnOpenSpreadSheet"), FileName(path)));
			Assert.Empty(Charts(other));
		}

		[Fact]
		public void ClosingWithUnsavedChangesAsksFirst()
		{
			string path = Path.Combine(dir, "budget.ses");
			SpreadSheetForm first = Sheet();
			Type(Grid(first), 1, 1, "100");
			Answering(() => Click(first, "btnSaveAsSpreadSheet"), FileName(path));
			first.Close();
			Assert.True(first.IsDisposed);

			SpreadSheetForm f = Sheet(path);
			Type(Grid(f), 1, 1, "250");
			// Cancel on the save question leaves the window open and unsaved.
			List<string> shown = Answering(() => f.Close(), Press("Cancel"));
			Assert.Equal(new[] { "Question: Save changes to " + path + "?" }, shown);
			Assert.False(f.IsDisposed);

			Answering(() => f.Close(), Press("Yes"));
			Assert.True(f.IsDisposed);
			Assert.Equal("250.00", Shown(Grid(Sheet(path)), 1, 1));

			SpreadSheetForm g = Sheet(path);
			Type(Grid(g), 1, 1, "999");
			// No discards the change, so the file still holds 250.
			Answering(() => g.Close(), Press("No"));
			Assert.True(g.IsDisposed);
			Assert.Equal("250.00", Shown(Grid(Sheet(path)), 1, 1));

			// Saved once, then Yes and the save fails (its folder gone): the window stays open with
			// the changes.
			string gone = Path.Combine(dir, "gone");
			Directory.CreateDirectory(gone);
			SpreadSheetForm h = Sheet();
			Type(Grid(h), 1, 1, "7");
			Answering(() => Click(h, "btnSaveSpreadSheet"), FileName(Path.Combine(gone, "week.ses")));
			// With its folder deleted, the save that Yes starts fails. The window then stays open
			// and keeps Modified set.
			Directory.Delete(gone, true);
			Type(Grid(h), 1, 1, "8");
			Answering(() => h.Close(), Press("Yes"));
			Assert.False(h.IsDisposed);
			Assert.True(Grid(h).Modified);
		}

		[Fact]
		public void UndoAndRedo()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			Type(grid, 1, 1, "1");
			Type(grid, 1, 1, "2");
			// Each Undo reverts one typed value: 2 back to 1, then 1 back to empty. Two Redos
			// restore 2.
			Click(f, "brItmUndo");
			Assert.Equal("1.00", Shown(grid, 1, 1));
			Click(f, "brItmUndo");
			Assert.Equal("", Shown(grid, 1, 1));
			Click(f, "brItmRedo");
			Click(f, "brItmRedo");
			Assert.Equal("2.00", Shown(grid, 1, 1));
		}

		[Fact]
		public void CutCopyAndPaste()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			Type(grid, 1, 1, "42");
			grid.CurrentCell.MoveTo(1, 1);
			Click(f, "brItmCopy");
			grid.CurrentCell.MoveTo(2, 2);
			Click(f, "brItmPaste");
			Assert.Equal("42.00", Shown(grid, 2, 2));
			// Copy leaves the source cell as it was.
			Assert.Equal("42.00", Shown(grid, 1, 1));

			Click(f, "brItmCut");
			Assert.Equal("", Shown(grid, 2, 2));
			grid.CurrentCell.MoveTo(3, 3);
			// The menu item held in menuItem3 pastes the cut value at C3.
			Field<MenuItem>(f, "menuItem3").PerformClick();
			Assert.Equal("42.00", Shown(grid, 3, 3));
		}

		[Fact]
		public void DeleteAndSelectAll()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			Type(grid, 1, 1, "1");
			Type(grid, 1, 2, "2");
			Type(grid, 5, 5, "5");
			// The block is added to the selection, and Delete clears only the block, so E5 keeps
			// its 5.
			grid.Selections.Add(GridRangeInfo.Cells(1, 1, 1, 2));
			Click(f, "brItmDel");
			Assert.Equal(new[] { "", "", "5.00" }, new[] { Shown(grid, 1, 1), Shown(grid, 1, 2), Shown(grid, 5, 5) });

			Click(f, "brItmSelectAll");
			Assert.Equal(GridRangeInfo.Table(), grid.Selections.Ranges.Cast<GridRangeInfo>().Single());
			Click(f, "brItmDel");
			Assert.Equal("", Shown(grid, 5, 5));
		}

		[Fact]
		public void FindAndReplace()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			Type(grid, 1, 1, "apple");
			Type(grid, 4, 3, "pineapple pie");
			grid.CurrentCell.MoveTo(1, 1);

			Click(f, "brItmFind");
			GridFindReplaceDialog find = GridFindReplaceDialog.Instance;
			Assert.True(find.Visible);
			Assert.Equal("Find", find.Text);
			find.Controls.OfType<TextBox>().First().Text = "apple";
			Button(find, "Find Next").PerformClick();
			// From A1, Find Next lands on the other match, "pineapple pie" at row 4, column 3.
			Assert.Equal(new[] { 4, 3 }, new[] { grid.CurrentCell.RowIndex, grid.CurrentCell.ColIndex });

			Click(f, "brItmReplace");
			Assert.Equal("Replace", find.Text);
			TextBox[] boxes = find.Controls.OfType<TextBox>().ToArray();
			boxes[0].Text = "apple";
			boxes[1].Text = "pear";
			List<string> shown = Answering(() => Button(find, "Replace All").PerformClick());
			// Replace All replaces inside the text as well, so "pineapple pie" becomes "pinepear
			// pie".
			Assert.Equal(new[] { "Replace: 2 cell(s) replaced." }, shown);
			Assert.Equal("pear", Shown(grid, 1, 1));
			Assert.Equal("pinepear pie", Shown(grid, 4, 3));
			Button(find, "Close").PerformClick();
			Assert.False(find.Visible);
		}

		[Fact]
		public void InsertRowsAndColumnsAtTheCurrentCell()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			Type(grid, 1, 1, "1");
			Type(grid, 2, 1, "2");
			Type(grid, 1, 2, "3");
			grid.CurrentCell.MoveTo(2, 1);
			Click(f, "brItmInsRows");
			// The inserted row lands at the current row 2, and the old row 2 moves to row 3.
			Assert.Equal(new[] { "1.00", "", "2.00" }, new[] { Shown(grid, 1, 1), Shown(grid, 2, 1), Shown(grid, 3, 1) });

			grid.CurrentCell.MoveTo(1, 2);
			// menuItem5 inserts a column at B, so B1's 3 moves to C1.
			Field<MenuItem>(f, "menuItem5").PerformClick();
			Assert.Equal(new[] { "", "3.00" }, new[] { Shown(grid, 1, 2), Shown(grid, 1, 3) });
		}

		[Fact]
		public void InsertCellsShiftsCellsDownOrRight()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			Type(grid, 1, 1, "1");
			Type(grid, 2, 1, "2");
			Type(grid, 3, 1, "3");
			Type(grid, 2, 2, "4");
			grid.CurrentCell.MoveTo(2, 1);
			Answering(() => Click(f, "brItmInsCells"), On<InsCellPopUp>(p => Press("Ok")(p)));
			// The default choice shifts only column A down from row 2; B2's 4 stays.
			Assert.Equal(new[] { "1.00", "", "2.00", "3.00" }, Enumerable.Range(1, 4).Select(r => Shown(grid, r, 1)));

			grid.CurrentCell.MoveTo(2, 1);
			Answering(() => Click(f, "brItmInsCells"), On<InsCellPopUp>(p =>
			{
				Find<RadioButton>(p, "rbShiftRight").Checked = true;
				Press("Ok")(p);
			}));
			// Shift right moves B2's 4 to C2, and the cell it leaves at B2 is empty.
			Assert.Equal(new[] { "", "", "4.00" }, Enumerable.Range(1, 3).Select(c => Shown(grid, 2, c)));

			grid.CurrentCell.MoveTo(1, 1);
			Answering(() => Click(f, "brItmInsCells"), On<InsCellPopUp>(p => Press("Cancel")(p)));
			Assert.Equal("1.00", Shown(grid, 1, 1));
		}

		[Fact]
		public void RowHeightAndColumnWidth()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			string asked = null;
			Answering(() => Click(f, "brItmFormatRowHeight"), On<PopUpForm>(p =>
			{
				asked = p.Text + "|" + Find<Label>(p, "lblValue").Text + "|" + p.Value;
				p.Value = "30";
				Press("Ok")(p);
			}));
			// The dialog starts from the current defaults, row height 18 and column width 65.
			Assert.Equal("Row Height|Row Height :|" + 18, asked);
			Assert.Equal(30, grid.DefaultRowHeight);

			Answering(() => Click(f, "brItmFormatColWidth"), On<PopUpForm>(p =>
			{
				asked = p.Text + "|" + p.Value;
				p.Value = "120";
				Press("Ok")(p);
			}));
			Assert.Equal("Column Width|65", asked);
			Assert.Equal(120, grid.DefaultColWidth);
		}

		[Fact]
		public void FontSizeStylesAndAlignmentFormatTheSelection()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			Type(grid, 1, 1, "7");
			grid.CurrentCell.MoveTo(1, 1);
			Field<ComboBoxBarItem>(f, "cmbBrItmFontName").TextBoxValue = "Courier New";
			Field<ComboBoxBarItem>(f, "cmbBrItmFontSize").TextBoxValue = "14";
			Click(f, "brItmBold");
			Click(f, "brItmItalic");
			Click(f, "brItmUnderLine");
			Click(f, "brItmAlignCenter");
			GridStyleInfo style = grid[1, 1];
			Assert.Equal("Courier New", style.Font.Facename);
			Assert.Equal(14f, style.Font.Size);
			Assert.True(style.Font.Bold && style.Font.Italic && style.Font.Underline);
			Assert.Equal(GridHorizontalAlignment.Center, style.HorizontalAlignment);
			// The toggled bar items report a changed image index.
			Assert.Equal(17, Field<BarItem>(f, "brItmBold").ImageIndex);
			Assert.Equal(29, Field<BarItem>(f, "brItmAlignCenter").ImageIndex);

			// Bold toggles off, and rows outside the current cell stay unformatted.
			Click(f, "brItmBold");
			Click(f, "brItmAlignRight");
			Assert.False(grid[1, 1].Font.Bold);
			Assert.Equal(GridHorizontalAlignment.Right, grid[1, 1].HorizontalAlignment);
			Assert.Equal("", Shown(grid, 2, 1));
			Assert.False(grid[2, 1].Font.Bold);
		}

		[Fact]
		public void TheCellStyleDialogFormatsTheSelectedCells()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			grid.Selections.Add(GridRangeInfo.Cells(1, 1, 2, 2));
			Answering(() => Click(f, "brItmFormatCells"), On<Syncfusion.Styles.StyleInfoForm>(d =>
			{
				GridStyleInfo edited = (GridStyleInfo)d.Controls.OfType<PropertyGrid>().Single().SelectedObject;
				edited.TextColor = Color.Red;
				// Apply writes the text colour to the selected block. The alignment set after it
				// still reaches the block through OK.
				d.ApplyButton.PerformClick();
				edited.HorizontalAlignment = GridHorizontalAlignment.Right;
				Press("OK")(d);
			}));
			Assert.Equal(Color.Red, grid[2, 2].TextColor);
			Assert.Equal(GridHorizontalAlignment.Right, grid[1, 1].HorizontalAlignment);
			// C3 lies outside the 2 by 2 block and keeps its colour.
			Assert.NotEqual(Color.Red, grid[3, 3].TextColor);
		}

		[Fact]
		public void AChartFromTheSelectionIsPlacedMovedAndDeleted()
		{
			SpreadSheetForm f = Sheet();
			GridControl grid = Grid(f);
			Type(grid, 1, 1, "3");
			Type(grid, 1, 2, "8");
			Type(grid, 1, 3, "5");
			// Series in columns over one row gives three series of one point each. Series 1 holds
			// B1's 8, and the empty name becomes "Chart".
			InsertChart(f, GridRangeInfo.Cells(1, 1, 1, 3), "Column", true, "");
			BorderPanel panel = Charts(f).Single();
			ChartControl chart = (ChartControl)panel.Control;
			Assert.Equal(new Point(100, 100), panel.Location);
			Assert.Equal("Chart", chart.Text);
			Assert.Equal(3, chart.Series.Count);
			Assert.Equal(8.0, chart.Series[1].Points[0].YValues[0]);
			Assert.Equal(ChartSeriesType.Column, chart.Series[1].Type);

			// Pressed, the chart becomes the active one (as its MouseDown makes it before the drag
			// starts); dragged over the grid, it follows the mouse (DragOver gives screen points).
			f.ActiveBorderPanel = panel;
			Point screen = grid.PointToScreen(new Point(300, 260));
			typeof(Control).GetMethod("OnDragOver", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid,
				new object[] { new DragEventArgs(new DataObject(panel), 1, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.Move) });
			// Dragging to grid point (300, 260) puts the panel at (175, 135), 125 pixels up and
			// left of the mouse on each axis.
			Assert.Equal(new Point(175, 135), panel.Location);

			// Right-click on the chart (which makes it the active one), then Delete.
			Field<ContextMenu>(f, "contextMenu2").MenuItems.Cast<MenuItem>().Single(m => m.Text == "Delete").PerformClick();
			Assert.Empty(Charts(f));
		}

		[Fact]
		public void PrintPreviewAndPrintGoToThePrintSystem()
		{
			SpreadSheetForm f = Sheet();
			Type(Grid(f), 1, 1, "4321.25");
			PrintDocument previewed = null;
			Answering(() => Click(f, "brItmPrintPrw"), On<PrintPreviewDialog>(d => { previewed = d.Document; d.Close(); }));
			// Print Preview hands the grid's print document to the preview dialog, which is closed
			// straight away.
			Assert.IsType<GridPrintDocument>(previewed);

			List<string> shown = null;
			// Suite.Printed runs Print with OK and returns the printed text.
			string printed = Suite.Printed(() => shown = Answering(() => Click(f, "brItmPrint"), Press("OK")), "4321.25");
			// What a print shows depends on whether the machine has a printer installed.
			if (PrinterSettings.InstalledPrinters.Count == 0)
			{
				// No printer: Mono's print system refuses, and the program says so.
				Assert.Equal(new[] { "Print", ": An error occurred attempting to preview the file to print - No printers are installed." }, shown);
				return;
			}
			Assert.Equal(new[] { "Print" }, shown);
			Assert.Contains(Suite.Unspaced("4321.25"), printed);
		}

	}
}
