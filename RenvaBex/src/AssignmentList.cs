/*
 * A WinForms user control that lists assignment rows in a Syncfusion data-bound grid and lets the
 * user filter them to all rows or to rows due within a chosen number of days. The Assignments
 * setter wraps the table in a DataView that the grid binds to. ApplyFilter sets that view's
 * RowFilter, and the radio buttons and the day dropdown call it when they change. Grid row numbers
 * start at 1 below the header, so every handler subtracts one to index the view. Selection,
 * double-click and Escape raise events carrying the selected row. The right-click menu writes a
 * completed or active status through data access and then raises AssignmentStatusChanged.
 */
#region Using Directives

using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using CalvaZo;
using AlroNor;

using Syncfusion.Windows.Forms.Grid;

#endregion Using Directives

namespace RenvaBex
{
	public class AssignmentList : UserControl
	{
        private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton rbAllAssignments;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gridAssignments;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcAssignmentName;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcAssignType;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDue;
		private System.Data.DataView dataView_FilteredAssignments;
		private System.Windows.Forms.ComboBox cbDaysDue;
		private System.Windows.Forms.RadioButton rbDueOnly;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcStatusImage;
		private System.Windows.Forms.ImageList imagesStatus;
		private System.ComponentModel.IContainer components;

        public delegate void AssignmentStatusHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised once after the context menu has written a new status for every selected row. The
        /// local DataRows are not changed, so a listener has to reload the data to see the new
        /// status.
        /// </summary>
        public event AssignmentStatusHandler AssignmentStatusChanged;

		/// <summary>
		/// The values are used as indexes into imagesStatus.Images when the status column is drawn.
		/// </summary>
		public enum StatusImageIndexes 
		{
			Green = 0,
			Orange = 1,
			Red = 2,
			Grey = 3,
		}

		/// <summary>
		/// InitializeDueDaysDropdown must run after InitializeComponent, because it parses the
		/// items that InitializeComponent adds to cbDaysDue. The three model handlers attached here
		/// are detached again in Dispose.
		/// </summary>
		public AssignmentList()
		{
			InitializeComponent();
			InitializeDueDaysDropdown();

            gridAssignments.Model.QueryCellFormattedText += new GridCellTextEventHandler(Model_QueryCellFormattedText);
            gridAssignments.Model.SelectionChanged += new GridSelectionChangedEventHandler(Model_SelectionChanged);
            gridAssignments.Model.QueryColWidth += new GridRowColSizeEventHandler(Model_QueryColWidth);
		}

		#region Events

        public event AssignmentSelectedHandler AssignmentSelected;
        public event AssignmentSelectedHandler AssignmentDoubleClicked;
        public event EventHandler AssignmentDeselected;

        #endregion // Events

		#region Properties

		/// <summary>
		/// Turns each designer item of the form "label, days" into a DictionaryEntry keyed by the
		/// trimmed label, with the integer as its value. For example, "2 weeks, 14" gives Key "2
		/// weeks" and Value 14, since int.Parse allows the leading space. An item with no comma or
		/// a non-numeric second part is rethrown as an exception naming that item. The list then
		/// selects 999, the "Any time" entry.
		/// </summary>
		private void InitializeDueDaysDropdown()
		{
			var _options = new ArrayList();
			foreach (string _item in cbDaysDue.Items)
			{
				try
				{
					string[] _spar = _item.Split(new char[] {','});
					_options.Add(new DictionaryEntry(_spar[0].Trim(), int.Parse(_spar[1])));
				}
				catch (Exception)
				{
					throw new Exception("Invalid item in list for " + cbDaysDue + " [" + _item + "]");
				}
			}
			cbDaysDue.DisplayMember = "Key";
			cbDaysDue.ValueMember = "Value";
			cbDaysDue.DataSource = (DictionaryEntry[])_options.ToArray(typeof(DictionaryEntry));
			cbDaysDue.SelectedValue = 999;
			// No table has been assigned yet at this point, so ApplyFilter returns at its null
			// check.
			ApplyFilter();
		}

		/// <summary>
		/// Checking this radio button unchecks rbDueOnly in the same panel. If rbDueOnly was
		/// checked, its CheckedChanged handler clears the filter and resets the dropdown to 999.
		/// </summary>
		public void ShowAllAssignments()
		{
			rbAllAssignments.Checked = true;
		}

		/// <summary>
		/// Write-only. Each assignment binds the grid to a fresh view and reapplies the current
		/// radio and dropdown choice, so the new rows show up already filtered.
		/// </summary>
		public DataTable Assignments 
		{
			set
			{
				this.dataView_FilteredAssignments = new DataView(value);
				gridAssignments.DataSource = this.dataView_FilteredAssignments;

				ApplyFilter();
			}
		}

		/// <summary>
		/// With "due only" and N days, this keeps rows whose Due_Date is on or before today plus N
		/// days, written as an unpadded year-month-day literal, so overdue rows pass too. The value
		/// 999 and the "all" choice both clear the filter. If neither radio button is checked, the
		/// filter is left unchanged.
		/// </summary>
		protected void ApplyFilter()
		{
			if (this.dataView_FilteredAssignments == null || this.dataView_FilteredAssignments.Table == null)
				return;

			if (rbAllAssignments.Checked)
			{
				this.dataView_FilteredAssignments.RowFilter = "";
			}

			else if (rbDueOnly.Checked)
			{
				if ((int)cbDaysDue.SelectedValue != 999)
				{
					DateTime _dueDateFilter = DateTime.Now.AddDays((int)cbDaysDue.SelectedValue);
					this.dataView_FilteredAssignments.RowFilter = "Due_Date <= '" + _dueDateFilter.Year + "-" + _dueDateFilter.Month + "-" + _dueDateFilter.Day + "'";
				}
				else
				{
					this.dataView_FilteredAssignments.RowFilter = "";
				}
			}
		}
		#endregion Properties

		/// <summary>
		/// Detaches the handlers from the grid, its model, the dropdown and the radio button before
		/// disposing the view and the grid.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (gridAssignments != null)
				{
					gridAssignments.Model.QueryCellFormattedText -= new GridCellTextEventHandler(Model_QueryCellFormattedText);
					gridAssignments.Model.SelectionChanged -= new GridSelectionChangedEventHandler(Model_SelectionChanged);
					gridAssignments.Model.QueryColWidth -= new GridRowColSizeEventHandler(Model_QueryColWidth);
					gridAssignments.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.OnGridAssignmentsMouseUp);
					gridAssignments.DrawCell -= new Syncfusion.Windows.Forms.Grid.GridDrawCellEventHandler(this.gridAssignments_DrawCell);
					gridAssignments.CurrentCellKeyUp -= new System.Windows.Forms.KeyEventHandler(this.gridAssignments_CurrentCellKeyUp);
					gridAssignments.CellDrawn -= new Syncfusion.Windows.Forms.Grid.GridDrawCellEventHandler(this.gridAssignments_CellDrawn);
					gridAssignments.CurrentCellActivating -= new Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventHandler(this.gridAssignments_CurrentCellActivating);
					gridAssignments.CellDoubleClick -= new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.gridAssignments_CellDoubleClick);
					this.dataView_FilteredAssignments.Dispose();
					gridAssignments.Dispose();
				}
				if (cbDaysDue != null)
				{
					cbDaysDue.SelectedIndexChanged -= new System.EventHandler(this.cbDaysDue_SelectedIndexChanged);
				}
				if (rbDueOnly != null)
				{
					rbDueOnly.CheckedChanged -= new System.EventHandler(this.radioButton1_CheckedChanged);
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Row headers are off, so grid columns 1 to 4 are the status image, name, type and due
        /// date columns in the order added. QueryColWidth and CellDrawn depend on that order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Grid.GridStyleInfo _gridAssignments_Style0 = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AssignmentList));
            this.gridAssignments = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
            this.gbcStatusImage = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.imagesStatus = new System.Windows.Forms.ImageList(this.components);
            this.gbcAssignmentName = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcAssignType = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gbcDue = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbDaysDue = new System.Windows.Forms.ComboBox();
            this.rbDueOnly = new System.Windows.Forms.RadioButton();
            this.rbAllAssignments = new System.Windows.Forms.RadioButton();
            this.dataView_FilteredAssignments = new System.Data.DataView();
            ((System.ComponentModel.ISupportInitialize)(this.gridAssignments)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataView_FilteredAssignments)).BeginInit();
            this.SuspendLayout();
            // 
            // gridAssignments
            // 
            this.gridAssignments.AllowDragSelectedCols = true;
            this.gridAssignments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gridAssignments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAssignments.EnableAddNew = false;
            this.gridAssignments.EnableEdit = false;
            this.gridAssignments.EnableRemove = false;
            this.gridAssignments.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
            this.gbcStatusImage,
            this.gbcAssignmentName,
            this.gbcAssignType,
            this.gbcDue});
            this.gridAssignments.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridAssignments.Model.Options.SelectCellsMouseButtonsMask = System.Windows.Forms.MouseButtons.Left;
            this.gridAssignments.Location = new System.Drawing.Point(0, 29);
            this.gridAssignments.MinResizeColSize = 5;
            this.gridAssignments.Name = "gridAssignments";
            this.gridAssignments.Properties.BackgroundColor = System.Drawing.Color.White;
            this.gridAssignments.Properties.RowHeaders = false;
            this.gridAssignments.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.WithoutFocus;
            this.gridAssignments.Size = new System.Drawing.Size(424, 283);
            this.gridAssignments.SmartSizeBox = false;
            this.gridAssignments.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
            this.gridAssignments.TabIndex = 0;
            _gridAssignments_Style0.WrapText = false;
            this.gridAssignments.TableStyle = _gridAssignments_Style0;
            this.gridAssignments.Text = "gridDataBoundGrid1";
            this.gridAssignments.ThemesEnabled = true;
            this.gridAssignments.VerticalThumbTrack = true;
            this.gridAssignments.CellDoubleClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.gridAssignments_CellDoubleClick);
            this.gridAssignments.CurrentCellActivating += new Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventHandler(this.gridAssignments_CurrentCellActivating);
            this.gridAssignments.CellDrawn += new Syncfusion.Windows.Forms.Grid.GridDrawCellEventHandler(this.gridAssignments_CellDrawn);
            this.gridAssignments.CurrentCellKeyUp += new System.Windows.Forms.KeyEventHandler(this.gridAssignments_CurrentCellKeyUp);
            this.gridAssignments.DrawCell += new Syncfusion.Windows.Forms.Grid.GridDrawCellEventHandler(this.gridAssignments_DrawCell);
            this.gridAssignments.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnGridAssignmentsMouseUp);
            // 
            // gbcStatusImage
            // 
            this.gbcStatusImage.StyleInfo.CellType = "Static";
            this.gbcStatusImage.StyleInfo.Description = "Status";
            this.gbcStatusImage.StyleInfo.ImageList = this.imagesStatus;
            // 
            // imagesStatus
            // 
            this.imagesStatus.ImageSize = new System.Drawing.Size(16, 16);
            this.imagesStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesStatus.ImageStream")));
            this.imagesStatus.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // gbcAssignmentName
            // 
            this.gbcAssignmentName.HeaderText = "Assignment";
            this.gbcAssignmentName.MappingName = "Assignment";
            this.gbcAssignmentName.StyleInfo.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // gbcAssignType
            // 
            this.gbcAssignType.HeaderText = "Type";
            this.gbcAssignType.MappingName = "DocTypeName";
            this.gbcAssignType.StyleInfo.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // gbcDue
            // 
            this.gbcDue.HeaderText = "Due Date";
            this.gbcDue.MappingName = "Due_date";
            this.gbcDue.StyleInfo.CellType = "Static";
            this.gbcDue.StyleInfo.Format = "MM/dd/yyyy ";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cbDaysDue);
            this.panel1.Controls.Add(this.rbDueOnly);
            this.panel1.Controls.Add(this.rbAllAssignments);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(424, 29);
            this.panel1.TabIndex = 1;
            // 
            // cbDaysDue
            // 
            this.cbDaysDue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDaysDue.Items.AddRange(new object[] {
            "1 day,1",
            "2 days, 2",
            "3 days, 3",
            "4 days, 4",
            "5 days, 5",
            "6 days, 6",
            "1 week, 7",
            "2 weeks, 14",
            "3 weeks, 21",
            "4 weeks, 28",
            "5 weeks, 35",
            "3 months, 91",
            "6 months, 182",
            "Any time, 999"});
            this.cbDaysDue.Location = new System.Drawing.Point(253, 1);
            this.cbDaysDue.Name = "cbDaysDue";
            this.cbDaysDue.Size = new System.Drawing.Size(83, 21);
            this.cbDaysDue.TabIndex = 1;
            this.cbDaysDue.SelectedIndexChanged += new System.EventHandler(this.cbDaysDue_SelectedIndexChanged);
            // 
            // rbDueOnly
            // 
            this.rbDueOnly.Location = new System.Drawing.Point(116, -1);
            this.rbDueOnly.Name = "rbDueOnly";
            this.rbDueOnly.Size = new System.Drawing.Size(143, 25);
            this.rbDueOnly.TabIndex = 0;
            this.rbDueOnly.Text = "Overdue or due within";
            this.rbDueOnly.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // rbAllAssignments
            // 
            this.rbAllAssignments.Checked = true;
            this.rbAllAssignments.Location = new System.Drawing.Point(6, -1);
            this.rbAllAssignments.Name = "rbAllAssignments";
            this.rbAllAssignments.Size = new System.Drawing.Size(112, 25);
            this.rbAllAssignments.TabIndex = 0;
            this.rbAllAssignments.TabStop = true;
            this.rbAllAssignments.Text = "All assignments";
            // 
            // AssignmentList
            // 
            this.Controls.Add(this.gridAssignments);
            this.Controls.Add(this.panel1);
            this.Name = "AssignmentList";
            this.Size = new System.Drawing.Size(424, 312);
            ((System.ComponentModel.ISupportInitialize)(this.gridAssignments)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataView_FilteredAssignments)).EndInit();
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Any pick first checks the due-only radio button. For 999, the check then moves back to
		/// "all", and the radio handler applies the filter. Otherwise the filter is applied
		/// directly, which is still needed when rbDueOnly was already checked and raises no
		/// CheckedChanged.
		/// </summary>
		private void cbDaysDue_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				rbDueOnly.Checked = true;
				if ((int)cbDaysDue.SelectedValue == 999)
				{
					rbAllAssignments.Checked = true;
				}
				else
					ApplyFilter();
			}
			catch (Exception _ex)
			{
				ErrorReportForm.ShowDialog(_ex.Message, _ex);
			}
		}

		/// <summary>
		/// Attached only to rbDueOnly, but it fires on both check and uncheck, so it also covers
		/// switching to "all". In that case the dropdown is put back to "Any time".
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, EventArgs e)
		{
			ApplyFilter();
			if (rbAllAssignments.Checked)
				cbDaysDue.SelectedValue = 999;
		}

		/// <summary>
		/// Returns null when nothing is selected or the view is empty. Otherwise it maps the active
		/// range's top grid row to view index Top - 1.
		/// </summary>
		public DataRow SelectedAssignment 
		{
			get
			{
				try
				{
					if (gridAssignments.Model.Selections.Ranges.Count == 0)
						return null;

					if (((DataView)gridAssignments.DataSource).Count == 0)
						return null;

					DataView _data = (DataView)gridAssignments.DataSource;
					DataRowView _dataRow = _data[((GridControlBase)gridAssignments).Selections.Ranges.ActiveRange.Top - 1];
					return _dataRow.Row;
				}
				catch(IndexOutOfRangeException e)
				{
					throw e;
				}
			}
		}

		
		/// <summary>
		/// Collects every row of every selected row range, mapping grid row i to view index i - 1.
		/// For example, grid rows 2 to 4 give view rows 1, 2 and 3. On an error it shows the report
		/// and returns the rows gathered so far.
		/// </summary>
		public DataRow[] SelectedAssignments 
		{
			get
			{
				GridRangeInfoList _itemRanges = ((GridControlBase)gridAssignments).Selections.GetSelectedRows(true, false);
				ArrayList _assignments = new ArrayList();

				try
				{
					foreach (GridRangeInfo _range in _itemRanges)
					{
						for (int i = _range.Top; i <= _range.Bottom; i++)
						{
							DataView _data = (DataView)gridAssignments.DataSource;
							DataRowView _dataRow = _data[i-1];
							_assignments.Add(_dataRow.Row);
						}
					}
				}
				catch(Exception _ex)
				{

					ErrorReportForm.ShowDialog(String.Empty, _ex);
				}
				return (DataRow[])_assignments.ToArray(typeof(DataRow));
			}
		}

		/// <summary>
		/// Only cells whose style description is "FactDates" and whose value is an Int32 get the
		/// text "Yes". All other cells keep the grid's default formatting.
		/// </summary>
		private void Model_QueryCellFormattedText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			try
			{
				if (e.Style.Description == "FactDates" && e.Value != System.DBNull.Value && e.Value is Int32)
				{
					try
					{
						e.Text = "Yes";
					}
					catch (Exception)
					{
						e.Text = "- Error -";
					}

					e.Handled = true;
				}
			}
			catch(Exception _ex)
			{
				ErrorReportForm.ShowDialog(_ex.Message, _ex);
			}
		}

		private void gridAssignments_DrawCell(object sender, Syncfusion.Windows.Forms.Grid.GridDrawCellEventArgs e)
		{
		}

		/// <summary>
		/// Reads the reminder settings (rows 1 and 2) on every cell draw. A due date earlier than
		/// now plus the first number of days is red, earlier than now plus the second is orange,
		/// and anything later is green. For example, with 1 and 3, a row due in 2 days is orange. A
		/// missing due date draws nothing unless the row is completed, and completed rows are
		/// always grey.
		/// </summary>
		private void gridAssignments_CellDrawn(object sender, Syncfusion.Windows.Forms.Grid.GridDrawCellEventArgs e)
		{
			try
			{
				DataTable _tblSettings = AlroNor.DataAccess.GetRemaindersConfiguration();
				double _daysBeforeCondition1 = Convert.ToDouble(_tblSettings.Rows[1]["Value"]);
				double _daysBeforeCondition2 = Convert.ToDouble(_tblSettings.Rows[2]["Value"]);

				// is this a column we want to add an image to?
				if (gridAssignments.GridBoundColumns[e.ColIndex - 1] == gbcStatusImage && e.RowIndex > 0)
				{
					DataRow _row = ((DataView)gridAssignments.DataSource)[e.RowIndex - 1].Row;

					Image _image = null;

					if (_row["Due_date"] == null || _row["Due_date"] == DBNull.Value)
						_image = null;
					else if (System.Convert.ToDateTime(_row["Due_date"]) < DateTime.Now.AddDays(_daysBeforeCondition1))
						_image = imagesStatus.Images[(int)StatusImageIndexes.Red];
					else if (System.Convert.ToDateTime(_row["Due_date"]) < DateTime.Now.AddDays(_daysBeforeCondition2))
						_image = imagesStatus.Images[(int)StatusImageIndexes.Orange];
					else
						_image = imagesStatus.Images[(int)StatusImageIndexes.Green];

					if (_row["Completed"] != DBNull.Value && Convert.ToBoolean(_row["Completed"]))
						_image = imagesStatus.Images[(int)StatusImageIndexes.Grey];

					// Centers the icon horizontally and places it a quarter of the spare height
					// down. For example, a 25-pixel cell with a 16-pixel icon gives an x offset of
					// (25 - 16) / 2 = 4.
					if (_image != null)
						e.Graphics.DrawImage(_image, e.Bounds.X + (e.Bounds.Width - _image.Width) / 2, e.Bounds.Y + (e.Bounds.Height - _image.Height) / 4);
				}
			}
			catch (Exception _ex)
			{
				ErrorReportForm.ShowDialog(_ex.Message, _ex);
			}
		}

		/// <summary>
		/// Columns 1, 3 and 4 have fixed widths of 25, 100 and 100. Column 2 takes what is left, so
		/// a 424-pixel client width gives 424 - 225 = 199. A narrow grid can make this negative.
		/// </summary>
		private void Model_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			try
			{
				switch(e.Index)
				{
					case 1:
						e.Size = 25;
						e.Handled = true;
						break;

					case 2:
						// handle assignment col width
						e.Size = gridAssignments.ClientRectangle.Width - 25 - 100 - 100;
						e.Handled = true;
						break;

					case 3:
						e.Size = 100;
						e.Handled = true;
						break;
					
					case 4:
						e.Size = 100;
						e.Handled = true;
						break;
				}
			}
			catch(Exception _ex)
			{
				ErrorReportForm.ShowDialog(_ex.Message, _ex);
			}
		}
		/// <summary>
		/// Every activation is moved to column 0 instead of the cell that was clicked.
		/// </summary>
		private void gridAssignments_CurrentCellActivating(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventArgs e)
		{
			e.ColIndex = 0;	// disable edits
		}

		/// <summary>
		/// Only left double-clicks on data rows raise the event. The row passed is
		/// SelectedAssignment, which can be null.
		/// </summary>
		private void gridAssignments_CellDoubleClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
			try
			{
				if (e.RowIndex > 0)
				{
					if (e.MouseEventArgs.Button == System.Windows.Forms.MouseButtons.Left && AssignmentDoubleClicked != null)
					{
						AssignmentDoubleClicked(this, SelectedAssignment);
					}
				}
			}
			catch(Exception _ex)
			{
				ErrorReportForm.ShowDialog(_ex.Message, _ex);
			}
		}

		/// <summary>
		/// A non-empty range raises AssignmentSelected with the current row. An empty range raises
		/// AssignmentDeselected.
		/// </summary>
		private void Model_SelectionChanged(object sender, Syncfusion.Windows.Forms.Grid.GridSelectionChangedEventArgs e)
		{
			try
			{
				if (!e.Range.IsEmpty)
				{
					if (AssignmentSelected != null)
						AssignmentSelected(this, SelectedAssignment);
				}
				else
				{
					if (AssignmentDeselected != null)
						AssignmentDeselected(this, EventArgs.Empty);
				}
			}
			catch(Exception _ex)
			{
				ErrorReportForm.ShowDialog(_ex.Message, _ex);
			}
		}

		/// <summary>
		/// Escape only raises AssignmentDeselected; it does not clear the grid's selection.
		/// </summary>
		private void gridAssignments_CurrentCellKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == System.Windows.Forms.Keys.Escape)
					if (AssignmentDeselected != null)
						AssignmentDeselected(this, EventArgs.Empty);
			}
			catch(Exception _ex)
			{
				ErrorReportForm.ShowDialog(_ex.Message, _ex);
			}
		}

		/// <summary>
		/// The menu needs rows in the view. With several rows selected it offers both actions, and
		/// with one it offers the opposite of that row's Completed state. With none it shows an
		/// empty menu. The y + 30 converts grid coordinates to control coordinates, because the
		/// grid sits below the 29-pixel panel.
		/// </summary>
		private void OnGridAssignmentsMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
			{
				if (this.dataView_FilteredAssignments.Count > 0)
				{
					ContextMenu _menu = new ContextMenu();

					if (SelectedAssignments.Length > 1)
					{
						_menu.MenuItems.Add("Mark As Active", new EventHandler(MarkAsActiveClicked));
						_menu.MenuItems.Add("Mark As Completed", new EventHandler(MarkAsCompletedClicked));
					}
					else if (SelectedAssignments.Length == 1)
					{
						if (SelectedAssignment["Completed"] != DBNull.Value && Convert.ToBoolean(SelectedAssignment["Completed"]))
							_menu.MenuItems.Add("Mark As Active", new EventHandler(MarkAsActiveClicked));
						else
							_menu.MenuItems.Add("Mark As Completed", new EventHandler(MarkAsCompletedClicked));
					}
					_menu.Show(this, new Point(e.X, e.Y + 30));
				}
			}
		}

		/// <summary>
		/// Writes completed for each selected row by its Assign_key, then raises the event once. A
		/// failure part way stops the loop; the earlier writes remain and no event is raised.
		/// </summary>
		private void MarkAsCompletedClicked(object sender, EventArgs args)
		{
			try
			{
				foreach(DataRow _row in SelectedAssignments)
				{
					AlroNor.DataAccess.UpdAssignmentStatus(Convert.ToInt32(_row["Assign_key"]), true);
				}

				if (AssignmentStatusChanged != null)
					AssignmentStatusChanged(this, EventArgs.Empty);
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(String.Empty, e);
			}
		}

		/// <summary>
		/// Same flow as MarkAsCompletedClicked, but writes active instead of completed.
		/// </summary>
		private void MarkAsActiveClicked(object sender, EventArgs args)
		{
			try
			{
				foreach(DataRow _row in SelectedAssignments)
				{
					AlroNor.DataAccess.UpdAssignmentStatus(Convert.ToInt32(_row["Assign_key"]), false);
				}

				if (AssignmentStatusChanged != null)
					AssignmentStatusChanged(this, EventArgs.Empty);
			}
			catch(Exception e)
			{
				ErrorReportForm.ShowDialog(String.Empty, e);
			}
		}
	}
}
