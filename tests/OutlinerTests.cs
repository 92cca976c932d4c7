/*
 * Drives the outliner window through its menus, toolbar, inline tree editor and dialogs, then
 * checks the outline, the saved files, the assignment links and the rich text that result. A test
 * opens a window through Outliner or Linked, types entries with Type and Key, and reads the tree
 * back with Outline. Outline gives numbered text indented two spaces per level, so most assertions
 * compare strings such as "1.1. Wall". Menu commands and closes run inside Answering, together
 * with answerer functions such as File and Press, which fill in or dismiss the dialogs those
 * commands raise. Each test instance gets its own temporary folder. Dispose closes any outliner
 * still open, answering No to a save prompt, and then deletes that folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;
using ZalriVio;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The outliner (ZalriVio) as the suite opens it: CalvaZo.OutlinerFormFactory.Create(), then Show.
	public class OutlinerTests : IDisposable
	{
		/// <summary>
		/// A new GUID in the name keeps each instance's saved .seo outlines in a folder of their
		/// own.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "outlines-" + Guid.NewGuid().ToString("N"));

		public OutlinerTests()
		{
			// Created up front so that SaveOutlineToFile and the Save As answerer write into a
			// folder that already exists.
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			// ToArray takes a snapshot first, because closing a form removes it from
			// Application.OpenForms while the loop runs; Press("No") lets windows with unsaved
			// edits close.
			foreach (OutlinerForm f in Application.OpenForms.OfType<OutlinerForm>().ToArray())
				Answering(f.Close, Press("No"));
			// Runs after the windows are closed; the recursive delete also removes every outline a
			// test saved here.
			Directory.Delete(dir, true);
		}

		static OutlinerForm Outliner()
		{
			OutlinerForm f = (OutlinerForm)CalvaZo.OutlinerFormFactory.Create();
			f.Show();
			// DoEvents lets the shown window handle its pending load and layout messages before
			// the test touches its controls.
			Application.DoEvents();
			return f;
		}

		static TreeList Tree(OutlinerForm f)
		{
			// Reads the form's private tree field by name, so renaming that field breaks every
			// test that uses this helper.
			return Field<TreeList>(f, "treeOutline");
		}

		static List<string> Menu(OutlinerForm f, params string[] path)
		{
			// Item walks the captions in order, for example Outliner then Move Up; callers that
			// expect no dialog assert that the result is empty.
			return Answering(() => Item(f.MainMenuStrip.Items, path).PerformClick());
		}

		/// <summary>Presses a key in a text box as the window system delivers it: key down, then
		/// (for a character key) the character, then key up.</summary>
		static void Key(TextBox box, Keys key, char c = '\0')
		{
			// WndProc is protected, so it is reached by reflection; calling it feeds each message
			// to the box at once instead of posting it to the queue.
			MethodInfo wndProc = typeof(TextBox).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
			// Each message carries the key code or the character in wParam, with no lParam.
			Action<int, int> send = (msg, w) => wndProc.Invoke(box, new object[] { Message.Create(box.Handle, msg, (IntPtr)w, IntPtr.Zero) });
			// Key down comes first, so the box's key handling for Enter, Tab or Delete sees the
			// key before any character.
			send(0x100, (int)key);
			// A key with no character, such as Delete, gets only down and up; the default '\0'
			// marks that case.
			if (c != '\0')
				send(0x102, c);
			send(0x101, (int)key);
			// Lets the tree react to the keystroke before the test reads it, for example adding
			// the next entry after Enter.
			Application.DoEvents();
		}

		/// <summary>Types at the end of the focused entry's inline editor, then presses the key given (if any).</summary>
		static void Type(OutlinerForm f, string text, Keys key = Keys.None, char c = '\0')
		{
			TreeList tree = Tree(f);
			// The editor is opened only when none is active, so typing continues in the one left
			// open by an earlier Type or Key.
			if (tree.ActiveEditor == null)
				tree.ShowEditor();
			// The inner TextBox is needed because Key sends its window messages to a real text
			// box.
			TextBox box = Find<TextBox>(tree.ActiveEditor, "textBox");
			box.Focus();
			// Collapsing the selection at the end makes SelectedText append instead of replace, so
			// Type(g, " and veined") extends the existing name.
			box.Select(box.TextLength, 0);
			box.SelectedText = text;
			Application.DoEvents();
			// With Keys.None no key is pressed; tests use this to type into the last entry without
			// adding another.
			if (key != Keys.None)
				Key(box, key, c);
		}

		/// <summary>Each entry as "number text", indented by level.</summary>
		static string Outline(OutlinerForm f)
		{
			TreeList tree = Tree(f);
			// Commits text still in the inline editor to the node, so n["Name"] shows what was
			// just typed.
			tree.PostEditor();
			List<string> lines = new List<string>();
			// Declared as null first so that the lambda can call itself.
			Action<TreeListNodes> walk = null;
			walk = nodes =>
			{
				foreach (TreeListNode n in nodes)
				{
					// Two spaces per level, then the formatter's number, a space and the Name
					// column: Wall at level 1 numbered 1.2. gives "  1.2. Wall", and an empty name
					// gives "1. " with a trailing space.
					lines.Add(new string(' ', 2 * n.Level) + f.NodeLevelFormatter.FormatNode(n) + " " + n["Name"]);
					// Children follow right after their parent, so the lines come out depth-first.
					walk(n.Nodes);
				}
			};
			walk(tree.Nodes);
			// Joined with a bare \n and no trailing newline, the form that every expected string
			// here uses.
			return string.Join("\n", lines);
		}

		/// <summary>Answers Mono's file dialog: types the name and presses Save or Open.</summary>
		static Func<Form, bool> File(string path)
		{
			return f =>
			{
				// Returns false for any form other than a DialogForm titled Save As or Open, so
				// other windows are left alone.
				if (f.GetType().Name != "DialogForm" || !(f.Text == "Save As" || f.Text == "Open"))
					return false;
				// The name box is the only plain ComboBox with an editable drop-down; Single
				// throws when there is none or more than one, and the test fails early.
				f.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
				// The button caption follows the dialog title: Open for the Open dialog, Save for
				// Save As.
				return Press(f.Text == "Open" ? "Open" : "Save")(f);
			};
		}

		/// <summary>The rich text editor beside the tree, on the focused entry.</summary>
		static SubSystems.TE.Tern Text(OutlinerForm f)
		{
			// The editor pane is a private field; its text control shows whichever entry has
			// focus.
			return Field<OutlineElementEditor>(f, "outlineElementEditor").TextControl;
		}

		[Fact]
		public void EntriesAreTypedIndentedMovedDeletedAndNumbered()
		{
			OutlinerForm f = Outliner();
			Type(f, "Cells", Keys.Enter, '\r');
			// Enter after Cells started a new top-level entry; Tab after Nucleus demotes that
			// entry under Cells, numbered 1.1.
			Type(f, "Nucleus", Keys.Tab, '\t');
			// Enter on the child adds a sibling at the same level, and Waxll is typed into it.
			Key(Find<TextBox>(Tree(f).ActiveEditor, "textBox"), Keys.Enter, '\r');
			Type(f, "Waxll");
			TextBox box = Find<TextBox>(Tree(f).ActiveEditor, "textBox");
			// The caret goes after "Wa"; Delete removes the character to its right, the x, which
			// turns Waxll into Wall.
			box.Select(2, 0);
			Key(box, Keys.Delete);
			Assert.Equal("1. Cells\n  1.1. Nucleus\n  1.2. Wall", Outline(f));

			// A click in the text pane scrolls nothing: the text's first line stays in view.
			OutlineElementEditor editor = Field<OutlineElementEditor>(f, "outlineElementEditor");
			// Press and release are sent at the same point as window messages, so the text
			// control's own mouse handling runs and it takes focus.
			OrganizerAssignmentsTests.Send(Text(f), 0x201, 1, 0x00200020);
			OrganizerAssignmentsTests.Send(Text(f), 0x202, 0, 0x00200020);
			Assert.True(Text(f).Focused);
			// Equal bounds show that the inner panel was not shifted inside the editor after the
			// click.
			Assert.Equal(editor.ClientRectangle, Field<Panel>(editor, "panel1").Bounds);

			// Each command acts on the focused entry, Wall, and the outline is read after each one
			// so that every move is checked alone.
			Assert.Empty(Menu(f, "Outliner", "Move Up"));
			Assert.Equal("1. Cells\n  1.1. Wall\n  1.2. Nucleus", Outline(f));
			Assert.Empty(Menu(f, "Outliner", "Move Down"));
			Assert.Equal("1. Cells\n  1.1. Nucleus\n  1.2. Wall", Outline(f));
			// Promote lifts Wall out of Cells to top level as 2.; Demote returns it as Cells' last
			// child.
			Assert.Empty(Menu(f, "Outliner", "Promote"));
			Assert.Equal("1. Cells\n  1.1. Nucleus\n2. Wall", Outline(f));
			Assert.Empty(Menu(f, "Outliner", "Demote"));
			Assert.Equal("1. Cells\n  1.1. Nucleus\n  1.2. Wall", Outline(f));
			// The inserted entry gets Gone typed into it and is deleted at once, so the outline
			// checked below is unchanged.
			Assert.Empty(Menu(f, "Outliner", "Insert Node Below"));
			Type(f, "Gone");
			Assert.Empty(Menu(f, "Outliner", "Delete Node"));
			// A style switch renumbers every entry and leaves the names alone: Cells becomes I.
			// and its children A. and B., and switching back restores 1., 1.1. and 1.2.
			Assert.Empty(Menu(f, "Outliner", "Outline Style", "Academic Outline format : I, A, 1, a, (1), (a) etc."));
			Assert.Equal("I. Cells\n  A. Nucleus\n  B. Wall", Outline(f));
			Assert.Empty(Menu(f, "Outliner", "Outline Style", "Business/Scientific : 1, 1.1, 1.2, 1.2.1 etc."));
			Assert.Equal("1. Cells\n  1.1. Nucleus\n  1.2. Wall", Outline(f));
		}

		[Fact]
		public void AnOutlineIsSavedAndOpenedAgainAndClosingAsksToSave()
		{
			OutlinerForm f = Outliner();
			Type(f, "Plants", Keys.Enter, '\r');
			Type(f, "Leaves", Keys.Tab, '\t');
			// Rich text for Leaves, the entry focused after Tab; it is read back later from the
			// reopened file.
			Text(f).InsertTerText("Green and flat", true);
			// Set before saving, so the reopened outline can show I. and A. only if the file keeps
			// the style.
			Menu(f, "Outliner", "Outline Style", "Academic Outline format : I, A, 1, a, (1), (a) etc.");
			string seo = Path.Combine(dir, "plants.seo");
			// Save on a never-saved outline raises Save As, which File answers with the path in
			// the test folder.
			Assert.Equal(new[] { "Save As" }, Answering(() => Item(f.MainMenuStrip.Items, "File", "Save ").PerformClick(), File(seo)));
			// The window title takes the file name without its extension.
			Assert.Equal("plants - ElneDor Outliner Document", f.Text);
			// Save As cancelled after that save writes nothing.
			System.IO.File.SetLastWriteTime(seo, new DateTime(2000, 1, 1));
			Assert.Equal(new[] { "Save As" }, Answering(() => Item(f.MainMenuStrip.Items, "File", "Save As").PerformClick(), Press("Cancel")));
			Assert.Equal(new DateTime(2000, 1, 1), System.IO.File.GetLastWriteTime(seo));

			// New opens a second window instead of clearing this one; below, that window is found
			// as the outliner that is not f.
			Assert.Empty(Answering(() => Item(f.MainMenuStrip.Items, "File", "New ").PerformClick()));
			OutlinerForm g = Application.OpenForms.OfType<OutlinerForm>().Single(o => o != f);
			Assert.Equal("Untitled - ElneDor Outliner Document", g.Text);
			// A new outline starts with one empty entry, shown as "1. " with its trailing space.
			Assert.Equal("1. ", Outline(g));
			Assert.Equal("I. Plants\n  A. Leaves", Outline(f));
			// Opening the file in the second window brings back both entries and the academic
			// style, while f stays as it was.
			Assert.Equal(new[] { "Open" }, Answering(() => Item(g.MainMenuStrip.Items, "File", "Open ").PerformClick(), File(seo)));
			Assert.Equal("I. Plants\n  A. Leaves", Outline(g));
			// Focusing Leaves loads its text into the editor pane, and DoEvents lets that happen
			// before Data is read.
			Tree(g).FocusedNode = Tree(g).Nodes[0].Nodes[0];
			Application.DoEvents();
			// With RTFOutput off, Data returns plain text; TrimEnd strips the trailing whitespace.
			Text(g).RTFOutput = false;
			Assert.Equal("Green and flat", Text(g).Data.TrimEnd());
			// An entry's editor not painted yet (never shown) gives its text back unchanged.
			TreeListNode leaves = Tree(g).Nodes[0].Nodes[0];
			// The stored value is kept so that it can be compared with Equals after the hidden
			// editor's edit cycle.
			object rtf = leaves["RTF"];
			// The using block disposes the editor at its end, so the editor is never shown.
			using (OutlineElementEditor hidden = new OutlineElementEditor())
			{
				hidden.EditNode(leaves);
				hidden.EndEdit();
			}
			Assert.Equal(rtf, leaves["RTF"]);

			// Closing with unsaved changes asks; Cancel keeps the window, No closes it.
			Type(g, " and veined");
			// The prompt names the window title; Cancel answers it, and the window stays visible.
			Assert.Equal(new[] { "Question: Save changes to plants - ElneDor Outliner Document?" }, Answering(g.Close, Press("Cancel")));
			Assert.True(g.Visible);
			Answering(g.Close, Press("No"));
			// No closes the window without saving, and the form is disposed.
			Assert.True(g.IsDisposed);
		}

		[Fact]
		public void ThePreviewShowsTheWholeOutlineAndPrintGoesToThePrinter()
		{
			// A random six-character tag makes the entry names unique to this run, so the printed
			// output can be matched to it.
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			OutlinerForm f = Outliner();
			Type(f, "Trees" + tag, Keys.Enter, '\r');
			Type(f, "Roots" + tag, Keys.Tab, '\t');
			Text(f).InsertTerText("Deep and wide", true);

			Assert.Empty(Menu(f, "Outliner", "Preview Document"));
			// Single requires exactly one preview window.
			OutlinerPreview preview = Application.OpenForms.OfType<OutlinerPreview>().Single();
			SubSystems.TE.Tern shown = Find<SubSystems.TE.Tern>(preview, "tern1");
			shown.RTFOutput = false;
			// Indentation and blank lines are dropped, so only the order is checked: each numbered
			// entry, then its own text.
			Assert.Equal(new[] { "1. Trees" + tag, "1.1. Roots" + tag, "Deep and wide" },
				shown.Data.Split('\n').Select(l => l.Trim()).Where(l => l != ""));
			// The tree is disabled while the preview is open; closing the preview clears the
			// form's preview field.
			Assert.False(Tree(f).Enabled);
			preview.Close();
			Assert.Null(Field<object>(f, "outlinePreview_"));

			// Printed runs the print command and returns what it captured; the expected strings go
			// through Unspaced before they are searched for in it.
			string printed = Printed(() => Assert.Empty(Menu(f, "File", "Print...")), "Deep and wide");
			Assert.Contains(Unspaced("1.1. Roots" + tag), printed);
			Assert.Contains(Unspaced("Deep and wide"), printed);
		}

		/// <summary>An outline file of a new assignment, opened as the assignment's resource list
		/// opens it: Create(), OpenOutline(path), Show.</summary>
		OutlinerForm Linked(string tag, out int assignment)
		{
			int classId;
			// Creates a new assignment named from the tag.
			assignment = CalvaZoTests.NewAssignment(tag, out classId);
			string path = Path.Combine(dir, "essay.seo");
			// A blank outline is saved first, so a real .seo file exists at the path before it is
			// registered.
			OutlinerForm blank = Outliner();
			blank.SaveOutlineToFile(path);
			blank.Close();
			// Registers the file as a resource of the assignment before a window opens it.
			AlroNor.DataAccess.InsAssignmentResource(assignment, "essay", path);
			OutlinerForm f = (OutlinerForm)CalvaZo.OutlinerFormFactory.Create();
			// OpenOutline comes before Show, the order given in the summary for the resource list.
			f.OpenOutline(path);
			f.Show();
			Application.DoEvents();
			return f;
		}

		static string Plain(OutlinerForm f)
		{
			SubSystems.TE.Tern tern = Text(f);
			// Plain output is switched on only for the read and RTF output is restored afterwards,
			// so the code that follows sees the control in RTF mode.
			tern.RTFOutput = false;
			string text = tern.Data;
			tern.RTFOutput = true;
			return text;
		}

		[Fact]
		public void AReferenceAndItsBibliographyAndAFactGoIntoAnEntry()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6), title = "Botany " + tag;
			int assignment;
			OutlinerForm f = Linked(tag, out assignment);
			AlroNor.AlroNorSetTM ds = new AlroNor.AlroNorSetTM();
			AlroNor.AlroNorSetTM.biblioRow book = ds.biblio.NewbiblioRow();
			// Type 3, which the references tab shows as Book.
			book.Ref_type_ID = 3;
			book.Title = title;
			book.Authors = "Gray, Asa";
			book["Place_pub"] = "New York";
			book["Publisher"] = "Ivison";
			book["Date_pub"] = "1858";
			book.Date_input = DateTime.Now;
			ds.biblio.Rows.Add(book);
			// book.Ref_key is read after the store to check that the reference is linked to the
			// assignment.
			new AlroNor.BiblioDB(ds).StoreCitations();

			// In the text, in the style chosen first, as a citation field of the assignment's references.
			Assert.Equal(new[] { "Reference Style", "Choose the references to insert into your paper...", "Insert Note" }, Answering(() => Item(f.MainMenuStrip.Items, "Insert", "Insert Reference...").PerformClick(),
				On<BelreLix.frmChooseRefFormatStyles>(d => d.BeginInvoke(new Action(() =>
				{
					// This runs through BeginInvoke, after the dialog has shown; APA is picked by
					// its exact name, and OK closes the dialog.
					ComboBox styles = Find<ComboBox>(d, "cbStyles");
					styles.SelectedIndex = styles.FindStringExact("APA");
					Find<Button>(d, "btnOK").PerformClick();
				}))),
				WordProcessorTests.Pick(title),
				On<CalvaZo.NoteSelectionPopUp>(d => d.BeginInvoke(new Action(() =>
				{
					// EndNote is picked in the note dialog; the expected titles give the three
					// dialogs in the order they appear.
					Find<RadioButton>(d, "rbEndNote").Checked = true;
					Find<Button>(d, "btnOK").PerformClick();
				})))));
			// The insert also links the chosen reference to the assignment, found by its key among
			// the assignment's references.
			Assert.Contains(book.Ref_key, AlroNor.DataAccess.GetRefsForAssignment(assignment).Select().Select(r => (int)r["ReferenceId"]));
			// Build Bibliography asks for a heading, which is answered with Works Cited.
			Assert.Equal(new[] { "Bibliography" }, Answering(() => Item(f.MainMenuStrip.Items, "View", "Build Bibliography").PerformClick(), On<CalvaZo.BiblioNamePopUp>(d => d.BeginInvoke(new Action(() =>
			{
				Find<TextBox>(d, "txtTitle").Text = "Works Cited";
				Find<Button>(d, "btnOK").PerformClick();
			})))));
			string text = Plain(f);
			Assert.Contains("Works Cited", text);
			// The APA line built from the stored fields: surname and initial, year, title, place
			// and publisher.
			Assert.Contains("1. Gray, A. (1858). " + title + ". New York: Ivison.", text);

			// A fact of the assignment, from the facts window beside the outline.
			AlroNor.DataAccess.InsUpdFactAssignment(AlroNor.DataAccess.CreateNewFact("Osmosis " + tag, "Water crosses membranes", "", -1), assignment);
			Assert.Empty(Answering(() => Item(f.MainMenuStrip.Items, "Insert", "Insert Fact...").PerformClick()));
			FenveRix.FactsPopupForm facts = Application.OpenForms.OfType<FenveRix.FactsPopupForm>().Single();
			ListBox list = Find<ListBox>(facts, "lstFacts");
			// The fact is selected by its exact label; Insert then writes it into the entry as
			// "label: text".
			list.SelectedIndex = list.FindStringExact("Osmosis " + tag);
			Assert.Empty(Answering(Find<Button>(facts, "btnInsert").PerformClick));
			Assert.Contains("Osmosis " + tag + ": Water crosses membranes", Plain(f));

			// Close, and Escape (a key message to the list), close the window.
			Find<Button>(facts, "btnClose").PerformClick();
			// The window is disposed on Close, so the next Insert Fact opens a new one.
			Assert.True(facts.IsDisposed);
			Item(f.MainMenuStrip.Items, "Insert", "Insert Fact...").PerformClick();
			facts = Application.OpenForms.OfType<FenveRix.FactsPopupForm>().Single();
			// Escape goes as a key-down message straight to the list, not through the form.
			OrganizerAssignmentsTests.Send(Find<ListBox>(facts, "lstFacts"), 0x100, (int)Keys.Escape);
			Assert.True(facts.IsDisposed);
		}

		[Fact]
		public void LinkedToAnAssignmentThePaneShowsItsWebsitesReferencesAndFacts()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			// A website, a reference and a fact are all linked to the assignment before any window
			// opens.
			int classId, assignment = CalvaZoTests.NewAssignment(tag, out classId);
			// Tables[2] of the assignment data set serves as the website table, with Assign_key,
			// URL and Note columns.
			DataTable urls = AlroNor.DataAccess.GetAssignmentDS(assignment).Tables[2];
			DataRow url = urls.NewRow();
			url["Assign_key"] = assignment;
			url["URL"] = "http://plants.example/" + tag;
			url["Note"] = "Herbarium";
			urls.Rows.Add(url);
			// GetChanges passes only the added row to InsUpdAssignmentURLs.
			AlroNor.DataAccess.InsUpdAssignmentURLs(urls.GetChanges());
			AlroNor.AlroNorSetTM ds = new AlroNor.AlroNorSetTM();
			AlroNor.AlroNorSetTM.biblioRow book = ds.biblio.NewbiblioRow();
			book.Ref_type_ID = 3;
			book.Title = "Ferns " + tag;
			book.Authors = "Hooker, William";
			book.Date_input = DateTime.Now;
			ds.biblio.Rows.Add(book);
			new AlroNor.BiblioDB(ds).StoreCitations();
			// The reference is linked directly here; in the earlier test, inserting the reference
			// made the link.
			AlroNor.DataAccess.InsUpdRefAssignment(book.Ref_key, assignment);
			AlroNor.DataAccess.InsUpdFactAssignment(AlroNor.DataAccess.CreateNewFact("Spores " + tag, "Ferns spread by spores", "", -1), assignment);

			OutlinerForm f = Outliner();
			Type(f, "Ferns");
			string seo = Path.Combine(dir, "ferns.seo");
			// Saved first, so the association has a file to register.
			Assert.Equal(new[] { "Save As" }, Answering(() => Item(f.MainMenuStrip.Items, "File", "Save ").PerformClick(), File(seo)));
			// The picker selects the assignment by its name, "Essay " plus the tag.
			Assert.Equal(new[] { "Associate with Assignment" }, Answering(() => Item(f.MainMenuStrip.Items, "Edit", "Add/Update Assignment Association...").PerformClick(),
				On<CalvaZo.AssignmentPicker>(p => p.BeginInvoke(new Action(() =>
				{
					ComboBox list = Find<ComboBox>(p, "cboAssignments");
					list.SelectedIndex = list.FindStringExact("Essay " + tag);
					Find<Button>(p, "btnOK").PerformClick();
				})))));
			// Associating closes this window; the file then appears in Tables[1] of the
			// assignment, compared by file name only.
			Assert.True(f.IsDisposed);
			Assert.Contains(Path.GetFileName(seo), AlroNor.DataAccess.GetAssignmentDS(assignment).Tables[1].Select().Select(r => Path.GetFileName(r["Filename"].ToString())));

			// The window opened again on the file shows the assignment beside the outline.
			OutlinerForm g = Application.OpenForms.OfType<OutlinerForm>().Single();
			Assert.Equal(assignment, g.CurrentAssignmentKey);
			Assert.Equal("1. Ferns", Outline(g));
			// panel1 is the side pane that holds the three assignment grids.
			Assert.True(Field<Panel>(g, "panel1").Visible);
			// Reads one column from each row of a grid's DataView source, in view order.
			Func<string, string, string[]> shown = (grid, column) =>
				((DataView)Field<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(g, grid).DataSource).Cast<DataRowView>().Select(r => r[column].ToString()).ToArray();
			Assert.Equal(new[] { "http://plants.example/" + tag }, shown("gridWebsites", "URL"));
			Assert.Equal(new[] { "Ferns " + tag }, shown("gridRefs", "Title"));
			Assert.Equal(new[] { "Spores " + tag }, shown("gridFacts", "Label"));
		}

		/// <summary>Clicks the outliner toolbar's button of the bar item in the field given.</summary>
		static void Toolbar(OutlinerForm f, string barItemField)
		{
			// The bar item comes from a form field; the button to click is the one whose Tag has
			// an Item field that refers to that same object.
			object item = Field<object>(f, barItemField);
			// Menu strips are skipped, so only toolbar buttons are searched; First throws when no
			// button carries the item.
			Nested(f).OfType<ToolStrip>().Where(s => !(s is MenuStrip)).SelectMany(s => s.Items.Cast<ToolStripItem>())
				.First(v => v.Tag != null && v.Tag.GetType().GetField("Item").GetValue(v.Tag) == item).PerformClick();
		}

		static int Style(SubSystems.TE.Tern tern, int line, int col)
		{
			string face;
			int size, style;
			// The tests compare the returned style masked with 7 after setting bold, italic and
			// underline.
			tern.GetFontInfo(tern.TerGetCurFont(line, col), out face, out size, out style);
			return style;
		}

		static int Align(SubSystems.TE.Tern tern, int line)
		{
			int l, r, fi, sb, sa, ls, tabs, list, level, shading, flags, align;
			// Only the alignment is returned from the paragraph data; the test expects 1 after
			// Center and 2 after the right-align button.
			tern.TerGetParaInfo(line, out l, out r, out fi, out sb, out sa, out ls, out tabs, out list, out level, out shading, out flags, out align);
			return align;
		}

		[Fact]
		public void AWebLinkIsOpenedTheSidePanelMovesNothingAndTheEditorShowsTheEntry()
		{
			OutlinerForm f = Outliner();
			Type(f, "Cells", Keys.Enter, '\r');
			Type(f, "Wall");
			Assert.Equal("Wall", Tree(f).ActiveEditor.DisplayText);

			// A click on the padding of the panel beside the tree moves nothing.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<Panel>(f, "btnUp"), new object[] { EventArgs.Empty });
			// btnUp is a Panel, so its OnClick is invoked by reflection; both entries keep their
			// order and level.
			Assert.Equal("1. Cells\n2. Wall", Outline(f));

			// A click on a web link in an entry's text hands the link to the system to open (xdg-open)
			// instead of reporting a missing file.
			SubSystems.TE.Tern tern = Text(f);
			// The link goes after "See " in the text of the focused entry, Wall.
			tern.InsertTerText("See ", true);
			Answering(() => Item(f.MainMenuStrip.Items, "Insert", "Hyperlink...").PerformClick(), On<CalvaZo.HyperLinkPopUp>(d => d.BeginInvoke(new Action(() =>
			{
				Find<TextBox>(d, "txtText").Text = "the herbarium";
				Find<TextBox>(d, "txtTarget").Text = "http://plants.example/herbarium";
				Find<Button>(d, "btnOK").PerformClick();
			}))));
			// The point is two characters into "herbarium" in the plain text, inside the link; the
			// click lands one pixel right of it and two pixels down.
			System.Drawing.Point at = tern.GetPositionFromCharIndex(Plain(f).IndexOf("herbarium") + 2);
			// Opened collects what was handed to the system to open, and the test expects
			// Answering to return nothing.
			Assert.Equal(new[] { "http://plants.example/herbarium" }, Opened(() => Assert.Empty(Answering(() => MouseUp(tern, at.X + 1, at.Y + 2)))));
		}

		[Fact]
		public void AnEntryIsInsertedAboveAndDeletedWithOrWithoutItsChildren()
		{
			OutlinerForm f = Outliner();
			Type(f, "Animals", Keys.Enter, '\r');
			Type(f, "Cells", Keys.Enter, '\r');
			Type(f, "Nucleus", Keys.Tab, '\t');
			// Nothing is typed; Enter on Nucleus adds the sibling that then gets the name Wall.
			Type(f, "", Keys.Enter, '\r');
			Type(f, "Wall");
			TreeList tree = Tree(f);
			// Nodes[1] is Cells; Insert Node Above puts the new entry before it, so Cells becomes
			// 3.
			tree.FocusedNode = tree.Nodes[1];
			Application.DoEvents();
			Assert.Empty(Menu(f, "Outliner", "Insert Node Above"));
			Type(f, "Tissues");
			Assert.Equal("1. Animals\n2. Tissues\n3. Cells\n  3.1. Nucleus\n  3.2. Wall", Outline(f));

			// Emptied and deleted from the start of its line, an entry gives way to its children.
			tree.FocusedNode = tree.Nodes[2];
			Application.DoEvents();
			if (tree.ActiveEditor == null)
				tree.ShowEditor();
			TextBox box = Find<TextBox>(tree.ActiveEditor, "textBox");
			// The entry is emptied and the caret put at its start, so Backspace acts on an empty
			// entry from its first position.
			box.Text = "";
			box.Select(0, 0);
			Key(box, Keys.Back, '\b');
			// Cells is gone, and Nucleus and Wall move up to its level, numbered 3. and 4.
			Assert.Equal("1. Animals\n2. Tissues\n3. Nucleus\n4. Wall", Outline(f));

			// Delete Node takes the entry with its children.
			tree.FocusedNode = tree.Nodes[3];
			Application.DoEvents();
			tree.ShowEditor();
			// Demote on Wall, at Nodes[3], makes it a child of Nucleus.
			Assert.Empty(Menu(f, "Outliner", "Demote"));
			Assert.Equal("1. Animals\n2. Tissues\n3. Nucleus\n  3.1. Wall", Outline(f));
			// Nodes[2] is Nucleus, now with Wall under it; Delete Node removes both.
			tree.FocusedNode = tree.Nodes[2];
			Application.DoEvents();
			Assert.Empty(Menu(f, "Outliner", "Delete Node"));
			Assert.Equal("1. Animals\n2. Tissues", Outline(f));
		}

		[Fact]
		public void EachEntryKeepsItsOwnRichTextEditedAndFormatted()
		{
			OutlinerForm f = Outliner();
			Type(f, "Alpha", Keys.Enter, '\r');
			Type(f, "Beta");
			TreeList tree = Tree(f);
			SubSystems.TE.Tern tern = Text(f);
			// The text goes into Beta, the entry focused after Enter.
			tern.InsertTerText("Second entry", true);
			tree.FocusedNode = tree.Nodes[0];
			Application.DoEvents();
			// Switching to Alpha shows that entry's own text, still empty.
			Assert.Equal("", Plain(f).TrimEnd());
			tern.InsertTerText("First words", true);

			// Bold, italic and underline from the toolbar; font and size from its lists; centred from the menu.
			tern.SelectTerText(0, 0, 0, 5, true);
			Toolbar(f, "brItmFormatBold");
			Toolbar(f, "brItmFormatItalic");
			Toolbar(f, "brItmFormatUnderline");
			// Column 1 lies inside "First" and carries all three styles; column 7, inside "words",
			// carries none.
			Assert.Equal(7, Style(tern, 0, 1) & 7);
			Assert.Equal(0, Style(tern, 0, 7) & 7);
			// Setting the combo values applies the font and size to the selection, which is then
			// checked at column 1.
			Field<Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem>(f, "cmbBrItmFont").TextBoxValue = "Courier New";
			Field<Syncfusion.Windows.Forms.Tools.XPMenus.ComboBoxBarItem>(f, "cmbBrItmFontSize").TextBoxValue = "14";
			string face;
			int size, style;
			tern.GetFontInfo(tern.TerGetCurFont(0, 1), out face, out size, out style);
			Assert.Equal("Courier New", face);
			Assert.Equal(14, size);
			Assert.Empty(Menu(f, "Format", "Paragraph", "Center"));
			Assert.Equal(1, Align(tern, 0));
			Toolbar(f, "brItmAllignRight");
			Assert.Equal(2, Align(tern, 0));

			// Cut, undo, copy and paste.
			tern.SelectTerText(0, 0, 0, 6, true);
			// Columns 0 to 6 cover "First " with its space, so Cut leaves "words", and Undo brings
			// back the full text.
			Assert.Empty(Menu(f, "Edit", "Cut"));
			Assert.Equal("words", Plain(f).TrimEnd());
			Assert.Empty(Menu(f, "Edit", "Undo"));
			Assert.Equal("First words", Plain(f).TrimEnd());
			// Columns 6 to 11 select "words" for Copy; the caret then goes to column 11, the end,
			// where " and " and the paste follow.
			tern.SelectTerText(0, 6, 0, 11, true);
			Assert.Empty(Menu(f, "Edit", "Copy"));
			tern.SelectTerText(0, 11, 0, 11, true);
			tern.InsertTerText(" and ", true);
			Assert.Empty(Menu(f, "Edit", "Paste"));
			Assert.Equal("First words and words", Plain(f).TrimEnd());

			// Each entry keeps its own text and formatting.
			tree.FocusedNode = tree.Nodes[1];
			Application.DoEvents();
			// The same editor is refilled on each focus change, so Beta's text comes back and
			// Alpha keeps its styles and right alignment.
			Assert.Equal("Second entry", Plain(f).TrimEnd());
			tree.FocusedNode = tree.Nodes[0];
			Application.DoEvents();
			Assert.Equal("First words and words", Plain(f).TrimEnd());
			Assert.Equal(7, Style(tern, 0, 1) & 7);
			Assert.Equal(2, Align(tern, 0));
		}

		[Fact]
		public void SpellCheckReplacesWordsInPlace()
		{
			OutlinerForm f = Outliner();
			Type(f, "Notes");
			Text(f).InsertTerText("Ths is a tst of speling", true);
			// Changes gets the three replacements in the order the misspellings appear in the
			// text.
			Assert.Equal(new[] { "Spell Check" }, Answering(() => Item(f.MainMenuStrip.Items, "Tools", "Spell Check...").PerformClick(), Changes("This", "test", "spelling")));
			Assert.Equal("This is a test of spelling", Plain(f).TrimEnd());
		}

		[Fact]
		public void ANewOutlineOfTheAssignmentStartsFromTheShippedTemplate()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			// The shipped Essay template sits under the application's Templates and Outliner
			// folders; it is read first so the test can later check that creating from it leaves
			// it unchanged.
			string template = Path.Combine(Path.Combine(Path.Combine(Application.StartupPath, "Templates"), "Outliner"), "Essay.seo");
			string shipped = System.IO.File.ReadAllText(template);
			int assignment;
			OutlinerForm f = Linked(tag, out assignment);
			string seo = Path.Combine(dir, "draft.seo");
			// The command comes from the resource manager grid inside the form, reached through
			// two private fields.
			Syncfusion.Windows.Forms.Tools.XPMenus.BarItem item = Field<Syncfusion.Windows.Forms.Tools.XPMenus.BarItem>(Field<EVRIREN.ResourceManagerGrid>(f, "resManagerGrid"), "cmdNewOutlineFromTemplate");
			// RaiseClick is not public, so it is invoked by reflection; the expected titles are
			// the save dialog first, then the template chooser.
			Assert.Equal(new[] { "Create new outliner document", "New Document" }, Answering(() => typeof(Syncfusion.Windows.Forms.Tools.XPMenus.BarItem).GetMethod("RaiseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, null),
				g =>
				{
					// Answers only the dialog with this title, giving the new file's path.
					if (g.GetType().Name != "DialogForm" || g.Text != "Create new outliner document")
						return false;
					g.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = seo;
					return Press("Save")(g);
				},
				On<CalvaZo.NewDocumentForm>(d => d.BeginInvoke(new Action(() =>
				{
					ListBox list = Find<ListBox>(d, "lstTemplates");
					// The template is picked by its file name in the list.
					list.SelectedIndex = list.FindStringExact("Essay.seo");
					Find<Button>(d, "btnOK").PerformClick();
				})))));
			// The new document opens in a second outliner window, titled after draft and linked to
			// the same assignment.
			OutlinerForm g2 = Application.OpenForms.OfType<OutlinerForm>().Single(o => o != f);
			Assert.Equal("1. Introduction\n  1.1. Thesis statement\n2. Body\n  2.1. First point\n  2.2. Second point\n3. Conclusion", Outline(g2));
			Assert.Equal("draft - ElneDor Outliner Document", g2.Text);
			Assert.Equal(assignment, g2.CurrentAssignmentKey);
			// The new file holds the template's entries, and the template file keeps its shipped
			// content.
			Assert.Contains("Conclusion", System.IO.File.ReadAllText(seo));
			Assert.Equal(shipped, System.IO.File.ReadAllText(template));
		}

		[Fact]
		public void TheReferencesTabShowsTheTypeOfABookAndAnArticleOfTheAssignment()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			int assignment;
			// Linked creates the assignment and its essay.seo resource; the window closes at once
			// and is reopened below, after the references exist.
			Linked(tag, out assignment).Close();
			AlroNor.AlroNorSetTM ds = new AlroNor.AlroNorSetTM();
			// Types 3 and 1, in that order, each with its own title.
			foreach (int type in new[] { 3, 1 })
			{
				AlroNor.AlroNorSetTM.biblioRow reference = ds.biblio.NewbiblioRow();
				reference.Ref_type_ID = type;
				reference.Title = (type == 3 ? "Flora " : "Leaves ") + tag;
				reference.Date_input = DateTime.Now;
				ds.biblio.Rows.Add(reference);
			}
			new AlroNor.BiblioDB(ds).StoreCitations();
			// Each stored reference is linked to the assignment.
			foreach (AlroNor.AlroNorSetTM.biblioRow reference in ds.biblio)
				AlroNor.DataAccess.InsUpdRefAssignment(reference.Ref_key, assignment);

			OutlinerForm f = (OutlinerForm)CalvaZo.OutlinerFormFactory.Create();
			f.OpenOutline(Path.Combine(dir, "essay.seo"));
			f.Show();
			Application.DoEvents();
			Syncfusion.Windows.Forms.Grid.GridDataBoundGrid refs = Field<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(f, "gridRefs");
			// The model column is the bound column's index plus one, and rows are read from 1 to
			// RowCount.
			int column = refs.GridBoundColumns.IndexOf(Field<Syncfusion.Windows.Forms.Grid.GridBoundColumn>(f, "gbcRefType")) + 1;
			// The references are expected in insertion order: type 3 shown as Book, then type 1 as
			// Journal Article.
			Assert.Equal(new[] { "Book", "Journal Article" }, Enumerable.Range(1, refs.Model.RowCount).Select(r => refs.Model[r, column].Text));
		}
	}
}
