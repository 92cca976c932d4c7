/*
 * Tests an RTF-to-HTML converter that is also a window. Most tests set its RTF property and read
 * back GetHTML or GetPlainText. The last test drives the window's rich text box and its buttons,
 * found by their text. The shared sample covers bold, italic, underline, font and colour tables,
 * font sizes and a bulleted list.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RTFToHTML;
using Xunit;

namespace Enterprise.Tests
{
	public class RTFToHtmlTests
	{
		// RTF as a Windows rich edit control writes it: font and colour tables, then \viewkind.
		const string Header = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fswiss\\fcharset0 Arial;}{\\f1\\froman\\fcharset0 Times New Roman;}}\r\n"
			+ "{\\colortbl ;\\red255\\green0\\blue0;\\red0\\green128\\blue10;}\r\n\\viewkind4\\uc1";
		/// <summary>
		/// The expected HTML shows \fs20 as size=3 and \fs28 as size=4. \cf1 and \cf2 pick
		/// colour-table entries 255,0,0 and 0,128,10, written as #FF0000 and #00800A. \cf0 comes
		/// out as #000000.
		/// </summary>
		const string Sample = Header + "\\pard\\cf0\\f0\\fs20 Plain \\b bold\\b0  \\i italic\\i0  \\ul under\\ulnone\\par\r\n"
			+ "\\cf1\\f1\\fs28 Red & big\\cf2 green\\cf0\\par\r\n"
			+ "\\pard{\\pntext\\f0\\'B7\\tab}{\\*\\pn\\pnlvlblt\\pnf0\\pnindent0{\\pntxtb\\'B7}}\\fi-720\\li720 one\\par\r\n"
			+ "{\\pntext\\f0\\'B7\\tab}two\\par\r\n\\pard\\par\r\n}\r\n";

		static string Html(string rtf)
		{
			// The converter is disposed after each conversion, so tests share no instance.
			using (RTFToHtml converter = new RTFToHtml())
			{
				converter.RTF = rtf;
				return converter.GetHTML();
			}
		}

		[Fact]
		public void GetHTMLConvertsStylesColoursSizesAndBullets()
		{
			string html = Html(Sample);
			Assert.Contains("<Font face=\"Arial\" size=3 color=\"#000000\">Plain <b>bold</b> <i>italic</i> <u>under</u><br>", html);
			Assert.Contains("<Font face=\"Times New Roman\" size=4 color=\"#FF0000\">Red &amp; big</Font><Font face=\"Times New Roman\" size=4 color=\"#00800A\">green</Font>", html);
			// The paragraphs with a \pntext marker become list items inside a ul element, and the
			// marker's tab becomes five non-breaking spaces.
			Assert.Contains("<ul><li>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;one<br>\r\n</li><li>", html);
			Assert.Contains("two<br>\r\n</ul>", html);
			Assert.EndsWith("</Font>", html);
		}

		[Fact]
		public void GetPlainTextDropsEveryKeyword()
		{
			using (RTFToHtml converter = new RTFToHtml())
			{
				converter.RTF = Sample;
				// Each \par becomes a line break and the bullet markers are dropped. The colour
				// change leaves "big" and "green" joined, and the last empty paragraph adds no
				// line.
				Assert.Equal("Plain bold italic under\r\nRed & biggreen\r\none\r\ntwo\r\n", converter.GetPlainText());
				// The same converter makes HTML again afterwards.
				Assert.Equal(Html(Sample), converter.GetHTML());
			}
		}

		[Fact]
		public void ATypedBackslashAndAKeywordAfterAGroupAreReadOnce()
		{
			// A backslash typed in the text (written \\) and \b right after a group's end.
			string html = Html(Header + "\\pard\\cf0\\f0\\fs20 a\\\\b {\\i x}\\b c\\b0  d\\par\r\n}");
			// The RTF here holds a\\b, an escaped backslash, which comes out as one backslash in
			// the HTML.
			Assert.Contains("\">a\\b <i>x", html);
			Assert.Contains("<b>c</b> d</Font>", html);
		}

		[Fact]
		public void FontSizesBetweenTheRangesMapToTheNextSize()
		{
			// \fs33 is 16.5 points and \fs45 is 22.5 points. They map to size 5 and size 6, above
			// the size 4 that \fs28 gives.
			Assert.Contains("size=5 color=\"#000000\">a", Html(Header + "\\pard\\cf0\\fs33 a\\par\r\n}"));
			Assert.Contains("size=6 color=\"#000000\">a", Html(Header + "\\pard\\cf0\\fs45 a\\par\r\n}"));
		}

		[Fact]
		public void BodyWithoutFormattingClosesItsFontTag()
		{
			// This RTF has no colour table and no \fs, yet the output still opens and closes a
			// Font tag.
			string html = Html("{\\rtf1\\ansi{\\fonttbl{\\f0\\fswiss Arial;}}\r\n\\viewkind4\\uc1\\pard hello\\par\r\n}");
			Assert.StartsWith("<Font face=", html);
			Assert.EndsWith("> hello</Font>", html);
		}

		[Fact]
		public void WindowShowsTheRtfAndHtmlOfWhatIsTypedAndClearsAll()
		{
			// Show RTF copies the box's RTF into the RTF property, Show Html writes a full HTML
			// page into htmlTxtBx, and Clear All empties all three.
			using (RTFToHtml form = new RTFToHtml())
			{
				form.Show();
				RichTextBox input = (RichTextBox)form.Controls["richTxtCtrl"];
				input.Text = "Hello world";
				input.Select(0, 5);
				input.SelectionFont = new Font(input.Font, FontStyle.Bold);
				input.SelectionColor = Color.Red;
				Click(form, "Show RTF");
				Assert.Equal(input.Rtf, form.RTF);
				Click(form, "Show Html");
				string html = form.Controls["htmlTxtBx"].Text;
				Assert.StartsWith("<Html><Head><Title>Html Document</Title></Head><Body>", html);
				Assert.Contains("<b></Font><Font face=\"" + input.Font.Name + "\" size=1 color=\"#FF0000\">Hello", html);
				Assert.Contains(" world", html);
				Assert.EndsWith("</Font></Body></Html>", html);
				// Converted again before Clear All: the new font and colour, with no message.
				input.SelectAll();
				input.SelectionFont = new Font(FontFamily.GenericSerif, 12);
				input.SelectionColor = Color.Blue;
				Click(form, "Show RTF");
				// Suite.Answering returns the messages shown while the click runs, so an empty
				// list means no message box appeared.
				Assert.Empty(Suite.Answering(() => Click(form, "Show Html")));
				Assert.Contains("<Font face=\"" + FontFamily.GenericSerif.Name + "\" size=4 color=\"#0000FF\">Hello world", form.Controls["htmlTxtBx"].Text);
				Click(form, "Clear All");
				Assert.Equal("", form.RTF);
				Assert.Equal("", form.Controls["htmlTxtBx"].Text);
				Assert.Equal("", input.Text);
			}
		}

		static void Click(Form form, string text)
		{
			// Single throws unless exactly one button on the form carries this text.
			form.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
		}
	}
}
