// Part of the stand-in for Sub Systems' Tern control (SubSystems.TE): reads RTF (documents,
// clipboard RTF and the RTF fragments the suite's citation formatter makes) into the document
// model and writes the model out as RTF: fonts, colours, paragraphs, lists, tables (\trowd ...
// \cell ... \row), text input fields (their name as {\*\ffname ...}, which the bibliography builder
// reads back), PAGE/NUMPAGES and HYPERLINK fields, footnotes, pictures, header, footer,
// background picture and page setup. It also writes the plain form Mono's RichTextBox shows.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace SubSystems.TE
{
	internal static class RtfCodec
	{
		private static Encoding ansi;

		internal static Encoding Ansi
		{
			get
			{
				if (ansi == null)
				{
					// Code page 1252 is always used (ISO-8859-1 only where that code page is
					// unavailable), because \ansicpg and \fcharset are never read: every \'hh byte
					// decodes as code page 1252 whatever the document declares, whereas RTF takes
					// the code page from those words.
					try { ansi = Encoding.GetEncoding(1252); }
					catch (Exception) { ansi = Encoding.GetEncoding("iso-8859-1"); }
				}
				return ansi;
			}
		}

		public static bool IsDocument(string s)
		{
			return s != null && s.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal);
		}

		/// <summary>True when s holds RTF control words (as the citation formatter's fragments do,
		/// e.g. "Smith, J. \i Title\i0 ."); plain text is taken as it is.</summary>
		public static bool IsFragment(string s)
		{
			if (string.IsNullOrEmpty(s)) return false;
			if (IsDocument(s)) return true;
			for (int i = 0; i + 1 < s.Length; i++)
			{
				if (s[i] != '\\') continue;
				char c = s[i + 1];
				if (c == '\\' || c == '{' || c == '}' || c == '\'')
					return true;
				if (!char.IsLetter(c)) continue;
				int w = i + 1;
				while (w < s.Length && char.IsLetter(s[w])) w++;
				string word = s.Substring(i + 1, w - i - 1);
				if (w < s.Length && s[w] == '-') w++;
				while (w < s.Length && char.IsDigit(s[w])) w++;
				bool ended = w == s.Length || !char.IsLetterOrDigit(s[w]);
				if (ended && Array.IndexOf(FragmentWords, word) >= 0)
					return true;
			}
			return false;
		}

		private static readonly string[] FragmentWords =
		{
			"b", "i", "ul", "ulnone", "par", "tab", "line", "super", "sub", "nosupersub", "plain",
			"u", "f", "fs", "cf", "strike", "qc", "ql", "qr", "qj", "pard", "emdash", "endash",
			"lquote", "rquote", "ldblquote", "rdblquote", "bullet",
		};

		// ------------------------------------------------------------------ reading

		private enum Dest { Text, Skip, FontTable, FontEntry, ColorTable, FieldInst, FfName, Footnote, Header, Footer, Pict, Background, PnDef }

		private sealed class State
		{
			public Dest Dest;
			public TerFont Font;
			public int FontId = -1;
			public int Uc = 1;
			public int GroupStart;         // text length when the group opened
			public int RawStart;           // index in the RTF where the group's content starts
			public Field Field;            // a \field group
			public bool PictGroup;         // the group that named \pict

			public State Copy()
			{
				State s = (State)MemberwiseClone();
				s.Font = Font.Copy();
				s.Field = null;
				s.PictGroup = false;
				return s;
			}
		}

		private sealed class Field
		{
			public int Start;
			public StringBuilder Inst = new StringBuilder();
			public StringBuilder Name;
		}

		private sealed class Pict
		{
			public string Format = "png";
			public int W, H, GoalW, GoalH, ScaleX = 100, ScaleY = 100;
			public MemoryStream Bytes = new MemoryStream();
			public int Nibble = -1;
			public bool Background;
		}

		/// <summary>
		/// Reads rtf (a whole document, or a fragment such as "\b Title\b0 ") into a new TerDoc
		/// whose font ids are store's. A fragment starts in font and para and takes a line break
		/// in its source as a paragraph break.
		/// </summary>
		public static TerDoc Read(string rtf, TerStore store, TerFont font, TerPara para)
		{
			return new Reader(rtf ?? string.Empty, store, font, para).Run();
		}

		private sealed class Reader
		{
			private readonly string rtf;
			private readonly TerStore store;
			private readonly bool fragment;
			private readonly TerDoc doc = new TerDoc();
			private readonly Stack<State> stack = new Stack<State>();
			private State st;
			private readonly Dictionary<int, string> faces = new Dictionary<int, string>();
			private readonly List<Color> colors = new List<Color>();
			private int fontNumber, defaultFont;
			private int r = -1, g = -1, b = -1;
			private StringBuilder faceName = new StringBuilder();
			private TerPara para;
			private TerRow rowDef;
			private TerCell cellDef = new TerCell();
			private int lastCellx;
			private bool cellBorder;       // \brdrw and \brdrcf describe a cell's border
			private bool inTable, breakBefore;
			private int skipChars;
			private int lastNoteMark = -1;
			private Pict pict;
			private StringBuilder hf;
			private readonly TerFont baseFont;

			public Reader(string rtf, TerStore store, TerFont font, TerPara para)
			{
				this.rtf = rtf;
				this.store = store;
				fragment = !IsDocument(rtf);
				baseFont = font == null ? new TerFont() : font.Plain();
				this.para = para == null ? new TerPara() : para.Copy();
				this.para.Row = null;
				this.para.PageBreakBefore = false;
				st = new State { Dest = Dest.Text, Font = baseFont.Copy() };
				doc.Paras[0] = this.para.Copy();
			}

			public TerDoc Run()
			{
				int i = 0;
				while (i < rtf.Length)
				{
					char c = rtf[i];
					if (c == '{')
					{
						stack.Push(st);
						st = st.Copy();
						st.GroupStart = doc.Length;
						st.RawStart = i + 1;
						i++;
					}
					else if (c == '}')
					{
						EndGroup(i);
						if (stack.Count > 0) st = stack.Pop();
						i++;
					}
					else if (c == '\\')
						i = Control(i);
					else
					{
						if (c == '\r' || c == '\n')
						{
							if (fragment && c == '\n' && st.Dest == Dest.Text)
								Paragraph();
						}
						else
							Char(c);
						i++;
					}
				}
				while (stack.Count > 0)
				{
					EndGroup(rtf.Length);
					st = stack.Pop();
				}
				doc.Paras[doc.Paras.Count - 1] = Finish(para.Copy());
				return doc;
			}

			private TerPara Finish(TerPara p)
			{
				if (breakBefore) p.PageBreakBefore = true;
				breakBefore = false;
				return p;
			}

			private static readonly string[] Readable = { "fldinst", "ffname", "formfield", "background", "pn", "shppict", "shpinst" };

			private int Control(int i)
			{
				if (i + 1 >= rtf.Length) return i + 1;
				char c = rtf[i + 1];
				if (!char.IsLetter(c))
				{
					switch (c)
					{
						case '\'':
							int code;
							if (i + 3 < rtf.Length && int.TryParse(rtf.Substring(i + 2, 2), NumberStyles.HexNumber, null, out code))
							{
								Char(Ansi.GetString(new[] { (byte)code })[0]);
								return i + 4;
							}
							return i + 2;
						case '*':
							// An ignorable destination: skipped unless it is one read here.
							int w = i + 2;
							while (w < rtf.Length && (rtf[w] == ' ' || rtf[w] == '\r' || rtf[w] == '\n')) w++;
							if (w + 1 < rtf.Length && rtf[w] == '\\')
							{
								int e = w + 1;
								while (e < rtf.Length && char.IsLetter(rtf[e])) e++;
								if (Array.IndexOf(Readable, rtf.Substring(w + 1, e - w - 1)) < 0 && st.Dest != Dest.Background)
									st.Dest = Dest.Skip;
							}
							return i + 2;
						case '~': Char('\u00a0'); return i + 2;
						case '_': Char('-'); return i + 2;
						case '-': return i + 2;
						case '\r':
						case '\n': Paragraph(); return i + 2;
						default: Char(c); return i + 2;   // \\ \{ \}
					}
				}
				int s = i + 1;
				while (s < rtf.Length && char.IsLetter(rtf[s])) s++;
				string name = rtf.Substring(i + 1, s - i - 1);
				int n = s;
				if (n < rtf.Length && rtf[n] == '-') n++;
				while (n < rtf.Length && char.IsDigit(rtf[n])) n++;
				bool has = n > s && !(n == s + 1 && rtf[s] == '-');
				int value = 0;
				if (has) int.TryParse(rtf.Substring(s, n - s), out value);
				if (n < rtf.Length && rtf[n] == ' ') n++;
				if (name == "bin" && has)
				{
					int count = Math.Max(0, Math.Min(value, rtf.Length - n));
					if (st.Dest == Dest.Pict && pict != null)
					{
						byte[] raw = Ansi.GetBytes(rtf.Substring(n, count));
						pict.Bytes.Write(raw, 0, raw.Length);
					}
					return n + count;
				}
				Word(name, has, value);
				return n;
			}

			private void Word(string w, bool has, int v)
			{
				if (st.Dest == Dest.Skip) return;
				switch (w)
				{
					// destinations
					case "fonttbl": st.Dest = Dest.FontTable; return;
					case "colortbl": st.Dest = Dest.ColorTable; return;
					case "stylesheet": case "info": case "listtable": case "listoverridetable": case "revtbl":
					case "rsidtbl": case "pntext": case "listtext": case "nonshppict": case "xmlnstbl": case "themedata":
					case "colorschememapping": case "latentstyles": case "datastore": case "object": case "pgdsctbl":
						st.Dest = Dest.Skip; return;
					case "shp":
						if (st.Dest != Dest.Background) st.Dest = Dest.Skip;
						return;
					case "pn": st.Dest = Dest.PnDef; return;
					case "field": st.Field = new Field { Start = doc.Length }; return;
					case "fldinst": st.Dest = Dest.FieldInst; return;
					case "fldrslt": st.Dest = Dest.Text; return;
					case "ffname":
						Field f = FindField();
						if (f != null) { f.Name = new StringBuilder(); st.Dest = Dest.FfName; }
						else st.Dest = Dest.Skip;
						return;
					case "footnote": st.Dest = Dest.Footnote; return;
					case "header": case "headerl": case "headerr": case "headerf":
					case "footer": case "footerl": case "footerr": case "footerf":
						st.Dest = w.StartsWith("header") ? Dest.Header : Dest.Footer;
						hf = new StringBuilder();
						return;
					case "pict":
						pict = new Pict { Background = st.Dest == Dest.Background };
						st.Dest = Dest.Pict;
						st.PictGroup = true;
						return;
					case "background": st.Dest = Dest.Background; return;
					case "chftn":
						if (st.Dest == Dest.Text) { lastNoteMark = doc.Length; Char('*'); }
						return;
				}
				switch (st.Dest)
				{
					case Dest.FontTable:
					case Dest.FontEntry:
						if (w == "f") { fontNumber = v; st.Dest = Dest.FontEntry; faceName = new StringBuilder(); }
						return;
					case Dest.ColorTable:
						if (w == "red") r = v; else if (w == "green") g = v; else if (w == "blue") b = v;
						return;
					case Dest.PnDef:
						if (w == "pnlvlblt") para.List = TerPara.Bullets;
						else if (w == "pnlvlbody") para.List = TerPara.Numbers;
						return;
					case Dest.Pict:
						switch (w)
						{
							case "pngblip": pict.Format = "png"; break;
							case "jpegblip": pict.Format = "jpeg"; break;
							case "emfblip": pict.Format = "emf"; break;
							case "wmetafile": pict.Format = "wmf"; break;
							case "dibitmap": pict.Format = "dib"; break;
							case "picw": pict.W = v; break;
							case "pich": pict.H = v; break;
							case "picwgoal": pict.GoalW = v; break;
							case "pichgoal": pict.GoalH = v; break;
							case "picscalex": pict.ScaleX = v; break;
							case "picscaley": pict.ScaleY = v; break;
						}
						return;
				}
				if (w == "uc") { st.Uc = v; return; }
				if (w == "u") { Char((char)(v < 0 ? v + 65536 : v)); skipChars = st.Uc; return; }
				if (st.Dest == Dest.Header || st.Dest == Dest.Footer)
				{
					if (w == "par" || w == "line") Paragraph();
					else if (w == "tab") Char('\t');
					return;
				}
				if (st.Dest != Dest.Text) return;

				// document settings
				switch (w)
				{
					case "deff": defaultFont = v; return;
					case "paperw": doc.PaperWidth = v; return;
					case "paperh": doc.PaperHeight = v; return;
					case "margl": doc.MarginLeft = v; return;
					case "margr": doc.MarginRight = v; return;
					case "margt": doc.MarginTop = v; return;
					case "margb": doc.MarginBottom = v; return;
					case "landscape": doc.Landscape = true; return;
				}

				// special characters
				switch (w)
				{
					// \line and \sect both end the paragraph here, whereas in RTF \line is a line
					// break inside the paragraph and \sect starts a new section; section
					// properties are not kept.
					case "par": case "line": case "sect": Paragraph(); return;
					case "page":
						if (doc.Length > 0 && doc.Text[doc.Length - 1] != '\n') Paragraph();
						breakBefore = true;
						return;
					case "tab": Char('\t'); return;
					case "cell": Char(TerDoc.CellMark); return;
					case "row": Row(); return;
					case "emdash": Char('\u2014'); return;
					case "endash": Char('\u2013'); return;
					case "bullet": Char('\u2022'); return;
					case "lquote": Char('\u2018'); return;
					case "rquote": Char('\u2019'); return;
					case "ldblquote": Char('\u201c'); return;
					case "rdblquote": Char('\u201d'); return;
				}

				// character formatting
				TerFont fnt = st.Font;
				bool on = !has || v != 0;
				switch (w)
				{
					case "plain":
						st.Font = baseFont.Copy();
						if (!fragment) { st.Font.Twips = 240; st.Font.Face = Face(defaultFont); }
						break;
					case "b": Bit(fnt, TerFont.Bold, on); break;
					case "i": Bit(fnt, TerFont.Italic, on); break;
					case "ul": case "uld": case "uldb": case "ulw": case "uldash": case "ulth": Bit(fnt, TerFont.Underline, on); break;
					case "ulnone": Bit(fnt, TerFont.Underline, false); break;
					case "super": Bit(fnt, TerFont.Superscript, true); Bit(fnt, TerFont.Subscript, false); break;
					case "sub": Bit(fnt, TerFont.Subscript, true); Bit(fnt, TerFont.Superscript, false); break;
					case "nosupersub": Bit(fnt, TerFont.Superscript | TerFont.Subscript, false); break;
					case "fs": fnt.Twips = Math.Max(2, v) * 10; break;
					case "f": fnt.Face = Face(v); break;
					case "cf": fnt.Color = ColorAt(v); break;
					case "cb": case "highlight": case "chcbpat": fnt.Back = ColorAt(v); break;
					default: Paragraph(w, v); return;
				}
				st.FontId = -1;
			}

			private void Paragraph(string w, int v)
			{
				switch (w)
				{
					case "pard": para = new TerPara(); cellBorder = false; break;
					case "intbl": inTable = true; break;
					case "ql": para.Align = TerPara.Left; break;
					case "qc": para.Align = TerPara.Center; break;
					case "qr": para.Align = TerPara.Right; break;
					case "qj": para.Align = TerPara.Justify; break;
					case "li": para.LeftIndent = v; break;
					case "ri": para.RightIndent = v; break;
					case "fi": para.FirstIndent = v; break;
					case "sb": para.SpaceBefore = v; break;
					case "sa": para.SpaceAfter = v; break;
					// In RTF a negative \sl means exact spacing and \slmult chooses
					// multiple-of-single spacing. Here the sign is dropped, \slmult is ignored,
					// and 240 (single spacing) is stored as 0. So \sl-300 and \sl300 give the same
					// value.
					case "sl": para.LineSpacing = Math.Abs(v) == 240 ? 0 : Math.Abs(v); break;
					case "keep": para.KeepTogether = true; break;
					case "keepn": para.KeepNext = true; break;
					case "widctlpar": para.WidowControl = true; break;
					case "nowidctlpar": para.WidowControl = false; break;
					case "pagebb": para.PageBreakBefore = true; break;
					// In RTF a border word is followed by its style, width and colour words. Here
					// the paragraph keeps only a yes/no border, and a \brdrw or \brdrcf after it
					// is ignored because cellBorder is cleared. The writer always gives a
					// paragraph border as \box\brdrs\brdrw10.
					case "box": case "brdrt": case "brdrb": case "brdrl": case "brdrr":
						para.Border = true; cellBorder = false; break;
					case "cbpat": para.Back = ColorAt(v); break;
					case "shading": para.Shading = v / 100; break;
					case "tx": para.Tabs.Add(v); break;
					case "ilvl": para.Level = v; break;
					case "trowd": rowDef = new TerRow(); cellDef = new TerCell(); lastCellx = 0; break;
					case "trrh": if (rowDef != null) rowDef.Height = Math.Abs(v); break;
					case "clcbpat": cellDef.Back = ColorAt(v); break;
					case "clshdng": cellDef.Shading = v / 100; break;
					case "clbrdrt": case "clbrdrb": case "clbrdrl": case "clbrdrr": cellBorder = true; break;
					case "brdrw": if (cellBorder) cellDef.BorderWidth = v; break;
					case "brdrcf": if (cellBorder) cellDef.BorderColor = ColorAt(v); break;
					case "cltxtbrl": case "cltxtbrlv": case "cltxtbrv": cellDef.Vertical = true; break;
					case "cellx":
						if (rowDef == null) rowDef = new TerRow();
						cellDef.Width = Math.Max(1, v - lastCellx);
						lastCellx = v;
						rowDef.Cells.Add(cellDef);
						cellDef = new TerCell();
						cellBorder = false;
						break;
				}
			}

			private static void Bit(TerFont f, int bit, bool on)
			{
				f.Style = on ? f.Style | bit : f.Style & ~bit;
			}

			private string Face(int number)
			{
				string face;
				return faces.TryGetValue(number, out face) ? face : baseFont.Face;
			}

			private Color ColorAt(int i)
			{
				return i > 0 && i < colors.Count ? colors[i] : Color.Empty;
			}

			private Field FindField()
			{
				if (st.Field != null) return st.Field;
				foreach (State s in stack)
					if (s.Field != null) return s.Field;
				return null;
			}

			private void Char(char c)
			{
				if (skipChars > 0) { skipChars--; return; }
				switch (st.Dest)
				{
					case Dest.Text:
						if (c == '\n') { Paragraph(); return; }
						if (c == TerDoc.CellMark && !inTable) c = '\t';
						if (st.FontId < 0) st.FontId = store.Id(st.Font);
						doc.Text.Append(c);
						doc.Fonts.Add(st.FontId);
						return;
					case Dest.FontEntry:
						if (c == ';') { faces[fontNumber] = faceName.ToString().Trim(); faceName = new StringBuilder(); }
						else faceName.Append(c);
						return;
					case Dest.ColorTable:
						if (c == ';')
						{
							colors.Add(r < 0 && g < 0 && b < 0 ? Color.Empty : Color.FromArgb(Math.Max(0, r), Math.Max(0, g), Math.Max(0, b)));
							r = g = b = -1;
						}
						return;
					case Dest.FieldInst:
						Field f = FindField();
						if (f != null) f.Inst.Append(c);
						return;
					case Dest.FfName:
						Field ff = FindField();
						if (ff != null && ff.Name != null) ff.Name.Append(c);
						return;
					case Dest.Header:
					case Dest.Footer:
						if (hf != null) hf.Append(c);
						return;
					case Dest.Pict:
						if (pict == null) return;
						int h = c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'f' ? c - 'a' + 10 : c >= 'A' && c <= 'F' ? c - 'A' + 10 : -1;
						if (h < 0) return;
						if (pict.Nibble < 0) pict.Nibble = h;
						else { pict.Bytes.WriteByte((byte)(pict.Nibble * 16 + h)); pict.Nibble = -1; }
						return;
				}
			}

			private void Paragraph()
			{
				if (st.Dest == Dest.Header || st.Dest == Dest.Footer)
				{
					if (hf != null) hf.Append('\n');
					return;
				}
				if (st.Dest != Dest.Text) return;
				if (inTable)
				{
					// A cell holds one paragraph here: a break inside it becomes a space.
					Char(' ');
					return;
				}
				doc.Paras[doc.Paras.Count - 1] = Finish(para.Copy());
				Break();
			}

			private void Break()
			{
				if (st.FontId < 0) st.FontId = store.Id(st.Font);
				doc.Text.Append('\n');
				doc.Fonts.Add(st.FontId);
				doc.Paras.Add(para.Copy());
			}

			private void Row()
			{
				if (st.Dest != Dest.Text) return;
				if (doc.Length > 0 && doc.Text[doc.Length - 1] == TerDoc.CellMark)
				{
					doc.Text.Length--;
					doc.Fonts.RemoveAt(doc.Fonts.Count - 1);
				}
				TerPara p = Finish(para.Copy());
				p.Row = rowDef != null ? rowDef.Copy() : new TerRow();
				TerPara before = doc.Paras.Count > 1 ? doc.Paras[doc.Paras.Count - 2] : null;
				p.Row.Table = before != null && before.Row != null ? before.Row.Table : new TerTable();
				doc.Paras[doc.Paras.Count - 1] = p;
				doc.Normalize(doc.Paras.Count - 1);
				inTable = false;
				Break();
				doc.Paras[doc.Paras.Count - 1] = new TerPara();
			}

			/// <summary>Closes group st: fields, footnotes, pictures, header and footer take effect
			/// here.</summary>
			private void EndGroup(int at)
			{
				State parent = stack.Count > 0 ? stack.Peek() : null;
				if (st.Field != null)
					EndField(st.Field);
				if (st.Dest == Dest.Footnote && (parent == null || parent.Dest != Dest.Footnote))
					EndNote(at, parent);
				if ((st.Dest == Dest.Header || st.Dest == Dest.Footer) && (parent == null || parent.Dest != st.Dest) && hf != null)
				{
					string text = hf.ToString().TrimEnd('\n');
					if (st.Dest == Dest.Header) doc.Header = text; else doc.Footer = text;
					hf = null;
				}
				if (st.PictGroup && pict != null)
					EndPict();
			}

			private void EndField(Field f)
			{
				string inst = f.Inst.ToString().Trim();
				string upper = inst.ToUpperInvariant();
				Attach(f.Start, doc.Length, x =>
				{
					if (upper.StartsWith("HYPERLINK"))
					{
						string target = inst.Substring(9).Trim();
						int q = target.IndexOf('"');
						if (q >= 0)
						{
							int q2 = target.IndexOf('"', q + 1);
							target = q2 > q ? target.Substring(q + 1, q2 - q - 1) : target.Substring(q + 1);
						}
						x.Link = target;
						// A link's blue and underline are its look, put back when it is written.
						x.Style &= ~TerFont.Underline;
						if (x.Color.ToArgb() == Color.Blue.ToArgb()) x.Color = Color.Empty;
					}
					else if (upper.StartsWith("FORMTEXT") || f.Name != null)
					{
						x.FieldName = f.Name == null ? string.Empty : f.Name.ToString();
						x.Style |= TerFont.Protect | TerFont.Reference;
					}
					else if (upper.StartsWith("NUMPAGES"))
						x.FieldCode = "NUMPAGES";
					else if (upper.StartsWith("PAGE"))
						x.FieldCode = "PAGE";
				});
			}

			/// <summary>A footnote belongs to the text of the group around it (as this writer puts
			/// it), else to the last \chftn mark.</summary>
			private void EndNote(int at, State parent)
			{
				string note = rtf.Substring(st.RawStart, Math.Max(0, at - st.RawStart));
				int k = note.IndexOf("\\footnote", StringComparison.Ordinal);
				if (k >= 0) note = note.Substring(k + 9);
				note = note.Trim();
				foreach (string lead in new[] { "\\pard", "\\plain" })
					while (note.StartsWith(lead, StringComparison.Ordinal) && (note.Length == lead.Length || !char.IsLetter(note[lead.Length])))
						note = note.Substring(lead.Length).TrimStart();
				bool root = parent == null || stack.Count <= (fragment ? 1 : 2);
				int from = -1, to = -1;
				if (!root && parent.GroupStart < doc.Length)
				{
					from = parent.GroupStart;
					to = doc.Length;
				}
				else if (lastNoteMark >= 0)
				{
					from = lastNoteMark;
					to = lastNoteMark + 1;
				}
				lastNoteMark = -1;
				if (from >= 0)
					Attach(from, to, x =>
					{
						x.Note = note;
						x.Style |= TerFont.Protect | TerFont.Reference;
					});
			}

			private void EndPict()
			{
				TerPicture p = new TerPicture { Data = pict.Bytes.ToArray(), Format = pict.Format };
				p.Width = pict.GoalW > 0 ? pict.GoalW * pict.ScaleX / 100 : pict.W * 15;
				p.Height = pict.GoalH > 0 ? pict.GoalH * pict.ScaleY / 100 : pict.H * 15;
				bool background = pict.Background;
				pict = null;
				if (p.Data.Length == 0) return;
				int id = store.AddPicture(p);
				if (background)
				{
					doc.Background = id;
					return;
				}
				State parent = stack.Count > 0 ? stack.Peek() : st;
				if (parent.Dest != Dest.Text) return;
				TerFont f = parent.Font.Copy();
				f.Picture = id;
				doc.Text.Append(TerDoc.ObjectMark);
				doc.Fonts.Add(store.Id(f));
			}

			private void Attach(int from, int to, Action<TerFont> change)
			{
				for (int i = from; i < to; i++)
				{
					if (doc.Text[i] == '\n') continue;
					TerFont f = store.Font(doc.Fonts[i]).Copy();
					change(f);
					doc.Fonts[i] = store.Id(f);
				}
			}
		}

		// ------------------------------------------------------------------ writing

		/// <summary>The whole document as RTF.</summary>
		public static string Write(TerDoc doc, TerStore store)
		{
			return new Writer(doc, store, false, 100).Run();
		}

		/// <summary>The document as Mono's RichTextBox can show it at zoom percent: fonts, sizes,
		/// bold, italic, underline, colours and alignment, one character for each character of the
		/// model.</summary>
		public static string WriteDisplay(TerDoc doc, TerStore store, int zoom)
		{
			return new Writer(doc, store, true, zoom).Run();
		}

		/// <summary>The size in half points the display shows f at, at zoom percent (Mono's
		/// RichTextBox has no zoom of its own): whole points, as Mono's RichTextBox lays out a
		/// half-point size narrower than it draws it.</summary>
		public static int DisplaySize(TerFont f, int zoom)
		{
			int twips = (f.Style & (TerFont.Superscript | TerFont.Subscript)) != 0 ? f.Twips * 2 / 3 : f.Twips;
			return Math.Max(2, (twips * zoom / 100 + 10) / 20 * 2);
		}

		/// <summary>The character the display shows for c.</summary>
		public static char Shown(char c)
		{
			return c == TerDoc.CellMark ? '\t' : c == TerDoc.ObjectMark ? '\u25a3' : c;
		}

		private sealed class Writer
		{
			private readonly TerDoc doc;
			private readonly TerStore store;
			private readonly bool display;
			private readonly int zoom;
			private readonly List<string> faces = new List<string>();
			private readonly List<Color> colors = new List<Color>();
			private readonly StringBuilder o = new StringBuilder();

			public Writer(TerDoc doc, TerStore store, bool display, int zoom)
			{
				this.doc = doc;
				this.store = store;
				this.display = display;
				this.zoom = zoom;
			}

			private int FaceIndex(string face)
			{
				int i = faces.IndexOf(face);
				if (i < 0) { faces.Add(face); i = faces.Count - 1; }
				return i;
			}

			private int ColorIndex(Color c)
			{
				if (c.IsEmpty) return 0;
				for (int i = 0; i < colors.Count; i++)
					if (colors[i].ToArgb() == c.ToArgb()) return i + 1;
				colors.Add(c);
				return colors.Count;
			}

			public string Run()
			{
				FaceIndex(store.Fonts[0].Face);
				StringBuilder body = new StringBuilder();
				StringBuilder save = new StringBuilder();
				Body();
				body.Append(o);
				o.Length = 0;
				if (!display)
				{
					o.Append("\\paperw").Append(doc.PaperWidth).Append("\\paperh").Append(doc.PaperHeight)
						.Append("\\margl").Append(doc.MarginLeft).Append("\\margr").Append(doc.MarginRight)
						.Append("\\margt").Append(doc.MarginTop).Append("\\margb").Append(doc.MarginBottom);
					if (doc.Landscape) o.Append("\\landscape");
					o.Append("\r\n");
					if (doc.Header.Length > 0) o.Append("{\\header\\pard\\plain\\qc ").Append(Lines(doc.Header)).Append("\\par}\r\n");
					if (doc.Footer.Length > 0) o.Append("{\\footer\\pard\\plain\\qc ").Append(Lines(doc.Footer)).Append("\\par}\r\n");
					TerPicture bg;
					if (doc.Background > 0 && !doc.BackgroundShownOnly && store.Pictures.TryGetValue(doc.Background, out bg))
					{
						o.Append("{\\*\\background{\\shp{\\*\\shpinst{\\sp{\\sn fillType}{\\sv 3}}{\\sp{\\sn fillBlip}{\\sv ");
						Picture(bg);
						o.Append("}}}}}\r\n");
					}
				}
				save.Append("{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033\r\n{\\fonttbl");
				for (int i = 0; i < faces.Count; i++)
					save.Append("{\\f").Append(i).Append("\\fnil\\fcharset0 ").Append(Escape(faces[i])).Append(";}");
				save.Append("}\r\n{\\colortbl ;");
				foreach (Color c in colors)
					save.Append("\\red").Append(c.R).Append("\\green").Append(c.G).Append("\\blue").Append(c.B).Append(';');
				save.Append("}\r\n");
				save.Append(o).Append(body).Append("}");
				return save.ToString();
			}

			private string Lines(string text)
			{
				return Escape(text).Replace("\n", "\\par ");
			}

			private void Body()
			{
				int pos = 0, number = 0;
				TerPara before = null;
				for (int line = 0; line < doc.Paras.Count; line++)
				{
					TerPara p = doc.Paras[line];
					int end = pos;
					while (end < doc.Length && doc.Text[end] != '\n') end++;
					if (p.List == TerPara.Numbers)
						number = before != null && before.List == TerPara.Numbers && before.Level == p.Level ? number + 1 : 1;
					if (display)
						DisplayParagraph(p, pos, end);
					else if (p.Row != null)
						RowParagraph(p, pos, end);
					else
					{
						o.Append("\\pard");
						ParaProps(p, number);
						Runs(pos, end);
					}
					bool last = line == doc.Paras.Count - 1;
					if (!last && (display || p.Row == null))
						o.Append("\\par\r\n");
					else if (p.Row != null && !display)
						o.Append("\r\n");
					before = p;
					pos = end + 1;
				}
			}

			private void DisplayParagraph(TerPara p, int start, int end)
			{
				o.Append("\\pard");
				o.Append(p.Align == TerPara.Center ? "\\qc" : p.Align == TerPara.Right ? "\\qr" : p.Align == TerPara.Justify ? "\\qj" : "\\ql");
				o.Append(' ');
				for (int i = start; i < end; )
				{
					int id = doc.Fonts[i];
					int j = i;
					while (j < end && doc.Fonts[j] == id) j++;
					TerFont f = store.Font(id);
					o.Append("{\\f").Append(FaceIndex(f.Face)).Append("\\fs").Append(DisplaySize(f, zoom));
					if ((f.Style & TerFont.Bold) != 0) o.Append("\\b");
					if ((f.Style & TerFont.Italic) != 0) o.Append("\\i");
					if ((f.Style & TerFont.Underline) != 0 || f.Link != null) o.Append("\\ul");
					Color color = f.Link != null && f.Color.IsEmpty ? Color.Blue : f.Color;
					if (!color.IsEmpty) o.Append("\\cf").Append(ColorIndex(color));
					if (!f.Back.IsEmpty) o.Append("\\highlight").Append(ColorIndex(f.Back));
					o.Append(' ');
					for (int k = i; k < j; k++)
						Char(Shown(doc.Text[k]));
					o.Append('}');
					i = j;
				}
			}

			private void RowParagraph(TerPara p, int start, int end)
			{
				o.Append("\\trowd\\trgaph108");
				if (p.Row.Height > 0) o.Append("\\trrh").Append(p.Row.Height);
				int x = 0;
				foreach (TerCell c in p.Row.Cells)
				{
					if (!c.Back.IsEmpty) o.Append("\\clcbpat").Append(ColorIndex(c.Back));
					if (c.Shading > 0) o.Append("\\clshdng").Append(c.Shading * 100);
					if (c.BorderWidth > 0)
						foreach (string side in new[] { "t", "l", "b", "r" })
						{
							o.Append("\\clbrdr").Append(side).Append("\\brdrs\\brdrw").Append(c.BorderWidth);
							if (!c.BorderColor.IsEmpty) o.Append("\\brdrcf").Append(ColorIndex(c.BorderColor));
						}
					if (c.Vertical) o.Append("\\cltxtbrl");
					x += c.Width;
					o.Append("\\cellx").Append(x);
				}
				o.Append("\r\n");
				int cellStart = start;
				for (int i = start; i <= end; i++)
				{
					if (i < end && doc.Text[i] != TerDoc.CellMark) continue;
					o.Append("\\pard\\intbl");
					ParaProps(p, 0);
					Runs(cellStart, i);
					o.Append("\\cell ");
					cellStart = i + 1;
				}
				o.Append("\\row");
			}

			private void ParaProps(TerPara p, int number)
			{
				o.Append(p.Align == TerPara.Center ? "\\qc" : p.Align == TerPara.Right ? "\\qr" : p.Align == TerPara.Justify ? "\\qj" : "\\ql");
				if (p.LeftIndent != 0) o.Append("\\li").Append(p.LeftIndent);
				if (p.RightIndent != 0) o.Append("\\ri").Append(p.RightIndent);
				if (p.FirstIndent != 0) o.Append("\\fi").Append(p.FirstIndent);
				if (p.SpaceBefore != 0) o.Append("\\sb").Append(p.SpaceBefore);
				if (p.SpaceAfter != 0) o.Append("\\sa").Append(p.SpaceAfter);
				if (p.LineSpacing != 0) o.Append("\\sl").Append(p.LineSpacing).Append("\\slmult1");
				if (p.KeepTogether) o.Append("\\keep");
				if (p.KeepNext) o.Append("\\keepn");
				if (p.WidowControl) o.Append("\\widctlpar");
				if (p.PageBreakBefore) o.Append("\\pagebb");
				if (p.Border) o.Append("\\box\\brdrs\\brdrw10");
				if (!p.Back.IsEmpty) o.Append("\\cbpat").Append(ColorIndex(p.Back));
				if (p.Shading > 0) o.Append("\\shading").Append(p.Shading * 100);
				foreach (int t in p.Tabs) o.Append("\\tx").Append(t);
				if (p.Level > 0) o.Append("\\ilvl").Append(p.Level);
				if (p.List == TerPara.Bullets)
					o.Append("{\\*\\pn\\pnlvlblt\\pnindent360{\\pntxtb\\'b7}}{\\pntext\\'b7\\tab}");
				else if (p.List == TerPara.Numbers)
					o.Append("{\\*\\pn\\pnlvlbody\\pndec\\pnstart1\\pnindent360{\\pntxta .}}{\\pntext ").Append(number).Append(".\\tab}");
				o.Append(' ');
			}

			/// <summary>The characters start..end of one paragraph or cell: runs of one font id,
			/// fields, links and footnote markers around theirs.</summary>
			private void Runs(int start, int end)
			{
				for (int i = start; i < end; )
				{
					TerFont f = store.Font(doc.Fonts[i]);
					int j = i + 1;
					string sig = Signature(f);
					if (f.Picture < 0)
						while (j < end && Signature(store.Font(doc.Fonts[j])) == sig && store.Font(doc.Fonts[j]).Picture < 0) j++;
					if (f.Picture >= 0)
					{
						TerPicture pic;
						if (store.Pictures.TryGetValue(f.Picture, out pic))
							Picture(pic);
					}
					else if (f.Link != null)
					{
						o.Append("{\\field{\\*\\fldinst HYPERLINK \"").Append(Escape(f.Link)).Append("\"}{\\fldrslt ");
						Plain(i, j);
						o.Append("}}");
					}
					else if (f.FieldName != null)
					{
						o.Append("{\\field{\\*\\fldinst {FORMTEXT {\\*\\formfield{\\fftype0{\\*\\ffname ").Append(Escape(f.FieldName))
							.Append("}}}}}{\\fldrslt ");
						Plain(i, j);
						o.Append("}}");
					}
					else if (f.FieldCode != null)
					{
						o.Append("{\\field{\\*\\fldinst ").Append(f.FieldCode).Append("}{\\fldrslt ");
						Plain(i, j);
						o.Append("}}");
					}
					else if (f.Note != null)
					{
						o.Append('{');
						Plain(i, j);
						o.Append("{\\footnote\\pard\\plain ").Append(f.Note).Append("}}");
					}
					else
						Plain(i, j);
					i = j;
				}
			}

			private static string Signature(TerFont f)
			{
				if (f.Link != null) return "L" + f.Link;
				if (f.FieldName != null) return "F" + f.FieldName;
				if (f.FieldCode != null) return "C" + f.FieldCode;
				if (f.Note != null) return "N" + f.Note;
				return null;
			}

			private void Plain(int start, int end)
			{
				for (int i = start; i < end; )
				{
					int id = doc.Fonts[i];
					int j = i;
					while (j < end && doc.Fonts[j] == id) j++;
					TerFont f = store.Font(id);
					o.Append("{\\f").Append(FaceIndex(f.Face)).Append("\\fs").Append(Math.Max(2, f.Twips / 10));
					if ((f.Style & TerFont.Bold) != 0) o.Append("\\b");
					if ((f.Style & TerFont.Italic) != 0) o.Append("\\i");
					if ((f.Style & TerFont.Underline) != 0 || f.Link != null) o.Append("\\ul");
					if ((f.Style & TerFont.Superscript) != 0) o.Append("\\super");
					if ((f.Style & TerFont.Subscript) != 0) o.Append("\\sub");
					if (!f.Color.IsEmpty || f.Link != null) o.Append("\\cf").Append(ColorIndex(f.Color.IsEmpty ? Color.Blue : f.Color));
					if (!f.Back.IsEmpty) o.Append("\\highlight").Append(ColorIndex(f.Back));
					o.Append(' ');
					for (int k = i; k < j; k++)
					{
						char c = doc.Text[k];
						if (c == '\t') o.Append("\\tab ");
						else if (c != TerDoc.ObjectMark) Char(c);
					}
					o.Append('}');
					i = j;
				}
			}

			private void Picture(TerPicture p)
			{
				string kind = p.Format == "jpeg" ? "\\jpegblip" : p.Format == "emf" ? "\\emfblip" : p.Format == "wmf" ? "\\wmetafile8" : p.Format == "dib" ? "\\dibitmap0" : "\\pngblip";
				o.Append("{\\pict").Append(kind).Append("\\picw").Append(Math.Max(1, p.Width / 15)).Append("\\pich").Append(Math.Max(1, p.Height / 15))
					.Append("\\picwgoal").Append(p.Width).Append("\\pichgoal").Append(p.Height).Append("\r\n");
				for (int i = 0; i < p.Data.Length; i++)
				{
					o.Append(p.Data[i].ToString("x2"));
					if (i % 64 == 63) o.Append("\r\n");
				}
				o.Append('}');
			}

			private void Char(char c)
			{
				o.Append(EscapeChar(c));
			}
		}

		public static string Escape(string s)
		{
			StringBuilder b = new StringBuilder();
			foreach (char c in s ?? string.Empty)
				b.Append(EscapeChar(c));
			return b.ToString();
		}

		private static string EscapeChar(char c)
		{
			if (c == '\\' || c == '{' || c == '}') return "\\" + c;
			if (c == '\t') return "\\tab ";
			if (c < 0x80) return c.ToString();
			if (c <= 0xff && c >= 0xa0) return "\\'" + ((int)c).ToString("x2");
			return "\\u" + (c > 32767 ? c - 65536 : c) + "?";
		}
	}
}
