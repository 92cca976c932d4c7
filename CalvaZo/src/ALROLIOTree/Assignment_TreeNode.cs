/*
 * Builds the Assignment level of the tree: each node is drawn in purple and reports Assignment as
 * its type. CreateNodes is called from the parent's expand handler and turns assignment rows into
 * child nodes. When a Class node lies on the path above, only that class's active assignments are
 * loaded; otherwise the general assignment list is read.
 */
using System;
using System.Data;
using System.Resources;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

using AlroNor;

namespace CalvaZo.ALROLIOTree
{
	public class Assignment_TreeNode : InfoManagerTreeNode
	{
		#region Constructors

		public Assignment_TreeNode(TreeViewAdv parentTree, InfoManagerTreeNode parentNode, int key, String name, FactTreeNodeType[] childNodeHierarchy)
			: base(parentTree, parentNode, key, name, childNodeHierarchy)
		{
            TextColor = Color.Purple;
        }

		#endregion Constructors

		#region	Properties

    
        public override FactTreeNodeType FactTreeNodeType
		{
			get
			{
				return FactTreeNodeType.Assignment;
			}
		}

		#endregion Properties

		#region Methods
    
		public static InfoManagerTreeNode[] CreateNodes(InfoManagerTreeNode parentNode)
		{
			ArrayList treeNodes = new ArrayList();

			try
			{
				DataTable dt;

				if (parentNode.HasNodeTypeInParentHierarchy(FactTreeNodeType.Class))
				{
					int id = parentNode.GetKeyForNodeType(FactTreeNodeType.Class);
					dt = DataAccess.GetActiveAssignmentsForClass(id);
				}
				else
				{
					dt = DataAccess.GetAssignments(true, false);
				}
            
				foreach(DataRow dr in dt.Rows)
				{
					// Each child gets the parent's hierarchy without its first entry, so what
					// follows Assignment in that list decides the next level;
					// ChildNodeHierarchyTrimmed throws if nothing would remain and Assignment is
					// not a terminator type.
					treeNodes.Add(new Assignment_TreeNode(parentNode.TreeView, parentNode, Convert.ToInt32(dr["Assign_key"]), dr["Assignment"].ToString(), parentNode.ChildNodeHierarchyTrimmed));
				}
			}
			catch(Exception er)
			{
                // On any failure the error is shown and the nodes built so far are still returned,
                // so an expansion can end up partial or empty.
                ErrorReportForm.ShowDialog("",er);
			}

			return (InfoManagerTreeNode[]) treeNodes.ToArray(typeof(InfoManagerTreeNode));
		}
		#endregion Methods
	}
}
