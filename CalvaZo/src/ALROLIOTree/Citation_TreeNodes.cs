/*
 * Supplies the tree's node kinds and the static methods that fill them from data. Class and
 * reference-type nodes each build their child array from a data source, handing each new node the
 * parent's trimmed hierarchy so that every level moves one step down the hierarchy array. Fact
 * nodes do not build children here; instead GetDataTable turns the keys of a node's ancestors into
 * one facts query. In every method a load error is shown in the error dialog rather than thrown,
 * and whatever was built before it is returned.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using AlroNor;

namespace CalvaZo.ALROLIOTree
{
    /// <summary>
    /// Class level node. Its children follow the rest of the parent's hierarchy.
    /// </summary>
    public class Class_TreeNode : InfoManagerTreeNode
	{
        public Class_TreeNode(
            Syncfusion.Windows.Forms.Tools.TreeViewAdv parentTree,
            InfoManagerTreeNode parentNode,
            int key, string name,
            FactTreeNodeType[] childNodeHierarchy) :
            base(parentTree, parentNode, key, name, childNodeHierarchy)
        {
            // Class nodes are drawn in dark green, which sets them apart from the black
            // reference-type nodes.
            this.TextColor = System.Drawing.Color.DarkGreen;
        }

        public override FactTreeNodeType FactTreeNodeType
        {
            get
            {
                // Marks this node as the Class level, the type that ancestor checks such as the
                // Class branch of GetDataTable look for.
                return FactTreeNodeType.Class;
            }
        }

        /// <summary>
        /// Builds one node per class row. Rows with a null Department are skipped. If loading
        /// fails, the error is shown and the nodes built so far are returned, possibly an empty
        /// array.
        /// </summary>
        public static InfoManagerTreeNode[] CreateNodes(InfoManagerTreeNode parentNode)
        {
            // An ArrayList lets rows be added without knowing the count in advance; it becomes a
            // typed array at the return.
            ArrayList list = new ArrayList();
            try
            {
                DataTable allClassesTable = AlroNor.DataAccess.GetAllClassesDtls();
                foreach (DataRow classRow in allClassesTable.Rows)
                {
                    // A null column comes back from a DataRow as DBNull.Value, not as null, so the
                    // check compares against that value. A null Class_key would still reach
                    // Convert.ToInt32 and throw InvalidCastException. That is caught below and
                    // ends the loop, leaving only the rows read before it.
                    if (!classRow["Department"].Equals(System.DBNull.Value))
                        list.Add(new Class_TreeNode(parentNode.TreeView, parentNode, Convert.ToInt32(classRow["Class_key"]), Convert.ToString(classRow["Class_description"]), parentNode.ChildNodeHierarchyTrimmed));

                }
            }
            catch(Exception exc)
            {
                ErrorReportForm.ShowDialog(String.Empty, exc);
            }
            // ToArray with the base type yields an InfoManagerTreeNode[] that the cast can accept;
            // without the type argument it would return object[] and the cast would fail.
            return (InfoManagerTreeNode[])list.ToArray(typeof(InfoManagerTreeNode));
        }
	}

    /// <summary>
    /// One node for each publication definition, keyed by its UID and labelled with its publication
    /// type.
    /// </summary>
    public class CitationType_TreeNode : InfoManagerTreeNode
    {
        public CitationType_TreeNode(
            Syncfusion.Windows.Forms.Tools.TreeViewAdv parentTree,
            InfoManagerTreeNode parentNode,
            int key, string name,
            FactTreeNodeType[] childNodeHierarchy) :
            base(parentTree, parentNode, key, name, childNodeHierarchy)
        {
            // Reference-type nodes keep the default black text.
            this.TextColor = System.Drawing.Color.Black;
        }

        public override FactTreeNodeType FactTreeNodeType
        {
            get
            {
                return FactTreeNodeType.CitationTypeNode;
            }
        }

        /// <summary>
        /// If enumeration fails, only the nodes created before the failure are returned.
        /// </summary>
        public static InfoManagerTreeNode[] CreateNodes(InfoManagerTreeNode parentNode)
        {
            ArrayList list = new ArrayList();
            try
            {
                // Nodes come out in the order the definitions collection enumerates them, so that
                // order decides the order shown under the root.
                foreach (AlroNor.PublicationDefinitions.PubTypeDefinition defn in AlroNor.PublicationDefinitions.PublicationDefinitions.Definitions)
                {
                    // The definition's UID becomes the node key and its PublicationType becomes
                    // the label.
                    list.Add(new CitationType_TreeNode(parentNode.TreeView, parentNode, defn.UID, defn.PublicationType, parentNode.ChildNodeHierarchyTrimmed));
                }
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(String.Empty, exc);
            }
            return (InfoManagerTreeNode[])list.ToArray(typeof(InfoManagerTreeNode));
        }

    }

    /// <summary>
    /// Holds the fact-level node, whose data is fetched as a table by GetDataTable rather than by
    /// building child nodes.
    /// </summary>
    public class Fact_TreeNode : InfoManagerTreeNode
	{
        public Fact_TreeNode(
            Syncfusion.Windows.Forms.Tools.TreeViewAdv parentTree,
            InfoManagerTreeNode parentNode,
            int key, string name,
            FactTreeNodeType[] childNodeHierarchy) :
            base(parentTree, parentNode, key, name, childNodeHierarchy)
        {
        }

        public override FactTreeNodeType FactTreeNodeType
        {
            get
            {
                return FactTreeNodeType.FactNode;
            }
        }

        /// <summary>
        /// Chooses the fact filter from the nearest matching ancestors, using -1 for "no filter".
        /// Subject and collection can combine. Assignment and class are used only when neither of
        /// those is present, and assignment takes priority over class. Returns null if the query
        /// throws.
        /// </summary>
        public static DataTable GetDataTable(InfoManagerTreeNode node)
        {
            DataTable dt = null;
            try
            {
                // The combined branch has to be tested first. Otherwise a node under both a
                // subject and a fact type would stop at the subject-only branch and lose its
                // fact-type filter.
                if (node.HasNodeTypeInParentHierarchy(FactTreeNodeType.SubjectNode) && node.HasNodeTypeInParentHierarchy(FactTreeNodeType.FactTypeNode))
                {
                    int subj_key = node.GetKeyForNodeType(FactTreeNodeType.SubjectNode);
                    int fieldCategory = node.GetKeyForNodeType(FactTreeNodeType.FactTypeNode);
                    int assessmentactivity_key = -1;
                    int assessmenttype_key = -1;
                    // For example, a subject key of 12 and a fact type key of 3 produce
                    // GetFactsForTree(12, 3, -1, -1).
                    dt = AlroNor.DataAccess.GetFactsForTree(subj_key, fieldCategory, assessmentactivity_key, assessmenttype_key);
                }
                else if (node.HasNodeTypeInParentHierarchy(FactTreeNodeType.SubjectNode))
                {
                    int subj_key = node.GetKeyForNodeType(FactTreeNodeType.SubjectNode);
                    int fieldCategory = -1;
                    int assessmentactivity_key = -1;
                    int assessmenttype_key = -1;
                    dt = AlroNor.DataAccess.GetFactsForTree(subj_key, fieldCategory, assessmentactivity_key, assessmenttype_key);
                }
                else if (node.HasNodeTypeInParentHierarchy(FactTreeNodeType.FactTypeNode))
                {
                    int subj_key = -1;
                    int fieldCategory = node.GetKeyForNodeType(FactTreeNodeType.FactTypeNode);
                    int assessmentactivity_key = -1;
                    int assessmenttype_key = -1;
                    dt = AlroNor.DataAccess.GetFactsForTree(subj_key, fieldCategory, assessmentactivity_key, assessmenttype_key);
                }
                else if (node.HasNodeTypeInParentHierarchy(FactTreeNodeType.Assignment))
                {
                    int subj_key = -1;
                    int fieldCategory = -1;
                    // For example, assignment 40 under class 7 gives GetFactsForTree(-1, -1, 40,
                    // -1). The class key is dropped because this branch is reached first.
                    int assessmentactivity_key = node.GetKeyForNodeType(FactTreeNodeType.Assignment);
                    int assessmenttype_key = -1;
                    dt = AlroNor.DataAccess.GetFactsForTree(subj_key, fieldCategory, assessmentactivity_key, assessmenttype_key);
                }
                else if (node.HasNodeTypeInParentHierarchy(FactTreeNodeType.Class))
                {
                    int subj_key = -1;
                    int fieldCategory = -1;
                    int assessmentactivity_key = -1;
                    // The class key goes in the fourth argument, the one named assessmenttype_key.
                    int assessmenttype_key = node.GetKeyForNodeType(FactTreeNodeType.Class);
                    // For example, a node whose only filtering ancestor is class 7 gives
                    // GetFactsForTree(-1, -1, -1, 7).
                    dt = AlroNor.DataAccess.GetFactsForTree(subj_key, fieldCategory, assessmentactivity_key, assessmenttype_key);
                }
                else
                {
                    // No filtering ancestor was found, so all facts are loaded.
                    dt = AlroNor.DataAccess.GetFactsForTree(-1, -1, -1, -1);
                }
            }
            catch(Exception exc)
            {
                // After a failure dt keeps its starting null, so callers have to handle a null
                // table.
                ErrorReportForm.ShowDialog(String.Empty, exc);
            }
            return dt;
        }

        public static InfoManagerTreeNode[] CreateNodes(InfoManagerTreeNode parentNode)
        {
            throw new Exception("Shouldnt be run - maybe??? need to check if this message is ever reached");
        }
	}
}
