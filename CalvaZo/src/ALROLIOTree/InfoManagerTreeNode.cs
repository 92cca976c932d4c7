/*
 * Base node for a lazily filled tree whose level order comes from an array of node types handed
 * down from parent to child. Each node stores the type/key pairs of its typed ancestors and adds a
 * placeholder child so it can be expanded. On BeforeExpand it discards its children and calls the
 * CreateNodes method matching the first entry of its hierarchy. On AfterSelect the selected node
 * loads a fact or citation table into NodeDT, and the topmost node raises the matching public
 * event, so subscribers must attach to the root node. Many members show errors through
 * ErrorReportForm instead of throwing.
 */
using System;
using System.Data;
using System.Resources;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using Syncfusion.Windows.Forms.Tools;

using AlroNor;

namespace CalvaZo.ALROLIOTree
{
	public class InfoManagerTreeNode : Syncfusion.Windows.Forms.Tools.TreeNodeAdv
	{
		#region members
		/// <summary>
		/// Node types for the levels below this node: entry 0 is the type of its children, and the
		/// rest is passed on to them through ChildNodeHierarchyTrimmed.
		/// </summary>
		protected FactTreeNodeType[] childNodeHierarchy_;
		/// <summary>
		/// Type/key pairs of ancestors, outermost first, copied from the parent at construction
		/// instead of being read from the live Parent chain.
		/// </summary>
		protected FactTreeNodeKeyCollection parentNodesKeys_;
		protected TreeViewAdv parentTree_;
		/// <summary>
		/// -1 means no key. The Key getter throws for it, so code that may meet such a node reads
		/// key_ directly.
		/// </summary>
		protected int key_;
		/// <summary>
		/// Table loaded on selection and exposed as NodeDT; the AfterSelect handler reloads it each
		/// time the node is selected.
		/// </summary>
		protected DataTable datatable_;
		#endregion members

		#region events
		/// <summary>
		/// The public events wrap protected backing events. Only handlers added to the topmost node
		/// are invoked, because RaiseNodeSelectedEvent is called on that node alone.
		/// </summary>
		public event CitationListSelectedHandler CitationListSelected
		{
			add
			{
				citationListSelectedHandler_ += value;
			}
			remove
			{
				citationListSelectedHandler_ -= value;
			}
		}

		public event CitationTypeSelectedHandler CitationTypeSelected
		{
			add
			{
				citationTypeSelectedHandler_ += value;
			}
			remove
			{
				citationTypeSelectedHandler_ -= value;
			}
		}

		public event FactListSelectedHandler FactListSelected
		{
			add
			{
				factListSelectedHandler_ += value;
			}
			remove
			{
				factListSelectedHandler_ -= value;
			}
		}

		protected event CitationListSelectedHandler  citationListSelectedHandler_;
		protected event CitationTypeSelectedHandler  citationTypeSelectedHandler_;
		protected event FactListSelectedHandler      factListSelectedHandler_;
		#endregion events

		#region Constructors

		/// <summary>
		/// Root constructor: no parent node, so the ancestor key list starts empty and the key is
		/// -1.
		/// </summary>
		public InfoManagerTreeNode(TreeViewAdv parentTree, String nodeName, FactTreeNodeType[] childNodeHierarchy)
			: this(parentTree, null, -1, nodeName, childNodeHierarchy)
		{
		}

		public InfoManagerTreeNode(TreeViewAdv parentTree, int key, string nodeName, FactTreeNodeType[] childNodeHierarchy)
			: this(parentTree, null, key, nodeName, childNodeHierarchy)
		{
		}

		public InfoManagerTreeNode(TreeViewAdv parentTree, InfoManagerTreeNode parentNode, int key, String nodeName, FactTreeNodeType[] childNodeHierarchy)
		{
			try
			{
				Text               = nodeName;
				ChildNodeHierarchy = childNodeHierarchy;
				parentTree_        = parentTree;
				// Every node subscribes to the tree-wide BeforeExpand and AfterSelect events, and
				// each handler ignores events for other nodes. Handlers stay attached until the
				// node is discarded when its parent reloads its children.
				parentTree_.BeforeExpand += new Syncfusion.Windows.Forms.Tools.TreeViewAdvCancelableNodeEventHandler(parentTree__BeforeExpand);
				parentTree_.AfterSelect  += new System.EventHandler(parentTree__AfterSelect);
           
				parentNodesKeys_ = new FactTreeNodeKeyCollection();

				// A parent whose type is None, such as a root, contributes no key, so the list
				// holds only typed levels.
				if (parentNode != null && parentNode.FactTreeNodeType != FactTreeNodeType.None)
				{
					parentNodesKeys_.AddRange(parentNode.ParentNodeKeys);
					parentNodesKeys_.Add(parentNode.NodeKey);
				}

                // The placeholder child gives the node an expand button. It is skipped when no
                // levels remain or the next level is a fact, citation type or citation type.
                if (ChildNodeHierarchy.Length > 0 && !NextNodeIsTerminatorNode)
                { 
				    Nodes.Add(new TreeNodeAdv());
                }

				Key = key;
			}
			catch(Exception er)
			{
                ErrorReportForm.ShowDialog("",er);
			}
		}

		#endregion Constructors

		#region	Properties

    
		public virtual FactTreeNodeType FactTreeNodeType
		{
			get
			{
				return FactTreeNodeType.None;
			}
		}


		/// <summary>
		/// Reading this calls the Key getter, so it throws on a node whose key is -1.
		/// </summary>
		public FactTreeNodeKey NodeKey
		{
			get
			{
				return new FactTreeNodeKey(FactTreeNodeType, Key);
			}
		}

		public FactTreeNodeKeyCollection ParentNodeKeys
		{
			get
			{
				return parentNodesKeys_;
			}
		}

		/// <summary>
		/// Walks the live Parent chain and inserts each parent at the front. The result runs from
		/// the topmost ancestor to the direct parent, excludes this node, and stops at the first
		/// parent that is not an InfoManagerTreeNode.
		/// </summary>
		public InfoManagerTreeNode[] ParentNodes
		{
			get
			{
				ArrayList parents = new ArrayList();

				try
				{
					InfoManagerTreeNode tn = this;
					while (tn.Parent is InfoManagerTreeNode)
					{
						tn = (InfoManagerTreeNode) tn.Parent;
						parents.Insert(0, tn);
					}
				}
				catch(Exception er)
				{
                    ErrorReportForm.ShowDialog("",er);
				}

				return (InfoManagerTreeNode[]) parents.ToArray(typeof(InfoManagerTreeNode));
			}
		}


		public FactTreeNodeKeyCollection ParentNodeKeysIncludingCurrentNode
		{
			get
			{
				FactTreeNodeKeyCollection pk = null;

				try
				{
					pk = new FactTreeNodeKeyCollection();
					pk.AddRange(parentNodesKeys_);

					// Tests key_ because Key would throw for -1; a keyless node adds nothing to
					// the list.
					if (key_ != -1)
					{
						pk.Add(NodeKey);
					}
				}
				catch (Exception er)
				{
                            ErrorReportForm.ShowDialog("",er);
				}

				return pk;
			}
		}

		/// <summary>
		/// Checks this node's own type first, then the stored ancestor keys, so a node counts as
		/// lying within its own type.
		/// </summary>
		public bool HasNodeTypeInParentHierarchy(FactTreeNodeType nodeType)
		{
			try
			{
				if (nodeType == FactTreeNodeType)
				{
					return true;
				}

				foreach(FactTreeNodeKey nodeKey in ParentNodeKeys)
				{
					if (nodeKey.NodeType == nodeType)
					{
						return true;
					}
				}
			}
			catch(Exception er)
			{
                ErrorReportForm.ShowDialog("",er);
			}

			return false;
		}
    

		public int Key
		{
			get
			{
				if (key_ == -1)
				{
					throw new Exception("No key set - known bug");
				}
				else
				{
					return key_;
				}
			}
			set
			{
				key_ = value;
			}
		}

		/// <summary>
		/// Prepends each node's text with " &gt; " while climbing. Called on Assign 1 in Root &gt;
		/// Class A &gt; Assign 1, false stops once the current node has no InfoManagerTreeNode
		/// parent and gives "Class A &gt; Assign 1"; true also prepends "Root". Called on the root,
		/// either gives "Root".
		/// </summary>
		public String GetBreadCrumbs(bool includeTopNode)
		{
			StringBuilder sb = new StringBuilder();

			try
			{
				InfoManagerTreeNode tn = this;
				do
				{
					if (sb.Length != 0) sb.Insert(0, " > ");
					sb.Insert(0, tn.Text);

					if (tn.Parent is InfoManagerTreeNode)
					{
						tn = (InfoManagerTreeNode)tn.Parent;
					}
					else
					{
						return sb.ToString();
					}
				}
				while (includeTopNode || tn.Parent is InfoManagerTreeNode);
			}
			catch(Exception er)
			{
                            ErrorReportForm.ShowDialog("",er);
			}
			return sb.ToString();
		}

		public String GetBreadCrumbsAsTitle()
		{
            // Uses ancestors only, with index 0 as the topmost node. A node below Root > Class A >
            // Assign 1 gets "References for Class A (Assign 1)", while Assign 1 itself gets
            // "References for Class A".
            StringBuilder sbTitle = new StringBuilder("References ");
            InfoManagerTreeNode currentNode = this;

            InfoManagerTreeNode[] treeNodes = currentNode.ParentNodes;
            // Assumes the first ancestor below the root exists and is a Class. A ParentNodes
            // array shorter than two throws IndexOutOfRange here, not the message below.
            if (treeNodes[1].NodeKey.NodeType == FactTreeNodeType.Class)
            {
                sbTitle.Append("for " + treeNodes[1].Text );
                if (treeNodes.Length > 2 && treeNodes[2].NodeKey.NodeType == FactTreeNodeType.Assignment)
                {
                    sbTitle.Append(" (" + treeNodes[2].Text + ")");
                }
                return sbTitle.ToString();
            }
            else
            {
                throw new Exception("Cannot get breadcrumbs for node " + currentNode.Text + " with parentnodelist of length " + treeNodes.Length);
            }
		}

		public DataTable NodeDT
		{
			get
			{
				return datatable_;
			}
			set
			{
				datatable_ = value;
			}
		}

		/// <summary>
		/// Unlike HasNodeTypeInParentHierarchy, this walks the live Parent chain from this node and
		/// returns the nearest match's Key. It throws when no match exists, so the callers shown
		/// check HasNodeTypeInParentHierarchy first.
		/// </summary>
		public int GetKeyForNodeType(FactTreeNodeType nodeType)
		{
			for (InfoManagerTreeNode infoManagerTreeNode = this ; infoManagerTreeNode != null ; )
			{
				if (infoManagerTreeNode.FactTreeNodeType == nodeType)
				{
					return infoManagerTreeNode.Key;
				}
				else
				{
					infoManagerTreeNode = infoManagerTreeNode.Parent is InfoManagerTreeNode ? (InfoManagerTreeNode) infoManagerTreeNode.Parent : null;
				}
			}
			throw new Exception("Node not found of type " + nodeType); 
		}

		/// <summary>
		/// Climbs while the parent is an InfoManagerTreeNode; the node found here is the one whose
		/// handlers receive selection events.
		/// </summary>
		public InfoManagerTreeNode TopMostInfoManagerTreeNode
		{
			get
			{
				InfoManagerTreeNode currTopNode = this;
      
				try
				{
					while (true)
					{
						if (currTopNode.Parent is InfoManagerTreeNode)
						{   
							currTopNode = (InfoManagerTreeNode) currTopNode.Parent;
						}
						else
						{
							return currTopNode;
						}
					}
				}
				catch(Exception er)
				{
                            ErrorReportForm.ShowDialog("",er);
                }

                return currTopNode;
			}
		}

	
		/// <summary>
		/// None for an empty hierarchy, which BeforeExpand treats as having nothing to load.
		/// </summary>
		public FactTreeNodeType ChildNode
		{
			get
			{
				return ChildNodeHierarchy.Length == 0 ? FactTreeNodeType.None : ChildNodeHierarchy[0];
			}
		}

		public bool NextNodeIsTerminatorNode
		{
			get
			{
				return (ChildNode == FactTreeNodeType.FactNode || ChildNode == FactTreeNodeType.CitationTypeNode || ChildNode == FactTreeNodeType.CitationNode);
			}
		}

		public FactTreeNodeType[] ChildNodeHierarchy
		{
			get
			{
				return childNodeHierarchy_;
			}
			set
			{
				childNodeHierarchy_ = value;
			}
		}

		/// <summary>
		/// Example: {Class, Assignment, FactNode} becomes {Assignment, FactNode} for the Class
		/// children. RemoveAt throws on an already empty hierarchy, and an empty result is accepted
		/// only when the next level is a terminator type.
		/// </summary>
		public FactTreeNodeType[] ChildNodeHierarchyTrimmed
		{
			get
			{
				ArrayList arr = new ArrayList(ChildNodeHierarchy);
				arr.RemoveAt(0);
				
				if (arr.Count == 0 && !NextNodeIsTerminatorNode)
				{
					throw new Exception("0 length list invalid. Likely that the node " + ChildNode + " is not a terminator node");
				}
				return (FactTreeNodeType[]) arr.ToArray(typeof(FactTreeNodeType));
			}
		}
		#endregion Properties

		#region EventHandling

		#region parentTree_TreeViewAdvCancelableNodeEventHandler

		private void parentTree__BeforeExpand(object sender, TreeViewAdvCancelableNodeEventArgs e)
		{
			// Every node receives every expansion through its tree-wide subscription, so only the
			// node being expanded goes on.
			InfoManagerTreeNode expandingNode = (InfoManagerTreeNode) e.Node;

			if (expandingNode != this) 
				return;

            expandingNode.TreeView.SelectedNode = null;

            if (ChildNode == FactTreeNodeType.None) 
				return; // implies either this is the MasterKnude or that the child node is the terminating node

            // Old children, including the placeholder, are unsubscribed recursively before
            // removal; otherwise discarded nodes would keep handling tree events.
            foreach (TreeNodeAdv child in expandingNode.Nodes)
            {
                InfoManagerTreeNode imChild = child as InfoManagerTreeNode;
                if (imChild != null) imChild.DetachFromTree();
            }
            expandingNode.Nodes.Clear();

            // Children are rebuilt on every expansion, so reopening a node reloads its level from
            // the data source.
            switch (ChildNode)
			{
				case FactTreeNodeType.FactTypeNode:
					expandingNode.Nodes.AddRange(FactType_TreeNode.CreateNodes(expandingNode));
					break;
				case FactTreeNodeType.SubjectNode:
					expandingNode.Nodes.AddRange(      Subject_TreeNode.CreateNodes(expandingNode));
					break;
				case FactTreeNodeType.Class:
					expandingNode.Nodes.AddRange(        Class_TreeNode.CreateNodes(expandingNode));
					break;
				case FactTreeNodeType.Assignment:
					expandingNode.Nodes.AddRange(   Assignment_TreeNode.CreateNodes(expandingNode));
					break;
				case FactTreeNodeType.CitationTypeNode:
					expandingNode.Nodes.AddRange(   CitationType_TreeNode.CreateNodes(expandingNode));
					break;
				case FactTreeNodeType.FactNode:
					// nothing to do
					break;
				case FactTreeNodeType.CitationNode:
					// nothing to do
					break;
				// This method has no catch, so a hierarchy type without a case here leaves the
				// event handler as an exception.
				default:
					throw new Exception("Unhandled FactTreeNodeType of " + ChildNode);
			}
		}
		/// <summary>
		/// Removing a newly built delegate for the same method and target matches the one added in
		/// the constructor. The recursion also detaches loaded grandchildren.
		/// </summary>
		private void DetachFromTree()
		{
			parentTree_.BeforeExpand -= new Syncfusion.Windows.Forms.Tools.TreeViewAdvCancelableNodeEventHandler(parentTree__BeforeExpand);
			parentTree_.AfterSelect  -= new System.EventHandler(parentTree__AfterSelect);
			foreach (TreeNodeAdv child in Nodes)
			{
				InfoManagerTreeNode imChild = child as InfoManagerTreeNode;
				if (imChild != null) imChild.DetachFromTree();
			}
		}
		#endregion parentTree_TreeView_BeforeExpand

		#region TreeView_AfterSelect

		private void parentTree__AfterSelect(object sender, EventArgs e)
		{
            try
            {
                bool useCachedDataTable = false;
                
                if (parentTree_.SelectedNode != this)
                {
                    return;
                }

                if (parentTree_.SelectedNode is InfoManagerTreeNode)
                {
                    InfoManagerTreeNode tn = (InfoManagerTreeNode)(base.TreeView.SelectedNode);

                    // Facts are loaded when they are the next level, or when assignments come next
                    // and facts follow them; the citation test below follows the same pattern.
                    if (tn.ChildNode == FactTreeNodeType.FactNode || 
						(tn.ChildNode == FactTreeNodeType.Assignment && tn.ChildNodeHierarchy[1] == FactTreeNodeType.FactNode))
                    {
                        if (useCachedDataTable == false || tn.NodeDT == null)
                        {
                            tn.NodeDT = Fact_TreeNode.GetDataTable(tn);
                        }
                    }

                    if (tn.ChildNode == FactTreeNodeType.CitationNode || 
						(tn.ChildNode == FactTreeNodeType.Assignment && tn.ChildNodeHierarchy[1] == FactTreeNodeType.CitationNode))
                    {
                        if (useCachedDataTable == false || tn.NodeDT == null)
                        {
                            tn.NodeDT = Citation_TreeNode.GetDataTable(tn);
                        }
                    }

					// Raised through the topmost node, so handlers attached to the root receive
					// selections from any depth; the selected node travels in the event data.
					TopMostInfoManagerTreeNode.RaiseNodeSelectedEvent(tn);
                }
            }
            catch (Exception er)
            {
                ErrorReportForm.ShowDialog("", er);
            }
        }

		private void RaiseNodeSelectedEvent(InfoManagerTreeNode node)
		{
            try
            {
				// A null table, for example after a failed load, skips both list events but still
				// allows the citation type event.
				if (node.NodeDT != null) 
				{
					if (node.ChildNode == FactTreeNodeType.FactNode || 
						(node.ChildNode == FactTreeNodeType.Assignment && node.ChildNodeHierarchy[1] == FactTreeNodeType.FactNode))
					{
						if (factListSelectedHandler_ != null)
						{
							factListSelectedHandler_(this, new FactListSelectedArguments(node.NodeDT, node));
						}
					}

					if (node.ChildNode == FactTreeNodeType.CitationNode ||
						(node.ChildNode == FactTreeNodeType.Assignment && node.ChildNodeHierarchy[1] == FactTreeNodeType.CitationNode))
					{
						if (citationListSelectedHandler_ != null)
						{
							citationListSelectedHandler_(this, new CitationListSelectedArguments((AlroNorSetTM.biblioDataTable) node.NodeDT, node));
						}
					}
				}
                
                // Tests the node's own class rather than ChildNode. The key is found by walking up
                // from the selected node, which matches the node itself first.
                if (node is CitationType_TreeNode)
				{
					if (citationTypeSelectedHandler_ != null)
					{
						citationTypeSelectedHandler_(this, new CitationTypeSelectedArguments(node.GetKeyForNodeType(FactTreeNodeType.CitationTypeNode), node));
					}
				}
			}
			catch(Exception er)
			{
                ErrorReportForm.ShowDialog("",er);
			}
		}
		#endregion TreeView_AfterSelect
		#endregion EventHandling

    }
}
