/*
 * Drives the start page form end to end. Each test seeds rows through DataAccess or the calendar
 * store, opens the form with Open and finds its controls by name. It then acts on them by calling
 * protected handlers through reflection and checks what the page drew or what it raised through
 * DocumentSelected, AssignmentSelected or ReminderSelected. RowOf finds the seeded row by its cell
 * text, DoubleClick turns a row and column into pixel coordinates for synthetic mouse events, and
 * Shown recurses to the TextBox inside a web control. Tests share the database and Config.xml, so
 * they use unique names and restore the file in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AlroNor;
using AlroNor.Calendar;
using Infragistics.Win.UltraWinSchedule;
using RenleDor;
using Syncfusion.Windows.Forms.Grid;
using Xunit;

using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The start page (RenleDor) as its program and the main window use it: the form built as
	// StartPage.Main builds it, its lists read through DataAccess and the calendar store.
	public class StartPageTests
	{
		// As StartPage.Main does before the form: the reminders read the calendar store.
		static StartPageTests()
		{
			// A static constructor runs once, before any member of this class is first used, so
			// every test's form finds the calendar events already initialized.
			CalendarDataStore.InitializeCalendarGlobalEvents();
		}

		static StartPage Open()
		{
			StartPage page = null;
			// The form is built and shown inside the lambda given to Answering, and the assertion
			// requires the collection Answering returns to be empty. The caller owns the returned
			// form and disposes it with using.
			Assert.Empty(Answering(() => { page = new StartPage(); page.Show(); }));
			return page;
		}

		static void ClickLink(Control parent, string name)
		{
			LinkLabel link = Find<LinkLabel>(parent, name);
			// OnLinkClicked is protected, so reflection invokes it to raise LinkClicked for the
			// label's first link, as a user click would.
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
		}

		/// <summary>The first row whose cell in col reads text.</summary>
		static int RowOf(GridControlBase grid, int col, string text)
		{
			// Scans rows 1 through RowCount inclusive, skipping row 0, and returns the first
			// match, so with duplicate texts the topmost row wins.
			for (int row = 1; row <= grid.Model.RowCount; row++)
				if (grid[row, col].Text == text)
					return row;
			throw new Exception(text + " is not listed");
		}

		/// <summary>The cell scrolled into view and double-clicked with the left button.</summary>
		internal static void DoubleClick(GridControlBase grid, int row, int col)
		{
			// Making the cell current first scrolls it into view, so the pixel search below can
			// find it on screen.
			grid.CurrentCell.MoveTo(row, col);
			Point at = Point.Empty;
			// Scans the grid's area top to bottom, stepping x by 4 pixels, for the first point
			// PointToRowCol maps to the target cell; if none maps, at stays at (0,0).
			for (int y = 0; y < grid.Height && at.IsEmpty; y++)
				for (int x = 0; x < grid.Width && at.IsEmpty; x += 4)
				{
					int r, c;
					if (grid.PointToRowCol(new Point(x, y), out r, out c) && r == row && c == col)
						at = new Point(x, y);
				}
			// Sends a down/up pair with click count 1 and then a pair with count 2, the order of
			// events a double-click produces, through Control's protected mouse handlers.
			foreach (int clicks in new[] { 1, 2 })
				foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
					typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, at.X, at.Y, 0) });
		}

		/// <summary>The text the web control's browser shows.</summary>
		static string Shown(Control web)
		{
			TextBox box = web as TextBox;
			// A TextBox gives its own text; any other control gives the first non-null result
			// among its children, and null when no TextBox is found beneath it.
			return box != null ? box.Text : web.Controls.Cast<Control>().Select(Shown).FirstOrDefault(t => t != null);
		}

		[Fact]
		public void RecentDocumentsAreListedAndADoubleClickOpensOne()
		{
			// A random eight-character part keeps the name unique, so RowOf finds this run's entry
			// even when older recent documents are listed.
			string name = "essay" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".doc";
			DataAccess.InsUpdRecentDocument(@"C:\work\" + name, MRUDocumentType.WordProcessor);
			DocumentSelectedEventArgs chosen = null;
			using (StartPage page = Open())
			{
				page.DocumentSelected += (sender, e) => chosen = e;
				GridDataBoundGrid documents = Find<GridDataBoundGrid>(page, "gridDocuments");
				// The white names read on the page's blue: the transparent grid shows it.
				int row = RowOf(documents, 2, name);
				documents.CurrentCell.MoveTo(row, 2);
				Rectangle cell = Rectangle.Empty;
				// Records the cell's bounds while it is painted; the DrawToBitmap call below
				// triggers that paint, so cell is filled before it is read.
				documents.CellDrawn += (sender, e) => { if (e.RowIndex == row && e.ColIndex == 2) cell = e.Bounds; };
				using (Bitmap shot = new Bitmap(documents.Width, documents.Height))
				{
					documents.DrawToBitmap(shot, new Rectangle(0, 0, documents.Width, documents.Height));
					// The pixel 6 to the left of the cell's right edge and 3 below its top lies
					// past the text, so it must show the parent's BackColor through the
					// transparent grid.
					Assert.Equal(documents.Parent.BackColor.ToArgb(), shot.GetPixel(cell.Right - 6, cell.Y + 3).ToArgb());
				}
				Assert.Empty(Answering(() => DoubleClick(documents, row, 2)));
			}
			// chosen is set by the DocumentSelected handler during the double-click and is checked
			// after the page has been disposed.
			Assert.Equal(@"C:\work\" + name, chosen.Path);
			Assert.Equal(MRUDocumentType.WordProcessor, chosen.DocType);
		}

		[Fact]
		public void RecentAssignmentsAreColouredByTheReminderSettingsAndADoubleClickSelectsOne()
		{
			DataTable settings = DataAccess.GetRemaindersConfiguration();
			// Rows 1 and 2 of the reminder configuration hold the red and yellow day thresholds in
			// their Value column.
			int red = Convert.ToInt32(settings.Rows[1]["Value"]), yellow = Convert.ToInt32(settings.Rows[2]["Value"]);
			string prefix = "Due" + Guid.NewGuid().ToString("N").Substring(0, 8) + " ";
			Dictionary<string, int> keys = new Dictionary<string, int>();
			// Three assignments are due red, yellow and yellow + 1 days from today. For example,
			// with red 1 and yellow 3 they are due in 1, 3 and 4 days, and the expected colours
			// are red, yellow and green.
			foreach (int days in new[] { red, yellow, yellow + 1 })
			{
				DataTable assignment = DataAccess.GetAssignmentDetails(-1);
				DataRow row = assignment.NewRow();
				row["Assign_key"] = -1;
				row["Assignment"] = prefix + days;
				row["Due_date"] = DateTime.Today.AddDays(days);
				row["Completed"] = false;
				assignment.Rows.Add(row);
				// InsAssignment returns the key the database gave, which replaces the -1
				// placeholder; keys keeps it for the final check and the cleanup.
				keys[prefix + days] = DataAccess.InsAssignment(assignment);
			}
			DataRow selected = null;
			try
			{
				using (StartPage page = Open())
				{
					page.AssignmentSelected += (sender, row) => selected = row;
					GridDataBoundGrid assignments = Find<GridDataBoundGrid>(page, "gridAssignments");
					Dictionary<int, Color> colours = new Dictionary<int, Color>();
					// Captures the back colour of column 3 for each row as its style is prepared;
					// the Refresh call in the loop forces that preparation.
					assignments.PrepareViewStyleInfo += (sender, e) => { if (e.ColIndex == 3) colours[e.RowIndex] = e.Style.BackColor; };
					Color[] expected = { Color.Red, Color.Yellow, Color.Green };
					int[] due = { red, yellow, yellow + 1 };
					for (int i = 0; i < 3; i++)
					{
						int row = RowOf(assignments, 2, prefix + due[i]);
						assignments.CurrentCell.MoveTo(row, 2);
						assignments.Refresh();
						Assert.Equal(expected[i], colours[row]);
					}
					Assert.Empty(Answering(() => DoubleClick(assignments, RowOf(assignments, 2, prefix + yellow), 2)));
				}
				Assert.Equal(keys[prefix + yellow], Convert.ToInt32(selected["Assign_key"]));
				Assert.Equal(DateTime.Today.AddDays(yellow), selected["Due_date"]);
			}
			finally
			{
				// Runs even when an assertion fails, so the seeded assignments never remain in the
				// shared database.
				foreach (int key in keys.Values)
					DataAccess.DeleteAssignment(key);
			}
		}

		[Fact]
		public void RemindersListTheComingDaysAppointmentsAndADoubleClickSelectsOne()
		{
			// Row 0's Value is the number of days ahead that reminders cover.
			double days = Convert.ToDouble(DataAccess.GetRemaindersConfiguration().Rows[0]["Value"]);
			// A new UltraCalendarInfo leaves the store holding only the four appointments added
			// here.
			CalendarDataStore.CalendarInfo = new UltraCalendarInfo();
			AppointmentKey[] keys = { new AppointmentKey(AppointmentKeyType.Assignment, 1) };
			// Yesterday lies before today and Later lies after days + 1, so both fall outside the
			// window. Lecture, a minute after today's start, and Essay, days - 1 days ahead (today
			// + 2 when days is 3), fall inside it, which gives two rows.
			CalendarDataStore.AddAppointment("Yesterday", DateTime.Today.AddDays(-1), DateTime.Today.AddDays(-1).AddHours(1), keys);
			Appointment lecture = CalendarDataStore.AddAppointment("Lecture", DateTime.Today.AddMinutes(1), DateTime.Today.AddHours(1), keys);
			Appointment essay = CalendarDataStore.AddAppointment("Essay", DateTime.Today.AddDays(days - 1), DateTime.Today.AddDays(days - 1).AddHours(1), keys);
			CalendarDataStore.AddAppointment("Later", DateTime.Now.AddDays(days + 1), DateTime.Now.AddDays(days + 1).AddHours(1), keys);
			Appointment chosen = null;
			using (StartPage page = Open())
			{
				page.ReminderSelected += (sender, apt) => chosen = apt;
				GridDataBoundGrid reminders = Find<GridDataBoundGrid>(page, "remindersGrid");
				Assert.Equal(2, reminders.Model.RowCount);
				Assert.Equal(lecture.StartDateTime, reminders[RowOf(reminders, 1, "Lecture"), 2].CellValue);
				Assert.Equal(essay.StartDateTime, reminders[RowOf(reminders, 1, "Essay"), 2].CellValue);
				Assert.Empty(Answering(() => DoubleClick(reminders, RowOf(reminders, 1, "Essay"), 1)));
			}
			// Assert.Same requires that ReminderSelected passes the very Appointment instance the
			// store returned, not a copy.
			Assert.Same(essay, chosen);
		}

		[Fact]
		public void HowDoIOpensTheTutorialPageOfEachTopicAndLeadsBackToTheStartPage()
		{
			using (StartPage page = Open())
			{
				Assert.Empty(Answering(() => ClickLink(Find<StartPageControl>(page, "startPageControl"), "lnkHowDoI")));
				// Following lnkHowDoI replaces the home content, so HomePageActive turns false.
				Assert.False(page.HomePageActive);
				HowDoIControl howDoI = Find<HowDoIControl>(page, "howDoIControl");
				// Ordering by Top makes topics[0] the topmost button, whatever order the panel
				// holds them in.
				Button[] topics = Find<Panel>(howDoI, "buttonsPnl").Controls.OfType<Button>().OrderBy(b => b.Top).ToArray();
				Assert.Equal(10, topics.Length);
				Assert.Equal("Setup a Term/Semester/Quarter", topics[0].Text);
				foreach (Button topic in topics)
				{
					Assert.Empty(Answering(() => topic.PerformClick()));
					// Each topic's page must start with the button's text followed by a CRLF line
					// break.
					Assert.StartsWith(topic.Text + "\r\n", Shown(Find<WebControl>(howDoI, "webControl")));
				}
				// The page fills the web control, not one line of it.
				Control view = Find<WebControl>(howDoI, "webControl");
				while (!(view is TextBox))
					view = view.Controls[0];
				Assert.Equal(Find<WebControl>(howDoI, "webControl").Height, view.Height);
				Assert.Empty(Answering(() => ClickLink(howDoI, "lnkGettingStarted")));
				Assert.True(page.HomePageActive);

				// The pen scanner link shows its picture page, which leads back too.
				Assert.Empty(Answering(() => ClickLink(Find<StartPageControl>(page, "startPageControl"), "lnkPenScanner")));
				// Single requires the pen scanner link to have put exactly one BitmapControl into
				// mainPnl.
				BitmapControl pen = Find<Panel>(page, "mainPnl").Controls.OfType<BitmapControl>().Single();
				Assert.NotNull(pen.BackgroundImage);
				Assert.Empty(Answering(() => ClickLink(pen, "lnkGettingStarted")));
				Assert.True(page.HomePageActive);
			}
		}

		[Fact]
		public void TheStartPageOpensAsItsProgramStartsWithTheUsersGreetingAndToday()
		{
			string config = Path.Combine(Application.StartupPath, "Config.xml");
			// The file's original text is kept so that the finally block puts it back even if the
			// test fails.
			string saved = File.ReadAllText(config);
			try
			{
				XmlDocument settings = new XmlDocument();
				settings.LoadXml(saved);
				((XmlElement)settings.SelectSingleNode("//add[@key='UserName']")).SetAttribute("value", "Ada Lovelace");
				settings.Save(config);
				using (StartPage page = Open())
				{
					Assert.Equal("Start Page", page.Text);
					Assert.True(page.HomePageActive);
					Assert.Equal("Welcome, Ada Lovelace", Find<Label>(page, "lblUserGreeting").Text);
					// ToLongDateString follows the current culture, so the label must be formatted
					// the same way.
					Assert.Equal(DateTime.Now.ToLongDateString(), Find<Label>(page, "lblToday").Text);
				}
			}
			finally
			{
				File.WriteAllText(config, saved);
			}
		}
	}
}
