/*
 * Builds the level label for a tree node from an array of per-depth styles, cycling through the
 * array when the tree is deeper than the array is long. Cumulative mode joins the labels of every
 * ancestor level, and non-cumulative mode gives the node's own level only.
 */
using System;
using System.Text;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;


namespace ZalriVio.SectionEnumerator
{
	public class NodeLevelFormatter
	{
		#region Constructors
		public NodeLevelFormatter(NodeLevelFormatterStyle[] formatStyles)
		{
			this.formatStyles_ = formatStyles;
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Walks up to the root, inserting each level's 1-based sibling number at the front. With
		/// Numbers and terminator "." at every level, the second child of the first root gives
		/// "1.2.". Any failure, including an empty style array, yields "".
		/// </summary>
		public string FormatNode(TreeListNode node) {
			try {
				if (CumulativeFormat) {
					StringBuilder sb = new StringBuilder();
					int i;
					do {
						i = NodeUtils.FindIndexOfNodeInParentList(node);
						sb.Insert(0,GetStyleForLevel(node.Level).FormatLevelNumber(i + 1));
						node = node.ParentNode;
					} while (node != null);
					return sb.ToString();
				} else {
					TreeListNode currentNode = node;
					int i = NodeUtils.FindIndexOfNodeInParentList(currentNode);
					return GetStyleForLevel(currentNode.Level).FormatLevelNumber(i + 1);
				}
			} catch (Exception ) {
				return "";
			}
		}

		#endregion

		#region Protected Members
		protected NodeLevelFormatterStyle GetStyleForLevel(int level) {
			return this.formatStyles_[level % this.formatStyles_.Length];
		}
		#endregion

		#region Protected Fields
		protected NodeLevelFormatterStyle[] formatStyles_;
		protected bool cumulativeFormat_;
		#endregion

		#region Public Property - CumulativeFormat
		public bool CumulativeFormat {
			get { return this.cumulativeFormat_; }
			set { this.cumulativeFormat_ = value; }
		}
		#endregion
	}
}
