/*
 * Builds the citation side of the knowledge tree and passes its node selections on to outside
 * listeners. InitializeTree clears treeFacts and adds three top-level nodes: "Assignments by
 * class", "Reference types" and "All References". Each node gets its own array of FactTreeNodeType
 * values. The nodes' CitationListSelected and CitationTypeSelected events go to private handlers.
 * Those handlers re-raise them, with the same sender and arguments, to whoever has subscribed to
 * the tree's public events of the same names. Exceptions from building the tree or from a
 * subscriber are shown in ErrorReportForm and not thrown further.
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
	public class CitationsTree : InfoManagerKnowledgeTreeBase
	{
        /// <summary>
        /// Holds the subscribers added through the public CitationListSelected accessors. It stays
        /// null until someone subscribes, which is why _CitationListSelected checks it before
        /// invoking.
        /// </summary>
        protected event CitationListSelectedHandler citationListSelectedHandler_;
        protected event CitationTypeSelectedHandler citationTypeSelectedHandler_;

        /// <summary>
        /// Only this top-level node is kept in a field. It is null until InitializeTree reaches it,
        /// and stays null if an earlier step throws.
        /// </summary>
        public InfoManagerTreeNode allCitationsNode;

        public CitationsTree()
        {

        }

        protected override void InitializeTree()
        {
            try
            {
                // Clearing first means a repeated call to InitializeTree rebuilds the three top
                // nodes and does not add them a second time.
                this.treeFacts.Nodes.Clear();

                InfoManagerTreeNode classassignments = new InfoManagerTreeNode(this.treeFacts, "Assignments by class", new FactTreeNodeType[] { FactTreeNodeType.Class, FactTreeNodeType.Assignment, FactTreeNodeType.CitationNode });
                // This node and allCitationsNode both feed the one _CitationListSelected handler.
                // Subscribers can tell the branches apart only through the sender or args.
                classassignments.CitationListSelected += new CitationListSelectedHandler(_CitationListSelected);
                this.treeFacts.Nodes.Add(classassignments);

                InfoManagerTreeNode citationTypes = new InfoManagerTreeNode(this.treeFacts, "Reference types", new FactTreeNodeType[] {FactTreeNodeType.CitationTypeNode});
                citationTypes.CitationTypeSelected += new CitationTypeSelectedHandler(_CitationTypeSelected);
                this.treeFacts.Nodes.Add(citationTypes);
                // Only the reference-types node is expanded here; the other two stay as they were
                // added.
                citationTypes.Expand();

                this.allCitationsNode = new InfoManagerTreeNode(this.treeFacts, "All References", new FactTreeNodeType[] { FactTreeNodeType.CitationNode});
                allCitationsNode.CitationListSelected += new CitationListSelectedHandler(_CitationListSelected);
                this.treeFacts.Nodes.Add(allCitationsNode);
            }
            catch(Exception exc)
            {
                // Nodes added before the failure stay in the tree. The dialog is given an empty
                // message text along with the exception.
                ErrorReportForm.ShowDialog(String.Empty, exc);
            }
        }
        /// <summary>
        /// Subscribers attach to the protected citationListSelectedHandler_ field, so they are
        /// called only when a node raises the event and _CitationListSelected forwards it.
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
        /// <summary>
        /// If one subscriber throws, the catch shows the error, and any subscribers after it in the
        /// invocation list are not called for that selection.
        /// </summary>
        private void _CitationListSelected(object sender, CitationListSelectedArguments args)
        {
            try
            {
                if (this.citationListSelectedHandler_ != null)
                    this.citationListSelectedHandler_.Invoke(sender, args);
            }
            catch(Exception exc)
            {
                ErrorReportForm.ShowDialog(String.Empty, exc);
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
        /// <summary>
        /// Works the same way as _CitationListSelected, but for the reference-types node's
        /// CitationTypeSelected event.
        /// </summary>
        private void _CitationTypeSelected(object sender, CitationTypeSelectedArguments args)
        {
            try
            {
                if (this.citationTypeSelectedHandler_ != null)
                    this.citationTypeSelectedHandler_.Invoke(sender, args);
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(String.Empty, exc);
            }
        }
    }

    /// <summary>
    /// Event data for CitationTypeSelected: an int citation type and the node it came from, both
    /// read-only after construction.
    /// </summary>
    public class CitationTypeSelectedArguments : System.EventArgs
    {
        protected int citationType_;
        protected InfoManagerTreeNode parentNode_;

        public CitationTypeSelectedArguments(int citationType, InfoManagerTreeNode parentNode)
        {
            // Both values are stored without checks, so a null parentNode reaches handlers as
            // null.
            citationType_ = citationType;
            parentNode_ = parentNode;
        }

        public InfoManagerTreeNode ParentNode
        {
            get
            {
                return parentNode_;
            }
        }
        public int CitationType
        {
            get
            {
                return citationType_;
            }
        }
    }



}
