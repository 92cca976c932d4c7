/*
 * Builds one red tree node for each row returned by GetFactSubjects(true), under the given parent,
 * passing the parent's ChildNodeHierarchyTrimmed on as the new node's child hierarchy. Any failure
 * shows the error dialog and returns the nodes built so far, possibly none.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using CalvaZo;
using AlroNor;
using Syncfusion.Windows.Forms.Tools;


namespace CalvaZo.ALROLIOTree
{
    public class Subject_TreeNode : InfoManagerTreeNode
    {

        public Subject_TreeNode(TreeViewAdv parentTree, InfoManagerTreeNode parentNode, int key, string name, FactTreeNodeType[] childNodeHierarchy)
            : base(parentTree, parentNode, key, name, childNodeHierarchy)
        {
            TextColor = Color.Red;
        }

        //----------------- Virtual properties

        public override FactTreeNodeType FactTreeNodeType
        {

            get
            {
                return FactTreeNodeType.SubjectNode;
            }

        }


        public static InfoManagerTreeNode[] CreateNodes(InfoManagerTreeNode parentNode)
        {

            System.Collections.ArrayList nodeArray = new ArrayList();

            try
            {

                DataTable types = AlroNor.DataAccess.GetFactSubjects(true);

                foreach (DataRow row in types.Rows)
                {
                    // These are direct casts, not conversions: fact_subj_key must hold a boxed int
                    // and subject a string. A DBNull subject or another numeric type throws
                    // InvalidCastException, which ends the loop through the catch below.
                    nodeArray.Add(new Subject_TreeNode(
                            parentNode.TreeView,
                            parentNode,
                            (int)row["fact_subj_key"],
                            (string)row["subject"],
                            parentNode.ChildNodeHierarchyTrimmed));
                }

            }
            catch (Exception exception)
            {
                ErrorReportForm.ShowDialog(string.Empty, exception);
            }
            return (InfoManagerTreeNode[])nodeArray.ToArray(typeof(InfoManagerTreeNode));
        }

    }

}
