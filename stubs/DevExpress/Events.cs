// Stand-in for DevExpress.XtraTreeList (an outside library no registry serves): the tree list's
// option enums, hit information and event arguments.
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	[Flags]
	public enum BehaviorOptionsFlags
	{
		AllowFocusBackground = 1, AllowFocusHotTrackedNodeIndicator = 2, AllowQuickIncrementalColumnSearch = 4,
		AllowTabStop = 8, AutoDragDrop = 16, AutoExpandAllNodes = 32, AutoNodeHeight = 64, AutoSelectNode = 128,
		AutoSelectNodeWhenEditing = 256, AutoSelectNodeWhenPressingCharacter = 512, CheckBoxes = 4096, AutoSelectAllInEditor = 8192, DragNodes = 16384, AcceptDroppedNodes = 32768
	}

	[Flags]
	public enum ViewOptionsFlags
	{
		HideVertLines = 1, DontDrawHeaderOverTree = 4, DontMarkHotItems = 8,
		DontHighlightPreviewRow = 16, ShowImageForSelectedNodes = 256
	}

	/// <summary>
	/// Only Never and Always exist here; DevExpress also has Auto, the tree list's default.
	/// </summary>
	public enum ScrollVisibility { Never, Always }

	public enum HitInfoType { Empty, Cell, Button, SelectImage, Row, RowIndent }

	/// <summary>What lies at a point of the tree list.</summary>
	public class TreeListHitInfo
	{
		public HitInfoType HitInfoType { get; internal set; }
		public TreeListNode Node { get; internal set; }
		public TreeListColumn Column { get; internal set; }
	}

	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(TreeListNode node) { Node = node; }
		public TreeListNode Node { get; private set; }
	}

	public class FocusedNodeChangedEventArgs : NodeEventArgs
	{
		public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
		public TreeListNode OldNode { get; private set; }
	}

	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

	public class BeforeFocusNodeEventArgs : NodeEventArgs
	{
		public BeforeFocusNodeEventArgs(TreeListNode node) : base(node) { CanFocus = true; }
		public bool CanFocus { get; set; }
	}

	public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

	public class CustomDrawEventArgs : EventArgs
	{
		public CustomDrawEventArgs(Graphics graphics, Rectangle bounds, ViewStyle style)
		{
			Graphics = graphics; Bounds = bounds; Style = style;
		}
		public Graphics Graphics { get; private set; }
		public Rectangle Bounds { get; private set; }
		public ViewStyle Style { get; private set; }
		public bool Handled { get; set; }
	}

	public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeCellEventArgs(Graphics g, Rectangle bounds, ViewStyle style, TreeListNode node, TreeListColumn column,
			string cellText) : base(g, bounds, style)
		{
			Node = node; Column = column; CellText = cellText;
		}
		public TreeListNode Node { get; private set; }
		public TreeListColumn Column { get; private set; }
		public string CellText { get; set; }
	}

	public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

	public class CustomDrawNodeImagesEventArgs : CustomDrawEventArgs
	{
		public CustomDrawNodeImagesEventArgs(Graphics g, Rectangle bounds, ViewStyle style, TreeListNode node, int selectImageIndex)
			: base(g, bounds, style)
		{
			Node = node; SelectImageIndex = selectImageIndex;
		}
		public TreeListNode Node { get; private set; }
		public int SelectImageIndex { get; set; }
	}

	public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);

	public class GetCustomNodeCellEditEventArgs : EventArgs
	{
		public GetCustomNodeCellEditEventArgs(TreeListColumn column) { Column = column; }
		public TreeListColumn Column { get; private set; }
		public RepositoryItem RepositoryItem { get; set; }
	}

	public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

	public class CalcNodeHeightEventArgs : NodeEventArgs
	{
		public CalcNodeHeightEventArgs(TreeListNode node, int height) : base(node) { NodeHeight = height; }
		public int NodeHeight { get; set; }
	}

	public delegate void CalcNodeHeightEventHandler(object sender, CalcNodeHeightEventArgs e);

	/// <summary>Kept for a handler's signature: the tree list raises no such event.</summary>
	public class GetNodeDisplayValueEventArgs : EventArgs
	{
	}

	/// <summary>The tree list's named view styles (AddReplace puts one under its name).</summary>
	public class TreeListStyles
	{
		readonly System.Collections.Generic.Dictionary<string, ViewStyle> styles =
			new System.Collections.Generic.Dictionary<string, ViewStyle>();

		public void AddReplace(string name, ViewStyle style) { styles[name] = style; }

		public ViewStyle this[string name]
		{
			get { ViewStyle s; return styles.TryGetValue(name, out s) ? s : null; }
		}
	}
}

namespace DevExpress.XtraTreeList.ViewInfo
{
	/// <summary>Layout of a tree list's rows (kept for the callers' alias and import).</summary>
	public class TreeListViewInfo
	{
	}
}

namespace DevExpress.XtraTreeList.Menu
{
	/// <summary>The tree list's column header menu (kept for the callers' import).</summary>
	public class TreeListMenu
	{
	}
}

namespace DevExpress.XtraTreeList.Repository
{
	/// <summary>Kept for the callers' import.</summary>
	public class TreeListRepositoryItems
	{
	}
}
