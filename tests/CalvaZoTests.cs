/*
 * Tests the shared controls by building real rows through DataAccess, showing each control in a
 * sized host Form, driving it with simulated mouse clicks or reflection, and asserting on the
 * events it raises and the rows it writes. Names carry a fresh tag, so lookups by node text find
 * only this run's rows. UI work runs inside Answering, which returns a list of strings that each
 * test asserts on. Database rows are removed in finally blocks, so a failing assertion still
 * cleans up what the test created.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlroNor;
using CalvaZo;
using CalvaZo.ALROLIOTree;
using CalvaZo.Validation;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	/// <summary>
	/// CalvaZo, the controls every module shares: the fact and reference trees over the database
	/// (clicked as a user clicks them), form validation, the splash screen, the STDOUT console, the
	/// font helpers and the fuzzy date box.
	/// </summary>
	public class CalvaZoTests
	{
		// ---------------------------------------------------------------------------------------
		// The trees

		[Fact]
		public void FactsTreeListsTheDatabaseAndAClickRaisesTheNodesFacts()
		{
			// The tag keeps every name in this test distinct, so Child's Single lookups cannot
			// match rows left by other runs.
			string tag = Unique();
			int subject = DataAccess.CreateSubject("Subject " + tag);
			int collection = DataAccess.CreateCollection("Coll " + tag);
			int classId, assignment = NewAssignment(tag, out classId);
			// Hastings gets the new subject and collection. Maldon gets -1 for its subject and is
			// tied to the assignment instead. So clicking the subject should yield only Hastings,
			// and clicking the assignment only Maldon.
			int hastings = DataAccess.CreateNewFact("Hastings " + tag, "Norman conquest", "1066", subject, collection);
			int maldon = DataAccess.CreateNewFact("Maldon " + tag, "", "991", -1);
			DataAccess.InsUpdFactAssignment(maldon, assignment);
			try
			{
				List<string> errors = Answering(() =>
				{
					using (Form host = new Form())
					{
						FactsTree tree = new FactsTree();
						tree.Dock = DockStyle.Fill;
						host.ClientSize = new Size(300, 600);
						host.Controls.Add(tree);
						// The host is shown so the tree has a window, and Click can read the
						// on-screen bounds of its nodes.
						host.Show();
						// The five roots must appear in this exact order; the Nodes[0] lookup
						// below depends on "Assignments by class" being first.
						Assert.Equal(new[] { "Assignments by class", "Current Assignments", "By Subject", "By Collection", "All Facts" },
							tree.allFactsNode.TreeView.Nodes.Cast<TreeNodeAdv>().Select(n => n.Text));
						TreeNodeAdv subjectNode = Child(tree.subjectFactsNode, "Subject " + tag);
						Assert.IsType<Subject_TreeNode>(subjectNode);
						Assert.IsType<FactType_TreeNode>(Child(tree.factCollectionNode, "Coll " + tag));

						List<FactListSelectedArguments> selected = new List<FactListSelectedArguments>();
						tree.FactListSelected += delegate(object sender, FactListSelectedArguments args) { selected.Add(args); };
						Click(tree, subjectNode, MouseButtons.Left);
						// One left click must both select the node and raise exactly one
						// FactListSelected; Single fails on zero or duplicate events.
						Assert.Same(subjectNode, tree.SelectedTreeNode);
						Assert.Same(subjectNode, selected.Single().ParentNode);
						Assert.Equal(new[] { hastings }, Ids(selected.Single().FactsSelected));

						// Assignments by class: the class, its assignment, the assignment's facts.
						TreeNodeAdv byClass = tree.allFactsNode.TreeView.Nodes[0];
						// Each level is expanded before its children are searched by text.
						byClass.Expand();
						TreeNodeAdv classNode = Child(byClass, "Class " + tag);
						classNode.Expand();
						TreeNodeAdv assignmentNode = Child(classNode, "Essay " + tag);
						Click(tree, assignmentNode, MouseButtons.Left);
						Assert.Equal(new[] { maldon }, Ids(selected.Last().FactsSelected));
					}
				});
				// An empty list means the whole UI run produced no strings for Answering to
				// report.
				Assert.Empty(errors);
			}
			finally
			{
				DataAccess.DeleteFact(hastings);
				DataAccess.DeleteFact(maldon);
				DataAccess.DeleteCollectionStructure(collection);
			}
		}

		[Fact]
		public void RenameCollectionFromTheTreeMenuRenamesItsRowAndItsTable()
		{
			string tag = Unique();
			string name = "Coll " + tag, renamed = "Wars " + tag;
			int collection = DataAccess.CreateCollection(name);
			// The table name is bracketed because it contains a space. Its FactId column
			// references dbo.Fact, as a collection table's does.
			DataAccess.CreateCollectionTbl("CREATE TABLE dbo.[" + name + "]([Place] Varchar(40),FactId INT References dbo.Fact(Id))");
			try
			{
				List<string> menuItems = new List<string>();
				string offered = null;
				int renamedEvents = 0;
				// Runs when the rename dialog opens. It records the name offered, replaces it, and
				// accepts, so the rename goes through with no user.
				Action<NamePopUpForm> rename = form =>
				{
					// The name box: the old name is offered, a new one is typed, OK.
					TextBox box = form.Controls.OfType<TextBox>().Single();
					offered = box.Text;
					box.Text = renamed;
					form.AcceptButton.PerformClick();
				};
				List<string> shown = Answering(() =>
				{
					using (Form host = new Form())
					{
						FactsTree tree = new FactsTree();
						tree.Dock = DockStyle.Fill;
						host.ClientSize = new Size(300, 600);
						host.Controls.Add(tree);
						host.Show();
						tree.CollectionRenamed += delegate { renamedEvents++; };
						TreeNodeAdv node = Child(tree.factCollectionNode, name);

						// The right-click shows the node's menu, which runs its own loop until it
						// closes: the menu is answered from inside that loop.
						host.BeginInvoke((MethodInvoker)delegate
						{
							// The menu is a non-public field of the base tree class, so it is read
							// by reflection.
							ContextMenu menu = (ContextMenu)typeof(InfoManagerKnowledgeTreeBase)
								.GetField("menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tree);
							menuItems.AddRange(menu.MenuItems.Cast<MenuItem>().Select(i => i.Text));
							// The menu is closed first so its loop ends, then item 0 runs the
							// rename.
							CloseMenu(menu);
							menu.MenuItems[0].PerformClick();
						});
						Click(tree, node, MouseButtons.Right);
						Assert.Same(node, tree.SelectedTreeNode);
					}
				}, On(rename));
				// The only string reported during the run is the rename dialog's, and the menu
				// holds exactly one item.
				Assert.Equal(new[] { "Rename Collection" }, shown);
				Assert.Equal(name, offered);
				Assert.Equal(new[] { "Rename Collection..." }, menuItems);
				Assert.Equal(1, renamedEvents);
				// The collection keeps its Id; only its Name changes.
				Assert.Contains(Rows(DataAccess.GetAllCollections(false)), r => Convert.ToInt32(r["Id"]) == collection && (string)r["Name"] == renamed);
				// Reading the renamed table proves it was renamed with its columns kept, not
				// recreated empty.
				Assert.Equal("Place", DataAccess.GetDataSetTM("Select * from dbo.[" + renamed + "]").Columns[0].ColumnName);
				// From here on, finally drops the table under its new name. If an earlier
				// assertion fails, it drops it under the old name.
				name = renamed;
			}
			finally
			{
				DataAccess.DeleteCollectionStructure(collection);
				DataAccess.DeleteCollectionTbl("DROP TABLE dbo.[" + name + "]");
			}
		}

		[Fact]
		public void CitationsTreeListsReferenceTypesAndAClickRaisesTheNodesReferences()
		{
			string tag = Unique();
			int classId, assignment = NewAssignment(tag, out classId);
			// The reference is written through the typed dataset. Its Ref_key is read only after
			// StoreCitations has stored it.
			AlroNorSetTM ds = new AlroNorSetTM();
			AlroNorSetTM.biblioRow book = ds.biblio.NewbiblioRow();
			book.Title = "War and Peace " + tag;
			book.Ref_type = "Book";
			// Type 3 goes with "Book"; clicking the Book node later must report CitationType 3.
			book.Ref_type_ID = 3;
			book.Date_input = DateTime.Now;
			ds.biblio.Rows.Add(book);
			new BiblioDB(ds).StoreCitations();
			DataAccess.InsUpdRefAssignment(book.Ref_key, assignment);
			try
			{
				List<string> errors = Answering(() =>
				{
					using (Form host = new Form())
					{
						CitationsTree tree = new CitationsTree();
						tree.Dock = DockStyle.Fill;
						host.ClientSize = new Size(300, 600);
						host.Controls.Add(tree);
						host.Show();
						TreeNodeAdvCollection roots = tree.allCitationsNode.TreeView.Nodes;
						Assert.Equal(new[] { "Assignments by class", "Reference types", "All References" }, roots.Cast<TreeNodeAdv>().Select(n => n.Text));
						// The Reference types children follow the order of the publication
						// definitions.
						Assert.Equal(AlroNor.PublicationDefinitions.PublicationDefinitions.Definitions.Cast<AlroNor.PublicationDefinitions.PubTypeDefinition>().Select(d => d.PublicationType),
							roots[1].Nodes.Cast<TreeNodeAdv>().Select(n => n.Text));

						List<CitationListSelectedArguments> lists = new List<CitationListSelectedArguments>();
						List<CitationTypeSelectedArguments> types = new List<CitationTypeSelectedArguments>();
						tree.CitationListSelected += delegate(object sender, CitationListSelectedArguments args) { lists.Add(args); };
						tree.CitationTypeSelected += delegate(object sender, CitationTypeSelectedArguments args) { types.Add(args); };

						// Clicking a type node raises only CitationTypeSelected, so no citation
						// list arrives.
						Click(tree, Child(roots[1], "Book"), MouseButtons.Left);
						Assert.Equal(3, types.Single().CitationType);
						Assert.Empty(lists);

						Click(tree, tree.allCitationsNode, MouseButtons.Left);
						// All References includes this run's book among the citations it hands on.
						Assert.NotNull(lists.Single().CitationsSelected.FindByRef_key(book.Ref_key));

						roots[0].Expand();
						TreeNodeAdv classNode = Child(roots[0], "Class " + tag);
						classNode.Expand();
						Click(tree, Child(classNode, "Essay " + tag), MouseButtons.Left);
						Assert.Equal(new[] { book.Ref_key }, lists.Last().CitationsSelected.Cast<AlroNorSetTM.biblioRow>().Select(r => r.Ref_key));
					}
				});
				Assert.Empty(errors);
			}
			finally
			{
				// Delete only marks the row; the second StoreCitations writes the deletion to the
				// database.
				book.Delete();
				new BiblioDB(ds).StoreCitations();
			}
		}

		// ---------------------------------------------------------------------------------------
		// Validation, splash, console, fonts, dates

		[Fact]
		public void FormsValidatorListsEveryErrorAndPassesACompleteForm()
		{
			TextBox code = new TextBox();
			ComboBox term = new ComboBox();
			CheckBox monday = new CheckBox(), friday = new CheckBox();
			bool scheduleClashes = true;

			// As the class editor (RenvaBex courseDom) sets it up.
			FormsValidator v = new FormsValidator();
			TextBoxValidator codeValidator = new TextBoxValidator(code, "Course code");
			codeValidator.MinLength = 3;
			v.AddValidator(codeValidator);
			v.AddValidator(new ComboBoxValidator(term, "Term"));
			v.AddValidator(new CheckBoxValidator(new[] { monday, friday }, CheckBoxValidatorRule.AtLeastOneChecked, "You must select at least one day"));
			// The delegate reads scheduleClashes each time it runs, so changing the local later
			// changes its result.
			v.AddValidator(new DelegateValidator(delegate
			{
				StringCollection errors = new StringCollection();
				if (scheduleClashes) errors.Add("The class clashes with another..");
				return errors;
			}));

			// An empty code reports "must have a value", not the length rule. Each validator adds
			// one message.
			Assert.Equal(new[] { "Course code must have a value", "Term must have a value", "You must select at least one day", "The class clashes with another.." },
				v.GetErrors().Cast<string>());
			code.Text = "CS";
			// "CS" has 2 characters, below MinLength 3, so the first error becomes the too-short
			// message.
			Assert.Equal("'Course code' is too short", v.GetErrors()[0]);
			bool valid = true;
			// valid starts true, so the later False proves Validate returned false. Validate also
			// shows exactly one message, which begins with the given text.
			Assert.StartsWith("Incomplete or invalid form", Assert.Single(Answering(() => valid = v.Validate())));
			Assert.False(valid);

			code.Text = "CS101";
			term.Text = "Fall";
			friday.Checked = true;
			scheduleClashes = false;
			Assert.Empty(v.GetErrors());
			// With every field filled and no clash, Validate shows nothing and returns true.
			Assert.Empty(Answering(() => valid = v.Validate()));
			Assert.True(valid);
		}

		[Fact]
		public void SplashScreenShowsTheUserAndTheStatusAndCloses()
		{
			string config = Path.Combine(Application.StartupPath, "Config.xml");
			// The config file is changed for this test and written back in finally.
			string saved = File.ReadAllText(config);
			try
			{
				// Only an empty UserName entry is replaced; if the file holds another value, the
				// text is left as it was.
				File.WriteAllText(config, saved.Replace("key=\"UserName\" value=\"\"", "key=\"UserName\" value=\"Ada Lovelace\""));
				SplashForm.ShowSplashScreen();
				SplashForm splash = null;
				// The splash starts on its own thread, so this polls up to 100 times every 100 ms,
				// about 10 s. It stops once the form exists, has a handle and reports Visible
				// through Invoke on its thread.
				for (int i = 0; i < 100 && (splash == null || !splash.IsHandleCreated || !(bool)splash.Invoke((Func<bool>)(() => splash.Visible))); i++)
				{
					Thread.Sleep(100);
					splash = SplashForm.SplashScreen;
				}
				Assert.NotNull(splash);
				Assert.Equal("Ada Lovelace", (string)splash.Invoke((Func<string>)(() => splash.Controls.Find("lblUserName", true).Single().Text)));
				Assert.True(SplashForm.isTrail);

				// The status and the closing come from this thread, not the splash's: the splash's
				// own thread touches its window.
				Control.CheckForIllegalCrossThreadCalls = true;
				// With cross-thread checks on, SetStatus from this thread passes only if it
				// reaches the label without touching the window from this thread directly.
				SplashForm.SetStatus("Loading the calendar");
				Assert.Equal("Loading the calendar", (string)splash.Invoke((Func<string>)(() => splash.Controls.Find("lblNotify", true).Single().Text)));
				// The status is also kept as the last log entry.
				Assert.Equal("Loading the calendar", SplashForm.LogEntries.Last().LogEntry);

				SplashForm.CloseForm();
				// CloseForm clears the static SplashScreen and hides the window. The form is then
				// closed on its own thread.
				Assert.Null(SplashForm.SplashScreen);
				Assert.False((bool)splash.Invoke((Func<bool>)(() => splash.Visible)));
				splash.Invoke((MethodInvoker)(() => splash.Close()));
			}
			finally
			{
				// The check is switched off again so later tests are not affected.
				Control.CheckForIllegalCrossThreadCalls = false;
				File.WriteAllText(config, saved);
			}
		}

		[Fact]
		public void StdoutConsoleShowsWhatTheProgramWritesUntilItIsClosed()
		{
			// The console takes over Console.Out while open; disposing it must put back this same
			// writer.
			TextWriter before = Console.Out;
			using (STDOUTConsole console = new STDOUTConsole())
			{
				console.Show();
				Assert.NotNull(console.Icon);
				TextBox text = (TextBox)console.Controls.Find("txtStdOut", true).Single();
				Console.Write("Loading ");
				Console.WriteLine(42);
				// A Write followed by a WriteLine lands in the box as one line.
				Assert.Equal("Loading 42\r\n", text.Text);

				((Button)console.Controls.Find("btnClear", true).Single()).PerformClick();
				Assert.Equal("", text.Text);
				((CheckBox)console.Controls.Find("cbThrowExceptions", true).Single()).Checked = true;
				// With the check box set, each write throws, yet the text still reaches the box
				// first.
				Assert.Throws<Exception>(() => Console.WriteLine("boom"));
				Assert.Equal("boom\r\n", text.Text);
			}
			Assert.Same(before, Console.Out);
		}

		[Fact]
		public void FontUtilsMeasureLabelsAndNodeText()
		{
			// The bitmap only supplies a Graphics to measure with; nothing is drawn on it.
			using (Bitmap bitmap = new Bitmap(400, 200))
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Font font = new Font("Arial", 11.25F, FontStyle.Bold))
			{
				// A label's width (LabelledControl, ReferenceManagerForm): longer text, wider box.
				RectangleF word = FontUtils.MeasureString(g, "Title", font);
				RectangleF words = FontUtils.MeasureString(g, "Title of the work", font);
				// "Title of the work" has 17 characters against 5, so its width should be more
				// than twice as large.
				Assert.True(word.Width > 10 && words.Width > word.Width * 2, word + " " + words);
				// The height must lie between 0.8 times the font's line height and 1.2 times
				// MaxHeight.
				Assert.True(word.Height >= font.GetHeight(g) * 0.8 && word.Height <= FontUtils.MaxHeight(g, font) * 1.2, word.ToString());
				Assert.Equal(new RectangleF(0, 0, 0, 0), FontUtils.MeasureString(g, "", font));

				// A node's text drawn inside its bounds (the outliner's tree).
				RectangleF bounds = new RectangleF(40, 20, 300, 30);
				// The bounds start at (40, 20), are 300 wide and 30 high. The text must start
				// within 5 px across and 10 px down from that corner, and be as wide as
				// MeasureString reports.
				RectangleF text = FontUtils.GetStringBounds(g, "Title of the work", font, bounds);
				Assert.True(text.X >= 40 && text.X < 45 && text.Y >= 20 && text.Y < 30, text.ToString());
				Assert.Equal(words.Width, text.Width, 0);
				// A null text gives a zero-size rectangle at the bounds' corner.
				Assert.Equal(new RectangleF(40, 20, 0, 0), FontUtils.GetStringBounds(g, null, font, bounds));
			}
		}

		[Fact]
		public void FuzzyDateParserFillsTheDateRowThatTheFormatterPrints()
		{
			AlroNorSetTM.datesRow row = new AlroNorSetTM().dates.NewdatesRow();
			// Setting Date parses the text into the row's fields; FuzzyDateFormatter prints from
			// the row alone.
			using (FuzzyDateParser date = new FuzzyDateParser())
			{
				// As the citation editor sets it up.
				date.AutomaticallyConvertTwoToFourDigitYears = true;
				date.DateRow = row;
				date.EnableApproximateFlag = false;

				date.Date = "1 March 1869";
				Assert.Equal("March 1st, 1869", FuzzyDateFormatter.FormatDate(row));
				date.Date = "Monday, Mar 1, 1869";
				Assert.Equal("Monday March 1st, 1869", FuzzyDateFormatter.FormatDate(row));
				// "3/69" has a two-digit year, which becomes 1969 because conversion is switched
				// on.
				date.Date = "3/69";
				Assert.Equal("March 1969", FuzzyDateFormatter.FormatDate(row));
				// "c." still marks the row approximate even with EnableApproximateFlag set to
				// false.
				date.Date = "c. 500 BC";
				Assert.Equal("500 BC", FuzzyDateFormatter.FormatDate(row));
				Assert.True(row.Is_Approx);
				date.Date = "19th century";
				Assert.Equal("19th Century", FuzzyDateFormatter.FormatDate(row));

				// Text that is no date is kept as written, and TrySetDate refuses it.
				Assert.False(date.TrySetDate("next spring"));
				// The trailing space is accepted and is not kept, as the next line shows.
				Assert.True(date.TrySetDate("1869-03-01 "));
				Assert.Equal("1869-03-01", date.Date);
				Assert.Equal("March 1st, 1869", FuzzyDateFormatter.FormatDate(row));
				// An empty text empties the control and the row, so the formatter prints an empty
				// string.
				date.Date = "";
				Assert.True(date.IsEmpty);
				Assert.Equal("", FuzzyDateFormatter.FormatDate(row));
			}
		}

		// ---------------------------------------------------------------------------------------

		/// <summary>
		/// A mouse button pressed on the node, as the tree hears it from the screen.
		/// </summary>
		private static void Click(InfoManagerKnowledgeTreeBase tree, TreeNodeAdv node, MouseButtons button)
		{
			// The control's own TreeViewAdv, and the plain TreeView inside it that holds the
			// screen nodes.
			TreeViewAdv view = tree.Controls.OfType<TreeViewAdv>().Single();
			TreeView screen = view.Controls.OfType<TreeView>().Single();
			// Each screen node's Tag is the TreeNodeAdv it shows, which maps the tree's node to
			// its on-screen position.
			TreeNode shown = Flatten(screen.Nodes).Single(n => n.Tag == node);
			shown.EnsureVisible();
			Rectangle bounds = shown.Bounds;
			// OnMouseDown is called directly at a point 2 px inside the node's left edge and
			// halfway down, so the tree sees a single press there.
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(view, new object[] { new MouseEventArgs(button, 1, bounds.X + 2, bounds.Y + bounds.Height / 2, 0) });
		}

		/// <summary>
		/// Ends a context menu's loop (Mono's menu tracker) as a click elsewhere would.
		/// </summary>
		private static void CloseMenu(Menu menu)
		{
			// Tracker is non-public, so both the property and Deactivate are reached by
			// reflection.
			object tracker = typeof(Menu).GetProperty("Tracker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu, null);
			tracker.GetType().GetMethod("Deactivate", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(tracker, null);
		}

		private static IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
		{
			// Depth-first, with each node listed before its children, so every screen node is
			// visited once.
			foreach (TreeNode n in nodes)
			{
				yield return n;
				foreach (TreeNode c in Flatten(n.Nodes))
					yield return c;
			}
		}

		private static TreeNodeAdv Child(TreeNodeAdv parent, string text)
		{
			// Single throws if no child, or more than one child, carries the text.
			return parent.Nodes.Cast<TreeNodeAdv>().Single(n => n.Text == text);
		}

		private static DataRow[] Rows(DataTable table)
		{
			return table.Rows.Cast<DataRow>().ToArray();
		}

		private static int[] Ids(DataTable facts)
		{
			// Sorted so the comparison does not depend on the order rows come back in.
			return Rows(facts).Select(r => Convert.ToInt32(r["Id"])).OrderBy(i => i).ToArray();
		}

		// A class ("Class <tag>") with one active assignment ("Essay <tag>") in tmdb.
		internal static int NewAssignment(string tag, out int classId)
		{
			// The -1 lookup is used only for the row's shape. The new row is handed to CreateClass
			// rather than added to this table.
			DataTable classes = DataAccess.GetClassDetails(-1);
			DataRow cls = classes.NewRow();
			cls["Term"] = 0;
			cls["Department"] = "Dept";
			cls["Class_id"] = tag;
			cls["Class_description"] = "Class " + tag;
			cls["OverrideTermDates"] = false;
			classId = DataAccess.CreateClass(cls);
			DataTable assignments = DataAccess.GetAssignmentDetails(-1);
			DataRow a = assignments.NewRow();
			a["Assignment"] = "Essay " + tag;
			a["Class_key"] = classId;
			a["Completed"] = false;
			a["Due_date"] = DateTime.Today;
			assignments.Rows.Add(a);
			// The assignment row is added to the table that InsAssignment takes. Its result is
			// returned as the assignment's id, which the trees' tests match facts and references
			// against.
			return DataAccess.InsAssignment(assignments);
		}
	}
}
