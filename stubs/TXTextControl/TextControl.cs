// Stands in for TX Text Control's TextControl (an outside library no registry serves): a
// RichTextBox that loads and saves RTF and plain text strings, formats the selection (font, bold,
// italic, underline, alignment, indents, bullets and numbering), inserts hypertext links and raises
// HypertextLinkClicked when one is clicked. Mono's RichTextBox reads RTF's character formatting and
// alignment, but reads no indents, lists or fields, draws no indents or lists, and writes RTF with
// none of them: the control keeps those itself, per paragraph and per link, takes them out of the
// RTF it loads before Mono reads it, and writes its RTF itself.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TXTextControl
{
	public class TextControl : RichTextBox
	{
		internal class Paragraph
		{
			public HorizontalAlignment Alignment;
			public int LeftIndent, HangingIndent, Level = 1;
			public ListType List;
			public NumberFormat Format;

			public Paragraph Copy()
			{
				return (Paragraph)MemberwiseClone();
			}
		}

		private readonly List<Paragraph> paragraphs = new List<Paragraph>();
		internal readonly List<HypertextLink> links = new List<HypertextLink>();
		private string last = string.Empty;
		private bool loading;
		private ButtonBar buttonBar;
		private EditMode editMode;

		public event EventHandler InputPositionChanged;
		public event HypertextLinkEventHandler HypertextLinkClicked;

		public new BorderStyle BorderStyle
		{
			get { return (BorderStyle)base.BorderStyle; }
			set { base.BorderStyle = (System.Windows.Forms.BorderStyle)value; }
		}

		public EditMode EditMode
		{
			get { return editMode; }
			set
			{
				editMode = value;
				ReadOnly = value == EditMode.ReadOnly;
				BackColor = SystemColors.Window;
			}
		}

		/// <summary>Kept; the text shows as one long page in either mode.</summary>
		public ViewMode ViewMode { get; set; }

		public new System.Windows.Forms.ScrollBars ScrollBars
		{
			get { return (System.Windows.Forms.ScrollBars)base.ScrollBars; }
			set { base.ScrollBars = (RichTextBoxScrollBars)value; }
		}

		/// <summary>The bar whose buttons act on this control from now on.</summary>
		public ButtonBar ButtonBar
		{
			get { return buttonBar; }
			set
			{
				buttonBar = value;
				if (value != null)
					value.TextControl = this;
			}
		}

		public Selection Selection
		{
			get { return new Selection(this); }
		}

		public HypertextLinkCollection HypertextLinks
		{
			get { return new HypertextLinkCollection(this); }
		}

		public void Load(string text, StringStreamType type)
		{
			bool readOnly = ReadOnly;
			loading = true;
			ReadOnly = false;
			try
			{
				paragraphs.Clear();
				links.Clear();
				if (type == StringStreamType.PlainText)
				{
					Text = text;
					return;
				}
				// Every StringStreamType other than PlainText is read as RTF here, whereas TX Text
				// Control reads each stream type in its own format.
				List<string> targets = new List<string>();
				Rtf = Read(text, paragraphs, targets);
				// Link k's text came in between the characters U+E100+k and U+E001; they go again.
				string t = Text;
				HypertextLink open = null;
				for (int i = 0; i < t.Length; )
				{
					char c = t[i];
					if (c != '\uE001' && (c < '\uE100' || c >= '\uE100' + targets.Count))
					{
						i++;
						continue;
					}
					Select(i, 1);
					SelectedText = string.Empty;
					t = t.Remove(i, 1);
					if (c != '\uE001')
						open = new HypertextLink(null, targets[c - '\uE100']) { Start = i };
					else if (open != null)
					{
						open.Length = i - open.Start;
						open.Text = t.Substring(open.Start, open.Length);
						links.Add(open);
						open = null;
					}
				}
				Select(0, 0);
			}
			finally
			{
				ReadOnly = readOnly;
				last = Text;
				loading = false;
			}
		}

		public void Save(out string text, StringStreamType type)
		{
			if (type == StringStreamType.PlainText)
			{
				text = Text;
				return;
			}
			// Written here, one character at a time: Mono's RichTextBox writes no alignment, indents,
			// lists or fields, and writes characters above 255 as "\'" and their code (4 digits).
			string t = Text;
			List<Paragraph> paras = Paragraphs();
			List<string> fonts = new List<string> { Font.Name };
			List<Color> colors = new List<Color>();
			StringBuilder body = new StringBuilder();
			int selectionStart = SelectionStart, selectionLength = SelectionLength, p = 0, number = 0;
			Paragraph before = null;
			Font font = null;
			Color color = Color.Empty;
			loading = true;
			try
			{
				for (int i = 0; i <= t.Length; i++)
				{
					if (links.Any(l => l.Start + l.Length == i && l.Length > 0))
					{
						body.Append("}}");
						font = null;
					}
					if (i == 0 || t[i - 1] == '\n')
					{
						Paragraph para = paras[p++];
						number = before != null && before.List == para.List && before.Format == para.Format && before.Level == para.Level ? number + 1 : 1;
						body.Append(Properties(para, number));
						before = para;
					}
					HypertextLink link = links.FirstOrDefault(l => l.Start == i && l.Length > 0);
					if (link != null)
					{
						body.Append("{\\field{\\*\\fldinst HYPERLINK \"").Append(Escape(link.Target)).Append("\"}{\\fldrslt ");
						font = null;
					}
					if (i == t.Length)
						break;
					if (t[i] == '\n')
					{
						body.Append("\\par\r\n");
						continue;
					}
					// Mono reads the text before a "\u" in the same run in the format outside the run:
					// each such character starts a run.
					char c = t[i];
					Select(i, 1);
					if (c > 255 || !(SelectionFont ?? Font).Equals(font) || SelectionColor.ToArgb() != color.ToArgb())
					{
						font = SelectionFont ?? Font;
						color = SelectionColor;
						if (!fonts.Contains(font.Name))
							fonts.Add(font.Name);
						if (!colors.Exists(x => x.ToArgb() == color.ToArgb()))
							colors.Add(color);
						body.Append("\\plain\\f").Append(fonts.IndexOf(font.Name)).Append("\\fs").Append((int)Math.Round(font.SizeInPoints * 2))
							.Append(font.Bold ? "\\b" : "").Append(font.Italic ? "\\i" : "").Append(font.Underline ? "\\ul" : "")
							.Append(font.Strikeout ? "\\strike" : "").Append("\\cf").Append(colors.FindIndex(x => x.ToArgb() == color.ToArgb()) + 1).Append(' ');
					}
					body.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c == '\t' ? "\\tab " : c > 255 ? "\\u" + (short)c + "?" : c > 127 ? "\\'" + ((int)c).ToString("x2") : c.ToString());
				}
			}
			finally
			{
				Select(selectionStart, selectionLength);
				loading = false;
			}
			StringBuilder rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl");
			for (int f = 0; f < fonts.Count; f++)
				rtf.Append("{\\f").Append(f).Append("\\fnil ").Append(Escape(fonts[f])).Append(";}");
			rtf.Append("}\r\n{\\colortbl ;");
			foreach (Color c in colors)
				rtf.Append("\\red").Append(c.R).Append("\\green").Append(c.G).Append("\\blue").Append(c.B).Append(';');
			text = rtf.Append("}\r\n").Append(body).Append("}").ToString();
		}

		public DialogResult FontDialog()
		{
			using (System.Windows.Forms.FontDialog d = new System.Windows.Forms.FontDialog())
			{
				d.ShowColor = true;
				d.Font = SelectionFont ?? Font;
				d.Color = SelectionColor;
				DialogResult result = d.ShowDialog(FindForm());
				if (result == DialogResult.OK)
				{
					SelectionFont = d.Font;
					SelectionColor = d.Color;
				}
				return result;
			}
		}

		public DialogResult ParagraphFormatDialog()
		{
			Paragraph first = Selected().First();
			ComboBox alignment = Choice(new[] { "Left", "Right", "Center" }, (int)first.Alignment);
			NumericUpDown left = Number(first.LeftIndent / 20, 0, 500), hanging = Number(first.HangingIndent / 20, 0, 500);
			using (Form d = Dialog("Paragraph", new[] { "Alignment:", "Left indent (pt):", "Hanging indent (pt):" }, alignment, left, hanging))
			{
				DialogResult result = d.ShowDialog(FindForm());
				if (result == DialogResult.OK)
				{
					Align((HorizontalAlignment)alignment.SelectedIndex);
					foreach (Paragraph p in Selected())
					{
						p.LeftIndent = (int)left.Value * 20;
						p.HangingIndent = (int)hanging.Value * 20;
					}
				}
				return result;
			}
		}

		public DialogResult ListFormatDialog()
		{
			Paragraph first = Selected().First();
			ComboBox type = Choice(new[] { "None", "Bullets", "Numbers" }, (int)first.List);
			ComboBox format = Choice(new[] { "1, 2, 3", "A, B, C", "a, b, c", "I, II, III", "i, ii, iii" }, (int)first.Format);
			NumericUpDown level = Number(first.Level, 1, 9);
			using (Form d = Dialog("Bullets and Numbering", new[] { "List:", "Numbers:", "Level:" }, type, format, level))
			{
				DialogResult result = d.ShowDialog(FindForm());
				if (result == DialogResult.OK)
				{
					ListFormat list = Selection.ListFormat;
					list.Type = (ListType)type.SelectedIndex;
					list.NumberFormat = (NumberFormat)format.SelectedIndex;
					list.Level = (int)level.Value;
				}
				return result;
			}
		}

		internal void FindDialog()
		{
			TextBox what = new TextBox { Text = SelectedText };
			using (Form d = Dialog("Find", new[] { "Find what:" }, what))
			{
				if (d.ShowDialog(FindForm()) != DialogResult.OK || what.Text.Length == 0)
					return;
				int at = Text.IndexOf(what.Text, Math.Min(SelectionStart + SelectionLength, TextLength), StringComparison.CurrentCultureIgnoreCase);
				if (at < 0)
					at = Text.IndexOf(what.Text, StringComparison.CurrentCultureIgnoreCase);
				if (at < 0)
					MessageBox.Show("\"" + what.Text + "\" was not found.", "Find");
				else
					Select(at, what.Text.Length);
			}
		}

		internal void ToggleStyle(FontStyle style)
		{
			Font font = SelectionFont ?? Font;
			SelectionFont = new Font(font, font.Style ^ style);
		}

		internal void Align(HorizontalAlignment alignment)
		{
			foreach (Paragraph p in Selected())
				p.Alignment = alignment;
			SelectionAlignment = alignment;
		}

		internal void Indent(int twips)
		{
			foreach (Paragraph p in Selected())
				p.LeftIndent = Math.Max(0, p.LeftIndent + twips);
		}

		internal void InsertLink(HypertextLink link)
		{
			string shown = (string.IsNullOrEmpty(link.Text) ? link.Target : link.Text).Replace('\n', ' ');
			int start = SelectionStart;
			SelectedText = shown;
			Select(start, shown.Length);
			Font font = SelectionFont ?? Font;
			SelectionFont = new Font(font, font.Style | FontStyle.Underline);
			SelectionColor = Color.Blue;
			link.Text = shown;
			link.Start = start;
			link.Length = shown.Length;
			links.Add(link);
			Select(start + shown.Length, 0);
		}

		/// <summary>The paragraphs the selection touches.</summary>
		internal List<Paragraph> Selected()
		{
			string t = Text;
			int first = Lines(t, 0, SelectionStart), lastOne = Lines(t, 0, SelectionStart + SelectionLength);
			return Paragraphs().GetRange(first, lastOne - first + 1);
		}

		private List<Paragraph> Paragraphs()
		{
			return Fit(Text);
		}

		/// <summary>One paragraph for each line of t.</summary>
		private List<Paragraph> Fit(string t)
		{
			int n = Lines(t, 0, t.Length) + 1;
			while (paragraphs.Count < n)
				paragraphs.Add(new Paragraph());
			paragraphs.RemoveRange(n, paragraphs.Count - n);
			return paragraphs;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			string now = Text;
			if (!loading)
				Follow(last, now);
			last = now;
			base.OnTextChanged(e);
		}

		/// <summary>Keeps paragraphs and links with their text across an edit.</summary>
		private void Follow(string before, string after)
		{
			int p = 0, s = 0;
			while (p < before.Length && p < after.Length && before[p] == after[p])
				p++;
			while (s < before.Length - p && s < after.Length - p && before[before.Length - 1 - s] == after[after.Length - 1 - s])
				s++;
			int end = before.Length - s, delta = after.Length - before.Length;
			int at = Lines(after, 0, p);
			Fit(before).RemoveRange(at + 1, Lines(before, p, end));
			for (int i = Lines(after, p, after.Length - s); i > 0; i--)
				paragraphs.Insert(at + 1, paragraphs[at].Copy());
			foreach (HypertextLink link in links.ToArray())
			{
				if (link.Start >= end)
					link.Start += delta;
				else if (p > link.Start && end < link.Start + link.Length)
					link.Length += delta;
				else if (link.Start + link.Length > p)
					links.Remove(link);
			}
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			if (!loading && InputPositionChanged != null)
				InputPositionChanged(this, e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button != MouseButtons.Left || SelectionLength > 0)
				return;
			int at = GetCharIndexFromPosition(e.Location);
			HypertextLink link = links.FirstOrDefault(l => at >= l.Start && at < l.Start + l.Length);
			if (link != null && HypertextLinkClicked != null)
				HypertextLinkClicked(this, new HypertextLinkEventArgs(link));
		}

		private static int Lines(string t, int from, int to)
		{
			int n = 0;
			for (int i = from; i < to && i < t.Length; i++)
				if (t[i] == '\n')
					n++;
			return n;
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}");
		}

		/// <summary>The RTF that opens a paragraph: list text and paragraph properties.</summary>
		private static string Properties(Paragraph p, int number)
		{
			StringBuilder rtf = new StringBuilder();
			if (p.List != ListType.None)
				rtf.Append("{\\pntext ").Append(p.List == ListType.Bullets ? "\\bullet" : Numeral(number, p.Format) + ".").Append("\\tab}");
			rtf.Append("\\pard").Append(p.Alignment == HorizontalAlignment.Center ? "\\qc" : p.Alignment == HorizontalAlignment.Right ? "\\qr" : "");
			if (p.LeftIndent != 0)
				rtf.Append("\\li").Append(p.LeftIndent);
			if (p.HangingIndent != 0)
				rtf.Append("\\fi").Append(-p.HangingIndent);
			if (p.Level > 1)
				rtf.Append("\\ilvl").Append(p.Level - 1);
			if (p.List == ListType.None)
				return rtf.Append(' ').ToString();
			string[] formats = { "\\pndec", "\\pnucltr", "\\pnlcltr", "\\pnucrm", "\\pnlcrm" };
			return rtf.Append(p.List == ListType.Bullets ? "{\\*\\pn\\pnlvlblt{\\pntxtb\\bullet}}" : "{\\*\\pn\\pnlvlbody" + formats[(int)p.Format] + "\\pnstart1{\\pntxta .}}").ToString();
		}

		private static string Numeral(int n, NumberFormat format)
		{
			switch (format)
			{
				case NumberFormat.UpperAlpha:
					return ((char)('A' + (n - 1) % 26)).ToString();
				case NumberFormat.LowerAlpha:
					return ((char)('a' + (n - 1) % 26)).ToString();
				case NumberFormat.UpperRoman:
				case NumberFormat.LowerRoman:
					int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
					string[] digits = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
					StringBuilder roman = new StringBuilder();
					for (int i = 0; i < values.Length; i++)
						for (; n >= values[i]; n -= values[i])
							roman.Append(digits[i]);
					return format == NumberFormat.UpperRoman ? roman.ToString() : roman.ToString().ToLower();
				default:
					return n.ToString();
			}
		}

		/// <summary>
		/// Reads the paragraph properties of an RTF document into paras (one for each "\par" and
		/// one for the last paragraph), drops the list text Mono would show as text, and turns each
		/// HYPERLINK field into its shown text between the characters U+E100+k and U+E001, k being
		/// the target's index in targets.
		/// </summary>
		private static string Read(string rtf, List<Paragraph> paras, List<string> targets)
		{
			StringBuilder result = new StringBuilder();
			Paragraph p = new Paragraph();
			for (int i = 0; i < rtf.Length; )
			{
				if (string.CompareOrdinal(rtf, i, "{\\pntext", 0, 8) == 0)
				{
					i = GroupEnd(rtf, i) + 1;
					continue;
				}
				if (string.CompareOrdinal(rtf, i, "{\\field", 0, 7) == 0)
				{
					int end = GroupEnd(rtf, i);
					string field = rtf.Substring(i, end - i + 1);
					Match target = Regex.Match(field, @"HYPERLINK\s+""((?:[^""\\]|\\.)*)""");
					int shownAt = field.IndexOf("{\\fldrslt", StringComparison.Ordinal);
					string shown = shownAt < 0 ? string.Empty : field.Substring(shownAt + 9, GroupEnd(field, shownAt) - shownAt - 9);
					if (shown.StartsWith(" "))
						shown = shown.Substring(1);
					if (target.Success)
					{
						result.Append("\\u" + (0xE100 + targets.Count) + "?{" + shown + "}\\u57345?");
						targets.Add(Regex.Replace(target.Groups[1].Value, @"\\([\\{}])", "$1"));
					}
					else
						result.Append("{" + shown + "}");
					i = end + 1;
					continue;
				}
				if (rtf[i] != '\\' || i + 1 == rtf.Length)
				{
					result.Append(rtf[i++]);
					continue;
				}
				if (!char.IsLetter(rtf[i + 1]))
				{
					result.Append(rtf, i, 2);
					i += 2;
					continue;
				}
				int w = i + 1;
				while (w < rtf.Length && char.IsLetter(rtf[w]))
					w++;
				int n = w;
				if (n < rtf.Length && rtf[n] == '-')
					n++;
				while (n < rtf.Length && char.IsDigit(rtf[n]))
					n++;
				int value;
				int.TryParse(rtf.Substring(w, n - w), out value);
				switch (rtf.Substring(i + 1, w - i - 1))
				{
					case "pard": p = new Paragraph(); break;
					case "par": paras.Add(p.Copy()); break;
					case "ql": case "qj": p.Alignment = HorizontalAlignment.Left; break;
					case "qc": p.Alignment = HorizontalAlignment.Center; break;
					case "qr": p.Alignment = HorizontalAlignment.Right; break;
					case "li": p.LeftIndent = value; break;
					case "fi": p.HangingIndent = -value; break;
					case "ilvl": p.Level = value + 1; break;
					case "pnlvlblt": p.List = ListType.Bullets; break;
					case "pnlvlbody": p.List = ListType.Decimal; break;
					case "pndec": p.Format = NumberFormat.ArabicNumbers; break;
					case "pnucltr": p.Format = NumberFormat.UpperAlpha; break;
					case "pnlcltr": p.Format = NumberFormat.LowerAlpha; break;
					case "pnucrm": p.Format = NumberFormat.UpperRoman; break;
					case "pnlcrm": p.Format = NumberFormat.LowerRoman; break;
				}
				result.Append(rtf, i, n - i);
				i = n;
			}
			paras.Add(p);
			return result.ToString();
		}

		private static int GroupEnd(string s, int open)
		{
			int depth = 0;
			for (int i = open; i < s.Length; i++)
			{
				if (s[i] == '\\')
					i++;
				else if (s[i] == '{')
					depth++;
				else if (s[i] == '}' && --depth == 0)
					return i;
			}
			return s.Length - 1;
		}

		private static ComboBox Choice(string[] items, int selected)
		{
			ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
			box.Items.AddRange(items);
			box.SelectedIndex = selected;
			return box;
		}

		private static NumericUpDown Number(int value, int min, int max)
		{
			return new NumericUpDown { Minimum = min, Maximum = max, Value = Math.Max(min, Math.Min(max, value)) };
		}

		private static Form Dialog(string title, string[] labels, params Control[] fields)
		{
			Form d = new Form
			{
				Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
				ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 45 + 28 * fields.Length)
			};
			for (int i = 0; i < fields.Length; i++)
			{
				d.Controls.Add(new Label { Text = labels[i], Location = new Point(10, 13 + 28 * i), AutoSize = true });
				fields[i].SetBounds(140, 10 + 28 * i, 150, 20);
				d.Controls.Add(fields[i]);
			}
			System.Windows.Forms.Button ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 14 + 28 * fields.Length) };
			System.Windows.Forms.Button cancel = new System.Windows.Forms.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 14 + 28 * fields.Length) };
			d.Controls.Add(ok);
			d.Controls.Add(cancel);
			d.AcceptButton = ok;
			d.CancelButton = cancel;
			return d;
		}
	}

	/// <summary>The selection's formatting; only its list format is asked for.</summary>
	public class Selection
	{
		private readonly TextControl owner;

		internal Selection(TextControl owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// TX Text Control's Selection also carries the selected text, its start and length, and
		/// its character and paragraph formatting; this stub's Selection carries only the list
		/// format.
		/// </summary>
		public ListFormat ListFormat
		{
			get { return new ListFormat(owner); }
		}
	}

	/// <summary>Bullets or numbering of the paragraphs the selection touches: read from the first,
	/// set on all. Indents are in twips.</summary>
	public class ListFormat
	{
		private readonly TextControl owner;

		internal ListFormat(TextControl owner)
		{
			this.owner = owner;
		}

		private TextControl.Paragraph First
		{
			get { return owner.Selected().First(); }
		}

		private void Set(Action<TextControl.Paragraph> change)
		{
			owner.Selected().ForEach(change);
		}

		public ListType Type
		{
			get { return First.List; }
			set
			{
				// A paragraph made a list item gets a hanging indent for its number or bullet.
				Set(p =>
				{
					if (value != ListType.None && p.HangingIndent == 0)
					{
						p.HangingIndent = 360;
						p.LeftIndent += 360;
					}
					p.List = value;
				});
			}
		}

		public NumberFormat NumberFormat
		{
			get { return First.Format; }
			set { Set(p => p.Format = value); }
		}

		public int Level
		{
			get { return First.Level; }
			set { Set(p => p.Level = value); }
		}

		public int LeftIndent
		{
			get { return First.LeftIndent; }
			set { Set(p => p.LeftIndent = value); }
		}

		public int HangingIndent
		{
			get { return First.HangingIndent; }
			set { Set(p => p.HangingIndent = value); }
		}
	}

	/// <summary>The control's links; Add puts a link's text in place of the selection.</summary>
	public class HypertextLinkCollection
	{
		private readonly TextControl owner;

		internal HypertextLinkCollection(TextControl owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// TX Text Control's HypertextLinkCollection also counts, enumerates and removes links;
		/// this stub offers only Add.
		/// </summary>
		public void Add(HypertextLink link)
		{
			owner.InsertLink(link);
		}
	}
}
