/*
 * Static helpers that restructure an outline held in a DevExpress TreeList. They find a node's
 * position among its siblings, delete a node while lifting its children into its place, promote or
 * demote a node one level, insert a sibling above or below, and flatten node collections into
 * arrays. Most helpers catch exceptions and report them through ErrorReportForm.ShowDialog instead
 * of throwing. On failure the caller therefore gets -1, a partial array or a partly changed tree.
 * Promote and demote focus the first root node, then the moved node, and reopen the in-place
 * editor.
 */
using System;
using System.Collections;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using CalvaZo;

namespace ZalriVio
{
	public class NodeUtils
	{
		/// <summary>
		/// Searches the node's own sibling collection, which is the tree's root Nodes when it has
		/// no parent, and matches by Id rather than by reference. For example, a node that is the
		/// third child of its parent yields 2. The result is -1 when no match is found or an
		/// exception was reported.
		/// </summary>
		public static int FindIndexOfNodeInParentList(TreeListNode node)
		{
            try
            {
                TreeListNodes nodes = node.ParentNode == null ? node.TreeList.Nodes : node.ParentNode.Nodes;
                for (int index = 0; index < nodes.Count; index++)
                {
                    if (nodes[index].Id == node.Id)
                    {
                        return index;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
			return -1;
		}

		/// <summary>
		/// Afterwards the children live in the deleted node's parent collection, or at root level
		/// when that parent is null, and the deleted node's own subtree is gone.
		/// </summary>
		public static void DeleteNodeAndReplaceWithChildren(TreeListNode nodeToDelete)
		{
            try
            {
                // make a copy of the node's children so they are not destroyed when the node is destroyed
                ArrayList childCopy = new ArrayList(nodeToDelete.Nodes);

                // move each child ahead of the parent and maintain its index
                for (int index = 0; index < childCopy.Count; index++)
                {
                    TreeListNode child = (TreeListNode)childCopy[index];
                    child.TreeList.MoveNode(child, nodeToDelete.ParentNode, true);
                    // The target index is re-read from the parent's current position on every
                    // pass, because each earlier move shifts where nodeToDelete sits, and the loop
                    // index is added to it.
                    child.TreeList.SetNodeIndex(child, nodeToDelete.TreeList.GetNodeIndex(nodeToDelete) + index);
                }

                // when the parent is destroyed the focus goes to the root node - we don't want this if the children are to be focused
                TreeList treeList = nodeToDelete.TreeList;
                // Focus is remembered only when it is on some other node, so deleting the focused
                // node leads to the first root node being focused instead.
                TreeListNode tentativeFocusedNode = treeList.FocusedNode != nodeToDelete ? treeList.FocusedNode : null;
                treeList.DeleteNode(nodeToDelete);
                // re-focus the children if the parent was selected
                if (tentativeFocusedNode != null)
                {
                    treeList.FocusedNode = tentativeFocusedNode;
                }
                else if (treeList.Nodes.Count > 0)
                {
                    treeList.FocusedNode = treeList.Nodes[0];
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }

		/// <summary>
		/// A root-level node is not moved, but it is still refocused and put back into edit mode.
		/// </summary>
		public static void PromoteNode(TreeListNode node)
		{
            try
            {
                TreeListNode nodeToBePromoted = node;
                TreeList treeList = nodeToBePromoted.TreeList;
                if (nodeToBePromoted.ParentNode != null)
                {
                    TreeListNode oldParent = nodeToBePromoted.ParentNode;
                    // Read before the move, so the promoted node lands directly after its old
                    // parent. For example, an old parent at index 1 puts the promoted node at
                    // index 2 in the grandparent's list.
                    int indexOfOldParent = FindIndexOfNodeInParentList(oldParent);
                    // A null grandparent means the node moves to the root level.
                    treeList.MoveNode(nodeToBePromoted, nodeToBePromoted.ParentNode.ParentNode, true);
                    treeList.SetNodeIndex(nodeToBePromoted, indexOfOldParent + 1);
                }
                // select the previously promoted node and re-activate editing mode (after pretending to focus the root node)
                treeList.FocusedNode = treeList.Nodes[0];
                treeList.FocusedNode = nodeToBePromoted;
                treeList.ShowEditor();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

		/// <summary>
		/// Does nothing unless an in-place editor is open, because the typed text is taken from
		/// that editor.
		/// </summary>
		public static void DemoteNode(TreeListNode node)
		{
			//The Node Name loss while demoting node. After demoting the node.Focused the node and move the value 
			//of the node to the new 'FocusedNode(node.FocusedNode[("Name")] = editorText;)'.
			try
			{
                TreeListNode nodeToBeDemoted = node;
                TreeList treeList = nodeToBeDemoted.TreeList;
                if (treeList.ActiveEditor != null)
                {
                    // Captured before the move and refocus, which close the editor, and written
                    // back into the "Name" column afterwards.
                    string editorText = treeList.ActiveEditor.Text;
                    TreeListNodes parentChildNodes = nodeToBeDemoted.ParentNode == null ? treeList.Nodes : nodeToBeDemoted.ParentNode.Nodes;
                    if (parentChildNodes.Count > 1)
                    {
                        // Starts at 1 because the first sibling has no previous sibling to become
                        // its new parent. In that case the node stays where it is and is only
                        // refocused.
                        for (int index = 1; index < parentChildNodes.Count; index++)
                        {
                            if (parentChildNodes[index] == nodeToBeDemoted)
                            {
                                TreeListNode newParent = parentChildNodes[index - 1];
                                treeList.MoveNode(nodeToBeDemoted, newParent, true);
                                // Expanded so the demoted node stays visible under its new parent.
                                newParent.Expanded = true;
                                break;
                            }
                        }
                    }
                    // select the previously demoted node, copy the entered text and re-activate editing mode (after pretending to focus the root node)
                    treeList.FocusedNode = treeList.Nodes[0];
                    treeList.FocusedNode = nodeToBeDemoted;
                    treeList.FocusedNode["Name"] = editorText;
                    treeList.ShowEditor();
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

		/// <summary>
		/// The cast requires the tree to create OutlinerTreeNode instances, otherwise an
		/// InvalidCastException escapes, since this method has no try block.
		/// </summary>
		public static TreeListNode InsertNodeBelow(TreeListNode node, string newNodeText, System.Drawing.Font font)
		{
            TreeList treeList = node.TreeList;
            // Commits any pending in-place edit before the tree is changed.
            treeList.CloseEditor();
            int oldIndex = treeList.GetNodeIndex(node);
            OutlinerTreeNode newNode = (OutlinerTreeNode)treeList.AppendNode(new object[] { }, node.ParentNode);
            newNode["Name"] = newNodeText;
            newNode.NodeFont = font;
            // If the reference node is at index 3, the new node goes to index 4 and the reference
            // node keeps index 3.
            treeList.SetNodeIndex(newNode, oldIndex + 1);
            treeList.SetFocusedNode(newNode);
            treeList.ShowEditor();

            return newNode;
		}

		public static TreeListNode InsertNodeAbove(TreeListNode node, string newNodeText, System.Drawing.Font font)
		{
            TreeList treeList = node.TreeList;
            treeList.CloseEditor();
            int oldIndex = treeList.GetNodeIndex(node);
            OutlinerTreeNode newNode = (OutlinerTreeNode)treeList.AppendNode(new object[] { }, node.ParentNode);
            newNode["Name"] = newNodeText;
            newNode.NodeFont = font;
            // Takes the reference node's old index, so a node at index 3 is pushed to 4 and the
            // new node sits at 3.
            treeList.SetNodeIndex(newNode, oldIndex);
            treeList.SetFocusedNode(newNode);
            treeList.ShowEditor();

            return newNode;
		}

		/// <summary>
		/// Returns the nodes and all of their descendants in depth-first order, each node before
		/// its children, with every node listed once.
		/// </summary>
		public static TreeListNode[] ExpandChildNodes(TreeListNodes nodes)
		{
            ArrayList al = new ArrayList();
            try
            {
                ExpandChildNodes_(nodes, al);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
            return (TreeListNode[])al.ToArray(typeof(TreeListNode));
		}

        /// <summary>
        /// A selected node whose descendants are also selected still appears only once, at its
        /// first occurrence.
        /// </summary>
        public static TreeListNode[] ExpandChildNodes(TreeListMultiSelection nodes)
        {
            ArrayList al = new ArrayList();
            try
            {
                ExpandChildNodes_(nodes, al);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
            return (TreeListNode[])al.ToArray(typeof(TreeListNode));
        }


		private static void ExpandChildNodes_(TreeListNodes nodes, ArrayList al)
		{
			try
			{
                foreach (TreeListNode node in nodes)
                {
                    // Contains is a linear scan, so building the list costs time that grows with
                    // the square of the number of nodes.
                    if (!al.Contains(node))
                    {
                        al.Add(node);
                    }

                    // Recurses even into the children of nodes already collected. An error deep in
                    // the recursion is reported there, and the outer loop goes on with the
                    // remaining nodes.
                    ExpandChildNodes_(node.Nodes, al);
                }
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

        private static void ExpandChildNodes_(TreeListMultiSelection nodes, ArrayList al)
        {
            try
            {
                foreach (TreeListNode node in nodes)
                {
                    if (!al.Contains(node))
                    {
                        al.Add(node);
                    }

                    ExpandChildNodes_(node.Nodes, al);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }


    }
}
