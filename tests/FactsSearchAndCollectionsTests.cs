/*
 * Drives the Information Manager's window through its real controls and checks what the database
 * and screens show afterwards. The tests cover fact search and filters, the making, editing,
 * renaming and deleting of collections, and the Facts report. Menu and Item click through the main
 * menu. Answering runs an action and answers the windows it opens, and each test asserts the list
 * it returns. Every name a test creates carries the per-instance tag, so rows left by earlier runs
 * never match the expectations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlroNor;
using FenveRix;
using Syncfusion.Windows.Forms.Grid;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The Information Manager (FenveRix) as the suite opens it: View > Information Manager in the
	// ElneDor main window, its fact tree in the side panel; its search panel, its collections, and
	// Reports > Facts...; data through the SQL Server stand-in.
	public class FactsSearchAndCollectionsTests : SuiteTests
	{
		/// <summary>
		/// The first six of the 32 hex digits of a fresh GUID. It has no quote or bracket, so it
		/// can go inside the quoted Select filters and the bracketed table names as it is.
		/// </summary>
		readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 6);

		static ToolStripMenuItem Item(ToolStripItemCollection items, params string[] path)
		{
			// Text is compared with its mnemonic ampersands removed, so "&Facts" matches "Facts".
			// Single throws if no entry, or more than one entry, has that text.
			ToolStripMenuItem item = items.OfType<ToolStripMenuItem>().Single(i => i.Text != null && i.Text.Replace("&", "") == path[0]);
			if (path.Length == 1)
				return item;
			// Opening the menu fills the lists that are built as it opens.
			item.ShowDropDown();
			// Recurses on the rest of the path, one menu level at a time, until only the last name
			// is left.
			return Item(item.DropDownItems, path.Skip(1).ToArray());
		}

		void Menu(params string[] path)
		{
			Item(main.MainMenuStrip.Items, path).PerformClick();
		}

		InfoManagerForm Open()
		{
			return Open<InfoManagerForm>(main, "View", "Information Manager");
		}

		/// <summary>Adds a fact through the fact dialog, with its subject (typed) and collection.</summary>
		static void AddFact(InfoManagerForm manager, string label, string description, string subject, string collection)
		{
			// Answering must report exactly one window, the "Add Fact" dialog. The handler is
			// queued with BeginInvoke so it runs inside the dialog's modal loop once the dialog is
			// up. A null subject or collection leaves that combo as the dialog set it.
			Assert.Equal(new[] { "Add Fact" }, Answering(() => manager.AddNewFact((int)FactTypes.QuickFact, label, description),
				On<FactDialogForm>(f => f.BeginInvoke(new Action(() =>
				{
					if (subject != null)
						Find<ComboBox>(f, "cbSubject").Text = subject;
					if (collection != null)
						Find<ComboBox>(f, "cbCollection").Text = collection;
					Find<Button>(f, "btnSave").PerformClick();
				})))));
		}

		static string[] Listed(InfoManagerForm manager)
		{
			// Reads the Label column of the grid's bound table in row order, so each assertion
			// also checks the order of the results.
			return Field<FenveRix.Grid.FactsDataGrid>(manager, "gridFacts").Facts.Rows.Cast<DataRow>().Select(r => r["Label"].ToString()).ToArray();
		}

		[Fact]
		public void FactsAreSearchedByLabelAndDescriptionFilteredBySubjectAndCollectionAndCleared()
		{
			// The panel's lists are read as the Information Manager opens.
			string collection = "Cells" + tag;
			// The collection's table has one column per field plus FactId, which references
			// dbo.Fact(Id).
			DataAccess.CreateCollection(collection);
			DataAccess.CreateCollectionTbl("CREATE TABLE dbo.[" + collection + "]([Stage] Varchar(50),FactId INT References dbo.Fact(Id))");
			DataAccess.CreateSubject("Biology " + tag);
			InfoManagerForm manager = Open();
			AddFact(manager, "Mitosis " + tag, "Cell division", "Biology " + tag, null);
			AddFact(manager, "Osmosis", "Water crosses a membrane " + tag, "Biology " + tag, collection);
			AddFact(manager, "Gravity " + tag, "Falling bodies", null, null);

			// After the menu opens the panel, the search button and the advanced-options link must
			// both be reachable.
			Menu("Facts", "Search Facts");
			SearchPanel search = Field<SearchPanel>(manager, "searchPanel1");
			Assert.True(search.Visible);
			Reachable(Find<Button>(search, "btnSearch"));
			Reachable(Find<LinkLabel>(search, "lnkToggleAdvancedOptions"));
			Find<TextBox>(search, "txtSearchString").Text = tag;
			Find<Button>(search, "btnSearch").PerformClick();
			// The tag is in the labels of Gravity and Mitosis and in the description of Osmosis,
			// so with both boxes checked all three match. Unchecking the label box leaves only
			// Osmosis, and unchecking the description box leaves the other two.
			Assert.Equal(new[] { "Gravity " + tag, "Mitosis " + tag, "Osmosis" }, Listed(manager));
			Find<CheckBox>(search, "cbSearchFactLabel").Checked = false;
			Find<Button>(search, "btnSearch").PerformClick();
			Assert.Equal(new[] { "Osmosis" }, Listed(manager));
			Find<CheckBox>(search, "cbSearchFactLabel").Checked = true;
			Find<CheckBox>(search, "cbSearchFactDescription").Checked = false;
			Find<Button>(search, "btnSearch").PerformClick();
			Assert.Equal(new[] { "Gravity " + tag, "Mitosis " + tag }, Listed(manager));

			// The advanced options: by subject, and by subject and collection.
			Find<CheckBox>(search, "cbSearchFactDescription").Checked = true;
			// Setting the link's state doesn't raise LinkClicked, so the protected handler is
			// invoked directly, just as a click would.
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Find<LinkLabel>(search, "lnkToggleAdvancedOptions"), new object[] { new LinkLabelLinkClickedEventArgs(null) });
			Reachable(Find<CheckBox>(search, "cbFilterBySubject"));
			Find<CheckBox>(search, "cbFilterBySubject").Checked = true;
			Find<ComboBox>(search, "cbSubjects").Text = "Biology " + tag;
			Find<Button>(search, "btnSearch").PerformClick();
			// Gravity was added with no subject, so the subject filter leaves Mitosis and Osmosis.
			// Only Osmosis was put in the collection.
			Assert.Equal(new[] { "Mitosis " + tag, "Osmosis" }, Listed(manager));
			Find<CheckBox>(search, "cbFilterByCollection").Checked = true;
			Find<ComboBox>(search, "cbCollection").Text = collection;
			Find<Button>(search, "btnSearch").PerformClick();
			Assert.Equal(new[] { "Osmosis" }, Listed(manager));

			// Nothing found: the list empties and a message says so.
			Find<TextBox>(search, "txtSearchString").Text = "no such fact " + tag;
			// The failed search must raise exactly this message, which is answered with OK, and it
			// must leave the grid empty.
			Assert.Equal(new[] { "Search Failed: No facts found. Please try a different search!" },
				Answering(() => Find<Button>(search, "btnSearch").PerformClick(), Press("OK")));
			Assert.Empty(Listed(manager));

			// Clear must blank the text, uncheck both filters and recheck both search boxes.
			Find<Button>(search, "btnClear").PerformClick();
			Assert.Equal("", Find<TextBox>(search, "txtSearchString").Text);
			Assert.False(Find<CheckBox>(search, "cbFilterBySubject").Checked || Find<CheckBox>(search, "cbFilterByCollection").Checked);
			Assert.True(Find<CheckBox>(search, "cbSearchFactLabel").Checked && Find<CheckBox>(search, "cbSearchFactDescription").Checked);
		}

		/// <summary>Types into a cell of the grid as the user does: the editor opens, takes the text
		/// (a list entry's name in a list cell) and closes.</summary>
		static void Type(GridDataBoundGrid grid, int row, int col, string text)
		{
			// Grid rows and columns count from 1. EndEdit commits the text the renderer holds to
			// the bound row.
			grid.CurrentCell.MoveTo(row, col);
			grid.CurrentCell.BeginEdit();
			grid.CurrentCell.Renderer.ControlText = text;
			grid.CurrentCell.EndEdit();
		}

		static DataRow[] Fields(string collection)
		{
			// Looks the collection up by name among all collections. Single throws unless exactly
			// one row matches. The Id is then used to read one detail row per field.
			int id = Convert.ToInt32(DataAccess.GetAllCollections(false).Select("Name = '" + collection + "'").Single()["Id"]);
			return DataAccess.GetCollectionDetails(id).Rows.Cast<DataRow>().ToArray();
		}

		static string[] Columns(string table)
		{
			// Reads the column names from the collection's table itself, so the tests can check
			// the schema apart from the detail rows.
			return DataAccess.GetDataSetTM("Select * from dbo.[" + table + "]").Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
		}

		static string[] Collections(CalvaZo.ALROLIOTree.FactsTree tree)
		{
			// The tree's collection nodes, by their text.
			return tree.factCollectionNode.Nodes.Cast<Syncfusion.Windows.Forms.Tools.TreeNodeAdv>().Select(n => n.Text).ToArray();
		}

		static Func<Form, bool> Name(string name)
		{
			// Answers the name pop-up by typing the name and pressing OK from inside its modal
			// loop.
			return On<CalvaZo.NamePopUpForm>(f => f.BeginInvoke(new Action(() =>
			{
				Find<TextBox>(f, "txtName").Text = name;
				Find<Button>(f, "btnOK").PerformClick();
			})));
		}

		/// <summary>Right-clicks the node, as the tree hears it from the screen, and picks the first
		/// entry of the menu that opens (the menu runs its own loop, so it is answered from inside
		/// it).</summary>
		static void RightClickMenu(CalvaZo.ALROLIOTree.InfoManagerKnowledgeTreeBase tree, Syncfusion.Windows.Forms.Tools.TreeNodeAdv node)
		{
			// The tree's nodes are drawn by a plain TreeView inside the TreeViewAdv. Each of its
			// nodes keeps the TreeNodeAdv it draws in Tag, which is how the right one is found.
			Syncfusion.Windows.Forms.Tools.TreeViewAdv view = tree.Controls.OfType<Syncfusion.Windows.Forms.Tools.TreeViewAdv>().Single();
			TreeNode shown = Flatten(view.Controls.OfType<TreeView>().Single().Nodes).Single(n => n.Tag == node);
			// Scrolls the node into view so that its Bounds give a point on screen to click.
			shown.EnsureVisible();
			ContextMenu menu = Field<ContextMenu>(tree, "menu", typeof(CalvaZo.ALROLIOTree.InfoManagerKnowledgeTreeBase));
			EventHandler pick = null;
			// The handler removes itself at once so later popups of this menu are left alone. The
			// click is queued so it runs inside the menu's own loop once the menu is showing.
			pick = delegate
			{
				menu.Popup -= pick;
				tree.BeginInvoke(new Action(() =>
				{
					object tracker = typeof(Menu).GetProperty("Tracker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu, null);
					// Ending the menu's tracking closes it before its first item is clicked.
					tracker.GetType().GetMethod("Deactivate", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(tracker, null);
					menu.MenuItems[0].PerformClick();
				}));
			};
			menu.Popup += pick;
			// A right button-down 2 pixels in from the node's left edge, half way down its height.
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view,
				new object[] { new MouseEventArgs(MouseButtons.Right, 1, shown.Bounds.X + 2, shown.Bounds.Y + shown.Bounds.Height / 2, 0) });
		}

		static IEnumerable<TreeNode> Flatten(TreeNodeCollection nodes)
		{
			// Depth first, with each node listed before its children.
			return nodes.Cast<TreeNode>().SelectMany(n => Flatten(n.Nodes).Prepend(n));
		}

		[Fact]
		public void ACollectionIsMadeEditedRenamedAndDeleted()
		{
			InfoManagerForm manager = Open();
			// The fact tree is taken to be the first control in the main window's side panel.
			CalvaZo.ALROLIOTree.FactsTree tree = (CalvaZo.ALROLIOTree.FactsTree)main.SidePanel.Controls[0];
			string name = "Birds" + tag, renamed = "Fowl" + tag;
			// New Collection: three fields typed into the grid, then the name asked for on Save.
			Assert.Equal(new[] { "New Collection", "Collection Name" }, Answering(() => Menu("Facts", "Collections", "New Collection"),
				On<NewCollection>(f => f.BeginInvoke(new Action(() =>
				{
					GridDataBoundGrid grid = Find<GridDataBoundGrid>(f, "gridCollection");
					// The columns typed are name, caption, data type, size and default value, as
					// the detail assertions below read them back.
					Type(grid, 1, 1, "Species");
					Type(grid, 1, 2, "Species name");
					Type(grid, 1, 3, "Varchar");
					Type(grid, 1, 4, "30");
					Type(grid, 1, 5, "Sparrow");
					// The second name typed straight into its cell, no F2: the first key opens the editor.
					grid.CurrentCell.MoveTo(2, 1);
					// A key press on a cell with no editor open starts the edit with that
					// character. Appending "ount" then makes "Count".
					typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyPressEventArgs('C') });
					grid.CurrentCell.Renderer.ControlText += "ount";
					grid.CurrentCell.EndEdit();
					Type(grid, 2, 3, "Int");
					Type(grid, 2, 5, "2");
					Type(grid, 3, 1, "Seen");
					Type(grid, 3, 3, "DateTime");
					Find<Button>(f, "btnSave").PerformClick();
				}))), Name(name)));
			// Count was given no caption, yet its caption is read back as "Count". Seen had none
			// of caption, size or default, so the join ends in two spaces and its size is 0.
			Assert.Equal(new[] { "Species 2 30 Species name Sparrow", "Count 1 0 Count 2", "Seen 3 0  " },
				Fields(name).Select(r => string.Join(" ", r["FieldName"], r["DataType"], r["Size"], r["Caption"], r["DefaultValue"])));
			// FactId comes after the user's fields.
			Assert.Equal(new[] { "Species", "Count", "Seen", "FactId" }, Columns(name));
			Assert.Contains(name, Collections(tree));

			// Edit Collection: a length and a caption changed, a field added, one removed.
			Assert.Equal(new[] { "Edit Collection : " + name }, Answering(() => Menu("Facts", "Collections", "Edit Collection", name),
				On<NewCollection>(f => f.BeginInvoke(new Action(() =>
				{
					GridDataBoundGrid grid = Find<GridDataBoundGrid>(f, "gridCollection");
					// Notes is typed into row 4 with no size, and the expectation below shows it
					// given 50. Selecting row 3 and pressing Delete removes Seen.
					Type(grid, 1, 4, "60");
					Type(grid, 1, 2, "Bird species");
					Type(grid, 4, 1, "Notes");
					Type(grid, 4, 3, "Varchar");
					grid.Selections.Add(GridRangeInfo.Row(3));
					typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
					Find<Button>(f, "btnSave").PerformClick();
				})))));
			Assert.Equal(new[] { "Species 2 60 Bird species Sparrow", "Count 1 0 Count 2", "Notes 2 50  " },
				Fields(name).Select(r => string.Join(" ", r["FieldName"], r["DataType"], r["Size"], r["Caption"], r["DefaultValue"])));
			// The column added by the edit goes after FactId, not before it.
			Assert.Equal(new[] { "Species", "Count", "FactId", "Notes" }, Columns(name));

			// Rename Collection... from the collection's node in the tree.
			Assert.Equal(new[] { "Rename Collection" }, Answering(() =>
				RightClickMenu(tree, tree.factCollectionNode.Nodes.Cast<Syncfusion.Windows.Forms.Tools.TreeNodeAdv>().Single(n => n.Text == name)), Name(renamed)));
			// The rename keeps the table's columns under the new name.
			Assert.Equal(new[] { "Species", "Count", "FactId", "Notes" }, Columns(renamed));
			Assert.Contains(renamed, Collections(tree));
			Assert.DoesNotContain(name, Collections(tree));

			// Two fields removed together are both dropped.
			Assert.Equal(new[] { "Edit Collection : " + renamed }, Answering(() => Menu("Facts", "Collections", "Edit Collection", renamed),
				On<NewCollection>(f => f.BeginInvoke(new Action(() =>
				{
					GridDataBoundGrid grid = Find<GridDataBoundGrid>(f, "gridCollection");
					// After the first edit, rows 2 and 3 hold Count and Notes, so only Species is
					// left.
					grid.Selections.Add(GridRangeInfo.Rows(2, 3));
					typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
					Find<Button>(f, "btnSave").PerformClick();
				})))));
			Assert.Equal(new[] { "Species", "FactId" }, Columns(renamed));

			// Delete Collection is refused while a fact is in it; then asked and done.
			AddFact(manager, "Robin " + tag, "Red breast", null, renamed);
			// The collection can't be deleted while Robin is in it. The test then removes Robin's
			// row from the collection's table and the fact itself, through DataAccess.
			Assert.Equal(new[] { "ElneDor: Can not Delete this Collection.This Collection is associated with Some Facts." },
				Answering(() => Menu("Facts", "Collections", "Delete Collection", renamed), Press("OK")));
			int fact = Convert.ToInt32(DataAccess.GetFactsSearchResults("Robin " + tag, true, false, -1, -1).Rows[0]["Id"]);
			DataAccess.DeleteFromDynamicTable(renamed, fact);
			DataAccess.DeleteFact(fact);
			// Deleting asks first, answered Yes, then confirms, answered OK.
			Assert.Equal(new[] { "ElneDor: Do you really want to delete \"" + renamed + "\" Collection?", "ElneDor: Collection \"" + renamed + "\" Deleted" },
				Answering(() => Menu("Facts", "Collections", "Delete Collection", renamed), Press("Yes"), Press("OK")));
			Assert.Empty(DataAccess.GetAllCollections(false).Select("Name = '" + renamed + "'"));
			// Querying the table now throws, which shows the table was dropped.
			Assert.Throws<System.Data.SqlClient.SqlException>(() => Columns(renamed));
			Assert.DoesNotContain(renamed, Collections(tree));
		}

		static string Shown(Control web)
		{
			TextBox box = web as TextBox;
			// Depth first, this returns the text of the first TextBox inside the control, or null
			// if there is none.
			return box != null ? box.Text : web.Controls.Cast<Control>().Select(Shown).FirstOrDefault(t => t != null);
		}

		/// <summary>Picks the report's type (and the name under it) as the user does, then Preview;
		/// the report's text as the web control shows it.</summary>
		static string Preview(FactsRpt report, ParentType type, int id, DateTime from, DateTime to)
		{
			// Setting SelectedValue from code doesn't raise SelectionChangeCommitted, so the
			// protected handler is invoked for each combo, as a user's pick would.
			MethodInfo committed = typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance);
			ComboBox types = Find<ComboBox>(report, "typeCombo"), names = Find<ComboBox>(report, "nameCombo");
			types.SelectedValue = (int)type;
			committed.Invoke(types, new object[] { EventArgs.Empty });
			if (type != ParentType.All)
			{
				names.SelectedValue = id;
				committed.Invoke(names, new object[] { EventArgs.Empty });
			}
			Find<DateTimePicker>(report, "fromDtPicker").Value = from;
			Find<DateTimePicker>(report, "toDtPicker").Value = to;
			// Preview must open no window.
			Assert.Empty(Answering(() => Find<Button>(report, "previewBtn").PerformClick()));
			return Shown(Field<RenleDor.WebControl>(report, "rptCtrl"));
		}

		[Fact]
		public void TheFactsReportListsFactsByEachParentTypeForADateRangeAndPrints()
		{
			string collection = "Stars" + tag;
			// Sirius gets the subject and the collection. Vega gets neither and is assigned to the
			// new assignment, whose class comes back through classId.
			int collectionId = DataAccess.CreateCollection(collection);
			DataAccess.CreateCollectionTbl("CREATE TABLE dbo.[" + collection + "]([Magnitude] Int,FactId INT References dbo.Fact(Id))");
			int subject = DataAccess.CreateSubject("Astronomy " + tag);
			int classId, assignment = CalvaZoTests.NewAssignment(tag, out classId);
			DataAccess.CreateNewFact("Sirius " + tag, "Brightest <star>", "1 Jan 2000", subject, collectionId);
			DataAccess.InsUpdFactAssignment(DataAccess.CreateNewFact("Vega " + tag, "Summer & triangle", "", 0), assignment);

			main.Show();
			Menu("Reports", "Facts...");
			// The report opens as a window owned by the main window.
			FactsRpt report = main.OwnedForms.OfType<FactsRpt>().Single();
			// Each value is shown with the no-break space the report puts after it.
			string header = "Facts Details\r\nCollection\tFact Label\tFact Description\tDate";
			// As the expected strings show, the last value on each line has no no-break space
			// after it. Vega has no collection, so it appears as "General" with no date.
			string sirius = "\r\n" + collection + "\u00a0\tSirius " + tag + "\u00a0\tBrightest <star>\u00a0\t1 Jan 2000";
			string vega = "\r\nGeneral\u00a0\tVega " + tag + "\u00a0\tSummer & triangle";
			DateTime today = DateTime.Today;
			// Both facts were made today, so a range of today alone finds them and the three days
			// before today find nothing. Sirius appears for today even though it is dated 1 Jan
			// 2000, so the range is not applied to that date. Filtering by assignment or class
			// gives Vega, and by collection or subject gives Sirius.
			string all = Preview(report, ParentType.All, -1, today, today);
			Assert.Contains(sirius, all);
			Assert.Contains(vega, all);
			Assert.Equal(header, Preview(report, ParentType.All, -1, today.AddDays(-3), today.AddDays(-1)));
			Assert.Equal(header + vega, Preview(report, ParentType.Assignment, assignment, today, today));
			Assert.Equal(header + vega, Preview(report, ParentType.Class, classId, today, today));
			Assert.Equal(header + sirius, Preview(report, ParentType.Collection, collectionId, today, today));
			Assert.Equal(header + sirius, Preview(report, ParentType.Subject, subject, today.AddDays(-1), today));

			// Print sends the shown report to the default printer (the PDF printer here).
			string printed = Printed(() => Assert.Empty(Answering(() => Find<Button>(report, "prntBtn").PerformClick())), "Sirius " + tag);
			Assert.Contains(Unspaced("Facts Details"), printed);
			Assert.Contains(Unspaced("Brightest <star>"), printed);
		}

		[Fact]
		public void TheFactsReportShowsItsFiltersButtonsAndReportWithoutResizing()
		{
			main.Show();
			Menu("Reports", "Facts...");
			FactsRpt report = main.OwnedForms.OfType<FactsRpt>().Single();
			Preview(report, ParentType.All, -1, DateTime.Today, DateTime.Today);
			foreach (string name in new[] { "typeCombo", "fromDtPicker", "toDtPicker", "previewBtn", "prntBtn", "clsBtn" })
				Reachable(Find<Control>(report, name));
			// The report's text must be shown in a single reachable TextBox at least 400 pixels
			// tall, with the window left at its opening size.
			TextBox shown = Nested(Field<RenleDor.WebControl>(report, "rptCtrl")).OfType<TextBox>().Single();
			Reachable(shown);
			Assert.True(shown.Height >= 400, "the report is " + shown.Height + " pixels tall");
		}
	}
}
