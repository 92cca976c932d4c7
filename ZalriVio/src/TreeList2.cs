using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace ZalriVio
{
	/// <summary>
	/// The outline tree: a tree list whose nodes are OutlinerTreeNodes, so each entry carries its
	/// font (the FontName and FontSize cells).
	/// </summary>
	public class TreeList2 : TreeList
	{
		protected override TreeListNode CreateNode(int nodeID, TreeListNodes owner)
		{
			return new OutlinerTreeNode(nodeID, owner);
		}
	}
}
