/*
 * Tests the resource list on a plain form, against a new class and assignment made for each test.
 * The constructor creates a temp folder and the assignment. Dispose closes any document windows
 * the list opened, deletes the class with its dependents and removes the folder. Refresh reloads
 * the assignment's resource table and binds it to the list, and Save sends the grid's edits back.
 * Shown and Stored read what the grid displays and what the database holds, so each test acts
 * through the list's own menus, buttons and double-clicks and compares the two.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlroNor;
using EVRIREN;
using Syncfusion.Windows.Forms.Grid;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The resource list (EVRIREN.ResourceManagerGrid) as the word processor's resource pane
	// makes it: on a window, given the assignment's documents from tmdb and filtered to the
	// assignment; the host saves its rows.
	public class ResourceListTests : IDisposable
	{
		/// <summary>
		/// A new folder name per instance; xUnit makes one instance per test, so tests never share
		/// files.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "resources-" + Guid.NewGuid().ToString("N"));
		readonly Form host = new Form();
		readonly int classId, assignment;
		readonly ResourceManagerGrid list = new ResourceManagerGrid();
		DataTable table;

		public ResourceListTests()
		{
			Directory.CreateDirectory(dir);
			// Returns the assignment key and gives the class key through out, which Dispose needs
			// to remove the class and everything under it.
			assignment = CalvaZoTests.NewAssignment(Guid.NewGuid().ToString("N").Substring(0, 8), out classId);
			list.Dock = DockStyle.Fill;
			host.ClientSize = new System.Drawing.Size(600, 450);
			host.Controls.Add(list);
		}

		public void Dispose()
		{
			// ToArray copies the list first, because disposing a form changes
			// Application.OpenForms while it is being enumerated.
			foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is WordProcDoc || f is ZentaLor.SpreadSheetForm).ToArray())
				f.Dispose();
			host.Dispose();
			DataAccess.DeleteClassAndDependencies(classId);
			Directory.Delete(dir, true);
		}

		/// <summary>Shows the assignment's documents as WordProcDoc.RefreshResources does.</summary>
		void Refresh()
		{
			// Tables[1] holds the resource rows; the same table is kept in the field so Save sends
			// exactly the changes made through the list.
			table = DataAccess.GetAssignmentDS(assignment).Tables[1];
			list.DataSourceTbl = table;
			list.SetFilter("Assign_Key", assignment);
			// Shown and painted, so that the icon column's drawing runs too.
			Assert.Empty(Answering(() =>
			{
				host.Show();
				Application.DoEvents();
				host.Refresh();
			}));
		}

		/// <summary>Saves the list's changes as the host's File > Save does.</summary>
		void Save()
		{
			// EndEdit commits a pending cell edit into the table; GetChanges then carries only
			// added, changed and deleted rows. AcceptChanges marks them unchanged, so a later Save
			// does not send them again.
			list.Binder.EndEdit();
			DataAccess.InsUpdAssignmentResources(table.GetChanges());
			table.AcceptChanges();
		}

		string File(string name)
		{
			string path = Path.Combine(dir, name);
			// A minimal RTF body naming the file, so each test file exists on disk with its own
			// content.
			System.IO.File.WriteAllText(path, "{\\rtf1 " + name + "}");
			return path;
		}

		GridDataBoundGrid Grid { get { return Field<GridDataBoundGrid>(list, "gridResources"); } }

		/// <summary>The names the list shows with their descriptions.</summary>
		string[] Shown()
		{
			// Column 2 is the file name and column 3 the description, e.g. "essay.rtf|First
			// draft"; an empty description leaves "name|".
			return Enumerable.Range(1, Grid.Model.RowCount).Select(r => Grid[r, 2].FormattedText + "|" + Grid[r, 3].FormattedText).ToArray();
		}

		string[] Stored()
		{
			// Sorted by Filename, which holds full paths, so the expected arrays are in path
			// order: draft, notes, pictures.
			return DataAccess.GetAssignmentDS(assignment).Tables[1].Select("", "Filename").Select(r => r["Filename"].ToString()).ToArray();
		}

		int RowOf(string name)
		{
			// Single throws if the name is missing or shown twice, so a duplicate row fails the
			// test here.
			return Enumerable.Range(1, Grid.Model.RowCount).Single(r => Grid[r, 2].FormattedText == name);
		}

		/// <summary>An item of the list's Add Document menu.</summary>
		void Add(string item)
		{
			// The Add Document drop-down is opened before its items are read and closed before the
			// click, as a user's menu would be, so the dialog the item opens is not left behind an
			// open menu.
			ToolStripDropDownItem menu = list.Controls.Find("xpToolBar1", true).Single().Controls.OfType<ToolStrip>().Single()
				.Items.OfType<ToolStripDropDownItem>().Single(i => i.Text == "Add Document");
			menu.ShowDropDown();
			ToolStripItem view = menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item);
			menu.HideDropDown();
			view.PerformClick();
		}

		void DoubleClick(string name)
		{
			int row = RowOf(name);
			// The current cell moves to the row first; then the protected OnCellDoubleClick gets a
			// two-click left-button event on column 2, as a real double-click on the name would
			// raise it.
			Grid.CurrentCell.MoveTo(row, 2);
			typeof(GridControlBase).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Grid, new object[] { new GridCellClickEventArgs(row, 2, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)) });
		}

		// Answers Mono's folder dialog: picks the folder and presses OK.
		static Func<Form, bool> Folder(string path)
		{
			return f =>
			{
				// Any window is offered; only one holding a FolderBrowserDialog in a private
				// CommonDialog field is answered, and the rest return false so another handler can
				// try.
				FieldInfo owner = f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.FieldType == typeof(CommonDialog));
				FolderBrowserDialog dialog = owner == null ? null : owner.GetValue(f) as FolderBrowserDialog;
				if (dialog == null)
					return false;
				dialog.SelectedPath = path;
				return Press("OK")(f);
			};
		}

		[Fact]
		public void TheListShowsTheAssignmentsDocumentsAndFolders()
		{
			string essay = File("essay.rtf"), sources = Path.Combine(dir, "sources");
			Directory.CreateDirectory(sources);
			DataAccess.InsAssignmentResource(assignment, "First draft", essay);
			DataAccess.InsAssignmentResource(assignment, "Scans", sources);
			Refresh();
			// Rows appear in insertion order with their descriptions; a folder is listed by its
			// last path part, as a file is.
			Assert.Equal(new[] { "essay.rtf|First draft", "sources|Scans" }, Shown());
		}

		[Fact]
		public void DocumentsAFolderAndANewDocumentAreAddedAndADocumentRemoved()
		{
			string notes = File("notes.txt"), pictures = Path.Combine(dir, "pictures"), draft = Path.Combine(dir, "draft.rtf");
			Directory.CreateDirectory(pictures);
			Refresh();
			// Each add raises one dialog answered with a path, and the returned caption shows
			// which dialog it was.
			Assert.Equal(new[] { "Open" }, Answering(() => Add("Browse for a document..."), FileName(notes)));
			Assert.Equal(new[] { "Browse For Folder" }, Answering(() => Add("Browse for a folder..."), Folder(pictures)));
			Assert.Equal(new[] { "Create new word processor document" }, Answering(() => Add("New Word Processor Document"), FileName(draft)));
			// Added rows have empty descriptions; the new document is created on disk and opened
			// in a word processor window bound to this assignment.
			Assert.Equal(new[] { "notes.txt|", "pictures|", "draft.rtf|" }, Shown());
			Assert.True(System.IO.File.Exists(draft));
			WordProcDoc doc = Application.OpenForms.OfType<WordProcDoc>().Single();
			Assert.Equal(draft, doc.DocumentFileName);
			Assert.Equal(assignment, doc.CurrentAssignmentKey);
			Save();
			Assert.Equal(new[] { draft, notes, pictures }, Stored());

			// Reloaded so the deletion acts on saved rows; once confirmed with Yes it reaches the
			// database without a Save, as Stored shows.
			Refresh();
			Grid.Model.Selections.Add(GridRangeInfo.Row(RowOf("notes.txt")));
			Assert.Equal(new[] { "Confirm deletion: Are you sure you want to delete the selected document(s)" },
				Answering(() => Field<Button>(list, "btnDeleteResources").PerformClick(), Press("Yes")));
			Assert.Equal(new[] { "pictures|", "draft.rtf|" }, Shown());
			Assert.Equal(new[] { draft, pictures }, Stored());
		}

		[Fact]
		public void ADoubleClickOpensASpreadsheetAndADocument()
		{
			string marks = Path.Combine(dir, "marks.ses"), essay = File("essay.rtf");
			// A one-cell grid model saved in the binary .ses form, the file type the list opens in
			// the spreadsheet.
			GridModel model = new GridModel();
			model[1, 1].Text = "42";
			model.SaveBinary(marks);
			DataAccess.InsAssignmentResource(assignment, "", marks);
			DataAccess.InsAssignmentResource(assignment, "", essay);
			Refresh();
			Assert.Empty(Answering(() => DoubleClick("marks.ses")));
			// The spreadsheet window opened by the double-click is titled with the file's full
			// path.
			Assert.Equal(marks, Application.OpenForms.OfType<ZentaLor.SpreadSheetForm>().Single().Text);
			Assert.Empty(Answering(() => DoubleClick("essay.rtf")));
			WordProcDoc doc = Application.OpenForms.OfType<WordProcDoc>().Single();
			Assert.Equal(essay, doc.DocumentFileName);
			Assert.Equal(assignment, doc.CurrentAssignmentKey);

			// A new blank outline is made, listed and opened; opened again by a double-click.
			string plan = Path.Combine(dir, "plan.seo");
			Assert.Equal(new[] { "Create new outliner document" }, Answering(() => Add("New Blank Outline"), FileName(plan)));
			// The outline window is read through its interface, so file name and assignment key
			// are checked without knowing the form type.
			CalvaZo.IOutlinerForm outline = Application.OpenForms.OfType<CalvaZo.IOutlinerForm>().Single();
			Assert.Equal(new object[] { plan, assignment }, new object[] { outline.CurrentFilename, outline.CurrentAssignmentKey });
			((Form)outline).Dispose();
			Assert.Empty(Answering(() => DoubleClick("plan.seo")));
			outline = Application.OpenForms.OfType<CalvaZo.IOutlinerForm>().Single();
			Assert.Equal(plan, outline.CurrentFilename);
			((Form)outline).Dispose();
		}
	}
}
