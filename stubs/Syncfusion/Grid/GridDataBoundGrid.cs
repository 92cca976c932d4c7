// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: a grid bound to a list (a DataTable, a DataView or another
// bindable list). Row 0 shows the columns' header texts; grid row n shows list entry n - 1, so a
// sorted DataView's order is the grid's order. The columns are the GridBoundColumns in their
// order (all the list's columns when there are none). The grid goes through the form's
// CurrencyManager for the list: its current row follows the manager's Position and the other way
// round. Edits are written to the entry (a DataRowView starts its edit) and the entry's edit ends
// when the current cell leaves its row or Binder.EndEdit is called. Assigning a DataSource puts
// the current cell on the list's current row and raises RowEnter for it. With EnableAddNew a last,
// empty row adds an entry when it is edited; with EnableRemove the Delete key deletes the
// selected rows (RowsDeleting, RowsDeleted); a click (or double-click) on a column header sorts
// by that column as SortBehavior says.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Styles;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>A column of a bound grid: the list field it shows, its header and its style.</summary>
	public class GridBoundColumn
	{
		private string mappingName_ = string.Empty;
		private string headerText_ = string.Empty;
		private bool readOnly_;
		private GridStyleInfo styleInfo_ = new GridStyleInfo();

		public GridBoundColumn()
		{
		}

		/// <summary>The name of the list field (the DataColumn) shown.</summary>
		public string MappingName
		{
			get { return mappingName_; }
			set { mappingName_ = value ?? string.Empty; }
		}

		/// <summary>The header text; the mapping name when empty.</summary>
		public string HeaderText
		{
			get { return headerText_; }
			set { headerText_ = value ?? string.Empty; }
		}

		public bool ReadOnly
		{
			get { return readOnly_; }
			set { readOnly_ = value; }
		}

		/// <summary>The style of the column's cells.</summary>
		public GridStyleInfo StyleInfo
		{
			get { return styleInfo_; }
			set { styleInfo_ = value ?? new GridStyleInfo(); }
		}
	}

	/// <summary>The bound columns of a grid, in order (an ArrayList of GridBoundColumn).</summary>
	public class GridBoundColumnsCollection : ArrayList
	{
		private readonly GridDataBoundGrid grid_;

		internal GridBoundColumnsCollection(GridDataBoundGrid grid)
		{
			grid_ = grid;
		}

		public new GridBoundColumn this[int index]
		{
			get { return (GridBoundColumn)base[index]; }
			set
			{
				base[index] = value;
				grid_.OnColumnsChanged();
			}
		}

		/// <summary>The column showing that field, or null.</summary>
		public GridBoundColumn this[string mappingName]
		{
			get
			{
				foreach (GridBoundColumn c in this)
					if (string.Equals(c.MappingName, mappingName, StringComparison.OrdinalIgnoreCase))
						return c;
				return null;
			}
		}

		public int Add(GridBoundColumn column)
		{
			int i = base.Add(column);
			grid_.OnColumnsChanged();
			return i;
		}

		public void AddRange(GridBoundColumn[] columns)
		{
			if (columns == null)
				return;
			base.AddRange(columns);
			grid_.OnColumnsChanged();
		}

		public override void Clear()
		{
			base.Clear();
			grid_.OnColumnsChanged();
		}

		/// <summary>Whether a column shows that field.</summary>
		public bool Contains(string mappingName)
		{
			return this[mappingName] != null;
		}

		public bool Contains(GridBoundColumn column)
		{
			return base.Contains(column);
		}
	}

	/// <summary>
	/// The link between a bound grid and its list: the CurrencyManager of the grid's binding
	/// context for DataSource and DataMember.
	/// </summary>
	public class GridModelDataBinder
	{
		internal sealed class Column
		{
			internal string HeaderText;
			internal bool ReadOnly;
			internal GridBoundColumn Bound;
			internal PropertyDescriptor Property;
		}

		private readonly GridDataBoundGrid grid_;
		private CurrencyManager manager_;
		private BindingContext ownContext_;
		private List<Column> columns_ = new List<Column>();
		private int suspended_;
		private bool syncingPosition_;

		internal GridModelDataBinder(GridDataBoundGrid grid)
		{
			grid_ = grid;
		}

		internal CurrencyManager Manager { get { return manager_; } }

		internal IList List { get { return manager_ == null ? null : manager_.List; } }

		internal int RecordCount
		{
			get
			{
				IList list = List;
				return list == null ? 0 : list.Count;
			}
		}

		internal List<Column> Columns { get { return columns_; } }

		/// <summary>Whether the last grid row adds an entry.</summary>
		internal bool HasAddNewRow
		{
			get
			{
				if (!grid_.EnableAddNew || manager_ == null)
					return false;
				IBindingList bl = List as IBindingList;
				return bl != null && bl.AllowNew && !(List is Array);
			}
		}

		/// <summary>(Re)connects to the list the grid's DataSource names.</summary>
		internal void Bind()
		{
			if (manager_ != null)
			{
				manager_.ListChanged -= OnListChanged;
				manager_.PositionChanged -= OnPositionChanged;
				manager_ = null;
			}
			object source = grid_.DataSource;
			if (source != null)
			{
				BindingContext ctx = grid_.BindingContext;
				if (ctx == null)
				{
					if (ownContext_ == null)
						ownContext_ = new BindingContext();
					ctx = ownContext_;
				}
				manager_ = ctx[source, grid_.DataMember ?? string.Empty] as CurrencyManager;
				if (manager_ != null)
				{
					manager_.ListChanged += OnListChanged;
					manager_.PositionChanged += OnPositionChanged;
				}
			}
			InitializeColumns();
		}

		/// <summary>Builds the grid's columns again from GridBoundColumns (or, when there are
		/// none, from the list's fields).</summary>
		public void InitializeColumns()
		{
			List<Column> cols = new List<Column>();
			PropertyDescriptorCollection props = null;
			if (manager_ != null)
			{
				try
				{
					props = manager_.GetItemProperties();
				}
				catch (Exception)
				{
					props = null;
				}
			}
			if (grid_.GridBoundColumns.Count > 0)
			{
				foreach (GridBoundColumn b in grid_.GridBoundColumns)
				{
					Column c = new Column();
					c.HeaderText = b.HeaderText.Length > 0 ? b.HeaderText : b.MappingName;
					c.ReadOnly = b.ReadOnly;
					c.Bound = b;
					c.Property = props == null || b.MappingName.Length == 0 ? null : props.Find(b.MappingName, true);
					cols.Add(c);
				}
			}
			else if (props != null)
			{
				foreach (PropertyDescriptor pd in props)
				{
					if (typeof(IList).IsAssignableFrom(pd.PropertyType) && pd.PropertyType != typeof(string))
						continue;
					Column c = new Column();
					c.HeaderText = pd.DisplayName;
					c.ReadOnly = pd.IsReadOnly;
					c.Property = pd;
					cols.Add(c);
				}
			}
			columns_ = cols;
			Refresh();
		}

		internal Column ColumnAt(int col)
		{
			return col >= 1 && col <= columns_.Count ? columns_[col - 1] : null;
		}

		internal object GetValue(int record, int col)
		{
			Column c = ColumnAt(col);
			IList list = List;
			if (c == null || c.Property == null || list == null || record < 0 || record >= list.Count)
				return null;
			try
			{
				return c.Property.GetValue(list[record]);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>Writes a value to a field of an entry, converted to the field's type (empty
		/// text becomes DBNull for fields that are not text).</summary>
		internal void SetValue(int record, int col, object value)
		{
			Column c = ColumnAt(col);
			IList list = List;
			if (c == null || c.Property == null || list == null || record < 0 || record >= list.Count)
				return;
			IEditableObject entry = list[record] as IEditableObject;
			if (entry != null)
				entry.BeginEdit();
			c.Property.SetValue(list[record], ConvertTo(value, c.Property.PropertyType));
		}

		internal static object ConvertTo(object value, Type type)
		{
			if (value == null || value is DBNull)
				return DBNull.Value;
			Type t = Nullable.GetUnderlyingType(type) ?? type;
			if (t == typeof(object) || t.IsInstanceOfType(value))
				return value;
			string s = value as string;
			if (s != null && s.Trim().Length == 0 && t != typeof(string))
				return DBNull.Value;
			if (t == typeof(string))
				return Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
			if (t == typeof(DateTime) && s != null)
				return DateTime.Parse(s, System.Globalization.CultureInfo.CurrentCulture);
			if (t == typeof(bool) && s != null)
				return bool.Parse(s);
			return Convert.ChangeType(value, t, System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>Adds an entry to the list (editing the add-new row); its index, or -1.</summary>
		internal int AddNew()
		{
			if (manager_ == null)
				return -1;
			manager_.AddNew();
			return manager_.Position;
		}

		/// <summary>Stops following the list's changes until ResumeBinding.</summary>
		public void SuspendBinding()
		{
			suspended_++;
		}

		/// <summary>Follows the list again and shows its present state.</summary>
		public void ResumeBinding()
		{
			if (suspended_ > 0 && --suspended_ == 0)
				InitializeColumns();
		}

		/// <summary>Stores the current cell's edit and ends the edit of the current entry, so
		/// its values reach the list.</summary>
		public void EndEdit()
		{
			GridCurrentCell cc = grid_.CurrentCell;
			if (cc.IsEditing)
				cc.ConfirmChanges();
			if (manager_ != null && manager_.Count > 0)
				manager_.EndCurrentEdit();
		}

		internal void Refresh()
		{
			if (suspended_ > 0)
				return;
			grid_.OnDataChanged();
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded
				|| e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
				|| e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
			{
				if (suspended_ == 0)
					InitializeColumns();
				return;
			}
			Refresh();
		}

		private void OnPositionChanged(object sender, EventArgs e)
		{
			if (syncingPosition_ || manager_ == null)
				return;
			grid_.OnListPositionChanged(manager_.Position);
		}

		/// <summary>Makes the list's position follow the grid's current row.</summary>
		internal void SetPosition(int record)
		{
			if (manager_ == null || record < 0 || record >= manager_.Count || manager_.Position == record)
				return;
			syncingPosition_ = true;
			try
			{
				manager_.Position = record;
			}
			finally
			{
				syncingPosition_ = false;
			}
		}
	}

	/// <summary>The model of a bound grid: its cells come from the binder.</summary>
	internal sealed class GridDataBoundGridModel : GridModel
	{
		private readonly GridDataBoundGrid grid_;
		private readonly Dictionary<long, GridStyleInfo> volatile_ = new Dictionary<long, GridStyleInfo>();

		internal GridDataBoundGridModel(GridDataBoundGrid grid)
		{
			grid_ = grid;
		}

		public override int RowCount
		{
			get
			{
				GridModelDataBinder b = grid_.Binder;
				return b.RecordCount + (b.HasAddNewRow ? 1 : 0);
			}
			set
			{
			}
		}

		public override int ColCount
		{
			get { return grid_.Binder.Columns.Count; }
			set
			{
			}
		}

		internal override GridStyleInfo GetStoredStyle(int row, int col)
		{
			GridStyleInfo s;
			return volatile_.TryGetValue(Key(row, col), out s) ? s : null;
		}

		internal override void PutStoredStyle(int row, int col, GridStyleInfo style)
		{
			if (style == null)
			{
				volatile_.Remove(Key(row, col));
				return;
			}
			if (row >= 1 && col >= 1 && style.HasValue("CellValue"))
			{
				int record = row - 1;
				if (record < grid_.Binder.RecordCount)
					grid_.Binder.SetValue(record, col, style.CellValue);
				style = style.Clone();
				style.ResetValue("CellValue");
			}
			if (style.IsEmpty)
				volatile_.Remove(Key(row, col));
			else
				volatile_[Key(row, col)] = style;
		}

		internal override void StoreCellStyle(int row, int col, GridStyleInfo before, GridStyleInfo after)
		{
			PutStoredStyle(row, col, after);
			Modified = true;
		}

		internal void ClearVolatile()
		{
			volatile_.Clear();
		}

		internal override GridStyleInfo GetColumnStyle(int col)
		{
			GridModelDataBinder.Column c = grid_.Binder.ColumnAt(col);
			if (c == null)
				return null;
			GridStyleInfo s = c.Bound != null ? c.Bound.StyleInfo.Clone() : new GridStyleInfo();
			if ((c.ReadOnly || c.Property == null || c.Property.IsReadOnly) && !s.HasValue("ReadOnly"))
				s.ReadOnly = true;
			if (c.Property != null && !s.HasValue("CellValueType"))
				s.CellValueType = Nullable.GetUnderlyingType(c.Property.PropertyType) ?? c.Property.PropertyType;
			return s;
		}

		internal override string GetHeaderText(int row, int col)
		{
			if (row == 0)
			{
				GridModelDataBinder.Column c = grid_.Binder.ColumnAt(col);
				return c == null ? string.Empty : c.HeaderText;
			}
			return string.Empty;
		}

		internal override void FillDataValue(int row, int col, GridStyleInfo style)
		{
			if (row < 1 || col < 1)
				return;
			int record = row - 1;
			if (record >= grid_.Binder.RecordCount)
				return;
			object v = grid_.Binder.GetValue(record, col);
			if (v != null)
				style.SetValue("CellValue", v);
		}

		internal override void InsertRange(bool rows, int index, int count)
		{
		}

		internal override void RemoveRange(bool rows, int from, int to)
		{
		}
	}

	/// <summary>A grid bound to a list; see the file's opening comment.</summary>
	public class GridDataBoundGrid : GridControlBase
	{
		private object dataSource_;
		private string dataMember_ = string.Empty;
		private GridBoundColumnsCollection boundColumns_;
		private GridModelDataBinder binder_;
		private bool enableAddNew_ = true;
		private bool enableEdit_ = true;
		private bool enableRemove_ = true;
		private GridSortBehavior sortBehavior_ = GridSortBehavior.DoubleClick;

		public GridDataBoundGrid()
		{
		}

		internal override GridModel CreateModel()
		{
			boundColumns_ = new GridBoundColumnsCollection(this);
			binder_ = new GridModelDataBinder(this);
			return new GridDataBoundGridModel(this);
		}

		internal override bool IsPlainGrid { get { return false; } }

		/// <summary>The list shown: a DataTable, a DataView or another bindable list.</summary>
		public object DataSource
		{
			get { return dataSource_; }
			set
			{
				if (CurrentCell.IsEditing)
					CurrentCell.CancelEdit();
				CurrencyManager old = binder_.Manager;
				if (old != null && old.Count > 0)
				{
					try
					{
						old.EndCurrentEdit();
					}
					catch (Exception)
					{
						old.CancelCurrentEdit();
					}
				}
				dataSource_ = value;
				((GridDataBoundGridModel)Model).ClearVolatile();
				binder_.Bind();
				SyncCurrentCellToList();
				// the current cell is on the list's current row now: that row is entered
				if (CurrentCell.HasCurrentCell && CurrentCell.RowIndex <= binder_.RecordCount)
					RaiseRowEnter(new GridRowEventArgs(CurrentCell.RowIndex));
			}
		}

		public string DataMember
		{
			get { return dataMember_; }
			set
			{
				dataMember_ = value ?? string.Empty;
				if (dataSource_ != null)
					binder_.Bind();
			}
		}

		public GridBoundColumnsCollection GridBoundColumns { get { return boundColumns_; } }

		public GridModelDataBinder Binder { get { return binder_; } }

		public bool EnableAddNew
		{
			get { return enableAddNew_; }
			set { enableAddNew_ = value; OnDataChanged(); }
		}

		public bool EnableEdit
		{
			get { return enableEdit_; }
			set
			{
				enableEdit_ = value;
				if (!value && CurrentCell.IsEditing)
					CurrentCell.CancelEdit();
			}
		}

		public bool EnableRemove
		{
			get { return enableRemove_; }
			set { enableRemove_ = value; }
		}

		public GridSortBehavior SortBehavior
		{
			get { return sortBehavior_; }
			set { sortBehavior_ = value; }
		}

		/// <summary>Whether list changes repaint the grid at once (it always follows them).</summary>
		public bool UseListChangedEvent { get; set; }

		internal void OnColumnsChanged()
		{
			if (binder_ != null)
				binder_.InitializeColumns();
		}

		/// <summary>The list or its columns changed.</summary>
		internal void OnDataChanged()
		{
			if (binder_ == null)
				return;
			GridModel m = Model;
			int rows = m.RowCount;
			GridCurrentCell cc = CurrentCell;
			if (cc.HasCurrentCell && cc.RowIndex > rows)
			{
				if (rows >= 1)
					cc.QuietMove(rows, Math.Min(cc.ColIndex, m.ColCount));
				else
					cc.Reset();
			}
			else if (!cc.HasCurrentCell && rows >= 1 && m.ColCount >= 1)
				SyncCurrentCellToList();
			m.OnDataChanged(GridRangeInfo.Table());
		}

		private void SyncCurrentCellToList()
		{
			CurrencyManager cm = binder_.Manager;
			GridCurrentCell cc = CurrentCell;
			if (cm == null || Model.RowCount < 1 || Model.ColCount < 1)
			{
				if (cm == null || Model.RowCount < 1)
					cc.Reset();
				return;
			}
			int row = Math.Max(0, cm.Position) + 1;
			int col = cc.HasCurrentCell ? Math.Min(Math.Max(0, cc.ColIndex), Model.ColCount) : 1;
			cc.QuietMove(row, col);
		}

		/// <summary>The manager's position moved: the current cell goes to that row.</summary>
		internal void OnListPositionChanged(int position)
		{
			if (position < 0)
				return;
			GridCurrentCell cc = CurrentCell;
			int row = position + 1;
			if (cc.RowIndex == row)
				return;
			int col = cc.HasCurrentCell ? cc.ColIndex : (Model.ColCount >= 1 ? 1 : 0);
			cc.QuietMove(row, col);
			EnsureCellVisible(row, -1);
		}

		protected override void OnBindingContextChanged(EventArgs e)
		{
			base.OnBindingContextChanged(e);
			if (dataSource_ != null && BindingContext != null && (binder_.Manager == null || BindingContext[dataSource_, dataMember_] != binder_.Manager))
			{
				binder_.Bind();
				SyncCurrentCellToList();
			}
		}

		#region hooks

		internal override int LastRow { get { return Model.RowCount; } }

		internal override bool ShowsRowMarker { get { return true; } }

		/// <summary>1 when the list is sorted up by the column's field, -1 down, else 0.</summary>
		internal override int SortDirectionOf(int col)
		{
			IBindingList bl = binder_.List as IBindingList;
			GridModelDataBinder.Column c = binder_.ColumnAt(col);
			if (bl == null || c == null || c.Property == null || !bl.SupportsSorting || !bl.IsSorted || bl.SortProperty == null
				|| !string.Equals(bl.SortProperty.Name, c.Property.Name, StringComparison.OrdinalIgnoreCase))
				return 0;
			return bl.SortDirection == ListSortDirection.Ascending ? 1 : -1;
		}

		internal override bool IsBooleanColumn(int col)
		{
			GridModelDataBinder.Column c = binder_.ColumnAt(col);
			return c != null && c.Property != null && (Nullable.GetUnderlyingType(c.Property.PropertyType) ?? c.Property.PropertyType) == typeof(bool);
		}

		internal override bool CanEditCell(int row, int col, GridStyleInfo style)
		{
			if (!enableEdit_ || !base.CanEditCell(row, col, style))
				return false;
			GridModelDataBinder.Column c = binder_.ColumnAt(col);
			if (c == null || c.ReadOnly)
				return false;
			if (c.Property == null)
				return false;
			return row <= binder_.RecordCount || binder_.HasAddNewRow;
		}

		internal override void OnCurrentRowLeaving(int row)
		{
			CurrencyManager cm = binder_.Manager;
			if (cm != null && cm.Count > 0 && row - 1 == cm.Position)
			{
				try
				{
					cm.EndCurrentEdit();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, Text);
					cm.CancelCurrentEdit();
				}
			}
		}

		internal override void OnCurrentRowChanged(int row)
		{
			binder_.SetPosition(row - 1);
		}

		/// <summary>Focus leaving the grid stores the cell's edit and ends the entry's edit, so
		/// what was typed reaches the list.</summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			binder_.EndEdit();
			base.OnValidating(e);
		}

		internal override object StoreCurrentCellValue(int row, int col, object value)
		{
			int record = row - 1;
			if (record >= binder_.RecordCount)
			{
				if (!binder_.HasAddNewRow)
					return null;
				record = binder_.AddNew();
				if (record < 0)
					return null;
				if (CurrentCell.RowIndex != record + 1)
					CurrentCell.QuietMove(record + 1, col);
				row = record + 1;
			}
			else
				binder_.SetPosition(record);
			object old = binder_.GetValue(record, col);
			GridStyleInfo delta = new GridStyleInfo();
			delta.CellValue = value;
			Model.ChangeCells(GridRangeInfo.Cell(row, col), delta, StyleModifyType.Override);
			return new object[] { old };
		}

		internal override void RevertCurrentCellValue(int row, int col, object undo)
		{
			object[] old = undo as object[];
			if (old == null)
				return;
			int record = row - 1;
			if (record < binder_.RecordCount)
				binder_.SetValue(record, col, old[0]);
			Model.OnDataChanged(GridRangeInfo.Cell(row, col));
		}

		internal override bool DeleteSelectedRows()
		{
			if (!enableRemove_ || binder_.List == null)
				return false;
			GridRangeInfoList rows = Selections.GetSelectedRows(true, false);
			if (rows.Count == 0)
				return false;
			if (CurrentCell.IsEditing)
				CurrentCell.CancelEdit();
			int count = binder_.RecordCount;
			bool any = false;
			for (int i = rows.Count - 1; i >= 0; i--)
			{
				GridRangeInfo r = rows[i];
				int from = Math.Max(1, r.Top), to = Math.Min(count, r.Bottom);
				if (to < from)
					continue;
				GridRowRangeEventArgs deleting = new GridRowRangeEventArgs(from, to);
				RaiseRowsDeleting(deleting);
				if (deleting.Cancel)
					continue;
				Binder.SuspendBinding();
				try
				{
					IList list = binder_.List;
					for (int row = to; row >= from; row--)
					{
						DataRowView drv = list[row - 1] as DataRowView;
						if (drv != null)
							drv.Delete();
						else
							list.RemoveAt(row - 1);
					}
				}
				finally
				{
					Binder.ResumeBinding();
				}
				any = true;
				RaiseRowsDeleted(new GridRowRangeEventArgs(from, to));
			}
			if (any)
				Selections.Clear();
			return any;
		}

		internal override bool SortsOn(bool doubleClick)
		{
			switch (sortBehavior_)
			{
				case GridSortBehavior.SingleClick:
				case GridSortBehavior.ExactSingle:
					return !doubleClick;
				case GridSortBehavior.DoubleClick:
					return doubleClick;
				default:
					return false;
			}
		}

		/// <summary>Sorts the list by the column's field; again on the same column reverses the
		/// order.</summary>
		internal override void SortByColumn(int col)
		{
			GridModelDataBinder.Column c = binder_.ColumnAt(col);
			IBindingList bl = binder_.List as IBindingList;
			if (c == null || c.Property == null || bl == null || !bl.SupportsSorting)
				return;
			if (CurrentCell.IsEditing && !CurrentCell.EndEdit())
				return;
			Binder.EndEdit();
			ListSortDirection dir = SortDirectionOf(col) > 0 ? ListSortDirection.Descending : ListSortDirection.Ascending;
			bl.ApplySort(c.Property, dir);
			Selections.Clear();
			OnDataChanged();
		}

		#endregion
	}
}
