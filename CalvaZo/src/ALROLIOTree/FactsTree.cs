/*
 * Builds the facts side of the knowledge tree. InitializeTree clears treeFacts and adds five
 * top-level nodes: "Assignments by class", "Current Assignments", "By Subject", "By Collection"
 * and "All Facts". Each has its own array of FactTreeNodeType levels. The FactListSelected event
 * of every one of these nodes goes to the same allFactsNode_FactListSelected handler. Three of the
 * nodes are kept in public fields. Any exception during the build is shown in ErrorReportForm.
 */
using System;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using AlroNor;

namespace CalvaZo.ALROLIOTree
{
	public class FactsTree : InfoManagerKnowledgeTreeBase
	{
        /// <summary>
        /// These three fields are set only in InitializeTree. They stay null before it runs, and
        /// also stay null if a step before their assignment throws.
        /// </summary>
        public InfoManagerTreeNode factCollectionNode;
        public InfoManagerTreeNode subjectFactsNode;
        public InfoManagerTreeNode allFactsNode;

        public FactsTree()
        {

        }

        protected override void InitializeTree()
        {
            try
            {
                this.treeFacts.Nodes.Clear();

                InfoManagerTreeNode classassignments = new InfoManagerTreeNode(this.treeFacts, "Assignments by class", new FactTreeNodeType[] { FactTreeNodeType.Class, FactTreeNodeType.Assignment, FactTreeNodeType.FactNode });
                // Despite the handler's name, this node uses it too, as do all five top nodes, so
                // one handler receives every branch's fact selections.
                classassignments.FactListSelected += new FactListSelectedHandler(allFactsNode_FactListSelected);
                this.treeFacts.Nodes.Add(classassignments);

                // This branch's level array is the class branch's array without
                // FactTreeNodeType.Class.
                InfoManagerTreeNode currentassignments = new InfoManagerTreeNode(this.treeFacts, "Current Assignments", new FactTreeNodeType[] { FactTreeNodeType.Assignment, FactTreeNodeType.FactNode });
                currentassignments.FactListSelected += new FactListSelectedHandler(allFactsNode_FactListSelected);
                this.treeFacts.Nodes.Add(currentassignments);

                this.subjectFactsNode = new InfoManagerTreeNode(this.treeFacts, "By Subject", new FactTreeNodeType[] { FactTreeNodeType.SubjectNode, FactTreeNodeType.FactNode });
                subjectFactsNode.FactListSelected += new FactListSelectedHandler(allFactsNode_FactListSelected);
                this.treeFacts.Nodes.Add(subjectFactsNode);
                // "By Subject" and "By Collection" are expanded at build time; the two assignment
                // branches and "All Facts" are not.
                subjectFactsNode.Expand();

                this.factCollectionNode = new InfoManagerTreeNode(this.treeFacts, "By Collection", new FactTreeNodeType[] { FactTreeNodeType.FactTypeNode, FactTreeNodeType.FactNode });
                factCollectionNode.FactListSelected += new FactListSelectedHandler(allFactsNode_FactListSelected);
                this.treeFacts.Nodes.Add(factCollectionNode);
                factCollectionNode.Expand();

                // "All Facts" is added last, so it is the bottom top-level node, and its level
                // array holds only FactNode.
                this.allFactsNode = new InfoManagerTreeNode(this.treeFacts, "All Facts", new FactTreeNodeType[] { FactTreeNodeType.FactNode});
                allFactsNode.FactListSelected += new FactListSelectedHandler(allFactsNode_FactListSelected);
                this.treeFacts.Nodes.Add(allFactsNode);
            }
            catch(Exception exc)
            {
                // Nodes added before the exception stay in treeFacts, so a failed build can leave
                // a partial tree on screen.
                ErrorReportForm.ShowDialog(String.Empty, exc);
            }
        }
        
    }

}
