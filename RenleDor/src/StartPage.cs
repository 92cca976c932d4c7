/*
 * A form that shows one swappable content view above a reminders grid of upcoming calendar
 * appointments. Child views raise Navigate, and startPageControl_Navigate handles it: it replaces
 * the panel's non-grid child with a bitmap, web, start page or how-do-I view, then rebuilds the
 * reminders. UpdateReminders fills tblReminders and records each new row's Appointment in
 * appointmentLookup_. The grid's double-click handler reads that table back to raise
 * ReminderSelected. Model_QueryColWidth sizes the two bound columns to the grid's width.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using AxSHDocVw;
using AlroNor.Calendar;
using Syncfusion.Windows.Forms.Grid;
using AlroNor;
using Infragistics.Win.UltraWinSchedule;
using System.Reflection;
using CalvaZo;

namespace RenleDor
{
	/// <summary>
	/// Start page form hosting the start page, help and reminders views.
	/// </summary>
	public class StartPage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel mainPnl;
		private StartPageControl startPageControl;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid remindersGrid;
		private System.Data.DataSet dsReminders;
		private System.Data.DataView dvReminders;
		private System.Data.DataTable tblReminders;
		private System.Data.DataColumn reminderNameCol;
		private System.Data.DataColumn dueDateCol;
		private System.Data.DataColumn appointmentKeyCol;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn gridBoundColumn1;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn dueDateBoundCol;
		private HowDoIControl howDoIControl;

		/// <summary>
		/// Reminders cell double clicked. Provided the appoitment object as argument
		/// </summary>
		public event AppointmentSelected ReminderSelected;

		/// <summary>
		/// Event to fire if a document is selected
		/// </summary>
		public event DocumentSelectedEventHandler DocumentSelected;

		/// <summary>
		/// Event to fire if an assignment is selected or added
		/// </summary>
		public event AssignmentSelectedEventHandler AssignmentSelected;

		/// <summary>
		/// Maps each DataRow added by UpdateReminders to its source Appointment. It is replaced on
		/// every refresh, so rows from an earlier refresh are no longer found.
		/// </summary>
		Hashtable appointmentLookup_;

		/// <summary>
		/// delegate for calendar querying
		/// </summary>
		public delegate void AppointmentSelected(object sender, Appointment apt);

		/// <summary>
		/// Event to fire if a URL is loaded
		/// </summary>
		public event URLSelectedHandler URLSelected;
		public delegate void URLSelectedHandler(object sender, EventArgs e);

		// This is the default Constructor
		private System.ComponentModel.Container components = null;
		public StartPage() 
		{			
			InitializeComponent();						
			startPageControl.Navigate+=new NavEventHandler(startPageControl_Navigate);
			howDoIControl.Navigate+=new NavEventHandler(startPageControl_Navigate);
			UpdateReminders();
			remindersGrid.Model.QueryColWidth+=new GridRowColSizeEventHandler(Model_QueryColWidth);
			remindersGrid.Binder.InitializeColumns();
		}

		/// <summary>
		/// Fires the AssignmentSelected event
		/// </summary>
		/// <param name="ar"></param>
		public void SelectAssignment(DataRow ar)
		{
			try
			{

				AssignmentSelected(this, ar);

			}
			catch(Exception e11)
			{
				ErrorReportForm.ShowDialog(e11.Message,e11);
            }
		}
		/// <summary>
		/// Fires the SelectedDocument event
		/// </summary>
		/// <param name="args"></param>
		public void SelectDocument(DocumentSelectedEventArgs args)
		{
			try
			{
				DocumentSelected(this, args);
			}
			catch(Exception e22)
			{
				ErrorReportForm.ShowDialog(e22.Message,e22);
            }
		}

		/// <summary>
		/// Updates the reminders grid
		/// </summary>
		public void UpdateReminders()
		{
			try
			{

				DataTable remindersConfig = DataAccess.GetRemaindersConfiguration();
                // The window length comes from the first row's "Value" column and may be
                // fractional. An empty configuration table throws here, and the catch below
                // reports it.
                double numdays = Convert.ToDouble(remindersConfig.Rows[0]["Value"]);

				// Clearing first keeps repeated refreshes from duplicating rows.
				tblReminders.Clear();
				appointmentLookup_ = new Hashtable();

				foreach (Appointment apt in CalendarDataStore.CalendarInfo.Appointments)
				{
					AppointmentKey key = AppointmentKeyParser.GetAppointmentKey(apt);

					// The lower bound is today's midnight, but the upper bound counts from the
					// current time. Example: with numdays 2 on Monday at 10:00, Monday 08:00 and
					// Wednesday 09:59 are listed, but Wednesday 11:00 is not.
					if (apt.StartDateTime >= ResetToMidnight(DateTime.Now))
					{
						if (apt.StartDateTime <= DateTime.Now.AddDays(numdays))
						{
							// Values follow the table's column order: ReminderName, DueDate,
							// AppointmentKey. The key is stored as its string form.
							DataRow row = tblReminders.Rows.Add(new object [] {apt.Subject, apt.StartDateTime, key.ToString()});
							appointmentLookup_[row] = apt;
						}
					}
				}
			}
			catch(Exception e77)
			{
				ErrorReportForm.ShowDialog(e77.Message,e77);
            }
		}

		/// <summary>
		/// Returns the date parameter with hours,minutes and seconds resetted to midnight
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		private static DateTime ResetToMidnight(DateTime date)
		{
			// The time of day is dropped. No DateTimeKind is passed, so the result's Kind is
			// Unspecified.
			return new DateTime(date.Year, date.Month, date.Day);
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Event handlers attached in the constructor and in InitializeComponent are detached
			// before the controls and data objects are disposed.
			if( disposing )
			{
				if (startPageControl != null)
				{
					startPageControl.Navigate -= new NavEventHandler(startPageControl_Navigate);
					startPageControl.Dispose();
				}
				if(howDoIControl != null)
				{
					howDoIControl.Navigate -= new NavEventHandler(startPageControl_Navigate);
					howDoIControl.Dispose();
				}
				if (remindersGrid != null)
				{
					remindersGrid.Model.QueryColWidth -= new GridRowColSizeEventHandler(Model_QueryColWidth);
					this.remindersGrid.CellDoubleClick -= new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.remindersGrid_DoubleClick);
					this.remindersGrid.CurrentCellActivating -= new Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventHandler(this.remindersGrid_CurrentCellActivating);
				}
				if (appointmentLookup_ != null)
				{
					appointmentLookup_ = null;
				}
				if(dsReminders != null)
				{
					dsReminders.Dispose();
				}
				if(dvReminders != null)
				{
					dvReminders.Dispose();
				}
				if(tblReminders != null)
				{
					tblReminders.Dispose();
				}
				if( components != null )
					components.Dispose();
			
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StartPage));
			Syncfusion.Windows.Forms.Grid.GridStyleInfo gridStyleInfo1 = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();
			this.mainPnl = new System.Windows.Forms.Panel();
			this.startPageControl = new RenleDor.StartPageControl();
			this.howDoIControl = new RenleDor.HowDoIControl();
			this.remindersGrid = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.gridBoundColumn1 = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.dueDateBoundCol = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
			this.tblReminders = new System.Data.DataTable();
			this.dvReminders = new System.Data.DataView();
			this.reminderNameCol = new System.Data.DataColumn();
			this.dueDateCol = new System.Data.DataColumn();
			this.appointmentKeyCol = new System.Data.DataColumn();
			this.dsReminders = new System.Data.DataSet();
			this.mainPnl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.remindersGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dvReminders)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tblReminders)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dsReminders)).BeginInit();
			this.SuspendLayout();
			// 
			// mainPnl
			// 
			this.mainPnl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(106)), ((System.Byte)(178)));
			this.mainPnl.Controls.Add(this.startPageControl);
			this.mainPnl.Controls.Add(this.remindersGrid);
			this.mainPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPnl.Location = new System.Drawing.Point(0, 0);
			this.mainPnl.Name = "mainPnl";
			this.mainPnl.Size = new System.Drawing.Size(816, 614);
			this.mainPnl.TabIndex = 1;
			// 
			// startPageControl
			// 
			this.startPageControl.AutoScroll = true;
			this.startPageControl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(106)), ((System.Byte)(178)));
			this.startPageControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startPageControl.BackgroundImage")));
			this.startPageControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.startPageControl.Location = new System.Drawing.Point(0, 0);
			this.startPageControl.Name = "startPageControl";
			this.startPageControl.Size = new System.Drawing.Size(825, 481);
			this.startPageControl.TabIndex = 22;
			// 
			// howDoIControl
			// 
			this.howDoIControl.AutoScroll = true;
			this.howDoIControl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(106)), ((System.Byte)(178)));
			this.howDoIControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.howDoIControl.Name = "howDoIControl";
			this.howDoIControl.Size = new System.Drawing.Size(825, 481);
			this.howDoIControl.TabIndex = 22;
			// 
			// remindersGrid
			// 
			this.remindersGrid.AllowDragSelectedCols = true;
			this.remindersGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.remindersGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.remindersGrid.DataSource = this.dvReminders;
			this.remindersGrid.EnableAddNew = false;
			this.remindersGrid.EnableEdit = false;
			this.remindersGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.remindersGrid.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
																												 this.gridBoundColumn1,
																												 this.dueDateBoundCol});
			this.remindersGrid.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.One;
			this.remindersGrid.Location = new System.Drawing.Point(0, 484);
			this.remindersGrid.Name = "remindersGrid";
			this.remindersGrid.OptimizeInsertRemoveCells = true;
			this.remindersGrid.Properties.BackgroundColor = System.Drawing.Color.White;
			this.remindersGrid.Properties.RowHeaders = false;
			this.remindersGrid.ResizeColsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
				| Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders)));
			this.remindersGrid.ResizeRowsBehavior = ((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior)(((Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.ResizeSingle | Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.InsideGrid) 
				| Syncfusion.Windows.Forms.Grid.GridResizeCellsBehavior.OutlineHeaders)));
			this.remindersGrid.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GreenSolidWhileShowFocus;
			this.remindersGrid.Size = new System.Drawing.Size(816, 130);
			this.remindersGrid.SmartSizeBox = false;
			this.remindersGrid.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.NoSort;
			this.remindersGrid.TabIndex = 21;
			this.remindersGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
			gridStyleInfo1.Font.Bold = false;
			gridStyleInfo1.Font.Facename = "Microsoft Sans Serif";
			gridStyleInfo1.Font.Italic = false;
			gridStyleInfo1.Font.Size = 8.25F;
			gridStyleInfo1.Font.Strikeout = false;
			gridStyleInfo1.Font.Underline = false;
			this.remindersGrid.TableStyle = gridStyleInfo1;
			this.remindersGrid.Text = "gridDataBoundGrid1";
			this.remindersGrid.UseListChangedEvent = true;
			this.remindersGrid.CellDoubleClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.remindersGrid_DoubleClick);
			this.remindersGrid.CurrentCellActivating += new Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventHandler(this.remindersGrid_CurrentCellActivating);
			// 
			// dvReminders
			// 
			this.dvReminders.Table = this.tblReminders;
			// 
			// tblReminders
			// 
			this.tblReminders.Columns.AddRange(new System.Data.DataColumn[] {
																				this.reminderNameCol,
																				this.dueDateCol,
																				this.appointmentKeyCol});
			this.tblReminders.TableName = "Reminders";
			// 
			// reminderNameCol
			// 
			this.reminderNameCol.ColumnName = "ReminderName";
			// 
			// dueDateCol
			// 
			this.dueDateCol.ColumnName = "DueDate";
			this.dueDateCol.DataType = typeof(System.DateTime);
			// 
			// gridBoundColumn1
			// 
			this.gridBoundColumn1.HeaderText = "Reminder";
			this.gridBoundColumn1.MappingName = "ReminderName";
			this.gridBoundColumn1.StyleInfo.CellValueType = typeof(string);
			// 
			// dueDateBoundCol
			// 
			this.dueDateBoundCol.HeaderText = "Due Date";
			this.dueDateBoundCol.MappingName = "DueDate";
			this.dueDateBoundCol.StyleInfo.CellType = "Static";
			this.dueDateBoundCol.StyleInfo.CellValueType = typeof(System.DateTime);
			this.dueDateBoundCol.StyleInfo.Format = "d";
			// 
			// dsReminders
			// 
			this.dsReminders.DataSetName = "NewDataSet";
			this.dsReminders.Locale = new System.Globalization.CultureInfo("en-US");
			this.dsReminders.Tables.AddRange(new System.Data.DataTable[] {
																			 this.tblReminders});
			// 
			// appointmentKeyCol
			// 
			this.appointmentKeyCol.ColumnName = "AppointmentKey";
			// 
			// StartPage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(816, 614);
			this.Controls.Add(this.mainPnl);
			this.Name = "StartPage";
			this.Text = "Start Page";
			this.mainPnl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.remindersGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dvReminders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tblReminders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dsReminders)).EndInit();
			this.ResumeLayout(false);
		}
	
		/// <summary>
		/// The main entry point for the application.
		/// </summary>

		[STAThread]
		static void Main() 
		{
			// This runs before the form is built, because the constructor already reads
			// CalendarDataStore through UpdateReminders.
			CalendarDataStore.InitializeCalendarGlobalEvents();
			Application.Run(new StartPage());
		}

		public void startPageControl_Navigate(object sender,StartPageEventArgs e)
		{
			try
			{
                // The panel is expected to hold the reminders grid plus one content view, in
                // either order. Whichever child is not the grid is removed without being disposed,
                // so startPageControl and howDoIControl can be added back later.
                if (mainPnl.Controls[0] is GridDataBoundGrid)
                    mainPnl.Controls.RemoveAt(1);
                else
                    mainPnl.Controls.RemoveAt(0);

				if(e.EventType ==NavEventType.LoadControl)
				{
					BitmapControl bmpControl = new BitmapControl();
					bmpControl.LoadBitmap(e.Bitmap);
					mainPnl.Controls.Add(bmpControl);
					// The new view is subscribed to this same handler, so navigation from inside
					// it swaps the panel again.
					bmpControl.Navigate +=new NavEventHandler(startPageControl_Navigate);
				}
				else if(e.EventType ==NavEventType.LoadUrl)
				{
					WebControl webControl = new WebControl();				
					webControl.NavigateTo(e.Url);
					mainPnl.Controls.Add(webControl);
					webControl.Dock = DockStyle.Fill;				
					webControl.Focus();
					webControl.Navigate +=new NavEventHandler(startPageControl_Navigate);
					// URLSelected is raised only for URL loads, after the web view is added and
					// focused.
					if(URLSelected != null)
						URLSelected(this, EventArgs.Empty);
				}
				else if(e.EventType ==NavEventType.LoadStartPage)
				{
					mainPnl.Controls.Add(startPageControl);				
				}
                else if (e.EventType == NavEventType.LoadHowDoIControl)
                {
                    mainPnl.Controls.Add(howDoIControl);
                }
                // Reminders are recomputed after every navigation. With an unmatched event type
                // the panel is left holding only the grid.
                UpdateReminders();
                this.Activate();
			}
			catch(Exception e11)
			{
				ErrorReportForm.ShowDialog(e11.Message,e11);
            }
		}

		private void Model_QueryColWidth(object sender, GridRowColSizeEventArgs e)
		{
			try
			{

				// Index 0 keeps its default width. Bound column i is GridBoundColumns[i-1],
				// matched by header text.
				if(e.Index!=0)
				{
					switch(remindersGrid.GridBoundColumns[e.Index -1].HeaderText)
					{
						case "Reminder":
							// Together the two widths fill the client area. Example: at width 816,
							// Reminder gets 736 and Due Date gets 80. Any other header throws, and
							// the catch reports it.
							e.Size= remindersGrid.ClientRectangle.Width-80;
							break;
						case "Due Date":
							e.Size = 80;
							break;
						default:
							throw new Exception("Column for 1 based index "+e.Index + " not found,. Did you change a column header for tasks?");
					}

					e.Handled = true;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
            }
		}

		private void remindersGrid_DoubleClick(object sender, GridCellClickEventArgs e)
		{						
			// Row 0 is the header row, so only left-button double-clicks on data rows are handled.
			if(e.RowIndex > 0 && e.MouseEventArgs.Button == MouseButtons.Left)
			{
				
				// The row is taken from the binding context's current position on dvReminders, not
				// from e.RowIndex.
				CurrencyManager cm = (CurrencyManager)this.BindingContext[dvReminders];
				if(cm.Position!=-1)
				{
					DataRow row =((DataRowView) cm.Current).Row;
					// The lookup uses the DataRow reference, so it finds only rows added by the
					// latest UpdateReminders.
					Appointment apt = (Appointment)appointmentLookup_[row];
					if(this.ReminderSelected!=null)
					{
						ReminderSelected(this, apt);
					}
					else
					{
						// This handler has no try block, so this exception leaves the handler.
						throw new Exception("Event not hooked up for AppointmentKeySelected");
					}
				}
			}
		}

		private void remindersGrid_CurrentCellActivating(object sender, Syncfusion.Windows.Forms.Grid.GridCurrentCellActivatingEventArgs e)
		{
			try
			{

				// Every cell activation is moved to column 0 of the same row.
				e.ColIndex = 0;
			}
			catch(Exception e22)
			{
				ErrorReportForm.ShowDialog(e22.Message,e22);
            }
		}

		public bool HomePageActive
		{
			// True only while startPageControl is a child of the panel, that is, after a
			// LoadStartPage navigation or at startup.
			get{return this.mainPnl.Controls.Contains(this.startPageControl);}

		}

		public void PopulateGrids()
		{
			// IsRefreshing is set before both loads and is not reset here.
			startPageControl.IsRefreshing = true;
			startPageControl.LoadAssignmentData();
			startPageControl.LoadDocumentData();
		}

	}
}
