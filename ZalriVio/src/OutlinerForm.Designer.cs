using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
namespace ZalriVio
{
	/// <summary>
	/// Summary description for OutlinerForm.
	/// </summary>
	public partial class OutlinerForm : System.Windows.Forms.Form, CalvaZo.IOutlinerForm, CalvaZo.IElneDorDocument {
		/// <summary>
		/// Builds the form's controls, menus and outline table between BeginInit/SuspendLayout and
		/// EndInit/ResumeLayout; the editor starts at 75% zoom, matching the checked 75% menu item.
		/// </summary>
		private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OutlinerForm));
			SubSystems.TE.Tern.TerSetLicenseKey("XXXXX-XXXXX-XXXXX");
      this.colorDlg = new System.Windows.Forms.ColorDialog();
      this.treeOutline = new TreeList2();
      this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.bulletImages = new System.Windows.Forms.ImageList(this.components);
      this.outlineElementEditor = new OutlineElementEditor();
      this.tern1 = new SubSystems.TE.Tern();
      this.txtNodeTitle = new System.Windows.Forms.TextBox();
      this.btnPromoteNode = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.outlinerImages = new System.Windows.Forms.ImageList(this.components);
      this.imgListNewIcons = new System.Windows.Forms.ImageList(this.components);
      this.barItmsImageList = new System.Windows.Forms.ImageList(this.components);
      this.btnDemoteNode = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnNewSubSection = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.barItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnDown = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnInsertNodeAbove = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnInsertNodeBelow = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnDeleteNode = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnUp = new System.Windows.Forms.Panel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.pnlButton = new System.Windows.Forms.Panel();
      this.btnClose = new System.Windows.Forms.Button();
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
      this.splitter2 = new System.Windows.Forms.Splitter();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.colID = new System.Data.DataColumn();
      this.colParentID = new System.Data.DataColumn();
      this.colName = new System.Data.DataColumn();
      this.mainFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager(this.components, this);
      this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Main Menu");
      this.parentBarItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.btnNewOutline = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnOpenOutline = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnSaveOutline = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnSaveOutlineAs = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmPageSetup = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmExit = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.parentEditItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.undoItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.redoItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.cutItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.copyItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.pasteItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.selectAllItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.findItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.replaceItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnAddUpdAssignmt = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.parentBarItem6 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.brItmViewNormal = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmViewPageLayout = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.parentBarZoomItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.brItmVwZoom25 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmVwZoom50 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmVwZoom75 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmVwZoom100 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmVwZoom150 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmVwZoom200 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmVwZoom300 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmVwShowAssociation = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmVwRefresh = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmVwBuildBiBlio = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmInsertPageNo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmInsertPageCount = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmInsertDateTime = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmInsertTxtBx = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmInsertBkgrdImage = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.parentInsertItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.brItmInsertFile = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmInsertRef = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmInsertFact = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmInsertImage = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmInsertHypLink = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmInsertPgBrk = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.parentFormatItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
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
      this.parentBulletNumItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.brItmFormatBultsNosIncLvl = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmFormatBultsNosDecLvl = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmFormatBultsNos123 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmFormatBultsNosBullets = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmFormatRefStyles = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmFormatTxtClr = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.parentToolsBrItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.brItmToolsSpellCheck = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.wordDictionary = new NetSpell.SpellChecker.Dictionary.WordDictionary(this.components);
      this.SpellChecker = new NetSpell.SpellChecker.Spelling(this.components);
      this.brItmFormatTxtBgClr = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.parentBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.btnPreviewDocument = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnExpandAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.parentBarItem4 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.btnStandardFormat = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.btnScientificFormat = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.parentHelpItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.brItmHelp = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.brItmAbout = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.bar2 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Outliner Toolbar");
      this.stndBar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Standard");
      this.buttonBar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Formatting");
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
      this.barItemContext = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.barItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.barItem4 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.barItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.parentBarItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.prntBrItmEdit = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
      this.cmdShowOutlinerOnSide = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
      this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.outlineDataTable = new System.Data.DataTable();
      this.colRTF = new System.Data.DataColumn();
      this.colFontName = new System.Data.DataColumn();
      this.colFontSize = new System.Data.DataColumn();
      this.colFontHTMLColor = new System.Data.DataColumn();
      this.outlineDS = new System.Data.DataSet();
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.resourcesDataView_ = new System.Data.DataView();
      this.popupMenusManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenusManager(this.components);
      this.popupMenu2 = new Syncfusion.Windows.Forms.Tools.XPMenus.PopupMenu(this.components);
      this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      ((System.ComponentModel.ISupportInitialize)(this.treeOutline)).BeginInit();
      this.btnUp.SuspendLayout();
      this.panel1.SuspendLayout();
      this.pnlButton.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tabs)).BeginInit();
      this.tabs.SuspendLayout();
      this.tabWebsites.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridWebsites)).BeginInit();
      this.tabResources.SuspendLayout();
      this.tabCitations.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridRefs)).BeginInit();
      this.tabFacts.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridFacts)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManager1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.outlineDataTable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.outlineDS)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.resourcesDataView_)).BeginInit();
      this.SuspendLayout();
      // 
      // treeOutline
      // 
      this.treeOutline.AllowDrop = true;
      this.treeOutline.BehaviorOptions = ((DevExpress.XtraTreeList.BehaviorOptionsFlags)((((((((((DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowFocusBackground | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowFocusHotTrackedNodeIndicator) 
            | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowQuickIncrementalColumnSearch) 
            | DevExpress.XtraTreeList.BehaviorOptionsFlags.AllowTabStop) 
            | DevExpress.XtraTreeList.BehaviorOptionsFlags.AutoDragDrop) 
            | DevExpress.XtraTreeList.BehaviorOptionsFlags.AutoExpandAllNodes) 
            | DevExpress.XtraTreeList.BehaviorOptionsFlags.AutoNodeHeight) 
            | DevExpress.XtraTreeList.BehaviorOptionsFlags.AutoSelectNode) 
            | DevExpress.XtraTreeList.BehaviorOptionsFlags.AutoSelectNodeWhenEditing) 
            | DevExpress.XtraTreeList.BehaviorOptionsFlags.AutoSelectNodeWhenPressingCharacter)));
      this.treeOutline.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn2,
            this.treeListColumn1,
            this.treeListColumn3,
            this.treeListColumn4,
            this.treeListColumn5});
      this.treeOutline.Dock = System.Windows.Forms.DockStyle.Left;
      this.treeOutline.Location = new System.Drawing.Point(0, 78);
      this.treeOutline.Name = "treeOutline";
      this.treeOutline.RowHeight = 18;
      this.treeOutline.SelectImageList = this.bulletImages;
      this.treeOutline.Size = new System.Drawing.Size(224, 584);
      this.treeOutline.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "TreeList2", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseImage))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.HotTrack));
      this.treeOutline.TabIndex = 5;
      this.treeOutline.TabStop = false;
      this.treeOutline.Text = "treeOutline";
      this.treeOutline.VertScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Always;
      this.treeOutline.ViewOptions = ((DevExpress.XtraTreeList.ViewOptionsFlags)((((DevExpress.XtraTreeList.ViewOptionsFlags.HideVertLines | DevExpress.XtraTreeList.ViewOptionsFlags.DontDrawHeaderOverTree) 
            | DevExpress.XtraTreeList.ViewOptionsFlags.DontMarkHotItems) 
            | DevExpress.XtraTreeList.ViewOptionsFlags.DontHighlightPreviewRow)));
      this.treeOutline.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeOutline_FocusedNodeChanged_1);
      this.treeOutline.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeOutline_ShowingEditor);
      this.treeOutline.DragOver += new System.Windows.Forms.DragEventHandler(this.treeOutline_DragOver);
      this.treeOutline.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeOutline_BeforeFocusNode);
      this.treeOutline.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeOutline_CustomDrawNodeCell);
      this.treeOutline.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(this.treeOutline_CustomDrawNodeImages);
      this.treeOutline.GetCustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeOutline_GetCustomNodeCellEdit);
      this.treeOutline.CalcNodeHeight += new DevExpress.XtraTreeList.CalcNodeHeightEventHandler(this.treeOutline_CalcNodeHeight);
      // 
      // treeListColumn2
      // 
      this.treeListColumn2.Caption = "Name";
      this.treeListColumn2.FieldName = "Name";
      this.treeListColumn2.Name = "treeListColumn2";
      this.treeListColumn2.VisibleIndex = 0;
      this.treeListColumn2.Width = 90;
      // 
      // treeListColumn1
      // 
      this.treeListColumn1.Caption = "treeListColumn1";
      this.treeListColumn1.FieldName = "RTF";
      this.treeListColumn1.Name = "treeListColumn1";
      this.treeListColumn1.Width = 91;
      // 
      // treeListColumn3
      // 
      this.treeListColumn3.Caption = "treeListColumn3";
      this.treeListColumn3.FieldName = "FontName";
      this.treeListColumn3.Name = "treeListColumn3";
      // 
      // treeListColumn4
      // 
      this.treeListColumn4.Caption = "treeListColumn4";
      this.treeListColumn4.FieldName = "FontSize";
      this.treeListColumn4.Name = "treeListColumn4";
      // 
      // treeListColumn5
      // 
      this.treeListColumn5.Caption = "treeListColumn5";
      this.treeListColumn5.FieldName = "FontHTMLColor";
      this.treeListColumn5.Name = "treeListColumn5";
      ((System.Windows.Forms.Control)(this.outlineElementEditor.TextControl)).MouseEnter += new System.EventHandler(this.TextControl_GotFocus);
      ((System.Windows.Forms.Control)(this.outlineElementEditor.TextControl)).Click += new System.EventHandler(this.TextControl_Click);
      this.outlineElementEditor.TextControl.Action += new SubSystems.TE.Tern.EventAction(this.OnTextControl_Action);
      // 
      // SpellChecker
      // 
      this.wordDictionary.DictionaryFolder = System.Windows.Forms.Application.StartupPath + "\\dic";
      this.SpellChecker.Dictionary = null;
      this.SpellChecker.ReplacedWord += new NetSpell.SpellChecker.Spelling.ReplacedWordEventHandler(this.SpellCheckerReplacedWord);
      this.SpellChecker.DeletedWord += new NetSpell.SpellChecker.Spelling.DeletedWordEventHandler(this.SpellCheckerDeletedWord);
      // 
      // bulletImages
      // 
      this.bulletImages.ImageSize = new System.Drawing.Size(16, 16);
      this.bulletImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("bulletImages.ImageStream")));
      this.bulletImages.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // outlineElementEditor
      // 
      this.outlineElementEditor.Dock = System.Windows.Forms.DockStyle.Top;
      this.outlineElementEditor.IsDirty = false;
      this.outlineElementEditor.Location = new System.Drawing.Point(5, 0);
      this.outlineElementEditor.Name = "outlineElementEditor";
      this.outlineElementEditor.Size = new System.Drawing.Size(678, 450);
      this.outlineElementEditor.TabIndex = 0;
      
      this.popupMenusManager1.SetXPContextMenu(this.outlineElementEditor, this.popupMenu2);
      // 
      // tern1
      // 
      this.tern1.BorderMargin = true;
      this.tern1.Command = 0;
      this.tern1.Data = "";
      this.tern1.DictPath = "";
      this.tern1.DoClassCleanup = false;
      this.tern1.Dock = System.Windows.Forms.DockStyle.Top;
      this.tern1.FittedView = false;
      this.tern1.HorzScrollBar = false;
      this.tern1.HtmlAddOnKey = "";
      this.tern1.InServer = false;
      this.tern1.InWebPage = false;
      this.tern1.Location = new System.Drawing.Point(5, 0);
      this.tern1.Name = "tern1";
      this.tern1.PageMode = true;
      this.tern1.PrintViewMode = true;
      this.tern1.ReadOnlyMode = false;
      this.tern1.RTFOutput = true;
      this.tern1.ShowRuler = false;
      this.tern1.ShowStatusBar = false;
      this.tern1.ShowToolBar = false;
      this.tern1.Size = new System.Drawing.Size(678, 450);
      this.tern1.SpellTimeKey = "";
      this.tern1.TabIndex = 0;
      this.tern1.TabStop = true;
      this.tern1.TernKey = "";
      this.tern1.UseWindow = true;
      this.tern1.VertScrollBar = true;
      this.tern1.HorzScrollBar = true;
      this.tern1.WordWrap = true;
      this.tern1.AllowDrop = false;
      this.tern1.TerSetZoom(75);
      // 
      // txtNodeTitle
      // 
      this.txtNodeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.txtNodeTitle.Location = new System.Drawing.Point(15, 689);
      this.txtNodeTitle.Name = "txtNodeTitle";
      this.txtNodeTitle.Size = new System.Drawing.Size(661, 20);
      this.txtNodeTitle.TabIndex = 1;
      this.txtNodeTitle.Text = "";
      this.txtNodeTitle.Visible = false;
      this.txtNodeTitle.TextChanged += new System.EventHandler(this.txtNodeTitle_TextChanged);
      // 
      // btnPromoteNode
      // 
      this.btnPromoteNode.CategoryIndex = 1;
      this.btnPromoteNode.ID = "Promote";
      this.btnPromoteNode.ImageIndex = 2;
      this.btnPromoteNode.ImageList = this.outlinerImages;
      this.btnPromoteNode.Shortcut = System.Windows.Forms.Shortcut.F4;
      this.btnPromoteNode.Text = "&Promote";
      this.btnPromoteNode.Click += new System.EventHandler(this.btnPromoteNode_Click);
      // 
      // outlinerImages
      // 
      this.outlinerImages.ImageSize = new System.Drawing.Size(16, 16);
      this.outlinerImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("outlinerImages.ImageStream")));
      this.outlinerImages.TransparentColor = System.Drawing.Color.White;
      // 
      // imgListNewIcons
      // 
      this.imgListNewIcons.ImageSize = new System.Drawing.Size(16, 16);
      this.imgListNewIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListNewIcons.ImageStream")));
      this.imgListNewIcons.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // barItmsImageList
      // 
      this.barItmsImageList.ImageSize = new System.Drawing.Size(16, 16);
      this.barItmsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("barItmsImageList.ImageStream")));
      this.barItmsImageList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // btnDemoteNode
      // 
      this.btnDemoteNode.CategoryIndex = 1;
      this.btnDemoteNode.ID = "Demote";
      this.btnDemoteNode.ImageIndex = 1;
      this.btnDemoteNode.ImageList = this.outlinerImages;
      this.btnDemoteNode.Shortcut = System.Windows.Forms.Shortcut.F5;
      this.btnDemoteNode.Text = "&Demote";
      this.btnDemoteNode.Click += new System.EventHandler(this.btnDemoteNode_Click);
      // 
      // btnNewSubSection
      // 
      this.btnNewSubSection.CategoryIndex = 1;
      this.btnNewSubSection.ID = "New Subsection";
      this.btnNewSubSection.Text = "New Child Node";
      this.btnNewSubSection.Click += new System.EventHandler(this.btnNewSubSection_Click);
      // 
      // barItem2
      // 
      this.barItem2.CategoryIndex = 1;
      this.barItem2.ID = "&Up";
      this.barItem2.ImageIndex = 5;
      this.barItem2.ImageList = this.outlinerImages;
      this.barItem2.Text = "Move &Up";
      this.barItem2.Click += new System.EventHandler(this.btnUp_Click);
      // 
      // btnDown
      // 
      this.btnDown.CategoryIndex = 1;
      this.btnDown.ID = "&Down";
      this.btnDown.ImageIndex = 6;
      this.btnDown.ImageList = this.outlinerImages;
      this.btnDown.Text = "Move &Down";
      this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
      // 
      // btnInsertNodeAbove
      // 
      this.btnInsertNodeAbove.CategoryIndex = 1;
      this.btnInsertNodeAbove.ID = "Insert Node Above";
      this.btnInsertNodeAbove.ImageIndex = 3;
      this.btnInsertNodeAbove.ImageList = this.outlinerImages;
      this.btnInsertNodeAbove.Text = "Insert Node Above";
      this.btnInsertNodeAbove.Click += new System.EventHandler(this.btnInsertNodeAbove_Click);
      // 
      // btnInsertNodeBelow
      // 
      this.btnInsertNodeBelow.CategoryIndex = 1;
      this.btnInsertNodeBelow.ID = "Insert Node Below";
      this.btnInsertNodeBelow.ImageIndex = 4;
      this.btnInsertNodeBelow.ImageList = this.outlinerImages;
      this.btnInsertNodeBelow.Text = "Insert Node Below";
      this.btnInsertNodeBelow.Click += new System.EventHandler(this.btnInsertNodeBelow_Click);
      // 
      // btnDeleteNode
      // 
      this.btnDeleteNode.CategoryIndex = 1;
      this.btnDeleteNode.ID = "&Delete Node";
      this.btnDeleteNode.Text = "&Delete Node";
      this.btnDeleteNode.Click += new System.EventHandler(this.btnDeleteNode_Click);
      // 
      // btnUp
      // 
      this.btnUp.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.panel1,
            this.splitter2,
            this.textBox1,
            this.txtNodeTitle,
            this.outlineElementEditor});
      this.btnUp.Dock = System.Windows.Forms.DockStyle.Fill;
      this.btnUp.DockPadding.Bottom = 5;
      this.btnUp.DockPadding.Left = 5;
      this.btnUp.DockPadding.Right = 5;
      this.btnUp.Location = new System.Drawing.Point(224, 78);
      this.btnUp.Name = "btnUp";
      this.btnUp.Size = new System.Drawing.Size(688, 584);
      this.btnUp.TabIndex = 5;
      // 
      // panel1
      // 
      this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tabs,
            this.pnlButton});
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(5, 453);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(678, 126);
      this.panel1.TabIndex = 23;
      // 
      // pnlButton
      // 
      this.pnlButton.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btnClose});
      this.pnlButton.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlButton.Location = new System.Drawing.Point(0, 0);
      this.pnlButton.Name = "pnlButton";
      this.pnlButton.Size = new System.Drawing.Size(this.ClientSize.Width, 20);
      this.pnlButton.TabIndex = 6;
      // 
      // btnClose
      // 
      this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.btnClose.Location = new System.Drawing.Point(658, 0);
      this.btnClose.Name = "btnClose";
      this.btnClose.Dock = System.Windows.Forms.DockStyle.Right;
      this.btnClose.Size = new System.Drawing.Size(20, 20);
      this.btnClose.TabIndex = 17;
      this.btnClose.Text = "X";
      this.btnClose.Click += new System.EventHandler(this.OnBtnCloseClick);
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
      this.tabs.Location = new System.Drawing.Point(0, 0);
      this.tabs.Name = "tabs";
      this.tabs.Padding = new System.Drawing.Point(6, 1);
      this.tabs.Size = new System.Drawing.Size(678, 126);
      this.tabs.TabIndex = 23;
      this.tabs.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.TabRendererWorkbookMode);
      this.tabs.ThemesEnabled = true;
      this.tabs.DragEnter += new System.Windows.Forms.DragEventHandler(this.tabs_DragEnter);
      this.tabs.DragLeave += new System.EventHandler(this.tabs_DragLeave);
      this.tabs.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabs_DragDrop);
      // 
      // tabWebsites
      // 
      this.tabWebsites.Controls.Add(this.gridWebsites);
      this.tabWebsites.Location = new System.Drawing.Point(3, 24);
      this.tabWebsites.Name = "tabWebsites";
      this.tabWebsites.Size = new System.Drawing.Size(671, 98);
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
      this.gridWebsites.EnableEdit = true;
      this.gridWebsites.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
            this.gbcURL,
            this.gbcNote,
            this.gbcGotoSite});
      this.gridWebsites.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridWebsites.Location = new System.Drawing.Point(0, 0);
      this.gridWebsites.Name = "gridWebsites";
      this.gridWebsites.Properties.BackgroundColor = System.Drawing.Color.White;
      this.gridWebsites.Properties.RowHeaders = false;
      this.gridWebsites.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders));
      this.gridWebsites.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders));
      this.gridWebsites.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
      this.gridWebsites.Size = new System.Drawing.Size(671, 98);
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
      this.tabResources.Text = "Resources";
      this.tabResources.ThemesEnabled = true;
      // 
      // resManagerGrid
      // 
      this.resManagerGrid.BackColor = System.Drawing.SystemColors.Control;
      this.resManagerGrid.DataSource = null;
      this.resManagerGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.resManagerGrid.Location = new System.Drawing.Point(0, 320);
      this.resManagerGrid.Name = "resourceManagerGrid1";
      this.resManagerGrid.Size = new System.Drawing.Size(652, 272);
      this.resManagerGrid.TabIndex = 1;
      this.resManagerGrid.ReadOnly = false;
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
      this.gridRefs.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders));
      this.gridRefs.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders));
      this.gridRefs.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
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
      this.gridFacts.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
            this.gbcCollection,
            this.gbcLbl,
            this.gbcFactDesc,
            this.gbcDate});
      this.gridFacts.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.gridFacts.Location = new System.Drawing.Point(0, 0);
      this.gridFacts.Name = "gridFacts";
      this.gridFacts.Properties.BackgroundColor = System.Drawing.Color.White;
      this.gridFacts.Properties.RowHeaders = false;
      this.gridFacts.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders));
      this.gridFacts.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders));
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
      // 
      // gbcLbl
      // 
      this.gbcLbl.HeaderText = "Fact Label";
      this.gbcLbl.MappingName = "Label";
      // 
      // gbcFactDesc
      // 
      this.gbcFactDesc.HeaderText = "Fact Description";
      this.gbcFactDesc.MappingName = "Description";
      // 
      // gbcDate
      // 
      this.gbcDate.HeaderText = "Date";
      this.gbcDate.MappingName = "FactDate";
      // 
      // splitter2
      // 
      this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
      this.splitter2.Location = new System.Drawing.Point(5, 450);
      this.splitter2.Name = "splitter2";
      this.splitter2.Size = new System.Drawing.Size(678, 3);
      this.splitter2.TabIndex = 22;
      this.splitter2.TabStop = false;
      // 
      // textBox1
      // 
      this.textBox1.Location = new System.Drawing.Point(294, 674);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(80, 20);
      this.textBox1.TabIndex = 7;
      this.textBox1.Text = "textBox1";
      this.textBox1.Visible = false;
      // 
      // colID
      // 
      this.colID.AllowDBNull = false;
      this.colID.AutoIncrement = true;
      this.colID.AutoIncrementSeed = 1;
      this.colID.ColumnName = "ID";
      this.colID.DataType = typeof(int);
      // 
      // colParentID
      // 
      this.colParentID.ColumnName = "ParentID";
      this.colParentID.DataType = typeof(int);
      // 
      // colName
      // 
      this.colName.ColumnName = "Name";
      this.colName.DefaultValue = "";
      // 
      // mainFrameBarManager1
      // 
      this.mainFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("mainFrameBarManager1.BarPositionInfo")));
      this.mainFrameBarManager1.Bars.Add(this.bar1);
      this.mainFrameBarManager1.Bars.Add(this.bar2);
      this.mainFrameBarManager1.Bars.Add(this.stndBar);
      this.mainFrameBarManager1.Bars.Add(this.buttonBar);
      this.mainFrameBarManager1.Categories.Add("File");
      this.mainFrameBarManager1.Categories.Add("Node Management");
      this.mainFrameBarManager1.Categories.Add("Format");
      this.mainFrameBarManager1.Categories.Add("Outliner");
      this.mainFrameBarManager1.Categories.Add("View");
      this.mainFrameBarManager1.Categories.Add("Edit");
      this.mainFrameBarManager1.Categories.Add("Insert");
      this.mainFrameBarManager1.Categories.Add("Context");
      this.mainFrameBarManager1.CurrentBaseFormType = "System.Windows.Forms.Form";
      this.mainFrameBarManager1.Form = this;
      this.mainFrameBarManager1.ImageList = null;
      this.mainFrameBarManager1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.barItemContext,
            this.btnOpenOutline,
            this.btnSaveOutline,
            this.brItmPageSetup,
            this.brItmPrint,
            this.brItmExit,
            this.btnPromoteNode,
            this.btnSaveOutlineAs,
            this.parentBarItem2,
            this.btnDemoteNode,
            this.btnNewOutline,
            this.btnAddUpdAssignmt,
            this.barItem3,
            this.barItem4,
            this.parentBarItem1,
            this.barItem1,
            this.parentBarItem3,
            this.btnNewSubSection,
            this.barItem2,
            this.btnDown,
            this.parentBarItem4,
            this.parentEditItem,
            this.undoItem,
            this.redoItem,
            this.cutItem,
            this.copyItem,
            this.pasteItem,
            this.selectAllItem,
            this.findItem,
            this.replaceItem,
            this.parentInsertItem,
            this.brItmInsertFile,
            this.brItmInsertRef,
            this.brItmInsertFact,
            this.brItmInsertImage,
            this.brItmInsertHypLink,
            this.brItmInsertPgBrk,
            this.parentFormatItem,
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
            this.brItmFormatTab,
            this.parentBulletNumItem,
            this.brItmFormatBultsNosIncLvl,
            this.brItmFormatBultsNosDecLvl,
            this.brItmFormatBultsNos123,
            this.brItmFormatBultsNosBullets,
            this.brItmFormatRefStyles,
            this.brItmFormatTxtClr,
            this.brItmFormatTxtBgClr,
            this.brItmToolsSpellCheck,
            this.parentToolsBrItem,
            this.prntBrItmEdit,
            this.btnStandardFormat,
            this.btnScientificFormat,
            this.btnInsertNodeAbove,
            this.btnInsertNodeBelow,
            this.btnDeleteNode,
            this.btnPreviewDocument,
            this.btnExpandAll,
            this.parentBarItem6,
            this.cmdShowOutlinerOnSide,
            this.brItmViewNormal,
            this.brItmViewPageLayout,
            this.parentBarZoomItem,
            this.brItmVwZoom25,
            this.brItmVwZoom50,
            this.brItmVwZoom75,
            this.brItmVwZoom100,
            this.brItmVwZoom150,
            this.brItmVwZoom200,
            this.brItmVwZoom300,
            this.brItmVwShowAssociation,
            this.brItmVwRefresh,
            this.brItmVwBuildBiBlio,
            this.brItmInsertPageNo,
            this.brItmInsertPageCount,
            this.brItmInsertDateTime,
            this.brItmInsertTxtBx,
            this.brItmInsertBkgrdImage,
            this.parentHelpItem,
            this.brItmHelp,
            this.brItmAbout,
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
      this.mainFrameBarManager1.LargeImageList = null;
      this.mainFrameBarManager1.ResetCustomization = false;
      this.mainFrameBarManager1.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
      // 
      // bar1
      // 
      this.bar1.BarName = "Main Menu";
      this.bar1.BarStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)((((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomizing | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.IsMainMenu) 
            | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateWhenVertical) 
            | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible)));
      this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.parentBarItem2,
            this.parentEditItem,
            this.parentBarItem6,
            this.parentInsertItem,
            this.parentFormatItem,
            this.parentBarItem1,
            this.parentToolsBrItem,
            this.parentHelpItem});
      this.bar1.Manager = this.mainFrameBarManager1;
      // 
      // parentBarItem2
      // 
      this.parentBarItem2.CategoryIndex = 0;
      this.parentBarItem2.ID = "&File";
      this.parentBarItem2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.btnNewOutline,
            this.btnOpenOutline,
            this.btnSaveOutline,
            this.btnSaveOutlineAs,
            this.brItmPageSetup,
            this.brItmPrint,
            this.brItmExit});
      this.parentBarItem2.MergeOrder = 1;
      this.parentBarItem2.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
      this.parentBarItem2.SeparatorIndices.AddRange(new int[] {
            2,
            4,
            6});
      this.parentBarItem2.Text = "&File";
      // 
      // btnNewOutline
      // 
      this.btnNewOutline.CategoryIndex = 0;
      this.btnNewOutline.ID = "&New Outline";
      this.btnNewOutline.ImageIndex = 0;
      this.btnNewOutline.ImageList = this.barItmsImageList;
      this.btnNewOutline.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
      this.btnNewOutline.Text = "&New ";
      this.btnNewOutline.Click += new System.EventHandler(this.btnNewOutline_Click);
      // 
      // btnOpenOutline
      // 
      this.btnOpenOutline.CategoryIndex = 0;
      this.btnOpenOutline.ID = "&Open Outline";
      this.btnOpenOutline.ImageIndex = 1;
      this.btnOpenOutline.ImageList = this.barItmsImageList;
      this.btnOpenOutline.Text = "&Open ";
      this.btnOpenOutline.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
      this.btnOpenOutline.Click += new System.EventHandler(this.btnOpenOutline_Click);
      // 
      // btnSaveOutline
      // 
      this.btnSaveOutline.CategoryIndex = 0;
      this.btnSaveOutline.ID = "&Save";
      this.btnSaveOutline.ImageIndex = 2;
      this.btnSaveOutline.ImageList = this.barItmsImageList;
      this.btnSaveOutline.Text = "&Save ";
      this.btnSaveOutline.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
      this.btnSaveOutline.Click += new System.EventHandler(this.btnSaveOutline_Click);
      // 
      // btnSaveOutlineAs
      // 
      this.btnSaveOutlineAs.CategoryIndex = 0;
      this.btnSaveOutlineAs.ID = "Save Outline &As";
      this.btnSaveOutlineAs.Text = "Save &As";
      this.btnSaveOutlineAs.Click += new System.EventHandler(this.btnSaveOutlineAs_Click);
      // 
      // brItmPageSetup
      // 
      this.brItmPageSetup.CategoryIndex = 1;
      this.brItmPageSetup.ID = "Page Setup...";
      this.brItmPageSetup.MergeOrder = 6;
      this.brItmPageSetup.Text = "Page Setup...";
      this.brItmPageSetup.Click += new System.EventHandler(this.brItmPageSetup_Click);
      // 
      // brItmPrint
      // 
      this.brItmPrint.CategoryIndex = 1;
      this.brItmPrint.ID = "Print..";
      this.brItmPrint.ImageIndex = 4;
      this.brItmPrint.ImageList = this.barItmsImageList;
      this.brItmPrint.MergeOrder = 10;
      this.brItmPrint.Text = "&Print...";
      this.brItmPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
      this.brItmPrint.Click += new System.EventHandler(this.brItmPrint_Click);
      // 
      // brItmExit
      // 
      this.brItmExit.CategoryIndex = 1;
      this.brItmExit.ID = "E&xit";
      this.brItmExit.Text = "E&xit";
      this.brItmExit.Click += new System.EventHandler(this.brItmExit_Click);
      // 
      // parentEditItem
      // 
      this.parentEditItem.CategoryIndex = 0;
      this.parentEditItem.ID = "&Edit";
      this.parentEditItem.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.undoItem,
            this.redoItem,
            this.cutItem,
            this.copyItem,
            this.pasteItem,
            this.selectAllItem,
            this.findItem,
            this.replaceItem,
            this.btnAddUpdAssignmt});
      this.parentEditItem.MergeOrder = 1;
      this.parentEditItem.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
      this.parentEditItem.SeparatorIndices.AddRange(new int[] {
            2,
            5,
            6,
            8});
      this.parentEditItem.Text = "&Edit";
      // 
      // undoItem
      // 
      this.undoItem.CategoryIndex = 2;
      this.undoItem.ID = "Undo";
      this.undoItem.ImageIndex = 9;
      this.undoItem.ImageList = this.imageList1;
      this.undoItem.MergeOrder = 11;
      this.undoItem.MergeType = System.Windows.Forms.MenuMerge.Replace;
      this.undoItem.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
      this.undoItem.Text = "Undo";
      this.undoItem.Click += new System.EventHandler(this.brItmUndo_Click);
      // 
      // imageList1
      // 
      this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
      this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.White;
      // 
      // redoItem
      // 
      this.redoItem.CategoryIndex = 2;
      this.redoItem.ID = "Redo";
      this.redoItem.ImageIndex = 8;
      this.redoItem.ImageList = this.imageList1;
      this.redoItem.MergeOrder = 11;
      this.redoItem.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
      this.redoItem.Text = "Redo";
      this.redoItem.Click += new System.EventHandler(this.brItmRedo_Click);
      // 
      // cutItem
      // 
      this.cutItem.CategoryIndex = 2;
      this.cutItem.ID = "Cut1";
      this.cutItem.ImageIndex = 2;
      this.cutItem.ImageList = this.imageList1;
      this.cutItem.MergeOrder = 11;
      this.cutItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
      this.cutItem.Text = "Cut";
      this.cutItem.Click += new System.EventHandler(this.brItmCut_Click);
      // 
      // copyItem
      // 
      this.copyItem.CategoryIndex = 2;
      this.copyItem.ID = "Copy1";
      this.copyItem.ImageIndex = 1;
      this.copyItem.ImageList = this.imageList1;
      this.copyItem.MergeOrder = 11;
      this.copyItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
      this.copyItem.Text = "Copy";
      this.copyItem.Click += new System.EventHandler(this.brItmCopy_Click);
      // 
      // pasteItem
      // 
      this.pasteItem.CategoryIndex = 2;
      this.pasteItem.ID = "Paste1";
      this.pasteItem.ImageIndex = 3;
      this.pasteItem.ImageList = this.imageList1;
      this.pasteItem.MergeOrder = 11;
      this.pasteItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
      this.pasteItem.Text = "Paste";
      this.pasteItem.Click += new System.EventHandler(this.brItmPaste_Click);
      // 
      // selectAllItem
      // 
      this.selectAllItem.CategoryIndex = 2;
      this.selectAllItem.ID = "Select All";
      this.selectAllItem.MergeOrder = 16;
      this.selectAllItem.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
      this.selectAllItem.Text = "Select All";
      this.selectAllItem.Click += new System.EventHandler(this.brItmSelectAll_Click);
      // 
      // findItem
      // 
      this.findItem.CategoryIndex = 2;
      this.findItem.ID = "Find";
      this.findItem.ImageIndex = 7;
      this.findItem.ImageList = this.imageList1;
      this.findItem.MergeOrder = 18;
      this.findItem.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
      this.findItem.Text = "Find";
      this.findItem.Click += new System.EventHandler(this.brItmFind_Click);
      // 
      // replaceItem
      // 
      this.replaceItem.CategoryIndex = 2;
      this.replaceItem.ID = "Replace";
      this.replaceItem.MergeOrder = 19;
      this.replaceItem.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
      this.replaceItem.Text = "Replace";
      this.replaceItem.Click += new System.EventHandler(this.brItmReplace_Click);
      // 
      // btnAddUpdAssignmt
      // 
      this.btnAddUpdAssignmt.CategoryIndex = 0;
      this.btnAddUpdAssignmt.ID = "Add/Update Assignment Association...";
      this.btnAddUpdAssignmt.Text = "Add/Update Assignment Association...";
      this.btnAddUpdAssignmt.Click += new System.EventHandler(this.btnAddUpdAssignmt_Click);
      // 
      // parentBarItem6
      // 
      this.parentBarItem6.CategoryIndex = 4;
      this.parentBarItem6.ID = "View";
      this.parentBarItem6.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.brItmViewNormal,
            this.brItmViewPageLayout,
            this.parentBarZoomItem,
            this.brItmVwShowAssociation,
            this.brItmVwRefresh,
            this.brItmVwBuildBiBlio});
      this.parentBarItem6.MergeOrder = 5;
      this.parentBarItem6.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
      this.parentBarItem6.Text = "&View";
      // 
      // brItmViewNormal
      // 
      this.brItmViewNormal.CategoryIndex = 3;
      this.brItmViewNormal.Checked = true;
      this.brItmViewNormal.ID = "Normal";
      this.brItmViewNormal.Text = "Normal";
      this.brItmViewNormal.Click += new System.EventHandler(this.brItmViewNormal_Click);
      // 
      // brItmViewPageLayout
      // 
      this.brItmViewPageLayout.CategoryIndex = 3;
      this.brItmViewPageLayout.ID = "Page Layout";
      this.brItmViewPageLayout.Text = "Page Layout";
      this.brItmViewPageLayout.Click += new System.EventHandler(this.brItmViewPageLayout_Click);
      // 
      // parentBarZoomItem
      // 
      this.parentBarZoomItem.CategoryIndex = 3;
      this.parentBarZoomItem.ID = "Zoom_1";
      this.parentBarZoomItem.ImageIndex = 19;
      this.parentBarZoomItem.ImageList = this.imageList1;
      this.parentBarZoomItem.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.brItmVwZoom25,
            this.brItmVwZoom50,
            this.brItmVwZoom75,
            this.brItmVwZoom100,
            this.brItmVwZoom150,
            this.brItmVwZoom200,
            this.brItmVwZoom300});
      this.parentBarZoomItem.Text = "Zoom";
      // 
      // brItmVwZoom25
      // 
      this.brItmVwZoom25.CategoryIndex = 3;
      this.brItmVwZoom25.ID = "25%";
      this.brItmVwZoom25.Text = "25%";
      this.brItmVwZoom25.Click += new System.EventHandler(this.brItmVwZoom25_Click);
      // 
      // brItmVwZoom50
      // 
      this.brItmVwZoom50.CategoryIndex = 3;
      this.brItmVwZoom50.ID = "50%";
      this.brItmVwZoom50.Text = "50%";
      this.brItmVwZoom50.Click += new System.EventHandler(this.brItmVwZoom50_Click);
      // 
      // brItmVwZoom75
      // 
      this.brItmVwZoom75.CategoryIndex = 3;
      this.brItmVwZoom75.Checked = true;
      this.brItmVwZoom75.ID = "75%";
      this.brItmVwZoom75.Text = "75%";
      this.brItmVwZoom75.Click += new System.EventHandler(this.brItmVwZoom75_Click);
      // 
      // brItmVwZoom100
      // 
      this.brItmVwZoom100.CategoryIndex = 3;
      this.brItmVwZoom100.ID = "100%";
      this.brItmVwZoom100.Text = "100%";
      this.brItmVwZoom100.Click += new System.EventHandler(this.brItmVwZoom100_Click);
      // 
      // brItmVwZoom150
      // 
      this.brItmVwZoom150.CategoryIndex = 3;
      this.brItmVwZoom150.ID = "150%";
      this.brItmVwZoom150.Text = "150%";
      this.brItmVwZoom150.Click += new System.EventHandler(this.brItmVwZoom150_Click);
      // 
      // brItmVwZoom200
      // 
      this.brItmVwZoom200.CategoryIndex = 3;
      this.brItmVwZoom200.ID = "200%";
      this.brItmVwZoom200.Text = "200%";
      this.brItmVwZoom200.Click += new System.EventHandler(this.brItmVwZoom200_Click);
      // 
      // brItmVwZoom300
      // 
      this.brItmVwZoom300.CategoryIndex = 3;
      this.brItmVwZoom300.ID = "300%";
      this.brItmVwZoom300.Text = "300%";
      this.brItmVwZoom300.Click += new System.EventHandler(this.brItmVwZoom300_Click);
      // 
      // brItmVwShowAssociation
      // 
      this.brItmVwShowAssociation.CategoryIndex = 3;
      this.brItmVwShowAssociation.ID = "Show Resource Pane";
      this.brItmVwShowAssociation.Text = "Show Resource Pane";
      this.brItmVwShowAssociation.Checked = false;
      this.brItmVwShowAssociation.Enabled = false;
      this.brItmVwShowAssociation.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
      this.brItmVwShowAssociation.Click += new System.EventHandler(this.OnBrItmVwShowAssociationClick);
      // 
      // brItmVwRefresh
      // 
      this.brItmVwRefresh.CategoryIndex = 3;
      this.brItmVwRefresh.Enabled = false;
      this.brItmVwRefresh.ID = "Refresh";
      this.brItmVwRefresh.ImageIndex = 3;
      this.brItmVwRefresh.ImageList = this.imgListNewIcons;
      this.brItmVwRefresh.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
      this.brItmVwRefresh.Text = "&Refresh Resource Pane";
      this.brItmVwRefresh.Click += new System.EventHandler(this.OnBrItmVwRefreshClick);
      // 
      // brItmVwBuildBiBlio
      // 
      this.brItmVwBuildBiBlio.CategoryIndex = 3;
      this.brItmVwBuildBiBlio.ImageList = this.bulletImages;
      this.brItmVwBuildBiBlio.ImageIndex = 6;
      this.brItmVwBuildBiBlio.ID = "Build Bibliography";
      this.brItmVwBuildBiBlio.Text = "Build &Bibliography";
      this.brItmVwBuildBiBlio.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
      this.brItmVwBuildBiBlio.Click += new System.EventHandler(this.OnBrItmVwBuildBiBlioClick);
      this.brItmVwBuildBiBlio.Enabled = false;
      // 
      // parentInsertItem
      // 
      this.parentInsertItem.CategoryIndex = 0;
      this.parentInsertItem.ID = "Citation";
      this.parentInsertItem.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.brItmInsertPgBrk,
            this.brItmInsertPageNo,
            this.brItmInsertPageCount,
            this.brItmInsertDateTime,
            this.brItmInsertRef,
            this.brItmInsertFact,
            this.brItmInsertFile,
            this.brItmInsertHypLink,
            this.brItmInsertImage,
            this.brItmInsertTxtBx,
            this.brItmInsertBkgrdImage});
      this.parentInsertItem.MergeOrder = 3;
      this.parentInsertItem.SeparatorIndices.AddRange(new int[] {
            4,
            5,
            6});
      this.parentInsertItem.Text = "&Insert";
      // 
      // brItmInsertFile
      // 
      this.brItmInsertFile.CategoryIndex = 0;
      this.brItmInsertFile.ID = "File";
      this.brItmInsertFile.Text = "File";
      this.brItmInsertFile.Click += new System.EventHandler(this.brItmInsertFile_Click);
      // 
      // brItmInsertRef
      // 
      this.brItmInsertRef.CategoryIndex = 0;
      this.brItmInsertRef.ID = "Insert Reference";
      this.brItmInsertRef.ImageIndex = 7;
      this.brItmInsertRef.ImageList = this.imgListNewIcons;
      this.brItmInsertRef.MergeOrder = 25;
      this.brItmInsertRef.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
      this.brItmInsertRef.Text = "Insert Reference...";
      this.brItmInsertRef.Click += new System.EventHandler(this.brItmInsertCit_click);
      // 
      // brItmInsertFact
      // 
      this.brItmInsertFact.CategoryIndex = 0;
      this.brItmInsertFact.ID = "Insert Fact";
      this.brItmInsertFact.ImageIndex = 8;
      this.brItmInsertFact.ImageList = this.imgListNewIcons;
      this.brItmInsertFact.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndText;
      this.brItmInsertFact.Text = "Insert Fact...";
      this.brItmInsertFact.Click += new System.EventHandler(this.brItmInsertFact_Click);
      // 
      // brItmInsertImage
      // 
      this.brItmInsertImage.CategoryIndex = 0;
      this.brItmInsertImage.ID = "Image...";
      this.brItmInsertImage.Text = "Image...";
      this.brItmInsertImage.Click += new System.EventHandler(this.brItmInsertImage_Click);
      // 
      // brItmInsertHypLink
      // 
      this.brItmInsertHypLink.CategoryIndex = 0;
      this.brItmInsertHypLink.ID = "Hyperlink";
      this.brItmInsertHypLink.Text = "Hyperlink...";
      this.brItmInsertHypLink.ImageIndex = 11;
      this.brItmInsertHypLink.ImageList = this.imageList1;
      this.brItmInsertHypLink.Click += new System.EventHandler(this.brItmInsertHypLink_Click);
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
      // brItmInsertPgBrk
      // 
      this.brItmInsertPgBrk.CategoryIndex = 0;
      this.brItmInsertPgBrk.ID = "Page Break";
      this.brItmInsertPgBrk.Text = "Page Break";
      this.brItmInsertPgBrk.Click += new System.EventHandler(this.brItmInsertPgBrk_Click);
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
      // parentFormatItem
      // 
      this.parentFormatItem.CategoryIndex = 4;
      this.parentFormatItem.ID = "Format";
      this.parentFormatItem.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.brItmFormatChar,
            this.parentParagraphItem,
            this.parentBulletNumItem,
            this.brItmFormatTab,
            this.brItmFormatTxtClr,
            this.brItmFormatTxtBgClr,
            this.brItmFormatRefStyles});
      this.parentFormatItem.MergeOrder = 6;
      this.parentFormatItem.SeparatorIndices.AddRange(new int[] {
            3,
            6});
      this.parentFormatItem.Text = "Format";
      // 
      // brItmFormatChar
      // 
      this.brItmFormatChar.CategoryIndex = 4;
      this.brItmFormatChar.ID = "Character";
      this.brItmFormatChar.Text = "Font...";
      this.brItmFormatChar.ImageList = this.imgListNewIcons;
      this.brItmFormatChar.ImageIndex = 9;
      this.brItmFormatChar.Click += new System.EventHandler(this.brItmFormatChar_Click);
      // 
      // parentParagraphItem
      // 
      this.parentParagraphItem.CategoryIndex = 4;
      this.parentParagraphItem.ID = "Paragraph";
      this.parentParagraphItem.ImageList = this.imgListNewIcons;
      this.parentParagraphItem.ImageIndex = 10;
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
      this.brItmFormatTab.ID = "Tabs...";
      this.brItmFormatTab.MergeOrder = 2;
      this.brItmFormatTab.Text = "Tabs...";
      this.brItmFormatTab.Click += new System.EventHandler(this.brItmFormatTab_Click);
      // 
      // parentBulletNumItem
      // 
      this.parentBulletNumItem.CategoryIndex = 4;
      this.parentBulletNumItem.ID = "Bullets and Numbering";
      this.parentBulletNumItem.ImageIndex = 18;
      this.parentBulletNumItem.ImageList = this.imageList1;
      this.parentBulletNumItem.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.brItmFormatBultsNosIncLvl,
            this.brItmFormatBultsNosDecLvl,
            this.brItmFormatBultsNos123,
            this.brItmFormatBultsNosBullets});
      this.parentBulletNumItem.SeparatorIndices.AddRange(new int[] {
            2});
      this.parentBulletNumItem.Text = "Bullets and Numbering";
      // 
      // brItmFormatBultsNosIncLvl
      // 
      this.brItmFormatBultsNosIncLvl.CategoryIndex = 4;
      this.brItmFormatBultsNosIncLvl.ID = "Increase Level";
      this.brItmFormatBultsNosIncLvl.Text = "Increase Level";
      this.brItmFormatBultsNosIncLvl.Click += new System.EventHandler(this.brItmFormatBultsNosIncLvl_Click);
      // 
      // brItmFormatBultsNosDecLvl
      // 
      this.brItmFormatBultsNosDecLvl.CategoryIndex = 4;
      this.brItmFormatBultsNosDecLvl.ID = "Decrease Level";
      this.brItmFormatBultsNosDecLvl.Text = "Decrease Level";
      this.brItmFormatBultsNosDecLvl.Click += new System.EventHandler(this.brItmFormatBultsNosDecLvl_Click);
      // 
      // brItmFormatBultsNos123
      // 
      this.brItmFormatBultsNos123.CategoryIndex = 4;
      this.brItmFormatBultsNos123.ID = "1, 2, 3";
      this.brItmFormatBultsNos123.ImageIndex = 13;
      this.brItmFormatBultsNos123.ImageList = this.imageList1;
      this.brItmFormatBultsNos123.Text = "1, 2, 3";
      this.brItmFormatBultsNos123.Click += new System.EventHandler(this.brItmFormatBultsNos123_Click);
      // 
      // brItmFormatBultsNosBullets
      // 
      this.brItmFormatBultsNosBullets.CategoryIndex = 4;
      this.brItmFormatBultsNosBullets.ID = "Bullets";
      this.brItmFormatBultsNosBullets.ImageIndex = 18;
      this.brItmFormatBultsNosBullets.ImageList = this.imageList1;
      this.brItmFormatBultsNosBullets.Text = "Bullets";
      this.brItmFormatBultsNosBullets.Click += new System.EventHandler(this.brItmFormatBultsNosBullets_Click);
      // 
      // brItmFormatRefStyles
      // 
      this.brItmFormatRefStyles.CategoryIndex = 4;
      this.brItmFormatRefStyles.ID = "Reference Styles...";
      this.brItmFormatRefStyles.Text = "Reference Styles...";
      this.brItmFormatRefStyles.Click += new System.EventHandler(this.brItmFormatRefStyles_Click);
      // 
      // brItmFormatTxtClr
      // 
      this.brItmFormatTxtClr.CategoryIndex = 4;
      this.brItmFormatTxtClr.ID = "Text Color...";
      this.brItmFormatTxtClr.ImageIndex = 5;
      this.brItmFormatTxtClr.ImageList = this.barItmsImageList;
      this.brItmFormatTxtClr.MergeOrder = 10;
      this.brItmFormatTxtClr.Text = "Text Color...";
      this.brItmFormatTxtClr.Tooltip = "Font Color";
      this.brItmFormatTxtClr.Click += new System.EventHandler(this.brItmFormatTxtClr_Click);
      // 
      // brItmFormatTxtBgClr
      // 
      this.brItmFormatTxtBgClr.CategoryIndex = 4;
      this.brItmFormatTxtBgClr.ID = "Text Background Color...";
      this.brItmFormatTxtBgClr.ImageIndex = 6;
      this.brItmFormatTxtBgClr.ImageList = this.barItmsImageList;
      this.brItmFormatTxtBgClr.MergeOrder = 11;
      this.brItmFormatTxtBgClr.Text = "Text Background Color...";
      this.brItmFormatTxtBgClr.Tooltip = "Highlight";
      this.brItmFormatTxtBgClr.Click += new System.EventHandler(this.brItmFormatTxtBgClr_Click);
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
      this.brItmToolsSpellCheck.ImageIndex = 5;
      this.brItmToolsSpellCheck.ImageList = this.bulletImages;
      this.brItmToolsSpellCheck.MergeOrder = 12;
      this.brItmToolsSpellCheck.Shortcut = System.Windows.Forms.Shortcut.F7;
      this.brItmToolsSpellCheck.Text = "&Spell Check...";
      this.brItmToolsSpellCheck.Click += new System.EventHandler(this.OnBrItmToolsSpellCheckClick);
      // 
      // parentBarItem1
      // 
      this.parentBarItem1.CategoryIndex = 1;
      this.parentBarItem1.ID = "Outliner";
      this.parentBarItem1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.btnPreviewDocument,
            this.parentBarItem4,
            this.btnExpandAll,
            this.btnPromoteNode,
            this.btnDemoteNode,
            this.btnInsertNodeAbove,
            this.btnInsertNodeBelow,
            this.btnNewSubSection,
            this.barItem2,
            this.btnDown,
            this.btnDeleteNode});
      this.parentBarItem1.MergeOrder = 6;
      this.parentBarItem1.SeparatorIndices.AddRange(new int[] {
            3,
            5,
            8});
      this.parentBarItem1.Text = "&Outliner";
      // 
      // btnPreviewDocument
      // 
      this.btnPreviewDocument.CategoryIndex = 3;
      this.btnPreviewDocument.ID = "Preview";
      this.btnPreviewDocument.Text = "Preview Document";
      this.btnPreviewDocument.Click += new System.EventHandler(this.btnPreviewDocument_Click);
      // 
      // btnExpandAll
      // 
      this.btnExpandAll.CategoryIndex = 3;
      this.btnExpandAll.ID = "Expand All";
      this.btnExpandAll.Text = "Expand All";
      this.btnExpandAll.Shortcut = System.Windows.Forms.Shortcut.F6;
      this.btnExpandAll.Click += new System.EventHandler(this.OnBtnExpandAll_Click);
      // 
      // parentBarItem4
      // 
      this.parentBarItem4.CategoryIndex = 1;
      this.parentBarItem4.ID = "Outline Style";
      this.parentBarItem4.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.btnStandardFormat,
            this.btnScientificFormat});
      this.parentBarItem4.Text = "Outline Style";
      // 
      // btnStandardFormat
      // 
      this.btnStandardFormat.CategoryIndex = 1;
      this.btnStandardFormat.ID = "Standard Outline format : I, A, 1, a, (1), (a)";
      this.btnStandardFormat.Text = "Academic Outline format : I, A, 1, a, (1), (a) etc.";
      this.btnStandardFormat.Click += new System.EventHandler(this.btnStandardFormat_Click);
      // 
      // btnScientificFormat
      // 
      this.btnScientificFormat.CategoryIndex = 1;
      this.btnScientificFormat.ID = "Business/Scientific : 1, 1.1, 1.2, 1.2.1 etc.";
      this.btnScientificFormat.Text = "Business/Scientific : 1, 1.1, 1.2, 1.2.1 etc.";
      this.btnScientificFormat.Checked = true;
      this.btnScientificFormat.Click += new System.EventHandler(this.btnScientificFormat_Click);
      // 
      // parentHelpItem
      // 
      this.parentHelpItem.CategoryIndex = 4;
      this.parentHelpItem.ID = "Help";
      this.parentHelpItem.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.brItmHelp,
            this.brItmAbout});
      this.parentHelpItem.Text = "Help";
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
      this.brItmAbout.Text = "&About Outline";
      // 
      // bar2
      // 
      this.bar2.BarName = "Outliner Toolbar";
      this.bar2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.btnPromoteNode,
            this.btnDemoteNode,
            this.barItem2,
            this.btnDown,
            this.btnInsertNodeAbove,
            this.btnInsertNodeBelow,
            this.btnNewSubSection,
            this.btnPreviewDocument});
      this.bar2.Manager = this.mainFrameBarManager1;
      this.bar2.SeparatorIndices.AddRange(new int[] {
            7,
            8});
      // 
      // stndBar
      // 
      this.stndBar.BarName = "Standard";
      this.stndBar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.btnNewOutline,
            this.btnOpenOutline,
            this.btnSaveOutline,
            this.brItmPrint,
            this.brItmToolsSpellCheck,
            this.cutItem,
            this.copyItem,
            this.pasteItem,
            this.undoItem,
            this.redoItem,
            this.findItem,
            this.brItmInsertPageNo,
            this.brItmInsertPageCount,
            this.brItmInsertDateTime,
            this.brItmInsertRef,
            this.brItmVwBuildBiBlio});
      this.stndBar.Manager = this.mainFrameBarManager1;
      this.stndBar.SeparatorIndices.AddRange(new int[] {
            3,
            5,
            8,
            10,
            11,
            14,
            15});
      // 
      // buttonBar
      // 
      this.buttonBar.BarName = "Formatting";
      this.buttonBar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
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
      this.buttonBar.Manager = this.mainFrameBarManager1;
      this.buttonBar.SeparatorIndices.AddRange(new int[] {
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
      this.cmbBrItmFontSize.TextBoxValue = "12";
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
      this.brItmFormatBold.Click += new System.EventHandler(this.brItmFormatBold_Click);
      // 
      // brItmFormatItalic
      // 
      this.brItmFormatItalic.CategoryIndex = 4;
      this.brItmFormatItalic.ID = "Italic";
      this.brItmFormatItalic.ImageIndex = 22;
      this.brItmFormatItalic.ImageList = this.imageList1;
      this.brItmFormatItalic.MergeOrder = 8;
      this.brItmFormatItalic.Text = "Italic";
      this.brItmFormatItalic.Click += new System.EventHandler(this.brItmFormatItalic_Click);
      // 
      // brItmFormatUnderline
      // 
      this.brItmFormatUnderline.CategoryIndex = 4;
      this.brItmFormatUnderline.ID = "Underline";
      this.brItmFormatUnderline.ImageIndex = 21;
      this.brItmFormatUnderline.ImageList = this.imageList1;
      this.brItmFormatUnderline.MergeOrder = 9;
      this.brItmFormatUnderline.Text = "Underline";
      this.brItmFormatUnderline.Click += new System.EventHandler(this.brItmFormatUnderline_Click);
      // 
      // brItmAllignLeft
      // 
      this.brItmAllignLeft.CategoryIndex = 4;
      this.brItmAllignLeft.ID = "Allign Left";
      this.brItmAllignLeft.ImageIndex = 28;
      this.brItmAllignLeft.ImageList = this.imageList1;
      this.brItmAllignLeft.MergeOrder = 15;
      this.brItmAllignLeft.Text = "Allign Left";
      this.brItmAllignLeft.Click += new System.EventHandler(this.brItmAllignLeft_Click);
      // 
      // brItmAllignCenter
      // 
      this.brItmAllignCenter.CategoryIndex = 4;
      this.brItmAllignCenter.ID = "Center";
      this.brItmAllignCenter.ImageIndex = 16;
      this.brItmAllignCenter.ImageList = this.imageList1;
      this.brItmAllignCenter.MergeOrder = 16;
      this.brItmAllignCenter.Text = "Center";
      this.brItmAllignCenter.Click += new System.EventHandler(this.brItmAllignCenter_Click);
      // 
      // brItmAllignRight
      // 
      this.brItmAllignRight.CategoryIndex = 4;
      this.brItmAllignRight.ID = "Allign Right";
      this.brItmAllignRight.ImageIndex = 15;
      this.brItmAllignRight.ImageList = this.imageList1;
      this.brItmAllignRight.MergeOrder = 17;
      this.brItmAllignRight.Text = "Allign Right";
      this.brItmAllignRight.Click += new System.EventHandler(this.brItmAllignRight_Click);
      // 
      // brItmAllignJustify
      // 
      this.brItmAllignJustify.CategoryIndex = 4;
      this.brItmAllignJustify.ID = "Justify";
      this.brItmAllignJustify.ImageIndex = 17;
      this.brItmAllignJustify.ImageList = this.imageList1;
      this.brItmAllignJustify.MergeOrder = 18;
      this.brItmAllignJustify.Text = "Justify";
      this.brItmAllignJustify.Click += new System.EventHandler(this.brItmAllignJustify_Click);
      // 
      // barItemContext
      // 
      this.barItemContext.CategoryIndex = 5;
      this.barItemContext.ID = "Context";
      this.barItemContext.Text = "Context";
      // 
      // barItem3
      // 
      this.barItem3.CategoryIndex = 1;
      this.barItem3.ID = "Forced Promote";
      this.barItem3.Text = "Forced Promote";
      // 
      // barItem4
      // 
      this.barItem4.CategoryIndex = 1;
      this.barItem4.ID = "Forced Demote";
      this.barItem4.Text = "Forced Demote";
      // 
      // barItem1
      // 
      this.barItem1.CategoryIndex = 1;
      this.barItem1.ID = "Show DataTable";
      this.barItem1.Text = "Show DataTable";
      // 
      // parentBarItem3
      // 
      this.parentBarItem3.CategoryIndex = 1;
      this.parentBarItem3.ID = "Debug";
      this.parentBarItem3.Text = "Debug";
      // 
      // prntBrItmEdit
      // 
      this.prntBrItmEdit.CategoryIndex = 2;
      this.prntBrItmEdit.ID = "Context_1";
      this.prntBrItmEdit.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.undoItem,
            this.redoItem,
            this.cutItem,
            this.copyItem,
            this.pasteItem,
            this.selectAllItem,
            this.findItem,
            this.replaceItem,
            this.btnAddUpdAssignmt,
            this.brItmInsertRef,
            this.brItmInsertFact});
      this.prntBrItmEdit.SeparatorIndices.AddRange(new int[] {
            2,
            5,
            6,
            8});
      // 
      // cmdShowOutlinerOnSide
      // 
      this.cmdShowOutlinerOnSide.CategoryIndex = -1;
      this.cmdShowOutlinerOnSide.ID = "_190";
      // 
      // saveFileDialog
      // 
      this.saveFileDialog.DefaultExt = "seo";
      this.saveFileDialog.Filter = "ElneDor Outliner Files|*.seo";
      // 
      // openFileDialog
      // 
      this.openFileDialog.Filter = "ElneDor Outline Files|*.seo";
      this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.OnOpenFileDialog_FileOk);
      // 
      // outlineDataTable
      // 
      this.outlineDataTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.colID,
            this.colParentID,
            this.colName,
            this.colRTF,
            this.colFontName,
            this.colFontSize,
            this.colFontHTMLColor});
      this.outlineDataTable.TableName = "Table1";
      // 
      // colRTF
      // 
      this.colRTF.ColumnName = "RTF";
      // 
      // colFontName
      // 
      this.colFontName.ColumnName = "FontName";
      // 
      // colFontSize
      // 
      this.colFontSize.ColumnName = "FontSize";
      this.colFontSize.DataType = typeof(int);
      // 
      // colFontHTMLColor
      // 
      this.colFontHTMLColor.ColumnName = "FontHTMLColor";
      // 
      // outlineDS
      // 
      this.outlineDS.DataSetName = "NewDataSet";
      this.outlineDS.Locale = new System.Globalization.CultureInfo("en-US");
      this.outlineDS.Tables.AddRange(new System.Data.DataTable[] {
            this.outlineDataTable});
      // 
      // splitter1
      // 
      this.splitter1.Location = new System.Drawing.Point(224, 78);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new System.Drawing.Size(3, 584);
      this.splitter1.TabIndex = 6;
      this.splitter1.TabStop = false;
      // 
      // popupMenu2
      // 
      this.popupMenu2.ParentBarItem = this.prntBrItmEdit;
      // 
      // OutlinerForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(912, 662);
      this.Controls.Add(this.splitter1);
      this.Controls.Add(this.btnUp);
      this.Controls.Add(this.treeOutline);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "OutlinerForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Untitled - ElneDor Outliner Document";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.OnOutlinerFormClosing);
      this.Load += new System.EventHandler(this.OutlinerForm_Load);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.OutlinerForm_Paint);
      ((System.ComponentModel.ISupportInitialize)(this.treeOutline)).EndInit();
      this.btnUp.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.pnlButton.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.tabs)).EndInit();
      this.tabs.ResumeLayout(false);
      this.tabWebsites.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridWebsites)).EndInit();
      this.tabResources.ResumeLayout(false);
      this.tabCitations.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridRefs)).EndInit();
      this.tabFacts.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridFacts)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManager1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.outlineDataTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.outlineDS)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.resourcesDataView_)).EndInit();
      this.ResumeLayout(false);

		}
	}
}
