/*
 * Hosts the reference manager window: a grid of bibliography rows, a search panel that can sit
 * above it, and a read-only rich text box that shows the selected rows formatted in the style
 * picked from a combo box. The constructor builds the designer layout, reloads the reference
 * formats, binds the style list and adds one Add Reference menu item per publication type
 * definition. Grid selection events, node events from a tree built by CreateCitationsTree, and
 * search results all feed gridBiblio, and most paths end in DisplayCitations, which redraws the
 * formatted text. Edit and add dialogs refresh the grid after they close, and most handlers report
 * exceptions through ErrorReportForm.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using AlroNor.PublicationDefinitions;
using CalvaZo;
using AlroNor;

using BelreLix.ReferenceBuilder;
using BelreLix.Grid;

namespace BelreLix
{
	public class ReferenceManagerForm : System.Windows.Forms.Form
	{
        private BelreLix.Grid.BiblioGrid gridBiblio;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout1;
		/// <summary>
		/// Shared by the toolbar and menu items; the publication type items added in the
		/// constructor index into it through each definition's ImgIndex.
		/// </summary>
		private System.Windows.Forms.ImageList imagesButtons;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout2;
        private RichTextBox rtfFormattedReference;
        private Panel panel2;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout3;
        private LinkLabel lnkShowStyleGuide;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbStylesList;
        private System.Windows.Forms.Label lblStyleDescription;
        private ContextMenu menuBibliographyList;
        private MenuItem mnuCopyToClipboard;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Stays false until InitializeComboBoxes has bound the style list, so
        /// cbStylesList_SelectedIndexChanged does not redraw citations while the DataSource
        /// assignment raises selection changes.
        /// </summary>
        bool initialized_ = false;
        private SearchPanel searchPanel;
        private Panel pnlSearchAndResults;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager childFrameBarManager1;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.Bar bar1;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnDeleteCitation;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnEditCitation;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnSearch;
        /// <summary>
        /// Publication type last chosen in the citations tree, used by btnAddReference_Click as the
        /// type for a new reference; it starts at 1 until a tree node sets it.
        /// </summary>
        private  int lastSelectedReferenceType_ = 1;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.Bar ss;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem1;
        /// <summary>
        /// Starts with the two search buttons from InitializeComponent; the constructor appends one
        /// item per publication type after them.
        /// </summary>
        private  Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem mnuAddCitation;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.DropDownBarItem dropDownBarItem1;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnLookupOnAmazon;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnLOCSearch;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnUpdateStyles;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem2;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem1;
        private  Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem3;
        private SectionHeader sectionHeading;
        private Panel panel1;

		/// <summary>
		/// Builds the designer controls first, because InitializeComboBoxes and the menu loop use
		/// cbStylesList, gridBiblio, imagesButtons and mnuAddCitation. With zero styles the thrown
		/// exception skips the style binding, the type items and the icon, and the error dialog
		/// shows its message.
		/// </summary>
		public ReferenceManagerForm()
		{
			try 
			{
				InitializeComponent();
                ReferenceFormats.Reload();
                if (ReferenceFormats.Formats.Styles.Count == 0)
                    throw new Exception("No reference styles. This should have been checked before instantiating this form");
                this.InitializeComboBoxes();

                // Each item stores the definition's UID as its ID string, for example UID 3
                // becomes ID "3", which citType_Click parses back to an int. Items go into both
                // the bar manager and mnuAddCitation.
                foreach (PubTypeDefinition p in PublicationDefinitions.Definitions)
                {
                    Syncfusion.Windows.Forms.Tools.XPMenus.BarItem citType = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
                    citType.ID = p.UID.ToString();
                    citType.ImageList = this.imagesButtons;
                    citType.ImageIndex = p.ImgIndex;
                    citType.Text = p.PublicationType;
                    citType.Click += new EventHandler(citType_Click);
                    this.childFrameBarManager1.Items.Add(citType);
                    mnuAddCitation.Items.Add(citType);                  
                }

                // Seperate the Reference Types from the Amazon and LOC search buttons
                this.mnuAddCitation.SeparatorIndices.AddRange(new int[1] { 2 });

                IconCache.SetWindowIcon(this, ElneDorIconType.ALROLIO);
			}
			catch (Exception e)
			{
				ErrorReportForm.ShowDialog( e.Message, e );
			}			
		}

        /// <summary>
        /// Binds the combo to the current style collection and shows each style by its Name
        /// property. Setting DataSource raises SelectedIndexChanged, which is why initialized_ only
        /// becomes true afterwards. It then redraws the grid's current selection in the style now
        /// shown. btnUpdateStyles_Click calls it again to rebind after the update dialog closes.
        /// </summary>
        protected void InitializeComboBoxes()
        {
            try
            {
				this.cbStylesList.DataSource = ReferenceFormats.Formats.Styles;
				this.cbStylesList.DisplayMember = "Name";
				ComboBoxUtils.ShrinkToFitContents( this.cbStylesList );
                
                initialized_ = true;
                DisplayCitations(this.gridBiblio.SelectedCitations, this.cbStylesList.Text);
            }
            catch (Exception e)
            {
                ErrorReportForm.ShowDialog( e.Message, e);
            }
            
        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Detaches every handler that InitializeComponent attached and disposes the grid,
			// search panel and section heading before the designer container.
			if( disposing )
			{
                if (this.btnLOCSearch != null)
                    this.btnLOCSearch.Click -= new System.EventHandler(this.OnLOCSearchClick);

                if (this.btnLookupOnAmazon != null)
                    this.btnLookupOnAmazon.Click -=new System.EventHandler(this.btnLookupOnAmazon_Click);
                
                if (this.btnDeleteCitation != null)
                    this.btnDeleteCitation.Click -= new System.EventHandler(this.btnDeleteCitation_Click);
                
                if (this.btnEditCitation != null)
				    this.btnEditCitation.Click -= new System.EventHandler(this.btnEditCitation_Click);
                
                if (this.btnSearch != null)
                    this.btnSearch.Click -= new System.EventHandler(this.btnSearch_Click);

                if (this.gridBiblio != null)
                {
                    this.gridBiblio.CitationsDeselected -= new EventHandler(this.gridBiblio_CitationsDeselected);
                    this.gridBiblio.CitationsSelected -= new BelreLix.Grid.CitationsSelectedHandler(this.gridBiblio_CitationsSelected);
                    this.gridBiblio.EditCitationRequest -= new BelreLix.Grid.CitationSelectedHandler(this.gridBiblio_EditCitationRequest);
                    this.gridBiblio.CitationDoubleClicked -= new BelreLix.Grid.CitationSelectedHandler(this.gridBiblio_CitationDoubleClicked);          
                    this.gridBiblio.AddCitationRequest -= new BelreLix.Grid.PubTypeSelectedHandler(this.gridBiblio_AddCitationRequest);
                    this.gridBiblio.CopyCitationsToClipboardRequest -= new System.EventHandler(this.gridBiblio_CopyCitationsToClipboardRequest);
                    this.gridBiblio.Dispose();
                }

                if (this.searchPanel != null)
                {
                    this.searchPanel.SearchComplete -= new CitationSearchCompleteHandler(this.searchPanel_SearchComplete);
                    this.searchPanel.CloseSearchPanelRequest -= new System.EventHandler(this.searchPanel_CloseSearchPanelRequest);
                    this.searchPanel.Dispose();
                }

                if (this.mnuCopyToClipboard != null)
				    this.mnuCopyToClipboard.Click -= new System.EventHandler(this.mnuCopyToClipboard_Click);

                if (this.panel2 != null)
                    this.panel2.Paint -= new PaintEventHandler(this.panel2_Paint);
				
                if (this.cbStylesList != null)
                    this.cbStylesList.SelectedIndexChanged -= new System.EventHandler(this.cbStylesList_SelectedIndexChanged);
				
                if (this.lnkShowStyleGuide != null)
                    this.lnkShowStyleGuide.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShowStyleGuide_LinkClicked);

                if (this.btnUpdateStyles != null)
                    this.btnUpdateStyles.Click -= new System.EventHandler(this.btnUpdateStyles_Click);

                if (this.sectionHeading != null)
                    this.sectionHeading.Dispose();

                if (this != null)
                {
                    this.Load -= new EventHandler(this.ReferenceManagerForm_Load);
                    this.Activated -= new EventHandler(this.ReferenceManagerForm_Activated);
                }

                if( components != null )
					components.Dispose();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReferenceManagerForm));
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle1 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle2 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle3 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle4 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridStyleInfo gridStyleInfo1 = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();
            this.flowLayout1 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
            this.imagesButtons = new System.Windows.Forms.ImageList(this.components);
            this.mnuAddCitation = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.btnLOCSearch = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.btnLookupOnAmazon = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.btnDeleteCitation = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.btnEditCitation = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.btnSearch = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.gridBiblio = new BelreLix.Grid.BiblioGrid();
            this.searchPanel = new BelreLix.SearchPanel();
            this.flowLayout2 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
            this.rtfFormattedReference = new System.Windows.Forms.RichTextBox();
            this.menuBibliographyList = new System.Windows.Forms.ContextMenu();
            this.mnuCopyToClipboard = new System.Windows.Forms.MenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.cbStylesList = new System.Windows.Forms.ComboBox();
            this.lblStyleDescription = new System.Windows.Forms.Label();
            this.lnkShowStyleGuide = new System.Windows.Forms.LinkLabel();
            this.flowLayout3 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
            this.pnlSearchAndResults = new System.Windows.Forms.Panel();
            this.childFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager(this.components, this);
            this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1, "Reference Manager");
            this.ss = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1, "Main Menu");
            this.parentBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.btnUpdateStyles = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.dropDownBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.DropDownBarItem();
            this.barItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.parentBarItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.sectionHeading = new CalvaZo.SectionHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayout1.BeginInit();
            this.gridBiblio.BeginInit();
            this.flowLayout2.BeginInit();
            this.panel2.SuspendLayout();
            this.flowLayout3.BeginInit();
            this.pnlSearchAndResults.SuspendLayout();
            this.childFrameBarManager1.BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayout1
            // 
            this.flowLayout1.HorzNearMargin = 0;
            this.flowLayout1.HorzFarMargin = 0;
            // 
            // imagesButtons
            // 
			this.imagesButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.imagesButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesButtons.ImageStream")));
            this.imagesButtons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mnuAddCitation
            // 
            this.mnuAddCitation.CategoryIndex = 2;
            this.mnuAddCitation.ID = "Add Reference";
            this.mnuAddCitation.ImageIndex = 5;
            this.mnuAddCitation.ImageList = this.imagesButtons;
            this.mnuAddCitation.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.btnLOCSearch,
                                                                                                        this.btnLookupOnAmazon});
            this.mnuAddCitation.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.NetOffice2003;
            this.mnuAddCitation.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.mnuAddCitation.Text = "Add Reference";
            // 
            // btnLOCSearch
            // 
            this.btnLOCSearch.CategoryIndex = 2;
            this.btnLOCSearch.ID = "Search Library Of Congress";
            this.btnLOCSearch.ImageIndex = 22;
            this.btnLOCSearch.ImageList = this.imagesButtons;
            this.btnLOCSearch.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.NetOffice2003;
            this.btnLOCSearch.Text = "Search Library Of Congress";
            this.btnLOCSearch.Click += new System.EventHandler(this.OnLOCSearchClick);
            // 
            // btnLookupOnAmazon
            // 
            this.btnLookupOnAmazon.CategoryIndex = 2;
            this.btnLookupOnAmazon.ID = "Amazon.com book search";
            this.btnLookupOnAmazon.ImageIndex = 10;
            this.btnLookupOnAmazon.ImageList = this.imagesButtons;
            this.btnLookupOnAmazon.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.NetOffice2003;
            this.btnLookupOnAmazon.Text = "Amazon Book search...";
            this.btnLookupOnAmazon.Click += new System.EventHandler(this.btnLookupOnAmazon_Click);
            // 
            // btnDeleteCitation
            // 
            this.btnDeleteCitation.CategoryIndex = 2;
            this.btnDeleteCitation.ID = "Delete Citation(s)";
            this.btnDeleteCitation.ImageIndex = 7;
            this.btnDeleteCitation.ImageList = this.imagesButtons;
            this.btnDeleteCitation.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.NetOffice2003;
            this.btnDeleteCitation.Text = "Delete Reference(s)";
            this.btnDeleteCitation.Click += new System.EventHandler(this.btnDeleteCitation_Click);
            // 
            // btnEditCitation
            // 
            this.btnEditCitation.CategoryIndex = 2;
            this.btnEditCitation.ID = "Edit";
            this.btnEditCitation.ImageIndex = 6;
            this.btnEditCitation.ImageList = this.imagesButtons;
            this.btnEditCitation.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.NetOffice2003;
            this.btnEditCitation.Text = "Edit Reference";
            this.btnEditCitation.Click += new System.EventHandler(this.btnEditCitation_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.CategoryIndex = 2;
            this.btnSearch.ID = "Search";
            this.btnSearch.ImageIndex = 8;
            this.btnSearch.ImageList = this.imagesButtons;
            this.btnSearch.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.NetOffice2003;
            this.btnSearch.Shortcut = System.Windows.Forms.Shortcut.F3;
            this.btnSearch.Text = "Search References";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // gridBiblio
            // 
            this.gridBiblio.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.None;
            this.gridBiblio.AllowDragSelectedCols = true;
            this.gridBiblio.AllowResizeToFit = false;
            this.gridBiblio.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Multiple) 
                | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend)));
            this.gridBiblio.AlphaBlendSelectionColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.gridBiblio.BackColor = System.Drawing.Color.White;
            gridBaseStyle1.Name = "Header";
            gridBaseStyle1.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.CellType = "Header";
            gridBaseStyle1.StyleInfo.Font.Bold = true;
            gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            gridBaseStyle1.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
            gridBaseStyle2.Name = "Column Header";
            gridBaseStyle2.StyleInfo.BaseStyle = "Header";
            gridBaseStyle2.StyleInfo.CellType = "ColumnHeaderCell";
            gridBaseStyle2.StyleInfo.Enabled = true;
            gridBaseStyle2.StyleInfo.Font.Bold = false;
            gridBaseStyle2.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridBaseStyle3.Name = "Row Header";
            gridBaseStyle3.StyleInfo.BaseStyle = "Header";
            gridBaseStyle3.StyleInfo.CellType = "RowHeaderCell";
            gridBaseStyle3.StyleInfo.Enabled = false;
            gridBaseStyle3.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
            gridBaseStyle4.Name = "Standard";
            gridBaseStyle4.StyleInfo.CellType = "Static";
            gridBaseStyle4.StyleInfo.CheckBoxOptions.CheckedValue = "True";
            gridBaseStyle4.StyleInfo.CheckBoxOptions.UncheckedValue = "False";
            gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            this.gridBiblio.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
                                                                                                          gridBaseStyle1,
                                                                                                          gridBaseStyle2,
                                                                                                          gridBaseStyle3,
                                                                                                          gridBaseStyle4});
            this.gridBiblio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridBiblio.EnableAddNew = false;
            this.gridBiblio.EnableContextMenu = true;
            this.gridBiblio.EnableEdit = false;
            this.gridBiblio.EnableRemove = false;
            this.gridBiblio.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridBiblio.Location = new System.Drawing.Point(0, 76);
            this.gridBiblio.Name = "gridBiblio";
            this.gridBiblio.Properties.BackgroundColor = System.Drawing.Color.White;
            this.gridBiblio.Properties.MarkColHeader = false;
            this.gridBiblio.Properties.RowHeaders = false;
            this.gridBiblio.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.AllowDragOutside) 
                | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.IgnoreHeaders)));
            this.gridBiblio.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.AllowDragOutside) 
                | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.IgnoreHeaders)));
            this.gridBiblio.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
            this.gridBiblio.Size = new System.Drawing.Size(572, 230);
            this.gridBiblio.SmartSizeBox = false;
            this.gridBiblio.SmoothControlResize = false;
            this.gridBiblio.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.None;
            this.gridBiblio.TabIndex = 17;
            gridStyleInfo1.AutoSize = true;
            gridStyleInfo1.WrapText = true;
            this.gridBiblio.TableStyle = gridStyleInfo1;
            this.gridBiblio.ThemesEnabled = true;
            this.gridBiblio.VerticalThumbTrack = true;
            this.gridBiblio.CitationsDeselected += new System.EventHandler(this.gridBiblio_CitationsDeselected);
            this.gridBiblio.CitationsSelected += new BelreLix.Grid.CitationsSelectedHandler(this.gridBiblio_CitationsSelected);
            this.gridBiblio.EditCitationRequest += new BelreLix.Grid.CitationSelectedHandler(this.gridBiblio_EditCitationRequest);
            this.gridBiblio.CitationDoubleClicked += new BelreLix.Grid.CitationSelectedHandler(this.gridBiblio_CitationDoubleClicked);
            this.gridBiblio.AddCitationRequest += new BelreLix.Grid.PubTypeSelectedHandler(this.gridBiblio_AddCitationRequest);
            this.gridBiblio.CopyCitationsToClipboardRequest += new System.EventHandler(this.gridBiblio_CopyCitationsToClipboardRequest);
            // 
            // searchPanel
            // 
            this.searchPanel.AutoSearchEnabled = false;
            this.searchPanel.CloseButtonEnabled = true;
            this.searchPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanel.Location = new System.Drawing.Point(0, 0);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.NewButtonEnabled = false;
            this.searchPanel.Size = new System.Drawing.Size(572, 76);
            this.searchPanel.TabIndex = 16;
            this.searchPanel.Visible = false;
            this.searchPanel.SearchComplete += new CitationSearchCompleteHandler(this.searchPanel_SearchComplete);
            this.searchPanel.CloseSearchPanelRequest += new System.EventHandler(this.searchPanel_CloseSearchPanelRequest);
            // 
            // flowLayout2
            // 
            this.flowLayout2.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Center;
            this.flowLayout2.HorzNearMargin = 0;
            this.flowLayout2.HorzFarMargin = 0;
            // 
            // rtfFormattedReference
            // 
            this.rtfFormattedReference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
			this.rtfFormattedReference.ContextMenu = this.menuBibliographyList;
            this.rtfFormattedReference.Location = new System.Drawing.Point(7, 379);
            this.rtfFormattedReference.Name = "rtfFormattedReference";
            this.rtfFormattedReference.ReadOnly = true;
            this.rtfFormattedReference.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.rtfFormattedReference.Size = new System.Drawing.Size(575, 52);
            this.rtfFormattedReference.TabIndex = 12;
            this.rtfFormattedReference.Text = "";
            // 
            // menuBibliographyList
            // 
            this.menuBibliographyList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                  this.mnuCopyToClipboard});
            // 
            // mnuCopyToClipboard
            // 
            this.mnuCopyToClipboard.Index = 0;
            this.mnuCopyToClipboard.Text = "Copy citations to clipboard";
            this.mnuCopyToClipboard.Click += new System.EventHandler(this.mnuCopyToClipboard_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.cbStylesList);
            this.panel2.Controls.Add(this.lblStyleDescription);
            this.panel2.Controls.Add(this.lnkShowStyleGuide);
            this.panel2.Location = new System.Drawing.Point(5, 353);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(576, 20);
            this.panel2.TabIndex = 15;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 15);
            this.label2.TabIndex = 24;
            this.label2.Text = "Format style:";
            // 
            // cbStylesList
            // 
            this.cbStylesList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStylesList.Location = new System.Drawing.Point(75, 0);
            this.cbStylesList.Name = "cbStylesList";
            this.cbStylesList.Size = new System.Drawing.Size(121, 21);
            this.cbStylesList.TabIndex = 23;
            this.cbStylesList.SelectedIndexChanged += new System.EventHandler(this.cbStylesList_SelectedIndexChanged);
            // 
            // lblStyleDescription
            // 
            this.lblStyleDescription.AutoSize = true;
            this.lblStyleDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblStyleDescription.ForeColor = System.Drawing.Color.Navy;
            this.lblStyleDescription.Location = new System.Drawing.Point(201, 2);
            this.lblStyleDescription.Name = "lblStyleDescription";
            this.lblStyleDescription.Size = new System.Drawing.Size(94, 16);
            this.lblStyleDescription.TabIndex = 22;
            this.lblStyleDescription.Text = "[ DESCRIPTION ]";
            this.lblStyleDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lnkShowStyleGuide
            // 
            this.lnkShowStyleGuide.Location = new System.Drawing.Point(300, 3);
            this.lnkShowStyleGuide.Name = "lnkShowStyleGuide";
            this.lnkShowStyleGuide.Size = new System.Drawing.Size(52, 15);
            this.lnkShowStyleGuide.TabIndex = 19;
            this.lnkShowStyleGuide.TabStop = true;
            this.lnkShowStyleGuide.Text = "More Info";
            this.lnkShowStyleGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkShowStyleGuide_LinkClicked);
            // 
            // flowLayout3
            // 
            this.flowLayout3.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Center;
            this.flowLayout3.ContainerControl = this.panel2;
            this.flowLayout3.HorzNearMargin = 0;
            this.flowLayout3.HorzFarMargin = 0;
            // 
            // pnlSearchAndResults
            // 
            this.pnlSearchAndResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSearchAndResults.Controls.Add(this.gridBiblio);
            this.pnlSearchAndResults.Controls.Add(this.searchPanel);
            this.pnlSearchAndResults.Location = new System.Drawing.Point(7, 41);
            this.pnlSearchAndResults.Name = "pnlSearchAndResults";
            this.pnlSearchAndResults.Size = new System.Drawing.Size(572, 306);
            this.pnlSearchAndResults.TabIndex = 17;
            // 
            // childFrameBarManager1
            // 
            this.childFrameBarManager1.BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("childFrameBarManager1.BarPositionInfo")));
			this.childFrameBarManager1.Bars.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.Bar[] {
                                                                                                           this.bar1,
                                                                                                           this.ss});
            this.childFrameBarManager1.Categories.Add("File");
            this.childFrameBarManager1.Categories.Add("Edit");
            this.childFrameBarManager1.Categories.Add("References");
            this.childFrameBarManager1.Categories.Add("Update");
            this.childFrameBarManager1.CurrentBaseFormType = "System.Windows.Forms.Form";
            this.childFrameBarManager1.Form = this;
            this.childFrameBarManager1.ImageList = null;
            this.childFrameBarManager1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                               this.parentBarItem2,
                                                                                                               this.btnDeleteCitation,
                                                                                                               this.btnUpdateStyles,
                                                                                                               this.btnSearch,
                                                                                                               this.btnEditCitation,
                                                                                                               this.parentBarItem1,
                                                                                                               this.mnuAddCitation,
                                                                                                               this.btnLOCSearch,
                                                                                                               this.btnLookupOnAmazon,
                                                                                                               this.dropDownBarItem1,
                                                                                                               this.barItem1,
                                                                                                               this.parentBarItem3});
            this.childFrameBarManager1.LargeImageList = null;
            // 
            // bar1
            // 
            this.bar1.BarName = "Reference Manager";
            this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                               this.mnuAddCitation,
                                                                                               this.btnEditCitation,
                                                                                               this.btnDeleteCitation,
                                                                                               this.btnSearch});
            this.bar1.Manager = this.childFrameBarManager1;
            // 
            // ss
            // 
            this.ss.BarName = "Main Menu";
            this.ss.BarStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)((((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomizing | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.IsMainMenu) 
                | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateWhenVertical) 
                | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible)));
            this.ss.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                             this.parentBarItem1,
                                                                                             this.parentBarItem2});
            this.ss.Manager = this.childFrameBarManager1;
            // 
            // parentBarItem1
            // 
            this.parentBarItem1.CategoryIndex = 2;
            this.parentBarItem1.ID = "References";
            this.parentBarItem1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                         this.mnuAddCitation,
                                                                                                         this.btnDeleteCitation,
                                                                                                         this.btnEditCitation,
                                                                                                         this.btnLOCSearch,
                                                                                                         this.btnSearch,
                                                                                                         this.btnUpdateStyles});
            this.parentBarItem1.MergeOrder = 35;
            this.parentBarItem1.SeparatorIndices.AddRange(new int[] {
                                                                        1,
                                                                        3,
                                                                        4});
            this.parentBarItem1.Text = "Refere&nces";
            // 
            // btnUpdateStyles
            // 
            this.btnUpdateStyles.CategoryIndex = 3;
            this.btnUpdateStyles.ID = "Update Reference Styles";
            this.btnUpdateStyles.Text = "&Check for Updates";
            this.btnUpdateStyles.Click += new System.EventHandler(this.btnUpdateStyles_Click);
            // 
            // parentBarItem2
            // 
            this.parentBarItem2.CategoryIndex = 3;
            this.parentBarItem2.ID = "Update";
            this.parentBarItem2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.btnUpdateStyles});
            this.parentBarItem2.MergeOrder = 45;
            this.parentBarItem2.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.parentBarItem2.Text = "&Update";
            // 
            // dropDownBarItem1
            // 
            this.dropDownBarItem1.CategoryIndex = 2;
            this.dropDownBarItem1.ID = "Add";
            this.dropDownBarItem1.Text = "Add";
            // 
            // barItem1
            // 
            this.barItem1.CategoryIndex = 0;
            this.barItem1.ID = "tttt";
            this.barItem1.Text = "tttt";
            // 
            // parentBarItem3
            // 
            this.parentBarItem3.CategoryIndex = 0;
            this.parentBarItem3.ID = "sd";
            this.parentBarItem3.ImageIndex = 4;
            this.parentBarItem3.ImageList = this.imagesButtons;
            this.parentBarItem3.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.barItem1});
            this.parentBarItem3.Text = "sd";
            // 
            // sectionHeading
            // 
            this.sectionHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.sectionHeading.Location = new System.Drawing.Point(0, 0);
            this.sectionHeading.Name = "sectionHeading";
            this.sectionHeading.Size = new System.Drawing.Size(587, 30);
            this.sectionHeading.TabIndex = 18;
            this.sectionHeading.Title = "Reference Manager";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlSearchAndResults);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.rtfFormattedReference);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(587, 439);
            this.panel1.TabIndex = 19;
            // 
            // ReferenceManagerForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(587, 439);
            this.Controls.Add(this.sectionHeading);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ReferenceManagerForm";
            this.Text = "Reference Manager Form";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ReferenceManagerForm_Load);
            this.Activated += new System.EventHandler(this.ReferenceManagerForm_Activated);
            this.flowLayout1.EndInit();
            this.gridBiblio.EndInit();
            this.flowLayout2.EndInit();
            this.panel2.ResumeLayout(false);
            this.flowLayout3.EndInit();
            this.pnlSearchAndResults.ResumeLayout(false);
            this.childFrameBarManager1.EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }		
		#endregion
        
        /// <summary>
        /// Builds a citations tree for a host to place, wires its type, list and activation events
        /// to this form, and selects the all-citations node. If wiring throws, the error is
        /// reported and the tree is still returned.
        /// </summary>
        public CalvaZo.ALROLIOTree.CitationsTree CreateCitationsTree()
        {
            CalvaZo.ALROLIOTree.CitationsTree citationsTree = new CalvaZo.ALROLIOTree.CitationsTree();

            try
            {
                citationsTree.CitationTypeSelected += new CalvaZo.ALROLIOTree.CitationTypeSelectedHandler(this.citationsTree_CitationTypeSelected);
                citationsTree.CitationListSelected += new CalvaZo.ALROLIOTree.CitationListSelectedHandler(this.citationsTree_CitationListSelected);
                citationsTree.TreeActivated += new EventHandler(this.citationsTree_TreeActivated);
                citationsTree.SelectedTreeNode = citationsTree.allCitationsNode;
            }
            catch (Exception e)
            {
                ErrorReportForm.ShowDialog( e.Message, e);
            }

            return citationsTree;
        }
        
        /// <summary>
        /// Brings the form that contains this control to the front when the tree is activated.
        /// </summary>
        private void citationsTree_TreeActivated(object sender, EventArgs e)
        {
            try
            {
                this.FindForm().BringToFront();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog( ex.Message, ex);
            }
        }

		/// <summary>
		/// Opens the edit dialog modally, owned by the containing form. After it closes, the grid
		/// is refreshed and the current selection is redrawn so that changes show in the formatted
		/// text.
		/// </summary>
		public void EditCitation(AlroNor.AlroNorSetTM.biblioRow citation)
		{
			try
			{
				EditCitationForm f = new EditCitationForm(citation);
				f.ShowDialog( this.FindForm() );
				this.gridBiblio.Refresh();

                DisplayCitations(this.gridBiblio.SelectedCitations, this.cbStylesList.Text);
			}
			catch (Exception e)
			{
				ErrorReportForm.ShowDialog( e.Message, e);
			}
		}
     
        /// <summary>
        /// Passes the grid's data set so the add form works on the same rows the grid shows, then
        /// refreshes the grid once the modal dialog closes. Both citType_Click and
        /// gridBiblio_AddCitationRequest come here.
        /// </summary>
        public void ShowAddCitationDialog( int pubTypeID )
        {
            try
            {
                AddReferenceForm f = new AddReferenceForm(this.gridBiblio.CitationsAndDatesDataSet, pubTypeID);
                f.ShowDialog(this);
                this.gridBiblio.Refresh();
            }
            catch (Exception e)
            {
                ErrorReportForm.ShowDialog(e.Message, e);
            }
        }

        /// <summary>
        /// Redraws the formatted text box for the given rows in the named style. It re-enables the
        /// style combo first, so a successful call undoes an earlier failure. An empty array clears
        /// the box, and when the grid holds no rows at all a gray, centered prompt is shown
        /// instead. Any exception outside the formatting block is swallowed.
        /// </summary>
        public void DisplayCitations(AlroNor.AlroNorSetTM.biblioRow [] citations, string style)
        {
            try
            {
                this.cbStylesList.Enabled = true;
                // The style is not read on this path, which is why gridBiblio_CitationsDeselected
                // can pass null.
                if (citations.Length == 0)
				{	this.rtfFormattedReference.Clear();
					if(this.gridBiblio.CitationCount <= 0)
					{
						this.rtfFormattedReference.Rtf = "{\\rtf1 {\\colortbl ;\\red128\\green128\\blue128;}\\b\\cf1\\ulnone\\qc\\par Choose a reference type on the left then select a reference, or group of references in the panel above.\\cf\\b}";
					}
				}
				else
				{
					try
					{
						object formats = ReferenceFormats.Formats;
						ArrayList citList = new ArrayList();
                        // Each formatted citation gets two RTF paragraph breaks so entries are
                        // separated by a blank line.
                        foreach (AlroNor.AlroNorSetTM.biblioRow cit in citations)
						{
							citList.Add( ReferenceFormats.FormatCitation(style, cit).CitationRTF + "\\par\\par\n");
						}
						// ArrayList.Sort compares the full RTF strings with the default string
						// comparer, so the order comes from the formatted markup and text, not
						// from the order of the rows passed in.
						citList.Sort();
						this.rtfFormattedReference.Clear();
						string s = StringUtils.CreateStringWithNewlines( citList );
						// The joined fragments are wrapped in a single RTF group so the box
						// receives one complete document.
						this.rtfFormattedReference.Rtf = "{\\rtf1 " + s + "}";
					}
					catch(CitationFormattingException)
					{
						this.cbStylesList.Text = "None";
						this.cbStylesList.Enabled = false;
					}
					catch(StyleNotFoundException)
					{
						this.cbStylesList.Text = "None";
						this.cbStylesList.Enabled = false;
					}
					catch(PublicationTypeFormattingRulesNotFoundException)
					{
						this.cbStylesList.Text = "None";
						this.cbStylesList.Enabled = false;
					}
					catch(Exception)
					{
						this.cbStylesList.Text = "None";
						this.cbStylesList.Enabled = false;
					}
				}
			}
			catch(Exception)
			{}
        }


        private void citationEditor_Load(object sender, System.EventArgs e)
        {		
        }
		
		/// <summary>
		/// Opens the add form for the type last chosen in the tree, defaulting to type 1, and
		/// refreshes the grid afterwards.
		/// </summary>
		private void btnAddReference_Click(object sender, System.EventArgs e)
		{
            try
            {
                AddReferenceForm f = new AddReferenceForm( this.gridBiblio.CitationsAndDatesDataSet, this.lastSelectedReferenceType_ );
                f.ShowDialog( this );
				this.gridBiblio.Refresh();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog( ex.Message, ex);
            }
		}

		/// <summary>
		/// A double-clicked row opens the same edit dialog as the edit button.
		/// </summary>
		private void gridBiblio_CitationDoubleClicked(object sender, BelreLix.Grid.CitationSelectedArgs args)
		{
            try
            {
                this.EditCitation(args.SelectedCitation);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog( ex.Message, ex);
            }
        }

        /// <summary>
        /// Deletion is done by the grid on its own selection; this form only reports failures.
        /// </summary>
        private void btnDeleteCitation_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.gridBiblio.DeleteSelectedCitations();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog( ex.Message, ex);
            }
        }

		/// <summary>
		/// Only the first selected row is edited; gridBiblio_CitationsSelected enables the button
		/// only when exactly one row is selected.
		/// </summary>
		private void btnEditCitation_Click(object sender, System.EventArgs e)
		{
			if (this.gridBiblio.SelectedCitations.Length > 0)
				this.EditCitation( this.gridBiblio.SelectedCitations[0]);
			else
				System.Windows.Forms.MessageBox.Show("There are no selected references!", "Can't edit");
		}

		/// <summary>
		/// With nothing selected, editing and deleting are disabled, and an empty array makes
		/// DisplayCitations clear the box or show the prompt.
		/// </summary>
		private void gridBiblio_CitationsDeselected(object sender, EventArgs e)
		{
            try
            {
                this.btnEditCitation.Enabled = false;
                this.btnDeleteCitation.Enabled = false;				
                this.DisplayCitations( new AlroNor.AlroNorSetTM.biblioRow[0], null);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog( ex.Message, ex);
            }
        }

        /// <summary>
        /// Edit is enabled only for a single row, for example 1 selected gives true and 3 gives
        /// false, while delete is enabled for any selection.
        /// </summary>
        private void gridBiblio_CitationsSelected(object sender, BelreLix.Grid.CitationsSelectedArgs args)
        {
            try
            {
                this.btnEditCitation.Enabled = (args.SelectedCitations.Length == 1);
                this.btnDeleteCitation.Enabled = true;
                this.DisplayCitations(args.SelectedCitations, this.cbStylesList.Text);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog( ex.Message, ex);
            }
        }

		private void ReferenceManagerForm_Load(object sender, EventArgs e)
		{
		

		}

		private void gridBiblio_EditCitationRequest(object sender, BelreLix.Grid.CitationSelectedArgs args)
		{
			try
			{
				this.EditCitation(args.SelectedCitation);			
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog( ex.Message, ex);
			}
		}

        /// <summary>
        /// Shows the guide link only when the style has a DefinitionURI and the description label
        /// only when it has a Description. A null SelectedItem throws at the cast and goes to the
        /// error dialog.
        /// </summary>
        private void cbStylesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {           
                this.lnkShowStyleGuide.Visible = ((Style)cbStylesList.SelectedItem).DefinitionURI != null;
                this.lblStyleDescription.Visible = ((Style)cbStylesList.SelectedItem).Description != null;
                this.lblStyleDescription.Text = ((Style)cbStylesList.SelectedItem).Description;
				// The label width is the measured text width plus 10 pixels of padding, for
				// example 84 measured becomes 94.
				this.lblStyleDescription.Width = (int)FontUtils.MeasureString( this.lblStyleDescription.CreateGraphics(), this.lblStyleDescription.Text, this.lblStyleDescription.Font ).Width + 10;

                // Redraws only after initialization and only when rows are selected, so an empty
                // selection keeps the prompt text.
                if (initialized_)
                {
                    if (this.gridBiblio.SelectedCitations.Length > 0)
                        DisplayCitations(this.gridBiblio.SelectedCitations, this.cbStylesList.Text);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog( ex.Message, ex);
            }
        }

		/// <summary>
		/// With no ValueMember set, SelectedValue returns the bound Style itself. The style's
		/// DefinitionURI is passed as the argument to the iexplore process.
		/// </summary>
		private void lnkShowStyleGuide_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Style selectedStyle = (Style)this.cbStylesList.SelectedValue;		
			// launch IE with the Definition webpage
			try
			{
				Process process = new Process();
				process.StartInfo.FileName = "iexplore";
				process.StartInfo.Arguments = selectedStyle.DefinitionURI;
				process.Start();
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show("Could not launch internet explorer. Is it installed?", "Can't load page");
			}
		}

		private void mnuCopyToClipboard_Click(object sender, System.EventArgs e)
		{
			this.CopySelectedCitationsToClipboard();
		}
		
		/// <summary>
		/// Copies the box's plain Text, not its RTF, so formatting is dropped; passing true keeps
		/// the data on the clipboard after the application exits.
		/// </summary>
		protected void CopySelectedCitationsToClipboard()
		{
            try
            {
                Clipboard.SetDataObject(this.rtfFormattedReference.Text, true);
            }
            catch (Exception)
            {
                MessageBox.Show("Could not copy references to the clipboard at this time.\nAnother application may be controlling the clipboard.", "Clipboard Error");
            }
		}

		private void gridBiblio_CopyCitationsToClipboardRequest(object sender, EventArgs e)
		{
			try
			{
				this.CopySelectedCitationsToClipboard();
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog( ex.Message, ex);
			}
		}

		/// <summary>
		/// A type node hides the search panel, loads that type into the grid, remembers it for
		/// btnAddReference_Click and redraws whatever the grid now has selected. The heading uses "
		/// : " with breadcrumbs built with false.
		/// </summary>
		private void citationsTree_CitationTypeSelected(object sender, CalvaZo.ALROLIOTree.CitationTypeSelectedArguments args)
		{
			try
			{
				this.sectionHeading.Title = "Reference Manager : " + args.ParentNode.GetBreadCrumbs(false);
				this.searchPanel.Visible = false;
				this.gridBiblio.SetBiblioType( args.CitationType );
				this.lastSelectedReferenceType_ = args.CitationType;
				this.DisplayCitations(this.gridBiblio.SelectedCitations, this.cbStylesList.Text);
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog( ex.Message, ex);
			}
		}

		/// <summary>
		/// A list node loads its rows straight into the grid and hides the search panel, with a "
		/// &gt; " heading built from breadcrumbs with true. Unlike the type handler it does not
		/// redraw the formatted text here.
		/// </summary>
		private void citationsTree_CitationListSelected(object sender, CalvaZo.ALROLIOTree.CitationListSelectedArguments args)
		{
			try
			{
				this.sectionHeading.Title = "Reference Manager > " + args.ParentNode.GetBreadCrumbs(true);
				this.searchPanel.Visible = false;
				this.gridBiblio.SetCitations( args.CitationsSelected, false );
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog( ex.Message, ex);
			}
		}

		/// <summary>
		/// Toggles the search panel, also reached by F3. When the panel is shown again, the
		/// previous results, if any, go back into the grid so the panel and grid agree; hiding it
		/// leaves the grid as it is.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.searchPanel.Visible = !this.searchPanel.Visible;
				if (this.searchPanel.Visible == true)
				{
					if (this.searchPanel.ResultsOfLastSearch != null)
					{
						this.gridBiblio.SetCitations( this.searchPanel.ResultsOfLastSearch, false );
					}
					this.searchPanel.Focus();
				}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog( ex.Message, ex);
			}
		}

		/// <summary>
		/// Each completed search replaces the grid contents with its results.
		/// </summary>
		private void searchPanel_SearchComplete(object sender, CitationSearchCompleteArgs args)
		{
			try
			{
				this.gridBiblio.SetCitations( args.Results, false);
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog( ex.Message, ex);
			}
		}

		private void searchPanel_CloseSearchPanelRequest(object sender, EventArgs e)
		{
			try
			{
				this.searchPanel.Visible = false;
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog( ex.Message, ex);
			}
		}
   
        /// <summary>
        /// The clicked item's ID holds the publication type UID set in the constructor; an ID that
        /// is not an integer throws a FormatException, which is reported.
        /// </summary>
        private void citType_Click(object sender, EventArgs e)
        {
            try
            {
                Syncfusion.Windows.Forms.Tools.XPMenus.BarItem clickedItem = (Syncfusion.Windows.Forms.Tools.XPMenus.BarItem)sender;
                this.ShowAddCitationDialog(Int32.Parse(clickedItem.ID));
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        private void ReferenceManagerForm_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the citation picker modally with page entry allowed. After it closes, the grid is
        /// reloaded with every citation read from a new BiblioDB, whatever happened in the picker.
        /// </summary>
        private void OnLOCSearchClick(object sender, EventArgs e)
        {
            try
            {
                bool showBook = true;
                CitationPicker citationPicker = new CitationPicker( showBook );
                citationPicker.AllowPageEntry = true;
                citationPicker.Owner = this;
                citationPicker.Text = "Search Library Of Congress";
                citationPicker.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                citationPicker.ShowDialog();
                AlroNor.AlroNorSetTM.biblioDataTable citations = null;

                citations = new AlroNor.BiblioDB().GetAllCitations();
                this.gridBiblio.SetCitations( citations, false );
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

		/// <summary>
		/// The lookup form receives the grid's data set through ParentDataSet so it works on the
		/// same rows.
		/// </summary>
		private void btnLookupOnAmazon_Click(object sender, EventArgs e)
		{
			try
			{
				AmazonLookupForm f = new AmazonLookupForm();
				f.ParentDataSet = this.gridBiblio.CitationsAndDatesDataSet;
				f.ShowDialog( this.FindForm() );
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog( ex.Message, ex);
			}
		}

        /// <summary>
        /// After the updater dialog closes, the combo is rebound to ReferenceFormats.Formats.Styles
        /// and the selection is redrawn in the style then shown.
        /// </summary>
        private void btnUpdateStyles_Click(object sender, EventArgs e)
        {
            // call update references winform
            try
            {
                new ReferencesUpdater().ShowDialog( this.FindForm() );
                this.InitializeComboBoxes();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog( ex.Message, ex);
            }
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Adding from the grid's context request uses the UID of the publication type the grid
        /// supplies.
        /// </summary>
        private void gridBiblio_AddCitationRequest(object sender, PubTypeSelectedArgs args)
        {
            try
            {
                this.ShowAddCitationDialog(args.PubTypeDefinition.UID );
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }        
    }
}
