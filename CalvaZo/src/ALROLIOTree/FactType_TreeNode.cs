/*
 * Builds one navy-coloured tree node for each row returned by GetAllCollections(true), under the
 * given parent. Each new node gets the parent's ChildNodeHierarchyTrimmed as its own child
 * hierarchy. If reading or converting a row fails, the error dialog is shown and the nodes built
 * before the failure are returned, which may be an empty array.
 */
using System;
using System.Collections;
using System.Drawing;
using CalvaZo;
using AlroNor;
using Syncfusion.Windows.Forms.Tools;

namespace CalvaZo.ALROLIOTree
{

    public class FactType_TreeNode : InfoManagerTreeNode
    {

        public FactType_TreeNode(TreeViewAdv parentTree, InfoManagerTreeNode parentNode, int key, string name, FactTreeNodeType[] childNodeHierarchy)
            : base(parentTree, parentNode, key, name, childNodeHierarchy)
        {
            TextColor = Color.Navy;
        }

        //----------------- Virtual properties

        public override FactTreeNodeType FactTreeNodeType
        {

            get
            {
                return FactTreeNodeType.FactTypeNode;
            }

        }


        public static InfoManagerTreeNode[] CreateNodes(InfoManagerTreeNode parentNode)
        {

            System.Collections.ArrayList nodeArray = new ArrayList();

            try
            {

                System.Data.DataTable types = new System.Data.DataTable();

                // The empty DataTable created above is replaced at once. Each row must carry an Id
                // convertible to Int32 and a Name.
                types = AlroNor.DataAccess.GetAllCollections(true);

                foreach (System.Data.DataRow row in types.Rows)
                {
                    nodeArray.Add(new FactType_TreeNode(
                            parentNode.TreeView,
                            parentNode,
                            Convert.ToInt32(row["Id"]),
                            row["Name"].ToString(),
                            parentNode.ChildNodeHierarchyTrimmed));
                }

            }
            catch (Exception exception)
            {
                ErrorReportForm.ShowDialog(string.Empty, exception);
            }
            // Converting with the element type gives callers an InfoManagerTreeNode[] rather than
            // an object[].
            return (InfoManagerTreeNode[])nodeArray.ToArray(typeof(InfoManagerTreeNode));
        }
    }

}
