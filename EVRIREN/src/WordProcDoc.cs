/*
 * Defines the word-processing document window: a Form built around the tern1 editor control, with
 * menus and toolbars, and a panel of tabs whose grids list the websites, resources, references and
 * facts tied to an assignment. Each of the three constructors builds the controls first. Then it
 * either reads a file into the editor, fills it from supplied text, or starts empty, and sets the
 * assignment-related view commands and association panel to match. CurrentAssignmentKey links the
 * document to an assignment by looking up the document's file name through AlroNor.DataAccess, and
 * changing the key reloads all four lists. Dispose detaches the grid, editor, menu and form
 * handlers and then releases the components container.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using SubSystems.TE;



namespace EVRIREN
{
	//************************
	public partial class WordProcDoc: Form, CalvaZo.IElneDorDocument
	{
		private System.Windows.Forms.ColorDialog ColorDialog1;
		/// <summary>
		/// Editor control that holds the document. The file constructor loads it with ReadTerFile,
		/// the preview constructor assigns its Data directly, and Dispose unhooks its Hypertext and
		/// Action events.
		/// </summary>
		private SubSystems.TE.Tern tern1;
		/// <summary>
		/// Manages the XP menu bars (bar1 to bar3) that host the BarItem commands declared below.
		/// Dispose removes each command's Click handler from its item.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager mainFrameBarManager1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertCit;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar2;
		private System.Windows.Forms.ImageList imageList1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem1;
		/// <summary>
		/// Designer container. Dispose releases it after the explicit disposals and handler
		/// removals, just before base.Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem4;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem6;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem7;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmCut;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmCopy;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPaste;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmSelectAll;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmSave;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmSaveAs;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPageSetup;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPrintPrw;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPrint;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem5;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableCellBorderWidth;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableCellBorderColor;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableCellShading;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmUndo;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmRedo;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFind;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmReplace;
		private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar3;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem comboBoxBarItem1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignCenter;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignRight;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignJustify;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmViewNormal;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmViewPageLayout;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItemViewHdrsAndFooters;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem12;
		/// <summary>
		/// Fixed zoom commands, each with its own Click handler. cmbBrItmZoom offers zooming
		/// through a combo box whose PropertyChanged event is handled instead.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom25;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom50;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom75;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom100;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom150;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom200;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwZoom300;
		/// <summary>
		/// Refresh and bibliography commands are enabled only when the file constructor finds an
		/// assignment for the document. They are disabled for preview documents.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwRefresh;
		/// <summary>
		/// Check item that mirrors whether the association panel is shown. Each constructor sets
		/// its Checked state to match the ShowAssociation call it makes.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwShowAssociation;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmVwBuildBiBlio;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertPageNo;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertPageCount;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertDateTime;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertFile;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertImage;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertHypLink;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertTxtBx;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertBkgrdImage;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertPgBrk;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatChar;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentParagraphItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmLeftJst;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmRightJst;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmCenter;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmLeftIndent;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmRightIndent;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmHngIndent;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmKeepTogether;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmKeepNext;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmWindowCntrl;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPageBrkBefore;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmBorder;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmParaSpace;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmBgColor;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatTab;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatTxtClr;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatTxtBgClr;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNosIncLvl;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNosDecLvl;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNos123;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBultsNosBullets;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentToolsBrItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmToolsSpellCheck;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableInsert;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableInsrtCol;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableInsrtRow;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableDeleteCells;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableCellColor;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableSplitCells;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem britemMergeCells;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableRowTxtFlow;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableRowHeight;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableCellWidth;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableSelCurCol;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmTableGridlines;
		/// <summary>
		/// Font and font-size combos report changes through PropertyChanged rather than Click, and
		/// Dispose detaches those handlers.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem cmbBrItmFont;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatBold;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatItalic;
		private Syncfusion.Windows.Forms.Tools.FontListBox fontListBox1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatUnderline;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem cmbBrItmZoom;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem prntBrItmFile;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem prntBrItmEdit;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem prntBrItmCtxMenu;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem prntBrItmHelp;
		private Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu popupMenu2;
		private Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager popupMenusManager1;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAllignLeft;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmExit;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmNewWPDoc;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmOpenWPDoc;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsertFact;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatCitStyles;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnAddUpdAssignmt;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnEditHdrAndFooter;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmHelp;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAbout;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem cmbBrItmFontSize;
		private System.Windows.Forms.Panel pnlTextControls;
		private System.Windows.Forms.Panel pnlTabs;
		private System.Windows.Forms.Panel pnlButton;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Tab control for the association panel. Its pages hold the websites, resources, facts and
		/// citations views.
		/// </summary>
		private Syncfusion.Windows.Forms.Tools.TabControlAdv tabs;
		private Syncfusion.Windows.Forms.Tools.TabPageAdv tabWebsites;
		private Syncfusion.Windows.Forms.Tools.TabPageAdv tabResources;
		private Syncfusion.Windows.Forms.Tools.TabPageAdv tabFacts;
		private Syncfusion.Windows.Forms.Tools.TabPageAdv tabCitations;
		/// <summary>
		/// Bound grid of website entries. Its model answers column-width and formatted-text
		/// queries, and the grid handles cell clicks; Dispose detaches all three.
		/// </summary>
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridWebsites;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcURL;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcNote;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcGotoSite;
		/// <summary>
		/// Resources grid. Dispose releases it explicitly along with the data view and table behind
		/// it.
		/// </summary>
		private ResourceManagerGrid resManagerGrid;
		/// <summary>
		/// View over the resources data. It is disposed first in Dispose, ahead of the grid and the
		/// table.
		/// </summary>
		private System.Data.DataView resourcesDataView_;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		/// <summary>
		/// References grid. Its model's column-width query and its cell double-click are handled,
		/// and Dispose detaches both.
		/// </summary>
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridRefs;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcRefType;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcRefTitle;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcRefAuthors;
		/// <summary>
		/// Facts grid. Only its model's column-width query is handled here.
		/// </summary>
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridFacts;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcCollection;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcLbl;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcFactDesc;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDate;
		/// <summary>
		/// Splitter between the editor and the association panel. Dispose releases it explicitly.
		/// </summary>
		private CalvaZo.HSplitter hSplitter;
		private System.Data.DataTable dtResources;
		private System.Data.DataTable assignment_urls;
		private NetSpell.SpellChecker.Spelling SpellChecker;
		private NetSpell.SpellChecker.Dictionary.WordDictionary wordDictionary;
		private System.Windows.Forms.ImageList imgListNewIcons;

		/// <summary>
		/// Constructor.
		/// </summary>
		//***********
		public WordProcDoc() 
		{
			// InitializeComponent creates every control field, so it must run before LoadIcons or
			// ShowAssociation touch those fields.
			InitializeComponent();
			LoadIcons();
			// A blank document has no file and therefore no assignment. The association panel is
			// hidden and its check item cleared to match. Unlike the other two constructors, this
			// one leaves the view commands' Enabled state as InitializeComponent set it.
			ShowAssociation(false);
			brItmVwShowAssociation.Checked = false;
		}
		//***********

		private string previewText = "";
		/// <summary>
		/// Set by the preview constructor before InitializeComponent runs, so the flag already
		/// holds its value during that call.
		/// </summary>
		private bool m_LoadFromPreview = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fileName">The name of the file to be loaded at the time of creation.</param>
		//***************************
		public WordProcDoc(string fileName) 
		{
			InitializeComponent();
			LoadIcons();
			// A null file name skips loading. The editor stays empty and m_LoadFileOnCreate stays
			// false.
			if(fileName != null)
			{
				// DocumentFileName is assigned before the file is read, because the assignment
				// lookup below searches by this name.
				DocumentFileName = fileName;
				tern1.ReadTerFile(DocumentFileName);
				// Records that the document's contents came from a file at construction time.
				m_LoadFileOnCreate = true;
			}
			// Reading CurrentAssignmentKey here runs the database lookup by file name, and -1
			// means no assignment row was found. Only the getter runs, so the key is cached
			// without the setter's four list refreshes.
			if (this.CurrentAssignmentKey != -1) // This doc is an assignment 
			{
				brItmVwBuildBiBlio.Enabled = true;
				brItmVwRefresh.Enabled = true;
				// The chained assignment gives Enabled and Checked the same value, so the item is
				// both active and ticked, matching the ShowAssociation(true) call after it.
				brItmVwShowAssociation.Enabled = brItmVwShowAssociation.Checked = true;
				ShowAssociation(true);
			}
			else
			{
				// With no assignment the same three commands are disabled and the panel is hidden.
				// A document from an unassigned file therefore looks like a blank one.
				brItmVwBuildBiBlio.Enabled = false;
				brItmVwRefresh.Enabled = false;
				brItmVwShowAssociation.Enabled = brItmVwShowAssociation.Checked = false;
				ShowAssociation(false);
			}

		}
		//***************************

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="previewText">The text to be loaded at the time of creation.</param>
		/// <param name="loadFromPreview">The true / false flag.</param>
		//***********************
		public WordProcDoc(string previewText, bool loadFromPreview)
		{
			// Stored before InitializeComponent, unlike previewText, which is stored after the
			// controls exist.
			m_LoadFromPreview = loadFromPreview;
			InitializeComponent();
			LoadIcons();
			this.previewText = previewText;
			// The text goes straight into the editor rather than through a file. DocumentFileName
			// is not assigned on this path.
			tern1.Data = previewText;
			// Called after Data is assigned, passing this form as the argument.
			tern1.FireModified(this);
			// Marks this instance as built from supplied text. Only this constructor sets the
			// flag.
			loadedFromPen = true;
			// A preview document is never treated as an assignment. The commands are disabled and
			// the panel hidden without reading CurrentAssignmentKey, so no database lookup
			// happens.
			brItmVwBuildBiBlio.Enabled = false;
			brItmVwRefresh.Enabled = false;
			brItmVwShowAssociation.Enabled = brItmVwShowAssociation.Checked = false;
			ShowAssociation(false);
		}
		//***********************

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed, false if unmanaged resources should be disposed.</param>
		//******************************
		protected override void Dispose( bool disposing )
		{
			// Managed clean-up runs only when disposing is true. When it is false, only
			// base.Dispose runs.
			if( disposing )
			{
				// Each owned object is checked for null before disposal, so Dispose does not throw
				// when a field was never assigned.
				if (resourcesDataView_ != null)
					resourcesDataView_.Dispose();

				if (resManagerGrid != null) 
					resManagerGrid.Dispose();

				if (dtResources != null) 
					dtResources.Dispose();

				if (hSplitter != null) 
					hSplitter.Dispose();

				// Handlers are removed with fresh delegate instances. This works because delegates
				// compare equal when they wrap the same method on the same target, so each removal
				// matches the earlier subscription.
				if (gridWebsites != null) 
				{
					// The website grid's query handlers are attached to its Model, not to the grid
					// itself, so they are detached from the Model here.
					gridWebsites.Model.QueryColWidth -=new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(GridWebsites_QueryColWidth);
					gridWebsites.Model.QueryCellFormattedText -= new Syncfusion.Windows.Forms.Grid.GridCellTextEventHandler(GridWebsites_QueryText);
					gridWebsites.CellClick -=new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(gridWebsites_CellClick);
				}
				if (gridRefs != null) 
				{
					// The references grid has both a model-level handler and a grid-level
					// double-click handler to detach.
					gridRefs.Model.QueryColWidth -=new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(OnRefsModelQueryColWidth);
					gridRefs.CellDoubleClick -= new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(OnGridRefsCellDoubleClick);
				}
				if (gridFacts != null)
				{
					gridFacts.Model.QueryColWidth -=new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(OnModelQueryColWidth);
				}


				// The editor's Hypertext and Action events use Tern's own delegate types rather
				// than EventHandler.
				if (tern1 != null) 
				{
					tern1.Hypertext -= new Tern.EventHypertext(tern1_Hypertext);
					tern1.Action -= new Tern.EventAction(OnTernAction);
				}

				// Menu commands follow the same pattern: a null check, then removal of the Click
				// handler that was added for that item.
				if (brItmNewWPDoc != null) 
					brItmNewWPDoc.Click -= new EventHandler(OnBrItmNewWPDocClick);

				if (brItmOpenWPDoc != null) 
					brItmOpenWPDoc.Click -= new EventHandler(OnBrItmOpenWPDocClick);

				if (brItmSave != null) 
					brItmSave.Click -= new EventHandler(OnBrItmSaveClick);

				if (brItmSaveAs != null) 
					brItmSaveAs.Click -= new EventHandler(OnBrItmSaveAsClick);

				if (brItmPageSetup != null) 
					brItmPageSetup.Click -= new EventHandler(OnBrItmPageSetupClick);

				if (brItmPrintPrw != null) 
					brItmPrintPrw.Click -= new EventHandler(OnBrItmPrintPrwClick);

				if (brItmPrint != null) 
					brItmPrint.Click -= new EventHandler(OnBrItmPrintClick);

				if (brItmExit != null) 
					brItmExit.Click -= new EventHandler(OnBrItmExitClick);

				if (brItmUndo != null) 
					brItmUndo.Click -= new EventHandler(OnBrItmUndoClick);

				if (brItmRedo != null) 
					brItmRedo.Click -= new EventHandler(OnBrItmRedoClick);

				if (brItmCut != null) 
					brItmCut.Click -= new EventHandler(OnBrItmCutClick);

				if (brItmCopy != null) 
					brItmCopy.Click -= new EventHandler(OnBrItmCopyClick);

				if (brItmPaste != null) 
					brItmPaste.Click -= new EventHandler(OnBrItmPasteClick);

				if (brItmSelectAll != null) 
					brItmSelectAll.Click -= new EventHandler(OnBrItmSelectAllClick);

				if (brItmFind != null) 
					brItmFind.Click -= new EventHandler(OnBrItmFindClick);

				if (brItmReplace != null) 
					brItmReplace.Click -= new EventHandler(OnBrItmReplaceClick);

				if (brItmInsertCit != null) 
					brItmInsertCit.Click -= new EventHandler(OnBrItmInsertCitClick);

				if (brItmInsertFact != null) 
					brItmInsertFact.Click -= new EventHandler(OnBrItmInsertFactClick);

				if (btnAddUpdAssignmt != null) 
					btnAddUpdAssignmt.Click -= new EventHandler(OnBtnAddUpdAssignmtClick);

				if (btnEditHdrAndFooter != null) 
					btnEditHdrAndFooter.Click -= new EventHandler(OnBtnEditHdrAndFooterClick);

				if (brItmViewNormal != null) 
					brItmViewNormal.Click -= new EventHandler(OnBrItmViewNormalClick);

				if (brItmViewPageLayout != null) 
					brItmViewPageLayout.Click -= new EventHandler(OnBrItmViewPageLayoutClick);

				if (brItemViewHdrsAndFooters != null) 
					brItemViewHdrsAndFooters.Click -= new EventHandler(OnBrItemViewHdrsAndFootersClick);

				if (brItmVwZoom25 != null) 
					brItmVwZoom25.Click -= new EventHandler(OnBrItmVwZoom25Click);

				if (brItmVwZoom50 != null) 
					brItmVwZoom50.Click -= new EventHandler(OnBrItmVwZoom50Click);

				if (brItmVwZoom75 != null) 
					brItmVwZoom75.Click -= new EventHandler(OnBrItmVwZoom75Click);

				if (brItmVwZoom100 != null) 
					brItmVwZoom100.Click -= new EventHandler(OnBrItmVwZoom100Click);

				if (brItmVwZoom150 != null) 
					brItmVwZoom150.Click -= new EventHandler(OnBrItmVwZoom150Click);

				if (brItmVwZoom200 != null) 
					brItmVwZoom200.Click -= new EventHandler(OnBrItmVwZoom200Click);

				if (brItmVwZoom300 != null) 
					brItmVwZoom300.Click -= new EventHandler(OnBrItmVwZoom300Click);

				if (brItmVwBuildBiBlio != null) 
					brItmVwBuildBiBlio.Click -= new EventHandler(OnBrItmVwBuildBiBlioClick);

				if (brItmVwShowAssociation != null) 
					brItmVwShowAssociation.Click -= new EventHandler(OnBrItmVwShowAssociationClick);

				if (brItmInsertFile != null) 
					brItmInsertFile.Click -= new EventHandler(OnBrItmInsertFileClick);

				if (brItmInsertImage != null) 
					brItmInsertImage.Click -= new EventHandler(OnBrItmInsertImageClick);

				if (brItmInsertHypLink != null) 
					brItmInsertHypLink.Click -= new EventHandler(OnBrItmInsertHypLinkClick);

				if (brItmInsertPgBrk != null) 
					brItmInsertPgBrk.Click -= new EventHandler(OnBrItmInsertPgBrkClick);

				if (brItmFormatChar != null) 
					brItmFormatChar.Click -= new EventHandler(OnBrItmFormatCharClick);

				if (brItmFormatTab != null) 
					brItmFormatTab.Click -= new EventHandler(OnBrItmFormatTabClick);

				if (brItmFormatBultsNosIncLvl != null) 
					brItmFormatBultsNosIncLvl.Click -= new EventHandler(OnBrItmFormatBultsNosIncLvlClick);

				if (brItmFormatBultsNosDecLvl != null) 
					brItmFormatBultsNosDecLvl.Click -= new EventHandler(OnBrItmFormatBultsNosDecLvlClick);

				if (brItmFormatBultsNos123 != null) 
					brItmFormatBultsNos123.Click -= new EventHandler(OnBrItmFormatBultsNos123Click);

				if (brItmFormatBultsNosBullets != null) 
					brItmFormatBultsNosBullets.Click -= new EventHandler(OnBrItmFormatBultsNosBulletsClick);

				if (brItmFormatCitStyles != null) 
					brItmFormatCitStyles.Click -= new EventHandler(OnBrItmFormatCitStylesClick);

				if (brItmFormatTxtClr != null) 
					brItmFormatTxtClr.Click -= new EventHandler(OnBrItmFormatTxtClrClick);

				if (brItmFormatTxtBgClr != null) 
					brItmFormatTxtBgClr.Click -= new EventHandler(OnBrItmFormatTxtBgClrClick);

				if (brItmTableInsert != null) 
					brItmTableInsert.Click -= new EventHandler(OnBrItmTableInsertClick);

				if (brItmTableInsrtCol != null) 
					brItmTableInsrtCol.Click -= new EventHandler(OnBrItmTableInsrtColClick);

				if (brItmTableInsrtRow != null) 
					brItmTableInsrtRow.Click -= new EventHandler(OnBrItmTableInsrtRowClick);

				if (brItmTableDeleteCells != null) 
					brItmTableDeleteCells.Click -= new EventHandler(OnBrItmTableDeleteCellsClick);

				if (brItmTableSplitCells != null) 
					brItmTableSplitCells.Click -= new EventHandler(OnBrItmTableSplitCellsClick);

				// The merge-cells item's field is spelled britemMergeCells, while its handler is
				// OnBrItmMergeCellsClick.
				if (britemMergeCells != null) 
					britemMergeCells.Click -= new EventHandler(OnBrItmMergeCellsClick);

				if (brItmTableRowHeight != null) 
					brItmTableRowHeight.Click -= new EventHandler(OnBrItmTableRowHeightClick);

				if (brItmTableRowTxtFlow != null) 
					brItmTableRowTxtFlow.Click -= new EventHandler(OnBrItmTableRowTxtFlowClick);

				if (brItmTableCellWidth != null) 
					brItmTableCellWidth.Click -= new EventHandler(OnBrItmTableCellWidthClick);

				if (brItmTableCellBorderWidth != null) 
					brItmTableCellBorderWidth.Click -= new EventHandler(OnBrItmTableCellBorderWidthClick);

				if (brItmTableCellBorderColor != null) 
					brItmTableCellBorderColor.Click -= new EventHandler(OnBrItmTableCellBorderColorClick);

				if (brItmTableCellShading != null) 
					brItmTableCellShading.Click -= new EventHandler(OnBrItmTableCellShadingClick);

				if (brItmTableCellColor != null) 
					brItmTableCellColor.Click -= new EventHandler(OnBrItmTableCellColorClick);

				if (brItmTableSelCurCol != null) 
					brItmTableSelCurCol.Click -= new EventHandler(OnBrItmTableSelCurColClick);

				if (brItmTableGridlines != null) 
					brItmTableGridlines.Click -= new EventHandler(OnBrItmTableGridlinesClick);

				// The three combo items are unhooked from PropertyChanged using the Syncfusion
				// handler type, not from Click.
				if (this.cmbBrItmZoom != null)
					this.cmbBrItmZoom.PropertyChanged -= new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.cmbBrItmZoom_Changed);

				if (this.cmbBrItmFont != null)
					this.cmbBrItmFont.PropertyChanged -= new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.cmbBrItmFont_Changed);

				if (this.cmbBrItmFontSize != null)
					this.cmbBrItmFontSize.PropertyChanged -= new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.cmbBrItmFontSize_Changed);

				if (brItmFormatBold != null) 
					brItmFormatBold.Click -= new EventHandler(OnBrItmFormatBoldClick);

				if (brItmFormatItalic != null) 
					brItmFormatItalic.Click -= new EventHandler(OnBrItmFormatItalicClick);

				if (brItmFormatUnderline != null) 
					brItmFormatUnderline.Click -= new EventHandler(OnBrItmFormatUnderlineClick);

				if (brItmAllignLeft != null) 
					brItmAllignLeft.Click -= new EventHandler(OnBrItmAllignLeftClick);

				if (brItmAllignCenter != null) 
					brItmAllignCenter.Click -= new EventHandler(OnBrItmAllignCenterClick);

				if (brItmAllignRight != null) 
					brItmAllignRight.Click -= new EventHandler(OnBrItmAllignRightClick);

				if (brItmAllignJustify != null)
					brItmAllignJustify.Click -= new EventHandler(OnBrItmAllignJustifyClick);

				if (btnClose != null) 
					btnClose.Click -= new EventHandler(OnBtnCloseClick);

				// The form's own Closing and Load handlers are removed last among the event
				// detachments.
				if (this != null) 
				{
					this.Closing -= new System.ComponentModel.CancelEventHandler(WordProcDoc_Closing);
					this.Load -= new System.EventHandler(WordProcDoc_Load);
				}

				// Releasing the designer container comes after all handler removals, so no handler
				// is still attached to a control when it is disposed.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Called whether or not disposing is true, so the base Form always finishes its own
			// clean-up.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Gets / sets the CurrentAssignmentKey property.
		/// </summary>
		//*********************************
		public int CurrentAssignmentKey
		{
			// The getter resolves the key lazily. While the field is -1, each read queries by
			// DocumentFileName and caches Assign_key from the first row found. If no row exists
			// the field stays -1, so the lookup repeats on every later read.
			get
			{
				if(this.currentAssignmentKey_ == -1)
				{
					DataRow row = this.GetCurrentAssignmentResourceRow(DocumentFileName);
					if(row != null)
						this.currentAssignmentKey_ = Convert.ToInt32(row["Assign_key"]);
				}
				return this.currentAssignmentKey_;
			}
			set
			{
				// Assigning the current value does nothing. For example, setting 7 when the field
				// already holds 7 skips all four refreshes. A different value is stored first, and
				// then websites, resources, references and facts are reloaded in that order.
				// Setting -1 clears the cache, so the next read queries the database again.
				if(this.currentAssignmentKey_ != value)
				{
					this.currentAssignmentKey_ = value;
					this.RefreshWebsites();
					// Resources are the only list refreshed with the document's file name as an
					// argument.
					this.RefreshResources(DocumentFileName);
					this.RefreshRefs();
					this.RefreshFacts();
				}
			}
		}
		//*********************************

		int currentAssignmentKey_ = -1;
		/// <summary>
		/// Set only by the preview constructor.
		/// </summary>
		bool loadedFromPen = false;

		/// <summary>
		/// Returns the first assignment row for the given resource file, or null when the query
		/// returns an empty table. When several rows match, only the first is used.
		/// </summary>
		private DataRow GetCurrentAssignmentResourceRow(string filename)
		{
			DataTable assignmentTable = AlroNor.DataAccess.GetAssignmentOfResource(filename);
			if(assignmentTable.Rows.Count > 0)
				return assignmentTable.Rows[0];
			return null;
		}
		/// <summary>
		/// Starts false, and no constructor here sets it.
		/// </summary>
		bool createdFromAssignment = false;

		/// <summary>
		/// Public flag, true by default.
		/// </summary>
		public bool canClose = true;

		string currentFileName = string.Empty;

		int referenceCount = 0;

		/// <summary>
		/// Public and null until assigned.
		/// </summary>
		public BelreLix.ReferenceBuilder.Style tmpStyle = null;
		private FenveRix.FactsPopupForm searchForm = null;

		/// <summary>
		/// Set true only by the file constructor, and only when a non-null file name was read into
		/// the editor.
		/// </summary>
		private bool m_LoadFileOnCreate = false;
	}
}
