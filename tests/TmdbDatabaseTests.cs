/*
 * Runs the data-access layer and the calendar code against a live tmdb database, one test per
 * area: terms, classes with their schedules and cascading deletes, subjects, assignments with
 * tasks, documents and websites, class notes, reminder settings and recent documents, report
 * lists, and calendar meetings. The static helpers build the parent rows a test needs, a term and
 * then a class in that term, and give tests a table shaped for weekly schedules. Only and Has
 * compare values as text, so an int key matches whatever numeric type the column holds. Each test
 * deletes what it made, children before parents: class and dependants first, then the term.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using AlroNor;
using AlroNor.Calendar;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// Database tmdb (RestoreDB/TMDBBACKUP) through AlroNor's own classes, against the SQL Server
	// stand-in and MariaDB that .ci/run starts. Each test makes the rows it reads, with unique names.
	public class TmdbDatabaseTests
	{
		/// <summary>
		/// Creates a term name and a term of type 2, which the first test shows listed as
		/// "Semester", and returns the term key; the term year comes from the start date.
		/// </summary>
		static int NewTerm(DateTime start, DateTime end)
		{
			// The name gets a Unique() suffix, so it never matches an existing name that
			// InsertTermName would hand back instead of adding a new one.
			int nameId = DataAccess.InsertTermName("Term " + Unique());
			return DataAccess.CreateNewTerm(nameId, 2, start.Year, start, end);
		}

		// A class as courseDom.Save creates it: a row of GetClassDetails(-1), dates left to the term.
		static int NewClass(int term, string department, string description)
		{
			// With -1 no class matches, so this returns an empty table that carries the class
			// columns, and NewRow gets exactly the columns CreateClass reads.
			DataTable template = DataAccess.GetClassDetails(-1);
			DataRow row = template.NewRow();
			row["Term"] = term;
			row["Department"] = department;
			// Every class gets Class_id "101", which is why the report lists expect the class name
			// to be the department followed by " 101".
			row["Class_id"] = "101";
			row["Class_description"] = description;
			row["Instructor"] = "Prof " + Unique();
			row["Website"] = "http://example.org/class";
			row["InstructorEmail"] = "prof@example.org";
			row["InstructorPhone"] = "555 0100";
			row["Lab"] = false;
			// With OverrideTermDates false and Start_date left null, GetClassDates falls back to
			// the term's dates, as the class test checks.
			row["OverrideTermDates"] = false;
			// The row is added to its table before it is saved, so it is in the Added state and
			// belongs to a table rather than being detached.
			template.Rows.Add(row);
			return DataAccess.CreateClass(row);
		}

		/// <summary>
		/// Columns match what InsertClassSchedule is given in these tests; DayOfWeek holds the int
		/// value of System.DayOfWeek, so Sunday is 0 and Wednesday is 3.
		/// </summary>
		static DataTable ScheduleTable()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Class_key", typeof(int));
			t.Columns.Add("DayOfWeek", typeof(int));
			t.Columns.Add("Lecture_start", typeof(DateTime));
			t.Columns.Add("Lecture_minutes", typeof(int));
			t.Columns.Add("WeeksScheduled", typeof(string));
			return t;
		}

		static void AddMeeting(DataTable schedules, int classKey, DayOfWeek day, int hour, int minutes, string weeks)
		{
			// Only the time of day in Lecture_start matters here: the date is a fixed 1 Jan 2000,
			// and the checks read only the hour or the meeting start times built from it. For
			// example, hour 13 with 90 minutes gives a meeting from 13:00 to 14:30.
			schedules.Rows.Add(classKey, (int)day, new DateTime(2000, 1, 1, hour, 0, 0), minutes, weeks);
		}

		static DataRow Only(DataTable t, string column, object value)
		{
			// Single throws when no row or more than one row matches, so a missing or duplicated
			// row fails the test right here. Comparing through Convert.ToString lets the int 5
			// match a long, decimal or string 5 in the column.
			return t.Rows.Cast<DataRow>().Single(r => Convert.ToString(r[column]) == Convert.ToString(value));
		}

		static bool Has(DataTable t, string column, object value)
		{
			// Same text comparison as Only, but it just reports whether any row matches, so it can
			// also check that a row is absent.
			return t.Rows.Cast<DataRow>().Any(r => Convert.ToString(r[column]) == Convert.ToString(value));
		}

		[Fact]
		public void TermsAreCreatedUpdatedListedAndDeleted()
		{
			string name = "Fall " + Unique();
			int nameId = DataAccess.InsertTermName(name);
			// Inserting a name that already exists returns the same id and adds no second row.
			Assert.Equal(nameId, DataAccess.InsertTermName(name));
			Assert.Equal(name, Only(DataAccess.GetTermNames(), "Id", nameId)["Name"]);
			DataTable types = DataAccess.GetTypesofGroup("TT");
			Assert.Equal("Semester", Only(types, "Id", 2)["Name"]);

			int key = DataAccess.CreateNewTerm(nameId, 2, 2031, new DateTime(2031, 9, 1), new DateTime(2031, 12, 19));
			DataRow term = DataAccess.GetTermDetails(key);
			Assert.Equal(name, term["TermName"]);
			Assert.Equal("Semester", term["TermType"]);
			Assert.Equal(2, Convert.ToInt32(term["TermTypeId"]));
			Assert.Equal(2031, Convert.ToInt32(term["TermYear"]));
			Assert.Equal(new DateTime(2031, 12, 19), term["EndsOn"]);
			// GetTermDates formats both ends as three-letter month, two-digit day and year, joined
			// by " - ".
			Assert.Equal("Sep 01, 2031 - Dec 19, 2031", DataAccess.GetTermDates(key));

			// The ids travel as VarChar and are converted by the procedure.
			DataAccess.UpdateTerm(key, nameId, 1, 2032, new DateTime(2032, 1, 5), new DateTime(2032, 3, 20));
			term = DataAccess.GetTermDetails(key);
			Assert.Equal("Quarter", term["TermType"]);
			Assert.Equal(2032, Convert.ToInt32(term["TermYear"]));
			Assert.Equal(new DateTime(2032, 1, 5), term["StartsOn"]);
			Assert.Equal("Jan 05, 2032 - Mar 20, 2032", DataAccess.GetTermDates(key));
			Assert.True(Has(DataAccess.GetAllTerms(), "Term_Key", key));

			// -1 gives the columns of a new term and no row.
			DataTable template = DataAccess.GetTermDtlsTbl(-1);
			Assert.Empty(template.Rows);
			foreach (string c in new[] { "Term_Key", "TermName", "TermType", "TermTypeId", "TermYear", "StartsOn", "EndsOn", "VacationStart", "VacationEnd" })
				Assert.True(template.Columns.Contains(c), c);
			Assert.Null(DataAccess.GetTermDetails(-1));

			DataAccess.DeleteTerm(key);
			// After the delete, GetTermDetails returns null for the key, and the term no longer
			// appears in GetAllTerms.
			Assert.Null(DataAccess.GetTermDetails(key));
			Assert.False(Has(DataAccess.GetAllTerms(), "Term_Key", key));
		}

		[Fact]
		public void ClassesAreCreatedUpdatedScheduledAndDeletedWithTheirDependants()
		{
			int term = NewTerm(new DateTime(2031, 9, 1), new DateTime(2031, 12, 19));
			string department = "D" + Unique();
			// The class columns include SubjectId together with its name in lower-case "subject",
			// and the override flags for both dates and vacation.
			DataTable template = DataAccess.GetClassDetails(-1);
			Assert.Empty(template.Rows);
			foreach (string c in new[] { "Class_key", "Term", "Department", "Class_id", "Class_description", "SubjectId", "subject", "Instructor", "InstructorEmail", "InstructorPhone", "Website", "Start_date", "End_date", "Lab", "Active", "OverrideTermDates", "OverrideTermVacation", "VacationStart", "VacationEnd" })
				Assert.True(template.Columns.Contains(c), c);

			int key = NewClass(term, department, "Calculus");
			Assert.True(key > 0);
			DataRow cls = DataAccess.GetClassDetails(key).Rows[0];
			Assert.Equal(department, cls["Department"]);
			Assert.Equal(term, Convert.ToInt32(cls["Term"]));
			// Active is true on a new class even though NewClass never sets it.
			Assert.True(Convert.ToBoolean(cls["Active"]));
			Assert.False(Convert.ToBoolean(cls["OverrideTermDates"]));
			Assert.Equal(DBNull.Value, cls["Start_date"]);
			// With no class dates of its own, the class reports its term's 1 Sep to 19 Dec range.
			Assert.Equal("Sep 01, 2031 - Dec 19, 2031", DataAccess.GetClassDates(key));
			Assert.Equal("Calculus", Only(DataAccess.GetClassesDtlsForTerm(term), "Class_key", key)["Class_description"]);
			Assert.True(Has(DataAccess.GetAllClassesDtls(), "Class_key", key));
			// The department and instructor lists are built from class rows, so the unique values
			// given to this class show up in them.
			Assert.True(Has(DataAccess.GetDepartments(), "Department", department));
			Assert.True(Has(DataAccess.GetInstructors(), "Instructor", cls["Instructor"]));

			// courseDom.Save updates the row it loaded, its own dates now overriding the term's.
			DataTable details = DataAccess.GetClassDetails(key);
			details.Rows[0]["Class_description"] = "Calculus II";
			details.Rows[0]["OverrideTermDates"] = true;
			details.Rows[0]["Start_date"] = new DateTime(2031, 10, 1);
			details.Rows[0]["End_date"] = new DateTime(2031, 11, 30);
			details.Rows[0]["Lab"] = true;
			// UpdateClass takes the whole table as loaded and edited. Once OverrideTermDates is
			// true, GetClassDates reports the class's own Oct 1 to Nov 30 range instead of the
			// term's.
			DataAccess.UpdateClass(details);
			cls = DataAccess.GetClassDetails(key).Rows[0];
			Assert.Equal("Calculus II", cls["Class_description"]);
			Assert.True(Convert.ToBoolean(cls["Lab"]));
			Assert.Equal(new DateTime(2031, 10, 1), cls["Start_date"]);
			Assert.Equal("Oct 01, 2031 - Nov 30, 2031", DataAccess.GetClassDates(key));

			// Weekly schedules, DayOfWeek being System.DayOfWeek.
			DataTable week = ScheduleTable();
			AddMeeting(week, key, DayOfWeek.Monday, 9, 60, "All");
			AddMeeting(week, key, DayOfWeek.Wednesday, 13, 90, "Odd");
			// Two ways in: the table overload takes every row together with the class key, and the
			// row overload takes a single meeting.
			DataAccess.InsertClassSchedule(week, key);
			DataTable one = ScheduleTable();
			AddMeeting(one, key, DayOfWeek.Sunday, 18, 30, "Even");
			DataAccess.InsertClassSchedule(one.Rows[0]);
			DataTable schedules = DataAccess.GetClassSchedulesForClass(key);
			// The three meetings come back in no fixed order, so their day numbers are sorted
			// before comparing with Sunday 0, Monday 1, Wednesday 3.
			Assert.Equal(new[] { (int)DayOfWeek.Sunday, (int)DayOfWeek.Monday, (int)DayOfWeek.Wednesday },
				schedules.Rows.Cast<DataRow>().Select(r => (int)r["DayOfWeek"]).OrderBy(d => d));
			DataRow wednesday = Only(schedules, "DayOfWeek", (int)DayOfWeek.Wednesday);
			Assert.Equal("Odd", wednesday["WeeksScheduled"]);
			Assert.Equal(90, Convert.ToInt32(wednesday["Lecture_minutes"]));
			Assert.Equal(13, Convert.ToDateTime(wednesday["Lecture_start"]).Hour);
			// GetClassSchedules returns schedules for every class, so it is filtered to this
			// class, which should have exactly its three meetings.
			Assert.Equal(3, DataAccess.GetClassSchedules().Select("Class_key = " + key).Length);
			// DeleteClassSchedule removes every meeting of the class in one call.
			DataAccess.DeleteClassSchedule(key);
			Assert.Empty(DataAccess.GetClassSchedulesForClass(key).Rows);

			// What the org center leaves behind: the 11111 schedules of a class never saved
			// (ClassHome.NewClass) and a "New Note" never given a title.
			DataTable placeholders = ScheduleTable();
			// 11111 is a class key given to schedules made before a class is saved, and
			// DeleteDirtyData removes those rows.
			AddMeeting(placeholders, 11111, DayOfWeek.Tuesday, 9, 60, "All");
			DataAccess.InsertClassSchedule(placeholders, 11111);
			int emptyNote = DataAccess.InsertClassNotes(key, string.Empty, string.Empty);
			int keptNote = DataAccess.InsertClassNotes(key, "Kept " + Unique(), "{\\rtf1 kept}");
			// The cleanup removes the 11111 schedules and the note with an empty title, and leaves
			// a titled note of the same class in place.
			DataAccess.DeleteDirtyData();
			Assert.Empty(DataAccess.GetClassSchedulesForClass(11111).Rows);
			DataTable notes = DataAccess.GetAllClassNotesForClass(key, string.Empty);
			Assert.False(Has(notes, "Class_note_key", emptyNote));
			Assert.True(Has(notes, "Class_note_key", keptNote));

			// A class goes with its schedules, notes and assignments with their tasks.
			DataAccess.InsertClassSchedule(week, key);
			DataTable assignment = DataAccess.GetAssignmentDetails(-1);
			// Values are added by position, so they must follow the column order of the
			// GetAssignmentDetails template; -1 is the key of an unsaved row.
			assignment.Rows.Add(-1, "Homework", DBNull.Value, DBNull.Value, new DateTime(2031, 10, 7), false, key);
			int assignmentKey = DataAccess.InsAssignment(assignment);
			DataTable tasks = DataAccess.GetAssignmentDS(assignmentKey).Tables[0];
			DataRow task = tasks.NewRow();
			task["Assign_key"] = assignmentKey;
			task["TaskName"] = "Read";
			task["Completed"] = false;
			tasks.Rows.Add(task);
			DataAccess.InsUpdAssignmentTasks(tasks);
			// Deleting the class takes its schedules, its notes, its assignments and those
			// assignments' tasks with it; the term is removed only afterwards.
			DataAccess.DeleteClassAndDependencies(key);
			Assert.Empty(DataAccess.GetClassDetails(key).Rows);
			Assert.Empty(DataAccess.GetClassSchedulesForClass(key).Rows);
			Assert.Empty(DataAccess.GetAllClassNotesForClass(key, string.Empty).Rows);
			Assert.Empty(DataAccess.GetAssignmentDetails(assignmentKey).Rows);
			Assert.Empty(DataAccess.GetAssignmentDS(assignmentKey).Tables[0].Rows);
			DataAccess.DeleteTerm(term);
		}

		[Fact]
		public void ClassDetailsGiveTheSubjectKeyAndItsNameFromTm()
		{
			int term = NewTerm(new DateTime(2031, 9, 1), new DateTime(2031, 12, 19));
			int key = NewClass(term, "S" + Unique(), "Botany");
			string subject = "Biology " + Unique();
			// CreateSubject returns the new subject's id, which the class row then refers to
			// through SubjectId.
			int subjectId = DataAccess.CreateSubject(subject);
			DataTable details = DataAccess.GetClassDetails(key);
			details.Rows[0]["SubjectId"] = subjectId;
			DataAccess.UpdateClass(details);
			DataRow cls = DataAccess.GetClassDetails(key).Rows[0];
			Assert.Equal(subjectId, Convert.ToInt32(cls["SubjectId"]));
			// The class details join in the subject name, so after the update both the id and the
			// name read back from the class row.
			Assert.Equal(subject, cls["subject"]);
			Assert.True(Has(DataAccess.GetClassSubjects(), "Subject", subject));
			DataAccess.DeleteClassAndDependencies(key);
			DataAccess.DeleteTerm(term);
		}

		[Fact]
		public void AssignmentsAreSavedWithTheirTasksDocumentsAndWebsites()
		{
			// The term runs from 30 days ago to 90 days ahead, so an assignment due in two days
			// falls inside it, whatever the run date.
			int term = NewTerm(DateTime.Today.AddDays(-30), DateTime.Today.AddDays(90));
			int cls = NewClass(term, "A" + Unique(), "History");
			DataTable template = DataAccess.GetAssignmentDetails(-1);
			Assert.Empty(template.Rows);
			// The Essay type id is looked up by name rather than hard-coded, and later shows again
			// as DocTypeName.
			int essayType = Convert.ToInt32(Only(DataAccess.GetTypesofGroup("DT"), "Name", "Essay")["Id"]);

			// AssignmentEditor.NewAssignment and SaveChanges.
			string name = "Essay " + Unique();
			DataRow row = template.NewRow();
			row["Completed"] = 0;
			row["Assign_key"] = -1;
			row["Assignment"] = name;
			row["Class_key"] = cls;
			row["DocTypeId"] = essayType;
			row["Due_date"] = DateTime.Today.AddDays(2);
			row["Notes"] = "Five pages";
			template.Rows.Add(row);
			// GetChanges hands over only the added row; InsAssignment ignores the -1 key and
			// returns the key it stores.
			int key = DataAccess.InsAssignment(template.GetChanges());
			Assert.True(key > 0);
			DataRow saved = DataAccess.GetAssignmentDetails(key).Rows[0];
			Assert.Equal(name, saved["Assignment"]);
			Assert.Equal(DateTime.Today.AddDays(2), saved["Due_date"]);
			Assert.False(Convert.ToBoolean(saved["Completed"]));
			// Each of these lists is a different query, and each must contain the new, still-open
			// assignment.
			Assert.Equal("Essay", Only(DataAccess.GetAllAssignmentsForClass(cls), "Assign_key", key)["DocTypeName"]);
			Assert.True(Has(DataAccess.GetActiveAssignmentsForClass(cls), "Assign_key", key));
			Assert.Equal(cls, Convert.ToInt32(Only(DataAccess.GetRecentAssignments(), "Assign_key", key)["Class_key"]));
			Assert.True(Has(DataAccess.GetAssignments(true, false), "Assign_key", key));
			Assert.True(Has(DataAccess.GetAssignmentsAndTasks(true), "Assign_Key", key));

			DataTable edited = DataAccess.GetAssignmentDetails(key);
			edited.Rows[0]["Assignment"] = name + "!";
			edited.Rows[0]["Notes"] = "Six pages";
			// Only the edited row goes to UpdAssignment, and the changed notes read back.
			DataAccess.UpdAssignment(edited.GetChanges());
			Assert.Equal("Six pages", DataAccess.GetAssignmentDetails(key).Rows[0]["Notes"]);
			// Completing the assignment removes it from the active list and from
			// GetAssignmentsAndTasks(true), but GetAssignmentsAndTasks(false) still lists it. It
			// is reopened afterwards so the task checks below see it as open.
			DataAccess.UpdAssignmentStatus(key, true);
			Assert.True(Convert.ToBoolean(DataAccess.GetAssignmentDetails(key).Rows[0]["Completed"]));
			Assert.False(Has(DataAccess.GetActiveAssignmentsForClass(cls), "Assign_key", key));
			Assert.False(Has(DataAccess.GetAssignmentsAndTasks(true), "Assign_Key", key));
			Assert.True(Has(DataAccess.GetAssignmentsAndTasks(false), "Assign_Key", key));
			DataAccess.UpdAssignmentStatus(key, false);

			// Tasks, documents and websites through the adapters, as the editor saves them.
			DataSet ds = DataAccess.GetAssignmentDS(key);
			Assert.Equal(3, ds.Tables.Count);
			DataRow task = ds.Tables[0].NewRow();
			task["Assign_key"] = key;
			task["TaskName"] = "Outline";
			task["TaskType"] = "Essay";
			task["Due_date"] = DateTime.Today.AddDays(1);
			task["Completed"] = false;
			task["Weight"] = 20;
			ds.Tables[0].Rows.Add(task);
			string file = @"C:\docs\" + "essay" + Unique() + ".doc";
			DataRow document = ds.Tables[1].NewRow();
			document["Assign_key"] = key;
			document["Filename"] = file;
			document["Description"] = "Draft";
			ds.Tables[1].Rows.Add(document);
			DataRow site = ds.Tables[2].NewRow();
			site["Assign_key"] = key;
			site["URL"] = "http://example.org/sources";
			site["Note"] = "Sources";
			ds.Tables[2].Rows.Add(site);
			// Each save gets only that table's added rows. Assign_key ties every new row to the
			// assignment.
			DataAccess.InsUpdAssignmentTasks(ds.Tables[0].GetChanges());
			DataAccess.InsUpdAssignmentResources(ds.Tables[1].GetChanges());
			DataAccess.InsUpdAssignmentURLs(ds.Tables[2].GetChanges());

			ds = DataAccess.GetAssignmentDS(key);
			DataRow savedTask = ds.Tables[0].Rows.Cast<DataRow>().Single();
			Assert.Equal("Outline", savedTask["TaskName"]);
			// Task_key is assigned on save, and GetAssignmentIdofTask maps it back to the owning
			// assignment.
			int taskKey = Convert.ToInt32(savedTask["Task_key"]);
			Assert.Equal(key, DataAccess.GetAssignmentIdofTask(taskKey));
			Assert.Equal(file, ds.Tables[1].Rows.Cast<DataRow>().Single()["Filename"]);
			Assert.Equal("Sources", ds.Tables[2].Rows.Cast<DataRow>().Single()["Note"]);
			Assert.Equal("Draft", Only(DataAccess.GetAssignmentResources(key), "Filename", file)["Description"]);
			Assert.True(Has(DataAccess.GetAssignmentsAndTasks(true), "Task_key", taskKey));

			// The set is freshly loaded, so GetChanges now holds only these modified rows and the
			// same methods update rather than insert.
			ds.Tables[0].Rows[0]["TaskName"] = "Outline 2";
			ds.Tables[0].Rows[0]["Completed"] = true;
			ds.Tables[1].Rows[0]["Description"] = "Final";
			ds.Tables[2].Rows[0]["URL"] = "http://example.org/more";
			DataAccess.InsUpdAssignmentTasks(ds.Tables[0].GetChanges());
			DataAccess.InsUpdAssignmentResources(ds.Tables[1].GetChanges());
			DataAccess.InsUpdAssignmentURLs(ds.Tables[2].GetChanges());
			ds = DataAccess.GetAssignmentDS(key);
			Assert.Equal("Outline 2", ds.Tables[0].Rows[0]["TaskName"]);
			Assert.True(Convert.ToBoolean(ds.Tables[0].Rows[0]["Completed"]));
			Assert.Equal("Final", ds.Tables[1].Rows[0]["Description"]);
			Assert.Equal("http://example.org/more", ds.Tables[2].Rows[0]["URL"]);

			// Rows marked deleted go through the same InsUpd methods to remove tasks and websites,
			// while the document is removed by key through DeleteResource.
			ds.Tables[0].Rows[0].Delete();
			ds.Tables[2].Rows[0].Delete();
			DataAccess.InsUpdAssignmentTasks(ds.Tables[0].GetChanges());
			DataAccess.InsUpdAssignmentURLs(ds.Tables[2].GetChanges());
			DataAccess.DeleteResource(Convert.ToInt32(ds.Tables[1].Rows[0]["Assign_resource_key"]));
			ds = DataAccess.GetAssignmentDS(key);
			Assert.Empty(ds.Tables[0].Rows);
			Assert.Empty(ds.Tables[1].Rows);
			Assert.Empty(ds.Tables[2].Rows);

			// The assignment of a document file, as the word processor and the outliner link it.
			string outline = @"C:\docs\" + "outline" + Unique() + ".out";
			Assert.Empty(DataAccess.GetAssignmentOfResource(outline).Rows);
			// A file linked with an empty description can be found by its path alone, and
			// UpdAssignmentResource then changes the description of that link by its key.
			DataAccess.InsAssignmentResource(key, string.Empty, outline);
			DataRow link = DataAccess.GetAssignmentOfResource(outline).Rows[0];
			Assert.Equal(key, Convert.ToInt32(link["Assign_key"]));
			DataAccess.UpdAssignmentResource(Convert.ToInt32(link["Assign_resource_key"]), key, "Outline", outline);
			Assert.Equal("Outline", Only(DataAccess.GetAssignmentResources(key), "Filename", outline)["Description"]);

			// Deleting the assignment also drops its document links, so the outline file no longer
			// resolves to an assignment.
			DataAccess.DeleteAssignment(key);
			Assert.Empty(DataAccess.GetAssignmentDetails(key).Rows);
			Assert.Empty(DataAccess.GetAssignmentOfResource(outline).Rows);
			DataAccess.DeleteClassAndDependencies(cls);
			DataAccess.DeleteTerm(term);
		}

		[Fact]
		public void ClassNotesAreSavedSearchedAndDeleted()
		{
			int term = NewTerm(new DateTime(2031, 9, 1), new DateTime(2031, 12, 19));
			int cls = NewClass(term, "N" + Unique(), "Biology");
			string title = "Cells " + Unique();
			int note = DataAccess.InsertClassNotes(cls, title, "{\\rtf1 first}");
			Assert.True(note > 0);
			DataRow row = Only(DataAccess.GetAllClassNotesForClass(cls, string.Empty), "Class_note_key", note);
			Assert.Equal(title, row["Note_title"]);
			Assert.Equal(cls, Convert.ToInt32(row["Class_key"]));
			// Note_date is filled in by the insert; the caller passes no date.
			Assert.IsType<DateTime>(row["Note_date"]);

			// The update OrgCenterForm and NotesHome run on Class_notes.
			string word = "mitochondria" + Unique();
			// Runs the update itself on the shared connection, which ExecuteScalar needs to be
			// open already. It fills NoteText with plain text next to the RTF in Notes, and the
			// search below matches on that text.
			SqlCommand cmd = new SqlCommand();
			cmd.CommandText = @"UPDATE 	
										dbo.Class_notes 
								SET 	Note_title = @note_title,
										Notes = @notes , BkgrdFileName = @fileName,
										NoteText = @noteText
								WHERE 	Class_note_key = @note_key";
			cmd.Connection = DataAccess.ConnectionTMDB;
			cmd.Parameters.Add("@note_key", SqlDbType.Int, 4).Value = note;
			cmd.Parameters.Add("@note_title", SqlDbType.VarChar, 400).Value = title + " (2)";
			cmd.Parameters.Add("@notes", SqlDbType.NText).Value = "{\\rtf1 The " + word + " of a cell}";
			cmd.Parameters.Add("@noteText", SqlDbType.NText).Value = "The " + word + " of a cell";
			cmd.Parameters.Add("@fileName", SqlDbType.NVarChar, 510).Value = "paper.jpg";
			cmd.ExecuteScalar();

			// A non-empty search text keeps only notes whose text or title contains it. A class
			// key of -1 searches every class, and an unmatched text gives no rows.
			row = DataAccess.GetAllClassNotesForClass(cls, word).Rows.Cast<DataRow>().Single();
			Assert.Equal(title + " (2)", row["Note_title"]);
			Assert.Equal("paper.jpg", row["BkgrdFileName"]);
			Assert.Equal("The " + word + " of a cell", row["NoteText"]);
			Assert.True(Has(DataAccess.GetAllClassNotesForClass(-1, word), "Class_note_key", note));
			Assert.True(Has(DataAccess.GetAllClassNotesForClass(cls, title), "Class_note_key", note));
			Assert.Empty(DataAccess.GetAllClassNotesForClass(cls, "absent" + Unique()).Rows);

			// UpdateClassNotes writes the title and RTF body, which then read back unchanged in
			// Notes.
			DataAccess.UpdateClassNotes(note, title, "{\\rtf1 second}");
			Assert.Equal("{\\rtf1 second}", Only(DataAccess.GetAllClassNotesForClass(cls, string.Empty), "Class_note_key", note)["Notes"]);

			DataAccess.DeleteClassNotes(note);
			Assert.Empty(DataAccess.GetAllClassNotesForClass(cls, string.Empty).Rows);
			DataAccess.DeleteClassAndDependencies(cls);
			DataAccess.DeleteTerm(term);
		}

		[Fact]
		public void ReminderSettingsAndRecentDocumentsAreReadAndWritten()
		{
			// Read by position: 0 reminder days, 1 red, 2 yellow threshold; written by these codes.
			DataTable settings = DataAccess.GetRemaindersConfiguration();
			// Settings are read by position, so at least the first three rows must be present and
			// in this order.
			Assert.True(settings.Rows.Count >= 3);
			int[] before = Enumerable.Range(0, 3).Select(i => Convert.ToInt32(settings.Rows[i]["Value"])).ToArray();
			// The red threshold must be lower than the yellow one, and the edits below keep that
			// order, since red grows by 1 and yellow by 2.
			Assert.True(before[1] < before[2], "red before yellow");
			// Each value is shifted and then restored in finally, so the shared settings return to
			// their old values even when an assertion fails.
			try
			{
				// The code names are used exactly as the procedure expects them; each write is
				// matched to its row by position on the next read.
				DataAccess.UpdateRemaindersConfig("DefalutTimeAlerts", (before[0] + 7).ToString());
				DataAccess.UpdateRemaindersConfig("DefalultRedColorAlert", (before[1] + 1).ToString());
				DataAccess.UpdateRemaindersConfig("DefalultYellowColorAlert", (before[2] + 2).ToString());
				settings = DataAccess.GetRemaindersConfiguration();
				Assert.Equal(before[0] + 7, Convert.ToInt32(settings.Rows[0]["Value"]));
				Assert.Equal(before[1] + 1, Convert.ToInt32(settings.Rows[1]["Value"]));
				Assert.Equal(before[2] + 2, Convert.ToInt32(settings.Rows[2]["Value"]));
			}
			finally
			{
				DataAccess.UpdateRemaindersConfig("DefalutTimeAlerts", before[0].ToString());
				DataAccess.UpdateRemaindersConfig("DefalultRedColorAlert", before[1].ToString());
				DataAccess.UpdateRemaindersConfig("DefalultYellowColorAlert", before[2].ToString());
			}

			string essay = @"C:\work\" + "essay" + Unique() + ".doc";
			string sheet = @"C:\work\" + "grades" + Unique() + ".xls";
			// The spreadsheet is recorded last, so it heads the list, which is ordered newest
			// first.
			DataAccess.InsUpdRecentDocument(essay, MRUDocumentType.WordProcessor);
			DataAccess.InsUpdRecentDocument(sheet, MRUDocumentType.Spreadsheet);
			DataTable docs = DataAccess.GetMostRecentDocuments();
			Assert.Equal(sheet, docs.Rows[0]["Document_path"]);
			Assert.Equal(MRUDocumentType.Spreadsheet, (MRUDocumentType)Convert.ToInt32(docs.Rows[0]["Document_type"]));
			Assert.IsType<DateTime>(docs.Rows[0]["Last_accessed"]);
			Assert.Equal(essay, docs.Rows[1]["Document_path"]);
			// The start page writes the short name into Short_path.
			docs.Rows[1]["Short_path"] = essay.Substring(essay.LastIndexOf(@"\") + 1);

			// Opened again, the essay moves to the top, listed once.
			DataAccess.InsUpdRecentDocument(essay, MRUDocumentType.WordProcessor);
			docs = DataAccess.GetMostRecentDocuments();
			Assert.Equal(essay, docs.Rows[0]["Document_path"]);
			Assert.Single(docs.Rows.Cast<DataRow>().Where(r => (string)r["Document_path"] == essay));
		}

		[Fact]
		public void ReportListsReturnTheirRowsForADateRange()
		{
			int term = NewTerm(DateTime.Today.AddDays(-30), DateTime.Today.AddDays(90));
			string department = "R" + Unique();
			int cls = NewClass(term, department, "Statistics");
			DataTable assignment = DataAccess.GetAssignmentDetails(-1);
			string name = "Survey " + Unique();
			// 12 goes into the fourth column by position, and the report line below names that
			// type "Report".
			assignment.Rows.Add(-1, name, DBNull.Value, 12, DateTime.Today.AddDays(5), false, cls);
			int key = DataAccess.InsAssignment(assignment);
			DataAccess.InsAssignmentResource(key, string.Empty, @"C:\docs\" + name + ".doc");
			string title = "Regression " + Unique();
			DataAccess.InsertClassNotes(cls, title, "{\\rtf1 notes}");
			// The window runs from yesterday to ten days ahead. It covers the assignment due in
			// five days and the note dated today, and the same window two years earlier covers
			// neither.
			DateTime from = DateTime.Today.AddDays(-1), to = DateTime.Today.AddDays(10);

			Assert.Equal(department + " 101", Only(DataAccess.GetAllClasses(false, false), "Id", cls)["Name"]);
			// With true as the first flag, the class list starts with an entry whose Id is -1,
			// whatever the second flag.
			Assert.Equal(-1, Convert.ToInt32(DataAccess.GetAllClasses(true, false).Rows[0]["Id"]));
			Assert.Equal(-1, Convert.ToInt32(DataAccess.GetAllClasses(true, true).Rows[0]["Id"]));
			Assert.Equal(name, Only(DataAccess.GetAllAssignments(), "Id", key)["Name"]);

			DataRow line = DataAccess.GetAssignDetailsForRpt(cls, from, to).Rows.Cast<DataRow>().Single();
			Assert.Equal(department + " 101", line["ClassName"]);
			Assert.Equal(name, line["AssignName"]);
			Assert.Equal("Report", line["Assign_Type"]);
			// ResName is the file name without its folder: the link stored C:\docs\name.doc and
			// the report gives name.doc.
			Assert.Equal(name + ".doc", line["ResName"]);
			Assert.Equal(DateTime.Today.AddDays(5), line["Due_date"]);
			// A class key of -1 reports on every class, so other classes' rows may be present and
			// only a match is checked.
			Assert.True(Has(DataAccess.GetAssignDetailsForRpt(-1, from, to), "AssignName", name));
			Assert.Empty(DataAccess.GetAssignDetailsForRpt(cls, from.AddYears(-2), to.AddYears(-2)).Rows);

			DataTable parents = DataAccess.GetAllParentTypesForClassNotes();
			// Note reports are grouped either by class (Id 1) or by title (Id 2).
			Assert.Equal("By Class", Only(parents, "Id", 1)["Name"]);
			Assert.Equal("By Title", Only(parents, "Id", 2)["Name"]);
			Assert.True(Has(DataAccess.GetAllNoteTitles(), "Name", title));
			DataRow note = DataAccess.GetClassNotesByClassForRpt(cls, from, to).Rows.Cast<DataRow>().Single();
			Assert.Equal(title, note["NoteTitle"]);
			Assert.Equal(department + " 101", note["ClassName"]);
			Assert.Equal("{\\rtf1 notes}", note["Notes"]);
			Assert.IsType<DateTime>(note["NoteDate"]);
			// Searching by the unique title finds exactly this note; an empty title lists every
			// note in the window.
			Assert.Single(DataAccess.GetClassNotesByTitleForRpt(title, from, to).Rows);
			Assert.True(Has(DataAccess.GetClassNotesByTitleForRpt(string.Empty, from, to), "NoteTitle", title));
			Assert.Empty(DataAccess.GetClassNotesByClassForRpt(cls, from.AddYears(-2), to.AddYears(-2)).Rows);

			DataAccess.DeleteClassAndDependencies(cls);
			DataAccess.DeleteTerm(term);
		}

		[Fact]
		public void CalendarAddsTheMeetingsOfAClassFromItsWeeklySchedule()
		{
			// Four weeks from Monday 1 Sep 2031; the third week is the term's vacation.
			int term = NewTerm(new DateTime(2031, 9, 1), new DateTime(2031, 9, 28));
			SqlCommand vacation = new SqlCommand("UPDATE terms SET VacationStart = @start, VacationEnd = @end WHERE Term_Key = @term", DataAccess.ConnectionTMDB);
			vacation.Parameters.Add("@start", SqlDbType.DateTime).Value = new DateTime(2031, 9, 15);
			vacation.Parameters.Add("@end", SqlDbType.DateTime).Value = new DateTime(2031, 9, 21);
			vacation.Parameters.Add("@term", SqlDbType.Int).Value = term;
			vacation.ExecuteNonQuery();
			int cls = NewClass(term, "C" + Unique(), "Geology " + Unique());
			DataTable week = ScheduleTable();
			// Weeks are counted from the term start, vacation included. Monday "All" gives 1, 8
			// and 22 Sep, with 15 Sep falling in the vacation. Wednesday "Odd" gives 3 Sep only,
			// since week 3 is vacation. Friday "Even" gives 12 and 26 Sep.
			AddMeeting(week, cls, DayOfWeek.Monday, 9, 60, "All");
			AddMeeting(week, cls, DayOfWeek.Wednesday, 13, 90, "Odd");
			AddMeeting(week, cls, DayOfWeek.Friday, 10, 45, "Even");
			DataAccess.InsertClassSchedule(week, cls);

			DateTime[] expected = {
				new DateTime(2031, 9, 1, 9, 0, 0), new DateTime(2031, 9, 3, 13, 0, 0), new DateTime(2031, 9, 8, 9, 0, 0),
				new DateTime(2031, 9, 12, 10, 0, 0), new DateTime(2031, 9, 22, 9, 0, 0), new DateTime(2031, 9, 26, 10, 0, 0) };
			// Blocks come out in time order, so blocks[1] is Wednesday 3 Sep, and 13:00 plus 90
			// minutes ends it at 14:30.
			ScheduledTimeBlockCollection blocks = ScheduledTimeBlockFactory.GetIndividualSchedules(cls);
			Assert.Equal(expected, blocks.Cast<ScheduledTimeBlock>().Select(b => b.StartTime));
			Assert.Equal(new DateTime(2031, 9, 3, 14, 30, 0), blocks[1].EndTime);

			// The global calendar is set up before AddClass runs. Adding the same class twice must
			// still leave six meetings, so a second add creates no duplicates.
			CalendarDataStore.InitializeCalendarGlobalEvents();
			DataRow classRow = DataAccess.GetClassDetails(cls).Rows[0];
			CalendarDataStore.AddClass(classRow);
			CalendarDataStore.AddClass(classRow);
			// The class's lecture appointments are picked out by the key parsed from each
			// appointment, then sorted by start time so they line up with the expected array.
			Appointment[] meetings = CalendarDataStore.CalendarInfo.Appointments.Cast<Appointment>()
				.Where(a => AppointmentKeyParser.GetAppointmentKey(a).KeyType == AppointmentKeyType.ClassLecture
					&& AppointmentKeyParser.GetAppointmentKey(a).KeyValue == cls)
				.OrderBy(a => a.StartDateTime).ToArray();
			Assert.Equal(expected, meetings.Select(a => a.StartDateTime));
			Assert.All(meetings, a => Assert.Equal(classRow["Class_description"], a.Subject));
			// meetings[3] is Friday 12 Sep, which runs 45 minutes from 10:00.
			Assert.Equal(new DateTime(2031, 9, 12, 10, 45, 0), meetings[3].EndDateTime);

			// The calendar appointments are removed by the same key before the class and term rows
			// are deleted.
			CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.ClassLecture, cls));
			DataAccess.DeleteClassAndDependencies(cls);
			DataAccess.DeleteTerm(term);
		}
	}
}
