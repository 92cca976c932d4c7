/*
 * Checks AlroNor code through xUnit facts: publication definitions read from the shipped file, the
 * calendar store's keyed appointments through add, find, destroy, save and load, appointment key
 * parsing, a class's schedulable days, the XML attribute helpers with their defaults and errors,
 * and the SQL text the query builder writes for select, insert, update, delete and batches. Most
 * facts build their own input and compare against exact expected values. The calendar fact works
 * on static state in CalendarDataStore and on a calendar.uws file beside the application, so it
 * resets both before adding anything.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using AlroNor;
using AlroNor.Calendar;
using AlroNor.NullableTypes;
using AlroNor.PublicationDefinitions;
using AlroNor.SQL;
using AlroNor.XML;
using Infragistics.Win.UltraWinSchedule;
using Xunit;

namespace Enterprise.Tests
{
	public class AlroNorTests
	{
		[Fact]
		public void PublicationDefinitionsLoadFromTheShippedFile()
		{
			// Uid 3 is expected to be Book, and the indexer with the lower-case name "book"
			// returns that same instance.
			PubTypeDefinition book = PublicationDefinitions.Definitions.LookupByUID(3);
			Assert.Equal("Book", book.PublicationType);
			Assert.Same(book, PublicationDefinitions.Definitions["book"]);
			Assert.True(book.Fields["Authors"].ShowColumn);
			// ShowColumn is optional: an absent one reads as false instead of dropping the file.
			Assert.False(book.Fields["Edition"].ShowColumn);
			// Assert.Throws demands the exact type, so an unknown uid must throw a plain
			// Exception, not a subclass.
			Assert.Throws<Exception>(() => PublicationDefinitions.Definitions.LookupByUID(99));
		}

		[Fact]
		public void CalendarStoreAddsFindsDestroysSavesAndLoadsAppointments()
		{
			// Removes the file an earlier run saved and clears the static CalendarInfo, because
			// the counts below assume only the three appointments added here.
			File.Delete(Path.Combine(Application.StartupPath, "calendar.uws"));
			CalendarDataStore.InitializeCalendarGlobalEvents();
			CalendarDataStore.CalendarInfo = null;
			DateTime day = new DateTime(2026, 9, 14);
			// An appointment's first key is its own and a second key is its parent: Essay is
			// Assignment 7 under ClassLab 3, and Outline is AssignmentTask 5 under Assignment 7.
			CalendarDataStore.AddAppointment("Biology 101", day.AddHours(9), day.AddHours(10),
				new AppointmentKey[] { new AppointmentKey(AppointmentKeyType.ClassLecture, 3) });
			CalendarDataStore.AddAllDayAppointment("Essay", day.AddDays(2),
				new AppointmentKey[] { new AppointmentKey(AppointmentKeyType.Assignment, 7), new AppointmentKey(AppointmentKeyType.ClassLab, 3) });
			CalendarDataStore.AddAllDayAppointment("Outline", day.AddDays(1),
				new AppointmentKey[] { new AppointmentKey(AppointmentKeyType.AssignmentTask, 5), new AppointmentKey(AppointmentKeyType.Assignment, 7) });

			Appointment essay = CalendarDataStore.FindAppointment(new AppointmentKey(AppointmentKeyType.Assignment, 7));
			Assert.Equal("Essay", essay.Subject);
			Assert.True(essay.AllDayEvent);
			Assert.Equal(AppointmentKeyType.ClassLab, AppointmentKeyParser.GetParentAppointmentKey(essay).KeyType);
			Assert.Equal(AppointmentKeyType.Task, AppointmentKeyParser.GetAppointmentKey(CalendarDataStore.FindAppointment(new AppointmentKey(AppointmentKeyType.Task, 5))).KeyType);

			// Destroying matches only an appointment's own key. ClassLab 3 is just Essay's parent,
			// so all three remain; ClassLecture 3 is Biology 101's own key, so the count drops
			// from 3 to 2.
			CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.ClassLab, 3));
			Assert.Equal(3, CalendarDataStore.CalendarInfo.Appointments.Count);
			CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.ClassLecture, 3));
			Assert.Equal(2, CalendarDataStore.CalendarInfo.Appointments.Count);
			// A Generic key with value -1, which is what empty text parses to, is refused with an
			// ArgumentException.
			Assert.Throws<ArgumentException>(() => CalendarDataStore.FindAndDestroyAppointments(new AppointmentKey(AppointmentKeyType.Generic, -1)));

			// Saving writes the calendar.uws deleted at the start. The reload keeps Outline
			// second, with its start, its key, its parent's value 7 and its Locked flag.
			CalendarDataStore.SaveCalendar();
			UltraCalendarInfo loaded = CalendarDataStore.LoadCalendar();
			Assert.Equal(2, loaded.Appointments.Count);
			Appointment task = loaded.Appointments[1];
			Assert.Equal("Outline", task.Subject);
			Assert.Equal(day.AddDays(1), task.StartDateTime);
			Assert.Equal(AppointmentKeyType.AssignmentTask, AppointmentKeyParser.GetAppointmentKey(task).KeyType);
			Assert.Equal(7, AppointmentKeyParser.GetParentAppointmentKey(task).KeyValue);
			Assert.True(task.Locked);
		}

		[Fact]
		public void AppointmentKeysParseBackByTheirOwnName()
		{
			// Key text is a type name, a colon and a number; ClassLab and ClassLecture share a
			// prefix yet each parses to its own type.
			Assert.Equal(AppointmentKeyType.ClassLab, AppointmentKeyParser.GetAppointmentKey("ClassLab:3").KeyType);
			Assert.Equal(AppointmentKeyType.ClassLecture, AppointmentKeyParser.GetAppointmentKey("ClassLecture:3").KeyType);
			AppointmentKey assignment = AppointmentKeyParser.GetAppointmentKey("Assignment:12");
			Assert.Equal(AppointmentKeyType.Assignment, assignment.KeyType);
			Assert.Equal(12, assignment.KeyValue);
			Assert.Equal(-1, AppointmentKeyParser.GetAppointmentKey("").KeyValue);
		}

		/// <summary>
		/// Columns added by name alone are string columns, so the dates and flags are stored as
		/// their text. DBNull stays DBNull and, as the fact shows, means no vacation.
		/// </summary>
		static DataRow ClassRow(DateTime start, DateTime end, object vacationStart, object vacationEnd)
		{
			DataTable t = new DataTable();
			foreach (string c in new string[] { "Class_key", "OverrideTermDates", "OverrideTermVacation", "Start_date", "End_date", "VacationStart", "VacationEnd", "Term" })
				t.Columns.Add(c);
			return t.Rows.Add(1, true, true, start, end, vacationStart, vacationEnd, 1);
		}

		[Fact]
		public void ClassDaysRunFromStartToEndLessTheVacation()
		{
			// Worked case: days 1 to 10 of the month give 10 days, and a vacation from day 3 to
			// day 5 removes 3, leaving 7. That makes index 1 day 2, index 2 day 6 and index 6 day
			// 10.
			DateTime[] days = ScheduledTimeBlockFactory.GetSchedulableDays(
				ClassRow(new DateTime(2026, 9, 1), new DateTime(2026, 9, 10), new DateTime(2026, 9, 3), new DateTime(2026, 9, 5)));
			Assert.Equal(7, days.Length);
			Assert.Equal(new DateTime(2026, 9, 2), days[1]);
			Assert.Equal(new DateTime(2026, 9, 6), days[2]);
			Assert.Equal(new DateTime(2026, 9, 10), days[6]);
			Assert.Equal(10, ScheduledTimeBlockFactory.GetSchedulableDays(
				ClassRow(new DateTime(2026, 9, 1), new DateTime(2026, 9, 10), DBNull.Value, DBNull.Value)).Length);
			// A vacation starting before the class does throws, and so does a class whose end
			// comes before its start.
			Assert.Throws<Exception>(() => ScheduledTimeBlockFactory.GetSchedulableDays(
				ClassRow(new DateTime(2026, 9, 1), new DateTime(2026, 9, 10), new DateTime(2026, 8, 30), new DateTime(2026, 9, 2))));
			Assert.Throws<Exception>(() => ScheduledTimeBlockFactory.GetSchedulableDays(
				ClassRow(new DateTime(2026, 9, 10), new DateTime(2026, 9, 1), DBNull.Value, DBNull.Value)));
			// Weeks are counted from the Monday closest to the first day.
			Assert.Equal(new DateTime(2026, 9, 14), ScheduledTimeBlockFactory.FindBeginningOfClosestWeek(new DateTime(2026, 9, 13, 8, 0, 0)));
			// A Sunday morning goes forward to the next day's Monday, and the Friday of that week
			// goes back to the same Monday; both results carry no time of day.
			Assert.Equal(new DateTime(2026, 9, 14), ScheduledTimeBlockFactory.FindBeginningOfClosestWeek(new DateTime(2026, 9, 18)));
		}

		[Fact]
		public void XmlHelpersReadDefaultsAndRejectMissingValues()
		{
			// The third argument makes a value required. A required empty value throws unless
			// XMLNullability.NotNull allows it. When the value is optional, an empty or missing
			// one gives the default passed in.
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Style Name=\"APA\" Empty=\"\" Bold=\"true\" Count=\"12\"><Size>7</Size></Style>");
			XmlNode node = doc.DocumentElement;
			Assert.Equal("APA", XMLUtils.GetStringAttribute(node, "Name", true));
			Assert.Equal("", XMLUtils.GetStringAttribute(node, "Empty", true, XMLNullability.NotNull));
			Assert.Equal("x", XMLUtils.GetStringAttribute(node, "Empty", false, "x"));
			Assert.Null(XMLUtils.GetStringAttribute(node, "Missing", false, null));
			Assert.True((bool)XMLUtils.GetBoolAttribute(node, "Bold", true));
			Assert.False((bool)XMLUtils.GetBoolAttribute(node, "Italics", false, false));
			// An optional bool with no default gives null when the attribute is missing.
			Assert.True(XMLUtils.GetBoolAttribute(node, "Italics", false) == null);
			NullableInt32 count = XMLUtils.GetIntAttribute(node, "Count", true);
			Assert.Equal("12", count.ToString());
			Assert.True(count == (NullableInt32)12);
			Assert.Equal(7, (int)XMLUtils.GetIntNodeValue(node, "Size", true));
			// A missing int comes back as a null NullableInt32, and casting it to int throws
			// ArgumentNullException.
			Assert.Throws<ArgumentNullException>(() => (int)XMLUtils.GetIntAttribute(node, "Missing", false));
			XMLParseException e = Assert.Throws<XMLParseException>(() => XMLUtils.GetStringAttribute(node, "Empty", true));
			Assert.Contains("[Empty] was an empty string in node [Style]", e.Message);
			// Passing a default while also requiring the value throws, even though Name is
			// present.
			Assert.Throws<XMLParseException>(() => XMLUtils.GetStringAttribute(node, "Name", true, "default"));
			Assert.Throws<XMLParseException>(() => XMLUtils.GetIntNodeValue(node, "Width", true));
		}

		[Fact]
		public void QueryBuilderWritesSelectJoinWhereAndOrder()
		{
			// A table given an alias prints as "name AS alias" and qualifies its columns by that
			// alias. A table without one, like facts below, qualifies them by its name, and a
			// Column built with no table prints bare.
			Table biblio = new Table("biblio", "b");
			Table links = new Table("citationXassignment", "x");
			SelectQuery q = new SelectQuery("refs");
			q.AddResultColumn(new Column(biblio, "Title"));
			q.AddResultColumn(new Column(biblio, "Authors", "Who"));
			q.AddJoin(Join.CreateInnerJoin(new Column(biblio, "Ref_key"), new Column(links, "citation_key")));
			q.AddWhereString("x.assignment_key = 4");
			q.AddOrderByClause(new OrderByClause("Title", OrderBy.Descending));
			// Clauses are set apart by a blank line, and each WHERE condition starts on its own
			// tabbed line.
			Assert.Equal("SELECT b.Title, b.Authors AS 'Who'\n\nFROM\nbiblio AS b INNER JOIN citationXassignment AS x ON b.Ref_key = x.citation_key"
				+ "\n\nWHERE\n\tx.assignment_key = 4\n\nORDER BY Title DESC", q.GetSQL());
			Assert.StartsWith("SELECT COUNT(*) AS Count\n\nFROM\nbiblio AS b INNER JOIN", q.GetCountSQL());
			// A join on another operator compares with that operator.
			Assert.Equal("biblio AS b LEFT OUTER JOIN citationXassignment AS x ON b.Ref_key < x.citation_key",
				Join.CreateLeftOuterJoin(new Column(biblio, "Ref_key"), new Column(links, "citation_key"), "<").GetSqlString(false, false, true));

			SelectQuery s = new SelectQuery("one");
			s.AddResultColumn(new Column(new Table("facts"), "Label"));
			s.Top = 5;
			s.Distinct = true;
			Where or = new Where(Where.OR);
			or.AddCondition(new WhereCondition(new Column("Label"), WhereComparitor.Like, "%o'k%"));
			or.AddCondition(new WhereCondition(new Column("Id"), WhereComparitor.Between, 1, 9));
			s.AddWhere(or);
			// The single quote in the LIKE pattern is doubled, the OR group sits in parentheses
			// and Between prints both bounds joined by AND.
			Assert.Equal("SELECT DISTINCT TOP 5 facts.Label\n\nFROM facts\n\nWHERE\n\t(Label LIKE '%o''k%'\n\tOR Id Between 1 AND 9)", s.GetSQL());

			SelectQuery f = new SelectQuery("fulltext");
			f.AddResultColumn(new Column(new Table("facts"), "Label"));
			Where contains = new Where(Where.AND);
			contains.AddCondition(new WhereCondition(new Column("Description"), WhereComparitor.Contains, new BooleanList(BooleanListType.OR,
				new object[] { new FullTextPhrase("cell", FullTextPhraseOptions.INFLECTIONAL), new FullTextPhrase("cell", FullTextPhraseOptions.NEAR, "wall") })));
			f.AddWhere(contains);
			// The phrase list becomes one quoted CONTAINS argument: the inflectional form is
			// wrapped in FormsOf and the NEAR phrase names both words.
			Assert.EndsWith("WHERE\n\t(CONTAINS (Description, 'FormsOf(Inflectional, \"cell\") OR \"cell\" NEAR \"wall\"'))", f.GetSQL());
		}

		[Fact]
		public void QueryBuilderWritesInsertUpdateDeleteAndBatches()
		{
			InsertQuery insert = new InsertQuery("ins", new Table("facts"));
			insert.Add(new UpdateParameter(new Column("Label"), "@label"));
			insert.Add(new UpdateParameter(new Column("Description"), "@desc"));
			Assert.Equal("INSERT facts (Label, Description) VALUES (@label, @desc)", insert.GetSQL());
			Where byId = new Where(Where.AND);
			byId.AddCondition(new WhereCondition(new Column("Id"), WhereComparitor.Equals, new SQLParameterReference("@id")));
			UpdateQuery update = new UpdateQuery("upd", new Table("facts"));
			update.Add(new UpdateParameter(new Column("Label"), "@label"));
			update.Where = byId;
			Assert.Equal("UPDATE facts SET Label=@label\n\nWHERE\n\tId = @id", update.GetSQL());
			DeleteQuery delete = new DeleteQuery("del", new Table("facts"), byId);
			Assert.Equal("DELETE FROM facts\n\nWHERE\n\tId = @id", delete.GetSQL());
			SQLQueryBatch batch = new SQLQueryBatch();
			batch.Add(insert);
			batch.Add(delete);
			// Every query in the batch, the last included, is followed by ";\n\n".
			Assert.Equal(insert.GetSQL() + ";\n\n" + delete.GetSQL() + ";\n\n", batch.GetSQL());
			// An insert with no parameters has no column list, and GetSQL throws for it.
			Assert.Throws<Exception>(() => new InsertQuery("empty", new Table("facts")).GetSQL());
		}
	}
}
