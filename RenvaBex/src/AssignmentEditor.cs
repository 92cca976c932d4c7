/*
 * Hosts a tabbed editor for one assignment: a details tab with name, due date, type, completion
 * and a document grid, a websites grid, and a sub-tasks grid that is shown only while tasks exist.
 * Setting AssignmentId or calling NewAssignment loads the assignment table and a three-table data
 * set, and BindData then binds every control and grid through shared CurrencyManagers, so grid
 * selection, button states and validation all read the same current rows. Edits raise
 * AssignmentDataChanged. SaveChanges writes the assignment first and then tasks, documents and
 * websites, passing on the new key, while Cancel rejects all pending changes. Drag and drop adds
 * files or URLs, and two popups show facts and references for the bound row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using FenveRix;
using AlroNor.NullableTypes;
using System.Diagnostics;
using CalvaZo;

namespace RenvaBex
{
	/// <summary>
	/// Edits one assignment together with its documents, websites and sub-tasks.
	/// </summary>
    public class AssignmentEditor : System.Windows.Forms.UserControl, RenvaBex.MenuContext.IAssignmentActionConsumer, IOrgCenterTitleProvider
	{
        #region Local Variables
        private System.Windows.Forms.TextBox txtAssignmentName;
		/// <summary>
		/// View over dtAssignments, sorted by Assign_key. The name and description boxes, type
		/// combo, checkbox and date picker all bind to it, so its CurrencyManager holds the
		/// assignment being edited.
		/// </summary>
		private System.Data.DataView currentAssignmentDataView_;
		/// <summary>
		/// View over the tasks table. Its count decides whether the sub-tasks tab is shown, and its
		/// CurrencyManager position is the task that validation, deletion and AddTask act on.
		/// </summary>
		private System.Data.DataView currentAssignmentTaskDataView_;
		/// <summary>
		/// View over the websites table, bound to gridWebsites. Its position enables Delete site
		/// and picks the row that DeleteSelectedUrl removes.
		/// </summary>
		private System.Data.DataView currentAssignmentURLView_;
        private System.Windows.Forms.Label lblDueDate;
        private System.Windows.Forms.Panel pnlAssignmentEditorSections;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout_AssignmentEditorSections;
        private System.Windows.Forms.Panel pnlAssignmentDetails;
        private System.Windows.Forms.Panel pnlSplitter;
        private System.Windows.Forms.Panel pnlAssignmentDesc;
        private System.Windows.Forms.Panel pnlResourceDetails;
        private System.Windows.Forms.Panel pnlAssignmentName;
        private System.Windows.Forms.Label lblAssignmentName;
        private System.Windows.Forms.Label lblAssignmentDesc;
        private System.Windows.Forms.Panel pnlTasks;
        private Syncfusion.Windows.Forms.Tools.ComboBoxAdv cbAssignmentType;
        private System.Windows.Forms.Button btnAddNewTask;
        private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridTasks;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcTaskType;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcTaskName;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDueDate;
        private Syncfusion.Windows.Forms.Tools.TabControlAdv tabs;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv tabAssignmentAndResources;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv tabTasksAndDetails;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv tabWebsites;
        private System.Windows.Forms.TextBox txtAssignmentDescription;
        private System.Windows.Forms.ComboBox cbMainTaskType;
        private System.Windows.Forms.CheckBox chkBxStatus;
        private System.Windows.Forms.Button btnAddSubTasks;
        private Syncfusion.Windows.Forms.Tools.DateTimePickerAdv dtAssignmentDue;
        private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridWebsites;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcURL;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcNote;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcCompleted;
        private System.Windows.Forms.Button btnNewSite;
        private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcGotoSite;
        private System.Windows.Forms.Button btnDeleteSite;
        private System.Windows.Forms.Button btnDeleteSelectedTask;
        private System.Windows.Forms.Panel pnlAddSubtasks;
        /// <summary>
        /// Assignment table, replaced on every load. The code reads its first row as the edited
        /// assignment and sends its pending changes on save.
        /// </summary>
        private System.Data.DataTable dtAssignments;

        private System.Windows.Forms.Panel pnlSaveCancel;
        /// <summary>
        /// Tab that was shown when a drag entered. tabs_DragLeave restores it when the drag leaves
        /// without dropping.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.TabPageAdv selectedTabBeforeDragEnter_;
		/// <summary> 
		/// Required designer variable.
		/// </summary>		
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Class row behind ParentRow. It is kept across loads and is filled from the assignment's
		/// Class_key only while it is still null.
		/// </summary>
		private System.Data.DataRow parentRow;
		/// <summary>
		/// Data set loaded for each assignment. Tables 0, 1 and 2 hold the tasks, documents and
		/// websites, and CancelSave rejects changes on all three at once.
		/// </summary>
		private System.Data.DataSet dsAssign;
		private System.Data.DataTable dtTasks;
		private System.Data.DataTable dtResources;
		private System.Data.DataTable dtUrls;
		private System.Windows.Forms.ImageList imagesFiles;
        internal System.Windows.Forms.Button btnCancelSave;
        private EVRIREN.ResourceManagerGrid resourceManagerGrid;
        internal System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblTypeOfDoc;
        private System.Windows.Forms.Label lblAssignmentResources;
        internal System.Windows.Forms.Button btnViewFacts;
        internal System.Windows.Forms.Button btnViewReferences;
        /// <summary>
        /// Facts popup, created on first use and reused until it is disposed. BindData points it at
        /// the newly bound assignment while it is visible.
        /// </summary>
        private FactsPopupForm factsPopupForm_ = null;
        /// <summary>
        /// References popup, created lazily and retargeted in BindData in the same way as the facts
        /// popup.
        /// </summary>
        private BelreLix.CitationPicker citationPicker_ = null;
        /// <summary>
        /// Set only by DeleteAssignment, so that of all editors listening to the global delete
        /// event, only the one that asked for the delete reloads the class. The handler clears it
        /// again.
        /// </summary>
        private bool isDeletedHere = false;
        private CalvaZo.HSplitter hSplitter;
        /// <summary>
        /// Backs NotValidateTask. While it is true, OnGridTasksRowLeave lets the user leave a task
        /// row that has no summary.
        /// </summary>
        private bool deletingAssignment = false;
        #endregion
        #region Local Variables
        /// <summary>
        /// Key of the bound assignment. -1 marks one that has not been inserted yet, which
        /// SaveChanges, CancelSave, AddTask and the title logic all test.
        /// </summary>
        private int assignmentId = -1;
        #endregion
        #region Constructor
        /// <summary>
        /// Builds the controls, attaches the grid model handlers and fills the type combo. No data
        /// is bound until AssignmentId is set or NewAssignment is called.
        /// </summary>
        public AssignmentEditor()
		{
			InitializeComponent();
            resourceManagerGrid.HideBackgroundImageOnToolbar();
			
			// Must follow InitializeComponent, which creates the grids and the hidden combo whose
			// items feed the task type column.
			InitializeTaskGrid();
			InitializeURLGrid();            
			// The combo shows each type's Name and stores its Id. BindData later binds
			// SelectedValue to the assignment's DocTypeId, so the row holds the id.
			this.cbMainTaskType.DataSource = AlroNor.DataAccess.GetTypesofGroup("DT");
			this.cbMainTaskType.DisplayMember = "Name";
			this.cbMainTaskType.ValueMember = "Id";
		}
        #endregion
        #region Dispose
        /// <summary>
        /// Detaches handlers, then disposes the date picker, the tables, the data set and both
        /// grids before the component container and the base control.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
            // Handlers are detached before the controls and tables are disposed, so no event
            // reaches this control during teardown.
            if (disposing)
            {
                //Events

                if (this.gridTasks != null)
                {
                    // Removing a freshly created delegate works because delegate equality compares
                    // the target object and the method, not the delegate instance.
                    this.gridTasks.Model.QueryColWidth -= new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.TaskGridModel_QueryColWidth);
                    this.gridTasks.Model.ClipboardPaste -= new Syncfusion.Windows.Forms.Grid.GridCutPasteEventHandler(this.Model_ClipboardPaste);
                }

                // The global delete event is a static member. Until this removal it holds a
                // reference to this editor and would keep calling it after disposal.
                AlroNor.GlobalEvents.OrgCenterGlobalEvents.AssignmentDeleted -= new AlroNor.GlobalEvents.AssignmentChangedHandler(OrgCenterGlobalEvents_AssignmentDeleted);
                if (this.gridWebsites != null)
                {
                    this.gridWebsites.Model.QueryColWidth -= new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.GridWebsites_QueryColWidth);
                    this.gridWebsites.Model.QueryCellFormattedText -= new Syncfusion.Windows.Forms.Grid.GridCellTextEventHandler(this.GridWebsites_QueryText);
                }

                if (this.txtAssignmentName != null)
                {
                    this.txtAssignmentName.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.txtAssignmentName_KeyDown);
                }

                if (this.txtAssignmentDescription != null)
                {
                    this.txtAssignmentDescription.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.OnTxtAssignmentDescriptionKeyDown);
                }

                if (this.cbMainTaskType != null)
                {
                    this.cbMainTaskType.Enter -= new System.EventHandler(this.cbMainTaskType_Enter);
                }
                if (this.dtAssignmentDue != null)
                {
                    this.dtAssignmentDue.Calendar.NoneButton.Click -= new System.EventHandler(this.OnNoneButtonClick);
                    this.dtAssignmentDue.PopupClosed -= new Syncfusion.Windows.Forms.PopupClosedEventHandler(this.dtAssignmentDue_PopupClosed);
                    this.dtAssignmentDue.BeforePopup -= new System.EventHandler(this.dtAssignmentDue_BeforePopup);
                }

                if (this.btnAddSubTasks != null)
                {
                    this.btnAddSubTasks.Click -= new System.EventHandler(this.OnBtnAddSubTasksClicked);
                }

                if (this.tabs != null)
                {
                    this.tabs.DragEnter -= new System.Windows.Forms.DragEventHandler(this.tabs_DragEnter);
                    this.tabs.DragLeave -= new System.EventHandler(this.tabs_DragLeave);
                    this.tabs.DragDrop -= new System.Windows.Forms.DragEventHandler(this.tabs_DragDrop);
                    this.tabs.SelectedIndexChanged -= new System.EventHandler(this.tabs_SelectedIndexChanged);
                }

                if (this.btnNewSite != null)
                {
                    this.btnNewSite.Click -= new System.EventHandler(this.OnBtnNewSiteClicked);
                }

                if (this.gridWebsites != null)
                {
                    this.gridWebsites.CurrentCellKeyUp -= new System.Windows.Forms.KeyEventHandler(this.gridWebsites_CurrentCellKeyUp);
                    this.gridWebsites.CellButtonClicked -= new GridCellButtonClickedEventHandler(this.OnGridWebsitesCellButtonClicked);
                    this.gridWebsites.RowEditing -= new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.gridWebsites_RowEditing);
                }

                if (this.btnDeleteSite != null)
                {
                    this.btnDeleteSite.Click -= new System.EventHandler(this.OnBtnDeleteSiteClicked);
                }

                if (this.btnDeleteSelectedTask != null)
                {
                    this.btnDeleteSelectedTask.MouseEnter -= new System.EventHandler(this.OnButtonMouseEnter);
                    this.btnDeleteSelectedTask.MouseLeave -= new System.EventHandler(this.OnButtonMouseLeave);
                    this.btnDeleteSelectedTask.Click -= new System.EventHandler(this.OnBtnDeleteSelectedTaskClicked);
                }

                if (this.btnAddNewTask != null)
                {
                    this.btnAddNewTask.Click -= new System.EventHandler(this.OnBtnAddNewTaskClicked);
                }

                if (this.gridTasks != null)
                {
                    this.gridTasks.CurrentCellStartEditing -= new System.ComponentModel.CancelEventHandler(this.gridTasks_CurrentCellStartEditing);
                    this.gridTasks.CurrentCellCloseDropDown -= new Syncfusion.Windows.Forms.PopupClosedEventHandler(this.gridTasks_CurrentCellCloseDropDown);
                    this.gridTasks.CurrentCellKeyDown -= new System.Windows.Forms.KeyEventHandler(this.gridTasks_CurrentCellKeyDown);
                    this.gridTasks.RowEditing -= new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.gridTasks_RowEditing);
                    this.gridTasks.RowLeave -= new GridRowEventHandler(this.OnGridTasksRowLeave);
                }

                if (this.btnCancelSave != null)
                {
                    this.btnCancelSave.MouseEnter -= new System.EventHandler(this.OnButtonMouseEnter);
                    this.btnCancelSave.MouseLeave -= new System.EventHandler(this.OnButtonMouseLeave);
                    this.btnCancelSave.Click -= new System.EventHandler(this.btnCancelSave_Click);
                }

                if (this.btnSave != null)
                {
                    this.btnSave.Click -= new System.EventHandler(this.btnSave_Click);
                }

                if (this.btnViewFacts != null)
                {
                    this.btnViewFacts.Click -= new System.EventHandler(this.OnBtnViewFactsClicked);
                }

                if (this.btnViewReferences != null)
                {
                    this.btnViewReferences.Click -= new System.EventHandler(this.OnBtnViewReferencesClicked);
                }

                if (this.currentAssignmentDataView_ != null)
                {
                    this.currentAssignmentDataView_.ListChanged -= new System.ComponentModel.ListChangedEventHandler(this.currentAssignmentDataView__ListChanged);
                }

                if (this.dtAssignments != null)
                {
                    this.dtAssignments.ColumnChanging -= new System.Data.DataColumnChangeEventHandler(this.AssignmentEditor_ColumnChanging);
                }

                if (this.currentAssignmentTaskDataView_ != null)
                {
                    this.currentAssignmentTaskDataView_.ListChanged -= new System.ComponentModel.ListChangedEventHandler(this.currentAssignmentTaskDataView__ListChanged);
                }

                if (this.dtResources != null)
                {
                    this.dtResources.RowChanged -= new System.Data.DataRowChangeEventHandler(this.assignment_resources_RowChanged);
                }

                //Disposables
                if (this.dtAssignmentDue != null)
                {
                    this.dtAssignmentDue.Dispose();
                }

                if (this.dtResources != null)
                {
                    this.dtResources.Dispose();
                }

                if (this.dtAssignments != null)
                {
                    this.dtAssignments.Dispose();
                }

                if (this.dtTasks != null)
                {
                    this.dtTasks.Dispose();
                }

                if (this.dtUrls != null)
                {
                    this.dtUrls.Dispose();
                }

                if (this.dsAssign != null)
                {
                    this.dsAssign.Dispose();
                }
                if (this.resourceManagerGrid != null)
                {
                    this.resourceManagerGrid.Dispose();
                }
                if (this.gridTasks != null)
                {
                    this.gridTasks.Dispose();
                }
                if (this.gridWebsites != null)
                {
                    this.gridWebsites.Dispose();
                }

                if (this.components != null)
                {
                    components.Dispose();
                }
            }
            
			base.Dispose( disposing );
		}
        #endregion
        #region Private Methods
        /// <summary>
        /// Shows or hides the sub-tasks tab from the task view count and shows the Add subtasks
        /// button when there are no tasks. It runs on every task list change and at the end of
        /// BindData.
        /// </summary>
        private void ReInitializeTabs() 
		{
            try
            {
                // Read before the tab collection changes, because the tasks tab may be the
                // selected one when it is removed.
                Syncfusion.Windows.Forms.Tools.TabPageAdv curTab = this.tabs.SelectedTab;
                
                // The sub-tasks tab is shown only while the assignment has tasks. Without tasks,
                // the Add subtasks button shows in its place.
                bool hasTasks = this.currentAssignmentTaskDataView_.Count > 0;
                this.pnlAddSubtasks.Visible = !hasTasks;
                if (hasTasks)
                {
                    // Runs on every call while tasks exist, including calls caused by edits that
                    // leave the count unchanged.
                    this.tabs.Controls.Add(this.tabTasksAndDetails);
                    // Websites is removed and added again so it stays the last tab after the tasks
                    // tab is added.
                    this.tabs.Controls.Remove(this.tabWebsites);
                    this.tabs.Controls.Add(this.tabWebsites);
                }
                else
                {
                    this.tabs.Controls.Remove(this.tabTasksAndDetails);
                    // If the tasks tab was showing when its last task was removed, the view falls
                    // back to the details tab.
                    if (curTab == this.tabTasksAndDetails)
                    {
                        this.tabs.SelectedTab = this.tabAssignmentAndResources;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
		}
		/// <summary>
		/// Hooks the task grid's column-width and paste handlers and sets the drop-down sources of
		/// the completion and type columns. Errors go to the error dialog, so construction
		/// continues.
		/// </summary>
		private void InitializeTaskGrid() 
		{
            try
            {
                this.gridTasks.Model.QueryColWidth += new GridRowColSizeEventHandler(this.TaskGridModel_QueryColWidth);
                this.gridTasks.Model.ClipboardPaste += new GridCutPasteEventHandler(this.Model_ClipboardPaste);
                // Offers completion values in steps of ten, from 0 to 100.
                this.gbcCompleted.StyleInfo.DataSource = new int[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
                // Task types come from the hidden combo box's fixed item list.
                this.gbcTaskType.StyleInfo.DataSource = cbAssignmentType.Items;
                // The model is shared by every ComboBox cell in this grid, so the size set below
                // applies to the Task Type column.
                GridComboBoxCellModel gcbcellmodel = (GridComboBoxCellModel)this.gridTasks.Model.CellModels["ComboBox"];
                // Keeps the width of the combo cells' button bar and fixes its height at 18.
                gcbcellmodel.ButtonBarSize = new Size(gcbcellmodel.ButtonBarSize.Width, 18);                
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

		}
		/// <summary>
		/// Hooks column widths and the Open Site label for the websites grid. The remaining website
		/// handlers are attached where the controls are built.
		/// </summary>
		private void InitializeURLGrid() 
		{
            try
            {
                this.gridWebsites.Model.QueryColWidth += new GridRowColSizeEventHandler(this.GridWebsites_QueryColWidth);
                this.gridWebsites.Model.QueryCellFormattedText += new GridCellTextEventHandler(this.GridWebsites_QueryText);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

		}

        #endregion
        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AssignmentEditor));
            this.txtAssignmentName = new System.Windows.Forms.TextBox();
            this.lblDueDate = new System.Windows.Forms.Label();
            this.txtAssignmentDescription = new System.Windows.Forms.TextBox();
            this.pnlAssignmentDetails = new System.Windows.Forms.Panel();
            this.lblTypeOfDoc = new System.Windows.Forms.Label();
            this.cbMainTaskType = new System.Windows.Forms.ComboBox();
            this.chkBxStatus = new System.Windows.Forms.CheckBox();
            this.dtAssignmentDue = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
            this.btnAddSubTasks = new System.Windows.Forms.Button();
            this.gbcTaskType = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcTaskName = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcDueDate = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcCompleted = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.pnlSplitter = new System.Windows.Forms.Panel();
            this.pnlAssignmentDesc = new System.Windows.Forms.Panel();
            this.pnlResourceDetails = new System.Windows.Forms.Panel();
            this.lblAssignmentResources = new System.Windows.Forms.Label();
            this.lblAssignmentDesc = new System.Windows.Forms.Label();
            this.pnlAssignmentEditorSections = new System.Windows.Forms.Panel();
            this.pnlAssignmentName = new System.Windows.Forms.Panel();
            this.lblAssignmentName = new System.Windows.Forms.Label();
            this.pnlAddSubtasks = new System.Windows.Forms.Panel();
            this.resourceManagerGrid = new EVRIREN.ResourceManagerGrid();
            this.flowLayout_AssignmentEditorSections = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
            this.tabs = new Syncfusion.Windows.Forms.Tools.TabControlAdv();
            this.tabAssignmentAndResources = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.tabWebsites = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.btnNewSite = new System.Windows.Forms.Button();
            this.gridWebsites = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
            this.gbcURL = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcNote = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcGotoSite = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.btnDeleteSite = new System.Windows.Forms.Button();
            this.tabTasksAndDetails = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.pnlTasks = new System.Windows.Forms.Panel();
            this.btnDeleteSelectedTask = new System.Windows.Forms.Button();
            this.cbAssignmentType = new Syncfusion.Windows.Forms.Tools.ComboBoxAdv();
            this.btnAddNewTask = new System.Windows.Forms.Button();
            this.gridTasks = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
            this.imagesFiles = new System.Windows.Forms.ImageList(this.components);
            this.pnlSaveCancel = new System.Windows.Forms.Panel();
            this.btnCancelSave = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnViewFacts = new System.Windows.Forms.Button();
            this.btnViewReferences = new System.Windows.Forms.Button();
            this.pnlAssignmentDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtAssignmentDue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAssignmentDue.Calendar)).BeginInit();
            this.pnlSplitter.SuspendLayout();
            this.pnlAssignmentDesc.SuspendLayout();
            this.pnlResourceDetails.SuspendLayout();
            this.pnlAssignmentEditorSections.SuspendLayout();
            this.pnlAssignmentName.SuspendLayout();
            this.pnlAddSubtasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_AssignmentEditorSections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabs)).BeginInit();
            this.tabs.SuspendLayout();
            this.tabAssignmentAndResources.SuspendLayout();
            this.tabWebsites.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWebsites)).BeginInit();
            this.tabTasksAndDetails.SuspendLayout();
            this.pnlTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbAssignmentType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTasks)).BeginInit();
            this.pnlSaveCancel.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtAssignmentName
            // 
            this.txtAssignmentName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAssignmentName.Location = new System.Drawing.Point(125, 6);
            this.txtAssignmentName.Name = "txtAssignmentName";
            this.txtAssignmentName.Size = new System.Drawing.Size(551, 20);
            this.txtAssignmentName.MaxLength = 50;
            this.txtAssignmentName.TabIndex = 0;
            this.txtAssignmentName.Text = "";
            this.txtAssignmentName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAssignmentName_KeyDown);
            // 
            // lblDueDate
            // 
            this.lblDueDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDueDate.Location = new System.Drawing.Point(15, 4);
            this.lblDueDate.Name = "lblDueDate";
            this.lblDueDate.TabIndex = 1;
            this.lblDueDate.Text = "Due Date:";
            this.lblDueDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtAssignmentDescription
            // 
            this.txtAssignmentDescription.BackColor = System.Drawing.Color.White;
            this.txtAssignmentDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtAssignmentDescription.Font = new System.Drawing.Font("Arial", 10.0F);
            this.txtAssignmentDescription.Location = new System.Drawing.Point(0, 22);
            this.txtAssignmentDescription.Multiline = true;
            this.txtAssignmentDescription.Name = "txtAssignmentDescription";
            this.txtAssignmentDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAssignmentDescription.Size = new System.Drawing.Size(653, 110);
            this.txtAssignmentDescription.TabIndex = 14;
            this.txtAssignmentDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTxtAssignmentDescriptionKeyDown);
            // 
            // pnlAssignmentDetails
            // 
            this.pnlAssignmentDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAssignmentDetails.BackColor = System.Drawing.Color.Transparent;
            this.flowLayout_AssignmentEditorSections.SetConstraints(this.pnlAssignmentDetails, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Stretch, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
            this.pnlAssignmentDetails.Controls.Add(this.chkBxStatus);
            this.pnlAssignmentDetails.Controls.Add(this.lblTypeOfDoc);
            this.pnlAssignmentDetails.Controls.Add(this.cbMainTaskType);
            this.pnlAssignmentDetails.Controls.Add(this.dtAssignmentDue);
            this.pnlAssignmentDetails.Controls.Add(this.lblDueDate);
            this.flowLayout_AssignmentEditorSections.SetMinimumSize(this.pnlAssignmentDetails, new System.Drawing.Size(25, 30));
            this.pnlAssignmentDetails.Name = "pnlAssignmentDetails";
            this.flowLayout_AssignmentEditorSections.SetPreferredSize(this.pnlAssignmentDetails, new System.Drawing.Size(25, 51));
            this.pnlAssignmentDetails.Size = new System.Drawing.Size(665, 51);
            this.pnlAssignmentDetails.TabIndex = 1;
            // 
            // lblTypeOfDoc
            // 
            this.lblTypeOfDoc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTypeOfDoc.Location = new System.Drawing.Point(0, 29);
            this.lblTypeOfDoc.Name = "lblTypeOfDoc";
            this.lblTypeOfDoc.Size = new System.Drawing.Size(115, 23);
            this.lblTypeOfDoc.TabIndex = 7;
            this.lblTypeOfDoc.Text = "Type of Assignment :";
            this.lblTypeOfDoc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbMainTaskType
            // 
            this.cbMainTaskType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMainTaskType.Location = new System.Drawing.Point(125, 26);
            this.cbMainTaskType.Name = "cbMainTaskType";
            this.cbMainTaskType.Size = new System.Drawing.Size(126, 21);
            this.cbMainTaskType.TabIndex = 4;
            this.cbMainTaskType.Text = "Document Type";
            this.cbMainTaskType.Enter += new System.EventHandler(this.cbMainTaskType_Enter);
            // 
            // chkBxStatus
            // 
            this.chkBxStatus.Location = new System.Drawing.Point(290, 26);
            this.chkBxStatus.Name = "chkBxStatus";
            this.chkBxStatus.Size = new System.Drawing.Size(120, 21);
            this.chkBxStatus.Text = "Completed";
            this.chkBxStatus.TabIndex = 5;
            // 
            // dtAssignmentDue
            // 
            this.dtAssignmentDue.Calendar.AllowMultipleSelection = false;
            this.dtAssignmentDue.Calendar.Culture = new System.Globalization.CultureInfo("");
            this.dtAssignmentDue.Calendar.DayNamesFont = new System.Drawing.Font("Verdana", 8F);
            this.dtAssignmentDue.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
            this.dtAssignmentDue.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
                                                                                                                                                                                                 System.Drawing.Color.AntiqueWhite,
                                                                                                                                                                                                 System.Drawing.Color.PeachPuff}));
            this.dtAssignmentDue.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtAssignmentDue.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.dtAssignmentDue.Calendar.Location = new System.Drawing.Point(0, 0);
            this.dtAssignmentDue.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtAssignmentDue.Calendar.Name = "monthCalendar";
            this.dtAssignmentDue.Calendar.NoneButton.Location = new System.Drawing.Point(180, 0);
            this.dtAssignmentDue.Calendar.Size = new System.Drawing.Size(252, 174);
            this.dtAssignmentDue.Calendar.NoneButton.Click += new System.EventHandler(this.OnNoneButtonClick);
            this.dtAssignmentDue.Calendar.SizeToFit = true;
            this.dtAssignmentDue.Calendar.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.dtAssignmentDue.Calendar.TabIndex = 0;
            this.dtAssignmentDue.Calendar.ThemedEnabledGrid = true;
            this.dtAssignmentDue.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
            this.dtAssignmentDue.Calendar.TodayButton.Size = new System.Drawing.Size(180, 20);
            this.dtAssignmentDue.Location = new System.Drawing.Point(125, 2);
            this.dtAssignmentDue.Name = "dtAssignmentDue";
            this.dtAssignmentDue.ShowCheckBox = false;
            this.dtAssignmentDue.Size = new System.Drawing.Size(126, 20);
            this.dtAssignmentDue.TabIndex = 2;
            this.dtAssignmentDue.ThemedChildControls = true;
            this.dtAssignmentDue.ThemesEnabled = true;
            this.dtAssignmentDue.Value = System.DateTime.Now;
            this.dtAssignmentDue.VSLikeUpDown = true;
            this.dtAssignmentDue.PopupClosed += new Syncfusion.Windows.Forms.PopupClosedEventHandler(this.dtAssignmentDue_PopupClosed);
            this.dtAssignmentDue.BeforePopup += new System.EventHandler(this.dtAssignmentDue_BeforePopup);
            this.dtAssignmentDue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtAssignmentDue.CustomFormat = "ddd,dd MMM yyyy HH:mm:ss";
            // 
            // btnAddSubTasks
            //

            this.btnAddSubTasks.Location = new System.Drawing.Point(125, 0);
            this.btnAddSubTasks.Name = "btnAddSubTasks";
            this.btnAddSubTasks.Size = new System.Drawing.Size(150, 23);
            this.btnAddSubTasks.TabIndex = 5;
            this.btnAddSubTasks.TabStop = true;
            this.btnAddSubTasks.Text = "Add subtasks and due dates";
            this.btnAddSubTasks.Click += new System.EventHandler(this.OnBtnAddSubTasksClicked);
            // 
            // gbcTaskType
            // 
            this.gbcTaskType.HeaderText = "Task Type";
            this.gbcTaskType.MappingName = "TaskType";
            this.gbcTaskType.StyleInfo.CellType = "ComboBox";
            this.gbcTaskType.StyleInfo.DropDownStyle = Syncfusion.Windows.Forms.Grid.GridDropDownStyle.Exclusive;
            // 
            // gbcTaskName
            // 
            this.gbcTaskName.HeaderText = "Task Summary";
            this.gbcTaskName.MappingName = "TaskName";
            this.gbcTaskName.StyleInfo.AllowEnter = true;
            this.gbcTaskName.StyleInfo.AutoSize = true;
            this.gbcTaskName.StyleInfo.Format = "";
            this.gbcTaskName.StyleInfo.TextMargins.Bottom = 2;
            this.gbcTaskName.StyleInfo.TextMargins.Left = 2;
            this.gbcTaskName.StyleInfo.TextMargins.Right = 2;
            this.gbcTaskName.StyleInfo.TextMargins.Top = 2;
            this.gbcTaskName.StyleInfo.Trimming = System.Drawing.StringTrimming.None;
            // 
            // gbcDueDate
            // 
            this.gbcDueDate.HeaderText = "Due date";
            this.gbcDueDate.MappingName = "Due_date";
            this.gbcDueDate.StyleInfo.Format = "MM/dd/yyyy ";
            this.gbcDueDate.StyleInfo.CellType = "MonthCalendar";
            this.gbcDueDate.StyleInfo.CellValue = System.DateTime.Now;
            // 
            // gbcCompleted
            // 
            this.gbcCompleted.HeaderText = "Completed";
            this.gbcCompleted.MappingName = "Completed";
            this.gbcCompleted.StyleInfo.CellType = "CheckBox";
            this.gbcCompleted.StyleInfo.CheckBoxOptions = new Syncfusion.Windows.Forms.Grid.GridCheckBoxCellInfo("True", "False", "", false);
            this.gbcCompleted.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            this.gbcCompleted.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
            this.gbcCompleted.StyleInfo.DataSource = null;
            this.gbcCompleted.StyleInfo.DropDownStyle = Syncfusion.Windows.Forms.Grid.GridDropDownStyle.Resizable;
            this.gbcCompleted.StyleInfo.ImageIndex = -1;
            this.gbcCompleted.StyleInfo.ImageList = null;
            // 
            // pnlSplitter
            // 
            this.pnlSplitter.BackColor = System.Drawing.Color.Transparent;
            this.flowLayout_AssignmentEditorSections.SetConstraints(this.pnlSplitter, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Stretch, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Bottom, true, false, true));
            this.pnlSplitter.Location = new System.Drawing.Point(0, 100);
            this.flowLayout_AssignmentEditorSections.SetMinimumSize(this.pnlSplitter, new System.Drawing.Size(26, 128));
            this.pnlSplitter.Name = "pnlSplitter";
            this.flowLayout_AssignmentEditorSections.SetPreferredSize(this.pnlSplitter, new System.Drawing.Size(26, 128));
            this.pnlSplitter.Size = new System.Drawing.Size(665, 340);
            this.pnlSplitter.TabIndex = 4;
            // 
            // pnlAssignmentDesc
            // 
            this.pnlAssignmentDesc.BackColor = System.Drawing.Color.Transparent;
            this.pnlAssignmentDesc.Controls.Add(this.txtAssignmentDescription);
            this.pnlAssignmentDesc.Controls.Add(this.lblAssignmentDesc);
            this.pnlAssignmentDesc.Location = new System.Drawing.Point(0, 100);
            this.pnlAssignmentDesc.Name = "pnlAssignmentDesc";
            this.pnlAssignmentDesc.Size = new System.Drawing.Size(665, 140);
            this.pnlAssignmentDesc.TabIndex = 18;
            // 
            // pnlResourceDetails
            // 
            this.pnlResourceDetails.BackColor = System.Drawing.Color.Transparent;
            this.pnlResourceDetails.Controls.Add(this.resourceManagerGrid);
            this.pnlResourceDetails.Controls.Add(this.lblAssignmentResources);
            this.pnlResourceDetails.Location = new System.Drawing.Point(0, 240);
            this.pnlResourceDetails.Name = "pnlResourceDetails";
            this.pnlResourceDetails.Size = new System.Drawing.Size(665, 169);
            this.pnlResourceDetails.TabIndex = 18;
            // 
            // lblAssignmentResources
            // 
            this.lblAssignmentResources.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAssignmentResources.Location = new System.Drawing.Point(0, 1);
            this.lblAssignmentResources.Name = "lblAssignmentResources";
            this.lblAssignmentResources.Size = new System.Drawing.Size(135, 14);
            this.lblAssignmentResources.TabIndex = 18;
            this.lblAssignmentResources.Text = "Assignment Documents";
            this.lblAssignmentResources.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblAssignmentResources.Height = 20;
            this.lblAssignmentResources.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAssignmentResources.ForeColor = System.Drawing.Color.Black;
            this.lblAssignmentResources.BackColor = System.Drawing.Color.FromArgb(220, 217, 211);
            this.lblAssignmentResources.BorderStyle=BorderStyle.Fixed3D;
            lblAssignmentResources.AutoSize = false;
            this.lblAssignmentResources.Width=1000;
            lblAssignmentResources.Dock = DockStyle.Top;
            // 
            // lblAssignmentDesc
            // 
            this.lblAssignmentDesc.Location = new System.Drawing.Point(1, 1);
            this.lblAssignmentDesc.Name = "lblAssignmentDesc";
            this.lblAssignmentDesc.Size = new System.Drawing.Size(135, 14);
            this.lblAssignmentDesc.TabIndex = 16;
            this.lblAssignmentDesc.Text = "Assignment Description";
            this.lblAssignmentDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblAssignmentDesc.Height = 20;
            this.lblAssignmentDesc.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAssignmentDesc.ForeColor = System.Drawing.Color.Black;
            this.lblAssignmentDesc.BackColor = System.Drawing.Color.FromArgb(220, 217, 211);
            this.lblAssignmentDesc.BorderStyle=BorderStyle.Fixed3D;
            lblAssignmentDesc.AutoSize = false;
            this.lblAssignmentDesc.Width=1000;
            lblAssignmentDesc.Dock = DockStyle.Top;


            // 
            // hSplitter
            // 
            this.hSplitter = new HSplitter(this.pnlAssignmentDesc,50,this.pnlResourceDetails);
            this.hSplitter.Dock = DockStyle.Fill;
            this.pnlSplitter.Controls.Add(this.hSplitter);
            // 
            // pnlAssignmentEditorSections
            // 
            this.pnlAssignmentEditorSections.BackColor = System.Drawing.Color.Transparent;
            this.pnlAssignmentEditorSections.Controls.Add(this.pnlAssignmentName);
            this.pnlAssignmentEditorSections.Controls.Add(this.pnlAssignmentDetails);
            this.pnlAssignmentEditorSections.Controls.Add(this.pnlAddSubtasks);
            this.pnlAssignmentEditorSections.Controls.Add(this.pnlSplitter);
            this.pnlAssignmentEditorSections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAssignmentEditorSections.Location = new System.Drawing.Point(7, 7);
            this.pnlAssignmentEditorSections.Name = "pnlAssignmentEditorSections";
            this.pnlAssignmentEditorSections.Size = new System.Drawing.Size(665, 438);
            this.pnlAssignmentEditorSections.TabIndex = 0;
            // 
            // pnlAssignmentName
            // 
            this.pnlAssignmentName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAssignmentName.BackColor = System.Drawing.Color.Transparent;
            this.flowLayout_AssignmentEditorSections.SetConstraints(this.pnlAssignmentName, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Stretch, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
            this.pnlAssignmentName.Controls.Add(this.lblAssignmentName);
            this.pnlAssignmentName.Controls.Add(this.txtAssignmentName);
            this.pnlAssignmentName.Location = new System.Drawing.Point(0, 0);
            this.flowLayout_AssignmentEditorSections.SetMinimumSize(this.pnlAssignmentName, new System.Drawing.Size(25, 30));
            this.pnlAssignmentName.Name = "pnlAssignmentName";
            this.flowLayout_AssignmentEditorSections.SetPreferredSize(this.pnlAssignmentName, new System.Drawing.Size(25, 30));
            this.pnlAssignmentName.Size = new System.Drawing.Size(665, 30);
            this.pnlAssignmentName.TabIndex = 0;
            // 
            // lblAssignmentName
            // 
            this.lblAssignmentName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAssignmentName.Location = new System.Drawing.Point(11, 8);
            this.lblAssignmentName.Name = "lblAssignmentName";
            this.lblAssignmentName.Size = new System.Drawing.Size(104, 28);
            this.lblAssignmentName.TabIndex = 1;
            this.lblAssignmentName.Text = "Assignment Name:";
            this.lblAssignmentName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlAddSubtasks
            // 
            this.pnlAddSubtasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlAddSubtasks.BackColor = System.Drawing.Color.Transparent;
            this.flowLayout_AssignmentEditorSections.SetConstraints(this.pnlAddSubtasks, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Stretch, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
            this.pnlAddSubtasks.Controls.Add(this.btnAddSubTasks);
            this.pnlAddSubtasks.Location = new System.Drawing.Point(0, 81);
            this.flowLayout_AssignmentEditorSections.SetMinimumSize(this.pnlAddSubtasks, new System.Drawing.Size(85, 30));
            this.pnlAddSubtasks.Name = "pnlAddSubtasks";
            this.flowLayout_AssignmentEditorSections.SetPreferredSize(this.pnlAddSubtasks, new System.Drawing.Size(85, 19));
            this.pnlAddSubtasks.Size = new System.Drawing.Size(665, 23);
            this.pnlAddSubtasks.TabIndex = 3;
            // 
            // resourceManagerGrid
            // 
            this.resourceManagerGrid.BackColor = System.Drawing.SystemColors.Control;
            this.resourceManagerGrid.DataSource = null;
            this.resourceManagerGrid.Location = new System.Drawing.Point(0, 35);
            this.resourceManagerGrid.Name = "resourceManagerGrid";
            this.resourceManagerGrid.Size = new System.Drawing.Size(665, 150);
            this.resourceManagerGrid.TabIndex = 21;
            this.resourceManagerGrid.Dock = DockStyle.Fill;
            // 
            // flowLayout_AssignmentEditorSections
            // 
            this.flowLayout_AssignmentEditorSections.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.TopLeft;
            this.flowLayout_AssignmentEditorSections.ContainerControl = this.pnlAssignmentEditorSections;
            this.flowLayout_AssignmentEditorSections.HorzNearMargin = 0;
            this.flowLayout_AssignmentEditorSections.HorzFarMargin = 0;
            this.flowLayout_AssignmentEditorSections.VGap = 0;
            // 
            // tabs
            // 
            this.tabs.ActiveTabColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(237)), ((System.Byte)(153)));
            this.tabs.AllowDrop = true;
            this.tabs.Controls.Add(this.tabAssignmentAndResources);
            this.tabs.Controls.Add(this.tabWebsites);
            this.tabs.Controls.Add(this.tabTasksAndDetails);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(0, 0);
            this.tabs.Name = "tabs";
            this.tabs.Padding = new System.Drawing.Point(6, 1);
            this.tabs.Size = new System.Drawing.Size(703, 436);
            this.tabs.TabIndex = 20;
            this.tabs.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.TabRendererWorkbookMode);
            this.tabs.ThemesEnabled = true;
            this.tabs.DragEnter += new System.Windows.Forms.DragEventHandler(this.tabs_DragEnter);
            this.tabs.DragLeave += new System.EventHandler(this.tabs_DragLeave);
            this.tabs.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabs_DragDrop);
            this.tabs.SelectedIndexChanged += new System.EventHandler(this.tabs_SelectedIndexChanged);
            // 
            // tabAssignmentAndResources
            // 
            this.tabAssignmentAndResources.AutoScroll = true;
            this.tabAssignmentAndResources.AutoScrollMinSize = new System.Drawing.Size(534, 445);
            this.tabAssignmentAndResources.BackColor = System.Drawing.SystemColors.Control;
            this.tabAssignmentAndResources.Controls.Add(this.pnlAssignmentEditorSections);
            this.tabAssignmentAndResources.DockPadding.All = 7;
            this.tabAssignmentAndResources.Location = new System.Drawing.Point(3, 24);
            this.tabAssignmentAndResources.Name = "tabAssignmentAndResources";
            this.tabAssignmentAndResources.Size = new System.Drawing.Size(696, 408);
            this.tabAssignmentAndResources.TabIndex = 0;
            this.tabAssignmentAndResources.Text = "Assignment Details and Documents";
            this.tabAssignmentAndResources.ThemesEnabled = true;
            // 
            // tabWebsites
            // 
            this.tabWebsites.Controls.Add(this.btnNewSite);
            this.tabWebsites.Controls.Add(this.gridWebsites);
            this.tabWebsites.Controls.Add(this.btnDeleteSite);
            this.tabWebsites.DockPadding.All = 4;
            this.tabWebsites.Location = new System.Drawing.Point(3, 24);
            this.tabWebsites.Name = "tabWebsites";
            this.tabWebsites.Size = new System.Drawing.Size(696, 519);
            this.tabWebsites.TabIndex = 2;
            this.tabWebsites.Text = "Websites";
            this.tabWebsites.ThemesEnabled = true;
            // 
            // btnNewSite
            // 
            this.btnNewSite.BackColor = System.Drawing.Color.Transparent;
            this.btnNewSite.Location = new System.Drawing.Point(8, 3);
            this.btnNewSite.Name = "btnNewSite";
            this.btnNewSite.Size = new System.Drawing.Size(90, 23);
            this.btnNewSite.TabIndex = 1;
            this.btnNewSite.TabStop = true;
            this.btnNewSite.Text = "New website";
            this.btnNewSite.Click += new System.EventHandler(this.OnBtnNewSiteClicked);
            // 
            // gridWebsites
            // 
            this.gridWebsites.AllowDragSelectedCols = true;
            this.gridWebsites.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridWebsites.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridWebsites.EnableAddNew = false;
            this.gridWebsites.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
                                                                                                                this.gbcURL,
                                                                                                                this.gbcNote,
                                                                                                                this.gbcGotoSite});
            this.gridWebsites.Location = new System.Drawing.Point(8, 30);
            this.gridWebsites.Name = "gridWebsites";
            this.gridWebsites.Properties.BackgroundColor = System.Drawing.Color.White;
            this.gridWebsites.Properties.RowHeaders = false;
            this.gridWebsites.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnDoubleClick | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnByDragging) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnDoubleClickHitResize)));
            this.gridWebsites.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnDoubleClick | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnByDragging) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnDoubleClickHitResize)));
            this.gridWebsites.ShowCurrentCellBorderBehavior = ((Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder)(((Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayOnLostFocus | Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.ShowWhileEditing) 
            | Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.ResizeOnEditing)));
            this.gridWebsites.Size = new System.Drawing.Size(681, 481);
            this.gridWebsites.SmartSizeBox = false;
            this.gridWebsites.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.ExactSingle;
            this.gridWebsites.TabIndex = 0;
            this.gridWebsites.Text = "gridDataBoundGrid1";
            this.gridWebsites.ThemesEnabled = true;
            this.gridWebsites.CurrentCellKeyUp += new System.Windows.Forms.KeyEventHandler(this.gridWebsites_CurrentCellKeyUp);
            this.gridWebsites.CellButtonClicked += new Syncfusion.Windows.Forms.Grid.GridCellButtonClickedEventHandler(this.OnGridWebsitesCellButtonClicked);
            this.gridWebsites.RowEditing += new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.gridWebsites_RowEditing);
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
            this.gbcNote.StyleInfo.AllowEnter = false;
            this.gbcNote.StyleInfo.AutoSize = true;
            this.gbcNote.StyleInfo.CellTipText = "You can assign a description or note  to this URL here";
            // 
            // gbcGotoSite
            // 
            this.gbcGotoSite.StyleInfo.CellType = "PushButton";
            this.gbcGotoSite.StyleInfo.CellValue = "Open Site";
            this.gbcGotoSite.StyleInfo.Description = "View Site";
            this.gbcGotoSite.StyleInfo.Text = "Open Site";
            // 
            // btnDeleteSite
            // 
            this.btnDeleteSite.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSite.Location = new System.Drawing.Point(105, 3);
            this.btnDeleteSite.Name = "btnDeleteSite";
            this.btnDeleteSite.Size = new System.Drawing.Size(90, 23);
            this.btnDeleteSite.TabIndex = 1;
            this.btnDeleteSite.TabStop = true;
            this.btnDeleteSite.Text = "Delete site";
            this.btnDeleteSite.Click += new System.EventHandler(this.OnBtnDeleteSiteClicked);
            // 
            // tabTasksAndDetails
            // 
            this.tabTasksAndDetails.Controls.Add(this.pnlTasks);
            this.tabTasksAndDetails.DockPadding.All = 5;
            this.tabTasksAndDetails.Location = new System.Drawing.Point(3, 24);
            this.tabTasksAndDetails.Name = "tabTasksAndDetails";
            this.tabTasksAndDetails.Size = new System.Drawing.Size(696, 519);
            this.tabTasksAndDetails.TabIndex = 1;
            this.tabTasksAndDetails.Text = "Assignment Sub-tasks";
            this.tabTasksAndDetails.ThemesEnabled = true;
            // 
            // pnlTasks
            // 
            this.pnlTasks.BackColor = System.Drawing.Color.Transparent;
            this.pnlTasks.Controls.Add(this.btnDeleteSelectedTask);
            this.pnlTasks.Controls.Add(this.cbAssignmentType);
            this.pnlTasks.Controls.Add(this.btnAddNewTask);
            this.pnlTasks.Controls.Add(this.gridTasks);
            this.pnlTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTasks.Location = new System.Drawing.Point(5, 5);
            this.pnlTasks.Name = "pnlTasks";
            this.pnlTasks.Size = new System.Drawing.Size(686, 509);
            this.pnlTasks.TabIndex = 14;
            // 
            // btnDeleteSelectedTask
            // 
            this.btnDeleteSelectedTask.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSelectedTask.Location = new System.Drawing.Point(145, 3);
            this.btnDeleteSelectedTask.Name = "btnDeleteSelectedTask";
            this.btnDeleteSelectedTask.Size = new System.Drawing.Size(90, 23);
            this.btnDeleteSelectedTask.TabIndex = 12;
            this.btnDeleteSelectedTask.TabStop = true;
            this.btnDeleteSelectedTask.Text = "Delete task";
            this.btnDeleteSelectedTask.MouseEnter += new System.EventHandler(this.OnButtonMouseEnter);
            this.btnDeleteSelectedTask.MouseLeave += new EventHandler(this.OnButtonMouseLeave);
            this.btnDeleteSelectedTask.Click += new System.EventHandler(this.OnBtnDeleteSelectedTaskClicked);
            // 
            // cbAssignmentType
            // 
            this.cbAssignmentType.FlatStyle = Syncfusion.Windows.Forms.Tools.ComboFlatStyle.Flat;
            this.cbAssignmentType.Items.AddRange(new object[] {
                                                                  "Artwork",
                                                                  "Book Report",
                                                                  "Essay",
                                                                  "Exam",
                                                                  "Flowchart",
                                                                  "Graph",
                                                                  "Lab",
                                                                  "Paper",
                                                                  "Program",
                                                                  "Quiz",
                                                                  "Reading",
                                                                  "Report",
                                                                  "Research",
                                                                  "Review",
                                                                  "Revision",
                                                                  "Spreadsheet",
                                                                  "Test"});
            this.cbAssignmentType.Location = new System.Drawing.Point(83, 144);
            this.cbAssignmentType.Name = "cbAssignmentType";
            this.cbAssignmentType.Size = new System.Drawing.Size(126, 21);
            this.cbAssignmentType.TabIndex = 11;
            this.cbAssignmentType.Text = "Contains data choices for Assignment Type";
            this.cbAssignmentType.Visible = false;
            // 
            // btnAddNewTask
            // 
            this.btnAddNewTask.Location = new System.Drawing.Point(4, 3);
            this.btnAddNewTask.Name = "btnAddNewTask";
            this.btnAddNewTask.Size = new System.Drawing.Size(140, 23);
            this.btnAddNewTask.TabIndex = 1;
            this.btnAddNewTask.TabStop = true;
            this.btnAddNewTask.Text = "Add new task/deadline";
            this.btnAddNewTask.Click += new System.EventHandler(this.OnBtnAddNewTaskClicked);
            // 
            // gridTasks
            // 
            this.gridTasks.AllowDragSelectedCols = true;
            this.gridTasks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridTasks.BackColor = System.Drawing.Color.White;
            this.gridTasks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridTasks.EnableAddNew = false;
            this.gridTasks.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
                                                                                                              this.gbcTaskType,
                                                                                                              this.gbcTaskName,
                                                                                                              this.gbcDueDate,
                                                                                                              this.gbcCompleted});
            this.gridTasks.Location = new System.Drawing.Point(4, 35);
            this.gridTasks.Name = "gridTasks";
            this.gridTasks.Properties.BackgroundColor = System.Drawing.Color.White;
            this.gridTasks.Properties.RowHeaders = false;
            this.gridTasks.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnDoubleClick | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnByDragging) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnDoubleClickHitResize)));
            this.gridTasks.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnDoubleClick | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnByDragging) 
            | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OnDoubleClickHitResize)));
            this.gridTasks.ShowCurrentCellBorderBehavior = ((Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder)(((Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayOnLostFocus | Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.ShowWhileEditing) 
            | Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.ResizeOnEditing)));
            this.gridTasks.Size = new System.Drawing.Size(678, 479);
            this.gridTasks.SmartSizeBox = false;
            this.gridTasks.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.ExactSingle;
            this.gridTasks.TabIndex = 0;
            this.gridTasks.Text = "gridDataBoundGrid1";
            this.gridTasks.ThemesEnabled = true;
            this.gridTasks.CurrentCellStartEditing += new System.ComponentModel.CancelEventHandler(this.gridTasks_CurrentCellStartEditing);
            this.gridTasks.CurrentCellCloseDropDown += new Syncfusion.Windows.Forms.PopupClosedEventHandler(this.gridTasks_CurrentCellCloseDropDown);
            this.gridTasks.CurrentCellKeyDown += new System.Windows.Forms.KeyEventHandler(this.gridTasks_CurrentCellKeyDown);
            this.gridTasks.RowEditing += new Syncfusion.Windows.Forms.Grid.GridRowEventHandler(this.gridTasks_RowEditing);            
            this.gridTasks.RowLeave += new GridRowEventHandler(this.OnGridTasksRowLeave);            
            // 
            // imagesFiles
            // 
            this.imagesFiles.ImageSize = new System.Drawing.Size(16, 16);
            this.imagesFiles.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesFiles.ImageStream")));
            this.imagesFiles.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // pnlSaveCancel
            // 
            this.pnlSaveCancel.Controls.Add(this.btnCancelSave);
            this.pnlSaveCancel.Controls.Add(this.btnSave);
            this.pnlSaveCancel.Controls.Add(this.btnViewFacts);
            this.pnlSaveCancel.Controls.Add(this.btnViewReferences);
            this.pnlSaveCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSaveCancel.Location = new System.Drawing.Point(0, 436);
            this.pnlSaveCancel.Name = "pnlSaveCancel";
            this.pnlSaveCancel.Size = new System.Drawing.Size(703, 32);
            this.pnlSaveCancel.TabIndex = 1;
            // 
            // btnCancelSave
            // 
            this.btnCancelSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancelSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancelSave.Location = new System.Drawing.Point(750, 5);
            this.btnCancelSave.Name = "btnCancelSave";
            this.btnCancelSave.Size = new System.Drawing.Size(62, 23);
            this.btnCancelSave.TabIndex = 79;
            this.btnCancelSave.Text = "Cancel";
            this.btnCancelSave.MouseEnter += new System.EventHandler(this.OnButtonMouseEnter);
            this.btnCancelSave.MouseLeave += new System.EventHandler(this.OnButtonMouseLeave);
            this.btnCancelSave.Click += new System.EventHandler(this.btnCancelSave_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSave.Location = new System.Drawing.Point(651, 5);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(93, 23);
            this.btnSave.TabIndex = 78;
            this.btnSave.Text = "Save Changes";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnViewFacts
            // 
            this.btnViewFacts.Location = new System.Drawing.Point(182, 9);
            this.btnViewFacts.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnViewFacts.Name = "btnViewFacts";
            this.btnViewFacts.Size = new System.Drawing.Size(93, 23);
            this.btnViewFacts.TabIndex = 22;
            this.btnViewFacts.TabStop = true;
            this.btnViewFacts.Text = "View Facts";
            this.btnViewFacts.Click += new System.EventHandler(this.OnBtnViewFactsClicked);
            // 
            // btnViewReferences
            // 
            this.btnViewReferences.Location = new System.Drawing.Point(280, 9);
            this.btnViewReferences.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnViewReferences.Name = "btnViewReferences";
            this.btnViewReferences.Size = new System.Drawing.Size(120, 23);
            this.btnViewReferences.TabIndex = 22;
            this.btnViewReferences.TabStop = true;
            this.btnViewReferences.Text = "View References";
            this.btnViewReferences.Click += new System.EventHandler(this.OnBtnViewReferencesClicked);
            // 
            // AssignmentEditor
            // 
            AlroNor.GlobalEvents.OrgCenterGlobalEvents.AssignmentDeleted += new AlroNor.GlobalEvents.AssignmentChangedHandler(OrgCenterGlobalEvents_AssignmentDeleted);   


            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.pnlSaveCancel);
            this.Name = "AssignmentEditor";
            this.Size = new System.Drawing.Size(703, 468);
            this.pnlAssignmentDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtAssignmentDue.Calendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAssignmentDue)).EndInit();
            this.pnlAssignmentDesc.ResumeLayout(false);
            this.pnlResourceDetails.ResumeLayout(false);
            this.pnlAssignmentEditorSections.ResumeLayout(false);
            this.pnlAssignmentName.ResumeLayout(false);
            this.pnlAddSubtasks.ResumeLayout(false);
            this.pnlSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_AssignmentEditorSections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabs)).EndInit();
            this.tabs.ResumeLayout(false);
            this.tabAssignmentAndResources.ResumeLayout(false);
            this.tabWebsites.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridWebsites)).EndInit();
            this.tabTasksAndDetails.ResumeLayout(false);
            this.pnlTasks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbAssignmentType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTasks)).EndInit();
            this.pnlSaveCancel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        #region Public Interface
        /// <summary>
        /// Class row for the assignment. Its Start_date and End_date limit the due date picker, and
        /// its Class_key is copied into new assignments, so it must be set before NewAssignment.
        /// </summary>
        public DataRow ParentRow
        {
            get { return this.parentRow; }
            set { this.parentRow = value; }
        }

        /// <summary>
        /// Write-only switch for the row-leave check. True suppresses the empty Task Summary prompt
        /// when a task row is left.
        /// </summary>
        public bool NotValidateTask
        {
            set
            {
                this.deletingAssignment = value;
            }
        }

        /// <summary>
        /// Shows or hides the bottom bar holding Save, Cancel, View Facts and View References.
        /// </summary>
        public bool SaveCancelPanelEnabled
        {
            get { return this.pnlSaveCancel.Visible; }
            set { this.pnlSaveCancel.Visible = value; }
        }

        /// <summary>
        /// Setting the id reloads and rebinds everything. It requires GetAssignmentDetails to
        /// return at least one row.
        /// </summary>
        public int AssignmentId
		{
			get{ return this.assignmentId; }
			set
			{
                this.assignmentId = value;
				// Loads a fresh assignment table. BindData then builds new views over it and
				// reloads the task, document and website tables for the same id.
				this.dtAssignments = AlroNor.DataAccess.GetAssignmentDetails(this.assignmentId);
				this.BindData(dtAssignments.Rows[0]);
			}
		}

        /// <summary>
        /// Reads the single row that was loaded or created for this editor.
        /// </summary>
        public DataRow AssignmentRow
        {
            get { return this.dtAssignments.Rows[0]; }
        }

        /// <summary>
        /// Binds every control and grid to freshly loaded data for assignmentId. The order matters:
        /// the assignment view is bound first, the date limits follow from the class row, then the
        /// data set supplies tasks, documents and websites, and the tabs are rebuilt last.
        /// </summary>
        private void BindData(DataRow assignRow) 
		{
			// Opens the date limits fully before rebinding, so limits left over from another class
			// do not clip the newly bound due date.
			this.dtAssignmentDue.MaxValue = DateTime.MaxValue;
			this.dtAssignmentDue.MinValue = DateTime.MinValue;
			// Each load starts on the details tab. When this changes the selection, the tab
			// handler raises OrgCenterTitleChanged.
			this.tabs.SelectedTab = this.tabAssignmentAndResources;
			this.currentAssignmentDataView_ = new DataView(dtAssignments);
			this.currentAssignmentDataView_.Sort = "Assign_key";
			// Edits pushed from the bound controls reach this view and raise
			// AssignmentDataChanged.
			this.currentAssignmentDataView_.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.currentAssignmentDataView__ListChanged);
			// BindingContext returns the same manager for the same view, so every later lookup of
			// this view shares this position.
			CurrencyManager cmAssignment = (CurrencyManager)this.BindingContext[this.currentAssignmentDataView_];
			// Find needs the Sort on Assign_key set above. It returns -1 when the key is missing,
			// which leaves no current row.
			cmAssignment.Position = this.currentAssignmentDataView_.Find(this.assignmentId);
			
            // ColumnChanging fires before each new value is stored, so listeners hear of an edit
            // before the row holds it.
            this.dtAssignments.ColumnChanging += new System.Data.DataColumnChangeEventHandler(this.AssignmentEditor_ColumnChanging);

            // Each binding list is cleared before a binding is added, because binding the same
            // property twice throws.
            this.txtAssignmentName.DataBindings.Clear();
			this.txtAssignmentName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.currentAssignmentDataView_, "Assignment"));
			this.txtAssignmentDescription.DataBindings.Clear();
			this.txtAssignmentDescription.DataBindings.Add("Text",this.currentAssignmentDataView_, "Notes");
			this.cbMainTaskType.DataBindings.Clear();
			// SelectedValue follows the combo's ValueMember, Id, so DocTypeId receives a type id
			// rather than a display name.
			this.cbMainTaskType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.currentAssignmentDataView_, "DocTypeId"));
			this.dtAssignmentDue.DataBindings.Clear();
			// BindableValue carries a nullable date, which lets OnNoneButtonClick set the bound
			// due date to null.
			this.dtAssignmentDue.DataBindings.Add(new System.Windows.Forms.Binding("BindableValue", this.currentAssignmentDataView_, "Due_date"));
			// When the caller supplies no class row, it is loaded from the assignment's Class_key.
			// Its start and end dates then limit the due date.
			if (this.ParentRow == null) 
			{
			    // Requires GetClassDetails to return at least one row for the assignment's
			    // Class_key, since Rows[0] is read directly.
			    this.ParentRow = AlroNor.DataAccess.GetClassDetails(Convert.ToInt32(assignRow["Class_key"])).Rows[0];
			}
			// A class with only a start date keeps MaxValue at DateTime.MaxValue from the reset
			// above, so only dates before its start are blocked.
			if (this.ParentRow["Start_date"] != null && !this.ParentRow["Start_date"].Equals(DBNull.Value)) 
			{
				dtAssignmentDue.MinValue = Convert.ToDateTime(this.ParentRow["Start_date"]);
			}
			if (this.ParentRow["End_date"] != null && !this.ParentRow["End_date"].Equals(DBNull.Value)) 
			{
				dtAssignmentDue.MaxValue = Convert.ToDateTime(this.ParentRow["End_date"]);
			}
            this.chkBxStatus.DataBindings.Clear();
            this.chkBxStatus.DataBindings.Add("Checked", this.currentAssignmentDataView_, "Completed");
			// A second load for the same id. The tasks, documents and websites all come from this
			// data set, as tables 0, 1 and 2.
			this.dsAssign = AlroNor.DataAccess.GetAssignmentDS(this.assignmentId);
			this.dtTasks = this.dsAssign.Tables[0];
			this.currentAssignmentTaskDataView_ = new DataView(this.dtTasks);

			// Reuses the local variable for the task view's manager. Its position changes switch
			// the Delete task button on and off.
			cmAssignment = (CurrencyManager)this.BindingContext[this.currentAssignmentTaskDataView_];
			cmAssignment.PositionChanged +=new EventHandler(this.taskSelectedChanged);
			this.currentAssignmentTaskDataView_.ListChanged +=new System.ComponentModel.ListChangedEventHandler(this.currentAssignmentTaskDataView__ListChanged);
			// The grid binds to the same view, so selecting a grid row moves this manager's
			// position.
			this.gridTasks.DataSource = this.currentAssignmentTaskDataView_;
			if (this.currentAssignmentTaskDataView_.Count > 0) 
			{
				// Row heights are fitted only when there are tasks. The range covers grid rows 1
				// to Count, one per task.
				this.gridTasks.Model.RowHeights.ResizeToFit(GridRangeInfo.Rows(1, this.currentAssignmentTaskDataView_.Count));
			}
			
			this.dtResources= this.dsAssign.Tables[1];
            // The document grid receives the whole table and filters it to this assignment's key.
            this.resourceManagerGrid.DataSourceTbl = this.dtResources; 
            this.resourceManagerGrid.SetFilter("Assign_key", this.assignmentId);
			
			// The document grid works on the table directly rather than on a view held here, so
			// its edits are caught at the table.
			this.dtResources.RowChanged +=new DataRowChangeEventHandler(this.assignment_resources_RowChanged);
			this.dtUrls = this.dsAssign.Tables[2];
			this.currentAssignmentURLView_ = new DataView(this.dtUrls);
			cmAssignment = (CurrencyManager)this.BindingContext[this.currentAssignmentURLView_];
			cmAssignment.PositionChanged += new System.EventHandler(this.websiteSelectedChanged);
			// Starts with no website selected. The handler is called directly so Delete site
			// begins disabled.
			cmAssignment.Position = -1;
			this.websiteSelectedChanged(this, EventArgs.Empty);
			// Bound after the position reset and the direct handler call, so Delete site starts
			// disabled.
			this.gridWebsites.DataSource = this.currentAssignmentURLView_;

            // Popups that are already open switch to the newly bound assignment.
            if (this.factsPopupForm_ != null && !this.factsPopupForm_.IsDisposed && this.factsPopupForm_.Visible)
            {
                this.factsPopupForm_.SelectedAssignment = assignRow;
            }
            if (this.citationPicker_ != null && !this.citationPicker_.IsDisposed && this.citationPicker_.Visible)
            {
                this.citationPicker_.SelectedAssignment = assignRow;
            }

			// Runs after the task view is bound, because tab visibility depends on its count.
			this.ReInitializeTabs();            
			this.txtAssignmentName.Focus();
		}
        /// <summary>
        /// Shared by every edit handler below. An exception thrown by a listener is caught and
        /// shown here instead of reaching the control that fired the edit.
        /// </summary>
        public void RaiseAssignmentDataChangedEvent()
        {
            try
            {
                // Raised for any edit in the bound controls, grids or tables. Listeners should
                // expect many calls while the user types.
                if (this.AssignmentDataChanged != null)
                {
                    this.AssignmentDataChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }


        /// <summary>
        /// Carries no details, so listeners must read the editor again to learn what changed.
        /// </summary>
        public event System.EventHandler AssignmentDataChanged;

        /// <summary>
        /// Raises MenuContextChanged with fresh arguments so menus can query IsActionEnabled again.
        /// Listener errors go to the error dialog.
        /// </summary>
        public void RaiseMenuContextChanged()
        {
            try
            {
                if (this.MenuContextChanged != null)
                {
                    this.MenuContextChanged(this, new MenuContext.MenuContextChangedArgs());
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        public event RenvaBex.MenuContext.MenuContextChangedHandler MenuContextChanged;

        public bool IsActionEnabled(RenvaBex.MenuContext.AssignmentActions action)
        {
            try
            {
                // This editor offers only Delete. Add and Edit are reported as disabled, and any
                // other action is reported as an error.
                switch (action)
                {
                    case MenuContext.AssignmentActions.AddAssignment:
                        return false;
                    case MenuContext.AssignmentActions.DeleteAssignment:
                        return true;
                    case MenuContext.AssignmentActions.EditAssignment:
                        return false;
                    default:
                        throw new Exception("Unhandled assignment action of " + action + " for summary");
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }
        }
        #endregion
        #region Assignment Actions
        /// <summary>
        /// Starts a new assignment without a due date, which OnSaveValidate then requires before
        /// saving.
        /// </summary>
        public bool NewAssignment()
        {
            return NewAssignment(null);
        }
        /// <summary>
        /// Creates one placeholder row keyed -1 for the class in ParentRow, adds it to a freshly
        /// loaded table and binds it. A given dueDate fills Due_date; otherwise Due_date stays
        /// DBNull.
        /// </summary>
        public bool NewAssignment(NullableDateTime dueDate)
        {
            try
            {
                this.dtAssignmentDue.MaxValue = DateTime.MaxValue;
                this.dtAssignmentDue.MinValue = DateTime.MinValue;
                // -1 marks an unsaved assignment. SaveChanges later replaces it with the key
                // returned by the insert.
                this.assignmentId = -1;
                // Loads the table for id -1 for its columns. The row added below is read back as
                // Rows[0], which is that row when the table comes back empty.
                this.dtAssignments = AlroNor.DataAccess.GetAssignmentDetails(this.assignmentId);
                DataRow dr = this.dtAssignments.NewRow();
                dr["Completed"] = 0;
                // Matches the placeholder id, so the Find in BindData, searching for -1, lands on
                // this row.
                dr["Assign_key"] = -1;
                // An empty name fails OnSaveValidate until the user types one.
                dr["Assignment"] = "";
                // Reads the class from ParentRow, so ParentRow must be set before a new assignment
                // is created.
                dr["Class_key"] = this.ParentRow["Class_key"];
                if (dueDate != null)
                {
                    dr["Due_date"] = (DateTime)dueDate;
                }
                // Rows.Add marks the row Added, so GetChanges in SaveChanges returns it for
                // InsAssignment.
                this.dtAssignments.Rows.Add(dr);
                if (this.ParentRow["Start_date"] != null && !this.ParentRow["Start_date"].Equals(DBNull.Value))
                {
                    this.dtAssignmentDue.MinValue = Convert.ToDateTime(this.ParentRow["Start_date"]);
                }
                if (this.ParentRow["End_date"] != null && !this.ParentRow["End_date"].Equals(DBNull.Value))
                {
                    this.dtAssignmentDue.MaxValue = Convert.ToDateTime(this.ParentRow["end_date"]);
                }
                this.txtAssignmentName.Focus();
                this.BindData(this.dtAssignments.Rows[0]);
                // After binding, -1 leaves the assignment type with no selection.
                this.cbMainTaskType.SelectedValue = -1;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
            // Returns false on every path, whether or not the row was created.
            return false;
        }
        public void SetFocusToAssignmentName()
        {
            this.txtAssignmentName.Focus();
        }
        #endregion
        #region [Private Methods]
        /// <summary>
        /// Used by AddUrl before a row is appended. The task due date drop-down commits with the
        /// same two steps.
        /// </summary>
        private void AcceptChanges(Syncfusion.Windows.Forms.Grid.GridDataBoundGrid grid)
		{
			// Ends the cell edit first, then the binder's row edit, so the value reaches the bound
			// DataRow.
			grid.CurrentCell.EndEdit();
			grid.Binder.EndEdit();
		}        

		
        #endregion
        /// <summary>
        /// Raised by the Save button after validation and SaveChanges both succeed, always with -1.
        /// </summary>
        public event RenvaBex.AssignmentEditCompleteHandler AssigmentEditComplete;

		/// <summary>
		/// Raised after Cancel has rejected pending changes, including when a delete started in
		/// this editor completes.
		/// </summary>
		public event System.EventHandler AssigmentEditCancelled; 
		#region IOrgCenterTitleProvider implementation
		/// <summary>
		/// Builds the host title from the selected tab and the saved name. The host reads it again
		/// when OrgCenterTitleChanged fires. For example, a saved assignment named Lab 3 on the
		/// Websites tab gives "Websites for Lab 3".
		/// </summary>
		public string GetOrgCenterTitle()
		{
			if (this.tabs.SelectedTab == this.tabAssignmentAndResources)
			{
				// An id of -1 means the assignment has not been saved yet, so there is no name to
				// show.
				if (this.assignmentId == -1)
				{
					return "New Assignment";
				}
				else
				{
					// Reads the table, not the text box, so the title shows the value last pushed
					// into the row.
					return "Editing Assignment  > " + this.dtAssignments.Rows[0]["Assignment"];
				}
			}
			else if (this.tabs.SelectedTab == this.tabWebsites)
			{
				if (this.assignmentId == -1)
				{
					return "Websites for New Assignment";
				}
				else
				{
					return "Websites for " + this.dtAssignments.Rows[0]["Assignment"];
				}
			}
			else if (this.tabs.SelectedTab == this.tabTasksAndDetails)
			{
				if (this.assignmentId == -1)
				{
					return "Sub Tasks for New Assignment";
				}
				else
				{
					return "Sub Tasks for " + this.dtAssignments.Rows[0]["Assignment"];
				}
			}
			else
			{
				// Any tab other than the three known ones is reported as an error.
				throw new Exception("Unrecognized tab " + this.tabs.Name + " of " + this.tabs.SelectedTab.GetType() + " type");
			}
		}

		/// <summary>
		/// Raised on every tab change, including tab switches made by code.
		/// </summary>
		public event System.EventHandler OrgCenterTitleChanged;
		#endregion
		/// <summary>
		/// Blocks saving without a name or a due date. It moves to the details tab so the warned
		/// control is visible before it takes focus.
		/// </summary>
		private bool OnSaveValidate()
		{
			// The assignment name and due date are required
			if (this.txtAssignmentName.Text.Trim().Equals(string.Empty))
			{
                this.tabs.SelectedTab = this.tabAssignmentAndResources;
				MessageBox.Show("Please Enter Assignment Name","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.txtAssignmentName.Focus();
				return false;
			}
            
			// Checks the bound row, not the picker, because the None button clears the bound value
			// to DBNull while the picker still shows a date.
			if(this.dtAssignments.Rows[0]["Due_date"].Equals(DBNull.Value))
			{
                this.tabs.SelectedTab = this.tabAssignmentAndResources;
				MessageBox.Show("Please Select Due Date","ElneDor",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.dtAssignmentDue.Focus();
				return false;
			}
            return true;
		}
		/// <summary>
		/// Commits pending edits, writes the assignment and then each child table that has changes,
		/// and announces the saved key. Returns false when the selected task has no summary or any
		/// step throws.
		/// </summary>
		public bool SaveChanges()
		{
            try
            {
                //check for null on subtask titles
                CurrencyManager cmTask = (CurrencyManager)this.BindingContext[this.currentAssignmentTaskDataView_];
                DataRow drTask;
                // Only the currently selected task is checked for a summary. Other task rows are
                // not validated here.
                if (cmTask.Position != -1)
                {
                    drTask = ((DataRowView)cmTask.Current).Row;
                    if (drTask["TaskName"] == null || drTask["TaskName"].Equals(DBNull.Value) || drTask["TaskName"].ToString().Trim().Equals(string.Empty))
                    {
                        this.tabs.SelectedTab = this.tabTasksAndDetails;
                        MessageBox.Show("Please enter Task Summary", "ElneDor");
                        return false;
                    }
                }
                CurrencyManager cm = (CurrencyManager)this.BindingContext[this.currentAssignmentDataView_];
                // Pushes any pending edit in the bound name, description, type, status and date
                // controls into the row. Without it, GetChanges could miss the latest typing.
                cm.EndCurrentEdit();

                // Each binding of the document grid has its pending edit committed, for the same
                // reason.
                foreach (Binding b in this.resourceManagerGrid.DataBindings)
                {
                    CurrencyManager cmResource = (CurrencyManager)b.BindingManagerBase;
                    cmResource.EndCurrentEdit();
                }
                // An assignment id of -1 means the row has never been saved. The insert must run
                // first, because its returned key replaces the -1 placeholder in every child row
                // before those rows are written.
                if (this.assignmentId == -1)
                {
                    // The changes copy holds the single Added row. The returned key becomes
                    // assignmentId for the child rows and the global event below.
                    this.assignmentId = AlroNor.DataAccess.InsAssignment(this.dtAssignments.GetChanges());
                    foreach (DataRow dr in this.dtTasks.Rows)
                    {
                        // Deleted rows are skipped because reading a field of a deleted DataRow
                        // throws. Their Assign_key is not needed for the delete.
                        if (dr.RowState!= DataRowState.Deleted)
                        {
                            // Only rows still carrying the -1 placeholder are re-keyed. Rows
                            // already holding a real key are left unchanged.
                            if (dr["Assign_key"].ToString() == "-1")
                            {
                                // For example, a task added before the first save carries
                                // Assign_key -1. After an insert that returns 42, it carries 42.
                                dr["Assign_key"] = this.assignmentId;
                            }
                        }
                    }
                    foreach (DataRow dr in this.dtUrls.Rows)
                    {
                        if (dr.RowState != DataRowState.Deleted)
                        {
                            if (dr["Assign_key"].ToString() == "-1")
                            {
                                dr["Assign_key"] = this.assignmentId;
                            }
                        }
                    }
                    foreach (DataRow dr in this.dtResources.Rows)
                    {
                        if (dr.RowState != DataRowState.Deleted)
                        {
                            if (dr["Assign_key"].ToString() == "-1")
                            {
                                dr["Assign_key"] = this.assignmentId;
                            }
                        }
                    }
                }
                else
                {
                    // GetChanges returns null when the table has no added, modified or deleted
                    // rows, so an unchanged assignment causes no update call.
                    if (this.dtAssignments.GetChanges() != null)
                    {
                        // GetChanges runs twice, and the second call builds the copy that is sent.
                        AlroNor.DataAccess.UpdAssignment(this.dtAssignments.GetChanges());
                    }
                }
                // Tasks, documents and websites are each sent only when they have pending changes.
                // This runs after the assignment insert, so new child rows already hold the real
                // key.
                if (this.dtTasks.GetChanges() != null)
                {
                    // The changes include Added, Modified and Deleted rows, so tasks removed
                    // through DeleteSelectedTask are sent in this same call.
                    AlroNor.DataAccess.InsUpdAssignmentTasks(this.dtTasks.GetChanges());
                }
                if (this.dtResources.GetChanges() != null)
                {
                    AlroNor.DataAccess.InsUpdAssignmentResources(this.dtResources.GetChanges());
                }
                if (this.dtUrls.GetChanges() != null)
                {
                    AlroNor.DataAccess.InsUpdAssignmentURLs(this.dtUrls.GetChanges());
                }
                // Other views are notified only after every table has been written, and always
                // with the real key, even for a new assignment.
                AlroNor.GlobalEvents.OrgCenterGlobalEvents.RaiseAssignmentChangedEvent(this.assignmentId);
                
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }

            return true;
		}
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The calls short-circuit in order. Nothing is saved unless validation passes, and
                // listeners hear of completion only after a successful save, always with -1.
                if (this.OnSaveValidate() && this.SaveChanges() && this.AssigmentEditComplete != null)
                {
                    this.AssigmentEditComplete(this, -1);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Rolls back the assignment table and all three child tables, then refreshes the bindings.
        /// </summary>
        private void CancelSave()
        {
            try
            {
                // An id below zero marks a new, unsaved assignment. Either way, all pending row
                // changes are discarded.
                bool isNewAssignment = this.assignmentId < 0;
                if (isNewAssignment)
                {
                    // RejectChanges drops Added rows and restores Modified and Deleted rows to
                    // their original values. Unsaved tasks and websites therefore disappear, and
                    // the task ListChanged handler rebuilds the tabs.
                    this.dtAssignments.RejectChanges();
                    this.dsAssign.RejectChanges();
                }
                else
                {
                    this.dtAssignments.RejectChanges();
                    this.dsAssign.RejectChanges();
                }
                CurrencyManager cm = (CurrencyManager)this.BindingContext[this.currentAssignmentDataView_];
                // Refresh makes the bound controls show the reverted values.
                cm.Refresh();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Cancel button handler. The global delete handler also calls it with null arguments, so
        /// it must not use sender or e.
        /// </summary>
        private void btnCancelSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.CancelSave();
                if (this.AssigmentEditCancelled != null)
                {
                    this.AssigmentEditCancelled(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Appends a blank task through the task CurrencyManager and opens its summary cell. Both
        /// add-task buttons use it.
        /// </summary>
        public void AddTask()
        {
            try
            {
                // A new task is not added while the current one still lacks a summary.
                CurrencyManager cmTask = (CurrencyManager)this.BindingContext[this.currentAssignmentTaskDataView_];
                DataRow drTask;
                if (cmTask.Position != -1)
                {
                    drTask = ((DataRowView)cmTask.Current).Row;
                    if (drTask["TaskName"] == null || drTask["TaskName"].Equals(DBNull.Value) || drTask["TaskName"].ToString().Trim().Equals(string.Empty))
                    {

                        MessageBox.Show("Please enter Task Summary", "ElneDor");
                        return;
                    }
                }

                // AddNew adds a row to the view and makes it current. The ListChanged it raises
                // lets ReInitializeTabs show the sub-tasks tab once the count reaches 1.
                cmTask.AddNew();
                DataRow dr = ((DataRowView)cmTask.Current).Row;
                // The new task takes the current id, which is -1 for an unsaved assignment.
                // SaveChanges replaces that value.
                dr["Assign_key"] = this.assignmentId;
                // EndCurrentEdit commits the pending new row into dtTasks, so GetChanges counts it
                // as Added.
                cmTask.EndCurrentEdit();
                cmTask.Refresh();
                // Column 2 maps to GridBoundColumns[1], the Task Summary column, by the same
                // index-minus-1 rule the width handler uses.
                this.gridTasks.CurrentCell.MoveTo(this.gridTasks.CurrentCell.RowIndex, 2);

                // Editing starts at once so the user can type the summary. Leaving the row blank
                // triggers the row-leave prompt.
                this.gridTasks.CurrentCell.BeginEdit();
                this.gridTasks.Focus();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Appends a website row with the given URL. When focusIndex is not 0, it opens that cell
        /// with the caret at the end. Used by the New website button and by dropped URLs.
        /// </summary>
        public void AddUrl(string url, int focusIndex)
        {
            try
            {
                // Commits any cell still being edited before a new row is appended, so the edit is
                // not lost when the current row moves.
                this.AcceptChanges(this.gridWebsites);
                CurrencyManager cmUrl = (CurrencyManager)this.BindingContext[this.currentAssignmentURLView_];
                cmUrl.AddNew();
                DataRow dr = ((DataRowView)cmUrl.Current).Row;
                dr["URL"] = url;
                // An unsaved assignment stores -1 here, which SaveChanges replaces with the real
                // key.
                dr["Assign_key"] = this.assignmentId;
                cmUrl.EndCurrentEdit();
                cmUrl.Refresh();

                // A focus index of 0 adds the row without opening any cell. 1 opens the URL cell
                // and 2 opens the Note cell.
                if (focusIndex != 0)
                {
                    this.gridWebsites.CurrentCell.MoveTo(this.gridWebsites.CurrentCell.RowIndex, focusIndex);

                    this.gridWebsites.CurrentCell.BeginEdit(true);
                    this.gridWebsites.Focus();
                    // Casts the active cell renderer to a text box renderer. Both the URL and Note
                    // cells use text box cell types.
                    Syncfusion.Windows.Forms.Grid.GridTextBoxCellRenderer cellRenderer = (Syncfusion.Windows.Forms.Grid.GridTextBoxCellRenderer)this.gridWebsites.CurrentCell.Renderer;
                    cellRenderer.TextBox.SelectionStart = cellRenderer.TextBox.Text.Length;
                    cellRenderer.TextBox.SelectionLength = 0;
                }

                // Brings the MDI parent forward, which matters when the URL arrived by a drag from
                // another window; a parent that has the focus already keeps it in the new cell.
                if (this.FindForm().MdiParent != null && !this.FindForm().MdiParent.ContainsFocus)
                {
                    this.FindForm().MdiParent.Activate();
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Asks for confirmation, then removes the website at the URL manager's position. The
        /// delete reaches storage on the next save.
        /// </summary>
        public void DeleteSelectedUrl()
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to delete this URL?", "Confirm Deletion", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    CurrencyManager cmUrl = (CurrencyManager)this.BindingContext[this.currentAssignmentURLView_];

                    // A position of -1 means nothing is selected, so nothing is removed.
                    if (cmUrl.Position != -1)
                    {
                        // RemoveAt deletes through the view. An Added row vanishes outright, while
                        // a saved row is marked Deleted and later sent by InsUpdAssignmentURLs.
                        cmUrl.RemoveAt(cmUrl.Position);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Same flow for the selected task. Removing the last task hides the sub-tasks tab through
        /// the ListChanged handler.
        /// </summary>
        public void DeleteSelectedTask()
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to delete this task?", "Confirm Deletion", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    CurrencyManager cmUrl = (CurrencyManager)this.BindingContext[this.currentAssignmentTaskDataView_];
                    if (cmUrl.Position != -1)
                    {
                        cmUrl.RemoveAt(cmUrl.Position);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Always throws. IsActionEnabled reports Edit as disabled for this editor.
        /// </summary>
        public bool EditAssignment()
        {
            // Editing is already active in this control, so a further edit request is refused.
            throw new Exception("Already editing");
        }
        /// <summary>
        /// Requests deletion of this assignment through the host's action handler and returns its
        /// result. deletingAssignment is not reset here, so the row-leave check stays off until
        /// NotValidateTask is set to false.
        /// </summary>
        public bool DeleteAssignment()
        {
            // Both flags are set before the delete runs. The first stops the task row-leave
            // prompt; the second marks this editor as the one that asked for the delete.
            this.deletingAssignment = true;
            this.isDeletedHere = true;
            try
            {
				// Assumes the control's grandparent is a ClassHome, which performs the delete.
				return ((ClassHome)this.Parent.Parent).ActionHandler.PerformAction(
					new RenvaBex.Actions.SimpleRecordAction(RenvaBex.Actions.OrgCenterRecordActionType.Delete,
						RenvaBex.Actions.OrgCenterRecordType.Assignment,
						assignmentId));
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
                return false;
            }
        }
        /// <summary>
        /// Handler for the global delete event. The sender is not used, and the int is passed on as
        /// the class to reload.
        /// </summary>
        private void OrgCenterGlobalEvents_AssignmentDeleted(object sender, int classID)
        {
            try
            {
                // Only the editor that started the delete reacts: it discards pending edits,
                // reloads the class and clears the flag.
                if (isDeletedHere)
                {
                    // Calling the Cancel handler rejects pending edits and raises
                    // AssigmentEditCancelled before the class view is reloaded.
                    this.btnCancelSave_Click(null, null);
                    ((ClassHome)this.Parent.Parent).LoadClass(classID, false);
                    
                    // Cleared after the reload, so later deletes from other editors are ignored
                    // here.
                    isDeletedHere = false;
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }        
        /// <summary>
        /// Supplies task grid column widths on request. Each width is computed from the current
        /// client width whenever the grid asks, so Task Summary grows and shrinks with the control.
        /// </summary>
        private void TaskGridModel_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
            try
            {
                // Index 0 is the row-header column and keeps its default size. Bound columns start
                // at 1, hence the index minus 1.
                if (e.Index != 0)
                {
                    // Columns are matched by header text, so renaming a header in the designer
                    // without updating these cases raises the exception below.
                    switch (this.gridTasks.GridBoundColumns[e.Index - 1].HeaderText)
                    {
                        case "Task Summary":
                            // Task Summary takes whatever width the three fixed columns leave. For
                            // example, a client width of 600 gives 600 - 90 - 90 - 120 = 300.
                            e.Size = this.gridTasks.ClientRectangle.Width - 90 - 90 - 120;
                            break;
                        case "Due date":
                            e.Size = 90;
                            break;
                        case "Task Type":
                            e.Size = 120;
                            break;
                        case "Completed":
                            e.Size = 90;
                            break;
                        default:
                            throw new Exception("Column for 1 based index " + e.Index + " not found,. Did you change a column header for tasks?");
                    }
                    // Handled tells the grid to use e.Size instead of its stored width.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
		}
		/// <summary>
		/// Same scheme for the websites grid, with URL and Note sharing the free width equally.
		/// </summary>
		private void GridWebsites_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
            try
            {
                if (e.Index == 0)
                {
                    return;
                }
                switch (this.gridWebsites.GridBoundColumns[e.Index - 1].HeaderText)
                {
                    case "Website URL":
                        // URL and Note split the width left after the 40-pixel button column. For
                        // example, a client width of 440 gives (440 - 40) / 2 = 200 each.
                        e.Size = (this.gridWebsites.ClientRectangle.Width - 40) / 2;
                        break;
                    case "Note":
                        // Integer division: a client width of 441 gives (441 - 40) / 2 = 200 for
                        // each, leaving one pixel unused.
                        e.Size = (this.gridWebsites.ClientRectangle.Width - 40) / 2;
                        break;
                    // The Open Site button column has no header text, so it is matched by the
                    // empty string.
                    case "":
                        e.Size = 40;
                        break;
                    default:
                        throw new Exception("Column for 1 based index " + e.Index + " not found. Did you change the column header for websites?");
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
		}

		/// <summary>
		/// Replaces the task grid's own paste with a text insert into the open cell editor.
		/// </summary>
		private void Model_ClipboardPaste(object sender,Syncfusion.Windows.Forms.Grid.GridCutPasteEventArgs e)
		{
            try
            {
                if (this.gridTasks.CurrentCell.HasCurrentCell)
                {
                    // A paste into a task cell inserts only the plain text at the caret, replacing
                    // any selection. The row is then refitted so wrapped text stays visible.
                    DataObject dataObject = (DataObject)Clipboard.GetDataObject();
                    // Non-text clipboard content leaves Handled false, so the grid's own paste
                    // handling is not suppressed.
                    if (dataObject.GetDataPresent(DataFormats.Text))
                    {
                        string dataStr = (string)dataObject.GetData(DataFormats.Text);
                        Syncfusion.Windows.Forms.Grid.GridTextBoxCellRenderer cellRenderer = (Syncfusion.Windows.Forms.Grid.GridTextBoxCellRenderer)this.gridTasks.CurrentCell.Renderer;
                        cellRenderer.TextBox.SelectedText = dataStr;
                        e.Handled = true;
                    }
                    // The row is refitted whether or not text was pasted.
                    this.gridTasks.Model.RowHeights.ResizeToFit(GridRangeInfo.Rows(this.gridTasks.CurrentCell.RowIndex, this.gridTasks.CurrentCell.RowIndex));
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
		}
       
		/// <summary>
		/// Refits the row that was just left and sets the combo button bar height again.
		/// </summary>
		private void gridTasks_CurrentCellMoved(object sender,Syncfusion.Windows.Forms.Grid.GridCurrentCellMovedEventArgs e)
		{
            try
            {
                GridCurrentCell cell = this.gridTasks.CurrentCell;

                // MoveFromRowIndex is the row the current cell left, so that row is resized to its
                // final text.
                this.gridTasks.Model.RowHeights.ResizeToFit(GridRangeInfo.Rows(cell.MoveFromRowIndex, cell.MoveFromRowIndex));
                // The combo button bar height of 18 is set again here as well as at start-up.
                GridComboBoxCellModel gcbcellmodel = (GridComboBoxCellModel)this.gridTasks.Model.CellModels["ComboBox"];
                gcbcellmodel.ButtonBarSize = new Size(gcbcellmodel.ButtonBarSize.Width, 18);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
		}

		/// <summary>
		/// Keeps wrapping task rows sized while the user types, and lets Delete or Backspace clear
		/// a task's due date.
		/// </summary>
		private void gridTasks_CurrentCellKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            try
            {
                GridCurrentCell cell = this.gridTasks.CurrentCell;
                // The cell's editor as a text box. The line scrolling below acts on it.
                GridTextBoxControl ctrl = cell.Renderer.Control as GridTextBoxControl;

                // In auto-sized, wrapping cells, Enter grows the row by one line of the cell font.
                // Any other key refits the row to its text.
                GridStyleInfo style = this.gridTasks[cell.RowIndex, cell.ColIndex];

                if (style.AutoSize && style.WrapText)
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        // For example, a font with a line height of 14.6 pixels adds 14 to the
                        // row, because the cast truncates.
                        this.gridTasks.Model.RowHeights[cell.RowIndex] += (int)this.gridTasks[cell.RowIndex, cell.ColIndex].Font.GdipFont.GetHeight();
                        ctrl.LineScroll(1);
                    }
                    else
                    {
                        this.gridTasks.BeginUpdate();
                        // BeginUpdate and EndUpdate bracket the refit, so the grid repaints once.
                        this.gridTasks.Model.RowHeights.ResizeToFit(cell.RangeInfo);
                        this.gridTasks.EndUpdate();
                        ctrl.LineScroll(-1);
                    }
                }

                // Delete or Backspace on a due date clears it to DBNull. Typing into that column
                // is cancelled, so this is the only way to empty it.
                if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                {
                    if (this.gridTasks.GridBoundColumns[cell.ColIndex - 1] == this.gbcDueDate)
                    {
                        // Grid row 1 is the first data row, so the view index is RowIndex - 1.
                        DataView table = (DataView)this.gridTasks.DataSource;
                        DataRow record = table[cell.RowIndex - 1].Row;
                        record["Due_date"] = System.DBNull.Value;

                        this.gridTasks.CurrentCell.ConfirmChanges();

                        this.gridTasks.CurrentCell.EndEdit();
                        // Handled stops the grid from also acting on the key.
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
		}
        /// <summary>
        /// This button is shown only while no tasks exist. With no current task, AddTask skips its
        /// summary check and adds the first task, which brings the sub-tasks tab back before it is
        /// selected.
        /// </summary>
        private void OnBtnAddSubTasksClicked(object sender, EventArgs e)
        {
            try
            {
                this.AddTask();
                this.tabs.SelectedTab = this.tabTasksAndDetails;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        private void OnBtnAddNewTaskClicked(object sender, EventArgs e)
        {
            try
            {
                this.AddTask();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Any add, delete, move or edit in the task view re-evaluates tab visibility.
        /// </summary>
        private void currentAssignmentTaskDataView__ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            try
            {
                this.ReInitializeTabs();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Write-only. True paints the selected tab red and highlights the document grid; false
        /// restores the control colour. It acts on whichever tab is selected at that moment.
        /// </summary>
        public bool DropTargetHighlighted
        {
            set
            {
                if (value)
                {
                    this.tabs.SelectedTab.BackColor = System.Drawing.Color.Red;
                    this.resourceManagerGrid.DropTargetHighlighted = true;
                }
                else
                {
                    this.tabs.SelectedTab.BackColor = System.Drawing.SystemColors.Control;
                    this.resourceManagerGrid.DropTargetHighlighted = false;
                }
            }
        }
        #region Drag and Drop
        /// <summary>
        /// Handles drops on the tab control. Files go to the document grid and URLs become website
        /// rows; data carrying both formats is handled both ways.
        /// </summary>
        private void tabs_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The highlight is cleared first, so it is gone whichever kind of data was dropped.
            this.DropTargetHighlighted = false;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Dropped files are passed to the document grid, which adds them as resources.
                this.resourceManagerGrid.DragComplete(e);
            }
            if (e.Data.GetDataPresent("UniformResourceLocator"))
            {
                try
                {
                    System.Text.StringBuilder URL = new System.Text.StringBuilder();
                    // The UniformResourceLocator format is read as a Stream of bytes.
                    System.IO.Stream s = (System.IO.Stream)e.Data.GetData("UniformResourceLocator");
                    int data;
                    // Reads single bytes until a zero byte or the end of the stream. Each byte is
                    // appended as one char, so only single-byte characters come through unchanged.
                    do
                    {
                        data = s.ReadByte();
                        if (data > 0)
                        {
                            URL.Append((char)data);
                        }
                    } while (data > 0);
                    s.Close();
                    // The Websites tab is selected before the row is added. Focus index 2 then
                    // opens the Note cell of the new row for editing.
                    this.tabs.SelectedTab = this.tabWebsites;
                    this.AddUrl(URL.ToString(), 2);
                }
                catch (Exception except)
                {
                    throw except;
                }
            }
        }

        /// <summary>
        /// Chooses the drop effect and switches to the tab that will receive the data, highlighting
        /// it.
        /// </summary>
        private void tabs_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // Remembers the tab shown before the drag, so a drag that leaves without dropping
                // can restore it.
                this.selectedTabBeforeDragEnter_ = this.tabs.SelectedTab;
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // Files bring up the tab holding the document grid; URLs bring up the Websites
                    // tab below. If both are present, the Websites tab wins because it is set
                    // last.
                    e.Effect = DragDropEffects.Link;
                    this.tabs.SelectedTab = this.tabAssignmentAndResources;
                    this.DropTargetHighlighted = true;
                }
                if (e.Data.GetDataPresent("UniformResourceLocator"))
                {
                    e.Effect = DragDropEffects.Link;
                    this.tabs.SelectedTab = this.tabWebsites;
                    this.DropTargetHighlighted = true;
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// A completed drop does not raise DragLeave, so after a drop the tab chosen on entry stays
        /// selected.
        /// </summary>
        private void tabs_DragLeave(object sender, EventArgs e)
        {
            try
            {
                this.DropTargetHighlighted = false;
                if (this.selectedTabBeforeDragEnter_ != null)
                {
                    // Returns to the tab that was shown before the drag entered.
                    this.tabs.SelectedTab = this.selectedTabBeforeDragEnter_;
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        #endregion
        private void OnGridWebsitesCellButtonClicked(object sender, Syncfusion.Windows.Forms.Grid.GridCellButtonClickedEventArgs e)
        {
            if (e != null)
            {
                // Row indexes below 1 are header clicks and are ignored.
                if (e.RowIndex < 1)
                {
                    return;
                }
            }
            // Grid column index minus 1 gives the bound column, as in the width handlers.
            if (this.gridWebsites.GridBoundColumns[e.ColIndex - 1] == this.gbcGotoSite)
            {
                DataView table = (DataView)this.gridWebsites.DataSource;
                // Grid row 1 is view item 0.
                DataRowView record = table[e.RowIndex - 1];
                DataRow dr = record.Row;

                if (dr["URL"].ToString().Trim() == "")
                {
                    System.Windows.Forms.MessageBox.Show("No URL entered!", "Missing URL");
                    return;
                }
                if (dr["URL"].ToString().ToLower().StartsWith("http://") == false
                    && dr["URL"].ToString().ToLower().StartsWith("ftp://") == false)
                {
                    System.Windows.Forms.MessageBox.Show("Your URL is invalid. It must\nbegin with http:// or ftp://",
                        "Invalid URL");
                    return;
                }

                try
                {
                    // open the URL in the default browser
                    System.Diagnostics.Process p = new Process();
                    // Starting a process with a URL as its file name opens it in the handler
                    // registered for that address type.
                    p.StartInfo.FileName = dr["URL"].ToString().Trim();
                    p.Start();
                }
                catch (Exception)
                {
                    // Any failure to start the process is reported in a message box rather than in
                    // the error dialog.
                    System.Windows.Forms.MessageBox.Show("Could not go to the URL at this time. Please check\nthat your web browser is functioning correctly.", "Could not perform action");
                }

            }
        }
        /// <summary>
        /// Overrides the text drawn in the Open Site cells.
        /// </summary>
        private void GridWebsites_QueryText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
        {
            try
            {
                // The Open Site column is recognised by its Description and shows the label
                // "View".
                if (e.Style.Description == "View Site")
                {
                    e.Text = "View";
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void OnBtnNewSiteClicked(object sender, EventArgs e)
        {
            try
            {
                this.AddUrl("http://", 1);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Delete site button. The confirmation prompt comes from DeleteSelectedUrl.
        /// </summary>
        private void OnBtnDeleteSiteClicked(object sender, EventArgs e)
        {
            try
            {
                this.DeleteSelectedUrl();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Position handler for the website manager. BindData also calls it directly.
        /// </summary>
        private void websiteSelectedChanged(object sender, System.EventArgs e)
        {
            try
            {
                CurrencyManager cmUrl = (CurrencyManager)this.BindingContext[this.currentAssignmentURLView_];
                // Delete site is enabled only while a website row is selected.
                this.btnDeleteSite.Enabled = cmUrl.Position != -1;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Position handler for the task manager, attached in BindData.
        /// </summary>
        private void taskSelectedChanged(object sender, System.EventArgs e)
        {
            try
            {
                CurrencyManager cmTask = (CurrencyManager)this.BindingContext[this.currentAssignmentTaskDataView_];
                // Delete task is enabled only while a task row is selected.
                this.btnDeleteSelectedTask.Enabled = cmTask.Position != -1;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        #region KeyUpEvents
        private void gridWebsites_CurrentCellKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Escape clears the website selection, which also disables Delete site.
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                {
                    CurrencyManager cmUrl = (CurrencyManager)this.BindingContext[this.currentAssignmentURLView_];
                    cmUrl.Position = -1;
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        private void OnBtnDeleteSelectedTaskClicked(object sender, EventArgs e)
        {
            try
            {
                this.DeleteSelectedTask();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        #endregion

        /// <summary>
        /// Any row edit in the task grid counts as a data change.
        /// </summary>
        private void gridTasks_RowEditing(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)
        {
            try
            {
                this.RaiseAssignmentDataChangedEvent();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        private void gridWebsites_RowEditing(object sender, Syncfusion.Windows.Forms.Grid.GridRowEventArgs e)
        {
            try
            {
                this.RaiseAssignmentDataChangedEvent();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Fires for changes seen through the assignment view, including edits pushed in from the
        /// bound controls.
        /// </summary>
        private void currentAssignmentDataView__ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            try
            {
                this.RaiseAssignmentDataChangedEvent();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        private void assignmentsRowChanged(object sender, System.Windows.Forms.ItemChangedEventArgs e)
        {
            try
            {
                this.RaiseAssignmentDataChangedEvent();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Raised after a document row in dtResources changes.
        /// </summary>
        private void assignment_resources_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            try
            {
                this.RaiseAssignmentDataChangedEvent();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// ColumnChanging fires for every column that is set, including values written by bindings
        /// and by code.
        /// </summary>
        private void AssignmentEditor_ColumnChanging(object sender, System.Data.DataColumnChangeEventArgs e)
        {
            try
            {
                this.RaiseAssignmentDataChangedEvent();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Fires on every key press in the name box, before the binding writes the text into the
        /// row.
        /// </summary>
        private void txtAssignmentName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                this.RaiseAssignmentDataChangedEvent();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Fires on every key press in the description box, in the same way as the name box.
        /// </summary>
        private void OnTxtAssignmentDescriptionKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                this.RaiseAssignmentDataChangedEvent();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Fires when the type combo gains focus, before any selection is made.
        /// </summary>
        private void cbMainTaskType_Enter(object sender, System.EventArgs e)
        {
            try
            {
                this.RaiseAssignmentDataChangedEvent();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        private void gridTasks_CurrentCellStartEditing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Syncfusion.Windows.Forms.Grid.GridCurrentCell cell = this.gridTasks.CurrentCell;
                // Due dates can only be set through the calendar drop-down. Direct typing into the
                // cell is cancelled.
                if (this.gridTasks.GridBoundColumns[cell.ColIndex - 1] == this.gbcDueDate)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Runs when a task cell drop-down closes. Only the due date column is committed here.
        /// </summary>
        private void gridTasks_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
        {
            try
            {
                Syncfusion.Windows.Forms.Grid.GridCurrentCell cell = this.gridTasks.CurrentCell;
                if (this.gridTasks.GridBoundColumns[cell.ColIndex - 1] == this.gbcDueDate)
                {
                    // Commits the date chosen in the drop-down to the cell and then to the bound
                    // row straight away.
                    this.gridTasks.CurrentCell.ConfirmChanges();
                    this.gridTasks.Binder.EndEdit();
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Any tab change, by the user or by code, tells the host to read GetOrgCenterTitle again.
        /// </summary>
        private void tabs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (this.OrgCenterTitleChanged != null)
                {
                    this.OrgCenterTitleChanged(this, System.EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Shows the facts popup for the bound assignment, creating it on first use.
        /// </summary>
        private void OnBtnViewFactsClicked(object sender, EventArgs e)
        {
            try
            {
                if (this.factsPopupForm_ == null || this.factsPopupForm_.IsDisposed)
                {
                    this.factsPopupForm_ = new FactsPopupForm();
                    this.factsPopupForm_.InsertFactsPanelEnabled = false;
                    this.factsPopupForm_.TopLevel = true;
                    this.factsPopupForm_.StartPosition = FormStartPosition.CenterScreen;
                    // Owned by the host form, so the popup stays above it. Visible is checked
                    // before it is reused in BindData.
                    this.factsPopupForm_.Owner = this.FindForm();
                    if (this.citationPicker_ != null)
                    {
                        this.factsPopupForm_.Text = "Assignment associated facts";
                    }
                }
                // AssignmentRow reads Rows[0] of dtAssignments, the row that BindData bound.
                this.factsPopupForm_.SelectedAssignment = AssignmentRow;
                this.factsPopupForm_.Visible = true;
                this.factsPopupForm_.Show();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        /// <summary>
        /// Shows the references popup for the bound assignment.
        /// </summary>
        private void OnBtnViewReferencesClicked(object sender, EventArgs e)
        {
            try
            {
                if (this.citationPicker_ == null || this.citationPicker_.IsDisposed)
                {
                    // The picker is created once and reused until it is disposed. Inserting
                    // citations is turned off, so the picker only displays references.
                    this.citationPicker_ = new BelreLix.CitationPicker(BelreLix.ReferenceBuilder.ReferenceFormats.Formats.DefaultStyle);
                    this.citationPicker_.DisableCitationInsertion();
                    this.citationPicker_.TopLevel = true;
                    this.citationPicker_.StartPosition = FormStartPosition.CenterScreen;
                    this.citationPicker_.Owner = this.FindForm();
                    this.citationPicker_.Text = "Assignment associated References";
                }
                this.citationPicker_.SelectedAssignment = AssignmentRow;
                this.citationPicker_.Visible = true;
                this.citationPicker_.Show();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs before the calendar drop-down opens.
        /// </summary>
        private void dtAssignmentDue_BeforePopup(object sender, EventArgs e)
        {
            try
            {
                // When no date is set, the calendar opens on the current date instead of an empty
                // value.
                if (this.dtAssignmentDue.IsNullDate == true)
                {
                    this.dtAssignmentDue.Value = System.DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Closing the calendar counts as an edit whether or not a date was chosen.
        /// </summary>
        private void dtAssignmentDue_PopupClosed(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
        {
            try
            {
                this.RaiseAssignmentDataChangedEvent();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Handler for the calendar's None button.
        /// </summary>
        private void OnNoneButtonClick(object sender, System.EventArgs e)
        {
            // Clears the bound due date, so validation then asks for one before saving.
            this.dtAssignmentDue.BindableValue = null;
        }

        private void panel3_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect =  DragDropEffects.Copy;
        }
        /// <summary>
        /// Stops the task grid from leaving a row whose TaskName is null, DBNull or blank. The
        /// check is skipped while deletingAssignment is set, so removing the whole assignment does
        /// not prompt for a summary.
        /// </summary>
        private void OnGridTasksRowLeave(object sender, GridRowEventArgs e)
        {
            if (this.deletingAssignment == false)
            {
                CurrencyManager cmTask = (CurrencyManager)this.BindingContext[this.currentAssignmentTaskDataView_];
                if (cmTask.Position != -1)
                {
                    DataRow drTask = ((DataRowView)cmTask.Current).Row;
                    if (drTask["TaskName"] == null || drTask["TaskName"].Equals(DBNull.Value) || drTask["TaskName"].ToString().Trim().Equals(string.Empty))
                    {
                        this.tabs.SelectedTab = this.tabTasksAndDetails;
                        MessageBox.Show("Please enter Task Summary", "ElneDor");
                        // Cancel keeps the grid on this row until a summary is entered.
                        e.Cancel = true;
                    }
                }
            }
        }
        /// <summary>
        /// Pointing at the Delete task or Cancel button detaches the row-leave check, so clicking
        /// them is not blocked by the empty Task Summary prompt when the grid loses its current
        /// row.
        /// </summary>
        private void OnButtonMouseEnter(object sender, EventArgs e)
        {
            this.gridTasks.RowLeave -= new GridRowEventHandler(this.OnGridTasksRowLeave);
        }
        /// <summary>
        /// Re-attaches the row-leave check once the pointer leaves the button. Enter and leave must
        /// stay paired, or the handler would be attached twice or not at all.
        /// </summary>
        private void OnButtonMouseLeave(object sender, EventArgs e)
        {
            this.gridTasks.RowLeave += new GridRowEventHandler(this.OnGridTasksRowLeave); 
        }
	}
}
