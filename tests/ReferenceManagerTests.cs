using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlroNor;
using BelreLix;
using Syncfusion.Windows.Forms.Grid;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;

namespace Enterprise.Tests
{
	// The Reference Manager (013_BelreLix) as the suite opens it: View > Reference Manager in the
	// ElneDor main window, its citation tree in the side panel, data through the SQL Server stand-in.
	public class ReferenceManagerTests : IDisposable
	{
		static ReferenceManagerTests()
		{
			AlroNor.Calendar.CalendarDataStore.InitializeCalendarGlobalEvents();
		}

		readonly ElneDor.MainForm main = new ElneDor.MainForm();

		public void Dispose()
		{
			main.Dispose();
		}

		static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		static ToolStripMenuItem Item(ToolStripItemCollection items, params string[] path)
		{
			ToolStripMenuItem item = items.OfType<ToolStripMenuItem>().Single(i => i.Text != null && i.Text.Replace("&", "") == path[0]);
			return path.Length == 1 ? item : Item(item.DropDownItems, path.Skip(1).ToArray());
		}

		ReferenceManagerForm Open()
		{
			main.Show();
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, "View", "Reference Manager").PerformClick()));
			return main.MdiChildren.OfType<ReferenceManagerForm>().Single();
		}

		/// <summary>Types into the editor's field under the heading, as the user does.</summary>
		static void Fill(Control editor, string heading, string text)
		{
			Control field = AllControls(editor).OfType<CalvaZo.LabelledControlManager.LabelledControl>()
				.Single(l => l.Controls[0].Text == heading).Controls[1];
			if (field is CalvaZo.FuzzyDateParser)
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

		/// <summary>Answers the Add Reference dialog: fills the fields and presses Save.</summary>
		static Func<Form, bool> AddReference(params string[] headingsAndTexts)
		{
			return On<AddReferenceForm>(f =>
			{
				for (int i = 0; i < headingsAndTexts.Length; i += 2)
					Fill(f, headingsAndTexts[i], headingsAndTexts[i + 1]);
				f.BeginInvoke(new Action(Find<Button>(f, "btnSave").PerformClick));
			});
		}

		static void Select(GridDataBoundGrid grid, string title)
		{
			int row = Enumerable.Range(1, grid.Model.RowCount).First(r => grid.Model[r, 2].Text == title || grid.Model[r, 3].Text == title);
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
	}
}
