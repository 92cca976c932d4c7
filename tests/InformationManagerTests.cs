using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlroNor;
using CalvaZo.ALROLIOTree;
using FenveRix;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;
using static Enterprise.Tests.Suite;

namespace Enterprise.Tests
{
	// The Information Manager (FenveRix) as the suite opens it: View > Information Manager in
	// the ElneDor main window, its fact tree in the side panel, data through the SQL Server stand-in.
	public class InformationManagerTests : SuiteTests
	{
		InfoManagerForm Open()
		{
			return Open<InfoManagerForm>(main, "View", "Information Manager");
		}

		/// <summary>Answers the fact dialog: types into its boxes by name and presses Save.</summary>
		static Func<Form, bool> FactDialog(params string[] namesAndTexts)
		{
			return On<FactDialogForm>(f => f.BeginInvoke(new Action(() =>
			{
				for (int i = 0; i < namesAndTexts.Length; i += 2)
				{
					Control box = f.Controls.Find(namesAndTexts[i], true).Single();
					if (box is CalvaZo.FuzzyDateParser)
						((CalvaZo.FuzzyDateParser)box).Date = namesAndTexts[i + 1];
					else if (box is ComboBox && ((ComboBox)box).DropDownStyle == ComboBoxStyle.DropDownList)
						((ComboBox)box).SelectedIndex = ((ComboBox)box).FindStringExact(namesAndTexts[i + 1]);
					else
						box.Text = namesAndTexts[i + 1];
				}
				Find<Button>(f, "btnSave").PerformClick();
			})));
		}

		static DataRow Stored(string label)
		{
			return DataAccess.GetFactsForTree(-1, -1, -1, -1).Select().SingleOrDefault(r => r["Label"].ToString() == label);
		}

		static int RowOf(GridDataBoundGrid grid, string label)
		{
			return Enumerable.Range(1, grid.Model.RowCount).FirstOrDefault(r => Enumerable.Range(1, grid.Model.ColCount).Any(c => grid.Model[r, c].Text == label));
		}

		static void Select(GridDataBoundGrid grid, params string[] labels)
		{
			grid.Model.Selections.Clear();
			foreach (string label in labels)
				grid.Model.Selections.Add(GridRangeInfo.Row(RowOf(grid, label)));
		}

		// A collection made as the New Collection dialog makes one: its row, its fields, its table.
		static string NewCollection(string tag)
		{
			string name = "Quotes" + tag;
			int id = DataAccess.CreateCollection(name);
			DataAccess.CreateCollectionStructure(id, "Source", 2, 50, "", "Source");
			DataAccess.CreateCollectionStructure(id, "Page", 1, 0, "", "Page");
			DataAccess.CreateCollectionTbl("CREATE TABLE dbo.[" + name + "]([Source] VARCHAR(50),[Page] INT,FactId INT References dbo.Fact(Id))");
			return name;
		}

		[Fact]
		public void TheSuiteOpensTheInformationManagerWhereFactsAreAddedEditedAndDeleted()
		{
			// Xvfb has no window manager to maximize the window: it is given a size.
			main.WindowState = FormWindowState.Normal;
			main.Size = new System.Drawing.Size(1200, 900);
			InfoManagerForm manager = Open();
			FactsTree tree = Assert.IsType<FactsTree>(main.SidePanel.Controls[0]);
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			string label = "Mitosis " + tag;

			// Add Fact: a quick fact, with a new subject.
			Answering(() => Item(main.MainMenuStrip.Items, "Facts", "Add Fact").PerformClick(),
				FactDialog("txtLabel", label, "txtDescription", "Cell division", "dateParser", "March 1882", "cbSubject", "Biology " + tag));
			DataRow fact = Stored(label);
			Assert.Equal(new object[] { "Cell division", "General", "March 1882" }, new[] { fact["Description"], fact["CollectionName"], fact["FactDate"] });

			// A fact of a collection keeps its collection's fields.
			string collection = NewCollection(tag);
			Exception saveHidden = null;
			Answering(() => Item(main.MainMenuStrip.Items, "Facts", "Add Fact").PerformClick(),
				On<FactDialogForm>(f => f.BeginInvoke(new Action(() =>
				{
					ComboBox collections = Find<ComboBox>(f, "cbCollection");
					collections.SelectedIndex = collections.FindStringExact(collection);
					Find<TextBox>(f, "txtLabel").Text = "Quote " + tag;
					Find<TextBox>(f, "Source").Text = "Origin of Species";
					Find<TextBox>(f, "Page").Text = "42";
					saveHidden = Record.Exception(() => Reachable(Find<Button>(f, "btnSave")));
					Find<Button>(f, "btnSave").PerformClick();
				}))));
			Assert.Null(saveHidden);
			Assert.Equal(collection, Stored("Quote " + tag)["CollectionName"]);
			DataRow quote = DataAccess.GetDataSetTM("Select * from dbo.[" + collection + "]").Rows[0];
			Assert.Equal(new object[] { "Origin of Species", 42 }, new[] { quote["Source"], quote["Page"] });

			// The tree: the subject lists its fact, the collection its own.
			TreeNodeAdv subject = tree.subjectFactsNode.Nodes.Cast<TreeNodeAdv>().Single(n => n.Text.StartsWith("Biology " + tag));
			tree.SelectedTreeNode = (InfoManagerTreeNode)subject;
			GridDataBoundGrid grid = Field<GridDataBoundGrid>(manager, "gridFacts");
			Assert.Equal(1, grid.Model.RowCount);
			Assert.NotEqual(0, RowOf(grid, label));
			// The one fact shows whole in the grid sized to it: no scroll bar over it, every column inside.
			Assert.False(grid.HScrollBar.Visible || grid.VScrollBar.Visible);
			Assert.InRange(grid.Model.ColWidths.GetTotal(1, grid.Model.ColCount), 1, grid.ClientSize.Width);
			Assert.InRange(grid.Model.RowHeights.GetTotal(0, 1), 1, grid.ClientSize.Height);
			tree.factCollectionNode.Expand();
			tree.SelectedTreeNode = (InfoManagerTreeNode)tree.factCollectionNode.Nodes.Cast<TreeNodeAdv>().Single(n => n.Text.StartsWith(collection));
			Assert.Equal(1, grid.Model.RowCount);

			// The selected facts' details; Edit Fact keeps the subject and changes the text.
			tree.SelectedTreeNode = tree.allFactsNode;
			Select(grid, label);
			Assert.Contains("Cell division", Field<RichTextBox>(manager, "rtfSelectedFactInfo").Text);
			Answering(() => Item(main.MainMenuStrip.Items, "Facts", "Edit Fact").PerformClick(),
				FactDialog("txtDescription", "Cell division, two daughter cells"));
			Assert.Equal("Cell division, two daughter cells", Stored(label)["Description"]);
			tree.SelectedTreeNode = (InfoManagerTreeNode)subject;
			Assert.NotEqual(0, RowOf(grid, label));

			// Delete Fact(s): several at once, after Yes.
			tree.SelectedTreeNode = tree.allFactsNode;
			Select(grid, label, "Quote " + tag);
			Assert.Equal(new[] { "Confirm Delete: Are you sure you want to delete the selected facts?" },
				Answering(() => Item(main.MainMenuStrip.Items, "Facts", "Delete Fact(s)").PerformClick(), Press("Yes")));
			Assert.Null(Stored(label));
			Assert.Null(Stored("Quote " + tag));
			Assert.Equal(0, DataAccess.GetDataSetTM("Select * from dbo.[" + collection + "]").Rows.Count);
		}

		[Fact]
		public void FactsAreAssociatedWithAnAssignmentAndListedUnderItsClass()
		{
			InfoManagerForm manager = Open();
			FactsTree tree = (FactsTree)main.SidePanel.Controls[0];
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			int classId, assignment = CalvaZoTests.NewAssignment(tag, out classId);

			// As the notes editors add a fact from selected text: the dialog comes preset.
			Answering(() => manager.AddNewFact((int)AppearsInType.Label, "Osmosis " + tag, "Water through a membrane"),
				FactDialog());
			Answering(() => manager.AddNewFact((int)FactTypes.QuickFact, "Diffusion " + tag, ""), FactDialog());
			// That form of AddNewFact leaves the list as it was: All Facts is chosen again.
			tree.SelectedTreeNode = tree.subjectFactsNode;
			tree.SelectedTreeNode = tree.allFactsNode;
			GridDataBoundGrid grid = Field<GridDataBoundGrid>(manager, "gridFacts");

			// Facts > Associate with assignment, and the grid's own menu.
			Select(grid, "Osmosis " + tag);
			ToolStripMenuItem associate = Item(main.MainMenuStrip.Items, "Facts", "Associate with assignment");
			associate.ShowDropDown();
			Item(associate.DropDownItems, "Essay " + tag).PerformClick();
			associate.HideDropDown();
			Select(grid, "Diffusion " + tag);
			CalvaZo.StatefulMenuItem item = new CalvaZo.StatefulMenuItem("Essay " + tag);
			item.Data = DataAccess.GetAssignments(true, false).Select("Assign_key = " + assignment)[0];
			grid.GetType().GetMethod("AssignmentSelctedFromMenu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { item, EventArgs.Empty });

			TreeNodeAdv byClass = tree.allFactsNode.TreeView.Nodes[0];
			byClass.Expand();
			TreeNodeAdv classNode = byClass.Nodes.Cast<TreeNodeAdv>().Single(n => n.Text == "Class " + tag);
			classNode.Expand();
			tree.SelectedTreeNode = (InfoManagerTreeNode)classNode.Nodes.Cast<TreeNodeAdv>().Single(n => n.Text == "Essay " + tag);
			Assert.Equal(new[] { "Diffusion " + tag, "Osmosis " + tag },
				Enumerable.Range(1, grid.Model.RowCount).Select(r => grid.Model[r, 2].Text).OrderBy(t => t));
			Assert.Equal("Water through a membrane", Stored("Osmosis " + tag)["Description"]);

			// The facts popup the documents insert facts from: the assignment's facts, the chosen one handed on.
			using (FactsPopupForm popup = new FactsPopupForm())
			{
				popup.InsertFactsPanelEnabled = true;
				popup.SelectedAssignment = DataAccess.GetAssignmentDetails(assignment).Rows[0];
				popup.Show();
				ListBox facts = Find<ListBox>(popup, "lstFacts");
				Assert.Equal(2, facts.Items.Count);
				string exported = null;
				popup.FactExported += (sender, args) => exported = args.Data[0].Data;
				facts.SelectedIndex = facts.FindStringExact("Osmosis " + tag);
				Find<Button>(popup, "btnInsert").PerformClick();
				Assert.Equal("Osmosis " + tag + ": Water through a membrane", exported);
			}
		}

		[Fact]
		public void ADeckMadeFromSelectedFactsIsStudiedFromTheSuite()
		{
			InfoManagerForm manager = Open();
			FactsTree tree = (FactsTree)main.SidePanel.Controls[0];
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
			Answering(() => manager.AddNewFact((int)FactTypes.QuickFact, "Photosynthesis " + tag, "Light into sugar"), FactDialog());
			tree.SelectedTreeNode = tree.subjectFactsNode;
			tree.SelectedTreeNode = tree.allFactsNode;
			GridDataBoundGrid grid = Field<GridDataBoundGrid>(manager, "gridFacts");
			Select(grid, "Photosynthesis " + tag);

			// Create Flash Card Deck, from the grid's menu: the deck is named and holds the fact.
			Answering(() => grid.GetType().GetMethod("CreateDeck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { grid, EventArgs.Empty }),
				On<CalvaZo.NamePopUpForm>(f => f.BeginInvoke(new Action(() =>
				{
					Find<TextBox>(f, "txtName").Text = "Biology " + tag;
					Find<Button>(f, "btnOK").PerformClick();
				}))));

			// View > Study Flash Cards > the deck opens the viewer on its card.
			ToolStripMenuItem study = Item(main.MainMenuStrip.Items, "View", "Study Flash Cards");
			study.ShowDropDown();
			Item(study.DropDownItems, "Biology " + tag).PerformClick();
			study.HideDropDown();
			FenveRix.FlashCards.FlashCardViewer viewer = Application.OpenForms.OfType<FenveRix.FlashCards.FlashCardViewer>().Single();
			try
			{
				Assert.Contains("Photosynthesis " + tag, Field<Control>(viewer, "frontTxtCtrl").Text);
			}
			finally
			{
				viewer.Dispose();
			}
		}
	}
}
