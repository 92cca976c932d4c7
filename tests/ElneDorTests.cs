/*
 * Opens the ElneDor main window and its module windows, and drives them through menus, dialogs and
 * window messages as a user would. Modal boxes are answered by a timer here or by the Answering
 * and On helpers. Most tests check both what a window shows and what is written to Config.xml, the
 * database or temporary files. Shared state is saved first and restored or deleted in finally
 * blocks. Two static helpers check text sizes after typing and reloading, and run the Edit menu
 * against an editor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlroNor;
using ElneDor;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.OrganizerAssignmentsTests;

using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	public class ElneDorTests
	{
		// As MainForm.Main does before the main window: the start page reads the calendar store.
		static ElneDorTests()
		{
			AlroNor.Calendar.CalendarDataStore.InitializeCalendarGlobalEvents();
		}

		/// <summary>
		/// Runs action while a timer answers every message box it opens; returns their captions.
		/// </summary>
		static List<string> AnsweringMessageBoxes(Action action)
		{
			// A Forms timer ticks only while a message loop runs, which an open modal box
			// provides. Every 200 ms it records and closes each open form whose type name contains
			// MessageBox, so the action can return.
			List<string> shown = new List<string>();
			using (Timer timer = new Timer())
			{
				timer.Interval = 200;
				timer.Tick += delegate
				{
					// ToArray copies the list first, because closing a form removes it from
					// OpenForms.
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
					{
						shown.Add(box.Text);
						box.Close();
					}
				};
				timer.Start();
				action();
			}
			return shown;
		}

		[Fact]
		public void MainWindowOpensWithItsMenusAndFileExitClosesIt()
		{
			MainForm main = new MainForm();
			main.Show();
			Assert.True(main.IsMdiContainer);
			// Items with null text are skipped, and the six menus that remain are indexed by
			// position, Tools being 5.
			ToolStripMenuItem[] menus = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Where(m => m.Text != null).ToArray();
			Assert.Equal(new[] { "&File", "&Edit", "&View", "&Reports", "&Window", "&Tools" }, menus.Select(m => m.Text));
			Assert.Equal("&Options...", menus[5].DropDownItems[0].Text);
			ToolStripMenuItem newMenu = menus[0].DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "&New");
			newMenu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Spreadsheet").PerformClick();
			Form spreadsheet = Application.OpenForms.OfType<ZentaLor.SpreadSheetForm>().Single();
			Assert.True(spreadsheet.Visible);
			spreadsheet.Dispose();
			newMenu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Word Processor Document").PerformClick();
			Form document = Application.OpenForms.OfType<EVRIREN.WordProcDoc>().Single();
			Assert.True(document.Visible);
			document.Dispose();
			newMenu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Outline").PerformClick();
			// The outliner is matched by its full type name as a string.
			Form outline = Application.OpenForms.Cast<Form>().Single(f => f.GetType().FullName == "ZalriVio.OutlinerForm");
			Assert.True(outline.Visible);
			outline.Dispose();

			// The start page shows first; a spreadsheet chosen on it opens in the spreadsheet's window.
			RenleDor.StartPage page = main.MdiChildren.OfType<RenleDor.StartPage>().Single();
			Assert.True(page.Visible && page.HomePageActive);
			// A grid with one cell set is saved in binary form to a temporary .ses file; the
			// spreadsheet opened from it is titled with the path.
			string path = Path.Combine(Path.GetTempPath(), "start" + Guid.NewGuid().ToString("N") + ".ses");
			Syncfusion.Windows.Forms.Grid.GridModel model = new Syncfusion.Windows.Forms.Grid.GridModel();
			model[1, 1].Text = "42";
			model.SaveBinary(path);
			page.SelectDocument(new RenleDor.DocumentSelectedEventArgs(path, MRUDocumentType.Spreadsheet));
			spreadsheet = Application.OpenForms.OfType<ZentaLor.SpreadSheetForm>().Single();
			Assert.Equal(path, spreadsheet.Text);
			spreadsheet.Dispose();
			File.Delete(path);
			// A word-processor document chosen there opens in the word processor.
			path = Path.ChangeExtension(path, ".txt");
			File.WriteAllText(path, "Essay plan");
			page.SelectDocument(new RenleDor.DocumentSelectedEventArgs(path, MRUDocumentType.WordProcessor));
			document = Application.OpenForms.OfType<EVRIREN.WordProcDoc>().Single();
			Assert.Equal("Essay plan", ((RichTextBox)Find<SubSystems.TE.Tern>(document, "tern1")).Text.Trim());
			document.Dispose();
			File.Delete(path);
			// An outline chosen there opens in the outliner.
			path = Path.ChangeExtension(path, ".seo");
			CalvaZo.IOutlinerForm saved = CalvaZo.OutlinerFormFactory.Create();
			saved.SaveOutlineToFile(path);
			((Form)saved).Dispose();
			page.SelectDocument(new RenleDor.DocumentSelectedEventArgs(path, MRUDocumentType.Outline));
			Form outliner = Application.OpenForms.Cast<Form>().Single(f => f is CalvaZo.IOutlinerForm);
			Assert.Equal(path, ((CalvaZo.IOutlinerForm)outliner).CurrentFilename);
			outliner.Dispose();
			File.Delete(path);
			// View > Organization Center and Class Notes: the organizer's windows, their lists in the side panel.
			Assert.Empty(AnsweringMessageBoxes(() => Suite.Item(main.MainMenuStrip.Items, "View", "Organization Center").PerformClick()));
			RenvaBex.OrgCenterForm orgCenter = main.MdiChildren.OfType<RenvaBex.OrgCenterForm>().Single();
			Assert.Same(orgCenter.SidePanel, main.SidePanel.Controls[0]);
			Assert.Empty(AnsweringMessageBoxes(() => Suite.Item(main.MainMenuStrip.Items, "View", "Class Notes").PerformClick()));
			RenvaBex.NotesHome notes = main.MdiChildren.OfType<RenvaBex.NotesHome>().Single();
			// Each module window's SidePanel becomes the main side panel's first control, in place
			// of the previous one.
			Assert.Same(notes.SidePanel, main.SidePanel.Controls[0]);
			notes.Close();
			orgCenter.Close();
			// View > Pen Notes: the pen window, its buttons in the side panel.
			Suite.Item(main.MainMenuStrip.Items, "View", "Pen Notes").PerformClick();
			peltaLia.frmPen pen = main.MdiChildren.OfType<peltaLia.frmPen>().Single();
			Assert.Same(pen.SidePanel, main.SidePanel.Controls[0]);
			pen.Close();
			Suite.Item(main.MainMenuStrip.Items, "File", "Exit").PerformClick();
			// File > Exit disposes the main window rather than only hiding it.
			Assert.True(main.IsDisposed);
		}

		[Fact]
		public void OptionsKeepTheUserNameAndRemindersAndRefuseBadOnes()
		{
			string config = Path.Combine(Application.StartupPath, "Config.xml");
			string saved = File.ReadAllText(config);
			// Rows 1 and 2 of the reminder configuration hold the red and yellow values, saved
			// here to be written back in finally.
			int red = Convert.ToInt32(DataAccess.GetRemaindersConfiguration().Rows[1]["Value"]);
			int yellow = Convert.ToInt32(DataAccess.GetRemaindersConfiguration().Rows[2]["Value"]);
			try
			{
				using (InformationPopUp options = new InformationPopUp())
				{
					// Show runs under the timer in case loading raises a box.
					AnsweringMessageBoxes(() => options.Show());
					Find<TextBox>(options, "txtName").Text = "";
					Button ok = Find<Button>(options, "btnOk");
					// An empty name is refused with a box captioned ElneDor, and the dialog result
					// stays other than OK.
					Assert.Equal(new[] { "ElneDor" }, AnsweringMessageBoxes(() => ok.PerformClick()));
					Assert.NotEqual(DialogResult.OK, options.DialogResult);

					Find<TextBox>(options, "txtName").Text = "Ada Lovelace";
					Find<NumericUpDown>(options, "numUpDownRed").Value = 4;
					Find<NumericUpDown>(options, "numUpDownYellow").Value = 4;
					// Equal red and yellow values are refused as well; 4 and 6 are accepted below.
					Assert.Equal(new[] { "ElneDor" }, AnsweringMessageBoxes(() => ok.PerformClick()));
					Assert.NotEqual(DialogResult.OK, options.DialogResult);

					Find<NumericUpDown>(options, "numUpDownYellow").Value = 6;
					AnsweringMessageBoxes(() => ok.PerformClick());
					Assert.Equal(DialogResult.OK, options.DialogResult);
				}
				using (InformationPopUp again = new InformationPopUp())
				{
					AnsweringMessageBoxes(() => again.Show());
					// A second dialog reads the saved values back, so they outlive the first
					// instance.
					Assert.Equal("Ada Lovelace", Find<TextBox>(again, "txtName").Text);
					Assert.Equal(4, Find<NumericUpDown>(again, "numUpDownRed").Value);
					Assert.Equal(6, Find<NumericUpDown>(again, "numUpDownYellow").Value);
				}
			}
			finally
			{
				File.WriteAllText(config, saved);
				DataAccess.UpdateRemaindersConfig("DefalultRedColorAlert", red.ToString());
				DataAccess.UpdateRemaindersConfig("DefalultYellowColorAlert", yellow.ToString());
			}
		}

		[Fact]
		public void TheEditMenuActsOnTheClassNoteOfTheActiveOrganizerWindow()
		{
			// Eight characters of a Guid keep the new class's names unique.
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId = NewClass(tag);
			using (MainForm main = new MainForm())
			{
				RenvaBex.OrgCenterForm orgCenter = Suite.Open<RenvaBex.OrgCenterForm>(main, "View", "Organization Center");
				// The class is opened by a View action on its key and its notes are selected in
				// the tree, so the class home's notes editor is the one the Edit menu acts on.
				Answering(() => orgCenter.PerformAction(new RenvaBex.Actions.SimpleRecordAction(RenvaBex.Actions.OrgCenterRecordActionType.View, RenvaBex.Actions.OrgCenterRecordType.Class, classId)));
				Answering(() => orgCenter.Tree.SelectClassNotes(classId));
				RenvaBex.NotesEditor editor = Suite.Field<RenvaBex.ClassHome>(orgCenter, "classHome1").notesEditor1;
				Edits(main, Suite.Field<SubSystems.TE.Tern>(editor, "tern1"));
				RenvaBex.NotesHome notes = Suite.Open<RenvaBex.NotesHome>(main, "View", "Class Notes");
				// The same edits are then made in Class Notes, after the class is chosen in its
				// combo box by the text carrying the tag.
				Answering(() => Pick(Suite.Field<ComboBox>(notes, "cmbClass"), "Dept " + tag));
				Edits(main, Suite.Field<SubSystems.TE.Tern>(notes, "tern1"));
			}
		}

		[Fact]
		public void ACascadedModuleWindowClickedBringsItsMenusToolbarAndSidePanel()
		{
			// The calendar as at the suite's first start: none of other tests' appointments.
			File.Delete(Path.Combine(Application.StartupPath, "calendar.uws"));
			// Nulling CalendarInfo after deleting the file keeps the store from reusing
			// appointments loaded by earlier tests.
			AlroNor.Calendar.CalendarDataStore.CalendarInfo = null;
			using (MainForm main = new MainForm())
			{
				RenvaBex.NotesHome notes = Suite.Open<RenvaBex.NotesHome>(main, "View", "Class Notes");
				PeltaZo.CalendarForm calendar = Suite.Open<PeltaZo.CalendarForm>(main, "View", "Calendar");
				Suite.Item(main.MainMenuStrip.Items, "Window", "Cascade").PerformClick();
				// The calendar's menu, toolbar and months shown in the main window, or none of them.
				Func<string> calendarShown = () => string.Join(" ", main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Any(i => i.Text == "Ca&lendar"),
					Nested(main).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Any(i => i.Text == "Go to today"),
					main.SidePanel.Controls[0] == calendar.GetSideBarCalendar());
				// calendarShown joins three booleans: the Ca&lendar menu in the main bar, a Go to
				// today toolbar button, and the calendar's side-bar view as the side panel's
				// control.
				Assert.Equal("True True True", calendarShown());
				// The calendar's menu opened by a click and closed with Escape: the menu bar stays in
				// keyboard mode.
				ToolStripMenuItem menu = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Ca&lendar");
				// The point is packed with x in the low 16 bits and y in the high ones. + binds
				// before << and << before |, so a menu at 40, 2 gives 45 | 7 << 16, which is
				// 458797.
				int at = menu.Bounds.X + 5 | menu.Bounds.Y + 5 << 16;
				Send(main.MainMenuStrip, 0x200, 0, at);
				Send(main.MainMenuStrip, 0x201, 1, at);
				Send(main.MainMenuStrip, 0x202, 0, at);
				Assert.True(menu.DropDown.Visible);
				Send(menu.DropDown, 0x100, (int)Keys.Escape);
				Assert.False(menu.DropDown.Visible);
				// A click on the notes' title bar, behind the calendar; then one on the calendar's content.
				System.Drawing.Point title = notes.Parent.PointToScreen(new System.Drawing.Point(notes.Left + notes.Width / 2, notes.Top + 8));
				// The point is converted to screen coordinates because the title bar lies outside
				// the notes' client area; Top + 8 lands inside the bar.
				Send(notes, 0xA1, 2, title.X | title.Y << 16);
				Send(notes, 0x202, 0);
				Assert.Same(notes, main.ActiveMdiChild);
				// With the notes in front, all three calendar parts leave the main window.
				Assert.Equal("False False False", calendarShown());
				Assert.Same(notes.SidePanel, main.SidePanel.Controls[0]);
				// A key typed then, taken by a message loop as the suite's own: it goes to the window
				// in front, not to the disposed menu bar left behind (Mono's loop failed on it).
				System.Reflection.MethodInfo post = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
					.First(m => m.Name == "PostMessage" && m.GetParameters()[0].ParameterType == typeof(IntPtr));
				// The internal XplatUI PostMessage that takes a window handle first is found by
				// reflection. The key posted to the notes' focused control is then taken by the
				// loop that MessageBox.Show runs, and Answering closes the box.
				Answering(() =>
				{
					post.Invoke(null, new object[] { notes.ActiveControl.Handle, Enum.ToObject(post.GetParameters()[1].ParameterType, 0x100), (IntPtr)(int)Keys.X, IntPtr.Zero });
					MessageBox.Show(main, "Next");
				});
				// The same message sent to the calendar brings it forward, and its three parts
				// return.
				Send(calendar, 0x210, 0x201);
				Assert.Same(calendar, main.ActiveMdiChild);
				Assert.Equal("True True True", calendarShown());
				// The start page has no side panel of its own: none is left in view.
				Form page = main.MdiChildren.OfType<RenleDor.StartPage>().Single();
				Send(page, 0x210, 0x201);
				Assert.Same(page, main.ActiveMdiChild);
				// Activating the start page empties the side panel instead of leaving the
				// calendar's in place.
				Assert.Empty(main.SidePanel.Controls);
			}
		}

		[Fact]
		public void TwoLinesTypedInADocumentAndANoteAreShownAtOneSizeTheSizeTheyHaveOpenedAgain()
		{
			using (MainForm main = new MainForm())
			{
				RenvaBex.NotesHome notes = Suite.Open<RenvaBex.NotesHome>(main, "View", "Class Notes");
				// A new note is started and "Osmosis" typed with Enter before TypedAndOpenedAgain
				// types into the note's editor.
				Assert.Empty(Answering(Suite.Field<Button>(notes, "btnNewNote").PerformClick));
				Type("Osmosis");
				Key(Keys.Enter, '\r');
				// One distinct size, 12 points, across both lines.
				Assert.Equal("12", TypedAndOpenedAgain(Suite.Field<SubSystems.TE.Tern>(notes, "tern1")));
				Suite.Item(main.MainMenuStrip.Items, "File", "New", "Word Processor Document").PerformClick();
				// The word processor shows at 75% zoom, and 9 is 12 × 0.75.
				using (EVRIREN.WordProcDoc document = Application.OpenForms.OfType<EVRIREN.WordProcDoc>().Single())
					// Shown at the document's zoom, 75%.
					Assert.Equal("9", TypedAndOpenedAgain(Find<SubSystems.TE.Tern>(document, "tern1")));
			}
		}

		/// <summary>A line typed, Return, a second line typed: the sizes the lines are shown at, the
		/// same once the document is opened again.</summary>
		static string TypedAndOpenedAgain(SubSystems.TE.Tern tern)
		{
			// Typing runs inside Answering so any box it raises is closed, and it must raise none.
			Assert.Empty(Answering(() =>
			{
				tern.Focus();
				Type("First line");
				Key(Keys.Enter, '\r');
				Type("Second line");
			}));
			RichTextBox box = tern;
			// Selects each character except newlines in turn, collects the distinct SizeInPoints
			// values and joins them with spaces; a single size yields one number such as "12".
			Func<string> shown = () => string.Join(" ", Enumerable.Range(0, box.TextLength).Where(i => box.Text[i] != '\n')
				.Select(i => { box.Select(i, 1); return box.SelectionFont.SizeInPoints; }).Distinct());
			string typed = shown();
			Assert.Equal("First line\nSecond line", box.Text);
			// Data is read and set back, reloading the editor from its own output, so the second
			// reading checks that the sizes survive reopening.
			tern.Data = tern.Data;
			Assert.Equal(typed, shown());
			return typed;
		}

		/// <summary>Typing, then Edit > Undo, Select All, Cut, Paste and Copy in the window shown.</summary>
		static void Edits(MainForm main, SubSystems.TE.Tern tern)
		{
			Action<string> edit = item => Suite.Item(main.MainMenuStrip.Items, "Edit", item).PerformClick();
			// RTFOutput false makes Data plain text for the comparisons; it is switched back on at
			// the end.
			tern.RTFOutput = false;
			tern.InsertTerText("Cells divide", true);
			tern.InsertTerText(" twice", true);
			// Undo removes only the second insertion.
			edit("Undo");
			Assert.Equal("Cells divide", tern.Data.Trim());
			edit("Select All");
			edit("Cut");
			Assert.Equal("", tern.Data.Trim());
			edit("Paste");
			// Two pastes after Cut double the text with no separator.
			edit("Paste");
			Assert.Equal("Cells divideCells divide", tern.Data.Trim());
			edit("Select All");
			edit("Copy");
			// Copy is checked on the clipboard itself.
			Assert.Equal("Cells divideCells divide", Clipboard.GetText().Trim());
			tern.RTFOutput = true;
		}

		[Fact]
		public void TheStartPageListsADocumentSavedAndAnAssignmentMadeWhenItComesForward()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			// The document is saved under a unique temporary name, deleted after the window
			// closes.
			string path = Path.Combine(Path.GetTempPath(), "plan" + tag + ".rtf");
			using (MainForm main = new MainForm())
			{
				main.Show();
				Suite.Item(main.MainMenuStrip.Items, "File", "New", "Word Processor Document").PerformClick();
				EVRIREN.WordProcDoc document = Application.OpenForms.OfType<EVRIREN.WordProcDoc>().Single();
				Find<SubSystems.TE.Tern>(document, "tern1").InsertTerText("Essay plan", true);
				// FileName(path, 1) is passed to Answering for the save dialog the menu opens.
				Answering(() => Suite.Item(document.MainMenuStrip.Items, "File", "Save").PerformClick(), FileName(path, 1));
				document.Dispose();
				RenleDor.StartPage page = main.MdiChildren.OfType<RenleDor.StartPage>().Single();
				// Reads column 2 of rows 1 to RowCount of the named grid, finding the grid again
				// for each row.
				Func<string, string[]> listed = grid => Enumerable.Range(1, Find<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(page, grid).Model.RowCount)
					.Select(r => Find<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(page, grid)[r, 2].Text).ToArray();
				// Back in the main window (activated, as the window manager does when it is clicked).
				typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(main, new object[] { EventArgs.Empty });
				Assert.Contains(listed("gridDocuments"), name => name.EndsWith("plan" + tag + ".rtf"));
				// An assignment made while the Organization Center is in front; then the start page.
				Suite.Open<RenvaBex.OrgCenterForm>(main, "View", "Organization Center");
				// The assignment is due three days ahead; the list is checked after the start page
				// is activated again.
				AddAssignment(NewClass(tag), "Lab " + tag, DateTime.Today.AddDays(3));
				page.Activate();
				Assert.Contains("Lab " + tag, listed("gridAssignments"));
			}
			File.Delete(path);
		}

		[Fact]
		public void OptionsCopiesABackgroundPictureChosenByALinuxPathForTheNotesWindows()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			string picture = Path.Combine(Path.GetTempPath(), "sky" + tag + ".bmp");
			// The copy is expected under Templates/BackgroundTemplates in the start folder,
			// keeping the picture's file name.
			string copy = Path.Combine(Application.StartupPath, "Templates", "BackgroundTemplates", "sky" + tag + ".bmp");
			// A blank 30 by 20 bitmap, so the preview's size can be matched.
			new System.Drawing.Bitmap(30, 20).Save(picture, System.Drawing.Imaging.ImageFormat.Bmp);
			string config = Path.Combine(Application.StartupPath, "Config.xml"), saved = File.ReadAllText(config);
			try
			{
				using (MainForm main = new MainForm())
				{
					RenvaBex.NotesHome notes = Suite.Open<RenvaBex.NotesHome>(main, "View", "Class Notes");
					System.Drawing.Image preview = null;
					// The dialog is filled through BeginInvoke once it opens, so the edits run
					// inside its modal loop; tab index 2 holds the background settings.
					Answering(() => Suite.Item(main.MainMenuStrip.Items, "Tools", "Options...").PerformClick(), On<InformationPopUp>(o => o.BeginInvoke(new Action(() =>
					{
						Find<TextBox>(o, "txtName").Text = "Ada";
						Find<TabControl>(o, "tabControl1").SelectedIndex = 2;
						Find<TextBox>(o, "txtBkgrdFile").Text = picture;
						Find<Button>(o, "btnPicPreview").PerformClick();
						preview = Find<PictureBox>(o, "picBxPreview").Image;
						Find<Button>(o, "btnOk").PerformClick();
					}))));
					Assert.Equal(new System.Drawing.Size(30, 20), preview.Size);
					Assert.True(File.Exists(copy));
					// Config.xml stores only the file name, not the temporary path it was chosen
					// from.
					Assert.Contains("value=\"sky" + tag + ".bmp\"", File.ReadAllText(config));
					Assert.EndsWith("sky" + tag + ".bmp", Suite.Field<string>(notes, "fileName"));

					// Opened again, Options shows the stored picture with no message, and OK keeps it.
					string shown = null;
					// The only window answered is Options itself, so reopening raised no message
					// about the stored picture.
					Assert.Equal(new[] { "Options" }, Answering(() => Suite.Item(main.MainMenuStrip.Items, "Tools", "Options...").PerformClick(), On<InformationPopUp>(o => o.BeginInvoke(new Action(() =>
					{
						shown = Find<TextBox>(o, "txtBkgrdFile").Text;
						Find<Button>(o, "btnOk").PerformClick();
					})))));
					Assert.EndsWith("sky" + tag + ".bmp", shown);
					Assert.Contains("value=\"sky" + tag + ".bmp\"", File.ReadAllText(config));
				}
			}
			finally
			{
				// Config.xml is restored and both picture files are removed even when an assertion
				// fails.
				File.WriteAllText(config, saved);
				File.Delete(copy);
				File.Delete(picture);
			}
		}
	}
}
