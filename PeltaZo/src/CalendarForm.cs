/*
 * Shows one shared calendar several ways: day, week and month tabs, and a glance tab that holds a
 * list of upcoming items, a task grid of assignments and a second week view. Every view binds to
 * the UltraCalendarInfo kept by CalendarDataStore. The constructor builds the controls, wires the
 * grid, loads the task table, colours the appointments, subscribes to calendar and store events,
 * and then fills the glance list. Mouse handlers select days and items. Right clicks open
 * type-specific menus, and double clicks, edit commands and glance links all pass through
 * CalendarInfo_BeforeDisplayAppointmentDialog, which picks an editor by key type. The flags
 * newAppointment, showAppointment and dontShowNewApp gate that path so a single gesture opens a
 * single dialog. The view handlers block in-place edits and deletes of anything but generic
 * appointments.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using Infragistics.Win.UltraWinSchedule;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms.Grid;
using RenvaBex.Actions;
using AlroNor;
using AlroNor.Calendar;
using AlroNor.GlobalEvents;

namespace PeltaZo 
{
	/// <summary>
	/// Summary description for CalendarForm.
	/// </summary>
	public class CalendarForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Win32 key-down message ids. ProcessCmdKey looks at the Delete key only for these two
		/// messages, so key-up and character messages go straight to the base handling.
		/// </summary>
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_SYSKEYDOWN = 0x0104;

		/// <summary>
		/// The day, week, month and glance week views share this look. The small multi-month
		/// calendar uses ultraCalendarLook2.
		/// </summary>
		private UltraCalendarLook ultraCalendarLook1;

		/// <summary>
		/// Starts false. It is set back to false only inside the MouseDown handlers, just before
		/// they call OnCalendarDoubleClick. Once it is true, a DoubleClick that reaches
		/// OnCalendarDoubleClick with no MouseDown path in front of it does nothing.
		/// </summary>
		private bool dontShowNewApp = false;

		/// <summary>
		/// Static, so it is shared by every instance of this form. It is true only while
		/// AddAppointment's modal dialog is open.
		/// </summary>
		private static bool newAppointment = false;

		/// <summary>
		/// Static. Callers set it to true just before they call
		/// CalendarInfo_BeforeDisplayAppointmentDialog, which returns without acting while it is
		/// false.
		/// </summary>
		private static bool showAppointment = false;

		private UltraMonthViewMulti calMultiMonth;

		private UltraDayView calDay;

		private UltraMonthViewSingle calMonth;

		private UltraWeekView calWeek;

		/// <summary>
		/// Week view on the glance tab, docked to the right of the task grid. calWeek is the one on
		/// the Week View tab.
		/// </summary>
		private UltraWeekView calWeekForView;

		private ChildFrameBarManager childFrameBarManager1;

		private BarItem btnNewAppointment;

		private Bar bar1;

		private Bar bar2;

		private ParentBarItem parentBarItem1;

		private BarItem btnEditAppointment;

		private BarItem btnDeleteAppointment;

		private ContextMenu mnuClassMenu;

		private MenuItem mnuNewAssignment;

		private System.ComponentModel.IContainer components;

		private GridDataBoundGrid gridAssignments;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcLink;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcDate;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gbcStatusImage;
		private System.Windows.Forms.Label lblTaskList;
		private System.Windows.Forms.RadioButton rbActive;
		private System.Windows.Forms.RadioButton rbAll;

		/// <summary>
		/// Key value of the class behind the last right-clicked lecture or lab. The class menu
		/// items read it.
		/// </summary>
		private int lastClickedClass_;
		private System.Windows.Forms.Panel pnlCalendarAtAGlance;
		private System.Windows.Forms.Panel pnlTaskList;
		private System.Windows.Forms.Panel pnlTaskListCtrls;

		private FlowLayout flowLayout1;
		private TabPageAdv tabMonthView;
		public delegate void AssignmentEventHandler(object sender,System.Data.DataRow ar);
		/// <summary>
		/// Raised by gridAssignments_Click with the detail row of the double-clicked assignment.
		/// </summary>
		public event AssignmentEventHandler AssignmentSelected;

		/// <summary>
		/// Hosts subscribe to this to open classes. When nothing is subscribed, opening a class
		/// does nothing, and the class menu items show a message instead.
		/// </summary>
		public event RenvaBex.Actions.PerformActionDelegate PerformOrgCenterAction;

		/// <summary>
		/// At design time it holds the placeholder page, the glance page, and the day, week and
		/// month pages. CalendarForm_Load removes the placeholder.
		/// </summary>
		private TabControlAdv tabs;
		private UltraCalendarLook ultraCalendarLook2;
		private ContextMenu mnuAssignmentMenu;
		private MenuItem mnuEditAssignment;
		private ContextMenu mnuAppointmenMenu;
		private MenuItem mnuEditAppointment;
		private ContextMenu mnuNewAppointmenMenu;
		private MenuItem mnuNewAppointment;
		private MenuItem mnuGoToToday;
		private TabPageAdv tabDayView;
		private TabPageAdv tabWeekView;
		private System.Windows.Forms.Panel panel3;
		private FlowLayout flowLayout2;
		private System.Windows.Forms.Panel colorAppointment;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel colorAssignment;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel colorClassLab;

		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel colorClassLecture;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Hidden label used as a rebuild counter. CreateMyCalendarAtAGlance parses its text and
		/// adds one.
		/// </summary>
		private System.Windows.Forms.Label lblCAAGCount;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Set by AppointmentClicked. mnuNewAssignment_Click reads its start time.
		/// </summary>
		private Appointment lastClickedAppointment_;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.MenuItem mnuEditClass;
		private System.Windows.Forms.Panel panel2;
		private TabPageAdv tabPageAdv1;
		private TabPageAdv tabPageToRemoveOnLoad;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.MenuItem mnuViewClass;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Panel pnlSidebarCalendar;
		private CalvaZo.SectionHeader sectionHeader1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel pnlCommandLinks;
		private FlowLayout flowLayout3;
		private System.Windows.Forms.Label lblNoUpcomingEvents;
		private System.Windows.Forms.LinkLabel lnkAddNewAppointment;
		private System.Windows.Forms.Panel panel9;
		private BarItem cmdGotoToday;
		/// <summary>
		/// Replaced each time the task list is loaded. Grid row n maps to row n-1 of this table.
		/// </summary>
		private System.Data.DataTable dtAssignments;
		private System.Windows.Forms.ImageList imageTabs;
		private System.Windows.Forms.ImageList imageMenus;
		/// <summary>
		/// The order matters. InitializeComponent creates every field, so it runs first.
		/// InitAssignmentGrid hooks the width and paint handlers before LoadData binds the table,
		/// and LoadData binds the views before the glance list reads CalendarInfo. Any exception
		/// goes to the error report and construction carries on, so the form can be left partly set
		/// up.
		/// </summary>
		public CalendarForm()
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				// Must come before LoadData, so that the first column-width queries and cell
				// paints after binding already reach the handlers.
				this.InitAssignmentGrid();

				this.LoadData();			

		

				InitializeGlobalEvents();

				// These subscriptions are on the store's shared instance, which outlives the form.
				// Dispose removes each one.
				CalendarInfo.AfterSelectedAppointmentsChange+=new EventHandler(CalendarInfo_AfterSelectedAppointmentsChange);
				CalendarInfo.AfterAppointmentRemoved += new EventHandler(CalendarInfo_AfterAppointmentRemoved);
				CalendarInfo.AfterAppointmentAdded += new AppointmentEventHandler(CalendarInfo_AfterAppointmentAdded);

				CalendarInfo.CalendarInfoChanged += new CalendarInfoChangedEventHandler(CalendarInfo_CalendarInfoChanged);

				// Static event. It fires when the store turns its events back on, and the handler
				// rebuilds the glance list once.
				AlroNor.Calendar.CalendarDataStore.EventsEnabled += new EventHandler(CalendarDataStore_EventsEnabled);
				// Sets the Delete button from the selection that already exists. After this, the
				// selection-change handler keeps it current.
				this.UpdateButtonVisibility ();
				// First fill of the glance list. It also clears the design-time labels out of
				// pnlCalendarAtAGlance.
				this.CreateMyCalendarAtAGlance();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Handlers are removed from the shared CalendarInfo, which stays in the store: its
				// changes not yet saved are saved by the store's pending save. Otherwise the store
				// would keep calling into a disposed form.
				if(CalendarInfo!=null)
				{
					CalendarInfo.AfterSelectedAppointmentsChange-=new EventHandler(CalendarInfo_AfterSelectedAppointmentsChange);
					CalendarInfo.AfterAppointmentRemoved -= new EventHandler(CalendarInfo_AfterAppointmentRemoved);
					CalendarInfo.AfterAppointmentAdded -= new AppointmentEventHandler(CalendarInfo_AfterAppointmentAdded);

					CalendarInfo.CalendarInfoChanged -=new CalendarInfoChangedEventHandler(CalendarInfo_CalendarInfoChanged);
				}
				// The store's and the org center's static events too, or they reach the disposed form.
				AlroNor.Calendar.CalendarDataStore.EventsEnabled -= new EventHandler(CalendarDataStore_EventsEnabled);
				AlroNor.GlobalEvents.OrgCenterGlobalEvents.AssignmentDeleted -= new AlroNor.GlobalEvents.AssignmentChangedHandler(this.OrgCenterGlobalEvents_ClassOrAssignDeleted);
				AlroNor.GlobalEvents.OrgCenterGlobalEvents.ClassDeleted -= new AlroNor.GlobalEvents.ClassChangedHandler(this.OrgCenterGlobalEvents_ClassOrAssignDeleted);

				// Each control's handlers are detached behind a null check, so a Dispose after
				// InitializeComponent fails partway does not throw.
				if(calMultiMonth!=null)
				{
					calMultiMonth.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.calMultiMonth_MouseDown);
					calMultiMonth.Click -= new System.EventHandler(this.calMultiMonth_Click);
				}

				if(calDay!=null)
				{
					calDay.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.calDay_MouseDown);
					calDay.BeforeAppointmentEdited -= new BeforeAppointmentEditedEventHandler(calDay_BeforeAppointmentEdited);
					calDay.BeforeAppointmentResized -= new BeforeAppointmentResizedEventHandler(calDay_BeforeAppointmentResized);
					calDay.BeforeAppointmentsMoved -= new BeforeAppointmentsMovedEventHandler(calDay_BeforeAppointmentsMoved);
					calDay.BeforeAppointmentsDeleted -= new BeforeAppointmentsDeletedEventHandler(calDay_BeforeAppointmentsDeleted);
					calDay.DoubleClick -= new EventHandler(OnCalendarDoubleClick);
				}
				if(calWeekForView!=null)
				{
					calWeekForView.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.calWeekForView_MouseDown);
					this.calWeekForView.BeforeAppointmentEdit -= new Infragistics.Win.UltraWinSchedule.BeforeAppointmentEditEventHandler(this.calWeek_BeforeAppointmentEdit);
					this.calWeekForView.MoreActivityIndicatorClicked -= new Infragistics.Win.UltraWinSchedule.MoreActivityIndicatorClickedEventHandler(this.calendarMoreActivityIndicatorClicked);
					this.calWeekForView.BeforeActivitiesDeleted  -= new Infragistics.Win.UltraWinSchedule.BeforeActivitiesDeletedEventHandler(this.calWeek_BeforeActivitiesDeleted);
					calWeekForView.DoubleClick -= new EventHandler(OnCalendarDoubleClick);
				}
				if(rbAll!=null)
				rbAll.CheckedChanged -= new System.EventHandler(this.OnRadioBoxCheckedChanged);
				if(calWeek!=null)
				{
					calWeek.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.calWeek_MouseDown);
					this.calWeek.BeforeAppointmentEdit -= new Infragistics.Win.UltraWinSchedule.BeforeAppointmentEditEventHandler(this.calWeek_BeforeAppointmentEdit);
					this.calWeek.MoreActivityIndicatorClicked -= new Infragistics.Win.UltraWinSchedule.MoreActivityIndicatorClickedEventHandler(this.calendarMoreActivityIndicatorClicked);
					this.calWeek.BeforeActivitiesDeleted  -= new Infragistics.Win.UltraWinSchedule.BeforeActivitiesDeletedEventHandler(this.calWeek_BeforeActivitiesDeleted);
					calWeek.DoubleClick -= new EventHandler(OnCalendarDoubleClick);
				}
				if(calMonth!=null)
				{
					calMonth.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.calMonth_MouseDown);
					this.calMonth.BeforeAppointmentEdit -= new Infragistics.Win.UltraWinSchedule.BeforeAppointmentEditEventHandler(this.calWeek_BeforeAppointmentEdit);
					this.calMonth.BeforeActivitiesDeleted  -= new Infragistics.Win.UltraWinSchedule.BeforeActivitiesDeletedEventHandler(this.calMonth_BeforeActivitiesDeleted);
					this.calMonth.MoreActivityIndicatorClicked -= new Infragistics.Win.UltraWinSchedule.MoreActivityIndicatorClickedEventHandler(this.calendarMoreActivityIndicatorClicked);
					calMonth.DoubleClick -= new EventHandler(OnCalendarDoubleClick);
				}
				if(this.lnkAddNewAppointment!=null )
					lnkAddNewAppointment.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAddNewAppointment_LinkClicked);

				if(this.btnNewAppointment!=null)
					btnNewAppointment.Click -=new EventHandler(btnNewAppointment_Click);
				
				if(this.btnEditAppointment!=null)
					btnEditAppointment.Click -=new EventHandler(btnEditAppointment_Click);
				
				if(this.btnDeleteAppointment!=null)
					btnDeleteAppointment.Click -=new EventHandler(btnDeleteAppointment_Click);
				if(this.cmdGotoToday!=null)
					cmdGotoToday.Click -= new System.EventHandler(this.cmdGotoToday_Click);
				
				if (this.mnuNewAssignment!=null)
					mnuNewAssignment.Click -= new EventHandler(this.mnuNewAssignment_Click);

				if(this.mnuViewClass!=null)
					mnuViewClass.Click -= new EventHandler(this.mnuViewClass_Click);
				
				if(this.mnuEditClass!=null)
					mnuEditClass.Click -= new EventHandler(this.mnuEditClass_Click);
				
				if(this.mnuEditAssignment!=null)
					mnuEditAssignment.Click -= new EventHandler(this.OnMenuEditAssignment_Click);
				
				// mnuEditAppointment was wired to the same handler as mnuEditAssignment, so that
				// handler is the one removed here.
				if(this.mnuEditAppointment!=null)
					mnuEditAppointment.Click -= new EventHandler(this.OnMenuEditAssignment_Click);
				
				if(this.mnuNewAppointment!=null)
					mnuNewAppointment.Click -= new EventHandler(this.OnMenuNewAppointment_Click);
				
				if(this.mnuGoToToday!=null)
					mnuGoToToday.Click -= new EventHandler(this.OnMenuGoToToday_Click);
				if(this!=null)
				{
					SizeChanged -= new EventHandler(CalendarForm_SizeChanged);
					Load -= new EventHandler(CalendarForm_Load);
				}
				// The width handler is on the grid's Model, not the grid, which matches where
				// InitAssignmentGrid added it.
				if(gridAssignments!=null)
				{
					gridAssignments.Model.QueryColWidth -= new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.Model_QueryColWidth);
					gridAssignments.CellDrawn -= new Syncfusion.Windows.Forms.Grid.GridDrawCellEventHandler(this.gridAssignments_CellDrawn);
					gridAssignments.CellDoubleClick -= new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.gridAssignments_Click);
				}
				if(dtAssignments!=null)
				{
					dtAssignments.Dispose();
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs for both values of disposing, after this form's own cleanup.
			base.Dispose( disposing );
		}
		/// <summary>
		/// Reloads the task table, then rebinds every view and colours each appointment again.
		/// Edits, double clicks and new assignments call it afterwards so their changes show.
		/// </summary>
		public void LoadData()
		{
			this.LoadAssignmentData();	
			this.SetUpCalendar();
		}
		
		
		/// <summary>
		/// Binds every view to the one shared CalendarInfo, then colours each appointment by key
		/// type. These colours match the legend panels (colorClassLecture, colorClassLab,
		/// colorAssignment, colorAppointment), and the glance view reads its colours from those
		/// panels (appointments there in black, on white).
		/// </summary>
		private void SetUpCalendar()
		{
			calWeek.CalendarInfo=CalendarInfo;
			calMonth.CalendarInfo=CalendarInfo;
			calMultiMonth.CalendarInfo=CalendarInfo;
			calDay.CalendarInfo=CalendarInfo;
			calWeekForView.CalendarInfo=CalendarInfo;
			// Walks every appointment in the shared instance; calDay's CalendarInfo is the same
			// object set just above. Each item gets black text and the default cursor. Key types
			// not listed below keep whatever background they already had.
			foreach(Appointment apt in calDay.CalendarInfo.Appointments)
			{
				AppointmentKey key=AppointmentKeyParser.GetAppointmentKey(apt);
				apt.Appearance.ForeColor=Color.Black;
				if(apt.AllDayEvent==true) { apt.Appearance.ForeColor=Color.Black; }
				apt.Appearance.Cursor=Cursors.Default;
				if(key.KeyType == AppointmentKeyType.ClassLecture) 
				{
					apt.Appearance.BackColor=Color.DodgerBlue;
				}
				else if((key.KeyType==AppointmentKeyType.Assignment)||(key.KeyType==AppointmentKeyType.AssignmentTask)) 
				{
					apt.Appearance.BackColor=Color.DarkOrange;
				}
				else if(key.KeyType == AppointmentKeyType.ClassLab) 
				{ 
					apt.Appearance.BackColor=Color.Purple;
				}
					
					
				else if(key.KeyType == AppointmentKeyType.GenericAppointment)
				{
					apt.Appearance.BackColor=Color.White;
				}
			}					
		}

		public static void InitializeGlobalEvents() 
		{
		}
		/// <summary>
		/// ViewMonth, ViewWeek and ViewDay all replace the selection with the given date and make
		/// that day active before switching tab.
		/// </summary>
		public void ViewMonth(System.DateTime date)
		{
			try
			{
				// Clearing first makes the date replace the selection rather than extend it.
				// Errors are reported in a dialog and not rethrown, so callers never see a
				// failure.
				CalendarInfo.SelectedDateRanges.Clear();
				CalendarInfo.SelectedDateRanges.Add(date);
				CalendarInfo.ActiveDay=CalendarInfo.GetDay(date,true);
				tabs.SelectedTab = tabMonthView;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}
		public void ViewWeek( System.DateTime date )
		{
			try
			{
				CalendarInfo.SelectedDateRanges.Clear();
				CalendarInfo.SelectedDateRanges.Add(date);
				CalendarInfo.ActiveDay=CalendarInfo.GetDay(date,true);
				tabs.SelectedTab = tabWeekView;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}
		public void ViewDay(System.DateTime date)
		{
			try
			{
				CalendarInfo.SelectedDateRanges.Clear();
				CalendarInfo.SelectedDateRanges.Add(date);
				CalendarInfo.ActiveDay=CalendarInfo.GetDay(date,true);
				tabs.SelectedTab = tabDayView;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// Switches to the week view for the appointment's start date, then makes it the only
		/// selected item.
		/// </summary>
		public void SelectAppointment(Appointment apt)
		{
			// The appointment is selected after ViewWeek runs. ViewWeek clears only the date
			// ranges, so the appointment selection is cleared here instead.
			this.ViewWeek(apt.StartDateTime);
			CalendarInfo.SelectedAppointments.Clear();
			CalendarInfo.SelectedAppointments.Add(apt);
		}

		/// <summary>
		/// Delete is enabled only when at least one appointment is selected. New is always enabled.
		/// </summary>
		private void UpdateButtonVisibility()
		{
			// Called at construction and after every selection change. The Edit button's state is
			// not changed here.
			int selectedCount = CalendarInfo.SelectedAppointments.Count;
			btnDeleteAppointment.Enabled = selectedCount >= 1;
			btnNewAppointment.Enabled = true;
		}

		public System.Windows.Forms.Panel GetSideBarCalendar()
		{
			return pnlSidebarCalendar;
		}

		/// <summary>
		/// newAppointment stays true while the dialog is open. This keeps
		/// CalendarInfo_BeforeDisplayAppointmentDialog from opening a second editor for the same
		/// item.
		/// </summary>
		private void AddAppointment()
		{
			newAppointment=true;
			// The new appointment starts and ends at the active day's date, so it has no length
			// until the user sets times. The false argument differs from the true passed when an
			// existing generic item is edited.
			AppointmentDialog aptDialog = new AppointmentDialog(CalendarInfo,new Appointment(CalendarInfo.ActiveDay.Date,CalendarInfo.ActiveDay.Date),false);
			aptDialog.StartPosition=FormStartPosition.CenterScreen;
			aptDialog.ShowDialog();	

			// ShowDialog is modal, so the flag clears only after the dialog closes.
			newAppointment=false;
		}

		private void GotoToday()
		{
			this.ViewDay(DateTime.Now);
		}

		/// <summary>
		/// Reloads after the dialog so that changes made in the editors appear. The reload also
		/// happens after the error messages.
		/// </summary>
		private void EditAppointment()
		{
			try
			{
				// Exactly one selected item goes through the same routing as a double click, so
				// classes, assignments and generic items each reach their own editor.
				switch(CalendarInfo.SelectedAppointments.Count)
				{
					case 1:
					showAppointment = true;
						CalendarInfo_BeforeDisplayAppointmentDialog(null, CalendarInfo.SelectedAppointments[0]);
						break;
					case 0:
						MessageBox.Show("You must select an appointment to edit.","Error!",MessageBoxButtons.OK);
						break;
					default:
						MessageBox.Show("Please select only one appointment to edit.","Error!",MessageBoxButtons.OK);
						break;
				}
				// Reloading here also brings in any change an editor saved to the database.
				this.LoadData();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// Only generic appointments are removed. Other types are skipped, with a single message
		/// shown however many there are. The Yes/No prompt is shown once, and its count includes
		/// every selected item, not just the ones that can be deleted.
		/// </summary>
		private void DeleteAppointments()
		{
			try
			{
				bool badTypeSelected = false;
				bool confirmedDelete =false;
				// A copy is walked: each removal also takes the appointment out of the selection.
				foreach (Appointment apt in new ArrayList(CalendarInfo.SelectedAppointments))
				{
					AppointmentKey key=AppointmentKeyParser.GetAppointmentKey(apt);
					// The type check runs before the prompt. A selection made only of classes or
					// assignments shows the warning and never the Yes/No prompt. For example, two
					// classes and one generic item give one warning, then a prompt that says 3,
					// and Yes removes just the generic item.
					if(key.KeyType != AppointmentKeyType.GenericAppointment)
					{
						if(badTypeSelected==false)
						{
							MessageBox.Show("You cannot delete classes or assignments from the Calendar.\nYou must go to the Orgnization Center","Deletion not permitted here");
							badTypeSelected=true;	
							
						}
						continue;
					}

					if(confirmedDelete==false)
					{
						confirmedDelete=true;
						DialogResult dr = MessageBox.Show("There are " + CalendarInfo.SelectedAppointments.Count + " appointment(s) currently selected. Are you sure you want to delete the selected appointment(s)? \nChoose Yes to delete the appoinment(s) or No to exit.","Delete Appointments",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
						if(dr == DialogResult.No)
						{
							// Answering No ends the whole loop, so nothing is removed.
							return;
						}
					}
					// Each Remove can raise AfterAppointmentRemoved, so the glance list may be
					// rebuilt once for every removed item while events are enabled.
					CalendarInfo.Appointments.Remove(apt);
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}


		#region TaskList Grid Functions
		/// <summary>
		/// Reads and writes the shared CalendarDataStore, so all views and other forms see the same
		/// instance. Setting this property to null clears it in the store as well.
		/// </summary>
		public UltraCalendarInfo CalendarInfo
		{
			get
			{
				// Nothing is cached. Every read goes to the store, so a replaced instance is seen
				// here at once, but the views stay bound to whatever SetUpCalendar last gave them.
				return CalendarDataStore.CalendarInfo;
			}
			set
			{
				CalendarDataStore.CalendarInfo=value;
			}
		}


		private void InitAssignmentGrid()
		{
			try
			{
				// QueryColWidth is asked for each column's width during layout. Handling it here
				// gives fixed widths in place of the grid's own sizing.
				this.gridAssignments.Model.QueryColWidth += new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.Model_QueryColWidth);
				gridAssignments.CellDrawn  += new Syncfusion.Windows.Forms.Grid.GridDrawCellEventHandler(this.gridAssignments_CellDrawn);
				gridAssignments.CellDoubleClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.gridAssignments_Click);
	
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		
		/// <summary>
		/// One handler serves both assignment and class deletions and reloads the whole task table.
		/// The calendar views are not rebound here.
		/// </summary>
		private void OrgCenterGlobalEvents_ClassOrAssignDeleted(object sender, int classID)
		{
			try
			{
				LoadAssignmentData();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		
		/// <summary>
		/// Setting rbActive.Checked resets the filter to active items on every reload. If rbAll was
		/// checked, this also fires OnRadioBoxCheckedChanged.
		/// </summary>
		private void LoadAssignmentData()
		{
			try
			{
				rbActive.Checked=true;
				// The true argument asks for the active set, which matches rbActive being checked
				// just above.
				this.dtAssignments = DataAccess.GetAssignmentsAndTasks(true);
				gridAssignments.DataSource = this.dtAssignments;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// The grid is detached before its table is cleared, so it does not draw rows that are
		/// being removed. Only rbAll is wired to this handler. Its CheckedChanged fires on both
		/// check and uncheck, which covers both filters.
		/// </summary>
		private void OnRadioBoxCheckedChanged(object sender, System.EventArgs e)
		{
			gridAssignments.DataSource = null;
			dtAssignments.Rows.Clear();
			// rbActive.Checked passes true for active items and false for all items, so this one
			// call covers both filters.
			dtAssignments = DataAccess.GetAssignmentsAndTasks(rbActive.Checked); 
			gridAssignments.DataSource = dtAssignments;
		}


		/// <summary>
		/// Column widths for the task grid. Index 0 is the header column, so the bound columns are
		/// looked up at Index-1. The date column takes whatever the other two leave. With a
		/// 305-pixel client width it gets 305 - (150 + 15) = 140.
		/// </summary>
		private void Model_QueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			try
			{
				// Index 0 keeps the grid's default width.
				if(e.Index >0)
				{
					if(this.gridAssignments.GridBoundColumns[e.Index-1]==gbcLink)
					{
						e.Size=150;
						e.Handled=true;
					}
					else if(this.gridAssignments.GridBoundColumns[e.Index-1]==gbcStatusImage)
					{
						e.Size=15;
						e.Handled=true;
					}
					else if(this.gridAssignments.GridBoundColumns[e.Index-1]==gbcDate)
					{
						// 165 is the sum of the fixed link and status widths.
						e.Size=this.gridAssignments.ClientSize.Width-165;
						e.Handled=true;
					}
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}


		
		
		/// <summary>
		/// Draws the due-status icon in the status column. The reminder configuration is read on
		/// every cell paint, using rows 1 and 2 as warnDays and noticeReason.
		/// </summary>
		private void gridAssignments_CellDrawn(object sender, Syncfusion.Windows.Forms.Grid.GridDrawCellEventArgs e)
		{
			try
			{
                // Two values are read from rows 1 and 2 of the configuration table, by position
                // only.
                DataTable reminderConfig = DataAccess.GetRemaindersConfiguration();
                double warnDays = Convert.ToDouble(reminderConfig.Rows[1]["Value"]);
                double noticeReason=Convert.ToDouble(reminderConfig.Rows[2]["Value"]);
				// RowIndex 0 is the header, so data row n-1 matches grid row n. Rows with no due
				// date get no icon.
				if(this.gridAssignments.GridBoundColumns[e.ColIndex-1]==gbcStatusImage && e.RowIndex >0)
				{
					if(dtAssignments.Rows[e.RowIndex-1]["Due_date"]== DBNull.Value )
					{
						return;
					}

					// The cast expects the Due_date column to hold a DateTime whenever it is not
					// DBNull.
					DateTime dtDue = (DateTime)dtAssignments.Rows[e.RowIndex-1]["Due_date"];
					Image st=null;
					// The checks run in order, so warnDays should be the smaller threshold. For
					// example, with warnDays 2 and noticeReason 7: due tomorrow gets image 4, due
					// in 5 days gets image 5, due in 10 days gets image 6.
					if(dtDue < DateTime.Now.AddDays(warnDays) ) { st = imageMenus.Images[4]; }
					else if(dtDue < DateTime.Now.AddDays(noticeReason )) { st = imageMenus.Images[5]; }
					else  { st = imageMenus.Images[6]; }
					// Completed rows always show image 7, whatever their due date.
					if(dtAssignments.Rows[e.RowIndex-1]["Completed"]!=DBNull.Value && Convert.ToBoolean(dtAssignments.Rows[e.RowIndex-1]["Completed"])) { st = imageMenus.Images[7]; }
					// The icon is centred across the cell and placed a quarter of the spare height
					// down from the top.
					if(st!=null) { e.Graphics.DrawImage(st,e.Bounds.X + (e.Bounds.Width-st.Width)/2,e.Bounds.Y + (e.Bounds.Height-st.Height)/4);}
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		private void gridAssignments_Click(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
			try
			{
				// Only a left double click on a data row opens the assignment. Details are fetched
				// again by Assign_Key, and the first row is used.
				if((e.RowIndex >0) && (e.MouseEventArgs.Button ==System.Windows.Forms.MouseButtons.Left))
				{
					DataRow ar = DataAccess.GetAssignmentDetails(Convert.ToInt32(dtAssignments.Rows[e.RowIndex-1]["Assign_Key"])).Rows[0];
					// The row comes from a fresh detail query, not from the grid's table, so
					// subscribers get every column that query returns.
					AssignmentSelected(this,ar);
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		#endregion
		/// <summary>
		/// Sends the item to its proper editor: classes go to the PerformOrgCenterAction handler,
		/// assignments and tasks go to the assignment editor, and generic appointments go to
		/// AppointmentDialog. It acts only when showAppointment is set and no new appointment is
		/// being created.
		/// </summary>
		private void CalendarInfo_BeforeDisplayAppointmentDialog(object sender, Appointment apt)
		{
			// Both flags are static, so an open new-appointment dialog in any instance of this
			// form blocks routing here. The sender is not read, and callers pass null.
			if(newAppointment==false && showAppointment==true)
			{
				AppointmentKey key=AppointmentKeyParser.GetAppointmentKey(apt);
				if(key.KeyType == AppointmentKeyType.ClassLecture) 
				{
					if(this.PerformOrgCenterAction!=null)
					{
						// A lecture and a lab both send a View action for the class whose key is
						// KeyValue.
						RenvaBex.Actions.SimpleRecordAction action=new SimpleRecordAction(OrgCenterRecordActionType.View,OrgCenterRecordType.Class,key.KeyValue);
						PerformOrgCenterAction(this,action);
					}
				}
				else if(key.KeyType == AppointmentKeyType.ClassLab) 
				{
					if(this.PerformOrgCenterAction!=null)
					{
						RenvaBex.Actions.SimpleRecordAction action=new SimpleRecordAction(OrgCenterRecordActionType.View,OrgCenterRecordType.Class,key.KeyValue);
						PerformOrgCenterAction(this,action);
					}
				}
				else if(key.KeyType == AppointmentKeyType.Assignment) 
				{
					// Modal: the caller waits here until the editor closes, and only then reloads
					// or carries on.
					RenvaBex.AssignmentEditorForm editor = new RenvaBex.AssignmentEditorForm();
					editor.AssignmentId = key.KeyValue;

					editor.StartPosition=FormStartPosition.CenterParent;
					editor.FormBorderStyle = FormBorderStyle.Fixed3D;
					editor.MaximizeBox=false;
					editor.MinimizeBox=false;
					editor.ShowDialog();
					
					// Only the two assignment branches clear showAppointment here. After a class
					// or a generic item it stays true until a caller sets it again.
					showAppointment = false;
				}
				else if(key.KeyType == AppointmentKeyType.AssignmentTask) 
				{
					RenvaBex.AssignmentEditorForm editor = new RenvaBex.AssignmentEditorForm();
					// A task opens the editor of the assignment it belongs to.
					editor.AssignmentId = AlroNor.DataAccess.GetAssignmentIdofTask(key.KeyValue);

					editor.StartPosition=FormStartPosition.CenterParent;
					editor.FormBorderStyle = FormBorderStyle.Fixed3D;
					editor.MaximizeBox=false;
					editor.MinimizeBox=false;
					editor.ShowDialog();
					showAppointment = false;
				}
				else if(key.KeyType == AppointmentKeyType.GenericAppointment)
				{
					// The true argument opens the existing appointment, where AddAppointment
					// passes false with a new one.
					AppointmentDialog aptDialog = new AppointmentDialog(CalendarInfo,apt,true);
					aptDialog.StartPosition=FormStartPosition.CenterScreen;
					aptDialog.ShowDialog();	
				}
				else
				{
					// Any key type not handled above is treated as an error.
					throw new Exception("Invalid key type of " + key);
				}
			}
		}


		public void btnNewAppointment_Click(object sender, System.EventArgs e)
		{
			AddAppointment();
		}
		
		private void btnEditAppointment_Click(object sender, System.EventArgs e)
		{
			EditAppointment();
		}
		
		private void btnDeleteAppointment_Click(object sender, System.EventArgs e)
		{
			DeleteAppointments();
		}


		private void CalendarInfo_AfterSelectedAppointmentsChange(object sender, System.EventArgs e)
		{
			// Colours every appointment again on each selection change. An item just added, which
			// AfterAppointmentAdded left white, gets its type colour here.
			SetUpCalendar();
			UpdateButtonVisibility();
		}

		/// <summary>
		/// These refreshes run only while AllEventsEnabled is true. CalendarDataStore_EventsEnabled
		/// rebuilds the panel once events come back on.
		/// </summary>
		private void CalendarInfo_AfterAppointmentRemoved( object sender, EventArgs e )
		{
			if(CalendarInfo.EventManager.AllEventsEnabled )
			{
				this.CreateMyCalendarAtAGlance();
			}
		}
		private void CalendarDataStore_EventsEnabled( object sender, EventArgs e )
		{
			// Not gated on AllEventsEnabled, since it runs just as events come back on. It covers
			// every change made while they were off.
			this.CreateMyCalendarAtAGlance();			
		}
		/// <summary>
		/// Every newly added appointment starts with a white background, the generic colour.
		/// SetUpCalendar colours it again later.
		/// </summary>
		private void CalendarInfo_AfterAppointmentAdded(object sender, AppointmentEventArgs e)
		{
			try
			{
				e.Appointment.Appearance.BackColor=Color.White;
				if(CalendarInfo.EventManager.AllEventsEnabled )
				{
					this.CreateMyCalendarAtAGlance();
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}
		private void CalendarInfo_CalendarInfoChanged(object sender, CalendarInfoChangedEventArgs e)
		{
			try
			{
				// Only changes to the selected date ranges rebuild the glance panel. Other
				// property changes are ignored.
				if(CalendarInfo.EventManager.AllEventsEnabled && (PropertyIds)e.PropChangeInfo.PropId == PropertyIds.SelectedDateRanges )
				{
					this.CreateMyCalendarAtAGlance();
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// In the day view, only generic appointments may be edited in place.
		/// </summary>
		private void calDay_BeforeAppointmentEdited(object sender, CancelableAppointmentEventArgs e)
		{
			try
			{
				// Cancelling here stops the view's in-place text edit only. Classes and
				// assignments can still be opened through double clicks and menus.
				if(AppointmentKeyParser.GetAppointmentKey(e.Appointment).KeyType != AppointmentKeyType.GenericAppointment)
				{
					e.Cancel = true;
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// In-place editing is always cancelled in the week and month views. Items are edited
		/// through dialogs instead.
		/// </summary>
		private void calWeek_BeforeAppointmentEdit(object sender, BeforeAppointmentEditEventArgs e)
		{
			try
			{
				// Shared by calWeek, calWeekForView and calMonth, so all three refuse in-place
				// editing.
				e.Cancel = true; 
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// A right click makes the day under the cursor active and selected, then opens the context
		/// menu that matches the appointment type. A left double click opens the item or a
		/// new-appointment dialog.
		/// </summary>
		private void calWeek_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				System.Windows.Forms.MouseButtons mb;
				mb = System.Windows.Forms.MouseButtons.Right;
				if(e.Button == mb) 
				{
					UltraWeekView calendar = (UltraWeekView)sender;
					// GetDayFromPoint gives null when the press is outside any day, and then the
					// active day and the selection are left as they were.
					Infragistics.Win.UltraWinSchedule.Day day = calendar.GetDayFromPoint(e.X, e.Y);
					if(day!=null)
					{
						CalendarInfo.ActiveDay=day;
						// An already selected day keeps the current selection, so a right click
						// inside a multi-day range does not shrink it.
						if (!day.Selected)
						{
							CalendarInfo.SelectedDateRanges.Clear();
							day.Selected = true;
						}
					}

					// Null when the press is on empty space. AppointmentClicked then shows the
					// new-appointment menu.
					Appointment apt = calendar.GetAppointmentFromPoint(e.X, e.Y);
					// Menus are shown in form coordinates. calWeekForView sits to the right of the
					// task grid, so the X position is moved by the grid width plus 10, and the Y
					// position by 25.
					if(sender.Equals(calWeekForView))
						AppointmentClicked(apt, new Point(e.X + gridAssignments.Width +10,e.Y+25));
					else
						AppointmentClicked(apt, new Point(e.X ,e.Y ));
				}
				else if(e.Clicks==2 && e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					//if it is on the searchbox button, don't let it fall through
					if(e.X > 790 && e.X < 810 && e.Y >0 )
					{
						if(e.Y < calWeek.Location.Y + calWeek.Height)
						{
							this.dontShowNewApp = true;
							return;
						}
					}
					// The dialog opens here from MouseDown. The flag is then set to true so that
					// the control's own DoubleClick event, which also calls OnCalendarDoubleClick,
					// does not open a second dialog.
					dontShowNewApp=false;
					OnCalendarDoubleClick(null,EventArgs.Empty);
					dontShowNewApp=true;
				}
			}
			catch(Exception ex)
			{
				
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		
		}

		private void calMonth_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				System.Windows.Forms.MouseButtons mb;
				mb = System.Windows.Forms.MouseButtons.Right;
				if(e.Button == mb) 
				{
					// Unlike calWeek_MouseDown, this reads the calMonth field rather than the
					// sender, and the menu point is not shifted.
					Infragistics.Win.UltraWinSchedule.Day day=calMonth.GetDayFromPoint(e.X, e.Y);
					if(day!=null)
					{
						CalendarInfo.ActiveDay=day;
						if (!day.Selected)
						{
							CalendarInfo.SelectedDateRanges.Clear();
							day.Selected = true;
						}
					}

					Appointment apt = calMonth.GetAppointmentFromPoint(e.X, e.Y);
					AppointmentClicked(apt, new Point(e.X ,e.Y ));
				}
				else if(e.Clicks==2 && e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					//check to see if they are clicking on the toggle search box button
					if(e.X > 790 && e.X < 810 && e.Y >0 )
					{
						if(e.Y < calMonth.Location.Y + calMonth.Height)
						{
							this.dontShowNewApp = true;
							return;
						}
					}
					this.dontShowNewApp=false;
					OnCalendarDoubleClick(null,EventArgs.Empty);
					this.dontShowNewApp=true;
				}
			}			
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		private void calDay_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				System.Windows.Forms.MouseButtons mb;
				mb = System.Windows.Forms.MouseButtons.Right;
				if(e.Button == mb) 
				{
					// Unlike the week and month handlers, a right click here does not change the
					// active or selected day. It only picks the appointment under the cursor.
					UltraDayView calendar = (UltraDayView)sender;
					Appointment apt = calendar.GetAppointmentFromPoint(e.X, e.Y);
					AppointmentClicked(apt, new Point(e.X ,e.Y ));
				}
				else if(e.Clicks==2 && e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					//if it is on the toggle searchbox button then don't let it fall through
					if(e.X > 790 && e.X < 810 && e.Y >0 )
					{
						if(e.Y < calDay.Location.Y + calDay.Height)
						{
							this.dontShowNewApp = true;
							return;
						}
					}
					//make sure that the double click event doesn't fire again right after it just did (this would create two add new appointment screens
					dontShowNewApp=false;
					OnCalendarDoubleClick(null,EventArgs.Empty);
					dontShowNewApp=true;
				}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
				}
		}
		

		/// <summary>
		/// Selects only the clicked appointment and remembers it. For classes it also remembers the
		/// class key used by the class menu items. A click on empty space shows the new-appointment
		/// menu. Every menu opens 40 pixels below the click point.
		/// </summary>
		private void AppointmentClicked(Appointment apt,Point clickPoint)
		{
			try
			{
				if(apt!=null)
				{
					CalendarInfo.SelectedAppointments.Clear();
					CalendarInfo.SelectedAppointments.Add(apt);
					lastClickedAppointment_=apt;
					// The clicked item becomes the only one selected before the menu opens.
					// EditAppointment, which the edit menu items call, then finds exactly one
					// item.
					switch(AppointmentKeyParser.GetAppointmentKey(apt).KeyType)
					{
						// Lectures and labs share one class menu, and lastClickedClass_ tells its
						// items which class is meant.
						case AppointmentKeyType.ClassLecture:
						case AppointmentKeyType.ClassLab:
							this.lastClickedClass_=AppointmentKeyParser.GetAppointmentKey(apt).KeyValue;
							mnuClassMenu.Show(this, new Point(clickPoint.X,clickPoint.Y+40));
							break;
						case AppointmentKeyType.Assignment:
							mnuAssignmentMenu.Show(this, new Point(clickPoint.X,clickPoint.Y+40));
							break;
						case AppointmentKeyType.GenericAppointment:
							mnuAppointmenMenu.Show(this, new Point(clickPoint.X,clickPoint.Y+40));
							break;
						// Tasks and any other type get no menu. The code only makes sure the item
						// stays selected.
						default:
							if(!apt.Selected)
							{
								CalendarInfo.SelectedAppointments.Clear();
								apt.Selected = true;
							}
							break;
					}
				}
				else
				{
					// ContextMenu.Show takes the point in the coordinates of this form, which is
					// why calWeekForView's callers shift the point first.
					mnuNewAppointmenMenu.Show(this, new Point(clickPoint.X,clickPoint.Y+40));
				}
			}
			catch(Exception ex)
			{
				
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}

		}

		/// <summary>
		/// Uses the class and the start time from the last right-clicked class appointment. The
		/// data is reloaded only when the handler reports success.
		/// </summary>
		private void mnuNewAssignment_Click(object sender, System.EventArgs e)
		{
			Calendar_OrgCenterActionHandler ch = new Calendar_OrgCenterActionHandler();
			// lastClickedAppointment_ is set only by right-clicking an appointment, and the class
			// menu opens only from such a click.
			if(ch.NewAssignment(lastClickedClass_, lastClickedAppointment_.StartDateTime))
			{
				this.LoadData();
			}

		}
		/// <summary>
		/// Both the assignment menu and the appointment menu use this handler. It edits the single
		/// item AppointmentClicked has just selected.
		/// </summary>
		private void OnMenuEditAssignment_Click(object sender, System.EventArgs e)
		{
			EditAppointment();
		}

		private void OnMenuNewAppointment_Click(object sender, System.EventArgs e)
		{
			AddAppointment();
		}

		private void OnMenuGoToToday_Click(object sender, System.EventArgs e)
		{
			GotoToday();
		}

		private void mnuEditClass_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.PerformOrgCenterAction!=null)
				{
					// The same as mnuViewClass_Click except for the Edit action type.
					RenvaBex.Actions.SimpleRecordAction action=new SimpleRecordAction(OrgCenterRecordActionType.Edit,OrgCenterRecordType.Class,lastClickedClass_);
					PerformOrgCenterAction(this,action);
				}
				else
				{
					MessageBox.Show("Cannot edit at this time");
				}
			}
			catch(Exception ex)
			{
				
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}

		}

		private void mnuViewClass_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.PerformOrgCenterAction!=null)
				{
					RenvaBex.Actions.SimpleRecordAction action=new SimpleRecordAction(OrgCenterRecordActionType.View,OrgCenterRecordType.Class,lastClickedClass_);
					PerformOrgCenterAction(this,action);
				}
				else
				{
					MessageBox.Show("Cannot edit at this time");
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}

		}

		/// <summary>
		/// The month view tab is hidden when the form is 600 pixels wide or less, or 450 pixels
		/// high or less.
		/// </summary>
		private void CalendarForm_SizeChanged(object sender, System.EventArgs e)
		{
			// For example, 800×500 keeps the tab, while 600×800 hides it because the width is not
			// above 600.
			this.tabMonthView.TabVisible = !(this.Size.Width <= 600 || this.Size.Height <= 450);
		}

		private void AtAGlanceAppointmentDay_Clicked(object sender, System.EventArgs e)
		{
			try
			{
				// The Tag was set by AddAppointmentToAtAGlanceView when the link was built.
				Appointment app = ((Control)sender).Tag as Appointment;
				// Opened as the views open it: classes and assignments in their own editors.
				showAppointment = true;
				CalendarInfo_BeforeDisplayAppointmentDialog(null, app);
			}
			catch(Exception ex)
			{
				
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		private void AtAGlanceDay_Clicked(object sender, System.EventArgs e)
		{
			// The Tag is the date set by AddDayLabel when the heading was built.
			DateTime date = (DateTime)((Control)sender).Tag;
			this.ViewDay(date);
		}

		private void calMultiMonth_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only a press on a day switches tabs. Presses elsewhere get null and are ignored,
			// whatever the mouse button.
			Infragistics.Win.UltraWinSchedule.Day day = calMultiMonth.GetDayFromPoint(e.X,e.Y);
			if(day!=null)
			{
				this.SelectDayTab();
			}
		}
		
		private void calendarMoreActivityIndicatorClicked(object sender,  Infragistics.Win.UltraWinSchedule.MoreActivityIndicatorClickedEventArgs e)
		{
			try
			{
				// Shows the clicked day in the day view. Unlike ViewDay, this does not change
				// ActiveDay.
				CalendarInfo.SelectedDateRanges.Clear();
				CalendarInfo.SelectedDateRanges.Add(e.Day);
				tabs.SelectedTab = this.tabDayView;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// The placeholder tab holds pnlSidebarCalendar only at design time. Hosts get that panel
		/// through GetSideBarCalendar.
		/// </summary>
		private void CalendarForm_Load(object sender, System.EventArgs e)
		{
			// Removing the page detaches its controls, pnlSidebarCalendar among them, from the tab
			// control, so a host can re-parent that panel.
			this.tabs.TabPages.Remove(this.tabPageToRemoveOnLoad);
		}

		private void lnkAddNewAppointment_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.AddAppointment();
		}

		public void SelectDayTab()
		{
			// Changes only the tab. The selected dates are left as they are.
			tabs.SelectedTab = tabDayView;
		}

	
		/// <summary>
		/// Rebuilds the "Calendar at a glance" panel from scratch. It scans one day at a time,
		/// starting today. It stops once 50 appointments have been counted or 90 days have been
		/// scanned. The count is checked only between days, so one busy day can push the total past
		/// 50. For example, 48 found and then a day with 5 gives 53.
		/// </summary>
		private void CreateMyCalendarAtAGlance()
		{
			try
			{
				// Suspending layout keeps each added control from triggering its own layout pass.
				this.pnlCalendarAtAGlance.SuspendLayout();

				this.ClearAtAGlancePanel();
				ArrayList controlList = new ArrayList();
				int numAppointments = 50;
				// loopDate keeps the current time of day, and that full value is the hashtable key
				// for each day. The 90-day limit reads DateTime.Now again on every pass.
				DateTime loopDate = DateTime.Now;
				// Becomes true after the first heading, so the spacer label goes in front of every
				// heading except the first.
				bool addDayBreak=false;

				Hashtable classSubApps = new Hashtable();
				Hashtable normalApps = new Hashtable();
				ArrayList allDates =new ArrayList();

				int numAppsFound=0;
				// The loop ends at whichever limit is reached first: numAppointments items or the
				// 90-day window.
				while((numAppsFound < numAppointments) && loopDate<DateTime.Now.AddDays(90))
				{
					// Each pass asks only for the 00:00:00 to 23:59:59 span of loopDate, so each
					// appointment is filed under the day it falls on.
					AppointmentsSubsetCollection appz = CalendarInfo.GetAppointmentsInRange(new DateTime(loopDate.Year,loopDate.Month,loopDate.Day,0,0,0),new DateTime(loopDate.Year,loopDate.Month,loopDate.Day,23,59,59));

					for(int i=0;i<appz.Count;i++)
					{
						AppointmentKey key = AlroNor.Calendar.AppointmentKeyParser.GetAppointmentKey(appz[i]);
						
						// Assignments go into a separate table so they can be placed under their
						// parent class below. Every other key type goes into normalApps.
						if(key.KeyType == AlroNor.Calendar.AppointmentKeyType.Assignment)
						{
							AddApt(classSubApps,loopDate,appz[i]);
						}
						else
						{
							AddApt(normalApps,loopDate,appz[i]);
						}

						// allDates stays in scan order with no duplicates, because a day is added
						// only when it differs from the last one added. The hashtable keys are
						// this same loopDate value, so lookups by dt below match exactly.
						if(allDates.Count == 0 || (DateTime)allDates[allDates.Count-1] != loopDate)
						{
							allDates.Add(loopDate);
						}
						numAppsFound++;
					}
					loopDate = loopDate.AddDays(1);
				}

				//build final appointment list
				ArrayList finalSet = new ArrayList();
				// For each day, every class lecture or lab is followed by that day's assignments
				// whose parent key equals the class key. Any assignments left over are added ahead
				// of that day's subset.
				foreach(DateTime dt in allDates)
				{
					ArrayList subSet = new ArrayList();
					if(normalApps[dt]!=null)
					{

						foreach(Appointment app in (ArrayList)normalApps[dt])
						{
							subSet.Add(app);
							AppointmentKey key = AppointmentKeyParser.GetAppointmentKey(app);
							if(key.KeyType == AppointmentKeyType.ClassLab || key.KeyType == AppointmentKeyType.ClassLecture)
							{
								if(classSubApps[dt]!=null)
								{
									foreach(Appointment child in (ArrayList)classSubApps[dt])
									{
										if(AppointmentKeyParser.GetParentAppointmentKey(child).KeyValue == key.KeyValue)
										{
											subSet.Add(child);
										}
									}
								}
							}
						}
					}
					// Assignments already placed under a class are removed from the day's leftover
					// list first, so none are listed twice.
					if(classSubApps[dt]!=null)
					{
						foreach(Appointment app in subSet)
						{
							((ArrayList)classSubApps[dt]).Remove(app);
						}
						finalSet.AddRange((ArrayList)classSubApps[dt]);
					}
					// For example, one day holds lecture L for class 12, generic G, assignment A1
					// under class 12 and A2 under class 30. subSet becomes L, A1, G. A2 is left
					// over, so the day adds A2, L, A1, G. Tasks go to normalApps and keep their
					// scan order.
					finalSet.AddRange(subSet);
				}

				// Starting at MinValue makes the first item always get a heading.
				DateTime lastDt1 = DateTime.MinValue;

				// A new FlowLayout is created on every rebuild and bound to the panel. Every
				// SetConstraints call below must use this instance.
				this.flowLayout1 = new FlowLayout(this.components);
				this.flowLayout1.Alignment = FlowAlignment.Justify;
				this.flowLayout1.AutoHeight =true;
			this.flowLayout1.BottomMargin = 6;
			this.flowLayout1.ContainerControl = this.pnlCalendarAtAGlance;
			this.flowLayout1.HorzNearMargin = 6;
			this.flowLayout1.HorzFarMargin = 6;
			this.flowLayout1.TopMargin = 6;
				this.flowLayout1.VGap =3;
				for(var n=0;n<finalSet.Count ;n++)
				{
					Appointment app = (Appointment)finalSet[n];
					DateTime appDate = app.StartDateTime;
					// A bold date heading is added whenever the calendar date moves forward. From
					// the second day onward, a 4-pixel spacer label goes before the heading.
					if(new DateTime(appDate.Year,appDate.Month,appDate.Day) > lastDt1)
					{
						
						lastDt1 = new DateTime(appDate.Year,appDate.Month,appDate.Day);
						if(addDayBreak==true)
						{
							Label breakLbl = new Label();
							breakLbl.Height =4;
							controlList.Add(breakLbl);
							this.flowLayout1.SetConstraints(breakLbl,new FlowLayoutConstraints(true,HorzFlowAlign.Left,VertFlowAlign.Bottom,true,false,false));

						}
						this.AddDayLabel(controlList,lastDt1);

						addDayBreak=true;
					}
					this.AddAppointmentToAtAGlanceView(controlList,app);
				}	
				// This is a hidden counter that goes up by one on each rebuild. It needs the label
				// text to parse as an integer, starting from "0".
				this.lblCAAGCount.Text = "" + (int.Parse(this.lblCAAGCount.Text)+1);
				// Clearing the panel above also removed pnlCommandLinks, so it is added back last and
				// sits at the end of the flow.
				this.pnlCalendarAtAGlance.Controls.AddRange((Control[])controlList.ToArray(typeof(Control)));
				
				// Set on the new flowLayout1, so the command links begin their own row after the
				// last item.
				this.flowLayout1.SetConstraints(this.pnlCommandLinks,new FlowLayoutConstraints(true,HorzFlowAlign.Left,VertFlowAlign.Bottom,true,false,false));
				this.pnlCalendarAtAGlance.Controls.Add(this.pnlCommandLinks);

				
				// The "no upcoming items" text is shown only when the scan found nothing in the
				// window.
				this.lblNoUpcomingEvents.Visible=finalSet.Count == 0;
			}
			finally
			{
				// This runs in finally, so layout is resumed even if building the list throws
				// partway through.
				this.pnlCalendarAtAGlance.ResumeLayout();
				this.flowLayout1.LayoutContainer();
			}
		}

		private void ClearAtAGlancePanel()
		{
			// Controls whose font is the panel's own font object are skipped, so the panel's font
			// is never disposed. pnlCommandLinks is skipped because it is added back.
			Font panelFont = this.pnlCalendarAtAGlance.Font;
			// A copy is taken because Controls.Clear empties the live collection.
			ArrayList old = new ArrayList(this.pnlCalendarAtAGlance.Controls);
			ArrayList fonts = new ArrayList();
			foreach(Control c in old)
			{
				if(c != this.pnlCommandLinks && !object.ReferenceEquals(c.Font,panelFont))
				{
					fonts.Add(c.Font);
				}
			}
			this.pnlCalendarAtAGlance.Controls.Clear();
			// The old labels are disposed once the current message is done, since a click on one
			// of them (a day's heading) can be what rebuilds the panel.
			MethodInvoker dispose = delegate
			{
				foreach(Control c in old)
				{
					if(c != this.pnlCommandLinks)
					{
						c.Dispose();
					}
				}
				foreach(Font f in fonts)
				{
					f.Dispose();
				}
			};
			// BeginInvoke needs a window handle. Before the handle exists there is no queued click
			// to wait for, so disposal runs at once.
			if(this.IsHandleCreated)
				this.BeginInvoke(dispose);
			else
				dispose();
		}

		/// <summary>
		/// Makes the day's list on first use, then appends. Keys compare by DateTime value, so the
		/// same loopDate always finds the same list.
		/// </summary>
		private void AddApt(Hashtable ht,DateTime dt,Appointment apt)
		{
			if(ht[dt]==null)
			{
				ht[dt]=new ArrayList();
			}
			((ArrayList)ht[dt]).Add(apt);
		}

		/// <summary>
		/// Lectures, labs and assignment items take their colours from the legend panels, so
		/// changing a legend colour changes the list too. Any other key type throws out of
		/// CreateMyCalendarAtAGlance. Its finally still resumes layout, and the exception reaches
		/// the caller's handler.
		/// </summary>
		private void AddAppointmentToAtAGlanceView(ArrayList controlList, Appointment apt)
		{
			AppointmentKey key = AlroNor.Calendar.AppointmentKeyParser.GetAppointmentKey(apt);
			switch(key.KeyType)
			{
				case AppointmentKeyType.ClassLab:
					this.AddAppointmentToAtAGlanceView(controlList,apt,this.colorClassLab.BackColor);
					break;
				case AppointmentKeyType.ClassLecture:
					this.AddAppointmentToAtAGlanceView(controlList,apt,this.colorClassLecture.BackColor);
					break;
				case AppointmentKeyType.Assignment:
					this.AddAppointmentToAtAGlanceView(controlList,apt,this.colorAssignment.BackColor);
					break;
				case AppointmentKeyType.AssignmentTask:	
					this.AddAppointmentToAtAGlanceView(controlList,apt,this.colorAssignment.BackColor);
					break;
				case AppointmentKeyType.GenericAppointment:
					// Black: the appointments' white would not show on the list's white.
					this.AddAppointmentToAtAGlanceView(controlList,apt,Color.Black);
					break;
				default:
					throw new Exception("Unhandled keytype of " + key.KeyType);
			}
		}

		private void AddAppointmentToAtAGlanceView(ArrayList controlList, Appointment apt, Color color)
		{
			try
			{
				AppointmentKey key = AlroNor.Calendar.AppointmentKeyParser.GetAppointmentKey(apt);
				Label dateLbl = new Label();
				// Only generic items set the time label's colour. Other types keep the label's
				// default text colour.
				if(key.KeyType == AppointmentKeyType.GenericAppointment)
				{
					// Generic all-day items show "All day". Other all-day items show no time at
					// all.
					dateLbl.Text = apt.AllDayEvent==true?"All day":apt.StartDateTime.ToShortTimeString();
					dateLbl.ForeColor = color;
				}
				else
				{
					dateLbl.Text = apt.AllDayEvent==true?"":apt.StartDateTime.ToShortTimeString();
				}
				// A fixed 60-pixel, right-aligned column lines the times up under each other.
				dateLbl.Width=60;
				// A new Font for every label. It differs from the panel's font, so
				// ClearAtAGlancePanel disposes it on the next rebuild.
				dateLbl.Font =new Font("Arial",8.25f);
				dateLbl.TextAlign = ContentAlignment.TopRight;
				controlList.Add(dateLbl);
				this.flowLayout1.SetConstraints(dateLbl,new FlowLayoutConstraints(true,HorzFlowAlign.Left,VertFlowAlign.Bottom,true,false,false));

				// The time label takes the height of the measured link label, so both sit on the
				// same line.
				LinkLabel label =this.AddLabelToAtAGlanceView(controlList,this.GetCalendarItemContextualFullName(apt),new Font("Arial",8.25f),color,false);
				label.Tag =apt;
				label.Click += new EventHandler(this.AtAGlanceAppointmentDay_Clicked);
				dateLbl.Height = label.Height;
			}
			catch(Exception ex )
			{

				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		private string GetCalendarItemContextualFullName(Appointment apt)
		{
			AppointmentKey key = AlroNor.Calendar.AppointmentKeyParser.GetAppointmentKey(apt);
			string fullName;
			switch (key.KeyType)
			{
				case AppointmentKeyType.Assignment:
					// An assignment is named after its parent class, found through the parent key,
					// and not after its own key.
					fullName = (this.GetClassCode(AlroNor.Calendar.AppointmentKeyParser.GetParentAppointmentKey(apt).KeyValue) + " " + apt.Subject).Trim();
					break;
				case AppointmentKeyType.ClassLab:
					fullName = (this.GetClassCode(key.KeyValue) + " " + apt.Subject).Trim();
					break;
				case AppointmentKeyType.ClassLecture:
					fullName = (this.GetClassCode(key.KeyValue) + " " + apt.Subject).Trim();
					break;
				default: 
					// Tasks and generic items show only their subject.
					fullName = apt.Subject;
					break;
			}
			return fullName;
		}

		/// <summary>
		/// A key of -1, or a class with no row, gives an empty code. Callers trim the joined
		/// string, so the name is not left with a leading space.
		/// </summary>
		private string GetClassCode(int classKey)
		{
			if(classKey == -1)
			{
				return "";
			}
			DataTable dt = AlroNor.DataAccess.GetClassDetails(classKey);
			if(dt.Rows.Count == 0)
			{
				return "";
			}
			else
			{
				DataRow row = dt.Rows[0];
				// Only Class_id is trimmed, and Department is used as it is. For example, "MATH"
				// and "101 " give "MATH 101".
				return Convert.ToString(row["Department"]) + " " + Convert.ToString(row["Class_id"]).Trim();
			}
		}

		private void AddDayLabel(ArrayList controlList, DateTime date)
		{
			try
			{
				// ToLongDateString follows the current culture. newLine is true, so each heading
				// starts a new row.
				Control label = this.AddLabelToAtAGlanceView(controlList,date.ToLongDateString(),new Font("Arial",9,FontStyle.Bold|FontStyle.Underline),Color.Black,true);
				((LinkLabel)label).LinkBehavior = LinkBehavior.AlwaysUnderline;
				label.Tag =date;
				label.Click += new EventHandler(this.AtAGlanceDay_Clicked);
			}
			catch(Exception ex )
			{
				
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		private LinkLabel AddLabelToAtAGlanceView(ArrayList controlList, string text,Font font, Color color, bool newLine)
		{
			// Created outside the try, so a label is returned even when setup fails after the
			// error dialog.
			LinkLabel label=new LinkLabel();
			try
			{
				label.LinkBehavior = LinkBehavior.HoverUnderline ;
				// Added to the list before any property is set. A label whose setup throws is
				// still placed in the panel.
				controlList.Add(label);
				label.Text = text;
				label.Font = font;
				label.LinkColor = color;
				// The label is sized from the measured text plus 10 pixels of width, because it is
				// laid out by the flow layout rather than auto-sized.
				RectangleF r = CalvaZo.FontUtils.MeasureString(pnlCalendarAtAGlance.CreateGraphics(),label.Text,label.Font);
				// For example, a measured width of 83.6 truncates to 83 and gives 93 pixels.
				label.Width= (int)r.Width +10;
				label.Height = (int)r.Height;
				if(newLine)
				{
					// newLine starts a new row in the flow. Appointment links stay on the same row
					// as their time label.
					this.flowLayout1.SetConstraints(label,new FlowLayoutConstraints(true,HorzFlowAlign.Left,VertFlowAlign.Bottom,true,false,false));
				}
			}
			catch(Exception ex )
			{
				
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
			return label;
		}

		private void btnGotoToday_Click(object sender, System.EventArgs e)
		{
			this.GotoToday();
		}

		private void calMultiMonth_Click(object sender, System.EventArgs e)
		{
			this.FindForm().BringToFront();
		}

		private void cmdGotoToday_Click(object sender, System.EventArgs e)
		{
			this.GotoToday();
		}

		/// <summary>
		/// Moves, resizes and deletes in the day view are cancelled as a whole when any of the
		/// items involved is not generic.
		/// </summary>
		private void calDay_BeforeAppointmentsMoved(object sender, CancelableAppointmentsEventArgs e)
		{
			try
			{
				// The loop stops at the first non-generic item, so the message appears once
				// however many are selected.
				foreach(Appointment app in e.Appointments)
				{
					if(AppointmentKeyParser.IsGenericAppointment(app) == false)
					{
						MessageBox.Show("Cannot move appointment(s) because you cannot move class, assignment\nor task appointments from within the calendar.","Cannot move appointment");
						e.Cancel = true;
						return;
					}
				}
			}
			catch(Exception ex)
			{
				
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		private void calDay_BeforeAppointmentResized(object sender, BeforeAppointmentResizedEventArgs e)
		{
			try
			{
				// Only the one appointment in the event is checked, because a resize acts on a
				// single item.
				if(AppointmentKeyParser.IsGenericAppointment(e.Appointment) == false)
				{
					MessageBox.Show("Cannot change appointment because you cannot change the length of a class,\nassignment or task appointment from within the calendar.","Cannot change appointment");
					e.Cancel = true;
					return;
				}
			}
			catch(Exception ex)
			{
				
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		private void calDay_BeforeAppointmentsDeleted(object sender, BeforeAppointmentsDeletedEventArgs e)
		{
			try
			{
				foreach(Appointment app in e.Appointments)
				{
					if(AppointmentKeyParser.IsGenericAppointment(app) == false)
					{
						MessageBox.Show("Cannot delete appointment(s) because you cannot delete class, assignment\nor task appointments from within the calendar.","Cannot move appointment");
						e.Cancel = true;
						return;
					}
				}
			}
			catch(Exception ex)
			{
				
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// This checks the whole current selection rather than e's items. One non-generic item
		/// cancels the entire delete.
		/// </summary>
		private void calWeek_BeforeActivitiesDeleted(object sender, Infragistics.Win.UltraWinSchedule.BeforeActivitiesDeletedEventArgs e)
		{
			try
			{
				foreach(Appointment app in this.CalendarInfo.SelectedAppointments)
				{
					if(AppointmentKeyParser.IsGenericAppointment(app) == false)
					{
						MessageBox.Show("Cannot delete appointment(s) because you cannot delete class, assignment\nor task appointments from within the calendar.","Cannot move appointment");
						e.Cancel = true;
						return;
					}
				}
			}
			catch(Exception ex)
			{
				
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		private void calMonth_BeforeActivitiesDeleted(object sender, Infragistics.Win.UltraWinSchedule.BeforeActivitiesDeletedEventArgs e)
		{
			try
			{
				// Delegates so the month and week views apply one delete rule.
				this.calWeek_BeforeActivitiesDeleted(sender,e);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		/// <summary>
		/// Opens the selected item when exactly one is selected, or a new-appointment dialog for
		/// the active day when none are selected. With two or more selected it does nothing but
		/// reload. It runs only while dontShowNewApp is false.
		/// </summary>
		private void OnCalendarDoubleClick(object sender, EventArgs e)
		{
			try
			{
				if(dontShowNewApp==false)
				{
					switch(CalendarInfo.SelectedAppointments.Count)
					{
						case 1:
							showAppointment = true;
							CalendarInfo_BeforeDisplayAppointmentDialog(null, CalendarInfo.SelectedAppointments[0]);
							break;
						case 0:
							// With nothing selected, CalendarInfo is asked to show its appointment
							// dialog for the active day, starting and ending on that day's date.
							CalendarInfo.DisplayAppointmentDialog(CalendarInfo.ActiveDay.Date,CalendarInfo.ActiveDay.Date,true);
							break;
					}
					// The reload runs whichever case was taken, including the case with two or
					// more selected.
					LoadData();
					// Setting it afterwards drops the control's own DoubleClick event, which
					// arrives after the MouseDown path has already run.
					dontShowNewApp = true;
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty,ex);
			}
		}

		private void calWeekForView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Right) 
			{
				UltraWeekView calendar = (UltraWeekView)sender;
				Infragistics.Win.UltraWinSchedule.Day day = calendar.GetDayFromPoint(e.X, e.Y);
				if(day!=null)
				{
					CalendarInfo.ActiveDay=day;
					if (!day.Selected)
					{
						CalendarInfo.SelectedDateRanges.Clear();
						day.Selected = true;
					}
				}

				Appointment apt = calendar.GetAppointmentFromPoint(e.X, e.Y);
				if(sender.Equals(calWeekForView))
					AppointmentClicked(apt, new Point(e.X + gridAssignments.Width +10,e.Y+25));
				else
					AppointmentClicked(apt, new Point(e.X ,e.Y ));
			}
			else if(e.Clicks ==2 && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				//if they are clicking on the hide searchbox button, don't let it fall through
				if(e.X > 464 && e.X < 478 && e.Y >0 )
				{
					if(e.Y < calWeekForView.Location.Y + calWeekForView.Height)
					{
						this.dontShowNewApp = true;
						return;
					}
				}
				dontShowNewApp=false;
				OnCalendarDoubleClick(null,EventArgs.Empty);
				dontShowNewApp=true;
			}
		}

		/// <summary>
		/// The Delete key deletes through DeleteAppointments only when the first selected
		/// appointment is Locked. Otherwise the key goes to the base handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN) 
			{

				if(keyData == Keys.Delete)
				{
					// Only the first selected appointment's Locked flag is checked. With several
					// selected, DeleteAppointments still walks them all.
					if(CalendarInfo.SelectedAppointments.Count>0 && CalendarInfo.SelectedAppointments[0].Locked==true)
					{
						DeleteAppointments();
						return true;
					}
				}
			}
			// Any other key, or a Delete that was not taken above, goes to the base handling.
			// There a focused view can act on it, and its delete handlers apply.
			return base.ProcessCmdKey (ref msg, keyData);
			}

		#region Designer Generated Code

		/// <summary>
		/// Creates and configures every control. Column order in the task grid is status, link,
		/// date, and rbActive starts checked. The design-time flowLayout1 and the two date labels
		/// in pnlCalendarAtAGlance are replaced on the first rebuild of the glance list. At the end
		/// it subscribes to the org center's static deletion events, which Dispose removes.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		GridStyleInfo gridStyleInfo1 = new GridStyleInfo();
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CalendarForm));
		Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinSchedule.DayOfWeekLook dayOfWeekLook1 = new Infragistics.Win.UltraWinSchedule.DayOfWeekLook(System.DayOfWeek.Sunday);
		Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinSchedule.DayOfWeekLook dayOfWeekLook2 = new Infragistics.Win.UltraWinSchedule.DayOfWeekLook(System.DayOfWeek.Monday);
		Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinSchedule.DayOfWeekLook dayOfWeekLook3 = new Infragistics.Win.UltraWinSchedule.DayOfWeekLook(System.DayOfWeek.Tuesday);
		Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinSchedule.DayOfWeekLook dayOfWeekLook4 = new Infragistics.Win.UltraWinSchedule.DayOfWeekLook(System.DayOfWeek.Wednesday);
		Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinSchedule.DayOfWeekLook dayOfWeekLook5 = new Infragistics.Win.UltraWinSchedule.DayOfWeekLook(System.DayOfWeek.Thursday);
		Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinSchedule.DayOfWeekLook dayOfWeekLook6 = new Infragistics.Win.UltraWinSchedule.DayOfWeekLook(System.DayOfWeek.Friday);
		Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
		Infragistics.Win.UltraWinSchedule.DayOfWeekLook dayOfWeekLook7 = new Infragistics.Win.UltraWinSchedule.DayOfWeekLook(System.DayOfWeek.Saturday);
		Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
		this.gridAssignments = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
		this.gbcStatusImage = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
		this.imageMenus = new System.Windows.Forms.ImageList(this.components);
		this.gbcLink = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
		this.gbcDate = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
		this.ultraCalendarLook1 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook();
		this.calMultiMonth = new Infragistics.Win.UltraWinSchedule.UltraMonthViewMulti();
		this.ultraCalendarLook2 = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook();
		this.calDay = new Infragistics.Win.UltraWinSchedule.UltraDayView();
		this.tabs = new Syncfusion.Windows.Forms.Tools.TabControlAdv();
		this.tabPageToRemoveOnLoad = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
		this.label6 = new System.Windows.Forms.Label();
		this.pnlSidebarCalendar = new System.Windows.Forms.Panel();
		this.panel9 = new System.Windows.Forms.Panel();
		this.tabPageAdv1 = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
		this.calWeekForView = new Infragistics.Win.UltraWinSchedule.UltraWeekView();
		this.lblTaskList = new System.Windows.Forms.Label();
		this.rbActive = new System.Windows.Forms.RadioButton();
		this.rbAll = new System.Windows.Forms.RadioButton();
		this.panel3 = new System.Windows.Forms.Panel();
		this.panel8 = new System.Windows.Forms.Panel();
		this.colorClassLecture = new System.Windows.Forms.Panel();
		this.label5 = new System.Windows.Forms.Label();
		this.panel7 = new System.Windows.Forms.Panel();
		this.colorClassLab = new System.Windows.Forms.Panel();
		this.label4 = new System.Windows.Forms.Label();
		this.panel6 = new System.Windows.Forms.Panel();
		this.colorAssignment = new System.Windows.Forms.Panel();
		this.label3 = new System.Windows.Forms.Label();
		this.panel5 = new System.Windows.Forms.Panel();
		this.label2 = new System.Windows.Forms.Label();
		this.colorAppointment = new System.Windows.Forms.Panel();
		this.tabDayView = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
		this.tabWeekView = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
		this.calWeek = new Infragistics.Win.UltraWinSchedule.UltraWeekView();
		this.tabMonthView = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
		this.calMonth = new Infragistics.Win.UltraWinSchedule.UltraMonthViewSingle();
		this.imageTabs = new System.Windows.Forms.ImageList(this.components);
		this.panel4 = new System.Windows.Forms.Panel();
		this.panel2 = new System.Windows.Forms.Panel();
		this.pnlCalendarAtAGlance = new System.Windows.Forms.Panel();
		this.pnlTaskList = new System.Windows.Forms.Panel();
		this.pnlTaskListCtrls = new System.Windows.Forms.Panel();
		this.label7 = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.pnlCommandLinks = new System.Windows.Forms.Panel();
		this.lblNoUpcomingEvents = new System.Windows.Forms.Label();
		this.lnkAddNewAppointment = new System.Windows.Forms.LinkLabel();
		this.childFrameBarManager1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ChildFrameBarManager(this.components,this);
		this.bar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1,"Menu");
		this.parentBarItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
		this.btnNewAppointment = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
		this.btnEditAppointment = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
		this.btnDeleteAppointment = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
		this.bar2 = new Syncfusion.Windows.Forms.Tools.XPMenus.Bar(this.childFrameBarManager1,"Calendar");
		this.cmdGotoToday = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
		this.mnuClassMenu = new System.Windows.Forms.ContextMenu();
		this.mnuNewAssignment = new System.Windows.Forms.MenuItem();
		this.mnuViewClass = new System.Windows.Forms.MenuItem();
		this.mnuEditClass = new System.Windows.Forms.MenuItem();
		this.flowLayout1 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
		this.lblCAAGCount = new System.Windows.Forms.Label();
		this.mnuAssignmentMenu = new System.Windows.Forms.ContextMenu();
		this.mnuEditAssignment = new System.Windows.Forms.MenuItem();
		this.mnuAppointmenMenu = new System.Windows.Forms.ContextMenu();
		this.mnuEditAppointment = new System.Windows.Forms.MenuItem();
		this.mnuNewAppointmenMenu = new System.Windows.Forms.ContextMenu();
		this.mnuNewAppointment = new System.Windows.Forms.MenuItem();
		this.mnuGoToToday = new System.Windows.Forms.MenuItem();
		this.flowLayout2 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
		this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		this.panel1 = new System.Windows.Forms.Panel();
		this.sectionHeader1 = new CalvaZo.SectionHeader();
		this.flowLayout3 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
		((System.ComponentModel.ISupportInitialize)(this.gridAssignments)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.calMultiMonth)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.calDay)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.tabs)).BeginInit();
		this.tabs.SuspendLayout();
		this.tabPageToRemoveOnLoad.SuspendLayout();
		this.pnlSidebarCalendar.SuspendLayout();
		this.panel9.SuspendLayout();
		this.tabPageAdv1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.calWeekForView)).BeginInit();
		this.panel3.SuspendLayout();
		this.panel8.SuspendLayout();
		this.panel7.SuspendLayout();
		this.panel6.SuspendLayout();
		this.panel5.SuspendLayout();
		this.tabDayView.SuspendLayout();
		this.tabWeekView.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.calWeek)).BeginInit();
		this.tabMonthView.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.calMonth)).BeginInit();
		this.panel4.SuspendLayout();
		this.panel2.SuspendLayout();
		this.pnlCalendarAtAGlance.SuspendLayout();
		this.pnlTaskList.SuspendLayout();
		this.pnlTaskListCtrls.SuspendLayout();
		this.pnlCommandLinks.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).BeginInit();
		this.panel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.flowLayout3)).BeginInit();
		this.SuspendLayout();
		// 
		// gridAssignments
		// 
		this.gridAssignments.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.None;
		this.gridAssignments.AllowDragSelectedCols = true;
		this.gridAssignments.BackColor = System.Drawing.Color.LightYellow;
		this.gridAssignments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.gridAssignments.EnableAddNew = false;
		this.gridAssignments.EnableEdit = false;
		this.gridAssignments.EnableRemove = false;
		this.gridAssignments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
		this.gridAssignments.ForeColor = System.Drawing.Color.Black;
		this.gridAssignments.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
																												this.gbcStatusImage,
																												this.gbcLink,
																												this.gbcDate});
		this.gridAssignments.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.gridAssignments.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
		this.gridAssignments.AllowDragSelectedCols = false;
		this.gridAssignments.MinResizeColSize = 5;
		this.gridAssignments.Location = new System.Drawing.Point(3, 25);
		this.gridAssignments.Name = "gridAssignments";
		this.gridAssignments.Properties.BackgroundColor = System.Drawing.Color.LightYellow;
		this.gridAssignments.Properties.RowHeaders = false;
		this.gridAssignments.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.AlwaysVisible;
		this.gridAssignments.Size = new System.Drawing.Size(305, 530);
		this.gridAssignments.SmartSizeBox = false;
		this.gridAssignments.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.None;
		this.gridAssignments.TabIndex = 2;
		gridStyleInfo1.AutoSize = true;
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
		this.gridAssignments.Text = "gridAssignments";
		this.gridAssignments.Dock = System.Windows.Forms.DockStyle.Fill;
		this.gridAssignments.ThemesEnabled = true;
		// 
		// gbcStatusImage
		// 
		this.gbcStatusImage.StyleInfo.BorderMargins.Bottom = 1;
		this.gbcStatusImage.StyleInfo.BorderMargins.Left = 1;
		this.gbcStatusImage.StyleInfo.BorderMargins.Right = 1;
		this.gbcStatusImage.StyleInfo.BorderMargins.Top = 1;
		this.gbcStatusImage.StyleInfo.CellType = "Static";
		this.gbcStatusImage.StyleInfo.Description = "Status";
		this.gbcStatusImage.StyleInfo.ImageList = this.imageMenus;
		// 
		// imageMenus
		// 
		this.imageMenus.ImageSize = new System.Drawing.Size(16, 16);
		this.imageMenus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageMenus.ImageStream")));
		this.imageMenus.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// gbcLink
		// 
		this.gbcLink.HeaderText = "Assignment";
		this.gbcLink.MappingName = "Assignment";
		this.gbcLink.StyleInfo.AutoSize = true;
		this.gbcLink.StyleInfo.BorderMargins.Bottom = 1;
		this.gbcLink.StyleInfo.BorderMargins.Left = 1;
		this.gbcLink.StyleInfo.BorderMargins.Right = 1;
		this.gbcLink.StyleInfo.BorderMargins.Top = 1;
		this.gbcLink.StyleInfo.CellType = "Static";
		this.gbcLink.StyleInfo.Font.Size = 8F;
		this.gbcLink.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
		this.gbcLink.StyleInfo.TextColor = System.Drawing.Color.Black;
		this.gbcLink.StyleInfo.WrapText = false;
		// 
		// gbcDate
		// 
		this.gbcDate.HeaderText = "Due Date";
		this.gbcDate.MappingName = "Due_date";
		this.gbcDate.StyleInfo.AutoSize = true;
		this.gbcDate.StyleInfo.BorderMargins.Bottom = 1;
		this.gbcDate.StyleInfo.BorderMargins.Left = 1;
		this.gbcDate.StyleInfo.BorderMargins.Right = 1;
		this.gbcDate.StyleInfo.BorderMargins.Top = 1;
		this.gbcDate.StyleInfo.CellType = "Static";
		this.gbcDate.StyleInfo.Font.Size = 8F;
		this.gbcDate.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
		this.gbcDate.StyleInfo.TextColor = System.Drawing.Color.Black;
		this.gbcDate.StyleInfo.Format = "MM/dd/yyyy";
		// 
		// ultraCalendarLook1
		// 
		appearance1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
		this.ultraCalendarLook1.AppointmentAppearance = appearance1;
		appearance2.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
		appearance2.FontData.Italic = Infragistics.Win.DefaultableBoolean.False;
		dayOfWeekLook1.Appearance = appearance2;
		appearance3.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
		dayOfWeekLook2.Appearance = appearance3;
		appearance4.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
		dayOfWeekLook3.Appearance = appearance4;
		appearance5.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
		dayOfWeekLook4.Appearance = appearance5;
		appearance6.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
		dayOfWeekLook5.Appearance = appearance6;
		appearance7.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
		dayOfWeekLook6.Appearance = appearance7;
		appearance8.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
		appearance8.FontData.Italic = Infragistics.Win.DefaultableBoolean.False;
		dayOfWeekLook7.Appearance = appearance8;
		this.ultraCalendarLook1.DaysOfWeekLook.Add(dayOfWeekLook1);
		this.ultraCalendarLook1.DaysOfWeekLook.Add(dayOfWeekLook2);
		this.ultraCalendarLook1.DaysOfWeekLook.Add(dayOfWeekLook3);
		this.ultraCalendarLook1.DaysOfWeekLook.Add(dayOfWeekLook4);
		this.ultraCalendarLook1.DaysOfWeekLook.Add(dayOfWeekLook5);
		this.ultraCalendarLook1.DaysOfWeekLook.Add(dayOfWeekLook6);
		this.ultraCalendarLook1.DaysOfWeekLook.Add(dayOfWeekLook7);
		appearance9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
		this.ultraCalendarLook1.HolidayAppearance = appearance9;
		this.ultraCalendarLook1.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2003;
		// 
		// calMultiMonth
		// 
		this.calMultiMonth.BackColor = System.Drawing.SystemColors.Window;
		this.calMultiMonth.CalendarLook = this.ultraCalendarLook2;
		this.calMultiMonth.Dock = System.Windows.Forms.DockStyle.Fill;
		this.calMultiMonth.Location = new System.Drawing.Point(0, 0);
		this.calMultiMonth.MonthDimensions = new System.Drawing.Size(1, 2);
		this.calMultiMonth.Name = "calMultiMonth";
		this.calMultiMonth.Size = new System.Drawing.Size(142, 248);
		this.calMultiMonth.TabIndex = 0;
		this.calMultiMonth.MouseDown += new System.Windows.Forms.MouseEventHandler(this.calMultiMonth_MouseDown);
		this.calMultiMonth.Click += new System.EventHandler(this.calMultiMonth_Click);
		// 
		// ultraCalendarLook2
		// 
		this.ultraCalendarLook2.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2003;
		// 
		// calDay
		// 
		this.calDay.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
		this.calDay.CalendarLook = this.ultraCalendarLook1;
		this.calDay.Dock = System.Windows.Forms.DockStyle.Fill;
		this.calDay.Location = new System.Drawing.Point(5, 5);
		this.calDay.Name = "calDay";
		this.calDay.Size = new System.Drawing.Size(710, 486);
		this.calDay.TabIndex = 1;
		this.calDay.Text = "ultraDayView1";
		this.calDay.AutoAppointmentDialog = false;
		this.calDay.Appearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
		this.calDay.TimeSlotInterval = Infragistics.Win.UltraWinSchedule.TimeSlotInterval.ThirtyMinutes;
		this.calDay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.calDay_MouseDown);
		this.calDay.BeforeAppointmentEdited += new Infragistics.Win.UltraWinSchedule.BeforeAppointmentEditedEventHandler(this.calDay_BeforeAppointmentEdited);
		this.calDay.BeforeAppointmentResized += new Infragistics.Win.UltraWinSchedule.BeforeAppointmentResizedEventHandler(this.calDay_BeforeAppointmentResized);
		this.calDay.BeforeAppointmentsMoved += new Infragistics.Win.UltraWinSchedule.BeforeAppointmentsMovedEventHandler(this.calDay_BeforeAppointmentsMoved);
		this.calDay.BeforeAppointmentsDeleted += new Infragistics.Win.UltraWinSchedule.BeforeAppointmentsDeletedEventHandler(this.calDay_BeforeAppointmentsDeleted);
		this.calDay.DoubleClick += new EventHandler(this.OnCalendarDoubleClick);
		// 
		// tabs
		// 
		this.tabs.ActiveTabColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(237)), ((System.Byte)(153)));
		this.tabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.tabs.Controls.Add(this.tabPageToRemoveOnLoad);
		this.tabs.Controls.Add(this.tabPageAdv1);
		this.tabs.Controls.Add(this.tabDayView);
		this.tabs.Controls.Add(this.tabWeekView);
		this.tabs.Controls.Add(this.tabMonthView);
		this.tabs.ImageList = this.imageTabs;
		this.tabs.Location = new System.Drawing.Point(4, 35);
		this.tabs.Name = "tabs";
		this.tabs.Padding = new System.Drawing.Point(6, 1);
		this.tabs.Size = new System.Drawing.Size(727, 438);
		this.tabs.TabIndex = 5;
		this.tabs.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.TabRendererWorkbookMode);
		this.tabs.ThemesEnabled = true;
		// 
		// tabPageToRemoveOnLoad
		// 
		this.tabPageToRemoveOnLoad.Controls.Add(this.label6);
		this.tabPageToRemoveOnLoad.Controls.Add(this.pnlSidebarCalendar);
		this.tabPageToRemoveOnLoad.DockPadding.All = 5;
		this.tabPageToRemoveOnLoad.Location = new System.Drawing.Point(1, 24);
		this.tabPageToRemoveOnLoad.Name = "tabPageToRemoveOnLoad";
		this.tabPageToRemoveOnLoad.Size = new System.Drawing.Size(724, 412);
		this.tabPageToRemoveOnLoad.TabIndex = 3;
		this.tabPageToRemoveOnLoad.Text = "-- Placeholder --";
		this.tabPageToRemoveOnLoad.ThemesEnabled = false;
		// 
		// label6
		// 
		this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.label6.ForeColor = System.Drawing.Color.Red;
		this.label6.Location = new System.Drawing.Point(31, 49);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(364, 117);
		this.label6.TabIndex = 0;
		this.label6.Text = "This tab is a placeholder for the month view (which is moved to the parent elnedor " +
			"framework). The tab is deleted when the application starts and the calender i" +
			"s moved to the side panel.";
		// 
		// pnlSidebarCalendar
		// 
		this.pnlSidebarCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.pnlSidebarCalendar.Controls.Add(this.panel9);
		this.pnlSidebarCalendar.Location = new System.Drawing.Point(465, 16);
		this.pnlSidebarCalendar.Name = "pnlSidebarCalendar";
		this.pnlSidebarCalendar.Size = new System.Drawing.Size(155, 309);
		this.pnlSidebarCalendar.TabIndex = 6;
		// 
		// panel9
		// 
		this.panel9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
		this.panel9.Controls.Add(this.calMultiMonth);
		this.panel9.Location = new System.Drawing.Point(5, 12);
		this.panel9.Name = "panel9";
		this.panel9.Size = new System.Drawing.Size(145, 292);
		this.panel9.TabIndex = 7;
		// 
		// tabPageAdv1
		// 
		this.tabPageAdv1.Controls.Add(this.pnlTaskList);
		this.tabPageAdv1.Controls.Add(this.calWeekForView);
		this.tabPageAdv1.Controls.Add(this.panel3);
		this.tabPageAdv1.Controls.Add(this.panel4);
		this.tabPageAdv1.DockPadding.All = 5;
		this.tabPageAdv1.ImageIndex = 4;
		this.tabPageAdv1.Location = new System.Drawing.Point(3, 24);
		this.tabPageAdv1.Name = "tabPageAdv1";
		this.tabPageAdv1.Size = new System.Drawing.Size(720, 496);
		this.tabPageAdv1.TabIndex = 4;
		this.tabPageAdv1.Text = "Calendar at a glance";
		this.tabPageAdv1.ThemesEnabled = true;
		// 
		// calWeekForView
		// 
		this.calWeekForView.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
		this.calWeekForView.CalendarLook = this.ultraCalendarLook1;
		this.calWeekForView.Dock = System.Windows.Forms.DockStyle.Right;
		this.calWeekForView.Location = new System.Drawing.Point(435, 5);
		this.calWeekForView.Name = "calWeekForView";
		this.calWeekForView.Size = new System.Drawing.Size(480, 477);
		this.calWeekForView.TabIndex = 0;
		this.calWeekForView.AutoAppointmentDialog = false;
		this.calWeekForView.Appearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
		this.calWeekForView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.calWeekForView_MouseDown);
		this.calWeekForView.BeforeAppointmentEdit += new Infragistics.Win.UltraWinSchedule.BeforeAppointmentEditEventHandler(this.calWeek_BeforeAppointmentEdit);
		this.calWeekForView.MoreActivityIndicatorClicked += new Infragistics.Win.UltraWinSchedule.MoreActivityIndicatorClickedEventHandler(this.calendarMoreActivityIndicatorClicked);
		this.calWeekForView.BeforeActivitiesDeleted += new Infragistics.Win.UltraWinSchedule.BeforeActivitiesDeletedEventHandler(this.calWeek_BeforeActivitiesDeleted);
		this.calWeekForView.DoubleClick += new EventHandler(this.OnCalendarDoubleClick);
		// 
		// pnlTaskList
		// 
		this.pnlTaskList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.pnlTaskList.Controls.Add(this.gridAssignments);
		this.pnlTaskList.Controls.Add(this.pnlTaskListCtrls);
		this.pnlTaskList.Location = new System.Drawing.Point(300, 0);
		this.pnlTaskList.Name = "pnlTaskList";
		this.pnlTaskList.Size = new System.Drawing.Size(305, 530);
		this.pnlTaskList.TabIndex = 0;
		this.pnlTaskList.Dock = DockStyle.Fill;
		// 
		// pnlTaskListCtrls
		// 
		this.pnlTaskListCtrls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.pnlTaskListCtrls.Controls.Add(lblTaskList);
		this.pnlTaskListCtrls.Controls.Add(rbAll);
		this.pnlTaskListCtrls.Controls.Add(rbActive);
		this.pnlTaskListCtrls.Location = new System.Drawing.Point(0, 0);
		this.pnlTaskListCtrls.Name = "pnlTaskList";
		this.pnlTaskListCtrls.Size = new System.Drawing.Size(305, 65);
		this.pnlTaskListCtrls.TabIndex = 0;
		this.pnlTaskListCtrls.Dock = DockStyle.Top;
		// 
		// rbActive
		// 
		this.rbActive.Location = new System.Drawing.Point(10, 23);
		this.rbActive.Text = "Active Assignments and Sub-tasks";
		this.rbActive.Size = new System.Drawing.Size(220, 20);
		this.rbActive.Checked = true;
		// 
		// rbAll
		// 
		this.rbAll.Location = new System.Drawing.Point(10, 43);
		this.rbAll.Text = "All Assignments and Sub-tasks";
		this.rbAll.Size = new System.Drawing.Size(180, 20);
		this.rbAll.CheckedChanged += new System.EventHandler(this.OnRadioBoxCheckedChanged);
		// 
		// lblTaskList
		// 
		this.lblTaskList.BackColor = System.Drawing.Color.Transparent;
		this.lblTaskList.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblTaskList.ForeColor = System.Drawing.Color.Black;
		this.lblTaskList.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.lblTaskList.Location = new System.Drawing.Point(100, 2);
		this.lblTaskList.Name = "lblTaskList";
		this.lblTaskList.Size = new System.Drawing.Size(120, 20);
		this.lblTaskList.TabIndex = 1;
		this.lblTaskList.Text = "Tasks";
		// 
		// panel3
		// 
		this.panel3.BackColor = System.Drawing.Color.White;
		this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel3.Controls.Add(this.panel8);
		this.panel3.Controls.Add(this.panel7);
		this.panel3.Controls.Add(this.panel6);
		this.panel3.Controls.Add(this.panel5);
		this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panel3.Location = new System.Drawing.Point(5, 482);
		this.panel3.Name = "panel3";
		this.panel3.Size = new System.Drawing.Size(710, 9);
		this.panel3.TabIndex = 1;
		// 
		// panel8
		// 
		this.panel8.Controls.Add(this.colorClassLecture);
		this.panel8.Controls.Add(this.label5);
		this.panel8.Location = new System.Drawing.Point(5, 4);
		this.panel8.Name = "panel8";
		this.panel8.Size = new System.Drawing.Size(92, 13);
		this.panel8.TabIndex = 15;
		// 
		// colorClassLecture
		// 
		this.colorClassLecture.BackColor = System.Drawing.Color.DodgerBlue;
		this.colorClassLecture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.colorClassLecture.Location = new System.Drawing.Point(0, 0);
		this.colorClassLecture.Name = "colorClassLecture";
		this.colorClassLecture.Size = new System.Drawing.Size(10, 11);
		this.colorClassLecture.TabIndex = 11;
		// 
		// label5
		// 
		this.label5.Location = new System.Drawing.Point(14, 0);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(81, 16);
		this.label5.TabIndex = 10;
		this.label5.Text = "Class Lecture";
		// 
		// panel7
		// 
		this.panel7.Controls.Add(this.colorClassLab);
		this.panel7.Controls.Add(this.label4);
		this.panel7.Location = new System.Drawing.Point(102, 4);
		this.panel7.Name = "panel7";
		this.panel7.Size = new System.Drawing.Size(75, 13);
		this.panel7.TabIndex = 14;
		// 
		// colorClassLab
		// 
		this.colorClassLab.BackColor = System.Drawing.Color.Purple;
		this.colorClassLab.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.colorClassLab.Location = new System.Drawing.Point(0, 0);
		this.colorClassLab.Name = "colorClassLab";
		this.colorClassLab.Size = new System.Drawing.Size(10, 11);
		this.colorClassLab.TabIndex = 9;
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(14, 0);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(60, 16);
		this.label4.TabIndex = 8;
		this.label4.Text = "Class Lab";
		// 
		// panel6
		// 
		this.panel6.Controls.Add(this.colorAssignment);
		this.panel6.Controls.Add(this.label3);
		this.panel6.Location = new System.Drawing.Point(182, 4);
		this.panel6.Name = "panel6";
		this.panel6.Size = new System.Drawing.Size(83, 13);
		this.panel6.TabIndex = 13;
		// 
		// colorAssignment
		// 
		this.colorAssignment.BackColor = System.Drawing.Color.DarkOrange;
		this.colorAssignment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.colorAssignment.Location = new System.Drawing.Point(0, 0);
		this.colorAssignment.Name = "colorAssignment";
		this.colorAssignment.Size = new System.Drawing.Size(10, 11);
		this.colorAssignment.TabIndex = 7;
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(14, 0);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(68, 16);
		this.label3.TabIndex = 6;
		this.label3.Text = "Assignment";
		// 
		// panel5
		// 
		this.panel5.Controls.Add(this.label2);
		this.panel5.Controls.Add(this.colorAppointment);
		this.panel5.Location = new System.Drawing.Point(270, 4);
		this.panel5.Name = "panel5";
		this.panel5.Size = new System.Drawing.Size(88, 13);
		this.panel5.TabIndex = 12;
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(14, 0);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(68, 16);
		this.label2.TabIndex = 4;
		this.label2.Text = "Appointment";
		// 
		// colorAppointment
		// 
		this.colorAppointment.BackColor = System.Drawing.Color.White;
		this.colorAppointment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.colorAppointment.Location = new System.Drawing.Point(0, 0);
		this.colorAppointment.Name = "colorAppointment";
		this.colorAppointment.Size = new System.Drawing.Size(10, 11);
		this.colorAppointment.TabIndex = 5;
		// 
		// tabDayView
		// 
		this.tabDayView.Controls.Add(this.calDay);
		this.tabDayView.DockPadding.All = 5;
		this.tabDayView.ImageIndex = 1;
		this.tabDayView.Location = new System.Drawing.Point(3, 24);
		this.tabDayView.Name = "tabDayView";
		this.tabDayView.Size = new System.Drawing.Size(720, 496);
		this.tabDayView.TabIndex = 1;
		this.tabDayView.Text = "Day View";
		this.tabDayView.ThemesEnabled = true;
		// 
		// tabWeekView
		// 
		this.tabWeekView.Controls.Add(this.calWeek);
		this.tabWeekView.DockPadding.All = 5;
		this.tabWeekView.ImageIndex = 2;
		this.tabWeekView.Location = new System.Drawing.Point(3, 24);
		this.tabWeekView.Name = "tabWeekView";
		this.tabWeekView.Size = new System.Drawing.Size(720, 496);
		this.tabWeekView.TabIndex = 1;
		this.tabWeekView.Text = "Week View";
		this.tabWeekView.ThemesEnabled = true;
		// 
		// calWeek
		// 
		this.calWeek.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
		this.calWeek.CalendarLook = this.ultraCalendarLook1;
		this.calWeek.Dock = System.Windows.Forms.DockStyle.Fill;
		this.calWeek.Location = new System.Drawing.Point(5, 5);
		this.calWeek.Name = "calWeek";
		this.calWeek.Size = new System.Drawing.Size(710, 486);
		this.calWeek.TabIndex = 0;
		this.calWeek.AutoAppointmentDialog = false;
		this.calWeek.Appearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
		this.calWeek.MouseDown += new System.Windows.Forms.MouseEventHandler(this.calWeek_MouseDown);
		this.calWeek.BeforeAppointmentEdit += new Infragistics.Win.UltraWinSchedule.BeforeAppointmentEditEventHandler(this.calWeek_BeforeAppointmentEdit);
		this.calWeek.MoreActivityIndicatorClicked += new Infragistics.Win.UltraWinSchedule.MoreActivityIndicatorClickedEventHandler(this.calendarMoreActivityIndicatorClicked);
		this.calWeek.BeforeActivitiesDeleted += new Infragistics.Win.UltraWinSchedule.BeforeActivitiesDeletedEventHandler(this.calWeek_BeforeActivitiesDeleted);
		this.calWeek.DoubleClick += new EventHandler(this.OnCalendarDoubleClick);
		// 
		// tabMonthView
		// 
		this.tabMonthView.Controls.Add(this.calMonth);
		this.tabMonthView.DockPadding.All = 5;
		this.tabMonthView.ImageIndex = 3;
		this.tabMonthView.Location = new System.Drawing.Point(3, 24);
		this.tabMonthView.Name = "tabMonthView";
		this.tabMonthView.Size = new System.Drawing.Size(720, 496);
		this.tabMonthView.TabIndex = 0;
		this.tabMonthView.Text = "Month View";
		this.tabMonthView.ThemesEnabled = true;
		// 
		// calMonth
		// 
		appearance10.FontData.SizeInPoints = 7F;
		this.calMonth.Appearance = appearance10;
		this.calMonth.CalendarLook = this.ultraCalendarLook1;
		this.calMonth.Dock = System.Windows.Forms.DockStyle.Fill;
		this.calMonth.Location = new System.Drawing.Point(5, 5);
		this.calMonth.Name = "calMonth";
		this.calMonth.Size = new System.Drawing.Size(710, 486);
		this.calMonth.TabIndex = 0;
		this.calMonth.AutoAppointmentDialog = false;
		this.calMonth.Appearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
		this.calMonth.WeekendDisplayStyle = Infragistics.Win.UltraWinSchedule.WeekendDisplayStyleEnum.Compressed;
		this.calMonth.MouseDown += new System.Windows.Forms.MouseEventHandler(this.calMonth_MouseDown);
		this.calMonth.BeforeAppointmentEdit += new Infragistics.Win.UltraWinSchedule.BeforeAppointmentEditEventHandler(this.calWeek_BeforeAppointmentEdit);
		this.calMonth.BeforeActivitiesDeleted += new Infragistics.Win.UltraWinSchedule.BeforeActivitiesDeletedEventHandler(this.calMonth_BeforeActivitiesDeleted);
		this.calMonth.MoreActivityIndicatorClicked += new Infragistics.Win.UltraWinSchedule.MoreActivityIndicatorClickedEventHandler(this.calendarMoreActivityIndicatorClicked);
		this.calMonth.DoubleClick += new EventHandler(this.OnCalendarDoubleClick);
		// 
		// imageTabs
		// 
		this.imageTabs.ImageSize = new System.Drawing.Size(16, 16);
		this.imageTabs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageTabs.ImageStream")));
		this.imageTabs.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// panel4
		// 
		this.panel4.BackColor = System.Drawing.Color.Transparent;
		this.panel4.Controls.Add(this.panel2);
		this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel4.Location = new System.Drawing.Point(5, 5);
		this.panel4.Name = "panel4";
		this.panel4.Size = new System.Drawing.Size(710, 200);
		this.panel4.TabIndex = 4;
		// 
		// panel2
		// 
		this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.panel2.AutoScroll = true;
		this.panel2.BackColor = System.Drawing.Color.White;
		this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel2.Controls.Add(this.pnlCalendarAtAGlance);
		this.panel2.Location = new System.Drawing.Point(0, 0);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(710, 195);
		this.panel2.TabIndex = 3;
		// 
		// pnlCalendarAtAGlance
		// 
		this.pnlCalendarAtAGlance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.pnlCalendarAtAGlance.BackColor = System.Drawing.Color.White;
		this.pnlCalendarAtAGlance.Controls.Add(this.label7);
		this.pnlCalendarAtAGlance.Controls.Add(this.label1);
		this.pnlCalendarAtAGlance.Controls.Add(this.pnlCommandLinks);
		this.pnlCalendarAtAGlance.Location = new System.Drawing.Point(3, 2);
		this.pnlCalendarAtAGlance.Name = "pnlCalendarAtAGlance";
		this.pnlCalendarAtAGlance.Size = new System.Drawing.Size(686, 269);
		this.pnlCalendarAtAGlance.TabIndex = 0;
		// 
		// label7
		// 
		this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.label7.Location = new System.Drawing.Point(6, 6);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(523, 104);
		this.label7.TabIndex = 3;
		this.label7.Text = "May 8th, 2003";
		// 
		// label1
		// 
		this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.label1.Location = new System.Drawing.Point(6, 113);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(523, 101);
		this.label1.TabIndex = 1;
		this.label1.Text = "May 8th, 2003";
		// 
		// pnlCommandLinks
		// 
		this.pnlCommandLinks.Controls.Add(this.lblNoUpcomingEvents);
		this.pnlCommandLinks.Controls.Add(this.lnkAddNewAppointment);
		this.pnlCommandLinks.Location = new System.Drawing.Point(6, 217);
		this.pnlCommandLinks.Name = "pnlCommandLinks";
		this.pnlCommandLinks.Size = new System.Drawing.Size(271, 46);
		this.pnlCommandLinks.TabIndex = 1;
		// 
		// lblNoUpcomingEvents
		// 
		this.lblNoUpcomingEvents.Location = new System.Drawing.Point(1, 5);
		this.lblNoUpcomingEvents.Name = "lblNoUpcomingEvents";
		this.lblNoUpcomingEvents.Size = new System.Drawing.Size(242, 15);
		this.lblNoUpcomingEvents.TabIndex = 2;
		this.lblNoUpcomingEvents.Text = "There are no upcoming items on your calendar.";
		// 
		// lnkAddNewAppointment
		// 
		this.lnkAddNewAppointment.Location = new System.Drawing.Point(1, 22);
		this.lnkAddNewAppointment.Name = "lnkAddNewAppointment";
		this.lnkAddNewAppointment.Size = new System.Drawing.Size(165, 15);
		this.lnkAddNewAppointment.TabIndex = 0;
		this.lnkAddNewAppointment.TabStop = true;
		this.lnkAddNewAppointment.Text = "Add new appointment";
		this.lnkAddNewAppointment.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAddNewAppointment_LinkClicked);
		// 
		// childFrameBarManager1
		// 
		((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)(this.childFrameBarManager1)).BarPositionInfo = ((System.IO.MemoryStream)(resources.GetObject("childFrameBarManager1.BarPositionInfo")));
		((System.Collections.ArrayList)(((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)(this.childFrameBarManager1)).Bars)).Add(this.bar1);
		((System.Collections.ArrayList)(((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)(this.childFrameBarManager1)).Bars)).Add(this.bar2);
		((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)(this.childFrameBarManager1)).Categories.Add("Appointments");
		((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)(this.childFrameBarManager1)).Categories.Add("Calendar");
		((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)(this.childFrameBarManager1)).CurrentBaseFormType = "System.Windows.Forms.Form";
		((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)(this.childFrameBarManager1)).Form = this;
		((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)(this.childFrameBarManager1)).ImageList = null;
		((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)(this.childFrameBarManager1)).Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																																							 this.btnNewAppointment,
																																							 this.parentBarItem1,
																																							 this.btnEditAppointment,
																																							 this.btnDeleteAppointment,
																																							 this.cmdGotoToday});
		((Syncfusion.Windows.Forms.Tools.XPMenus.BarManager)(this.childFrameBarManager1)).LargeImageList = null;
		// 
		// bar1
		// 
		this.bar1.BarName = "Menu";
		this.bar1.BarStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)((((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomizing | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.DrawDragBorder) 
			| Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateWhenVertical) 
			| Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible)));
		this.bar1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																						  this.parentBarItem1});
		this.bar1.Manager = this.childFrameBarManager1;
		// 
		// parentBarItem1
		// 
		this.parentBarItem1.CategoryIndex = 0;
		this.parentBarItem1.ID = "Calendar";
		this.parentBarItem1.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																									this.btnNewAppointment,
																									this.btnEditAppointment,
																									this.btnDeleteAppointment});
		this.parentBarItem1.MergeOrder = 35;
		this.parentBarItem1.Text = "Ca&lendar";
		// 
		// btnNewAppointment
		// 
		this.btnNewAppointment.CategoryIndex = 0;
		this.btnNewAppointment.ID = "New Appointment";
		this.btnNewAppointment.ImageIndex = 0;
		this.btnNewAppointment.ImageList = this.imageMenus;
		this.btnNewAppointment.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndTextOnLeft;
		this.btnNewAppointment.Text = "New Appointment";
		this.btnNewAppointment.Click += new System.EventHandler(this.btnNewAppointment_Click);
		// 
		// btnEditAppointment
		// 
		this.btnEditAppointment.CategoryIndex = 0;
		this.btnEditAppointment.ID = "Edit Appointment";
		this.btnEditAppointment.ImageIndex = 1;
		this.btnEditAppointment.ImageList = this.imageMenus;
		this.btnEditAppointment.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndTextOnLeft;
		this.btnEditAppointment.Text = "Edit Appointment";
		this.btnEditAppointment.Click += new System.EventHandler(this.btnEditAppointment_Click);
		// 
		// btnDeleteAppointment
		// 
		this.btnDeleteAppointment.CategoryIndex = 0;
		this.btnDeleteAppointment.ID = "Delete Appointment";
		this.btnDeleteAppointment.ImageIndex = 2;
		this.btnDeleteAppointment.ImageList = this.imageMenus;
		this.btnDeleteAppointment.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndTextOnLeft;
		this.btnDeleteAppointment.Text = "Delete Appointment";
		this.btnDeleteAppointment.Click += new System.EventHandler(this.btnDeleteAppointment_Click);
		// 
		// bar2
		// 
		this.bar2.BarName = "Calendar";
		this.bar2.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
																						  this.cmdGotoToday,
																						  this.btnNewAppointment,
																						  this.btnEditAppointment,
																						  this.btnDeleteAppointment});
		this.bar2.Manager = this.childFrameBarManager1;
		// 
		// cmdGotoToday
		// 
		this.cmdGotoToday.CategoryIndex = 1;
		this.cmdGotoToday.ID = "Go to today";
		this.cmdGotoToday.ImageIndex = 3;
		this.cmdGotoToday.ImageList = this.imageMenus;
		this.cmdGotoToday.PaintStyle = Syncfusion.Windows.Forms.Tools.XPMenus.PaintStyle.ImageAndTextOnLeft;
		this.cmdGotoToday.Text = "Go to today";
		this.cmdGotoToday.Click += new System.EventHandler(this.cmdGotoToday_Click);
		// 
		// mnuClassMenu
		// 
		this.mnuClassMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuNewAssignment,
																					 this.mnuViewClass,
																					 this.mnuEditClass});
		// 
		// mnuNewAssignment
		// 
		this.mnuNewAssignment.Index = 0;
		this.mnuNewAssignment.Text = "Create New Assignment";
		this.mnuNewAssignment.Click += new System.EventHandler(this.mnuNewAssignment_Click);
		// 
		// mnuViewClass
		// 
		this.mnuViewClass.Index = 1;
		this.mnuViewClass.Text = "Show Class in Organization Center";
		this.mnuViewClass.Click += new System.EventHandler(this.mnuViewClass_Click);
		// 
		// mnuEditClass
		// 
		this.mnuEditClass.Index = 2;
		this.mnuEditClass.Text = "Edit Class in Organization Center";
		this.mnuEditClass.Click += new System.EventHandler(this.mnuEditClass_Click);
		// 
		// flowLayout1
		// 
		this.flowLayout1.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Justify;
		this.flowLayout1.AutoHeight = true;
		this.flowLayout1.BottomMargin = 6;
		this.flowLayout1.ContainerControl = this.pnlCalendarAtAGlance;
		this.flowLayout1.HorzFarMargin = 6;
		this.flowLayout1.HorzNearMargin = 6;
		this.flowLayout1.TopMargin = 6;
		this.flowLayout1.VGap = 3;
		// 
		// lblCAAGCount
		// 
		this.lblCAAGCount.Location = new System.Drawing.Point(592, 38);
		this.lblCAAGCount.Name = "lblCAAGCount";
		this.lblCAAGCount.Size = new System.Drawing.Size(35, 15);
		this.lblCAAGCount.TabIndex = 1;
		this.lblCAAGCount.Text = "0";
		this.lblCAAGCount.Visible = false;
		// 
		// mnuAssignmentMenu
		// 
		this.mnuAssignmentMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.mnuEditAssignment});
		// 
		// mnuEditAssignment
		// 
		this.mnuEditAssignment.Index = 0;
		this.mnuEditAssignment.Text = "Edit Assignment";
		this.mnuEditAssignment.Click += new System.EventHandler(this.OnMenuEditAssignment_Click);
		// 
		// mnuAppointmenMenu
		// 
		this.mnuAppointmenMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.mnuEditAppointment});
		// 
		// mnuEditAppointment
		// 
		this.mnuEditAppointment.Index = 0;
		this.mnuEditAppointment.Text = "Edit Appointment";
		this.mnuEditAppointment.Click += new System.EventHandler(this.OnMenuEditAssignment_Click);
		// 
		// mnuNewAppointmenMenu
		// 
		this.mnuNewAppointmenMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.mnuNewAppointment,
																							 this.mnuGoToToday});
		// 
		// mnuNewAppointment
		// 
		this.mnuNewAppointment.Index = 0;
		this.mnuNewAppointment.Text = "New Appointment";
		this.mnuNewAppointment.Click += new System.EventHandler(this.OnMenuNewAppointment_Click);
		// 
		// mnuGoToToday
		// 
		this.mnuGoToToday.Index = 1;
		this.mnuGoToToday.Text = "Go to Today";
		this.mnuGoToToday.Click += new System.EventHandler(this.OnMenuGoToToday_Click);
		// 
		// flowLayout2
		// 
		this.flowLayout2.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Center;
		this.flowLayout2.AutoHeight = true;
		this.flowLayout2.BottomMargin = 5;
		this.flowLayout2.ContainerControl = this.panel3;
		this.flowLayout2.HorzFarMargin = 4;
		this.flowLayout2.HorzNearMargin = 5;
		this.flowLayout2.TopMargin = 4;
		// 
		// sectionHeader1
		// 
		this.sectionHeader1.Dock = System.Windows.Forms.DockStyle.Top;
		this.sectionHeader1.Location = new System.Drawing.Point(0, 0);
		this.sectionHeader1.Name = "sectionHeader1";
		this.sectionHeader1.Size = new System.Drawing.Size(736, 30);
		this.sectionHeader1.TabIndex = 7;
		this.sectionHeader1.Title = "Calendar";
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.lblCAAGCount);
		this.panel1.Controls.Add(this.tabs);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(736, 479);
		this.panel1.TabIndex = 8;
		// 
		// flowLayout3
		// 
		this.flowLayout3.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Center;
		this.flowLayout3.ContainerControl = this.pnlCommandLinks;
		this.flowLayout3.HorzNearMargin = 1;
		this.flowLayout3.HorzFarMargin = 0;
		this.flowLayout3.VGap = 2;
		// 
		// CalendarForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(736, 479);
		this.Controls.Add(this.sectionHeader1);
		this.Controls.Add(this.panel1);
		this.Name = "CalendarForm";
		this.Text = "CalendarForm";
		this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		this.SizeChanged += new System.EventHandler(this.CalendarForm_SizeChanged);
		this.Load += new System.EventHandler(this.CalendarForm_Load);
		((System.ComponentModel.ISupportInitialize)(this.gridAssignments)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.calMultiMonth)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.calDay)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.tabs)).EndInit();
		this.tabs.ResumeLayout(false);
		this.tabPageToRemoveOnLoad.ResumeLayout(false);
		this.pnlSidebarCalendar.ResumeLayout(false);
		this.panel9.ResumeLayout(false);
		this.tabPageAdv1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.calWeekForView)).EndInit();
		this.panel3.ResumeLayout(false);
		this.panel8.ResumeLayout(false);
		this.panel7.ResumeLayout(false);
		this.panel6.ResumeLayout(false);
		this.panel5.ResumeLayout(false);
		this.tabDayView.ResumeLayout(false);
		this.tabWeekView.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.calWeek)).EndInit();
		this.tabMonthView.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.calMonth)).EndInit();
		this.pnlTaskList.ResumeLayout(false);
		this.pnlTaskListCtrls.ResumeLayout(false);
		this.panel4.ResumeLayout(false);
		this.panel2.ResumeLayout(false);
		this.pnlCalendarAtAGlance.ResumeLayout(false);
		this.pnlCommandLinks.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.childFrameBarManager1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).EndInit();
		this.panel1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.flowLayout3)).EndInit();
		this.ResumeLayout(false);
		AlroNor.GlobalEvents.OrgCenterGlobalEvents.AssignmentDeleted += new AlroNor.GlobalEvents.AssignmentChangedHandler(this.OrgCenterGlobalEvents_ClassOrAssignDeleted);
		AlroNor.GlobalEvents.OrgCenterGlobalEvents.ClassDeleted += new AlroNor.GlobalEvents.ClassChangedHandler(this.OrgCenterGlobalEvents_ClassOrAssignDeleted);
	}
		#endregion
	}
}
