/*
 * Tests finding references: rows are written straight to the database through BiblioDB, then the
 * Reference Manager, the Library of Congress and Amazon searches and the reference picker are
 * driven by filling their controls and pressing their buttons, and their grids and prefilled
 * fields are read back. Dialog chains run inside Answering, with an On handler for each window in
 * the order it opens, and the list Answering returns is compared with the captions and messages
 * the chain is expected to show. A per-test tag keeps stored titles apart from rows left by other
 * runs, and Keys taken before and after a save isolates the one new reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlroNor;
using BelreLix;
using BelreLix.Grid;
using BelreLix.ReferenceBuilder;
using Syncfusion.Windows.Forms.Grid;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// Finding references: the Reference Manager's own search panel over the database, the Library
	// of Congress and Amazon searches through the web services stand-in (reached as http_proxy), and
	// the reference picker the documents open to cite a reference.
	public class ReferenceSearchTests : SuiteTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own eight hex digits;
		/// the "N" format has no hyphens.
		/// </summary>
		readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

		ReferenceManagerForm Open()
		{
			return Open<ReferenceManagerForm>(main, "View", "Reference Manager");
		}

		static List<string> Titles(GridDataBoundGrid grid)
		{
			// Grid rows are read from 1, and the titles are sorted so the comparisons do not
			// depend on the grid's order.
			return Enumerable.Range(1, grid.Model.RowCount).Select(r => grid.Model[r, 2].Text).OrderBy(t => t).ToList();
		}

		/// <summary>
		/// Builds one row in a fresh dataset and writes it with StoreCitations; the picker test
		/// later relies on the returned row's Ref_key matching the stored reference. Type 3 shows
		/// up as Book and type 1 is found under Journal Article.
		/// </summary>
		static AlroNorSetTM.biblioRow Store(int type, string title, string authors, string place = null, string publisher = null, string year = null)
		{
			AlroNorSetTM ds = new AlroNorSetTM();
			AlroNorSetTM.biblioRow row = ds.biblio.NewbiblioRow();
			row.Ref_type_ID = type;
			row.Title = title;
			row.Authors = authors;
			// The cast to object lets ?? pick between the string and DBNull.Value.
			row["Place_pub"] = (object)place ?? DBNull.Value;
			row["Publisher"] = (object)publisher ?? DBNull.Value;
			row["Date_pub"] = (object)year ?? DBNull.Value;
			row.Date_input = DateTime.Now;
			ds.biblio.Rows.Add(row);
			new BiblioDB(ds).StoreCitations();
			return row;
		}

		/// <summary>Fills the search panel as the user does and presses its Search button.</summary>
		static List<string> Search(SearchPanel panel, string title, string titleMode, string authors, string authorsMode, string type = null)
		{
			Find<TextBox>(panel, "txtTitle").Text = title;
			Find<ComboBox>(panel, "cbTitleSearchType").Text = titleMode;
			Find<TextBox>(panel, "txtAuthors").Text = authors;
			Find<ComboBox>(panel, "cbAuthorsSearchType").Text = authorsMode;
			// A type name is chosen only after the specified-type radio button is checked.
			if (type != null)
			{
				Find<RadioButton>(panel, "rbSpecifiedPublicationType").Checked = true;
				Find<ComboBox>(panel, "cbBibTypes").Text = type;
			}
			// A search that finds something is expected to return an empty list, and a failed one
			// its message.
			return Answering(Find<Button>(panel, "btnSearch").PerformClick);
		}

		[Fact]
		public void TheSearchPanelFindsReferencesByTitleAuthorsAndType()
		{
			Store(3, "Compilers " + tag, "Aho" + tag + ", Alfred; Ullman" + tag + ", Jeffrey");
			Store(3, "Modern Compilers " + tag, "Appel" + tag + ", Andrew");
			Store(1, "Compilers Revisited " + tag, "Aho" + tag + ", Alfred");
			ReferenceManagerForm manager = Open();
			Item(main.MainMenuStrip.Items, "References", "Search References").PerformClick();
			SearchPanel panel = Field<SearchPanel>(manager, "searchPanel");
			Assert.True(panel.Visible);
			GridDataBoundGrid grid = Field<GridDataBoundGrid>(manager, "gridBiblio");

			// Contains matches Compilers plus the tag and Modern Compilers plus the tag, but not
			// Compilers Revisited plus the tag, where other words sit between the two.
			Assert.Empty(Search(panel, "Compilers " + tag, "Contains", "", "At least one"));
			Assert.Equal(new[] { "Compilers " + tag, "Modern Compilers " + tag }, Titles(grid));
			// Starts with Compilers, together with the first tagged author, keeps the two rows
			// that author wrote, whatever comes after the word.
			Search(panel, "Compilers", "Starts with", "Aho" + tag, "At least one");
			Assert.Equal(new[] { "Compilers " + tag, "Compilers Revisited " + tag }, Titles(grid));
			// All of needs both authors, so only the first row remains; At least one, below, needs
			// either author, so it keeps the first and second rows.
			Search(panel, "", "Contains", "Aho" + tag + "; Ullman" + tag, "All of");
			Assert.Equal(new[] { "Compilers " + tag }, Titles(grid));
			Search(panel, "", "Contains", "Ullman" + tag + "; Appel" + tag, "At least one");
			Assert.Equal(new[] { "Compilers " + tag, "Modern Compilers " + tag }, Titles(grid));
			// Limiting the type leaves only the type 1 row among this author's two.
			Search(panel, "", "Contains", "Aho" + tag, "At least one", "Journal Article");
			Assert.Equal(new[] { "Compilers Revisited " + tag }, Titles(grid));

			// A failed search is expected to empty the grid, not leave the last result in it.
			Assert.Equal(new[] { "Search failed: No Reference(s) found.Please try a different search!" },
				Search(panel, "Dragon " + tag, "Contains", "", "At least one"));
			Assert.Empty(Titles(grid));
		}

		/// <summary>The texts of the editor's fields by their headings.</summary>
		static Dictionary<string, string> Fields(Control editor)
		{
			// Each field's heading label is its key; a date field gives its Date, and any other
			// field gives the text of the first text box at or below its second child.
			// ToDictionary throws if two fields share a heading.
			return AllControls(editor).OfType<CalvaZo.LabelledControlManager.LabelledControl>()
				.ToDictionary(l => l.Controls[0].Text, l => l.Controls[1] is CalvaZo.FuzzyDateParser ? ((CalvaZo.FuzzyDateParser)l.Controls[1]).Date
					: AllControls(l.Controls[1]).Prepend(l.Controls[1]).OfType<TextBoxBase>().First().Text);
		}

		static IEnumerable<Control> AllControls(Control parent)
		{
			// Depth first, with each control listed before its own children.
			return parent.Controls.Cast<Control>().SelectMany(c => AllControls(c).Prepend(c));
		}

		[Fact]
		public void ABookFoundInTheLibraryOfCongressIsAddedToTheReferences()
		{
			ReferenceManagerForm manager = Open();
			const string title = "The C Programming Language";
			// Rows with this title from earlier runs are recorded so the new one can be told apart
			// after saving.
			int[] before = Keys(title);
			List<string> found = null;
			Dictionary<string, string> prefilled = null;
			// Searching with empty criteria is expected to raise the criteria message first.
			// BeginInvoke lets each click run only after the handler returns and the window is up.
			// The second search double-clicks the first row, which opens the add-reference form
			// prefilled from the found book.
			Assert.Equal(new[] { "Search Library Of Congress", "ElneDor: Please enter search criteria", "Search Library Of Congress", "Add New Reference", "Search Library Of Congress" },
				Answering(() => Item(main.MainMenuStrip.Items, "References", "Search Library Of Congress").PerformClick(),
				On<CitationPicker>(p => p.BeginInvoke(new Action(Find<Button>(p, "btnSearch").PerformClick))),
				On<CitationPicker>(p =>
				{
					SearchPanel panel = Find<SearchPanel>(p, "searchPanel");
					Find<TextBox>(panel, "txtTitle").Text = "C Programming";
					Find<TextBox>(panel, "txtAuthors").Text = "Kernighan";
					Find<Button>(panel, "btnSearch").PerformClick();
					BiblioGrid grid = Find<BiblioGrid>(p, "gridCitations");
					found = Enumerable.Range(1, grid.Model.RowCount).Select(r => grid.Model[r, 1].FormattedText + " / " + grid.Model[r, 2].Text + " / " + grid.Model[r, 3].Text).ToList();
					p.BeginInvoke(new Action(() => Click(grid, 1, 2)));
				}),
				On<AddReferenceForm>(f =>
				{
					prefilled = Fields(f);
					f.BeginInvoke(new Action(Find<Button>(f, "btnSave").PerformClick));
				})));
			Assert.Equal(new[] { "Book / " + title + " / Kernighan, Brian W." }, found);
			Assert.Equal(new[] { title, "Englewood Cliffs, N.J.", "Prentice Hall", "1988", "0131103628", "2nd ed." },
				new[] { prefilled["Title"], prefilled["Place of publication"], prefilled["Publisher"], prefilled["Year"], prefilled["ISBN"], prefilled["Notes"] });
			// Exactly one key must be new; Single throws if the save added none or more than one.
			AlroNorSetTM.biblioRow stored = new BiblioDB().GetAllCitations().Cast<AlroNorSetTM.biblioRow>().Single(r => r.Ref_key == Keys(title).Except(before).Single());
			Assert.Equal(new object[] { 3, "Kernighan, Brian W.", "Prentice Hall", "Englewood Cliffs, N.J.", "1988", "0131103628", "2nd ed." },
				new object[] { stored.Ref_type_ID, stored.Authors, stored.Publisher, stored.Place_pub, stored.Date_pub, stored.Isbn, stored.Notes });
			// The manager lists every reference again when the search window closes.
			Assert.Contains(title, Titles(Field<GridDataBoundGrid>(manager, "gridBiblio")));
		}

		/// <summary>Clicks (or double-clicks) the row as the user does: the current cell moves there first.</summary>
		static void Click(GridDataBoundGrid grid, int row, int clicks = 1)
		{
			// Moving the current cell first makes the grid act on this row, as a real click would.
			grid.CurrentCell.MoveTo(row, 1);
			// The click handlers are protected, so they are found on GridControlBase through
			// reflection; the click count chooses both the handler and the count in the mouse
			// arguments.
			typeof(GridControlBase).GetMethod(clicks == 1 ? "OnCellClick" : "OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(grid, new object[] { new GridCellClickEventArgs(row, 1, new MouseEventArgs(MouseButtons.Left, clicks, 0, 0, 0)) });
		}

		[Fact]
		public void ABookFoundOnAmazonIsAddedToTheReferences()
		{
			Open();
			string title = "Compilers: Principles, Techniques, and Tools";
			int[] before = Keys(title);
			List<string> books = null;
			string details = null;
			Dictionary<string, string> prefilled = null;
			Assert.Equal(new[] { "Amazon Book Search", "Book Search Results", "Add New Reference", "Amazon Book Search" },
				Answering(() => Item(main.MainMenuStrip.Items, "References", "Add Reference", "Amazon Book search...").PerformClick(),
				On<AmazonLookupForm>(f =>
				{
					Find<TextBox>(f, "txtTitle").Text = "Compilers";
					Find<TextBox>(f, "txtAuthors").Text = "Aho";
					f.BeginInvoke(new Action(Find<Button>(f, "btnSearch").PerformClick));
				}),
				On<AmazonBookBrowser>(b =>
				{
					GridDataBoundGrid grid = Find<GridDataBoundGrid>(b, "booksFoundGrid");
					books = Enumerable.Range(1, grid.Model.RowCount).Select(r => grid.Model[r, 1].Text).ToList();
					// Grid rows start at 1, so the list index is shifted by one.
					Click(grid, books.IndexOf(title) + 1);
					details = Find<RichTextBox>(b, "rtfBookDetails").Text;
					b.BeginInvoke(new Action(Find<Button>(b, "btnSelectBook").PerformClick));
				}),
				On<AddReferenceForm>(f =>
				{
					prefilled = Fields(f);
					f.BeginInvoke(new Action(Find<Button>(f, "btnSave").PerformClick));
				})));
			Assert.Contains(title, books);
			Assert.Contains("Publisher: Addison-Wesley", details);
			// The form's authors field may end with a separator, hence TrimEnd; the stored
			// authors, below, have no space after each semicolon.
			Assert.Equal(new[] { "Aho, Alfred V.; Sethi, Ravi; Ullman, Jeffrey D.", title, "Addison-Wesley", "1986", "0-201-10088-6" },
				new[] { prefilled["Author(s)"].TrimEnd(' ', ';'), prefilled["Title"], prefilled["Publisher"], prefilled["Year"], prefilled["ISBN"] });
			AlroNorSetTM.biblioRow stored = new BiblioDB().GetAllCitations().Cast<AlroNorSetTM.biblioRow>().Single(r => r.Ref_key == Keys(title).Except(before).Single());
			Assert.Equal(new object[] { 3, "Aho, Alfred V.;Sethi, Ravi;Ullman, Jeffrey D.", "Addison-Wesley", "1986", "0-201-10088-6" },
				new object[] { stored.Ref_type_ID, stored.Authors, stored.Publisher, stored.Date_pub, stored.Isbn });
		}

		[Fact]
		public void AnAmazonSearchWithoutMatchesSaysSo()
		{
			Open();
			// The tagged title is meant to match no book, so only the message and the search
			// window's caption are expected.
			Assert.Equal(new[] { "Amazon Book Search", "No results found!: No books exactly match your search criteria.\n\nPlease try your search again.", "Amazon Book Search" },
				Answering(() => Item(main.MainMenuStrip.Items, "References", "Add Reference", "Amazon Book search...").PerformClick(),
				On<AmazonLookupForm>(f =>
				{
					Find<TextBox>(f, "txtTitle").Text = "Dragon " + tag;
					f.BeginInvoke(new Action(Find<Button>(f, "btnSearch").PerformClick));
				})));
		}

		/// <summary>A class and one of its assignments, as the assignment editor stores them.</summary>
		int NewAssignment()
		{
			// The class is created first because the assignment row needs its key; InsAssignment
			// gives the assignment key the picker test links a reference to.
			DataTable classes = DataAccess.GetClassDetails(-1);
			DataRow cls = classes.NewRow();
			cls["Term"] = 0;
			cls["Department"] = "Dept";
			cls["Class_id"] = tag;
			cls["Class_description"] = "Class " + tag;
			cls["OverrideTermDates"] = false;
			DataTable assignments = DataAccess.GetAssignmentDetails(-1);
			DataRow a = assignments.NewRow();
			a["Assignment"] = "Essay " + tag;
			a["Class_key"] = DataAccess.CreateClass(cls);
			a["Completed"] = false;
			a["Due_date"] = DateTime.Today;
			assignments.Rows.Add(a);
			return DataAccess.InsAssignment(assignments);
		}

		[Fact]
		public void TheReferencePickerGivesADocumentTheChosenReferenceWithPagesAndListsAnAssignmentsReferences()
		{
			string title = "Compilers " + tag;
			AlroNorSetTM.biblioRow book = Store(3, title, "Aho, Alfred V.; Ullman, Jeffrey D.", "Reading, Mass.", "Addison-Wesley", "1986");
			// The APA reference as RTF, with the title in italics; the space after \i0 ends the
			// keyword, so the plain preview shows the title followed directly by a full stop.
			string apa = @"Aho, A. V., & Ullman, J. D. (1986). \i " + title + @"\i0 . Reading, Mass.: Addison-Wesley.";

			// As the word processor and the outliner open it to insert a citation.
			CitationPicker picker = new CitationPicker(ReferenceFormats.Formats.Styles["APA"]);
			// Page entry is turned on so the start and end page boxes are used.
			picker.AllowPageEntry = true;
			string preview = null;
			List<string> found = null;
			Assert.Equal(new[] { "Reference Selector" }, Answering(() => picker.ShowDialog(), On<CitationPicker>(p =>
			{
				SearchPanel panel = Find<SearchPanel>(p, "searchPanel");
				Find<TextBox>(panel, "txtTitle").Text = title;
				Find<Button>(panel, "btnSearch").PerformClick();
				BiblioGrid grid = Find<BiblioGrid>(p, "gridCitations");
				found = Titles(grid);
				// Selecting the row, with no click, is enough to fill the preview.
				grid.Model.Selections.Add(GridRangeInfo.Row(1));
				preview = Find<RichTextBox>(p, "rtfCitationPreview").Text;
				Find<TextBox>(p, "txtStart").Text = "12";
				Find<TextBox>(p, "txtEnd").Text = "15";
				p.BeginInvoke(new Action(Find<Button>(p, "btnInsertCitationAndPages").PerformClick));
			})));
			Assert.Equal(new[] { title }, found);
			Assert.Equal(DialogResult.OK, picker.DialogResult);
			Assert.Equal("Aho, A. V., & Ullman, J. D. (1986). " + title + ". Reading, Mass.: Addison-Wesley.", preview);
			// The in-text citation is expected to show the year and the start page 12 only; the
			// end page 15 does not appear in it.
			Assert.Equal(new object[] { book.Ref_key, apa, "(Aho & Ullman, 1986, 12)" },
				new object[] { picker.SelectedCitationKey, picker.FormattedCitation.CitationRTF, picker.FormattedInTextCitation.CitationRTF });
			// ShowDialog does not dispose the form when it closes, so the picker is disposed here.
			picker.Dispose();

			// As the assignment editor shows the references of its assignment.
			int assignment = NewAssignment();
			DataAccess.InsUpdRefAssignment(book.Ref_key, assignment);
			using (CitationPicker viewer = new CitationPicker(ReferenceFormats.Formats.Styles["APA"]))
			{
				// With insertion turned off and an assignment set, the picker is expected to open
				// on that assignment's references, with search as a second tab.
				viewer.DisableCitationInsertion();
				viewer.SelectedAssignment = DataAccess.GetAssignmentDetails(assignment).Rows[0];
				viewer.Show();
				Syncfusion.Windows.Forms.Tools.TabControlAdv tabs = Find<Syncfusion.Windows.Forms.Tools.TabControlAdv>(viewer, "tabs");
				Assert.Equal(new[] { "Assignment References", "Search References" }, tabs.TabPages.Cast<Control>().Select(t => t.Text));
				Assert.Equal("Assignment References", tabs.SelectedTab.Text);
				BiblioGrid grid = Find<BiblioGrid>(viewer, "gridAssignmentCitations");
				Assert.Equal(new[] { title }, Titles(grid));
				grid.Model.Selections.Add(GridRangeInfo.Row(1));
				Assert.Equal("Aho, A. V., & Ullman, J. D. (1986). " + title + ". Reading, Mass.: Addison-Wesley.", Find<RichTextBox>(viewer, "rtfCitationPreview").Text);
			}
		}

		static int[] Keys(string title)
		{
			// IsTitleNull is checked first because the typed Title property throws on a null
			// value.
			return new BiblioDB().GetAllCitations().Cast<AlroNorSetTM.biblioRow>().Where(r => !r.IsTitleNull() && r.Title == title).Select(r => r.Ref_key).ToArray();
		}
	}
}
