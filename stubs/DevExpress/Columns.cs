// Stand-in for DevExpress.XtraTreeList.Columns (an outside library no registry serves): the
// columns of a tree list (caption, field name, place and width, options).
using System;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Columns
{
	[Flags]
	public enum ColumnOptions
	{
		CanFocus = 1, CanMoved = 2, CanResized = 4, CanSorted = 8, ShowInCustomizationForm = 32
	}

	/// <summary>A column: the field its cells read from the nodes; VisibleIndex -1 hides it.</summary>
	public class TreeListColumn
	{
		int visibleIndex = -1;
		int width = 75;

		public string Caption { get; set; }
		public string FieldName { get; set; }
		public string Name { get; set; }
		public ColumnOptions Options { get; set; }
		public TreeList TreeList { get; internal set; }

		public TreeListColumn()
		{
			Caption = ""; FieldName = ""; Name = "";
			Options = ColumnOptions.CanFocus | ColumnOptions.CanMoved | ColumnOptions.CanResized | ColumnOptions.CanSorted
				| ColumnOptions.ShowInCustomizationForm;
		}

		public int VisibleIndex
		{
			get { return visibleIndex; }
			set { visibleIndex = value; if (TreeList != null) TreeList.LayoutChanged(); }
		}

		public bool Visible { get { return visibleIndex >= 0; } }

		public int Width
		{
			get { return width; }
			set { width = value; if (TreeList != null) TreeList.LayoutChanged(); }
		}
	}

	public class TreeListColumnCollection
	{
		readonly List<TreeListColumn> list = new List<TreeListColumn>();
		readonly TreeList tree;

		internal TreeListColumnCollection(TreeList tree) { this.tree = tree; }

		public int Count { get { return list.Count; } }
		public TreeListColumn this[int index] { get { return list[index]; } }

		/// <summary>The column of a field name (null when there is none).</summary>
		public TreeListColumn this[string fieldName]
		{
			get { return list.Find(c => c.FieldName == fieldName); }
		}

		public void Add(TreeListColumn column)
		{
			column.TreeList = tree;
			list.Add(column);
			tree.LayoutChanged();
		}

		public void AddRange(TreeListColumn[] columns)
		{
			foreach (TreeListColumn c in columns) Add(c);
		}

		public void Clear()
		{
			list.Clear();
			tree.LayoutChanged();
		}

		/// <summary>Visible columns in VisibleIndex order.</summary>
		internal List<TreeListColumn> Visible()
		{
			List<TreeListColumn> v = list.FindAll(c => c.VisibleIndex >= 0);
			v.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
			return v;
		}
	}
}
