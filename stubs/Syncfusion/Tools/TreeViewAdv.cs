// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Tools),
// written from the suite's callers: a tree view whose nodes are TreeNodeAdv objects kept in an
// ArrayList-based collection, shown through a plain Windows Forms TreeView. Expanding a node
// raises BeforeExpand first (also for a node that has no children yet, so a handler can load
// them), and selection changes raise AfterSelect.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
	/// <summary>
	/// TreeViewAdv keeps a hidden root TreeNodeAdv whose children are the top-level nodes. Every
	/// other node mirrors its text, colour, font and expanded flag on a native TreeNode that
	/// carries the node in its Tag. Inserting into or removing from a node collection goes through
	/// AttachChild or DetachChild, which move the native node, pass the tree down the subtree
	/// through SetTree and reapply the look; a node that is already in a collection is removed from
	/// there first. The counter suppressNativeEvents_ is raised around each change the code makes
	/// to the native tree, so the native BeforeExpand and AfterSelect handlers do not echo those
	/// changes back. updateCount_ nests BeginUpdate and EndUpdate so that only the outermost pair
	/// reaches the native tree.
	/// </summary>
	public delegate void TreeViewAdvCancelableNodeEventHandler(object sender, TreeViewAdvCancelableNodeEventArgs e);

	/// <summary>Names the node an expand is about to act on; Cancel stops it.</summary>
	public class TreeViewAdvCancelableNodeEventArgs : CancelEventArgs
	{
		private readonly TreeNodeAdv node_;

		public TreeViewAdvCancelableNodeEventArgs(TreeNodeAdv node)
		{
			node_ = node;
		}

		public TreeNodeAdv Node { get { return node_; } }
	}

	/// <summary>Look of a node or of a node's children.</summary>
	public class TreeNodeAdvStyleInfo
	{
		private Font font_;
		private Color textColor_ = Color.Empty;
		private bool showOptionButton_;
		private bool showPlusMinus_ = true;
		internal event EventHandler Changed;

		public Font Font { get { return font_; } set { font_ = value; OnChanged(); } }
		public Color TextColor { get { return textColor_; } set { textColor_ = value; OnChanged(); } }
		/// <summary>
		/// ApplyLook reads only Font and TextColor, so in this stub ShowOptionButton and
		/// ShowPlusMinus change nothing on screen, whereas in Syncfusion they show option buttons
		/// and plus/minus signs on the nodes.
		/// </summary>
		public bool ShowOptionButton { get { return showOptionButton_; } set { showOptionButton_ = value; OnChanged(); } }
		public bool ShowPlusMinus { get { return showPlusMinus_; } set { showPlusMinus_ = value; OnChanged(); } }

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>A named style for a tree's nodes; the tree keeps the pairs and draws its nodes
	/// without them.</summary>
	public class StyleNamePair
	{
		/// <summary>
		/// Both arguments are discarded in this stub, while Syncfusion's StyleNamePair keeps them
		/// as its Name and Style.
		/// </summary>
		public StyleNamePair(string name, TreeNodeAdvStyleInfo style)
		{
		}
	}

	public class StyleNamePairCollection : CollectionBase
	{
		public void AddRange(StyleNamePair[] pairs)
		{
			if (pairs != null)
				foreach (StyleNamePair p in pairs)
					List.Add(p);
		}

	}

	/// <summary>
	/// The node collection: an ArrayList (callers cast it and call Clear on the list) whose every
	/// change is carried to the tree on screen.
	/// </summary>
	public class TreeNodeAdvCollectionBase : ArrayList
	{
		internal TreeNodeAdv owner_;

		internal TreeNodeAdvCollectionBase(TreeNodeAdv owner)
		{
			owner_ = owner;
		}

		public override int Add(object value)
		{
			int index = Count;
			Insert(index, value);
			return index;
		}

		public override void AddRange(ICollection c)
		{
			InsertRange(Count, c);
		}

		public override void Insert(int index, object value)
		{
			TreeNodeAdv node = value as TreeNodeAdv;
			if (node == null)
				throw new ArgumentException("Only TreeNodeAdv objects can be added to a tree.", "value");
			if (node.collection_ != null)
			{
				if (node.collection_ == this && IndexOf(node) < index)
					index--;
				node.collection_.Remove(node);
			}
			base.Insert(index, node);
			owner_.AttachChild(node, index);
		}

		public override void InsertRange(int index, ICollection c)
		{
			if (c == null)
				throw new ArgumentNullException("c");
			TreeViewAdv tree = owner_.TreeView;
			if (tree != null)
				tree.BeginUpdateInternal();
			try
			{
				foreach (object o in c)
				{
					Insert(Math.Min(index, Count), o);
					index++;
				}
			}
			finally
			{
				if (tree != null)
					tree.EndUpdateInternal();
			}
		}

		public override void Remove(object obj)
		{
			int index = IndexOf(obj);
			if (index >= 0)
				RemoveAt(index);
		}

		public override void RemoveAt(int index)
		{
			TreeNodeAdv node = (TreeNodeAdv)base[index];
			base.RemoveAt(index);
			owner_.DetachChild(node);
		}

		public override void RemoveRange(int index, int count)
		{
			for (int i = 0; i < count; i++)
				RemoveAt(index);
		}

		public override void Clear()
		{
			TreeViewAdv tree = owner_.TreeView;
			if (tree != null)
				tree.BeginUpdateInternal();
			try
			{
				while (Count > 0)
					RemoveAt(Count - 1);
			}
			finally
			{
				if (tree != null)
					tree.EndUpdateInternal();
			}
		}

		public override object this[int index]
		{
			get { return base[index]; }
			set
			{
				if (base[index] == value)
					return;
				RemoveAt(index);
				Insert(index, value);
			}
		}
	}

	public class TreeNodeAdvCollection : TreeNodeAdvCollectionBase
	{
		internal TreeNodeAdvCollection(TreeNodeAdv owner) : base(owner)
		{
		}

		public void AddRange(TreeNodeAdv[] nodes)
		{
			base.AddRange(nodes);
		}

		public new TreeNodeAdv this[int index]
		{
			get { return (TreeNodeAdv)base[index]; }
			set { base[index] = value; }
		}
	}

	/// <summary>
	/// A node of a TreeViewAdv. It keeps its own state (text, colour, children, expanded) whether
	/// or not it is in a tree yet, and mirrors it on a Windows Forms TreeNode.
	/// </summary>
	public class TreeNodeAdv
	{
		internal readonly TreeNode native_;
		private readonly TreeNodeAdvCollection nodes_;
		internal TreeNodeAdvCollectionBase collection_;
		private TreeNodeAdv parent_;
		internal TreeViewAdv tree_;
		private bool expanded_;
		private Color textColor_ = Color.Empty;
		private readonly TreeNodeAdvStyleInfo childStyle_ = new TreeNodeAdvStyleInfo();

		public TreeNodeAdv()
		{
			native_ = new TreeNode();
			native_.Tag = this;
			nodes_ = new TreeNodeAdvCollection(this);
			childStyle_.Changed += new EventHandler(childStyle_Changed);
		}

		/// <summary>The hidden root of a tree: its children are the tree's top-level nodes.</summary>
		internal TreeNodeAdv(TreeViewAdv tree)
		{
			native_ = null;
			tree_ = tree;
			nodes_ = new TreeNodeAdvCollection(this);
		}

		internal bool IsRoot { get { return native_ == null; } }

		public string Text
		{
			get { return native_ == null ? string.Empty : native_.Text; }
			set { if (native_ != null) native_.Text = value ?? string.Empty; }
		}

		public Color TextColor
		{
			get { return textColor_; }
			set { textColor_ = value; ApplyLook(); }
		}

		/// <summary>The look given to this node's children that do not set their own.</summary>
		public TreeNodeAdvStyleInfo ChildStyle
		{
			get { return childStyle_; }
		}

		public TreeNodeAdvCollection Nodes
		{
			get { return nodes_; }
		}

		/// <summary>The parent node; null for a top-level node or a node not in a tree.</summary>
		public TreeNodeAdv Parent
		{
			get { return parent_; }
		}

		public TreeViewAdv TreeView
		{
			get { return tree_; }
		}

		public bool Expanded
		{
			get { return expanded_; }
			set
			{
				if (value)
					Expand();
				else
					Collapse();
			}
		}

		/// <summary>
		/// Raises the tree's BeforeExpand (even when the node has no children, so the handler may
		/// load them) and, unless cancelled, shows the node expanded.
		/// </summary>
		public void Expand()
		{
			if (tree_ != null && !IsRoot)
			{
				TreeViewAdvCancelableNodeEventArgs e = new TreeViewAdvCancelableNodeEventArgs(this);
				tree_.RaiseBeforeExpand(e);
				if (e.Cancel)
					return;
			}
			expanded_ = true;
			if (tree_ != null && native_ != null)
				tree_.SyncExpanded(this);
		}

		/// <summary>
		/// Collapse is internal in this stub, so outside callers can collapse a node only through
		/// Expanded = false, whereas Syncfusion's TreeNodeAdv exposes Collapse publicly.
		/// </summary>
		internal void Collapse()
		{
			expanded_ = false;
			if (tree_ != null && native_ != null)
				tree_.SyncExpanded(this);
		}

		public override string ToString()
		{
			return Text;
		}

		internal TreeNodeCollection NativeChildren
		{
			get { return native_ != null ? native_.Nodes : tree_.InnerTree.Nodes; }
		}

		internal void SetExpandedFlag(bool expanded)
		{
			expanded_ = expanded;
		}

		internal void AttachChild(TreeNodeAdv child, int index)
		{
			child.collection_ = nodes_;
			child.parent_ = IsRoot ? null : this;
			TreeViewAdv tree = tree_;
			if (tree != null)
				tree.BeginUpdateInternal();
			try
			{
				if (tree != null)
					tree.suppressNativeEvents_++;
				try
				{
					NativeChildren.Insert(index, child.native_);
				}
				finally
				{
					if (tree != null)
						tree.suppressNativeEvents_--;
				}
				child.SetTree(tree_);
				child.ApplyLook();
			}
			finally
			{
				if (tree != null)
					tree.EndUpdateInternal();
			}
		}

		internal void DetachChild(TreeNodeAdv child)
		{
			TreeViewAdv tree = child.tree_;
			bool hadSelection = tree != null && tree.SelectedNode != null && child.Contains(tree.SelectedNode);
			if (tree != null)
				tree.suppressNativeEvents_++;
			try
			{
				child.native_.Remove();
			}
			finally
			{
				if (tree != null)
					tree.suppressNativeEvents_--;
			}
			child.collection_ = null;
			child.parent_ = null;
			child.SetTree(null);
			if (hadSelection)
				tree.SelectedNode = null;
		}

		private bool Contains(TreeNodeAdv node)
		{
			for (TreeNodeAdv n = node; n != null; n = n.parent_)
				if (n == this)
					return true;
			return false;
		}

		private void SetTree(TreeViewAdv tree)
		{
			tree_ = tree;
			foreach (TreeNodeAdv child in nodes_)
				child.SetTree(tree);
			if (tree != null && expanded_)
				tree.SyncExpanded(this);
		}

		private void childStyle_Changed(object sender, EventArgs e)
		{
			foreach (TreeNodeAdv child in nodes_)
				child.ApplyLook();
		}

		internal void ApplyLook()
		{
			if (native_ == null)
				return;
			Color color = textColor_;
			if (color.IsEmpty && parent_ != null)
				color = parent_.childStyle_.TextColor;
			native_.ForeColor = color;
			Font font = parent_ != null ? parent_.childStyle_.Font : null;
			native_.NodeFont = font;
		}
	}

	/// <summary>
	/// Settings of the tree's tip windows (help text and tool tip). The tree shows no tips, so
	/// these only hold what the designer sets.
	/// </summary>
	public class TreeViewAdvTipControl : Label
	{
		private BrushInfo backgroundColor_ = new BrushInfo();

		public BrushInfo BackgroundColor { get { return backgroundColor_; } set { backgroundColor_ = value ?? new BrushInfo(); } }
		public Border3DStyle Border3DStyle { get; set; }
		public ButtonBorderStyle BorderSingle { get; set; }
		public bool IgnoreKeys { get; set; }
		public int RestrictWidth { get; set; }
	}

	/// <summary>
	/// A tree of TreeNodeAdv nodes, drawn by a Windows Forms TreeView that fills the control.
	/// </summary>
	public class TreeViewAdv : Control, ISupportInitialize
	{
		private readonly TreeView tree_;
		private readonly TreeNodeAdv root_;
		private TreeNodeAdv selectedNode_;
		internal int suppressNativeEvents_;
		private int updateCount_;
		private BrushInfo backgroundColor_ = new BrushInfo();
		private readonly StyleNamePairCollection baseStylePairs_ = new StyleNamePairCollection();
		private readonly TreeViewAdvTipControl helpTextControl_ = new TreeViewAdvTipControl();
		private readonly TreeViewAdvTipControl toolTipControl_ = new TreeViewAdvTipControl();
		private Color borderColor_ = Color.Empty;

		public event TreeViewAdvCancelableNodeEventHandler BeforeExpand;
		public event EventHandler AfterSelect;

		public TreeViewAdv()
		{
			tree_ = new TreeView();
			tree_.Dock = DockStyle.Fill;
			tree_.HideSelection = false;
			tree_.BorderStyle = BorderStyle.Fixed3D;
			tree_.BeforeExpand += new TreeViewCancelEventHandler(tree_BeforeExpand);
			tree_.AfterExpand += new TreeViewEventHandler(tree_AfterExpand);
			tree_.AfterCollapse += new TreeViewEventHandler(tree_AfterCollapse);
			tree_.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
			tree_.MouseDown += new MouseEventHandler(tree_MouseDown);
			tree_.MouseUp += new MouseEventHandler(tree_MouseUp);
			tree_.MouseMove += new MouseEventHandler(tree_MouseMove);
			tree_.Click += new EventHandler(tree_Click);
			tree_.DoubleClick += new EventHandler(tree_DoubleClick);
			tree_.KeyDown += new KeyEventHandler(tree_KeyDown);
			tree_.KeyUp += new KeyEventHandler(tree_KeyUp);
			tree_.KeyPress += new KeyPressEventHandler(tree_KeyPress);
			tree_.DragEnter += new DragEventHandler(tree_DragEnter);
			tree_.DragOver += new DragEventHandler(tree_DragOver);
			tree_.DragDrop += new DragEventHandler(tree_DragDrop);
			tree_.DragLeave += new EventHandler(tree_DragLeave);
			Controls.Add(tree_);
			root_ = new TreeNodeAdv(this);
			helpTextControl_.Visible = false;
			toolTipControl_.Visible = false;
		}

		internal TreeView InnerTree { get { return tree_; } }

		/// <summary>The top-level nodes.</summary>
		public TreeNodeAdvCollection Nodes
		{
			get { return root_.Nodes; }
		}

		/// <summary>The selected node; every change raises AfterSelect.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TreeNodeAdv SelectedNode
		{
			get { return selectedNode_; }
			set
			{
				if (value != null && value.TreeView != this)
					value = null;
				if (selectedNode_ == value)
					return;
				selectedNode_ = value;
				suppressNativeEvents_++;
				try
				{
					tree_.SelectedNode = value == null ? null : value.native_;
				}
				finally
				{
					suppressNativeEvents_--;
				}
				OnAfterSelect(EventArgs.Empty);
			}
		}

		/// <summary>The node under a point of the control's client area, or null.</summary>
		public TreeNodeAdv GetNodeAtPoint(Point pt, bool includeRowSpace)
		{
			TreeNode n = tree_.GetNodeAt(pt);
			if (n == null && includeRowSpace)
				n = tree_.GetNodeAt(new Point(Math.Max(1, tree_.Indent), pt.Y));
			return n == null ? null : n.Tag as TreeNodeAdv;
		}

		protected virtual void OnBeforeExpand(TreeViewAdvCancelableNodeEventArgs e)
		{
			if (BeforeExpand != null)
				BeforeExpand(this, e);
		}

		protected virtual void OnAfterSelect(EventArgs e)
		{
			if (AfterSelect != null)
				AfterSelect(this, e);
		}

		internal void RaiseBeforeExpand(TreeViewAdvCancelableNodeEventArgs e)
		{
			OnBeforeExpand(e);
		}

		internal void BeginUpdateInternal()
		{
			if (updateCount_++ == 0)
				tree_.BeginUpdate();
		}

		internal void EndUpdateInternal()
		{
			if (updateCount_ > 0 && --updateCount_ == 0)
				tree_.EndUpdate();
		}

		/// <summary>Shows a node's expanded flag on screen without raising the tree's events.</summary>
		internal void SyncExpanded(TreeNodeAdv node)
		{
			suppressNativeEvents_++;
			try
			{
				if (node.Expanded)
				{
					if (!node.native_.IsExpanded)
						node.native_.Expand();
				}
				else if (node.native_.IsExpanded)
					node.native_.Collapse();
			}
			finally
			{
				suppressNativeEvents_--;
			}
		}

		private static TreeNodeAdv NodeOf(TreeNode n)
		{
			return n == null ? null : n.Tag as TreeNodeAdv;
		}

		private void tree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if (suppressNativeEvents_ > 0)
				return;
			TreeNodeAdv node = NodeOf(e.Node);
			if (node == null)
				return;
			TreeViewAdvCancelableNodeEventArgs args = new TreeViewAdvCancelableNodeEventArgs(node);
			OnBeforeExpand(args);
			e.Cancel = args.Cancel;
		}

		private void tree_AfterExpand(object sender, TreeViewEventArgs e)
		{
			TreeNodeAdv node = NodeOf(e.Node);
			if (node != null)
				node.SetExpandedFlag(true);
		}

		private void tree_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			TreeNodeAdv node = NodeOf(e.Node);
			if (node != null)
				node.SetExpandedFlag(false);
		}

		private void tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (suppressNativeEvents_ > 0)
				return;
			SelectedNode = NodeOf(e.Node);
		}

		private void tree_MouseDown(object sender, MouseEventArgs e) { OnMouseDown(e); }
		private void tree_MouseUp(object sender, MouseEventArgs e) { OnMouseUp(e); }
		private void tree_MouseMove(object sender, MouseEventArgs e) { OnMouseMove(e); }
		private void tree_Click(object sender, EventArgs e) { OnClick(e); }
		private void tree_DoubleClick(object sender, EventArgs e) { OnDoubleClick(e); }
		private void tree_KeyDown(object sender, KeyEventArgs e) { OnKeyDown(e); }
		private void tree_KeyUp(object sender, KeyEventArgs e) { OnKeyUp(e); }
		private void tree_KeyPress(object sender, KeyPressEventArgs e) { OnKeyPress(e); }
		private void tree_DragEnter(object sender, DragEventArgs e) { OnDragEnter(e); }
		private void tree_DragOver(object sender, DragEventArgs e) { OnDragOver(e); }
		private void tree_DragDrop(object sender, DragEventArgs e) { OnDragDrop(e); }
		private void tree_DragLeave(object sender, EventArgs e) { OnDragLeave(e); }

		public override bool AllowDrop
		{
			get { return base.AllowDrop; }
			set { base.AllowDrop = value; tree_.AllowDrop = value; }
		}

		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; if (backgroundColor_.IsEmpty) tree_.BackColor = value; }
		}

		/// <summary>The background brush; the tree shows its first colour.</summary>
		public BrushInfo BackgroundColor
		{
			get { return backgroundColor_; }
			set
			{
				backgroundColor_ = value ?? new BrushInfo();
				tree_.BackColor = backgroundColor_.IsEmpty ? BackColor : backgroundColor_.BackColor;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StyleNamePairCollection BaseStylePairs
		{
			get { return baseStylePairs_; }
		}

		public Color BorderColor
		{
			get { return borderColor_; }
			set { borderColor_ = value; }
		}

		public bool EnableIntelliMouse { get; set; }
		public bool HorizontalThumbTrack { get; set; }
		public bool VerticalThumbTrack { get; set; }
		public bool ShowDragNodeCue { get; set; }

		/// <summary>The first row shown (the scroll position).</summary>
		public int VScrollPos
		{
			get
			{
				TreeNode top = tree_.TopNode;
				int row = 0;
				for (TreeNode n = FirstVisible(); n != null && n != top; n = n.NextVisibleNode)
					row++;
				return top == null ? 0 : row;
			}
			set
			{
				int row = 0;
				for (TreeNode n = FirstVisible(); n != null; n = n.NextVisibleNode, row++)
					if (row == value)
					{
						if (tree_.IsHandleCreated)
							tree_.TopNode = n;
						return;
					}
			}
		}

		private TreeNode FirstVisible()
		{
			return tree_.Nodes.Count > 0 ? tree_.Nodes[0] : null;
		}

		public string PathSeparator
		{
			get { return tree_.PathSeparator; }
			set { tree_.PathSeparator = value; }
		}

		public bool HideSelection
		{
			get { return tree_.HideSelection; }
			set { tree_.HideSelection = value; }
		}

		[Browsable(false)]
		public TreeViewAdvTipControl HelpTextControl
		{
			get { return helpTextControl_; }
		}

		[Browsable(false)]
		public TreeViewAdvTipControl ToolTipControl
		{
			get { return toolTipControl_; }
		}

		protected override Size DefaultSize
		{
			get { return new Size(150, 150); }
		}

		public void BeginInit()
		{
			BeginUpdateInternal();
		}

		public void EndInit()
		{
			EndUpdateInternal();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				helpTextControl_.Dispose();
				toolTipControl_.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
