using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Enterprise.Tests.SpreadsheetTests;

namespace Enterprise.Tests
{
	/// <summary>
	/// What the tests of the modules the suite opens share: its menus and the modules' parts.
	/// </summary>
	internal static class Suite
	{
		internal static T Field<T>(object owner, string name, Type type = null)
		{
			return (T)(type ?? owner.GetType()).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		internal static IEnumerable<Control> Nested(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control n in Nested(c))
					yield return n;
			}
		}

		/// <summary>
		/// Runs action while a timer hands the modal window on top to the first unused answer
		/// that takes it (a window no answer takes is closed); returns each window's title and,
		/// for message boxes, text.
		/// </summary>
		internal static List<string> Answering(Action action, params Func<Form, bool>[] answers)
		{
			List<string> shown = new List<string>();
			List<Func<Form, bool>> unused = answers.ToList();
			List<Form> boxes = new List<Form>();
			Form last = null;
			using (Timer timer = new Timer())
			{
				timer.Interval = 150;
				timer.Tick += delegate
				{
					Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
					if (f == null || f == last)
						return;
					last = f;
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					shown.Add(text == null ? f.Text : f.Text + ": " + text.GetValue(f));
					if (text != null)
						boxes.Add(f);
					Func<Form, bool> answer = unused.FirstOrDefault(a => a(f));
					if (answer == null)
						f.Close();
					unused.Remove(answer);
				};
				timer.Start();
				action();
			}
			// Mono leaves message boxes undisposed; one owned by a window would fail in the finalizer.
			foreach (Form box in boxes)
				box.Dispose();
			return shown;
		}

		internal static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		internal static string Unique()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 10);
		}

		internal static ToolStripMenuItem Item(ToolStripItemCollection items, params string[] path)
		{
			ToolStripMenuItem item = items.OfType<ToolStripMenuItem>().Single(i => i.Text != null && i.Text.Replace("&", "") == path[0]);
			return path.Length == 1 ? item : Item(item.DropDownItems, path.Skip(1).ToArray());
		}

		/// <summary>
		/// Runs print, then reads what the PDF printer (cups-pdf) wrote since, with Ghostscript,
		/// until it holds last (a minute at most); the PDFs are deleted. The text is given back
		/// without its spaces.
		/// </summary>
		internal static string Printed(Action print, string last, List<string> pageSizes = null)
		{
			string[] folders = { Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "", "PDF"), "/var/spool/cups-pdf/ANONYMOUS" };
			Func<string[]> pdfs = () => folders.Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.pdf")).ToArray();
			string[] before = pdfs();
			print();
			string printed = "";
			for (int i = 0; i < 120 && !Unspaced(printed).Contains(Unspaced(last)); i++)
			{
				System.Threading.Thread.Sleep(500);
				printed = string.Concat(pdfs().Except(before).Select(TextOf));
			}
			foreach (string pdf in pdfs().Except(before))
			{
				if (pageSizes != null && Unspaced(TextOf(pdf)).Contains(Unspaced(last)))
					pageSizes.AddRange(System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(pdf), @"/MediaBox \[[^\]]*\]").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value));
				File.Delete(pdf);
			}
			return Unspaced(printed);
		}

		/// <summary>Runs click with a script as xdg-open's browser ($BROWSER) that notes each address
		/// it is handed, and gives back the addresses noted.</summary>
		internal static string[] Opened(Action click)
		{
			string log = Path.GetTempFileName(), script = log + ".sh";
			File.WriteAllText(script, "echo \"$1\" >> " + log + "\n");
			Environment.SetEnvironmentVariable("BROWSER", "sh " + script);
			try
			{
				click();
				for (int i = 0; i < 40 && new FileInfo(log).Length == 0; i++)
					System.Threading.Thread.Sleep(250);
				System.Threading.Thread.Sleep(500);   // time for a second one to be noted
				return File.ReadAllLines(log);
			}
			finally
			{
				Environment.SetEnvironmentVariable("BROWSER", null);
				File.Delete(log);
				File.Delete(script);
			}
		}

		/// <summary>A mouse button let go at x, y in c, as the message loop hands it on.</summary>
		internal static void MouseUp(Control c, int x, int y)
		{
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		/// <summary>Text without its spaces: the PDF's text comes back with spaces where the
		/// glyphs' positions suggest them, not always where they were.</summary>
		internal static string Unspaced(string text)
		{
			return System.Text.RegularExpressions.Regex.Replace(text, @"\s+", "");
		}

		static string TextOf(string pdf)
		{
			ProcessStartInfo gs = new ProcessStartInfo("gs", "-q -sDEVICE=txtwrite -o - \"" + pdf + "\"");
			gs.UseShellExecute = false;
			gs.RedirectStandardOutput = true;
			using (Process process = Process.Start(gs))
			{
				string text = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return text;
			}
		}

		/// <summary>Answers the spell checker's window, which shows again for each word: changes
		/// the words in turn.</summary>
		internal static Func<Form, bool> Changes(params string[] words)
		{
			Queue<string> left = new Queue<string>(words);
			return On<NetSpell.SpellChecker.Forms.SuggestionForm>(f =>
			{
				Action change = () =>
				{
					Find<TextBox>(f, "ReplacementWord").Text = left.Dequeue();
					Find<Button>(f, "ReplaceButton").PerformClick();
				};
				f.VisibleChanged += delegate
				{
					if (f.Visible && left.Count > 0)
						f.BeginInvoke(change);
				};
				f.BeginInvoke(change);
			});
		}

		/// <summary>The main window shown, filling the screen as maximized (xvfb-run has no window
		/// manager to maximize it), and the module window its menu item opens.</summary>
		internal static T Open<T>(ElneDor.MainForm main, params string[] menu) where T : Form
		{
			main.WindowState = FormWindowState.Normal;
			main.Bounds = Screen.PrimaryScreen.WorkingArea;
			main.Show();
			Assert.Empty(Answering(() => Item(main.MainMenuStrip.Items, menu).PerformClick()));
			return main.MdiChildren.OfType<T>().Single();
		}

		/// <summary>That a user sees and reaches c: it is what lies at its middle, looked for from its
		/// window down (so it lies inside each parent), and it is at least a line of text tall.</summary>
		internal static void Reachable(Control c)
		{
			System.Drawing.Point middle = c.PointToScreen(new System.Drawing.Point(c.Width / 2, c.Height / 2));
			Control at = c.FindForm(), next;
			while ((next = at.GetChildAtPoint(at.PointToClient(middle), GetChildAtPointSkip.Invisible)) != null)
				at = next;
			Assert.Same(c, at);
			Assert.True(c.Height >= 15, c.Name + " is " + c.Height + " pixels tall");
		}
	}

	/// <summary>A test class that opens the suite's modules: the calendar's events set up once, and
	/// a main window for each test, disposed after it.</summary>
	public abstract class SuiteTests : IDisposable
	{
		static SuiteTests()
		{
			AlroNor.Calendar.CalendarDataStore.InitializeCalendarGlobalEvents();
		}

		protected readonly ElneDor.MainForm main = new ElneDor.MainForm();

		public virtual void Dispose()
		{
			main.Dispose();
		}
	}
}
