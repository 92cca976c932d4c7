/*
 * Drives the reference-style features through the main window's menu bar and checks what they
 * show, store and print. Click walks a menu path by visible text, and Answering runs an action
 * while answering the dialogs it raises with the given handlers. Answering returns the texts of
 * those dialogs, which the assertions compare. On and Press, from SpreadsheetTests, say how each
 * dialog is answered. The update test copies the style files beside the program first, then
 * restores them and reloads the formats in finally, so later tests start from the same styles. The
 * report test makes its own class, assignment and reference, tagged with a random suffix, so its
 * rows can be told apart from other data.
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
using AlroNor;
using BelreLix;
using BelreLix.ReferenceBuilder;
using FenveRix;
using Syncfusion.Windows.Forms.Grid;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The reference styles' update service (ReferencesUpdater, from the Reference Manager's
	// References menu), the style check and the References report (Reports > References...), as the
	// ElneDor main window opens them; styles from the web services stand-in, data through the SQL
	// Server stand-in.
	public class ReferenceStylesTests : SuiteTests
	{
		/// <summary>
		/// Follows a menu path from the main menu strip; at each step exactly one item must have
		/// this text once its '&amp;' mnemonics are removed, or Single throws. Items with null
		/// text, such as separators, are skipped by the guard. The last item found is clicked; an
		/// empty path leaves item null and fails.
		/// </summary>
		void Click(params string[] path)
		{
			ToolStripItemCollection items = main.MainMenuStrip.Items;
			ToolStripMenuItem item = null;
			foreach (string text in path)
			{
				item = items.OfType<ToolStripMenuItem>().Single(i => i.Text != null && i.Text.Replace("&", "") == text);
				items = item.DropDownItems;
			}
			item.PerformClick();
		}

		static string[] Rows(GridControl grid)
		{
			// Row 0 is the header, so data rows run from 1 to RowCount inclusive; each row reads
			// as column 1 and column 3, e.g. "APA: No update needed".
			return Enumerable.Range(1, grid.RowCount).Select(r => grid[r, 1].Text + ": " + grid[r, 3].Text).ToArray();
		}

		[Fact]
		public void CheckForUpdatesOffersTheNewStyleAndDownloadingItAddsItToTheStyles()
		{
			// Downloads overwrite the shipped style and definition files beside the program: put
			// them back afterwards, so other tests see APA and MLA only.
			string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XMLdefs");
			// Keyed by full path with each file's bytes, so finally can delete the files the
			// download added and write the originals back unchanged.
			Dictionary<string, byte[]> shipped = Directory.GetFiles(dir, "*", SearchOption.AllDirectories).ToDictionary(f => f, File.ReadAllBytes);
			try
			{
				main.Show();
				Assert.Empty(Answering(() => Click("View", "Reference Manager")));
				ReferenceManagerForm manager = main.MdiChildren.OfType<ReferenceManagerForm>().Single();
				List<string[]> seen = new List<string[]>();
				Exception failed = null;
				// The updater is modal, so the handler posts the whole scripted session with
				// BeginInvoke to run on the dialog's own message loop once it is up. An exception
				// there is kept in failed rather than lost inside the loop. Press("No") answers
				// the warning raised by the first Close, which keeps the dialog open.
				List<string> shown = Answering(() => Click("References", "Check for Updates"), On<ReferencesUpdater>(u => u.BeginInvoke(new Action(() =>
				{
					try
					{
						GridControl grid = Find<GridControl>(u, "gridStyles");
						seen.Add(Rows(grid));
						Find<Button>(u, "btnCheckForUpdates").PerformClick();
						seen.Add(Rows(grid));
						// Closing before downloading warns; "No" keeps the dialog open.
						Find<Button>(u, "btnClose").PerformClick();
						// FindIndex is zero-based while grid rows start at 1, hence the +1;
						// without a Chicago row it gives -1 and the header row 0 would be
						// selected.
						grid.Model.Selections.Add(GridRangeInfo.Row(Array.FindIndex(Rows(grid), r => r.StartsWith("Chicago")) + 1));
						Find<Button>(u, "btnLoadStyles").PerformClick();
						seen.Add(Rows(grid));
						// Snapshot of the loaded style names after loading the one selected style
						// and before Download All.
						seen.Add(ReferenceFormats.Formats.Styles.Cast<Style>().Select(s => s.Name).ToArray());
						Find<Button>(u, "btnDownloadAllUpdates").PerformClick();
						seen.Add(Rows(grid));
					}
					catch (Exception e)
					{
						failed = e;
					}
					// Runs after success or failure alike, so the modal dialog always closes and
					// Answering returns.
					Find<Button>(u, "btnClose").PerformClick();
				}))), Press("No"));
				Assert.Null(failed);
				Assert.Equal(new[] { "Update Reference Styles", "Updates Pending!: You have not downloaded any of the available updates!\nDo you still want to close the update manager?" }, shown);
				// The first snapshot lists the shipped styles with a date in the current culture's
				// short date pattern; it is sorted because only the set is checked, not the grid's
				// order.
				Assert.Equal(new[] { "APA: " + new DateTime(2006, 1, 1).ToShortDateString(), "MLA: " + new DateTime(2006, 1, 1).ToShortDateString() }, seen[0].OrderBy(r => r));
				Assert.Equal(new[] { "APA: No update needed", "MLA: No update needed", "Chicago: * New Style *" }, seen[1]);
				Assert.Equal(new[] { "APA: No update needed", "MLA: No update needed", "Chicago: * Updated OK *" }, seen[2]);
				Assert.Equal(new[] { "APA", "Chicago", "MLA" }, seen[3].OrderBy(n => n));
				Assert.Equal(new[] { "APA: * Downloaded OK *", "MLA: * Downloaded OK *", "Chicago: * Downloaded OK *" }, seen[4]);
				// The Reference Manager's style list, read through its private combo box, must now
				// offer the downloaded style too.
				ComboBox styles = Field<ComboBox>(manager, "cbStylesList");
				Assert.Contains("Chicago", styles.Items.Cast<object>().Select(styles.GetItemText));
			}
			finally
			{
				// Files present now but absent from the snapshot came from the download and are
				// removed. The originals are rewritten, and Reload re-reads the styles so the
				// static format list matches the disk again.
				foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Except(shipped.Keys))
					File.Delete(f);
				foreach (KeyValuePair<string, byte[]> f in shipped)
					File.WriteAllBytes(f.Key, f.Value);
				ReferenceFormats.Reload();
			}
		}

		[Fact]
		public void TheStyleCheckPassesWithTheShippedStyles()
		{
			// With only the shipped styles present, the check must return true and raise no
			// dialog.
			Assert.Empty(Answering(() => Assert.True(ReferencesValidator.CheckStylesExist())));
		}

		/// <summary>Picks the item with this text, as the user does.</summary>
		static void Pick(ComboBox combo, string text)
		{
			// Setting SelectedIndex raises only SelectedIndexChanged, so the protected
			// OnSelectionChangeCommitted is invoked by reflection as a user's pick would raise it.
			// FindStringExact gives -1 when the text is absent, which clears the selection.
			combo.SelectedIndex = combo.FindStringExact(text);
			typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
		}

		static string Shown(Control web)
		{
			TextBox box = web as TextBox;
			// Depth-first search for the first TextBox under the report control; its text is what
			// the report displays, and null comes back when there is no TextBox.
			return box != null ? box.Text : web.Controls.Cast<Control>().Select(Shown).FirstOrDefault(t => t != null);
		}

		[Fact]
		public void TheReferencesReportShowsTheReferencesOfAnAssignmentClassTypeAndAuthorAndPrintsThem()
		{
			// Eight hex characters of a new GUID keep this run's class, assignment and reference
			// apart from rows other runs left in the database.
			string unique = Guid.NewGuid().ToString("N").Substring(0, 8);
			// The table from GetClassDetails(-1) supplies the columns for the new row; CreateClass
			// stores it and returns the key the assignment refers to.
			DataTable classes = DataAccess.GetClassDetails(-1);
			DataRow cls = classes.NewRow();
			cls["Term"] = 0;
			cls["Department"] = "CS" + unique;
			cls["Class_id"] = "101";
			cls["Class_description"] = "Systems";
			cls["Lab"] = false;
			cls["OverrideTermDates"] = false;
			classes.Rows.Add(cls);
			int classKey = DataAccess.CreateClass(cls);
			DataTable assignment = DataAccess.GetAssignmentDetails(-1);
			// Values go in by column position; the last one, classKey, links the assignment to the
			// new class.
			assignment.Rows.Add(-1, "Essay " + unique, DBNull.Value, 12, DateTime.Today.AddDays(5), false, classKey);
			int assignKey = DataAccess.InsAssignment(assignment);
			// A book as the Reference Manager stores it, associated with the assignment.
			AlroNorSetTM references = new AlroNorSetTM();
			AlroNorSetTM.biblioRow book = references.biblio.NewbiblioRow();
			book.Ref_type_ID = 3;
			book.Title = "The C Programming Language " + unique;
			book.Authors = "Kernighan" + unique + ", Brian W.";
			book.Date_input = book.Date_modified = DateTime.Now;
			references.biblio.Rows.Add(book);
			// StoreCitations writes the reference, and its Ref_key is then used to associate it
			// with the assignment.
			new BiblioDB(references).StoreCitations();
			DataAccess.InsUpdRefAssignment(book.Ref_key, assignKey);

			main.Show();
			Assert.Empty(Answering(() => Click("Reports", "References...")));
			ReferenceRpt report = main.OwnedForms.OfType<ReferenceRpt>().Single();
			ComboBox kinds = Find<ComboBox>(report, "typeCombo"), names = Find<ComboBox>(report, "nameCombo");
			Find<DateTimePicker>(report, "fromDtPicker").Value = DateTime.Today.AddDays(-7);
			Control web = Field<Control>(report, "rptCtrl");
			// The expected data line: author, class, type and title, with every cell but the last
			// followed by a non-breaking space and a tab.
			string line = "Kernighan" + unique + ", Brian W.\u00a0\tCS" + unique + " 101\u00a0\tBook\u00a0\tThe C Programming Language " + unique;
			// Each pair is a report kind and the name to choose. Author has no entry to pick, so
			// null marks that case and the author's name is typed instead.
			foreach (string[] pick in new[] { new[] { "Assignments", "Essay " + unique }, new[] { "Class", "CS" + unique + " 101" }, new[] { "Reference Type", "Book" }, new[] { "Author", null } })
			{
				Pick(kinds, pick[0]);
				if (pick[1] != null)
					Pick(names, pick[1]);
				else
					names.Text = "Kernighan" + unique;
				Assert.Empty(Answering(Find<Button>(report, "previewBtn").PerformClick));
				string[] lines = Shown(web).Split(new[] { "\r\n" }, StringSplitOptions.None);
				Assert.Equal("Author\tClass\tType\tTitle", lines[1]);
				// Under Reference Type "Book", books from other runs may be listed too, so only
				// lines with this run's suffix are compared; every other filter must give exactly
				// the one line.
				Assert.Equal(new[] { line }, pick[0] == "Reference Type" ? lines.Skip(2).Where(l => l.Contains(unique)) : lines.Skip(2));
			}
			// The printed text is looked up by the suffix, and the expected pieces are compared
			// through Unspaced, as the printed output is.
			string printed = Printed(() => Find<Button>(report, "printBtn").PerformClick(), unique);
			Assert.Contains(Unspaced("Kernighan" + unique + ", Brian W."), printed);
			Assert.Contains(Unspaced("CS" + unique + " 101"), printed);
			// The close button must dispose the report form, not just hide it.
			Find<Button>(report, "clsBtn").PerformClick();
			Assert.True(report.IsDisposed);
		}

	}
}
