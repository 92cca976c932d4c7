/*
 * Runs DataAccess and the dataset-backed BiblioDB, DateDB, AuthorsDB and CitationColumnsDB against
 * live databases, checking how facts, collections, flash-card decks, citations, dates and report
 * lists are created, read, searched, linked and deleted. Every test tags its names with Unique, so
 * filters match only this run's rows, and it removes most of what it made. The helpers at the end
 * turn DataTables into sorted id, label or key arrays so results compare without depending on row
 * order. They also create a class with one assignment, build unsaved citation rows, wrap citation
 * search criteria, and write or read one row of a collection table. A collection's table carries
 * the collection's own name and is addressed as a bracketed dbo name.
 */
using System;
using System.Data;
using System.Linq;
using AlroNor;
using AlroNor.Caches;
using Xunit;

using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The database tm (RestoreDB/TMBACKUP) through AlroNor's own classes, against the SQL Server
	// stand-in and MariaDB that .ci/run starts. Each test makes the rows it needs, under unique names.
	public class TmDatabaseTests
	{
		[Fact]
		public void FactsAreListedSearchedByFilterAndLinked()
		{
			string tag = Unique();
			int subject = DataAccess.CreateSubject("Subject " + tag);
			// Creating a subject with a name that already exists returns the existing key instead
			// of adding a second row.
			Assert.Equal(subject, DataAccess.CreateSubject("Subject " + tag));
			string collection = "Battles " + tag;
			int collectionId = DataAccess.CreateCollection(collection);
			// The collection table holds one column per field plus FactId, a foreign key to
			// dbo.Fact. Brackets are needed because the name contains spaces.
			DataAccess.CreateCollectionTbl("CREATE TABLE dbo.[" + collection + "]([Place] Varchar(40),FactId INT References dbo.Fact(Id))");
			// GetAllCollections(true) includes the General entry, which GetAllCollections(false)
			// leaves out.
			int general = Convert.ToInt32(Rows(DataAccess.GetAllCollections(true)).Single(r => (string)r["Name"] == "General")["Id"]);

			int hastings = DataAccess.CreateNewFact("Hastings " + tag, "Norman conquest " + tag, "1066", subject, collectionId);
			DataTable place = DataAccess.GetDataSetTM("Select * from dbo.[" + collection + "]");
			place.Rows.Add(place.NewRow());
			place.Rows[0]["Place"] = "Sussex";
			place.Rows[0]["FactId"] = hastings;
			DataAccess.InsertIntoDynamicTable(place, collection);
			// No collection is passed here, so this fact belongs to General, as the inGeneral
			// checks below confirm.
			int pythagoras = DataAccess.CreateNewFact("Pythagoras " + tag, "a2 + b2 = c2", "c. 500 BC", subject);

			// Subjects, with and without the number of facts.
			DataRow subjectRow = Rows(DataAccess.GetFactSubjects(false)).Single(r => (int)r["fact_subj_key"] == subject);
			Assert.Equal("Subject " + tag, (string)subjectRow["subject"]);
			// FactCount is 2 because both facts were created under this subject.
			Assert.Equal(2, Convert.ToInt32(Rows(DataAccess.GetFactSubjects(true)).Single(r => (int)r["fact_subj_key"] == subject)["FactCount"]));

			// The tree lists: by subject, by collection (General holds the facts outside a table),
			// by assignment and by class (read from tmdb).
			DataTable bySubject = DataAccess.GetFactsForTree(subject, -1, -1, -1);
			Assert.Equal(new[] { hastings, pythagoras }, Ids(bySubject));
			DataRow hastingsRow = Rows(bySubject).Single(r => Convert.ToInt32(r["Id"]) == hastings);
			Assert.Equal(collection, hastingsRow["CollectionName"]);
			Assert.Equal("Norman conquest " + tag, hastingsRow["Description"]);
			Assert.Equal("1066", hastingsRow["FactDate"]);
			Assert.Equal(new[] { hastings }, Ids(DataAccess.GetFactsForTree(-1, collectionId, -1, -1)));
			DataTable inGeneral = DataAccess.GetFactsForTree(-1, general, -1, -1);
			Assert.Contains(pythagoras, Ids(inGeneral));
			Assert.DoesNotContain(hastings, Ids(inGeneral));
			Assert.Contains(hastings, Ids(DataAccess.GetFactsForTree(-1, -1, -1, -1)));

			int classId, assignment = NewAssignment(out classId);
			DataAccess.InsUpdFactAssignment(pythagoras, assignment);
			// The same link is inserted twice, yet the next check expects one row, so a repeated
			// InsUpdFactAssignment must not duplicate the link.
			DataAccess.InsUpdFactAssignment(pythagoras, assignment);
			Assert.Equal(new[] { pythagoras }, Ids(DataAccess.GetFactsForTree(-1, -1, assignment, -1)));
			// Filtering by class reaches the fact through the assignment NewAssignment made for
			// that class.
			Assert.Equal(new[] { pythagoras }, Ids(DataAccess.GetFactsForTree(-1, -1, -1, classId)));
			Assert.Equal("Pythagoras " + tag, Rows(DataAccess.GetFactsForAssignment(assignment)).Single()["Label"]);

			// Search by label, by description, by subject and by collection (-2: General's combo row).
			Assert.Equal(new[] { hastings }, Ids(DataAccess.GetFactsSearchResults("Hastings " + tag, true, false, -1, -1)));
			Assert.Empty(DataAccess.GetFactsSearchResults("conquest " + tag, true, false, -1, -1).Rows);
			Assert.Equal(new[] { hastings }, Ids(DataAccess.GetFactsSearchResults("conquest " + tag, false, true, -1, -1)));
			// The tag occurs in both labels, so the subject filter alone decides the result; the
			// collection filter on the next line keeps only hastings.
			Assert.Equal(new[] { hastings, pythagoras }, Ids(DataAccess.GetFactsSearchResults(tag, true, true, subject, -1)));
			Assert.Equal(new[] { hastings }, Ids(DataAccess.GetFactsSearchResults(tag, true, true, -1, collectionId)));
			// -2 selects the facts kept outside any collection table, which leaves pythagoras.
			Assert.Equal(new[] { pythagoras }, Ids(DataAccess.GetFactsSearchResults(tag, true, true, -1, -2)));
			Assert.Contains(Rows(DataAccess.GetAllCollectionsForCombo()), r => (string)r["Name"] == collection);

			// Deleting a fact of a collection: its row in the collection table first, as the grid does.
			DataAccess.DeleteFromDynamicTable(collection, hastings);
			DataAccess.DeleteFact(hastings);
			Assert.Equal(new[] { pythagoras }, Ids(DataAccess.GetFactsForTree(subject, -1, -1, -1)));

			DataAccess.DeleteFact(pythagoras);
			// Deleting the fact also removes its assignment link, so the assignment lists nothing.
			Assert.Empty(DataAccess.GetFactsForAssignment(assignment).Rows);
			DataAccess.DeleteCollectionStructure(collectionId);
			// The structure rows go first, then the table itself is dropped.
			DataAccess.DeleteCollectionTbl("DROP TABLE dbo.[" + collection + "]");
		}

		[Fact]
		public void CollectionIsCreatedFilledRenamedAlteredAndDeleted()
		{
			string tag = Unique();
			string name = "Coll " + tag;
			int id = DataAccess.CreateCollection(name);
			// The arguments are id, field name, data type id, size, default and caption. The type
			// ids map as GetDataTypes shows below: 1 Int, 2 Varchar, 3 DateTime.
			DataAccess.CreateCollectionStructure(id, "Place", 2, 40, "Unknown", "Where");
			DataAccess.CreateCollectionStructure(id, "Dead", 1, 4, "0", "Casualties");
			// The statement as NewCollection builds it.
			DataAccess.CreateCollectionTbl("CREATE TABLE dbo.[" + name + "]([Place] Varchar(40) DEFAULT('Unknown'),[Dead] Int DEFAULT('0'),FactId INT References dbo.Fact(Id))");

			Assert.Contains(Rows(DataAccess.GetAllCollections(false)), r => Convert.ToInt32(r["Id"]) == id && (string)r["Name"] == name);
			Assert.DoesNotContain(Rows(DataAccess.GetAllCollections(false)), r => (string)r["Name"] == "General");
			Assert.Contains(Rows(DataAccess.GetAllCollections(true)), r => (string)r["Name"] == "General");
			DataTable details = DataAccess.GetCollectionDetails(id);
			Assert.Equal(new[] { "Place", "Dead" }, Rows(details).Select(r => (string)r["FieldName"]));
			DataRow placeField = details.Rows[0];
			Assert.Equal(2, Convert.ToInt32(placeField["DataType"]));
			Assert.Equal(40, Convert.ToInt32(placeField["Size"]));
			Assert.Equal("Where", placeField["Caption"]);
			Assert.Equal("Unknown", placeField["DefaultValue"]);
			// Key -1 gives an empty table that keeps the full schema; new structure rows are made
			// from details the same way.
			DataTable template = DataAccess.GetCollectionDetails(-1);
			Assert.Empty(template.Rows);
			Assert.Equal(new[] { "Id", "FieldName", "DataType", "Size", "Caption", "DefaultValue" }, template.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
			DataTable types = DataAccess.GetDataTypes();
			Assert.Equal(new[] { "Int", "Varchar", "DateTime" }, new[] { 1, 2, 3 }.Select(t => (string)types.Select("Id = " + t).Single()["Name"]));

			// Rows written through the collection table's own statements; omitted columns take
			// their defaults.
			int fact = DataAccess.CreateNewFact("Hastings", "1066", "", -1, id);
			// AddRow writes only FactId, so Place and Dead come back holding their defaults,
			// Unknown and 0.
			Assert.Equal("Unknown", AddRow(name, fact)["Place"]);
			Assert.Equal(0, Convert.ToInt32(ReadRow(name, fact)["Dead"]));
			// Clone copies the schema without rows, so the table handed to UpdateDynamicTable
			// holds only the one edited row.
			DataTable row = DataAccess.GetDataSetTM("Select * from dbo.[" + name + "]").Clone();
			row.Rows.Add(row.NewRow());
			row.Rows[0]["Place"] = "Sussex";
			row.Rows[0]["Dead"] = 5000;
			row.Rows[0]["FactId"] = fact;
			DataAccess.UpdateDynamicTable(row, name, fact);
			Assert.Equal("Sussex", ReadRow(name, fact)["Place"]);
			Assert.Equal(5000, Convert.ToInt32(ReadRow(name, fact)["Dead"]));
			// IsFactAssociated stays true while any fact still has a row in the collection.
			Assert.True(DataAccess.IsFactAssociated(id));

			// Rename: the collection row, then its table (sp_rename).
			string renamed = "Wars " + tag;
			DataAccess.UpdateCollectionName(id, renamed);
			DataAccess.UpdateTableName(name, renamed);
			Assert.Contains(Rows(DataAccess.GetAllCollections(false)), r => Convert.ToInt32(r["Id"]) == id && (string)r["Name"] == renamed);
			// Reading under the new name shows that the table was renamed with its data intact.
			Assert.Equal("Sussex", ReadRow(renamed, fact)["Place"]);

			// A new column, with its default inline; the size of a varchar without one becomes 50.
			DataRow notes = details.NewRow();
			notes["FieldName"] = "Notes";
			notes["DataType"] = 2;
			notes["DefaultValue"] = "none";
			DataAccess.AlterColumn(notes, renamed, "Varchar", true);
			Assert.Equal(50, Convert.ToInt32(notes["Size"]));
			// AlterColumn changes only the table, so the structure row for the new field is added
			// separately.
			DataAccess.CreateCollectionStructure(id, "Notes", 2, 50, "none", "Notes");
			int second = DataAccess.CreateNewFact("Crecy", "1346", "", -1, id);
			Assert.Equal("none", AddRow(renamed, second)["Notes"]);

			// A changed column: wider, and its default constraint dropped and made again, twice.
			placeField["Size"] = 80;
			placeField["DefaultValue"] = "Kent";
			DataAccess.AlterColumn(placeField, renamed, "Varchar", false);
			DataAccess.UpdateCollectionStructureCol(Convert.ToInt32(placeField["Id"]), 80, "Kent", "Where");
			int third = DataAccess.CreateNewFact("Agincourt", "1415", "", -1, id);
			Assert.Equal("Kent", AddRow(renamed, third)["Place"]);
			// This second AlterColumn changes only the table's default. The structure row keeps
			// Kent, as the checks on placeStored show.
			placeField["DefaultValue"] = "Essex";
			DataAccess.AlterColumn(placeField, renamed, "Varchar", false);
			int fourth = DataAccess.CreateNewFact("Maldon", "991", "", -1, id);
			Assert.Equal("Essex", AddRow(renamed, fourth)["Place"]);
			row = DataAccess.GetDataSetTM("Select * from dbo.[" + renamed + "]").Clone();
			row.Rows.Add(row.NewRow());
			// Seventy characters fit only because Place was widened past its original 40.
			row.Rows[0]["Place"] = new string('x', 70);
			row.Rows[0]["FactId"] = fourth;
			DataAccess.UpdateDynamicTable(row, renamed, fourth);
			Assert.Equal(70, ((string)ReadRow(renamed, fourth)["Place"]).Length);
			DataRow placeStored = Rows(DataAccess.GetCollectionDetails(id)).Single(r => (string)r["FieldName"] == "Place");
			Assert.Equal(80, Convert.ToInt32(placeStored["Size"]));
			Assert.Equal("Kent", placeStored["DefaultValue"]);

			// A deleted column: its default constraint, the column, its structure row.
			DataAccess.DropDefaultValueConstraint("Notes", renamed);
			DataAccess.DropCloumn("Notes", renamed);
			DataAccess.DeleteCollectionStructureCol(Convert.ToInt32(Rows(DataAccess.GetCollectionDetails(id)).Single(r => (string)r["FieldName"] == "Notes")["Id"]));
			Assert.False(DataAccess.GetDataSetTM("Select * from dbo.[" + renamed + "]").Columns.Contains("Notes"));
			Assert.Equal(new[] { "Place", "Dead" }, Rows(DataAccess.GetCollectionDetails(id)).Select(r => (string)r["FieldName"]));

			// Delete: refused while facts use it, as InfoManagerForm checks; then structure and table.
			foreach (int f in new[] { fact, second, third, fourth })
			{
				DataAccess.DeleteFromDynamicTable(renamed, f);
				DataAccess.DeleteFact(f);
			}
			Assert.Empty(DataAccess.GetDataSetTM("Select * from dbo.[" + renamed + "]").Rows);
			// Once no fact uses the collection, IsFactAssociated returns false and the collection
			// may be deleted.
			Assert.False(DataAccess.IsFactAssociated(id));
			DataAccess.DeleteCollectionStructure(id);
			// A closing bracket in the name is doubled, the T-SQL way to escape it inside a
			// bracketed identifier.
			DataAccess.DeleteCollectionTbl("DROP TABLE dbo.[" + renamed.Replace("]", "]]") + "]");
			Assert.DoesNotContain(Rows(DataAccess.GetAllCollections(true)), r => Convert.ToInt32(r["Id"]) == id);
			Assert.Empty(DataAccess.GetCollectionDetails(id).Rows);
		}

		[Fact]
		public void FlashCardDeckKeepsItsCardsInSortOrder()
		{
			string tag = Unique();
			// Given a name, UpdateDeckMaster creates a deck and returns its id; UpdateDeckName
			// then renames it by that id.
			int deck = DataAccess.UpdateDeckMaster("Biology " + tag);
			DataAccess.UpdateDeckName(deck, "Cells " + tag);
			Assert.Equal("Cells " + tag, DataAccess.GetDataSetTM("SELECT Id,Name FROM dbo.DeckMaster (NOLOCK)").Select("Id = " + deck).Single()["Name"]);

			int fact = DataAccess.CreateNewFact("Mitosis " + tag, "prophase\nmetaphase", "", -1);
			// Adds the fact as the deck's first card. The label and description become RTF text,
			// and the newline turns into " \par ", as the checks below expect.
			DataAccess.GetAssociationToDeck(deck, fact);
			DataAccess.InsertNewCardSet(deck, "front 2", "back 2");
			DataAccess.InsertNewCardSet(deck, "front 3", "back 3");
			DataTable cards = DataAccess.GetFlashCardsTbl(deck);
			// Card columns are 0 id, 1 front, 2 back and 3 sort order; the three cards are
			// numbered 1, 2 and 3 in the order they were added.
			Assert.Equal(new[] { 1, 2, 3 }, Rows(cards).Select(r => Convert.ToInt32(r["SortOrder"])));
			Assert.Contains("Mitosis " + tag + "\\par}", (string)cards.Rows[0][1]);
			Assert.Contains("prophase \\par metaphase", (string)cards.Rows[0][2]);
			Assert.Equal("front 2", cards.Rows[1][1]);

			int card2 = Convert.ToInt32(cards.Rows[1][0]), card3 = Convert.ToInt32(cards.Rows[2][0]);
			DataAccess.UpdateCardSet(card3, "front 3'", "back 3'");
			// Deleting the first card renumbers the other two to sort orders 1 and 2.
			DataAccess.DeleteCardSet(Convert.ToInt32(cards.Rows[0][0]));
			DataRow[] left = DataAccess.GetFlashCardsForDeck(deck);
			Assert.Equal(new[] { card2, card3 }, left.Select(r => Convert.ToInt32(r[0])));
			Assert.Equal(new[] { 1, 2 }, left.Select(r => Convert.ToInt32(r[3])));
			Assert.Equal("back 3'", left[1][2]);
			// Deck -1 gives an empty table with the four card columns.
			Assert.Equal(4, DataAccess.GetFlashCardsTbl(-1).Columns.Count);

			DataAccess.DeleteDeck(deck);
			// DeleteDeck removes the deck's cards along with its DeckMaster row.
			Assert.Empty(DataAccess.GetFlashCardsTbl(deck).Rows);
			Assert.Empty(DataAccess.GetDataSetTM("SELECT Id,Name FROM dbo.DeckMaster (NOLOCK)").Select("Id = " + deck));
			DataAccess.DeleteFact(fact);
		}

		[Fact]
		public void ReferencesAreStoredLoadedSearchedAndLinked()
		{
			string tag = Unique();
			AlroNorSetTM ds = new AlroNorSetTM();
			AlroNorSetTM.biblioRow war = NewCitation(ds, "War and Peace " + tag, "Tolstoy, Leo; Maude" + tag);
			AlroNorSetTM.biblioRow anna = NewCitation(ds, "Anna Karenina " + tag, "Tolstoy, Leo");
			// A new row carries a negative key until StoreCitations writes it.
			Assert.True(war.Ref_key < 0);
			new BiblioDB(ds).StoreCitations();
			// The -1 placeholders were replaced by the keys the database gave (SELECT @@identity).
			int warKey = war.Ref_key, annaKey = anna.Ref_key;
			Assert.True(warKey > 0 && annaKey > 0 && warKey != annaKey);

			// A BiblioDB made without a dataset loads from the database, so these reads see only
			// what was stored.
			AlroNorSetTM.biblioRow loaded = new BiblioDB().GetCitationByKey(warKey);
			Assert.Equal(war.Title, loaded.Title);
			Assert.Equal("9780140447934", loaded.Isbn);
			Assert.NotNull(new BiblioDB().GetAllCitations().FindByRef_key(annaKey));
			Assert.NotNull(new BiblioDB().GetCitationsByType(3).FindByRef_key(warKey));

			// Search takes the title, whether the title must start with that text, the authors,
			// whether all authors must match, and an optional type. Without the starts-with flag,
			// the tag matches anywhere in both titles, and "Tolstoy" matches both citations.
			Assert.Equal(new[] { warKey, annaKey }.OrderBy(k => k), Keys(Search(tag, false, new[] { "Tolstoy" }, true, null)));
			// With all authors required, only war has both "Maude" + tag and "Tolstoy." among its
			// authors.
			Assert.Equal(new[] { warKey }, Keys(Search(tag, false, new[] { "Maude" + tag, "Tolstoy." }, true, null)));
			// With any author enough, the "Maude" + tag entry alone selects war; the next line
			// requires "Nobody" + tag as well and so finds nothing.
			Assert.Equal(new[] { warKey }, Keys(Search(tag, false, new[] { "Maude" + tag, "Nobody" + tag }, false, null)));
			Assert.Empty(Keys(Search(tag, false, new[] { "Maude" + tag, "Nobody" + tag }, true, null)));
			// The full title as a prefix, together with type 3, selects only anna.
			Assert.Equal(new[] { annaKey }, Keys(Search("Anna Karenina " + tag, true, new string[0], true, 3)));

			int classId, assignment = NewAssignment(out classId);
			DataAccess.InsUpdRefAssignment(warKey, assignment);
			// The repeated insert still leaves one linked citation.
			DataAccess.InsUpdRefAssignment(warKey, assignment);
			Assert.Equal(new[] { warKey }, Keys(new BiblioDB().GetCitationsForAssignment(assignment)));
			Assert.Equal(new[] { warKey }, Keys(new BiblioDB().GetCitationsForClass(classId)));
			// GetRefsForAssignment returns the link with ReferenceId, RefType, Title and Authors.
			DataRow linked = Rows(DataAccess.GetRefsForAssignment(assignment)).Single();
			Assert.Equal(warKey, Convert.ToInt32(linked["ReferenceId"]));
			Assert.Equal("Book", linked["RefType"]);
			Assert.Equal(war.Title, linked["Title"]);
			Assert.Equal(war.Authors, linked["Authors"]);

			int fact = DataAccess.CreateNewFact("Levin " + tag, "", "", -1);
			DataAccess.InsertFactReference(fact, annaKey, "Book");
			Assert.Equal(new[] { annaKey }, Keys(new BiblioDB().GetCitationsForFact(fact)));

			war.Title = "War and Peace, revised " + tag;
			anna.Delete();
			// The same dataset now holds one modified row and one deleted row, so StoreCitations
			// writes an update and a delete.
			new BiblioDB(ds).StoreCitations();
			Assert.Equal("War and Peace, revised " + tag, new BiblioDB().GetCitationByKey(warKey).Title);
			// GetCitationByKey returns null for a key that no longer exists, whereas
			// DateDB.GetDate throws below.
			Assert.Null(new BiblioDB().GetCitationByKey(annaKey));
			DataAccess.DeleteFact(fact);
		}

		[Fact]
		public void DatesAndCitationColumnTypesLoad()
		{
			AlroNorSetTM ds = new AlroNorSetTM();
			AlroNorSetTM.datesRow date = ds.dates.NewdatesRow();
			date.Year = 1869;
			date.Month = 3;
			date.Day_of_Month = 1;
			date.Is_Approx = true;
			date.Is_AD = true;
			date.Is_BC = false;
			date.Is_Gregorian = true;
			ds.dates.Rows.Add(date);
			// StoreDates replaces the new row's placeholder with the stored Date_Key, which is
			// read on the next line.
			new DateDB(ds).StoreDates();
			int key = date.Date_Key;
			Assert.True(key > 0);
			AlroNorSetTM.datesRow loaded = new DateDB(new AlroNorSetTM()).GetDate(key);
			Assert.Equal(1869, loaded.Year);
			Assert.Equal(3, loaded.Month);
			Assert.True(loaded.Is_Approx);
			Assert.NotNull(new DateDB(new AlroNorSetTM()).GetAllDates().FindByDate_Key(key));
			date.Delete();
			new DateDB(ds).StoreDates();
			// Assert.Throws<Exception> requires an exception of exactly that type, not a subclass.
			Assert.Throws<Exception>(() => new DateDB(new AlroNorSetTM()).GetDate(key));

			// LookupColumnType maps a biblio column name to the kind of value it holds; Ref_key
			// has none.
			Assert.Equal(CitationFieldDataType.ISBN, CitationColumnsCache.LookupColumnType("Isbn"));
			Assert.Equal(CitationFieldDataType.Author, CitationColumnsCache.LookupColumnType("Authors"));
			Assert.Equal(CitationFieldDataType.String, CitationColumnsCache.LookupColumnType("Title"));
			Assert.Equal(CitationFieldDataType.PageRange, CitationColumnsCache.LookupColumnType("Page_start"));
			Assert.Equal(CitationFieldDataType.Date, CitationColumnsCache.LookupColumnType("Date_pub"));
			Assert.Equal(CitationFieldDataType.None, CitationColumnsCache.LookupColumnType("Ref_key"));
			Assert.Equal(44, new CitationColumnsDB().LoadColumnDatatypes().Rows.Count);
		}

		[Fact]
		public void ReportListsReturnTheirRowsForADateRange()
		{
			string tag = Unique();
			// A range from yesterday to tomorrow covers the rows created now; the range built from
			// longAgo alone covers none of them.
			DateTime from = DateTime.Today.AddDays(-1), to = DateTime.Today.AddDays(1);
			DateTime longAgo = new DateTime(2001, 1, 1);

			// The fixed lists: FenveRix ParentType ids (AssignmentRpt preselects 2) and ReferenceRpt's.
			DataTable factParents = DataAccess.GetAllFactParentTypes();
			// Both parent type lists begin with -1 and hold the same ids.
			Assert.Equal(new[] { -1, 1, 2, 3, 4 }, Rows(factParents).Select(r => (int)r["Id"]));
			Assert.Equal("Class", factParents.Select("Id = 2").Single()["Name"]);
			Assert.Equal(new[] { -1, 1, 2, 3, 4 }, Rows(DataAccess.GetAllRefParentTypes()).Select(r => Convert.ToInt32(r["Id"])));

			int subject = DataAccess.CreateSubject("Report subject " + tag);
			int classId, assignment = NewAssignment(out classId);
			int fact = DataAccess.CreateNewFact("Report fact " + tag, "desc", "2024", subject);
			DataAccess.InsUpdFactAssignment(fact, assignment);
			AlroNorSetTM ds = new AlroNorSetTM();
			ds.authors.AddauthorsRow("Author " + tag);
			// The author is stored first so that GetAllAuthors lists it and the citation's Authors
			// text names it.
			new AuthorsDB(ds).StoreAuthors();
			AlroNorSetTM.biblioRow citation = NewCitation(ds, "Report title " + tag, "Author " + tag);
			new BiblioDB(ds).StoreCitations();
			// Ref_key holds the database key by now, because StoreCitations ran on the line above.
			DataAccess.InsUpdRefAssignment(citation.Ref_key, assignment);

			// Name lists: "<All>" (-1) first.
			Assert.Equal(-1, Convert.ToInt32(DataAccess.GetAllSubjects().Rows[0]["Id"]));
			Assert.Contains(Rows(DataAccess.GetAllSubjects()), r => Convert.ToInt32(r["Id"]) == subject && (string)r["Name"] == "Report subject " + tag);
			Assert.Contains(Rows(DataAccess.GetAllCollectionsForRpt()), r => (string)r["Name"] == "General");
			Assert.Contains(Rows(DataAccess.GetAllRefTypes()), r => Convert.ToInt32(r["Id"]) == 3);
			Assert.Contains(Rows(DataAccess.GetAllAuthors()), r => (string)r["Name"] == "Author " + tag);
			int general = Convert.ToInt32(Rows(DataAccess.GetAllCollectionsForRpt()).Single(r => (string)r["Name"] == "General")["Id"]);

			// Fact reports: CollectionName, Label, Description, FactDate.
			DataRow reported = Rows(DataAccess.GetFactsBySubjectForRpt(subject, from, to)).Single();
			// The fact was given no collection, so it is reported under General.
			Assert.Equal(new object[] { "General", "Report fact " + tag, "desc", "2024" },
				new[] { "CollectionName", "Label", "Description", "FactDate" }.Select(c => reported[c]));
			Assert.Empty(DataAccess.GetFactsBySubjectForRpt(subject, longAgo, longAgo).Rows);
			Assert.Contains(Labels(DataAccess.GetFactsForRpt(-1, -1, -1, -1, from, to)), l => l == "Report fact " + tag);
			Assert.Contains(Labels(DataAccess.GetFactsByCollectionForRpt(general, from, to)), l => l == "Report fact " + tag);
			Assert.Equal(new[] { "Report fact " + tag }, Labels(DataAccess.GetFactsByAssignForRpt(assignment, from, to)));
			Assert.Equal(new[] { "Report fact " + tag }, Labels(DataAccess.GetFactsByClassForRpt(classId, from, to)));

			// Reference reports: RefType, Title, Authors, Classname.
			DataRow byAssignment = Rows(DataAccess.GetRefsByAssignForRpt(assignment, from, to)).Single();
			Assert.Equal("Report title " + tag, byAssignment["Title"]);
			Assert.Equal("Book", byAssignment["RefType"]);
			Assert.Equal("Author " + tag, byAssignment["Authors"]);
			// Classname is the Department, a space, then the Class_id, so NewAssignment's "Dept"
			// appears in front of the class id.
			Assert.Equal("Dept " + DataAccess.GetClassDetails(classId).Rows[0]["Class_id"], byAssignment["Classname"]);
			Assert.Equal("Report title " + tag, Rows(DataAccess.GetRefsByClassForRpt(classId, from, to)).Single()["Title"]);
			Assert.Contains(Rows(DataAccess.GetRefsByTypeForRpt(-1, from, to)), r => (string)r["Title"] == "Report title " + tag);
			Assert.Contains(Rows(DataAccess.GetRefsByTypeForRpt(3, from, to)), r => (string)r["Title"] == "Report title " + tag);
			Assert.Equal("Report title " + tag, Rows(DataAccess.GetRefsByAuthorForRpt("Author " + tag, from, to)).Single()["Title"]);
			Assert.Empty(DataAccess.GetRefsByAuthorForRpt("Author " + tag, longAgo, longAgo).Rows);

			// Only the fact is deleted here; the subject, class, assignment, author and citation
			// stay in the database.
			DataAccess.DeleteFact(fact);
		}

		// ----------------------------------------------------------------------------------------

		private static DataRow[] Rows(DataTable table)
		{
			return table.Rows.Cast<DataRow>().ToArray();
		}

		private static int[] Ids(DataTable facts)
		{
			// Sorted ascending, so two lists compare equal whatever order the query returned.
			return Rows(facts).Select(r => Convert.ToInt32(r["Id"])).OrderBy(i => i).ToArray();
		}

		private static string[] Labels(DataTable facts)
		{
			// Unlike Ids, this keeps the query's row order.
			return Rows(facts).Select(r => (string)r["Label"]).ToArray();
		}

		private static int[] Keys(AlroNorSetTM.biblioDataTable citations)
		{
			// Sorted like Ids, so citation lists compare regardless of order.
			return citations.Rows.Cast<AlroNorSetTM.biblioRow>().Select(r => r.Ref_key).OrderBy(k => k).ToArray();
		}

		// A class and one of its assignments in tmdb, through AlroNor's TMDB calls.
		private static int NewAssignment(out int classId)
		{
			// Only the first eight characters of Unique are used, for both the Class_id and the
			// names.
			string tag = Unique().Substring(0, 8);
			DataTable classes = DataAccess.GetClassDetails(-1);
			DataRow cls = classes.NewRow();
			cls["Term"] = 0;
			cls["Department"] = "Dept";
			cls["Class_id"] = tag;
			cls["Class_description"] = "Class " + tag;
			cls["OverrideTermDates"] = false;
			// CreateClass returns the new key, which reaches the caller through the out parameter
			// and becomes the assignment's Class_key.
			classId = DataAccess.CreateClass(cls);
			DataTable assignments = DataAccess.GetAssignmentDetails(-1);
			DataRow a = assignments.NewRow();
			a["Assignment"] = "Essay " + tag;
			a["Class_key"] = classId;
			a["Completed"] = false;
			a["Due_date"] = DateTime.Today;
			assignments.Rows.Add(a);
			// Returns the assignment's key; the due date is today, inside the report tests' date
			// range.
			return DataAccess.InsAssignment(assignments);
		}

		private static AlroNorSetTM.biblioRow NewCitation(AlroNorSetTM ds, string title, string authors)
		{
			AlroNorSetTM.biblioRow row = ds.biblio.NewbiblioRow();
			row.Title = title;
			row.Authors = authors;
			row.Ref_type = "Book";
			row.Ref_type_ID = 3;
			row.Isbn = "9780140447934";
			row.Date_input = DateTime.Now;
			// The row is only added to the dataset; it gets a database key once a BiblioDB built
			// on ds calls StoreCitations.
			ds.biblio.Rows.Add(row);
			return row;
		}

		private static AlroNorSetTM.biblioDataTable Search(string title, bool startsWith, string[] authors, bool allAuthors, int? type)
		{
			CitationSearchCriteria criteria = new CitationSearchCriteria();
			criteria.Title = title;
			criteria.TitleMustStartWithTitleText = startsWith;
			criteria.Authors = authors;
			criteria.AllAuthorsMustBePresent = allAuthors;
			// PublicationType is set only when a type is given, so null leaves the criteria's own
			// value in place.
			if (type.HasValue)
				criteria.PublicationType = type.Value;
			return new BiblioDB().SearchCitations(criteria);
		}

		// A row of the collection table with only its FactId given, read back.
		private static DataRow AddRow(string collection, int fact)
		{
			// Clone gives an empty table with the collection's columns, so the insert writes only
			// this one row.
			DataTable table = DataAccess.GetDataSetTM("Select * from dbo.[" + collection + "]").Clone();
			table.Rows.Add(table.NewRow());
			table.Rows[0]["FactId"] = fact;
			DataAccess.InsertIntoDynamicTable(table, collection);
			return ReadRow(collection, fact);
		}

		private static DataRow ReadRow(string collection, int fact)
		{
			// Single throws unless exactly one row has this FactId.
			return DataAccess.GetDataSetTM("Select * from dbo.[" + collection + "]").Select("FactId = " + fact).Single();
		}
	}
}
