/*
 * Drives the organizer's assignment screens and its two reports through the main window and the
 * Organization Center. Each test creates its own term, class and assignments through DataAccess
 * under a random tag, so rows from other tests never match its assertions. The input helpers work
 * at different depths: Pick commits a combo choice, while Send, Key, Type and Click feed raw
 * window messages through pre-processing and the window procedure, and the grid Click finds a cell
 * by scanning points. Results are checked on screen (report text, grid data source, pixel colours)
 * and then in the database. Dump is passed as a dialog handler that logs a window's texts and
 * declines it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlroNor;
using FenveRix;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;
using static Enterprise.Tests.CalvaZoTests;

namespace Enterprise.Tests
{
	// The organizer's assignments and its two reports (RenvaBex), as the ElneDor main window
	// opens them; data through the SQL Server stand-in.
	public class OrganizerAssignmentsTests : SuiteTests
	{
		/// <summary>
		/// FindStringExact returns -1 when the text is absent, which clears the selection. Setting
		/// SelectedIndex from code does not raise SelectionChangeCommitted, which WinForms raises
		/// only for a user's choice, so the protected handler is invoked by reflection.
		/// </summary>
		internal static void Pick(ComboBox combo, string text)
		{
			combo.SelectedIndex = combo.FindStringExact(text);
			typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Searches depth-first for the first TextBox inside the report control and returns its
		/// text. It returns null when no descendant is a TextBox.
		/// </summary>
		static string Shown(Control web)
		{
			TextBox box = web as TextBox;
			return box != null ? box.Text : web.Controls.Cast<Control>().Select(Shown).FirstOrDefault(t => t != null);
		}

		/// <summary>The task the editor's task grid is on.</summary>
		static DataRowView CurrentTask(RenvaBex.AssignmentEditor editor)
		{
			// The form's CurrencyManager for the task view gives the current row. Writing to that
			// DataRowView edits the task that the grid shows.
			return (DataRowView)editor.BindingContext[Field<DataView>(editor, "currentAssignmentTaskDataView_")].Current;
		}

		/// <summary>
		/// Shows the main window and clicks Reports &gt; item. Single then requires exactly one
		/// owned form of type T, so a missing report window, or a second one left open, fails the
		/// test.
		/// </summary>
		T Report<T>(string item) where T : Form
		{
			main.Show();
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "Reports", item).PerformClick()));
			return main.OwnedForms.OfType<T>().Single();
		}

		[Fact]
		public void TheAssignmentsReportShowsAClassAssignmentsByDueDateAndPrintsThem()
		{
			// Eight hex characters from a new GUID tag every name this test creates.
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId;
			// NewAssignment supplies the class and the assignment whose names "Dept <tag>" and
			// "Essay <tag>" the assertions below expect.
			NewAssignment(tag, out classId);
			AssignmentRpt report = Report<AssignmentRpt>("Assignments...");
			// A range from yesterday to tomorrow takes in the assignment, which the report lists
			// as due today.
			Find<DateTimePicker>(report, "fromDtPicker").Value = DateTime.Today.AddDays(-1);
			Find<DateTimePicker>(report, "toDtPicker").Value = DateTime.Today.AddDays(1);
			Pick(Find<ComboBox>(report, "nameCombo"), "Dept " + tag);
			Assert.Empty(Answering(Find<Button>(report, "previewBtn").PerformClick));
			string[] lines = Shown(Field<Control>(report, "rptCtrl")).Split(new[] { "\r\n" }, StringSplitOptions.None);
			Assert.Equal("Class\tAssignment\tType\tResources\tDue Date", lines[1]);
			// Filled cells end with a non-breaking space and empty cells hold only one. Single
			// requires exactly one non-blank data line, so another assignment of the class would
			// fail the test.
			Assert.Equal("Dept " + tag + "\u00a0\tEssay " + tag + "\u00a0\t\u00a0\t\u00a0\t" + DateTime.Today, Assert.Single(lines.Skip(2), l => l != ""));
			// Printed runs the print click and returns the printed text, which is compared through
			// Unspaced.
			string printed = Printed(() => Find<Button>(report, "printBtn").PerformClick(), "Essay " + tag);
			Assert.Contains(Unspaced("Essay " + tag), printed);
			// The close button disposes the report.
			Find<Button>(report, "clsBtn").PerformClick();
			Assert.True(report.IsDisposed);
		}
	

		[Fact]
		public void TheClassNotesReportShowsNotesByClassAndByTitleAndPrintsThem()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId;
			NewAssignment(tag, out classId);
			// Two notes for the same class, each with the tag in its rich-text body so preview can
			// pick out its lines.
			DataAccess.InsertClassNotes(classId, "Lecture " + tag, @"{\rtf1\ansi Cells divide " + tag + @"\par}");
			DataAccess.InsertClassNotes(classId, "Lab " + tag, @"{\rtf1\ansi Microscopes " + tag + @"\par}");
			ClassNotesRpt report = Report<ClassNotesRpt>("Class Notes...");
			ComboBox kinds = Find<ComboBox>(report, "typeCombo"), names = Find<ComboBox>(report, "nameCombo");
			Control web = Field<Control>(report, "rptCtrl");
			// Each call clicks Preview afresh, checks the column header and returns only the data
			// lines that contain this test's tag.
			Func<string[]> preview = () =>
			{
				Assert.Empty(Answering(Find<Button>(report, "previewBtn").PerformClick));
				string[] lines = Shown(web).Split(new[] { "\r\n" }, StringSplitOptions.None);
				Assert.Equal("Class\tTitle\tNotes\tDate", lines[1]);
				return lines.Skip(2).Where(l => l.Contains(tag)).ToArray();
			};
			// By Class lists both notes of the class, Lecture before Lab, as the order asserted
			// below requires.
			Pick(kinds, "By Class");
			Pick(names, "Dept " + tag);
			string[] byClass = preview();
			Assert.Equal(2, byClass.Length);
			Assert.StartsWith("Dept " + tag + "\u00a0\tLecture " + tag + "\u00a0\t", byClass[0]);
			Assert.Contains("Cells divide " + tag, byClass[0]);
			Assert.StartsWith("Dept " + tag + "\u00a0\tLab " + tag + "\u00a0\t", byClass[1]);
			Pick(kinds, "By Title");
			// Unlike the class name, the title is set as plain combo text, without Pick's
			// committed selection.
			names.Text = "Lab " + tag;
			string[] byTitle = preview();
			Assert.Single(byTitle);
			Assert.Contains("Microscopes " + tag, byTitle[0]);
			string printed = Printed(() => Find<Button>(report, "printBtn").PerformClick(), "Microscopes " + tag);
			Assert.Contains(Unspaced("Lab " + tag), printed);
			Find<Button>(report, "clsBtn").PerformClick();
			Assert.True(report.IsDisposed);
		}
	

		[Fact]
		public void TheAssignmentEditorSavesANewAssignmentWithATaskAndAWebsiteAndEditsIt()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId;
			NewAssignment(tag, out classId);
			// The class row handed to the editor for a new assignment.
			DataRow cls = DataAccess.GetClassDetails(classId).Rows[0];
			int saved = 0;
			using (RenvaBex.AssignmentEditorForm form = new RenvaBex.AssignmentEditorForm())
			{
				List<string> shown = Answering(() =>
				{
					form.Show();
					// The due date is set three days on, which the read-back expects.
					form.NewAssignment(cls, DateTime.Today.AddDays(3));
					RenvaBex.AssignmentEditor editor = Field<RenvaBex.AssignmentEditor>(form, "assignmentEditor1");
					Find<TextBox>(editor, "txtAssignmentName").Text = "Report " + tag;
					Find<TextBox>(editor, "txtAssignmentDescription").Text = "Ten pages";
					// AddTask adds a task row and makes it current, so CurrentTask edits that new
					// task.
					editor.AddTask();
					CurrentTask(editor)["TaskName"] = "Outline " + tag;
					editor.AddUrl("http://example.org/" + tag, 0);
					// Focus leaving the fields writes them to the row.
					form.ValidateChildren();
					Field<Button>(editor, "btnSave").PerformClick();
					// The id exists only once the save has run, and it is used to read the
					// assignment back.
					saved = editor.AssignmentId;
				});
				Assert.Empty(shown);
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			DataRow row = DataAccess.GetAssignmentDetails(saved).Rows[0];
			Assert.Equal("Report " + tag, row["Assignment"]);
			Assert.Equal("Ten pages", row["Notes"]);
			Assert.Equal(DateTime.Today.AddDays(3), Convert.ToDateTime(row["Due_date"]));
			Assert.Equal(classId, Convert.ToInt32(row["Class_key"]));
			// The assignment's data set holds tasks in table 0 and websites in table 2. The
			// outliner tests read the file resources from table 1.
			DataSet details = DataAccess.GetAssignmentDS(saved);
			Assert.Equal(new object[] { "Outline " + tag }, details.Tables[0].Rows.Cast<DataRow>().Select(r => r["TaskName"]));
			Assert.Equal(new object[] { "http://example.org/" + tag }, details.Tables[2].Rows.Cast<DataRow>().Select(r => r["URL"]));
		
			// Opened again for edit: renamed, a second task, the website deleted.
			using (RenvaBex.AssignmentEditorForm form = new RenvaBex.AssignmentEditorForm())
			{
				List<string> shown = Answering(() =>
				{
					form.Show();
					// Setting AssignmentId loads that saved assignment into the editor, as the
					// name check after it shows.
					form.AssignmentId = saved;
					RenvaBex.AssignmentEditor editor = Field<RenvaBex.AssignmentEditor>(form, "assignmentEditor1");
					Assert.Equal("Report " + tag, Find<TextBox>(editor, "txtAssignmentName").Text);
					Find<TextBox>(editor, "txtAssignmentName").Text = "Paper " + tag;
					editor.AddTask();
					CurrentTask(editor)["TaskName"] = "Draft " + tag;
					// Deleting the selected website asks for confirmation first. Press("Yes")
					// answers it, and the expected list below records that dialog.
					editor.DeleteSelectedUrl();
					form.ValidateChildren();
					Field<Button>(editor, "btnSave").PerformClick();
				}, Press("Yes"));
				Assert.Equal(new[] { "Confirm Deletion: Are you sure you want to delete this URL?" }, shown);
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			Assert.Equal("Paper " + tag, DataAccess.GetAssignmentDetails(saved).Rows[0]["Assignment"]);
			details = DataAccess.GetAssignmentDS(saved);
			// Sorted by name, because the order of the two tasks is not asserted.
			Assert.Equal(new object[] { "Draft " + tag, "Outline " + tag }, details.Tables[0].Rows.Cast<DataRow>().Select(r => r["TaskName"]).OrderBy(n => n));
			Assert.Empty(details.Tables[2].Rows);
		}
	
		/// <summary>Takes no window: notes an unexpected one's texts (an error report's stack) in the temp folder.</summary>
		internal static bool Dump(Form f)
		{
			// Appends one line per window: its title, then the texts of all its descendant
			// controls separated by " | ". The file is only appended to here and never cleared.
			System.IO.File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "organizer-dialogs.txt"), f.Text + ": " + string.Join(" | ", All(f).Select(c => c.Text)) + "\n");
			// Returning false leaves the window unhandled by this handler, so only its texts are
			// recorded.
			return false;
		}

		internal static IEnumerable<Control> All(Control c)
		{
			// Enumerates descendants lazily in pre-order: each control comes before its own
			// children, depth-first.
			return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
		}

		// A class ("Dept <tag>") in a term of its own, this year.
		internal static int NewClass(string tag)
		{
			// A term of its own runs from 30 days back to 90 days on, so today always falls inside
			// it.
			int term = DataAccess.CreateNewTerm(DataAccess.InsertTermName("Term " + tag), 2, DateTime.Today.Year, DateTime.Today.AddDays(-30), DateTime.Today.AddDays(90));
			// The table returned for -1 serves for its columns. The new row is built on it and
			// then handed to CreateClass.
			DataTable classes = DataAccess.GetClassDetails(-1);
			DataRow cls = classes.NewRow();
			cls["Term"] = term;
			cls["Department"] = "Dept";
			cls["Class_id"] = tag;
			cls["Class_description"] = "Class " + tag;
			cls["Lab"] = false;
			cls["OverrideTermDates"] = false;
			classes.Rows.Add(cls);
			// CreateClass returns the key the tests use as classId.
			return DataAccess.CreateClass(cls);
		}

		internal static int AddAssignment(int classId, string name, DateTime due)
		{
			DataTable assignments = DataAccess.GetAssignmentDetails(-1);
			DataRow a = assignments.NewRow();
			a["Assignment"] = name;
			a["Class_key"] = classId;
			a["Completed"] = false;
			a["Due_date"] = due;
			assignments.Rows.Add(a);
			// InsAssignment returns the new assignment's key, which callers pass to
			// GetAssignmentDetails and UpdAssignmentStatus.
			return DataAccess.InsAssignment(assignments);
		}

		/// <summary>A message as the message loop hands it to a control: keys pre-processed first
		/// (shortcuts, dialog keys and characters, mnemonics), then the window procedure.</summary>
		internal static void Send(Control c, int msg, int w, int l = 0)
		{
			// Reading Handle creates the control's window if it has none yet.
			Message m = Message.Create(c.Handle, msg, (IntPtr)w, (IntPtr)l);
			// Mouse messages (0x200 and above) skip pre-processing. A key message that
			// pre-processing reports as handled, such as a shortcut or a mnemonic, never reaches
			// WndProc, just as in the message loop.
			if (msg >= 0x200 || c.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
				typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { m });
			// DoEvents then runs whatever the message caused to be posted, before the next message
			// is sent.
			Application.DoEvents();
		}

		/// <summary>Keys pressed (with the character typed, if any) where the focus is.</summary>
		internal static void Key(Keys key, char c = '\0')
		{
			// The focused control across all open forms. Single fails when nothing has focus or
			// when more than one control reports focus.
			Control focused = Application.OpenForms.Cast<Form>().SelectMany(f => All(f)).Distinct().Single(x => x.Focused);
			// Key down, then the character message only when a character is given, then key up, as
			// in the Outliner's Key.
			Send(focused, 0x100, (int)key);
			if (c != '\0')
				Send(focused, 0x102, c);
			Send(focused, 0x101, (int)key);
		}

		internal static void Type(string text)
		{
			foreach (char c in text)
				Key(char.IsLetterOrDigit(c) ? (Keys)char.ToUpper(c) : c == '.' ? Keys.OemPeriod : c == '/' ? Keys.OemQuestion : Keys.Space, c);
		}

		/// <summary>A left click on a control, at a point of it.</summary>
		internal static void Click(Control c, System.Drawing.Point at)
		{
			// The point is packed with y in the high 16 bits and x in the low, so (5, 5) gives
			// 0x00050005. wParam 1 on the button-down message marks the left button as held.
			Send(c, 0x201, 1, at.Y << 16 | at.X);
			Send(c, 0x202, 0, at.Y << 16 | at.X);
		}

		/// <summary>A left click in a grid cell: its middle, or its drop-down button at the right.</summary>
		static void Click(Syncfusion.Windows.Forms.Grid.GridControlBase grid, int row, int col, bool button = false)
		{
			// Every second pixel of the grid is tested for whether it maps to the cell, and the
			// hits give the cell's extent. If the cell is not on screen the list stays empty and
			// Min throws.
			List<System.Drawing.Point> cell = new List<System.Drawing.Point>();
			int r, c;
			for (int y = 0; y < grid.Height; y += 2)
				for (int x = 0; x < grid.Width; x += 2)
					if (grid.PointToRowCol(new System.Drawing.Point(x, y), out r, out c) && r == row && c == col)
						cell.Add(new System.Drawing.Point(x, y));
			int left = cell.Min(p => p.X), right = cell.Max(p => p.X);
			// The click lands on the cell's vertical middle and either its horizontal middle or 4
			// pixels in from its right edge, where the drop-down button sits.
			Click(grid, new System.Drawing.Point(button ? right - 4 : (left + right) / 2, (cell.Min(p => p.Y) + cell.Max(p => p.Y)) / 2));
		}

		static string[] Listed(RenvaBex.AssignmentList list)
		{
			// The grid's DataView holds just the rows the current filter lets through. Names are
			// sorted, and completed ones are marked " (done)", so the lists compare regardless of
			// the grid's order.
			DataView shown = (DataView)Find<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(list, "gridAssignments").DataSource;
			return shown.Cast<DataRowView>().Select(r => r["Assignment"] + (Convert.ToBoolean(r["Completed"]) ? " (done)" : "")).OrderBy(n => n).ToArray();
		}

		[Fact]
		public void TheClassAssignmentListFiltersByDueDaysAndMarksAssignmentsCompletedAndActive()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId = NewClass(tag);
			// Due dates of today, two days back, five days on and forty days on, against the "1
			// week" filter below.
			AddAssignment(classId, "Essay " + tag, DateTime.Today);
			AddAssignment(classId, "Late " + tag, DateTime.Today.AddDays(-2));
			AddAssignment(classId, "Soon " + tag, DateTime.Today.AddDays(5));
			AddAssignment(classId, "Later " + tag, DateTime.Today.AddDays(40));
			RenvaBex.OrgCenterForm oc = Open<RenvaBex.OrgCenterForm>(main, "View", "Organization Center");
			// Viewing the class record shows the class home with its assignment list. Dump is
			// passed for any dialog that comes up, so such a window gets logged.
			Assert.Empty(Answering(() => oc.PerformAction(new RenvaBex.Actions.SimpleRecordAction(RenvaBex.Actions.OrgCenterRecordActionType.View, RenvaBex.Actions.OrgCenterRecordType.Class, classId)), Dump, Dump, Dump));
			RenvaBex.AssignmentList list = Field<RenvaBex.ClassHome>(oc, "classHome1").assignmentList;
			Assert.Equal(new[] { "Essay " + tag, "Late " + tag, "Later " + tag, "Soon " + tag }, Listed(list));
			ComboBox days = Find<ComboBox>(list, "cbDaysDue");
			// Choosing "1 week" switches to due-only and keeps today's, the overdue one and the
			// one five days on. The one forty days on drops out.
			days.SelectedIndex = days.FindStringExact("1 week");
			Assert.True(Find<RadioButton>(list, "rbDueOnly").Checked);
			Assert.Equal(new[] { "Essay " + tag, "Late " + tag, "Soon " + tag }, Listed(list));
			Find<RadioButton>(list, "rbAllAssignments").Checked = true;
			Assert.Equal(4, Listed(list).Length);

			// Right-click > Mark As Completed on the late one, then Mark As Active again.
			var grid = Find<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(list, "gridAssignments");
			Action<string, string> mark = (name, item) =>
			{
				DataView shown = (DataView)grid.DataSource;
				// +1 because grid row 0 is the header and data rows start at 1.
				int row = shown.Cast<DataRowView>().ToList().FindIndex(r => (string)r["Assignment"] == name) + 1;
				grid.Model.Selections.Clear();
				grid.Model.Selections.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(row));
				// The context-menu handlers are private, so they are invoked by reflection with a
				// null sender on the selected row.
				Assert.Empty(Answering(() => typeof(RenvaBex.AssignmentList).GetMethod(item, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { null, EventArgs.Empty }), Dump, Dump));
			};
			mark("Late " + tag, "MarkAsCompletedClicked");
			// The class home's list is read again after the mark, rather than reusing the earlier
			// reference.
			list = Field<RenvaBex.ClassHome>(oc, "classHome1").assignmentList;
			Assert.Equal(new[] { "Essay " + tag, "Late " + tag + " (done)", "Later " + tag, "Soon " + tag }, Listed(list));
			// The completed flag is checked in the database as well as on screen.
			Assert.True(Convert.ToBoolean(DataAccess.GetAllAssignmentsForClass(classId).Select("Assignment = 'Late " + tag + "'")[0]["Completed"]));
			mark("Late " + tag, "MarkAsActiveClicked");
			Assert.Equal(new[] { "Essay " + tag, "Late " + tag, "Later " + tag, "Soon " + tag }, Listed(list));
		}
	
		[Fact]
		public void AnAssignmentOpenedFromTheStartPageIsEditedAndDeletedInTheOrganizationCenter()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId = NewClass(tag);
			int key = AddAssignment(classId, "Essay " + tag, DateTime.Today.AddDays(3));
			RenvaBex.OrgCenterForm oc = Open<RenvaBex.OrgCenterForm>(main, "View", "Organization Center");
			RenvaBex.ClassHome home = Field<RenvaBex.ClassHome>(oc, "classHome1");
			RenvaBex.AssignmentEditor editor = Field<RenvaBex.AssignmentEditor>(home, "assignmentEditor1");
			// Selecting the class's only assignment opens it in the class home's editor.
			Assert.Empty(Answering(() => oc.SelectAssignment(DataAccess.GetAllAssignmentsForClass(classId).Rows[0]), Dump));
			TextBox name = Find<TextBox>(editor, "txtAssignmentName");
			Assert.Equal("Essay " + tag, name.Text);
			// The list of its documents has room for them.
			Control documents = Find<Control>(editor, "gridResources");
			Reachable(documents);
			Assert.True(documents.Height > 100, "documents' list " + documents.Height + " pixels tall");
			// Its toolbar shows its buttons, none on the overflow.
			ToolStrip bar = Find<Control>(editor, "xpToolBar1").Controls.OfType<ToolStrip>().Single();
			// Every toolbar item must fit on the bar itself, with none moved to the overflow.
			Assert.All(bar.Items.Cast<ToolStripItem>(), i => Assert.False(i.IsOnOverflow, i.Text + " on the overflow"));
			name.Text = "Thesis " + tag;
			oc.ValidateChildren();
			// Saving with the validated name must succeed without any dialog, and the new name is
			// then read back by key.
			Assert.Empty(Answering(Field<Button>(editor, "btnSave").PerformClick, Dump));
			Assert.Equal("Thesis " + tag, DataAccess.GetAssignmentDetails(key).Rows[0]["Assignment"]);

			Assert.Empty(Answering(() => oc.SelectAssignment(DataAccess.GetAllAssignmentsForClass(classId).Rows[0]), Dump));
			// Organization Center > Delete Assignment asks once. Yes confirms, and Dump handles
			// any further window.
			List<string> shown = Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "Delete Assignment").PerformClick(), Press("Yes"), Dump, Dump);
			Assert.Equal(new[] { "Confirmation: Do you want to delete this Assignment ?" }, shown);
			Assert.Empty(DataAccess.GetAllAssignmentsForClass(classId).Rows);
		}
	
		[Fact]
		public void TheAssignmentListColoursEachStatusByTheReminderSettings()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId = NewClass(tag);
			// Overdue, due in two days, due in ten days, and overdue but completed. The test
			// expects red, orange, lime and gray in turn.
			AddAssignment(classId, "A late " + tag, DateTime.Today.AddDays(-1));
			AddAssignment(classId, "B near " + tag, DateTime.Today.AddDays(2));
			AddAssignment(classId, "C far " + tag, DateTime.Today.AddDays(10));
			DataAccess.UpdAssignmentStatus(AddAssignment(classId, "D done " + tag, DateTime.Today.AddDays(-1)), true);
			RenvaBex.OrgCenterForm oc = Open<RenvaBex.OrgCenterForm>(main, "View", "Organization Center");
			Assert.Empty(Answering(() => oc.PerformAction(new RenvaBex.Actions.SimpleRecordAction(RenvaBex.Actions.OrgCenterRecordActionType.View, RenvaBex.Actions.OrgCenterRecordType.Class, classId)), Dump));
			RenvaBex.AssignmentList list = Field<RenvaBex.ClassHome>(oc, "classHome1").assignmentList;
			// The status pictures as solid colours, in the order of StatusImageIndexes.
			System.Drawing.Color[] colours = { System.Drawing.Color.Lime, System.Drawing.Color.Orange, System.Drawing.Color.Red, System.Drawing.Color.Gray };
			ImageList images = Field<ImageList>(list, "imagesStatus");
			// The status images are replaced by 16-by-16 squares of known solid colours at 32-bit
			// depth, so one sampled pixel tells which image index was drawn.
			images.ColorDepth = ColorDepth.Depth32Bit;
			images.Images.Clear();
			foreach (System.Drawing.Color colour in colours)
			{
				System.Drawing.Bitmap b = new System.Drawing.Bitmap(16, 16);
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b))
					g.Clear(colour);
				images.Images.Add(b);
			}
			var grid = Find<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(list, "gridAssignments");
			Dictionary<int, System.Drawing.Rectangle> cells = new Dictionary<int, System.Drawing.Rectangle>();
			// While the grid draws, the bounds of column 1 are recorded for each data row; row 0
			// is the header.
			grid.CellDrawn += (sender, e) => { if (e.ColIndex == 1 && e.RowIndex > 0) cells[e.RowIndex] = e.Bounds; };
			// A fixed size large enough for all four rows to be drawn.
			grid.Width = 600;
			grid.Height = 300;
			DataView shown = (DataView)grid.DataSource;
			using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(grid.Width, grid.Height))
			{
				// DrawToBitmap makes the grid paint into the bitmap, which also fills the cells
				// dictionary through CellDrawn.
				Assert.Empty(Answering(() => grid.DrawToBitmap(shot, new System.Drawing.Rectangle(0, 0, grid.Width, grid.Height)), Dump));
				string[] status = Enumerable.Range(1, shown.Count).Select(r =>
				{
					System.Drawing.Rectangle c = cells[r];
					// The sample sits at the cell's horizontal middle and at top + (height - 16) /
					// 4 + 8. For a 24-pixel row that is top + 10, inside a 16-pixel image whether
					// the image is top-aligned (0 to 16) or centred (4 to 20).
					System.Drawing.Color p = shot.GetPixel(c.X + c.Width / 2, c.Y + (c.Height - 16) / 4 + 8);
					// Only red, green and blue are matched, not alpha. An unmatched pixel is
					// reported by its value, so a failure shows the colour actually drawn.
					int i = Array.FindIndex(colours, k => k.R == p.R && k.G == p.G && k.B == p.B);
					// Grid rows start at 1 and view rows at 0, hence r - 1.
					return shown[r - 1]["Assignment"] + ": " + (i < 0 ? p.ToString() : colours[i].Name);
				}).OrderBy(t => t).ToArray();
				Assert.Equal(new[] { "A late " + tag + ": Red", "B near " + tag + ": Orange", "C far " + tag + ": Lime", "D done " + tag + ": Gray" }, status);
			}
		}
	
		[Fact]
		public void TheAssignmentsFolderPageAddsAndDeletesAssignments()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
			int classId = NewClass(tag);
			AddAssignment(classId, "Essay " + tag, DateTime.Today.AddDays(3));
			RenvaBex.OrgCenterForm oc = Open<RenvaBex.OrgCenterForm>(main, "View", "Organization Center");
			RenvaBex.ClassHome home = Field<RenvaBex.ClassHome>(oc, "classHome1");
			// The list control is fetched anew each time through the assignments page, rather than
			// held in a variable.
			Func<RenvaBex.AssignmentList> list = () => Field<RenvaBex.AssignmentList>(Field<RenvaBex.AssignmentsHome>(home, "assignmentsHome"), "assignmentList");
			// Viewing the assignments list switches the class home to its assignments tab.
			Assert.Empty(Answering(() => oc.PerformAction(new RenvaBex.Actions.SimpleRecordAction(RenvaBex.Actions.OrgCenterRecordActionType.View, RenvaBex.Actions.OrgCenterRecordType.AssignmentsList, classId)), Dump));
			Assert.Equal(RenvaBex.ClassHomeTabs.AssignmentHome, home.SelectedTab);
			Assert.Equal(new[] { "Essay " + tag }, Listed(list()));

			// Organization Center > New Assignment: the editor, saved.
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "New Assignment").PerformClick(), Dump));
			Assert.Equal(RenvaBex.ClassHomeTabs.SelectedAssignment, home.SelectedTab);
			RenvaBex.AssignmentEditor editor = Field<RenvaBex.AssignmentEditor>(home, "assignmentEditor1");
			// Due tomorrow, earlier than the essay's three days on, so the quiz later sits in the
			// first row.
			Field<Syncfusion.Windows.Forms.Tools.DateTimePickerAdv>(editor, "dtAssignmentDue").Value = DateTime.Today.AddDays(1);
			Find<TextBox>(editor, "txtAssignmentName").Text = "Quiz " + tag;
			oc.ValidateChildren();
			// A task typed in its grid, its due date picked in the cell's calendar (three days on),
			// the summary typed again after a click into a second cell; a website typed.
			main.Size = new System.Drawing.Size(1200, 900);
			Func<string, Button> button = name => Field<Button>(editor, name);
			var tasks = Field<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(editor, "gridTasks");
			// A click at (5, 5) on the add-subtask button adds a task row. Column 2 then takes the
			// task's name.
			Click(button("btnAddSubTasks"), new System.Drawing.Point(5, 5));
			Click(tasks, 1, 2);
			Type("Read " + tag);
			Click(tasks, 1, 3);
			Click(tasks, 1, 3, true);
			// In the opened calendar three Right presses move three days and Enter confirms the
			// pick. The read-back expects today plus three days.
			foreach (Keys key in new[] { Keys.Right, Keys.Right, Keys.Right, Keys.Enter })
				Key(key);
			// Only "Revise <tag>" and the picked date are expected in the stored task.
			Click(tasks, 1, 2);
			Type("Revise " + tag);
			var tabs = Field<Syncfusion.Windows.Forms.Tools.TabControlAdv>(editor, "tabs");
			// Clicks move leftwards from the tab strip's right edge, 8 pixels at a time at height
			// 8, until the Websites tab becomes selected.
			for (int x = tabs.Width - 2; tabs.SelectedTab != Field<Syncfusion.Windows.Forms.Tools.TabPageAdv>(editor, "tabWebsites"); x -= 8)
				Click(tabs, new System.Drawing.Point(x, 8));
			Click(button("btnNewSite"), new System.Drawing.Point(5, 5));
			Type("chem.example.org/" + tag);
			Assert.Empty(Answering(() => Click(button("btnSave"), new System.Drawing.Point(5, 5)), Dump));
			Assert.Equal(new[] { "Essay " + tag, "Quiz " + tag }, DataAccess.GetAllAssignmentsForClass(classId).Select().Select(r => (string)r["Assignment"]).OrderBy(n => n));
			// The new quiz's key, found by its name in the class's assignments.
			int quiz = Convert.ToInt32(DataAccess.GetAllAssignmentsForClass(classId).Select("Assignment = 'Quiz " + tag + "'")[0]["Assign_key"]);
			DataSet details = DataAccess.GetAssignmentDS(quiz);
			Assert.Equal(new[] { "Revise " + tag + " " + DateTime.Today.AddDays(3) }, details.Tables[0].Rows.Cast<DataRow>().Select(t => t["TaskName"] + " " + t["Due_date"]));
			Assert.Equal(new object[] { "http://chem.example.org/" + tag }, details.Tables[2].Rows.Cast<DataRow>().Select(u => u["URL"]));

			// Back on the folder page: the quiz (due first, the first row) selected, Organization Center > Delete Assignment.
			Assert.Empty(Answering(() => oc.PerformAction(new RenvaBex.Actions.SimpleRecordAction(RenvaBex.Actions.OrgCenterRecordActionType.View, RenvaBex.Actions.OrgCenterRecordType.AssignmentsList, classId)), Dump));
			Assert.Equal(new[] { "Essay " + tag, "Quiz " + tag }, Listed(list()));
			var grid = Find<Syncfusion.Windows.Forms.Grid.GridDataBoundGrid>(list(), "gridAssignments");
			int row = ((DataView)grid.DataSource).Cast<DataRowView>().ToList().FindIndex(r => (string)r["Assignment"] == "Quiz " + tag) + 1;
			// The quiz is due first, so it is on grid row 1.
			Assert.Equal(1, row);
			grid.Model.Selections.Add(Syncfusion.Windows.Forms.Grid.GridRangeInfo.Row(row));
			List<string> shown = Answering(() => Item(main.MainMenuStrip.Items, "Organization Center", "Delete Assignment").PerformClick(), Press("Yes"), Dump, Dump);
			Assert.Equal(new[] { "Confirmation: Do you want to delete this Assignment ?" }, shown);
			// Deleted both in the database and in the list shown.
			Assert.Equal(new[] { "Essay " + tag }, DataAccess.GetAllAssignmentsForClass(classId).Select().Select(r => (string)r["Assignment"]));
			Assert.Equal(new[] { "Essay " + tag }, Listed(list()));
		}
	}
}
