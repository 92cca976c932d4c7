// Stand-in for DevExpress.XtraTreeList.Nodes (an outside library no registry serves): tree list
// nodes holding their cell values, node collections, and operations run over the nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>
	/// One row of a tree list: its cell values by column field name, its child nodes, its place
	/// in the tree. A node taken out of its tree list (DeleteNode, ClearNodes) has TreeList null.
	/// </summary>
	public class TreeListNode
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		readonly TreeListNodes nodes;
		bool expanded;

		public TreeListNode(int id, TreeListNodes owner)
		{
			Id = id;
			Owner = owner;
			TreeList = owner == null ? null : owner.TreeList;
			nodes = new TreeListNodes(owner == null ? null : owner.TreeList, this);
		}

		public int Id { get; private set; }

		/// <summary>The collection the node is in.</summary>
		public TreeListNodes Owner { get; internal set; }

		public TreeList TreeList { get; internal set; }

		public TreeListNode ParentNode { get { return Owner == null ? null : Owner.ParentNode; } }

		public TreeListNodes Nodes { get { return nodes; } }

		public bool HasChildren { get { return nodes.Count > 0; } }

		public int Level { get { int l = 0; for (TreeListNode p = ParentNode; p != null; p = p.ParentNode) l++; return l; } }

		public bool Expanded
		{
			get { return expanded; }
			set { if (expanded == value) return; if (TreeList != null && !TreeList.CanChangeExpanded(this, value)) return; expanded = value; if (TreeList != null) TreeList.LayoutChanged(); }
		}

		public object Tag { get; set; }

		/// <summary>Index of the node's image in the tree list's SelectImageList.</summary>
		public int SelectImageIndex { get; set; }

		/// <summary>Value of a cell, by field name or by column (null when never set).</summary>
		public object this[object column]
		{
			get { object v; return values.TryGetValue(FieldName(column), out v) ? v : null; }
			set { SetValue(column, value); }
		}

		public virtual void SetValue(object column, object value)
		{
			string field = FieldName(column);
			values[field] = value;
			if (TreeList != null) TreeList.NodeChanged(this, field, value);
		}

		string FieldName(object column)
		{
			TreeListColumn c = column as TreeListColumn;
			if (c != null) return c.FieldName;
			if (column is int && TreeList != null) return TreeList.Columns[(int)column].FieldName;
			return Convert.ToString(column);
		}

		internal void SetTree(TreeList tree)
		{
			TreeList = tree;
			nodes.TreeList = tree;
			foreach (TreeListNode n in nodes) n.SetTree(tree);
		}

		public override string ToString()
		{
			return "TreeListNode " + Id;
		}
	}

	/// <summary>The child nodes of a node, or the root nodes of a tree list (ParentNode null).</summary>
	public class TreeListNodes : ICollection, IEnumerable
	{
		readonly List<TreeListNode> list = new List<TreeListNode>();

		public TreeListNodes(TreeList treeList, TreeListNode parentNode)
		{
			TreeList = treeList;
			ParentNode = parentNode;
		}

		public TreeList TreeList { get; internal set; }
		public TreeListNode ParentNode { get; private set; }

		public int Count { get { return list.Count; } }
		public TreeListNode this[int index] { get { return list[index]; } }

		public int IndexOf(TreeListNode node) { return list.IndexOf(node); }

		internal void Insert(int index, TreeListNode node)
		{
			if (index < 0 || index > list.Count) index = list.Count;
			list.Insert(index, node);
			node.Owner = this;
			node.SetTree(TreeList);
		}

		internal void Add(TreeListNode node) { Insert(list.Count, node); }

		internal void Remove(TreeListNode node) { list.Remove(node); }

		internal void ClearList() { list.Clear(); }

		/// <summary>Removes the nodes; the tree list's roots are cleared through ClearNodes.</summary>
		public void Clear()
		{
			if (ParentNode == null && TreeList != null) { TreeList.ClearNodes(); return; }
			foreach (TreeListNode n in list.ToArray()) n.SetTree(null);
			list.Clear();
			if (TreeList != null) TreeList.LayoutChanged();
		}

		public IEnumerator GetEnumerator() { return list.ToArray().GetEnumerator(); }
		public void CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return this; } }
	}

	/// <summary>The selected nodes (the tree list selects its focused node).</summary>
	public class TreeListMultiSelection : IEnumerable
	{
		readonly TreeList tree;

		internal TreeListMultiSelection(TreeList tree) { this.tree = tree; }

		TreeListNode[] Items
		{
			get { return tree.FocusedNode == null ? new TreeListNode[0] : new TreeListNode[] { tree.FocusedNode }; }
		}

		public int Count { get { return Items.Length; } }
		public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
	}
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
	/// <summary>Work done on each node (kept for the callers' operations: the tree list runs none).</summary>
	public abstract class TreeListOperation
	{
		public abstract void Execute(TreeListNode node);

		public virtual bool NeedsVisitChildren(TreeListNode node)
		{
			return true;
		}
	}
}
