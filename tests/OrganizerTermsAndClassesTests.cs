/*
 * Drives the Organization Center through the main window's menus and through protected control
 * handlers invoked by reflection, then checks results through DataAccess queries and the
 * calendar's appointment store. Editors are filled by setting values and then raising Validating,
 * as a focus change would, before Save is pressed. Each test names its term and classes with a
 * fresh GUID-based tag, so rows from other tests do not match. The tests remove their own terms
 * and classes through DataAccess at the end. Dispose closes term windows a test left open, so that
 * SaveTerm's single-window lookup holds in the next test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlroNor;
using RenvaBex;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The Organization Center (RenvaBex) as the suite opens it: View > Organization Center in the
	// ElneDor main window, terms and classes, data through the SQL Server stand-in.
	public class OrganizerTermsAndClassesTests : SuiteTests
	{
		/// <summary>
		/// Disposes any QuarterSemesterSetupForm still open, for example after an assertion failed
		/// before Save. ToArray takes a copy first, because disposing a form takes it out of
		/// Application.OpenForms while that collection is being enumerated.
		/// </summary>
		public override void Dispose()
		{
			foreach (Form f in Application.OpenForms.OfType<QuarterSemesterSetupForm>().ToArray())
				f.Dispose();
			base.Dispose();
		}

		OrgCenterForm Open()
		{
			return Open<OrgCenterForm>(main, "View", "Organization Center");
		}

		static void Validate(Control c)
		{
			// Raises the protected OnValidating, as when focus leaves the control, so the
			// control's Validating handlers commit what was set. The CancelEventArgs is never read
			// afterwards, so a handler that cancels does not stop the caller.
			typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new System.ComponentModel.CancelEventArgs() });
		}

		/// <summary>Fills a term editor and presses its Save button.</summary>
		static void FillTerm(QuarterSemesterSetup setup, Button save, string name, DateTime start, DateTime end)
		{
			ComboBox txtName = Field<ComboBox>(setup, "txtNameOfTerm");
			var dtStart = Field<Syncfusion.Windows.Forms.Tools.DateTimePickerAdv>(setup, "dtClassesStart");
			var dtEnd = Field<Syncfusion.Windows.Forms.Tools.DateTimePickerAdv>(setup, "dtClassesEnd");
			// Typing a name not in the list leaves no list item selected.
			if (name != null)
			{
				txtName.SelectedIndex = -1;
				txtName.Text = name;
				Validate(txtName);
			}
			// Each picker is validated right after its own value is set, start before end, and the
			// whole setup last, in the order focus would leave them.
			dtStart.Value = start;
			Validate(dtStart);
			dtEnd.Value = end;
			Validate(dtEnd);
			Validate(setup);
			// No answer is supplied, so Assert.Empty requires that Save shows no message box at
			// all.
			Assert.Empty(Answering(() => save.PerformClick()));
		}

		/// <summary>Fills the open term window and presses Save.</summary>
		static void SaveTerm(string name, DateTime start, DateTime end)
		{
			// Single requires exactly one term window, the one the menu command just opened. A
			// window left over from a failed test would break this, and Dispose closes such
			// windows.
			QuarterSemesterSetupForm form = Application.OpenForms.OfType<QuarterSemesterSetupForm>().Single();
			FillTerm(Field<QuarterSemesterSetup>(form, "setup"), Field<Button>(form, "btnSave"), name, start, end);
		}

		static void Opening(ToolStripMenuItem menu)
		{
			// Raises the dropdown's protected OnOpening before its items are read, so the Terms
			// menu lists the current terms as it would for a user opening it.
			typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu.DropDown, new object[] { new System.ComponentModel.CancelEventArgs() });
		}

		static DataRow Term(string name)
		{
			// Returns null when no term has this name, which the deletion checks rely on. It
			// throws if two terms share the name, and the tag keeps each name unique.
			return DataAccess.GetAllTerms().Select().SingleOrDefault(r => r["TermName"].ToString() == name);
		}

		[Fact]
		public void TermsAreAddedEditedViewedAndRefusedDeletionWhileTheyHaveClasses()
		{
			OrgCenterForm center = Open();
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			string name = "Fall " + tag;
			DateTime start = new DateTime(2031, 9, 1);
			// With no term the center shows its setup card (the tree's "Add Term" item), which makes
			// the first term. Other tests' terms may exist: the tree is shown as with none.
			if (center.SelectedTab != OrgCenterTabs.InitialSetup)
				center.Tree.SelectTerm(-1);
			// After SelectTerm(-1) the setup card must show, whether or not other terms exist.
			Assert.Equal(OrgCenterTabs.InitialSetup, center.SelectedTab);
			EmptyOrgCenter card = Field<EmptyOrgCenter>(center, "emptyOrgCenter1");
			// The setup card's term runs January to May 2031; its row is kept so the test can
			// delete it at the end.
			FillTerm(Field<QuarterSemesterSetup>(card, "setup"), Field<Button>(card, "btnSave"), "First " + tag, new DateTime(2031, 1, 6), new DateTime(2031, 5, 16));
			DataRow first = Term("First " + tag);
			Assert.NotNull(first);
			Assert.Equal(Convert.ToInt32(first["Term_Key"]), center.Tree.SelectedTermKey);
			Assert.NotEqual(OrgCenterTabs.InitialSetup, center.SelectedTab);
			// New Term opens the term window that SaveTerm finds and fills.
			Item(main.MainMenuStrip.Items, "Organization Center", "New Term").PerformClick();
			SaveTerm(name, start, new DateTime(2031, 12, 19));
			DataRow term = Term(name);
			Assert.NotNull(term);
			int key = Convert.ToInt32(term["Term_Key"]);
			Assert.Equal(start, Convert.ToDateTime(term["StartsOn"]));
			Assert.Equal(key, center.Tree.SelectedTermKey);

			// Edit Term: the term selected, its end moved.
			Item(main.MainMenuStrip.Items, "Organization Center", "Edit Term").PerformClick();
			// A null name leaves the name box as the edit window filled it, so only the dates
			// change. The unchanged Term_Key then shows the row was edited, not added.
			SaveTerm(null, start, new DateTime(2032, 1, 16));
			term = Term(name);
			Assert.Equal(key, Convert.ToInt32(term["Term_Key"]));
			// Compared by date only, so a time part stored with EndsOn does not matter.
			Assert.Equal(new DateTime(2032, 1, 16), Convert.ToDateTime(term["EndsOn"]).Date);

			// Viewed from the Terms menu: another term, then this one again.
			ToolStripMenuItem terms = Item(main.MainMenuStrip.Items, "Semesters / Term");
			Opening(terms);
			// Skips the dropdown's first three entries, then takes the first item not starting
			// with this term's name, i.e. some other term.
			ToolStripMenuItem item = terms.DropDownItems.OfType<ToolStripMenuItem>().Skip(3).First(i => !i.Text.StartsWith(name + " "));
			item.PerformClick();
			Assert.NotEqual(key, center.Tree.SelectedTermKey);
			Opening(terms);
			item = terms.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text.StartsWith(name + " "));
			// The item text is the name, " Quarter " and the start year: "Fall " plus the tag,
			// starting 2031-09-01, gives "Fall <tag> Quarter 2031".
			Assert.Equal(name + " Quarter 2031", item.Text);
			item.PerformClick();
			Assert.Equal(key, center.Tree.SelectedTermKey);

			// Delete Term: this term, which has no classes, after the question.
			List<string> shown = Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "Delete Term").PerformClick(), Press("Yes"));
			Assert.Equal(new[] { "ElneDor: Do You want to delete this term ?" }, shown);
			Assert.Null(Term(name));
			// The setup-card term has no classes and is removed directly, so it does not stay
			// behind for other tests.
			DataAccess.DeleteTerm(Convert.ToInt32(first["Term_Key"]));
		}

		[Fact]
		public void NewClassPerDayEditorsFitTheirPanel()
		{
			OrgCenterForm center = Open();
			string termName = "Summer " + Unique();
			EmptyOrgCenter card = Field<EmptyOrgCenter>(center, "emptyOrgCenter1");
			// With no term the setup card makes the term; otherwise it comes from New Term, as in
			// the other tests.
			if (center.SelectedTab == OrgCenterTabs.InitialSetup)
				FillTerm(Field<QuarterSemesterSetup>(card, "setup"), Field<Button>(card, "btnSave"), termName, new DateTime(2033, 1, 3), new DateTime(2033, 5, 13));
			else
			{
				Item(main.MainMenuStrip.Items, "Organization Center", "New Term").PerformClick();
				SaveTerm(termName, new DateTime(2033, 1, 3), new DateTime(2033, 5, 13));
			}
			// The first New Class: Tuesday and Friday left ticked, then the per-day schedule chosen.
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "New Class").PerformClick()));
			ClassEditor editor = Field<ClassEditor>(Field<ClassHome>(center, "classHome1"), "classEditor1");
			// Indices 1, 3 and 4 are unticked from the default Monday to Friday, which leaves 2
			// (Tuesday) and 5 (Friday).
			foreach (int day in new[] { 1, 3, 4 })
				Field<CheckBox[]>(editor, "dayOfWeekCheckboxes_")[day].Checked = false;
			Field<RadioButton>(editor, "cbComplexDailyScheduling").Checked = true;
			Panel panel = Field<Panel>(editor, "pnlComplexSchedulingSetup");
			// One ClassDaySchedule per ticked day: two.
			Assert.Equal(2, panel.Controls.Count);
			// Each day's "to" time box lies inside the panel.
			foreach (ClassDaySchedule day in panel.Controls)
			{
				Control end = Field<Control>(day.TimeRangeSelector, "dtpEndTime");
				// Screen coordinates: the right edge of the end-time box must lie within the
				// panel's visible right edge.
				Assert.InRange(end.RectangleToScreen(end.ClientRectangle).Right, 0, panel.RectangleToScreen(panel.ClientRectangle).Right);
			}
			DataAccess.DeleteTerm(Convert.ToInt32(Term(termName)["Term_Key"]));
		}

		/// <summary>The calendar's appointments for the class (lecture and lab keys).</summary>
		static Infragistics.Win.UltraWinSchedule.Appointment[] Meetings(int classKey)
		{
			// Appointments whose key cannot be parsed are not class meetings; the catch skips them
			// instead of failing the query.
			return AlroNor.Calendar.CalendarDataStore.CalendarInfo.Appointments.Cast<Infragistics.Win.UltraWinSchedule.Appointment>().Where(a =>
			{
				AlroNor.Calendar.AppointmentKey k;
				try { k = AlroNor.Calendar.AppointmentKeyParser.GetAppointmentKey(a); }
				catch (Exception) { return false; }
				return k.KeyValue == classKey && (k.KeyType == AlroNor.Calendar.AppointmentKeyType.ClassLecture || k.KeyType == AlroNor.Calendar.AppointmentKeyType.ClassLab);
			}).ToArray();
		}

		static void Type(Control box, string text)
		{
			// The text is committed the way leaving the box would commit it.
			box.Text = text;
			Validate(box);
		}

		/// <summary>A day's weeks picked, then its times typed, focus leaving the times and the day.</summary>
		static void Times(ClassDaySchedule day, string weeks, string start, string end)
		{
			// The weeks are set first, then both times; then the selector and the day are
			// validated, inner before outer, as focus leaves them.
			day.WeeksScheduled = weeks;
			Type(Field<Syncfusion.Windows.Forms.Tools.DateTimePickerAdv>(day.TimeRangeSelector, "dtpStartTime"), start);
			Type(Field<Syncfusion.Windows.Forms.Tools.DateTimePickerAdv>(day.TimeRangeSelector, "dtpEndTime"), end);
			Validate(day.TimeRangeSelector);
			Validate(day);
		}

		static void RenameTable(string from, string to)
		{
			// sp_rename renames a SQL Server table. It is used to make class_schedule disappear so
			// a save fails. The names go into the command text as given.
			new System.Data.SqlClient.SqlCommand("EXEC sp_rename '" + from + "', '" + to + "'", DataAccess.ConnectionTMDB).ExecuteNonQuery();
		}

		static string[] Schedule(int classKey)
		{
			// Each row becomes day number, 24-hour start, minutes and weeks; Tuesday 2 to 4 PM
			// every week gives "2 14:00 120 All". The strings are sorted, so comparisons ignore
			// row order.
			return DataAccess.GetClassSchedulesForClass(classKey).Select().Select(r => r["DayOfWeek"] + Convert.ToDateTime(r["Lecture_start"]).ToString(" HH:mm ") + r["Lecture_minutes"] + " " + r["WeeksScheduled"]).OrderBy(d => d).ToArray();
		}

		[Fact]
		public void ClassesAreAddedWithTheirScheduleShownOnTheCalendarAndDeletedAfterConfirmation()
		{
			OrgCenterForm center = Open();
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			string termName = "Spring " + tag;
			if (center.SelectedTab == OrgCenterTabs.InitialSetup)
			{
				EmptyOrgCenter card = Field<EmptyOrgCenter>(center, "emptyOrgCenter1");
				FillTerm(Field<QuarterSemesterSetup>(card, "setup"), Field<Button>(card, "btnSave"), termName, new DateTime(2032, 1, 5), new DateTime(2032, 5, 14));
			}
			else
			{
				Item(main.MainMenuStrip.Items, "Organization Center", "New Term").PerformClick();
				SaveTerm(termName, new DateTime(2032, 1, 5), new DateTime(2032, 5, 14));
			}
			int termKey = Convert.ToInt32(Term(termName)["Term_Key"]);
			// The new term is selected, so New Class adds to it.
			Assert.Equal(termKey, center.Tree.SelectedTermKey);

			// New Class: the simple schedule (Monday to Friday, 09:00, an hour, every week).
			string className = "Biology " + tag;
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "New Class").PerformClick()));
			ClassHome home = Field<ClassHome>(center, "classHome1");
			ClassEditor editor = Field<ClassEditor>(home, "classEditor1");
			Assert.Equal(ClassHomeTabs.ClassSetup, home.SelectedTab);
			Type(Field<TextBox>(editor, "txtClassDescription"), className);
			Type(Field<TextBox>(editor, "txtCourseCode"), "B" + tag.Substring(0, 3));
			Type(Field<TextBox>(editor, "txtClassHomepage"), "http://biology.example");
			// Pressing it saves the class. The term's one class row is then read back, and Single
			// requires exactly one.
			Assert.Empty(Answering(() => Field<Button>(editor, "btnCancelSave").PerformClick()));
			DataRow cls = DataAccess.GetClassesDtlsForTerm(termKey).Select().Single();
			Assert.Equal(className, cls["Class_description"]);
			int classKey = Convert.ToInt32(cls["Class_key"]);
			DataRow[] schedule = DataAccess.GetClassSchedulesForClass(classKey).Select();
			// The simple schedule stores one row per weekday, Monday (1) to Friday (5).
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, schedule.Select(r => Convert.ToInt32(r["DayOfWeek"])).OrderBy(d => d));
			Assert.All(schedule, r => Assert.Equal("All", r["WeeksScheduled"]));
			Assert.NotEmpty(Meetings(classKey));

			// The class summary page: the class, its weekly schedule and website in the top box, above
			// the assignments.
			Assert.Equal(ClassHomeTabs.Summary, home.SelectedTab);
			Assert.Equal(classKey, Convert.ToInt32(home.Class["Class_key"]));
			Label[] weekdays = Field<Panel>(home, "pnlClassSchedules").Controls.OfType<Label>().ToArray();
			Assert.Equal(5, weekdays.Length);
			Array.ForEach(weekdays, Reachable);
			Reachable(Field<LinkLabel>(home, "lnkWebsite"));
			// The top box must end above panel11, so the two do not overlap.
			Assert.True(Field<Panel>(home, "panel7").Bottom <= Field<Panel>(home, "panel11").Top);

			// Edit Class: renamed, scheduled per day: Tuesday 2 to 4 PM, Friday 8:15 to 9:45 AM in odd weeks.
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "Edit Class").PerformClick()));
			Assert.Equal(ClassHomeTabs.ClassSetup, home.SelectedTab);
			Type(Field<TextBox>(editor, "txtClassDescription"), className + " II");
			Field<RadioButton>(editor, "cbComplexDailyScheduling").Checked = true;
			// Custom dates the same as the term's are kept as the term's dates.
			Field<RadioButton>(editor, "rbCustomTimePeriod").Checked = true;
			var classStart = Field<Syncfusion.Windows.Forms.Tools.DateTimePickerAdv>(editor, "dtpClassStartDate");
			var classEnd = Field<Syncfusion.Windows.Forms.Tools.DateTimePickerAdv>(editor, "dtpClassEndDate");
			classStart.Value = new DateTime(2032, 1, 5);
			Validate(classStart);
			classEnd.Value = new DateTime(2032, 5, 14);
			Validate(classEnd);
			foreach (int day in new[] { 1, 3, 4 })
				Field<CheckBox[]>(editor, "dayOfWeekCheckboxes_")[day].Checked = false;
			ClassDaySchedule[] days = Field<ClassDaySchedule[]>(editor, "dailyScheduleEditors_");
			// The day editors are indexed by day number: 2 is Tuesday, 5 is Friday.
			Times(days[2], "All", "02:00 PM", "04:00 PM");
			Times(days[5], "Odd", "08:15 AM", "09:45 AM");
			Assert.Empty(Answering(() => Field<Button>(editor, "btnCancelSave").PerformClick()));
			DataRow details = DataAccess.GetClassDetails(classKey).Rows[0];
			Assert.Equal(className + " II", details["Class_description"]);
			// The custom dates equal the term's dates, so the class is stored as not overriding
			// them.
			Assert.False(Convert.ToBoolean(details["OverrideTermDates"]));
			// 2 to 4 PM is 120 minutes; 8:15 to 9:45 AM is 90.
			Assert.Equal(new[] { "2 14:00 120 All", "5 08:15 90 Odd" }, Schedule(classKey));
			// The calendar: Tuesdays 2 to 4 PM, Fridays 8:15 to 9:45 AM every other week.
			Assert.Equal(new[] { "Friday 08:15-09:45", "Tuesday 14:00-16:00" }, Meetings(classKey).Select(a => a.StartDateTime.ToString("dddd HH:mm-") + a.EndDateTime.ToString("HH:mm")).Distinct().OrderBy(d => d));
			DateTime[] fridays = Meetings(classKey).Select(a => a.StartDateTime).Where(d => d.DayOfWeek == DayOfWeek.Friday).OrderBy(d => d).ToArray();
			// Zip pairs each Friday with the one before it. Every gap being 14 days shows the
			// Friday meets in alternate weeks only.
			Assert.All(fridays.Skip(1).Zip(fridays, (next, last) => (next - last).Days), gap => Assert.Equal(14, gap));
			// Edit Class shows each day's own times; Friday's end moved to 10 AM.
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "Edit Class").PerformClick()));
			// Reads the start and end texts of Tuesday, then Friday, from the editors reopened by
			// Edit Class.
			Assert.Equal(new[] { "02:00 PM", "04:00 PM", "08:15 AM", "09:45 AM" }, new[] { days[2], days[5] }.SelectMany(d => new[] { "dtpStartTime", "dtpEndTime" }.Select(p => Field<Control>(d.TimeRangeSelector, p).Text)));
			Assert.Equal("Odd", days[5].WeeksScheduled);
			// Moving Friday's end to 10:00 AM makes 105 minutes, checked after the retry.
			Times(days[5], "Odd", "08:15 AM", "10:00 AM");
			// A database call that fails in the save shows its error and leaves the editor open.
			RenameTable("class_schedule", "class_schedule_gone");
			List<string> failed;
			// The finally restores the table even if the click throws, so the retry and later
			// tests find it.
			try { failed = Answering(() => Field<Button>(editor, "btnCancelSave").PerformClick()); }
			finally { RenameTable("class_schedule_gone", "class_schedule"); }
			// Only an "Error" message shows, and the editor stays on ClassSetup with the edit
			// kept. The next press saves it.
			Assert.Equal(new[] { "Error" }, failed);
			Assert.Equal(ClassHomeTabs.ClassSetup, home.SelectedTab);
			Assert.Empty(Answering(() => Field<Button>(editor, "btnCancelSave").PerformClick()));
			Assert.Equal(new[] { "2 14:00 120 All", "5 08:15 105 Odd" }, Schedule(classKey));

			// An assignment of the class, made in the assignment editor.
			string assignment = "Lab report " + tag;
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "New Assignment").PerformClick()));
			AssignmentEditor assignmentEditor = Field<AssignmentEditor>(home, "assignmentEditor1");
			Type(Field<TextBox>(assignmentEditor, "txtAssignmentName"), assignment);
			var due = Field<Syncfusion.Windows.Forms.Tools.DateTimePickerAdv>(assignmentEditor, "dtAssignmentDue");
			due.Value = new DateTime(2032, 2, 2);
			Validate(due);
			Assert.Empty(Answering(() => Field<Button>(assignmentEditor, "btnSave").PerformClick()));
			DataRow stored = DataAccess.GetAllAssignmentsForClass(classKey).Select().Single();
			Assert.Equal(assignment, stored["Assignment"]);

			// File > Save saves the assignment open in the editor.
			center.SelectAssignment(stored);
			Assert.Equal(ClassHomeTabs.SelectedAssignment, home.SelectedTab);
			Type(Field<TextBox>(assignmentEditor, "txtAssignmentName"), assignment + " v2");
			// File > Save commits the name typed in the assignment editor without its own Save
			// button.
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "File", "Save").PerformClick()));
			Assert.Equal(assignment + " v2", DataAccess.GetAllAssignmentsForClass(classKey).Rows[0]["Assignment"]);
			Assert.Empty(Answering(() => Field<Button>(assignmentEditor, "btnCancelSave").PerformClick()));
			Assert.Equal(ClassHomeTabs.AssignmentHome, home.SelectedTab);

			// Edit Class edits the class shown, also when it was opened outside the tree (an
			// assignment from the start page) after another class was selected there.
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "New Class").PerformClick()));
			Type(Field<TextBox>(editor, "txtClassDescription"), "Chemistry " + tag);
			Type(Field<TextBox>(editor, "txtCourseCode"), "C" + tag.Substring(0, 3));
			Assert.Empty(Answering(() => Field<Button>(editor, "btnCancelSave").PerformClick()));
			int otherKey = Convert.ToInt32(DataAccess.GetClassesDtlsForTerm(termKey).Select().Single(r => r["Class_description"].ToString() == "Chemistry " + tag)["Class_key"]);
			Assert.Equal(otherKey, Convert.ToInt32(home.Class["Class_key"]));
			// Opening the Biology assignment from outside the tree shows Biology again. Edit Class
			// must then pick Biology, not the tree's last selection.
			center.SelectAssignment(stored);
			Assert.Empty(Answering(() => Field<Button>(assignmentEditor, "btnCancelSave").PerformClick()));
			Assert.Equal(classKey, Convert.ToInt32(home.Class["Class_key"]));
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "Edit Class").PerformClick()));
			Assert.Equal(classKey, Convert.ToInt32(editor.CurrentClass["Class_key"]));
			Assert.Empty(Answering(() => Field<Button>(editor, "btnSave").PerformClick()));

			// The term cannot be deleted while it has the class.
			List<string> shown = Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "Delete Term").PerformClick(), Press("OK"));
			// The message names the term as the menu does: name, " Quarter " and start year 2032.
			Assert.Equal(new[] { "Quarter not empty: You must first delete all classes in " + termName + " Quarter 2032." }, shown);
			Assert.NotNull(Term(termName));

			Assert.NotNull(Term(termName));

			// Delete Class: after the confirmation, with its meetings.
			shown = Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "Delete Class").PerformClick(), Press("Yes"));
			Assert.Equal(new[] { "Delete Class" }, shown);
			// Only Chemistry is left; Biology's assignments and calendar meetings went with it.
			Assert.Equal(new[] { otherKey }, DataAccess.GetClassesDtlsForTerm(termKey).Select().Select(r => Convert.ToInt32(r["Class_key"])));
			Assert.Empty(DataAccess.GetAllAssignmentsForClass(classKey).Rows);
			Assert.Empty(Meetings(classKey));
			// Cleanup: the remaining class with its dependencies, then the term, which is now
			// empty.
			DataAccess.DeleteClassAndDependencies(otherKey);
			DataAccess.DeleteTerm(termKey);
		}
	}
}
