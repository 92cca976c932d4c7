/*
 * Implements a dialog in which the user finds a bibliographic reference, previews it in a given
 * style and chooses it, optionally with a page range. Search results fill the search grid, and the
 * SelectedAssignment setter fills a second grid. Selecting in either grid goes through
 * ShowCitations, which formats the first selected row for preview and enables the shared insert
 * controls. The insert buttons, a grid double-click and the add-new flow all end in one of the
 * CitationPicked overloads, which store the formatted result, set OK and close the form. Callers
 * set SelectedAssignment and AllowPageEntry before showing the form, and read FormattedCitation
 * after an OK result.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using CalvaZo;
using AlroNor;
using AlroNor.NullableTypes;
using BelreLix.Grid;
using BelreLix.ReferenceBuilder;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;

namespace BelreLix
{
	/// <summary>
	/// Summary description for CitationPicker.
	/// </summary>
	public class CitationPicker : System.Windows.Forms.Form
	{
		/// <summary>
		/// Grid for search results; it is bound to an empty data set in the main constructor and
		/// rebound after each non-LOC search.
		/// </summary>
		private BelreLix.Grid.BiblioGrid gridCitations;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RichTextBox rtfCitationPreview;
		private BelreLix.ReferenceBuilder.FormattedCitation formattedCitation_;
		/// <summary>
		/// Stays null until the three-argument CitationPicked succeeds in formatting; the
		/// FormattedInTextCitation getter relies on that null.
		/// </summary>
		private BelreLix.ReferenceBuilder.FormattedCitation formattedInTextCitation_;
		private SearchPanel searchPanel;
		/// <summary>
		/// Style used both for the preview and for the final formatting; the bool constructor
		/// leaves it null.
		/// </summary>
		private BelreLix.ReferenceBuilder.Style formatStyle_;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnInsertCitation;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout1;
		/// <summary>
		/// Together with pnlSimpleInsert, these panels sit inside panel1, which is added to the
		/// form only when forLOC is false.
		/// </summary>
		private System.Windows.Forms.Panel pnlAdvancedInsert;
		private System.Windows.Forms.Panel pnlSimpleInsert;
		private PageRangeEditor pageRangeEditor1;
		private System.Windows.Forms.Button btnInsertCitationAndPages;
		private TabControlAdv tabs;
		/// <summary>
		/// Filled only by the SelectedAssignment setter; until then it has no data set bound.
		/// </summary>
		private BelreLix.Grid.BiblioGrid gridAssignmentCitations;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;

		/// <summary>
		/// Row supplied by the caller; the setter reads its "Assign_key" column.
		/// </summary>
		private System.Data.DataRow assignment_;
		private TabPageAdv tabSearch;
		private TabPageAdv tabAssignmentCitations;
		/// <summary>
		/// Passed to AddReferenceForm when the user asks for a new reference, and disposed together
		/// with this form.
		/// </summary>
		private AlroNor.AlroNorSetTM parentDataSet_;

		/// <summary>
		/// Passes a new empty data set, so the null check in the main constructor never fires on
		/// this path.
		/// </summary>
		public CitationPicker(Style style): this(style, new AlroNorSetTM()) {
		}

		/// <summary>
		/// Cleared by the first paint of the search grid so that focus is moved to the search panel
		/// only once.
		/// </summary>
		private bool initialPaint_ = true;
		/// <summary>
		/// The field initializer runs before any constructor body, so this stays false unless the
		/// bool constructor sets it.
		/// </summary>
		private bool forLOC = false;

		/// <summary>
		/// In this constructor the style and parent data set are never set, so formatting and
		/// adding a reference through the search panel depend on them being assigned elsewhere.
		/// forLOC must be set before InitializeComponent, which reads it to choose the search
		/// panel, the double-click handler, the tabs and whether panel1 is shown.
		/// </summary>
		public CitationPicker(bool forLocSearch) {
			forLOC = forLocSearch;

			InitializeComponent();
		}

		/// <summary>
		/// Throws when parentDataSet is null. The search grid gets its own empty data set, and the
		/// assignment tab stays hidden until SelectedAssignment is set.
		/// </summary>
		public CitationPicker(Style style, AlroNorSetTM parentDataSet) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The check runs after InitializeComponent, so the controls already exist when this
			// throws.
			if(parentDataSet == null) {
				throw new Exception("Must supply DS");
			}

			this.parentDataSet_ = parentDataSet;

			this.formatStyle_ = style;

			gridCitations.CitationsAndDatesDataSet = new AlroNorSetTM();
			tabAssignmentCitations.TabVisible = false;

			IconCache.SetWindowIcon(this, ElneDorIconType.Normal);
		}


		/// <summary>
		/// The getter reads only the simple button, while the setter writes both buttons so their
		/// captions stay the same.
		/// </summary>
		public string SelectCitationButtonText {
			get { return btnInsertCitation.Text; }
			set {
				btnInsertCitationAndPages.Text = value;
				btnInsertCitation.Text = value;
			}
		}

		/// <summary>
		/// Shows exactly one of the two insert panels: true shows the page-range panel, false the
		/// single-button panel. FormattedInTextCitation is only filled when a pick goes through the
		/// page-range path.
		/// </summary>
		public bool AllowPageEntry {

			get { return this.pnlAdvancedInsert.Visible; }
			set {
				this.pnlAdvancedInsert.Visible = value;
				this.pnlSimpleInsert.Visible = !value;
			}
		}

		/// <summary>
		/// Hides both insert panels, so the buttons cannot be reached; a double-click on the search
		/// grid is only wired when the form is built with the bool constructor, and a new reference
		/// can still be picked through the search panel.
		/// </summary>
		public void DisableCitationInsertion() {
			this.pnlAdvancedInsert.Visible = false;
			this.pnlSimpleInsert.Visible = false;
		}

		/// <summary>
		/// Reads through formattedCitation_, which is null until a pick succeeds, so this is only
		/// meaningful after an OK result.
		/// </summary>
		public int SelectedCitationKey {
			get { return this.formattedCitation_.CitationKey; }
		}

		/// <summary>
		/// Setting this loads the assignment's references from the database at once, using the
		/// row's "Assign_key" column, which must be present and convertible to an int. The tab
		/// pages are then cleared and re-added so the assignment tab comes first, ahead of the
		/// search tab.
		/// </summary>
		public System.Data.DataRow SelectedAssignment {
			get { return assignment_; }
			set {
				
				this.assignment_ = value;

				BiblioDB biblioDb = new BiblioDB();
				AlroNorSetTM.biblioDataTable citations = 
					biblioDb.GetCitationsForAssignment(Convert.ToInt32(this.assignment_["Assign_key"]));
				// The grid is bound to the whole data set that owns the returned table, cast back
				// to AlroNorSetTM.
				this.gridAssignmentCitations.CitationsAndDatesDataSet = (AlroNorSetTM)citations.DataSet;

				this.tabAssignmentCitations.TabVisible = true;
				this.tabs.SelectedTab = this.tabAssignmentCitations;
				
				// we reorder the tabs below to put the assig tab on top (since it is on the left)
				this.tabs.TabPages.Clear();
				this.tabs.TabPages.AddRange(new TabPageAdv[] {this.tabAssignmentCitations, this.tabSearch});

			}
		}

		/// <summary>
		/// A value set from outside is overwritten by either CitationPicked overload.
		/// </summary>
		public BelreLix.ReferenceBuilder.FormattedCitation FormattedCitation {
			set { this.formattedCitation_ = value;}
			get { return this.formattedCitation_; }
		}

		/// <summary>
		/// Reading this throws while no page-range pick has been made, because only the
		/// three-argument CitationPicked sets it.
		/// </summary>
		public FormattedCitation FormattedInTextCitation {
			get {
				if(formattedInTextCitation_ == null)
					throw new Exception("This property is invalid unless AllowPageEntry has been set true, and a citation has been selected");

				return formattedInTextCitation_;
			}
			set { formattedInTextCitation_ = value; }
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Handlers are unhooked before the child controls are disposed, and each field is
			// checked for null first.
			if (disposing)
			{
				
				// Dispose event handlers
				if(this.gridCitations != null) {
					this.gridCitations.CitationsDeselected -=
						new System.EventHandler(this.gridCitations_CitationsDeselected);

					this.gridCitations.CitationsSelected -= new CitationsSelectedHandler(this.gridCitations_CitationsSelected);
					this.gridCitations.Paint -= new PaintEventHandler(this.gridCitations_Paint);
					this.gridCitations.CitationDoubleClicked -= new CitationSelectedHandler(this.gridCitations_CitationDoubleClicked);

					this.gridCitations.Dispose();
				}
				if(this.btnInsertCitationAndPages != null) {
					this.btnInsertCitationAndPages.Click -= new EventHandler(this.btnInsert_Click);
				}
				if(this.searchPanel != null) {
					this.searchPanel.SearchComplete -= new CitationSearchCompleteHandler(this.searchPanel_SearchComplete);
					this.searchPanel.AddNewCitationRequest -= new EventHandler(this.searchPanel_AddNewCitationRequest);
					this.searchPanel.Dispose();
				}
				if(this.panel1 != null) {
					this.panel1.Paint -= new PaintEventHandler(this.panel1_Paint);
				}
				if(this.btnInsertCitation != null) {
					this.btnInsertCitation.Click -= new EventHandler(this.btnInsert_Click);
				}
				if(this.tabs != null) {
					this.tabs.SelectedIndexChanged -= new EventHandler(this.tabs_SelectedIndexChanged);
				}
				if(this.gridAssignmentCitations != null) {
					this.gridAssignmentCitations.CitationsDeselected -= new EventHandler(this.gridAssignmentCitations_CitationsDeselected);
					this.gridAssignmentCitations.CitationsSelected -= new CitationsSelectedHandler(this.gridAssignmentCitations_CitationsSelected);

					this.gridAssignmentCitations.Dispose();
				}

				// Dispose other var
				if(this.formattedCitation_ != null)
					this.formattedCitation_ = null;

				if(this.formattedInTextCitation_ != null)
					this.formattedInTextCitation_ = null;

				if(this.formatStyle_ != null)
					this.formatStyle_ = null;

				if(this.assignment_ != null)
					this.assignment_ = null;

				if(this.pageRangeEditor1 != null) {
					this.pageRangeEditor1.Dispose();
				}
				if(this.parentDataSet_ != null) {
					// The data set passed in by the caller is disposed here too, so the caller
					// must not use it after this form is disposed.
					this.parentDataSet_.Dispose();
				}
                
				// Dispose self
				if(this != null) {
					this.Load -= new EventHandler(CitationPicker_Load);
				}

				if(components != null) 
					components.Dispose();
			}

			// The base form disposes its remaining controls last, whether or not disposing is
			// true.
			base.Dispose(disposing);
		}


		/// <summary>
		/// On success the dialog result becomes OK and the form closes; on a formatting error the
		/// error is shown and the form stays open.
		/// </summary>
		protected void CitationPicked(AlroNorSetTM.biblioRow citation) {
			try {
				// Only the full citation is formatted, so FormattedInTextCitation remains null
				// after this overload.
				this.formattedCitation_ =
					ReferenceFormats.FormatCitation(this.formatStyle_, citation);

				// DialogResult is set only after formatting succeeds; when FormatCitation throws,
				// neither this line nor Close runs.
				this.DialogResult = DialogResult.OK;
				this.Close();
			} catch(Exception e) {
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// Unlike the overload above, this always closes the form, even after a formatting error.
		/// In that case the dialog result stays unchanged, so callers must check it before reading
		/// the formatted citations.
		/// </summary>
		protected void CitationPicked(AlroNorSetTM.biblioRow citation,
			NullableInt32 startPage, NullableInt32 endPage) {

			try {
				// The keys "@StartPage" and "@EndPage" are passed to both the full and the in-text
				// formatting calls. Either page value may be null.
				System.Collections.Hashtable param = new System.Collections.Hashtable();
				param["@StartPage"] = startPage;
				param["@EndPage"] = endPage;

				this.FormattedCitation =
					ReferenceFormats.FormatCitation(this.formatStyle_, citation, param);

				this.FormattedInTextCitation =
					ReferenceFormats.FormatInTextCitation(this.formatStyle_, citation, param);

				// Set only after both formatting calls return. If the in-text call throws,
				// FormattedCitation is already replaced but the result keeps its earlier value.
				this.DialogResult = DialogResult.OK;

			} catch(Exception e) {
				ErrorReportForm.ShowDialog(e.Message, e);
			}

			this.Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			GridBaseStyle gridBaseStyle34 = new GridBaseStyle();
			GridBaseStyle gridBaseStyle35 = new GridBaseStyle();
			GridBaseStyle gridBaseStyle36 = new GridBaseStyle();
			GridBaseStyle gridBaseStyle37 = new GridBaseStyle();
			GridStyleInfo gridStyleInfo5 = new GridStyleInfo();
			GridBaseStyle gridBaseStyle38 = new GridBaseStyle();
			GridBaseStyle gridBaseStyle39 = new GridBaseStyle();
			GridBaseStyle gridBaseStyle40 = new GridBaseStyle();
			GridBaseStyle gridBaseStyle41 = new GridBaseStyle();
			GridStyleInfo gridStyleInfo6 = new GridStyleInfo();
			this.gridCitations = new BelreLix.Grid.BiblioGrid();
			this.btnInsertCitationAndPages = new System.Windows.Forms.Button();
			this.rtfCitationPreview = new System.Windows.Forms.RichTextBox();
			if(this.forLOC) {
				this.searchPanel = new BelreLix.SearchPanel(true);
			} else {
				this.searchPanel = new BelreLix.SearchPanel();
			}
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlAdvancedInsert = new System.Windows.Forms.Panel();
			this.pageRangeEditor1 = new PageRangeEditor();
			this.pnlSimpleInsert = new System.Windows.Forms.Panel();
			this.btnInsertCitation = new System.Windows.Forms.Button();
			this.flowLayout1 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
			this.tabs = new TabControlAdv();
			this.tabSearch = new TabPageAdv();
			this.tabAssignmentCitations = new TabPageAdv();
			this.gridAssignmentCitations = new BelreLix.Grid.BiblioGrid();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gridCitations)).BeginInit();
			this.panel1.SuspendLayout();
			this.pnlAdvancedInsert.SuspendLayout();
			this.pnlSimpleInsert.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabs)).BeginInit();
			this.tabs.SuspendLayout();
			this.tabSearch.SuspendLayout();
			this.tabAssignmentCitations.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridAssignmentCitations)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridCitations
			// 
			this.gridCitations.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.ClickOnCell;
			this.gridCitations.AllowDragSelectedCols = true;
			this.gridCitations.AllowResizeToFit = false;
			this.gridCitations.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend;
            this.gridCitations.AlphaBlendSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            gridBaseStyle34.Name = "Header";
			gridBaseStyle34.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle34.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle34.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle34.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle34.StyleInfo.CellType = "Header";
			gridBaseStyle34.StyleInfo.Font.Bold = true;
			gridBaseStyle34.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.Control);
			gridBaseStyle34.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			gridBaseStyle35.Name = "Column Header";
			gridBaseStyle35.StyleInfo.BaseStyle = "Header";
			gridBaseStyle35.StyleInfo.CellType = "ColumnHeaderCell";
			gridBaseStyle35.StyleInfo.Enabled = true;
			gridBaseStyle35.StyleInfo.Font.Bold = false;
			gridBaseStyle35.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
			gridBaseStyle36.Name = "Row Header";
			gridBaseStyle36.StyleInfo.BaseStyle = "Header";
			gridBaseStyle36.StyleInfo.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Raised;
			gridBaseStyle36.StyleInfo.CellType = "RowHeaderCell";
			gridBaseStyle36.StyleInfo.Enabled = false;
			gridBaseStyle36.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
			gridBaseStyle37.Name = "Standard";
			gridBaseStyle37.StyleInfo.CellType = "Static";
			gridBaseStyle37.StyleInfo.CheckBoxOptions.CheckedValue = "True";
			gridBaseStyle37.StyleInfo.CheckBoxOptions.UncheckedValue = "False";
			gridBaseStyle37.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.Window);
			this.gridCitations.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
                                                                               gridBaseStyle34,
                                                                               gridBaseStyle35,
                                                                               gridBaseStyle36,
                                                                               gridBaseStyle37});
			this.gridCitations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridCitations.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridCitations.EnableAddNew = false;
			this.gridCitations.EnableContextMenu = false;
			this.gridCitations.EnableEdit = false;
			this.gridCitations.EnableRemove = false;
			this.gridCitations.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this.gridCitations.Location = new System.Drawing.Point(0, 83);
			this.gridCitations.Name = "gridCitations";
			this.gridCitations.Properties.BackgroundColor = System.Drawing.Color.White;
			this.gridCitations.Properties.MarkColHeader = false;
			this.gridCitations.Properties.RowHeaders = false;
			this.gridCitations.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.HideAlways;
			this.gridCitations.Size = new System.Drawing.Size(611, 261);
			this.gridCitations.SmartSizeBox = false;
			this.gridCitations.SmoothControlResize = false;
			this.gridCitations.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.SingleClick;
			this.gridCitations.TabIndex = 0;
			gridStyleInfo5.AutoSize = true;
			gridStyleInfo5.Interior = new Syncfusion.Drawing.BrushInfo(Color.White);
			gridStyleInfo5.WrapText = true;
			this.gridCitations.TableStyle = gridStyleInfo5;
			this.gridCitations.Text = "gridDataBoundGrid1";
			this.gridCitations.VerticalThumbTrack = true;
			this.gridCitations.CitationsDeselected += new System.EventHandler(this.gridCitations_CitationsDeselected);
			this.gridCitations.CitationsSelected += new BelreLix.Grid.CitationsSelectedHandler(this.gridCitations_CitationsSelected);
			this.gridCitations.Paint += new System.Windows.Forms.PaintEventHandler(this.gridCitations_Paint);
			if(this.forLOC)
				this.gridCitations.CitationDoubleClicked += new BelreLix.Grid.CitationSelectedHandler(this.gridCitations_CitationDoubleClicked);
			// 
			// btnInsertCitationAndPages
			//
			this.btnInsertCitationAndPages.Enabled = false;
			this.btnInsertCitationAndPages.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnInsertCitationAndPages.Location = new System.Drawing.Point(7, 4);
			this.btnInsertCitationAndPages.Name = "btnInsertCitationAndPages";
			this.btnInsertCitationAndPages.Size = new System.Drawing.Size(131, 22);
			this.btnInsertCitationAndPages.TabIndex = 13;
			this.btnInsertCitationAndPages.Text = "Insert Reference";
			this.btnInsertCitationAndPages.Click += new System.EventHandler(this.btnInsert_Click);
			// 
			// rtfCitationPreview
			// 
			this.rtfCitationPreview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rtfCitationPreview.BackColor = System.Drawing.SystemColors.Control;
			this.rtfCitationPreview.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.flowLayout1.SetConstraints(this.rtfCitationPreview, new FlowLayoutConstraints(true, HorzFlowAlign.Justify, VertFlowAlign.Center, false, false, false));
			this.rtfCitationPreview.Location = new System.Drawing.Point(0, 7);
			this.flowLayout1.SetMinimumSize(this.rtfCitationPreview, new System.Drawing.Size(183, 32));
			this.rtfCitationPreview.Name = "rtfCitationPreview";
			this.flowLayout1.SetPreferredSize(this.rtfCitationPreview, new System.Drawing.Size(183, 40));
			this.rtfCitationPreview.ReadOnly = true;
			this.rtfCitationPreview.Size = new System.Drawing.Size(388, 40);
			this.rtfCitationPreview.TabIndex = 8;
			this.rtfCitationPreview.Text = "Reference Preview";
			// 
			// searchPanel
			// 
			if(!this.forLOC) {
				this.searchPanel.CloseButtonEnabled = false;
			}
			this.searchPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.searchPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.searchPanel.DockPadding.All = 7;
			this.searchPanel.Location = new System.Drawing.Point(0, 0);
			this.searchPanel.Name = "searchPanel";
			this.searchPanel.NewButtonEnabled = false;
			this.searchPanel.Size = new System.Drawing.Size(611, 83);
			this.searchPanel.TabIndex = 15;
			this.searchPanel.SearchComplete += new BelreLix.CitationSearchCompleteHandler(this.searchPanel_SearchComplete);
			this.searchPanel.AddNewCitationRequest += new EventHandler(this.searchPanel_AddNewCitationRequest);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 33);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 17);
			this.label1.TabIndex = 17;
			this.label1.Text = "Page(s)";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.rtfCitationPreview);
			this.panel1.Controls.Add(this.pnlAdvancedInsert);
			this.panel1.Controls.Add(this.pnlSimpleInsert);
			this.panel1.Location = new System.Drawing.Point(10, 388);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(614, 54);
			this.panel1.TabIndex = 18;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			// 
			// pnlAdvancedInsert
			// 
			this.pnlAdvancedInsert.Controls.Add(this.pageRangeEditor1);
			this.pnlAdvancedInsert.Controls.Add(this.label1);
			this.pnlAdvancedInsert.Controls.Add(btnInsertCitationAndPages);
			this.pnlAdvancedInsert.Location = new System.Drawing.Point(393, 0);
			this.pnlAdvancedInsert.Name = "pnlAdvancedInsert";
			this.pnlAdvancedInsert.Size = new System.Drawing.Size(144, 54);
			this.pnlAdvancedInsert.TabIndex = 15;
			this.pnlAdvancedInsert.Visible = false;
			// 
			// pageRangeEditor1
			// 
			this.pageRangeEditor1.Enabled = false;
			this.pageRangeEditor1.Location = new System.Drawing.Point(52, 30);
			this.pageRangeEditor1.Name = "pageRangeEditor1";
			this.pageRangeEditor1.Size = new System.Drawing.Size(130, 27);
			this.pageRangeEditor1.TabIndex = 18;
			this.pageRangeEditor1.TextControlWidth = 30;
			// 
			// pnlSimpleInsert
			// 
			this.pnlSimpleInsert.Controls.Add(this.btnInsertCitation);
			this.pnlSimpleInsert.Location = new System.Drawing.Point(542, 3);
			this.pnlSimpleInsert.Name = "pnlSimpleInsert";
			this.pnlSimpleInsert.Size = new System.Drawing.Size(72, 48);
			this.pnlSimpleInsert.TabIndex = 14;
			// 
			// btnInsertCitation
			// 
			this.btnInsertCitation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnInsertCitation.Enabled = false;
			this.btnInsertCitation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnInsertCitation.Location = new System.Drawing.Point(6, 6);
			this.btnInsertCitation.Name = "btnInsertCitation";
			this.btnInsertCitation.Size = new System.Drawing.Size(59, 36);
			this.btnInsertCitation.TabIndex = 13;
			this.btnInsertCitation.Text = "Insert Reference";
			this.btnInsertCitation.Click += new System.EventHandler(this.btnInsert_Click);
			// 
			// flowLayout1
			// 
			this.flowLayout1.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Justify;
			this.flowLayout1.ContainerControl = this.panel1;
			// 
			// tabs
			// 
			this.tabs.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.tabs.Controls.Add(this.tabSearch);
			if(!this.forLOC) {
				this.tabs.Controls.Add(this.tabAssignmentCitations);
			}
			if(forLOC)
				this.tabs.Dock = DockStyle.Fill;
			this.tabs.Location = new System.Drawing.Point(8, 9);
			this.tabs.Name = "tabs";
			this.tabs.Padding = new Point(6, 1);
			this.tabs.Size = new System.Drawing.Size(618, 372);
			this.tabs.TabIndex = 19;
			this.tabs.TabStyle = typeof(TabRendererWorkbookMode);
			this.tabs.ThemesEnabled = true;
			this.tabs.SelectedIndexChanged += new System.EventHandler(this.tabs_SelectedIndexChanged);
			// 
			// tabSearch
			// 
			this.tabSearch.Controls.Add(this.gridCitations);
			this.tabSearch.Controls.Add(this.searchPanel);
			this.tabSearch.Location = new System.Drawing.Point(3, 24);
			this.tabSearch.Name = "tabSearch";
			this.tabSearch.Size = new System.Drawing.Size(611, 344);
			this.tabSearch.TabIndex = 0;
			this.tabSearch.Text = "Search References";
			this.tabSearch.ThemesEnabled = false;
			// 
			// tabAssignmentCitations
			// 
			this.tabAssignmentCitations.Controls.Add(this.gridAssignmentCitations);
			this.tabAssignmentCitations.Controls.Add(this.panel2);
			this.tabAssignmentCitations.Location = new System.Drawing.Point(3, 24);
			this.tabAssignmentCitations.Name = "tabAssignmentCitations";
			this.tabAssignmentCitations.Size = new System.Drawing.Size(611, 344);
			this.tabAssignmentCitations.TabIndex = 1;
			this.tabAssignmentCitations.Text = "Assignment References";
			this.tabAssignmentCitations.ThemesEnabled = false;
			// 
			// gridAssignmentCitations
			// 
			this.gridAssignmentCitations.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.ClickOnCell;
			this.gridAssignmentCitations.AllowDragSelectedCols = true;
			this.gridAssignmentCitations.AllowResizeToFit = false;
			this.gridAssignmentCitations.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend;
            this.gridAssignmentCitations.AlphaBlendSelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            gridBaseStyle38.Name = "Header";
			gridBaseStyle38.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle38.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle38.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle38.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
			gridBaseStyle38.StyleInfo.CellType = "Header";
			gridBaseStyle38.StyleInfo.Font.Bold = true;
			gridBaseStyle38.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.Control);
			gridBaseStyle38.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			gridBaseStyle39.Name = "Column Header";
			gridBaseStyle39.StyleInfo.BaseStyle = "Header";
			gridBaseStyle39.StyleInfo.CellType = "ColumnHeaderCell";
			gridBaseStyle39.StyleInfo.Enabled = true;
			gridBaseStyle39.StyleInfo.Font.Bold = false;
			gridBaseStyle39.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
			gridBaseStyle40.Name = "Row Header";
			gridBaseStyle40.StyleInfo.BaseStyle = "Header";
			gridBaseStyle40.StyleInfo.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Raised;
			gridBaseStyle40.StyleInfo.CellType = "RowHeaderCell";
			gridBaseStyle40.StyleInfo.Enabled = false;
			gridBaseStyle40.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
			gridBaseStyle41.Name = "Standard";
			gridBaseStyle41.StyleInfo.CellType = "Static";
			gridBaseStyle41.StyleInfo.CheckBoxOptions.CheckedValue = "True";
			gridBaseStyle41.StyleInfo.CheckBoxOptions.UncheckedValue = "False";
			gridBaseStyle41.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.Window);
			this.gridAssignmentCitations.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
                                                                                                                               gridBaseStyle38,
                                                                                                                               gridBaseStyle39,
                                                                                                                               gridBaseStyle40,
                                                                                                                               gridBaseStyle41});
			this.gridAssignmentCitations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gridAssignmentCitations.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridAssignmentCitations.EnableAddNew = false;
			this.gridAssignmentCitations.EnableContextMenu = false;
			this.gridAssignmentCitations.EnableEdit = false;
			this.gridAssignmentCitations.EnableRemove = false;
			this.gridAssignmentCitations.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this.gridAssignmentCitations.Location = new System.Drawing.Point(0, 29);
			this.gridAssignmentCitations.Name = "gridAssignmentCitations";
			this.gridAssignmentCitations.Properties.BackgroundColor = System.Drawing.Color.White;
			this.gridAssignmentCitations.Properties.MarkColHeader = false;
			this.gridAssignmentCitations.Properties.RowHeaders = false;
			this.gridAssignmentCitations.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.HideAlways;
			this.gridAssignmentCitations.Size = new System.Drawing.Size(611, 315);
			this.gridAssignmentCitations.SmartSizeBox = false;
			this.gridAssignmentCitations.SmoothControlResize = false;
			this.gridAssignmentCitations.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.SingleClick;
			this.gridAssignmentCitations.TabIndex = 1;
			gridStyleInfo6.AutoSize = true;
			gridStyleInfo6.Interior = new Syncfusion.Drawing.BrushInfo(Color.White);
			gridStyleInfo6.WrapText = true;
			this.gridAssignmentCitations.TableStyle = gridStyleInfo6;
			this.gridAssignmentCitations.Text = "gridDataBoundGrid1";
			this.gridAssignmentCitations.VerticalThumbTrack = true;
			this.gridAssignmentCitations.CitationsDeselected += new System.EventHandler(this.gridAssignmentCitations_CitationsDeselected);
			this.gridAssignmentCitations.CitationsSelected += new BelreLix.Grid.CitationsSelectedHandler(this.gridAssignmentCitations_CitationsSelected);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(611, 29);
			this.panel2.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Location = new System.Drawing.Point(82, 7);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(520, 19);
			this.label3.TabIndex = 0;
			this.label3.Text = "Name of assignment";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(9, 7);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 19);
			this.label2.TabIndex = 0;
			this.label2.Text = "Assignment:";
			// 
			// CitationPicker
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(635, 451);
			this.Controls.Add(this.tabs);
			if(!this.forLOC) {
				this.Controls.Add(this.panel1);
			}
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new System.Drawing.Size(416, 368);
			this.Name = "CitationPicker";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Reference Selector";
			this.Load += new System.EventHandler(this.CitationPicker_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridCitations)).EndInit();
			this.panel1.ResumeLayout(false);
			this.pnlAdvancedInsert.ResumeLayout(false);
			this.pnlSimpleInsert.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabs)).EndInit();
			this.tabs.ResumeLayout(false);
			this.tabSearch.ResumeLayout(false);
			this.tabAssignmentCitations.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridAssignmentCitations)).EndInit();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region EVENTS

		/// <summary>
		/// Unlike the search grid handler, this one previews in both modes; tabAssignmentCitations
		/// is only added to the tabs when forLOC is false.
		/// </summary>
		private void gridAssignmentCitations_CitationsSelected(object sender, BelreLix.Grid.CitationsSelectedArgs args) {
			try {
				ShowCitations(args.SelectedCitations);
			} catch(Exception e) {
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		private void gridCitations_CitationsSelected(object sender, BelreLix.Grid.CitationsSelectedArgs args) {
			try {
				if(!forLOC) {	// search grid tab should always be active so these events shouldn't fire except sometimes when clicking on assignment tab
					ShowCitations(args.SelectedCitations);
				}
			} catch(Exception e) {
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// Turns the insert controls on only when at least one citation is selected, then previews
		/// the first one. An empty array makes citations[0] throw; the outer catch reports that
		/// error.
		/// </summary>
		private void ShowCitations(AlroNorSetTM.biblioRow[] citations) {
			try {
				// The shared controls are enabled before formatting, so the failure branches below
				// can switch them off again.
				btnInsertCitation.Enabled = citations.Length > 0;
				btnInsertCitationAndPages.Enabled = citations.Length > 0;
				btnInsertCitationAndPages.Enabled = citations.Length > 0;
				pageRangeEditor1.Enabled = citations.Length > 0;

				try {
					// Only the first row is previewed. btnInsert_Click, however, requires exactly
					// one selected row, so a preview of two or more rows cannot be inserted.
					FormattedCitation fmt = ReferenceFormats.FormatCitation(this.formatStyle_, citations[0]);
					rtfCitationPreview.Clear();
					// An empty RTF string means the style has no usable rules for this publication
					// type, so inserting is blocked and a message asks the user to update the
					// styles.
					if(fmt.CitationRTF == String.Empty) {
						rtfCitationPreview.Text =
							"Can't format this publication type for the '" + this.formatStyle_.Name + "' style. Please update the reference styles in the reference manager using the 'Check for Updates' option and try again.";

						btnInsertCitation.Enabled = false;
						btnInsertCitationAndPages.Enabled = false;
						pageRangeEditor1.Enabled = false;
					} else {

						// The fragment is wrapped in an rtf1 group because the Rtf property needs
						// a complete RTF document.
						rtfCitationPreview.Rtf = "{\\rtf1 " + fmt.CitationRTF + "}";
					}
					
				} catch(PublicationTypeFormattingRulesNotFoundException) {
					rtfCitationPreview.Clear();
					btnInsertCitation.Enabled = false;
					btnInsertCitationAndPages.Enabled = false;
				}
			} catch(Exception e) {
				// Catches errors thrown outside the inner try, such as reading Length on the array
				// or setting Enabled.
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// This handler is attached in InitializeComponent only when forLOC is true.
		/// </summary>
		private void gridCitations_CitationDoubleClicked(object sender, BelreLix.Grid.CitationSelectedArgs args) {
			try {
				// In LOC mode the double-click opens AddReferenceForm with the LOC row instead of
				// picking a citation.
				if(this.forLOC) {	// add reference form
					// The add form gets a fresh empty data set rather than parentDataSet_, which
					// the bool constructor never sets.
					AddReferenceForm frm = new AddReferenceForm(new AlroNorSetTM(), args.SelectedLOCRow, 3);
					frm.ShowDialog(this);	// it handles closing of this citation picker, etc.
  
				} else {
					if(this.AllowPageEntry) {
						if(this.pageRangeEditor1.IsValid == false) {
							MessageBox.Show("You must enter a page number or range",
								"Missing page number range");
							this.pageRangeEditor1.Focus();
						} else {
							// The page-range path uses the grid's current selection, while the
							// other path uses the row carried by the event.
							this.CitationPicked(this.gridCitations.SelectedCitations[0],
								this.pageRangeEditor1.StartPageAsNullableInt,
								this.pageRangeEditor1.EndPageAsNullableInt);
						}
					} else {
						this.CitationPicked(args.SelectedCitation);
					}
		 
				}
		 
			} catch(Exception e) {
				ErrorReportForm.ShowDialog(e.Message, e);
			}
		}

		/// <summary>
		/// Focus goes to the search panel only on the first paint of the grid.
		/// </summary>
		private void gridCitations_Paint(object sender, PaintEventArgs e) {
			// The search panel gets focus after the grid's first paint, when the form's controls
			// are already shown.
			try {
				if(this.initialPaint_ == true) {
					this.initialPaint_ = false;
					this.searchPanel.Focus();
				}
			} catch(Exception e2) {
				ErrorReportForm.ShowDialog(e2.Message, e2);
			}
		}

		private void btnInsert_Click(object sender, EventArgs e) {
			try {
				// Both grids feed the same buttons, so the row to insert is taken from the grid on
				// the tab that is currently selected.
				AlroNorSetTM.biblioRow [] citations = (this.tabs.SelectedTab == this.tabAssignmentCitations)
					? this.gridAssignmentCitations.SelectedCitations
					: this.gridCitations.SelectedCitations;
				// Inserting reads from the grid on the active tab.
				if(citations.Length != 1)
					throw new Exception("Expected 1 Refeference only");

				if(this.AllowPageEntry) {
					// An invalid page range keeps the form open and sends the user back to the
					// editor; CitationPicked is not called.
					if(this.pageRangeEditor1.IsValid == false) {
						MessageBox.Show("You must enter a page number or range",
							"Missing page number range");
						this.pageRangeEditor1.Focus();
					} else {
						this.CitationPicked(citations[0],
							this.pageRangeEditor1.StartPageAsNullableInt,
							this.pageRangeEditor1.EndPageAsNullableInt);
					}
				} else {
					this.CitationPicked(citations[0]);
				}

			} catch(Exception e2) {
				ErrorReportForm.ShowDialog(e2.Message, e2);
			}
		}

		/// <summary>
		/// Deselecting on the assignment grid resets the same shared buttons, page editor and
		/// preview as the search grid does.
		/// </summary>
		private void gridAssignmentCitations_CitationsDeselected(object sender, System.EventArgs e) {
			try {
				// Both grids share the same preview and insert controls, so one reset routine
				// serves both of them.
				gridCitations_CitationsDeselected(sender, e);
			} catch(Exception e2) {
				ErrorReportForm.ShowDialog(e2.Message, e2);
			}
		}

		private void gridCitations_CitationsDeselected(object sender, System.EventArgs e) {
			try {
				this.btnInsertCitation.Enabled = false;
				this.btnInsertCitationAndPages.Enabled = false;
				this.pageRangeEditor1.Enabled = false;
				// Text is used here instead of Rtf, which leaves the preview empty rather than
				// showing the "Reference Preview" placeholder.
				rtfCitationPreview.Text = "";
			} catch(Exception e2) {
				ErrorReportForm.ShowDialog(e2.Message, e2);
			}
		}

		private void searchPanel_SearchComplete(object sender, CitationSearchCompleteArgs args) {
			try {
				if(forLOC) {
					// In LOC mode the results go to the grid's SetLOCResults, and
					// CitationsAndDatesDataSet keeps its earlier value.
					gridCitations.SetLOCResults = args.LOCResults;
				} else {
					// Only the non-LOC search gives a data set that the grid binds to; LOC results
					// go to SetLOCResults instead.
					gridCitations.CitationsAndDatesDataSet = (AlroNorSetTM)args.Results.DataSet;
				}
			} catch(Exception e2) {
				ErrorReportForm.ShowDialog(e2.Message, e2);
			}
		}

		private void searchPanel_AddNewCitationRequest(object sender, EventArgs e) {
			try {
				// The citation type currently chosen in the search panel's dropdown is passed on
				// to the add form.
				AddReferenceForm frm = new AddReferenceForm(this.parentDataSet_,
					this.searchPanel.CitationTypeSelectedInDropdown);

				DialogResult res = frm.ShowDialog(this);
				// The new reference is inserted only if the add form returns OK and the user then
				// answers Yes. It is formatted without a page range.
				if(res == DialogResult.OK) {
					// FindForm on a form returns the form itself, so this picker owns the
					// confirmation box.
					DialogResult ask = MessageBox.Show(this.FindForm(),
						"Do you want to insert this new reference into your document?",
						"Confirm insert", MessageBoxButtons.YesNo);

					if(ask == DialogResult.Yes) {
						// The one-argument overload is used, so FormattedInTextCitation stays null
						// even when AllowPageEntry is true.
						CitationPicked(frm.Citation);
					}
				}
			} catch(Exception e2) {
				ErrorReportForm.ShowDialog(e2.Message, e2);
			}
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
	
		}

		private void tabs_SelectedIndexChanged(object sender, EventArgs e) {
			try {
				// Refreshes the preview and button state from the grid on the newly shown tab,
				// because the two grids keep separate selections.
				TabPageAdv tab = this.tabs.SelectedTab;
				AlroNorSetTM.biblioRow [] citations = (tab == this.tabAssignmentCitations)
					? this.gridAssignmentCitations.SelectedCitations
					: this.gridCitations.SelectedCitations;
				// An empty selection on the newly shown tab resets the shared controls, so a
				// preview from the other tab is not left showing.
				if(citations.Length > 0) {
					this.ShowCitations(citations);
				} else {
					// The search-grid deselect handler is called whichever tab is showing, because
					// it only resets the shared buttons, the page editor and the preview.
					this.gridCitations_CitationsDeselected(sender, e);
				}
			} catch(Exception e2) {
				ErrorReportForm.ShowDialog(e2.Message, e2);
			}
		}

		private void CitationPicker_Load(object sender, EventArgs e) {

		}

		#endregion
	}
}
