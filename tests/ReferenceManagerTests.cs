using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlroNor;
using BelreLix;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The Reference Manager (BelreLix) as the suite opens it: View > Reference Manager in the
	// ElneDor main window, its citation tree in the side panel, data through the SQL Server stand-in.
	public class ReferenceManagerTests : SuiteTests
	{
		ReferenceManagerForm Open()
		{
			return Open<ReferenceManagerForm>(main, "View", "Reference Manager");
		}

		/// <summary>Types into the editor's field under the heading, as the user does.</summary>
		static void Fill(Control editor, string heading, string text)
		{
			Control field = AllControls(editor).OfType<CalvaZo.LabelledControlManager.LabelledControl>()
				.Single(l => l.Controls[0].Text == heading).Controls[1];
			if (field is PageRangeEditor)
			{
				string[] pages = text.Split('-');
				((PageRangeEditor)field).StartPage = pages[0];
				((PageRangeEditor)field).EndPage = pages.Length > 1 ? pages[1] : "";
			}
			else if (field is CalvaZo.FuzzyDateParser)
				Assert.True(((CalvaZo.FuzzyDateParser)field).TrySetDate(text));
			else
				AllControls(field).Prepend(field).OfType<TextBoxBase>().First().Text = text;
			// Leaving the field validates it, which writes it to the reference.
			typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(field, new object[] { new System.ComponentModel.CancelEventArgs() });
		}

		static IEnumerable<Control> AllControls(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => AllControls(c).Prepend(c));
		}

		/// <summary>Types as the keyboard does: each key's messages go to the control that has the
		/// focus then, as the message loop hands them on.</summary>
		static void Type(string text)
		{
			foreach (char c in text)
			{
				Control focused = Application.OpenForms.Cast<Form>().SelectMany(AllControls).First(x => x.Focused);
				Keys key = char.IsLetter(c) ? (Keys)char.ToUpper(c) : c == ',' ? Keys.Oemcomma : c == ';' ? Keys.OemSemicolon : (Keys)c;
				Message down = Message.Create(focused.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
				Message press = Message.Create(focused.Handle, 0x102, (IntPtr)c, IntPtr.Zero);
				Message up = Message.Create(focused.Handle, 0x101, (IntPtr)key, IntPtr.Zero);
				if (!focused.PreProcessMessage(ref down))
				{
					focused.WindowTarget.OnMessage(ref down);
					if (!focused.PreProcessMessage(ref press))
						focused.WindowTarget.OnMessage(ref press);
				}
				focused.WindowTarget.OnMessage(ref up);
				Application.DoEvents();
			}
		}

		/// <summary>Answers the Add Reference dialog: fills the fields and presses Save.</summary>
		static Func<Form, bool> AddReference(params string[] headingsAndTexts)
		{
			// After the timer's tick, so that the message boxes the fields show are answered too.
			return On<AddReferenceForm>(f => f.BeginInvoke(new Action(() =>
			{
				for (int i = 0; i < headingsAndTexts.Length; i += 2)
					Fill(f, headingsAndTexts[i], headingsAndTexts[i + 1]);
				Find<Button>(f, "btnSave").PerformClick();
			})));
		}

		static int RowOf(GridDataBoundGrid grid, string title)
		{
			return Enumerable.Range(1, grid.Model.RowCount).FirstOrDefault(r => Enumerable.Range(1, grid.Model.ColCount).Any(c => grid.Model[r, c].Text == title));
		}

		static void Select(GridDataBoundGrid grid, string title)
		{
			int row = RowOf(grid, title);
			grid.Model.Selections.Clear();
			grid.Model.Selections.Add(GridRangeInfo.Row(row));
		}

		[Fact]
		public void TheSuiteOpensTheReferenceManagerWithItsTreeAndFormatsTheSelectedReference()
		{
			ReferenceManagerForm manager = Open();
			Assert.IsType<CalvaZo.ALROLIOTree.CitationsTree>(main.SidePanel.Controls[0]);
			string title = "The C Programming Language " + Guid.NewGuid().ToString("N").Substring(0, 6);
			Assert.Equal(new[] { "Add New Reference" }, Answering(() => Item(main.MainMenuStrip.Items, "References", "Add Reference", "Book").PerformClick(),
				AddReference("Author(s)", "Kernighan, Brian W.; Ritchie, Dennis M.", "Title", title, "Place of publication", "Englewood Cliffs",
					"Publisher", "Prentice Hall", "Year", "1988", "ISBN", "0-13-110362-8")));
			GridDataBoundGrid grid = Field<GridDataBoundGrid>(manager, "gridBiblio");
			Select(grid, title);
			RichTextBox formatted = Field<RichTextBox>(manager, "rtfFormattedReference");
			Field<ComboBox>(manager, "cbStylesList").Text = "APA";
			Assert.Equal("Kernighan, B. W., & Ritchie, D. M. (1988). " + title + ". Englewood Cliffs: Prentice Hall.", formatted.Text.Trim());
			Field<ComboBox>(manager, "cbStylesList").Text = "MLA";
			Assert.StartsWith("Kernighan, Brian W., and Dennis M. Ritchie. " + title, formatted.Text.Trim());
		}

		static AlroNorSetTM.biblioRow Stored(string title)
		{
			return new BiblioDB().GetAllCitations().Cast<AlroNorSetTM.biblioRow>().SingleOrDefault(r => !r.IsTitleNull() && r.Title == title);
		}

		[Fact]
		public void AnArticleWithPagesIsAddedEditedAndDeleted()
		{
			ReferenceManagerForm manager = Open();
			string title = "Go To Statement Considered Harmful " + Guid.NewGuid().ToString("N").Substring(0, 6);
			Answering(() => Item(main.MainMenuStrip.Items, "References", "Add Reference", "Journal Article").PerformClick(),
				AddReference("Author(s)", "Dijkstra, Edsger W.", "Title", title, "Journal", "Communications of the ACM", "Volume", "11",
					"Issue", "3", "Pages", "147-148", "Year", "March 1968"));
			AlroNorSetTM.biblioRow stored = Stored(title);
			Assert.Equal(new object[] { 1, "Dijkstra, Edsger W.", 147, 148, "March 1968" },
				new object[] { stored.Ref_type_ID, stored.Authors, stored.Page_start, stored.Page_end, stored.Date_pub });

			GridDataBoundGrid grid = Field<GridDataBoundGrid>(manager, "gridBiblio");
			Select(grid, title);
			RichTextBox formatted = Field<RichTextBox>(manager, "rtfFormattedReference");
			Field<ComboBox>(manager, "cbStylesList").Text = "APA";
			Assert.Equal("Dijkstra, E. W. (March 1968). " + title + ". Communications of the ACM, 11(3), 147-148.", formatted.Text.Trim());

			// Edit Reference: the pages and the title changed, the type kept.
			Answering(() => Item(main.MainMenuStrip.Items, "References", "Edit Reference").PerformClick(),
				On<EditCitationForm>(f =>
				{
					Fill(f, "Title", title + " (reprint)");
					Fill(f, "Pages", "147-149");
					f.BeginInvoke(new Action(Find<Button>(f, "btnSave").PerformClick));
				}));
			stored = Stored(title + " (reprint)");
			Assert.Equal(new object[] { 1, 147, 149 }, new object[] { stored.Ref_type_ID, stored.Page_start, stored.Page_end });
			Assert.Contains("147-149", formatted.Text);

			// Delete Reference(s) asks first; No keeps it, Yes deletes it.
			Assert.Equal(new[] { "Confirm Delete: Are you sure you want to delete the selected references?" },
				Answering(() => Item(main.MainMenuStrip.Items, "References", "Delete Reference(s)").PerformClick(), Press("No")));
			Assert.NotNull(Stored(title + " (reprint)"));
			Answering(() => Item(main.MainMenuStrip.Items, "References", "Delete Reference(s)").PerformClick(), Press("Yes"));
			Assert.Null(Stored(title + " (reprint)"));
			Assert.Equal(0, RowOf(grid, title + " (reprint)"));
		}

		[Fact]
		public void ReferencesAreBrowsedByTypeAndAssignmentCopiedAndAnIsbnChecked()
		{
			ReferenceManagerForm manager = Open();
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			int classId, assignment = CalvaZoTests.NewAssignment(tag, out classId);
			string title = "Structure and Interpretation " + tag;
			// A wrong ISBN is refused with a message; a right one is kept (and shown with its dashes).
			Func<Form, bool> add = AddReference("Author(s)", "Abelson, Harold", "Title", title, "ISBN", "0-262-0",
				"ISBN", "0262510871", "Year", "1996");
			Assert.Equal(new[] { "Add New Reference", "Invalid ISBN: ISBN must contain exactly 10 digits" },
				Answering(() => Item(main.MainMenuStrip.Items, "References", "Add Reference", "Book").PerformClick(), add));
			Assert.Equal("0262510871", ISBNValidate.strip(Stored(title).Isbn));

			// The saved authors, typed key by key: their popup shows while the box keeps the keys;
			// the start of a saved name and Enter add it; Tab leaves the box and closes the popup.
			string okafor = "Okafor" + tag + ", Ngozi";
			bool[] showing = new bool[2];
			Answering(() => Item(main.MainMenuStrip.Items, "References", "Add Reference", "Book").PerformClick(),
				On<AddReferenceForm>(f => f.BeginInvoke(new Action(() =>
				{
					AllControls(f).OfType<AuthorsTextBox>().Single().Focus();
					Syncfusion.Windows.Forms.PopupControlContainer popup = Field<AuthorListController>(AllControls(f).OfType<AuthorsEditor>().Single(), "AuthorListController").PopupList.PopupControl;
					Type("Sussman, Gerald Jay; Abel\r" + okafor);
					showing[0] = popup.IsShowing();
					Type("\t");
					showing[1] = popup.IsShowing();
					Fill(f, "Title", title + " (2nd ed.)");
					Find<Button>(f, "btnSave").PerformClick();
				}))));
			Assert.Equal(new[] { true, false }, showing);
			Assert.Equal("Sussman, Gerald Jay; Abelson, Harold; " + okafor, Stored(title + " (2nd ed.)").Authors);
			Assert.Equal(new[] { okafor }, new AuthorsDB().LoadAllAuthors().Rows.Cast<AlroNorSetTM.authorsRow>().Select(a => a.author).Where(a => a.Contains(tag)));

			// Associate with Assignment, from the grid's menu.
			GridDataBoundGrid grid = Field<GridDataBoundGrid>(manager, "gridBiblio");
			Select(grid, title);
			DataRow essay = DataAccess.GetAssignments(true, false).Rows.Cast<DataRow>().Single(r => r["Assignment"].ToString() == "Essay " + tag);
			CalvaZo.StatefulMenuItem item = new CalvaZo.StatefulMenuItem("Essay " + tag);
			item.Data = essay;
			grid.GetType().GetMethod("AssignmentSelctedFromMenu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { item, EventArgs.Empty });

			// The tree: the Journal Article type lists no books; the class's assignment lists the book.
			CalvaZo.ALROLIOTree.CitationsTree tree = (CalvaZo.ALROLIOTree.CitationsTree)main.SidePanel.Controls[0];
			TreeNodeAdvCollection roots = tree.allCitationsNode.TreeView.Nodes;
			tree.SelectedTreeNode = (CalvaZo.ALROLIOTree.InfoManagerTreeNode)roots[1].Nodes.Cast<TreeNodeAdv>().Single(n => n.Text == "Journal Article");
			Assert.Equal(0, RowOf(grid, title));
			roots[0].Expand();
			TreeNodeAdv classNode = roots[0].Nodes.Cast<TreeNodeAdv>().Single(n => n.Text == "Class " + tag);
			classNode.Expand();
			tree.SelectedTreeNode = (CalvaZo.ALROLIOTree.InfoManagerTreeNode)classNode.Nodes.Cast<TreeNodeAdv>().Single(n => n.Text == "Essay " + tag);
			Assert.Equal(1, grid.Model.RowCount);

			// Copy citations to clipboard puts the formatted references there.
			Select(grid, title);
			Field<ContextMenu>(manager, "menuBibliographyList").MenuItems[0].PerformClick();
			Assert.Equal(Field<RichTextBox>(manager, "rtfFormattedReference").Text, Clipboard.GetText());
			Assert.Contains(title, Clipboard.GetText());
		}
	}
}
