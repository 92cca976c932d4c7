/*
 * Shows a table of fact rows in a grid above a read-only rich text pane that renders the selected
 * rows' labels and descriptions, and keeps the splitter between them sized to the grid's rows. A
 * separately created facts tree drives what the grid shows: choosing a list in the tree raises
 * FactListSelected, which binds that table through SetFactList. After edits, deletes, assignment
 * links and adds through AddNewFact(int), the form re-queries the tree's selected node through
 * UpdateGrid and rebuilds the subject or collection branch of the tree. The collection and
 * assignment submenus are refilled from the database each time they are about to open.
 * CreateFactTree has to run before any handler that reads factTree, since that field is assigned
 * nowhere else.
 */
namespace FenveRix
{
	using System;
	using System.Drawing ;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data ;
	using AlroNor ;
	using System.Resources ;
	using CalvaZo;
	using CalvaZo.ALROLIOTree ;
	using Syncfusion.Windows.Forms.Tools.XPMenus;
	using System.Text ;
	using Syncfusion.Windows.Forms.Tools;
	using Syncfusion.Windows.Forms.Grid;
	using RenleDor;

	/// <summary>
	/// Form that lists facts in a grid and lets the user maintain them.
	/// </summary>
	public class InfoManagerForm : System.Windows.Forms.Form, ISelectedFactsProvider 
	{
		private System.Windows.Forms.ImageList imagesSubjects;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imagesButtons;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager childFrameBarManager1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDeleteFact;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnSearchFacts;
		protected Syncfusion.Windows.Forms.Tools.TreeNodeAdv subjectsNode_;
		protected Syncfusion.Windows.Forms.Tools.TreeNodeAdv factTypesNode_;
		protected Syncfusion.Windows.Forms.Tools.TreeNodeAdv allFactsNode_;
		
		/// <summary>
		/// used to correlate treenodes with table keys and key types
		/// </summary>
		protected Hashtable factTreeNodeInfoLookupTable_;

		/// <summary>
		/// keep a reference to the node that is wrapping the currently selected facts
		/// </summary>
		protected CalvaZo.ALROLIOTree.FactTreeNodeKeyCollection currentSelectedFactListKeys_;

		/// <summary>
		/// Assigned only in CreateFactTree, and the delete, edit, add and collection handlers
		/// dereference it without a null check, so that call must come first.
		/// </summary>
		private CalvaZo.ALROLIOTree.FactsTree factTree;
		/// <summary>
		/// Holds the bound facts table (Facts) and the current selection; SelectedFacts, AllFacts
		/// and SelectedFactsKeys simply read from it.
		/// </summary>
		private FenveRix.Grid.FactsDataGrid gridFacts;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.RichTextBox rtfSelectedFactInfo;
		private System.Windows.Forms.Panel panelFactsAndDetails;
		/// <summary>
		/// Hidden by the constructor, which also throws unless this panel sits directly inside
		/// pnlMain.
		/// </summary>
		private System.Windows.Forms.Panel pnlNoFacts;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel pnlMain;
		/// <summary>
		/// Started by FactsDataSourceChanged and stopped by its own first tick, so a burst of added
		/// or deleted rows within the 500 ms interval yields one splitter recalculation.
		/// </summary>
		private System.Windows.Forms.Timer timerUpdateSplitterPosition;
		/// <summary>
		/// Docked to the top just above splitter1, so the splitter's SplitPosition sets this
		/// panel's height and with it how much of the grid is visible.
		/// </summary>
		private System.Windows.Forms.Panel pnlPlaceHolderForGrid;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Hidden at start and toggled by the search buttons; while it is visible EditFact reruns
		/// the search instead of re-querying the tree node, and its SearchComplete replaces the
		/// grid's table.
		/// </summary>
		private SearchPanel searchPanel1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDeleteFacts;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnSearchForFacts;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem mnuAddFact;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar2;
		private System.Windows.Forms.Label label1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem collectionBarBtn;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem addCollectionBarItm;
		/// <summary>
		/// Edit and delete collection submenus share OnEditCollectionBarItmBeforePopup, which tells
		/// them apart by the sender.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem editCollectionBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem deleteCollectionBarItm;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnEditFact;
		private CalvaZo.SectionHeader sectionHeader;
		private System.Windows.Forms.Panel pnl;
		private Syncfusion.Windows.Forms.Tools.CardLayout cardLayout1;

		/// <summary>
		/// used to keep track of when fact lists switch so that we can update section header title
		/// without direct knowledge of the tree who manages selection state...
		/// </summary>
		protected string factListSectionHeaderTextForGridView_ = string.Empty ;
		/// <summary>
		/// Refilled with one item per assignment just before it pops up; it appears both in the
		/// Facts menu and inside pbiAssociateMenu.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem pbiAssociateWithAssignment;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem pbiAssociateMenu;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem3;


		/// <summary>
		/// Binds empty tables through SetFactList so the grid has a non-null Facts table, with its
		/// row-change hooks, before any tree selection arrives.
		/// </summary>
		public InfoManagerForm()
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// populate the grid through SetFactList so that the section header
			// and the other decorative features of the UI are updated
			try
			{
				// Initialize the datagrid with no data - note that the grid must get an object ref
				this.SetFactList(new AlroNor.AlroNorSetTM().facts, "No Facts Selected");

				// The second call overwrites the first title, leaving "Facts" in the header.
				this.SetFactList(new AlroNor.AlroNorSetTM().facts, "Facts");
				
				this.pnlNoFacts.Visible = false;
			}
			catch(Exception ex)
			{
				// Set-up failures are shown in the error dialog rather than thrown, so
				// construction carries on.
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}

			// This check sits outside the try, so a misplaced pnlNoFacts makes the constructor
			// throw.
			if(this.pnlNoFacts.Parent != this.pnlMain)
			{
				throw new Exception("no facts panel must be parented by main panel");
			}
			
		}
		
		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup detaches the handlers this form attached to the tree, splitter,
			// grid, bound table and menu items so those objects stop referring back to the form,
			// then disposes child controls.
			if( disposing )
			{
				// The tree is null if CreateFactTree was never called; its three root branches are
				// emptied and dropped before its events are unhooked.
				if(factTree != null)
				{
					if(factTree.allFactsNode != null)
					{
						((ArrayList)factTree.allFactsNode.Nodes).Clear();
						factTree.allFactsNode = null ;
					}

					if(factTree.factCollectionNode != null)
					{
						((ArrayList)factTree.factCollectionNode.Nodes).Clear();
						factTree.factCollectionNode = null ;
					}

					if(factTree.subjectFactsNode != null)
					{
						((ArrayList)factTree.subjectFactsNode.Nodes).Clear();
						factTree.subjectFactsNode = null ;
					}				

					// Removing with a new delegate works because delegates compare equal by target
					// and method, so this detaches the one added in CreateFactTree.
					factTree.FactListSelected -= new 
						FactListSelectedHandler(factTree_FactListSelected);
					factTree.TreeActivated -= new EventHandler(factTree_TreeActivated);
					factTree.CollectionRenamed -= new 
						CalvaZo.ALROLIOTree.InfoManagerKnowledgeTreeBase.CollectionRenamedHandler(factTree_CollectionRenamed);
				}

				if(this.splitter1 != null)
				{
					this.splitter1.SplitterMoved -= new 
						System.Windows.Forms.SplitterEventHandler(splitter1_SplitterMoved);
					this.splitter1.Dispose();
				}
				
				if(this.rtfSelectedFactInfo != null) this.rtfSelectedFactInfo.Dispose();

				if(this.gridFacts != null)
				{
					if(this.gridFacts.Facts != null)
					{
						// Only the table bound at dispose time is unhooked and disposed here.
						this.gridFacts.Facts.RowChanged -= new System.Data.DataRowChangeEventHandler(this.FactsDataSourceChanged);
						this.gridFacts.Facts.RowDeleted -= new System.Data.DataRowChangeEventHandler(this.FactsDataSourceChanged);
						this.gridFacts.Facts.Dispose();
					}
					
					this.gridFacts.AddFactRequest -= new EventHandler(gridFacts_AddFactRequest);
					this.gridFacts.CreateNewDeck -= new System.EventHandler(this.OnGridFactsCreateNewDeck);
					this.gridFacts.FactsSelected -= new FenveRix.Grid.FactsRowsSelectedHandler(this.gridFacts_FactsSelected);
					this.gridFacts.FactsRowDeselected -= new System.EventHandler(this.gridFacts_FactsRowDeselected);
					this.gridFacts.EditFactRequest -= new FenveRix.Grid.FactsRowSelectedHandler(this.gridFacts_EditFactRequest);
					this.gridFacts.DeleteFact -= new System.EventHandler(this.OnGridFacts_DeleteFact);
					this.gridFacts.FactsRowDoubleClicked -= new FenveRix.Grid.FactsRowSelectedHandler(this.gridFacts_FactsRowDoubleClicked);
					this.gridFacts.Dispose();
				}
				
							
				if(this.searchPanel1 != null) this.searchPanel1.SearchComplete -= new FactSearchCompleteHandler(this.searchPanel1_SearchComplete);
				if(this.mnuAddFact != null) this.mnuAddFact.Click -= new EventHandler(mnuAddFact_Click);
				if(this.btnDeleteFact != null) this.btnDeleteFact.Click -= new System.EventHandler(this.btnDeleteFact_Click);
				if(this.btnSearchFacts != null) this.btnSearchFacts.Click -= new System.EventHandler(this.btnSearchFacts_Click);
				if(this.addCollectionBarItm != null)this.addCollectionBarItm.Click -= new System.EventHandler(this.OnBtnAddCollectionClick);
				if(this.editCollectionBarItm != null)this.editCollectionBarItm.BeforePopup -= new System.ComponentModel.CancelEventHandler(this.OnEditCollectionBarItmBeforePopup);
				if(this.deleteCollectionBarItm != null)this.deleteCollectionBarItm.BeforePopup -= new System.ComponentModel.CancelEventHandler(this.OnEditCollectionBarItmBeforePopup);
				if(this.btnEditFact != null) this.btnEditFact.Click -= new System.EventHandler(this.btnEditFact_Click);
				if(this.btnDeleteFacts != null) this.btnDeleteFacts.Click -= new System.EventHandler(this.btnDeleteFact_Click);
				if(this.btnSearchForFacts != null) this.btnSearchForFacts.Click -= new System.EventHandler(this.btnSearchFacts_Click);
				if(this.pbiAssociateWithAssignment != null) this.pbiAssociateWithAssignment.BeforePopup -= new System.ComponentModel.CancelEventHandler(this.pbiAssociateWithAssignment_BeforePopup);
				if(this.timerUpdateSplitterPosition != null) this.timerUpdateSplitterPosition.Tick -= new System.EventHandler(this.timerUpdateSplitterPosition_Tick);
      

				if(this.subjectsNode_ != null) subjectsNode_ = null ;
				if(this.factTypesNode_  != null)factTypesNode_  = null ;
				if(this.allFactsNode_ != null) allFactsNode_ = null ;
				
				if(this.factTreeNodeInfoLookupTable_ != null)factTreeNodeInfoLookupTable_ = null;
				if(this.currentSelectedFactListKeys_ != null)currentSelectedFactListKeys_ = null;
				
				if(this.sectionHeader != null)this.sectionHeader.Dispose();
				if(this.searchPanel1 != null)this.searchPanel1.Dispose();
				if(this.gridFacts != null)this.gridFacts.Dispose();
				if (this.components != null) 
				{
					components.Dispose();
				}
			}
			// Runs on both the disposing and finalizer paths.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
		/// <summary>
		/// The whole body sits in one try, so an exception is shown in the error dialog and the
		/// form keeps whatever was built before it.
		/// </summary>
		private void InitializeComponent()
		{
			try
			{
				this.components = new System.ComponentModel.Container();
				Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle1 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
				Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle2 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
				Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle3 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
				Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle4 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
				Syncfusion.Windows.Forms.Grid.GridStyleInfo gridStyleInfo1 = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InfoManagerForm));
				
				this.imagesSubjects = new System.Windows.Forms.ImageList(components);
				this.pnlMain = new System.Windows.Forms.Panel();
				this.pnlNoFacts = new System.Windows.Forms.Panel();
				this.label1 = new System.Windows.Forms.Label();
				this.label2 = new System.Windows.Forms.Label();
				this.panel2 = new System.Windows.Forms.Panel();
				this.panelFactsAndDetails = new System.Windows.Forms.Panel();
				this.panel1 = new System.Windows.Forms.Panel();
				this.rtfSelectedFactInfo = new System.Windows.Forms.RichTextBox();
				this.splitter1 = new System.Windows.Forms.Splitter();
				this.pnlPlaceHolderForGrid = new System.Windows.Forms.Panel();
				this.gridFacts = new FenveRix.Grid.FactsDataGrid();
				this.searchPanel1 = new SearchPanel();
				this.mnuAddFact = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
				this.imagesButtons = new System.Windows.Forms.ImageList(components);
				this.btnDeleteFact = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
				this.btnSearchFacts = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
				this.childFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager(this.components, this);
				this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1, "Main Menu");
				this.parentBarItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
				this.barItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
				this.parentBarItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
				this.collectionBarBtn = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
				this.addCollectionBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
				this.editCollectionBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
				this.deleteCollectionBarItm = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
				this.btnEditFact = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
				this.btnDeleteFacts = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
				this.btnSearchForFacts = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
				this.pbiAssociateWithAssignment = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
				this.bar2 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1, "Information Manager");
				this.pbiAssociateMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
				this.timerUpdateSplitterPosition = new System.Windows.Forms.Timer(this.components);
				this.sectionHeader = new CalvaZo.SectionHeader();
				this.pnl = new System.Windows.Forms.Panel();
				this.cardLayout1 = new Syncfusion.Windows.Forms.Tools.CardLayout(this.components);
				this.pnlMain.SuspendLayout();
				this.pnlNoFacts.SuspendLayout();
				this.panel2.SuspendLayout();
				this.panelFactsAndDetails.SuspendLayout();
				this.panel1.SuspendLayout();
				this.pnlPlaceHolderForGrid.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.gridFacts)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).BeginInit();
				this.pnl.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.cardLayout1)).BeginInit();
				this.SuspendLayout();
				// 
				// imagesSubjects
				// 
				this.imagesSubjects.ImageSize = new System.Drawing.Size(16, 16);
				this.imagesSubjects.TransparentColor = System.Drawing.Color.Transparent;
				// 
				// pnlMain
				// 
				this.cardLayout1.SetCardName(this.pnlMain, "FactsGrid");
				this.pnlMain.Controls.Add(this.pnlNoFacts);
				this.pnlMain.Controls.Add(this.panel2);
				this.pnlMain.Controls.Add(this.searchPanel1);
				this.pnlMain.Location = new System.Drawing.Point(5, 5);
				this.cardLayout1.SetMinimumSize(this.pnlMain, new System.Drawing.Size(735, 298));
				this.pnlMain.Name = "pnlMain";
				this.cardLayout1.SetPreferredSize(this.pnlMain, new System.Drawing.Size(735, 298));
				this.pnlMain.Size = new System.Drawing.Size(767, 434);
				this.pnlMain.TabIndex = 6;
				// 
				// pnlNoFacts
				// 
				this.pnlNoFacts.Anchor = System.Windows.Forms.AnchorStyles.None;
				this.pnlNoFacts.BackColor = System.Drawing.Color.LightGoldenrodYellow;
				this.pnlNoFacts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				this.pnlNoFacts.Controls.Add(this.label1);
				this.pnlNoFacts.Controls.Add(this.label2);
				this.pnlNoFacts.Location = new System.Drawing.Point(248, 151);
				this.pnlNoFacts.Name = "pnlNoFacts";
				this.pnlNoFacts.Size = new System.Drawing.Size(262, 100);
				this.pnlNoFacts.TabIndex = 11;
				this.pnlNoFacts.Visible = false;
				// 
				// label1
				// 
				this.label1.Location = new System.Drawing.Point(12, 4);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(252, 23);
				this.label1.TabIndex = 1;
				this.label1.Text = "CURRENTLY DISABLED FOR THIS RELEASE";
				// 
				// label2
				// 
				this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
				this.label2.BackColor = System.Drawing.Color.LightGoldenrodYellow;
				this.label2.Location = new System.Drawing.Point(57, 27);
				this.label2.Name = "label2";
				this.label2.Size = new System.Drawing.Size(160, 55);
				this.label2.TabIndex = 0;
				this.label2.Text = "There are currently no facts in this category. Click \'Add Fact\' above to add a ne" +
					"w fact.";
				this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				// 
				// panel2
				// 
				this.panel2.Controls.Add(this.panelFactsAndDetails);
				this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
				this.panel2.Location = new System.Drawing.Point(0, 48);
				this.panel2.Name = "panel2";
				this.panel2.Size = new System.Drawing.Size(767, 386);
				this.panel2.TabIndex = 15;
				// 
				// panelFactsAndDetails
				// 
				this.panelFactsAndDetails.Controls.Add(this.panel1);
				this.panelFactsAndDetails.Controls.Add(this.splitter1);
				this.panelFactsAndDetails.Controls.Add(this.pnlPlaceHolderForGrid);
				this.panelFactsAndDetails.Dock = System.Windows.Forms.DockStyle.Fill;
				this.panelFactsAndDetails.Location = new System.Drawing.Point(0, 0);
				this.panelFactsAndDetails.Name = "panelFactsAndDetails";
				this.panelFactsAndDetails.Size = new System.Drawing.Size(767, 386);
				this.panelFactsAndDetails.TabIndex = 13;
				// 
				// panel1
				// 
				this.panel1.BackColor = System.Drawing.Color.White;
				this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.panel1.Controls.Add(this.rtfSelectedFactInfo);
				this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
				this.panel1.Location = new System.Drawing.Point(0, 137);
				this.panel1.Name = "panel1";
				this.panel1.Size = new System.Drawing.Size(767, 249);
				this.panel1.TabIndex = 12;
				// 
				// rtfSelectedFactInfo
				// 
				this.rtfSelectedFactInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
				this.rtfSelectedFactInfo.Dock = System.Windows.Forms.DockStyle.Fill;
				this.rtfSelectedFactInfo.Location = new System.Drawing.Point(0, 0);
				this.rtfSelectedFactInfo.Name = "rtfSelectedFactInfo";
				this.rtfSelectedFactInfo.ReadOnly = true;
				this.rtfSelectedFactInfo.Size = new System.Drawing.Size(763, 245);
				this.rtfSelectedFactInfo.TabIndex = 0;
				this.rtfSelectedFactInfo.Text = "";
				// 
				// splitter1
				// 
				this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
				this.splitter1.Location = new System.Drawing.Point(0, 131);
				this.splitter1.MinExtra = 0;
				this.splitter1.MinSize = 0;
				this.splitter1.Name = "splitter1";
				this.splitter1.Size = new System.Drawing.Size(767, 6);
				this.splitter1.TabIndex = 13;
				this.splitter1.TabStop = false;
				this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
				// 
				// pnlPlaceHolderForGrid
				// 
				this.pnlPlaceHolderForGrid.Controls.Add(this.gridFacts);
				this.pnlPlaceHolderForGrid.Dock = System.Windows.Forms.DockStyle.Top;
				this.pnlPlaceHolderForGrid.Location = new System.Drawing.Point(0, 0);
				this.pnlPlaceHolderForGrid.Name = "pnlPlaceHolderForGrid";
				this.pnlPlaceHolderForGrid.Size = new System.Drawing.Size(767, 131);
				this.pnlPlaceHolderForGrid.TabIndex = 14;
				// 
				// gridFacts
				// 
				this.gridFacts.ActivateCurrentCellBehavior = ((Syncfusion.Windows.Forms.Grid.GridCellActivateAction)(2));
				this.gridFacts.AllowDragSelectedCols = true;
				this.gridFacts.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) 
					| Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend)));
				this.gridFacts.AlphaBlendSelectionColor = System.Drawing.Color.FromArgb(((Byte)(64)), ((Byte)(64)), ((Byte)(64)), ((Byte)(64)));
				gridBaseStyle1.Name = "Header";
				gridBaseStyle1.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(((Syncfusion.Windows.Forms.Grid.GridBorderStyle)(6)), System.Drawing.Color.Black, Syncfusion.Windows.Forms.Grid.GridBorderWeight.Thick);
				gridBaseStyle1.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
				gridBaseStyle1.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
				gridBaseStyle1.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(((Syncfusion.Windows.Forms.Grid.GridBorderStyle)(6)), System.Drawing.Color.Black, Syncfusion.Windows.Forms.Grid.GridBorderWeight.Thick);
				gridBaseStyle1.StyleInfo.CellType = "Header";
				gridBaseStyle1.StyleInfo.Font.Bold = true;
				gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.LightSkyBlue);
				gridBaseStyle1.StyleInfo.Themed = true;
				gridBaseStyle1.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
				gridBaseStyle2.Name = "Column Header";
				gridBaseStyle2.StyleInfo.AutoSize = false;
				gridBaseStyle2.StyleInfo.BaseStyle = "Header";
				gridBaseStyle2.StyleInfo.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Raised;
				gridBaseStyle2.StyleInfo.CellType = "ColumnHeaderCell";
				gridBaseStyle2.StyleInfo.Enabled = false;
				gridBaseStyle2.StyleInfo.Font.Bold = false;
				gridBaseStyle2.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Right;
				gridBaseStyle2.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
				gridBaseStyle2.StyleInfo.Themed = true;
				gridBaseStyle3.Name = "Row Header";
				gridBaseStyle3.StyleInfo.BaseStyle = "Header";
				gridBaseStyle3.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
				gridBaseStyle3.StyleInfo.Themed = true;
				gridBaseStyle4.Name = "Standard";
				gridBaseStyle4.StyleInfo.CheckBoxOptions.CheckedValue = "True";
				gridBaseStyle4.StyleInfo.CheckBoxOptions.UncheckedValue = "False";
				gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
				this.gridFacts.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
																											gridBaseStyle1,
																											gridBaseStyle2,
																											gridBaseStyle3,
																											gridBaseStyle4});
				this.gridFacts.ControllerOptions = ((Syncfusion.Windows.Forms.Grid.GridControllerOptions)(80));
				this.gridFacts.DataMember = "";
				this.gridFacts.Dock = System.Windows.Forms.DockStyle.Fill;
				this.gridFacts.EnableAddNew = false;
				this.gridFacts.EnableRemove = false;
				this.gridFacts.EnableEdit = false;
				this.gridFacts.ListBoxSelectionMode = SelectionMode.MultiExtended;
				this.gridFacts.Location = new System.Drawing.Point(0, 0);
				this.gridFacts.Name = "gridFacts";
				this.gridFacts.Properties.BackgroundColor = System.Drawing.Color.White;
				this.gridFacts.Properties.RowHeaders = false;
				this.gridFacts.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(49));
				this.gridFacts.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(49));
				this.gridFacts.ShowCurrentCellBorderBehavior = ((Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder)(1));
				this.gridFacts.Size = new System.Drawing.Size(767, 200);
				this.gridFacts.SmartSizeBox = false;
				this.gridFacts.SmoothControlResize = false;
				this.gridFacts.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.SingleClick;
				this.gridFacts.TabIndex = 10;
				gridStyleInfo1.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Flat;
				gridStyleInfo1.CellType = "Static";
				gridStyleInfo1.Clickable = true;
				gridStyleInfo1.DataSource = null;
				gridStyleInfo1.Trimming = System.Drawing.StringTrimming.EllipsisWord;
				this.gridFacts.TableStyle = gridStyleInfo1;
				this.gridFacts.ThemesEnabled = true;
				this.gridFacts.VerticalThumbTrack = true;
				this.gridFacts.AddFactRequest += new System.EventHandler(this.gridFacts_AddFactRequest);
				this.gridFacts.CreateNewDeck += new System.EventHandler(this.OnGridFactsCreateNewDeck);
				this.gridFacts.FactsSelected += new FenveRix.Grid.FactsRowsSelectedHandler(this.gridFacts_FactsSelected);
				this.gridFacts.FactsRowDeselected += new System.EventHandler(this.gridFacts_FactsRowDeselected);
				this.gridFacts.EditFactRequest += new FenveRix.Grid.FactsRowSelectedHandler(this.gridFacts_EditFactRequest);
				this.gridFacts.DeleteFact += new System.EventHandler(this.OnGridFacts_DeleteFact);
				this.gridFacts.FactsRowDoubleClicked += new FenveRix.Grid.FactsRowSelectedHandler(this.gridFacts_FactsRowDoubleClicked);
				this.gridFacts.AssociatedWithAssignment += new System.EventHandler(this.OnGridFactsAssociatedWithAssignment);
				// 
				// searchPanel1
				// 
				this.searchPanel1.AlwaysShowAdvanced = false;
				this.searchPanel1.BackColor = System.Drawing.SystemColors.Control;
				this.searchPanel1.Dock = System.Windows.Forms.DockStyle.Top;
				this.searchPanel1.Location = new System.Drawing.Point(0, 0);
				this.searchPanel1.Name = "searchPanel1";
				this.searchPanel1.ShowSearchButtons = true;
				this.searchPanel1.Size = new System.Drawing.Size(767, 48);
				this.searchPanel1.TabIndex = 16;
				this.searchPanel1.Visible = false;
				this.searchPanel1.SearchComplete += new FactSearchCompleteHandler(this.searchPanel1_SearchComplete);
				// 
				// mnuAddFact
				// 
				this.mnuAddFact.CategoryIndex = 0;
				this.mnuAddFact.ID = "Add Fact";
				this.mnuAddFact.ImageIndex = 3;
				this.mnuAddFact.ImageList = this.imagesButtons;
				this.mnuAddFact.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				this.mnuAddFact.Text = "Add Fact";
				this.mnuAddFact.Click += new System.EventHandler(this.mnuAddFact_Click);
				// 
				// imagesButtons
				// 
				this.imagesButtons.ImageSize = new System.Drawing.Size(16, 16);
				this.imagesButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesButtons.ImageStream")));
				this.imagesButtons.TransparentColor = System.Drawing.Color.Transparent;
				// 
				// btnDeleteFact
				// 
				this.btnDeleteFact.CategoryIndex = -1;
				this.btnDeleteFact.Enabled = false;
				this.btnDeleteFact.ID = "Delete Fact";
				this.btnDeleteFact.ImageIndex = 5;
				this.btnDeleteFact.ImageList = this.imagesButtons;
				this.btnDeleteFact.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				this.btnDeleteFact.Text = "Delete Fact(s)";
				this.btnDeleteFact.Click += new System.EventHandler(this.btnDeleteFact_Click);
				// 
				// btnSearchFacts
				// 
				this.btnSearchFacts.CategoryIndex = -1;
				this.btnSearchFacts.ID = "Search";
				this.btnSearchFacts.ImageIndex = 11;
				this.btnSearchFacts.ImageList = this.imagesButtons;
				this.btnSearchFacts.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				this.btnSearchFacts.Text = "Search";
				this.btnSearchFacts.Click += new System.EventHandler(this.btnSearchFacts_Click);
				// 
				// childFrameBarManager1
				// 
				this.childFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("childFrameBarManager1.BarPositionInfo")));
				this.childFrameBarManager1.Bars.Add(this.bar1);
				this.childFrameBarManager1.Bars.Add(this.bar2);
				this.childFrameBarManager1.Categories.Add("Facts");
				this.childFrameBarManager1.Categories.Add("FlashCards");
				this.childFrameBarManager1.Categories.Add("FIle");
				this.childFrameBarManager1.CurrentBaseFormType = "System.Windows.Forms.Form";
				this.childFrameBarManager1.Form = this;
				this.childFrameBarManager1.ImageList = null;
				this.childFrameBarManager1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																												 this.collectionBarBtn,
																												 this.btnDeleteFacts,
																												 this.btnSearchForFacts,
																												 this.parentBarItem2,
																												 this.addCollectionBarItm,
																												 this.editCollectionBarItm,
																												 this.deleteCollectionBarItm,
																												 this.mnuAddFact,
																												 this.btnEditFact,
																												 this.pbiAssociateWithAssignment,
																												 this.pbiAssociateMenu,
																												 this.barItem1,
																												 this.parentBarItem3});
				this.childFrameBarManager1.LargeImageList = null;
				// 
				// bar1
				// 
				this.bar1.BarName = "Main Menu";
				this.bar1.BarStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)(83));
				this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																								  this.parentBarItem3,
																								  this.parentBarItem2});
				this.bar1.Manager = this.childFrameBarManager1;
				// 
				// parentBarItem3
				// 
				this.parentBarItem3.CategoryIndex = 2;
				this.parentBarItem3.ID = "File";
				this.parentBarItem3.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																											this.barItem1});
				this.parentBarItem3.MergeOrder = 10;
				this.parentBarItem3.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
				this.parentBarItem3.Text = "&File";
				// 
				// barItem1
				// 
				this.barItem1.CategoryIndex = 2;
				this.barItem1.Enabled = false;
				this.barItem1.ID = "Print";
				this.barItem1.MergeType = System.Windows.Forms.MenuMerge.Replace;
				this.barItem1.Text = "&Print";
				// 
				// parentBarItem2
				// 
				this.parentBarItem2.CategoryIndex = 0;
				this.parentBarItem2.ID = "Facts";
				this.parentBarItem2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																											this.mnuAddFact,
																											this.collectionBarBtn,
																											this.btnEditFact,
																											this.btnDeleteFacts,
																											this.btnSearchForFacts,
																											this.pbiAssociateWithAssignment});
				this.parentBarItem2.MergeOrder = 35;
				this.parentBarItem2.SeparatorIndices.AddRange(new int[] {
																			2,
																			5,
																			7});
				this.parentBarItem2.Text = "F&acts";
				// 
				// collectionBarBtn
				// 
				this.collectionBarBtn.CategoryIndex = 0;
				this.collectionBarBtn.ID = "Collections";
				this.collectionBarBtn.ImageIndex = 6;
				this.collectionBarBtn.ImageList = this.imagesButtons;
				this.collectionBarBtn.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																											  this.addCollectionBarItm,
																											  this.editCollectionBarItm,
																											  this.deleteCollectionBarItm});
				this.collectionBarBtn.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				this.collectionBarBtn.Text = "Collections";
				// 
				// addCollectionBarItm
				// 
				this.addCollectionBarItm.CategoryIndex = 0;
				this.addCollectionBarItm.ID = "New Collection";
				this.addCollectionBarItm.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				this.addCollectionBarItm.Text = "New Collection";
				this.addCollectionBarItm.Click += new System.EventHandler(this.OnBtnAddCollectionClick);
				// 
				// editCollectionBarItm
				// 
				this.editCollectionBarItm.CategoryIndex = 0;
				this.editCollectionBarItm.ID = "Edit Collection";
				this.editCollectionBarItm.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				this.editCollectionBarItm.Text = "Edit Collection";
				this.editCollectionBarItm.BeforePopup += new System.ComponentModel.CancelEventHandler(this.OnEditCollectionBarItmBeforePopup);
				// 
				// deleteCollectionBarItm
				// 
				this.deleteCollectionBarItm.CategoryIndex = 0;
				this.deleteCollectionBarItm.ID = "Delete Collection";
				this.deleteCollectionBarItm.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				this.deleteCollectionBarItm.Text = "Delete Collection";
				this.deleteCollectionBarItm.BeforePopup += new System.ComponentModel.CancelEventHandler(this.OnEditCollectionBarItmBeforePopup);
				// 
				// btnEditFact
				// 
				this.btnEditFact.CategoryIndex = 0;
				this.btnEditFact.ID = "Edit Fact";
				this.btnEditFact.ImageIndex = 4;
				this.btnEditFact.ImageList = this.imagesButtons;
				this.btnEditFact.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				this.btnEditFact.Text = "Edit Fact";
				this.btnEditFact.Click += new System.EventHandler(this.btnEditFact_Click);
				// 
				// btnDeleteFacts
				// 
				this.btnDeleteFacts.CategoryIndex = 0;
				this.btnDeleteFacts.ID = "Delete Fact(s)";
				this.btnDeleteFacts.ImageIndex = 5;
				this.btnDeleteFacts.ImageList = this.imagesButtons;
				this.btnDeleteFacts.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				this.btnDeleteFacts.Text = "Delete Fact(s)";
				this.btnDeleteFacts.Click += new System.EventHandler(this.btnDeleteFact_Click);
				// 
				// btnSearchForFacts
				// 
				this.btnSearchForFacts.CategoryIndex = 0;
				this.btnSearchForFacts.ID = "Search Facts";
				this.btnSearchForFacts.ImageIndex = 11;
				this.btnSearchForFacts.ImageList = this.imagesButtons;
				this.btnSearchForFacts.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				this.btnSearchForFacts.Shortcut = System.Windows.Forms.Shortcut.F3;
				this.btnSearchForFacts.Text = "Search Facts";
				this.btnSearchForFacts.Click += new System.EventHandler(this.btnSearchFacts_Click);
				// 
				// pbiAssociateWithAssignment
				// 
				this.pbiAssociateWithAssignment.CategoryIndex = 0;
				this.pbiAssociateWithAssignment.ID = "Associate with assignment";
				this.pbiAssociateWithAssignment.Text = "Associate with assignment";
				this.pbiAssociateWithAssignment.BeforePopup += new System.ComponentModel.CancelEventHandler(this.pbiAssociateWithAssignment_BeforePopup);
				// 
				// bar2
				// 
				this.bar2.BarName = "Information Manager";
				this.bar2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																								  this.mnuAddFact,
																								  this.collectionBarBtn,
																								  this.btnEditFact,
																								  this.pbiAssociateMenu,
																								  this.btnDeleteFacts,
																								  this.btnSearchForFacts});
				this.bar2.Manager = this.childFrameBarManager1;
				// 
				// pbiAssociateMenu
				// 
				this.pbiAssociateMenu.CategoryIndex = 0;
				this.pbiAssociateMenu.ID = "Associate";
				this.pbiAssociateMenu.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																											   this.pbiAssociateWithAssignment});
				this.pbiAssociateMenu.Text = "Associate";
				this.pbiAssociateMenu.ImageList = this.imagesButtons;
				this.pbiAssociateMenu.ImageIndex = 21;
				this.pbiAssociateMenu.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
				// 
				// timerUpdateSplitterPosition
				// 
				this.timerUpdateSplitterPosition.Interval = 500;
				this.timerUpdateSplitterPosition.Tick += new System.EventHandler(this.timerUpdateSplitterPosition_Tick);
				// 
				// sectionHeader
				// 
				this.sectionHeader.Dock = System.Windows.Forms.DockStyle.Top;
				this.sectionHeader.Location = new System.Drawing.Point(0, 0);
				this.sectionHeader.Name = "sectionHeader";
				this.sectionHeader.Size = new System.Drawing.Size(777, 30);
				this.sectionHeader.TabIndex = 7;
				this.sectionHeader.Title = "Information Mz";
				// 
				// pnl
				// 
				this.pnl.Controls.Add(this.pnlMain);
				this.pnl.Dock = System.Windows.Forms.DockStyle.Fill;
				this.pnl.Location = new System.Drawing.Point(0, 30);
				this.pnl.Name = "pnl";
				this.pnl.Size = new System.Drawing.Size(777, 444);
				this.pnl.TabIndex = 8;
				// 
				// cardLayout1
				// 
				this.cardLayout1.BottomMargin = 5;
				this.cardLayout1.ContainerControl = this.pnl;
				this.cardLayout1.HorzFarMargin = 5;
				this.cardLayout1.HorzNearMargin = 5;
				this.cardLayout1.LayoutMode = ((Syncfusion.Windows.Forms.Tools.CardLayoutMode)(1));
				this.cardLayout1.SelectedCard = "FactsGrid";
				this.cardLayout1.TopMargin = 5;
				// 
				// InfoManagerForm
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(777, 474);
				this.Controls.Add(this.pnl);
				this.Controls.Add(this.sectionHeader);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				this.MinimumSize = new System.Drawing.Size(340, 276);
				this.Name = "InfoManagerForm";
				this.Text = "Information Manager";
				this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
				this.pnlMain.ResumeLayout(false);
				this.pnlNoFacts.ResumeLayout(false);
				this.panel2.ResumeLayout(false);
				this.panelFactsAndDetails.ResumeLayout(false);
				this.panel1.ResumeLayout(false);
				this.pnlPlaceHolderForGrid.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.gridFacts)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).EndInit();
				this.pnl.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.cardLayout1)).EndInit();
				this.ResumeLayout(false);

			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}
		#endregion
		
		/// <summary>
		/// Registers this form as the tree's SelectedFactsProvider so the tree can ask for the
		/// grid's selection, and subscribes to its list, activation and rename events; the caller
		/// hosts the returned tree, not this form.
		/// </summary>
		public CalvaZo.ALROLIOTree.FactsTree CreateFactTree()
		{

			// create the node structure that holds all the facts belonging to various
			// subjects and types...
			this.factTree = new CalvaZo.ALROLIOTree.FactsTree();

			try
			{
				// let the tree know where to go to get selected facts ...
				factTree.SelectedFactsProvider = this;

				// tie up event handlers here to let form know what is happening in the tree...
				factTree.FactListSelected += new 
					FactListSelectedHandler(factTree_FactListSelected);
				factTree.TreeActivated += new EventHandler(factTree_TreeActivated);
				factTree.CollectionRenamed += new 
					CalvaZo.ALROLIOTree.InfoManagerKnowledgeTreeBase.CollectionRenamedHandler(factTree_CollectionRenamed);
				// Done after the handlers are attached so any event raised by this selection
				// reaches this form.
				factTree.SelectedTreeNode = factTree.allFactsNode ;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}

			// Returned even when set-up failed, since the field was assigned before the try.
			return this.factTree ;
		}

		/// <summary>
		/// The tree's selected node is captured before the modal dialog opens so the same list can
		/// be re-queried afterwards; the grid is disabled meanwhile and re-enabled in finally even
		/// on error.
		/// </summary>
		public void EditFact(DataRow fact)
		{
			try
			{
				InfoManagerTreeNode nodeForUpdatingGrid = this.factTree.SelectedTreeNode ;

				// have to disable grid before opening the fact dialog
				this.gridFacts.Enabled = false ;  
				FactDialogForm fdf = new FactDialogForm(fact);
				fdf.StartPosition = FormStartPosition.CenterParent ;
			
				if(fdf.ShowDialog(this.FindForm()) == DialogResult.OK && !this.searchPanel1.Visible)
				{
					// depending on what was selected when the user went
					// to edit the fact, we may have to update the grid
					// to reflect that something changed...
					if (nodeForUpdatingGrid != null)
					{
						this.UpdateGrid(nodeForUpdatingGrid);
					}
					// force array update so that descriptions will be accurate going forward...
					DataRow[] zeFact = this.gridFacts.Facts.Select("Id =" + System.Convert.ToInt32(fact["Id"]));
					
					this.CurrentlyDisplayedFacts = zeFact ;
				
					((ArrayList)this.factTree.subjectFactsNode.Nodes).Clear();
					this.factTree.subjectFactsNode.Nodes.AddRange(
						CalvaZo.ALROLIOTree.Subject_TreeNode.CreateNodes(this.factTree.subjectFactsNode));
				}
				// Runs whatever the dialog returned, so visible search results reflect the
				// database after the dialog closes.
				if(this.searchPanel1.Visible)
				{
					this.searchPanel1.RunSearch();
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
			finally
			{
				this.gridFacts.Enabled = true ;
			}
		}

		/// <summary>
		/// update the grid based on what node is selected
		/// up the parent node hierarchy - the relevant
		/// key will be used to select facts
		/// </summary>
		/// <param name="node"></param>
		private void UpdateGrid(InfoManagerTreeNode node)
		{
			// Only the first matching node type up the hierarchy supplies a key, in this order:
			// subject, then type (the fact's collection), then class, then assignment. The other
			// three keys stay -1. For example, a node under subject 7 gives (7, -1, -1, -1) even if
			// a collection is also an ancestor.
			if (node != null)
			{
				int validSubjectKey = -1;
				int validFactTypeKey = -1;
				int validFactCollectionKey = -1 ;
				int validFactAssociationKey = -1 ;
				if (node.HasNodeTypeInParentHierarchy(FactTreeNodeType.FactSubject))
				{
					validSubjectKey = node.GetKeyForNodeType(FactTreeNodeType.FactSubject);
				}
				else if (node.HasNodeTypeInParentHierarchy(FactTreeNodeType.FactType))
				{
					validFactTypeKey = node.GetKeyForNodeType(FactTreeNodeType.FactType);
				}
				else if(node.HasNodeTypeInParentHierarchy(FactTreeNodeType.FactCollection))
				{
					validFactCollectionKey = node.GetKeyForNodeType(FactTreeNodeType.FactCollection);
				}
				else if(node.HasNodeTypeInParentHierarchy(FactTreeNodeType.FactAssignment))
				{
					validFactAssociationKey = node.GetKeyForNodeType(FactTreeNodeType.FactAssignment);
				}
				// Keys go in as subject, type, assignment, collection, which differs from the
				// declaration order; a node under assignment 3 alone passes (-1, -1, 3, -1).
				// Unlike SetFactList, this path keeps the header title and attaches no row-change
				// handlers to the new table.
				this.gridFacts.Facts = DataAccess.GetFactsForTree(validSubjectKey, validFactTypeKey, validFactAssociationKey, validFactCollectionKey);				
				// The row count may have changed, so the splitter is repositioned.
				this.CheckSplitterPosition();
			}
		}

		/// <summary>
		/// Binding a table, watching it, sizing the splitter and setting the header all happen
		/// here, so tree lists, search results and the constructor share one path.
		/// </summary>
		public void SetFactList(DataTable facts, string title)
		{
			try
			{
				// bind the facts table to the grid and watch for modifications
				this.gridFacts.Facts = facts ;
				
				// Both events go to FactsDataSourceChanged, which reacts only to Add and Delete
				// actions.
				facts.RowChanged += new DataRowChangeEventHandler(this.FactsDataSourceChanged);
				facts.RowDeleted += new DataRowChangeEventHandler(this.FactsDataSourceChanged);

				this.CheckSplitterPosition();
				this.sectionHeader.Title = title ;
				// The title is kept in the field as well as shown in the header.
				this.factListSectionHeaderTextForGridView_ = title ;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}
		
		/// <summary>
		/// make it seem like changes are in real time
		/// but they're not...
		/// </summary>
		private void timerUpdateSplitterPosition_Tick(object sender, EventArgs e)
		{
			// Stopping after one tick means each Start gives exactly one recalculation 500 ms
			// later.
			this.CheckSplitterPosition();
			this.timerUpdateSplitterPosition.Stop() ;
		}

		/// <summary>
		/// EventHandler-shaped overload so the recalculation can be subscribed to an event; its
		/// arguments are ignored.
		/// </summary>
		public void CheckSplitterPosition(object sender, EventArgs args)
		{
			this.CheckSplitterPosition();
		}

		/// <summary>
		/// places the splitter below the grid rows, or far down when there are no facts
		/// </summary>
		public void CheckSplitterPosition()
		{
			try
			{
				// keep the form responsive enough for the grid to be redrawn
				// before the row heights are summed
				Application.DoEvents();
				if (this.gridFacts.Facts.Rows.Count > 0)
				{
					// For 5 rows of 20 px the sum is 100, so the grid panel becomes 100 px tall,
					// just enough to show those rows; MinExtra 100 keeps at least 100 px for the
					// detail pane.
					int height_to_position = this.gridFacts.SumOfRowsHeight ;
					
					this.splitter1.MinExtra = 100 ;
					this.splitter1.SplitPosition = height_to_position; 
				}
				else
				{
					// if no records, set splitter to "stay put"
					this.splitter1.MinExtra = 60 ;
					// 2000 px pushes the grid panel as far down as the splitter allows, limited by
					// MinExtra 60 so the detail pane keeps room for the no-facts message.
					this.splitter1.SplitPosition = 2000 ;

					// Colour table entry 1 is grey, \qc centres the paragraph and \b makes it
					// bold.
					this.rtfSelectedFactInfo.Rtf = @"{\rtf1 {\colortbl ;\red128\green128\blue128;}\b\cf1\ulnone\qc\par There are no facts in this category. Please select 'Add Fact' to add a new fact.\cf\b}" ;
				}

			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}

		/// <summary>
		/// looks like selected facts - but is not, we cannot get that from the datagrid...
		/// </summary>
		protected DataRow[] CurrentlyDisplayedFacts
		{
			// Write-only; renders the given rows as an RTF document in the detail pane, or a
			// prompt when null or empty.
			set
			{		
				try
				{
					if(value == null || value.Length == 0)
					{
						// always show something in info panel
						this.rtfSelectedFactInfo.Rtf = @"{\rtf1 {\colortbl ;\red128\green128\blue128;}\b\cf1\ulnone\qc\par Please select a fact, or range of facts to see descriptions in this panel.\cf\b}" ;
					}
					else
					{
						// Colour 1 is black for descriptions and colour 2 is navy for labels.
						StringBuilder sb = new StringBuilder(
							@"{\rtf1 {\colortbl ;\red0\green0\blue0;\red0\green0\blue128;}");

						foreach(DataRow row in value)
						{
							// Each label newline becomes \par, so a label "Paris\nFrance" renders
							// as two bold underlined navy paragraphs before the description.
							sb.Append(
								@"\b\ul\cf2 " + row["Label"].ToString().Trim().
								Replace("\n",@"\par\n") +
								"\\ulnone \\b0\\par\n\\cf1 ");
							// DBNull is not null but its ToString is empty, so a missing
							// description also takes the italic placeholder.
							if(row["Description"] != null && row["Description"].ToString().Trim() != "" )
							{  
								sb.Append(row["Description"].ToString().Trim().
									Replace("\n",@"\par\n "));
							}
							else
							{
								sb.Append(@"\i No additional notes \i0");
							}
							// A blank paragraph separates consecutive facts.
							sb.Append("\\par\\par \n");
						}
						// Closes the group opened by {\rtf1.
						sb.Append("}");
						this.rtfSelectedFactInfo.Rtf = sb.ToString() ;
					}
				}
				catch(Exception ex)
				{
					ErrorReportForm.ShowDialog(string.Empty, ex);
				}
			}
		}

		#region Implementation of ISelectedFactsProvider

		/// <summary>
		/// implementation of ISelectedFactsProvider - this grid will
		/// always know what the "selected" facts are
		/// </summary>
		public DataRow[] SelectedFacts 
		{
			get
			{
				return this.gridFacts.SelectedFacts ;			
			}
		}

		/// <summary>
		/// implementation of ISelectedFactsProvider
		/// returns all the facts in the grid
		/// </summary>
		public AlroNor.AlroNorSetTM.factsRow[] AllFacts
		{
			get
			{
				return this.gridFacts.AllFacts ;				
			}
		}

		/// <summary>
		/// provides knowledge to the outside world about what the actual
		/// keys are of the selected facts
		/// </summary>
		public int[] SelectedFactsKeys 
		{
			get
			{
				// AssignmentSelctedFromMenu links each of these keys to the chosen assignment.
				return this.gridFacts.SelectedFactsKeys ;
			}
		}

		#endregion

		private void factTree_TreeActivated(object sender, EventArgs e)
		{
			try
			{
				// Brings this window to the front when the tree is activated.
				this.FindForm().BringToFront();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}

		private void FactsDataSourceChanged(object sender, DataRowChangeEventArgs args)
		{
			// rows added to or deleted from the underlying data source
			// require the splitter position to be recalculated
			if(args.Action == DataRowAction.Add || args.Action == DataRowAction.Delete)
			{
				// Edits (Change actions) leave the row count alone and are ignored; starting the
				// timer rather than recalculating at once lets several changes coalesce.
				this.timerUpdateSplitterPosition.Start() ;
			}
		}

		private void gridFacts_FactsSelected(object sender, 
			FenveRix.Grid.FactsRowsSelectedArgs args)
		{
			DataRow[] selectedFacts = args.SelectedFacts ;

			this.CurrentlyDisplayedFacts = selectedFacts ;

			// Buttons are only enabled here; an empty selection leaves them as they were, and
			// gridFacts_FactsRowDeselected disables them. With 3 rows selected, delete and
			// associate are enabled but edit is not.
			if(selectedFacts.Length > 0)
			{
				this.btnDeleteFact.Enabled = true ;
				this.pbiAssociateWithAssignment.Enabled = true ;
				this.pbiAssociateMenu.Enabled = true ;
				this.btnEditFact.Enabled = (selectedFacts.Length == 1) ? true : false ;
			}
		}

		private void gridFacts_FactsRowDeselected(object sender, EventArgs e)
		{
			// clear the selected facts display...
			this.CurrentlyDisplayedFacts = null ;

			this.btnDeleteFact.Enabled = false ;
			this.btnEditFact.Enabled = false ;
			this.pbiAssociateWithAssignment.Enabled = false ;
			this.pbiAssociateMenu.Enabled = false ;
		}

		private void factTree_FactListSelected(object sender, 
			CalvaZo.ALROLIOTree.FactListSelectedArguments args)
		{
			try
			{
				// Clears row selections first so they do not carry over into the newly bound list.
				this.gridFacts.Selections.Clear();

				this.SetFactList(args.FactsSelected, 
					"Facts : " + args.ParentNode.GetBreadCrumbs(false));
			
				// Remembered so AddNewFact can pass the current list's keys to the fact dialog;
				// null until a list is first chosen.
				this.currentSelectedFactListKeys_ = args.ParentNode.ParentNodeKeysIncludingCurrentNode;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}

		private void gridFacts_FactsRowDoubleClicked(object sender, 
			Grid.FactsRowSelectedArgs args)
		{
			// editing a fact should do the same as double clicking
			this.EditFact(args.SelectedFact);
		}

		/// <summary>
		/// Particularly, we need to update the grid to reflect what changed.
		/// </summary>
		private void OnGridFactsAssociatedWithAssignment(object sender, EventArgs e)
		{
			// With no node selected the grid is left as it is.
			InfoManagerTreeNode nodeForUpdatingGrid = this.factTree.SelectedTreeNode ;

			if(nodeForUpdatingGrid != null)
			{
				this.UpdateGrid(nodeForUpdatingGrid);
			}
		}

		private void btnDeleteFact_Click(object sender, System.EventArgs e)
		{
			// Shared by btnDeleteFact and btnDeleteFacts. The node is captured before deletion,
			// then the list is re-queried and the subject branch rebuilt; OnGridFacts_DeleteFact
			// follows the same steps.
			InfoManagerTreeNode nodeForUpdatingGrid = this.factTree.SelectedTreeNode ;

			this.gridFacts.DeleteSelectedFacts();

			// depending on what was selected when we deleted
			// the fact, we may have to update the grid to reflect that
			// the fact was removed...
			if(nodeForUpdatingGrid != null)
			{
				this.UpdateGrid(nodeForUpdatingGrid);
			}
			((ArrayList)this.factTree.subjectFactsNode.Nodes).Clear();
			this.factTree.subjectFactsNode.Nodes.AddRange(
				CalvaZo.ALROLIOTree.Subject_TreeNode.CreateNodes(this.factTree.subjectFactsNode));
		}

		private void btnEditFact_Click(object sender, System.EventArgs e)
		{
			// Only the first selected row is edited, even when several are selected.
			if(gridFacts.Selections.GetSelectedRows(true, true).Count == 0)
			{
				MessageBox.Show("There are no selected facts!", "Can't edit");
				return ;
			}

			this.EditFact(gridFacts.SelectedFacts[0]);
		}

		private void gridFacts_EditFactRequest(object sender, 
			Grid.FactsRowSelectedArgs args)
		{
			this.EditFact(args.SelectedFact);
		}

		private void OnGridFacts_DeleteFact(object sender, EventArgs e)
		{
			// Same steps as btnDeleteFact_Click, triggered from the grid itself.
			InfoManagerTreeNode nodeForUpdatingGrid = this.factTree.SelectedTreeNode ;

			this.gridFacts.DeleteSelectedFacts();

			// depending on what was selected when we deleted
			// the fact, we may have to update the grid to reflect that
			// the fact was removed...
			if(nodeForUpdatingGrid != null)
			{
				this.UpdateGrid(nodeForUpdatingGrid);
			}
			((ArrayList)this.factTree.subjectFactsNode.Nodes).Clear();
			this.factTree.subjectFactsNode.Nodes.AddRange(
				CalvaZo.ALROLIOTree.Subject_TreeNode.CreateNodes(this.factTree.subjectFactsNode));
		}

		private void splitter1_SplitterMoved(object sender, 
			System.Windows.Forms.SplitterEventArgs e)
		{
			// need to ensure that even when we resize by
			// dragging the splitter, we have our default spacing w/ enough
			// rows exposed...

			try
			{
				// Dragging the splitter below the last row snaps it back: with rows summing to 100
				// px, a drag to 180 resets it to 100, while a drag above 100 is kept.
				if (gridFacts.SumOfRowsHeight < splitter1.SplitPosition)
				{
					try 
					{
						// Detached while CheckSplitterPosition moves the splitter so that its own
						// move is not handled here again; finally reattaches it even if the
						// recalculation throws.
						splitter1.SplitterMoved -= new System.Windows.Forms.SplitterEventHandler(splitter1_SplitterMoved);
						this.CheckSplitterPosition();
					}
					finally
					{
						splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(splitter1_SplitterMoved);				
					}
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}

		private void gridFacts_AddFactRequest(object sender, EventArgs e)
		{
			// Grid requests add a QuickFact through the same path as the Add Fact menu item.
			this.AddNewFact((int)FactTypes.QuickFact);
		}

		private void OnGridFactsCreateNewDeck(object sender, EventArgs e)
		{
			this.AddNewDeck() ;
		}

		/// <summary>
		/// create new collection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBtnAddCollectionClick(object sender, System.EventArgs e)
		{
			// -1 and an empty name ask the dialog for a new collection; editing passes an existing
			// id and name instead. On OK, the collection branch is rebuilt through
			// FactType_TreeNode.CreateNodes.
			NewCollection ewc = new NewCollection(-1,string.Empty);
			ewc.FormBorderStyle = FormBorderStyle.FixedDialog;
			ewc.StartPosition = FormStartPosition.CenterParent;

			ewc.Text = "New Collection";
			DialogResult result = ewc.ShowDialog() ;
			if (result == DialogResult.OK)
			{
				((ArrayList)this.factTree.factCollectionNode.Nodes).Clear();
				this.factTree.factCollectionNode.Nodes.AddRange(
					CalvaZo.ALROLIOTree.FactType_TreeNode.CreateNodes(this.factTree.factCollectionNode));
			}
		}

		private void btnSearchFacts_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Used by both the toolbar button and the F3 menu item; hiding the panel keeps the
				// search results in the grid until another list is chosen in the tree.
				this.searchPanel1.Visible = !this.searchPanel1.Visible ;

				if(this.searchPanel1.Visible == true)
				{
					this.searchPanel1.Focus();
				}

				this.CheckSplitterPosition();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}

		private void searchPanel1_SearchComplete(object sender, 
			FactSearchCompleteArgs args)
		{
			// Results are bound like a tree list, with the search message as the header title.
			this.SetFactList(args.Results, args.Message);
		}

		/// <summary>
		/// add a new fact of the indicated type.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NewFact_ByType(object sender, EventArgs e)
		{
			Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem = (Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)sender ;
			
			// Expects the sender to be a BarItem whose ID is the numeric fact type; ID "3" adds
			// type 3, and a non-numeric ID throws here.
			this.AddNewFact(int.Parse(barItem.ID)) ;
		}

		public void AddNewDeck()
		{
			try
			{
				// disable grid so user can't monkey w/ sorts while other dialogs are open
				this.gridFacts.Enabled = false ;

				NamePopUpForm npuf = new NamePopUpForm(false);		
				npuf.StartPosition = FormStartPosition.CenterScreen;
				// On OK the named deck is written and returns an id, then each selected fact is
				// associated with it; with no rows selected the deck is still written, with no
				// facts.
				if (npuf.ShowDialog() == DialogResult.OK)
				{
					// The deck of that name holds the selected facts.
					int deckId = DataAccess.UpdateDeckMaster(npuf.NAME_STR);
					foreach (DataRow fact in this.gridFacts.SelectedFacts)
						DataAccess.GetAssociationToDeck(deckId, Convert.ToInt32(fact["Id"]));
				}
				// Closed whatever the dialog returned.
				npuf.Close();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
			finally
			{
				this.gridFacts.Enabled = true ;
			}
		}

		/// <summary>
		/// add a new fact to the db of the specified type - and update tree
		/// so that it can be selected...
		/// </summary>
		/// <param name="factType"></param>
		public void AddNewFact(int factType)
		{
			try
			{								
				// keep reference to whatever is selected so that the grid
				// can be updated when we return from the dialog
				InfoManagerTreeNode nodeForUpdatingGrid = this.factTree.SelectedTreeNode ;

				// disable grid so user can't monkey w/ sorts while other dialogs are open
				this.gridFacts.Enabled = false ;

				// The dialog receives the current grid table, the remembered tree keys (null
				// before any list was chosen) and the requested type.
				FactDialogForm fdf = new FactDialogForm(this.gridFacts.Facts, 
					(this.currentSelectedFactListKeys_ == null) ? null : this.currentSelectedFactListKeys_,
					(AlroNor.NullableTypes.NullableInt32)factType);
				
				fdf.StartPosition = FormStartPosition.CenterParent;

				if(fdf.ShowDialog(this.FindForm()) == DialogResult.OK)
				{
					// a subject or fact type may have been added
					// just to be sure - rebuild the subject nodes
					((ArrayList)this.factTree.subjectFactsNode.Nodes).Clear();
					this.factTree.subjectFactsNode.Nodes.AddRange(
						CalvaZo.ALROLIOTree.Subject_TreeNode.CreateNodes(this.factTree.subjectFactsNode));
				}

				// Update the grid in any case.
				if (nodeForUpdatingGrid != null)
				{
					// Re-queried whether or not the dialog returned OK.
					this.UpdateGrid(nodeForUpdatingGrid);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
			finally
			{
				this.gridFacts.Enabled = true ;
			}
		}

		/// <summary>
		/// Prefills the label and description; unlike the other overload it neither rebuilds the
		/// tree nor re-queries the grid after the dialog closes.
		/// </summary>
		public void AddNewFact(int factType, string FactLabel,string FactDescription)
		{
			try
			{								
				// disable grid so user can't monkey w/ sorts while other dialogs are open
				this.gridFacts.Enabled = false ;

				FactDialogForm fdf = new FactDialogForm(this.gridFacts.Facts, 
					(this.currentSelectedFactListKeys_ == null) ? null : this.currentSelectedFactListKeys_,
					(AlroNor.NullableTypes.NullableInt32)factType);
				
				fdf.StartPosition = FormStartPosition.CenterParent;
				fdf.FactLabel  = FactLabel ;
				fdf.FactDescription = FactDescription ;

				fdf.ShowDialog(this.FindForm()) ;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
			finally
			{
				this.gridFacts.Enabled = true ;
			}
		}

		/// <summary>
		/// fills the assignment menu right before it is pulled down
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pbiAssociateWithAssignment_BeforePopup(object sender, 
			System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Each row becomes an item showing the Assignment column, with Assign_key as its
				// ID and Tag; the Tag is what AssignmentSelctedFromMenu reads.
				DataTable assignments = AlroNor.DataAccess.GetAssignments(true, false);
				
				// get rid of old "items"
				pbiAssociateWithAssignment.Items.Clear();
				ArrayList barItemBuilder = new ArrayList();
				
				// iterate result set and create an XPMenu Item for each assignment
				foreach(DataRow adrow in assignments.Rows)
				{
					BarItem tmpItem = new BarItem(adrow["Assignment"].ToString());
					tmpItem.ID = adrow["Assign_key"].ToString();
					tmpItem.Tag = adrow["Assign_key"];
					tmpItem.Click += new EventHandler(AssignmentSelctedFromMenu);

					barItemBuilder.Add(tmpItem);
				}
				if(barItemBuilder.Count > 0)
				{
					BarItem[] availableAssignmentItems = 
						(BarItem[])barItemBuilder.ToArray(typeof(BarItem));

					// Items are registered with the bar manager as well as placed in the submenu;
					// with no assignments the submenu stays empty.
					childFrameBarManager1.Items.AddRange(availableAssignmentItems);
					pbiAssociateWithAssignment.Items.AddRange(availableAssignmentItems);
				}
				barItemBuilder.Clear();
				barItemBuilder = null ;
				assignments.Dispose();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}

		private void AssignmentSelctedFromMenu(object sender, EventArgs args)
		{
			try
			{
				// Links each selected fact to the assignment in the clicked item's Tag: keys {4,
				// 9} with Tag 2 give calls (4, 2) and (9, 2), then the list is re-queried.
				int[] selectedKeys = this.SelectedFactsKeys ;
				
				foreach(int i in selectedKeys)
				{
					AlroNor.DataAccess.InsUpdFactAssignment(
						i,
						Convert.ToInt32(((BarItem)sender).Tag));
				}
				// return to normal appearance in grid
				InfoManagerTreeNode nodeForUpdatingGrid = this.factTree.SelectedTreeNode ;
				if (nodeForUpdatingGrid != null)
				{
					this.UpdateGrid(nodeForUpdatingGrid);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}
		
		/// <summary>
		/// fills the edit or delete collection menu with the existing fact collections
		/// </summary>
		private void OnEditCollectionBarItmBeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{				
				
				DataTable factCollectionTbl = new DataTable();
				factCollectionTbl = DataAccess.GetAllCollections(false);
				ArrayList barItemBuilder = new ArrayList();

				// get rid of old "items"
				((ParentBarItem)sender).Items.Clear();

				// iterate result set and create an XPMenu Item for each fact collection
				foreach(DataRow adrow in factCollectionTbl.Rows)
				{
					// Each collection becomes an item showing its Name with its Id as the item ID,
					// which the click handlers parse back.
					BarItem tmpItem = new BarItem(adrow["Name"].ToString());
					tmpItem.ID = adrow["Id"].ToString();
					barItemBuilder.Add(tmpItem);
					// The sender decides which click handler the item gets; a sender matching
					// neither submenu gets items with no handler.
					if(sender.Equals(editCollectionBarItm))
					{
						tmpItem.Click += new EventHandler(OnEditCollectionItemClick);
					}
					else if(sender.Equals(deleteCollectionBarItm))
					{
						tmpItem.Click += new EventHandler(OnDeleteCollectionItemClick);
					}

				}
				if(barItemBuilder.Count > 0)
				{
					BarItem[] availableFactCollectionItems = 
						(BarItem[])barItemBuilder.ToArray(typeof(BarItem));

					childFrameBarManager1.Items.AddRange(availableFactCollectionItems);
					((ParentBarItem)sender).Items.AddRange(availableFactCollectionItems);
				}
				barItemBuilder.Clear();
				barItemBuilder = null ;
				factCollectionTbl.Dispose();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}

		/// <summary>
		/// Edit-Fact collection.
		/// </summary>
		private void OnEditCollectionItemClick(object sender, System.EventArgs e)
		{
			try
			{
				
				string CollectionId = ((BarItem)sender).ID ;
				// Only the part before the first underscore is parsed: "12_3" and "12" both give
				// 12, while an ID starting with "_" is left whole and fails to convert.
				if(CollectionId.IndexOf("_") > 0)
				{
					CollectionId = CollectionId.Substring(0,((BarItem)sender).ID.IndexOf("_"));
				}
				int ID = Convert.ToInt32(CollectionId);
				// The dialog receives the existing id and name, unlike the new-collection path,
				// which passes -1.
				NewCollection ewc = new NewCollection(ID,((BarItem)sender).Text);
				ewc.FormBorderStyle = FormBorderStyle.FixedDialog;
				ewc.StartPosition = FormStartPosition.CenterParent;
				ewc.Text = "Edit Collection : " + ((BarItem)sender).Text;
				ewc.DataTypeColReadOnly = false;
				ewc.ShowDialog();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}

		private void OnDeleteCollectionItemClick(object sender, System.EventArgs e)
		{
			try
			{
				
				string CollectionId = ((BarItem)sender).ID ;
				if(CollectionId.IndexOf("_") > 0)
				{
					CollectionId = CollectionId.Substring(0,((BarItem)sender).ID.IndexOf("_"));
				}
				// Same ID parsing as OnEditCollectionItemClick.
				int ID = Convert.ToInt32(CollectionId);
				string collectionName = ((BarItem)sender).Text ;
				bool IsFactAsscioated = AlroNor.DataAccess.IsFactAssociated(ID);
				// Deletion is refused while any fact is associated with the collection; otherwise
				// the user must confirm.
				if(IsFactAsscioated)
				{
					System.Windows.Forms.MessageBox.Show("Can not Delete this Collection.This Collection is associated with Some Facts.","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				else
				{
					string msg = "Do you really want to delete \"" + collectionName +"\" Collection?";
					DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(msg ,"ElneDor",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
					if(dlgResult == DialogResult.Yes)
					{
						// the table name is a bracketed identifier, so a closing bracket must be doubled
						string quotedName = (collectionName == null) ? string.Empty : collectionName.Replace("]", "]]");
						// The structure record goes first, then the table named after the
						// collection; a collection named "A]B" gives "DROP TABLE dbo.[A]]B]". If
						// the drop throws, the error dialog appears and the branch is not rebuilt.
						AlroNor.DataAccess.DeleteCollectionStructure(ID);
						AlroNor.DataAccess.DeleteCollectionTbl("DROP TABLE dbo.[" + quotedName + "]");
						System.Windows.Forms.MessageBox.Show("Collection \"" +collectionName +"\" Deleted","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
						((ArrayList)this.factTree.factCollectionNode.Nodes).Clear();
						this.factTree.factCollectionNode.Nodes.AddRange(
							CalvaZo.ALROLIOTree.FactType_TreeNode.CreateNodes(this.factTree.factCollectionNode));
					}
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}
		
		/// <summary>
		/// Rebuilds the collection branch the same way as after adding or deleting a collection.
		/// </summary>
		private void factTree_CollectionRenamed(object sender, EventArgs e)
		{
			((ArrayList)this.factTree.factCollectionNode.Nodes).Clear();
			this.factTree.factCollectionNode.Nodes.AddRange(
				CalvaZo.ALROLIOTree.FactType_TreeNode.CreateNodes(this.factTree.factCollectionNode));
		}

		/// <summary>
		/// add a new fact on click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mnuAddFact_Click(object sender, System.EventArgs e)
		{
			// Adds a QuickFact, the same as the grid's add request.
			this.AddNewFact((int)FactTypes.QuickFact);
		}

	}
}
