/*
 * Tree node drawn in dark green that also supplies the citation table for a selected node.
 * GetDataTable picks its scope from the node's path: an Assignment takes precedence over a Class,
 * and with neither on the path all citations are loaded.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

using AlroNor;

namespace CalvaZo.ALROLIOTree
{
	public class Citation_TreeNode : InfoManagerTreeNode
	{
		#region Constructors
  
		public Citation_TreeNode(TreeViewAdv parentTree, InfoManagerTreeNode parentNode, int key, String name, FactTreeNodeType[] childNodeHierarchy)
			: base(parentTree, parentNode, key, name, childNodeHierarchy)
		{
            TextColor = Color.DarkGreen;
        }

		#endregion Constructors

    
		#region Properties

    
        public override FactTreeNodeType FactTreeNodeType
		{
			get
			{
				return FactTreeNodeType.Class;
			}
		}

		#endregion Properties

		#region Methods

		public static InfoManagerTreeNode[] CreateNodes(InfoManagerTreeNode parentNode)
		{
			throw new Exception("not done yet");
		}
    
		public static AlroNorSetTM.biblioDataTable GetDataTable(InfoManagerTreeNode node)
		{
			AlroNorSetTM.biblioDataTable dt = null;

			try
			{
				// Assignment is tested before Class, so when both are on the path the assignment's
				// citations are used rather than the whole class's.
				if (node.HasNodeTypeInParentHierarchy(FactTreeNodeType.Assignment))
				{
					int key = node.GetKeyForNodeType(FactTreeNodeType.Assignment);
					dt = (new BiblioDB()).GetCitationsForAssignment(key);
				}
				else if (node.HasNodeTypeInParentHierarchy(FactTreeNodeType.Class))
				{
					int key = node.GetKeyForNodeType(FactTreeNodeType.Class);
					dt = (new BiblioDB()).GetCitationsForClass(key);
				}
				else
				{
					dt = (new BiblioDB()).GetAllCitations();
				}
			}
			catch(Exception er)
			{
                // The error is shown and null is returned; RaiseNodeSelectedEvent treats a null
                // table as nothing to report for the list events.
                ErrorReportForm.ShowDialog("",er);
			}

			return dt;
		}
    
		#endregion Methods
	}
}
