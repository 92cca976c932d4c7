using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AlroNor;
using RenvaBex;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;
using static Enterprise.Tests.OrganizerAssignmentsTests;

namespace Enterprise.Tests
{
	// Class notes (RenvaBex) as the suite opens them: the notes of a class in the Organization
	// Center, and the Class Notes window; data through the SQL Server stand-in.
	public class OrganizerClassNotesTests : SuiteTests
	{
		/// <summary>The Organization Center on a class's notes, as its tree opens them.</summary>
		OrgCenterForm OpenNotes(int classId)
		{
			OrgCenterForm oc = Open<OrgCenterForm>(main, "View", "Organization Center");
			Assert.Empty(Answering(() => oc.PerformAction(new RenvaBex.Actions.SimpleRecordAction(RenvaBex.Actions.OrgCenterRecordActionType.View, RenvaBex.Actions.OrgCenterRecordType.Class, classId)), Dump));
			Assert.Empty(Answering(() => oc.Tree.SelectClassNotes(classId), Dump));
			return oc;
		}

		/// <summary>A button of the main window's toolbars.</summary>
		ToolStripItem Tool(string text)
		{
			return All(main).OfType<ToolStrip>().SelectMany(b => b.Items.Cast<ToolStripItem>()).Single(i => i.Text != null && i.Text.Replace("&", "") == text);
		}

		/// <summary>F7 in the editor: the key message as the message loop hands it to the focused control.</summary>
		static void F7(Control editor)
		{
			Message key = Message.Create(editor.Handle, 0x100, (IntPtr)Keys.F7, IntPtr.Zero);
			editor.PreProcessMessage(ref key);
		}

		static string[] Titles(int classId)
		{
			return DataAccess.GetAllClassNotesForClass(classId, "").Select().Select(r => r["Note_title"].ToString()).OrderBy(t => t).ToArray();
		}

		[Fact]
		public void NotesOfAClassAreAddedTitledSavedSearchedAndDeleted()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId = NewClass(tag);
			OrgCenterForm oc = OpenNotes(classId);
			ClassHome home = Field<ClassHome>(oc, "classHome1");
			Assert.Equal(ClassHomeTabs.NotesEditor, home.SelectedTab);
			Syncfusion.Windows.Forms.Grid.GridDataBoundGrid list = Field<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(oc, "gridNoteList");
			NotesEditor editor = home.notesEditor1;

			// New Class Note: a note without a title, its title typed in the list, its text in the editor.
			Assert.Empty(Answering(() => Tool("New Class Note").PerformClick(), Dump));
			Title(list, "Cells " + tag);
			editor.RTF = @"{\rtf1\ansi Mitosis " + tag + @"\par}";
			Assert.Empty(Answering(() => Tool("New Class Note").PerformClick(), Dump));
			Assert.Equal(new[] { "", "Cells " + tag }, Titles(classId));
			Assert.Contains("Mitosis " + tag, DataAccess.GetAllClassNotesForClass(classId, "").Select("Note_title = 'Cells " + tag + "'")[0]["Notes"].ToString());

			// A title another note has is refused: no third note.
			Title(list, "Cells " + tag);
			Assert.Empty(Answering(() => Tool("New Class Note").PerformClick(), Dump));
			Assert.Equal(2, Titles(classId).Length);
			Title(list, "Genes " + tag);
			editor.RTF = @"{\rtf1\ansi Alleles " + tag + @"\par}";

			// Search: the notes whose text holds the words; Clear shows all again.
			Field<TextBox>(oc, "txtFind").Text = "Alleles";
			Assert.Empty(Answering(Field<Button>(oc, "btnSearch").PerformClick, Dump));
			Assert.Equal(new[] { "Genes " + tag }, Listed(list));
			Assert.Empty(Answering(Field<Button>(oc, "btnClear").PerformClick, Dump));
			Assert.Equal(new[] { "Cells " + tag, "Genes " + tag }, Listed(list).OrderBy(t => t));

			// A note left without a title is dropped when the notes are saved on leaving them.
			Assert.Empty(Answering(() => Tool("New Class Note").PerformClick(), Dump));
			Assert.Equal(3, Titles(classId).Length);
			DevExpress.XtraTreeList.TreeList tree = Field<DevExpress.XtraTreeList.TreeList>(oc.Tree, "treeList1");
			Assert.Empty(Answering(() => tree.FocusedNode = tree.FocusedNode.ParentNode, Dump));
			Assert.Equal(new[] { "Cells " + tag, "Genes " + tag }, Titles(classId));

			// The list sorted by title, last first (its heading double-clicked twice): what was
			// typed is kept in its note, the editor shows the note now chosen, and the note chosen
			// there is the one saved on leaving and the one Delete Note deletes.
			Assert.Empty(Answering(() => oc.Tree.SelectClassNotes(classId), Dump));
			editor.RTF = @"{\rtf1\ansi Prophase " + tag + @"\par}";
			SortByTitleLastFirst(list);
			Assert.Equal(new[] { "Genes " + tag, "Cells " + tag }, Listed(list));
			Assert.Contains("Alleles " + tag, editor.RTF);
			list.CurrentCell.MoveTo(2, 2);
			list.CurrentCell.MoveTo(1, 2);
			Assert.Contains("Alleles " + tag, editor.RTF);
			editor.RTF = @"{\rtf1\ansi Meiosis " + tag + @"\par}";
			Assert.Empty(Answering(() => tree.FocusedNode = tree.FocusedNode.ParentNode, Dump));
			DataTable stored = DataAccess.GetAllClassNotesForClass(classId, "");
			Assert.Contains("Meiosis " + tag, stored.Select("Note_title = 'Genes " + tag + "'")[0]["Notes"].ToString());
			Assert.Contains("Prophase " + tag, stored.Select("Note_title = 'Cells " + tag + "'")[0]["Notes"].ToString());
			Assert.Empty(Answering(() => oc.Tree.SelectClassNotes(classId), Dump));
			SortByTitleLastFirst(list);
			list.CurrentCell.MoveTo(1, 2);
			Assert.Equal(new[] { "Confirmation: Do you want to delete this Note ?" }, Answering(() => Tool("Delete Note").PerformClick(), Press("Yes"), Dump));
			Assert.Equal(new[] { "Cells " + tag }, Titles(classId));
		}

		/// <summary>The notes list's title heading double-clicked twice.</summary>
		static void SortByTitleLastFirst(Syncfusion.Windows.Forms.Grid.GridDataBoundGrid list)
		{
			System.Drawing.Rectangle heading = (System.Drawing.Rectangle)typeof(Syncfusion.Windows.Forms.Grid.GridControlBase).GetMethod("GetCellBounds", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { 0, 2 });
			for (int i = 0; i < 2; i++)
			{
				typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 2, heading.X + 5, heading.Y + 5, 0) });
				MouseUp(list, heading.X + 5, heading.Y + 5);
			}
		}

		[Fact]
		public void TheClassNotesOfTwoClassesThenAssignmentsShowOneFormattingToolbarAtMost()
		{
			int first = NewClass(Unique());
			DataRow row = DataAccess.GetClassDetails(first).Rows[0];
			row["Class_id"] = Unique();
			int second = DataAccess.CreateClass(row);
			OrgCenterForm oc = OpenNotes(first);
			Assert.Empty(Answering(() => oc.Tree.SelectClassNotes(second), Dump));
			Func<int> formatting = () => All(main).OfType<ToolStrip>().Count(s => s.Text == "Formatting");
			Assert.Equal(1, formatting());
			DevExpress.XtraTreeList.TreeList tree = Field<DevExpress.XtraTreeList.TreeList>(oc.Tree, "treeList1");
			Assert.Empty(Answering(() => tree.FocusedNode = tree.FocusedNode.ParentNode.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Single(n => n[0].ToString() == "Assignments"), Dump));
			Assert.Equal(0, formatting());
		}

		[Fact]
		public void TheNoteEditorFormatsSpellChecksLinksSetsItsBackgroundAndMakesFacts()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId = NewClass(tag);
			OrgCenterForm oc = OpenNotes(classId);
			Syncfusion.Windows.Forms.Grid.GridDataBoundGrid list = Field<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(oc, "gridNoteList");
			NotesEditor editor = Field<ClassHome>(oc, "classHome1").notesEditor1;
			SubSystems.TE.Tern tern = Field<SubSystems.TE.Tern>(editor, "tern1");
			Func<string, Syncfusion.Windows.Forms.Tools.XPMenus.BarItem> context = name => Field<Syncfusion.Windows.Forms.Tools.XPMenus.BarItem>(editor, name);
			Assert.Empty(Answering(() => Tool("New Class Note").PerformClick(), Dump));
			Title(list, "Mitosis " + tag);
			tern.InsertTerText("Facts grow in each cel now", true);

			// Bold from the formatting bar, on the selected word.
			tern.SelectTerText(0, 0, 0, 5, true);
			Assert.Empty(Answering(() => Tool("Bold").PerformClick(), Dump));
			Assert.Contains(@"\b", editor.RTF);

			// A fact labelled with the selected word, from the editor's menu.
			string label = "Facts";
			Assert.Equal(new[] { "Add Fact" }, Answering(() => FlashCardTests.Choose(context("brItmAddFactLbl")), On<FenveRix.FactDialogForm>(f => f.BeginInvoke(new Action(() =>
			{
				Assert.Equal(label, Find<TextBox>(f, "txtLabel").Text);
				Find<TextBox>(f, "txtLabel").Text = label + " " + tag;
				Find<Button>(f, "btnSave").PerformClick();
			})))));
			Assert.NotNull(DataAccess.GetFactsForTree(-1, -1, -1, -1).Select().SingleOrDefault(r => r["Label"].ToString() == label + " " + tag));

			// Spell check (F7) corrects the note in place; the bold stays, in the note's row and saved.
			Assert.Equal(new[] { "Spell Check" }, Answering(() => F7(tern), Changes("cell")));
			Assert.Equal(editor.RTF, ((DataTable)list.DataSource).Rows[0]["Notes"]);
			Assert.Empty(Answering(Field<Button>(oc, "btnClear").PerformClick, Dump));
			Assert.Contains(@"\b Facts", DataAccess.GetAllClassNotesForClass(classId, "").Rows[0]["Notes"].ToString());
			tern.RTFOutput = false;
			Assert.Equal("Facts grow in each cell now", tern.Data.Trim());
			tern.RTFOutput = true;

			// A hyperlink from the editor's menu.
			Assert.Equal(new[] { "Insert Hyperlink" }, Answering(() => FlashCardTests.Choose(context("brItmHypLnk")), On<CalvaZo.HyperLinkPopUp>(f => f.BeginInvoke(new Action(() =>
			{
				Find<TextBox>(f, "txtText").Text = "Cell cycle";
				Find<TextBox>(f, "txtTarget").Text = "http://example.org/" + tag;
				Find<Button>(f, "btnOK").PerformClick();
			})))));
			Assert.Contains("http://example.org/" + tag, editor.RTF);

			// A background picture, copied to the templates and kept in the settings.
			string picture = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "paper" + tag + ".bmp");
			using (System.Drawing.Bitmap gold = new System.Drawing.Bitmap(8, 8))
			{
				System.Drawing.Graphics.FromImage(gold).Clear(System.Drawing.Color.Gold);
				gold.Save(picture, System.Drawing.Imaging.ImageFormat.Bmp);
			}
			string config = System.IO.Path.Combine(Application.StartupPath, "Config.xml"), settings = System.IO.File.ReadAllText(config);
			NotesHome notes = Open<NotesHome>(main, "View", "Class Notes");
			oc.Activate();
			try
			{
				Answering(() => FlashCardTests.Choose(context("brItmBackGrdImage")), FileName(picture));
				Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.StartupPath, "Templates", "BackgroundTemplates", "paper" + tag + ".bmp")));
				Assert.Contains("value=\"paper" + tag + ".bmp\"", System.IO.File.ReadAllText(config));
				// The Class Notes window takes it too; both editors show it behind the text.
				Assert.EndsWith("paper" + tag + ".bmp", Field<string>(notes, "fileName"));
				Assert.Equal(System.Drawing.Color.Gold.ToArgb(), Shown(Field<SubSystems.TE.Tern>(notes, "tern1")).ToArgb());
				// It stays behind the next note.
				oc.Activate();
				Assert.Empty(Answering(() => Tool("New Class Note").PerformClick(), Dump));
				Title(list, "Meiosis " + tag);
				Assert.Equal(System.Drawing.Color.Gold.ToArgb(), Shown(tern).ToArgb());
				// Saved with it, the note is found by its words.
				tern.InsertTerText("Chromosomes pair " + tag, true);
				Field<TextBox>(oc, "txtFind").Text = "Chromosomes";
				Assert.Empty(Answering(Field<Button>(oc, "btnSearch").PerformClick, Dump));
				Assert.Equal(new[] { "Meiosis " + tag }, Listed(list));
			}
			finally
			{
				System.IO.File.WriteAllText(config, settings);
				// Mono's file dialog can hang making thumbnails of pictures in the folder it opens in.
				System.IO.File.Delete(System.IO.Path.Combine(Application.StartupPath, "Templates", "BackgroundTemplates", "paper" + tag + ".bmp"));
				System.IO.File.Delete(picture);
			}
		}

		[Fact]
		public void ADoubleClickedWordOfANoteIsTheOneMadeBold()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			OrgCenterForm oc = OpenNotes(NewClass(tag));
			SubSystems.TE.Tern tern = Field<SubSystems.TE.Tern>(Field<ClassHome>(oc, "classHome1").notesEditor1, "tern1");
			Assert.Empty(Answering(() => Tool("New Class Note").PerformClick(), Dump));
			Title(Field<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(oc, "gridNoteList"), "Kinetics " + tag);
			tern.InsertTerText("Rate laws are very stable", true);
			tern.SelectTerText(0, 0, 0, 4, true);
			Assert.Empty(Answering(() => Tool("Bold").PerformClick(), Dump));

			// A double click at the start of "laws" as the window system hands it on, then Ctrl+B.
			tern.Focus();
			System.Drawing.Point at = tern.GetPositionFromCharIndex(5);
			foreach (int msg in new[] { 0x201, 0x202, 0x203, 0x202 })
				OrganizerAssignmentsTests.Send(tern, msg, msg == 0x202 ? 0 : 1, (at.Y + 3) << 16 | (at.X + 1));
			Assert.Equal("laws", tern.TerGetTextSel());
			Message key = Message.Create(tern.Handle, 0x100, (IntPtr)Keys.B, IntPtr.Zero);
			typeof(Control).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tern, new object[] { key, Keys.Control | Keys.B });
			string line, face;
			int[] fonts;
			tern.TerGetLine(0, out line, out fonts);
			string bold = new string(line.Select((c, i) => { int size, style; tern.GetFontInfo(fonts[i], out face, out size, out style); return (style & 2) != 0 ? c : ' '; }).ToArray());
			Assert.Equal(new[] { "Rate", "laws" }, bold.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		}

		[Fact]
		public void TheClassNotesWindowShowsTheNotesOfTheClassChosenAndAddsSearchesAndDeletesThem()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId = NewClass(tag);
			DataAccess.InsertClassNotes(classId, "Lecture " + tag, @"{\rtf1\ansi Cells divide\par}");
			NotesHome notes = Open<NotesHome>(main, "View", "Class Notes");
			Syncfusion.Windows.Forms.Grid.GridDataBoundGrid list = Field<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(notes, "gridNoteList");
			SubSystems.TE.Tern tern = Field<SubSystems.TE.Tern>(notes, "tern1");
			Assert.Empty(Answering(() => Pick(Field<ComboBox>(notes, "cmbClass"), "Dept " + tag), Dump));
			Assert.Equal(new[] { "Lecture " + tag }, Listed(list));
			Assert.Contains("Cells divide", tern.Data);
			// The editor entered again and again: one save when it loses the focus.
			for (int i = 0; i < 3; i++)
				typeof(Control).GetMethod("OnEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(tern, new object[] { EventArgs.Empty });
			object lostFocus = typeof(Control).GetField("LostFocusEvent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			Delegate handlers = ((System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component).GetProperty("Events", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tern))[lostFocus];
			Assert.Single(handlers.GetInvocationList(), h => h.Method.Name == "OnTern1LostFocus");

			// New Note, titled and written; bold from the formatting bar.
			Assert.Empty(Answering(Field<Button>(notes, "btnNewNote").PerformClick, Dump));
			// The title is typed at once: the keys go to its editor, which has the focus.
			Assert.True(((Syncfusion.Windows.Forms.Grid.GridTextBoxCellRenderer)list.CurrentCell.Renderer).TextBox.Focused);
			Title(list, "Lab " + tag);
			tern.InsertTerText("Cells are very stabel here", true);
			tern.SelectTerText(0, 0, 0, 5, true);
			Assert.Empty(Answering(() => Tool("Bold").PerformClick(), Dump));
			// F7 spell-checks it: the word changed in place, the bold kept in the note's row.
			Assert.Equal(new[] { "Spell Check" }, Answering(() => F7(tern), Changes("stable")));
			Assert.Equal(tern.Data, ((DataTable)list.DataSource).Rows[list.CurrentCell.RowIndex - 1]["Notes"]);

			// Search saves the note first and lists the notes holding the words.
			Field<TextBox>(notes, "txtFind").Text = "stable";
			Assert.Empty(Answering(Field<Button>(notes, "btnSearch").PerformClick, Dump));
			Assert.Equal(new[] { "Lab " + tag }, Listed(list));
			Assert.Contains(@"\b Cells}{\f0\fs24  are very stable here}", DataAccess.GetAllClassNotesForClass(classId, "stable").Rows[0]["Notes"].ToString());
			Assert.Empty(Answering(Field<Button>(notes, "btnClear").PerformClick, Dump));
			Assert.Equal(2, Listed(list).Length);

			// Delete Note, after confirmation.
			list.CurrentCell.MoveTo(2, 2);
			Assert.Equal(new[] { "Confirmation: Do you want to delete this Note ?" }, Answering(Field<Button>(notes, "btnDeleteNote").PerformClick, Press("Yes"), Dump));
			Assert.Equal(new[] { "Lecture " + tag }, Titles(classId));
		}

		[Fact]
		public void ANewNoteLeftWithoutATitleForAnotherModuleWarnsOnceAndTakesTheTitleTypedThen()
		{
			// The calendar as at the suite's first start: none of other tests' appointments.
			System.IO.File.Delete(System.IO.Path.Combine(Application.StartupPath, "calendar.uws"));
			AlroNor.Calendar.CalendarDataStore.CalendarInfo = null;
			string tag = Unique();
			int classId = NewClass(tag);
			DataAccess.InsertClassNotes(classId, "Lecture", @"{\rtf1\ansi Cells\par}");
			NotesHome notes = Open<NotesHome>(main, "View", "Class Notes");
			Assert.Empty(Answering(() => Pick(Field<ComboBox>(notes, "cmbClass"), "Dept " + tag), Dump));
			OrgCenterForm oc = OpenNotes(classId);
			// In the Class Notes window and in the Organization Center: New Note, then View > Calendar
			// with the title left empty, the messages taken as the suite's own loop takes them.
			foreach (Tuple<Form, string> window in new[] { Tuple.Create<Form, string>(notes, "btnNewNote"), Tuple.Create<Form, string>(oc, "newNoteBtn") })
			{
				Form module = window.Item1;
				Syncfusion.Windows.Forms.Grid.GridDataBoundGrid list = Field<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(module, "gridNoteList");
				Assert.Empty(Answering(() => { module.Activate(); Field<Button>(module, window.Item2).PerformClick(); Application.DoEvents(); }, Dump));
				Assert.Equal(new[] { "Validation: Please Enter Valid Note Title" }, Answering(() =>
				{
					Item(main.MainMenuStrip.Items, "View", "Calendar").PerformClick();
					for (int i = 0; i < 40; i++)
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(25);
					}
				}, Dump));
				// The notes stay in front, the keyboard in the title; the title typed is the note's.
				Assert.Same(module, main.ActiveMdiChild);
				Type("Anaphase " + module.GetType().Name);
				Key(Keys.Enter, '\r');
				Assert.Empty(Answering(() => list.CurrentCell.MoveTo(1, 2), Dump));
				Assert.Contains("Anaphase " + module.GetType().Name, Titles(classId));
			}
			Assert.Single(main.MdiChildren.OfType<PeltaZo.CalendarForm>());
		}

		/// <summary>The colour on screen in the editor, below its text.</summary>
		static System.Drawing.Color Shown(Control editor)
		{
			editor.FindForm().Activate();
			editor.Refresh();
			using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(1, 1))
			{
				System.Drawing.Graphics.FromImage(shot).CopyFromScreen(editor.PointToScreen(new System.Drawing.Point(editor.Width / 2, editor.Height - 25)), System.Drawing.Point.Empty, new System.Drawing.Size(1, 1));
				return shot.GetPixel(0, 0);
			}
		}

		static string[] Listed(Syncfusion.Windows.Forms.Grid.GridDataBoundGrid list)
		{
			return ((DataTable)list.DataSource).DefaultView.Cast<DataRowView>().Select(r => r["Note_title"].ToString()).ToArray();
		}

		static void Title(Syncfusion.Windows.Forms.Grid.GridDataBoundGrid list, string title)
		{
			Assert.True(list.CurrentCell.IsEditing);
			((Syncfusion.Windows.Forms.Grid.GridTextBoxCellRenderer)list.CurrentCell.Renderer).TextBox.Text = title;
		}
	}
}
