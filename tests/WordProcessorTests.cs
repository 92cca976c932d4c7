/*
 * Drives the word processor window end to end through its own menus, toolbar and dialogs, then
 * checks the results in the editor's text, its RTF, saved files, print output and the database.
 * Each test opens windows with Doc, reaches the editor through Editor, and clicks menu items with
 * Menu, passing answer functions that fill in and close whatever dialogs the click raises. The
 * list Menu returns is compared with the captions of the dialogs met, so a test also fixes which
 * dialogs appear and in what order. Files go to a temporary folder made for each test instance,
 * and Dispose closes every word processor window before deleting that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EVRIREN;
using SubSystems.TE;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The word processor (EVRIREN.WordProcDoc) as the suite opens it: a window of its own with
	// its menus, the Tern editor, data through the SQL Server stand-in.
	public class WordProcessorTests : IDisposable
	{
		/// <summary>
		/// Runs once for the type, before any test in it, so every test starts with the calendar's
		/// global events set up.
		/// </summary>
		static WordProcessorTests()
		{
			AlroNor.Calendar.CalendarDataStore.InitializeCalendarGlobalEvents();
		}

		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own empty folder and
		/// fixed names such as paper.rtf never collide between tests.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "wp-" + Guid.NewGuid().ToString("N"));

		public WordProcessorTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// Copied to an array first, because each window that closes leaves
			// Application.OpenForms while it is being enumerated. Answering "No" to the save
			// prompt lets windows with unsaved text close without writing anything.
			foreach (WordProcDoc d in Application.OpenForms.OfType<WordProcDoc>().ToArray())
				Answering(d.Close, Press("No"));
			// Runs only after the windows are closed, and removes everything the test wrote.
			Directory.Delete(dir, true);
		}

		static WordProcDoc Doc(string path = null)
		{
			WordProcDoc d = path == null ? new WordProcDoc() : new WordProcDoc(path);
			// DoEvents lets the queued window messages run, so the form is loaded and laid out
			// before the test touches it.
			d.Show();
			Application.DoEvents();
			return d;
		}

		static Tern Editor(WordProcDoc d)
		{
			return Field<Tern>(d, "tern1");
		}

		/// <summary>The document's text, as the spell check reads it.</summary>
		static string Plain(WordProcDoc d)
		{
			Tern tern = Editor(d);
			// Plain output is switched on only for this one read and then switched back, so later
			// reads of Data still return RTF.
			tern.RTFOutput = false;
			string text = tern.Data;
			tern.RTFOutput = true;
			return text;
		}

		static List<string> Menu(WordProcDoc d, string[] path, params Func<Form, bool>[] answers)
		{
			// The path is a chain of captions from the top menu down; the click happens inside
			// Answering so that modal dialogs it opens are met by the answers given.
			return Answering(() => Item(d.MainMenuStrip.Items, path).PerformClick(), answers);
		}

		static string[] P(params string[] path)
		{
			// Only gives the captions a short, readable form at the call sites, such as P("File",
			// "Save").
			return path;
		}

		[Fact]
		public void NewOpenSaveInEachFormatAndTheClosePrompt()
		{
			WordProcDoc doc = Doc();
			Menu(doc, P("File", "New..."));
			// Single throws unless File > New opened exactly one more word processor window.
			WordProcDoc second = Application.OpenForms.OfType<WordProcDoc>().Single(f => f != doc);
			Assert.True(second.Visible);

			Tern tern = Editor(doc);
			tern.InsertTerText("Plain words", true);
			string txt = Path.Combine(dir, "a.txt"), rtf = Path.Combine(dir, "b.rtf"), uni = Path.Combine(dir, "c.txt");
			// A first Save on a new document has no file name yet, so it must go through Save As.
			// The number after the name chooses the save type; the asserts below show 2 giving
			// ASCII text, 1 giving RTF and 3 giving a file that starts with FF FE.
			Assert.Equal(new[] { "Save As" }, Menu(doc, P("File", "Save"), FileName(txt, 2)));
			// Only the first 11 bytes, the length of "Plain words", are compared, so whatever the
			// writer puts after the text does not matter.
			Assert.Equal(Encoding.ASCII.GetBytes("Plain words"), System.IO.File.ReadAllBytes(txt).Take(11));
			Assert.Equal(txt, doc.DocumentFileName);
			Menu(doc, P("File", "Save As..."), FileName(rtf, 1));
			Assert.StartsWith(@"{\rtf1", System.IO.File.ReadAllText(rtf));
			Menu(doc, P("File", "Save As..."), FileName(uni, 3));
			// FF FE is the UTF-16 little-endian byte order mark, which a plain ASCII save would
			// not write.
			Assert.Equal(new byte[] { 0xFF, 0xFE }, System.IO.File.ReadAllBytes(uni).Take(2));

			// Open each kind back.
			Assert.Equal(new[] { "Open" }, Menu(second, P("File", "Open..."), FileName(rtf)));
			Assert.Contains("Plain words", Plain(second));
			WordProcDoc fromText = Doc(txt);
			Assert.Contains("Plain words", Plain(fromText));

			// Closing with unsaved changes asks; Cancel keeps the window, No closes it.
			Editor(fromText).InsertTerText("more ", true);
			// Single also proves that closing asks exactly one question, and Cancel must leave the
			// window open.
			string asked = Answering(fromText.Close, Press("Cancel")).Single();
			Assert.StartsWith("Question: Save changes to ", asked);
			Assert.EndsWith("a.txt - ElneDor Word Processor Document?", asked);
			Assert.True(fromText.Visible);
			Answering(fromText.Close, Press("No"));
			Assert.True(fromText.IsDisposed);
		}

		[Fact]
		public void AnOpenedTextFileStaysPlainTextSavedWithCtrlSAfterAUnicodeSaveAs()
		{
			string txt = Path.Combine(dir, "notes.txt");
			System.IO.File.WriteAllText(txt, "Plain words");
			WordProcDoc doc = Doc();
			Tern tern = Editor(doc);
			tern.InsertTerText("Wide", true);
			// The Unicode Save As on another file comes first, so the document has last used type
			// 3 when the plain text file is opened into it.
			Menu(doc, P("File", "Save As..."), FileName(Path.Combine(dir, "wide.txt"), 3));
			Menu(doc, P("File", "Open..."), FileName(txt));
			tern.InsertTerText("More ", true);
			// ProcessCmdKey is protected, so it is called through reflection with Control+S as the
			// key data, the same way a real keystroke reaches it.
			Message key = Message.Create(tern.Handle, 0x100, (IntPtr)Keys.S, IntPtr.Zero);
			// No dialog may appear: Ctrl+S must save straight to the opened file rather than
			// asking for a name.
			Assert.Empty(Answering(() => typeof(Control).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tern, new object[] { key, Keys.Control | Keys.S })));
			// Text typed at the caret, which is at the start after the open, comes before the old
			// text. The file must hold ASCII bytes only, with no byte order mark carried over from
			// the earlier Unicode save.
			Assert.Equal(Encoding.ASCII.GetBytes("More Plain words"), System.IO.File.ReadAllBytes(txt));
		}

		[Fact]
		public void AClickOnALinkHandsItOnAndOneBelowTheLastLineFollowsNothing()
		{
			WordProcDoc doc = Doc();
			Tern tern = Editor(doc);
			tern.InsertTerText("See ", true);
			Menu(doc, P("Insert", "Hyperlink..."), On<CalvaZo.HyperLinkPopUp>(f => f.BeginInvoke(new Action(() =>
			{
				Find<TextBox>(f, "txtText").Text = "the herbarium";
				Find<TextBox>(f, "txtTarget").Text = "http://plants.example/herbarium";
				Find<Button>(f, "btnOK").PerformClick();
			}))));
			// Index + 2 puts the point two characters inside "herbarium", well within the link's
			// text.
			System.Drawing.Point at = tern.GetPositionFromCharIndex(Plain(doc).IndexOf("herbarium") + 2);
			Assert.Equal(new[] { "http://plants.example/herbarium" }, Opened(() =>
			{
				// Same x, but near the bottom edge, below the last line of text. This click must
				// open nothing and raise no dialog, so the one address Opened records comes from
				// the second click alone.
				Assert.Empty(Answering(() => MouseUp(tern, at.X + 1, tern.Height - 10)));
				Assert.Empty(Answering(() => MouseUp(tern, at.X + 1, at.Y + 2)));
			}));
			Assert.True(doc.Visible);
		}

		[Fact]
		public void TypedParagraphSpacingAndALandscapePageThatPreviewsAndPrintsLandscape()
		{
			WordProcDoc doc = Doc();
			Tern tern = Editor(doc);
			// The random number lets the printed output be told apart from other runs.
			string words = "Wide page " + new Random().Next(100000, 999999);
			tern.InsertTerText(words, true);
			Menu(doc, P("Format", "Paragraph", "Paragraph Spacing..."), Dialog("Paragraph Spacing", P("12", "6"), "OK"));
			int l, r, f, before, after, ls, tabs, list, level, shading, flags, align;
			tern.TerGetParaInfo(0, out l, out r, out f, out before, out after, out ls, out tabs, out list, out level, out shading, out flags, out align);
			// The 12 and 6 typed in the dialog come back twenty times larger, as 240 and 120.
			Assert.Equal(new[] { 240, 120 }, new[] { before, after });

			Menu(doc, P("File", "Page Setup..."), On<Form>(d => d.BeginInvoke(new Action(() =>
			{
				// Field6 is the only box the test changes in Page Setup; the landscape asserts
				// below depend on it.
				Find<CheckBox>(d, "Field6").Checked = true;
				Find<Button>(d, "OK").PerformClick();
			}))));
			System.Drawing.Size page = System.Drawing.Size.Empty;
			int left = 0;
			Assert.Single(Menu(doc, P("File", "Print Preview"), On<PrintPreviewDialog>(d => d.BeginInvoke(new Action(() =>
			{
				System.Drawing.Printing.PreviewPrintController preview = new System.Drawing.Printing.PreviewPrintController();
				// The preview controller is wrapped the same way the dialog wraps it when it shows
				// a preview, so the page renders as it would on screen.
				d.Document.PrintController = new PrintControllerWithStatusDialog(preview);   // as the dialog's preview does
				d.Document.Print();
				System.Drawing.Bitmap image = (System.Drawing.Bitmap)preview.GetPreviewPageInfo()[0].Image;
				page = image.Size;
				// Scans columns from the left and stops at the first one holding any pixel with
				// brightness below 0.5, which is where the printed text begins.
				left = Enumerable.Range(0, page.Width).First(x => Enumerable.Range(0, page.Height).Any(y => image.GetPixel(x, y).GetBrightness() < 0.5f));
				d.Close();
			})))));
			// The page image must be wider than it is tall.
			Assert.True(page.Width > page.Height, page.ToString());
			Assert.True(left >= 95, "the text starts at the one-inch margin, not at " + left);
			List<string> sizes = new List<string>();
			Assert.Contains(Unspaced(words), Printed(() => Assert.Empty(Menu(doc, P("File", "Print..."))), words, sizes));
			// A single page 792 wide and 612 high: the printed page is landscape too, and not only
			// the preview.
			Assert.Equal(new[] { "/MediaBox [0 0 792 612]" }, sizes);
		}

		/// <summary>Answers one of the editor's own dialogs: fills its fields (Field0, Field1, …)
		/// and presses the buttons named.</summary>
		static Func<Form, bool> Dialog(string title, string[] fields, params string[] buttons)
		{
			return f =>
			{
				// Returning false leaves a dialog with any other caption to the other answer
				// functions.
				if (f.Text != title)
					return false;
				f.BeginInvoke(new Action(() =>
				{
					for (int i = 0; i < fields.Length; i++)
						Find<Control>(f, "Field" + i).Text = fields[i];
					foreach (string b in buttons)
						Find<Button>(f, b).PerformClick();
				}));
				return true;
			};
		}

		[Fact]
		public void EditAndViewMenus()
		{
			WordProcDoc doc = Doc();
			Tern tern = Editor(doc);
			tern.InsertTerText("alpha beta", true);

			Menu(doc, P("Edit", "Select All"));
			Menu(doc, P("Edit", "Copy"));
			// Collapses the selection to position 10, the end of "alpha beta", so Paste adds a
			// copy after it instead of replacing the text.
			tern.SelectTerText(0, 10, 0, 10, true);
			Menu(doc, P("Edit", "Paste"));
			Assert.Equal("alpha betaalpha beta", Plain(doc));
			Menu(doc, P("Edit", "Undo"));
			Assert.Equal("alpha beta", Plain(doc));
			Menu(doc, P("Edit", "Redo"));
			Assert.Equal("alpha betaalpha beta", Plain(doc));
			// Selects from 10 to 20, exactly the pasted copy, so Cut leaves the original ten
			// characters.
			tern.SelectTerText(0, 10, 0, 20, true);
			Menu(doc, P("Edit", "Cut"));
			Assert.Equal("alpha beta", Plain(doc));

			Assert.Equal(new[] { "Find" }, Menu(doc, P("Edit", "Find"), Dialog("Find", P("beta"), "OK", "Cancel")));
			Assert.Equal("beta", tern.TerGetTextSel());
			Menu(doc, P("Edit", "Replace"), Dialog("Replace", P("alpha", "gamma"), "ReplaceAll", "Cancel"));
			Assert.Equal("gamma beta", Plain(doc));

			// Picking a zoom level from the menu must also update the toolbar's zoom box and move
			// the check mark.
			Menu(doc, P("View", "Zoom", "150%"));
			Assert.Equal("150%", Field<Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem>(doc, "cmbBrItmZoom").TextBoxValue);
			Assert.True(Item(doc.MainMenuStrip.Items, "View", "Zoom", "150%").Checked);
			Menu(doc, P("View", "Page Layout"));
			Assert.True(Item(doc.MainMenuStrip.Items, "View", "Page Layout").Checked);
			// Page Layout and Normal are exclusive: checking one clears the other. Changing the
			// view must leave the text alone.
			Assert.False(Item(doc.MainMenuStrip.Items, "View", "Normal").Checked);
			Assert.Equal("gamma beta", Plain(doc));
		}

		/// <summary>Clicks the toolbar button the bar manager built for the bar item field.</summary>
		static void Toolbar(WordProcDoc d, string barItemField)
		{
			object item = Field<object>(d, barItemField);
			// The menu strip is skipped, and only toolbar items are searched. The == compares
			// references, so the match is the button whose Tag holds this exact bar item in its
			// Item field; First throws if none does.
			Nested(d).OfType<ToolStrip>().Where(s => !(s is MenuStrip)).SelectMany(s => s.Items.Cast<ToolStripItem>())
				.First(v => v.Tag != null && v.Tag.GetType().GetField("Item").GetValue(v.Tag) == item).PerformClick();
		}

		static int Style(Tern tern, int line, int col)
		{
			string face;
			int size, style;
			// The style flags belong to the font in use at that line and column.
			tern.GetFontInfo(tern.TerGetCurFont(line, col), out face, out size, out style);
			return style;
		}

		static int[] Para(Tern tern, int line)
		{
			int l, r, f, sb, sa, ls, tabs, list, level, shading, flags, align;
			tern.TerGetParaInfo(line, out l, out r, out f, out sb, out sa, out ls, out tabs, out list, out level, out shading, out flags, out align);
			// Only two of the paragraph values are kept: the list type at index 0 and the
			// alignment at index 1.
			return new[] { list, align };
		}

		[Fact]
		public void InsertFormatAndTableMenus()
		{
			WordProcDoc doc = Doc();
			Tern tern = Editor(doc);
			tern.InsertTerText("Title", true);
			Menu(doc, P("Insert", "Break"));
			Menu(doc, P("Insert", "Page Number"));
			Menu(doc, P("Insert", "DateTime..."));
			string bmp = Path.Combine(dir, "dot.bmp");
			// A 4 by 4 bitmap is enough to insert an image and make the RTF carry a picture.
			using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(4, 4))
				b.Save(bmp, System.Drawing.Imaging.ImageFormat.Bmp);
			Assert.Equal(new[] { "Open" }, Menu(doc, P("Insert", "Image..."), FileName(bmp)));
			Menu(doc, P("Insert", "Hyperlink..."), On<CalvaZo.HyperLinkPopUp>(f => f.BeginInvoke(new Action(() =>
			{
				Find<TextBox>(f, "txtText").Text = "home page";
				Find<TextBox>(f, "txtTarget").Text = "http://example.org/";
				Find<Button>(f, "btnOK").PerformClick();
			}))));
			Menu(doc, P("Table", "Insert Table..."), On<frmInsertTable>(f => f.BeginInvoke(new Action(() =>
			{
				Find<NumericUpDown>(f, "numRows").Value = 3;
				Find<NumericUpDown>(f, "numColumns").Value = 4;
				Find<Button>(f, "btnOK").PerformClick();
			}))));
			string rtf = tern.Data;
			Assert.Contains(@"\page", rtf);
			Assert.Contains("PAGE", rtf);
			Assert.Contains(@"\pict", rtf);
			Assert.Contains("http://example.org/", rtf);
			Assert.Contains("home page", Plain(doc));
			Assert.Contains(DateTime.Now.Year.ToString(), Plain(doc));
			// \b stops \rowd or \cellx from matching. Three rows of four columns give 3 row marks
			// and 3 × 4 = 12 cell marks.
			Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(rtf, @"\\row\b").Count);
			Assert.Equal(12, System.Text.RegularExpressions.Regex.Matches(rtf, @"\\cell\b").Count);

			// Format the first paragraph: bold from the toolbar, centred, bullets, then numbers.
			tern.SelectTerText(0, 0, 0, 5, true);
			Toolbar(doc, "brItmFormatBold");
			// After the bold button, the 2 bit must be set in the style at column 1.
			Assert.Equal(2, Style(tern, 0, 1) & 2);
			Assert.Equal(new[] { "Font" }, Menu(doc, P("Format", "Font..."), Press("OK")));
			Menu(doc, P("Format", "Paragraph", "Center"));
			Assert.Equal(1, Para(tern, 0)[1]);
			Menu(doc, P("Format", "Bullets and Numbering", "Bullets"));
			Assert.Equal(1, Para(tern, 0)[0]);
			Menu(doc, P("Format", "Bullets and Numbering", "1, 2, 3"));
			Assert.Equal(2, Para(tern, 0)[0]);
			// The 2 bit must still be set after the alignment and both list changes, so paragraph
			// formatting must not clear character formatting.
			Assert.Equal(2, Style(tern, 0, 1) & 2);
		}

		/// <summary>A document file linked to a new assignment ("Essay tag"), opened as the
		/// start page opens it.</summary>
		WordProcDoc Linked(string tag, out int assignment)
		{
			int classId;
			// The class id is not needed; only the new assignment's number is passed back.
			assignment = CalvaZoTests.NewAssignment(tag, out classId);
			string path = Path.Combine(dir, "paper.rtf");
			System.IO.File.WriteAllText(path, @"{\rtf1\ansi Essay.\par}");
			// Registering the file as one of the assignment's resources is what links the document
			// to the assignment once it is opened.
			AlroNor.DataAccess.InsAssignmentResource(assignment, "paper", path);
			return Doc(path);
		}

		/// <summary>Answers the citation picker: finds the title, picks it, inserts it from page 12,
		/// where the page box and the button can be seen and reached.</summary>
		internal static Func<Form, bool> Pick(string title)
		{
			return On<BelreLix.CitationPicker>(p => p.BeginInvoke(new Action(() =>
			{
				Find<TextBox>(Find<BelreLix.SearchPanel>(p, "searchPanel"), "txtTitle").Text = title;
				Find<Button>(Find<BelreLix.SearchPanel>(p, "searchPanel"), "btnSearch").PerformClick();
				// Row 1 is the first result of the search, the only one expected, since each title
				// carries a unique tag.
				Find<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(p, "gridCitations").Model.Selections.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(1));
				try
				{
					Reachable(Find<TextBox>(p, "txtStart"));
					Reachable(Find<Button>(p, "btnInsertCitationAndPages"));
				}
				catch
				{
					// If the page box or the button cannot be reached, the picker is closed before
					// the error is rethrown, so a modal window is not left open to block later
					// steps.
					p.Close();
					throw;
				}
				Find<TextBox>(p, "txtStart").Text = "12";
				Find<Button>(p, "btnInsertCitationAndPages").PerformClick();
			})));
		}

		static Func<Form, bool> Note(bool footnote)
		{
			return On<CalvaZo.NoteSelectionPopUp>(f => f.BeginInvoke(new Action(() =>
			{
				Find<RadioButton>(f, footnote ? "rbFootNote" : "rbEndNote").Checked = true;
				Find<Button>(f, "btnOK").PerformClick();
			})));
		}

		/// <summary>A book by Aho stored among the references.</summary>
		static AlroNor.AlroNorSetTM.biblioRow Book(string title)
		{
			AlroNor.AlroNorSetTM ds = new AlroNor.AlroNorSetTM();
			AlroNor.AlroNorSetTM.biblioRow book = ds.biblio.NewbiblioRow();
			// Only one reference type is stored here, and the bibliography assert below expects
			// its format.
			book.Ref_type_ID = 3;
			book.Title = title;
			book.Authors = "Aho, Alfred V.";
			book["Place_pub"] = "Reading, Mass.";
			book["Publisher"] = "Addison-Wesley";
			book["Date_pub"] = "1986";
			book.Date_input = DateTime.Now;
			ds.biblio.Rows.Add(book);
			// Saved through the same store the references use, so the citation picker can find the
			// book by title.
			new AlroNor.BiblioDB(ds).StoreCitations();
			return book;
		}

		[Fact]
		public void ReferencesAsFootnoteAndInTextAndTheBibliography()
		{
			// Six hex characters from a new Guid make the title unique to this run.
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6), title = "Compilers " + tag;
			int assignment;
			WordProcDoc doc = Linked(tag, out assignment);
			Tern tern = Editor(doc);
			AlroNor.AlroNorSetTM.biblioRow book = Book(title);

			// A footnote, in the style chosen first: the note keeps the title, with no "none" left.
			tern.TerPosBodyText(-1, 1, true);
			// The first Insert Reference asks for a style before the picker and the note choice;
			// the second, below, skips the style dialog.
			Assert.Equal(new[] { "Reference Style", "Choose the references to insert into your paper...", "Insert Note" }, Menu(doc, P("Insert", "Insert Reference..."),
				On<BelreLix.frmChooseRefFormatStyles>(f => f.BeginInvoke(new Action(() =>
				{
					ComboBox styles = Find<ComboBox>(f, "cbStyles");
					styles.SelectedIndex = styles.FindStringExact("APA");
					Find<Button>(f, "btnOK").PerformClick();
				}))), Pick(title), Note(true)));
			string rtf = tern.Data;
			Assert.Contains(title, rtf);
			Assert.DoesNotMatch(@"(?<!\\ul)none", rtf);
			// The plain text ends with the note's number, 1.
			Assert.EndsWith("\n1", Plain(doc));

			// In the text, as a citation field of the assignment's references; then the bibliography.
			Assert.Equal(new[] { "Choose the references to insert into your paper...", "Insert Note" }, Menu(doc, P("Insert", "Insert Reference..."), Pick(title), Note(false)));
			// Inserting the reference must also add the book to the assignment's references in the
			// database.
			Assert.Contains(book.Ref_key, AlroNor.DataAccess.GetRefsForAssignment(assignment).Select().Select(r => (int)r["ReferenceId"]));
			// Typed on after the field (the toolbar showing the font there), in the text's font and
			// size, not the field's (Times New Roman 12.5).
			MouseUp(tern, 1, 1);
			RichTextBox shown = tern;
			shown.SelectedText = " ";
			shown.SelectedText = "went on";
			// Two spaces follow \fs24: the first ends the control word and the second is the typed
			// space. \f0\fs24 is font 0 at 24 half-points, the text's font, not the field's.
			Assert.Matches(@"\{\\f0\\fs24  went on\}", tern.Data);
			shown.Select(0, 1);
			// The face of the document's first character is taken as the face of the text.
			string face = shown.SelectionFont.Name;   // shown in the text's face, too
			shown.Select(shown.Text.IndexOf("went"), 4);
			Assert.Equal(face, shown.SelectionFont.Name);
			Menu(doc, P("View", "Build Bibliography"), On<CalvaZo.BiblioNamePopUp>(f => f.BeginInvoke(new Action(() =>
			{
				Find<TextBox>(f, "txtTitle").Text = "Works Cited";
				Find<Button>(f, "btnOK").PerformClick();
			}))));
			string text = Plain(doc);
			Assert.Contains("Works Cited", text);
			// The book cited twice appears once, numbered 1, and no second entry may follow.
			Assert.Contains("1. Aho, A. V. (1986). " + title + ". Reading, Mass.: Addison-Wesley.", text);
			Assert.DoesNotContain("\n2. ", text);
			// The bibliography starts one page after the text: two pages in print preview.
			int pages = 0;
			Menu(doc, P("File", "Print Preview"), On<PrintPreviewDialog>(d => d.BeginInvoke(new Action(() =>
			{
				System.Drawing.Printing.PreviewPrintController preview = new System.Drawing.Printing.PreviewPrintController();
				// Here the preview controller is used bare, because only the number of pages
				// rendered is counted.
				d.Document.PrintController = preview;
				d.Document.Print();
				pages = preview.GetPreviewPageInfo().Length;
				d.Close();
			}))));
			Assert.Equal(2, pages);
		}

		[Fact]
		public void TheSentenceTypedOnAfterAFootnoteMarkIsPlainAndTheMarkStaysSuperscript()
		{
			// Unique() keeps the title apart from books stored by other runs.
			string title = "Kinetics " + Unique();
			Book(title);
			WordProcDoc doc = Doc();
			Tern tern = Editor(doc);
			tern.InsertTerText("Sulfate levels rose", true);
			Menu(doc, P("Insert", "Insert Reference..."), On<BelreLix.frmChooseRefFormatStyles>(f => f.BeginInvoke(new Action(() =>
			{
				ComboBox styles = Find<ComboBox>(f, "cbStyles");
				styles.SelectedIndex = styles.FindStringExact("APA");
				Find<Button>(f, "btnOK").PerformClick();
			}))), Pick(title), Note(true));
			tern.TerPosBodyText(-1, 1, true);
			((RichTextBox)tern).SelectedText = " in May.";
			string rtf = Path.Combine(dir, "levels.rtf");
			Menu(doc, P("File", "Save As..."), FileName(rtf, 1));
			string saved = System.IO.File.ReadAllText(rtf);
			// The superscript group holding the mark must close just before the footnote group
			// opens.
			Assert.Matches(@"\\super 1\}\{\\footnote", saved);
			// The typed sentence must sit in its own group with font and size only, so no
			// superscript carries over into it.
			Assert.Matches(@"\{\\f\d+\\fs24  in May\.\}", saved);
		}

		[Fact]
		public void InsertAFactAndSpellCheckWithReplacements()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			int assignment;
			WordProcDoc doc = Linked(tag, out assignment);
			// The fact is created with no extra text and -1 as its last argument, then linked to
			// the assignment so Insert Fact can offer it.
			AlroNor.DataAccess.InsUpdFactAssignment(AlroNor.DataAccess.CreateNewFact("Mitosis " + tag, "Cell division", "", -1), assignment);
			Assert.Equal(new[] { "Insert Facts" }, Menu(doc, P("Insert", "Insert Fact..."), On<FenveRix.FactsPopupForm>(f => f.BeginInvoke(new Action(() =>
			{
				ListBox facts = Find<ListBox>(f, "lstFacts");
				facts.SelectedIndex = facts.FindStringExact("Mitosis " + tag);
				Find<Button>(f, "btnInsert").PerformClick();
			})))));
			// An inserted fact reads as its name, a colon, then its text.
			Assert.Contains("Mitosis " + tag + ": Cell division", Plain(doc));

			WordProcDoc letter = Doc();
			Editor(letter).InsertTerText("Ths is a tst of speling", true);
			// The replacements are given in the order the misspelled words appear: Ths, tst,
			// speling.
			Assert.Equal(new[] { "Spell Check" }, Menu(letter, P("Tools", "Spell Check..."), Changes("This", "test", "spelling")));
			Assert.Equal("This is a test of spelling", Plain(letter));
		}

		static List<string> Cells(Syncfusion.Windows.Forms.Grid.GridDataBoundGrid grid)
		{
			// Reads rows 1 to RowCount and columns 1 to ColCount, row by row, leaving out row 0
			// and column 0.
			return Enumerable.Range(1, grid.Model.RowCount).SelectMany(r => Enumerable.Range(1, grid.Model.ColCount).Select(c => grid.Model[r, c].Text)).ToList();
		}

		[Fact]
		public void LinkToAnAssignmentAndItsResourcePane()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			int classId, assignment = CalvaZoTests.NewAssignment(tag, out classId);
			string notes = Path.Combine(dir, "notes.rtf"), paper = Path.Combine(dir, "paper.rtf");
			// Registered before the document exists; the resource grid must list it by path
			// together with the paper.
			AlroNor.DataAccess.InsAssignmentResource(assignment, "notes", notes);
			// Table 2 of the assignment's data set is where the website rows are added and then
			// saved.
			System.Data.DataTable urls = AlroNor.DataAccess.GetAssignmentDS(assignment).Tables[2];
			System.Data.DataRow url = urls.NewRow();
			url["Assign_key"] = assignment;
			url["URL"] = "http://example.org/" + tag;
			url["Note"] = "sources";
			urls.Rows.Add(url);
			AlroNor.DataAccess.InsUpdAssignmentURLs(urls);
			AlroNor.AlroNorSetTM ds = new AlroNor.AlroNorSetTM();
			AlroNor.AlroNorSetTM.biblioRow book = ds.biblio.NewbiblioRow();
			book.Ref_type_ID = 3;
			book.Title = "Dragon Book " + tag;
			book.Date_input = DateTime.Now;
			ds.biblio.Rows.Add(book);
			new AlroNor.BiblioDB(ds).StoreCitations();
			// Linking the stored book to the assignment puts it into the reference grid checked
			// below.
			AlroNor.DataAccess.InsUpdRefAssignment(book.Ref_key, assignment);

			// Edit > Add/Update Assignment Association: saved first, then linked to the chosen assignment.
			WordProcDoc doc = Doc();
			Editor(doc).InsertTerText("Draft", true);
			// An unsaved document must first be saved, so the Save As dialog comes before the
			// assignment picker, and in that order.
			Assert.Equal(new[] { "Save As", "Associate with Assignment" }, Menu(doc, P("Edit", "Add/Update Assignment Association..."), FileName(paper),
				On<CalvaZo.AssignmentPicker>(f => f.BeginInvoke(new Action(() =>
				{
					Find<ComboBox>(f, "cboAssignments").SelectedValue = assignment;
					Find<Button>(f, "btnOK").PerformClick();
				})))));
			Assert.Equal(assignment, Convert.ToInt32(AlroNor.DataAccess.GetAssignmentOfResource(paper).Rows[0]["Assign_key"]));
			// Once the document is linked, the resource pane with its tabs must show.
			Assert.True(Find<Panel>(doc, "pnlTabs").Visible);
			Assert.Contains("http://example.org/" + tag, Cells(Field<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(doc, "gridWebsites")));
			List<string> documents = Cells(Nested(Field<ResourceManagerGrid>(doc, "resManagerGrid")).OfType<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>().Single());
			Assert.Contains(notes, documents);
			Assert.Contains(paper, documents);

			// Hidden and shown again, the pane still opens a reference once for a double-click.
			Menu(doc, P("View", "Show Resource Pane"));
			Menu(doc, P("View", "Show Resource Pane"));
			Syncfusion.Windows.Forms.Grid.GridDataBoundGrid refs = Field<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(doc, "gridRefs");
			Assert.Contains("Dragon Book " + tag, Cells(refs));
			// OnCellDoubleClick is protected, so it is called through reflection with a two-click
			// left button event on cell 1,1. Exactly one Edit Reference dialog must open, and
			// Cancel closes it.
			Assert.Equal(new[] { "Edit Reference" }, Answering(() => typeof(Syncfusion.Windows.Forms.Grid.GridControlBase)
				.GetMethod("OnCellDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(refs, new object[] { new Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs(1, 1, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)) }), Press("Cancel")));
		}
	}
}
