// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: the grid model, which holds what a grid shows (the number of
// rows and columns, every cell's style and value, row heights and column widths, base styles,
// the selection) apart from the controls that show it, so that several views (split panes) can
// show one model. It keeps an undo stack of its changes, cuts and pastes, inserts rows and
// columns, works out formula cells, and saves itself to a file and loads from one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Styles;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>Options of a model: which mouse buttons select cells.</summary>
	public class GridModelOptions
	{
		private MouseButtons selectCellsMouseButtonsMask_ = MouseButtons.Left;

		public MouseButtons SelectCellsMouseButtonsMask
		{
			get { return selectCellsMouseButtonsMask_; }
			set { selectCellsMouseButtonsMask_ = value; }
		}
	}

	/// <summary>
	/// Row heights or column widths of a model, by index. Reading a column width raises the
	/// model's QueryColWidth, whose handler may decide it. A designer may assign another indexer to
	/// a grid's ColWidths to copy its sizes.
	/// </summary>
	[Serializable]
	public class GridModelRowColSizeIndexer
	{
		[NonSerialized]
		private GridModel model_;
		private readonly bool rows_;
		private Dictionary<int, int> sizes_ = new Dictionary<int, int>();

		internal GridModelRowColSizeIndexer(GridModel model, bool rows)
		{
			model_ = model;
			rows_ = rows;
		}

		internal Dictionary<int, int> Sizes { get { return sizes_; } set { sizes_ = value ?? new Dictionary<int, int>(); } }

		public int this[int index]
		{
			get { return GetSize(index); }
			set { SetSize(index, value); }
		}

		/// <summary>The size of one row or column in pixels.</summary>
		public int GetSize(int index)
		{
			int size;
			if (!sizes_.TryGetValue(index, out size))
				size = model_ == null ? 0 : model_.DefaultSizeOf(rows_, index);
			if (!rows_ && model_ != null)
				size = model_.RaiseQueryColWidth(index, size);
			return Math.Max(0, size);
		}

		internal void SetSize(int index, int size)
		{
			sizes_[index] = Math.Max(0, size);
			if (model_ != null)
				model_.OnSizesChanged();
		}

		/// <summary>The total size of the rows or columns from one index to another, both
		/// included.</summary>
		public int GetTotal(int from, int to)
		{
			int total = 0;
			for (int i = from; i <= to; i++)
				total += GetSize(i);
			return total;
		}

		/// <summary>Sizes the rows (or columns) of the range to fit the text of their cells.</summary>
		public void ResizeToFit(GridRangeInfo range)
		{
			if (model_ == null || range == null || range.IsEmpty)
				return;
			GridRangeInfo cells = range.ExpandRange(model_.RowCount, model_.ColCount);
			if (cells.IsEmpty)
				return;
			int first = rows_ ? cells.Top : cells.Left;
			int last = rows_ ? cells.Bottom : cells.Right;
			if (range.IsCols && rows_)
			{
				first = 1;
				last = model_.RowCount;
			}
			if (range.IsRows && !rows_)
			{
				first = 1;
				last = model_.ColCount;
			}
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				for (int i = Math.Max(0, first); i <= last; i++)
				{
					int best = 0;
					int from = rows_ ? 0 : 0;
					int to = rows_ ? model_.ColCount : model_.RowCount;
					for (int j = from; j <= to; j++)
					{
						int row = rows_ ? i : j;
						int col = rows_ ? j : i;
						GridStyleInfo style = model_.GetCombinedCellStyle(row, col);
						string text = style.FormattedText;
						if (string.IsNullOrEmpty(text))
							continue;
						Font font = style.Font.GdipFont;
						if (rows_)
						{
							int width = model_.ColWidths.GetSize(col) - 4 - style.TextMargins.Left - style.TextMargins.Right;
							SizeF sz = style.WrapText && width > 0
								? g.MeasureString(text, font, width)
								: g.MeasureString(text, font);
							best = Math.Max(best, (int)Math.Ceiling(sz.Height) + 4 + style.TextMargins.Top + style.TextMargins.Bottom);
						}
						else
						{
							SizeF sz = g.MeasureString(text, font);
							best = Math.Max(best, (int)Math.Ceiling(sz.Width) + 6 + style.TextMargins.Left + style.TextMargins.Right);
						}
					}
					if (best > 0)
						sizes_[i] = Math.Max(rows_ ? model_.DefaultRowHeight : 10, best);
					else
						sizes_.Remove(i);
				}
			}
			model_.OnSizesChanged();
		}

		/// <summary>Shifts the sizes at and after the index by count (negative to remove).</summary>
		internal void Shift(int index, int count)
		{
			Dictionary<int, int> moved = new Dictionary<int, int>();
			foreach (KeyValuePair<int, int> kv in sizes_)
			{
				if (kv.Key < index)
					moved[kv.Key] = kv.Value;
				else if (count > 0)
					moved[kv.Key + count] = kv.Value;
				else if (kv.Key >= index - count)
					moved[kv.Key + count] = kv.Value;
			}
			sizes_ = moved;
		}
	}

	/// <summary>Inserting and removing rows (or columns) of a model, cells moving along.</summary>
	public class GridModelRowColOperations
	{
		private readonly GridModel model_;
		private readonly bool rows_;

		internal GridModelRowColOperations(GridModel model, bool rows)
		{
			model_ = model;
			rows_ = rows;
		}

		/// <summary>Inserts count empty rows (or columns) before the given one.</summary>
		public void InsertRange(int index, int count, object moveOptions)
		{
			model_.InsertRange(rows_, index, count);
		}
	}

	/// <summary>The cell models of a grid by cell-type name.</summary>
	public class GridCellModelCollection
	{
		private readonly Dictionary<string, GridCellModelBase> models_ = new Dictionary<string, GridCellModelBase>(StringComparer.OrdinalIgnoreCase);

		internal GridCellModelCollection()
		{
		}

		/// <summary>The cell model of that cell type, or null.</summary>
		public GridCellModelBase this[string name]
		{
			get
			{
				GridCellModelBase m;
				return name != null && models_.TryGetValue(name, out m) ? m : null;
			}
		}

		public void Add(string name, GridCellModelBase model)
		{
			models_[name] = model;
		}

		internal IEnumerable<GridCellModelBase> All { get { return models_.Values; } }
	}

	/// <summary>
	/// Undo and redo of a model's changes. Each change (a cell edit, a format applied to a range,
	/// a paste, an insert) is one step.
	/// </summary>
	public class GridModelCommandStack
	{
		private readonly GridModel model_;
		private readonly Stack<GridModelUndoStep> undo_ = new Stack<GridModelUndoStep>();
		private readonly Stack<GridModelUndoStep> redo_ = new Stack<GridModelUndoStep>();
		private bool enabled_ = true;
		private GridModelUndoStep transaction_;
		private int transactionDepth_;
		private bool replaying_;

		internal GridModelCommandStack(GridModel model)
		{
			model_ = model;
		}

		/// <summary>Whether changes are recorded.</summary>
		public bool Enabled
		{
			get { return enabled_; }
			set { enabled_ = value; }
		}

		internal bool Recording { get { return enabled_ && !replaying_; } }

		internal void BeginTransaction()
		{
			if (transactionDepth_++ == 0)
				transaction_ = new GridModelUndoStep();
		}

		internal void EndTransaction()
		{
			if (transactionDepth_ == 0)
				return;
			if (--transactionDepth_ == 0)
			{
				GridModelUndoStep step = transaction_;
				transaction_ = null;
				if (step != null && !step.IsEmpty)
				{
					undo_.Push(step);
					redo_.Clear();
				}
			}
		}

		internal void Record(GridModelUndoAction action)
		{
			if (!Recording)
				return;
			if (transaction_ != null)
			{
				transaction_.Actions.Add(action);
				return;
			}
			GridModelUndoStep step = new GridModelUndoStep();
			step.Actions.Add(action);
			undo_.Push(step);
			redo_.Clear();
		}

		/// <summary>Drops the step recorded last (a change taken back at once).</summary>
		internal void DiscardLast()
		{
			if (transaction_ != null && transaction_.Actions.Count > 0)
				transaction_.Actions.RemoveAt(transaction_.Actions.Count - 1);
			else if (undo_.Count > 0)
				undo_.Pop();
		}

		/// <summary>Takes back the last change.</summary>
		public void Undo()
		{
			model_.EndCurrentCellEditsOfViews();
			if (undo_.Count == 0)
				return;
			GridModelUndoStep step = undo_.Pop();
			replaying_ = true;
			try
			{
				for (int i = step.Actions.Count - 1; i >= 0; i--)
					step.Actions[i].Undo(model_);
			}
			finally
			{
				replaying_ = false;
			}
			redo_.Push(step);
			model_.OnDataChanged(GridRangeInfo.Table());
		}

		/// <summary>Does the last undone change again.</summary>
		public void Redo()
		{
			model_.EndCurrentCellEditsOfViews();
			if (redo_.Count == 0)
				return;
			GridModelUndoStep step = redo_.Pop();
			replaying_ = true;
			try
			{
				foreach (GridModelUndoAction a in step.Actions)
					a.Redo(model_);
			}
			finally
			{
				replaying_ = false;
			}
			undo_.Push(step);
			model_.OnDataChanged(GridRangeInfo.Table());
		}
	}

	internal sealed class GridModelUndoStep
	{
		internal readonly List<GridModelUndoAction> Actions = new List<GridModelUndoAction>();

		internal bool IsEmpty { get { return Actions.Count == 0; } }
	}

	internal abstract class GridModelUndoAction
	{
		internal abstract void Undo(GridModel model);

		internal abstract void Redo(GridModel model);
	}

	/// <summary>One cell's stored style before and after a change.</summary>
	internal sealed class GridCellUndoAction : GridModelUndoAction
	{
		private readonly int row_;
		private readonly int col_;
		private readonly GridStyleInfo before_;
		private readonly GridStyleInfo after_;

		internal GridCellUndoAction(int row, int col, GridStyleInfo before, GridStyleInfo after)
		{
			row_ = row;
			col_ = col;
			before_ = before == null ? null : before.Clone();
			after_ = after == null ? null : after.Clone();
		}

		internal override void Undo(GridModel model)
		{
			model.PutStoredStyle(row_, col_, before_ == null ? null : before_.Clone());
		}

		internal override void Redo(GridModel model)
		{
			model.PutStoredStyle(row_, col_, after_ == null ? null : after_.Clone());
		}
	}

	/// <summary>The whole model before and after a change of its shape (rows or columns
	/// inserted or removed).</summary>
	internal sealed class GridSnapshotUndoAction : GridModelUndoAction
	{
		private readonly GridModelData before_;
		private GridModelData after_;

		internal GridSnapshotUndoAction(GridModelData before)
		{
			before_ = before;
		}

		internal void SetAfter(GridModelData after)
		{
			after_ = after;
		}

		internal override void Undo(GridModel model)
		{
			model.RestoreCells(before_);
		}

		internal override void Redo(GridModel model)
		{
			if (after_ != null)
				model.RestoreCells(after_);
		}
	}

	/// <summary>What SaveBinary writes and LoadBinary reads: the model's cells, sizes and base
	/// styles.</summary>
	[Serializable]
	internal sealed class GridModelData
	{
		internal int RowCount;
		internal int ColCount;
		internal int DefaultRowHeight;
		internal int DefaultColWidth;
		internal long[] CellKeys;
		internal GridStyleInfo[] CellStyles;
		internal Dictionary<int, int> RowHeights;
		internal Dictionary<int, int> ColWidths;
		internal string[] BaseStyleNames;
		internal GridStyleInfo[] BaseStyles;
		internal GridStyleInfo TableStyle;
	}

	/// <summary>
	/// Cutting, copying and pasting cells. Copies go to the clipboard as tab-separated text and are
	/// kept with their formats, which a paste of the same text brings back.
	/// </summary>
	public class GridModelCutPaste
	{
		private readonly GridModel model_;
		private static string copiedText_;
		private static List<KeyValuePair<Point, GridStyleInfo>> copiedCells_;

		internal GridModelCutPaste(GridModel model)
		{
			model_ = model;
		}

		/// <summary>Copies the selected cells (or the current cell).</summary>
		public void Copy()
		{
			GridRangeInfoList ranges;
			model_.Selections.GetSelectedRanges(out ranges, true);
			CopyCellsToClipboard(ranges, true);
		}

		/// <summary>Copies the selected cells (or the current cell) and empties them.</summary>
		public void Cut()
		{
			GridRangeInfoList ranges;
			model_.Selections.GetSelectedRanges(out ranges, true);
			if (ranges.Count == 0)
				return;
			CopyCellsToClipboard(ranges, true);
			model_.ClearCells(ranges, false);
		}

		/// <summary>Copies the cells of the ranges (the active range's block when there are
		/// several): their values and formats.</summary>
		public void CopyCellsToClipboard(GridRangeInfoList ranges, bool byValue)
		{
			if (ranges == null || ranges.Count == 0)
				return;
			GridRangeInfo range = ranges.ActiveRange.ExpandRange(model_.RowCount, model_.ColCount);
			if (range.IsEmpty)
				return;
			List<KeyValuePair<Point, GridStyleInfo>> cells = new List<KeyValuePair<Point, GridStyleInfo>>();
			StringBuilder sb = new StringBuilder();
			for (int r = range.Top; r <= range.Bottom; r++)
			{
				for (int c = range.Left; c <= range.Right; c++)
				{
					GridStyleInfo stored = model_.GetStoredStyleCopy(r, c);
					cells.Add(new KeyValuePair<Point, GridStyleInfo>(new Point(c - range.Left, r - range.Top), stored));
					if (c > range.Left)
						sb.Append('\t');
					sb.Append(stored == null ? string.Empty : GridModel.ValueToText(stored.CellValue));
				}
				sb.Append("\r\n");
			}
			copiedCells_ = cells;
			copiedText_ = sb.ToString();
			try
			{
				Clipboard.SetDataObject(copiedText_, true);
			}
			catch (Exception)
			{
				// No clipboard available: the copy is still kept for pasting in this program.
			}
		}

		/// <summary>
		/// Raises ClipboardPaste; unless a handler pasted, pastes at the current cell: cells this
		/// program copied come back with their formats, other text goes in by tabs and lines.
		/// </summary>
		public void Paste()
		{
			GridCutPasteEventArgs e = new GridCutPasteEventArgs();
			model_.RaiseClipboardPaste(e);
			if (e.Handled)
				return;
			GridCurrentCell cc = model_.CurrentCellOfActiveView;
			if (cc == null || !cc.HasCurrentCell || cc.RowIndex < 1 || cc.ColIndex < 1)
				return;
			string text = null;
			try
			{
				IDataObject data = Clipboard.GetDataObject();
				if (data != null && data.GetDataPresent(DataFormats.Text))
					text = (string)data.GetData(DataFormats.Text);
			}
			catch (Exception)
			{
				text = null;
			}
			if (text == null)
				text = copiedText_;
			if (text == null)
				return;
			if (cc.IsEditing)
			{
				GridTextBoxCellRenderer tr = cc.Renderer as GridTextBoxCellRenderer;
				if (tr != null && tr.TextBox != null)
				{
					tr.TextBox.SelectedText = text;
					return;
				}
				cc.EndEdit();
			}
			int top = cc.RowIndex, left = cc.ColIndex;
			model_.CommandStack.BeginTransaction();
			try
			{
				if (copiedCells_ != null && copiedText_ != null && Normalize(copiedText_) == Normalize(text))
				{
					foreach (KeyValuePair<Point, GridStyleInfo> kv in copiedCells_)
					{
						int r = top + kv.Key.Y, c = left + kv.Key.X;
						if (r > model_.RowCount || c > model_.ColCount)
							continue;
						model_.ReplaceStoredStyle(r, c, kv.Value == null ? null : kv.Value.Clone());
					}
				}
				else
				{
					string[] lines = text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
					for (int i = 0; i < lines.Length; i++)
					{
						string[] parts = lines[i].Split('\t');
						for (int j = 0; j < parts.Length; j++)
						{
							int r = top + i, c = left + j;
							if (r > model_.RowCount || c > model_.ColCount)
								continue;
							GridStyleInfo delta = new GridStyleInfo();
							delta.CellValue = parts[j];
							model_.ChangeCells(GridRangeInfo.Cell(r, c), delta, StyleModifyType.Override);
						}
					}
				}
			}
			finally
			{
				model_.CommandStack.EndTransaction();
			}
			model_.OnDataChanged(GridRangeInfo.Table());
		}

		private static string Normalize(string s)
		{
			return s.Replace("\r\n", "\n").TrimEnd('\n');
		}
	}

	/// <summary>
	/// What a grid shows; see the file's opening comment. Row 0 holds the column headers and
	/// column 0 the row headers; cells run from 1 to RowCount and 1 to ColCount.
	/// </summary>
	public class GridModel
	{
		private int rowCount_;
		private int colCount_;
		private Dictionary<long, GridStyleInfo> cells_ = new Dictionary<long, GridStyleInfo>();
		private GridModelRowColSizeIndexer rowHeights_;
		private GridModelRowColSizeIndexer colWidths_;
		private int defaultRowHeight_ = 18;
		private int defaultColWidth_ = 65;
		private GridBaseStylesMap baseStylesMap_ = new GridBaseStylesMap();
		private GridStyleInfo tableStyle_ = new GridStyleInfo();
		private readonly GridStyleInfo defaultStyle_ = new GridStyleInfo();
		private readonly GridModelOptions options_ = new GridModelOptions();
		private readonly GridCellModelCollection cellModels_ = new GridCellModelCollection();
		private readonly GridModelSelections selections_;
		private readonly GridModelCommandStack commandStack_;
		private readonly GridModelCutPaste cutPaste_;
		private readonly GridModelRowColOperations rows_;
		private readonly GridModelRowColOperations cols_;
		private readonly GridFormulaEngine formulas_;
		private readonly List<GridControlBase> views_ = new List<GridControlBase>();
		private GridControlBase activeView_;
		private int changeEventsSuspended_;
		private bool changedWhileSuspended_;
		private bool modified_;

		public GridModel()
		{
			selections_ = new GridModelSelections(this);
			commandStack_ = new GridModelCommandStack(this);
			cutPaste_ = new GridModelCutPaste(this);
			rows_ = new GridModelRowColOperations(this, true);
			cols_ = new GridModelRowColOperations(this, false);
			formulas_ = new GridFormulaEngine(this);
			rowHeights_ = new GridModelRowColSizeIndexer(this, true);
			colWidths_ = new GridModelRowColSizeIndexer(this, false);
			defaultStyle_.Font.Facename = GridFontInfo.DefaultFacename;
			defaultStyle_.Font.Size = GridFontInfo.DefaultSize;
			defaultStyle_.TextColor = SystemColors.WindowText;
			defaultStyle_.Interior = new BrushInfo(SystemColors.Window);
			baseStylesMap_.Changed += delegate { OnDataChanged(GridRangeInfo.Table()); };
			RegisterCellModels();
		}

		private void RegisterCellModels()
		{
			GridTextBoxCellModel textBox = new GridTextBoxCellModel(this);
			cellModels_.Add("TextBox", textBox);
			cellModels_.Add("OriginalTextBox", textBox);
			cellModels_.Add("Static", new GridStaticCellModel(this));
			GridHeaderCellModel header = new GridHeaderCellModel(this);
			cellModels_.Add("Header", header);
			cellModels_.Add("ColumnHeaderCell", header);
			cellModels_.Add("RowHeaderCell", header);
			cellModels_.Add("ComboBox", new GridComboBoxCellModel(this));
			cellModels_.Add("CheckBox", new GridCheckBoxCellModel(this));
			cellModels_.Add("MonthCalendar", new GridMonthCalendarCellModel(this));
			cellModels_.Add("PushButton", new GridPushButtonCellModel(this));
			cellModels_.Add("FormulaCell", new GridFormulaCellModel(this));
		}

		#region events

		public event GridQueryCellInfoEventHandler QueryCellInfo;
		public event GridSaveCellInfoEventHandler SaveCellInfo;
		public event GridCellTextEventHandler QueryCellFormattedText;
		public event GridRowColSizeEventHandler QueryColWidth;
		public event GridSelectionChangedEventHandler SelectionChanged;
		public event GridCutPasteEventHandler ClipboardPaste;

		internal void RaiseSelectionChanged(GridRangeInfo range)
		{
			InvalidateViews();
			if (changeEventsSuspended_ > 0)
				return;
			if (SelectionChanged != null)
				SelectionChanged(this, new GridSelectionChangedEventArgs(range));
		}

		internal void RaiseClipboardPaste(GridCutPasteEventArgs e)
		{
			if (ClipboardPaste != null)
				ClipboardPaste(this, e);
		}

		internal int RaiseQueryColWidth(int index, int size)
		{
			if (QueryColWidth == null)
				return size;
			GridRowColSizeEventArgs e = new GridRowColSizeEventArgs(index, size);
			QueryColWidth(this, e);
			return e.Handled ? e.Size : size;
		}

		/// <summary>Stops the notifications of changes (SelectionChanged, repainting the views)
		/// until ResumeChangeEvents; the views are brought up to date then.</summary>
		public void SuspendChangeEvents()
		{
			changeEventsSuspended_++;
		}

		public void ResumeChangeEvents()
		{
			if (changeEventsSuspended_ > 0 && --changeEventsSuspended_ == 0 && changedWhileSuspended_)
			{
				changedWhileSuspended_ = false;
				NotifyViews();
			}
		}

		#endregion

		#region views

		internal void AttachView(GridControlBase view)
		{
			if (!views_.Contains(view))
				views_.Add(view);
			if (activeView_ == null)
				activeView_ = view;
		}

		internal void DetachView(GridControlBase view)
		{
			views_.Remove(view);
			if (activeView_ == view)
				activeView_ = views_.Count > 0 ? views_[0] : null;
		}

		internal GridControlBase ActiveView
		{
			get { return activeView_; }
			set
			{
				if (value != null && views_.Contains(value))
					activeView_ = value;
			}
		}

		internal GridCurrentCell CurrentCellOfActiveView
		{
			get { return activeView_ == null ? null : activeView_.CurrentCell; }
		}

		internal void EndCurrentCellEditsOfViews()
		{
			foreach (GridControlBase v in views_.ToArray())
				if (v.CurrentCell.IsEditing)
					v.CurrentCell.EndEdit();
		}

		internal void InvalidateViews()
		{
			foreach (GridControlBase v in views_)
				v.InvalidateGrid();
		}

		private void NotifyViews()
		{
			foreach (GridControlBase v in views_.ToArray())
				v.OnModelChanged();
		}

		/// <summary>Values or styles changed: formula results are worked out again, the views
		/// repaint.</summary>
		internal void OnDataChanged(GridRangeInfo range)
		{
			formulas_.Invalidate();
			if (changeEventsSuspended_ > 0)
			{
				changedWhileSuspended_ = true;
				return;
			}
			NotifyViews();
		}

		internal void OnSizesChanged()
		{
			if (changeEventsSuspended_ > 0)
			{
				changedWhileSuspended_ = true;
				return;
			}
			NotifyViews();
		}

		/// <summary>The grid's font is the default font of cells that set none.</summary>
		internal void SetDefaultFont(Font font)
		{
			if (font == null)
				return;
			defaultStyle_.Font.Facename = font.Name;
			defaultStyle_.Font.Size = font.SizeInPoints;
		}

		/// <summary>Repaints every view of the model.</summary>
		public void Refresh()
		{
			formulas_.Invalidate();
			NotifyViews();
		}

		/// <summary>Forgets the results and sizes worked out so far, so the next paint asks for
		/// them again.</summary>
		public void ResetVolatileData()
		{
			formulas_.Invalidate();
			NotifyViews();
		}

		#endregion

		#region shape and sizes

		public virtual int RowCount
		{
			get { return rowCount_; }
			set
			{
				rowCount_ = Math.Max(0, value);
				OnSizesChanged();
			}
		}

		public virtual int ColCount
		{
			get { return colCount_; }
			set
			{
				colCount_ = Math.Max(0, value);
				OnSizesChanged();
			}
		}

		public GridModelRowColSizeIndexer RowHeights { get { return rowHeights_; } }

		public GridModelRowColSizeIndexer ColWidths { get { return colWidths_; } }

		/// <summary>Takes over the sizes of another indexer (a designer's saved widths).</summary>
		internal void CopySizes(GridModelRowColSizeIndexer source, bool rows)
		{
			if (source == null)
				return;
			GridModelRowColSizeIndexer target = rows ? rowHeights_ : colWidths_;
			target.Sizes = new Dictionary<int, int>(source.Sizes);
			OnSizesChanged();
		}

		public int DefaultRowHeight
		{
			get { return defaultRowHeight_; }
			set
			{
				defaultRowHeight_ = Math.Max(1, value);
				OnSizesChanged();
			}
		}

		public int DefaultColWidth
		{
			get { return defaultColWidth_; }
			set
			{
				defaultColWidth_ = Math.Max(1, value);
				OnSizesChanged();
			}
		}

		internal int DefaultSizeOf(bool rows, int index)
		{
			if (rows)
				return defaultRowHeight_;
			return index == 0 ? 35 : defaultColWidth_;
		}

		public GridModelRowColOperations Rows { get { return rows_; } }

		public GridModelRowColOperations Cols { get { return cols_; } }

		internal virtual void InsertRange(bool rows, int index, int count)
		{
			if (count <= 0)
				return;
			EndCurrentCellEditsOfViews();
			GridSnapshotUndoAction undo = commandStack_.Recording ? new GridSnapshotUndoAction(CaptureCells()) : null;
			Dictionary<long, GridStyleInfo> moved = new Dictionary<long, GridStyleInfo>();
			foreach (KeyValuePair<long, GridStyleInfo> kv in cells_)
			{
				int r = RowOf(kv.Key), c = ColOf(kv.Key);
				if (rows && r >= index) r += count;
				if (!rows && c >= index) c += count;
				moved[Key(r, c)] = kv.Value;
			}
			cells_ = moved;
			ShiftFormulaReferences(rows, index, count);
			if (rows)
			{
				rowHeights_.Shift(index, count);
				rowCount_ += count;
			}
			else
			{
				colWidths_.Shift(index, count);
				colCount_ += count;
			}
			modified_ = true;
			if (undo != null)
			{
				undo.SetAfter(CaptureCells());
				commandStack_.Record(undo);
			}
			OnDataChanged(GridRangeInfo.Table());
		}

		/// <summary>Moves the cell references of every formula after an insert or removal.</summary>
		private void ShiftFormulaReferences(bool rows, int index, int count)
		{
			foreach (GridStyleInfo style in cells_.Values)
			{
				object v = style.CellValue;
				if (GridFormulaEngine.IsFormula(v))
					style.SetValue("CellValue", GridFormulaEngine.ShiftReferences((string)v, rows, index, count));
			}
		}

		internal virtual void RemoveRange(bool rows, int from, int to)
		{
			if (to < from || from < 1)
				return;
			EndCurrentCellEditsOfViews();
			int count = to - from + 1;
			GridSnapshotUndoAction undo = commandStack_.Recording ? new GridSnapshotUndoAction(CaptureCells()) : null;
			Dictionary<long, GridStyleInfo> moved = new Dictionary<long, GridStyleInfo>();
			foreach (KeyValuePair<long, GridStyleInfo> kv in cells_)
			{
				int r = RowOf(kv.Key), c = ColOf(kv.Key);
				int i = rows ? r : c;
				if (i >= from && i <= to)
					continue;
				if (i > to)
				{
					if (rows) r -= count; else c -= count;
				}
				moved[Key(r, c)] = kv.Value;
			}
			cells_ = moved;
			ShiftFormulaReferences(rows, from, -count);
			if (rows)
			{
				rowHeights_.Shift(from, -count);
				rowCount_ = Math.Max(0, rowCount_ - count);
			}
			else
			{
				colWidths_.Shift(from, -count);
				colCount_ = Math.Max(0, colCount_ - count);
			}
			modified_ = true;
			if (undo != null)
			{
				undo.SetAfter(CaptureCells());
				commandStack_.Record(undo);
			}
			OnDataChanged(GridRangeInfo.Table());
		}

		#endregion

		#region styles

		public GridBaseStylesMap BaseStylesMap { get { return baseStylesMap_; } }

		/// <summary>The style every cell inherits from last.</summary>
		public GridStyleInfo TableStyle
		{
			get { return tableStyle_; }
			set
			{
				tableStyle_ = value ?? new GridStyleInfo();
				OnDataChanged(GridRangeInfo.Table());
			}
		}

		public GridModelOptions Options { get { return options_; } }

		public GridCellModelCollection CellModels { get { return cellModels_; } }

		public GridModelSelections Selections { get { return selections_; } }

		public GridModelCommandStack CommandStack { get { return commandStack_; } }

		public GridModelCutPaste CutPaste { get { return cutPaste_; } }

		/// <summary>Whether the cells changed since this was last cleared.</summary>
		public bool Modified
		{
			get { return modified_; }
			set { modified_ = value; }
		}

		internal static long Key(int row, int col)
		{
			return ((long)row << 32) | (uint)col;
		}

		internal static int RowOf(long key)
		{
			return (int)(key >> 32);
		}

		internal static int ColOf(long key)
		{
			return (int)(key & 0xffffffff);
		}

		/// <summary>The combined style of a cell; setting its properties changes the cell.</summary>
		public GridStyleInfo this[int rowIndex, int colIndex]
		{
			get
			{
				GridStyleInfo s = GetCombinedCellStyle(rowIndex, colIndex);
				s.identity_ = new GridStyleIdentity(this, rowIndex, colIndex);
				return s;
			}
		}

		/// <summary>The style stored for the cell itself (null when it has none).</summary>
		internal virtual GridStyleInfo GetStoredStyle(int row, int col)
		{
			GridStyleInfo s;
			return cells_.TryGetValue(Key(row, col), out s) ? s : null;
		}

		internal GridStyleInfo GetStoredStyleCopy(int row, int col)
		{
			GridStyleInfo s = GetStoredStyle(row, col);
			return s == null ? null : s.Clone();
		}

		/// <summary>Puts a stored style in place, as undo does; no events.</summary>
		internal virtual void PutStoredStyle(int row, int col, GridStyleInfo style)
		{
			if (style == null || style.IsEmpty)
				cells_.Remove(Key(row, col));
			else
				cells_[Key(row, col)] = style;
		}

		/// <summary>The style a column gives its cells (a bound column's), or null.</summary>
		internal virtual GridStyleInfo GetColumnStyle(int col)
		{
			return null;
		}

		/// <summary>The text of a header cell that holds no value of its own.</summary>
		internal virtual string GetHeaderText(int row, int col)
		{
			if (row == 0 && col > 0)
				return GridFormulaEngine.ColumnName(col);
			if (col == 0 && row > 0)
				return row.ToString(CultureInfo.InvariantCulture);
			return string.Empty;
		}

		/// <summary>The base style a cell uses when its style names none.</summary>
		internal string DefaultBaseStyleName(int row, int col)
		{
			if (row == 0)
				return "Column Header";
			if (col == 0)
				return "Row Header";
			return "Standard";
		}

		/// <summary>
		/// The combined style of a cell (see the file's opening comment), after the model's
		/// QueryCellInfo handlers have had their say.
		/// </summary>
		internal GridStyleInfo GetCombinedCellStyle(int row, int col)
		{
			GridStyleInfo s = new GridStyleInfo();
			GridStyleInfo stored = GetStoredStyle(row, col);
			if (stored != null)
				s.CopyFrom(stored, true);
			FillDataValue(row, col, s);
			GridStyleInfo colStyle = row > 0 ? GetColumnStyle(col) : null;
			if (colStyle != null)
				s.CopyFrom(colStyle, false);
			if ((row == 0 || col == 0) && !s.HasValue("CellValue"))
				s.SetValue("CellValue", GetHeaderText(row, col));
			List<string> visited = new List<string>();
			string baseName = s.HasValue("BaseStyle") && s.BaseStyle.Length > 0 ? s.BaseStyle : DefaultBaseStyleName(row, col);
			while (!string.IsNullOrEmpty(baseName) && !visited.Contains(baseName.ToLowerInvariant()))
			{
				visited.Add(baseName.ToLowerInvariant());
				GridBaseStyle bs = baseStylesMap_.Find(baseName);
				if (bs == null)
					break;
				s.CopyFrom(bs.StyleInfo, false);
				baseName = bs.StyleInfo.HasValue("BaseStyle") ? bs.StyleInfo.BaseStyle : null;
			}
			if (!visited.Contains("standard"))
			{
				GridBaseStyle standard = baseStylesMap_.Find("Standard");
				if (standard != null)
				{
					if (row == 0 || col == 0)
					{
						// Headers take the standard font and text colour, not its cell type or
						// background.
						GridStyleInfo copy = standard.StyleInfo.Clone();
						copy.ResetValue("CellType");
						copy.ResetValue("Interior");
						copy.ResetValue("Format");
						s.CopyFrom(copy, false);
					}
					else
						s.CopyFrom(standard.StyleInfo, false);
				}
			}
			s.CopyFrom(tableStyle_, false);
			s.CopyFrom(defaultStyle_, false);
			if (QueryCellInfo != null)
			{
				GridQueryCellInfoEventArgs e = new GridQueryCellInfoEventArgs(row, col, s);
				QueryCellInfo(this, e);
			}
			s.formattedText_ = null;
			s.originModel_ = this;
			s.originRow_ = row;
			s.originCol_ = col;
			return s;
		}

		/// <summary>Puts the data value of a bound cell into the style; nothing here.</summary>
		internal virtual void FillDataValue(int row, int col, GridStyleInfo style)
		{
		}

		/// <summary>The style holding what all cells of the range have in common.</summary>
		public GridStyleInfo GetCombinedStyle(GridRangeInfo range)
		{
			GridStyleInfo result = null;
			GridRangeInfo cells = range == null ? GridRangeInfo.Empty : range.ExpandRange(RowCount, ColCount);
			if (cells.IsEmpty)
				return new GridStyleInfo();
			for (int r = cells.Top; r <= cells.Bottom; r++)
				for (int c = cells.Left; c <= cells.Right; c++)
				{
					GridStyleInfo s = GetCombinedCellStyle(r, c);
					if (result == null)
						result = new GridStyleInfo(s);
					else
						result.IntersectWith(s);
				}
			return result ?? new GridStyleInfo();
		}

		/// <summary>The style holding what all cells of all the ranges have in common.</summary>
		public GridStyleInfo GetCombinedStyle(GridRangeInfoList ranges)
		{
			GridStyleInfo result = null;
			if (ranges != null)
				foreach (GridRangeInfo r in ranges)
				{
					GridStyleInfo s = GetCombinedStyle(r);
					if (result == null)
						result = s;
					else
						result.IntersectWith(s);
				}
			return result ?? new GridStyleInfo();
		}

		/// <summary>The combined styles of the range's cells, row by row.</summary>
		public GridStyleInfo[] GetCellsInfo(GridRangeInfo range)
		{
			List<GridStyleInfo> list = new List<GridStyleInfo>();
			GridRangeInfo cells = range == null ? GridRangeInfo.Empty : range.ExpandRange(RowCount, ColCount);
			if (range != null && !range.IsEmpty && range.RangeType == GridRangeInfoType.Cells)
				cells = range;
			if (!cells.IsEmpty)
				for (int r = cells.Top; r <= cells.Bottom; r++)
					for (int c = cells.Left; c <= cells.Right; c++)
						list.Add(GetCombinedCellStyle(r, c));
			return list.ToArray();
		}

		/// <summary>
		/// Applies a style to every cell of the range: Override sets the properties the style
		/// holds; Replace puts the style's formatting in place of the cells' own. One undo step;
		/// SaveCellInfo is raised for each cell.
		/// </summary>
		public void ChangeCells(GridRangeInfo range, GridStyleInfo style, StyleModifyType modifyType)
		{
			if (range == null || style == null)
				return;
			GridRangeInfo cells = range.ExpandRange(RowCount, ColCount);
			if (range.RangeType == GridRangeInfoType.Cells)
			{
				// cells outside the grid are left alone; header cells (row or column 0) may be set
				if (range.Top > RowCount || range.Left > ColCount)
					return;
				cells = GridRangeInfo.Cells(Math.Max(0, range.Top), Math.Max(0, range.Left), Math.Min(RowCount, range.Bottom), Math.Min(ColCount, range.Right));
			}
			if (cells.IsEmpty)
				return;
			commandStack_.BeginTransaction();
			try
			{
				for (int r = cells.Top; r <= cells.Bottom; r++)
					for (int c = cells.Left; c <= cells.Right; c++)
						ChangeCell(r, c, style, modifyType);
			}
			finally
			{
				commandStack_.EndTransaction();
			}
			OnDataChanged(cells);
		}

		private void ChangeCell(int row, int col, GridStyleInfo style, StyleModifyType modifyType)
		{
			if (SaveCellInfo != null)
			{
				GridSaveCellInfoEventArgs e = new GridSaveCellInfoEventArgs(row, col, style);
				SaveCellInfo(this, e);
				if (e.Handled)
					return;
			}
			GridStyleInfo before = GetStoredStyle(row, col);
			GridStyleInfo after = before == null ? new GridStyleInfo() : before.Clone();
			after.ModifyStyle(style, modifyType);
			StoreCellStyle(row, col, before, after);
		}

		/// <summary>Stores a cell's new style (recording the undo step).</summary>
		internal virtual void StoreCellStyle(int row, int col, GridStyleInfo before, GridStyleInfo after)
		{
			commandStack_.Record(new GridCellUndoAction(row, col, before, after));
			PutStoredStyle(row, col, after);
			modified_ = true;
		}

		/// <summary>A property set on a style read from the indexer.</summary>
		internal void ChangeCellFromIndexer(int row, int col, GridStyleInfo delta)
		{
			ChangeCells(GridRangeInfo.Cell(row, col), delta, StyleModifyType.Override);
		}

		/// <summary>Puts a whole stored style in a cell (a paste), as one change.</summary>
		internal void ReplaceStoredStyle(int row, int col, GridStyleInfo style)
		{
			GridStyleInfo before = GetStoredStyle(row, col);
			StoreCellStyle(row, col, before, style ?? new GridStyleInfo());
		}

		/// <summary>Empties the cells of the ranges: their values, or values and formats.</summary>
		internal void ClearCells(GridRangeInfoList ranges, bool valuesOnly)
		{
			commandStack_.BeginTransaction();
			try
			{
				foreach (GridRangeInfo range in ranges)
				{
					GridRangeInfo cells = range.ExpandRange(RowCount, ColCount);
					if (cells.IsEmpty)
						continue;
					for (int r = Math.Max(1, cells.Top); r <= cells.Bottom; r++)
						for (int c = Math.Max(1, cells.Left); c <= cells.Right; c++)
						{
							GridStyleInfo before = GetStoredStyle(r, c);
							if (before == null)
								continue;
							GridStyleInfo after = before.Clone();
							if (valuesOnly)
								after.ResetValue("CellValue");
							else
								after = new GridStyleInfo();
							StoreCellStyle(r, c, before, after);
						}
				}
			}
			finally
			{
				commandStack_.EndTransaction();
			}
			OnDataChanged(GridRangeInfo.Table());
		}

		/// <summary>Empties the selected cells (or the current cell): only their values when
		/// clearValuesOnly is set, otherwise their formats too.</summary>
		public void Clear(bool clearValuesOnly)
		{
			EndCurrentCellEditsOfViews();
			GridRangeInfoList ranges;
			selections_.GetSelectedRanges(out ranges, true);
			ClearCells(ranges, clearValuesOnly);
		}

		#endregion

		#region values and text

		/// <summary>A value as text: empty for null and DBNull.</summary>
		internal static string ValueToText(object value)
		{
			if (value == null || value is DBNull)
				return string.Empty;
			if (value is DateTime)
			{
				DateTime d = (DateTime)value;
				return d.TimeOfDay == TimeSpan.Zero ? d.ToShortDateString() : d.ToString(CultureInfo.CurrentCulture);
			}
			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}

		/// <summary>A value as the cell shows it: numbers and dates in the style's Format.</summary>
		internal static string FormatValue(GridStyleInfo style, object value)
		{
			string format = style.Format;
			if (!string.IsNullOrEmpty(format))
			{
				IFormattable f = value as IFormattable;
				if (f != null && !(value is Enum))
				{
					try
					{
						return f.ToString(format, CultureInfo.CurrentCulture);
					}
					catch (FormatException)
					{
					}
				}
			}
			return ValueToText(value);
		}

		/// <summary>The text a cell shows: a formula's result or the formatted value, then what
		/// the QueryCellFormattedText handlers make of it.</summary>
		internal string GetFormattedText(GridStyleInfo style, int row, int col)
		{
			object value = style.CellValue;
			string text;
			if (IsFormulaType(style))
			{
				if (GridFormulaEngine.IsFormula(value))
					text = GridFormulaEngine.ResultToText(formulas_.GetResult(row, col, (string)value), style.Format);
				else
				{
					double d;
					string s = value as string;
					if (s != null && style.Format.Length > 0 && GridFormulaEngine.TryNumber(s, out d))
						text = GridFormulaEngine.ResultToText(d, style.Format);
					else
						text = FormatValue(style, value);
				}
			}
			else
				text = FormatValue(style, value);
			if (QueryCellFormattedText != null)
			{
				GridCellTextEventArgs e = new GridCellTextEventArgs(text, value, style);
				QueryCellFormattedText(this, e);
				if (e.Handled)
					text = e.Text ?? string.Empty;
			}
			return text;
		}

		private bool IsFormulaType(GridStyleInfo style)
		{
			return cellModels_[style.CellType] is GridFormulaCellModel;
		}

		internal bool IsFormulaCell(int row, int col)
		{
			return IsFormulaType(GetCombinedCellStyle(row, col));
		}

		/// <summary>The value a formula reads from a cell.</summary>
		internal object GetCellValueForFormula(int row, int col)
		{
			if (QueryCellInfo != null)
				return GetCombinedCellStyle(row, col).CellValue;
			GridStyleInfo s = new GridStyleInfo();
			GridStyleInfo stored = GetStoredStyle(row, col);
			if (stored != null)
				s.CopyFrom(stored, true);
			FillDataValue(row, col, s);
			return s.CellValue;
		}

		/// <summary>Works the formulas of the range out again and repaints.</summary>
		internal void RecalculateFormulas()
		{
			formulas_.Invalidate();
			NotifyViews();
		}

		/// <summary>
		/// Converts what was typed into a cell to the value stored: to the style's CellValueType
		/// when it names one; text that is not a number stays text.
		/// </summary>
		internal static object ConvertTypedValue(string text, Type type)
		{
			if (type == null || type == typeof(string) || type == typeof(object))
				return text;
			if (text == null || text.Trim().Length == 0)
				return DBNull.Value;
			try
			{
				if (type == typeof(DateTime))
					return DateTime.Parse(text, CultureInfo.CurrentCulture);
				if (type == typeof(bool))
					return bool.Parse(text);
				return Convert.ChangeType(text, type, CultureInfo.CurrentCulture);
			}
			catch (Exception)
			{
				return text;
			}
		}

		#endregion

		#region saving and loading

		internal GridModelData CaptureCells()
		{
			GridModelData d = new GridModelData();
			d.RowCount = rowCount_;
			d.ColCount = colCount_;
			d.DefaultRowHeight = defaultRowHeight_;
			d.DefaultColWidth = defaultColWidth_;
			List<long> keys = new List<long>(cells_.Keys);
			d.CellKeys = keys.ToArray();
			d.CellStyles = new GridStyleInfo[keys.Count];
			for (int i = 0; i < keys.Count; i++)
				d.CellStyles[i] = cells_[keys[i]].Clone();
			d.RowHeights = new Dictionary<int, int>(rowHeights_.Sizes);
			d.ColWidths = new Dictionary<int, int>(colWidths_.Sizes);
			return d;
		}

		internal void RestoreCells(GridModelData d)
		{
			rowCount_ = d.RowCount;
			colCount_ = d.ColCount;
			cells_ = new Dictionary<long, GridStyleInfo>();
			for (int i = 0; i < d.CellKeys.Length; i++)
				cells_[d.CellKeys[i]] = d.CellStyles[i].Clone();
			rowHeights_.Sizes = new Dictionary<int, int>(d.RowHeights);
			colWidths_.Sizes = new Dictionary<int, int>(d.ColWidths);
		}

		/// <summary>Writes the model (cells, sizes, base styles, table style) to a file.</summary>
		public void SaveBinary(string fileName)
		{
			EndCurrentCellEditsOfViews();
			GridModelData d = CaptureCells();
			GridBaseStyle[] bases = baseStylesMap_.ToArray();
			d.BaseStyleNames = new string[bases.Length];
			d.BaseStyles = new GridStyleInfo[bases.Length];
			for (int i = 0; i < bases.Length; i++)
			{
				d.BaseStyleNames[i] = bases[i].Name;
				d.BaseStyles[i] = bases[i].StyleInfo;
			}
			d.TableStyle = tableStyle_;
			using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				new BinaryFormatter().Serialize(fs, d);
			modified_ = false;
		}

		/// <summary>A model read from a file SaveBinary wrote.</summary>
		public static GridModel LoadBinary(string fileName)
		{
			GridModelData d;
			using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				d = new BinaryFormatter().Deserialize(fs) as GridModelData;
			}
			if (d == null)
				throw new SerializationException("The file " + fileName + " does not hold a grid.");
			GridModel m = new GridModel();
			m.RestoreCells(d);
			m.defaultRowHeight_ = d.DefaultRowHeight > 0 ? d.DefaultRowHeight : m.defaultRowHeight_;
			m.defaultColWidth_ = d.DefaultColWidth > 0 ? d.DefaultColWidth : m.defaultColWidth_;
			if (d.BaseStyleNames != null)
			{
				GridBaseStyle[] bases = new GridBaseStyle[d.BaseStyleNames.Length];
				for (int i = 0; i < bases.Length; i++)
					bases[i] = new GridBaseStyle(d.BaseStyleNames[i], d.BaseStyles[i] ?? new GridStyleInfo());
				m.baseStylesMap_.AddRange(bases);
			}
			if (d.TableStyle != null)
				m.tableStyle_ = d.TableStyle;
			m.modified_ = false;
			return m;
		}

		#endregion
	}
}
