/*
 * Runs a spreadsheet window whose grid cells default to formula cells, with menus, toolbars and
 * context menus routed to handlers for file, edit, insert, format and chart commands. Sheets are
 * written and read as binary grid models, while charts drawn from cell ranges live in BorderPanel
 * controls on the grid and are saved to a hidden companion file as one serialized StringBuilder of
 * separator-delimited records. On save, SaveCharts gathers one record per panel through
 * GetChartProperties and SerializeCharts writes them; on load, DesrializeChatrs splits the file
 * and CreateChart rebuilds each chart through InitializeChartData and InitializeChartAppearance.
 * The fields chartCtrl, chartPropTbl and borderPnl are shared working state for the chart being
 * built, so those steps must run in order for one chart at a time. Formatting handlers read the
 * selection, build a GridStyleInfo and apply it with ChangeCells, and the address box translates
 * between letter-number addresses and grid coordinates.
 */
using Syncfusion.Styles;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

namespace ZentaLor
{
	/// <summary>
	/// Spreadsheet window with a formula grid, formatting toolbars, printing and charts. Charts are
	/// hosted on the grid and saved in a companion ".chart" file beside the ".ses" sheet.
	/// </summary>
	public class SpreadSheetForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Right-click menu for the grid itself: cut, copy, paste, insert row, insert column and
		/// format cells, each sharing a handler with the matching menu bar item.
		/// </summary>
		private ContextMenu contextMenu1;
		/// <summary>
		/// Right-click menu for a chart panel; InitializeComponent adds only the Delete item to it.
		/// </summary>
		private ContextMenu contextMenu2;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private MenuItem menuItem3;
		private MenuItem menuItem4;
		private MenuItem menuItem5;
		private MenuItem menuItem8;
		private MenuItem menuChartType;
		private MenuItem menuChartSeries;
		private MenuItem menuChartDelete;
        /// <summary>
        /// An empty string means the sheet has never been saved. Save then behaves as Save As, and
        /// chart paths cannot be derived.
        /// </summary>
        private string currentFileName = string.Empty;
		/// <summary>
		/// Formula bar docked at the top, holding the address box on the left and the formula text
		/// box filling the rest.
		/// </summary>
		private Panel panel1;
		/// <summary>
		/// Main grid. Its Controls collection also holds the chart panels, which is how saving,
		/// scrolling and deleting find every chart.
		/// </summary>
		private GridControl gridControl1;
		private Panel panel2;
        /// <summary>
        /// Edits the current cell's text of whichever grid it is wired to; SpreadSheetForm_Load and
        /// the splitter pane handlers do the wiring.
        /// </summary>
        private GridAwareTextBox textBox1;
        /// <summary>
        /// Hosts the grid and can split it into extra panes in both directions, each of which
        /// raises PaneCreated or PaneClosing.
        /// </summary>
        private Syncfusion.Windows.Forms.SplitterControl splitterControl1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager mainFrameBarManager1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBrItmFile;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar2;
        /// <summary>
        /// Address box: getCurrent writes the current cell's address into it, and OnComboBoxKeyDown
        /// reads a typed address back on Enter.
        /// </summary>
        private ComboBox comboBox1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBrItmEdit;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBrItmView;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBrItmInsert;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBrItmFormat;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBrItmHelp;
        private System.Windows.Forms.ImageList imageList1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnNewSpreadSheet;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnSaveSpreadSheet;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnSaveAsSpreadSheet;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnOpenSpreadSheet;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmExport;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPageSetup;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPrintPrw;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPrint;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmExit;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmUndo;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmRedo;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmCut;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmCopy;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmPaste;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmDel;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmSelectAll;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFind;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmReplace;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ToolbarListBarItem lstTbItm;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsCells;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsRows;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsColumns;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmInsChart;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatCells;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatRowHeight;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatColWidth;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmFormatStyle;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmHelp;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAbtSS;
        private System.Windows.Forms.OpenFileDialog openFileDlg;
        /// <summary>
        /// Shared by Save and Save As; its FileOk handler rejects a name that lacks ".ses".
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDlg;
        private Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar3;
        /// <summary>
        /// The image index of the bold, italic, underline and alignment buttons doubles as their on
        /// or off display; gridCellClick and the click handlers keep it in step with the cells.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmBold;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmItalic;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmUnderLine;
        private System.ComponentModel.IContainer components;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem cmbBrItmFontName;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem cmbBrItmFontSize;
        /// <summary>
        /// Supplies the font list shown by the font-name combo; it is kept invisible on the form
        /// itself.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.FontListBox fontListBox1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAlignLeft;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAlignRight;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem brItmAlignCenter;
        /// <summary>
        /// The ranges and style fields are shared between OnBrItmFormatCellsClick and
        /// OnApplyButtonClick.
        /// </summary>
        private Syncfusion.Windows.Forms.Grid.GridRangeInfoList ranges;
        private Syncfusion.Windows.Forms.Grid.GridStyleInfo style;
        /// <summary>
        /// Null until Page Setup first runs; print and preview test for null before applying it.
        /// </summary>
        private System.Drawing.Printing.PageSettings storedPageSettings = null;
        /// <summary>
        /// Set by OnSaveSpreadSheetClick and read by OnSpreadSheetFormClosing to decide whether
        /// closing may go on.
        /// </summary>
        private bool isSaved = false;
        /// <summary>
        /// The chart most recently built by OnbrItmInsChartClick or CreateChart.
        /// InitializeChartData, InitializeChartAppearance and ChartControlSeries_PrepareStyle act
        /// on this field rather than on a parameter, so it must already hold the chart they are
        /// meant for.
        /// </summary>
        private ChartControl chartCtrl;
        /// <summary>
        /// Panel of the most recently built chart. Each build replaces this reference, while
        /// earlier panels stay on the grid's Controls.
        /// </summary>
        private BorderPanel borderPnl;
        /// <summary>
        /// Property table of the chart being built. A new one is created for each chart and ends up
        /// as that chart's Tag.
        /// </summary>
        private Hashtable chartPropTbl = null;
        /// <summary>
        /// Chart panel last pressed with the mouse. Dragging and the chart Delete item act on it.
        /// </summary>
        private BorderPanel activeBorderPnl;


		/// <summary>
		/// Gives a blank, never-saved sheet; Main and the New command both use it.
		/// </summary>
		public SpreadSheetForm()
		{
			InitializeComponent();
		}

        /// <summary>
        /// A null fileName gives an empty sheet. Otherwise the model, title and currentFileName are
        /// set before the charts load, since the chart path comes from currentFileName.
        /// </summary>
        public SpreadSheetForm(string fileName)
        {
            // The controls must exist before the designer-built model can be replaced by the
            // loaded one.
            InitializeComponent();
            if (fileName != null)
            {
                // The loaded model takes the place of the one InitializeComponent configured, and
                // an exception here propagates to whoever constructs the form.
                gridControl1.Model = GridModel.LoadBinary(fileName);
                this.Text = fileName;
                this.currentFileName = fileName;
                // A sheet with no companion chart file loads with no charts and no error.
                this.DesrializeChatrs();
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SpreadSheetForm));
            this.contextMenu1 = new ContextMenu();
			this.menuItem1 = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.menuItem3 = new MenuItem();
			this.menuItem4 = new MenuItem();
			this.menuItem5 = new MenuItem();
			this.menuItem8 = new MenuItem();
            this.contextMenu2 = new ContextMenu();
			this.menuChartDelete = new MenuItem();
			this.menuChartType = new MenuItem();
			this.menuChartSeries = new MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBox1 = new Syncfusion.Windows.Forms.Grid.GridAwareTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.gridControl1 = new Syncfusion.Windows.Forms.Grid.GridControl();
            this.splitterControl1 = new Syncfusion.Windows.Forms.SplitterControl();
            this.mainFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.MainFrameBarManager(this.components, this);
            this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Menus");
            this.parentBrItmFile = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.btnNewSpreadSheet = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnOpenSpreadSheet = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.btnSaveSpreadSheet = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.btnSaveAsSpreadSheet = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmExport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmPageSetup = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmPrintPrw = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmPrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmExit = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBrItmEdit = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.brItmUndo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmRedo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmCut = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmCopy = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmDel = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmSelectAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmFind = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmReplace = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBrItmView = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.lstTbItm = new Syncfusion.Windows.Forms.Tools.XPMenus.ToolbarListBarItem();
            this.parentBrItmInsert = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.brItmInsCells = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmInsRows = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmInsColumns = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmInsChart = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBrItmFormat = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.brItmFormatCells = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmFormatRowHeight = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmFormatColWidth = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBrItmHelp = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.brItmHelp = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmAbtSS = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.bar2 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Standard");
            this.bar3 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.mainFrameBarManager1, "Formatting");
            this.cmbBrItmFontName = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
            this.fontListBox1 = new Syncfusion.Windows.Forms.Tools.FontListBox();
            this.cmbBrItmFontSize = new Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem();
            this.brItmBold = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmItalic = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmUnderLine = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmAlignLeft = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmAlignRight = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmAlignCenter = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.brItmFormatStyle = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.splitterControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManager1)).BeginInit();
            this.SuspendLayout();
            //
            // contextMenu1
            //
			this.contextMenu1.MenuItems.AddRange(new MenuItem[] {this.menuItem1,this.menuItem2,this.menuItem3,this.menuItem4,this.menuItem5,this.menuItem8});
            //
            // menuItem1
            //
			this.menuItem1.Index = 0;
			this.menuItem1.Shortcut = Shortcut.CtrlX;
			this.menuItem1.Text = "Cut";

            this.menuItem1.Click += new EventHandler(this.OnBrItmCutClick);
            //
            // menuItem2
            //
			this.menuItem2.Index = 1;
			this.menuItem2.Shortcut = Shortcut.CtrlC;
			this.menuItem2.Text = "Copy";

            this.menuItem2.Click += new EventHandler(this.OnBrItmCopyClick);
            //
            // menuItem3
            //
			this.menuItem3.Index = 2;
			this.menuItem3.Shortcut = Shortcut.CtrlV;
			this.menuItem3.Text = "Paste";

            this.menuItem3.Click += new EventHandler(this.OnBrItmPasteClick);
            //
            // menuItem4
            //
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "Insert Row";

            this.menuItem4.Click += new EventHandler(this.OnBrItmInsRowsClick);
            //
            // menuItem5
            //
            this.menuItem5.Index = 4;
            this.menuItem5.Text = "Insert Column";

            this.menuItem5.Click += new EventHandler(this.OnBrItmInsColumnsClick);
            //
            // menuItem8
            //
            this.menuItem8.Index = 5;
            this.menuItem8.Text = "Format Cells...";

            this.menuItem8.Click += new EventHandler(this.OnBrItmFormatCellsClick);
            //
            // contextMenu2
            //
			this.contextMenu2.MenuItems.AddRange(new MenuItem[] {this.menuChartDelete});
			this.menuChartDelete.Index = 0;
			this.menuChartDelete.Text = "Delete";
            this.menuChartDelete.Click += new EventHandler(this.OnChartDeleteClick);            

			this.menuChartType.Index = 1;
			this.menuChartType.Text = "Chart Type...";

			this.menuChartSeries.Index = 2;
			this.menuChartSeries.Text = "Series...";
            
            //
            // panel1
            //
			this.panel1.CausesValidation = false;
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 78);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(912, 22);
			this.panel1.TabIndex = 1;
			//
			// textBox1
			//
			this.textBox1.AcceptsReturn = true;
			this.textBox1.DisabledBackColor = System.Drawing.SystemColors.Window;
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.EnabledBackColor = System.Drawing.SystemColors.Window;
			this.textBox1.Location = new System.Drawing.Point(104, 0);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(808, 20);
			this.textBox1.TabIndex = 1;
			this.textBox1.TabStop = false;
            this.textBox1.TextChanged += new System.EventHandler(this.spreadTextChanged);
            //
            // panel2
            //
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this.comboBox1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(104, 22);
			this.panel2.TabIndex = 0;
            //
            // comboBox1
            //
			this.comboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.comboBox1.Location = new System.Drawing.Point(0, 0);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(104, 21);
			this.comboBox1.TabIndex = 0;
			this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnComboBoxKeyDown);
			
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			
            //
            // gridControl1
            //
            this.gridControl1.AllowDrop = true;
			this.gridControl1.ColCount = 26;
			this.gridControl1.ExcelLikeCurrentCell = true;
			this.gridControl1.ExcelLikeSelectionFrame = true;
			this.gridControl1.FillSplitterPane = true;
			this.gridControl1.HorizontalThumbTrack = true;
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Properties.GridLineColor = System.Drawing.Color.FromArgb(57, 73, 122);
			this.gridControl1.Model.Options.SelectCellsMouseButtonsMask = System.Windows.Forms.MouseButtons.Left;
			this.gridControl1.RowCount = 135;
			this.gridControl1.Size = new System.Drawing.Size(891, 541);
			this.gridControl1.SmartSizeBox = false;
			this.gridControl1.Text = "gridControl1";
			this.gridControl1.ThemesEnabled = true;
			this.gridControl1.VerticalScrollTips = true;
			this.gridControl1.VerticalThumbTrack = true;
            this.gridControl1.CellClick += new GridCellClickEventHandler(this.gridCellClick);
            this.gridControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnGridControlMouseDown);
            this.gridControl1.CurrentCellMoved += new GridCurrentCellMovedEventHandler(this.getCurrent);
            this.gridControl1.DragOver += new System.Windows.Forms.DragEventHandler(this.OnGridControlDragOver);
            this.gridControl1.VScrollBar.Scroll += new ScrollEventHandler(this.OnGridScrollBarScroll);
            this.gridControl1.HScrollBar.Scroll += new ScrollEventHandler(this.OnGridScrollBarScroll);
		
            //
            // splitterControl1
            //
            this.splitterControl1.Controls.Add(this.gridControl1);
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitterControl1.Location = new System.Drawing.Point(0, 100);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(912, 562);
            this.splitterControl1.SplitBars = ((Syncfusion.Windows.Forms.DynamicSplitBars)((Syncfusion.Windows.Forms.DynamicSplitBars.SplitBarVertical | Syncfusion.Windows.Forms.DynamicSplitBars.SplitBarHorizontal)));
            this.splitterControl1.TabIndex = 2;
            this.splitterControl1.Text = "splitterControl1";
            this.splitterControl1.ThemesEnabled = true;
            this.splitterControl1.PaneClosing += new Syncfusion.Windows.Forms.SplitterPaneEventHandler(this.splitterControl1_PaneClosing);
            this.splitterControl1.PaneCreated += new Syncfusion.Windows.Forms.SplitterPaneEventHandler(this.splitterControl1_PaneCreated);
            //
            // mainFrameBarManager1
            //
            this.mainFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("mainFrameBarManager1.BarPositionInfo")));
            this.mainFrameBarManager1.Bars.Add(this.bar1);
            this.mainFrameBarManager1.Bars.Add(this.bar2);
            this.mainFrameBarManager1.Bars.Add(this.bar3);
            this.mainFrameBarManager1.CurrentBaseFormType = "";
            this.mainFrameBarManager1.Form = this;
            this.mainFrameBarManager1.ImageList = null;
            this.mainFrameBarManager1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                              this.parentBrItmFile,
                                                                                                              this.parentBrItmEdit,
                                                                                                              this.parentBrItmView,
                                                                                                              this.parentBrItmInsert,
                                                                                                              this.parentBrItmFormat,
                                                                                                              this.parentBrItmHelp,
                                                                                                              this.btnNewSpreadSheet,
                                                                                                              this.btnOpenSpreadSheet,
                                                                                                              this.btnSaveSpreadSheet,
                                                                                                              this.btnSaveAsSpreadSheet,
                                                                                                              this.brItmExport,
                                                                                                              this.brItmPageSetup,
                                                                                                              this.brItmPrintPrw,
                                                                                                              this.brItmPrint,
                                                                                                              this.brItmExit,
                                                                                                              this.brItmUndo,
                                                                                                              this.brItmRedo,
                                                                                                              this.brItmCut,
                                                                                                              this.brItmCopy,
                                                                                                              this.brItmPaste,
                                                                                                              this.brItmDel,
                                                                                                              this.brItmSelectAll,
                                                                                                              this.brItmFind,
                                                                                                              this.brItmReplace,
                                                                                                              this.lstTbItm,
                                                                                                              this.brItmInsCells,
                                                                                                              this.brItmInsRows,
                                                                                                              this.brItmInsColumns,
                                                                                                              this.brItmInsChart,
                                                                                                              this.brItmFormatCells,
                                                                                                              this.brItmFormatRowHeight,
                                                                                                              this.brItmFormatColWidth,
                                                                                                              this.brItmFormatStyle,
                                                                                                              this.brItmHelp,
                                                                                                              this.brItmAbtSS,
                                                                                                              this.brItmBold,
                                                                                                              this.brItmItalic,
                                                                                                              this.brItmUnderLine,
                                                                                                              this.cmbBrItmFontName,
                                                                                                              this.cmbBrItmFontSize,
                                                                                                              this.brItmAlignLeft,
                                                                                                              this.brItmAlignRight,
                                                                                                              this.brItmAlignCenter});
            this.mainFrameBarManager1.LargeImageList = null;
            this.mainFrameBarManager1.ResetCustomization = false;
            this.mainFrameBarManager1.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            //
            // bar1
            //
            this.bar1.BarName = "Menus";
            this.bar1.BarStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)((((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomizing | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.IsMainMenu) | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateWhenVertical) | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible)));
            this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                              this.parentBrItmFile,
                                                                                              this.parentBrItmEdit,
                                                                                              this.parentBrItmView,
                                                                                              this.parentBrItmInsert,
                                                                                              this.parentBrItmFormat,
                                                                                              this.parentBrItmHelp});
            this.bar1.Manager = this.mainFrameBarManager1;
            //
            // parentBrItmFile
            //
            this.parentBrItmFile.CategoryIndex = 0;
            this.parentBrItmFile.ID = "&File";
            this.parentBrItmFile.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.btnNewSpreadSheet,
                                                                                                         this.btnOpenSpreadSheet,
                                                                                                         this.btnSaveSpreadSheet,
                                                                                                         this.btnSaveAsSpreadSheet,
                                                                                                         this.brItmExport,
                                                                                                         this.brItmPageSetup,
                                                                                                         this.brItmPrintPrw,
                                                                                                         this.brItmPrint,
                                                                                                         this.brItmExit});
            this.parentBrItmFile.MergeOrder = 1;
            this.parentBrItmFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.parentBrItmFile.SeparatorIndices.AddRange(new int[] {2, 4, 5, 8});
            this.parentBrItmFile.Text = "&File";
            //
            // btnNewSpreadSheet
            //
            this.btnNewSpreadSheet.CategoryIndex = 0;
            this.btnNewSpreadSheet.ID = "&New";
            this.btnNewSpreadSheet.ImageIndex = 3;
            this.btnNewSpreadSheet.ImageList = this.imageList1;
            this.btnNewSpreadSheet.Text = "&New";
            this.btnNewSpreadSheet.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.btnNewSpreadSheet.Click += new EventHandler(this.OnNewSpreadSheetClick);
            //
            // imageList1
            //
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            //
            // btnOpenSpreadSheet
            //
            this.btnOpenSpreadSheet.CategoryIndex = 0;
            this.btnOpenSpreadSheet.ID = "&Open";
            this.btnOpenSpreadSheet.ImageIndex = 4;
            this.btnOpenSpreadSheet.ImageList = this.imageList1;
            this.btnOpenSpreadSheet.Text = "&Open...";
            this.btnOpenSpreadSheet.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.btnOpenSpreadSheet.Click += new EventHandler(this.OnOpenSpreadSheetClick);
            //
            // btnSaveSpreadSheet
            //
            this.btnSaveSpreadSheet.CategoryIndex = 0;
            this.btnSaveSpreadSheet.ID = "&Save";
            this.btnSaveSpreadSheet.ImageIndex = 7;
            this.btnSaveSpreadSheet.ImageList = this.imageList1;
            this.btnSaveSpreadSheet.Text = "&Save";
            this.btnSaveSpreadSheet.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.btnSaveSpreadSheet.Click += new EventHandler(this.OnSaveSpreadSheetClick);
            //
            // btnSaveAsSpreadSheet
            //
            this.btnSaveAsSpreadSheet.CategoryIndex = 0;
            this.btnSaveAsSpreadSheet.ID = "Save &As";
            this.btnSaveAsSpreadSheet.Text = "Save &As...";
            this.btnSaveAsSpreadSheet.Click += new EventHandler(this.OnSaveAsSpreadSheetClick);
            //
            // brItmExport
            //
            this.brItmExport.CategoryIndex = 1;
            this.brItmExport.ID = "Export...";
            this.brItmExport.MergeOrder = 5;
            this.brItmExport.Text = "Export...";
            this.brItmExport.Click += new EventHandler(this.OnBrItmExportClick);
            //
            // brItmPageSetup
            //
            this.brItmPageSetup.CategoryIndex = 1;
            this.brItmPageSetup.ID = "Page Setup...";
            this.brItmPageSetup.MergeOrder = 6;
            this.brItmPageSetup.Text = "Page Set&up...";
            this.brItmPageSetup.Click += new EventHandler(this.OnBrItmPageSetupClick);
            //
            // brItmPrintPrw
            //
            this.brItmPrintPrw.CategoryIndex = 1;
            this.brItmPrintPrw.ID = "Print Preview";
            this.brItmPrintPrw.ImageIndex = 11;
            this.brItmPrintPrw.ImageList = this.imageList1;
            this.brItmPrintPrw.MergeOrder = 8;
            this.brItmPrintPrw.Text = "Print Pre&view...";
            this.brItmPrintPrw.Click += new EventHandler(this.OnBrItmPrintPrwClick);
            //
            // brItmPrint
            //
            this.brItmPrint.CategoryIndex = 1;
            this.brItmPrint.ID = "Print..";
            this.brItmPrint.ImageIndex = 12;
            this.brItmPrint.ImageList = this.imageList1;
            this.brItmPrint.MergeOrder = 9;
            this.brItmPrint.Text = "&Print...";
            this.brItmPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP; 
            this.brItmPrint.Click += new EventHandler(this.OnBrItmPrintClick);
            //
            // brItmExit
            //
            this.brItmExit.CategoryIndex = 1;
            this.brItmExit.ID = "E&xit";
            this.brItmExit.Text = "E&xit";
            this.brItmExit.Click += new EventHandler(this.OnBrItmExitClick);
            //
            // parentBrItmEdit
            //
            this.parentBrItmEdit.CategoryIndex = 0;
            this.parentBrItmEdit.ID = "&Edit";
            this.parentBrItmEdit.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                          this.brItmUndo,
                                                                                                          this.brItmRedo,
                                                                                                          this.brItmCut,
                                                                                                          this.brItmCopy,
                                                                                                          this.brItmPaste,
                                                                                                          this.brItmDel,
                                                                                                          this.brItmSelectAll,
                                                                                                          this.brItmFind,
                                                                                                          this.brItmReplace});
            this.parentBrItmEdit.MergeOrder = 2;
            this.parentBrItmEdit.SeparatorIndices.AddRange(new int[] {2, 5, 7});
            this.parentBrItmEdit.Text = "&Edit";
            //
            // brItmUndo
            //
            this.brItmUndo.CategoryIndex = 2;
            this.brItmUndo.ID = "Undo";
            this.brItmUndo.ImageIndex = 6;
            this.brItmUndo.ImageList = this.imageList1;
            this.brItmUndo.MergeOrder = 11;
            this.brItmUndo.MergeType = System.Windows.Forms.MenuMerge.Replace;
            this.brItmUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.brItmUndo.Text = "&Undo";
            this.brItmUndo.Click += new EventHandler(this.OnBrItmUndoClick);
            //
            // brItmRedo
            //
            this.brItmRedo.CategoryIndex = 2;
            this.brItmRedo.ID = "Redo";
            this.brItmRedo.ImageIndex = 5;
            this.brItmRedo.ImageList = this.imageList1;
            this.brItmRedo.MergeOrder = 11;
            this.brItmRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.brItmRedo.Text = "&Redo";
            this.brItmRedo.Click += new EventHandler(this.OnBrItmRedoClick);
            //
            // brItmCut
            //
            this.brItmCut.CategoryIndex = 2;
            this.brItmCut.ID = "Cut";
            this.brItmCut.ImageIndex = 8;
            this.brItmCut.ImageList = this.imageList1;
            this.brItmCut.MergeOrder = 11;
            this.brItmCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.brItmCut.Text = "Cu&t";
            this.brItmCut.Click += new EventHandler(this.OnBrItmCutClick);
            //
            // brItmCopy
            //
            this.brItmCopy.CategoryIndex = 2;
            this.brItmCopy.ID = "Copy";
            this.brItmCopy.ImageIndex = 9;
            this.brItmCopy.ImageList = this.imageList1;
            this.brItmCopy.MergeOrder = 11;
            this.brItmCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.brItmCopy.Text = "&Copy";
            this.brItmCopy.Click += new EventHandler(this.OnBrItmCopyClick);
            //
            // brItmPaste
            //
            this.brItmPaste.CategoryIndex = 2;
            this.brItmPaste.ID = "Paste";
            this.brItmPaste.ImageIndex = 10;
            this.brItmPaste.ImageList = this.imageList1;
            this.brItmPaste.MergeOrder = 11;
            this.brItmPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.brItmPaste.Text = "&Paste";
            this.brItmPaste.Click += new EventHandler(this.OnBrItmPasteClick);
            //
            // brItmDel
            //
            this.brItmDel.CategoryIndex = 2;
            this.brItmDel.ID = "Delete";
            this.brItmDel.MergeOrder = 15;
            this.brItmDel.Text = "&Delete";
            this.brItmDel.Click += new EventHandler(this.OnBrItmDelClick);
            //
            // brItmSelectAll
            //
            this.brItmSelectAll.CategoryIndex = 2;
            this.brItmSelectAll.ID = "Select All";
            this.brItmSelectAll.MergeOrder = 16;
            this.brItmSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.brItmSelectAll.Text = "Select &All";
            this.brItmSelectAll.Click += new EventHandler(this.OnBrItmSelectAllClick);
            //
            // brItmFind
            //
            this.brItmFind.CategoryIndex = 2;
            this.brItmFind.ID = "Find";
            this.brItmFind.ImageIndex = 26;
            this.brItmFind.ImageList = this.imageList1;
            this.brItmFind.MergeOrder = 18;
            this.brItmFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.brItmFind.Text = "&Find...";
            this.brItmFind.Click += new EventHandler(this.OnBrItmFindClick);
            //
            // brItmReplace
            //
            this.brItmReplace.CategoryIndex = 2;
            this.brItmReplace.ID = "Replace";
            this.brItmReplace.MergeOrder = 19;
            this.brItmReplace.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
            this.brItmReplace.Text = "R&eplace...";
            this.brItmReplace.Click += new EventHandler(this.OnBrItmReplaceClick);
            //
            // parentBrItmView
            //
            this.parentBrItmView.CategoryIndex = 2;
            this.parentBrItmView.ID = "&View";
            this.parentBrItmView.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                          this.lstTbItm});
            this.parentBrItmView.MergeOrder = 3;
            this.parentBrItmView.Text = "&View";
            //
            // lstTbItm
            //
            this.lstTbItm.CategoryIndex = 2;
            this.lstTbItm.ID = "ToolBars";
            this.lstTbItm.Text = "ToolBars";
            //
            // parentBrItmInsert
            //
            this.parentBrItmInsert.CategoryIndex = 2;
            this.parentBrItmInsert.ID = "Insert";
            this.parentBrItmInsert.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                           this.brItmInsCells,
                                                                                                           this.brItmInsRows,
                                                                                                           this.brItmInsColumns,
                                                                                                           this.brItmInsChart});
            this.parentBrItmInsert.MergeOrder = 4;
            this.parentBrItmInsert.Text = "&Insert";
            //
            // brItmInsCells
            //
            this.brItmInsCells.CategoryIndex = 2;
            this.brItmInsCells.ID = "Cells...";
            this.brItmInsCells.Text = "C&ells...";
            this.brItmInsCells.Click += new EventHandler(this.OnBrItmInsCellsClick);
            //
            // brItmInsRows
            //
            this.brItmInsRows.CategoryIndex = 2;
            this.brItmInsRows.ID = "Rows";
            this.brItmInsRows.Text = "&Rows";
            this.brItmInsRows.Click += new EventHandler(this.OnBrItmInsRowsClick);
            //
            // brItmInsColumns
            //
            this.brItmInsColumns.CategoryIndex = 2;
            this.brItmInsColumns.ID = "Columns";
            this.brItmInsColumns.Text = "&Columns";
            this.brItmInsColumns.Click += new EventHandler(this.OnBrItmInsColumnsClick);
            //
            // brItmInsChart
            //
            this.brItmInsChart.CategoryIndex = 2;
            this.brItmInsChart.ID = "Chart";
            this.brItmInsChart.ImageIndex = 30;
            this.brItmInsChart.ImageList = this.imageList1;
            this.brItmInsChart.Text = "C&hart";
            this.brItmInsChart.Click += new EventHandler(this.OnbrItmInsChartClick);
            //
            // parentBrItmFormat
            //
            this.parentBrItmFormat.CategoryIndex = 2;
            this.parentBrItmFormat.ID = "F&ormat";
            this.parentBrItmFormat.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                            this.brItmFormatCells,
                                                                                                            this.brItmFormatRowHeight,
                                                                                                            this.brItmFormatColWidth});
            this.parentBrItmFormat.MergeOrder = 5;
            this.parentBrItmFormat.Text = "F&ormat";
            //
            // brItmFormatCells
            //
            this.brItmFormatCells.CategoryIndex = 2;
            this.brItmFormatCells.ID = "Cell Properties";
            this.brItmFormatCells.Text = "C&ells...";
            this.brItmFormatCells.Shortcut = System.Windows.Forms.Shortcut.Ctrl1;
            this.brItmFormatCells.Click += new EventHandler(this.OnBrItmFormatCellsClick);
            //
            // brItmFormatRowHeight
            //
            this.brItmFormatRowHeight.CategoryIndex = 2;
            this.brItmFormatRowHeight.ID = "Row Height...";
            this.brItmFormatRowHeight.Text = "Row H&eight...";
            this.brItmFormatRowHeight.Click += new EventHandler(this.OnBrItmFormatRowHeightClick);
            //
            // brItmFormatColWidth
            //
            this.brItmFormatColWidth.CategoryIndex = 2;
            this.brItmFormatColWidth.ID = "Column Width...";
            this.brItmFormatColWidth.Text = "Column &Width...";
            this.brItmFormatColWidth.Click += new EventHandler(this.OnBrItmFormatColWidthClick);
            //
            // parentBrItmHelp
            //
            this.parentBrItmHelp.CategoryIndex = 2;
            this.parentBrItmHelp.ID = "&Help";
            this.parentBrItmHelp.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.brItmHelp,
                                                                                                         this.brItmAbtSS});
            this.parentBrItmHelp.MergeOrder = 6;
            this.parentBrItmHelp.Text = "&Help";
            //
            // brItmHelp
            //
            this.brItmHelp.CategoryIndex = 2;
            this.brItmHelp.ID = "Help_1";
            this.brItmHelp.Text = "Help";
            //
            // brItmAbtSS
            //
            this.brItmAbtSS.CategoryIndex = 2;
            this.brItmAbtSS.ID = "About Spreadsheet";
            this.brItmAbtSS.Text = "About Spreadsheet";
            //
            // bar2
            //
            this.bar2.BarName = "Standard";
            this.bar2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                              this.btnNewSpreadSheet,
                                                                                              this.btnOpenSpreadSheet,
                                                                                              this.btnSaveSpreadSheet,
                                                                                              this.brItmPrintPrw,
                                                                                              this.brItmPrint,
                                                                                              this.brItmCut,
                                                                                              this.brItmCopy,
                                                                                              this.brItmPaste,
                                                                                              this.brItmUndo,
                                                                                              this.brItmRedo,
                                                                                              this.brItmFind,
                                                                                              this.brItmInsChart});
            this.bar2.Manager = this.mainFrameBarManager1;
            this.bar2.SeparatorIndices.AddRange(new int[] {2, 3, 5, 8, 10, 11});
            //
            // bar3
            //
            this.bar3.BarName = "Formatting";
            this.bar3.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                              this.cmbBrItmFontName,
                                                                                              this.cmbBrItmFontSize,
                                                                                              this.brItmBold,
                                                                                              this.brItmItalic,
                                                                                              this.brItmUnderLine,
                                                                                              this.brItmAlignLeft,
                                                                                              this.brItmAlignRight,
                                                                                              this.brItmAlignCenter});
            this.bar3.Manager = this.mainFrameBarManager1;
            this.bar3.SeparatorIndices.AddRange(new int[] {
                                                              2,
                                                              5});
            //
            // cmbBrItmFontName
            //
            this.cmbBrItmFontName.CategoryIndex = 1;
            this.cmbBrItmFontName.Editable = false;
            this.cmbBrItmFontName.ID = "Font";
            this.cmbBrItmFontName.ListBox = this.fontListBox1;
            this.cmbBrItmFontName.MergeOrder = 2;
            this.cmbBrItmFontName.MinWidth = 140;
            this.cmbBrItmFontName.PersistTextBoxValue = true;
            this.cmbBrItmFontName.Text = "Font";
            this.cmbBrItmFontName.TextBoxValue = "Arial";
            this.cmbBrItmFontName.Tooltip = "Font";
            this.cmbBrItmFontName.PropertyChanged += new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.OnCmbBrItmFontNameChanged);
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
            this.cmbBrItmFontSize.PropertyChanged += new Syncfusion.ComponentModel.SyncfusionPropertyChangedEventHandler(this.OnCmbBrItmFontSizeChanged);
            //
            // brItmBold
            //
            this.brItmBold.CategoryIndex = 1;
            this.brItmBold.ID = "Bold";
            this.brItmBold.ImageIndex = 14;
            this.brItmBold.ImageList = this.imageList1;
            this.brItmBold.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
            this.brItmBold.Text = "Bold";
            this.brItmBold.Click += new EventHandler(this.OnBrItmBoldClick);
            //
            // brItmItalic
            //
            this.brItmItalic.CategoryIndex = 1;
            this.brItmItalic.ID = "Italic";
            this.brItmItalic.ImageIndex = 15;
            this.brItmItalic.ImageList = this.imageList1;
            this.brItmItalic.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
            this.brItmItalic.Text = "Italic";
            this.brItmItalic.Click += new EventHandler(this.OnBrItmItalicClick);
            //
            // brItmUnderLine
            //
            this.brItmUnderLine.CategoryIndex = 1;
            this.brItmUnderLine.ID = "Underline";
            this.brItmUnderLine.ImageIndex = 16;
            this.brItmUnderLine.ImageList = this.imageList1;
            this.brItmUnderLine.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            this.brItmUnderLine.Text = "Underline";
            this.brItmUnderLine.Click += new EventHandler(this.OnBrItmUnderLineClick);
            //
            // brItmAlignLeft
            //
            this.brItmAlignLeft.CategoryIndex = 1;
            this.brItmAlignLeft.ID = "LeftAlign";
            this.brItmAlignLeft.ImageIndex = 20;
            this.brItmAlignLeft.ImageList = this.imageList1;
            this.brItmAlignLeft.Click += new EventHandler(this.OnBrItmAlignLeftClick);
            //
            // brItmAlignRight
            //
            this.brItmAlignRight.CategoryIndex = 1;
            this.brItmAlignRight.ID = "RightAlign";
            this.brItmAlignRight.ImageIndex = 21;
            this.brItmAlignRight.ImageList = this.imageList1;
            this.brItmAlignRight.Click += new EventHandler(this.OnBrItmAlignRightClick);
            //
            // brItmAlignCenter
            //
            this.brItmAlignCenter.CategoryIndex = 1;
            this.brItmAlignCenter.ID = "CenterAlign";
            this.brItmAlignCenter.ImageIndex = 22;
            this.brItmAlignCenter.ImageList = this.imageList1;
            this.brItmAlignCenter.Click += new EventHandler(this.OnItmAlignCenterClick);
            //
            // brItmFormatStyle
            //
            this.brItmFormatStyle.CategoryIndex = 2;
            this.brItmFormatStyle.ID = "Style...";
            this.brItmFormatStyle.Text = "Style...";
            //
            // openFileDlg
            //
            this.openFileDlg.DefaultExt = "*.ses";
            this.openFileDlg.Filter = "ElneDor Spreadsheet Files (*.ses)|*.ses";
            //
            // saveFileDlg
            //
            this.saveFileDlg.Filter = "ElneDor Spreadsheet Files (*.ses)|*.ses";
            this.saveFileDlg.FileOk += new CancelEventHandler(OnSaveFileDlgFileOk);
            //
            // SpreadSheetForm
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(912, 662);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SpreadSheetForm";
            this.Text = "Spreadsheet";
            this.Closing += new CancelEventHandler(this.OnSpreadSheetFormClosing);
            this.Load += new System.EventHandler(this.SpreadSheetForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.splitterControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainFrameBarManager1)).EndInit();
            this.ResumeLayout(false);            
        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The STAThread attribute above is needed by the Windows Forms clipboard and
			// drag-and-drop that cut, paste and chart dragging use.
			Application.Run(new SpreadSheetForm());
		}

        /// <summary>
        /// Makes every cell of the Standard base style a formula cell with two-decimal display. It
        /// also disables title-row cells. It wires the formula text box to the main grid and turns
        /// on the command stack, which Undo and Redo depend on.
        /// </summary>
        private void SpreadSheetForm_Load(object sender, System.EventArgs e)
        {
            // Fetches the formula engine's cell model by its registered name so formulas already
            // in the model can be evaluated before the grid is shown.
            GridFormulaCellModel model = gridControl1.CellModels["FormulaCell"] as GridFormulaCellModel;
            // Table() covers every cell, so every formula in a model loaded by the constructor is
            // computed once up front.
            model.RecalculateRange(GridRangeInfo.Table(), true);
            // Setting the Standard base style, not individual cells, makes every cell without a
            // cell type of its own a formula cell.
            this.gridControl1.BaseStylesMap["Standard"].StyleInfo.CellType = "FormulaCell";
            // F2 is the .NET fixed-point format with two decimals, so a stored 3.14159 is
            // displayed as 3.14 while the cell value itself stays unchanged.
            this.gridControl1.BaseStylesMap["Standard"].StyleInfo.Format = "F2";
            this.gridControl1.FloatCellsMode = GridFloatCellsMode.BeforeDisplayCalculation;
			GridStyleInfo s = this.gridControl1.BaseStylesMap["TitleRow"].StyleInfo;
			s.Font.Bold = true;
			s.Font.Size = 10;
			s.Enabled = false;
			// From here the formula box shows and edits the current cell of the main grid; extra
			// split panes are wired in splitterControl1_PaneCreated.
			this.textBox1.WireGrid(this.gridControl1);
			this.gridControl1.Focus();
			this.gridControl1.CommandStack.Enabled=true; 
        }

        /// <summary>
        /// Split panes create extra grid views, so the formula text box is wired to each new pane
        /// and unwired from a closing one. It then always follows the pane being edited.
        /// </summary>
        private void splitterControl1_PaneClosing(object sender, Syncfusion.Windows.Forms.SplitterPaneEventArgs e)
        {
            if(e.Control is GridControlBase)
            {
                GridControlBase grid = (GridControlBase)e.Control;
                this.textBox1.UnwireGrid(grid);
            }
        }

        /// <summary>
        /// Counterpart of PaneClosing: each grid view a split creates gets the same formula box, so
        /// editing follows the pane in use.
        /// </summary>
        private void splitterControl1_PaneCreated(object sender, Syncfusion.Windows.Forms.SplitterPaneEventArgs e)
        {
            if(e.Control is GridControlBase)
            {
                GridControlBase grid = (GridControlBase)e.Control;
                this.textBox1.WireGrid(grid);
            }
        }

        private void spreadTextChanged(object sender, System.EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// Brings the font boxes and the bold, italic, underline and alignment buttons in line with
        /// the first cell of the active range. Each button has one image index for set and one for
        /// unset. An alignment other than left, right or center leaves the alignment images as they
        /// were.
        /// </summary>
        private void gridCellClick(object sender, GridCellClickEventArgs e)
        {
            GridControlBase source = this.gridControl1;
            GridRangeInfoList ranges;
            // The true argument counts the current cell as a range, so a plain click with no block
            // selected still yields an ActiveRange to read.
            source.Selections.GetSelectedRanges(out ranges, true);
            // Only the first cell of the active range is examined, so a selection mixing fonts
            // shows that one cell's font in the toolbar.
            GridStyleInfo style = new GridStyleInfo(source.Model.GetCellsInfo(ranges.ActiveRange)[0]);
            this.cmbBrItmFontName.TextBoxValue = style.Font.Facename;
            this.cmbBrItmFontSize.TextBoxValue = style.Font.Size.ToString();
            // Each pair is set image and unset image: bold shows 17 when set and 14 when not, the
            // same pair the bold toggle uses.
            if(style.Font.Bold)
                this.brItmBold.ImageIndex = 17;
            else
                this.brItmBold.ImageIndex = 14;

            if(style.Font.Italic)
                this.brItmItalic.ImageIndex = 18;
            else
                this.brItmItalic.ImageIndex = 15;

            if(style.Font.Underline)
                this.brItmUnderLine.ImageIndex = 19;
            else
                this.brItmUnderLine.ImageIndex = 16;

            // Left, right and center show 27, 28 and 29 when set and 20, 21 and 22 when not;
            // exactly one button gets its set image in each case.
            switch(style.HorizontalAlignment)
            {
                case GridHorizontalAlignment.Left:
                {
                    this.brItmAlignLeft.ImageIndex = 27;
                    this.brItmAlignRight.ImageIndex = 21;
                    this.brItmAlignCenter.ImageIndex = 22;
                    break;
                }
                case GridHorizontalAlignment.Right:
                {
                    this.brItmAlignLeft.ImageIndex = 20;
                    this.brItmAlignRight.ImageIndex = 28;
                    this.brItmAlignCenter.ImageIndex = 22;
                    break;
                }
                case GridHorizontalAlignment.Center:
                {
                    this.brItmAlignLeft.ImageIndex = 20;
                    this.brItmAlignRight.ImageIndex = 21;
                    this.brItmAlignCenter.ImageIndex = 29;
                    break;
                }
                default:
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the current cell as letter plus row in the address box, the reverse of
        /// OnComboBoxKeyDown: column 3, row 12 shows "C12". Columns outside 1 to 26 get a space in
        /// place of the letter.
        /// </summary>
        private void getCurrent(object sender,GridCurrentCellMovedEventArgs e)
        {
            int iCol;
            string val = " ";
            // Reads the grid's current cell directly instead of the event arguments, so the box
            // always reflects where the cell now sits.
            iCol = this.gridControl1.CurrentCell.ColIndex;
            // The 26 letters match the 26 columns set in InitializeComponent; OnComboBoxKeyDown
            // holds the same table in reverse.
            switch(iCol)
            {
                case 1: val = "A";
                        break;
                case 2: val = "B";
                        break;
                case 3: val = "C";
                        break;
                case 4: val = "D";
                        break;
                case 5: val = "E";
                        break;
                case 6: val = "F";
                        break;
                case 7: val = "G";
                        break;
                case 8: val = "H";
                        break;
                case 9: val = "I";
                        break;
                case 10:val = "J";
                        break;
                case 11:val = "K";
                        break;
                case 12:val = "L";
                        break;
                case 13:val = "M";
                        break;
                case 14:val = "N";
                        break;
                case 15:val = "O";
                        break;
                case 16:val = "P";
                        break;
                case 17:val = "Q";
                        break;
                case 18:val = "R";
                        break;
                case 19:val = "S";
                        break;
                case 20:val = "T";
                        break;
                case 21:val = "U";
                        break;
                case 22:val = "V";
                        break;
                case 23:val = "W";
                        break;
                case 24:val = "X";
                        break;
                case 25:val = "Y";
                        break;
                case 26:val = "Z";
                        break;
            }
            // The row number is appended as is, so row 7 in column 1 gives "A7".
            this.comboBox1.Text = val + this.gridControl1.CurrentCell.RowIndex.ToString();
        }

        /// <summary>
        /// Opens an independent window. Only the first form is passed to Application.Run, so
        /// closing that one ends the message loop and the other windows with it.
        /// </summary>
        private void OnNewSpreadSheetClick(object sender, System.EventArgs e)
        {
            // A separate form with its own grid, file name, chart fields and page settings, so
            // nothing in this window changes.
            Form frmNewSS = new SpreadSheetForm();
            frmNewSS.WindowState = FormWindowState.Normal;
            // Show is non-modal, so both windows stay usable side by side.
            frmNewSS.Show();
            frmNewSS.BringToFront();           
        }

        /// <summary>
        /// Replaces the grid model with the chosen file. currentFileName is set before
        /// DesrializeChatrs because the chart path is derived from it.
        /// </summary>
        private void OnOpenSpreadSheetClick(object sender, System.EventArgs e)
        {
            try
            {
                // Cancelling the dialog leaves the current sheet, file name and charts exactly as
                // they were.
                if (this.openFileDlg.ShowDialog() == DialogResult.OK)
                {
                    // If loading throws, the catch reports it before Text or currentFileName
                    // change, so the window still names the previous file and keeps its charts.
                    gridControl1.Model = GridModel.LoadBinary(this.openFileDlg.FileName);
                    this.Text = this.openFileDlg.FileName;
                    this.currentFileName = this.openFileDlg.FileName;
                    // The previous sheet's charts go with it.
                    foreach (Control ctrl in new ArrayList(this.gridControl1.Controls))
                        if (ctrl is BorderPanel)
                            this.gridControl1.Controls.Remove(ctrl);
                    this.DesrializeChatrs();
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Saves to currentFileName, or asks for a name first when the sheet has never been saved.
        /// isSaved reports the outcome to OnSpreadSheetFormClosing: false when the dialog is
        /// dismissed or the save fails, true after a successful write.
        /// </summary>
        private void OnSaveSpreadSheetClick(object sender, System.EventArgs e)
        {
            try
            {
                // Save works on the main grid only; any split panes are views of the same model,
                // so nothing is lost.
                GridControlBase grid = this.gridControl1;
                if (grid != null)
                {
                    GridModel f = grid.Model;
                    // An empty currentFileName is the never-saved state given by the field
                    // initializer; any successful save or open replaces it.
                    if (currentFileName.Equals(string.Empty))
                    {
                        // The dialog's FileOk handler has already rejected names without ".ses",
                        // so any name reaching the write contains it.
                        if (this.saveFileDlg.ShowDialog() == DialogResult.OK)
                        {
                            // The model is written before the title or file name change, so a
                            // failed write is caught with the window still pointing at its old
                            // state.
                            f.SaveBinary(saveFileDlg.FileName);
                            // grid.Parent is the splitter control hosting the grid, so its caption
                            // follows the new file name as well as the form's.
                            grid.Parent.Text = this.saveFileDlg.FileName;
                            this.Text = this.saveFileDlg.FileName;
                            currentFileName = this.saveFileDlg.FileName;
                            this.isSaved = true;
                        }
                        else
                        {
                            this.isSaved = false;
                            return;
                        }
                    }
                    else
                    {
                        f.SaveBinary(currentFileName);
                        this.isSaved = true;
                    }
                    // Runs only after currentFileName holds the new path, because SaveCharts
                    // derives the chart file from it.
                    this.SaveCharts();
                    // An exception from this call still reaches the catch, which then sets isSaved
                    // false although the sheet file was already written.
                    AlroNor.DataAccess.InsUpdRecentDocument(currentFileName, AlroNor.MRUDocumentType.Spreadsheet);
                    // Cleared last, so an exception anywhere above leaves the sheet marked as
                    // modified.
                    gridControl1.Modified = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure from the model write or the recent-document call counts as not
                // saved, so a close waiting on this save is cancelled.
                this.isSaved = false;
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Always asks for a name and switches this window to it. isSaved is not changed here.
        /// </summary>
        private void OnSaveAsSpreadSheetClick(object sender, System.EventArgs e)
        {
            try
            {
                GridControlBase grid = this.gridControl1;
                if (grid != null)
                {
                    GridModel f = grid.Model;
                    // Dismissing the dialog changes nothing, including the current file name, and
                    // no error is shown.
                    if (this.saveFileDlg.ShowDialog() == DialogResult.OK)
                    {
                        f.SaveBinary(saveFileDlg.FileName);
                        grid.Parent.Text = this.saveFileDlg.FileName;
                        this.Text = this.saveFileDlg.FileName;
                        currentFileName = this.saveFileDlg.FileName;
                        // SaveCharts follows the name change, so the charts are written beside the
                        // new sheet and any chart file beside the old one is left in place.
                        this.SaveCharts();
                        AlroNor.DataAccess.InsUpdRecentDocument(currentFileName, AlroNor.MRUDocumentType.Spreadsheet);
                        gridControl1.Modified = false;
                    }
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }
        #region File Menus

        private void OnBrItmExportClick(object sender, System.EventArgs e)
        {
            MessageBox.Show("Sorry.. Feature Not Available Now ","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Information);
        }
        /// <summary>
        /// The settings object is created once and kept for this form's lifetime, so later print
        /// and preview runs use what was chosen here. Until this dialog is opened, printing uses
        /// the printer defaults.
        /// </summary>
        private void OnBrItmPageSetupClick(object sender, System.EventArgs e)
        {
            try
            {
                // A new dialog each time, but it edits the one stored settings object, so margins
                // and orientation chosen earlier carry over to the next opening.
                PageSetupDialog dialog = new PageSetupDialog();
                if (storedPageSettings == null)
                {
                    storedPageSettings = new System.Drawing.Printing.PageSettings();
                }
                dialog.PageSettings = storedPageSettings;
                // The dialog result is not examined; print and preview read storedPageSettings
                // directly each time they run.
                dialog.ShowDialog();
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }
        private void OnBrItmPrintPrwClick(object sender, System.EventArgs e)
        {
            GridControlBase grid = this.gridControl1;
            if (grid != null)
            {
                try
                {
                    GridPrintDocument doc = new GridPrintDocument(grid, true);
                    // Without a prior Page Setup the document keeps its own default page settings.
                    if (storedPageSettings != null)
                    {
                        doc.DefaultPageSettings = storedPageSettings;
                    }
                    PrintPreviewDialog previewDlg = new PrintPreviewDialog();
                    previewDlg.Document = doc;
                    // Modal; the grid is rendered into the preview window and nothing is sent to a
                    // printer.
                    previewDlg.ShowDialog();
                }
                catch (Exception ex)
                {
                    // Errors here go to a plain message box rather than to the error report dialog
                    // the file handlers use.
                    MessageBox.Show("An error occurred attempting to preview the file to print - " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Prints only after OK. Page setup settings, when present, are applied before the dialog
        /// opens so it starts from them.
        /// </summary>
        private void OnBrItmPrintClick(object sender, System.EventArgs e)
        {
            GridControlBase grid = this.gridControl1;
            if (grid != null)
            {
                try
                {
                    // A fresh print document is built from the grid on every call, so the printout
                    // reflects the cells as they are at that moment.
                    GridPrintDocument doc = new GridPrintDocument(grid);
                    if (storedPageSettings != null)
                    {
                        doc.DefaultPageSettings = storedPageSettings;
                    }
                    PrintDialog dialog = new PrintDialog();
                    dialog.Document = doc;
                    // These two settings only enable the selection and page-range options in the
                    // dialog.
                    dialog.AllowSelection = true;
                    dialog.AllowSomePages = true;
                    System.Windows.Forms.DialogResult result =dialog.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        doc.Print();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An error occurred attempting to preview the file to print - " + ex.Message);
                }
            }            
        }

        private void OnBrItmExitClick(object sender, System.EventArgs e)
        {
            // Close raises the Closing event, so the unsaved-changes prompt in
            // OnSpreadSheetFormClosing still runs.
            this.Close();
        }

        #endregion

        #region Edit Menus

        private void OnBrItmUndoClick(object sender, System.EventArgs e)
        {
            // Steps back through the model's command stack; the same stack is stepped forward by
            // Redo.
            this.gridControl1.Model.CommandStack.Undo();
        }

        private void OnBrItmRedoClick(object sender, System.EventArgs e)
        {
            this.gridControl1.Model.CommandStack.Redo();
        }

        private void OnBrItmCutClick(object sender, System.EventArgs e)
        {
            // Cut, Copy and Paste act on the current selection through the clipboard; each handler
            // serves the Edit menu, the toolbar and the grid's context menu alike.
            this.gridControl1.Model.CutPaste.Cut();
        }

        private void OnBrItmCopyClick(object sender, System.EventArgs e)
        {
            this.gridControl1.Model.CutPaste.Copy();
        }

        private void OnBrItmPasteClick(object sender, System.EventArgs e)
        {
            this.gridControl1.Model.CutPaste.Paste();
        }

        private void OnBrItmDelClick(object sender, System.EventArgs e)
        {
            // Reached only from the Edit menu; the grid's context menu has no Delete item.
            this.gridControl1.Model.Clear(true);
        }

        /// <summary>
        /// A Table range covers every cell, replacing any previous selection.
        /// </summary>
        private void OnBrItmSelectAllClick(object sender, System.EventArgs e)
        {
            this.gridControl1.Selections.Clear();
            this.gridControl1.Selections.Add(GridRangeInfo.Table());
        }

        /// <summary>
        /// The find dialog is one shared instance. SetState rebinds it to this grid on each call,
        /// so with several windows open it searches the one that opened it last.
        /// </summary>
        private void OnBrItmFindClick(object sender, System.EventArgs e)
        {
            GridFindReplaceDialog f = GridFindReplaceDialog.Instance;
            // The two find handlers differ only in this last flag, false here and true for
            // Replace, and in the caption they set.
            f.SetState(new GridFindReplaceDialogSink(this.gridControl1), string.Empty, false);
            f.Text = "Find";
            // Show rather than ShowDialog keeps the sheet usable while the dialog is open.
            f.Show();
        }

        private void OnBrItmReplaceClick(object sender, System.EventArgs e)
        {
            GridFindReplaceDialog f = GridFindReplaceDialog.Instance;
            f.SetState(new GridFindReplaceDialogSink(this.gridControl1), string.Empty, true);
            f.Text = "Replace";
            f.Show();
        }
		
        #endregion

        #region Insert Menus

        /// <summary>
        /// Inserts one column before the current one. Without a current cell nothing happens.
        /// </summary>
        private void OnBrItmInsColumnsClick(object sender, System.EventArgs e)
        {
            // InsertRange puts one new column at col: with the current cell in column 3, the old
            // column 3 becomes column 4.
            int row, col;
			if(this.gridControl1.CurrentCell.GetCurrentCell(out row, out col))
				this.gridControl1.Model.Cols.InsertRange(col, 1, null);
        }

        /// <summary>
        /// Inserts one row above the current one. Without a current cell nothing happens.
        /// </summary>
        private void OnBrItmInsRowsClick(object sender, System.EventArgs e)
        {
			// InsertRange puts one new row at row: with the current cell in row 5, the old row 5
			// becomes row 6.
			int row, col;
			if(this.gridControl1.CurrentCell.GetCurrentCell(out row, out col))
				this.gridControl1.Model.Rows.InsertRange(row, 1, null);
        }

        /// <summary>
        /// Inserts one blank cell at the current cell by copying the rest of the column, or row, to
        /// the clipboard and pasting it one step further on. At row 3, column 2 with 135 rows,
        /// cells (3,2) to (135,2) are pasted starting at (4,2). Paste targets the current cell, so
        /// the move must come before it.
        /// </summary>
        private void OnBrItmInsCellsClick(object sender, System.EventArgs e)
        {
            int row,col;
			// A fresh list holding just the one block of cells to be moved.
			GridRangeInfoList ranges = new GridRangeInfoList();

			if(this.gridControl1.CurrentCell.GetCurrentCell(out row, out col))
			{
				// The popup only supplies the direction; any result other than OK leaves the grid
				// untouched.
				InsCellPopUp frmInsCellPopUp = new InsCellPopUp();
				frmInsCellPopUp.StartPosition = FormStartPosition.CenterParent;
				DialogResult result = frmInsCellPopUp.ShowDialog();
				if(result == DialogResult.OK)
				{
					if(frmInsCellPopUp.ShiftCellsDown)
					{
						GridRangeInfo movecell = GridRangeInfo.Cells(row,col, gridControl1.RowCount, col);
						ranges.Add(movecell);
						this.gridControl1.CutPaste.CopyCellsToClipboard(ranges, true);
						// The vacated cell is blanked before the move, because the paste starts
						// one step further on and would otherwise leave the old value behind here.
						this.gridControl1[row,col].CellValue = "";
						this.gridControl1.CurrentCell.MoveDown();
                        this.gridControl1.CutPaste.Paste();
					}
					else
					{
						// Shifting right copies from (row,col) to (row,ColCount): at row 3, column
						// 2 with 26 columns, cells (3,2) to (3,26) are pasted starting at (3,3).
						GridRangeInfo movecell = GridRangeInfo.Cells(row,col, row, gridControl1.ColCount);
						ranges.Add(movecell);
						this.gridControl1.CutPaste.CopyCellsToClipboard(ranges, true);							
						this.gridControl1[row,col].CellValue = "";
						this.gridControl1.CurrentCell.MoveRight();
						this.gridControl1.CutPaste.Paste();
					}
				}
			}
        }
        #endregion     

        #region Format Menus

        /// <summary>
        /// The style carries only the face name, so Override changes that one property on each
        /// selected range. Any exception is ignored and the cells keep their previous font.
        /// </summary>
        private void OnCmbBrItmFontNameChanged(object sender, Syncfusion.ComponentModel.SyncfusionPropertyChangedEventArgs e)
        {
            GridStyleInfo style = null;
            try
            {
                style = new GridStyleInfo();
                style.Font.Facename = this.cmbBrItmFontName.TextBoxValue;
                GridControlBase source = this.gridControl1;
                GridRangeInfoList ranges;
                // Every selected range gets the face name, so with several blocks selected all of
                // them change together.
                source.Selections.GetSelectedRanges(out ranges, true);
                foreach (GridRangeInfo range in ranges)
                    source.Model.ChangeCells(range, style, StyleModifyType.Override);
            }
            catch (Exception)
            {
            }
        }

        private void OnCmbBrItmFontSizeChanged(object sender, Syncfusion.ComponentModel.SyncfusionPropertyChangedEventArgs e)
        {
            GridStyleInfo style = null;
            try
            {
                // Only the size is set in this style, so Override changes that one property and
                // leaves bold, face name and alignment as they were.
                style = new GridStyleInfo();
                // The size list holds only integers and the box is not editable, so the text
                // always parses here.
                style.Font.Size = Convert.ToInt32(cmbBrItmFontSize.TextBoxValue);
                GridControlBase source = this.gridControl1;
                GridRangeInfoList ranges;
                source.Selections.GetSelectedRanges(out ranges, true);
                foreach (GridRangeInfo range in ranges)
                    source.Model.ChangeCells(range, style, StyleModifyType.Override);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Toggles bold based on the active range's combined style. That whole style is then
        /// written to every selected range with Override, so all properties it has set are applied,
        /// not only Bold. The same pattern is used by the italic, underline and alignment handlers
        /// below.
        /// </summary>
        private void OnBrItmBoldClick(object sender, System.EventArgs e)
        {
            GridControlBase grid = this.gridControl1;
            GridRangeInfoList ranges;
            grid.Selections.GetSelectedRanges(out ranges, true);
            // The active range alone decides the toggle; every other selected range gets the same
            // new value whatever it held before.
            GridStyleInfo GWActiveStyle = new GridStyleInfo(grid.Model.GetCombinedStyle(ranges.ActiveRange));
            if (GWActiveStyle.Font.Bold)
            {
                // Image 14 shows not bold and 17 shows bold, the pair gridCellClick also uses.
                this.brItmBold.ImageIndex = 14;
                GWActiveStyle.Font.Bold = false;
            }
            else
            {
                this.brItmBold.ImageIndex = 17;
                GWActiveStyle.Font.Bold = true;
            }
            foreach (GridRangeInfo range in ranges)
            {
                grid.Model.ChangeCells(range, GWActiveStyle, StyleModifyType.Override);
            }
        }

        private void OnBrItmItalicClick(object sender, System.EventArgs e)
        {
            GridControlBase grid = this.gridControl1;
            GridRangeInfoList ranges;
            grid.Selections.GetSelectedRanges(out ranges, true);
            GridStyleInfo GWActiveStyle = new GridStyleInfo(grid.Model.GetCombinedStyle(ranges.ActiveRange));
            if (GWActiveStyle.Font.Italic)
            {
                // Image 15 shows not italic and 18 shows italic.
                this.brItmItalic.ImageIndex = 15;
                GWActiveStyle.Font.Italic = false;
            }
            else
            {
                this.brItmItalic.ImageIndex = 18;
                GWActiveStyle.Font.Italic = true;
            }
            foreach (GridRangeInfo range in ranges)
            {
                grid.Model.ChangeCells(range, GWActiveStyle, StyleModifyType.Override);
            }
        }

        private void OnBrItmUnderLineClick(object sender, System.EventArgs e)
        {
            GridControlBase grid = this.gridControl1;
            GridRangeInfoList ranges;
            grid.Selections.GetSelectedRanges(out ranges, true);
            GridStyleInfo GWActiveStyle = new GridStyleInfo(grid.Model.GetCombinedStyle(ranges.ActiveRange));
            if (GWActiveStyle.Font.Underline)
            {
                // Image 16 shows not underlined and 19 shows underlined.
                this.brItmUnderLine.ImageIndex = 16;
                GWActiveStyle.Font.Underline = false;
            }
            else
            {
                this.brItmUnderLine.ImageIndex = 19;
                GWActiveStyle.Font.Underline = true;
            }
            foreach (GridRangeInfo range in ranges)
            {
                grid.Model.ChangeCells(range, GWActiveStyle, StyleModifyType.Override);
            }
        }
        
        private void OnBrItmAlignLeftClick(object sender, System.EventArgs e)
        {
            GridControlBase grid = this.gridControl1;
            GridRangeInfoList ranges;
            grid.Selections.GetSelectedRanges(out ranges, true);
            GridStyleInfo GWActiveStyle = new GridStyleInfo(grid.Model.GetCombinedStyle(ranges.ActiveRange));
            // Alignment is set, not toggled, so a second click keeps the cells left aligned.
            GWActiveStyle.HorizontalAlignment = GridHorizontalAlignment.Left;
            // Left shows its set image 27, while right and center show their unset images 21 and
            // 22.
            this.brItmAlignLeft.ImageIndex = 27;
            this.brItmAlignRight.ImageIndex = 21;
            this.brItmAlignCenter.ImageIndex = 22;
            foreach (GridRangeInfo range in ranges)
            {
                grid.Model.ChangeCells(range, GWActiveStyle, StyleModifyType.Override);
            }
        }

        private void OnBrItmAlignRightClick(object sender, System.EventArgs e)
        {
            GridControlBase grid = this.gridControl1;
            GridRangeInfoList ranges;
            grid.Selections.GetSelectedRanges(out ranges, true);
            GridStyleInfo GWActiveStyle = new GridStyleInfo(grid.Model.GetCombinedStyle(ranges.ActiveRange));
            GWActiveStyle.HorizontalAlignment = GridHorizontalAlignment.Right;
            // Right shows its set image 28; left and center show their unset images 20 and 22.
            this.brItmAlignLeft.ImageIndex = 20;
            this.brItmAlignRight.ImageIndex = 28;
            this.brItmAlignCenter.ImageIndex = 22;
            foreach (GridRangeInfo range in ranges)
            {
                grid.Model.ChangeCells(range, GWActiveStyle, StyleModifyType.Override);
            }
        }

        private void OnItmAlignCenterClick(object sender, System.EventArgs e)
        {
            GridControlBase grid = this.gridControl1;
            GridRangeInfoList ranges;
            grid.Selections.GetSelectedRanges(out ranges, true);
            GridStyleInfo GWActiveStyle = new GridStyleInfo(grid.Model.GetCombinedStyle(ranges.ActiveRange));
            GWActiveStyle.HorizontalAlignment = GridHorizontalAlignment.Center;
            // Center shows its set image 29; left and right show their unset images 20 and 21.
            this.brItmAlignLeft.ImageIndex = 20;
            this.brItmAlignRight.ImageIndex = 21;
            this.brItmAlignCenter.ImageIndex = 29;
            foreach (GridRangeInfo range in ranges)
            {
                grid.Model.ChangeCells(range, GWActiveStyle, StyleModifyType.Override);
            }
        }

        #endregion
       
        /// <summary>
        /// Changes the default height, which affects only rows without a height of their own. The
        /// entered text must parse as an integer; Convert.ToInt32 throws otherwise.
        /// </summary>
        private void OnBrItmFormatRowHeightClick(object sender, System.EventArgs e)
        {
            PopUpForm frmRowHt = new PopUpForm();
            frmRowHt.Text = "Row Height";
            frmRowHt.LabelText = "Row Height :";
            // Pre-filled with the current default, so OK without editing leaves the height
            // unchanged.
            frmRowHt.Value = this.gridControl1.DefaultRowHeight.ToString();
            frmRowHt.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = frmRowHt.ShowDialog();
            if(result==DialogResult.OK)
            {
                this.gridControl1.DefaultRowHeight = Convert.ToInt32(frmRowHt.Value);
            }
        }

        /// <summary>
        /// Changes the default width, which affects only columns without a width of their own. The
        /// entered text must parse as an integer.
        /// </summary>
        private void OnBrItmFormatColWidthClick(object sender, System.EventArgs e)
        {
            PopUpForm frmColWidth = new PopUpForm();
            frmColWidth.Text = "Column Width";
            frmColWidth.LabelText = "Column Width :";
            // Pre-filled with the current default width, so OK without editing changes nothing.
            frmColWidth.Value = this.gridControl1.DefaultColWidth.ToString();
            frmColWidth.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = frmColWidth.ShowDialog();
            if(result==DialogResult.OK)
            {
                this.gridControl1.DefaultColWidth = Convert.ToInt32(frmColWidth.Value);
            }
        }

        /// <summary>
        /// The selection and its combined style are kept in fields because OnApplyButtonClick,
        /// which the dialog's Apply button calls, works on the same ranges and style. OK replaces
        /// each range's style with it completely.
        /// </summary>
        private void OnBrItmFormatCellsClick(object sender, System.EventArgs e)
        {
            // The selected ranges are stored in the field itself, replacing those from any earlier
            // Format Cells call.
            this.gridControl1.Selections.GetSelectedRanges(out this.ranges, true);
			// The combined style of all selected ranges together; a null result opens no dialog.
			style = (GridStyleInfo)this.gridControl1.Model.GetCombinedStyle(this.ranges);
            if(style != null)
            {                
                StyleInfoForm frmStyleInfo = new StyleInfoForm(style);
                frmStyleInfo.ControlBox = true;
                frmStyleInfo.MaximizeBox = false;
                frmStyleInfo.MinimizeBox = false;
                frmStyleInfo.FormBorderStyle = FormBorderStyle.FixedDialog;
                // A new dialog is built each time, so this handler is attached once per dialog and
                // never accumulates.
                frmStyleInfo.ApplyButton.Click += new EventHandler(this.OnApplyButtonClick);
                frmStyleInfo.Text = "Cells";
                if (frmStyleInfo.ShowDialog() == DialogResult.OK)
                {
                    // Writes the style's text form to the trace listeners only; the grid is not
                    // affected by this line.
                    Trace.WriteLine(style.ToString("d"));                    								   
					
					foreach(GridRangeInfo range in this.ranges)
                    {
                        // Replace swaps each range's style for this one whole, where the toolbar
                        // handlers use Override to change just the properties they set.
                        this.gridControl1.Model.ChangeCells(range, style, StyleModifyType.Replace);
                    }
                }
            }
        }
		
        #region Chart Menus

        /// <summary>
        /// Removes only the panel last made active by a mouse press. The chart file is not changed
        /// here; the next save rebuilds it from the panels still on the grid.
        /// </summary>
        private void OnChartDeleteClick(object sender, System.EventArgs e)
        {
            // Control does not override Equals, so this is reference equality and only the one
            // panel stored in ActiveBorderPanel matches.
            foreach (Control ctrl in this.gridControl1.Controls)
            {
                 if(ctrl is BorderPanel)
                    if(ctrl.Equals(this.ActiveBorderPanel))
                        this.gridControl1.Controls.Remove(ctrl);
            }
            // Repaints the grid so the area the removed panel covered is redrawn.
            this.gridControl1.Refresh();
        }

		/// <summary>
		/// Applies the dialog's style to the ranges stored by OnBrItmFormatCellsClick. The field
		/// stays the object the dialog edits, so OK applies later changes too.
		/// </summary>
		protected void OnApplyButtonClick(Object sender, System.EventArgs e)
		{
			// when the apply button is clicked, the style have new properties
			// so it should be applied to each selected cell
            foreach(GridRangeInfo range in this.ranges)
            {
                this.gridControl1.Model.ChangeCells(range, style, StyleModifyType.Replace);
            }

		}

        /// <summary>
        /// Prompts only when the grid is marked modified. Cancel, or a declined Save dialog
        /// (isSaved false), keeps the form open. No discards the changes.
        /// </summary>
        private void OnSpreadSheetFormClosing(object sender, CancelEventArgs e)
        {
            try
            {
                // A successful save clears Modified, so a sheet saved just before closing closes
                // without a prompt.
                if (gridControl1.Modified)
                {
                    // The prompt shows the form's title, which is the file path once saved or
                    // opened, and "Spreadsheet" for a sheet never saved.
                    DialogResult dResult = MessageBox.Show("Save changes to "+this.Text+"?", "Question", MessageBoxButtons.YesNoCancel);
                    if (dResult == DialogResult.Yes)
                    {
                        // Null arguments are enough because the save handler reads neither sender
                        // nor e.
                        this.OnSaveSpreadSheetClick(null,null);
                        if (this.isSaved)
                        {
                            this.Close();
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                    else if (dResult == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
				// An error here is shown but does not set Cancel, so the close goes ahead.
				MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Adds a chart built from the current selection, hosted in a BorderPanel placed on the
        /// grid at (100,100). The chart's Tag holds the property table read by GetChartProperties.
        /// The panel's Tag holds the X/Y point read by the scroll and drag handlers.
        /// </summary>
        private void OnbrItmInsChartClick(object sender, System.EventArgs e)
        {
            try
            {
                // ChartPopUp collects the name, chart type, series direction and axis titles; its
                // values are read only after OK.
                ChartPopUp chartPopUp = new ChartPopUp();
                chartPopUp.ShowDialog();
                if (chartPopUp.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // Replaces the shared chartCtrl field, so the data and appearance steps below
                    // work on this new chart.
                    this.chartCtrl = new ChartControl(true);
                    this.chartCtrl.BackColor = Color.FromArgb(237, 240, 247);
                    this.chartCtrl.LegendPosition = ChartLegendPosition.Top;
                    this.chartCtrl.Dock = DockStyle.Fill;
                    this.chartCtrl.Name = "chartControl1";
                    this.chartCtrl.PrimaryXAxis.Orientation = Orientation.Horizontal;
                    this.chartCtrl.Size = new Size(400 , 350);
                    this.chartCtrl.TabIndex = 1;
                    // An empty name becomes "Chart", and that resolved text is what the property
                    // table stores and later saves.
                    this.chartCtrl.Text = chartPopUp.ChartName.Equals(string.Empty) ? "Chart" : chartPopUp.ChartName;
                    this.chartCtrl.Axes[0].Title = chartPopUp.XAxis;
                    this.chartCtrl.Axes[1].Title = chartPopUp.YAxis;
                    this.chartCtrl.Model.ColorModel.Palette = ChartColorPalette.Custom;

                    // A new table per chart is required. InitializeChartData adds the four range
                    // keys to it, and Hashtable.Add throws on duplicates.
                    this.chartPropTbl = new Hashtable();
                    this.chartPropTbl.Add("Name", this.chartCtrl.Text);
                    this.chartPropTbl.Add("ChartType", chartPopUp.ChartType);
                    this.chartPropTbl.Add("SeriesInRows", chartPopUp.SeriesInRows);
                    this.chartPropTbl.Add("XAxis", chartPopUp.XAxis);
                    this.chartPropTbl.Add("YAxis", chartPopUp.YAxis);
                    
                    // Must run after chartPropTbl is created and before its table is put in Tag,
                    // so the Tag carries the range keys GetChartProperties writes out.
                    this.InitializeChartData(chartPopUp.ChartType,chartPopUp.SeriesInRows);
                    // Styles Series[0], which InitializeChartData must have added just before.
                    this.InitializeChartAppearance();

                    this.chartCtrl.Tag = this.chartPropTbl;

                    this.borderPnl = new BorderPanel();
                    // These panel settings are repeated line for line in CreateChart, so a loaded
                    // chart looks the same as a newly inserted one.
                    this.borderPnl.Background = new Syncfusion.Drawing.BrushInfo(Color.FromArgb(42, 67, 126));
                    this.borderPnl.Control = this.chartCtrl;
                    this.borderPnl.Dimensions.Bottom = 0;
                    this.borderPnl.Dimensions.Left = 0;
                    this.borderPnl.Dimensions.Right = 0;
                    this.borderPnl.Dimensions.Top = 15;
                    this.borderPnl.InnerColor = Color.FromArgb(192, 192, 255);
                    this.borderPnl.InnerCornerRadius.All = 10;
                    this.borderPnl.InnerCornerRadius.BottomLeft = 10;
                    this.borderPnl.InnerCornerRadius.BottomRight = 10;
                    this.borderPnl.InnerCornerRadius.TopLeft = 10;
                    this.borderPnl.InnerCornerRadius.TopRight = 10;
                    this.borderPnl.InnerState = Syncfusion.Windows.Forms.BorderPanelState.Sunken;
                    this.borderPnl.Name = "borderPanel1";
                    this.borderPnl.CornerRadius = new Syncfusion.Windows.Forms.BorderPanelCornerSettings(0);
                    this.borderPnl.Size = new System.Drawing.Size(400, 350);
                    // Every new chart starts at (100,100) in the grid's client area, the same
                    // point stored in the panel's Tag below.
                    this.borderPnl.Location = new Point(100,100);
                    this.borderPnl.MouseDown += new MouseEventHandler(OnBorderPnlMouseDown);
                    this.gridControl1.Controls.Add(this.borderPnl);
                    // The panel keeps its own anchor point apart from the chart's property table.
                    // OnGridControlDragOver updates it and OnGridScrollBarScroll restores from it.
                    // Every chart panel on the grid must have this table, or the scroll handler
                    // throws.
                    Hashtable htChartRefPts = new Hashtable();
                    htChartRefPts.Add("X", 100);
                    htChartRefPts.Add("Y", 100);
                    this.borderPnl.Tag = htChartRefPts;
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }                        
        }
       
        /// <summary>
        /// Per-point styling for every chart series. The label shows the point's first Y value.
        /// Points of Series[0] of the most recently created chart get a green star; all others get
        /// a red diamond.
        /// </summary>
        private void ChartControlSeries_PrepareStyle(object sender, ChartPrepareStyleInfoEventArgs args)
        {
            try
            {
                // sender is the series being drawn; any other sender leaves the style untouched.
                ChartSeries series = sender as ChartSeries;
                if (series != null)
                {
                    // A point whose first Y value is 42 is labelled "Value is 42".
                    args.Style.Text = string.Format("Value is {0}", series.Points[args.Index].YValues[0]);
                    args.Style.TextOrientation = ChartTextOrientation.Auto;
                    args.Style.DisplayShadow = true;
                    args.Style.Symbol.Size = new Size(10, 10);
                    if (this.chartCtrl.Series[0] == series)
                    {
                        args.Style.Symbol.Shape = ChartSymbolShape.Star4;
                        args.Style.Symbol.Color = Color.LimeGreen;
                    }
                    else
                    {
                        args.Style.Symbol.Shape = ChartSymbolShape.Diamond;
                        args.Style.Symbol.Color = Color.Red;
                    }
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Moves only the panel last pressed with the left button, and keeps its Tag in step with
        /// its Location so scrolling does not undo the drag. No active panel means nothing moves.
        /// </summary>
        private void OnGridControlDragOver(object sender, DragEventArgs e)
        {
            if (this.ActiveBorderPanel == null)
            {
                return;
            }
            // e.X and e.Y arrive in screen coordinates; PointToClient turns them into the grid's
            // client coordinates that Location uses.
            Point pt = this.gridControl1.PointToClient(new Point(e.X, e.Y));
            // The panel's top-left is placed 125 pixels left of and above the pointer: at client
            // point (300,260) the panel moves to (175,135).
            this.ActiveBorderPanel.Location = new Point(pt.X - 125, pt.Y - 125);
            ((Hashtable)this.ActiveBorderPanel.Tag)["X"] = pt.X - 125;
            ((Hashtable)this.ActiveBorderPanel.Tag)["Y"] = pt.Y - 125;
        }

        private void OnGridControlMouseDown(object sender, MouseEventArgs e)
        {
            // A press on a chart panel goes to OnBorderPnlMouseDown instead, so only right presses
            // on the cells themselves open the cell menu.
            if (e.Button == MouseButtons.Right)
            {
                contextMenu1.Show(this.gridControl1, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Gives outside access to the same field that OnBorderPnlMouseDown sets directly; drag and
        /// delete read it through this property.
        /// </summary>
        public BorderPanel ActiveBorderPanel
        {
            get
            {
                return this.activeBorderPnl;
            }
            set
            {
                this.activeBorderPnl = value;
            }
        }

        /// <summary>
        /// Records the pressed panel as active before acting. A left press starts a drag that
        /// OnGridControlDragOver carries out. A right press opens the chart menu, whose Delete item
        /// works on the active panel.
        /// </summary>
        private void OnBorderPnlMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Set before DoDragDrop, which does not return until the drag ends, so DragOver
                // already sees this panel as active.
                this.activeBorderPnl = (BorderPanel)sender;
                // The grid has AllowDrop set in InitializeComponent, which is why it receives the
                // DragOver events that move the panel.
                this.gridControl1.DoDragDrop((BorderPanel)sender, DragDropEffects.All);
            }
            else if (e.Button == MouseButtons.Right)
            {
                this.activeBorderPnl = (BorderPanel)sender;
                // The chart menu opens at the press point relative to the pressed panel.
                this.contextMenu2.Show(((BorderPanel)sender), new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Puts every chart panel back at the X/Y stored in its Tag after any grid scroll. Charts
        /// stay at fixed control coordinates regardless of the scroll position.
        /// </summary>
        private void OnGridScrollBarScroll(object sender, ScrollEventArgs e)
        {
            // Wired to both the vertical and horizontal scroll bars, so either kind of scroll
            // resets the panels.
            foreach (Control ctrl in this.gridControl1.Controls)
            {
                if (ctrl is BorderPanel)
                {
                    // The Tag holds the point as boxed ints. A panel dragged to (175,135) returns
                    // to (175,135) after any scroll.
                    int locx = Convert.ToInt32(((Hashtable)((BorderPanel)ctrl).Tag)["X"]);
                    int locy = Convert.ToInt32(((Hashtable)((BorderPanel)ctrl).Tag)["Y"]);
                    ((BorderPanel)ctrl).Location = new Point(locx, locy);
                }
            }
        }

        #endregion

        /// <summary>
        /// Rejects any save name that does not contain ".ses". The chart file path is derived by
        /// cutting the sheet path at ".ses", so a name without it could not be paired with its
        /// charts.
        /// </summary>
        private void OnSaveFileDlgFileOk(object sender, CancelEventArgs e)
        {
            // IndexOf is case-sensitive and matches anywhere, so "Book.SES" is rejected while
            // "a.ses.txt" passes, and the chart path is then cut at that first ".ses".
            if (this.saveFileDlg.FileName.IndexOf(".ses") == -1)
            {
                MessageBox.Show("Please enter valid file name","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                // Setting Cancel keeps the dialog open so another name can be entered.
                e.Cancel = true;
                return;
            }
        }
        
        /// <summary>
        /// Jumps to an address typed as one column letter then a row number, case-insensitive.
        /// "c12" moves to row 12, column 3. Only A to Z are recognised. "AA5" fails to parse its
        /// row part "A5" and does not move.
        /// </summary>
        private void OnComboBoxKeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a plain Enter, without Shift, Ctrl or Alt,
            // triggers the jump.
            if (e.KeyData == Keys.Enter)
            {
                string strAddr = this.comboBox1.Text;
                // An empty box is ignored, which also keeps Substring(0,1) below from throwing.
                if (!strAddr.Equals(string.Empty))
                {
                    // Only the first character names the column; everything after it is read as
                    // the row.
                    string colVal = strAddr.Substring(0, 1);
                    int iCol = 0;
                    switch (colVal)
                    {
                        case "A":
                        case "a":
                            {
                                iCol = 1;
                                break;
                            }
                        case "B":
                        case "b":
                            {
                                iCol = 2;
                                break;
                            }
                        case "C":
                        case "c":
                            {
                                iCol = 3;
                                break;
                            }
                        case "D":
                        case "d":
                            {
                                iCol = 4;
                                break;
                            }
                        case "E":
                        case "e":
                            {
                                iCol = 5;
                                break;
                            }
                        case "F":
                        case "f":
                            {
                                iCol = 6;
                                break;
                            }
                        case "G":
                        case "g":
                            {
                                iCol = 7;
                                break;
                            }
                        case "H":
                        case "h":
                            {
                                iCol = 8;
                                break;
                            }
                        case "I":
                        case "i":
                            {
                                iCol = 9;
                                break;
                            }
                        case "J":
                        case "j":
                            {
                                iCol = 10;
                                break;
                            }
                        case "K":
                        case "k":
                            {
                                iCol = 11;
                                break;
                            }
                        case "L":
                        case "l":
                            {
                                iCol = 12;
                                break;
                            }
                        case "M":
                        case "m":
                            {
                                iCol = 13;
                                break;
                            }
                        case "N":
                        case "n":
                            {
                                iCol = 14;
                                break;
                            }
                        case "O":
                        case "o":
                            {
                                iCol = 15;
                                break;
                            }
                        case "P":
                        case "p":
                            {
                                iCol = 16;
                                break;
                            }
                        case "Q":
                        case "q":
                            {
                                iCol = 17;
                                break;
                            }
                        case "R":
                        case "r":
                            {
                                iCol = 18;
                                break;
                            }
                        case "S":
                        case "s":
                            {
                                iCol = 19;
                                break;
                            }
                        case "T":
                        case "t":
                            {
                                iCol = 20;
                                break;
                            }
                        case "U":
                        case "u":
                            {
                                iCol = 21;
                                break;
                            }
                        case "V":
                        case "v":
                            {
                                iCol = 22;
                                break;
                            }
                        case "W":
                        case "w":
                            {
                                iCol = 23;
                                break;
                            }
                        case "X":
                        case "x":
                            {
                                iCol = 24;
                                break;
                            }
                        case "Y":
                        case "y":
                            {
                                iCol = 25;
                                break;
                            }
                        case "Z":
                        case "z":
                            {
                                iCol = 26;
                                break;
                            }
                    }
                    int iRow = 0;
                    try
                    {
                        // A lone letter such as "B" gives an empty remainder, which
                        // Convert.ToInt32 rejects with FormatException, so iRow stays 0 and no
                        // move is made.
                        iRow = Convert.ToInt32(strAddr.Substring(1));
                    }
                    catch (Exception) { }
                    // Accepted rows are 1 to 135, the RowCount set in InitializeComponent. The
                    // bound is a constant and does not follow row inserts or a loaded model. An
                    // unknown letter or unparsable row leaves 0 and no move is made.
                    if ((iCol > 0) && (iRow > 0) && (iRow < 136))
                    {
                        // MoveTo makes this the current cell, and the grid's CurrentCellMoved then
                        // rewrites the box through getCurrent.
                        gridControl1.CurrentCell.MoveTo(iRow, iCol);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the charts belonging to currentFileName from its companion file, if present, and
        /// adds each one to the grid through CreateChart. Both callers, the file-name constructor
        /// and OnOpenSpreadSheetClick, set currentFileName first.
        /// </summary>
        private void DesrializeChatrs()
        {
            try
            {
                // The path is derived exactly as in SerializeCharts, so a sheet and its charts
                // pair up only while both use the same first ".ses" cut. A name without ".ses"
                // makes Substring throw, and the error is reported with no charts loaded.
                string chartFile = this.currentFileName.Substring(0,this.currentFileName.IndexOf(".ses"));
                // No companion file means the sheet has no charts, and nothing is reported.
                if (System.IO.File.Exists(chartFile+".chart"))
                {           
                    Stream objStream = System.IO.File.Open(chartFile + ".chart", FileMode.Open, FileAccess.Read);

                    BinaryFormatter bFormatter = new BinaryFormatter();
                    // The binder must be in place before Deserialize. StringBuilderBinder accepts
                    // only StringBuilder, which is the one object SerializeCharts writes, and any
                    // other type in the stream ends the load through the catch below.
                    bFormatter.Binder = new StringBuilderBinder();
                    StringBuilder chartStr = (StringBuilder)bFormatter.Deserialize(objStream);

                    string chartStrVal = chartStr.ToString();
                    // Every record written by GetChartProperties ends with rowSep, so the split
                    // always has one empty element at the end. The loop bound skips it: "r1£r2£"
                    // splits into three parts and creates two charts. An empty StringBuilder gives
                    // one empty element and no charts.
                    string[] allcharts = chartStrVal.Split('£');
                    for (int cnt = 0; cnt < allcharts.Length - 1; cnt++)
                    {
                        // CreateChart has its own try, so one bad record skips only its own chart
                        // and the rest still load.
                        CreateChart(allcharts[cnt]);
                    }

                    objStream.Close();
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Rebuilds one chart from a saved record. It is laid out as in GetChartProperties: eleven
        /// fields in fixed order, each "Key", recSep, value, and each followed by colSep. Fields
        /// are taken by position, not by key, so the order here and in GetChartProperties must stay
        /// in step. A record with fewer than eleven fields throws, and the error is reported with
        /// that chart skipped.
        /// </summary>
        private void CreateChart(string chart)
        {
            try
            {
                // htable is a local parse of the record; chartPropTbl below is the table that
                // becomes the chart's Tag.
                Hashtable htable = new Hashtable();
                // A record of eleven fields, each ending in colSep, splits into eleven parts
                // followed by one empty part after the final colSep, which is never read.
                string[] strProp = chart.Split('¢');
				// Only the text after the first recSep is kept, so "Name¡Sales" gives "Sales". If
				// a field has no recSep, IndexOf gives -1 and the whole field, key included, is
				// kept.
				string name = strProp[0].Substring(strProp[0].IndexOf('¡')+1);
				string chartType = strProp[1].Substring(strProp[1].IndexOf('¡')+1);
				string seriesInRows = strProp[2].Substring(strProp[2].IndexOf('¡')+1);
				string xAxis = strProp[3].Substring(strProp[3].IndexOf('¡')+1);
				string yAxis = strProp[4].Substring(strProp[4].IndexOf('¡')+1);
				string firstRow = strProp[5].Substring(strProp[5].IndexOf('¡')+1);
				string lastRow = strProp[6].Substring(strProp[6].IndexOf('¡')+1);
				string firstCol = strProp[7].Substring(strProp[7].IndexOf('¡')+1);
				string lastCol = strProp[8].Substring(strProp[8].IndexOf('¡')+1);
                // The location stays text here and is converted twice below, once for the panel
                // and once for its Tag.
                string xloc = strProp[9].Substring(strProp[9].IndexOf('¡') + 1);
                string yloc = strProp[10].Substring(strProp[10].IndexOf('¡') + 1);

                htable.Add("Name", name);
                htable.Add("ChartType", chartType);
                // The stored value is bool.ToString output, "True" or "False", which
                // Convert.ToBoolean parses back. Any other text throws.
                htable.Add("SeriesInRows", Convert.ToBoolean(seriesInRows));
                htable.Add("XAxis", xAxis);
                htable.Add("YAxis", yAxis);
                // The range bounds stay strings in htable; the second InitializeChartData overload
                // converts them to ints.
                htable.Add("FirstRow", firstRow);
                htable.Add("LastRow", lastRow);
                htable.Add("FirstColumn", firstCol);
                htable.Add("LastColumn", lastCol);

                // Replaces the shared chartCtrl, so after a load it refers to the last chart in
                // the file.
                this.chartCtrl = new ChartControl(true);
                this.chartCtrl.BackColor = Color.FromArgb(237, 240, 247);
                this.chartCtrl.LegendPosition = ChartLegendPosition.Top;
                this.chartCtrl.Dock = DockStyle.Fill;
                this.chartCtrl.Name = "chartControl1";
                this.chartCtrl.PrimaryXAxis.Orientation = Orientation.Horizontal;
                this.chartCtrl.Size = new Size(400, 350);
                this.chartCtrl.TabIndex = 1;
                // A saved name was already resolved when the chart was built, so "Chart" is
                // substituted here only when the stored field is empty.
                this.chartCtrl.Text = htable["Name"].ToString().Equals(string.Empty) ? "Chart" : htable["Name"].ToString();
                this.chartCtrl.Axes[0].Title = htable["XAxis"].ToString();
                this.chartCtrl.Axes[1].Title = htable["YAxis"].ToString();
                this.chartCtrl.Model.ColorModel.Palette = ChartColorPalette.Custom;

                this.chartPropTbl = new Hashtable();
                this.chartPropTbl.Add("Name", this.chartCtrl.Text);
                this.chartPropTbl.Add("ChartType", htable["ChartType"]);
                this.chartPropTbl.Add("SeriesInRows", htable["SeriesInRows"]);
                this.chartPropTbl.Add("XAxis", htable["XAxis"]);
                this.chartPropTbl.Add("YAxis", htable["YAxis"]);              

                // ChartType was stored as the enum's name (ChartSeriesType.ToString), so
                // GetChartType maps it back. The range keys in htable are the ones
                // InitializeChartData reads and copies into chartPropTbl.
                this.InitializeChartData(
                    this.GetChartType(htable["ChartType"].ToString()),
                    Convert.ToBoolean(htable["SeriesInRows"]),
                    htable);
                this.InitializeChartAppearance();

                this.chartCtrl.Tag = this.chartPropTbl;

                this.borderPnl = new BorderPanel();
                this.borderPnl.Background = new Syncfusion.Drawing.BrushInfo(Color.FromArgb(42, 67, 126));
                this.borderPnl.Control = this.chartCtrl;
                this.borderPnl.Dimensions.Bottom = 0;
                this.borderPnl.Dimensions.Left = 0;
                this.borderPnl.Dimensions.Right = 0;
                this.borderPnl.Dimensions.Top = 15;
                this.borderPnl.InnerColor = Color.FromArgb(192, 192, 255);
                this.borderPnl.InnerCornerRadius.All = 10;
                this.borderPnl.InnerCornerRadius.BottomLeft = 10;
                this.borderPnl.InnerCornerRadius.BottomRight = 10;
                this.borderPnl.InnerCornerRadius.TopLeft = 10;
                this.borderPnl.InnerCornerRadius.TopRight = 10;
                this.borderPnl.InnerState = Syncfusion.Windows.Forms.BorderPanelState.Sunken;
                this.borderPnl.Name = "borderPanel1";
                this.borderPnl.CornerRadius = new Syncfusion.Windows.Forms.BorderPanelCornerSettings(0);
                this.borderPnl.Size = new System.Drawing.Size(400, 350);
                // The saved location is applied to the panel and copied into its Tag below.
                // OnGridScrollBarScroll resets panels from that Tag, so both must hold the same
                // point.
                this.borderPnl.Location = new Point(Convert.ToInt32(xloc), Convert.ToInt32(yloc));
                this.borderPnl.MouseDown += new MouseEventHandler(OnBorderPnlMouseDown);
                this.gridControl1.Controls.Add(this.borderPnl);
                Hashtable htChartRefPts = new Hashtable();
                htChartRefPts.Add("X", Convert.ToInt32(xloc));
                htChartRefPts.Add("Y", Convert.ToInt32(yloc));
                this.borderPnl.Tag = htChartRefPts;
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Collects one record per chart panel on the grid, in control order. With no chart panels
        /// nothing is written, and any existing companion file is deleted.
        /// </summary>
        private void SaveCharts()
        {
            try
            {
                StringBuilder allChartProp = new StringBuilder();
                // Records are written in control order, which is also the order DesrializeChatrs
                // recreates them in.
                foreach (Control ctrl in this.gridControl1.Controls)
                {
                    if (ctrl is BorderPanel)
                    {
                        string strChrtProp = this.GetChartProperties((BorderPanel)ctrl);
                        allChartProp.Append(strChrtProp);
                    }
                }
                // A failed record adds nothing, so Length counts only the charts that were
                // described.
                if (allChartProp.Length > 0)
                {
                    this.SerializeCharts(allChartProp);
                }
                else
                {
                    // File.Delete does nothing when the file is absent, so a sheet that never had
                    // charts saves without error here.
                    System.IO.File.Delete(this.currentFileName.Substring(0, this.currentFileName.IndexOf(".ses")) + ".chart");
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Builds one chart record from a chart panel: eleven "Key", recSep, value fields, each
        /// ending in colSep, and the record ending in rowSep. The panel's Control must be a
        /// ChartControl whose Tag is the property Hashtable. On failure it returns null, which
        /// StringBuilder.Append adds as nothing, so that chart is left out of the file.
        /// </summary>
        private string GetChartProperties(BorderPanel obj)
        {
            string chartPropertyStr;
            try
            {
                // A panel whose control is not a ChartControl, or whose Tag is not a Hashtable,
                // throws a cast exception here and the catch returns null.
                Hashtable chartProp = (Hashtable)((ChartControl)obj.Control).Tag;
                StringBuilder sbhartProp = new StringBuilder();
                // The values are written as they stand with no escaping. A chart name or axis
                // title containing one of these three characters would split into different fields
                // when loaded.
                char recSep = '¡';
                char colSep = '¢';
                char rowSep = '£';

                sbhartProp.Append("Name");
                sbhartProp.Append(recSep);
                // Values go through Append(object), which uses ToString; an absent key is null and
                // appends nothing, leaving an empty value in that field.
                sbhartProp.Append(chartProp["Name"]);
                sbhartProp.Append(colSep);

                sbhartProp.Append("ChartType");
                sbhartProp.Append(recSep);
                // ChartType holds a ChartSeriesType, so its enum name, such as "Line", is written,
                // and GetChartType maps it back on load.
                sbhartProp.Append(chartProp["ChartType"]);
                sbhartProp.Append(colSep);

                sbhartProp.Append("SeriesInRows");
                sbhartProp.Append(recSep);
                sbhartProp.Append(chartProp["SeriesInRows"]);
                sbhartProp.Append(colSep);

                sbhartProp.Append("XAxis");
                sbhartProp.Append(recSep);
                sbhartProp.Append(chartProp["XAxis"]);
                sbhartProp.Append(colSep);

                sbhartProp.Append("YAxis");
                sbhartProp.Append(recSep);
                sbhartProp.Append(chartProp["YAxis"]);
                sbhartProp.Append(colSep);

                sbhartProp.Append("FirstRow");
                sbhartProp.Append(recSep);
                // The four bounds were stored as ints by InitializeChartData, so they are written
                // as plain decimal text such as "2".
                sbhartProp.Append(chartProp["FirstRow"]);
                sbhartProp.Append(colSep);

                sbhartProp.Append("LastRow");
                sbhartProp.Append(recSep);
                sbhartProp.Append(chartProp["LastRow"]);
                sbhartProp.Append(colSep);

                sbhartProp.Append("FirstColumn");
                sbhartProp.Append(recSep);
                sbhartProp.Append(chartProp["FirstColumn"]);
                sbhartProp.Append(colSep);

                sbhartProp.Append("LastColumn");
                sbhartProp.Append(recSep);
                sbhartProp.Append(chartProp["LastColumn"]);
                sbhartProp.Append(colSep);

                // The position comes from the panel's current Location, not from its Tag. A
                // dragged chart is therefore saved where it now sits.
                sbhartProp.Append("XLoc");
                sbhartProp.Append(recSep);
                sbhartProp.Append(obj.Location.X);
                sbhartProp.Append(colSep);

                sbhartProp.Append("YLoc");
                sbhartProp.Append(recSep);
                sbhartProp.Append(obj.Location.Y);
                sbhartProp.Append(colSep);

                // This closing rowSep is what DesrializeChatrs splits on, and the cause of the
                // empty last element it skips.
                sbhartProp.Append(rowSep);
                                               
                chartPropertyStr = sbhartProp.ToString();
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
                chartPropertyStr = null;
            }
            return chartPropertyStr;
        }

        /// <summary>
        /// Rewrites the companion chart file as one serialized StringBuilder next to the sheet. An
        /// existing file is deleted first because it is marked Hidden below, and Windows refuses to
        /// open a hidden file with FileMode.Create, so overwriting it in place would throw.
        /// Failures go to the error report dialog and leave the sheet file as already saved.
        /// </summary>
        private void SerializeCharts(StringBuilder sb)
        {
            try
            {
                // The chart path is the sheet path cut at its first ".ses" plus ".chart", so
                // "C:\data\book.ses" becomes "C:\data\book.chart". This relies on
                // OnSaveFileDlgFileOk having required ".ses" in the name. Without it, IndexOf
                // returns -1, Substring throws, and the error is reported.
                string chartFile = this.currentFileName.Substring(0, this.currentFileName.IndexOf(".ses"));
                if (System.IO.File.Exists(chartFile + ".chart"))
                {
                    System.IO.File.Delete(chartFile + ".chart");
                }

                Stream objStream = System.IO.File.Open(chartFile+".chart", FileMode.Create, FileAccess.ReadWrite);
                // The attribute is set on the new file while the stream is still open. This is the
                // Hidden flag that makes the delete above necessary on the next save.
                System.IO.File.SetAttributes(chartFile + ".chart", FileAttributes.Hidden);
                BinaryFormatter bFormatter = new BinaryFormatter();
                // The whole set of records is a single StringBuilder object, the one type the
                // binder in DesrializeChatrs accepts when reading it back.
                bFormatter.Serialize(objStream, sb);
                objStream.Close();
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Fills chartCtrl with series from the grid's active selection range and records that
        /// range in chartPropTbl. chartPropTbl must be a fresh table from the caller: these Add
        /// calls throw on a key already present. seriesInRows makes one series per row; otherwise
        /// there is one series per column. Series are named "Series 0", "Series 1", and so on.
        /// </summary>
        private void InitializeChartData(Syncfusion.Windows.Forms.Chart.ChartSeriesType type, bool seriesInRows)
        {
            try
            {
                // Only the active range is charted; any other selected ranges are ignored.
                int firstRow = this.gridControl1.Selections.Ranges.ActiveRange.Top;
                int lastRow = this.gridControl1.Selections.Ranges.ActiveRange.Bottom;
                int firstCol = this.gridControl1.Selections.Ranges.ActiveRange.Left;
                int lastCol = this.gridControl1.Selections.Ranges.ActiveRange.Right;

                this.chartPropTbl.Add("FirstRow", firstRow);
                this.chartPropTbl.Add("LastRow", lastRow);
                this.chartPropTbl.Add("FirstColumn", firstCol);
                this.chartPropTbl.Add("LastColumn", lastCol);

                if (seriesInRows)
                {
                    ChartSeries series;
                    // j numbers the series from 0 while i walks the rows, so rows 2 to 4 give
                    // Series 0, Series 1 and Series 2.
                    for (int i = firstRow, j = 0; i <= lastRow; i++,j++)
                    {
                        series = chartCtrl.Model.NewSeries("Series " + j);
                        // l is the X position, starting at 1 and held back for empty cells: row
                        // values 5, empty, 7 give points (1,5) and (2,7).
                        for (int k = firstCol, l = 1; k <= lastCol; k++,l++)
                        {
                            if (this.gridControl1[i, k].CellValue.ToString().Equals(string.Empty))
                            {
                                l--;
                                continue;
                            }
                            try
                            {
                                series.Points.Add(l, Convert.ToDouble(this.gridControl1[i, k].CellValue));
                            }
                            catch (Exception) { }
                        }
                        series.Type = type;
                        // Every series of every chart styles its points through the one form-level
                        // PrepareStyle handler.
                        series.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyle);
                        series.Text = series.Name;
                        chartCtrl.Series.Add(series);
                    }
                }
                else
                {
                    ChartSeries series;
                    for (int i = firstCol,j=0; i <= lastCol; i++,j++)
                    {
                        series = chartCtrl.Model.NewSeries("Series " + j);
                        // Column mode swaps rows and columns: columns 1 to 3 give Series 0 to 2,
                        // each point numbered down the rows of its column.
                        for (int k = firstRow,l=1; k <= lastRow; k++,l++)
                        {
                            if (this.gridControl1[k, i].CellValue.ToString().Equals(string.Empty))
                            {
                                l--;
                                continue;
                            }
                            try
                            {
                                series.Points.Add(l, Convert.ToDouble(this.gridControl1[k, i].CellValue));
                            }
                            catch (Exception) { }
                        }
                        series.Type = type;
                        series.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyle);
                        series.Text = series.Name;
                        chartCtrl.Series.Add(series);
                    }

                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Same series building as the other overload, but the range comes from a loaded chart
        /// record rather than the current selection. Convert.ToInt32 throws on a missing or
        /// non-numeric bound, and the error is reported with no series added.
        /// </summary>
        private void InitializeChartData(Syncfusion.Windows.Forms.Chart.ChartSeriesType type, bool seriesInRows,
            Hashtable ht)
        {
            try
            {
                // The bounds arrive as text such as "2" and are stored in chartPropTbl as ints,
                // the same type the selection overload stores.
                int firstRow = Convert.ToInt32(ht["FirstRow"]);
                int lastRow = Convert.ToInt32(ht["LastRow"]);
                int firstCol = Convert.ToInt32(ht["FirstColumn"]);
                int lastCol = Convert.ToInt32(ht["LastColumn"]);

                this.chartPropTbl.Add("FirstRow", firstRow);
                this.chartPropTbl.Add("LastRow", lastRow);
                this.chartPropTbl.Add("FirstColumn", firstCol);
                this.chartPropTbl.Add("LastColumn", lastCol);

                // The series are built from the grid cells as they are now, so a loaded chart
                // shows the sheet's current values in the saved range, not values from when it was
                // saved.
                if (seriesInRows)
                {
                    ChartSeries series;
                    for (int i = firstRow, j = 0; i <= lastRow; i++, j++)
                    {
                        series = chartCtrl.Model.NewSeries("Series " + j);
                        for (int k = firstCol, l = 1; k <= lastCol; k++, l++)
                        {
                            if (this.gridControl1[i, k].CellValue.ToString().Equals(string.Empty))
                            {
                                l--;
                                continue;
                            }
                            try
                            {
                                series.Points.Add(l, Convert.ToDouble(this.gridControl1[i, k].CellValue));
                            }
                            catch (Exception) { }
                        }
                        series.Type = type;
                        series.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyle);
                        series.Text = series.Name;
                        chartCtrl.Series.Add(series);
                    }
                }
                else
                {
                    ChartSeries series;
                    for (int i = firstCol, j = 0; i <= lastCol; i++, j++)
                    {
                        series = chartCtrl.Model.NewSeries("Series " + j);
                        for (int k = firstRow, l = 1; k <= lastRow; k++, l++)
                        {
                            if (this.gridControl1[k, i].CellValue.ToString().Equals(string.Empty))
                            {
                                l--;
                                continue;
                            }
                            try
                            {
                                series.Points.Add(l, Convert.ToDouble(this.gridControl1[k, i].CellValue));
                            }
                            catch (Exception) { }
                        }
                        series.Type = type;
                        series.PrepareStyle += new ChartPrepareStyleInfoHandler(ChartControlSeries_PrepareStyle);
                        series.Text = series.Name;
                        chartCtrl.Series.Add(series);
                    }
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Series[0] must exist. Each range holds at least one row and column, so either
        /// InitializeChartData overload adds one series unless it failed, in which case this throws
        /// and the error is reported.
        /// </summary>
        private void InitializeChartAppearance()
        {
            try
            {
                // Alpha 100 of 255 makes the first series' border partly transparent.
                chartCtrl.Series[0].Style.Border.Color = Color.FromArgb(100, Color.BlueViolet);
                // Only the first series gets this dash-dot-dot border; the other series keep the
                // chart's default border.
                chartCtrl.Series[0].Style.Border.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                chartCtrl.LegendPosition = ChartLegendPosition.Top;
                // Gridlines are turned off on both primary axes of the chart.
                chartCtrl.PrimaryXAxis.DrawGrid = false;
                chartCtrl.PrimaryYAxis.DrawGrid = false;
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Maps a saved chart type name back to the enum. The names must match
        /// ChartSeriesType.ToString output as written by GetChartProperties. Any unknown or empty
        /// name gives Column.
        /// </summary>
        private Syncfusion.Windows.Forms.Chart.ChartSeriesType GetChartType(string chartTypeStr)
        {
            // The match is case-sensitive, so "line" falls through to the default and gives
            // Column.
            switch (chartTypeStr)
            {
                case "Area":
                    {
                        return ChartSeriesType.Area;
                    }
                case "Bar":
                    {
                        return ChartSeriesType.Bar;
                    }
                case "Bubble":
                    {
                        return ChartSeriesType.Bubble;
                    }
                case "Candle":
                    {
                        return ChartSeriesType.Candle;
                    }
                case "Column":
                    {
                        return ChartSeriesType.Column;
                    }
                case "Custom":
                    {
                        return ChartSeriesType.Custom;
                    }
                case "Gantt":
                    {
                        return ChartSeriesType.Gantt;
                    }
                case "HiLo":
                    {
                        return ChartSeriesType.HiLo;
                    }
                case "HiLoOpenClose":
                    {
                        return ChartSeriesType.HiLoOpenClose;
                    }
                case "Line":
                    {
                        return ChartSeriesType.Line;
                    }
                case "Pie":
                    {
                        return ChartSeriesType.Pie;
                    }
                case "Pie3D":
                    {
                        return ChartSeriesType.Pie3D;
                    }
                case "Radar":
                    {
                        return ChartSeriesType.Radar;
                    }
                case "Scatter":
                    {
                        return ChartSeriesType.Scatter;
                    }
                case "Spline":
                    {
                        return ChartSeriesType.Spline;
                    }
                case "SplineArea":
                    {
                        return ChartSeriesType.SplineArea;
                    }
                case "StackingArea":
                    {
                        return ChartSeriesType.StackingArea;
                    }
                case "StackingBar":
                    {
                        return ChartSeriesType.StackingBar;
                    }
                case "StackingColumn":
                    {
                        return ChartSeriesType.StackingColumn;
                    }
                case "StepArea":
                    {
                        return ChartSeriesType.StepArea;
                    }
                case "StepLine":
                    {
                        return ChartSeriesType.StepLine;
                    }
                default:
                    {
                        return ChartSeriesType.Column;
                    }
            }
        }

        /// <summary>
        /// Serialization binder for the chart file. It resolves only System.Text.StringBuilder and
        /// throws SerializationException for every other type name, whatever assembly is named.
        /// </summary>
        private sealed class StringBuilderBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(StringBuilder).FullName)
                {
                    // Returning the type tells the formatter to create a StringBuilder for this
                    // name.
                    return typeof(StringBuilder);
                }
                // The exception stops Deserialize, and DesrializeChatrs reports it with no charts
                // loaded from the file.
                throw new SerializationException("Unexpected type in chart file: " + typeName);
            }
        }
    }
}
