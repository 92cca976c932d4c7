/*
 * A user control that lists file and folder resources from a DataTable in a Syncfusion data-bound
 * grid, showing only the rows whose key column matches the value passed to SetFilter. Paths enter
 * through drag and drop onto the panel, the browse and folder dialogs, or the new-document
 * commands, and all of them go through AddFilesToList. That method skips paths already in the
 * sorted view and stamps each new row with the current filter column and value. Double-clicking a
 * row opens it according to its extension, and the delete button removes the selected rows.
 * SetFilter must run before anything is added, because AddFilesToList throws while the filter
 * column is unset.
 */
#region Using directives

using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using BelreLix;

using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools.XPMenus;

#endregion

namespace EVRIREN
{
    /// <summary>
    /// Lays out the toolbar along the top, the drop panel holding the grid in the middle, and the
    /// delete button and selection label along the bottom.
    /// </summary>
    public class ResourceManagerGrid : System.Windows.Forms.UserControl
    {
        private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridResources;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcFilename;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDescription;
        /// <summary>
        /// View the grid is bound to, filtered by SetFilter. Grid row N maps to entry N-1 of this
        /// view, so any code that reads rows by grid index depends on the view's current filter and
        /// order.
        /// </summary>
        private System.Data.DataView resourcesDataView_ = new System.Data.DataView();
        /// <summary>
        /// Stays null until SetFilter runs, and AddFilesToList refuses to add rows while it is
        /// null.
        /// </summary>
        private string filterColumn_;
        /// <summary>
        /// Written into every new row and passed as the assignment key to documents opened or
        /// created from this control.
        /// </summary>
        private int filterValue_;
        private System.Windows.Forms.Panel pnlAssociatedFiles;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcIcon;
        private System.Windows.Forms.ImageList images;
        private Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar xpToolBar1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem parentBarItem1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem cmdBrowse;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem cmdNewDocument;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem cmdNewOutline;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem cmdNewOutlineFromTemplate;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.CheckBox cbShowFullFilename;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem cmdAddFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Button btnDeleteResources;
        private System.Windows.Forms.Label lblFilenameSelected;
        /// <summary>
        /// True until the first Paint, which clears it and asks for one extra repaint.
        /// </summary>
        private bool isInitialPaint_ = true;

        #region Properties

        /// <summary>
        /// The setter only rebuilds when given a different table. It then creates two views: the
        /// filtered grid view, and an unfiltered view sorted by filename used for duplicate checks.
        /// The new grid view starts with no RowFilter, so a filter set earlier is not carried over
        /// and SetFilter has to be called again after assigning.
        /// </summary>
        public System.Data.DataTable DataSource
        {
            get {return resourcesDataView_.Table;}
            set
            {
                if (!Object.ReferenceEquals(DataSource, value) && 
                    resourcesDataView_.Table != value)
                {
                    // Creating a new view rather than changing the old one's Table leaves the old
                    // view untouched. The grid is rebound to the new view two lines below.
                    resourcesDataView_ = new System.Data.DataView(value);
                    // This view is unfiltered, so a path counts as a duplicate even if it belongs
                    // to another key. For example, C:\a.rtf added under key 5 is refused under key
                    // 7.
                    dvSortedFilenames = new System.Data.DataView(value);
                    dvSortedFilenames.Sort = "FileName";
                    gridResources.DataSource = resourcesDataView_;

                    System.Data.DataTable dt = value;
                    // Every later row change or deletion in this table reaches dt_RowChanged or
                    // dt_RowDeleted.
                    dt.RowChanged += new DataRowChangeEventHandler(dt_RowChanged);
                    dt.RowDeleted +=new DataRowChangeEventHandler(dt_RowDeleted);
                }
            }
        }

        /// <summary>
        /// Does the same work as DataSource on the same fields, so whichever setter runs last
        /// decides the bound table. Assigning the table that is already bound through either setter
        /// does nothing.
        /// </summary>
        public System.Data.DataTable DataSourceTbl
        {
            get { return resourcesDataView_.Table; }
            set
            {
                if (!Object.ReferenceEquals(DataSourceTbl, value) &&
                    resourcesDataView_.Table != value)
                {
                    resourcesDataView_ = new System.Data.DataView(value);
                    dvSortedFilenames = new System.Data.DataView(value);
                    dvSortedFilenames.Sort = "Filename";
                    gridResources.DataSource = resourcesDataView_;

                    System.Data.DataTable dt = value;
                    dt.RowChanged += new DataRowChangeEventHandler(dt_RowChanged);
                    dt.RowDeleted += new DataRowChangeEventHandler(dt_RowDeleted);
                }
            }
        }

        /// <summary>
        /// Gives callers the grid's current cell without exposing the grid itself.
        /// </summary>
        public GridCurrentCell CurrentCell
        {
            get {return gridResources.CurrentCell;}
        }

        public GridModelDataBinder Binder
        {
            get {return gridResources.Binder;}
        }

        public event EventHandler DataChanged;

        /// <summary>
        /// Notifies subscribers. An exception thrown by a subscriber is shown in the error report
        /// dialog instead of reaching the caller.
        /// </summary>
        public void RaiseDataChangedEvent()
        {
            try
            {
                if (DataChanged != null)
                    DataChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        protected void RaiseDataChanged(params object[] x)
        {
        }

        /// <summary>
        /// Write-only. True disables the toolbar, hides the delete button and turns off cell
        /// editing in the grid.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                this.xpToolBar1.Enabled = !value;
                this.btnDeleteResources.Visible = !value;
                this.gridResources.EnableEdit = !value;
            }
        }

        /// <summary>
        /// Red while a file drag is over the panel, light yellow otherwise. The designer's starting
        /// color is Window, so after the first drag the panel stays light yellow instead of
        /// returning to that color.
        /// </summary>
        public bool DropTargetHighlighted
        {
            set
            {
                this.RaiseDataChanged("d", "4", "3");
                if (value)
                    this.pnlAssociatedFiles.BackColor = System.Drawing.Color.Red;
                else
                    this.pnlAssociatedFiles.BackColor = System.Drawing.Color.LightYellow;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets the given xptoolbar's backgroudimage to null
        /// </summary>
        public void HideBackgroundImageOnToolbar()
        {
            // Clears the toolbar's background image. Any failure is reported through the error
            // dialog.
            try
            {
                this.xpToolBar1.BackgroundImage = null;
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        #endregion Methods

        #region Constructors

        /// <summary>
        /// InitializeComponent has to run first because it creates gridResources, which the handler
        /// and cell-model registrations below use.
        /// </summary>
        public ResourceManagerGrid()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

			// Add event handler for formatting the text of the filename cells.
			gridResources.Model.QueryCellFormattedText += new GridCellTextEventHandler(Model_QueryCellFormattedText);

			// Add the ellipsis cell model that puts "..." at the end of truncated strings.
			this.gridResources.Model.CellModels.Add("EllipsisText", new CalvaZo.EllipsisCellModel(this.gridResources.Model));

			// Add event handler for change in selection.
			gridResources.Model.SelectionChanged += new GridSelectionChangedEventHandler(Model_SelectionChanged);

			// Turns on double buffering for the control's own painting.
			this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
        }
		#endregion Constructors

        #region Drag Drop Methods

        /// <summary>
        /// Only FileDrop data is accepted, with the Link effect. For any other data the effect
        /// stays None, so the drop is refused and the panel is not highlighted.
        /// </summary>
        private void pnlAssociatedFiles_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Link;
                    this.DropTargetHighlighted = true;
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }

        /// <summary>
        /// Restores the panel color when a drag leaves without dropping.
        /// </summary>
        private void pnlAssociatedFiles_DragLeave(object sender, System.EventArgs e)
        {
            try
            {
                this.DropTargetHighlighted = false;
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// The highlight is cleared before the paths are added, so the color resets even if adding
        /// fails.
        /// </summary>
        private void pnlAssociatedFiles_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                this.DropTargetHighlighted = false;
                DragComplete(e);
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Public entry point that takes a drag event's arguments. It reads the FileDrop data as an
        /// array of full paths and adds all of them; any other data format is ignored.
        /// </summary>
        public void DragComplete(System.Windows.Forms.DragEventArgs args)
        {
            try
            {
                if (args.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] filenames = (string[]) args.Data.GetData(DataFormats.FileDrop);
                    AddFilesToList(filenames);
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        #endregion Drag Drop Methods

        //Adds a new file into the resource list
        private void AddFilesToList(string[] filenames)
        {
            // Has no catch, so exceptions reach the caller's handler. Rows committed before the
            // failure stay in the table. Binding is suspended so the grid does not refresh for
            // each new row, and the finally block resumes it even when an exception is thrown.
            try
            {
                bool filesAlreadyInListFlag = false;
                this.gridResources.Binder.SuspendBinding();
                foreach (string fullname in filenames)
                {
                    string filename = new System.IO.FileInfo(fullname).Name;

                    // Find searches the sort key, which is the full path, so only an exact path
                    // match counts as a duplicate.
                    if (dvSortedFilenames.Find(fullname) != -1)
                    {
                        filesAlreadyInListFlag = true;
                    }
                    else
                    {
                        // Adds through the CurrencyManager of the grid's view so the new row goes
                        // through the same binding the grid uses. AddNew starts an edit on a new
                        // row view, and EndCurrentEdit commits it to the table.
                        CurrencyManager manager = (CurrencyManager) BindingContext[resourcesDataView_];
                        manager.AddNew();
                        DataRow dataRow = ((DataRowView) manager.Current).Row;

                        dataRow["Filename"] = fullname;
                        // Without a filter column the row could not be tied to a key, so the
                        // method throws instead of committing it.
                        if (filterColumn_ != null)
                            dataRow[filterColumn_] = filterValue_;
                        else
                            throw (new Exception("Filter unset"));

                        manager.EndCurrentEdit();
                    }
                }

                // The wording depends on how many paths were passed, not how many were duplicates.
                // For example, dropping three files of which one is already listed shows the
                // plural message.
                if (filesAlreadyInListFlag)
                {
                    if (filenames.Length > 1)
                        MessageBox.Show("One or more files added were already present in the list!", "Duplicate files");
                    else
                        MessageBox.Show("The file you added was already present in the list!", "File already in list");
                }
            }
            finally
            {
                this.gridResources.Binder.ResumeBinding();
            }
        }

        //Adds a new file into the resource list
        private void AddFileToList(string filename)
        {
            // Wraps one path in an array and reports any error here. The caller therefore cannot
            // tell whether the add succeeded, and the new-document handlers go on to create their
            // file either way.
            try
            {
                AddFilesToList(new string[]{filename});
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Detaches the handlers wired in InitializeComponent and in the constructor, then disposes
        /// the components container. Removing a handler with a new delegate works because delegates
        /// compare equal when they share the same target and method.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (this.gridResources != null)
                {
                    this.gridResources.Model.QueryCellFormattedText -= new GridCellTextEventHandler(Model_QueryCellFormattedText);
                    this.gridResources.Model.SelectionChanged -= new GridSelectionChangedEventHandler(Model_SelectionChanged);
                    this.gridResources.CellDoubleClick -= new GridCellClickEventHandler(OnGridResourcesCellDoubleClick);
                    this.gridResources.CurrentCellKeyDown -= new KeyEventHandler(gridResources_CurrentCellKeyDown);
                    this.gridResources.CellDrawn -= new GridDrawCellEventHandler(gridResources_CellDrawn);
                    this.gridResources.CurrentCellActivating -= new GridCurrentCellActivatingEventHandler(gridResources_CurrentCellActivating);
                }
                if (this.pnlAssociatedFiles != null)
                {
                    this.pnlAssociatedFiles.DragEnter -= new DragEventHandler(pnlAssociatedFiles_DragEnter);
                    this.pnlAssociatedFiles.DragLeave -= new EventHandler(pnlAssociatedFiles_DragLeave);
                    this.pnlAssociatedFiles.DragDrop -= new DragEventHandler(pnlAssociatedFiles_DragDrop);
                }
                if (this.cbShowFullFilename != null)
                {
                    this.cbShowFullFilename.CheckedChanged -= new EventHandler(cbShowFullFilename_CheckedChanged);
                }
                if (this.cmdBrowse != null)
                {
                    this.cmdBrowse.Click -= new EventHandler(cmdBrowse_Click);
                }
                if (this.cmdAddFolder != null)
                {
                    this.cmdAddFolder.Click -= new EventHandler(cmdAddFolder_Click);
                }
                if (this.cmdNewDocument != null)
                {
                    this.cmdNewDocument.Click -= new System.EventHandler(this.cmdNewDocument_Click);
                }
                if (this.cmdNewOutline != null)
                {
                    this.cmdNewOutline.Click -= new System.EventHandler(this.cmdNewOutline_Click);
                }
                if (this.cmdNewOutlineFromTemplate != null)
                {
                    this.cmdNewOutlineFromTemplate.Click -= new System.EventHandler(this.OnCmdNewOutlineFromTemplateClick);
                }
                if (this.btnDeleteResources != null)
                {
                    this.btnDeleteResources.Click -= new EventHandler(btnDeleteResources_Click);
                }
                if (this != null)
                {
                    this.Load -= new System.EventHandler(this.ResourceManagerGrid_Load);
                    this.Paint -= new System.Windows.Forms.PaintEventHandler(this.ResourceManagerGrid_Paint);
                }
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Designer

        /// <summary>
        /// Owns the ImageList, so disposing it also disposes the images.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Unfiltered and sorted by filename, and used only by the duplicate lookup in
        /// AddFilesToList.
        /// </summary>
        private System.Data.DataView dvSortedFilenames;

        /// <summary>
        /// Designer setup. The grid has adding and removing disabled, so rows change only through
        /// this control's code. Selection is multi-extended, and sorting is off so grid rows keep
        /// the view's order, which the row-index arithmetic elsewhere relies on. Columns are icon,
        /// filename and description. The filename column's Description tag "Filename" is what
        /// Model_QueryCellFormattedText checks for.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResourceManagerGrid));
            this.gridResources = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
            this.gbcIcon = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcFilename = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcDescription = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.pnlAssociatedFiles = new System.Windows.Forms.Panel();
            this.cbShowFullFilename = new System.Windows.Forms.CheckBox();
            this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
            this.parentBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.cmdBrowse = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.cmdAddFolder = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.cmdNewDocument = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.cmdNewOutline = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.cmdNewOutlineFromTemplate = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.images = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.btnDeleteResources = new System.Windows.Forms.Button();
            this.lblFilenameSelected = new System.Windows.Forms.Label();
            this.dvSortedFilenames = new System.Data.DataView();
            ((System.ComponentModel.ISupportInitialize)(this.gridResources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourcesDataView_)).BeginInit();
            this.pnlAssociatedFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvSortedFilenames)).BeginInit();
            this.SuspendLayout();
            // 
            // gridResources
            // 
            this.gridResources.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.gridResources.AllowDragSelectedCols = true;
            this.gridResources.MinResizeColSize = 10;
            this.gridResources.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridResources.DataSource = resourcesDataView_;
            this.gridResources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridResources.EnableAddNew = false;
            this.gridResources.EnableRemove = false;
            this.gridResources.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
                                                                                                                 this.gbcIcon,
                                                                                                                 this.gbcFilename,
                                                                                                                 this.gbcDescription});
            this.gridResources.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridResources.Location = new System.Drawing.Point(0, 0);
            this.gridResources.Name = "gridResources";
            this.gridResources.OptimizeInsertRemoveCells = true;
            this.gridResources.Properties.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.gridResources.Properties.RowHeaders = false;
            this.gridResources.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
            this.gridResources.Size = new System.Drawing.Size(594, 400);
            this.gridResources.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.None;
            this.gridResources.TabIndex = 0;
            this.gridResources.Text = "gridDataBoundGrid1";
            this.gridResources.ThemesEnabled = true;
            this.gridResources.UseListChangedEvent = true;
            this.gridResources.CellDoubleClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.OnGridResourcesCellDoubleClick);
            this.gridResources.CurrentCellKeyDown += new System.Windows.Forms.KeyEventHandler(this.gridResources_CurrentCellKeyDown);
            this.gridResources.CellDrawn += new Syncfusion.Windows.Forms.Grid.GridDrawCellEventHandler(this.gridResources_CellDrawn);
            this.gridResources.CurrentCellActivating += new Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventHandler(this.gridResources_CurrentCellActivating);
            // 
            // gbcIcon
            // 
            this.gbcIcon.StyleInfo.Description = "FileIcon";
            // 
            // gbcFilename
            // 
            this.gbcFilename.HeaderText = "Filename";
            this.gbcFilename.MappingName = "Filename";
            this.gbcFilename.StyleInfo.CellType = "Static";
            this.gbcFilename.StyleInfo.Description = "Filename";
            // 
            // gbcDescription
            // 
            this.gbcDescription.HeaderText = "Description";
            this.gbcDescription.MappingName = "Description";
            // 
            // pnlAssociatedFiles
            // 
            this.pnlAssociatedFiles.AllowDrop = true;
            this.pnlAssociatedFiles.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right);
            this.pnlAssociatedFiles.BackColor = System.Drawing.SystemColors.Window;
            this.pnlAssociatedFiles.Controls.Add(this.cbShowFullFilename);
            this.pnlAssociatedFiles.Controls.Add(this.gridResources);
            this.pnlAssociatedFiles.Location = new System.Drawing.Point(0, 28);
            this.pnlAssociatedFiles.Name = "pnlAssociatedFiles";
            this.pnlAssociatedFiles.Size = new System.Drawing.Size(594, 400);
            this.pnlAssociatedFiles.TabIndex = 1;
            this.pnlAssociatedFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlAssociatedFiles_DragDrop);
            this.pnlAssociatedFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.pnlAssociatedFiles_DragEnter);
            this.pnlAssociatedFiles.DragLeave += new System.EventHandler(this.pnlAssociatedFiles_DragLeave);
            // 
            // cbShowFullFilename
            // 
            this.cbShowFullFilename.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.cbShowFullFilename.BackColor = System.Drawing.Color.Transparent;
            this.cbShowFullFilename.Location = new System.Drawing.Point(16, 335);
            this.cbShowFullFilename.Name = "cbShowFullFilename";
            this.cbShowFullFilename.Size = new System.Drawing.Size(235, 16);
            this.cbShowFullFilename.TabIndex = 25;
            this.cbShowFullFilename.Text = "Show full filename (currently not visible)";
            this.cbShowFullFilename.Visible = false;
            this.cbShowFullFilename.CheckedChanged += new System.EventHandler(this.cbShowFullFilename_CheckedChanged);
            // 
            // xpToolBar1
            // 
            this.xpToolBar1.BackgroundImage = null;
            this.xpToolBar1.Bar = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(null, "", Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomizing | 
        Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.MultiLine | 
        Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.UseWholeRow, null, null);
            this.xpToolBar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                    this.parentBarItem1});
            this.xpToolBar1.Location = new System.Drawing.Point(0, 0);
            this.xpToolBar1.Name = "xpToolBar1";
            this.xpToolBar1.Size = new System.Drawing.Size(100, 31);
            this.xpToolBar1.TabIndex = 23;
            this.xpToolBar1.Text = "xpToolBar1";
            this.xpToolBar1.ThemesEnabled = true;
            // 
            // parentBarItem1
            // 
            this.parentBarItem1.CategoryIndex = -1;
            this.parentBarItem1.ID = "New Resource";
            this.parentBarItem1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
                                                                                                        this.cmdBrowse,
                                                                                                        this.cmdAddFolder,
                                                                                                        this.cmdNewDocument,
                                                                                                        this.cmdNewOutline,
                                                                                                        this.cmdNewOutlineFromTemplate});
            this.parentBarItem1.SeparatorIndices.AddRange(new int[] {2});
            this.parentBarItem1.Text = "Add Document";
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.CategoryIndex = -1;
            this.cmdBrowse.ID = "Browse...";
            this.cmdBrowse.Text = "Browse for a document...";
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // cmdAddFolder
            // 
            this.cmdAddFolder.CategoryIndex = -1;
            this.cmdAddFolder.ID = "Add Folder";
            this.cmdAddFolder.Text = "Browse for a folder...";
            this.cmdAddFolder.Click += new System.EventHandler(this.cmdAddFolder_Click);
            // 
            // cmdNewDocument
            // 
            this.cmdNewDocument.CategoryIndex = -1;
            this.cmdNewDocument.ID = "New Word Processor Document";
            this.cmdNewDocument.Text = "New Word Processor Document";
            this.cmdNewDocument.Click += new System.EventHandler(this.cmdNewDocument_Click);
            // 
            // cmdNewOutline
            // 
            this.cmdNewOutline.CategoryIndex = -1;
            this.cmdNewOutline.ID = "New Outline...";
            this.cmdNewOutline.Text = "New Blank Outline";
            this.cmdNewOutline.Click += new System.EventHandler(this.cmdNewOutline_Click);
            // 
            // cmdNewOutlineFromTemplate
            // 
            this.cmdNewOutlineFromTemplate.CategoryIndex = -1;
            this.cmdNewOutlineFromTemplate.ID = "New Outline From Template...";
            this.cmdNewOutlineFromTemplate.Text = "New Outline From Template...";
            this.cmdNewOutlineFromTemplate.Click += new System.EventHandler(this.OnCmdNewOutlineFromTemplateClick);
            // 
            // images
            // 
            this.images.ImageSize = new System.Drawing.Size(16, 16);
            this.images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images.ImageStream")));
            this.images.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "Select a folder to add as a document...";
            // 
            // btnDeleteResources
            // 
            this.btnDeleteResources.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.btnDeleteResources.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDeleteResources.Location = new System.Drawing.Point(0, 432);
            this.btnDeleteResources.Name = "btnDeleteResources";
            this.btnDeleteResources.Size = new System.Drawing.Size(200, 23);
            this.btnDeleteResources.TabIndex = 26;
            this.btnDeleteResources.Text = "Remove selected document(s) from list";
            this.btnDeleteResources.Click += new System.EventHandler(this.btnDeleteResources_Click);
            // 
            // lblFilenameSelected
            // 
            this.lblFilenameSelected.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.lblFilenameSelected.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblFilenameSelected.Location = new System.Drawing.Point(206, 437);
            this.lblFilenameSelected.Name = "lblFilenameSelected";
            this.lblFilenameSelected.Size = new System.Drawing.Size(372, 17);
            this.lblFilenameSelected.TabIndex = 27;
            this.lblFilenameSelected.Text = "No file selected...";
            // 
            // ResourceManagerGrid
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btnDeleteResources);
            this.Controls.Add(this.lblFilenameSelected);
            this.Controls.Add(this.pnlAssociatedFiles);
            this.Controls.Add(this.xpToolBar1);
            this.Name = "ResourceManagerGrid";
            this.Size = new System.Drawing.Size(594, 455);
            this.Load += new System.EventHandler(this.ResourceManagerGrid_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ResourceManagerGrid_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.gridResources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resourcesDataView_)).EndInit();
            this.pnlAssociatedFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dvSortedFilenames)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Designer
        /// <summary>
        /// An existing path ending in .rtf or .txt, in any case (so notes.TXT counts), opens in the
        /// word processor with filterValue_ as its assignment key. Any other existing file, and any
        /// directory, is started through Process with the path as its file name. A missing path
        /// shows a message. Only Win32Exception is caught here; any other exception goes to the
        /// caller.
        /// </summary>
        public void OpenFile(string filename)
        {
            try
            {
                if(System.IO.File.Exists(filename))
                {
                    if (filename.EndsWith(".rtf", StringComparison.OrdinalIgnoreCase) || filename.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                    {
                        WordProcDoc wordDoc = new WordProcDoc(filename);
                        wordDoc.CurrentAssignmentKey = filterValue_;
                        wordDoc.DocumentFileName = filename;
                        wordDoc.MaximizeBox = true;
                        wordDoc.WindowState = System.Windows.Forms.FormWindowState.Normal;
                        wordDoc.Show();
                        wordDoc.BringToFront();
                    }
                    else
                    {
                        System.Diagnostics.Process process = new System.Diagnostics.Process();
                        process.StartInfo.FileName = filename;
                        process.Start();
                    }
                }
                else if(System.IO.Directory.Exists(filename))
                {
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    process.StartInfo.FileName = filename;
                    process.Start();
                }
                else
                {
                    MessageBox.Show("Could not find the file:\n\n" + filename, "Could not open file");
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {    // If the application that is registered to open this file is not installed,
                 // we will get a System.Win32Exception.
                MessageBox.Show("Could not find the file:\n\n" + filename, "Could not open file");
            }
        }

        #region Grid Events
        /// <summary>
        /// Runs after the grid paints each cell and draws the file's system icon over icon-column
        /// cells. GridBoundColumns is indexed by ColIndex-1, and row 0 is the header, so data row N
        /// reads view entry N-1.
        /// </summary>
        private void gridResources_CellDrawn(object sender, Syncfusion.Windows.Forms.Grid.GridDrawCellEventArgs e)
        {
            try
            {
                // Just check first column is the File Icon Column.
                if (gridResources.GridBoundColumns[e.ColIndex - 1] == this.gbcIcon &&
                    e.RowIndex > 0)
                {
                    DataRow dr = ((DataView)this.gridResources.DataSource)[e.RowIndex - 1].Row;
                    Image img = CalvaZo.ExtractSystemIcon.GetIcon(dr["FileName"].ToString(), true);
                    if(img != null)
                    {
						// Centers the icon horizontally and places it a quarter of the spare
						// height down. For example, a 16x16 icon in a 50x20 cell is drawn 17
						// pixels across and 1 pixel down.
						e.Graphics.DrawImage(img, e.Bounds.X + (e.Bounds.Width - img.Width)/2, e.Bounds.Y + (e.Bounds.Height - img.Height)/4);
                    }
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        #endregion Grid Events

        #region Toolbar Event Handlers

        /// <summary>
        /// FileNames holds every chosen path. With a single pick it has one element, so the same
        /// method serves both cases.
        /// </summary>
        private void cmdBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    AddFilesToList(openFileDialog.FileNames);
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
       
        /// <summary>
        /// The description is reset each time before the dialog opens. An empty selected path is
        /// skipped, and a folder path is stored like a file and later opened through the directory
        /// branch of OpenFile.
        /// </summary>
        private void cmdAddFolder_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.folderBrowserDialog.Description = "Select folder to add as a document...";
                if (folderBrowserDialog.ShowDialog() == DialogResult.OK && (string)folderBrowserDialog.SelectedPath != "")
                {
                    AddFileToList(folderBrowserDialog.SelectedPath);
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// The path is listed first. A word processor document is then created for it, marked as
        /// created from an assignment, and saved so the file exists on disk before the window is
        /// shown. The .rtf filter means a later double-click opens the file through OpenFile's word
        /// processor branch.
        /// </summary>
        private void cmdNewDocument_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "Elnedor Document Files|*.rtf";			
                saveFileDialog.Title = "Create new word processor document";
                if( saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    AddFileToList(saveFileDialog.FileName);
					WordProcDoc newWordDoc = new WordProcDoc(saveFileDialog.FileName);
					newWordDoc.CurrentAssignmentKey = filterValue_;
                    newWordDoc.DocumentFileName = saveFileDialog.FileName;
                    newWordDoc.CreatedFromAssignment = true;
                    newWordDoc.FileSave();
                    newWordDoc.MaximizeBox = true;
                    newWordDoc.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    newWordDoc.Show();
                    newWordDoc.BringToFront();
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// The path is added to the list before the outliner opens it and writes it to disk. The
        /// factory result is cast to Form for display, and if the cast fails the error is reported
        /// by the catch.
        /// </summary>
        private void cmdNewOutline_Click(object sender, System.EventArgs e)
        {	
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "Elnedor Outliner Files|*.seo";			
                saveFileDialog.Title = "Create new outliner document";
                if( saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    AddFileToList(saveFileDialog.FileName);

                    CalvaZo.IOutlinerForm outliner = CalvaZo.OutlinerFormFactory.Create();

					outliner.CurrentAssignmentKey = filterValue_;
					outliner.OpenOutline(saveFileDialog.FileName);
                    outliner.SaveOutlineToFile(saveFileDialog.FileName);

					System.Windows.Forms.Form outlinerForm = (System.Windows.Forms.Form) outliner;
					outlinerForm.MaximizeBox = true;
                    outlinerForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
					outlinerForm.Show();
					outlinerForm.BringToFront();
				}
			}
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
		}

        /// <summary>
        /// The path is added to the list before the template dialog appears. If that dialog ends
        /// with anything other than OK or Yes, the list entry stays but no outline file is written.
        /// </summary>
        private void OnCmdNewOutlineFromTemplateClick(object sender, System.EventArgs e)
        {	
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "Elnedor Outliner Files|*.seo";			
                saveFileDialog.Title = "Create new outliner document";
                if( saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    AddFileToList(saveFileDialog.FileName);

                    // Get Template type.
                    CalvaZo.NewDocumentForm newDocumentForm;
                    newDocumentForm = new CalvaZo.NewDocumentForm();
                    newDocumentForm.Owner = this.FindForm();
                    newDocumentForm.StartPosition = FormStartPosition.CenterParent;
                    newDocumentForm.DocumentType = CalvaZo.TemplateType.Outliner;
                    DialogResult result = newDocumentForm.ShowDialog();

                    if( result == DialogResult.OK || result == DialogResult.Yes )
                    {
                        CalvaZo.IOutlinerForm outliner = CalvaZo.OutlinerFormFactory.Create();
               
                        // With no template chosen, the outliner goes straight to opening and
                        // saving the chosen path.
                        if (newDocumentForm.ChosenTemplateName != null)
                        {
                            outliner.NewOutlineFromTemplate(newDocumentForm.ChosenTemplateName);                      
                        }

                        outliner.CurrentAssignmentKey = filterValue_;
                        outliner.OpenOutline(saveFileDialog.FileName);
                        outliner.SaveOutlineToFile(saveFileDialog.FileName);

                        System.Windows.Forms.Form outlinerForm = (System.Windows.Forms.Form) outliner;
                        outlinerForm.MaximizeBox = true;
                        outlinerForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
                        outlinerForm.Show();
                        outlinerForm.BringToFront();
                    }
				}
			}
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
		}
        #endregion Toolbar Event Handlers

        #region Methods

        /// <summary>
        /// Walks every selected row range and maps each grid row to view entry row-1. For example,
        /// selecting grid rows 2 to 4 returns the rows behind view entries 1 to 3. A new array is
        /// built on every read.
        /// </summary>
        public System.Data.DataRow[] SelectedResources
        {
            get 
            {
                GridRangeInfoList selectedRowsRanges = gridResources.Selections.GetSelectedRows(true, false);
                System.Collections.ArrayList selectedRows = new System.Collections.ArrayList();    
                foreach(GridRangeInfo range in selectedRowsRanges)
                {
                    for(int selectedRowIndex = range.Top; selectedRowIndex <= range.Bottom; selectedRowIndex++)
                    {
                        System.Data.DataView dvResources = this.resourcesDataView_;
                        System.Data.DataRowView rowView = dvResources[selectedRowIndex-1];
                        selectedRows.Add(rowView.Row);
                    }
                }
                return (DataRow[])selectedRows.ToArray(typeof(DataRow));
            }
        }
        #endregion

        #region Grid Events
        //Shows the short or the full name of the file in the filename cells
        private void Model_QueryCellFormattedText(object sender, GridCellTextEventArgs e)
        {
			// Only cells tagged "Filename" with a non-null value are reformatted. For example,
			// C:\docs\plan.rtf shows as plan.rtf unless the full-name box is checked.
			if(e.Style.Description == "Filename" && e.Value != DBNull.Value)
			{				
                string fullFilename = (string)e.Value;

                try
                {
                    // An empty string, or a path FileInfo rejects (the catch), leaves Handled
                    // false, so the grid shows its default text.
                    if (fullFilename != "")
                    {
                        string shortFilename = new System.IO.FileInfo(fullFilename).Name;
                        e.Text = (cbShowFullFilename.Checked ? fullFilename : shortFilename);

                        e.Handled = true;
                    }
				}
                catch(Exception) {e.Handled = false;}
			}
        }

        /// <summary>
        /// Row 0 is the header and is ignored. The row is read from the filtered view at
        /// RowIndex-1.
        /// </summary>
        private void OnGridResourcesCellDoubleClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
        {
            try
            {
                if (e.RowIndex > 0)
                {
                    DataView dvResources = this.resourcesDataView_;
                    DataRowView rowView = dvResources[e.RowIndex - 1];
                    DataRow dr = rowView.Row;

                    // The action depends on the extension: .ses opens the spreadsheet form, .seo
                    // opens the outliner, and anything else goes through OpenFile. Case is
                    // ignored, so ".SES" opens the spreadsheet too.
                    if(dr["Filename"].ToString().EndsWith(".ses", StringComparison.OrdinalIgnoreCase))
                    {
                        // The row's path goes straight to the spreadsheet form's constructor,
                        // without an existence check.
                        ZentaLor.SpreadSheetForm ssForm	= new ZentaLor.SpreadSheetForm(dr["Filename"].ToString());
                        System.Windows.Forms.Form spreadSheetForm	= (System.Windows.Forms.Form) ssForm;
                        spreadSheetForm.MaximizeBox = true;
                        spreadSheetForm.WindowState     = FormWindowState.Normal;
                        spreadSheetForm.StartPosition   = FormStartPosition.CenterScreen;
                        spreadSheetForm.Show();
                        spreadSheetForm.BringToFront();
                    }
                    else if (!dr["Filename"].ToString().EndsWith(".seo", StringComparison.OrdinalIgnoreCase))
                    {
                        OpenFile(dr["Filename"].ToString());
                    }
                    else
                    {
                        // Outlines must exist on disk. The assignment key comes from the row's
                        // Assign_key column rather than from filterValue_.
                        if(System.IO.File.Exists(dr["Filename"].ToString()))
                        {
                            CalvaZo.IOutlinerForm outliner = CalvaZo.OutlinerFormFactory.Create();

                            outliner.CurrentAssignmentKey = Convert.ToInt32(dr["Assign_key"]);
                            outliner.OpenOutline(dr["Filename"].ToString());
                            // Saves the outline back to its path right after opening it.
                            outliner.SaveOutlineToFile(dr["Filename"].ToString());

                            System.Windows.Forms.Form outlinerForm = (System.Windows.Forms.Form) outliner;
                            outlinerForm.MaximizeBox = true;
                            outlinerForm.WindowState = System.Windows.Forms.FormWindowState.Normal;
                            outlinerForm.Show();
                            outlinerForm.BringToFront();
                        }
                        else
                        {
                            MessageBox.Show("Could not find the file:\n\n" + dr["Filename"].ToString(), "Could not open file");
                        }
					}
                }
            }
            catch(Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        #endregion Grid Events

        #region Redo Undo

        /// <summary>
        /// When the icon or filename column is about to become current, the current cell is moved
        /// to column 0, so those cells are never edited. For example, clicking a filename in row 3
        /// leaves column 0 of row 3 as the current cell.
        /// </summary>
        private void gridResources_CurrentCellActivating(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventArgs e)
        {
            try
            {
                if (e.ColIndex != 0)
                {
                    if(this.gridResources.GridBoundColumns[e.ColIndex - 1] == this.gbcIcon)
                    {
                        e.ColIndex = 0;
						return;
                    }
                    if(this.gridResources.GridBoundColumns[e.ColIndex - 1] == this.gbcFilename)
                    {
                        e.ColIndex = 0;
						return;
					}
				}
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        #endregion Undo Redo

        /// <summary>
        /// Repainting re-queries the formatted text, which switches the filename cells between
        /// short and full names.
        /// </summary>
        private void cbShowFullFilename_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.gridResources.Refresh();
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Enables the delete button only when at least one row is selected, and sets the label to
        /// "No file selected..." for zero rows, the row's path for one, and "Multiple files
        /// selected..." for two or more. SelectedResources is rebuilt on each read here.
        /// </summary>
        private void Model_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                btnDeleteResources.Enabled = SelectedResources.Length > 0;

                int selectedResourcesCount = SelectedResources.Length;
                switch (selectedResourcesCount)
                {
                    case 0:
                        this.lblFilenameSelected.Text = "No file selected...";
                        break;
                    case 1:
                        this.lblFilenameSelected.Text = SelectedResources[0]["Filename"].ToString();
                        break;
                    default:
                        this.lblFilenameSelected.Text = "Multiple files selected...";
                        break;
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }


        /// <summary>
        /// Builds the RowFilter by plain concatenation; for example, column Assign_key with value
        /// 12 gives "Assign_key = 12". If the expression is rejected, the catch reports it and the
        /// stored column and value keep their earlier values.
        /// </summary>
        public void SetFilter(string filterColumn, int filterColumnValue)
        {
            try
            {
                resourcesDataView_.RowFilter = filterColumn + " = " + filterColumnValue;
                filterColumn_ = filterColumn;
                filterValue_ = filterColumnValue;
                // The filter changes which rows sit behind each grid index, so the old selection
                // is cleared. The selection handler is then called directly (it ignores its
                // arguments) to reset the button and label.
                gridResources.Selections.Clear();
                Model_SelectionChanged(null, null);
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

		/// <summary>
		/// Fixes the column widths at 50 for the icon column and 275 for the filename column, and
		/// gives the description column the remaining width minus 32. For example, a 594-pixel
		/// client width gives 594-32-275 = 287. ResetVolatileData makes the grid drop cached layout
		/// data so the new widths apply.
		/// </summary>
		private void ResourceManagerGrid_Load(object sender, System.EventArgs e)
		{     
            this.gridResources.AllowResizeToFit = false;
            this.gridResources.Model.ColWidths[1] = 50;
            this.gridResources.Model.ColWidths[2] = 275;
            this.gridResources.Model.ColWidths[3] = this.gridResources.ClientRectangle.Width - 32 - 275;
            this.gridResources.Model.ResetVolatileData();
        }

        /// <summary>
        /// Asks for confirmation, then disables the button for the duration; it stays disabled
        /// until a later selection change. Exceptions are not caught here, and the finally block
        /// only clears the selection.
        /// </summary>
        private void btnDeleteResources_Click(object sender, System.EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete the selected document(s)", "Confirm deletion",
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.btnDeleteResources.Enabled = false;
                try
                {
                    // SelectedResources is read once before the loop, so removing rows does not
                    // disturb the rows still to be processed.
                    foreach (DataRow dr in this.SelectedResources)
                    {
                        // Only rows that have a stored key are deleted through the data layer.
                        // Rows without one are just removed from the table.
                        if (dr["Assign_resource_key"] != DBNull.Value)
                        {
                            AlroNor.DataAccess.DeleteResource(Convert.ToInt32(dr["Assign_resource_key"]));
                        }
                        resourcesDataView_.Table.Rows.Remove(dr);
                    }
                }
                finally
                {
                    this.gridResources.Model.Selections.Clear();
                }
            }
        }

        /// <summary>
        /// Escape clears the selection and sets the button and label straight to the no-selection
        /// state.
        /// </summary>
        private void gridResources_CurrentCellKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Escape:
                        this.gridResources.Model.Selections.Clear();
                        this.btnDeleteResources.Enabled = false;
                        this.lblFilenameSelected.Text = "No file selected...";
                        break;
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Only the first paint asks for one more repaint; every later paint does nothing here.
        /// </summary>
        private void ResourceManagerGrid_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                if (isInitialPaint_)
                {
                    this.isInitialPaint_ = false;
                    this.Invalidate();
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void panel3_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Runs for every committed change to a row of the bound table, including the rows
        /// AddFilesToList commits.
        /// </summary>
        private void dt_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                RaiseDataChanged();
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs after a row is deleted from the bound table.
        /// </summary>
        private void dt_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                RaiseDataChanged();
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
    }
}
