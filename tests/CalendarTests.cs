using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlroNor;
using AlroNor.Calendar;
using Infragistics.Win.UltraWinSchedule;
using Day = Infragistics.Win.UltraWinSchedule.Day;
using RenvaBex.Actions;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;
using static Enterprise.Tests.CalvaZoTests;

namespace Enterprise.Tests
{
	// The calendar (PeltaZo) as the suite opens it: View > Calendar in the ElneDor main window,
	// its views and their menus, the task list, the at-a-glance list, and the calendar file.
	public class CalendarTests : IDisposable
	{
		static CalendarTests()
		{
			CalendarDataStore.InitializeCalendarGlobalEvents();
		}

		readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
		readonly ElneDor.MainForm main;

		public CalendarTests()
		{
			// Each test starts as the suite's first start does: no calendar file.
			File.Delete(Path.Combine(Application.StartupPath, "calendar.uws"));
			CalendarDataStore.CalendarInfo = null;
			main = new ElneDor.MainForm();
			// Xvfb has no window manager to maximize the window: it is given a size to show the views in.
			main.WindowState = FormWindowState.Normal;
			main.Size = new Size(1200, 900);
		}

		public void Dispose()
		{
			main.Dispose();
		}

		PeltaZo.CalendarForm Open()
		{
			return Open<PeltaZo.CalendarForm>(main, "View", "Calendar");
		}

		static void Mouse(Control view, Point at, MouseButtons button, int clicks)
		{
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(view, new object[] { new MouseEventArgs(button, clicks, at.X, at.Y, 0) });
		}

		/// <summary>The left button pressed as Mono hands it on: a press (0x201) or a double click's second (0x203).</summary>
		static void Pressed(Control view, int msg, Point at)
		{
			typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(view, new object[] { Message.Create(view.Handle, msg, (IntPtr)1, (IntPtr)(at.X | at.Y << 16)) });
		}

		/// <summary>A point of the view where it draws what hit finds there.</summary>
		static Point At(Control view, Func<int, int, bool> hit)
		{
			for (int y = 0; y < view.Height; y += 3)
				for (int x = 0; x < view.Width; x += 8)
					if (hit(x, y))
						return new Point(x, y);
			throw new Exception("Not drawn in " + view.Name);
		}

		static Point At(Control view, Appointment apt)
		{
			MethodInfo find = view.GetType().GetMethod("GetAppointmentFromPoint");
			return At(view, (x, y) => find.Invoke(view, new object[] { x, y }) == apt);
		}

		/// <summary>The day the view draws at the point.</summary>
		static DateTime DayAt(Control view, Point at)
		{
			return ((Day)view.GetType().GetMethod("GetDayFromPoint").Invoke(view, new object[] { at.X, at.Y })).Date;
		}

		/// <summary>Right-clicks the view and picks an entry of the menu that opens (the menu runs
		/// its own loop, so it is answered from inside it); returns the menu's entries.</summary>
		static string[] RightClick(PeltaZo.CalendarForm f, Control view, Point at, string pick)
		{
			ContextMenu[] menus = new[] { "mnuClassMenu", "mnuAssignmentMenu", "mnuAppointmenMenu", "mnuNewAppointmenMenu" }.Select(n => Field<ContextMenu>(f, n)).ToArray();
			string[] items = null;
			EventHandler popup = null;
			popup = (sender, e) =>
			{
				ContextMenu menu = (ContextMenu)sender;
				foreach (ContextMenu m in menus)
					m.Popup -= popup;
				items = menu.MenuItems.Cast<MenuItem>().Select(i => i.Text).ToArray();
				f.BeginInvoke(new Action(() =>
				{
					object tracker = typeof(Menu).GetProperty("Tracker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu, null);
					tracker.GetType().GetMethod("Deactivate", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(tracker, null);
					menu.MenuItems.Cast<MenuItem>().Single(i => i.Text == pick).PerformClick();
				}));
			};
			foreach (ContextMenu m in menus)
				m.Popup += popup;
			Mouse(view, at, MouseButtons.Right, 1);
			return items;
		}

		/// <summary>Answers the appointment dialog: the subject typed, OK.</summary>
		static Func<Form, bool> Subject(string subject)
		{
			return On<AppointmentDialog>(d =>
			{
				Find<TextBox>(d, "txtSubject").Text = subject;
				Press("OK")(d);
			});
		}

		static RenvaBex.AssignmentEditor Editor(RenvaBex.AssignmentEditorForm form)
		{
			return Field<RenvaBex.AssignmentEditor>(form, "assignmentEditor1");
		}

		[Fact]
		public void TheViewsShowTheDaysAppointmentsWhichTheSideCalendarTodayTheGlanceListAndTheStartPagePick()
		{
			double days = Convert.ToDouble(DataAccess.GetRemaindersConfiguration().Rows[0]["Value"]);
			DateTime day = DateTime.Today.AddDays(Math.Min(3, days - 1));
			Appointment dentist = CalendarDataStore.CalendarInfo.Appointments.Add(new Appointment(day.AddHours(10), day.AddHours(11)) { Subject = "Dentist " + tag });

			// The start page's reminder opens the calendar on the appointment's week, selected.
			RenleDor.StartPage page = Field<RenleDor.StartPage>(main, "startPage");
			page.UpdateReminders();
			GridDataBoundGrid reminders = Find<GridDataBoundGrid>(page, "remindersGrid");
			int row = Enumerable.Range(1, reminders.Model.RowCount).Single(r => reminders[r, 1].Text == "Dentist " + tag);
			main.Show();
			Assert.Empty(Answering(() => StartPageTests.DoubleClick(reminders, row, 1)));
			PeltaZo.CalendarForm f = main.MdiChildren.OfType<PeltaZo.CalendarForm>().Single();
			TabControlAdv tabs = Field<TabControlAdv>(f, "tabs");
			UltraWeekView calWeek = Field<UltraWeekView>(f, "calWeek");
			Assert.Same(Field<TabPageAdv>(f, "tabWeekView"), tabs.SelectedTab);
			Assert.Equal(new[] { dentist }, CalendarDataStore.CalendarInfo.SelectedAppointments.Cast<Appointment>());
			Assert.Equal(day, DayAt(calWeek, At(calWeek, dentist)));
			// Its months in the side panel.
			Assert.Same(f.GetSideBarCalendar(), main.SidePanel.Controls.Cast<Control>().Single());

			// The day and month views.
			UltraDayView calDay = Field<UltraDayView>(f, "calDay");
			UltraMonthViewSingle calMonth = Field<UltraMonthViewSingle>(f, "calMonth");
			f.ViewMonth(day);
			Assert.Same(Field<TabPageAdv>(f, "tabMonthView"), tabs.SelectedTab);
			Assert.Equal(day, DayAt(calMonth, At(calMonth, dentist)));
			f.ViewDay(day);
			Assert.Same(Field<TabPageAdv>(f, "tabDayView"), tabs.SelectedTab);
			Assert.Equal(day, DayAt(calDay, At(calDay, dentist)));

			// Go to today, on the calendar's toolbar.
			ToolStripItem today = main.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c }))
				.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == "Go to today");
			Assert.Empty(Answering(today.PerformClick));
			Assert.Equal(DateTime.Today, DayAt(calDay, new Point(5, 5)));

			// A day picked in the side calendar is shown in the day view.
			UltraMonthViewMulti months = Field<UltraMonthViewMulti>(f, "calMultiMonth");
			Mouse(months, At(months, (x, y) => { Day d = months.GetDayFromPoint(x, y); return d != null && d.Date == day; }), MouseButtons.Left, 1);
			Assert.Same(Field<TabPageAdv>(f, "tabDayView"), tabs.SelectedTab);
			Assert.Equal(day, DayAt(calDay, new Point(5, 5)));

			// At a glance: the day's heading and the appointment, shown; the heading picks the day.
			Assert.Empty(Answering(() => f.ViewDay(DateTime.Today)));
			tabs.SelectedTab = Field<TabPageAdv>(f, "tabPageAdv1");
			Panel glance = Field<Panel>(f, "pnlCalendarAtAGlance");
			LinkLabel heading = glance.Controls.OfType<LinkLabel>().Single(l => l.Text == day.ToLongDateString());
			Assert.True(glance.Controls.OfType<LinkLabel>().Single(l => l.Text == "Dentist " + tag).Visible);
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(heading, new object[] { EventArgs.Empty });
			Assert.Same(Field<TabPageAdv>(f, "tabDayView"), tabs.SelectedTab);
			Assert.Equal(day, DayAt(calDay, new Point(5, 5)));
		}

		[Fact]
		public void TheGlanceHeadingsAreReadableInATiledWindow()
		{
			DateTime day = DateTime.Today.AddDays(1);
			CalendarDataStore.CalendarInfo.Appointments.Add(new Appointment(day.AddHours(10), day.AddHours(11)) { Subject = "Dentist " + tag });
			// The calendar and the class notes, tiled.
			PeltaZo.CalendarForm f = Open();
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "View", "Class Notes").PerformClick()));
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "Window", "Tile").PerformClick()));
			Panel glance = Field<Panel>(f, "pnlCalendarAtAGlance");
			LinkLabel heading = glance.Controls.OfType<LinkLabel>().Single(l => l.Text == day.ToLongDateString());
			// The day's heading on one line, as wide as its text.
			Reachable(heading);
			Assert.InRange(TextRenderer.MeasureText(heading.Text, heading.Font).Width, 1, heading.Width);
			// Clicked, the heading shows its day; the panel rebuilt by the click keeps working.
			Pressed(heading, 0x201, new Point(2, 2));
			Pressed(heading, 0x202, new Point(2, 2));
			Application.DoEvents();
			Assert.Same(Field<TabPageAdv>(f, "tabDayView"), Field<TabControlAdv>(f, "tabs").SelectedTab);
			Assert.Contains(glance.Controls.OfType<LinkLabel>(), l => l.Text == day.ToLongDateString() && !l.IsDisposed);
		}

		[Fact]
		public void AppointmentsAreMadeEditedAndDeletedWhileClassesAreKept()
		{
			PeltaZo.CalendarForm f = Open();
			UltraCalendarInfo calendar = CalendarDataStore.CalendarInfo;
			UltraDayView calDay = Field<UltraDayView>(f, "calDay");
			DateTime day = DateTime.Today.AddDays(2);
			f.ViewDay(day);

			// Calendar > New Appointment, on the day shown.
			Assert.Equal(new[] { "Untitled - Appointment" }, Answering(() => Item(main.MainMenuStrip.Items, "Calendar", "New Appointment").PerformClick(), Subject("Lunch " + tag)));
			Appointment lunch = calendar.Appointments.Cast<Appointment>().Single(a => a.Subject == "Lunch " + tag);
			Assert.Equal(day, lunch.StartDateTime.Date);

			// Picked in the day view, Calendar > Edit Appointment.
			Mouse(calDay, At(calDay, lunch), MouseButtons.Left, 1);
			Assert.True(lunch.Selected);
			Assert.Equal(new[] { "Lunch " + tag + " - Appointment" }, Answering(() => Item(main.MainMenuStrip.Items, "Calendar", "Edit Appointment").PerformClick(), Subject("Brunch " + tag)));
			Assert.Equal("Brunch " + tag, lunch.Subject);
			// A double click opens it; a click after, whose release the dialog took, only picks it.
			Assert.Equal(new[] { "Brunch " + tag + " - Appointment" }, Answering(() => Pressed(calDay, 0x203, At(calDay, lunch)), Press("OK")));
			Assert.Empty(Answering(() => Pressed(calDay, 0x201, At(calDay, lunch))));
			Assert.True(lunch.Selected);

			// A double click on the day's free space: a new all-day appointment.
			Assert.Equal(new[] { "Untitled - Appointment" }, Answering(() => Mouse(calDay, new Point(calDay.Width / 2, calDay.Height - 5), MouseButtons.Left, 2), Subject("Gym " + tag)));
			Appointment gym = calendar.Appointments.Cast<Appointment>().Single(a => a.Subject == "Gym " + tag);
			Assert.True(gym.AllDayEvent);
			Assert.Equal(day, gym.StartDateTime);

			// With a class lecture selected too, Delete Appointment deletes both appointments after
			// one question and refuses the lecture.
			int classId;
			NewAssignment(tag, out classId);
			Appointment lecture = CalendarDataStore.AddAppointment("Lecture " + tag, day.AddHours(9), day.AddHours(10), new[] { new AppointmentKey(AppointmentKeyType.ClassLecture, classId) });
			Mouse(calDay, At(calDay, lunch), MouseButtons.Left, 1);
			gym.Selected = true;
			lecture.Selected = true;
			List<string> shown = Answering(() => Item(main.MainMenuStrip.Items, "Calendar", "Delete Appointment").PerformClick(), Press("Yes"));
			Assert.Equal(2, shown.Count);
			Assert.StartsWith("Delete Appointments: There are 3 appointment(s) currently selected.", shown[0]);
			Assert.StartsWith("Deletion not permitted here: You cannot delete classes or assignments from the Calendar.", shown[1]);
			Assert.Equal(new[] { lecture }, calendar.Appointments.Cast<Appointment>().Where(a => a.Subject.EndsWith(tag)));

			// The Delete key on the lecture: refused.
			Message key = Message.Create(f.Handle, 0x0100, (IntPtr)Keys.Delete, IntPtr.Zero);
			shown = Answering(() => typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { key, Keys.Delete }));
			Assert.StartsWith("Deletion not permitted here", Assert.Single(shown));
			Assert.Contains(lecture, calendar.Appointments.Cast<Appointment>());
		}

		[Fact]
		public void ClassesOpenInTheOrganizationCenterAndAssignmentsInTheEditorFromTheViewsAndTheGlanceList()
		{
			// An assignment of a class in a term of its own, as the organization center shows classes.
			int classId;
			int essayKey = NewAssignment(tag, out classId);
			DataTable cls = DataAccess.GetClassDetails(classId);
			cls.Rows[0]["Term"] = DataAccess.CreateNewTerm(DataAccess.InsertTermName("Term " + tag), 2, DateTime.Today.Year, DateTime.Today.AddDays(-30), DateTime.Today.AddDays(90));
			DataAccess.UpdateClass(cls);
			DataTable tasks = DataAccess.GetAssignmentDS(essayKey).Tables[0];
			DataRow task = tasks.NewRow();
			task["Assign_key"] = essayKey;
			task["TaskName"] = "Outline " + tag;
			task["Due_date"] = DateTime.Today;
			task["Completed"] = false;
			tasks.Rows.Add(task);
			DataAccess.InsUpdAssignmentTasks(tasks);
			CalendarDataStore.AddAssignment(DataAccess.GetAssignmentDetails(essayKey).Rows[0]);
			Appointment essay = CalendarDataStore.FindAppointment(new AppointmentKey(AppointmentKeyType.Assignment, essayKey));
			Appointment outline = CalendarDataStore.CalendarInfo.Appointments.Cast<Appointment>().Single(a => a.Subject == "Outline " + tag);
			DateTime lectureStart = DateTime.Today.AddHours(9);
			Appointment lecture = CalendarDataStore.AddAppointment("Lecture " + tag, lectureStart, lectureStart.AddHours(1), new[] { new AppointmentKey(AppointmentKeyType.ClassLecture, classId) });
			PeltaZo.CalendarForm f = Open();
			UltraWeekView calWeek = Field<UltraWeekView>(f, "calWeek");
			f.ViewWeek(DateTime.Today);
			string[] items = null;

			// The assignment's menu: Edit Assignment, in the assignment editor.
			string name = null;
			Assert.Equal(new[] { "Class Assignment" }, Answering(() => items = RightClick(f, calWeek, At(calWeek, essay), "Edit Assignment"),
				On<RenvaBex.AssignmentEditorForm>(e => { name = Find<TextBox>(e, "txtAssignmentName").Text; e.Close(); })));
			Assert.Equal(new[] { "Edit Assignment" }, items);
			Assert.Equal("Essay " + tag, name);

			// A task double-clicked: its assignment in the editor.
			name = null;
			Mouse(calWeek, At(calWeek, outline), MouseButtons.Left, 1);
			Assert.Equal(new[] { "Class Assignment" }, Answering(() => Mouse(calWeek, At(calWeek, outline), MouseButtons.Left, 2),
				On<RenvaBex.AssignmentEditorForm>(e => { name = Find<TextBox>(e, "txtAssignmentName").Text; e.Close(); })));
			Assert.Equal("Essay " + tag, name);

			// The class's menu: Create New Assignment, due at the lecture.
			Assert.Equal(new[] { "Class Assignment" }, Answering(() => items = RightClick(f, calWeek, At(calWeek, lecture), "Create New Assignment"), On<RenvaBex.AssignmentEditorForm>(e =>
			{
				Find<TextBox>(e, "txtAssignmentName").Text = "Quiz " + tag;
				e.ValidateChildren();
				Field<Button>(Editor(e), "btnSave").PerformClick();
			})));
			Assert.Equal(new[] { "Create New Assignment", "Show Class in Organization Center", "Edit Class in Organization Center" }, items);
			Assert.Equal(lectureStart, DataAccess.GetAllAssignmentsForClass(classId).Select("Assignment = 'Quiz " + tag + "'").Single()["Due_date"]);

			// The organization center's New Assignment, handled by the calendar: due today.
			DateTime due = DateTime.MinValue;
			Assert.Single(Answering(() => new PeltaZo.Calendar_OrgCenterActionHandler().PerformAction(new SimpleRecordAction(OrgCenterRecordActionType.New, OrgCenterRecordType.Assignment, classId)),
				On<RenvaBex.AssignmentEditorForm>(e => { due = Field<DateTimePickerAdv>(Editor(e), "dtAssignmentDue").Value; e.Close(); })));
			Assert.Equal(DateTime.Today, due.Date);

			// At a glance, the assignment opens in the editor.
			TabControlAdv tabs = Field<TabControlAdv>(f, "tabs");
			tabs.SelectedTab = Field<TabPageAdv>(f, "tabPageAdv1");
			LinkLabel link = Field<Panel>(f, "pnlCalendarAtAGlance").Controls.OfType<LinkLabel>().Single(l => l.Text.EndsWith("Essay " + tag));
			name = null;
			Assert.Equal(new[] { "Class Assignment" }, Answering(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { EventArgs.Empty }),
				On<RenvaBex.AssignmentEditorForm>(e => { name = Find<TextBox>(e, "txtAssignmentName").Text; e.Close(); })));
			Assert.Equal("Essay " + tag, name);

			// Show Class in Organization Center: the organization center, on the class.
			tabs.SelectedTab = Field<TabPageAdv>(f, "tabWeekView");
			Assert.Empty(Answering(() => items = RightClick(f, calWeek, At(calWeek, lecture), "Show Class in Organization Center")));
			RenvaBex.OrgCenterForm center = main.MdiChildren.OfType<RenvaBex.OrgCenterForm>().Single();
			Assert.Equal(classId, Convert.ToInt32(Field<RenvaBex.ClassHome>(center, "classHome1").Class["Class_key"]));

			// The task's due date taken away, the assignment changed: the task leaves the calendar.
			tasks = DataAccess.GetAssignmentDS(essayKey).Tables[0];
			tasks.Rows[0]["Due_date"] = DBNull.Value;
			DataAccess.InsUpdAssignmentTasks(tasks);
			AlroNor.GlobalEvents.OrgCenterGlobalEvents.RaiseAssignmentChangedEvent(essayKey);
			Assert.DoesNotContain(CalendarDataStore.CalendarInfo.Appointments.Cast<Appointment>(), a => a.Subject == "Outline " + tag);
		}

		[Fact]
		public void TheTaskListShowsActiveOrAllAssignmentsWithTheirStatusAndOpensOneInTheEditor()
		{
			// Two assignments due long ago, so first in the list: one late, one done.
			int classId;
			NewAssignment(tag, out classId);
			DataTable assignments = DataAccess.GetAssignmentDetails(-1);
			Func<string, bool, int> add = (name, completed) =>
			{
				DataRow a = assignments.NewRow();
				a["Assignment"] = name;
				a["Class_key"] = classId;
				a["Completed"] = completed;
				a["Due_date"] = new DateTime(1990, 1, 1);
				assignments.Rows.Clear();
				assignments.Rows.Add(a);
				return DataAccess.InsAssignment(assignments);
			};
			int[] keys = { add("Late " + tag, false), add("Done " + tag, true) };
			try
			{
				PeltaZo.CalendarForm f = Open();
				Field<TabControlAdv>(f, "tabs").SelectedTab = Field<TabPageAdv>(f, "tabPageAdv1");
				GridDataBoundGrid grid = Field<GridDataBoundGrid>(f, "gridAssignments");
				Func<string[]> listed = () => ((DataTable)grid.DataSource).Select().Select(r => (string)r["Assignment"]).Where(n => n.EndsWith(tag)).ToArray();
				Assert.Contains("Late " + tag, listed());
				Assert.DoesNotContain("Done " + tag, listed());
				Field<RadioButton>(f, "rbAll").Checked = true;
				Assert.Equal(new[] { "Late " + tag, "Done " + tag }, listed().Take(2));

				// The status pictures as solid colours: 4 late, 7 done.
				Color[] colours = { Color.White, Color.White, Color.White, Color.White, Color.Red, Color.Orange, Color.Lime, Color.Gray };
				ImageList images = Field<ImageList>(f, "imageMenus");
				images.ColorDepth = ColorDepth.Depth32Bit;
				images.Images.Clear();
				foreach (Color colour in colours)
				{
					Bitmap b = new Bitmap(16, 16);
					using (Graphics g = Graphics.FromImage(b))
						g.Clear(colour);
					images.Images.Add(b);
				}
				Dictionary<int, Rectangle> cells = new Dictionary<int, Rectangle>();
				grid.CellDrawn += (sender, e) => { if (e.ColIndex == 1 && e.RowIndex > 0) cells[e.RowIndex] = e.Bounds; };
				using (Bitmap shot = new Bitmap(grid.Width, grid.Height))
				{
					Assert.Empty(Answering(() => grid.DrawToBitmap(shot, new Rectangle(0, 0, grid.Width, grid.Height))));
					Assert.Equal(new[] { Color.Red.ToArgb(), Color.Gray.ToArgb() }, new[] { 1, 2 }.Select(r => shot.GetPixel(cells[r].X + 7, cells[r].Y + (cells[r].Height - 16) / 4 + 8).ToArgb()));
				}

				// A double click opens the assignment in the editor.
				string name = null;
				Assert.Equal(new[] { "Class Assignment" }, Answering(() => StartPageTests.DoubleClick(grid, 1, 2),
					On<RenvaBex.AssignmentEditorForm>(e => { name = Find<TextBox>(e, "txtAssignmentName").Text; e.Close(); })));
				Assert.Equal("Late " + tag, name);

				// Closed and opened again: the task list shows the tasks.
				f.Close();
				f = Open();
				grid = Field<GridDataBoundGrid>(f, "gridAssignments");
				Assert.Contains("Late " + tag, listed());
				Assert.Equal(((DataTable)grid.DataSource).Rows.Count, grid.Model.RowCount);
			}
			finally
			{
				foreach (int key in keys)
					DataAccess.DeleteAssignment(key);
			}
		}

		[Fact]
		public void AppointmentsAreKeptInTheCalendarFileForTheNextStart()
		{
			PeltaZo.CalendarForm f = Open();
			DateTime day = DateTime.Today.AddDays(1);
			f.ViewDay(day);
			Assert.Single(Answering(() => Item(main.MainMenuStrip.Items, "Calendar", "New Appointment").PerformClick(), On<AppointmentDialog>(d =>
			{
				Find<TextBox>(d, "txtSubject").Text = "Exam " + tag;
				Find<DateTimePicker>(d, "dtpStart").Value = day.AddHours(14);
				Find<DateTimePicker>(d, "dtpEnd").Value = day.AddHours(16);
				Press("OK")(d);
			})));
			int classId;
			NewAssignment(tag, out classId);
			CalendarDataStore.AddAppointment("Lecture " + tag, day.AddHours(9), day.AddHours(10), new[] { new AppointmentKey(AppointmentKeyType.ClassLecture, classId) });
			// The calendar saves itself five seconds after a change.
			System.Threading.Thread.Sleep(6000);

			// The next start: the calendar read from its file.
			main.Dispose();
			CalendarDataStore.CalendarInfo = null;
			using (ElneDor.MainForm next = new ElneDor.MainForm())
			{
				next.WindowState = FormWindowState.Normal;
				next.Size = new Size(1200, 900);
				f = Open<PeltaZo.CalendarForm>(next, "View", "Calendar");
				f.ViewDay(day);
				Appointment[] kept = CalendarDataStore.CalendarInfo.Appointments.Cast<Appointment>().OrderBy(x => x.StartDateTime).ToArray();
				Assert.Equal(new[] { "Lecture " + tag, "Exam " + tag }, kept.Select(x => x.Subject));
				Assert.Equal(new[] { day.AddHours(9), day.AddHours(14) }, kept.Select(x => x.StartDateTime));
				Assert.Equal(new[] { day.AddHours(10), day.AddHours(16) }, kept.Select(x => x.EndDateTime));
				Assert.Equal(new[] { true, false }, kept.Select(x => x.Locked));
				Assert.Equal(new[] { "ClassLecture:" + classId, "" }, kept.Select(x => x.Action.Command));
				Assert.All(kept, x => Assert.False(x.AllDayEvent));
				UltraDayView calDay = Field<UltraDayView>(f, "calDay");
				Assert.Equal(day, DayAt(calDay, At(calDay, kept[1])));
			}

			// A file that cannot be read, twice in a minute: the warning, the file copied aside
			// beside it, an empty calendar.
			string file = Path.Combine(Application.StartupPath, "calendar.uws");
			File.WriteAllText(file, "not a calendar");
			try
			{
				List<string> shown = Answering(() => Assert.All(new[] { CalendarDataStore.LoadCalendar(), CalendarDataStore.LoadCalendar() }, c => Assert.Empty(c.Appointments)));
				Assert.Equal(2, shown.Count(m => m.StartsWith("Calendar unavailable")));
				Assert.Equal("not a calendar", File.ReadAllText(Directory.GetFiles(Application.StartupPath, "calendar_*.uws").Single()));
			}
			finally
			{
				Array.ForEach(Directory.GetFiles(Application.StartupPath, "calendar*.uws"), File.Delete);
			}
		}
	}
}
