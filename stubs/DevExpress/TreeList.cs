// Stand-in for DevExpress.XtraTreeList.TreeList (an outside library no registry serves): a
// custom-painted tree list on a plain Windows Forms control. Rows are the nodes (children shown
// under expanded parents, indented by level, with an expand button and the select image), cells
// are the visible columns' values; the cell and image painting can be taken over by the
// CustomDraw events. One node is focused (and selected); clicking a cell or ShowEditor opens the
// cell's in-place editor (GetCustomNodeCellEdit's repository item, else a text editor), which
// writes its value back to the node when it is closed or posted. Nodes are appended, moved,
// re-ordered, deleted; subclasses make their own node type (CreateNode). A DataSource (DataTable
// or DataView) fills the nodes through KeyFieldName / ParentFieldName.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public class TreeList : Control, ISupportInitialize
	{
		const int IndentWidth = 18, ButtonWidth = 16, ImageWidth = 16;

		class Row
		{
			public TreeListNode Node;
			public int Top, Height;
		}

		readonly TreeListNodes nodes;
		readonly TreeListColumnCollection columns;
		readonly TreeListMultiSelection selection;
		readonly TreeListStyles styles = new TreeListStyles();
		readonly VScrollBar vScroll = new VScrollBar();
		readonly ViewStyle rowStyle = new ViewStyle();
		readonly ViewStyle focusedStyle = new ViewStyle("FocusedCell", "", System.Windows.Forms.Control.DefaultFont, "",
			StyleOptions.StyleEnabled, false, true, false, HorzAlignment.Default, VertAlignment.Center, null,
			SystemColors.Highlight, SystemColors.HighlightText);
		List<Row> rows;
		TreeListNode focusedNode;
		TreeListColumn focusedColumn;
		BaseEdit activeEditor;
		TreeListNode editorNode;
		TreeListColumn editorColumn;
		int nextId;
		int updateCount;
		int rowHeight = 18;
		object dataSource;

		public event FocusedNodeChangedEventHandler FocusedNodeChanged;
		public event BeforeFocusNodeEventHandler BeforeFocusNode;
		public event CancelEventHandler ShowingEditor;
		public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
		public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;
		public event GetCustomNodeCellEditEventHandler GetCustomNodeCellEdit;
		public event CalcNodeHeightEventHandler CalcNodeHeight;
		public event BeforeExpandEventHandler BeforeExpand;
		public event BeforeCollapseEventHandler BeforeCollapse;
		public event NodeEventHandler AfterFocusNode;

		public TreeList()
		{
			nodes = new TreeListNodes(this, null);
			columns = new TreeListColumnCollection(this);
			selection = new TreeListMultiSelection(this);
			NodesIterator = new TreeListNodesIterator(this);
			KeyFieldName = "ID";
			ParentFieldName = "ParentID";
			RootValue = 0;
			BackColor = SystemColors.Window;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.UserPaint | ControlStyles.Selectable, true);
			vScroll.Dock = DockStyle.Right;
			vScroll.Minimum = 0;
			vScroll.ValueChanged += delegate { LayoutChanged(); };
			Controls.Add(vScroll);
		}

		#region Properties
		public TreeListNodes Nodes { get { return nodes; } }
		public TreeListColumnCollection Columns { get { return columns; } }
		public TreeListMultiSelection Selection { get { return selection; } }
		public TreeListStyles Styles { get { return styles; } }
		public TreeListNodesIterator NodesIterator { get; private set; }
		public BaseEdit ActiveEditor { get { return activeEditor; } }
		public BehaviorOptionsFlags BehaviorOptions { get; set; }
		public ViewOptionsFlags ViewOptions { get; set; }
		public ImageList SelectImageList { get; set; }
		public string KeyFieldName { get; set; }
		public string ParentFieldName { get; set; }
		/// <summary>The data field that holds each node's image index in SelectImageList.</summary>
		public string ImageIndexFieldName { get; set; }
		public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
		public object RootValue { get; set; }

		public ScrollVisibility VertScrollVisibility
		{
			get { return vScroll.Visible ? ScrollVisibility.Always : ScrollVisibility.Never; }
			set { vScroll.Visible = value != ScrollVisibility.Never; }
		}

		public int RowHeight
		{
			get { return rowHeight; }
			set { rowHeight = value > 0 ? value : 18; LayoutChanged(); }
		}

		public TreeListColumn FocusedColumn
		{
			get { return focusedColumn != null && focusedColumn.Visible ? focusedColumn : FirstVisibleColumn(); }
			set { focusedColumn = value; }
		}

		/// <summary>
		/// Changing the focused node closes the editor (its value goes to the node it edited),
		/// raises BeforeFocusNode (when a node was focused; CanFocus false keeps the old one) and then
		/// FocusedNodeChanged. The new node's parents are expanded and it is scrolled into view.
		/// </summary>
		public TreeListNode FocusedNode
		{
			get { return focusedNode; }
			set
			{
				if (value == focusedNode || (value != null && value.TreeList != this)) return;
				CloseEditor();
				if (focusedNode != null && BeforeFocusNode != null)
				{
					BeforeFocusNodeEventArgs b = new BeforeFocusNodeEventArgs(value);
					BeforeFocusNode(this, b);
					if (!b.CanFocus) return;
				}
				TreeListNode old = focusedNode;
				focusedNode = value;
				if (value != null) MakeNodeVisible(value);
				Invalidate();
				if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, value));
				if (AfterFocusNode != null) AfterFocusNode(this, new NodeEventArgs(value));
			}
		}

		public object DataSource
		{
			get { return dataSource; }
			set
			{
				IBindingList old = dataSource as IBindingList;
				if (old != null) old.ListChanged -= DataSourceListChanged;
				dataSource = value;
				IBindingList list = dataSource as IBindingList;
				if (list != null && Table() == null) list.ListChanged += DataSourceListChanged;
				if (columns.Count == 0) PopulateColumns(); else LoadData();
			}
		}
		#endregion

		#region Nodes
		/// <summary>Makes the node object of a new node; subclasses return their own node type.</summary>
		protected virtual TreeListNode CreateNode(int nodeID, TreeListNodes owner)
		{
			return new TreeListNode(nodeID, owner);
		}

		/// <summary>
		/// Adds a node at the end of parentNode's children (null: the roots). nodeData holds the
		/// cell values in column order. The first node of an empty tree list becomes the focused one.
		/// </summary>
		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			TreeListNodes owner = parentNode == null ? nodes : parentNode.Nodes;
			TreeListNode node = CreateNode(nextId++, owner);
			object[] data = nodeData as object[];
			if (data != null)
				for (int i = 0; i < data.Length && i < columns.Count; i++) node.SetValue(columns[i].FieldName, data[i]);
			if ((BehaviorOptions & BehaviorOptionsFlags.AutoExpandAllNodes) != 0) node.Expanded = true;
			owner.Add(node);
			LayoutChanged();
			if (focusedNode == null) FocusedNode = node;
			return node;
		}

		/// <summary>
		/// Removes a node and its children. If the focus was in it, the next sibling, else the
		/// previous one, else the parent is focused first (while the node is still in the tree).
		/// </summary>
		public void DeleteNode(TreeListNode node)
		{
			if (node == null || node.TreeList != this) return;
			if (activeEditor != null && IsInside(editorNode, node)) HideEditor();
			if (IsInside(focusedNode, node))
			{
				TreeListNodes owner = node.Owner;
				int i = owner.IndexOf(node);
				TreeListNode next = i + 1 < owner.Count ? owner[i + 1] : i > 0 ? owner[i - 1] : node.ParentNode;
				FocusedNode = next;
				if (IsInside(focusedNode, node)) { TreeListNode old = focusedNode; focusedNode = null; RaiseFocused(old, null); }
			}
			node.Owner.Remove(node);
			node.SetTree(null);
			LayoutChanged();
		}

		/// <summary>Removes every node (no focus events: nothing is focused afterwards).</summary>
		public void ClearNodes()
		{
			HideEditor();
			foreach (TreeListNode n in nodes) n.SetTree(null);
			nodes.ClearList();
			focusedNode = null;
			LayoutChanged();
		}

		/// <summary>Moves a node (with its children) to the end of destination's children (null: the roots).</summary>
		public bool MoveNode(TreeListNode sourceNode, TreeListNode destinationNode, bool modifySource)
		{
			if (sourceNode == null || sourceNode.TreeList != this || IsInside(destinationNode, sourceNode)) return false;
			sourceNode.Owner.Remove(sourceNode);
			(destinationNode == null ? nodes : destinationNode.Nodes).Add(sourceNode);
			LayoutChanged();
			return true;
		}

		/// <summary>Puts a node at an index among its siblings.</summary>
		public void SetNodeIndex(TreeListNode node, int index)
		{
			if (node == null || node.TreeList != this) return;
			TreeListNodes owner = node.Owner;
			owner.Remove(node);
			owner.Insert(Math.Max(0, Math.Min(index, owner.Count)), node);
			LayoutChanged();
		}

		public int GetNodeIndex(TreeListNode node)
		{
			return node == null || node.Owner == null ? -1 : node.Owner.IndexOf(node);
		}

		public void SetFocusedNode(TreeListNode node)
		{
			FocusedNode = node;
		}

		/// <summary>The node whose key field (KeyFieldName) holds keyID.</summary>
		public TreeListNode FindNodeByKeyID(object keyID)
		{
			return Find(nodes, n => Equals(n[KeyFieldName], keyID)
				|| (n[KeyFieldName] != null && keyID != null && Convert.ToString(n[KeyFieldName]) == Convert.ToString(keyID)));
		}

		/// <summary>Unbound loading: AppendNode calls between these build the nodes by hand.</summary>
		public void BeginUnboundLoad() { BeginUpdate(); }
		public void EndUnboundLoad() { EndUpdate(); }

		/// <summary>Adds a node under the node whose ID is parentNodeId (-1: a root).</summary>
		public TreeListNode AppendNode(object nodeData, int parentNodeId)
		{
			return AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId));
		}

		public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex)
		{
			TreeListNode node = AppendNode(nodeData, parentNodeId);
			node.SelectImageIndex = selectImageIndex;
			return node;
		}

		public TreeListNode FindNodeByID(int nodeID)
		{
			return Find(nodes, n => n.Id == nodeID);
		}

		static TreeListNode Find(TreeListNodes list, Predicate<TreeListNode> match)
		{
			foreach (TreeListNode n in list)
			{
				if (match(n)) return n;
				TreeListNode found = Find(n.Nodes, match);
				if (found != null) return found;
			}
			return null;
		}

		public void MakeNodeVisible(TreeListNode node)
		{
			if (node == null || node.TreeList != this) return;
			for (TreeListNode p = node.ParentNode; p != null; p = p.ParentNode) p.Expanded = true;
			List<Row> r = Rows();
			int i = r.FindIndex(x => x.Node == node);
			if (i < 0) return;
			if (i < vScroll.Value) vScroll.Value = i;
			else
			{
				int first = vScroll.Value, height = 0;
				for (int k = first; k <= i; k++) height += r[k].Height;
				while (height > ClientSize.Height && first < i) { height -= r[first].Height; first++; }
				if (first != vScroll.Value) vScroll.Value = Math.Min(first, Math.Max(vScroll.Maximum, 0));
			}
		}

		public void FullExpand()
		{
			NodesIterator.DoOperation(n => n.Expanded = true);
			LayoutChanged();
		}

		/// <summary>Focuses the node of the next row.</summary>
		public void MoveNext()
		{
			List<Row> r = Rows();
			int i = r.FindIndex(x => x.Node == focusedNode);
			if (i + 1 < r.Count) FocusedNode = r[i + 1].Node;
		}

		/// <summary>Focuses the node of the previous row.</summary>
		public void MovePrev()
		{
			List<Row> r = Rows();
			int i = r.FindIndex(x => x.Node == focusedNode);
			if (i > 0) FocusedNode = r[i - 1].Node;
		}

		static bool IsInside(TreeListNode node, TreeListNode ancestor)
		{
			for (TreeListNode n = node; n != null; n = n.ParentNode) if (n == ancestor) return true;
			return false;
		}

		void RaiseFocused(TreeListNode old, TreeListNode node)
		{
			if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, node));
			if (AfterFocusNode != null) AfterFocusNode(this, new NodeEventArgs(node));
		}
		#endregion

		#region Columns and data
		/// <summary>Makes one visible column per field of the DataSource (not the key fields) and loads it.</summary>
		public void PopulateColumns()
		{
			DataTable table = Table();
			columns.Clear();
			if (table != null)
			{
				int visible = 0;
				foreach (DataColumn dc in table.Columns)
				{
					TreeListColumn c = new TreeListColumn();
					c.FieldName = c.Caption = c.Name = dc.ColumnName;
					columns.Add(c);
					if (dc.ColumnName != KeyFieldName && dc.ColumnName != ParentFieldName) c.VisibleIndex = visible++;
				}
			}
			LoadData();
		}

		DataTable Table()
		{
			if (dataSource is DataView) return ((DataView)dataSource).Table;
			if (dataSource is DataTable) return (DataTable)dataSource;
			if (dataSource is DataSet && ((DataSet)dataSource).Tables.Count > 0) return ((DataSet)dataSource).Tables[0];
			return null;
		}

		/// <summary>Builds the nodes from the DataSource's rows: a row is a child of the row whose key is its parent value.</summary>
		void LoadData()
		{
			ClearNodes();
			DataTable table = Table();
			if (table == null) { LoadList(); if (nodes.Count > 0) FocusedNode = nodes[0]; return; }
			IEnumerable rowsOf = dataSource is DataView ? (IEnumerable)dataSource : table.Rows;
			Dictionary<object, TreeListNode> byKey = new Dictionary<object, TreeListNode>();
			List<KeyValuePair<TreeListNode, object>> pending = new List<KeyValuePair<TreeListNode, object>>();
			bool hasKeys = table.Columns.Contains(KeyFieldName) && table.Columns.Contains(ParentFieldName);
			foreach (object o in rowsOf)
			{
				DataRow row = o is DataRowView ? ((DataRowView)o).Row : (DataRow)o;
				if (row.RowState == DataRowState.Deleted) continue;
				TreeListNode node = CreateNode(nextId++, nodes);
				foreach (DataColumn dc in table.Columns) node.SetValue(dc.ColumnName, row[dc] is DBNull ? null : row[dc]);
				node.Tag = row;
				if ((BehaviorOptions & BehaviorOptionsFlags.AutoExpandAllNodes) != 0) node.Expanded = true;
				if (hasKeys && !(row[KeyFieldName] is DBNull)) byKey[row[KeyFieldName]] = node;
				pending.Add(new KeyValuePair<TreeListNode, object>(node, hasKeys ? row[ParentFieldName] : null));
			}
			foreach (KeyValuePair<TreeListNode, object> p in pending)
			{
				TreeListNode parent;
				if (p.Value != null && !(p.Value is DBNull) && byKey.TryGetValue(p.Value, out parent) && parent != p.Key)
					parent.Nodes.Add(p.Key);
				else
					nodes.Add(p.Key);
			}
			LayoutChanged();
			if (nodes.Count > 0) FocusedNode = nodes[0];
		}

		/// <summary>
		/// Builds the nodes from a list of objects (an IBindingList): each node holds the objects's
		/// public properties; an object is a child of the one whose KeyFieldName is its ParentFieldName,
		/// and the objects whose parent is RootValue (or not in the list) are the roots.
		/// </summary>
		void LoadList()
		{
			IList list = dataSource as IList;
			if (list == null) return;
			Dictionary<string, TreeListNode> byKey = new Dictionary<string, TreeListNode>();
			List<KeyValuePair<TreeListNode, object>> pending = new List<KeyValuePair<TreeListNode, object>>();
			foreach (object item in list)
			{
				if (item == null) continue;
				TreeListNode node = CreateNode(nextId++, nodes);
				foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(item))
				{
					object v;
					try { v = pd.GetValue(item); } catch (Exception) { continue; }
					node.SetValue(pd.Name, v);
				}
				node.Tag = item;
				if (!string.IsNullOrEmpty(ImageIndexFieldName) && node[ImageIndexFieldName] != null)
					node.SelectImageIndex = Convert.ToInt32(node[ImageIndexFieldName]);
				if ((BehaviorOptions & BehaviorOptionsFlags.AutoExpandAllNodes) != 0) node.Expanded = true;
				object key = node[KeyFieldName];
				if (key != null) byKey[Convert.ToString(key)] = node;
				pending.Add(new KeyValuePair<TreeListNode, object>(node, node[ParentFieldName]));
			}
			foreach (KeyValuePair<TreeListNode, object> p in pending)
			{
				TreeListNode parent;
				bool isRoot = p.Value == null || (RootValue != null && Convert.ToString(p.Value) == Convert.ToString(RootValue));
				if (!isRoot && byKey.TryGetValue(Convert.ToString(p.Value), out parent) && parent != p.Key)
					parent.Nodes.Add(p.Key);
				else
					nodes.Add(p.Key);
			}
			LayoutChanged();
		}

		/// <summary>
		/// The bound list changed: the nodes are rebuilt, keeping expanded nodes expanded and the focus on
		/// the node with the same key (raising the focus events only when that node is gone).
		/// </summary>
		void DataSourceListChanged(object sender, ListChangedEventArgs e)
		{
			object focusedKey = focusedNode == null ? null : focusedNode[KeyFieldName];
			List<string> expanded = new List<string>();
			NodesIterator.DoOperation(n => { if (n.Expanded && n[KeyFieldName] != null) expanded.Add(Convert.ToString(n[KeyFieldName])); });
			TreeListNode oldFocus = focusedNode;
			HideEditor();
			foreach (TreeListNode n in nodes) n.SetTree(null);
			nodes.ClearList();
			focusedNode = null;
			LoadList();
			NodesIterator.DoOperation(n => { if (n[KeyFieldName] != null && expanded.Contains(Convert.ToString(n[KeyFieldName]))) n.Expanded = true; });
			TreeListNode again = focusedKey == null ? null : FindNodeByKeyID(focusedKey);
			if (again != null) focusedNode = again;
			else if (oldFocus != null && nodes.Count > 0) FocusedNode = nodes[0];
			LayoutChanged();
		}

		/// <summary>Widens the visible columns to their longest text.</summary>
		public void BestFitColumns()
		{
			using (Graphics g = CreateGraphics())
			{
				foreach (TreeListColumn c in columns.Visible())
				{
					int w = (int)g.MeasureString(c.Caption, Font).Width + 8;
					NodesIterator.DoOperation(n =>
					{
						int x = (int)g.MeasureString(DisplayText(n, c), Font).Width + 8 + Indent(n);
						if (x > w) w = x;
					});
					c.Width = w;
				}
			}
		}

		/// <summary>A cell value changed: a node loaded from a DataSource row writes it to the row.</summary>
		internal void NodeChanged(TreeListNode node, string fieldName, object value)
		{
			DataRow row = node.Tag as DataRow;
			if (row != null && row.RowState != DataRowState.Deleted && row.Table.Columns.Contains(fieldName)
				&& !Equals(row[fieldName], value ?? DBNull.Value))
				row[fieldName] = value ?? DBNull.Value;
			Invalidate();
		}

		/// <summary>Asks BeforeExpand or BeforeCollapse whether node may be expanded or collapsed.</summary>
		internal bool CanChangeExpanded(TreeListNode node, bool expand)
		{
			if (expand && BeforeExpand != null)
			{
				BeforeExpandEventArgs e = new BeforeExpandEventArgs(node);
				BeforeExpand(this, e);
				return e.CanExpand;
			}
			if (!expand && BeforeCollapse != null)
			{
				BeforeCollapseEventArgs e = new BeforeCollapseEventArgs(node);
				BeforeCollapse(this, e);
				return e.CanCollapse;
			}
			return true;
		}

		internal void LayoutChanged()
		{
			rows = null;
			if (updateCount > 0) return;
			UpdateScroll();
			PositionEditor();
			Invalidate();
		}
		#endregion

		#region Editing
		/// <summary>
		/// Opens the in-place editor on the focused node's focused cell: GetCustomNodeCellEdit picks
		/// the repository item, ShowingEditor may cancel, the item's editor gets the cell's value.
		/// </summary>
		public void ShowEditor()
		{
			TreeListColumn column = FocusedColumn;
			if (focusedNode == null || column == null) return;
			if (activeEditor != null) CloseEditor();
			GetCustomNodeCellEditEventArgs ge = new GetCustomNodeCellEditEventArgs(column);
			if (GetCustomNodeCellEdit != null) GetCustomNodeCellEdit(this, ge);
			RepositoryItem item = ge.RepositoryItem ?? new RepositoryItemTextEdit();
			CancelEventArgs ce = new CancelEventArgs();
			if (ShowingEditor != null) ShowingEditor(this, ce);
			if (ce.Cancel || focusedNode == null) return;
			BaseEdit editor = item.CreateEditor();
			editorNode = focusedNode;
			editorColumn = column;
			editor.EditValue = focusedNode[column.FieldName] ?? "";
			activeEditor = editor;
			if (editor.Parent != this) Controls.Add(editor);
			editor.Visible = true;
			PositionEditor();
			editor.BringToFront();
			editor.Focus();
		}

		/// <summary>Writes the editor's value to the node it edits (the editor stays open).</summary>
		public void PostEditor()
		{
			if (activeEditor != null && editorNode != null && editorNode.TreeList == this)
				editorNode.SetValue(editorColumn.FieldName, activeEditor.EditValue);
		}

		/// <summary>Posts the editor's value and closes it.</summary>
		public void CloseEditor()
		{
			if (activeEditor == null) return;
			PostEditor();
			HideEditor();
		}

		/// <summary>Closes the editor without posting its value.</summary>
		public void HideEditor()
		{
			BaseEdit editor = activeEditor;
			if (editor == null) return;
			bool hadFocus = editor.ContainsFocus;
			activeEditor = null;
			editorNode = null;
			editorColumn = null;
			editor.Visible = false;
			Controls.Remove(editor);
			if (hadFocus && CanFocus) Focus();
			Invalidate();
		}

		public void EndCurrentEdit()
		{
			PostEditor();
		}

		void PositionEditor()
		{
			if (activeEditor == null) return;
			Rectangle r = CellBounds(editorNode, editorColumn);
			if (r.IsEmpty) { activeEditor.Visible = false; return; }
			activeEditor.Bounds = r;
			activeEditor.Visible = true;
		}
		#endregion

		#region Updates, initialisation
		/// <summary>Stops painting until the matching EndUpdate (the count is not clamped at zero).</summary>
		public void BeginUpdate()
		{
			updateCount++;
		}

		public void EndUpdate()
		{
			updateCount--;
			if (updateCount <= 0) LayoutChanged();
		}

		public void BeginInit() { BeginUpdate(); }
		public void EndInit() { EndUpdate(); }
		#endregion

		#region Layout
		List<Row> Rows()
		{
			if (rows != null) return rows;
			List<Row> list = new List<Row>();
			AddRows(nodes, list);
			int top = 0;
			foreach (Row r in list)
			{
				r.Height = rowHeight;
				if ((BehaviorOptions & BehaviorOptionsFlags.AutoNodeHeight) != 0 && CalcNodeHeight != null && IsHandleCreated)
				{
					CalcNodeHeightEventArgs e = new CalcNodeHeightEventArgs(r.Node, rowHeight);
					CalcNodeHeight(this, e);
					if (e.NodeHeight > 0) r.Height = e.NodeHeight;
				}
				r.Top = top;
				top += r.Height;
			}
			rows = list;
			return rows;
		}

		static void AddRows(TreeListNodes list, List<Row> into)
		{
			foreach (TreeListNode n in list)
			{
				into.Add(new Row { Node = n });
				if (n.Expanded) AddRows(n.Nodes, into);
			}
		}

		int ScrollTop()
		{
			List<Row> r = Rows();
			int first = Math.Min(vScroll.Value, r.Count);
			return first < r.Count ? r[first].Top : 0;
		}

		int Indent(TreeListNode n)
		{
			return n.Level * IndentWidth + ButtonWidth + (SelectImageList != null ? ImageWidth : 0);
		}

		int CellsRight()
		{
			return ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0);
		}

		TreeListColumn FirstVisibleColumn()
		{
			List<TreeListColumn> v = columns.Visible();
			return v.Count == 0 ? null : v[0];
		}

		Rectangle RowBounds(TreeListNode node)
		{
			Row row = Rows().Find(x => x.Node == node);
			if (row == null || Rows().IndexOf(row) < vScroll.Value) return Rectangle.Empty;
			return new Rectangle(0, row.Top - ScrollTop(), CellsRight(), row.Height);
		}

		/// <summary>Cells run from the row's indent; the last visible column reaches the right edge.</summary>
		Rectangle CellBounds(TreeListNode node, TreeListColumn column)
		{
			if (node == null || column == null) return Rectangle.Empty;
			Rectangle row = RowBounds(node);
			if (row.IsEmpty) return Rectangle.Empty;
			List<TreeListColumn> v = columns.Visible();
			int x = Indent(node);
			for (int i = 0; i < v.Count; i++)
			{
				int w = i == v.Count - 1 ? Math.Max(CellsRight() - x, 10) : v[i].Width;
				if (v[i] == column) return new Rectangle(x, row.Y, w, row.Height);
				x += w;
			}
			return Rectangle.Empty;
		}

		void UpdateScroll()
		{
			List<Row> r = Rows();
			int fit = 0, h = 0;
			for (int i = r.Count - 1; i >= 0 && h + r[i].Height <= ClientSize.Height; i--) { h += r[i].Height; fit++; }
			int max = Math.Max(0, r.Count - 1);
			vScroll.LargeChange = Math.Max(1, fit);
			vScroll.Maximum = max;
			vScroll.Enabled = r.Count > fit;
			int last = Math.Max(0, r.Count - fit);
			if (vScroll.Value > last) vScroll.Value = last;
		}

		public TreeListHitInfo GetHitInfo(Point pt)
		{
			TreeListHitInfo hit = new TreeListHitInfo();
			hit.HitInfoType = HitInfoType.Empty;
			List<Row> r = Rows();
			int y = pt.Y + ScrollTop();
			for (int i = vScroll.Value; i < r.Count; i++)
			{
				if (y < r[i].Top || y >= r[i].Top + r[i].Height) continue;
				TreeListNode n = r[i].Node;
				hit.Node = n;
				int x = n.Level * IndentWidth;
				if (pt.X < x) hit.HitInfoType = HitInfoType.RowIndent;
				else if (pt.X < x + ButtonWidth) hit.HitInfoType = n.HasChildren ? HitInfoType.Button : HitInfoType.RowIndent;
				else if (SelectImageList != null && pt.X < x + ButtonWidth + ImageWidth) hit.HitInfoType = HitInfoType.SelectImage;
				else
				{
					hit.HitInfoType = HitInfoType.Row;
					foreach (TreeListColumn c in columns.Visible())
						if (CellBounds(n, c).Contains(pt)) { hit.HitInfoType = HitInfoType.Cell; hit.Column = c; }
				}
				break;
			}
			return hit;
		}
		#endregion

		#region Painting
		string DisplayText(TreeListNode node, TreeListColumn column)
		{
			object value = node[column.FieldName];
			return value == null ? "" : value.ToString();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			g.Clear(BackColor);
			if (updateCount > 0) return;
			List<Row> r = Rows();
			int scrollTop = ScrollTop();
			List<TreeListColumn> visible = columns.Visible();
			for (int i = vScroll.Value; i < r.Count; i++)
			{
				Row row = r[i];
				int y = row.Top - scrollTop;
				if (y > ClientSize.Height) break;
				TreeListNode n = row.Node;
				bool focused = n == focusedNode;
				ViewStyle style = focused ? (styles["FocusedCell"] ?? focusedStyle) : (styles["Row"] ?? rowStyle);
				int x = n.Level * IndentWidth;
				if (n.HasChildren)
				{
					Rectangle b = new Rectangle(x + 3, y + (row.Height - 9) / 2, 8, 8);
					g.FillRectangle(Brushes.White, b);
					g.DrawRectangle(Pens.Gray, b);
					g.DrawLine(Pens.Black, b.X + 2, b.Y + 4, b.Right - 2, b.Y + 4);
					if (!n.Expanded) g.DrawLine(Pens.Black, b.X + 4, b.Y + 2, b.X + 4, b.Bottom - 2);
				}
				x += ButtonWidth;
				if (SelectImageList != null)
				{
					Rectangle ib = new Rectangle(x, y, ImageWidth, row.Height);
					CustomDrawNodeImagesEventArgs ie = new CustomDrawNodeImagesEventArgs(g, ib, rowStyle, n, n.SelectImageIndex);
					if (CustomDrawNodeImages != null) CustomDrawNodeImages(this, ie);
					if (!ie.Handled && ie.SelectImageIndex >= 0 && ie.SelectImageIndex < SelectImageList.Images.Count)
						g.DrawImage(SelectImageList.Images[ie.SelectImageIndex], ib.X, ib.Y + (row.Height - 16) / 2, 16, 16);
				}
				foreach (TreeListColumn c in visible)
				{
					Rectangle cb = CellBounds(n, c);
					if (cb.IsEmpty) continue;
					// Each cell's repository item is asked for as the cell is laid out, as for editing.
					if (GetCustomNodeCellEdit != null) GetCustomNodeCellEdit(this, new GetCustomNodeCellEditEventArgs(c));
					CustomDrawNodeCellEventArgs ce = new CustomDrawNodeCellEventArgs(g, cb, style, n, c, DisplayText(n, c));
					if (CustomDrawNodeCell != null) CustomDrawNodeCell(this, ce);
					if (!ce.Handled)
					{
						style.FillRectangle(g, cb);
						using (Brush fore = style.ForeBrush)
						using (StringFormat sf = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
							g.DrawString(ce.CellText, style.Font ?? Font, fore, cb, sf);
					}
					if (focused && c == FocusedColumn && Focused) ControlPaint.DrawFocusRectangle(g, cb);
				}
			}
			base.OnPaint(pe);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutChanged();
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
		protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
		#endregion

		#region Mouse and keys
		/// <summary>A click on the button expands or collapses; a click on a row focuses its node; on a cell it opens the editor.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (CanFocus && !ContainsFocus) Focus();
			if (e.Button != MouseButtons.Left) return;
			TreeListHitInfo hit = GetHitInfo(e.Location);
			if (hit.Node == null) return;
			if (hit.HitInfoType == HitInfoType.Button) { hit.Node.Expanded = !hit.Node.Expanded; return; }
			FocusedNode = hit.Node;
			if (hit.HitInfoType == HitInfoType.Cell && focusedNode == hit.Node)
			{
				focusedColumn = hit.Column;
				if (activeEditor == null) ShowEditor();
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			int v = vScroll.Value - Math.Sign(e.Delta) * 3;
			vScroll.Value = Math.Max(0, Math.Min(v, Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1)));
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Enter: return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled) return;
			switch (e.KeyCode)
			{
				case Keys.Up: MovePrev(); break;
				case Keys.Down: MoveNext(); break;
				case Keys.Left:
					if (focusedNode != null && focusedNode.Expanded && focusedNode.HasChildren) focusedNode.Expanded = false;
					else if (focusedNode != null && focusedNode.ParentNode != null) FocusedNode = focusedNode.ParentNode;
					break;
				case Keys.Right: if (focusedNode != null) focusedNode.Expanded = true; break;
				case Keys.F2: case Keys.Enter: ShowEditor(); break;
				default: return;
			}
			e.Handled = true;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!e.Handled && !char.IsControl(e.KeyChar) && activeEditor == null) ShowEditor();
		}
		#endregion
	}

	/// <summary>Runs an operation over every node (children first visited when NeedsVisitChildren).</summary>
	public class TreeListNodesIterator
	{
		readonly TreeList tree;

		internal TreeListNodesIterator(TreeList tree) { this.tree = tree; }

		internal void DoOperation(Action<TreeListNode> action)
		{
			Visit(tree.Nodes, action);
		}

		static void Visit(TreeListNodes nodes, Action<TreeListNode> action)
		{
			foreach (TreeListNode n in nodes)
			{
				action(n);
				Visit(n.Nodes, action);
			}
		}
	}
}
