/*
 * Edits one class row and its weekly meeting schedule inside a Windows Forms user control that
 * shares its parent's binding context. Assigning ClassesDataView binds the text boxes, combos and
 * date pickers to the current class row and calls BindClassSchedules. That method loads the parent
 * term, limits the date pickers and filters the schedule table by the class key, or by TEMP_CLS_ID
 * for an unsaved class. It then ticks one weekday checkbox per schedule row. Ticking a day
 * rebuilds the per-day editors and can insert a default schedule row straight into the database,
 * so CancelSave must later delete or restore schedule rows. Saving runs btnSave_Click, then
 * ValidateData, then Save, which calls PrepareForSave, writes the class and its schedules, and
 * raises ClassEditComplete.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace RenvaBex
{
    public class ClassEditor : System.Windows.Forms.UserControl
    {
        #region Fields
        /// <summary>
        /// Schedule rows for a class that is not saved yet (Class_key of -1) are stored under this
        /// key. Save and CancelSave delete them again by this key.
        /// </summary>
        private const int TEMP_CLS_ID = 11111;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label subjectLbl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.CheckBox labChkBx;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private RenvaBex.ClassDaySchedule classDaySchedule1;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout2;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout3;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlDaysScheduled;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Holds seven checkboxes indexed by (int)DayOfWeek, so index 0 is Sunday.
        /// InitializeDayCheckboxes fills it in the constructor, and every seven-step loop in this
        /// class indexes it directly.
        /// </summary>
        private CheckBox[] dayOfWeekCheckboxes_ = null;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout4;
        private RenvaBex.ClassDaySchedule classDaySchedule2;
        private RenvaBex.ClassDaySchedule classDaySchedule3;
        private System.Windows.Forms.RadioButton cbSimpleDailyScheduling;
        private System.Windows.Forms.RadioButton cbComplexDailyScheduling;
        private System.Windows.Forms.Panel pnlScheduleEditors;
        private System.Windows.Forms.Panel pnlComplexSchedulingSetup;
        private System.Windows.Forms.Panel pnlSimpleSchedulingSetup;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private DataView dataView_Classes;
        private System.Windows.Forms.TextBox txtClassDescription;
        private System.Windows.Forms.TextBox txtInstructorPhone;
        private Syncfusion.Windows.Forms.Tools.ComboBoxAdv cbInstructor;
        private Syncfusion.Windows.Forms.Tools.ComboBoxAdv cbSubject;
        private System.Windows.Forms.TextBox txtClassHomepage;
        private System.Windows.Forms.TextBox txtInstructorEmail;
        private Syncfusion.Windows.Forms.Tools.ComboBoxAdv cbDepartment;
        private System.Windows.Forms.Label lblNoDaysSelected;
        private System.Data.DataView dataView_Schedules;
        private System.Data.DataView dataView_SchedulesByDayOfWeek;
        private System.Windows.Forms.Panel pnlCalendar;
        private Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti ultraMonthViewMulti1;
        private System.Windows.Forms.CheckBox cbShowCalendar;
        private System.Windows.Forms.Panel pnlCustomTimePeriod;
        private Syncfusion.Windows.Forms.Tools.DateTimePickerAdv dtpClassStartDate;
        private System.Windows.Forms.Label label10;
        private Syncfusion.Windows.Forms.Tools.DateTimePickerAdv dtpClassEndDate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton rbInheritTermDates;
        private System.Windows.Forms.RadioButton rbCustomTimePeriod;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel pnlSaveControls;
        private System.Windows.Forms.Button btnSave;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout5;
        private System.Windows.Forms.Panel pnlMain;
        private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout_OutermostPanel;
        private System.Windows.Forms.Button btnCancelSave;
        /// <summary>
        /// Runs parallel to dayOfWeekCheckboxes_. A slot stays null until its day is ticked for the
        /// first time, and it keeps its editor, and possibly that editor's bound row, after the day
        /// is unticked.
        /// </summary>
        private RenvaBex.ClassDaySchedule[] dailyScheduleEditors_;
        private TimeRangeSelector trsSameTimeEachDay;
        private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid gbc1;
        private System.Windows.Forms.Button button1;
        private Panel pnlOutermost;
        private TextBox txtCourseCode;
	    private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout6;
	    private System.Windows.Forms.Label label12;
	    private System.Windows.Forms.Label label13;

		public event ClassEditCompleteHandler ClassEditComplete;
		public event System.EventHandler AddNewCancelled;

        /// <summary>
        /// Read and written only through EditingMode_NOTUSED.
        /// </summary>
        private ClassEditorEditingMode classEditorEditingMode_;
	    /// <summary>
	    /// Gates dayOfWeekCheckBoxLookupChanged. It is false while InitializeDayCheckboxes creates
	    /// the checkboxes and while BindClassSchedules sets them from data, so those programmatic
	    /// ticks neither rebuild editors nor insert rows.
	    /// </summary>
	    private bool dayOfWeekCheckboxesInitialized_ = false;
	    /// <summary>
	    /// The table beneath both schedule views. It is loaded once by BindClassSchedules unless
	    /// the host supplied it through ClsSchedule. DatabindScheduleEditors replaces it with a
	    /// class-only table after inserting rows, and CancelSave replaces it with oldClsSchTbl.
	    /// </summary>
	    private DataTable clsSchDtTbl = null;
	    /// <summary>
	    /// Snapshot of an existing class's schedules, handed in through OldClsSchedule. Only
	    /// CancelSave reads it, to write those rows back to the database.
	    /// </summary>
	    private DataTable oldClsSchTbl = null;

	    /// <summary>
	    /// Term row loaded on each BindClassSchedules call. Its StartsOn and EndsOn set the picker
	    /// limits, supply the inherited dates, and are compared against custom dates in
	    /// PrepareForSave.
	    /// </summary>
	    private System.Data.DataRow parentTerm_;
        #endregion

        /// <summary>
        /// The designer controls are built first because the next two calls fill them.
        /// InitializeDropDowns queries the database for the combo lists, and
        /// InitializeDayCheckboxes replaces the day panel's contents and creates editors for Monday
        /// to Friday.
        /// </summary>
        public ClassEditor()
		{
            InitializeComponent();

            InitializeDropDowns();
            InitializeDayCheckboxes();
		}

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Unhooks the handlers attached in InitializeComponent and disposes the views and
            // schedule tables. The tables are disposed even when the host supplied them through
            // ClsSchedule or OldClsSchedule.
            if( disposing )
            {
                if (cbInstructor != null)
                {
                    cbInstructor.KeyPress -= new KeyPressEventHandler(OnComboKeyPress);
                    cbInstructor.Dispose();
                }
                if (cbDepartment != null)
                {
                    cbDepartment.KeyPress -= new KeyPressEventHandler(OnComboKeyPress);
                    cbDepartment.Dispose();
                }

                if (groupBox2 != null)
                    groupBox2.Enter -= new EventHandler(groupBox2_Enter);
                if (rbInheritTermDates != null)
                    rbInheritTermDates.CheckedChanged -= new System.EventHandler(this.rbInheritTermDates_CheckedChanged);
                if (cbSimpleDailyScheduling != null)
                    cbSimpleDailyScheduling.CheckedChanged -= new System.EventHandler(this.cbSimpleDailyScheduling_CheckedChanged);
                if (button1 != null)
                    button1.Click -= new EventHandler(button1_Click);
		        if (btnCancelSave != null)
			        btnCancelSave.Click -= new System.EventHandler(btnSave_Click);
		        if (btnSave != null)
			        btnSave.Click -= new System.EventHandler(btnCancelSave_Click);
		        if (dataView_Classes != null)
				{
					dataView_Classes.Dispose();
				}
				if (dataView_Schedules != null)
				{
					dataView_Schedules.Dispose();
				}
				if (dataView_SchedulesByDayOfWeek != null)
				{
					dataView_SchedulesByDayOfWeek.Dispose();
				}
				if (clsSchDtTbl != null)
				{
					clsSchDtTbl.Dispose();
				}
				if (oldClsSchTbl != null)
				{
					oldClsSchTbl.Dispose();
				}
		        if(parentTerm_ != null)
		        {
			        parentTerm_ = null;
		        }

                if (dayOfWeekCheckboxes_ != null)
                    dayOfWeekCheckboxes_ = null;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Gives each combo a freshly queried table. DisplayMember and ValueMember are set in
		/// InitializeComponent, and cbSubject's ValueMember of fact_subj_key is what Save later
		/// casts from SelectedValue.
		/// </summary>
		public void InitializeDropDowns()
		{
			DataTable departmentTbl = AlroNor.DataAccess.GetDepartments();
			this.cbDepartment.DataSource = departmentTbl;

			DataTable instructorTbl = AlroNor.DataAccess.GetInstructors();
			this.cbInstructor.DataSource = instructorTbl;

			DataTable subjectTbl = AlroNor.DataAccess.GetFactSubjects(false);
			this.cbSubject.DataSource = subjectTbl;
		}

		/// <summary>
		/// Rebinds the schedules for whatever row is current. The host must call this after moving
		/// to another class, because cm_PositionChanged does nothing.
		/// </summary>
		public void BindSchedules()
		{
            BindClassSchedules(CurrentClass);
		}

		/// <summary>
		/// Uses the parent's BindingContext so this control and its host share one CurrencyManager
		/// per data source. This means Parent must be set before any binding or CurrentClass
		/// access.
		/// </summary>
		public override System.Windows.Forms.BindingContext BindingContext
		{
			get { return Parent.BindingContext; }
			set { Parent.BindingContext = value; }
		}

		[BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public ClassEditorEditingMode EditingMode_NOTUSED
		{
			get { return this.classEditorEditingMode_; }
			set { this.classEditorEditingMode_ = value; }
		}

		/// <summary>
		/// Puts the caret after the last character instead of selecting the whole name.
		/// </summary>
		public void SetFocus()
		{
			txtClassDescription.Focus();
			txtClassDescription.SelectionStart =this.txtClassDescription.Text.Length;
		}

		[BrowsableAttribute(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public DataView ClassesDataView
		{
			get { return this.dataView_Classes; }
			// Replaces the class view and rebinds every field to it. Each Clear comes before its
			// Add because Windows Forms throws when two bindings target the same control property,
			// which would otherwise happen on a second assignment.
			set
			{
				this.dataView_Classes = value;
				// Fetched from the parent's binding context, so the fields below follow the same
				// position as the host's own view of the classes.
				CurrencyManager cmCurrClasses = (CurrencyManager)this.BindingContext[dataView_Classes];

				this.txtCourseCode.DataBindings.Clear();
				this.txtCourseCode.DataBindings.Add("Text", dataView_Classes, "Class_id");

				this.txtClassDescription.DataBindings.Clear();
				this.txtClassDescription.DataBindings.Add("Text", dataView_Classes, "Class_description");


				this.cbDepartment.DataBindings.Clear();
				this.cbDepartment.DataBindings.Add("Text", dataView_Classes, "Department");

				this.cbInstructor.DataBindings.Clear();
				this.cbInstructor.DataBindings.Add("Text", dataView_Classes, "Instructor");

				this.cbSubject.DataBindings.Clear();
				this.cbSubject.DataBindings.Add("Text", dataView_Classes, "subject");

				this.txtInstructorEmail.DataBindings.Clear();
				this.txtInstructorEmail.DataBindings.Add("Text", dataView_Classes, "InstructorEmail");

				this.txtInstructorPhone.DataBindings.Clear();
				this.txtInstructorPhone.DataBindings.Add("Text", dataView_Classes, "InstructorPhone");

				this.txtClassHomepage.DataBindings.Clear();
				this.txtClassHomepage.DataBindings.Add("Text", dataView_Classes, "Website");

                this.dtpClassEndDate.DataBindings.Clear();
                this.dtpClassEndDate.DataBindings.Add("BindableValue", dataView_Classes, "End_date");
                this.dtpClassStartDate.DataBindings.Clear();
                this.dtpClassStartDate.DataBindings.Add("BindableValue", dataView_Classes, "Start_date");

				// Schedules are bound only for the row that is current at assignment time. A later
				// position change does not rebind them.
				this.BindClassSchedules(this.CurrentClass);
				cmCurrClasses.PositionChanged +=new EventHandler(cm_PositionChanged);
			}
		}


		private void cm_PositionChanged(object sender, EventArgs e)
		{
			// Nothing to do: a move of the class position (AddNew of New class) is expected. The throw
			// that stood here was swallowed by the binding on .NET but escapes under Mono.
		}

		public DataRow CurrentClass
		{
			get
			{
				// The current row of ClassesDataView according to the shared binding context. This
				// fails if ClassesDataView has not been assigned yet.
				CurrencyManager currClasses = (CurrencyManager)this.BindingContext[this.ClassesDataView];
				// On an empty view CurrencyManager.Current throws instead of returning null, so
				// every caller of CurrentClass needs at least one class row.
				return ((DataRowView)currClasses.Current).Row;
			}
		}

	    /// <summary>
	    /// A table set here before the first bind is used instead of calling GetClassSchedules.
	    /// </summary>
	    public DataTable ClsSchedule
	    {
		    get { return clsSchDtTbl; }
		    set { clsSchDtTbl = value; }
	    }

	    /// <summary>
	    /// Write-only. CancelSave needs it for an existing class.
	    /// </summary>
	    public DataTable OldClsSchedule
	    {
		    set { this.oldClsSchTbl = value; }
	    }

		/// <summary>
		/// Nothing happens for a null row. Any exception is shown in the error dialog and not
		/// rethrown, so a failure part-way can leave the pickers limited and some checkboxes set
		/// while the editors are not bound.
		/// </summary>
		private void BindClassSchedules(DataRow classRow)
		{
			try
			{
                if (classRow != null)
                {
					// Reset the pickers to the full range first, so a previous class's term limits
					// cannot clamp the dates being loaded for this class.
					this.dtpClassEndDate.MaxValue = System.DateTime.MaxValue;
					this.dtpClassStartDate.MaxValue = System.DateTime.MaxValue;
					this.dtpClassEndDate.MinValue = System.DateTime.MinValue;
					this.dtpClassStartDate.MinValue = System.DateTime.MinValue;
					// The parent term supplies the inherited dates and the allowed date range for
					// the pickers.
					parentTerm_ = AlroNor.DataAccess.GetTermDetails(Convert.ToInt32(classRow["Term"]));
					// A DBNull Lab is treated the same as false.
					if (classRow["Lab"] == System.DBNull.Value || !(Convert.ToBoolean(classRow["Lab"])))
					{
						this.labChkBx.Checked = false;
					}
					else
					{
						this.labChkBx.Checked = true;
					}
					// A missing or false OverrideTermDates means the class inherits the term
					// dates. The term's dates are copied into the class row so the bound pickers
					// show them.
					if ((classRow["OverrideTermDates"] == System.DBNull.Value) || (!Convert.ToBoolean(classRow["OverrideTermDates"])))
					{
						// Checking this radio also raises rbInheritTermDates_CheckedChanged, which
						// disables the pickers as the next two lines do.
						this.rbInheritTermDates.Checked = true;
						this.dtpClassStartDate.Enabled = false;
						this.dtpClassEndDate.Enabled = false;
						if(parentTerm_["StartsOn"] != System.DBNull.Value)
						{
							// These assignments write into the bound class row itself, so just
							// showing a class with inherited dates puts the term dates into its
							// Start_date and End_date.
							classRow["Start_date"] = parentTerm_["StartsOn"];
						}
						if(parentTerm_["EndsOn"] != System.DBNull.Value)
						{
							classRow["End_date"] = parentTerm_["EndsOn"];
						}
					}
					else
					{
						this.rbCustomTimePeriod.Checked = true;
						this.dtpClassStartDate.Enabled = true;
						this.dtpClassEndDate.Enabled = true;

					}
						// Both pickers are limited to the term. For example, a term from 1 Sep to
						// 20 Dec allows neither date outside that span.
						if ((parentTerm_["StartsOn"] != null) && (parentTerm_["StartsOn"] != System.DBNull.Value))
					{
						this.dtpClassStartDate.MinValue = System.Convert.ToDateTime(parentTerm_["StartsOn"]);
						this.dtpClassEndDate.MinValue = System.Convert.ToDateTime(parentTerm_["StartsOn"]);
					}
					if ((parentTerm_["EndsOn"] != null) && (parentTerm_["EndsOn"] != System.DBNull.Value))
					{
						this.dtpClassStartDate.MaxValue = System.Convert.ToDateTime(parentTerm_["EndsOn"]);
						this.dtpClassEndDate.MaxValue = System.Convert.ToDateTime(parentTerm_["EndsOn"]);
					}

                    // The schedule table is loaded only once and reused on later rebinds.
                    if (this.clsSchDtTbl == null)
						this.clsSchDtTbl = AlroNor.DataAccess.GetClassSchedules();

                    // A new view is built on every bind, and gbc1 is pointed at it below, so the
                    // view created in InitializeComponent is not used past the first bind.
                    this.dataView_Schedules = new DataView(this.clsSchDtTbl);
                    this.dataView_Schedules.ApplyDefaultSort = true;

                    dataView_Schedules.Sort = "ClassSchedule_Key DESC"; //reverse order for some reason, but makes the schedule show up way better!

                    //show the temp schedule class id - should be referring to a schedules table entry used for any new schedule
                    if (Convert.ToInt32(classRow["Class_key"]) == -1)
						dataView_Schedules.RowFilter = "Class_key=" + TEMP_CLS_ID;
				    else
						dataView_Schedules.RowFilter = "Class_key=" + Convert.ToInt32(classRow["Class_key"]);

                    // A second view over the same table with the same Class_key filter. For a
                    // class keyed 42 both views use "Class_key=42", so FindRows on this view only
                    // sees that class's weekdays.
                    this.dataView_SchedulesByDayOfWeek = new DataView(this.clsSchDtTbl);
                    this.dataView_SchedulesByDayOfWeek.ApplyDefaultSort = true;

                    // Sorting by DayOfWeek lets FindRows(j) look up the schedule for weekday index
                    // j directly.
                    dataView_SchedulesByDayOfWeek.Sort = "DayOfWeek"; //sorted by day of week for simple access

                    //show the temp schedule class id - should be referring to a schedules table entry used for any new schedule
                    if (Convert.ToInt32(classRow["Class_key"]) == -1)
	                    dataView_SchedulesByDayOfWeek.RowFilter = "Class_key=" + TEMP_CLS_ID;
                    else
	                    dataView_SchedulesByDayOfWeek.RowFilter = "Class_key=" + Convert.ToInt32(classRow["Class_key"]);


                    CurrencyManager cmCurrSchedules = (CurrencyManager)this.BindingContext[this.dataView_Schedules];
                    // Clearing the flag stops dayOfWeekCheckBoxLookupChanged from rebuilding
                    // editors or inserting rows while the checkboxes are set from data below.
                    dayOfWeekCheckboxesInitialized_ = false;

                    //bind our grid now...
                    this.gbc1.DataSource = this.dataView_Schedules;

                    //unbind all day of week checkboxes
                    for (int i = 0; i < 7; i++)
                    {
                        // Index i follows the DayOfWeek enum, so 0 is Sunday and 6 is Saturday.
                        dayOfWeekCheckboxes_[i].Checked = false;

                        // Detaching the previous class's rows stops an editor from keeping a row
                        // that belongs to another class.
                        if (dailyScheduleEditors_[i] != null)
                            dailyScheduleEditors_[i].ClassSchedule = null;
                   }

                    //bound the needed checkboxes
                    foreach (DataRowView _rowView in dataView_Schedules)
                    {
                        DataRow row = _rowView.Row;
                        // Each stored schedule row ticks the checkbox for its weekday.
                        DayOfWeek dayOfWeek = (DayOfWeek)row["DayOfWeek"];
                        // The cast unboxes the DayOfWeek column value, which only succeeds when
                        // the column stores Int32. For example, a row holding 3 ticks Wednesday.
                        dayOfWeekCheckboxes_[(int)dayOfWeek].Checked = true;
                    }
                    dayOfWeekCheckboxesInitialized_ = true;
                    // Only days that have a stored row are ticked at this point, so the insert
                    // branch of DatabindScheduleEditors finds nothing to add on this path. It only
                    // attaches rows and compares them.
                    UpdateDailyScheduleEditors();
                    {
	                    // The single-time editor is chosen only when every day's row has the same
	                    // start, length and weeks. Otherwise the per-day editors are shown.
	                    bool bindWorkedOk = DatabindScheduleEditors();
	                    // Checking either radio raises cbSimpleDailyScheduling_CheckedChanged,
	                    // which shows the matching panel.
	                    if (bindWorkedOk)
                            this.cbSimpleDailyScheduling.Checked = true;
	                    else
                            this.cbComplexDailyScheduling.Checked = true;
                    }
				}
			}
			catch (Exception ex)
			{
                CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// Connect each schedule editing control to the data for that day of the week
		/// if schedule editing control is the default, cbSimpleDailyScheduling, then check if all
		/// the data bound to each individiual day of the week is the same
		/// </summary>
		/// <returns>Whether the simple schedule editor can be used</returns>
		private bool DatabindScheduleEditors()
		{
			// Starts true and is cleared only by a mismatch in the comparison loop. An exception
			// leaves it at whatever value it had reached, and that value is returned.
			bool bindWorked = true;
			bool newDaysAdded = false;
			// A class that is not saved yet works with the temporary key instead of -1.
			int classId = Convert.ToInt32(CurrentClass["Class_key"]) == -1 ? TEMP_CLS_ID : Convert.ToInt32(CurrentClass["Class_key"]);

			try
			{
				//add extra days to dataView_Schedules in case they were checked
				for (int j=0; j < 7; j++)
				{
					// A day that is ticked but has neither a bound editor row nor a stored row
					// gets a default row inserted into the database. For example, ticking
					// Wednesday inserts DayOfWeek 3, start 09:00, 60 minutes, "All" weeks.
					if (dayOfWeekCheckboxes_[j].Checked
						&& dailyScheduleEditors_[j].ClassSchedule == null
						&& dataView_SchedulesByDayOfWeek.FindRows(j).Length == 0)
					{
						DateTime startTime = new DateTime(2000, 1, 1, 9, 0, 0);

						// NewRow only creates a detached row, which is never added to the local
						// table. The row shows up locally only after the reload below reads it
						// back from the database.
						DataRow examplerow = dataView_Schedules.Table.NewRow();
						examplerow["DayOfWeek"] = j;
						examplerow["Lecture_Start"] = startTime;
						examplerow["Lecture_minutes"] = 60;
						examplerow["WeeksScheduled"] = "All";
						examplerow["Class_key"] = Convert.ToInt32(CurrentClass["Class_key"]) == -1 ? TEMP_CLS_ID : CurrentClass["Class_key"];
                        
                        // This writes to the database immediately, before any Save. A later cancel
                        // therefore has to delete the row or restore the snapshot.
                        AlroNor.DataAccess.InsertClassSchedule(examplerow);
                        
						newDaysAdded = true;
					}
				}//end for
				// The schedules are reloaded after inserts so the new rows, with their database
				// keys, appear in both views.
				if(newDaysAdded)
				{
					//get the now updated associatd classes with their schedules - hopefully now updated adequately
					clsSchDtTbl = AlroNor.DataAccess.GetClassSchedulesForClass(classId);
					// The reloaded table holds only this class's rows, so the rebuilt views need
					// no RowFilter. gbc1 stays bound to the view it was given in
					// BindClassSchedules.
					dataView_Schedules = new DataView(clsSchDtTbl);
					dataView_Schedules.ApplyDefaultSort = true;
					dataView_Schedules.Sort = "ClassSchedule_Key DESC";

                    dataView_SchedulesByDayOfWeek = new DataView(this.clsSchDtTbl);
                    this.dataView_SchedulesByDayOfWeek.ApplyDefaultSort = true;
                    dataView_SchedulesByDayOfWeek.Sort = "DayOfWeek";
					newDaysAdded = false;
				}


                //bind visible day tabs
                foreach (DataRowView dataRowView in dataView_Schedules)
                {
                    DataRow dayRow = dataRowView.Row;
                    try
                    {
                        DayOfWeek dayOfWeek = (DayOfWeek)dayRow["DayOfWeek"];
                        // Each row is attached to the editor for its weekday. Days without an
                        // editor are skipped.
                        dailyScheduleEditors_[(int)dayOfWeek].ClassSchedule = dayRow;
                    }
                    catch (NullReferenceException)
                    {
                    }

                }//end for

                // With no schedule rows there is nothing to compare, so the simple editor is
                // reported as usable.
                if (dataView_Schedules.Count == 0)
                    return true;

                if (dataView_Schedules[0].Row == null)
                    throw new Exception("dataView_Schedules[0].Row is null and dataView_Schedules.Count=" + dataView_Schedules);
                    

                //check if all days look the same - compare all days to the first row's values
                DataRow firstDayRow = dataView_Schedules[0].Row;
                AlroNor.NullableTypes.NullableDateTime firstDayStartTime = (firstDayRow["Lecture_start"] == null || firstDayRow["Lecture_start"] == DBNull.Value )
                    ? null : (AlroNor.NullableTypes.NullableDateTime)Convert.ToDateTime(firstDayRow["Lecture_start"]);
                AlroNor.NullableTypes.NullableInt32 firstDayLength = (firstDayRow["Lecture_minutes"] == null || firstDayRow["Lecture_minutes"] == DBNull.Value)
                    ? null : (AlroNor.NullableTypes.NullableInt32)Convert.ToInt32(firstDayRow["Lecture_minutes"]);
                // Every row is compared against the row first in key-descending order.
                string firstDayWeeksScheduled = Convert.ToString(firstDayRow["WeeksScheduled"]);

                // Compares every row with the first one. For example, Mon 09:00/60/All and Wed
                // 09:00/60/All keep the result true, while adding Fri 10:00/60/All makes it false.
                foreach (DataRowView dataRowView in dataView_Schedules)
                {
                    DataRow dayRow = dataRowView.Row;
                    if (dayRow == null)
                        throw new Exception("Schedule row is null");
                    AlroNor.NullableTypes.NullableDateTime dayStartTime = (dayRow["Lecture_start"] == null || dayRow["Lecture_start"] == DBNull.Value )
                        ? null : (AlroNor.NullableTypes.NullableDateTime)Convert.ToDateTime(dayRow["Lecture_start"]);
                    AlroNor.NullableTypes.NullableInt32 dayLength = (dayRow["Lecture_minutes"] == null || dayRow["Lecture_minutes"] == DBNull.Value)
                        ? null : (AlroNor.NullableTypes.NullableInt32)Convert.ToInt32(dayRow["Lecture_minutes"]);
                    string dayWeeksScheduled = Convert.ToString(dayRow["WeeksScheduled"]);

                    // Any single difference in start time, length or weeks rules out the simple
                    // editor.
                    if (firstDayStartTime != dayStartTime || firstDayLength != dayLength || firstDayWeeksScheduled != dayWeeksScheduled)
                    {
                        bindWorked = false;
                    }
                }//end foreach

                // The shared selector is filled only when every day agrees. Otherwise it keeps its
                // previous values.
                if (bindWorked)
                {
                    // The shared time picker is only filled when all days agree. Null values leave
                    // it unchanged.
                    if (firstDayRow["Lecture_start"] != null && firstDayRow["Lecture_start"] != DBNull.Value)
                        trsSameTimeEachDay.StartTime = firstDayRow["Lecture_start"];
                    if (firstDayRow["Lecture_minutes"] != null && firstDayRow["Lecture_minutes"] != DBNull.Value)
                        trsSameTimeEachDay.PeriodLengthInMinutes = Convert.ToInt32(firstDayRow["Lecture_minutes"]);
                }
            }
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			// Callers read the result as the choice between simple and per-day mode.
			// BindClassSchedules uses it, and dayOfWeekCheckBoxLookupChanged ignores it.
			return bindWorked;
		}


		private void InitializeDayCheckboxes()
		{
			try
			{
                // The seven checkboxes are built in DayOfWeek order. Monday to Friday start ticked
                // and Saturday and Sunday start unticked. The labels are the first three letters
                // of the enum name, such as "Mon".
                dayOfWeekCheckboxes_ = new CheckBox[7];
				// Removes the two sample checkboxes that InitializeComponent put in this panel.
				// The seven created below take their place.
				pnlDaysScheduled.Controls.Clear();

				for (int i=0; i < 7; i++)
				{
					DayOfWeek dayOfWeek = (DayOfWeek)i;
					CheckBox chk = new CheckBox();
					chk.Text = dayOfWeek.ToString().Substring(0, 3);
					// The handler is attached before Checked is set. It does nothing here, because
					// dayOfWeekCheckboxesInitialized_ is still false until the loop ends.
					chk.CheckedChanged += new EventHandler(dayOfWeekCheckBoxLookupChanged);
					// Monday to Friday start ticked, so UpdateDailyScheduleEditors below creates
					// five editors before any class is bound.
					chk.Checked = dayOfWeek != DayOfWeek.Sunday && dayOfWeek != DayOfWeek.Saturday;
					chk.FlatStyle = FlatStyle.Flat;
					chk.Width = 50;
					this.pnlDaysScheduled.Controls.Add(chk);
					dayOfWeekCheckboxes_[i] = chk;
				}

				// Set only after all seven exist, because the handler indexes the full array.
				dayOfWeekCheckboxesInitialized_ = true;

			    UpdateDailyScheduleEditors();
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Runs on every user tick or untick once initialization is done. Unticking removes the
		/// day's editor from the panel here, but its schedule row is deleted only in
		/// PrepareForSave.
		/// </summary>
		private void dayOfWeekCheckBoxLookupChanged(object sender, EventArgs e)
		{
			try
			{
				if (!dayOfWeekCheckboxesInitialized_)
					return;
				// Editors are rebuilt first, so a newly ticked day has an editor with a null
				// ClassSchedule, which is the condition DatabindScheduleEditors tests before
				// inserting a default row.
				this.UpdateDailyScheduleEditors();
				// The returned flag is discarded, so ticking a day does not switch between the
				// simple and per-day radios.
				DatabindScheduleEditors();
				// This offset is larger than the content, so the panel is scrolled as far down as
				// it goes.
				this.pnlOutermost.AutoScrollPosition = new Point(0,4840);
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void UpdateDailyScheduleEditors()
		{
		    // Editors are created lazily, one per weekday index, and kept for reuse when a day is
		    // unticked and ticked again.
		    if (dailyScheduleEditors_ == null)
		        dailyScheduleEditors_ = new ClassDaySchedule[7];
			try
			{
				pnlComplexSchedulingSetup.SuspendLayout();
				// The panel is cleared and refilled with only the ticked days, in
				// Sunday-to-Saturday order.
				pnlComplexSchedulingSetup.Controls.Clear(); //erase anything in there

				for (int i = 0; i < 7; i++)
				{
					bool dayIsChecked = dayOfWeekCheckboxes_[i].Checked;
					if (dayIsChecked)
					{
                        if (dailyScheduleEditors_[i] == null)
                        {
                            dailyScheduleEditors_[i] = new ClassDaySchedule();
                        }

						// The editor shows the checkbox's short label, such as "Wed" for index 3.
						dailyScheduleEditors_[i].DayName = dayOfWeekCheckboxes_[i].Text;

						// Adding in index order shows the editors Sunday first. For example,
						// ticking Mon and Wed leaves two editors, Mon above Wed.
						pnlComplexSchedulingSetup.Controls.Add(dailyScheduleEditors_[i]);
					}
				}//end for
			}
			finally
			{
				pnlComplexSchedulingSetup.ResumeLayout();

				// This runs in finally, so panel visibility is updated even if the rebuild throws.
				SelectCorrectSchedulingEditor();
			}
		}

		private bool ValidateData()
		{
			// Collects the validators added below and runs them together in Validate at the end.
			CalvaZo.Validation.FormsValidator v = new CalvaZo.Validation.FormsValidator();
			try
			{
				v.ErrorBoxTitle = "Cannot Save: Incomplete class information";

                CalvaZo.Validation.TextBoxValidator classTitleValidator = new CalvaZo.Validation.TextBoxValidator(this.txtClassDescription, "Class name");
                // Rejects an empty class name.
                classTitleValidator.MinLength = 1; //stop zero length titles
                v.AddValidator(classTitleValidator);

                // Unlike the class name, no minimum length is set here.
                classTitleValidator = new CalvaZo.Validation.TextBoxValidator(this.txtCourseCode, "Course code");

                v.AddValidator(classTitleValidator);


				//set up checkbox validator for days of week - this means the class will get scheduled eventually
                CalvaZo.Validation.CheckBoxValidator daysScheduledValidator = new CalvaZo.Validation.CheckBoxValidator(dayOfWeekCheckboxes_,
                    CalvaZo.Validation.CheckBoxValidatorRule.AtLeastOneChecked, "You must select at least one day that this class is scheduled for");                                                                      
				v.AddValidator(daysScheduledValidator);


				//need to run an extra validator delegate that validates manually editable day schedules using standard techniques
                CalvaZo.Validation.DelegateValidator classHoursValidator = new CalvaZo.Validation.DelegateValidator(new CalvaZo.Validation.ValidatorDelegate(this.ValidateDaySchedule));
				v.AddValidator(classHoursValidator);


                // With custom dates, an empty start or end date shows a message and returns false
                // straight away, so none of the other validators run.
                if (this.rbCustomTimePeriod.Checked)
                {
                    if (this.dtpClassEndDate.IsNullDate || this.dtpClassStartDate.IsNullDate)
                    {
			            MessageBox.Show("Please Enter Class Schedule", "ElneDor", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                        // Focus goes to the end date first when both dates are empty.
                        if (this.dtpClassEndDate.IsNullDate)
                            this.dtpClassEndDate.Focus();
				        else
                            this.dtpClassStartDate.Focus();
				        return false;
                    }
                }
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			// If setup throws, the error is shown and Validate still runs with whatever validators
			// were added before the failure.
			return v.Validate();
		}


		/// <summary>
		/// Function called by a ValidatorDelegate to validate this section's day schedule properly
		/// </summary>
		/// <returns>List of error strings from the delegated code</returns>
		private System.Collections.Specialized.StringCollection ValidateDaySchedule()
		{
			// An empty collection means the schedule passed.
			System.Collections.Specialized.StringCollection schedulingErrors =
				new System.Collections.Specialized.StringCollection();
			try
			{
				//validate class term dates
				if (this.rbCustomTimePeriod.Checked && this.dtpClassEndDate.Value <= this.dtpClassStartDate.Value)
				{
					schedulingErrors.Add("Class schedule has its end time set before the start time");
				}
				if (this.cbSimpleDailyScheduling.Checked)
				{
					// A zero-length period is reported before the unset check, so it gets its own
					// message.
					if (this.trsSameTimeEachDay.TimeIsSetButIsZeroLength)
					{
						schedulingErrors.Add("You cannot enter a class which starts and ends at the same time!");
                    }
					else if (this.trsSameTimeEachDay.StartTime == DBNull.Value || this.trsSameTimeEachDay.PeriodLengthInMinutes == 0)
					{
						schedulingErrors.Add("You must choose a start and end time for the class time");
					}
					else if (this.trsSameTimeEachDay.PeriodLengthInMinutes < 0)
					{
						schedulingErrors.Add("Class schedule has its end time set before the start time");
					}
				}
				else
				{
					//need to check all days
					for (int i = 0; i < 7; i++)
					{
						// Only ticked days are checked. Their editors exist because
						// UpdateDailyScheduleEditors creates one for every ticked day.
						if (dayOfWeekCheckboxes_[i].Checked)
						{
							ClassDaySchedule currday = dailyScheduleEditors_[i];
							if (currday.TimeRangeSelector.TimeIsSetButIsZeroLength)
							{
								// (DayOfWeek)i prints the full enum name, so index 3 gives "Class
								// schedule for Wednesday has the same start and end times".
								schedulingErrors.Add("Class schedule for " + (DayOfWeek) i + 
                                   " has the same start and end times");
							}
							else if (currday.TimeRangeSelector.TimeIsNotSet)
							{
                                schedulingErrors.Add("You must choose a start and end time for " + (DayOfWeek)i);
								// Stops at the first day with no time set, so only one such
								// message is shown.
								break;
							}
							else if (currday.TimeRangeSelector.PeriodLengthInMinutes < 0)
							{
								schedulingErrors.Add("Class schedule for " + (DayOfWeek) i + " has its start time set before the end time");
							}
						}
					}//end for
				}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			return schedulingErrors;
		}

		/// <summary>
		/// Prepare the form for the save operation by taking all checked days and making their schedules
		/// reflect the values in the uncommitted date-time selection controls next to them
		/// </summary>
		private void PrepareForSave()
		{
		    // Any exception is shown and swallowed, so Save carries on with whatever changes were
		    // made before the failure.
		    try
		    {
                // In simple mode the shared start, length and "All" weeks overwrite every schedule
                // row of this class.
                if (cbSimpleDailyScheduling.Checked)
                {
                    // Also overwrites the rows of days that have been unticked. Those rows are
                    // deleted by the loop further down.
                    foreach (DataRowView _rowView in dataView_Schedules)
                    {
                        DataRow currday = _rowView.Row;
                        // The cast relies on ValidateData having already rejected an unset start
                        // in simple mode.
                        currday["Lecture_start"] = (DateTime)trsSameTimeEachDay.StartTime;
                        currday["Lecture_minutes"] = trsSameTimeEachDay.PeriodLengthInMinutes;
                        currday["WeeksScheduled"] = "All";
                    }//end foreach


                }
                    {
                        // Starts true, so inherited dates stay inherited. Only the custom branch
                        // can make it false.
                        bool useParentTermSchedule = true;
                        if (this.rbCustomTimePeriod.Checked)
                        {
                            // Custom dates that match the term exactly are saved as inherited term
                            // dates.
                            useParentTermSchedule = CurrentClass["Start_date"] != null && CurrentClass["Start_date"].Equals(parentTerm_["StartsOn"])
                        && CurrentClass["End_date"] != null && CurrentClass["End_date"].Equals(parentTerm_["EndsOn"]);
                        }

                        if (this.rbInheritTermDates.Checked || useParentTermSchedule)
                        {
                            // Checking this radio unchecks rbCustomTimePeriod in the same group
                            // box. For example, a term from 1 Sep to 20 Dec with custom dates 1
                            // Sep to 20 Dec ends up stored as OverrideTermDates false with the
                            // class dates cleared.
                            this.rbInheritTermDates.Checked = true;
                        }
				
                        // Read after the radio may have been switched above, so matching custom
                        // dates are stored as false.
                        CurrentClass["OverrideTermDates"] = this.rbCustomTimePeriod.Checked;
				
                        // When term dates are inherited, the class's own dates are cleared so the
                        // term dates apply.
                        if(Convert.ToInt32(CurrentClass["OverrideTermDates"]) == 0)
                        {
                            CurrentClass["Start_date"] = System.DBNull.Value;
                            CurrentClass["End_date"] = System.DBNull.Value;
                        }
				
						//for each check of day of week, make sure there is a schedule for that day, else delete existing schedule for that day of week
						for (int i = 0; i < 7; i++)
						{
							// Every ticked day must have exactly one row by now. Every unticked
							// day must have none after this loop.
							bool dayChecked = dayOfWeekCheckboxes_[i].Checked;
							if (dayChecked)
							{
								//need to make sure that this day of week has a schedule on the bound dataview - exit the loop if its found so no error here
								if (dataView_SchedulesByDayOfWeek.FindRows(i).Length == 0)
										throw new Exception("Couldnt find dataView_SchedulesByDayOfWeek.Find(" + i + ")"); //did it not bind right?
							}
							else
							{
								// An unticked day's row is deleted, and its editor is released so
								// it can be bound again if the day is ticked later.
								if (dataView_SchedulesByDayOfWeek.FindRows(i).Length == 1)
								{
									//delete the corresponding row marked for this day of week
									dailyScheduleEditors_[i].ClassSchedule.Delete();
                                    // Delete marks the row as Deleted. DataTable.Select in Save
                                    // returns current rows only, so the deleted row is not copied
                                    // into the insert table.
                                    dailyScheduleEditors_[i].ClassSchedule = null; //make it ready for reuse
								}
								else if (dataView_SchedulesByDayOfWeek.FindRows(i).Length > 1)
								{
									throw new Exception("Error! Cant have more than 1 row with this key"); //this is a safety check here
								}					
							}
						}//end for
					}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}


		/// <summary>
		/// Save to the database; false when a database call failed (the error is shown)
		/// </summary>
		public bool Save()
		{
			// The steps run in order. PrepareForSave fixes the row contents, the subject id is
			// resolved, the rows are copied, the class and schedules are written, and finally the
			// view is rebound.
			try
			{
				int subjectId = -1;
				// Runs first so that the rows copied below already hold the final times and
				// deletions.
				this.PrepareForSave();

				//enter subject into the database just for this class program;
				//later fact_subj_key will be used to associate it with a facility and college
				if (this.cbSubject.Text.Trim().Equals(string.Empty))
				{
					subjectId = 1;
				}
				else if(this.cbSubject.SelectedValue!=null)
				{
					// The unboxing cast needs the fact_subj_key column to be Int32.
					subjectId = (int)this.cbSubject.SelectedValue; 
				}
				else
				{
					subjectId = AlroNor.DataAccess.CreateSubject(this.cbSubject.Text.Trim());
				}

				//hold all the schedules for this class
				DataTable clsSchDt = new DataTable();

				clsSchDt.Columns.Add("Class_key", typeof(int));
				clsSchDt.Columns.Add("DayOfWeek", typeof(int));
				clsSchDt.Columns.Add("Lecture_start", typeof(DateTime));
				clsSchDt.Columns.Add("Lecture_minutes", typeof(int));
				clsSchDt.Columns.Add("WeeksScheduled", typeof(string));

				
				DataRow[] dayScheduleRows ;
				if (Convert.ToInt32(this.CurrentClass["Class_key"]) == -1)
				{
					//new row - work only with new row being edited
					dayScheduleRows = dataView_Schedules.Table.Select("Class_key =" + TEMP_CLS_ID);
				}
				else
				{
					// Select works on the whole table and ignores the views' filters and sort.
					// Rows deleted in PrepareForSave are skipped.
					dayScheduleRows = dataView_Schedules.Table.Select("Class_key =" + Convert.ToInt32(this.CurrentClass["Class_key"]));
		
				}

				//putting rows into new table to insert into database
				foreach (DataRow row in dayScheduleRows)
				{
					DataRow newrow = clsSchDt.NewRow();
					newrow["Class_key"] = row["Class_key"];
					newrow["DayOfWeek"] = row["DayOfWeek"];
					newrow["Lecture_start"] = row["Lecture_start"];
					newrow["Lecture_minutes"] = row["Lecture_minutes"];
					newrow["WeeksScheduled"] = row["WeeksScheduled"];
					clsSchDt.Rows.Add(newrow);
				}


				// For a new class: create it, drop the temporary schedules, insert the copies
				// under the new id, then write the id back to the row. The later event and rebind
				// use that id.
				if (Convert.ToInt32(this.CurrentClass["Class_key"])==-1)//adding a new class
				{
					this.CurrentClass["Lab"] = this.labChkBx.Checked;
					this.CurrentClass["SubjectId"] = subjectId;
					// For a new class, the schedules are inserted only after the class exists,
					// using the id returned by CreateClass.
					int newClassId = AlroNor.DataAccess.CreateClass(this.CurrentClass);
					AlroNor.DataAccess.DeleteClassSchedule(TEMP_CLS_ID);
					AlroNor.DataAccess.InsertClassSchedule(clsSchDt, newClassId);
					// After this the class no longer has key -1, so AddingNewClass becomes false
					// and the rebind below filters schedules by the real key.
					this.CurrentClass["Class_key"] = newClassId;
				}
				else
				{
					this.CurrentClass["Lab"] = this.labChkBx.Checked;
					this.CurrentClass["SubjectId"] = subjectId;
					// The whole class table is handed over, not just the current row.
					AlroNor.DataAccess.UpdateClass(this.CurrentClass.Table);
					// Existing schedules are replaced wholesale by deleting every row for the
					// class and then inserting the current set.
					AlroNor.DataAccess.DeleteClassSchedule(Convert.ToInt32(this.CurrentClass["Class_key"]));
					AlroNor.DataAccess.InsertClassSchedule(clsSchDt, Convert.ToInt32(this.CurrentClass["Class_key"]));
				}
				//dispatch classchanged event
                AlroNor.GlobalEvents.OrgCenterGlobalEvents.RaiseClassChangedEvent(Convert.ToInt32(this.CurrentClass["Class_key"]));
					// Refreshes the grid so it shows the saved rows.
					Syncfusion.Windows.Forms.Grid.GridModel currmod = gbc1.Model;
					currmod.Refresh(); //update the grid

					// Rebinding picks up the class's real key, so a new class's schedules now
					// filter by its own id.
					BindClassSchedules(this.CurrentClass);//show schedule correctly for new class
					// Also reached when the rebind hits an error, because BindClassSchedules shows
					// its own exceptions and returns normally.
					return true;
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex); 
				// The false return lets btnSave_Click hold back ClassEditComplete.
				return false;
			}
		}


		/// <summary>
		/// New rows are expected to carry -1, the exact value that BindClassSchedules, Save and
		/// CancelSave test for.
		/// </summary>
		public bool AddingNewClass 
		{
			get {
					if (this.CurrentClass == null)
						throw new Exception("CurrentClass is null");

					// Any negative key counts as a new, unsaved class.
					return Convert.ToInt32(CurrentClass["Class_key"]) < 0;

			}
		}



		/// <summary>
		/// Schedules are written to the database while editing, so cancelling has to undo those
		/// writes. A new class loses its temporary rows. An existing class is restored from the
		/// table given through OldClsSchedule, which must be set before cancelling.
		/// </summary>
		public void CancelSave()
		{
			// Errors, including a missing snapshot for an existing class, are shown in the dialog
			// and stop the rest of the revert.
			try
			{
				if (Convert.ToInt32(this.CurrentClass["Class_key"]) == -1)
				{
					// Removes every temporary row, including the default rows inserted when days
					// were ticked.
					AlroNor.DataAccess.DeleteClassSchedule(TEMP_CLS_ID);
				}
				else
				{
                    // All of the class's current rows are deleted before the snapshot is written
                    // back, so days added during editing disappear.
                    AlroNor.DataAccess.DeleteClassSchedule(Convert.ToInt32(this.CurrentClass["Class_key"]));

					foreach (DataRow row in oldClsSchTbl.Rows)
					{
						AlroNor.DataAccess.InsertClassSchedule(row);
					}
					
					// The views are rebuilt over the restored table so the editors show the
					// original schedules.
					clsSchDtTbl = oldClsSchTbl;
					// The rebuilt views have no RowFilter and show every row in the snapshot
					// table.
					dataView_Schedules = new DataView(clsSchDtTbl);
					dataView_Schedules.ApplyDefaultSort = true;
					dataView_Schedules.Sort = "ClassSchedule_Key DESC";

					dataView_SchedulesByDayOfWeek = new DataView(this.clsSchDtTbl);
					dataView_SchedulesByDayOfWeek.ApplyDefaultSort = true;
					dataView_SchedulesByDayOfWeek.Sort = "DayOfWeek";
				}

				CurrencyManager cmCurrClasses = (CurrencyManager)this.BindingContext[dataView_Classes];
                // Discards pending edits in the bound class row.
                cmCurrClasses.CancelCurrentEdit();
				// Looked up for the view built just above, so it belongs to that new view.
				CurrencyManager cmCurrClasseSchedules = (CurrencyManager)this.BindingContext[dataView_Schedules];
                cmCurrClasseSchedules.CancelCurrentEdit();

                // A new class is not rebound after cancelling.
                if (!AddingNewClass)
                    BindClassSchedules(this.CurrentClass); //bind the correct schedule on cancel

                // Re-reads the current class row into the bound controls.
                cmCurrClasses.Refresh(); //update grid
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex); 
			}
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
            this.subjectLbl = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtInstructorPhone = new System.Windows.Forms.TextBox();
			this.cbInstructor = new Syncfusion.Windows.Forms.Tools.ComboBoxAdv();
			this.cbSubject = new Syncfusion.Windows.Forms.Tools.ComboBoxAdv();
			this.cbDepartment = new Syncfusion.Windows.Forms.Tools.ComboBoxAdv();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
		    this.txtCourseCode = new System.Windows.Forms.TextBox();
			this.txtClassDescription = new System.Windows.Forms.TextBox();
			this.txtClassHomepage = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtInstructorEmail = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
		    this.label12 = new System.Windows.Forms.Label();
		    this.label13 = new System.Windows.Forms.Label();
			this.dataView_Classes = new System.Data.DataView();
			this.checkBox6 = new System.Windows.Forms.CheckBox();
			this.labChkBx = new System.Windows.Forms.CheckBox();
			this.checkBox7 = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
		    this.gbc1 = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
		    this.label6 = new System.Windows.Forms.Label();
		    this.rbInheritTermDates = new System.Windows.Forms.RadioButton();
		    this.rbCustomTimePeriod = new System.Windows.Forms.RadioButton();
		    this.pnlCustomTimePeriod = new System.Windows.Forms.Panel();
			this.dtpClassStartDate = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
		    this.label10 = new System.Windows.Forms.Label();
			this.dtpClassEndDate = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
		    this.cbShowCalendar = new System.Windows.Forms.CheckBox();
		    this.pnlCalendar = new System.Windows.Forms.Panel();
		    this.ultraMonthViewMulti1 = new Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti();
		    this.label11 = new System.Windows.Forms.Label();
		    this.pnlDaysScheduled = new System.Windows.Forms.Panel();
		    this.checkBox1 = new System.Windows.Forms.CheckBox();
		    this.checkBox2 = new System.Windows.Forms.CheckBox();
		    this.panel3 = new System.Windows.Forms.Panel();
		    this.cbSimpleDailyScheduling = new System.Windows.Forms.RadioButton();
		    this.cbComplexDailyScheduling = new System.Windows.Forms.RadioButton();
		    this.label2 = new System.Windows.Forms.Label();
		    this.lblNoDaysSelected = new System.Windows.Forms.Label();
		    this.pnlScheduleEditors = new System.Windows.Forms.Panel();
		    this.pnlSimpleSchedulingSetup = new System.Windows.Forms.Panel();
		    this.trsSameTimeEachDay = new RenvaBex.TimeRangeSelector();
		    this.label7 = new System.Windows.Forms.Label();
		    this.pnlComplexSchedulingSetup = new System.Windows.Forms.Panel();
		    this.classDaySchedule3 = new RenvaBex.ClassDaySchedule();
		    this.classDaySchedule2 = new RenvaBex.ClassDaySchedule();
		    this.classDaySchedule1 = new RenvaBex.ClassDaySchedule();
		    this.button1 = new System.Windows.Forms.Button();
		    this.pnlSaveControls = new System.Windows.Forms.Panel();
		    this.btnCancelSave = new System.Windows.Forms.Button();
		    this.btnSave = new System.Windows.Forms.Button();
		    this.flowLayout2 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
		    this.flowLayout3 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
		    this.flowLayout1 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
		    this.flowLayout4 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
		    this.dataView_Schedules = new System.Data.DataView();
		    this.flowLayout5 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
		    this.pnlMain = new System.Windows.Forms.Panel();
		    this.flowLayout_OutermostPanel = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
		    this.pnlOutermost = new System.Windows.Forms.Panel();
		    this.flowLayout6 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
		    this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbInstructor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbSubject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbDepartment)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.dataView_Classes)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gbc1)).BeginInit();
			this.pnlCustomTimePeriod.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dtpClassStartDate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpClassStartDate.Calendar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpClassEndDate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpClassEndDate.Calendar)).BeginInit();
			this.pnlCalendar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraMonthViewMulti1)).BeginInit();
			this.pnlDaysScheduled.SuspendLayout();
			this.panel3.SuspendLayout();
			this.pnlScheduleEditors.SuspendLayout();
			this.pnlSimpleSchedulingSetup.SuspendLayout();
			this.pnlComplexSchedulingSetup.SuspendLayout();
			this.pnlSaveControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout4)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.dataView_Schedules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout5)).BeginInit();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout_OutermostPanel)).BeginInit();
		    this.pnlOutermost.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.flowLayout6)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
            this.label1.Location = new System.Drawing.Point(12, 66);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Instructor";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// subjectLbl
			// 
            this.subjectLbl.Location = new System.Drawing.Point(266, 66);
			this.subjectLbl.Name = "subjectLbl";
			this.subjectLbl.Size = new System.Drawing.Size(77, 23);
			this.subjectLbl.TabIndex = 12;
			this.subjectLbl.Text = "Subject";
			this.subjectLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayout_OutermostPanel.SetConstraints(this.groupBox1, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, false, false, false));
			this.groupBox1.Controls.Add(this.txtInstructorPhone);
			this.groupBox1.Controls.Add(this.cbInstructor);
			this.groupBox1.Controls.Add(this.cbSubject);
			this.groupBox1.Controls.Add(this.cbDepartment);
			this.groupBox1.Controls.Add(this.labChkBx);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.txtCourseCode);
			this.groupBox1.Controls.Add(this.txtClassDescription);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.subjectLbl);
			this.groupBox1.Controls.Add(this.txtClassHomepage);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.txtInstructorEmail);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.flowLayout_OutermostPanel.SetMinimumSize(this.groupBox1, new System.Drawing.Size(500, 147));
			this.groupBox1.Name = "groupBox1";
            this.flowLayout_OutermostPanel.SetPreferredSize(this.groupBox1, new System.Drawing.Size(500, 147));
            this.groupBox1.Size = new System.Drawing.Size(645, 147);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// txtInstructorPhone
			// 
			this.txtInstructorPhone.Location = new System.Drawing.Point(353, 90);
			this.txtInstructorPhone.MaxLength = 50;
			this.txtInstructorPhone.Name = "txtInstructorPhone";
			this.txtInstructorPhone.Size = new System.Drawing.Size(160, 20);
			this.txtInstructorPhone.TabIndex = 7;
			this.txtInstructorPhone.Text = "(555) 555-0100 x123";
			// 
			// cbInstructor
			// 
			this.cbInstructor.DisplayMember = "Instructor";
            this.cbInstructor.FlatStyle = Syncfusion.Windows.Forms.Tools.ComboFlatStyle.Flat;
			this.cbInstructor.Location = new System.Drawing.Point(98, 64);
			this.cbInstructor.MaxLength = 50;
			this.cbInstructor.Name = "cbInstructor";
			this.cbInstructor.Size = new System.Drawing.Size(161, 21);
			this.cbInstructor.TabIndex = 4;
			this.cbInstructor.ValueMember = "Instructor";
			this.cbInstructor.KeyPress += new KeyPressEventHandler(OnComboKeyPress);
			// 
			// cbSubject
			// 
            this.cbSubject.DropDownWidth = 200;
            this.cbSubject.FlatStyle = Syncfusion.Windows.Forms.Tools.ComboFlatStyle.Flat;
			this.cbSubject.Location = new System.Drawing.Point(353, 64);
			this.cbSubject.DisplayMember = "subject";
			this.cbSubject.ValueMember = "fact_subj_key";
			this.cbSubject.MaxLength = 50;
			this.cbSubject.Name = "cbSubject";
			this.cbSubject.Size = new System.Drawing.Size(161, 21);
			this.cbSubject.TabIndex = 5;
			this.cbSubject.KeyPress += new KeyPressEventHandler(OnComboKeyPress);
			// 
			// cbDepartment
			// 
			this.cbDepartment.DisplayMember = "Department";
            this.cbDepartment.FlatStyle = Syncfusion.Windows.Forms.Tools.ComboFlatStyle.Flat;
			this.cbDepartment.Location = new System.Drawing.Point(98, 39);
			this.cbDepartment.MaxLength = 50;
			this.cbDepartment.Name = "cbDepartment";
			this.cbDepartment.Size = new System.Drawing.Size(160, 21);
			this.cbDepartment.TabIndex = 2;
			this.cbDepartment.ValueMember = "Department";
			this.cbDepartment.KeyPress += new KeyPressEventHandler(OnComboKeyPress);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(11, 17);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 23);
			this.label4.TabIndex = 1;
			this.label4.Text = "Class Name";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(11, 41);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 23);
			this.label3.TabIndex = 1;
			this.label3.Text = "Department";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtCourseCode
			// 
			this.txtCourseCode.Location = new System.Drawing.Point(353, 39);
			this.txtCourseCode.MaxLength = 10;
			this.txtCourseCode.Name = "txtCourseCode";
			this.txtCourseCode.Size = new System.Drawing.Size(56, 20);
			this.txtCourseCode.TabIndex = 3;
			this.txtCourseCode.Text = "101";
			// 
			// txtClassDescription
			// 
			this.txtClassDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtClassDescription.Location = new System.Drawing.Point(99, 15);
			this.txtClassDescription.MaxLength = 50;
			this.txtClassDescription.Name = "txtClassDescription";
			this.txtClassDescription.Size = new System.Drawing.Size(536, 20);
			this.txtClassDescription.TabIndex = 1;
			this.txtClassDescription.Text = "English Literature - DUMMY DATA";
			// 
			// txtClassHomepage
			// 
			this.txtClassHomepage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtClassHomepage.Location = new System.Drawing.Point(98, 114);
			this.txtClassHomepage.MaxLength = 255;
			this.txtClassHomepage.Name = "txtClassHomepage";
			this.txtClassHomepage.Size = new System.Drawing.Size(536, 20);
			this.txtClassHomepage.TabIndex = 9;
			this.txtClassHomepage.Text = "http://";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(9, 117);
			this.label5.Name = "label5";
			this.label5.TabIndex = 1;
			this.label5.Text = "Course Website";
			// 
			// txtInstructorEmail
			// 
			this.txtInstructorEmail.Location = new System.Drawing.Point(98, 90);
			this.txtInstructorEmail.MaxLength = 50;
			this.txtInstructorEmail.Name = "txtInstructorEmail";
			this.txtInstructorEmail.Size = new System.Drawing.Size(160, 20);
			this.txtInstructorEmail.TabIndex = 6;
			this.txtInstructorEmail.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(10, 93);
			this.label8.Name = "label8";
			this.label8.TabIndex = 1;
			this.label8.Text = "Instructor email";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(264, 93);
			this.label9.Name = "label9";
			this.label9.TabIndex = 1;
			this.label9.Text = "Instructor phone";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(268, 43);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(76, 23);
			this.label12.TabIndex = 1;
			this.label12.Text = "Class code";
			this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label13
			// 
			this.label13.ForeColor = System.Drawing.SystemColors.GrayText;
			this.label13.Location = new System.Drawing.Point(413, 42);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(95, 23);
			this.label13.TabIndex = 1;
			this.label13.Text = "(e.g. English 101)";
			this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labChkBx
			// 
			this.labChkBx.Location = new System.Drawing.Point(527, 89);
			this.labChkBx.Name = "labChkBx";
			this.labChkBx.TabIndex = 8;
			this.labChkBx.Text = "Lab";
			// 
			// dataView_Classes
			// 
			this.dataView_Classes.ApplyDefaultSort = true;
			// 
			// checkBox6
			// 
			this.checkBox6.Location = new System.Drawing.Point(0, 0);
			this.checkBox6.Name = "checkBox6";
			this.checkBox6.TabIndex = 0;
			// 
			// checkBox7
			// 
			this.checkBox7.Location = new System.Drawing.Point(0, 0);
			this.checkBox7.Name = "checkBox7";
			this.checkBox7.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayout_OutermostPanel.SetConstraints(this.groupBox2, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
            this.groupBox2.Controls.Add(this.gbc1);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.rbInheritTermDates);
            this.groupBox2.Controls.Add(this.rbCustomTimePeriod);
			this.groupBox2.Controls.Add(this.pnlCustomTimePeriod);
			this.groupBox2.Controls.Add(this.cbShowCalendar);
			this.groupBox2.Controls.Add(this.pnlCalendar);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.pnlDaysScheduled);
			this.groupBox2.Controls.Add(this.panel3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.lblNoDaysSelected);
			this.groupBox2.Controls.Add(this.pnlScheduleEditors);
			this.groupBox2.Controls.Add(this.button1);
			this.groupBox2.Location = new System.Drawing.Point(0, 152);
            this.flowLayout_OutermostPanel.SetMinimumSize(this.groupBox2, new System.Drawing.Size(573, 709));
			this.groupBox2.Name = "groupBox2";
            this.flowLayout_OutermostPanel.SetPreferredSize(this.groupBox2, new System.Drawing.Size(573, 569));
            this.groupBox2.Size = new System.Drawing.Size(645, 569);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Enter += new EventHandler(groupBox2_Enter);
            // 
            // gbc1
            // 
            this.gbc1.AllowDragSelectedCols = true;
            this.gbc1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gbc1.Location = new System.Drawing.Point(7, 15);
            this.gbc1.Name = "gbc1";
            this.gbc1.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
            this.gbc1.Size = new System.Drawing.Size(606, 71);
            this.gbc1.SmartSizeBox = false;
            this.gbc1.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
            this.gbc1.TabIndex = 76;
            this.gbc1.Text = "gridDataBoundGrid1";
            this.gbc1.Visible = false;
			// 
			// label6
			// 
			this.flowLayout3.SetConstraints(this.label6, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(7, 91);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(183, 14);
			this.label6.TabIndex = 66;
			this.label6.Text = "What dates does this class meet?";
			// 
			// rbInheritTermDates
			// 
			this.rbInheritTermDates.Checked = true;
			this.flowLayout3.SetConstraints(this.rbInheritTermDates, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.rbInheritTermDates.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbInheritTermDates.Location = new System.Drawing.Point(7, 110);
			this.rbInheritTermDates.Name = "rbInheritTermDates";
			this.rbInheritTermDates.Size = new System.Drawing.Size(172, 16);
			this.rbInheritTermDates.TabIndex = 65;
			this.rbInheritTermDates.TabStop = true;
			this.rbInheritTermDates.Text = "For the whole quarter/semester";
			this.rbInheritTermDates.CheckedChanged += new System.EventHandler(this.rbInheritTermDates_CheckedChanged);
			// 
			// rbCustomTimePeriod
			// 
			this.flowLayout3.SetConstraints(this.rbCustomTimePeriod, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.rbCustomTimePeriod.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbCustomTimePeriod.Location = new System.Drawing.Point(7, 131);
			this.rbCustomTimePeriod.Name = "rbCustomTimePeriod";
			this.rbCustomTimePeriod.Size = new System.Drawing.Size(197, 25);
			this.rbCustomTimePeriod.TabIndex = 64;
			this.rbCustomTimePeriod.Text = "For only part of the quarter/semester";
			// 
			// pnlCustomTimePeriod
			// 
			this.pnlCustomTimePeriod.Controls.Add(this.dtpClassStartDate);
			this.pnlCustomTimePeriod.Controls.Add(this.label10);
			this.pnlCustomTimePeriod.Controls.Add(this.dtpClassEndDate);
			this.pnlCustomTimePeriod.Location = new System.Drawing.Point(209, 131);
			this.pnlCustomTimePeriod.Name = "pnlCustomTimePeriod";
			this.pnlCustomTimePeriod.Size = new System.Drawing.Size(205, 25);
			this.pnlCustomTimePeriod.TabIndex = 63;
			// 
			// dtpClassStartDate
			// 
			this.dtpClassStartDate.Calendar.AllowMultipleSelection = false;
			this.dtpClassStartDate.Calendar.Culture = new System.Globalization.CultureInfo("");
			this.dtpClassStartDate.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
			this.dtpClassStartDate.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
																																																 System.Drawing.Color.AntiqueWhite,
																																																 System.Drawing.Color.PeachPuff}));
			this.dtpClassStartDate.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtpClassStartDate.Calendar.Location = new System.Drawing.Point(0, 0);
			this.dtpClassStartDate.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtpClassStartDate.Calendar.Name = "monthCalendar";
			this.dtpClassStartDate.Calendar.NoneButton.Location = new System.Drawing.Point(180, 0);
			this.dtpClassStartDate.Calendar.Size = new System.Drawing.Size(252, 174);
			this.dtpClassStartDate.Calendar.SizeToFit = true;
			this.dtpClassStartDate.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpClassStartDate.Calendar.TabIndex = 0;
			this.dtpClassStartDate.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
			this.dtpClassStartDate.Calendar.TodayButton.Size = new System.Drawing.Size(180, 20);
			this.dtpClassStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpClassStartDate.Location = new System.Drawing.Point(2, 3);
			this.dtpClassStartDate.Name = "dtpClassStartDate";
			this.dtpClassStartDate.NullString = "";
			this.dtpClassStartDate.ShowCheckBox = false;
			this.dtpClassStartDate.Size = new System.Drawing.Size(93, 20);
			this.dtpClassStartDate.TabIndex = 62;
			this.dtpClassStartDate.ThemesEnabled = true;
			this.dtpClassStartDate.Value = System.DateTime.Now;
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(100, 4);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(4, 17);
			this.label10.TabIndex = 61;
			this.label10.Text = "-";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dtpClassEndDate
			// 
			this.dtpClassEndDate.Calendar.AllowMultipleSelection = false;
			this.dtpClassEndDate.Calendar.Culture = new System.Globalization.CultureInfo("");
			this.dtpClassEndDate.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
			this.dtpClassEndDate.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
																																															   System.Drawing.Color.AntiqueWhite,
																																															   System.Drawing.Color.PeachPuff}));
			this.dtpClassEndDate.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtpClassEndDate.Calendar.Location = new System.Drawing.Point(0, 0);
			this.dtpClassEndDate.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtpClassEndDate.Calendar.Name = "monthCalendar";
			this.dtpClassEndDate.Calendar.NoneButton.Location = new System.Drawing.Point(180, 0);
			this.dtpClassEndDate.Calendar.Size = new System.Drawing.Size(252, 174);
			this.dtpClassEndDate.Calendar.SizeToFit = true;
			this.dtpClassEndDate.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpClassEndDate.Calendar.TabIndex = 0;
			this.dtpClassEndDate.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
			this.dtpClassEndDate.Calendar.TodayButton.Size = new System.Drawing.Size(180, 20);
			this.dtpClassEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpClassEndDate.Location = new System.Drawing.Point(109, 3);
			this.dtpClassEndDate.Name = "dtpClassEndDate";
			this.dtpClassEndDate.NullString = "";
			this.dtpClassEndDate.ShowCheckBox = false;
			this.dtpClassEndDate.Size = new System.Drawing.Size(93, 20);
			this.dtpClassEndDate.TabIndex = 60;
			this.dtpClassEndDate.ThemesEnabled = true;
			this.dtpClassEndDate.Value = System.DateTime.Now;
			// 
			// cbShowCalendar
			// 
			this.cbShowCalendar.Location = new System.Drawing.Point(419, 134);
			this.cbShowCalendar.Name = "cbShowCalendar";
			this.cbShowCalendar.Size = new System.Drawing.Size(208, 18);
			this.cbShowCalendar.TabIndex = 49;
			this.cbShowCalendar.Text = "Select dates using full calendar";
            this.cbShowCalendar.Visible = false;
			// 
			// pnlCalendar
			// 
			this.pnlCalendar.Controls.Add(this.ultraMonthViewMulti1);
			this.pnlCalendar.Location = new System.Drawing.Point(7, 161);
            this.flowLayout3.SetMinimumSize(this.pnlCalendar, new System.Drawing.Size(279, 137));
			this.pnlCalendar.Name = "pnlCalendar";
            this.flowLayout3.SetPreferredSize(this.pnlCalendar, new System.Drawing.Size(279, 137));
            this.pnlCalendar.Size = new System.Drawing.Size(279, 137);
			this.pnlCalendar.TabIndex = 22;
			this.pnlCalendar.Visible = false;
			// 
			// ultraMonthViewMulti1
			// 
			this.ultraMonthViewMulti1.AllowMonthPopup = false;
			this.ultraMonthViewMulti1.AllowMonthSelection = false;
			this.ultraMonthViewMulti1.AllowWeekSelection = false;
			this.ultraMonthViewMulti1.BackColor = System.Drawing.SystemColors.Window;
			this.ultraMonthViewMulti1.Location = new System.Drawing.Point(1, 2);
			this.ultraMonthViewMulti1.MonthDimensions = new System.Drawing.Size(4, 1);
			this.ultraMonthViewMulti1.Name = "ultraMonthViewMulti1";
			this.ultraMonthViewMulti1.Size = new System.Drawing.Size(544, 130);
			this.ultraMonthViewMulti1.TabIndex = 0;
			this.ultraMonthViewMulti1.Visible = false;
			// 
			// label11
			// 
			this.flowLayout3.SetConstraints(this.label11, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.Location = new System.Drawing.Point(7, 303);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(247, 17);
			this.label11.TabIndex = 67;
			this.label11.Text = "What days of the week does this class meet?";
			// 
			// pnlDaysScheduled
			// 
			this.flowLayout3.SetConstraints(this.pnlDaysScheduled, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.pnlDaysScheduled.Controls.Add(this.checkBox1);
			this.pnlDaysScheduled.Controls.Add(this.checkBox2);
			this.pnlDaysScheduled.Location = new System.Drawing.Point(7, 325);
            this.flowLayout3.SetMinimumSize(this.pnlDaysScheduled, new System.Drawing.Size(386, 45));
			this.pnlDaysScheduled.Name = "pnlDaysScheduled";
            this.flowLayout3.SetPreferredSize(this.pnlDaysScheduled, new System.Drawing.Size(386, 20));
            this.pnlDaysScheduled.Size = new System.Drawing.Size(630, 20);
			this.pnlDaysScheduled.TabIndex = 1;
			// 
			// checkBox1
			// 
			this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBox1.Location = new System.Drawing.Point(5, 0);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(47, 20);
			this.checkBox1.TabIndex = 1;
			this.checkBox1.Text = "Mon";
			// 
			// checkBox2
			// 
			this.checkBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBox2.Location = new System.Drawing.Point(57, 0);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(55, 20);
			this.checkBox2.TabIndex = 2;
			this.checkBox2.Text = "Tue...";
			// 
			// panel3
			// 
			this.flowLayout3.SetConstraints(this.panel3, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.panel3.Controls.Add(this.cbSimpleDailyScheduling);
			this.panel3.Controls.Add(this.cbComplexDailyScheduling);
			this.panel3.Location = new System.Drawing.Point(7, 350);
            this.flowLayout3.SetMinimumSize(this.panel3, new System.Drawing.Size(486, 47));
			this.panel3.Name = "panel3";
            this.flowLayout3.SetPreferredSize(this.panel3, new System.Drawing.Size(486, 47));
            this.panel3.Size = new System.Drawing.Size(486, 47);
			this.panel3.TabIndex = 2;
			// 
			// cbSimpleDailyScheduling
			// 
			this.cbSimpleDailyScheduling.Checked = true;
			this.cbSimpleDailyScheduling.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbSimpleDailyScheduling.Location = new System.Drawing.Point(8, 5);
			this.cbSimpleDailyScheduling.Name = "cbSimpleDailyScheduling";
			this.cbSimpleDailyScheduling.Size = new System.Drawing.Size(256, 16);
			this.cbSimpleDailyScheduling.TabIndex = 10;
			this.cbSimpleDailyScheduling.TabStop = true;
			this.cbSimpleDailyScheduling.Text = "Meets every week and at the same time each day";
			this.cbSimpleDailyScheduling.CheckedChanged += new System.EventHandler(this.cbSimpleDailyScheduling_CheckedChanged);
			// 
			// cbComplexDailyScheduling
			// 
			this.cbComplexDailyScheduling.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbComplexDailyScheduling.Location = new System.Drawing.Point(8, 25);
			this.cbComplexDailyScheduling.Name = "cbComplexDailyScheduling";
			this.cbComplexDailyScheduling.Size = new System.Drawing.Size(368, 16);
			this.cbComplexDailyScheduling.TabIndex = 10;
			this.cbComplexDailyScheduling.Text = "This class does not meet every week, or meets at different times each day";
			// 
			// label2
			// 
			this.flowLayout3.SetConstraints(this.label2, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(7, 402);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(183, 15);
			this.label2.TabIndex = 17;
			this.label2.Text = "What time does this class meet?";
			// 
			// lblNoDaysSelected
			// 
			this.flowLayout3.SetConstraints(this.lblNoDaysSelected, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.lblNoDaysSelected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNoDaysSelected.ForeColor = System.Drawing.Color.Red;
			this.lblNoDaysSelected.Location = new System.Drawing.Point(7, 422);
			this.lblNoDaysSelected.Name = "lblNoDaysSelected";
			this.lblNoDaysSelected.Size = new System.Drawing.Size(285, 17);
			this.lblNoDaysSelected.TabIndex = 21;
			this.lblNoDaysSelected.Text = "You must select at least one day from the list above...";
			this.lblNoDaysSelected.Visible = false;
			// 
			// pnlScheduleEditors
			// 
			this.flowLayout3.SetConstraints(this.pnlScheduleEditors, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.pnlScheduleEditors.Controls.Add(this.pnlSimpleSchedulingSetup);
			this.pnlScheduleEditors.Controls.Add(this.pnlComplexSchedulingSetup);
			this.pnlScheduleEditors.Location = new System.Drawing.Point(7, 444);
            this.flowLayout3.SetMinimumSize(this.pnlScheduleEditors, new System.Drawing.Size(486, 114));
			this.pnlScheduleEditors.Name = "pnlScheduleEditors";
            this.flowLayout3.SetPreferredSize(this.pnlScheduleEditors, new System.Drawing.Size(486, 114));
            this.pnlScheduleEditors.Size = new System.Drawing.Size(486, 114);
			this.pnlScheduleEditors.TabIndex = 3;
			// 
			// pnlSimpleSchedulingSetup
			// 
			this.flowLayout2.SetConstraints(this.pnlSimpleSchedulingSetup, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, false, false, false));
			this.pnlSimpleSchedulingSetup.Controls.Add(this.trsSameTimeEachDay);
			this.pnlSimpleSchedulingSetup.Controls.Add(this.label7);
			this.pnlSimpleSchedulingSetup.Location = new System.Drawing.Point(0, 0);
            this.flowLayout2.SetMinimumSize(this.pnlSimpleSchedulingSetup, new System.Drawing.Size(410, 27));
			this.pnlSimpleSchedulingSetup.Name = "pnlSimpleSchedulingSetup";
            this.flowLayout2.SetPreferredSize(this.pnlSimpleSchedulingSetup, new System.Drawing.Size(410, 27));
            this.pnlSimpleSchedulingSetup.Size = new System.Drawing.Size(486, 27);
			this.pnlSimpleSchedulingSetup.TabIndex = 10;
			// 
			// trsSameTimeEachDay
			// 
			this.trsSameTimeEachDay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.trsSameTimeEachDay.Location = new System.Drawing.Point(142, 4);
			this.trsSameTimeEachDay.Name = "trsSameTimeEachDay";
			this.trsSameTimeEachDay.Size = new System.Drawing.Size(337, 21);
			this.trsSameTimeEachDay.TabIndex = 3;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(3, 7);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(136, 23);
			this.label7.TabIndex = 9;
			this.label7.Text = "Same time each day, from";
			// 
			// pnlComplexSchedulingSetup
			// 
			this.flowLayout2.SetConstraints(this.pnlComplexSchedulingSetup, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.pnlComplexSchedulingSetup.Controls.Add(this.classDaySchedule3);
			this.pnlComplexSchedulingSetup.Controls.Add(this.classDaySchedule2);
			this.pnlComplexSchedulingSetup.Controls.Add(this.classDaySchedule1);
			this.pnlComplexSchedulingSetup.Location = new System.Drawing.Point(0, 32);
            this.flowLayout2.SetMinimumSize(this.pnlComplexSchedulingSetup, new System.Drawing.Size(393, 82));
			this.pnlComplexSchedulingSetup.Name = "pnlComplexSchedulingSetup";
            this.flowLayout2.SetPreferredSize(this.pnlComplexSchedulingSetup, new System.Drawing.Size(393, 82));
            this.pnlComplexSchedulingSetup.Size = new System.Drawing.Size(486, 82);
			this.pnlComplexSchedulingSetup.TabIndex = 8;
			// 
			// classDaySchedule3
			// 
			this.classDaySchedule3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.flowLayout4.SetConstraints(this.classDaySchedule3, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, false, false, false));
			this.classDaySchedule3.DayName = "Wed";
			this.classDaySchedule3.Location = new System.Drawing.Point(0, 0);
			this.flowLayout4.SetMinimumSize(this.classDaySchedule3, new System.Drawing.Size(381, 24));
			this.classDaySchedule3.Name = "classDaySchedule3";
			this.flowLayout4.SetPreferredSize(this.classDaySchedule3, new System.Drawing.Size(381, 24));
			this.classDaySchedule3.Size = new System.Drawing.Size(486, 24);
			this.classDaySchedule3.TabIndex = 2;
			// 
			// classDaySchedule2
			// 
			this.classDaySchedule2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.flowLayout4.SetConstraints(this.classDaySchedule2, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, false, false, false));
			this.classDaySchedule2.DayName = "Wed";
			this.classDaySchedule2.Location = new System.Drawing.Point(0, 29);
			this.flowLayout4.SetMinimumSize(this.classDaySchedule2, new System.Drawing.Size(381, 24));
			this.classDaySchedule2.Name = "classDaySchedule2";
			this.flowLayout4.SetPreferredSize(this.classDaySchedule2, new System.Drawing.Size(381, 24));
			this.classDaySchedule2.Size = new System.Drawing.Size(486, 24);
			this.classDaySchedule2.TabIndex = 1;
			// 
			// classDaySchedule1
			// 
			this.classDaySchedule1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.flowLayout4.SetConstraints(this.classDaySchedule1, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, false, false, false));
			this.classDaySchedule1.DayName = "Wed";
			this.classDaySchedule1.Location = new System.Drawing.Point(0, 58);
			this.flowLayout4.SetMinimumSize(this.classDaySchedule1, new System.Drawing.Size(381, 24));
			this.classDaySchedule1.Name = "classDaySchedule1";
			this.flowLayout4.SetPreferredSize(this.classDaySchedule1, new System.Drawing.Size(381, 24));
			this.classDaySchedule1.Size = new System.Drawing.Size(486, 24);
			this.classDaySchedule1.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(498, 489);
			this.button1.Name = "button1";
			this.button1.TabIndex = 6;
			this.button1.Text = "button1";
			this.button1.Visible = false;
			this.button1.Click += new EventHandler(this.button1_Click);
			// 
			// pnlSaveControls
			// 
			this.pnlSaveControls.Controls.Add(this.btnCancelSave);
			this.pnlSaveControls.Controls.Add(this.btnSave);
			this.pnlSaveControls.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlSaveControls.Location = new System.Drawing.Point(0, 585);
			this.pnlSaveControls.Name = "pnlSaveControls";
			this.pnlSaveControls.Size = new System.Drawing.Size(672, 39);
			this.pnlSaveControls.TabIndex = 72;
			// 
			// btnCancelSave
			// 
			this.btnCancelSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancelSave.Location = new System.Drawing.Point(493, 8);
			this.btnCancelSave.Name = "btnCancelSave";
			this.btnCancelSave.Size = new System.Drawing.Size(93, 23);
			this.btnCancelSave.TabIndex = 72;
			this.btnCancelSave.Text = "Save Changes";
			this.btnCancelSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnSave
			// 
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(591, 8);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(73, 23);
			this.btnSave.TabIndex = 73;
			this.btnSave.Text = "Cancel";
			this.btnSave.Click += new System.EventHandler(this.btnCancelSave_Click);
            // 
            // flowLayout2
            // 
            this.flowLayout2.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Left;
            this.flowLayout2.AutoHeight = true;
            this.flowLayout2.ContainerControl = this.pnlScheduleEditors;
            // 
            // flowLayout3
            // 
            this.flowLayout3.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Left;
            this.flowLayout3.AutoHeight = true;
            this.flowLayout3.BottomMargin = 11;
            this.flowLayout3.ContainerControl = this.groupBox2;
            this.flowLayout3.HorzFarMargin = 8;
            this.flowLayout3.HorzNearMargin = 7;
            this.flowLayout3.TopMargin = 15;
            // 
            // flowLayout1
            // 
            this.flowLayout1.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Middle;
            this.flowLayout1.AutoHeight = true;
            this.flowLayout1.ContainerControl = this.pnlDaysScheduled;
            this.flowLayout1.HorzNearMargin = 5;
            this.flowLayout1.VGap = 0;
            // 
            // flowLayout4
            // 
            this.flowLayout4.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Left;
            this.flowLayout4.AutoHeight = true;
            this.flowLayout4.ContainerControl = this.pnlComplexSchedulingSetup;
            // 
            // flowLayout5
            // 
            this.flowLayout5.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Near;
            this.flowLayout5.ContainerControl = this.pnlSaveControls;
            this.flowLayout5.HorzFarMargin = 8;
            this.flowLayout5.TopMargin = 8;
			// 
			// pnlMain
			// 
			this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayout6.SetConstraints(this.pnlMain, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Fill, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, false, false, false));
			this.pnlMain.Controls.Add(this.groupBox1);
			this.pnlMain.Controls.Add(this.groupBox2);
			this.pnlMain.Location = new System.Drawing.Point(5, 1);
            this.flowLayout6.SetMinimumSize(this.pnlMain, new System.Drawing.Size(32, 700));
			this.pnlMain.Name = "pnlMain";
            this.flowLayout6.SetPreferredSize(this.pnlMain, new System.Drawing.Size(32, 726));
            this.pnlMain.Size = new System.Drawing.Size(645, 726);
			this.pnlMain.TabIndex = 5;
            // 
            // flowLayout_OutermostPanel
            // 
            this.flowLayout_OutermostPanel.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Left;
            this.flowLayout_OutermostPanel.AutoHeight = true;
            this.flowLayout_OutermostPanel.BottomMargin = 5;
            this.flowLayout_OutermostPanel.ContainerControl = this.pnlMain;
			// 
			// pnlOutermost
			// 
			this.pnlOutermost.AutoScroll = true;
			this.pnlOutermost.Controls.Add(this.pnlMain);
			this.pnlOutermost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlOutermost.Location = new System.Drawing.Point(0, 0);
			this.pnlOutermost.Name = "pnlOutermost";
			this.pnlOutermost.Size = new System.Drawing.Size(672, 585);
			this.pnlOutermost.TabIndex = 73;
            // 
            // flowLayout6
            // 
            this.flowLayout6.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Left;
            this.flowLayout6.BottomMargin = 5;
            this.flowLayout6.ContainerControl = this.pnlOutermost;
            this.flowLayout6.HorzFarMargin = 5;
            this.flowLayout6.HorzNearMargin = 5;
            this.flowLayout6.TopMargin = 1;
            this.AutoScroll = true;
            this.Controls.Add(this.pnlOutermost);
            this.Controls.Add(this.pnlSaveControls);
            this.Name = "ClassEditor";
            this.Size = new System.Drawing.Size(672, 624);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbInstructor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataView_Classes)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbc1)).EndInit();
            this.pnlCustomTimePeriod.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtpClassStartDate.Calendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpClassStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpClassEndDate.Calendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpClassEndDate)).EndInit();
            this.pnlCalendar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraMonthViewMulti1)).EndInit();
            this.pnlDaysScheduled.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlScheduleEditors.ResumeLayout(false);
            this.pnlSimpleSchedulingSetup.ResumeLayout(false);
            this.pnlComplexSchedulingSetup.ResumeLayout(false);
            this.pnlSaveControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataView_Schedules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout5)).EndInit();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout_OutermostPanel)).EndInit();
            this.pnlOutermost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout6)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion
   
		
#region Schedule Editors
		/// <summary>
		/// Only this radio's CheckedChanged is wired. Both radios sit in panel3, so switching
		/// either one changes this radio too, and this single handler covers both directions.
		/// </summary>
		private void cbSimpleDailyScheduling_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				SelectCorrectSchedulingEditor();
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void SelectCorrectSchedulingEditor()
		{
			try
			{
				// Both time panels are hidden when no day is ticked, because the count of per-day
				// editors is also used as the "any day ticked" test for the simple panel.
				this.pnlComplexSchedulingSetup.Visible = this.cbComplexDailyScheduling.Checked && this.pnlComplexSchedulingSetup.Controls.Count > 0;
				// The editor count also serves as the day test here, because
				// UpdateDailyScheduleEditors adds exactly one editor per ticked day.
				this.pnlSimpleSchedulingSetup.Visible = this.cbSimpleDailyScheduling.Checked && this.pnlComplexSchedulingSetup.Controls.Count > 0;
				// For example, with Mon and Wed ticked in simple mode the simple panel shows and
				// this label hides. With no day ticked, both panels hide and this label shows.
				this.lblNoDaysSelected.Visible = pnlComplexSchedulingSetup.Controls.Count == 0;
                // Uses the same oversized offset as dayOfWeekCheckBoxLookupChanged.
                this.pnlOutermost.AutoScrollPosition = new Point(0,4840);
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
#endregion
		#region Class Info

		private void groupBox2_Enter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Reads rbCustomTimePeriod instead of the sender, so it gives the right result whether the
		/// event comes from this radio being checked or unchecked.
		/// </summary>
		private void rbInheritTermDates_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.dtpClassStartDate.Enabled = this.rbCustomTimePeriod.Checked;
				this.dtpClassEndDate.Enabled = this.rbCustomTimePeriod.Checked;
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnComboKeyPress(object sender, KeyPressEventArgs e)
		{
			// Typed text is cut to 50 characters to match the combo boxes' MaxLength of 50.
			if (((Syncfusion.Windows.Forms.Tools.ComboBoxAdv)sender).Text.Length > 50)
				((Syncfusion.Windows.Forms.Tools.ComboBoxAdv)sender).Text = ((Syncfusion.Windows.Forms.Tools.ComboBoxAdv)sender).Text.Substring(0, 50);
		}
#endregion

		#region Save buttons

		/// <summary>
		/// Wired to btnCancelSave, the button labelled "Save Changes".
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				//1st, end editing final bindings
			    CurrencyManager cmCurrClasses = (CurrencyManager)BindingContext[dataView_Classes];
				// The row is read before ending the edit so its key is still available for the
				// event afterwards.
				DataRow row = ((DataRowView)cmCurrClasses.Current).Row;
                // Ending the edit pushes the bound control values into the class row before
                // validating and saving.
                cmCurrClasses.EndCurrentEdit();

				// DataRow.EndEdit commits each ticked day's pending changes, so
				// ValidateDaySchedule and PrepareForSave work with committed values.
				for (int j=0; j < 7; j++)
				{
					if (dayOfWeekCheckboxes_[j].Checked)
					{
						// Commits each ticked day's editor changes to its schedule row before
						// validation reads them.
						dailyScheduleEditors_[j].ClassSchedule.EndEdit();
					}
				}

				// ClassEditComplete is raised only when validation passes and Save succeeds. Save
				// reports its own errors and returns false instead of throwing.
				if (ValidateData() == true)
				{
					// row is the same DataRow that Save updates. For a new class, Save writes the
					// new key into it, so the event carries that key instead of -1.
					if (this.Save() && this.ClassEditComplete != null)
						this.ClassEditComplete(this, Convert.ToInt32(row["Class_key"]));
				}
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Wired to btnSave, the button labelled "Cancel".
		/// </summary>
		private void btnCancelSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// CancelSave runs before AddingNewClass is read, and it leaves a new class's key
				// at -1, so the else branch is still chosen for a new class.
				CancelSave();
				// Cancelling an existing class raises ClassEditComplete with its key. Cancelling a
				// new class raises AddNewCancelled instead.
				if (this.AddingNewClass == false)
				{

					if (this.ClassEditComplete != null)
						this.ClassEditComplete(this, Convert.ToInt32(this.CurrentClass["Class_key"]));
				}
				else
				{
					if (this.AddNewCancelled != null)
						this.AddNewCancelled(this, EventArgs.Empty);
				}
			}
			catch (Exception ex) 
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}


		

		#endregion

		/// <summary>
		/// Refreshes the grid model the same way Save does after writing.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
			    Syncfusion.Windows.Forms.Grid.GridModel currmod = gbc1.Model;
				currmod.Refresh();
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

	}

	/// <summary>
	/// Handler for ClassEditComplete. The second argument is the saved or reverted class's
	/// Class_key.
	/// </summary>
	public delegate void ClassEditCompleteHandler(object sender, int classId);
}
