using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Data;
using System.Data.OleDb;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using NetSpell.SpellChecker;
using NetSpell.SpellChecker.Dictionary;
using NetSpell.SpellChecker.Forms;
using SubSystems.TE;
using FenveRix;
using CalvaZo;
using AlroNor;
using ZentaLor;
namespace EVRIREN {
	public partial class WordProcDoc : System.Windows.Forms.Form, IElneDorDocument {

		/// <summary>
		/// Builds the editor, menus, toolbars and side tabs; each BeginInit or SuspendLayout here
		/// needs its matching EndInit or ResumeLayout at the end, and hSplitter must come after
		/// both panels exist.
		/// </summary>
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WordProcDoc));
			SubSystems.TE.Tern.TerSetLicenseKey("YOUR-LICENSE-KEY");
			this.ColorDialog1 = new System.Windows.Forms.ColorDialog();
			this.tern1 = new SubSystems.TE.Tern();
			this.mainFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager(this.components, this);
			this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "MainMenu");
			this.prntBrItmFile = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmNewWPDoc = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.brItmOpenWPDoc = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmSaveAs = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmPageSetup = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmPrintPrw = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmExit = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.prntBrItmEdit = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.prntBrItmCtxMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmUndo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmRedo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmCut = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmCopy = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmSelectAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFind = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmReplace = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmInsertCit = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmInsertFact = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnAddUpdAssignmt = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.btnEditHdrAndFooter = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.parentBarItem4 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmViewNormal = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmViewPageLayout = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItemViewHdrsAndFooters = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.parentBarItem12 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmVwZoom25 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmVwZoom50 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmVwZoom75 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmVwZoom100 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmVwZoom150 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmVwZoom200 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmVwZoom300 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmVwRefresh = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmVwShowAssociation = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmVwBuildBiBlio = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.parentBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmInsertFile = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmInsertPageNo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmInsertPageCount = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmInsertDateTime = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmInsertImage = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmInsertHypLink = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmInsertTxtBx = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmInsertBkgrdImage = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmInsertPgBrk = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.parentBarItem6 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmFormatChar = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.parentParagraphItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmLeftJst = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmRightJst = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmCenter = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmLeftIndent = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmRightIndent = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmHngIndent = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmKeepTogether = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmKeepNext = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmWindowCntrl = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmPageBrkBefore = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmBorder = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmParaSpace = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmBgColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatTab = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.parentBarItem5 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmFormatBultsNosIncLvl = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatBultsNosDecLvl = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatBultsNos123 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatBultsNosBullets = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatCitStyles = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatTxtClr = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatTxtBgClr = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.parentToolsBrItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmToolsSpellCheck = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.parentBarItem7 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmTableInsert = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableInsrtCol = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableInsrtRow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableDeleteCells = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.britemMergeCells = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableSplitCells = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableRowHeight = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableRowTxtFlow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableCellWidth = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableCellBorderWidth = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableCellBorderColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableCellShading = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableCellColor = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableSelCurCol = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmTableGridlines = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.prntBrItmHelp = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.brItmHelp = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmAbout = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.bar2 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Standard");
			this.cmbBrItmZoom = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
			this.bar3 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Formatting");
			this.cmbBrItmFont = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
			this.fontListBox1 = new Syncfusion.Windows.Forms.Tools.FontListBox();
			this.cmbBrItmFontSize = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
			this.brItmFormatBold = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatItalic = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmFormatUnderline = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmAllignLeft = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmAllignCenter = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmAllignRight = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.brItmAllignJustify = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.comboBoxBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
			this.popupMenu2 = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu(this.components);
			this.popupMenusManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager(this.components);
			this.pnlTextControls = new System.Windows.Forms.Panel();
			this.pnlTabs = new System.Windows.Forms.Panel();
			this.tabs = new Syncfusion.Windows.Forms.Tools.TabControlAdv();
			this.tabWebsites = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
			this.gridWebsites = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.gbcURL = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcNote = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcGotoSite = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.tabResources = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
			this.resManagerGrid = new EVRIREN.ResourceManagerGrid();
			this.tabCitations = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
			this.gridRefs = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.gbcRefType = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcRefTitle = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcRefAuthors = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.tabFacts = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
			this.gridFacts = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.gbcCollection = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcLbl = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcFactDesc = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcDate = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.pnlButton = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.resourcesDataView_ = new System.Data.DataView();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.wordDictionary = new NetSpell.SpellChecker.Dictionary.WordDictionary(this.components);
			this.SpellChecker = new NetSpell.SpellChecker.Spelling(this.components);
			this.imgListNewIcons = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManager1)).BeginInit();
			this.pnlTextControls.SuspendLayout();
			this.pnlTabs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabs)).BeginInit();
			this.tabs.SuspendLayout();
			this.tabWebsites.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridWebsites)).BeginInit();
			this.tabResources.SuspendLayout();
			this.tabCitations.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRefs)).BeginInit();
			this.tabFacts.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridFacts)).BeginInit();
			this.pnlButton.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.resourcesDataView_)).BeginInit();
			// 
			// tern1
			// 
			this.tern1.BorderMargin = true;
			this.tern1.Command = 0;
			this.tern1.Data = "";
			this.tern1.DictPath = "";
			this.tern1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tern1.DoClassCleanup = false;
			this.tern1.FittedView = false;
			this.tern1.HorzScrollBar = true;
			this.tern1.HtmlAddOnKey = "";
			this.tern1.InServer = false;
			this.tern1.InWebPage = false;
			this.tern1.Location = new System.Drawing.Point(0, 0);
			this.tern1.Name = "tern1";
			this.tern1.PageMode = true;
			this.tern1.PrintViewMode = true;
			this.tern1.ReadOnlyMode = false;
			this.tern1.RTFOutput = true;
			this.tern1.ShowRuler = true;
			this.tern1.ShowStatusBar = true;
			this.tern1.ShowToolBar = false;
			this.tern1.Size = new System.Drawing.Size(728, 343);
			this.tern1.SpellTimeKey = "";
			this.tern1.TabIndex = 8;
			this.tern1.TernKey = "ZLE64-KVENM-U873R";
			this.tern1.Text = "tern1";
			this.tern1.UseWindow = true;
			this.tern1.VertScrollBar = true;
			this.tern1.WordWrap = true;
			this.popupMenusManager1.SetXPContextMenu(this.tern1, this.popupMenu2);
			this.tern1.Hypertext += new SubSystems.TE.Tern.EventHypertext(this.tern1_Hypertext);
			this.tern1.Action += new SubSystems.TE.Tern.EventAction(this.OnTernAction);
			
			// 
			// mainFrameBarManager1
			// 
			this.mainFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("mainFrameBarManager1.BarPositionInfo")));
			this.mainFrameBarManager1.Bars.Add(this.bar1);
			this.mainFrameBarManager1.Bars.Add(this.bar2);
			this.mainFrameBarManager1.Bars.Add(this.bar3);
			this.mainFrameBarManager1.Categories.Add("Insert");
			this.mainFrameBarManager1.Categories.Add("File");
			this.mainFrameBarManager1.Categories.Add("Edit");
			this.mainFrameBarManager1.Categories.Add("View");
			this.mainFrameBarManager1.Categories.Add("Format");
			this.mainFrameBarManager1.Categories.Add("Tools");
			this.mainFrameBarManager1.Categories.Add("Table");
			this.mainFrameBarManager1.Categories.Add("Help");
			this.mainFrameBarManager1.CurrentBaseFormType = "System.Windows.Forms.Form";
			this.mainFrameBarManager1.Form = this;
			this.mainFrameBarManager1.ImageList = null;
			this.mainFrameBarManager1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																							this.brItmUndo,
																																							this.brItmRedo,
																																							this.brItmCut,
																																							this.brItmCopy,
																																							this.brItmSave,
																																							this.brItmPaste,
																																							this.brItmSelectAll,
																																							this.brItmFind,
																																							this.parentBarItem6,
																																							this.brItmReplace,
																																							this.prntBrItmFile,
																																							this.prntBrItmEdit,
																																							this.prntBrItmCtxMenu,
																																							this.btnAddUpdAssignmt,
																																							this.btnEditHdrAndFooter,
																																							this.brItmSaveAs,
																																							this.brItmFormatChar,
																																							this.parentParagraphItem,
																																							this.brItmLeftJst,
																																							this.brItmRightJst,
																																							this.brItmCenter,
																																							this.brItmLeftIndent,
																																							this.brItmRightIndent,
																																							this.brItmHngIndent,
																																							this.brItmKeepTogether,
																																							this.brItmKeepNext,
																																							this.brItmWindowCntrl,
																																							this.brItmPageBrkBefore,
																																							this.brItmBorder,
																																							this.brItmParaSpace,
																																							this.brItmBgColor,
																																							this.brItmPageSetup,
																																							this.brItmPrintPrw,
																																							this.brItmFormatTab,
																																							this.brItmPrint,
																																							this.brItmExit,
																																							this.brItmFormatTxtClr,
																																							this.brItmNewWPDoc,
																																							this.brItmOpenWPDoc,
																																							this.brItmInsertCit,
																																							this.brItmFormatTxtBgClr,
																																							this.parentBarItem5,
																																							this.brItmFormatBultsNosIncLvl,
																																							this.brItmFormatBultsNosDecLvl,
																																							this.brItmFormatBultsNos123,
																																							this.brItmFormatBultsNosBullets,
																																							this.parentBarItem1,
																																							this.comboBoxBarItem1,
																																							this.cmbBrItmFont,
																																							this.cmbBrItmFontSize,
																																							this.brItmFormatBold,
																																							this.brItmFormatItalic,
																																							this.brItmFormatUnderline,
																																							this.brItmAllignLeft,
																																							this.brItmAllignCenter,
																																							this.brItmAllignRight,
																																							this.brItmInsertPageNo,
																																							this.brItmInsertPageCount,
																																							this.brItmInsertDateTime,
																																							this.brItmInsertFile,
																																							this.brItmAllignJustify,
																																							this.brItmInsertImage,
																																							this.brItmInsertHypLink,
																																							this.brItmInsertTxtBx,
																																							this.brItmInsertBkgrdImage,
																																							this.brItmInsertPgBrk,
																																							this.brItmViewNormal,
																																							this.brItmViewPageLayout,
																																							this.brItemViewHdrsAndFooters,
																																							this.parentBarItem4,
																																							this.parentBarItem7,
																																							this.brItmTableCellBorderWidth,
																																							this.brItmTableCellBorderColor,
																																							this.brItmTableCellShading,
																																							this.prntBrItmHelp,
																																							this.brItmHelp,
																																							this.brItmAbout,
																																							this.brItmTableInsert,
																																							this.brItmTableInsrtCol,
																																							this.brItmTableInsrtRow,
																																							this.cmbBrItmZoom,
																																							this.parentBarItem12,
																																							this.brItmVwZoom25,
																																							this.brItmVwZoom50,
																																							this.brItmVwZoom75,
																																							this.brItmVwZoom100,
																																							this.brItmVwZoom150,
																																							this.brItmVwZoom200,
																																							this.brItmVwZoom300,
																																							this.brItmVwRefresh,
																																							this.brItmVwBuildBiBlio,
																																							this.brItmVwShowAssociation,
																																							this.parentToolsBrItem,
																																							this.brItmToolsSpellCheck,
																																							this.brItmTableDeleteCells,
																																							this.brItmTableCellColor,
																																							this.brItmTableRowTxtFlow,
																																							this.brItmTableRowHeight,
																																							this.brItmTableCellWidth,
																																							this.brItmTableSplitCells,
																																							this.britemMergeCells,
																																							this.brItmTableGridlines,
																																							this.brItmTableSelCurCol,
																																							this.brItmInsertFact,
																																							this.brItmFormatCitStyles});
			this.mainFrameBarManager1.LargeImageList = this.imageList1;
			this.mainFrameBarManager1.ResetCustomization = false;
			this.mainFrameBarManager1.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
			// 
			// bar1
			// 
			this.bar1.BarName = "MainMenu";
			this.bar1.BarStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)((((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomizing | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.DrawDragBorder) | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible) | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.IsMainMenu)));
			this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																											this.prntBrItmFile,
																																											this.prntBrItmEdit,
																																											this.parentBarItem4,
																																											this.parentBarItem1,
																																											this.parentBarItem6,
																																											this.parentToolsBrItem,
																																											this.parentBarItem7,
																																											this.prntBrItmHelp});
			this.bar1.Manager = this.mainFrameBarManager1;
			// 
			// prntBrItmFile
			// 
			this.prntBrItmFile.CategoryIndex = 1;
			this.prntBrItmFile.ID = "File";
			this.prntBrItmFile.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																															 this.brItmNewWPDoc,
																																															 this.brItmOpenWPDoc,
																																															 this.brItmSave,
																																															 this.brItmSaveAs,
																																															 this.brItmPageSetup,
																																															 this.brItmPrintPrw,
																																															 this.brItmPrint,
																																															 this.brItmExit});
			this.prntBrItmFile.MergeOrder = 1;
			this.prntBrItmFile.SeparatorIndices.AddRange(new int[] {
																															 2,
																															 4,
																															 7});
			this.prntBrItmFile.Text = "&File";
			// 
			// brItmNewWPDoc
			// 
			this.brItmNewWPDoc.CategoryIndex = 1;
			this.brItmNewWPDoc.ID = "New";
			this.brItmNewWPDoc.ImageIndex = 34;
			this.brItmNewWPDoc.ImageList = this.imageList1;
			this.brItmNewWPDoc.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.brItmNewWPDoc.Text = "&New...";
			this.brItmNewWPDoc.Click += new System.EventHandler(this.OnBrItmNewWPDocClick);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			// 
			// brItmOpenWPDoc
			// 
			this.brItmOpenWPDoc.CategoryIndex = 1;
			this.brItmOpenWPDoc.ID = "Open";
			this.brItmOpenWPDoc.ImageIndex = 33;
			this.brItmOpenWPDoc.ImageList = this.imageList1;
			this.brItmOpenWPDoc.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.brItmOpenWPDoc.Text = "&Open...";
			this.brItmOpenWPDoc.Click += new System.EventHandler(this.OnBrItmOpenWPDocClick);
			// 
			// brItmSave
			// 
			this.brItmSave.CategoryIndex = 1;
			this.brItmSave.ID = "Save..";
			this.brItmSave.ImageIndex = 4;
			this.brItmSave.ImageList = this.imageList1;
			this.brItmSave.MergeOrder = 3;
			this.brItmSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.brItmSave.Text = "&Save";
			this.brItmSave.Click += new System.EventHandler(this.OnBrItmSaveClick);
			// 
			// brItmSaveAs
			// 
			this.brItmSaveAs.CategoryIndex = 1;
			this.brItmSaveAs.ID = "Save As...";
			this.brItmSaveAs.MergeOrder = 4;
			this.brItmSaveAs.Text = "Save &As...";
			this.brItmSaveAs.Click += new System.EventHandler(this.OnBrItmSaveAsClick);
			// 
			// brItmPageSetup
			// 
			this.brItmPageSetup.CategoryIndex = 1;
			this.brItmPageSetup.ID = "Page Setup..";
			this.brItmPageSetup.MergeOrder = 6;
			this.brItmPageSetup.Text = "Page Set&up...";
			this.brItmPageSetup.Click += new System.EventHandler(this.OnBrItmPageSetupClick);
			// 
			// brItmPrintPrw
			// 
			this.brItmPrintPrw.CategoryIndex = 1;
			this.brItmPrintPrw.ID = "Print Preview";
			this.brItmPrintPrw.ImageIndex = 6;
			this.brItmPrintPrw.ImageList = this.imageList1;
			this.brItmPrintPrw.MergeOrder = 8;
			this.brItmPrintPrw.Text = "Print Pre&view";
			this.brItmPrintPrw.Click += new System.EventHandler(this.OnBrItmPrintPrwClick);
			// 
			// brItmPrint
			// 
			this.brItmPrint.CategoryIndex = 1;
			this.brItmPrint.ID = "Print..";
			this.brItmPrint.ImageIndex = 5;
			this.brItmPrint.ImageList = this.imageList1;
			this.brItmPrint.MergeOrder = 10;
			this.brItmPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.brItmPrint.Text = "&Print...";
			this.brItmPrint.Click += new System.EventHandler(this.OnBrItmPrintClick);
			// 
			// brItmExit
			// 
			this.brItmExit.CategoryIndex = 1;
			this.brItmExit.ID = "E&xit";
			this.brItmExit.Text = "E&xit";
			this.brItmExit.Click += new System.EventHandler(this.OnBrItmExitClick);
			// 
			// prntBrItmEdit
			// 
			this.prntBrItmEdit.CategoryIndex = 2;
			this.prntBrItmEdit.ID = "Edit";
			this.prntBrItmEdit.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																															 this.brItmUndo,
																																															 this.brItmRedo,
																																															 this.brItmCut,
																																															 this.brItmCopy,
																																															 this.brItmPaste,
																																															 this.brItmSelectAll,
																																															 this.brItmFind,
																																															 this.brItmReplace,
																																															 this.btnAddUpdAssignmt,
																																															 this.btnEditHdrAndFooter});
			this.prntBrItmEdit.MergeOrder = 2;
			this.prntBrItmEdit.SeparatorIndices.AddRange(new int[] {
																															 2,
																															 5,
																															 6,
																															 8});
			this.prntBrItmEdit.Text = "&Edit";
			// 
			// brItmUndo
			// 
			this.brItmUndo.CategoryIndex = 2;
			this.brItmUndo.ID = "Undo";
			this.brItmUndo.ImageIndex = 9;
			this.brItmUndo.ImageList = this.imageList1;
			this.brItmUndo.MergeOrder = 11;
			this.brItmUndo.MergeType = System.Windows.Forms.MenuMerge.Replace;
			this.brItmUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.brItmUndo.Text = "&Undo";
			this.brItmUndo.Click += new System.EventHandler(this.OnBrItmUndoClick);
			// 
			// brItmRedo
			// 
			this.brItmRedo.CategoryIndex = 2;
			this.brItmRedo.ID = "Redo";
			this.brItmRedo.ImageIndex = 8;
			this.brItmRedo.ImageList = this.imageList1;
			this.brItmRedo.MergeOrder = 11;
			this.brItmRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			this.brItmRedo.Text = "&Redo";
			this.brItmRedo.Click += new System.EventHandler(this.OnBrItmRedoClick);
			// 
			// brItmCut
			// 
			this.brItmCut.CategoryIndex = 2;
			this.brItmCut.ID = "Cut";
			this.brItmCut.ImageIndex = 2;
			this.brItmCut.ImageList = this.imageList1;
			this.brItmCut.MergeOrder = 11;
			this.brItmCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.brItmCut.Text = "Cu&t";
			this.brItmCut.Click += new System.EventHandler(this.OnBrItmCutClick);
			// 
			// brItmCopy
			// 
			this.brItmCopy.CategoryIndex = 2;
			this.brItmCopy.ID = "Copy";
			this.brItmCopy.ImageIndex = 1;
			this.brItmCopy.ImageList = this.imageList1;
			this.brItmCopy.MergeOrder = 11;
			this.brItmCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.brItmCopy.Text = "&Copy";
			this.brItmCopy.Click += new System.EventHandler(this.OnBrItmCopyClick);
			// 
			// brItmPaste
			// 
			this.brItmPaste.CategoryIndex = 2;
			this.brItmPaste.ID = "Paste";
			this.brItmPaste.ImageIndex = 3;
			this.brItmPaste.ImageList = this.imageList1;
			this.brItmPaste.MergeOrder = 11;
			this.brItmPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.brItmPaste.Text = "&Paste";
			this.brItmPaste.Click += new System.EventHandler(this.OnBrItmPasteClick);
			// 
			// brItmSelectAll
			// 
			this.brItmSelectAll.CategoryIndex = 2;
			this.brItmSelectAll.ID = "Select All";
			this.brItmSelectAll.MergeOrder = 16;
			this.brItmSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.brItmSelectAll.Text = "Select A&ll";
			this.brItmSelectAll.Click += new System.EventHandler(this.OnBrItmSelectAllClick);
			// 
			// brItmFind
			// 
			this.brItmFind.CategoryIndex = 2;
			this.brItmFind.ID = "Find";
			this.brItmFind.ImageIndex = 7;
			this.brItmFind.ImageList = this.imageList1;
			this.brItmFind.MergeOrder = 18;
			this.brItmFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.brItmFind.Text = "&Find";
			this.brItmFind.Click += new System.EventHandler(this.OnBrItmFindClick);
			// 
			// brItmReplace
			// 
			this.brItmReplace.CategoryIndex = 2;
			this.brItmReplace.ID = "Replace";
			this.brItmReplace.MergeOrder = 19;
			this.brItmReplace.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
			this.brItmReplace.Text = "R&eplace";
			this.brItmReplace.Click += new System.EventHandler(this.OnBrItmReplaceClick);
			// 
			// brItmInsertCit
			// 
			this.brItmInsertCit.CategoryIndex = 0;
			this.brItmInsertCit.ID = "Insert Reference";
			this.brItmInsertCit.ImageIndex = 7;
			this.brItmInsertCit.ImageList = this.imgListNewIcons;
			this.brItmInsertCit.MergeOrder = 25;
			this.brItmInsertCit.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenus;
			this.brItmInsertCit.Text = "Insert Refere&nce...";
			this.brItmInsertCit.Click += new System.EventHandler(this.OnBrItmInsertCitClick);
			// 
			// brItmInsertFact
			// 
			this.brItmInsertFact.CategoryIndex = 0;
			this.brItmInsertFact.ID = "Insert Fact";
			this.brItmInsertFact.ImageIndex = 8;
			this.brItmInsertFact.ImageList = this.imgListNewIcons;
			this.brItmInsertFact.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenus;
			this.brItmInsertFact.Text = "Insert F&act...";
			this.brItmInsertFact.Click += new System.EventHandler(this.OnBrItmInsertFactClick);
			// 
			// btnAddUpdAssignmt
			// 
			this.btnAddUpdAssignmt.CategoryIndex = 2;
			this.btnAddUpdAssignmt.ID = "Add/Update Assignment Association...";
			this.btnAddUpdAssignmt.MergeOrder = 309;
			this.btnAddUpdAssignmt.Text = "Add/&Update Assignment Association...";
			this.btnAddUpdAssignmt.Click += new System.EventHandler(this.OnBtnAddUpdAssignmtClick);
			// 
			// btnEditHdrAndFooter
			// 
			this.btnEditHdrAndFooter.CategoryIndex = 2;
			this.btnEditHdrAndFooter.ID = "Header and Foorter...";
			this.btnEditHdrAndFooter.MergeOrder = 309;
			this.btnEditHdrAndFooter.Text = "Header and Footer";
			this.btnEditHdrAndFooter.Click += new System.EventHandler(this.OnBtnEditHdrAndFooterClick);
			// 
			// parentBarItem4
			// 
			this.parentBarItem4.CategoryIndex = 3;
			this.parentBarItem4.ID = "View";
			this.parentBarItem4.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																																this.brItmViewNormal,
																																																this.brItmViewPageLayout,
																																																this.brItemViewHdrsAndFooters,
																																																this.parentBarItem12,
																																																this.brItmVwShowAssociation,
																																																this.brItmVwRefresh,
																																																this.brItmVwBuildBiBlio});
			this.parentBarItem4.MergeOrder = 5;
			this.parentBarItem4.SeparatorIndices.AddRange(new int[] {
																																2,
																																4,
																																6});
			this.parentBarItem4.Text = "&View";
			// 
			// brItmViewNormal
			// 
			this.brItmViewNormal.CategoryIndex = 3;
			this.brItmViewNormal.ID = "Normal";
			this.brItmViewNormal.Text = "&Normal";
			this.brItmViewNormal.Click += new System.EventHandler(this.OnBrItmViewNormalClick);
			// 
			// brItmViewPageLayout
			// 
			this.brItmViewPageLayout.CategoryIndex = 3;
			this.brItmViewPageLayout.Checked = true;
			this.brItmViewPageLayout.ID = "Page Layout";
			this.brItmViewPageLayout.Text = "&Page Layout";
			this.brItmViewPageLayout.Click += new System.EventHandler(this.OnBrItmViewPageLayoutClick);
			// 
			// brItemViewHdrsAndFooters
			// 
			this.brItemViewHdrsAndFooters.CategoryIndex = 3;
			this.brItemViewHdrsAndFooters.ID = "Headers & Footers";
			this.brItemViewHdrsAndFooters.Text = "&Headers and Footers";
			this.brItemViewHdrsAndFooters.Click += new System.EventHandler(this.OnBrItemViewHdrsAndFootersClick);
			// 
			// parentBarItem12
			// 
			this.parentBarItem12.CategoryIndex = 3;
			this.parentBarItem12.ID = "Zoom_1";
			this.parentBarItem12.ImageIndex = 19;
			this.parentBarItem12.ImageList = this.imageList1;
			this.parentBarItem12.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																																 this.brItmVwZoom25,
																																																 this.brItmVwZoom50,
																																																 this.brItmVwZoom75,
																																																 this.brItmVwZoom100,
																																																 this.brItmVwZoom150,
																																																 this.brItmVwZoom200,
																																																 this.brItmVwZoom300});
			this.parentBarItem12.Text = "&Zoom";
			// 
			// brItmVwZoom25
			// 
			this.brItmVwZoom25.CategoryIndex = 3;
			this.brItmVwZoom25.ID = "25%";
			this.brItmVwZoom25.Text = "25%";
			this.brItmVwZoom25.Click += new System.EventHandler(this.OnBrItmVwZoom25Click);
			// 
			// brItmVwZoom50
			// 
			this.brItmVwZoom50.CategoryIndex = 3;
			this.brItmVwZoom50.ID = "50%";
			this.brItmVwZoom50.Text = "50%";
			this.brItmVwZoom50.Click += new System.EventHandler(this.OnBrItmVwZoom50Click);
			// 
			// brItmVwZoom75
			// 
			this.brItmVwZoom75.CategoryIndex = 3;
			this.brItmVwZoom75.Checked = true;
			this.brItmVwZoom75.ID = "75%";
			this.brItmVwZoom75.Text = "75%";
			this.brItmVwZoom75.Click += new System.EventHandler(this.OnBrItmVwZoom75Click);
			// 
			// brItmVwZoom100
			// 
			this.brItmVwZoom100.CategoryIndex = 3;
			this.brItmVwZoom100.ID = "100%";
			this.brItmVwZoom100.Text = "100%";
			this.brItmVwZoom100.Click += new System.EventHandler(this.OnBrItmVwZoom100Click);
			// 
			// brItmVwZoom150
			// 
			this.brItmVwZoom150.CategoryIndex = 3;
			this.brItmVwZoom150.ID = "150%";
			this.brItmVwZoom150.Text = "150%";
			this.brItmVwZoom150.Click += new System.EventHandler(this.OnBrItmVwZoom150Click);
			// 
			// brItmVwZoom200
			// 
			this.brItmVwZoom200.CategoryIndex = 3;
			this.brItmVwZoom200.ID = "200%";
			this.brItmVwZoom200.Text = "200%";
			this.brItmVwZoom200.Click += new System.EventHandler(this.OnBrItmVwZoom200Click);
			// 
			// brItmVwZoom300
			// 
			this.brItmVwZoom300.CategoryIndex = 3;
			this.brItmVwZoom300.ID = "300%";
			this.brItmVwZoom300.Text = "300%";
			this.brItmVwZoom300.Click += new System.EventHandler(this.OnBrItmVwZoom300Click);
			// 
			// brItmVwRefresh
			// 
			this.brItmVwRefresh.CategoryIndex = 3;
			this.brItmVwRefresh.Enabled = false;
			this.brItmVwRefresh.ID = "Refresh";
			this.brItmVwRefresh.ImageIndex = 3;
			this.brItmVwRefresh.ImageList = this.imgListNewIcons;
			this.brItmVwRefresh.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenus;
			this.brItmVwRefresh.Text = "&Refresh Resource Pane";
			this.brItmVwRefresh.Click += new System.EventHandler(this.OnBrItmVwRefreshClick);
			// 
			// brItmVwShowAssociation
			// 
			this.brItmVwShowAssociation.CategoryIndex = 3;
			this.brItmVwShowAssociation.Enabled = false;
			this.brItmVwShowAssociation.ID = "Show Resource Pane";
			this.brItmVwShowAssociation.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenus;
			this.brItmVwShowAssociation.Text = "Show Resource Pane";
			this.brItmVwShowAssociation.Click += new System.EventHandler(this.OnBrItmVwShowAssociationClick);
			// 
			// brItmVwBuildBiBlio
			// 
			this.brItmVwBuildBiBlio.CategoryIndex = 3;
			this.brItmVwBuildBiBlio.Enabled = false;
			this.brItmVwBuildBiBlio.ID = "Build Bibliography";
			this.brItmVwBuildBiBlio.ImageIndex = 1;
			this.brItmVwBuildBiBlio.ImageList = this.imgListNewIcons;
			this.brItmVwBuildBiBlio.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.TextOnlyInMenus;
			this.brItmVwBuildBiBlio.Text = "Build &Bibliography";
			this.brItmVwBuildBiBlio.Click += new System.EventHandler(this.OnBrItmVwBuildBiBlioClick);
			// 
			// parentBarItem1
			// 
			this.parentBarItem1.CategoryIndex = 0;
			this.parentBarItem1.ID = "Citation";
			this.parentBarItem1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																															 this.brItmInsertPgBrk,
																																															 this.brItmInsertPageNo,
																																															 this.brItmInsertPageCount,
																																															 this.brItmInsertDateTime,
																																															 this.brItmInsertCit,
																																															 this.brItmInsertFact,
																																															 this.brItmInsertFile,
																																															 this.brItmInsertHypLink,
																																															 this.brItmInsertImage,
																																															 this.brItmInsertTxtBx,
																																															 this.brItmInsertBkgrdImage});
			this.parentBarItem1.MergeOrder = 3;
			this.parentBarItem1.SeparatorIndices.AddRange(new int[] {
																															 4,
																															 5,
																															 6});
			this.parentBarItem1.Text = "&Insert";
			// 
			// brItmInsertPgBrk
			// 
			this.brItmInsertPgBrk.CategoryIndex = 0;
			this.brItmInsertPgBrk.ID = "Page Break";
			this.brItmInsertPgBrk.Text = "&Break";
			this.brItmInsertPgBrk.Click += new System.EventHandler(this.OnBrItmInsertPgBrkClick);
			// 
			// brItmInsertPageNo
			// 
			this.brItmInsertPageNo.CategoryIndex = 0;
			this.brItmInsertPageNo.ID = "Page Number";
			this.brItmInsertPageNo.ImageIndex = 4;
			this.brItmInsertPageNo.ImageList = this.imgListNewIcons;
			this.brItmInsertPageNo.Text = "Page &Number";
			this.brItmInsertPageNo.Click += new System.EventHandler(this.OnBrItmInsertPageNoClick);
			// 
			// brItmInsertPageCount
			// 
			this.brItmInsertPageCount.CategoryIndex = 0;
			this.brItmInsertPageCount.ID = "Page Count";
			this.brItmInsertPageCount.ImageIndex = 5;
			this.brItmInsertPageCount.ImageList = this.imgListNewIcons;
			this.brItmInsertPageCount.Text = "Page &Count";
			this.brItmInsertPageCount.Click += new System.EventHandler(this.OnBrItmInsertPageCountClick);
			// 
			// brItmInsertDateTime
			// 
			this.brItmInsertDateTime.CategoryIndex = 0;
			this.brItmInsertDateTime.ID = "Date Time";
			this.brItmInsertDateTime.ImageIndex = 6;
			this.brItmInsertDateTime.ImageList = this.imgListNewIcons;
			this.brItmInsertDateTime.Text = "&DateTime...";
			this.brItmInsertDateTime.Click += new System.EventHandler(this.OnBrItmInsertDateTimeClick);
			// 
			// brItmInsertFile
			// 
			this.brItmInsertFile.CategoryIndex = 0;
			this.brItmInsertFile.ID = "Insert File";
			this.brItmInsertFile.Text = "Insert &File...";
			this.brItmInsertFile.Click += new System.EventHandler(this.OnBrItmInsertFileClick);
			// 
			// brItmInsertImage
			// 
			this.brItmInsertImage.CategoryIndex = 0;
			this.brItmInsertImage.ID = "Image..";
			this.brItmInsertImage.Text = "I&mage...";
			this.brItmInsertImage.Click += new System.EventHandler(this.OnBrItmInsertImageClick);
			// 
			// brItmInsertHypLink
			// 
			this.brItmInsertHypLink.CategoryIndex = 0;
			this.brItmInsertHypLink.ID = "Hyperlink";
			this.brItmInsertHypLink.ImageIndex = 11;
			this.brItmInsertHypLink.ImageList = this.imageList1;
			this.brItmInsertHypLink.Shortcut = System.Windows.Forms.Shortcut.CtrlK;
			this.brItmInsertHypLink.Text = "Hyperl&ink...";
			this.brItmInsertHypLink.Click += new System.EventHandler(this.OnBrItmInsertHypLinkClick);
			// 
			// brItmInsertTxtBx
			// 
			this.brItmInsertTxtBx.CategoryIndex = 0;
			this.brItmInsertTxtBx.ID = "TextBox";
			this.brItmInsertTxtBx.Text = "&TextBox...";
			this.brItmInsertTxtBx.Click += new System.EventHandler(this.OnBrItmInsertTxtBxClick);
			// 
			// brItmInsertBkgrdImage
			// 
			this.brItmInsertBkgrdImage.CategoryIndex = 0;
			this.brItmInsertBkgrdImage.ID = "Background Image...";
			this.brItmInsertBkgrdImage.Text = "Background Image...";
			this.brItmInsertBkgrdImage.Click += new System.EventHandler(this.OnBrItmInsertBkgrdImageClick);
			// 
			// parentBarItem6
			// 
			this.parentBarItem6.CategoryIndex = 4;
			this.parentBarItem6.ID = "Format";
			this.parentBarItem6.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																															 this.brItmFormatChar,
																																															 this.parentParagraphItem,
																																															 this.parentBarItem5,
																																															 this.brItmFormatTab,
																																															 this.brItmFormatTxtClr,
																																															 this.brItmFormatTxtBgClr,
																																															 this.brItmFormatCitStyles});
			this.parentBarItem6.MergeOrder = 6;
			this.parentBarItem6.SeparatorIndices.AddRange(new int[] {
																																3,
																																6});
			this.parentBarItem6.Text = "F&ormat";
			// 
			// brItmFormatChar
			// 
			this.brItmFormatChar.CategoryIndex = 4;
			this.brItmFormatChar.ID = "Character";
			this.brItmFormatChar.ImageIndex = 9;
			this.brItmFormatChar.ImageList = this.imgListNewIcons;
			this.brItmFormatChar.Text = "&Font...";
			this.brItmFormatChar.Click += new System.EventHandler(this.OnBrItmFormatCharClick);
			// 
			// parentParagraphItem
			// 
			this.parentParagraphItem.CategoryIndex = 4;
			this.parentParagraphItem.ID = "Paragraph";
			this.parentParagraphItem.ImageIndex = 10;
			this.parentParagraphItem.ImageList = this.imgListNewIcons;
			this.parentParagraphItem.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																																		this.brItmLeftJst,
																																																		this.brItmCenter,
																																																		this.brItmRightJst,
																																																		this.brItmLeftIndent,
																																																		this.brItmRightIndent,
																																																		this.brItmHngIndent,
																																																		this.brItmKeepTogether,
																																																		this.brItmKeepNext,
																																																		this.brItmWindowCntrl,
																																																		this.brItmPageBrkBefore,
																																																		this.brItmBorder,
																																																		this.brItmParaSpace,
																																																		this.brItmBgColor});
			this.parentParagraphItem.SeparatorIndices.AddRange(new int[] {
																																		 3,
																																		 6,
																																		 10,
																																		 13});
			this.parentParagraphItem.Text = "Paragraph";
			// 
			// brItmLeftJst
			// 
			this.brItmLeftJst.CategoryIndex = 4;
			this.brItmLeftJst.ID = "Left Justify";
			this.brItmLeftJst.Text = "Left Justify";
			this.brItmLeftJst.Click += new System.EventHandler(this.brItmLeftJst_Click);
			// 
			// brItmCenter
			// 
			this.brItmCenter.CategoryIndex = 4;
			this.brItmCenter.ID = "Center Justify";
			this.brItmCenter.Text = "Center";
			this.brItmCenter.Click += new System.EventHandler(this.brItmCenter_Click);
			// 
			// brItmRightJst
			// 
			this.brItmRightJst.CategoryIndex = 4;
			this.brItmRightJst.ID = "Right Justify";
			this.brItmRightJst.Text = "Right Justify";
			this.brItmRightJst.Click += new System.EventHandler(this.brItmRightJst_Click);
			// 
			// brItmLeftIndent
			// 
			this.brItmLeftIndent.CategoryIndex = 4;
			this.brItmLeftIndent.ID = "Indent Left";
			this.brItmLeftIndent.Text = "Indent Left";
			this.brItmLeftIndent.Click += new System.EventHandler(this.brItmLeftIndent_Click);
			// 
			// brItmRightIndent
			// 
			this.brItmRightIndent.CategoryIndex = 4;
			this.brItmRightIndent.ID = "Indent Right";
			this.brItmRightIndent.Text = "Indent Right";
			this.brItmRightIndent.Click += new System.EventHandler(this.brItmRightIndent_Click);
			// 
			// brItmHngIndent
			// 
			this.brItmHngIndent.CategoryIndex = 4;
			this.brItmHngIndent.ID = "Hanging Indent";
			this.brItmHngIndent.Text = "Hanging Indent";
			this.brItmHngIndent.Click += new System.EventHandler(this.brItmHngIndent_Click);
			// 
			// brItmKeepTogether
			// 
			this.brItmKeepTogether.CategoryIndex = 4;
			this.brItmKeepTogether.ID = "Keep Together";
			this.brItmKeepTogether.Text = "Keep Together";
			this.brItmKeepTogether.Click += new System.EventHandler(this.brItmKeepTogether_Click);
			// 
			// brItmKeepNext
			// 
			this.brItmKeepNext.CategoryIndex = 4;
			this.brItmKeepNext.ID = "Keep with Next";
			this.brItmKeepNext.Text = "Keep with Next";
			this.brItmKeepNext.Click += new System.EventHandler(this.brItmKeepNext_Click);
			// 
			// brItmWindowCntrl
			// 
			this.brItmWindowCntrl.CategoryIndex = 4;
			this.brItmWindowCntrl.ID = "Window/Orphan Control";
			this.brItmWindowCntrl.Text = "Window/Orphan Control";
			this.brItmWindowCntrl.Click += new System.EventHandler(this.brItmWindowCntrl_Click);
			// 
			// brItmPageBrkBefore
			// 
			this.brItmPageBrkBefore.CategoryIndex = 4;
			this.brItmPageBrkBefore.ID = "Page Break Before";
			this.brItmPageBrkBefore.Text = "Page Break Before";
			this.brItmPageBrkBefore.Click += new System.EventHandler(this.brItmPageBrkBefore_Click);
			// 
			// brItmBorder
			// 
			this.brItmBorder.CategoryIndex = 4;
			this.brItmBorder.ID = "Border and Shading...";
			this.brItmBorder.Text = "Border and Shading...";
			this.brItmBorder.Click += new System.EventHandler(this.brItmBorder_Click);
			// 
			// brItmParaSpace
			// 
			this.brItmParaSpace.CategoryIndex = 4;
			this.brItmParaSpace.ID = "Paragraph Spacing...";
			this.brItmParaSpace.Text = "Paragraph Spacing...";
			this.brItmParaSpace.Click += new System.EventHandler(this.brItmParaSpace_Click);
			// 
			// brItmBgColor
			// 
			this.brItmBgColor.CategoryIndex = 4;
			this.brItmBgColor.ID = "Background Color";
			this.brItmBgColor.Text = "Background Color...";
			this.brItmBgColor.Click += new System.EventHandler(this.brItmBgColor_Click);
			// 
			// brItmFormatTab
			// 
			this.brItmFormatTab.CategoryIndex = 4;
			this.brItmFormatTab.ID = "Tabs..";
			this.brItmFormatTab.MergeOrder = 2;
			this.brItmFormatTab.Text = "&Tabs...";
			this.brItmFormatTab.Click += new System.EventHandler(this.OnBrItmFormatTabClick);
			// 
			// parentBarItem5
			// 
			this.parentBarItem5.CategoryIndex = 4;
			this.parentBarItem5.ID = "Bullets and Numbering";
			this.parentBarItem5.ImageIndex = 18;
			this.parentBarItem5.ImageList = this.imageList1;
			this.parentBarItem5.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																																 this.brItmFormatBultsNosIncLvl,
																																																 this.brItmFormatBultsNosDecLvl,
																																																 this.brItmFormatBultsNos123,
																																																 this.brItmFormatBultsNosBullets});
			this.parentBarItem5.SeparatorIndices.AddRange(new int[] {
																																2});
			this.parentBarItem5.Text = "Bullets and &Numbering";
			// 
			// brItmFormatBultsNosIncLvl
			// 
			this.brItmFormatBultsNosIncLvl.CategoryIndex = 4;
			this.brItmFormatBultsNosIncLvl.ID = "Increase Level";
			this.brItmFormatBultsNosIncLvl.Text = "&Increase Level";
			this.brItmFormatBultsNosIncLvl.Click += new System.EventHandler(this.OnBrItmFormatBultsNosIncLvlClick);
			// 
			// brItmFormatBultsNosDecLvl
			// 
			this.brItmFormatBultsNosDecLvl.CategoryIndex = 4;
			this.brItmFormatBultsNosDecLvl.ID = "Decrease Level";
			this.brItmFormatBultsNosDecLvl.Text = "&Decrease Level";
			this.brItmFormatBultsNosDecLvl.Click += new System.EventHandler(this.OnBrItmFormatBultsNosDecLvlClick);
			// 
			// brItmFormatBultsNos123
			// 
			this.brItmFormatBultsNos123.CategoryIndex = 4;
			this.brItmFormatBultsNos123.ID = "1, 2, 3";
			this.brItmFormatBultsNos123.ImageIndex = 13;
			this.brItmFormatBultsNos123.ImageList = this.imageList1;
			this.brItmFormatBultsNos123.Text = "1, 2, 3";
			this.brItmFormatBultsNos123.Click += new System.EventHandler(this.OnBrItmFormatBultsNos123Click);
			// 
			// brItmFormatBultsNosBullets
			// 
			this.brItmFormatBultsNosBullets.CategoryIndex = 4;
			this.brItmFormatBultsNosBullets.ID = "&Bullets";
			this.brItmFormatBultsNosBullets.ImageIndex = 18;
			this.brItmFormatBultsNosBullets.ImageList = this.imageList1;
			this.brItmFormatBultsNosBullets.Text = "Bullets";
			this.brItmFormatBultsNosBullets.Click += new System.EventHandler(this.OnBrItmFormatBultsNosBulletsClick);
			// 
			// brItmFormatCitStyles
			// 
			this.brItmFormatCitStyles.CategoryIndex = 4;
			this.brItmFormatCitStyles.ID = "Reference Styles..";
			this.brItmFormatCitStyles.Text = "Reference St&yles...";
			this.brItmFormatCitStyles.Click += new System.EventHandler(this.OnBrItmFormatCitStylesClick);
			// 
			// brItmFormatTxtClr
			// 
			this.brItmFormatTxtClr.CategoryIndex = 4;
			this.brItmFormatTxtClr.ID = "Text Color..";
			this.brItmFormatTxtClr.ImageIndex = 26;
			this.brItmFormatTxtClr.ImageList = this.imageList1;
			this.brItmFormatTxtClr.MergeOrder = 10;
			this.brItmFormatTxtClr.Text = "Text &Color...";
			this.brItmFormatTxtClr.Tooltip = "Font Color";
			this.brItmFormatTxtClr.Click += new System.EventHandler(this.OnBrItmFormatTxtClrClick);
			// 
			// brItmFormatTxtBgClr
			// 
			this.brItmFormatTxtBgClr.CategoryIndex = 4;
			this.brItmFormatTxtBgClr.ID = "Text Background Color..";
			this.brItmFormatTxtBgClr.ImageIndex = 27;
			this.brItmFormatTxtBgClr.ImageList = this.imageList1;
			this.brItmFormatTxtBgClr.MergeOrder = 11;
			this.brItmFormatTxtBgClr.Text = "Text Bac&kground Color...";
			this.brItmFormatTxtBgClr.Tooltip = "Highlight";
			this.brItmFormatTxtBgClr.Click += new System.EventHandler(this.OnBrItmFormatTxtBgClrClick);
			// 
			// parentToolsBrItem
			// 
			this.parentToolsBrItem.CategoryIndex = 4;
			this.parentToolsBrItem.ID = "Tools";
			this.parentToolsBrItem.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																																	this.brItmToolsSpellCheck});
			this.parentToolsBrItem.MergeOrder = 6;
			this.parentToolsBrItem.Text = "&Tools";
			// 
			// brItmToolsSpellCheck
			// 
			this.brItmToolsSpellCheck.CategoryIndex = 4;
			this.brItmToolsSpellCheck.ID = "Spell Check...";
			this.brItmToolsSpellCheck.ImageIndex = 0;
			this.brItmToolsSpellCheck.ImageList = this.imgListNewIcons;
			this.brItmToolsSpellCheck.MergeOrder = 12;
			this.brItmToolsSpellCheck.Shortcut = System.Windows.Forms.Shortcut.F7;
			this.brItmToolsSpellCheck.Text = "&Spell Check...";
			this.brItmToolsSpellCheck.Click += new System.EventHandler(this.OnBrItmToolsSpellCheckClick);
			// 
			// parentBarItem7
			// 
			this.parentBarItem7.CategoryIndex = 5;
			this.parentBarItem7.ID = "Table";
			this.parentBarItem7.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																															 this.brItmTableInsert,
																																															 this.brItmTableInsrtCol,
																																															 this.brItmTableInsrtRow,
																																															 this.brItmTableDeleteCells,
																																															 this.britemMergeCells,
																																															 this.brItmTableSplitCells,
																																															 this.brItmTableRowHeight,
																																															 this.brItmTableRowTxtFlow,
																																															 this.brItmTableCellWidth,
																																															 this.brItmTableCellBorderWidth,
																																															 this.brItmTableCellBorderColor,
																																															 this.brItmTableCellShading,
																																															 this.brItmTableCellColor,
																																															 this.brItmTableSelCurCol,
																																															 this.brItmTableGridlines});
			this.parentBarItem7.MergeOrder = 7;
			this.parentBarItem7.SeparatorIndices.AddRange(new int[] {
																																1,
																																3,
																																6,
																																8,
																																13});
			this.parentBarItem7.Text = "T&able";
			// 
			// brItmTableInsert
			// 
			this.brItmTableInsert.CategoryIndex = 5;
			this.brItmTableInsert.ID = "Table_1";
			this.brItmTableInsert.ImageIndex = 12;
			this.brItmTableInsert.ImageList = this.imageList1;
			this.brItmTableInsert.MergeOrder = 26;
			this.brItmTableInsert.Text = "Insert &Table...";
			this.brItmTableInsert.Click += new System.EventHandler(this.OnBrItmTableInsertClick);
			// 
			// brItmTableInsrtCol
			// 
			this.brItmTableInsrtCol.CategoryIndex = 5;
			this.brItmTableInsrtCol.ID = "Column";
			this.brItmTableInsrtCol.Text = "Insert &Column";
			this.brItmTableInsrtCol.Click += new System.EventHandler(this.OnBrItmTableInsrtColClick);
			// 
			// brItmTableInsrtRow
			// 
			this.brItmTableInsrtRow.CategoryIndex = 5;
			this.brItmTableInsrtRow.ID = "Row";
			this.brItmTableInsrtRow.Text = "Insert &Row";
			this.brItmTableInsrtRow.Click += new System.EventHandler(this.OnBrItmTableInsrtRowClick);
			// 
			// brItmTableDeleteCells
			// 
			this.brItmTableDeleteCells.CategoryIndex = 5;
			this.brItmTableDeleteCells.ID = "Delete Cells";
			this.brItmTableDeleteCells.Text = "&Delete Cells...";
			this.brItmTableDeleteCells.Click += new System.EventHandler(this.OnBrItmTableDeleteCellsClick);
			// 
			// britemMergeCells
			// 
			this.britemMergeCells.CategoryIndex = 5;
			this.britemMergeCells.ID = "Merge Cells";
			this.britemMergeCells.Text = "&Merge Cells";
			this.britemMergeCells.Click += new System.EventHandler(this.OnBrItmMergeCellsClick);
			// 
			// brItmTableSplitCells
			// 
			this.brItmTableSplitCells.CategoryIndex = 5;
			this.brItmTableSplitCells.ID = "Split Cells";
			this.brItmTableSplitCells.Text = "&Split Cells";
			this.brItmTableSplitCells.Click += new System.EventHandler(this.OnBrItmTableSplitCellsClick);
			// 
			// brItmTableRowHeight
			// 
			this.brItmTableRowHeight.CategoryIndex = 5;
			this.brItmTableRowHeight.ID = "Row Height";
			this.brItmTableRowHeight.Text = "Row &Height...";
			this.brItmTableRowHeight.Click += new System.EventHandler(this.OnBrItmTableRowHeightClick);
			// 
			// brItmTableRowTxtFlow
			// 
			this.brItmTableRowTxtFlow.CategoryIndex = 5;
			this.brItmTableRowTxtFlow.ID = "Row Text &Flow...";
			this.brItmTableRowTxtFlow.Text = "Row Text &Flow...";
			this.brItmTableRowTxtFlow.Click += new System.EventHandler(this.OnBrItmTableRowTxtFlowClick);
			// 
			// brItmTableCellWidth
			// 
			this.brItmTableCellWidth.CategoryIndex = 5;
			this.brItmTableCellWidth.ID = "Cell Width";
			this.brItmTableCellWidth.Text = "Cell &Width...";
			this.brItmTableCellWidth.Click += new System.EventHandler(this.OnBrItmTableCellWidthClick);
			// 
			// brItmTableCellBorderWidth
			// 
			this.brItmTableCellBorderWidth.CategoryIndex = 5;
			this.brItmTableCellBorderWidth.ID = "Cell Border Width";
			this.brItmTableCellBorderWidth.Text = "Cell &Border Width...";
			this.brItmTableCellBorderWidth.Click += new System.EventHandler(this.OnBrItmTableCellBorderWidthClick);
			// 
			// brItmTableCellBorderColor
			// 
			this.brItmTableCellBorderColor.CategoryIndex = 5;
			this.brItmTableCellBorderColor.ID = "Cell Border Color";
			this.brItmTableCellBorderColor.Text = "Cell &Border Color...";
			this.brItmTableCellBorderColor.Click += new System.EventHandler(this.OnBrItmTableCellBorderColorClick);
			// 
			// brItmTableCellShading
			// 
			this.brItmTableCellShading.CategoryIndex = 5;
			this.brItmTableCellShading.ID = "Cell S&hading...";
			this.brItmTableCellShading.Text = "Cell S&hading...";
			this.brItmTableCellShading.Click += new System.EventHandler(this.OnBrItmTableCellShadingClick);
			// 
			// brItmTableCellColor
			// 
			this.brItmTableCellColor.CategoryIndex = 5;
			this.brItmTableCellColor.ID = "Cell &Color";
			this.brItmTableCellColor.Text = "Cell &Color...";
			this.brItmTableCellColor.Click += new System.EventHandler(this.OnBrItmTableCellColorClick);
			// 
			// brItmTableSelCurCol
			// 
			this.brItmTableSelCurCol.CategoryIndex = 5;
			this.brItmTableSelCurCol.ID = "Select Current Column";
			this.brItmTableSelCurCol.Text = "Select Current Column";
			this.brItmTableSelCurCol.Click += new System.EventHandler(this.OnBrItmTableSelCurColClick);
			// 
			// brItmTableGridlines
			// 
			this.brItmTableGridlines.CategoryIndex = 5;
			this.brItmTableGridlines.Checked = true;
			this.brItmTableGridlines.ID = "Show &Gridlines";
			this.brItmTableGridlines.ImageIndex = 2;
			this.brItmTableGridlines.ImageList = this.imgListNewIcons;
			this.brItmTableGridlines.Text = "Show &Gridlines";
			this.brItmTableGridlines.Click += new System.EventHandler(this.OnBrItmTableGridlinesClick);
			// 
			// prntBrItmHelp
			// 
			this.prntBrItmHelp.CategoryIndex = 8;
			this.prntBrItmHelp.ID = "Help";
			this.prntBrItmHelp.ImageList = this.imageList1;
			this.prntBrItmHelp.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																															 this.brItmHelp,
																																															 this.brItmAbout});
			this.prntBrItmHelp.MergeOrder = 10;
			this.prntBrItmHelp.Text = "&Help";
			// 
			// brItmHelp
			// 
			this.brItmHelp.CategoryIndex = 8;
			this.brItmHelp.ID = "&Help";
			this.brItmHelp.ImageIndex = 37;
			this.brItmHelp.ImageList = this.imageList1;
			this.brItmHelp.Text = "&Help";
			// 
			// brItmAbout
			// 
			this.brItmAbout.CategoryIndex = 8;
			this.brItmAbout.ID = "&About";
			this.brItmAbout.Text = "&About Word Processor";
			// 
			// bar2
			// 
			this.bar2.BarName = "Standard";
			this.bar2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																											this.brItmNewWPDoc,
																																											this.brItmOpenWPDoc,
																																											this.brItmSave,
																																											this.brItmPrintPrw,
																																											this.brItmPrint,
																																											this.brItmToolsSpellCheck,
																																											this.brItmCut,
																																											this.brItmCopy,
																																											this.brItmPaste,
																																											this.brItmUndo,
																																											this.brItmRedo,
																																											this.brItmFind,
																																											this.brItmInsertPageNo,
																																											this.brItmInsertPageCount,
																																											this.brItmInsertDateTime,
																																											this.brItmInsertCit,
																																											this.brItmVwBuildBiBlio,
																																											this.brItmTableInsert,
																																											this.cmbBrItmZoom});
			this.bar2.Manager = this.mainFrameBarManager1;
			this.bar2.SeparatorIndices.AddRange(new int[] {
																											3,
																											6,
																											9,
																											11,
																											12,
																											15,
																											16,
																											17,
																											18});
			// 
			// cmbBrItmZoom
			// 
			this.cmbBrItmZoom.CategoryIndex = 3;
			this.cmbBrItmZoom.ChoiceList.AddRange(new string[] {
																													 "25%",
																													 "50%",
																													 "75%",
																													 "100%",
																													 "150%",
																													 "200%",
																													 "300%"});
			this.cmbBrItmZoom.Editable = false;
			this.cmbBrItmZoom.ID = "Zoom";
			this.cmbBrItmZoom.MergeOrder = 31;
			this.cmbBrItmZoom.Text = "Zoom";
			this.cmbBrItmZoom.TextBoxValue = "75%";
			this.cmbBrItmZoom.Tooltip = "Zoom";
			this.cmbBrItmZoom.PropertyChanged += new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.cmbBrItmZoom_Changed);
			// 
			// bar3
			// 
			this.bar3.BarName = "Formatting";
			this.bar3.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																											this.cmbBrItmFont,
																																											this.cmbBrItmFontSize,
																																											this.brItmFormatBold,
																																											this.brItmFormatItalic,
																																											this.brItmFormatUnderline,
																																											this.brItmAllignLeft,
																																											this.brItmAllignCenter,
																																											this.brItmAllignRight,
																																											this.brItmAllignJustify,
																																											this.brItmFormatBultsNosBullets,
																																											this.brItmFormatBultsNos123,
																																											this.brItmFormatTxtBgClr,
																																											this.brItmFormatTxtClr});
			this.bar3.Manager = this.mainFrameBarManager1;
			this.bar3.SeparatorIndices.AddRange(new int[] {
																											2,
																											5,
																											9,
																											11});
			// 
			// cmbBrItmFont
			// 
			this.cmbBrItmFont.CategoryIndex = 4;
			this.cmbBrItmFont.Editable = false;
			this.cmbBrItmFont.ID = "Font";
			this.cmbBrItmFont.ListBox = this.fontListBox1;
			this.cmbBrItmFont.MergeOrder = 2;
			this.cmbBrItmFont.MinWidth = 140;
			this.cmbBrItmFont.PersistTextBoxValue = true;
			this.cmbBrItmFont.Text = "Font";
			this.cmbBrItmFont.TextBoxValue = "Arial";
			this.cmbBrItmFont.Tooltip = "Font";
			this.cmbBrItmFont.PropertyChanged += new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.cmbBrItmFont_Changed);
			// 
			// fontListBox1
			// 
			this.fontListBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.fontListBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fontListBox1.Location = new System.Drawing.Point(24, 56);
			this.fontListBox1.Name = "fontListBox1";
			this.fontListBox1.TabIndex = 4;
			this.fontListBox1.Visible = false;
			// 
			// cmbBrItmFontSize
			// 
			this.cmbBrItmFontSize.CategoryIndex = 4;
			this.cmbBrItmFontSize.ChoiceList.AddRange(new string[] {
																															 "6",
																															 "7",
																															 "8",
																															 "9",
																															 "10",
																															 "11",
																															 "12",
																															 "14",
																															 "16",
																															 "18",
																															 "20",
																															 "34",
																															 "48",
																															 "72",
																															 "96"});
			this.cmbBrItmFontSize.Editable = false;
			this.cmbBrItmFontSize.ID = "Font Size";
			this.cmbBrItmFontSize.MergeOrder = 3;
			this.cmbBrItmFontSize.MinWidth = 40;
			this.cmbBrItmFontSize.Text = "Font Size";
			this.cmbBrItmFontSize.TextBoxValue = "10";
			this.cmbBrItmFontSize.Tooltip = "Font Size";
			this.cmbBrItmFontSize.PropertyChanged += new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.cmbBrItmFontSize_Changed);
			// 
			// brItmFormatBold
			// 
			this.brItmFormatBold.CategoryIndex = 4;
			this.brItmFormatBold.ID = "Bold";
			this.brItmFormatBold.ImageIndex = 20;
			this.brItmFormatBold.ImageList = this.imageList1;
			this.brItmFormatBold.MergeOrder = 7;
			this.brItmFormatBold.Text = "Bold";
			this.brItmFormatBold.Click += new System.EventHandler(this.OnBrItmFormatBoldClick);
			// 
			// brItmFormatItalic
			// 
			this.brItmFormatItalic.CategoryIndex = 4;
			this.brItmFormatItalic.ID = "Italic";
			this.brItmFormatItalic.ImageIndex = 22;
			this.brItmFormatItalic.ImageList = this.imageList1;
			this.brItmFormatItalic.MergeOrder = 8;
			this.brItmFormatItalic.Text = "Italic";
			this.brItmFormatItalic.Click += new System.EventHandler(this.OnBrItmFormatItalicClick);
			// 
			// brItmFormatUnderline
			// 
			this.brItmFormatUnderline.CategoryIndex = 4;
			this.brItmFormatUnderline.ID = "Underline";
			this.brItmFormatUnderline.ImageIndex = 21;
			this.brItmFormatUnderline.ImageList = this.imageList1;
			this.brItmFormatUnderline.MergeOrder = 9;
			this.brItmFormatUnderline.Text = "Underline";
			this.brItmFormatUnderline.Click += new System.EventHandler(this.OnBrItmFormatUnderlineClick);
			// 
			// brItmAllignLeft
			// 
			this.brItmAllignLeft.CategoryIndex = 4;
			this.brItmAllignLeft.ID = "Allign Left";
			this.brItmAllignLeft.ImageIndex = 28;
			this.brItmAllignLeft.ImageList = this.imageList1;
			this.brItmAllignLeft.MergeOrder = 15;
			this.brItmAllignLeft.Text = "Allign Left";
			this.brItmAllignLeft.Click += new System.EventHandler(this.OnBrItmAllignLeftClick);
			// 
			// brItmAllignCenter
			// 
			this.brItmAllignCenter.CategoryIndex = 4;
			this.brItmAllignCenter.ID = "Center";
			this.brItmAllignCenter.ImageIndex = 16;
			this.brItmAllignCenter.ImageList = this.imageList1;
			this.brItmAllignCenter.MergeOrder = 16;
			this.brItmAllignCenter.Text = "Center";
			this.brItmAllignCenter.Click += new System.EventHandler(this.OnBrItmAllignCenterClick);
			// 
			// brItmAllignRight
			// 
			this.brItmAllignRight.CategoryIndex = 4;
			this.brItmAllignRight.ID = "Allign Right";
			this.brItmAllignRight.ImageIndex = 15;
			this.brItmAllignRight.ImageList = this.imageList1;
			this.brItmAllignRight.MergeOrder = 17;
			this.brItmAllignRight.Text = "Allign Right";
			this.brItmAllignRight.Click += new System.EventHandler(this.OnBrItmAllignRightClick);
			// 
			// brItmAllignJustify
			// 
			this.brItmAllignJustify.CategoryIndex = 4;
			this.brItmAllignJustify.ID = "Justify";
			this.brItmAllignJustify.ImageIndex = 17;
			this.brItmAllignJustify.ImageList = this.imageList1;
			this.brItmAllignJustify.MergeOrder = 18;
			this.brItmAllignJustify.Text = "Justify";
			this.brItmAllignJustify.Click += new System.EventHandler(this.OnBrItmAllignJustifyClick);
			// 
			// comboBoxBarItem1
			// 
			this.comboBoxBarItem1.CategoryIndex = 4;
			this.comboBoxBarItem1.ChoiceList.AddRange(new string[] {
																															 "Normal",
																															 "Paragraph"});
			this.comboBoxBarItem1.ID = "Style";
			this.comboBoxBarItem1.MinWidth = 80;
			this.comboBoxBarItem1.Text = "Style";
			this.comboBoxBarItem1.TextBoxValue = "Normal";
			this.comboBoxBarItem1.Tooltip = "Style";
			// 
			// popupMenu2
			// 
			this.popupMenu2.ParentBarItem = this.prntBrItmCtxMenu;
			// 
			// prntBrItmCtxMenu
			// 
			this.prntBrItmCtxMenu.CategoryIndex = 2;
			this.prntBrItmCtxMenu.ID = "Context Menu";
			this.prntBrItmCtxMenu.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																																	this.brItmUndo,
																																																	this.brItmRedo,
																																																	this.brItmCut,
																																																	this.brItmCopy,
																																																	this.brItmPaste,
																																																	this.brItmSelectAll,
																																																	this.brItmFind,
																																																	this.brItmReplace,
																																																	this.brItmInsertCit,
																																																	this.brItmInsertFact,
																																																	this.btnAddUpdAssignmt,
																																																	this.btnEditHdrAndFooter});
			this.prntBrItmCtxMenu.MergeOrder = 2;
			this.prntBrItmCtxMenu.SeparatorIndices.AddRange(new int[] {
																																	2,
																																	5,
																																	6,
																																	8,
																																	11});
			this.prntBrItmCtxMenu.Text = "Context Menu";
			// 
			// pnlTextControls
			// 
			this.pnlTextControls.Controls.Add(this.tern1);
			this.pnlTextControls.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTextControls.Location = new System.Drawing.Point(0, 78);
			this.pnlTextControls.Name = "pnlTextControls";
			this.pnlTextControls.Size = new System.Drawing.Size(728, 368);
			this.pnlTextControls.TabIndex = 5;
			// 
			// pnlTabs
			// 
			this.pnlTabs.Controls.Add(this.tabs);
			this.pnlTabs.Controls.Add(this.pnlButton);
			this.pnlTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTabs.Location = new System.Drawing.Point(0, 446);
			this.pnlTabs.Name = "pnlTabs";
			this.pnlTabs.Size = new System.Drawing.Size(728, 248);
			this.pnlTabs.TabIndex = 6;
			// 
			// tabs
			// 
			this.tabs.ActiveTabColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(237)), ((System.Byte)(153)));
			this.tabs.AllowDrop = true;
			this.tabs.Controls.Add(this.tabWebsites);
			this.tabs.Controls.Add(this.tabResources);
			this.tabs.Controls.Add(this.tabCitations);
			this.tabs.Controls.Add(this.tabFacts);
			this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabs.Location = new System.Drawing.Point(0, 20);
			this.tabs.Name = "tabs";
			this.tabs.Padding = new System.Drawing.Point(6, 1);
			this.tabs.Size = new System.Drawing.Size(728, 248);
			this.tabs.TabIndex = 23;
			this.tabs.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.TabRendererWorkbookMode);
			this.tabs.ThemesEnabled = true;
			this.tabs.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnTabsDragDrop);
			this.tabs.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnTabsDragEnter);
			// 
			// tabWebsites
			// 
			this.tabWebsites.Controls.Add(this.gridWebsites);
			this.tabWebsites.Location = new System.Drawing.Point(3, 24);
			this.tabWebsites.Name = "tabWebsites";
			this.tabWebsites.Size = new System.Drawing.Size(721, 220);
			this.tabWebsites.TabIndex = 1;
			this.tabWebsites.Text = "Websites";
			this.tabWebsites.ThemesEnabled = true;
			// 
			// gridWebsites
			// 
			this.gridWebsites.AllowDragSelectedCols = true;
			this.gridWebsites.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridWebsites.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridWebsites.EnableAddNew = false;
			this.gridWebsites.EnableRemove = false;
			this.gridWebsites.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
																																																				this.gbcURL,
																																																				this.gbcNote,
																																																				this.gbcGotoSite});
			this.gridWebsites.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridWebsites.Location = new System.Drawing.Point(0, 0);
			this.gridWebsites.Name = "gridWebsites";
			this.gridWebsites.Properties.BackgroundColor = System.Drawing.Color.White;
			this.gridWebsites.Properties.RowHeaders = false;
			this.gridWebsites.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.AllowDragOutside)));
			this.gridWebsites.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.AllowDragOutside)));
			this.gridWebsites.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridWebsites.Size = new System.Drawing.Size(721, 220);
			this.gridWebsites.SmartSizeBox = false;
			this.gridWebsites.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.None;
			this.gridWebsites.TabIndex = 1;
			this.gridWebsites.Text = "gridDataBoundGrid1";
			this.gridWebsites.ThemesEnabled = true;
			// 
			// gbcURL
			// 
			this.gbcURL.HeaderText = "Website URL";
			this.gbcURL.MappingName = "URL";
			this.gbcURL.StyleInfo.CellTipText = "The URL, or address for this website";
			this.gbcURL.StyleInfo.CellType = "OriginalTextBox";
			// 
			// gbcNote
			// 
			this.gbcNote.HeaderText = "Note";
			this.gbcNote.MappingName = "Note";
			this.gbcNote.StyleInfo.AutoSize = true;
			this.gbcNote.StyleInfo.CellTipText = "You can assign a description or note  to this URL here";
			// 
			// gbcGotoSite
			// 
			this.gbcGotoSite.HeaderText = "View Site";
			this.gbcGotoSite.StyleInfo.CellType = "Static";
			this.gbcGotoSite.StyleInfo.CellValue = "Open Site";
			this.gbcGotoSite.StyleInfo.Description = "View Site";
			this.gbcGotoSite.StyleInfo.Text = "Open Site";
			this.gbcGotoSite.StyleInfo.TextColor = System.Drawing.Color.Blue;
			// 
			// tabResources
			// 
			this.tabResources.Controls.Add(this.resManagerGrid);
			this.tabResources.Location = new System.Drawing.Point(3, 24);
			this.tabResources.Name = "tabResources";
			this.tabResources.Size = new System.Drawing.Size(661, 114);
			this.tabResources.TabIndex = 2;
			this.tabResources.Text = "Documents";
			this.tabResources.ThemesEnabled = true;
			// 
			// resManagerGrid
			// 
			this.resManagerGrid.BackColor = System.Drawing.SystemColors.Control;
			this.resManagerGrid.DataSource = null;
			this.resManagerGrid.DataSourceTbl = null;
			this.resManagerGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resManagerGrid.Location = new System.Drawing.Point(0, 320);
			this.resManagerGrid.Name = "resourceManagerGrid1";
			this.resManagerGrid.Size = new System.Drawing.Size(594, 455);
			this.resManagerGrid.TabIndex = 0;
			// 
			// tabCitations
			// 
			this.tabCitations.Controls.Add(this.gridRefs);
			this.tabCitations.Location = new System.Drawing.Point(3, 24);
			this.tabCitations.Name = "tabCitations";
			this.tabCitations.Size = new System.Drawing.Size(661, 114);
			this.tabCitations.TabIndex = 3;
			this.tabCitations.Text = "References";
			this.tabCitations.ThemesEnabled = true;
			// 
			// gridRefs
			// 
			this.gridRefs.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.None;
			this.gridRefs.AllowDragSelectedCols = true;
			this.gridRefs.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend)));
			this.gridRefs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridRefs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRefs.EnableAddNew = false;
			this.gridRefs.EnableEdit = false;
			this.gridRefs.EnableRemove = false;
			this.gridRefs.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
																																																		this.gbcRefType,
																																																		this.gbcRefTitle,
																																																		this.gbcRefAuthors});
			this.gridRefs.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridRefs.Location = new System.Drawing.Point(0, 0);
			this.gridRefs.Name = "gridRefs";
			this.gridRefs.Properties.BackgroundColor = System.Drawing.Color.White;
			this.gridRefs.Properties.RowHeaders = false;
			this.gridRefs.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.AllowDragOutside)));
			this.gridRefs.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.AllowDragOutside)));
			this.gridRefs.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.AlwaysVisible;
			this.gridRefs.Size = new System.Drawing.Size(661, 114);
			this.gridRefs.SmartSizeBox = false;
			this.gridRefs.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.None;
			this.gridRefs.TabIndex = 1;
			this.gridRefs.Text = "gridRefs";
			this.gridRefs.ThemesEnabled = true;
			// 
			// gbcRefType
			// 
			this.gbcRefType.HeaderText = "Type";
			this.gbcRefType.MappingName = "RefType";
			this.gbcRefType.ReadOnly = true;
			// 
			// gbcRefTitle
			// 
			this.gbcRefTitle.HeaderText = "Title";
			this.gbcRefTitle.MappingName = "Title";
			this.gbcRefTitle.ReadOnly = true;
			// 
			// gbcRefAuthors
			// 
			this.gbcRefAuthors.HeaderText = "Authors";
			this.gbcRefAuthors.MappingName = "Authors";
			this.gbcRefAuthors.ReadOnly = true;
			// 
			// tabFacts
			// 
			this.tabFacts.Controls.Add(this.gridFacts);
			this.tabFacts.Location = new System.Drawing.Point(3, 24);
			this.tabFacts.Name = "tabFacts";
			this.tabFacts.Size = new System.Drawing.Size(661, 114);
			this.tabFacts.TabIndex = 4;
			this.tabFacts.Text = "Facts";
			this.tabFacts.ThemesEnabled = true;
			// 
			// gridFacts
			// 
			this.gridFacts.AllowDragSelectedCols = true;
			this.gridFacts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridFacts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridFacts.EnableAddNew = false;
			this.gridFacts.EnableEdit = false;
			this.gridFacts.EnableRemove = false;
			this.gridFacts.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
																																																		 this.gbcCollection,
																																																		 this.gbcLbl,
																																																		 this.gbcFactDesc,
																																																		 this.gbcDate});
			this.gridFacts.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridFacts.Location = new System.Drawing.Point(0, 0);
			this.gridFacts.Name = "gridFacts";
			this.gridFacts.Properties.BackgroundColor = System.Drawing.Color.White;
			this.gridFacts.Model.Options.SelectCellsMouseButtonsMask = System.Windows.Forms.MouseButtons.Left;
			this.gridFacts.Properties.RowHeaders = false;
			this.gridFacts.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.AllowDragOutside)));
			this.gridFacts.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.AllowDragOutside)));
			this.gridFacts.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridFacts.Size = new System.Drawing.Size(661, 114);
			this.gridFacts.SmartSizeBox = false;
			this.gridFacts.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.None;
			this.gridFacts.TabIndex = 1;
			this.gridFacts.Text = "gridFacts";
			this.gridFacts.ThemesEnabled = true;
			this.gridFacts.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnGridFactsMouseUp);
			// 
			// gbcCollection
			// 
			this.gbcCollection.HeaderText = "Collection";
			this.gbcCollection.MappingName = "CollectionName";
			this.gbcCollection.StyleInfo.CellType = "Static";
			// 
			// gbcLbl
			// 
			this.gbcLbl.HeaderText = "Fact Label";
			this.gbcLbl.MappingName = "Label";
			this.gbcLbl.StyleInfo.CellType = "Static";
			// 
			// gbcFactDesc
			// 
			this.gbcFactDesc.HeaderText = "Fact Description";
			this.gbcFactDesc.MappingName = "Description";
			this.gbcFactDesc.StyleInfo.CellType = "Static";
			// 
			// gbcDate
			// 
			this.gbcDate.HeaderText = "Date";
			this.gbcDate.MappingName = "FactDate";
			this.gbcDate.StyleInfo.CellType = "Static";
			// 
			// pnlButton
			// 
			this.pnlButton.Controls.Add(this.btnClose);
			this.pnlButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlButton.Location = new System.Drawing.Point(0, 0);
			this.pnlButton.Name = "pnlButton";
			this.pnlButton.Size = new System.Drawing.Size(728, 20);
			this.pnlButton.TabIndex = 6;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(700, 0);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(20, 20);
			this.btnClose.TabIndex = 17;
			this.btnClose.Text = "X";
			this.btnClose.Click += new System.EventHandler(this.OnBtnCloseClick);
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "ElneDor Outline Files|*.seo";
			// 
			// wordDictionary
			// 
			this.wordDictionary.DictionaryFolder = System.Windows.Forms.Application.StartupPath + "\\dic";
			// 
			// SpellChecker
			// 
			this.SpellChecker.Dictionary = null;
			this.SpellChecker.ReplacedWord += new NetSpell.SpellChecker.Spelling.ReplacedWordEventHandler(this.SpellCheckerReplacedWord);
			this.SpellChecker.DeletedWord += new NetSpell.SpellChecker.Spelling.DeletedWordEventHandler(this.SpellCheckerDeletedWord);
			// 
			// imgListNewIcons
			// 
			this.imgListNewIcons.ImageSize = new System.Drawing.Size(16, 16);
			this.imgListNewIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListNewIcons.ImageStream")));
			this.imgListNewIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// hSplitter
			// 
			this.hSplitter = new CalvaZo.HSplitter(this.pnlTextControls, 70, this.pnlTabs);
			this.hSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// WordProcDoc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(728, 694);
			this.Controls.Add(this.hSplitter);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WordProcDoc";
			this.Text = "Untitled - ElneDor Word Processor Document";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WordProcDoc_Closing);
			this.Load += new System.EventHandler(this.WordProcDoc_Load);
			((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManager1)).EndInit();
			this.pnlTextControls.ResumeLayout(false);
			this.pnlTabs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabs)).EndInit();
			this.tabs.ResumeLayout(false);
			this.tabWebsites.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridWebsites)).EndInit();
			this.tabResources.ResumeLayout(false);
			this.tabCitations.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridRefs)).EndInit();
			this.tabFacts.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridFacts)).EndInit();
			this.pnlButton.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.resourcesDataView_)).EndInit();

		}
	}
}
