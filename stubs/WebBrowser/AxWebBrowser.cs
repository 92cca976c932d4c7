// Stands in for the Internet Explorer web browser control (the ActiveX AxSHDocVw.AxWebBrowser),
// which no registry serves: a plain control, not an ActiveX host, with only the members the suite
// calls. It loads the file or page it is sent to (a file path, a file:// URL, or http(s) through
// WebClient, which honours the http_proxy setting), shows its text in a read-only text box and
// prints that text through a PrintDocument.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SHDocVw;

namespace AxSHDocVw
{
	public class AxWebBrowser : Control, ISupportInitialize
	{
		private readonly TextBox view;
		private string location = string.Empty;

		public AxWebBrowser()
		{
			view = new TextBox();
			view.Multiline = true;
			view.ReadOnly = true;
			view.WordWrap = true;
			view.ScrollBars = ScrollBars.Vertical;
			view.BackColor = Color.White;
			view.Dock = DockStyle.Fill;
			Controls.Add(view);
		}

		/// <summary>Mono sizes a text box made while hidden to one line once it shows: the page
		/// fills the control again.</summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
				view.Bounds = ClientRectangle;
		}

		/// <summary>The form holding the control; kept, as the ActiveX host needed it.</summary>
		public ContainerControl ContainingControl { get; set; }

		/// <summary>The saved ActiveX state; accepted (null from a placeholder) and not used.</summary>
		public AxHost.State OcxState { get; set; }

		/// <summary>Kept only: a control has no full-screen mode of its own.</summary>
		public bool FullScreen { get; set; }

		public int CtlWidth
		{
			get { return Width; }
			set { Width = value; }
		}

		public int CtlHeight
		{
			get { return Height; }
			set { Height = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// Loads the page and shows its text. As a browser does, a page that cannot be had shows
		/// a page saying so rather than throwing. The optional arguments are not used.
		/// </summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			location = URL;
			try
			{
				view.Text = HtmlToText(Load(URL));
			}
			catch (Exception ex)
			{
				view.Text = "The page cannot be displayed.\r\n\r\n" + URL + "\r\n" + ex.Message;
			}
			view.Select(0, 0);
		}

		/// <summary>
		/// OLECMDID_PRINT prints the page's text on the default printer, without a dialog; other
		/// commands are not carried out.
		/// </summary>
		public void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut)
		{
			if (cmdID == OLECMDID.OLECMDID_PRINT)
				Print();
		}

		private static string Load(string url)
		{
			string lower = url.ToLowerInvariant();
			if (lower.StartsWith("http:") || lower.StartsWith("https:"))
			{
				using (WebClient web = new WebClient())
				{
					web.Encoding = Encoding.UTF8;
					return web.DownloadString(url);
				}
			}
			string path = lower.StartsWith("file:") ? new Uri(url).LocalPath : url;
			return File.ReadAllText(path);
		}

		/// <summary>
		/// The page as readable text: scripts, styles and the title left out, tags dropped, line
		/// breaks at br, p, div, headings, tr and li, table cells apart by tabs, entities decoded.
		/// </summary>
		private static string HtmlToText(string html)
		{
			string s = Regex.Replace(html, @"<!--.*?-->", "", RegexOptions.Singleline);
			s = Regex.Replace(s, @"<(script|style|title)\b[^>]*>.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"\s+", " ");
			s = Regex.Replace(s, @"<(br|/?p|/?div|/?h[1-6]|tr|li)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"<(td|th)\b[^>]*>", "\t", RegexOptions.IgnoreCase);
			s = Regex.Replace(s, @"<[^>]*>", "");
			s = WebUtility.HtmlDecode(s);
			StringBuilder text = new StringBuilder();
			bool blank = true;
			foreach (string raw in s.Split('\n'))
			{
				string line = raw.Trim(' ', '\t', '\u00a0');
				if (line.Length == 0 && blank)
					continue;
				text.Append(line).Append("\r\n");
				blank = line.Length == 0;
			}
			return text.ToString().TrimEnd();
		}

		/// <summary>
		/// The lines one after another down each page's margins, long ones wrapped. (Mono's
		/// printing drops text clipped to a tight layout box, hence NoClip.)
		/// </summary>
		private void Print()
		{
			string[] lines = view.Text.Replace("\r\n", "\n").Split('\n');
			int next = 0;
			using (Font font = new Font(FontFamily.GenericSansSerif, 10f))
			using (StringFormat format = new StringFormat(StringFormatFlags.NoClip))
			using (PrintDocument document = new PrintDocument())
			{
				document.DocumentName = location;
				document.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					// Mono's printing draws text in points where the page is laid out in hundredths
					// of an inch, 100/72 too large and too far out; this scale brings it back (set
					// afresh on each page, as Mono hands on the same Graphics).
					if (Type.GetType("Mono.Runtime") != null)
					{
						e.Graphics.ResetTransform();
						e.Graphics.ScaleTransform(0.72f, 0.72f);
					}
					RectangleF area = e.MarginBounds;
					float y = area.Top;
					while (next < lines.Length)
					{
						float height = Math.Max(font.GetHeight(e.Graphics), e.Graphics.MeasureString(lines[next], font, (int)area.Width).Height);
						if (y + height > area.Bottom && y > area.Top)
							break;
						e.Graphics.DrawString(lines[next], font, Brushes.Black, new RectangleF(area.Left, y, area.Width, height), format);
						y += height;
						next++;
					}
					e.HasMorePages = next < lines.Length;
				};
				document.Print();
			}
		}
	}
}
