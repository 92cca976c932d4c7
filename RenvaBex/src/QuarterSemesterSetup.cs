/*
 * A user control for editing one academic term: its name, its type, and its start and end dates,
 * with a multi-month preview. BindControls wraps a terms table in a DataView and binds the
 * controls to the view's current row, including the control's own EndsOn and TermYear properties.
 * NewTerm adds a row with defaults instead. Every date or combo change runs through
 * CalculateEndDate into the EndsOn setter, which re-derives the week count, the weekday box, the
 * end label and the preview. SaveTerm validates, commits the bound edit through EndCurrentEdit,
 * then creates or updates the term; the fields endsOn_, termEndDate, suppressCalculateEndDate_ and
 * commitFailed_ carry state between these steps.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;

namespace RenvaBex
{
	/// <summary>
	/// EditTerm, SaveTerm and CancelEdit all look up the CurrencyManager for dataView_Terms, so the
	/// host calls BindControls or NewTerm before any of them.
	/// </summary>
	public class QuarterSemesterSetup : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox gbTitle;
		/// <summary>
		/// Feeds the group title and the first-term January check in dtClassesStart_PopupClosed,
		/// which fires only when this is 1.
		/// </summary>
		private int termIndex_;
		private System.Windows.Forms.CheckBox cbShowThisTermOnMyCalendar;
		private string showThisTermOnMyCalendarString_; 
		private string hasClassesDuringThisTermString_;
        private string nameOfXXXXString_;
		private System.Windows.Forms.CheckBox cbHasClassesDuringThisTerm;
		private bool breaksDuringTerms_;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout1;
		private System.Windows.Forms.Panel pnlControls;
		private Syncfusion.Windows.Forms.Tools.DateTimePickerAdv dtClassesStart;
		private Syncfusion.Windows.Forms.Tools.DateTimePickerAdv dtClassesEnd;
		private System.Windows.Forms.ComboBox cbWeeksPerTerm;
		private System.Windows.Forms.Label lblFirstdateOfClass;
		private System.Windows.Forms.Label lblDurationLabel;
		private System.Windows.Forms.Label lblWeeksLabel;
		private System.Windows.Forms.Label lblLastDayOfClasses;
		private System.Windows.Forms.ComboBox cbLastDayOfClasses;
		private System.Windows.Forms.Label lblLastDayOfClass;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblNameofXXXX;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cbAcademicSystem;
        private System.Windows.Forms.ComboBox txtNameOfTerm;
		/// <summary>
		/// Created by BindControls and disposed here in Dispose. Its CurrencyManager's current row
		/// is the row every bound control edits.
		/// </summary>
		private System.Data.DataView dataView_Terms;
		private Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti monthPreview;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout2;
		private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarLook1;
		private System.Windows.Forms.GroupBox gbPreview;
		private System.Windows.Forms.Panel panel4;
		/// <summary>
		/// The end date as last pushed through EndsOn; null means no end date, which the getter
		/// turns into DBNull.
		/// </summary>
		private AlroNor.NullableTypes.NullableDateTime endsOn_;
		/// <summary>
		/// True only while EndCurrentEdit commits, so CalculateEndDate returns at once during that
		/// window.
		/// </summary>
		private bool suppressCalculateEndDate_;
		/// <summary>
		/// Reset and set by EndCurrentEdit; SaveTerm reads it right after the commit to abort the
		/// save.
		/// </summary>
		private bool commitFailed_;
		private Infragistics.Win.UltraWinSchedule.UltraCalendarLook ultraCalendarLook2;
		/// <summary>
		/// Copy of the end picker's value; read only when SaveTerm creates a new term.
		/// </summary>
		private System.DateTime termEndDate;
		
		/// <summary>
		/// A public delegate field, raised from cbAcademicSystem_SelectedIndexChanged after every
		/// type change.
		/// </summary>
		public System.EventHandler AcademicSystemChanged;

		public QuarterSemesterSetup()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			InitializeDropDowns();

			// The index moves from none to "Fri", so cbLastDayOfClasses_SelectedIndexChanged runs
			// CalculateEndDate here, before any row is bound.
			cbLastDayOfClasses.SelectedItem = "Fri";		// The default
			
			// These keep the captions as built by InitializeComponent, before anything changes
			// them.
			hasClassesDuringThisTermString_ = this.cbHasClassesDuringThisTerm.Text;
			showThisTermOnMyCalendarString_ = this.cbShowThisTermOnMyCalendar.Text;
			nameOfXXXXString_ = this.lblNameofXXXX.Text;
		}

		/// <summary>
		/// Removing a freshly built delegate works because delegates compare equal when they wrap
		/// the same method on the same instance.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// Handlers are detached before components are disposed, so no handler runs against
				// disposed controls.
				if(cbAcademicSystem != null)
					cbAcademicSystem.SelectedIndexChanged -= new EventHandler(cbAcademicSystem_SelectedIndexChanged);

				if(dtClassesStart != null)
				{
					dtClassesStart.PopupClosed -= new PopupClosedEventHandler(dtClassesStart_PopupClosed);
					dtClassesStart.ValueChanged -= new EventHandler(dtClassesStart_ValueChanged);
				}

				if(dtClassesEnd != null)
				{
					dtClassesEnd.ValueChanged -= new EventHandler(dtClassesEnd_ValueChanged);
				}

				if(cbWeeksPerTerm != null)
					cbWeeksPerTerm.SelectedIndexChanged -= new EventHandler(cbWeeksPerTerm_SelectedIndexChanged);

				if(cbLastDayOfClasses != null)
					cbLastDayOfClasses.SelectedIndexChanged -= new EventHandler(cbLastDayOfClasses_SelectedIndexChanged);

				
				// The view is created inside this control, so it is disposed here; the table
				// passed to BindControls is not.
				if(dataView_Terms!=null)
					dataView_Terms.Dispose();

				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Both lists use Id as the value member. SaveTerm reads the term-name Id back through
		/// SelectedValue, and TermTypeId binds to the type list's SelectedValue.
		/// </summary>
		public void InitializeDropDowns()
		{
			//	Initialize the list of Term Names
			DataTable dt = AlroNor.DataAccess.GetTermNames();
			txtNameOfTerm.DataSource = dt;
			txtNameOfTerm.DisplayMember = "Name";
			txtNameOfTerm.ValueMember = "Id";

			// Initialize the list of Academic System types
			DataTable dt2 = AlroNor.DataAccess.GetTypesofGroup("TT");
			cbAcademicSystem.DataSource = dt2;
			cbAcademicSystem.DisplayMember = "Name";
			cbAcademicSystem.ValueMember = "Id";

		}

		[Browsable(true)]
		public bool BreaksDuringTerms
		{
			get { return breaksDuringTerms_; }
			set { breaksDuringTerms_ = value; }
		}
		/// <summary>
		/// The box is editable, so the text can be a name that matches no listed item;
		/// SelectedValue is then null, and SaveTerm inserts that name.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string NameOfTerm
		{
			get { return this.txtNameOfTerm.Text; }
			set { this.txtNameOfTerm.Text = value; }
		}
		/// <summary>
		/// Reading has a side effect: text "60" is rewritten to "52" and 52 is returned, while "13"
		/// returns 13 and changes nothing.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int NumberOfWeeksPerTerm
		{
			get{
				int iWeeks;
				try 
				{
					iWeeks = int.Parse(this.cbWeeksPerTerm.Text);
					// The count is capped at 52. The capped value is written back to the box, so
					// the display and the returned value agree.
					if(iWeeks>52)
					{
						int val = iWeeks = 52;
						this.cbWeeksPerTerm.Text = val.ToString();
					}
				}
				catch(FormatException)
				{
					// Text that is not numeric, including empty text, yields -1.
					iWeeks = -1;
				}
				return iWeeks;
			}
			set
			{
				// Values from 1 to 15 are in the list and get selected. For any other value, the
				// Text is set directly.
				this.cbWeeksPerTerm.SelectedItem = value.ToString();
				if(((string)cbWeeksPerTerm.SelectedItem) != value.ToString())
				{
					this.cbWeeksPerTerm.Text = value.ToString();
				}
			}
		}
		/// <summary>
		/// Setting Text on this drop-down list selects the matching item, which raises
		/// SelectedIndexChanged and so AcademicSystemChanged.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string AcademicSystem
		{
			get { return this.cbAcademicSystem.Text; }
			set 
			{ 
				this.cbAcademicSystem.Text = value;
				UpdateLabels();
			}
		}
		void UpdateLabels()
		{
		}
		/// <summary>
		/// Read by the TermIndex title and the January warning.
		/// </summary>
		[Browsable(false)]
		public string AcademicSystem_NonPlural
		{
			get
			{
				if(AcademicSystem != null)
				{
					string asys = AcademicSystem;
					// TrimEnd removes every trailing 's'. For example, "Quarters" becomes
					// "Quarter".
					return asys.TrimEnd(new char[]{'s'});
				}
				else
					return "?";
			}
		}
		/// <summary>
		/// The title is the AddNumericPostFix text for the index, a space, then the singular type.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int TermIndex
		{
			get { return termIndex_; }
			set 
			{ 
				// The title uses the current AcademicSystem, so set the type before the index, or
				// the title shows the previous type.
				gbTitle.Text = CalvaZo.StringUtils.AddNumericPostFix(value) + " " + this.AcademicSystem_NonPlural; 
				this.termIndex_ = value; 
			}
		}
		/// <summary>
		/// Every call builds a new view and rebinds. Each DataBindings.Clear comes first because
		/// adding a second binding to the same property throws.
		/// </summary>
		public void BindControls(DataTable termsTbl)
		{
			try
			{
				this.dataView_Terms = new DataView(termsTbl);
				CurrencyManager cm = (CurrencyManager) this.BindingContext[ this.dataView_Terms ];
				// Rows are ordered by Term_Key, so the current position follows key order.
				dataView_Terms.ApplyDefaultSort = true;
				dataView_Terms.Sort = "Term_Key";

				this.txtNameOfTerm.DataBindings.Clear();
				this.txtNameOfTerm.DataBindings.Add("Text", this.dataView_Terms, "TermName");

				this.dtClassesStart.DataBindings.Clear();
				// Binds BindableValue rather than Value, so a DBNull column can reach the picker.
				this.dtClassesStart.DataBindings.Add("BindableValue", this.dataView_Terms, "StartsOn");

				this.dtClassesEnd.DataBindings.Clear();
				this.dtClassesEnd.DataBindings.Add("BindableValue", this.dataView_Terms, "EndsOn");

				this.cbAcademicSystem.DataBindings.Clear();
				this.cbAcademicSystem.DataBindings.Add("SelectedValue", this.dataView_Terms, "TermTypeId");

				// These bind the control's own EndsOn and TermYear properties to the row. The
				// TermYear setter ignores what is pushed in. Its getter returns the start picker's
				// year, so on commit the row's TermYear follows the start date.
				this.DataBindings.Clear();
				this.DataBindings.Add("EndsOn", this.dataView_Terms, "EndsOn");
				this.DataBindings.Add("TermYear", this.dataView_Terms, "TermYear");


			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// Always rebinds to a fresh table from GetTermDtlsTbl(-1), replacing whatever view was
		/// bound before.
		/// </summary>
		public void NewTerm()
		{
			try
			{
				this.BindControls(AlroNor.DataAccess.GetTermDtlsTbl(-1));
				CurrencyManager cm = (CurrencyManager) this.BindingContext[ this.dataView_Terms ];
				// A Detached current row is an AddNew row that has not been committed yet. It is
				// reused rather than adding a second one.
				if(cm.Position != -1)
				{
					// If we already have an unsaved term, switch to it
					DataRowView drvSemester = (DataRowView) cm.Current;
					if(drvSemester.Row.RowState == DataRowState.Detached)
						return;
				}
				cm.AddNew();
				// The box and the row are both set to type 1, so the display matches the new row
				// before the binding next pushes.
				cbAcademicSystem.SelectedValue = 1;

				// The new row's defaults are set after AddNew, so they land on the added row: type
				// 1, starting today.
				EditTerm["TermTypeId"] = 1;
				EditTerm["StartsOn"] = DateTime.Now;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// This needs BindControls to have run and a current row to exist. Otherwise the cast or
		/// the .Row access fails.
		/// </summary>
		public DataRow EditTerm 
		{
			get
			{
				CurrencyManager cm = (CurrencyManager) this.BindingContext[ this.dataView_Terms ];
				DataRowView drv = (DataRowView) cm.Current;
				return drv.Row;
			}
		}
		/// <summary>
		/// Stays -1 until SaveTerm runs. SaveTerm then sets it from the row's Term_Key or from
		/// CreateNewTerm, and TermKey exposes it.
		/// </summary>
		int termId = -1;
		public int TermKey
		{
			get {return termId;}
		}
		public object TermYear
		{
			get { 
				// The value is DBNull when there is no start date, so that the bound column
				// receives a database null.
				if(!this.dtClassesStart.IsNullDate)
					return this.dtClassesStart.Value.Year;
				else
					return DBNull.Value;
			}
			set {}
		}
		/// <summary>
		/// The setter accepts only DBNull, null or a boxed DateTime, because it unboxes with a
		/// DateTime cast.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public object EndsOn 
		{ 
			get 
			{
				if(endsOn_ != null)
					return endsOn_;
				else
					return DBNull.Value;
			}
			set
			{
				// DBNull and null both clear the end date and hide the date label.
				if(value == DBNull.Value || value == null)
				{
					endsOn_ = null;
					this.lblLastDayOfClasses.Visible = false;
				}
				else 
				{
					endsOn_ = (AlroNor.NullableTypes.NullableDateTime) ((DateTime) value);
					this.lblLastDayOfClasses.Text = "( " + ((DateTime) value).ToString("ddd, dd MMM yyyy") + " )";
					this.lblLastDayOfClasses.Visible = true;
					// Weeks are derived only when the end falls after the start, and whole weeks
					// are kept by truncating. For example, Mon 5 Sep to Fri 9 Dec is 95 days, and
					// 95 / 7 gives 13. Otherwise the week count keeps its previous value.
					if((DateTime) endsOn_ > this.dtClassesStart.Value)
					{
						TimeSpan ts = (DateTime) endsOn_  - this.dtClassesStart.Value;
						int days = (int) ts.TotalDays;
						int wks = days / 7;
						this.NumberOfWeeksPerTerm = wks;
					}
					// DayOfWeek names are English words such as "Friday", so their first three
					// letters match the "Sun".."Sat" items in the list.
					this.cbLastDayOfClasses.SelectedItem = ((DateTime) endsOn_).DayOfWeek.ToString().Substring(0,3);

				}
				// Runs on both branches, so clearing the end also reduces the preview to the start
				// marker.
				UpdateMonthPreview();
			}
		}
		/// <summary>
		/// The appointments are cleared on every call, so the preview never holds more than one
		/// entry.
		/// </summary>
		void UpdateMonthPreview()
		{
			try
			{
				// Without both dates, the preview shows at most a one-day "Term Start" marker.
				if(this.dtClassesStart.IsNullDate || this.EndsOn == DBNull.Value)
				{
					this.monthPreview.CalendarInfo.Appointments.Clear();
					if(!this.dtClassesStart.IsNullDate)
						this.monthPreview.CalendarInfo.Appointments.Add(this.dtClassesStart.Value, this.dtClassesStart.Value, "Term Start");
				}
				else
				{
					// The preview's first month is moved to the start month before the range is
					// drawn, so the term begins in the leftmost month.
					this.monthPreview.FirstMonth = this.monthPreview.CalendarInfo.GetMonth(this.dtClassesStart.Value);
					this.monthPreview.CalendarInfo.Appointments.Clear();
					this.monthPreview.CalendarInfo.Appointments.Add(this.dtClassesStart.Value, (DateTime)(AlroNor.NullableTypes.NullableDateTime)this.EndsOn, "Term Schedule");
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// commitFailed_ is reset first, so SaveTerm sees only this commit's outcome.
		/// </summary>
		public void EndCurrentEdit()
		{
			try
			{
				commitFailed_ = false;
				if(this.dataView_Terms!=null && this.dataView_Terms.Count>0)
				{
					// While set, this flag makes CalculateEndDate return at once. The handlers
					// fired as bound values are pushed during the commit therefore do not
					// recompute the end date. The flag is cleared after the commit, even when
					// there is nothing to commit.
					suppressCalculateEndDate_ = true;
					CurrencyManager cm = (CurrencyManager) this.BindingContext[ this.dataView_Terms ];
					cm.EndCurrentEdit();
				}
				suppressCalculateEndDate_ = false;
			}
			catch(Exception ex)
			{
				commitFailed_ = true;
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// For example, a start of 10 Jan with an end of 5 Jan stops at the third check. Here the
		/// end comes from EndsOn, not from the picker. A name such as "Q1" fails the length check
		/// after trimming, and "Fall" passes.
		/// </summary>
		public bool CheckValidData()
		{
			try
			{
				// The checks run in order, and only the first failure is reported. An exception
				// inside the checks is reported and validation fails.
				if(this.dtClassesStart.IsNullDate)
				{
					MessageBox.Show("You must select a start date for classes!", "Incomplete information for setup");
					return false;
				}
				else if (this.dtClassesEnd.IsNullDate)
				{
					MessageBox.Show("You must select a end date for classes!", "Incomplete information for setup");
					return false;
				}
				else if (this.dtClassesStart.Value > (DateTime)(AlroNor.NullableTypes.NullableDateTime)this.EndsOn)
				{
					MessageBox.Show("End date can not be less than  Start date!", "Incomplete information for setup");
					return false;
				}
				else if(this.txtNameOfTerm.Text.Trim().Length==0)
				{
					MessageBox.Show("You must enter a name for the term", "Invalid information for setup");
					return false;
				}
				else if(this.txtNameOfTerm.Text.Trim().Length<3)
				{
					MessageBox.Show("The name of the term entered is too short", "Invalid information for setup");
					return false;
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
				return false;
			}
			return true;
		} 
		/// <summary>
		/// Returns false on invalid data, a failed commit or any exception, and true only after the
		/// create or update call returns.
		/// </summary>
		public bool SaveTerm()
		{
			try
			{
				if(this.CheckValidData())
				{
					DataRow r = this.EditTerm;

					// A Term_Key of -1 stands for a row that has not been saved yet.
					if(r["Term_Key"] != DBNull.Value && r["Term_Key"] != null)
						termId = Convert.ToInt32(r["Term_Key"]);
					else
						termId = -1;

					int termNameId=-1;
					// A null SelectedValue means the typed name matches no listed name, so the
					// name is inserted first to get its id.
					if(this.txtNameOfTerm.SelectedValue != null)
						termNameId = (int) this.txtNameOfTerm.SelectedValue;
					else
					{
						// This is a new term name not from our list
						termNameId = AlroNor.DataAccess.InsertTermName(this.txtNameOfTerm.Text.Trim());
					}

					// Term_Key is read before this commit, and TermYear, StartsOn and EndsOn are
					// read after it. The commit is what writes the control values into the row.
					this.EndCurrentEdit();
					if(commitFailed_)
						return false;
					if(termId < 0)
					{
						// A new term takes its end from termEndDate, which the end-picker handlers
						// keep in step. An update takes its end from the row's EndsOn.
						r["Term_Key"] = termId = AlroNor.DataAccess.CreateNewTerm(termNameId, Convert.ToInt32(cbAcademicSystem.SelectedValue), Convert.ToInt32(r["TermYear"]), Convert.ToDateTime(r["StartsOn"]), termEndDate);
					}
					else
					{
						AlroNor.DataAccess.UpdateTerm(termId, termNameId, Convert.ToInt32(cbAcademicSystem.SelectedValue), Convert.ToInt32(r["TermYear"]), Convert.ToDateTime(r["StartsOn"]), Convert.ToDateTime(r["EndsOn"]));
					}
					return true;
				}
				else
					return false;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
				return false;
			}
		}
		/// <summary>
		/// Drops control edits that were not committed. On a row added by AddNew, cancelling the
		/// edit removes that row from the view.
		/// </summary>
		public void CancelEdit()
		{
			try
			{
				CurrencyManager cm = (CurrencyManager) this.BindingContext[ this.dataView_Terms ];
				cm.CancelCurrentEdit();

				
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		/// <summary>
		/// Only the title group's height; the preview group below it is not counted.
		/// </summary>
		public int PreferredHeight
		{
			get { return this.gbTitle.Height; }
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			this.gbTitle = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cbAcademicSystem = new System.Windows.Forms.ComboBox();
			this.lblNameofXXXX = new System.Windows.Forms.Label();
			this.txtNameOfTerm = new System.Windows.Forms.ComboBox();
			this.pnlControls = new System.Windows.Forms.Panel();
			this.dtClassesStart = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
			this.dtClassesEnd = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
			this.lblFirstdateOfClass = new System.Windows.Forms.Label();
			this.lblDurationLabel = new System.Windows.Forms.Label();
			this.lblWeeksLabel = new System.Windows.Forms.Label();
			this.cbShowThisTermOnMyCalendar = new System.Windows.Forms.CheckBox();
			this.cbHasClassesDuringThisTerm = new System.Windows.Forms.CheckBox();
			this.cbWeeksPerTerm = new System.Windows.Forms.ComboBox();
			this.lblLastDayOfClasses = new System.Windows.Forms.Label();
			this.cbLastDayOfClasses = new System.Windows.Forms.ComboBox();
			this.lblLastDayOfClass = new System.Windows.Forms.Label();
			this.flowLayout1 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
			this.monthPreview = new Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti();
			this.ultraCalendarLook1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook();
			this.flowLayout2 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
			this.gbPreview = new System.Windows.Forms.GroupBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.ultraCalendarLook2 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook();
			this.gbTitle.SuspendLayout();
			this.panel2.SuspendLayout();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dtClassesStart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtClassesStart.Calendar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtClassesEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtClassesEnd.Calendar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.monthPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).BeginInit();
			this.gbPreview.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbTitle
			// 
			this.flowLayout2.SetConstraints(this.gbTitle, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Justify, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Bottom, false, false, false));
			this.gbTitle.Controls.Add(this.panel2);
			this.gbTitle.Controls.Add(this.pnlControls);
			this.gbTitle.Controls.Add(this.cbShowThisTermOnMyCalendar);
			this.gbTitle.Controls.Add(this.cbHasClassesDuringThisTerm);
			this.gbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbTitle.Location = new System.Drawing.Point(0, 0);
			this.flowLayout2.SetMinimumSize(this.gbTitle, new System.Drawing.Size(408, 226));
			this.gbTitle.Name = "gbTitle";
			this.flowLayout2.SetPreferredSize(this.gbTitle, new System.Drawing.Size(408, 146));
			this.gbTitle.Size = new System.Drawing.Size(792, 146);
			this.gbTitle.TabIndex = 0;
			this.gbTitle.TabStop = false;
			this.gbTitle.Text = "Academic Session Setup";
			// 
			// panel2
			// 
			this.flowLayout1.SetConstraints(this.panel2, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Justify, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Bottom, true, false, false));
			this.panel2.Controls.Add(this.cbAcademicSystem);
			this.panel2.Controls.Add(this.lblNameofXXXX);
			this.panel2.Controls.Add(this.txtNameOfTerm);
			this.panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panel2.Location = new System.Drawing.Point(8, 23);
			this.flowLayout1.SetMinimumSize(this.panel2, new System.Drawing.Size(208, 23));
			this.panel2.Name = "panel2";
			this.flowLayout1.SetPreferredSize(this.panel2, new System.Drawing.Size(308, 23));
			this.panel2.Size = new System.Drawing.Size(778, 23);
			this.panel2.TabIndex = 0;
			// 
			// cbAcademicSystem
			// 
			this.cbAcademicSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAcademicSystem.Items.AddRange(new object[] {
																  "Quarter",
																  "Semester",
																  "Trimester",
																  "Term",
																  "Session"});
			this.cbAcademicSystem.Location = new System.Drawing.Point(232, 0);
			this.cbAcademicSystem.Name = "cbAcademicSystem";
			this.cbAcademicSystem.Size = new System.Drawing.Size(121, 21);
			this.cbAcademicSystem.TabIndex = 1;
			this.cbAcademicSystem.SelectedIndexChanged += new System.EventHandler(this.cbAcademicSystem_SelectedIndexChanged);
			// 
			// lblNameofXXXX
			// 
			this.lblNameofXXXX.Location = new System.Drawing.Point(0, 0);
			this.lblNameofXXXX.Name = "lblNameofXXXX";
			this.lblNameofXXXX.Size = new System.Drawing.Size(104, 23);
			this.lblNameofXXXX.TabIndex = 2;
			this.lblNameofXXXX.Text = "Quarter/semester name:";
			this.lblNameofXXXX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtNameOfTerm
			// 
			this.txtNameOfTerm.Location = new System.Drawing.Point(120, 0);
			this.txtNameOfTerm.Name = "txtNameOfTerm";
			this.txtNameOfTerm.Size = new System.Drawing.Size(104, 21);
			this.txtNameOfTerm.TabIndex = 0;
			// 
			// pnlControls
			// 
			this.flowLayout1.SetConstraints(this.pnlControls, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.pnlControls.Controls.Add(this.dtClassesStart);
			this.pnlControls.Controls.Add(this.dtClassesEnd);
			this.pnlControls.Controls.Add(this.lblFirstdateOfClass);
			this.pnlControls.Controls.Add(this.lblDurationLabel);
			this.pnlControls.Controls.Add(this.lblWeeksLabel);
			this.pnlControls.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pnlControls.Location = new System.Drawing.Point(8, 49);
			this.pnlControls.Name = "pnlControls";
			this.pnlControls.Size = new System.Drawing.Size(308, 49);
			this.pnlControls.TabIndex = 1;
			// 
			// dtClassesStart
			// 
			this.dtClassesStart.Calendar.AllowMultipleSelection = false;
			this.dtClassesStart.Calendar.Culture = new System.Globalization.CultureInfo("");
			this.dtClassesStart.Calendar.DayNamesFont = new System.Drawing.Font("Verdana", 8F);
			this.dtClassesStart.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
			this.dtClassesStart.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
																																								System.Drawing.Color.AntiqueWhite,
																																								System.Drawing.Color.PeachPuff}));
			this.dtClassesStart.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtClassesStart.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtClassesStart.Calendar.Location = new System.Drawing.Point(0, 0);
			this.dtClassesStart.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtClassesStart.Calendar.Name = "monthCalendar";
			this.dtClassesStart.Calendar.NoneButton.Location = new System.Drawing.Point(180, 0);
			this.dtClassesStart.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
			this.dtClassesStart.Calendar.TodayButton.Size = new System.Drawing.Size(180, 20);
			this.dtClassesStart.Calendar.Size = new System.Drawing.Size(252, 174);
			this.dtClassesStart.Calendar.SizeToFit = true;
			this.dtClassesStart.Calendar.Style = Syncfusion.Windows.Forms.VisualStyle.Default;
			this.dtClassesStart.Calendar.TabIndex = 2;
			this.dtClassesStart.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtClassesStart.CustomFormat = "ddd, dd MMMM yyyy";
			this.dtClassesStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtClassesStart.Location = new System.Drawing.Point(118, 3);
			this.dtClassesStart.Name = "dtClassesStart";
			this.dtClassesStart.ShowCheckBox = false;
			this.dtClassesStart.Size = new System.Drawing.Size(187, 20);
			this.dtClassesStart.TabIndex = 0;
			this.dtClassesStart.ThemesEnabled = true;
			this.dtClassesStart.PopupClosed += new Syncfusion.Windows.Forms.PopupClosedEventHandler(this.dtClassesStart_PopupClosed);
			this.dtClassesStart.ValueChanged += new System.EventHandler(this.dtClassesStart_ValueChanged);
			// 
			// dtClassesEnd
			// 
			this.dtClassesEnd.Calendar.AllowMultipleSelection = false;
			this.dtClassesEnd.Calendar.Culture = new System.Globalization.CultureInfo("");
			this.dtClassesEnd.Calendar.DayNamesFont = new System.Drawing.Font("Verdana", 8F);
			this.dtClassesEnd.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
			this.dtClassesEnd.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
																																								System.Drawing.Color.AntiqueWhite,
																																								System.Drawing.Color.PeachPuff}));
			this.dtClassesEnd.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtClassesEnd.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtClassesEnd.Calendar.Location = new System.Drawing.Point(0, 0);
			this.dtClassesEnd.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtClassesEnd.Calendar.Name = "monthCalendar";
			this.dtClassesEnd.Calendar.NoneButton.Location = new System.Drawing.Point(180, 0);
			this.dtClassesEnd.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
			this.dtClassesEnd.Calendar.TodayButton.Size = new System.Drawing.Size(180, 20);
			this.dtClassesEnd.Calendar.Size = new System.Drawing.Size(252, 174);
			this.dtClassesEnd.Calendar.SizeToFit = true;
			this.dtClassesEnd.Calendar.Style = Syncfusion.Windows.Forms.VisualStyle.Default;
			this.dtClassesEnd.Calendar.TabIndex = 2;
			this.dtClassesEnd.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtClassesEnd.CustomFormat = "ddd, dd MMMM yyyy";
			this.dtClassesEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtClassesEnd.Location = new System.Drawing.Point(118, 29);
			this.dtClassesEnd.Name = "dtClassesEnd";
			this.dtClassesEnd.ShowCheckBox = false;
			this.dtClassesEnd.Size = new System.Drawing.Size(187, 20);
			this.dtClassesEnd.TabIndex = 1;
			this.dtClassesEnd.ThemesEnabled = true;
			this.dtClassesEnd.ValueChanged += new System.EventHandler(this.dtClassesEnd_ValueChanged);
			// 
			// lblFirstdateOfClass
			// 
			this.lblFirstdateOfClass.Location = new System.Drawing.Point(0, 4);
			this.lblFirstdateOfClass.Name = "lblFirstdateOfClass";
			this.lblFirstdateOfClass.Size = new System.Drawing.Size(120, 23);
			this.lblFirstdateOfClass.TabIndex = 2;
			this.lblFirstdateOfClass.Text = "First date of classes:";
			// 
			// lblDurationLabel
			// 
			this.lblDurationLabel.Location = new System.Drawing.Point(0, 32);
			this.lblDurationLabel.Name = "lblDurationLabel";
			this.lblDurationLabel.Size = new System.Drawing.Size(120, 19);
			this.lblDurationLabel.TabIndex = 3;
			this.lblDurationLabel.Text = "Last date of classes:";
			// 
			// lblWeeksLabel
			// 
			this.lblWeeksLabel.Location = new System.Drawing.Point(182, 30);
			this.lblWeeksLabel.Name = "lblWeeksLabel";
			this.lblWeeksLabel.Size = new System.Drawing.Size(100, 17);
			this.lblWeeksLabel.TabIndex = 4;
			this.lblWeeksLabel.Text = "Weeks";
			// 
			// cbShowThisTermOnMyCalendar
			// 
			this.cbShowThisTermOnMyCalendar.Checked = true;
			this.cbShowThisTermOnMyCalendar.CheckState = System.Windows.Forms.CheckState.Checked;
			this.flowLayout1.SetConstraints(this.cbShowThisTermOnMyCalendar, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.cbShowThisTermOnMyCalendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbShowThisTermOnMyCalendar.Location = new System.Drawing.Point(8, 101);
			this.cbShowThisTermOnMyCalendar.Name = "cbShowThisTermOnMyCalendar";
			this.cbShowThisTermOnMyCalendar.Size = new System.Drawing.Size(295, 17);
			this.cbShowThisTermOnMyCalendar.TabIndex = 4;
			this.cbShowThisTermOnMyCalendar.Text = "Show this XXXX on my calendar";
			this.cbShowThisTermOnMyCalendar.Visible = false;
			// 
			// cbHasClassesDuringThisTerm
			// 
			this.cbHasClassesDuringThisTerm.Checked = true;
			this.cbHasClassesDuringThisTerm.CheckState = System.Windows.Forms.CheckState.Checked;
			this.flowLayout1.SetConstraints(this.cbHasClassesDuringThisTerm, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Left, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Top, true, false, false));
			this.cbHasClassesDuringThisTerm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cbHasClassesDuringThisTerm.Location = new System.Drawing.Point(8, 121);
			this.cbHasClassesDuringThisTerm.Name = "cbHasClassesDuringThisTerm";
			this.cbHasClassesDuringThisTerm.Size = new System.Drawing.Size(295, 17);
			this.cbHasClassesDuringThisTerm.TabIndex = 5;
			this.cbHasClassesDuringThisTerm.Text = "I will be attending classes during this XXXX";
			this.cbHasClassesDuringThisTerm.Visible = false;
			// 
			// cbWeeksPerTerm
			// 
			this.cbWeeksPerTerm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbWeeksPerTerm.Items.AddRange(new object[] {
																"1",
																"2",
																"3",
																"4",
																"5",
																"6",
																"7",
																"8",
																"9",
																"10",
																"11",
																"12",
																"13",
																"14",
																"15"});
			this.cbWeeksPerTerm.Location = new System.Drawing.Point(117, 27);
			this.cbWeeksPerTerm.Name = "cbWeeksPerTerm";
			this.cbWeeksPerTerm.Size = new System.Drawing.Size(57, 21);
			this.cbWeeksPerTerm.TabIndex = 3;
			this.cbWeeksPerTerm.SelectedIndexChanged += new System.EventHandler(this.cbWeeksPerTerm_SelectedIndexChanged);
			// 
			// lblLastDayOfClasses
			// 
			this.lblLastDayOfClasses.BackColor = System.Drawing.SystemColors.Control;
			this.lblLastDayOfClasses.Location = new System.Drawing.Point(181, 0);
			this.lblLastDayOfClasses.Name = "lblLastDayOfClasses";
			this.lblLastDayOfClasses.Size = new System.Drawing.Size(121, 21);
			this.lblLastDayOfClasses.TabIndex = 0;
			this.lblLastDayOfClasses.Text = "( XXX )";
			this.lblLastDayOfClasses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLastDayOfClasses.Visible = false;
			// 
			// cbLastDayOfClasses
			// 
			this.cbLastDayOfClasses.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbLastDayOfClasses.Items.AddRange(new object[] {
																	"Sun",
																	"Mon",
																	"Tue",
																	"Wed",
																	"Thu",
																	"Fri",
																	"Sat"});
			this.cbLastDayOfClasses.Location = new System.Drawing.Point(117, 0);
			this.cbLastDayOfClasses.Name = "cbLastDayOfClasses";
			this.cbLastDayOfClasses.Size = new System.Drawing.Size(56, 21);
			this.cbLastDayOfClasses.TabIndex = 4;
			this.cbLastDayOfClasses.SelectedIndexChanged += new System.EventHandler(this.cbLastDayOfClasses_SelectedIndexChanged);
			// 
			// lblLastDayOfClass
			// 
			this.lblLastDayOfClass.Location = new System.Drawing.Point(0, 3);
			this.lblLastDayOfClass.Name = "lblLastDayOfClass";
			this.lblLastDayOfClass.Size = new System.Drawing.Size(120, 23);
			this.lblLastDayOfClass.TabIndex = 0;
			this.lblLastDayOfClass.Text = "Last day of classes:";
			// 
			// flowLayout1
			// 
			this.flowLayout1.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Justify;
			this.flowLayout1.AutoHeight = true;
			this.flowLayout1.BottomMargin = 8;
			this.flowLayout1.ContainerControl = this.gbTitle;
			this.flowLayout1.HorzFarMargin = 6;
			this.flowLayout1.HorzNearMargin = 8;
			this.flowLayout1.TopMargin = 23;
			this.flowLayout1.VGap = 3;
			// 
			// monthPreview
			// 
			this.monthPreview.AllowFocus = false;
			this.monthPreview.AllowMonthPopup = false;
			this.monthPreview.AllowMonthSelection = false;
			this.monthPreview.AllowWeekSelection = false;
			this.monthPreview.BackColor = System.Drawing.SystemColors.Window;
			this.monthPreview.CalendarAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.monthPreview.CalendarLook = this.ultraCalendarLook1;
			this.monthPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.monthPreview.Enabled = false;
			this.monthPreview.Location = new System.Drawing.Point(0, 0);
			this.monthPreview.MonthDimensions = new System.Drawing.Size(5, 1);
			this.monthPreview.Name = "monthPreview";
			this.monthPreview.Size = new System.Drawing.Size(679, 130);
			this.monthPreview.TabIndex = 0;
			// 
			// ultraCalendarLook1
			// 
			appearance1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.ultraCalendarLook1.AppointmentAppearance = appearance1;
			appearance2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.ultraCalendarLook1.DayWithActivityAppearance = appearance2;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.ultraCalendarLook1.HolidayAppearance = appearance3;
			appearance4.ForeColorDisabled = System.Drawing.Color.Black;
			this.ultraCalendarLook1.MonthDayAppearance = appearance4;
			appearance5.ForeColorDisabled = System.Drawing.Color.Black;
			this.ultraCalendarLook1.MonthHeaderAppearance = appearance5;
			appearance6.BackColorDisabled = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.ultraCalendarLook1.SelectedDayAppearance = appearance6;
			// 
			// flowLayout2
			// 
			this.flowLayout2.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Justify;
			this.flowLayout2.AutoHeight = true;
			this.flowLayout2.ContainerControl = this;
			this.flowLayout2.HorzFarMargin = 0;
			this.flowLayout2.HorzNearMargin = 0;
			// 
			// gbPreview
			// 
			this.flowLayout2.SetConstraints(this.gbPreview, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Justify, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Bottom, true, false, false));
			this.gbPreview.Controls.Add(this.panel4);
			this.gbPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbPreview.Location = new System.Drawing.Point(0, 151);
			this.flowLayout2.SetMinimumSize(this.gbPreview, new System.Drawing.Size(200, 100));
			this.gbPreview.Name = "gbPreview";
			this.flowLayout2.SetPreferredSize(this.gbPreview, new System.Drawing.Size(200, 160));
			this.gbPreview.Size = new System.Drawing.Size(792, 160);
			this.gbPreview.TabIndex = 1;
			this.gbPreview.TabStop = false;
			this.gbPreview.Text = "Calendar Preview";
			// 
			// panel4
			// 
			this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.panel4.Controls.Add(this.monthPreview);
			this.panel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panel4.Location = new System.Drawing.Point(7, 21);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(777, 134);
			this.panel4.TabIndex = 0;
			// 
			// QuarterSemesterSetup
			// 
			this.Controls.Add(this.gbTitle);
			this.Controls.Add(this.gbPreview);
			this.Name = "QuarterSemesterSetup";
			this.Size = new System.Drawing.Size(792, 311);
			this.gbTitle.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dtClassesStart.Calendar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtClassesStart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtClassesEnd.Calendar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtClassesEnd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.monthPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).EndInit();
			this.gbPreview.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Recomputes when the calendar popup closes, as well as on ValueChanged.
		/// </summary>
		private void dtClassesStart_PopupClosed(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
		{
			try
			{
				CalculateEndDate();
				// The January warning is given only for the first term. The message's XXXX
				// placeholders become the lower-case singular type.
				if(!this.dtClassesStart.IsNullDate && this.TermIndex == 1)
				{
					DateTime dt = this.dtClassesStart.Value;
					if(dt.Month == 1)
					{
						MessageBox.Show(("Warning: You have selected the month of January for the 1st XXXX.\n\nUnless your academic year actually begins in January, you will want to change\nthis to the month that your first XXXX starts, usually September or October.\n\nEven if you are not attending classes for each XXXX you should still enter\n" + "the dates for it and check the box to indicate you are not taking classes. ").Replace("XXXX", this.AcademicSystem_NonPlural.ToLower()), "Warning:");
					}
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}
		/// <summary>
		/// Changing weeks does not move the end picker. CalculateEndDate re-derives weeks from it:
		/// with start 5 Sep and end 9 Dec, choosing 10 selects 13 again.
		/// </summary>
		private void cbWeeksPerTerm_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEndDate();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}

		/// <summary>
		/// Like the weeks box, the weekday is re-derived from the end picker, so a pick that
		/// differs from the end date's weekday is replaced. The re-entry ends once the boxes
		/// already hold the derived values, because SelectedIndexChanged fires only when the index
		/// changes.
		/// </summary>
		private void cbLastDayOfClasses_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEndDate();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}


		/// <summary>
		/// The end always comes from the end picker; the start only decides whether the label shows
		/// and whether termEndDate is refreshed.
		/// </summary>
		private void CalculateEndDate()
		{
			try
			{
				if(suppressCalculateEndDate_)
					return;

				// With no start date, the end is still pushed through EndsOn, so the week count
				// and the preview stay in step.
				if(this.dtClassesStart.IsNullDate)
				{
					this.lblLastDayOfClasses.Visible = false;
					EndsOn = dtClassesEnd.Value;
					return;
				}
				lblLastDayOfClasses.Visible = true;
			
				// termEndDate is set here and in the end-picker handler. A new term is saved with
				// this value.
				termEndDate = this.dtClassesEnd.Value;

				EndsOn = dtClassesEnd.Value;
			}
			

			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}

		private void lblLastDayOfClasses_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("You cannot change the last day of classes by clicking here\nThe last day is determined by what is selected in the other\nfields.", "Invalid action");
		}

		private void cbAcademicSystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Listeners are raised before the labels are refreshed. The event is raised on
				// every index change, including changes made by data binding.
				if(this.AcademicSystemChanged != null)
					this.AcademicSystemChanged(this, EventArgs.Empty);
				this.UpdateLabels();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}

		/// <summary>
		/// CalculateEndDate reaches the preview only through EndsOn and skips it while suppressed,
		/// so this direct call keeps the preview on the current start.
		/// </summary>
		private void dtClassesStart_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				CalculateEndDate();
				UpdateMonthPreview();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}

		/// <summary>
		/// Sets EndsOn directly rather than through CalculateEndDate, so the suppress flag does not
		/// apply here, and termEndDate is refreshed even with no start date.
		/// </summary>
		private void dtClassesEnd_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				this.EndsOn = dtClassesEnd.Value;
				this.termEndDate = dtClassesEnd.Value;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}

		}		

	}
}
