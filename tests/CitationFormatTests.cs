using System.Collections;
using AlroNor;
using AlroNor.NullableTypes;
using BelreLix.ReferenceBuilder;
using CalvaZo;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// The reference styles shipped in XMLdefs (APA, MLA), which ReferenceFormats reads from beside
	/// the assemblies, formatting rows of the typed biblio table as the reference manager and the
	/// citation picker do; and the string and date helpers of CalvaZo on the cases their callers use.
	/// </summary>
	public class CitationFormatTests
	{
		private const string TwoAuthors = "Kernighan, Brian W.; Ritchie, Dennis M.";

		private static AlroNorSetTM.biblioRow Book(string authors)
		{
			AlroNorSetTM.biblioRow row = new AlroNorSetTM().biblio.NewbiblioRow();
			row.Ref_type_ID = 3;
			if (authors != null) row.Authors = authors;
			row.Title = "The C Programming Language";
			row.Edition = "2nd";
			row.Place_pub = "Englewood Cliffs";
			row.Publisher = "Prentice Hall";
			row.Date_pub = "1988";
			return row;
		}

		private static AlroNorSetTM.biblioRow Article()
		{
			AlroNorSetTM.biblioRow row = new AlroNorSetTM().biblio.NewbiblioRow();
			row.Ref_type_ID = 1;
			row.Authors = "Dijkstra, Edsger W.";
			row.Title = "Go To Statement Considered Harmful";
			row.Periodical_title = "Communications of the ACM";
			row.Volume = "11";
			row.Issue = "3";
			row.Page_start = 147;
			row.Page_end = 148;
			row.Date_pub = "1968";
			return row;
		}

		// As CitationPicker does when the user gives a page: @StartPage holds a NullableInt32.
		private static string InText(string style, AlroNorSetTM.biblioRow row, int page)
		{
			Hashtable parameters = new Hashtable();
			parameters["@StartPage"] = (NullableInt32)page;
			return ReferenceFormats.FormatInTextCitation(ReferenceFormats.Formats.Styles[style], row, parameters).CitationRTF;
		}

		[Fact]
		public void ApaAndMlaFormatBooksArticlesAndInTextCitations()
		{
			Assert.Equal(@"Kernighan, B. W., & Ritchie, D. M. (1988). \i The C Programming Language\i0  (2nd ed.). Englewood Cliffs: Prentice Hall.",
				ReferenceFormats.FormatCitation("APA", Book(TwoAuthors)).CitationRTF);
			Assert.Equal(@"Dijkstra, E. W. (1968). Go To Statement Considered Harmful. \i Communications of the ACM\i0 , \i 11\i0 (3), 147-148.",
				ReferenceFormats.FormatCitation("APA", Article()).CitationRTF);
			Assert.Equal("(Kernighan & Ritchie, 1988, 12)", InText("APA", Book(TwoAuthors), 12));
			Assert.Equal("(Kernighan et al., 1988, 12)", InText("APA", Book(TwoAuthors + "; Pike, Rob"), 12));
			Assert.Equal(@"Kernighan, Brian W., and Dennis M. Ritchie. \i The C Programming Language\i0 . 2nd ed. Englewood Cliffs: Prentice Hall, 1988.",
				ReferenceFormats.FormatCitation("MLA", Book(TwoAuthors)).CitationRTF);
			Assert.Equal(@"Dijkstra, Edsger W. ""Go To Statement Considered Harmful."" \i Communications of the ACM\i0  11.3 (1968): 147-148.",
				ReferenceFormats.FormatCitation("MLA", Article()).CitationRTF);
			Assert.Equal("(Kernighan and Ritchie 12)", InText("MLA", Book(TwoAuthors), 12));
		}

		[Fact]
		public void AWorkWithoutAuthorsIsCitedByItsTitleInRtf()
		{
			// The full reference leaves the authors out; the in-text citation names the title in
			// italics, written as RTF like the full reference, not with internal markers.
			Assert.Equal(@"(1988). \i The C Programming Language\i0  (2nd ed.). Englewood Cliffs: Prentice Hall.",
				ReferenceFormats.FormatCitation("APA", Book(null)).CitationRTF);
			Assert.Equal(@"(\i The C Programming Language\i0 , 1988, 12)", InText("APA", Book(null), 12));
			Assert.Equal(@"(\i The C Programming Language\i0  12)", InText("MLA", Book(null), 12));
		}

		[Fact]
		public void StringUtilsTidySplitAndFormatAuthorLists()
		{
			// AuthorsEditor: tidy the typed list, split it, format each name, join it again.
			string tidied = StringUtils.TidyList("smith,james ;; j jones:", ";|:", "; ");
			Assert.Equal("smith,james; j jones", tidied);
			string[] authors = StringUtils.TokenizeStringIgnoringDelimetersAndWhiteSpace(tidied, ";");
			for (int i = 0; i < authors.Length; i++) authors[i] = StringUtils.FormatName(authors[i]);
			Assert.Equal("Smith, James; J. Jones", StringUtils.CreateDelimitedList(authors, "; "));
			// A name typed in capitals is put in normal case; one in mixed case is kept.
			Assert.Equal(new[] { "Smith, John", "McDonald, Ann" }, new[] { StringUtils.FormatName("SMITH, JOHN"), StringUtils.FormatName("McDonald, Ann") });
			// AuthorListFormatter: one name into last and given names.
			Assert.Equal(new string[] { "Kernighan", "Brian W." }, StringUtils.SplitCommaSeparatedList("Kernighan, Brian W."));
			// FormsValidator, messages and term names.
			Assert.Equal(" * Name\n * Date", StringUtils.CreateStringWithNewlines(new string[] { "Name", "Date" }, " * "));
			Assert.Equal("Delete Smith from the list?", StringUtils.GenerateMessageString("Delete ^ from ^?", "Smith", "the list"));
			Assert.Equal("2nd 11th 23rd", StringUtils.AddNumericPostFix(2) + " " + StringUtils.AddNumericPostFix(11) + " " + StringUtils.AddNumericPostFix(23));
		}

		[Fact]
		public void FuzzyDateFormatterUsesTheFirstFormatTheDateFills()
		{
			AlroNorSetTM.datesRow date = new AlroNorSetTM().dates.NewdatesRow();
			date.Month = 9;
			date.Year = 1968;
			date.Is_BC = false;
			date.Is_AD = false;
			// DateFormatter's UniversalFormat and YearMonthDate lists: no day, so the second format.
			Assert.Equal("Sep. 1968", FuzzyDateFormatter.FormatDate(date, "d MMsf yyyy", "MMsf yyyy", "yyyy", "d MMsf"));
			Assert.Equal("1968, September", FuzzyDateFormatter.FormatDate(date, "yyyy\',\' MMMM d", "yyyy, MMMM", "\'????\', MMMM d"));
			// The grids' form.
			Assert.Equal("September 1968", FuzzyDateFormatter.FormatDate(date));
		}
	}
}
