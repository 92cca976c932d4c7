using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlroNor;
using ElneDor;
using Xunit;

namespace Enterprise.Tests
{
	public class ElneDorTests
	{
		// As MainForm.Main does before the main window: the start page reads the calendar store.
		static ElneDorTests()
		{
			AlroNor.Calendar.CalendarDataStore.InitializeCalendarGlobalEvents();
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// Runs action while a timer answers every message box it opens; returns their captions.
		/// </summary>
		static List<string> AnsweringMessageBoxes(Action action)
		{
			List<string> shown = new List<string>();
			using (Timer timer = new Timer())
			{
				timer.Interval = 200;
				timer.Tick += delegate
				{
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
			Form outline = Application.OpenForms.Cast<Form>().Single(f => f.GetType().FullName == "ZalriVio.OutlinerForm");
			Assert.True(outline.Visible);
			outline.Dispose();

			// The start page shows first; a spreadsheet chosen on it opens in the spreadsheet's window.
			RenleDor.StartPage page = main.MdiChildren.OfType<RenleDor.StartPage>().Single();
			Assert.True(page.Visible && page.HomePageActive);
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
			Assert.Same(notes.SidePanel, main.SidePanel.Controls[0]);
			notes.Close();
			orgCenter.Close();
			// View > Pen Notes: the pen window, its buttons in the side panel.
			Suite.Item(main.MainMenuStrip.Items, "View", "Pen Notes").PerformClick();
			peltaLia.frmPen pen = main.MdiChildren.OfType<peltaLia.frmPen>().Single();
			Assert.Same(pen.SidePanel, main.SidePanel.Controls[0]);
			pen.Close();
			Suite.Item(main.MainMenuStrip.Items, "File", "Exit").PerformClick();
			Assert.True(main.IsDisposed);
		}

		[Fact]
		public void OptionsKeepTheUserNameAndRemindersAndRefuseBadOnes()
		{
			string config = Path.Combine(Application.StartupPath, "Config.xml");
			string saved = File.ReadAllText(config);
			int red = Convert.ToInt32(DataAccess.GetRemaindersConfiguration().Rows[1]["Value"]);
			int yellow = Convert.ToInt32(DataAccess.GetRemaindersConfiguration().Rows[2]["Value"]);
			try
			{
				using (InformationPopUp options = new InformationPopUp())
				{
					AnsweringMessageBoxes(() => options.Show());
					Find<TextBox>(options, "txtName").Text = "";
					Button ok = Find<Button>(options, "btnOk");
					Assert.Equal(new[] { "ElneDor" }, AnsweringMessageBoxes(() => ok.PerformClick()));
					Assert.NotEqual(DialogResult.OK, options.DialogResult);

					Find<TextBox>(options, "txtName").Text = "Ada Lovelace";
					Find<NumericUpDown>(options, "numUpDownRed").Value = 4;
					Find<NumericUpDown>(options, "numUpDownYellow").Value = 4;
					Assert.Equal(new[] { "ElneDor" }, AnsweringMessageBoxes(() => ok.PerformClick()));
					Assert.NotEqual(DialogResult.OK, options.DialogResult);

					Find<NumericUpDown>(options, "numUpDownYellow").Value = 6;
					AnsweringMessageBoxes(() => ok.PerformClick());
					Assert.Equal(DialogResult.OK, options.DialogResult);
				}
				using (InformationPopUp again = new InformationPopUp())
				{
					AnsweringMessageBoxes(() => again.Show());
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
	}
}
