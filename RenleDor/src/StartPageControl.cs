/*
 * A start page control that greets the user by name from Config.xml and lists recent assignments
 * and recent documents in two read-only grids bound to tables fetched from DataAccess. The
 * constructor loads each table, binds its grid and wires its handlers, and the public Load methods
 * can later refetch and rebind the tables. Column widths are set in QueryColWidth handlers, and
 * assignment due dates are coloured red, yellow or green from the reminder configuration on each
 * repaint. The isRefreshing flag links the two: callers set it through IsRefreshing before
 * reloading, and LoadDocumentData clears it. Link clicks raise Navigate or open the help file, and
 * double-clicks on data rows pass the chosen row to the parent StartPage form.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CalvaZo;
using AlroNor;
using Syncfusion.Windows.Forms.Grid;

namespace RenleDor
{
	/// <summary>
	/// ALROLIO StartPage control
	/// </summary>
	public class StartPageControl : System.Windows.Forms.UserControl
	{
		#region constants
		/// <summary>
		/// This width is shared by the assignment link column and the document name column.
		/// </summary>
		const int COL_WIDTH_DESC = 390;
		/// <summary>
		/// Width of the leading arrow column in both grids; the last column of each grid gets what
		/// the arrow and description widths leave.
		/// </summary>
		const int COL_WIDTH_ARROW = 15;
		/// <summary>
		/// The leading backslash is needed because this is appended directly to
		/// Application.StartupPath.
		/// </summary>
		const string CONFIG_FILE = @"\Config.xml";
		#endregion

		#region events
		/// <summary>
		/// Raised by the navigation links with a StartPageEventArgs that carries the kind of target
		/// and its name or address.
		/// </summary>
		public event NavEventHandler Navigate;
		#endregion

		#region variables
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridAssignments;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcLink;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDate;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcArrow;
		private System.Windows.Forms.Label lblToday;
		private System.Windows.Forms.LinkLabel lnkHowDoI;
		private System.Windows.Forms.LinkLabel lnkPenScanner;
		private System.Windows.Forms.LinkLabel lnkHelp;
		private System.Windows.Forms.LinkLabel lnkElneDor;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridDocuments;
		private System.Windows.Forms.Label lblUserGreeting;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcArrow2;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDocDescription;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDocLastModified;
		/// <summary>
		/// Replaced on each LoadAssignmentData call; the colouring handler and the double-click
		/// handler index its rows by grid row minus one.
		/// </summary>
		private System.Data.DataTable dtAssignments;
		/// <summary>
		/// Replaced on each LoadDocumentData call and given a filled Short_path column before it is
		/// bound.
		/// </summary>
		private System.Data.DataTable dtDocuments;
		private System.Windows.Forms.LinkLabel lnkGettingStarted;
		// Required designer variable.
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// When true, gridAssignments_PrepareViewStyleInfo leaves cells uncoloured.
		/// </summary>
		private bool isRefreshing = false;
		#endregion

		#region constructors/destructors
		/// <summary>
		/// Each table is loaded before its grid is set up, so the grids bind to filled tables. Any
		/// failure is shown in the error dialog, and the control is still created with whatever was
		/// set up before the failure.
		/// </summary>
		public StartPageControl()
		{
			// This call is required by the Windows.Forms Designer.
			try
			{
				InitializeComponent();
				LoadAssignmentData();
				InitAssignmentGrid();
				LoadDocumentData();
				InitDocumentGrid();
				InitGreeting();
				// The Load handler sets the background image once the control is first shown.
				this.Load += new EventHandler(StartPageControl_Load);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}

		#endregion
	

		#region methods

		/// <summary>
		/// Sets today's date and the "Welcome, " greeting, reading the user name from Config.xml in
		/// the application's startup folder. A missing file or a child element with fewer than two
		/// attributes throws, and the error dialog is shown after the date label has already been
		/// set.
		/// </summary>
		private void InitGreeting()
		{
			try
			{
				//initialize the control
				lblToday.Text = DateTime.Now.ToLongDateString();
				// Stays empty when no child element has the key "UserName".
				string userName = string.Empty;
				// read the configuration file

				XmlTextReader r = new XmlTextReader(Application.StartupPath + CONFIG_FILE);
				// With no resolver, external references in the settings file are not fetched.
				r.XmlResolver = null;
	
				XmlDocument d = new XmlDocument();
				d.Load(r);
				// The reader is closed once the whole document is in memory; an exception during
				// Load skips this close.
				r.Close();
			
				XmlElement root = d.DocumentElement;
				//load the userName
				foreach(XmlNode x in root.ChildNodes)
				{
					// Each child element carries its key in its first attribute and its value in
					// its second. The first "UserName" match wins. Without one, the greeting reads
					// "Welcome, " with no name.
					if(x.Attributes[0].InnerXml == "UserName")
					{
						userName = x.Attributes[1].Value;
						break;
					}//if
				}//foreach
				lblUserGreeting.Text = "Welcome, " + userName;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Handlers are attached here once; LoadAssignmentData only rebinds, so repeated reloads do
		/// not attach them twice.
		/// </summary>
		private void InitAssignmentGrid()
		{
			try
			{
				//add events
				gridAssignments.Model.QueryColWidth += new GridRowColSizeEventHandler(Model_QueryColWidth);
				gridAssignments.PrepareViewStyleInfo += new GridPrepareViewStyleInfoEventHandler(gridAssignments_PrepareViewStyleInfo);
				gridAssignments.CellDoubleClick += new GridCellClickEventHandler(gridAssignments_Click);
				//load the data
				gridAssignments.DataSource = dtAssignments; // load the data for the default user
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Public so the owner can refresh the list; the grid is rebound to the new table object,
		/// not the old one.
		/// </summary>
		public void LoadAssignmentData()
		{
			try
			{
				// The old table's rows are cleared before the field is pointed at the newly
				// fetched table.
				if(dtAssignments != null)
				{
					dtAssignments.Rows.Clear();
				}
				dtAssignments = DataAccess.GetRecentAssignments(); // load the data for the default user
				//rebind the data
				gridAssignments.DataBindings.Clear();
				gridAssignments.DataSource = dtAssignments; 
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// The flag can only be set from outside. Set it before reloading so PrepareViewStyleInfo
		/// stops reading the assignment table.
		/// </summary>
		public bool IsRefreshing
		{
			set{isRefreshing = value;}
		}

		/// <summary>
		/// Same wiring as the assignment grid but without a style handler, so document rows are
		/// never coloured.
		/// </summary>
		private void InitDocumentGrid()
		{
			try
			{
				//add events
				gridDocuments.Model.QueryColWidth += new GridRowColSizeEventHandler(gridDocuments_Model_QueryColWidth);
				gridDocuments.CellDoubleClick += new GridCellClickEventHandler(gridDocuments_Click);
				// do formatting
				PathFormat(dtDocuments);
				//load the data
				gridDocuments.DataSource = dtDocuments; // load the data for the default user
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Fills Short_path in every row with the file name part of Document_path. A row without
		/// these columns throws, and rows before it keep the values already written.
		/// </summary>
		private void PathFormat(DataTable dt)
		{
			try
			{
				foreach(DataRow dr in dt.Rows)
				{
					//format the path
					string path = dr["Document_path"].ToString();
					// When there is no backslash, LastIndexOf gives -1, so the whole path is kept.
					// For example, "C:\work\essay.doc" becomes "essay.doc".
					dr["Short_path"] = path.Substring(path.LastIndexOf(@"\") + 1);
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);				
			}
		}

		/// <summary>
		/// Like LoadAssignmentData, but also derives Short_path and ends the refresh state.
		/// </summary>
		public void LoadDocumentData()
		{
			try
			{
				if(dtDocuments != null)
				{
					dtDocuments.Rows.Clear();
				}
				dtDocuments = DataAccess.GetMostRecentDocuments(); // load the data for the default user
				// Short_path must be filled before binding, because the description column is
				// mapped to it.
				PathFormat(dtDocuments);
				//rebind the data
				gridDocuments.DataBindings.Clear();
				gridDocuments.DataSource = dtDocuments; // load the data for the default user
				// The refresh flag is reset only here, after the documents are reloaded. Reloading
				// assignments alone leaves it set.
				isRefreshing = false;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);				
			}
		}

		/// <summary>
		/// The handlers attached in the Init methods and the designer are detached before the
		/// tables and components are disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Each -= passes a new delegate for the same method on this instance, which C#
			// delegate equality treats as the one added earlier.
			if( disposing )
			{
					if(gridAssignments != null)
					{
					//remove events
					gridAssignments.Model.QueryColWidth -= new GridRowColSizeEventHandler(Model_QueryColWidth);
					gridAssignments.PrepareViewStyleInfo -= new GridPrepareViewStyleInfoEventHandler(gridAssignments_PrepareViewStyleInfo);
					gridAssignments.CellDoubleClick -= new GridCellClickEventHandler(gridAssignments_Click);
				}
					if(gridDocuments != null)
					{
					//remove events
					gridDocuments.Model.QueryColWidth -= new GridRowColSizeEventHandler(gridDocuments_Model_QueryColWidth);
					gridDocuments.CellDoubleClick -= new GridCellClickEventHandler(gridDocuments_Click);
				}
					if(lnkHowDoI != null)
				{
					lnkHowDoI.LinkClicked -=new LinkLabelLinkClickedEventHandler(lnkHowDoI_LinkClicked);
				}
					if(lnkPenScanner != null)
					{
					lnkPenScanner.LinkClicked -=new LinkLabelLinkClickedEventHandler(lnkPenScanner_LinkClicked);
				}
					if(lnkHelp != null)
					{
					lnkHelp.LinkClicked -=new LinkLabelLinkClickedEventHandler(lnkHelp_LinkClicked);
				}
					if(lnkElneDor != null)
					{
					lnkElneDor.LinkClicked -=new LinkLabelLinkClickedEventHandler(lnkElneDor_LinkClicked);
				}
					if(this != null)
					{
					// Removes the Load handler attached at the end of the constructor.
					this.Load -= new EventHandler(StartPageControl_Load);
					}
					if(dtAssignments != null)
					{
					// The tables are disposed only after the grid handlers that read them are
					// detached.
					dtAssignments.Dispose();
				}
				if(dtDocuments != null)
				{
					dtDocuments.Dispose();
				}

				if(components != null)
				{
					components.Dispose();				
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the controls and styles. Both grids are read-only with no headers, and their
		/// bound columns are added in the order arrow, text, date; the width handlers and the
		/// ColIndex 3 test in the colouring handler rely on that order.
		/// </summary>
		private void InitializeComponent()
		{
			//initialize strings
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StartPageControl));

			//initialize grid classes
			Syncfusion.Windows.Forms.Grid.GridStyleInfo gridStyleInfo1 = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();
			Syncfusion.Windows.Forms.Grid.GridStyleInfo gridStyleInfo2 = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();

			//initialize controls
			this.lblToday = new System.Windows.Forms.Label();
			this.lblUserGreeting = new System.Windows.Forms.Label();
			this.gridAssignments = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.gbcArrow = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcLink = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcDate = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.lnkHowDoI = new System.Windows.Forms.LinkLabel();
			this.lnkPenScanner = new System.Windows.Forms.LinkLabel();
			this.lnkHelp = new System.Windows.Forms.LinkLabel();
			this.lnkElneDor = new System.Windows.Forms.LinkLabel();
			this.gridDocuments = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.gbcArrow2 = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcDocDescription = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.gbcDocLastModified = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.lnkGettingStarted = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.gridAssignments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDocuments)).BeginInit();
			this.SuspendLayout();
			// 
			// lblToday
			// 
			this.lblToday.BackColor = System.Drawing.Color.Transparent;
			this.lblToday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblToday.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblToday.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(112)), ((System.Byte)(185)));
			this.lblToday.Location = new System.Drawing.Point(525, 42);
			this.lblToday.Name = "lblToday";
			this.lblToday.Size = new System.Drawing.Size(264, 16);
			this.lblToday.TabIndex = 1;
			this.lblToday.Text = "Saturday, August 21, 2004";
			// 
			// lblUserGreeting
			// 
			this.lblUserGreeting.AutoSize = true;
			this.lblUserGreeting.BackColor = System.Drawing.Color.Transparent;
			this.lblUserGreeting.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUserGreeting.ForeColor = System.Drawing.Color.White;
			this.lblUserGreeting.Location = new System.Drawing.Point(199, 125);
			this.lblUserGreeting.Name = "lblUserGreeting";
			this.lblUserGreeting.Size = new System.Drawing.Size(315, 34);
			this.lblUserGreeting.TabIndex = 1;
			// 
			// gridAssignments
			// 
			this.gridAssignments.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.None;
			this.gridAssignments.AllowDragSelectedCols = true;
			this.gridAssignments.BackColor = System.Drawing.Color.White;
			this.gridAssignments.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridAssignments.BackgroundImage")));
			this.gridAssignments.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridAssignments.EnableAddNew = false;
			this.gridAssignments.EnableEdit = false;
			this.gridAssignments.EnableRemove = false;
			this.gridAssignments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridAssignments.ForeColor = System.Drawing.Color.White;
			this.gridAssignments.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
            this.gbcArrow,
            this.gbcLink,
            this.gbcDate});
			this.gridAssignments.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.gridAssignments.Location = new System.Drawing.Point(236, 214);
			this.gridAssignments.Name = "gridAssignments";
			this.gridAssignments.OptimizeInsertRemoveCells = true;
			this.gridAssignments.Properties.BackgroundColor = System.Drawing.Color.Transparent;
			this.gridAssignments.Properties.Buttons3D = false;
			this.gridAssignments.Properties.ColHeaders = false;
			this.gridAssignments.Properties.FixedLinesColor = System.Drawing.Color.White;
			this.gridAssignments.Properties.GridLineColor = System.Drawing.Color.White;
			this.gridAssignments.Properties.ResizingCellsLinesColor = System.Drawing.Color.White;
			this.gridAssignments.Properties.RowHeaders = false;
			this.gridAssignments.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeAll | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders)));
			this.gridAssignments.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeAll | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders)));
			this.gridAssignments.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.HideAlways;
			this.gridAssignments.Size = new System.Drawing.Size(561, 71);
			this.gridAssignments.SmartSizeBox = false;
			this.gridAssignments.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.SingleClick;
			this.gridAssignments.TabIndex = 2;
			this.gridAssignments.DefaultRowHeight = 20;
			this.gridAssignments.Text = "gridAssignments";
			this.gridAssignments.TransparentBackground = true;
			this.gridAssignments.UseListChangedEvent = true;
			gridStyleInfo1.AutoSize = true;
			gridStyleInfo1.BorderMargins.Bottom = 4;
			gridStyleInfo1.BorderMargins.Left = 1;
			gridStyleInfo1.BorderMargins.Right = 3;
			gridStyleInfo1.BorderMargins.Top = 2;
			gridStyleInfo1.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			gridStyleInfo1.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			gridStyleInfo1.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			gridStyleInfo1.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			gridStyleInfo1.Font.Bold = false;
			gridStyleInfo1.Font.Facename = "Microsoft Sans Serif";
			gridStyleInfo1.Font.Italic = false;
			gridStyleInfo1.Font.Size = 8F;
			gridStyleInfo1.Font.Strikeout = false;
			gridStyleInfo1.Font.Underline = false;
			gridStyleInfo1.TextMargins.Bottom = 0;
			gridStyleInfo1.TextMargins.Left = 0;
			gridStyleInfo1.TextMargins.Right = 0;
			gridStyleInfo1.TextMargins.Top = 0;
			this.gridAssignments.TableStyle = gridStyleInfo1;

			// 
			// gbcArrow
			// 
			this.gbcArrow.StyleInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
			this.gbcArrow.StyleInfo.BackgroundImageMode = Syncfusion.Windows.Forms.Grid.GridBackgroundImageMode.Normal;
			this.gbcArrow.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			this.gbcArrow.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcArrow.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcArrow.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcArrow.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);

			// 
			// gbcLink
			// 
			this.gbcLink.MappingName = "Assignment";
			this.gbcLink.StyleInfo.AutoSize = true;
			this.gbcLink.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			this.gbcLink.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcLink.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			this.gbcLink.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcLink.StyleInfo.CellAppearance = Syncfusion.Windows.Forms.Grid.GridCellAppearance.Flat;
			this.gbcLink.StyleInfo.CellType = "Static";
			this.gbcLink.StyleInfo.Clickable = true;
			this.gbcLink.StyleInfo.Font.Size = 8F;
			this.gbcLink.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
			this.gbcLink.StyleInfo.TextColor = System.Drawing.Color.White;
			this.gbcLink.StyleInfo.TextMargins.Bottom = 0;
			this.gbcLink.StyleInfo.TextMargins.Left = 0;
			this.gbcLink.StyleInfo.TextMargins.Right = 0;
			this.gbcLink.StyleInfo.TextMargins.Top = 0;
			this.gbcLink.StyleInfo.WrapText = false;

			// 
			// gbcDate
			// 
			this.gbcDate.MappingName = "Due_date";
			this.gbcDate.StyleInfo.AutoSize = true;
			this.gbcDate.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			this.gbcDate.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcDate.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcDate.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcDate.StyleInfo.CellType = "Static";
			this.gbcDate.StyleInfo.Font.Bold = true;
			this.gbcDate.StyleInfo.Font.Size = 8F;
			this.gbcDate.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
			this.gbcDate.StyleInfo.TextColor = System.Drawing.Color.White;
			this.gbcDate.StyleInfo.TextMargins.Bottom = 0;
			this.gbcDate.StyleInfo.TextMargins.Left = 0;
			this.gbcDate.StyleInfo.TextMargins.Right = 0;
			this.gbcDate.StyleInfo.TextMargins.Top = 0;
			this.gbcDate.StyleInfo.Format = "MM/dd/yyyy HH:mm:ss tt";

			// 
			// lnkHowDoI
			// 
			this.lnkHowDoI.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkHowDoI.BackColor = System.Drawing.Color.Transparent;
			this.lnkHowDoI.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkHowDoI.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkHowDoI.LinkColor = System.Drawing.Color.White;
			this.lnkHowDoI.Location = new System.Drawing.Point(19, 117);
			this.lnkHowDoI.Name = "lnkHowDoI";
			this.lnkHowDoI.Size = new System.Drawing.Size(136, 15);
			this.lnkHowDoI.TabIndex = 3;
			this.lnkHowDoI.TabStop = true;
			this.lnkHowDoI.Text = "How do I?...";
			this.lnkHowDoI.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkHowDoI.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHowDoI_LinkClicked);
			// 
			// lnkPenScanner
			// 
			this.lnkPenScanner.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkPenScanner.BackColor = System.Drawing.Color.Transparent;
			this.lnkPenScanner.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkPenScanner.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkPenScanner.LinkColor = System.Drawing.Color.White;
			this.lnkPenScanner.Location = new System.Drawing.Point(19, 140);
			this.lnkPenScanner.Name = "lnkPenScanner";
			this.lnkPenScanner.Size = new System.Drawing.Size(136, 15);
			this.lnkPenScanner.TabIndex = 3;
			this.lnkPenScanner.TabStop = true;
			this.lnkPenScanner.Text = "Pen Scanner";
			this.lnkPenScanner.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkPenScanner.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPenScanner_LinkClicked);
			// 
			// lnkHelp
			// 
			this.lnkHelp.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkHelp.BackColor = System.Drawing.Color.Transparent;
			this.lnkHelp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkHelp.LinkColor = System.Drawing.Color.White;
			this.lnkHelp.Location = new System.Drawing.Point(19, 163);
			this.lnkHelp.Name = "lnkHelp";
			this.lnkHelp.Size = new System.Drawing.Size(136, 15);
			this.lnkHelp.TabIndex = 3;
			this.lnkHelp.TabStop = true;
			this.lnkHelp.Text = "Help";
			this.lnkHelp.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHelp_LinkClicked);
			// 
			// lnkElneDor
			// 
			this.lnkElneDor.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkElneDor.BackColor = System.Drawing.Color.Transparent;
			this.lnkElneDor.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkElneDor.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkElneDor.LinkColor = System.Drawing.Color.White;
			this.lnkElneDor.Location = new System.Drawing.Point(19, 186);
			this.lnkElneDor.Name = "lnkElneDor";
			this.lnkElneDor.Size = new System.Drawing.Size(136, 15);
			this.lnkElneDor.TabIndex = 3;
			this.lnkElneDor.TabStop = true;
			this.lnkElneDor.Text = "Learningportal.example";
			this.lnkElneDor.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkElneDor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkElneDor_LinkClicked);
			// 
			// gridDocuments
			// 
			this.gridDocuments.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.None;
			this.gridDocuments.AllowDragSelectedCols = true;
			this.gridDocuments.BackColor = System.Drawing.Color.White;
			this.gridDocuments.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridDocuments.BackgroundImage")));
			this.gridDocuments.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridDocuments.EnableAddNew = false;
			this.gridDocuments.EnableEdit = false;
			this.gridDocuments.EnableRemove = false;
			this.gridDocuments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.gridDocuments.ForeColor = System.Drawing.Color.White;
			this.gridDocuments.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
            this.gbcArrow2,
            this.gbcDocDescription,
            this.gbcDocLastModified});
			this.gridDocuments.HScrollBehavior = Syncfusion.Windows.Forms.Grid.GridScrollbarMode.Disabled;
			this.gridDocuments.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.gridDocuments.Location = new System.Drawing.Point(236, 350);
			this.gridDocuments.Name = "gridDocuments";
			this.gridDocuments.OptimizeInsertRemoveCells = true;
			this.gridDocuments.Properties.BackgroundColor = System.Drawing.Color.Transparent;
			this.gridDocuments.Properties.Buttons3D = false;
			this.gridDocuments.Properties.ColHeaders = false;
			this.gridDocuments.Properties.FixedLinesColor = System.Drawing.Color.White;
			this.gridDocuments.Properties.GridLineColor = System.Drawing.Color.White;
			this.gridDocuments.Properties.ResizingCellsLinesColor = System.Drawing.Color.White;
			this.gridDocuments.Properties.RowHeaders = false;
			this.gridDocuments.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeAll | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
			| Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders)));
			this.gridDocuments.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeAll | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
			| Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders)));
			this.gridDocuments.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.HideAlways;
			this.gridDocuments.Size = new System.Drawing.Size(561, 89);
			this.gridDocuments.SmartSizeBox = false;
			this.gridDocuments.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.SingleClick;
			this.gridDocuments.TabIndex = 2;
			this.gridDocuments.DefaultRowHeight = 20;
			this.gridDocuments.Text = "gridDocuments";
			this.gridDocuments.TransparentBackground = true;
			this.gridDocuments.UseListChangedEvent = true;
			gridStyleInfo2.AutoSize = true;
			gridStyleInfo2.BorderMargins.Bottom = 4;
			gridStyleInfo2.BorderMargins.Left = 1;
			gridStyleInfo2.BorderMargins.Right = 3;
			gridStyleInfo2.BorderMargins.Top = 2;
			gridStyleInfo2.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			gridStyleInfo2.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			gridStyleInfo2.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			gridStyleInfo2.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			gridStyleInfo2.Font.Bold = false;
			gridStyleInfo2.Font.Facename = "Microsoft Sans Serif";
			gridStyleInfo2.Font.Italic = false;
			gridStyleInfo2.Font.Size = 8F;
			gridStyleInfo2.Font.Strikeout = false;
			gridStyleInfo2.Font.Underline = false;
			gridStyleInfo2.TextMargins.Bottom = 0;
			gridStyleInfo2.TextMargins.Left = 0;
			gridStyleInfo2.TextMargins.Right = 0;
			gridStyleInfo2.TextMargins.Top = 0;
			this.gridDocuments.TableStyle = gridStyleInfo2;
			// 
			// gbcArrow2
			// 
			this.gbcArrow2.StyleInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage1")));
			this.gbcArrow2.StyleInfo.BackgroundImageMode = Syncfusion.Windows.Forms.Grid.GridBackgroundImageMode.Normal;
			this.gbcArrow2.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			this.gbcArrow2.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcArrow2.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcArrow2.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcArrow2.StyleInfo.CellType = "Static";
			this.gbcArrow2.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
			// 
			// gbcDocDescription
			// 
			this.gbcDocDescription.MappingName = "Short_path";
			this.gbcDocDescription.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			this.gbcDocDescription.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcDocDescription.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			this.gbcDocDescription.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcDocDescription.StyleInfo.CellType = "Static";
			this.gbcDocDescription.StyleInfo.TextColor = System.Drawing.Color.White;
			// 
			// gbcDocLastModified
			// 
			this.gbcDocLastModified.MappingName = "Last_accessed";
			this.gbcDocLastModified.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Standard, System.Drawing.Color.White);
			this.gbcDocLastModified.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcDocLastModified.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcDocLastModified.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			this.gbcDocLastModified.StyleInfo.Font.Bold = true;
			this.gbcDocLastModified.StyleInfo.TextColor = System.Drawing.Color.White;
			this.gbcDocLastModified.StyleInfo.Format = "MM/dd/yyyy HH:mm:ss tt";

			// 
			// lnkGettingStarted
			// 
			this.lnkGettingStarted.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkGettingStarted.BackColor = System.Drawing.Color.Transparent;
			this.lnkGettingStarted.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkGettingStarted.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkGettingStarted.LinkColor = System.Drawing.Color.White;
			this.lnkGettingStarted.Location = new System.Drawing.Point(19, 85);
			this.lnkGettingStarted.Name = "lnkGettingStarted";
			this.lnkGettingStarted.Size = new System.Drawing.Size(136, 15);
			this.lnkGettingStarted.TabIndex = 10;
			this.lnkGettingStarted.TabStop = true;
			this.lnkGettingStarted.Text = "Getting Started";
			this.lnkGettingStarted.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			// 
			// StartPageControl
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(106)), ((System.Byte)(178)));
			this.Controls.Add(this.lnkGettingStarted);
			this.Controls.Add(this.lnkHowDoI);
			this.Controls.Add(this.gridAssignments);
			this.Controls.Add(this.lblToday);
			this.Controls.Add(this.lblUserGreeting);
			this.Controls.Add(this.lnkPenScanner);
			this.Controls.Add(this.lnkHelp);
			this.Controls.Add(this.lnkElneDor);
			this.Controls.Add(this.gridDocuments);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "StartPageControl";
			this.Size = new System.Drawing.Size(825, 481);
			((System.ComponentModel.ISupportInitialize)(this.gridAssignments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridDocuments)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region event handlers
		/// <summary>
		/// Fixes the assignment grid's widths: 390 for the assignment text, 15 for the arrow and
		/// the rest for the due date.
		/// </summary>
		private void Model_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			try
			{
				// Index 0 is the row header column, so grid column n is bound column n - 1. Any
				// other index is left to the grid's default width.
				if(e.Index > 0) //watch out for negative values 
				{
					if(gridAssignments.GridBoundColumns[e.Index-1] == gbcLink)
					{
						e.Size = COL_WIDTH_DESC;
						e.Handled = true;
					}
					else if(gridAssignments.GridBoundColumns[e.Index-1] == gbcArrow)
					{
						e.Size = COL_WIDTH_ARROW;
						e.Handled = true;
					}
					else if(gridAssignments.GridBoundColumns[e.Index-1] == gbcDate)
					{
						// The date column takes whatever width the other two leave. For example, a
						// client width of 557 gives 557 - (390 + 15) = 152.
						e.Size = gridAssignments.ClientSize.Width - (COL_WIDTH_DESC + COL_WIDTH_ARROW);
						e.Handled = true;
					}
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}
		}

		/// <summary>
		/// Same width rule as Model_QueryColWidth, applied to the document grid's columns.
		/// </summary>
		private void gridDocuments_Model_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			try
			{
				if(e.Index > 0) //watch out for negative values  
				{
					if(gridDocuments.GridBoundColumns[e.Index-1] == gbcDocDescription)
					{
						e.Size = COL_WIDTH_DESC;
						e.Handled = true;
					}
					else if(gridDocuments.GridBoundColumns[e.Index-1] == gbcArrow2)
					{
						e.Size = COL_WIDTH_ARROW;
						e.Handled = true;
					}
					else if(gridDocuments.GridBoundColumns[e.Index-1] == gbcDocLastModified)
					{
						// Same rule as the assignment grid: the last-accessed column fills the
						// remaining width.
						e.Size = gridDocuments.ClientSize.Width - (COL_WIDTH_DESC + COL_WIDTH_ARROW);
						e.Handled = true;
					}
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}
		}

		/// <summary>
		/// Runs for every cell the grid paints, fetching the reminder configuration each time; only
		/// due-date cells of data rows are restyled.
		/// </summary>
		private void gridAssignments_PrepareViewStyleInfo(object sender, Syncfusion.Windows.Forms.Grid.GridPrepareViewStyleInfoEventArgs e)
		{
			try
			{
				//Get the configuration values
				DataTable dt = DataAccess.GetRemaindersConfiguration();
				
				// The second and third rows of the reminder configuration hold the day limits for
				// red and yellow. Both are read on every call, so edits take effect on the next
				// repaint.
				double r = Convert.ToDouble(dt.Rows[1]["Value"]);
				// A missing row or a non-numeric Value throws here and shows the error dialog for
				// that cell.
				double y = Convert.ToDouble(dt.Rows[2]["Value"]);
				
				// While the caller has flagged a refresh, colouring is skipped so stale rows are
				// not indexed. LoadDocumentData clears the flag.
				if(!isRefreshing)
				{
					//check the Due date
					if(e.ColIndex == 3 && e.RowIndex > 0 && dtAssignments.Rows[e.RowIndex - 1]["Due_date"].GetType() != typeof(System.DBNull))
					{					
						// Only the due date's time is dropped; DateTime.Now keeps its time. With r
						// = 1 at 10:00 today, a due date of tomorrow 15:00 gives tomorrow 00:00,
						// which is before tomorrow 10:00, so the cell is red.
						DateTime d = (DateTime)dtAssignments.Rows[e.RowIndex - 1]["Due_date"];
						//check the config
						if(d.Date < DateTime.Now.AddDays(r))
						{
							// A red cell keeps the column's white text, while yellow and green
							// cells switch to black text.
							e.Style.BackgroundImage = new Bitmap(Utils.GetBitmap("red"));
							e.Style.BackgroundImageMode = Syncfusion.Windows.Forms.Grid.GridBackgroundImageMode.Stretch;
							e.Style.BackColor = Color.Red;
						}
						else if(d.Date < DateTime.Now.AddDays(y))
						{
							e.Style.BackgroundImage = new Bitmap(Utils.GetBitmap("yellow"));
							e.Style.BackgroundImageMode = Syncfusion.Windows.Forms.Grid.GridBackgroundImageMode.Stretch;
							e.Style.TextColor = Color.Black;
							e.Style.BackColor = Color.Yellow;
						}
						else
						{
							e.Style.BackgroundImage = new Bitmap(Utils.GetBitmap("Green")); 
							e.Style.BackgroundImageMode = Syncfusion.Windows.Forms.Grid.GridBackgroundImageMode.Stretch;
							e.Style.TextColor = Color.Black;
							e.Style.BackColor = Color.Green;
						}
					}
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}
		}



		private void lnkHowDoI_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Asks the listener to load the "HowDoI" control.
				Navigate(this, new StartPageEventArgs(NavEventType.LoadHowDoIControl, "HowDoI"));
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}
		}

		private void lnkPenScanner_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Navigate(this, new StartPageEventArgs(NavEventType.LoadControl, "PenScanner"));
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}
		}

		private void lnkHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Opens elnedor.chm from the startup folder in the Windows help viewer.
				Help.ShowHelp(this,  Application.StartupPath + "\\elnedor.chm");
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}
		}

		private void lnkElneDor_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Asks the listener to open the portal address as a URL.
				Navigate(this, new StartPageEventArgs(NavEventType.LoadUrl, "http://www.learningportal.example"));
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}
		}


		/// <summary>
		/// Uses the grid's current cell rather than e.RowIndex to pick the row, so the table row is
		/// the current grid row minus one.
		/// </summary>
		private void gridAssignments_Click(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
			try
			{
				// Only left double-clicks on data rows act, and only when the control sits on a
				// StartPage form.
				if(e.RowIndex > 0 && e.MouseEventArgs.Button == MouseButtons.Left && this.ParentForm is StartPage)
				{
					//go pass the selected DataRow to the start page
					DataRow dr = dtAssignments.Rows[gridAssignments.CurrentCell.RowIndex-1];
					StartPage parent = (StartPage)this.ParentForm;
					parent.SelectAssignment(dr);
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}
		}

		private void gridDocuments_Click(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
			try
			{
				if(e.RowIndex > 0 && e.MouseEventArgs.Button == MouseButtons.Left && this.ParentForm is StartPage)
				{
					//go pass the selected DataRow to the start page
					DataRow dr = dtDocuments.Rows[gridDocuments.CurrentCell.RowIndex-1];
					// The cast is checked by the "is StartPage" test in the condition above.
					StartPage parent = (StartPage)this.ParentForm;
					// Document_type is stored as an integer and cast to the enum.
					parent.SelectDocument(new DocumentSelectedEventArgs(dr["Document_path"].ToString(), (MRUDocumentType)Convert.ToInt32(dr["Document_type"])));
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}
		}

		#endregion
		#region methods

		/// <summary>
		/// Sets the control's background image from the "GettingStarted" bitmap when the control
		/// loads.
		/// </summary>
		private void StartPageControl_Load(object sender, System.EventArgs e)
		{
			try
			{
				//set the background image of the control
				BackgroundImage = Utils.GetBitmap("GettingStarted");
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}
		}        
		/// <summary>
		/// A binding Format handler that shortens a string value to its last path segment; a value
		/// with no backslash gives Substring(-1), which throws and shows the error dialog.
		/// </summary>
		private void StartPageControl_Format(object sender, System.Windows.Forms.ConvertEventArgs e)
		{   
			try
			{
				if(e.DesiredType == typeof(String))
				{
					string full = e.Value.ToString();
					// Unlike PathFormat, this keeps the leading backslash, so "C:\work\essay.doc"
					// becomes "\essay.doc".
					e.Value = full.Substring(full.LastIndexOf(@"\"));
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);						
			}

		}   
		#endregion
	}
}
