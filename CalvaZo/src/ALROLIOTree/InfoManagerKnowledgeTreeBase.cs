/*
 * Hosts one TreeViewAdv whose designer nodes are placeholders; the constructor then has the
 * subclass's InitializeTree fill it at run time. Every mouse-down on the tree raises TreeActivated
 * first. A left click then selects the node under the pointer, while a right click on an
 * InfoManagerTreeNode builds the context menu. The menu's only item opens a NamePopUpForm, writes
 * the new name through AlroNor.DataAccess and raises CollectionRenamed. FactListSelected
 * subscribers receive events through allFactsNode_FactListSelected, which subclasses attach to
 * their nodes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using AlroNor;

namespace CalvaZo.ALROLIOTree
{
    /// <summary>
    /// Base for the browse trees. A subclass supplies the root nodes in InitializeTree, and this
    /// class handles the right-click rename menu and passes on selection events.
    /// </summary>
    abstract public class InfoManagerKnowledgeTreeBase : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Protected so InitializeTree overrides can clear and add nodes; this tree is the only
        /// child control.
        /// </summary>
        protected Syncfusion.Windows.Forms.Tools.TreeViewAdv treeFacts;
        /// <summary>
        /// One shared menu; the designer items "Item 1" and "Item 2" are cleared on every
        /// right-click and never shown.
        /// </summary>
        private System.Windows.Forms.ContextMenu menu;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private ISelectedFactsProvider selectedFactsProvider_;
        /// <summary>
        /// Node under the last right-click, or null when that click hit empty space or a node of
        /// another type. It keeps that value until the next right-click.
        /// </summary>
        private InfoManagerTreeNode contextMenuClickedNode_;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Called once from the constructor, after the designer nodes exist, so an override can
        /// clear and replace them.
        /// </summary>
        protected abstract void InitializeTree();

        /// <summary>
        /// InitializeComponent must run first, because treeFacts stays null until the designer code
        /// creates it and InitializeTree works on it.
        /// </summary>
        public InfoManagerKnowledgeTreeBase()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Tree building is skipped at design time, so the designer only shows the placeholder
            // nodes.
            if (!DesignModeHelper.DesignMode)
            {
                InitializeTree();
            }
        }

        /// <summary>
        /// Backing delegate for FactListSelected; the public accessors only add and remove handlers
        /// here.
        /// </summary>
        protected event FactListSelectedHandler factListSelectedHandler_;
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

        /// <summary>
        /// Shared handler that subclasses attach to their root nodes, so every node's fact list
        /// reaches the public FactListSelected subscribers.
        /// </summary>
        protected void allFactsNode_FactListSelected(object sender, FactListSelectedArguments args)
        {
            if (factListSelectedHandler_ != null)
                factListSelectedHandler_.Invoke(sender, args);
        }

        public delegate void CollectionRenamedHandler(object sender, System.EventArgs e);
        /// <summary>
        /// Raised with this control as sender and empty args once a rename has been written and the
        /// tree refreshed. It is not raised when the dialog is cancelled or the name is unchanged.
        /// </summary>
        public event CollectionRenamedHandler CollectionRenamed;

        public ISelectedFactsProvider SelectedFactsProvider
        {
            get
            {
                return selectedFactsProvider_;
            }
            set
            {
                selectedFactsProvider_ = value;
            }
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The MouseDown handler is removed and the nodes are cleared before the tree is
            // disposed.
            if( disposing )
            {
                if( treeFacts != null)
                {
                    treeFacts.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.treeFacts_MouseDown);
                    treeFacts.Nodes.Clear();
                    treeFacts.Dispose();
                }
                if(menu != null)
                    menu.Dispose();
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Backing delegate for TreeActivated, raised by RaiseTreeActivated and at the start of
        /// every tree mouse-down.
        /// </summary>
        protected event System.EventHandler _TreeActivated;
        public event System.EventHandler TreeActivated
        {
            add
            {
                _TreeActivated += value;
            }
            remove
            {
                _TreeActivated -= value;
            }
        }

        /// <summary>
        /// Raises TreeActivated with this control as the sender.
        /// </summary>
        protected void RaiseTreeActivated()
        {
            if(_TreeActivated != null)
                _TreeActivated(this, System.EventArgs.Empty);
        }



        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo nodeAdvStyleInfo1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo nodeAdvStyleInfo2 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo nodeAdvStyleInfo3 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv2 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv3 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv4 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv5 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv6 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv7 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                Syncfusion.Windows.Forms.Tools.TreeNodeAdv treeNodeAdv8 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdv();
                this.treeFacts = new Syncfusion.Windows.Forms.Tools.TreeViewAdv();
                this.menu = new System.Windows.Forms.ContextMenu();
                this.menuItem1 = new System.Windows.Forms.MenuItem();
                this.menuItem2 = new System.Windows.Forms.MenuItem();
                ((System.ComponentModel.ISupportInitialize)(this.treeFacts)).BeginInit();
                this.SuspendLayout();
                // 
                // treeFacts
                // 
                this.treeFacts.AllowDrop = true;
                this.treeFacts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.treeFacts.BackColor = System.Drawing.SystemColors.Window;
                this.treeFacts.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Horizontal, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
                                                                                                                                                                                                        System.Drawing.Color.White,
                                                                                                                                                                                                        System.Drawing.Color.White}));
                nodeAdvStyleInfo1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
                nodeAdvStyleInfo1.TextColor = System.Drawing.Color.RoyalBlue;
                nodeAdvStyleInfo2.ShowOptionButton = false;
                nodeAdvStyleInfo2.ShowPlusMinus = true;
                nodeAdvStyleInfo3.TextColor = System.Drawing.Color.Maroon;
                this.treeFacts.BaseStylePairs.AddRange(new Syncfusion.Windows.Forms.Tools.StyleNamePair[] {
                                                                                                               new Syncfusion.Windows.Forms.Tools.StyleNamePair("NodeLevel1", nodeAdvStyleInfo1),
                                                                                                               new Syncfusion.Windows.Forms.Tools.StyleNamePair("Standard", nodeAdvStyleInfo2),
                                                                                                               new Syncfusion.Windows.Forms.Tools.StyleNamePair("NodeLevel2", nodeAdvStyleInfo3)});
                this.treeFacts.BorderColor = System.Drawing.Color.Black;
                this.treeFacts.EnableIntelliMouse = true;
                this.treeFacts.HelpTextControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
                this.treeFacts.HelpTextControl.Border3DStyle = System.Windows.Forms.Border3DStyle.Raised;
                this.treeFacts.HelpTextControl.BorderSingle = System.Windows.Forms.ButtonBorderStyle.Solid;
                this.treeFacts.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.treeFacts.HelpTextControl.IgnoreKeys = true;
                this.treeFacts.HelpTextControl.Location = new System.Drawing.Point(732, 0);
                this.treeFacts.HelpTextControl.Name = "helpText";
                this.treeFacts.HelpTextControl.RestrictWidth = 0;
                this.treeFacts.HelpTextControl.Size = new System.Drawing.Size(50, 17);
                this.treeFacts.HelpTextControl.TabIndex = 0;
                this.treeFacts.HelpTextControl.Text = "help text";
                this.treeFacts.HelpTextControl.Visible = false;
                this.treeFacts.HorizontalThumbTrack = true;
                this.treeFacts.Location = new System.Drawing.Point(0, 8);
                this.treeFacts.Name = "treeFacts";
                treeNodeAdv1.ChildStyle.TextColor = System.Drawing.Color.Black;
                treeNodeAdv1.Expanded = true;
                treeNodeAdv2.Text = "THESE ARE ALL DUMMY VALUES";
                treeNodeAdv3.Text = "DONT EDIT USING A DESIGNER";
                treeNodeAdv1.Nodes.AddRange(new Syncfusion.Windows.Forms.Tools.TreeNodeAdv[] {
                                                                                                  treeNodeAdv2,
                                                                                                  treeNodeAdv3});
                treeNodeAdv1.Text = "All Facts";
                treeNodeAdv4.Expanded = true;
                treeNodeAdv5.Text = "English";
                treeNodeAdv6.Expanded = true;
                treeNodeAdv7.Text = "2+2 = 4";
                treeNodeAdv6.Nodes.AddRange(new Syncfusion.Windows.Forms.Tools.TreeNodeAdv[] {
                                                                                                  treeNodeAdv7});
                treeNodeAdv6.Text = "Math";
                treeNodeAdv4.Nodes.AddRange(new Syncfusion.Windows.Forms.Tools.TreeNodeAdv[] {
                                                                                                  treeNodeAdv5,
                                                                                                  treeNodeAdv6});
                treeNodeAdv4.Text = "Facts by Subject";
                treeNodeAdv8.Text = "Facts by Type";
                this.treeFacts.Nodes.AddRange(new Syncfusion.Windows.Forms.Tools.TreeNodeAdv[] {
                                                                                                    treeNodeAdv1,
                                                                                                    treeNodeAdv4,
                                                                                                    treeNodeAdv8});
                this.treeFacts.PathSeparator = "/";
                this.treeFacts.ShowDragNodeCue = false;
                this.treeFacts.Size = new System.Drawing.Size(248, 512);
                this.treeFacts.TabIndex = 1;
                this.treeFacts.Text = "treeViewAdv1";
                this.treeFacts.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
                this.treeFacts.ToolTipControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
                this.treeFacts.ToolTipControl.Border3DStyle = System.Windows.Forms.Border3DStyle.Raised;
                this.treeFacts.ToolTipControl.BorderSingle = System.Windows.Forms.ButtonBorderStyle.Solid;
                this.treeFacts.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.treeFacts.ToolTipControl.IgnoreKeys = true;
                this.treeFacts.ToolTipControl.Location = new System.Drawing.Point(642, 0);
                this.treeFacts.ToolTipControl.Name = "toolTip";
                this.treeFacts.ToolTipControl.RestrictWidth = 0;
                this.treeFacts.ToolTipControl.Size = new System.Drawing.Size(41, 17);
                this.treeFacts.ToolTipControl.TabIndex = 1;
                this.treeFacts.ToolTipControl.Text = "toolTip";
                this.treeFacts.ToolTipControl.Visible = false;
                this.treeFacts.VerticalThumbTrack = true;
                this.treeFacts.VScrollPos = 1;
                this.treeFacts.HideSelection = false;
                this.treeFacts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeFacts_MouseDown);
                // 
                // menu
                // 
                this.menu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.menuItem1,
                                                                                     this.menuItem2});
                // 
                // menuItem1
                // 
                this.menuItem1.Index = 0;
                this.menuItem1.Text = "Item 1";
                // 
                // menuItem2
                // 
                this.menuItem2.Index = 1;
                this.menuItem2.Text = "Item 2";
                // 
                // InfoManagerKnowledgeTree
                // 
                this.Controls.Add(this.treeFacts);
                this.Name = "InfoManagerKnowledgeTree";
                this.Size = new System.Drawing.Size(248, 520);
                ((System.ComponentModel.ISupportInitialize)(this.treeFacts)).EndInit();
                this.ResumeLayout(false);
            }
            catch(Exception exc)
            {
                ErrorReportForm.ShowDialog(String.Empty, exc);
            }
        }
        #endregion

        /// <summary>
        /// Any click, left or right, raises TreeActivated before hit-testing.
        /// </summary>
        private void treeFacts_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Exceptions, including any thrown by TreeActivated subscribers, are reported through
            // ErrorReportForm and not rethrown, so the rest of that click's handling is skipped.
            try
            {
                if (this._TreeActivated != null)
                    this._TreeActivated(this, System.EventArgs.Empty);

                // The node may be null when the click lands on empty space.
                TreeNodeAdv nodeClicked = treeFacts.GetNodeAtPoint(new Point(e.X, e.Y), true);
                // is it the right mouse button?
                if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
                {
                    // The menu is rebuilt on every right-click, so items from an earlier click
                    // never carry over.
                    menu.MenuItems.Clear();

                    contextMenuClickedNode_ = nodeClicked as InfoManagerTreeNode;
                    // A right-click on empty space or on a plain TreeNodeAdv shows no menu.
                    if (contextMenuClickedNode_ == null)
                        return;

                    FactTreeNodeType clickedNodeType = contextMenuClickedNode_.FactTreeNodeType;
                    
                    // Only collection nodes can be renamed, and the collection whose text is
                    // exactly "General" is excluded.
                    if (contextMenuClickedNode_.FactTreeNodeType == FactTreeNodeType.FactTypeNode && !contextMenuClickedNode_.Text.Equals("General"))
                    {
                        //make the node selected
                        treeFacts.SelectedNode = contextMenuClickedNode_;

                        // A new item and a new handler are made on each right-click. The Clear
                        // above drops the previous ones, so the rename handler is hooked once per
                        // shown menu.
                        MenuItem renameMI = new MenuItem("Rename Collection...");
                        menu.MenuItems.Add(renameMI);

                        renameMI.Click += new System.EventHandler(this.OnRenameCollectionClick);
                    }

                    // The menu is shown only when at least one item was added, so no empty menu
                    // appears.
                    if (menu.MenuItems.Count > 0)
                        menu.Show(treeFacts, new Point(e.X, e.Y));
                }
                else
                {
                    // Selection is cleared first so that clicking the already-selected node still
                    // counts as a selection change.
                    treeFacts.SelectedNode = null;
                    // Every button without the right flag, middle included, comes here. A click on
                    // empty space sets null and leaves nothing selected.
                    treeFacts.SelectedNode = nodeClicked;
                }
            }
            catch(Exception exc)
            {
                ErrorReportForm.ShowDialog(String.Empty, exc);
            }
        }

        private void associateSelectedFacts_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Works on SelectedTreeNode, which the right-click has already set to the clicked
        /// collection.
        /// </summary>
        private void OnRenameCollectionClick(object sender, System.EventArgs e)
        {
            // The dialog reads SelectedTreeNode, so a right-click that landed elsewhere would
            // rename whatever node is selected now.
            NamePopUpForm popupForm = new NamePopUpForm(true);
            popupForm.Text = "Rename Collection";
            popupForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            popupForm.OldCollectionName = this.SelectedTreeNode.Text.Trim();
            InfoManagerTreeNode node = this.SelectedTreeNode;
            // For example, node text "Lab " and an entered " Lab" both trim to "Lab", so OK writes
            // nothing and raises no event.
            DialogResult dlgResult = popupForm.ShowDialog();
            // Nothing is written when the trimmed new name matches the current node text.
            if (dlgResult == DialogResult.OK && !this.SelectedTreeNode.Text.Trim().Equals(popupForm.NAME_STR.Trim()))
            {
                // The collection record is updated by key and the table by its old trimmed name,
                // so the old text must still be on the node when this runs.
                AlroNor.DataAccess.UpdateCollectionName(this.SelectedTreeNode.Key, popupForm.NAME_STR.Trim());
                AlroNor.DataAccess.UpdateTableName(this.SelectedTreeNode.Text.Trim(), popupForm.NAME_STR.Trim());
                // Refresh only repaints. Neither DataAccess call sets the node's Text, so the new
                // name shows only once the nodes are rebuilt.
                treeFacts.Refresh();
                if (this.CollectionRenamed != null)
                    this.CollectionRenamed(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns null when nothing is selected or the selection is not an InfoManagerTreeNode.
        /// </summary>
        public InfoManagerTreeNode SelectedTreeNode
        {
            get
            {
                // The placeholders and any other plain TreeNodeAdv fail this type test, so
                // selecting one gives null.
                if (treeFacts.SelectedNode is InfoManagerTreeNode)
                    return (InfoManagerTreeNode)treeFacts.SelectedNode;
                else
                    return null;
            }
            set
            {
                // Setting null clears the selection.
                treeFacts.SelectedNode = value;
            }
        }
    }
}
