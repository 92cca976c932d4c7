// Stands in for Sub Systems' Tern word-processing control (SubSystems.TE.Tern), an outside
// library no registry serves. A RichTextBox is the editing surface; the control keeps its own
// document (Document.cs), because Mono's RichTextBox keeps little of RTF: it shows the document
// (fonts, sizes, bold, italic, underline, colours, alignment) and what the user types there is
// taken back into the document. The members are those the word processor, the outliner and the
// notes editors call: Data in and out as RTF or plain text, files, the TerCommand codes
// (Commands.cs), lines and font ids, paragraphs, tables, fields, footnotes, hyperlinks, pictures,
// printing (Printing.cs) and the Action and Hypertext events. TerSetLicenseKey does nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace SubSystems.TE
{
	public partial class Tern : RichTextBox
	{
		public delegate void EventAction(object Sender, int ActionType, int ActionId);
		public delegate void EventHypertext(object Sender, ref SubSystems.TE.tc.StrHyperlink link);

		/// <summary>Raised after a mouse click (ActionType 1, ids 602 click, 603 double click, 604
		/// right click), a key that moves the caret or edits (ActionType 5, the key code) and an
		/// inserted footnote (ActionType 1, id 606).</summary>
		public event EventAction Action;

		/// <summary>Raised when the user clicks a hypertext link; link.code is its target.</summary>
		public event EventHypertext Hypertext;

		private readonly TerStore store = new TerStore();
		private TerDoc doc = new TerDoc();
		private string shown = string.Empty;       // the text the RichTextBox was last given
		private bool rendering;
		private bool modified;
		private int typing = -1, typingAt = -1;    // font for the next character typed at typingAt
		private int lastEditEnd = -1;               // where the last typing stopped (undo coalescing)
		private readonly List<Snapshot> undo = new List<Snapshot>();
		private readonly List<Snapshot> redo = new List<Snapshot>();
		private int outputFormat = 2;
		private string fileName = string.Empty;
		private string caption = string.Empty;
		private int zoom = 100;
		private bool rtfOutput = true;
		private bool horzScrollBar = true, vertScrollBar = true;

		private sealed class Snapshot
		{
			public TerDoc Doc;
			public int Start, Length;
		}

		public Tern()
		{
			AcceptsTab = true;
			HideSelection = false;
			DetectUrls = false;
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			Render();
		}

		/// <summary>Mono's line layout can stop with "Item has already been added" when the run a
		/// line starts with changes while the line is laid out (its table of kerning fonts is
		/// keyed by that run's font); laid out once more, the line starts with the run it now
		/// has.</summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			try
			{
				base.OnHandleCreated(e);
			}
			catch (ArgumentException)
			{
				base.OnHandleCreated(e);
			}
		}

		/// <summary>No licence is needed.</summary>
		public static void TerSetLicenseKey(string key)
		{
		}

		// ------------------------------------------------------------------ designer properties

		public bool BorderMargin { get; set; }
		public string DictPath { get; set; }
		public bool DoClassCleanup { get; set; }
		public bool FittedView { get; set; }
		public string HtmlAddOnKey { get; set; }
		public bool InServer { get; set; }
		public bool InWebPage { get; set; }
		/// <summary>Page view (true) or normal view; TerCommand(744) switches.</summary>
		public bool PageMode { get; set; }
		public bool PrintViewMode { get; set; }
		public bool ShowRuler { get; set; }
		public bool ShowStatusBar { get; set; }
		public bool ShowToolBar { get; set; }
		public string SpellTimeKey { get; set; }
		public string TernKey { get; set; }
		public bool UseWindow { get; set; }

		/// <summary>The control's caption; the document is Data.</summary>
		public new string Text
		{
			get { return caption; }
			set { caption = value ?? string.Empty; }
		}

		/// <summary>Setting a command code carries it out (0 does nothing).</summary>
		public int Command
		{
			get { return 0; }
			set { if (value != 0) TerCommand(value); }
		}

		public bool ReadOnlyMode
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}

		public bool HorzScrollBar
		{
			get { return horzScrollBar; }
			set { horzScrollBar = value; Bars(); }
		}

		public bool VertScrollBar
		{
			get { return vertScrollBar; }
			set { vertScrollBar = value; Bars(); }
		}

		private void Bars()
		{
			ScrollBars = horzScrollBar && vertScrollBar ? RichTextBoxScrollBars.Both
				: horzScrollBar ? RichTextBoxScrollBars.Horizontal
				: vertScrollBar ? RichTextBoxScrollBars.Vertical : RichTextBoxScrollBars.None;
		}

		// ------------------------------------------------------------------ content

		/// <summary>Data gives the whole document as RTF, or as plain text (paragraphs apart by
		/// CR LF, table cells by tabs) while RTFOutput is false.</summary>
		public bool RTFOutput
		{
			get { return rtfOutput; }
			set { rtfOutput = value; }
		}

		/// <summary>
		/// The document: RTF or plain text out (see RTFOutput); in, RTF ("{\rtf1 ...}"), an RTF
		/// fragment or plain text, which replaces the document and leaves it unmodified; the
		/// background picture stays unless the new document has one.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Data
		{
			get
			{
				Pull();
				return rtfOutput ? RtfCodec.Write(doc, store) : PlainText(doc);
			}
			set
			{
				TerDoc d = Parse(value ?? string.Empty, 0, new TerPara());
				if (d.Background <= 0) { d.Background = doc.Background; d.BackgroundShownOnly = doc.BackgroundShownOnly; }
				Load(d);
			}
		}

		private void Load(TerDoc d)
		{
			doc = d;
			undo.Clear();
			redo.Clear();
			typing = -1;
			lastEditEnd = -1;
			modified = false;
			Render(0, 0);
		}

		/// <summary>Text, an RTF document or an RTF fragment read into a new document in font and
		/// para.</summary>
		private TerDoc Parse(string value, int font, TerPara para)
		{
			if (RtfCodec.IsFragment(value))
				return RtfCodec.Read(value, store, store.Font(font), para);
			return TerDoc.FromText(value, font, para);
		}

		private static string PlainText(TerDoc d)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < d.Length; i++)
				b.Append(Plain(d.Text[i]));
			return b.ToString();
		}

		/// <summary>The plain text character(s) for model character c.</summary>
		private static string Plain(char c)
		{
			return c == '\n' ? "\r\n" : c == TerDoc.CellMark ? "\t" : c == TerDoc.ObjectMark ? string.Empty : c.ToString();
		}

		/// <summary>Marks the document modified.</summary>
		public void FireModified(object sender)
		{
			modified = true;
		}

		public bool TerIsModified()
		{
			Pull();
			return modified;
		}

		/// <summary>
		/// True when the document may be closed: unmodified, or the user saved it (Yes) or chose
		/// to discard the changes (No); false on Cancel.
		/// </summary>
		public bool TerQueryExit()
		{
			if (!TerIsModified())
				return true;
			DialogResult answer = MessageBox.Show(FindForm(), "Save the changes to the document?", "Tern", MessageBoxButtons.YesNoCancel);
			if (answer == DialogResult.Cancel)
				return false;
			if (answer == DialogResult.Yes)
			{
				string path = fileName;
				if (path.Length == 0)
				{
					using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Rich Text Format(*.rtf)|*.rtf|Plain Text(*.txt)|*.txt" })
					{
						if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
							return false;
						path = dialog.FileName;
						if (dialog.FilterIndex == 2) outputFormat = 0;
					}
				}
				return SaveTerFile(path);
			}
			modified = false;
			return true;
		}

		// ------------------------------------------------------------------ files

		/// <summary>0 plain text (ANSI), 2 RTF, 5 Unicode text (UTF-16 with a byte order mark):
		/// the form SaveTerFile writes.</summary>
		public bool TerSetOutputFormat(int format)
		{
			outputFormat = format;
			return true;
		}

		/// <summary>Reads an RTF or text file, whose format (RTF, Unicode or plain text) becomes
		/// the output format. A file that does not exist yet gives an empty document (false is
		/// returned), which SaveTerFile then writes under that name.</summary>
		public bool ReadTerFile(string path)
		{
			fileName = path ?? string.Empty;
			string local = Local(fileName);
			if (local.Length == 0 || !File.Exists(local))
			{
				Load(new TerDoc());
				return false;
			}
			string text = ReadText(local);
			byte[] start = File.ReadAllBytes(local);
			outputFormat = RtfCodec.IsDocument(text) ? 2 : start.Length >= 2 && (start[0] == 0xff && start[1] == 0xfe || start[0] == 0xfe && start[1] == 0xff) ? 5 : 0;
			Load(Parse(text, 0, new TerPara()));
			return true;
		}

		/// <summary>Writes the document in the output format (TerSetOutputFormat).</summary>
		public bool SaveTerFile(string path)
		{
			Pull();
			string local = Local(path);
			if (outputFormat == 0)
				File.WriteAllText(local, PlainText(doc), RtfCodec.Ansi);
			else if (outputFormat == 5)
				File.WriteAllText(local, PlainText(doc), new UnicodeEncoding(false, true));
			else
				File.WriteAllText(local, RtfCodec.Write(doc, store), RtfCodec.Ansi);
			fileName = path;
			modified = false;
			return true;
		}

		/// <summary>Inserts an RTF (or text) file at line, col (line -1: at the caret).</summary>
		public bool TerInsertRtfFile(string path, int line, int col, bool repaint)
		{
			string local = Local(path);
			if (!File.Exists(local))
				return false;
			Edit(() =>
			{
				int at = line < 0 ? Caret() : doc.Position(line, col);
				TerDoc d = Parse(ReadText(local), TypingFont(at), doc.Paras[doc.LineOf(at)]);
				doc.Insert(at, d);
				Collapse(at + d.Length);
			});
			return true;
		}

		private static string ReadText(string path)
		{
			byte[] bytes = File.ReadAllBytes(path);
			if (bytes.Length >= 2 && bytes[0] == 0xff && bytes[1] == 0xfe) return Encoding.Unicode.GetString(bytes, 2, bytes.Length - 2);
			if (bytes.Length >= 2 && bytes[0] == 0xfe && bytes[1] == 0xff) return Encoding.BigEndianUnicode.GetString(bytes, 2, bytes.Length - 2);
			if (bytes.Length >= 3 && bytes[0] == 0xef && bytes[1] == 0xbb && bytes[2] == 0xbf) return Encoding.UTF8.GetString(bytes, 3, bytes.Length - 3);
			try
			{
				return new UTF8Encoding(false, true).GetString(bytes);
			}
			catch (DecoderFallbackException)
			{
				return RtfCodec.Ansi.GetString(bytes);
			}
		}

		/// <summary>The suite joins paths with '\'; on a system whose separator is '/', a path
		/// that does not exist as written is taken with '/'.</summary>
		internal static string Local(string path)
		{
			if (string.IsNullOrEmpty(path) || Path.DirectorySeparatorChar == '\\' || path.IndexOf('\\') < 0)
				return path ?? string.Empty;
			if (File.Exists(path) || Directory.Exists(Path.GetDirectoryName(path) ?? string.Empty))
				return path;
			return path.Replace('\\', '/');
		}

		// ------------------------------------------------------------------ lines and fonts

		/// <summary>Line (paragraph) and column of the caret.</summary>
		public bool GetTerCursorPos(out int line, ref int col)
		{
			int at = Caret();
			line = doc.LineOf(at);
			col = at - doc.LineStart(line);
			return true;
		}

		/// <summary>The text of a line (a table row's cells apart by '\a') and one font id for
		/// each of its characters; -1 past the last line.</summary>
		public int TerGetLine(int line, out string text, out int[] fonts)
		{
			Pull();
			if (line < 0 || line >= doc.LineCount)
			{
				text = string.Empty;
				fonts = new int[0];
				return -1;
			}
			int start = doc.LineStart(line), end = doc.LineEnd(line);
			text = doc.Text.ToString(start, end - start);
			fonts = doc.Fonts.GetRange(start, end - start).ToArray();
			return text.Length;
		}

		/// <summary>Replaces a line's text; fonts gives each character's font id (the last one
		/// goes on for a shorter array).</summary>
		public bool TerSetLine(int line, string text, int[] fonts)
		{
			Pull();
			if (line < 0 || line >= doc.LineCount)
				return false;
			// A line written back as it is (as renumbering does with every line) is no edit to undo.
			string old;
			int[] oldFonts;
			TerGetLine(line, out old, out oldFonts);
			if (old == text && fonts != null && ((IStructuralEquatable)oldFonts).Equals(fonts, EqualityComparer<int>.Default))
				return true;
			Edit(() =>
			{
				int at = Caret();
				doc.SetLine(line, text, fonts);
				Collapse(Math.Min(at, doc.Length));
			});
			return true;
		}

		/// <summary>
		/// Face, point size and style of a font id. Style bits: 1 underline, 2 bold, 4 italic,
		/// 16 superscript, 32 subscript; a text input field's text adds 1536 and a footnote marker
		/// 1024 + 512 (so a superscript marker is 1552).
		/// </summary>
		public bool GetFontInfo(int font, out string face, out int pointSize, out int style)
		{
			if (font < 0 || font >= store.Fonts.Count)
			{
				face = string.Empty;
				pointSize = 0;
				style = 0;
				return false;
			}
			TerFont f = store.Fonts[font];
			face = f.Face;
			pointSize = (f.Twips + 10) / 20;
			style = f.Style;
			return true;
		}

		/// <summary>The font id at line, col: the one the next character typed there takes.</summary>
		public int TerGetCurFont(int line, int col)
		{
			Pull();
			return TypingFont(doc.Position(line, col));
		}

		/// <summary>
		/// The settings of line's paragraph (twips): left, right and first-line indent, space
		/// before and after, line spacing (0 single), tab stops, list (0 none, 1 bullets, 2
		/// numbers), list level, shading (percent), flags (1 keep together, 2 keep with next,
		/// 4 widow control, 8 page break before, 16 border, 32 table row) and alignment (1024
		/// left, 1 centre, 2 right, 2048 justified).
		/// </summary>
		public bool TerGetParaInfo(int line, out int leftIndent, out int rightIndent, out int firstIndent, out int spaceBefore,
			out int spaceAfter, out int lineSpacing, out int tabCount, out int list, out int level, out int shading,
			out int flags, out int alignment)
		{
			Pull();
			TerPara p = doc.Paras[Math.Max(0, Math.Min(line, doc.LineCount - 1))];
			leftIndent = p.LeftIndent;
			rightIndent = p.RightIndent;
			firstIndent = p.FirstIndent;
			spaceBefore = p.SpaceBefore;
			spaceAfter = p.SpaceAfter;
			lineSpacing = p.LineSpacing;
			tabCount = p.Tabs.Count;
			list = p.List;
			level = p.Level;
			shading = p.Shading;
			flags = (p.KeepTogether ? 1 : 0) | (p.KeepNext ? 2 : 0) | (p.WidowControl ? 4 : 0) | (p.PageBreakBefore ? 8 : 0)
				| (p.Border ? 16 : 0) | (p.Row != null ? 32 : 0);
			alignment = p.Align == TerPara.Center ? 1 : p.Align == TerPara.Right ? 2 : p.Align == TerPara.Justify ? 2048 : 1024;
			return line >= 0 && line < doc.LineCount;
		}

		// ------------------------------------------------------------------ selection

		/// <summary>Selects from line1, col1 to line2, col2 ((0, 0, 0, 0) puts the caret at the
		/// start).</summary>
		public bool SelectTerText(int line1, int col1, int line2, int col2, bool repaint)
		{
			Pull();
			int a = doc.Position(line1, col1), b = doc.Position(line2, col2);
			SetSelection(Math.Min(a, b), Math.Abs(b - a));
			return true;
		}

		/// <summary>The selected text as plain text; empty when nothing is selected.</summary>
		public string TerGetTextSel()
		{
			int start, length;
			Selection(out start, out length);
			return length == 0 ? string.Empty : PlainText(doc.Extract(start, length));
		}

		/// <summary>
		/// Puts the caret at the end of the text (line -1, TerCommands.BOTTOM) or at line, col.
		/// </summary>
		public bool TerPosBodyText(int line, int col, bool repaint)
		{
			Pull();
			SetSelection(line < 0 ? doc.Length : doc.Position(line, col), 0);
			return true;
		}

		// ------------------------------------------------------------------ inserting

		/// <summary>
		/// Inserts text at the caret (in place of the selection) in the caret's font: "\n" starts a
		/// paragraph; text with RTF control words (the citation formatter's "\i Title\i0 ") is read
		/// as RTF.
		/// </summary>
		public bool InsertTerText(string text, bool repaint)
		{
			if (string.IsNullOrEmpty(text))
				return true;
			Edit(() =>
			{
				int at = ReplaceSelection();
				TerDoc d = Parse(text, TypingFont(at), doc.Paras[doc.LineOf(at)]);
				doc.Insert(at, d);
				Collapse(at + d.Length);
			});
			return true;
		}

		/// <summary>
		/// Inserts a text input field: text (plain or RTF) shown in font face, size twips
		/// (twentieths of a point), style bits and colour, kept as one run whose style has 1536
		/// added and whose name is written in the RTF as {\*\ffname name}.
		/// </summary>
		public bool TerInsertTextInputField(string name, string text, int maxLength, bool numeric, string face, int twips,
			int style, Color color, bool boxed, bool repaint)
		{
			Edit(() =>
			{
				int at = ReplaceSelection();
				TerFont f = store.Font(TypingFont(at)).Plain();
				if (!string.IsNullOrEmpty(face)) f.Face = face;
				if (twips > 0) f.Twips = twips;
				f.Style = style | TerFont.Protect | TerFont.Reference;
				f.Color = color;
				f.FieldName = name ?? string.Empty;
				string shownText = Flat(text);
				if (maxLength > 0 && shownText.Length > maxLength) shownText = shownText.Substring(0, maxLength);
				if (shownText.Length == 0) shownText = " ";
				TerDoc d = TerDoc.FromText(shownText, store.Id(f), doc.Paras[doc.LineOf(at)]);
				doc.Insert(at, d);
				Collapse(at + d.Length);
			});
			return true;
		}

		/// <summary>
		/// Inserts a footnote: marker (plain or RTF; its text) at the caret with the style bits in
		/// flags (528: superscript) and 1536, and the note's RTF kept with it (written as
		/// {\footnote ...}). Raises Action(1, 606).
		/// </summary>
		public bool TerInsertFootnote(string marker, string note, int flags, bool repaint)
		{
			Edit(() =>
			{
				int at = ReplaceSelection();
				TerFont f = store.Font(TypingFont(at)).Plain();
				f.Style |= flags | TerFont.Protect | TerFont.Reference;
				string text = Flat(marker);
				if (text.Length == 0) text = "*";
				f.Note = (note ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\\par ");
				TerDoc d = TerDoc.FromText(text, store.Id(f), doc.Paras[doc.LineOf(at)]);
				doc.Insert(at, d);
				Collapse(at + d.Length);
			});
			RaiseAction(1, 606);
			return true;
		}

		/// <summary>Inserts text (or the target, when text is empty) as a link to target: blue,
		/// underlined, written as a HYPERLINK field; a click on it raises Hypertext.</summary>
		public bool TerInsertHyperlink(string text, string target, int flags, bool repaint)
		{
			Edit(() =>
			{
				int at = ReplaceSelection();
				TerFont f = store.Font(TypingFont(at)).Plain();
				f.Link = target ?? string.Empty;   // shown and written blue and underlined
				string shownText = Flat(string.IsNullOrEmpty(text) ? target : text);
				TerDoc d = TerDoc.FromText(shownText, store.Id(f), doc.Paras[doc.LineOf(at)]);
				doc.Insert(at, d);
				Collapse(at + d.Length);
			});
			return true;
		}

		/// <summary>Inserts a picture file at the caret and returns its id (0 when the file cannot
		/// be read as a picture).</summary>
		public int TerInsertPictureFile(string file, bool embed, int align, bool repaint)
		{
			TerPicture p = LoadPicture(file);
			if (p == null)
				return 0;
			int id = store.AddPicture(p);
			Edit(() =>
			{
				int at = ReplaceSelection();
				TerFont f = store.Font(TypingFont(at)).Plain();
				f.Picture = id;
				doc.Insert(at, TerDoc.FromText(TerDoc.ObjectMark.ToString(), store.Id(f), doc.Paras[doc.LineOf(at)]));
				Collapse(at + 1);
			});
			return id;
		}

		/// <summary>
		/// Makes picture id (one TerInsertPictureFile put in the text, which then leaves the text)
		/// the page background, shown behind the documents given after but not written in their
		/// RTF (Mono's RichTextBox, through which the notes are read, makes words of a picture);
		/// 0 removes the background; -1 asks for a picture file, which becomes the document's own.
		/// </summary>
		public bool TerSetBkPictId(int id, int flags, bool repaint)
		{
			bool shownOnly = id >= 0;
			if (id < 0)
			{
				using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Pictures (*.bmp;*.jpg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png|All files (*.*)|*.*" })
				{
					if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
						return false;
					TerPicture p = LoadPicture(dialog.FileName);
					if (p == null)
						return false;
					id = store.AddPicture(p);
				}
			}
			if (id > 0 && !store.Pictures.ContainsKey(id))
				return false;
			Edit(() =>
			{
				for (int i = doc.Length - 1; i >= 0; i--)
					if (doc.Text[i] == TerDoc.ObjectMark && store.Font(doc.Fonts[i]).Picture == id)
						doc.Delete(i, 1);
				doc.Background = id;
				doc.BackgroundShownOnly = shownOnly;
				int start, length;
				Selection(out start, out length);
				Collapse(Math.Min(start, doc.Length));
			});
			return true;
		}

		private static TerPicture LoadPicture(string file)
		{
			string local = Local(file);
			if (string.IsNullOrEmpty(local) || !File.Exists(local))
				return null;
			byte[] data = File.ReadAllBytes(local);
			try
			{
				using (Image image = Image.FromStream(new MemoryStream(data)))
				{
					TerPicture p = new TerPicture { Data = data };
					bool png = data.Length > 4 && data[0] == 0x89 && data[1] == 0x50;
					bool jpeg = data.Length > 2 && data[0] == 0xff && data[1] == 0xd8;
					if (png || jpeg)
						p.Format = png ? "png" : "jpeg";
					else
					{
						MemoryStream converted = new MemoryStream();
						image.Save(converted, System.Drawing.Imaging.ImageFormat.Png);
						p.Data = converted.ToArray();
						p.Format = "png";
					}
					float dpiX = image.HorizontalResolution > 1 ? image.HorizontalResolution : 96;
					float dpiY = image.VerticalResolution > 1 ? image.VerticalResolution : 96;
					p.Width = (int)(image.Width * 1440 / dpiX);
					p.Height = (int)(image.Height * 1440 / dpiY);
					return p;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>Inserts a table of rows by cols empty cells (the page width shared out) at the
		/// caret, on lines of its own.</summary>
		public bool TerCreateTable(int rows, int cols, bool repaint)
		{
			if (rows < 1 || cols < 1)
				return false;
			Edit(() =>
			{
				int at = ReplaceSelection();
				int line = doc.LineOf(at);
				if (at > doc.LineStart(line) || doc.Paras[line].Row != null)
				{
					at = doc.Paras[line].Row != null ? doc.LineEnd(line) : at;
					doc.Insert(at, TerDoc.FromText("\n", TypingFont(at), doc.Paras[line]));
					at++;
				}
				int font = TypingFont(at);
				TerTable table = new TerTable();
				int width = Math.Max(360, (doc.PaperWidth - doc.MarginLeft - doc.MarginRight) / cols);
				TerDoc d = TerDoc.FromText(string.Empty, font, null);
				d.Paras.Clear();
				for (int r = 0; r < rows; r++)
				{
					d.Text.Append(new string(TerDoc.CellMark, cols - 1)).Append('\n');
					for (int k = 0; k < cols; k++) d.Fonts.Add(font);
					TerPara p = new TerPara { Row = new TerRow { Table = table } };
					for (int c = 0; c < cols; c++) p.Row.Cells.Add(new TerCell { Width = width });
					d.Paras.Add(p);
				}
				d.Paras.Add(doc.Paras[doc.LineOf(at)].Copy());
				doc.Insert(at, d);
				Collapse(at);
			});
			return true;
		}

		/// <summary>Starts a new page at the caret: the caret's paragraph is split there and the
		/// part after it begins a page.</summary>
		public bool TerPageBreak(bool repaint)
		{
			Edit(() =>
			{
				int at = ReplaceSelection();
				int line = doc.LineOf(at);
				if (at > doc.LineStart(line) || line == 0)
				{
					doc.Insert(at, TerDoc.FromText("\n", TypingFont(at), doc.Paras[line]));
					at++;
					line++;
				}
				doc.Paras[line].PageBreakBefore = true;
				Collapse(at);
			});
			return true;
		}

		/// <summary>Adds (true) or takes away (false) half an inch of left indent on the selected
		/// paragraphs.</summary>
		public bool ParaLeftIndent(bool increase, bool repaint)
		{
			Paragraphs(p => p.LeftIndent = Math.Max(0, p.LeftIndent + (increase ? 720 : -720)));
			return true;
		}

		public bool SetTerFont(string face, bool repaint)
		{
			if (string.IsNullOrEmpty(face))
				return false;
			Format(f => f.Face = face);
			return true;
		}

		public bool SetTerPointSize(int points, bool repaint)
		{
			if (points <= 0)
				return false;
			Format(f => f.Twips = points * 20);
			return true;
		}

		/// <summary>
		/// Replaces find by replace between plain text positions start and end (end -1: the end),
		/// positions as in Data while RTFOutput is false; flags 4 matches case. Returns the number
		/// of replacements.
		/// </summary>
		public int TerSearchReplace2(string find, string replace, int flags, int start, int end)
		{
			Pull();
			if (string.IsNullOrEmpty(find))
				return 0;
			string plain = PlainText(doc);
			int[] model = new int[plain.Length + 1];     // plain position -> model position
			int k = 0;
			for (int i = 0; i < doc.Length; i++)
				foreach (char c in Plain(doc.Text[i]))
				{
					model[k++] = i;
				}
			model[plain.Length] = doc.Length;
			start = Math.Max(0, start);
			end = end < 0 || end > plain.Length ? plain.Length : end;
			StringComparison how = (flags & 4) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			List<int> found = new List<int>();
			for (int at = plain.IndexOf(find, start, how); at >= 0 && at + find.Length <= end; at = plain.IndexOf(find, at + find.Length, how))
				found.Add(at);
			if (found.Count == 0)
				return 0;
			Edit(() =>
			{
				for (int n = found.Count - 1; n >= 0; n--)
				{
					int from = model[found[n]], to = model[found[n] + find.Length];
					int font = doc.Fonts[from];
					doc.Delete(from, to - from);
					if (!string.IsNullOrEmpty(replace))
						doc.Insert(from, TerDoc.FromText(replace, font, doc.Paras[doc.LineOf(from)]));
					Collapse(from + (replace ?? string.Empty).Replace("\r\n", "\n").Length);
				}
			});
			return found.Count;
		}

		private string Flat(string text)
		{
			if (string.IsNullOrEmpty(text)) return string.Empty;
			string plain = RtfCodec.IsFragment(text) ? PlainText(RtfCodec.Read(text, store, null, null)) : text;
			return plain.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ').Replace("\t", " ");
		}

		// ------------------------------------------------------------------ view

		/// <summary>Zoom in percent (25 to 300).</summary>
		public bool TerSetZoom(int percent)
		{
			zoom = Math.Max(10, Math.Min(500, percent));
			int start, length;
			Selection(out start, out length);
			Render(start, length);
			return true;
		}

		// ------------------------------------------------------------------ editing machinery

		/// <summary>Takes what the user typed into the RichTextBox into the document: the changed
		/// stretch is found by the unchanged start and end; new characters take the caret's font.</summary>
		private void Pull()
		{
			if (rendering)
				return;
			string now = base.Text;
			if (now == shown)
				return;
			int p = 0, s = 0;
			while (p < now.Length && p < shown.Length && now[p] == shown[p]) p++;
			while (s < now.Length - p && s < shown.Length - p && now[now.Length - 1 - s] == shown[shown.Length - 1 - s]) s++;
			int removed = shown.Length - p - s;
			string added = now.Substring(p, now.Length - p - s);
			if (p != lastEditEnd || removed > 0 && added.Length > 0)
				Remember();
			int font = TypingFont(p);
			TerPara para = doc.Paras[doc.LineOf(p)];
			bool breaks = added.IndexOf('\n') >= 0 || shown.Substring(p, removed).IndexOf('\n') >= 0;
			// The RichTextBox shows typed text in the font before it, which a field or note mark does not
			// pass on, and a run of one character in the format of the run before it.
			bool styled = typing >= 0 && typingAt == p || p > 0 && added.Length > 0 && (font != doc.Fonts[p - 1] || p > 1 && doc.Fonts[p - 1] != doc.Fonts[p - 2]);
			doc.Delete(p, removed);
			doc.Insert(p, TerDoc.FromText(added, font, para));
			shown = now;
			lastEditEnd = p + added.Length;
			typing = -1;
			modified = true;
			if (breaks || styled)
			{
				int start = SelectionStart, length = SelectionLength;
				Render(start, length);
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (!rendering)
				Pull();
			base.OnTextChanged(e);
		}

		/// <summary>The font the next character typed at position at takes: the pending one set
		/// by a format command there, else that of the character before it on its line (before a
		/// field, note marker, link or picture, the one before that; the one after it at a line's
		/// start), without field, note, link or picture.</summary>
		private int TypingFont(int at)
		{
			if (typing >= 0 && typingAt == at)
				return typing;
			int start = doc.LineStart(doc.LineOf(at));
			int before = at - 1;
			while (before > start && store.Font(doc.Fonts[before]).Special)
				before--;
			int id = at > start ? doc.Fonts[before] : at < doc.Length ? doc.Fonts[at] : doc.Length > 0 ? doc.Fonts[doc.Length - 1] : 0;
			TerFont f = store.Font(id);
			return f.Special ? store.Id(f.Plain()) : id;
		}

		private void Selection(out int start, out int length)
		{
			Pull();
			start = Math.Max(0, Math.Min(SelectionStart, doc.Length));
			length = Math.Max(0, Math.Min(SelectionLength, doc.Length - start));
		}

		private int Caret()
		{
			int start, length;
			Selection(out start, out length);
			return start;
		}

		private void SetSelection(int start, int length)
		{
			rendering = true;
			try { base.Select(start, length); }
			finally { rendering = false; }
		}

		/// <summary>Takes out the selection; returns where it was.</summary>
		private int ReplaceSelection()
		{
			int start, length;
			Selection(out start, out length);
			doc.Delete(start, length);
			return start;
		}

		private int pendingStart, pendingLength;

		private void Collapse(int at)
		{
			pendingStart = at;
			pendingLength = 0;
		}

		/// <summary>Carries out a change of the document: undo step, modified, shown again with
		/// the selection the change left (Collapse) or the one before.</summary>
		private void Edit(System.Action change)
		{
			Pull();
			Remember();
			Selection(out pendingStart, out pendingLength);
			change();
			modified = true;
			lastEditEnd = -1;
			Render(pendingStart, pendingLength);
		}

		private void Remember()
		{
			int start, length;
			start = Math.Max(0, Math.Min(SelectionStart, doc.Length));
			length = Math.Max(0, Math.Min(SelectionLength, doc.Length - start));
			undo.Add(new Snapshot { Doc = doc.Copy(), Start = start, Length = length });
			if (undo.Count > 100) undo.RemoveAt(0);
			redo.Clear();
		}

		private void Undo(List<Snapshot> from, List<Snapshot> to)
		{
			Pull();
			if (from.Count == 0)
				return;
			to.Add(new Snapshot { Doc = doc.Copy(), Start = SelectionStart, Length = SelectionLength });
			Snapshot s = from[from.Count - 1];
			from.RemoveAt(from.Count - 1);
			doc = s.Doc;
			modified = true;
			lastEditEnd = -1;
			Render(s.Start, s.Length);
		}

		/// <summary>Changes the font of the selected characters, or, with nothing selected, the
		/// font the next character typed at the caret takes.</summary>
		private void Format(Action<TerFont> change)
		{
			int start, length;
			Selection(out start, out length);
			if (length == 0)
			{
				TerFont f = store.Font(TypingFont(start)).Copy();
				change(f);
				typing = store.Id(f);
				typingAt = start;
				return;
			}
			Edit(() =>
			{
				for (int i = start; i < start + length; i++)
				{
					if (doc.Text[i] == '\n') continue;
					TerFont f = store.Font(doc.Fonts[i]).Copy();
					change(f);
					doc.Fonts[i] = store.Id(f);
				}
			});
		}

		/// <summary>Turns a style bit on for the selection (off when all of it has it), or for
		/// the next character typed.</summary>
		private void Toggle(int bit)
		{
			int start, length;
			Selection(out start, out length);
			bool all = true;
			if (length == 0)
				all = (store.Font(TypingFont(start)).Style & bit) != 0;
			else
				for (int i = start; i < start + length; i++)
					if (doc.Text[i] != '\n' && (store.Font(doc.Fonts[i]).Style & bit) == 0)
						all = false;
			Format(f => f.Style = all ? f.Style & ~bit : f.Style | bit);
		}

		/// <summary>Changes the paragraphs the selection touches.</summary>
		private void Paragraphs(Action<TerPara> change)
		{
			Edit(() =>
			{
				int start = pendingStart, length = pendingLength;
				int first = doc.LineOf(start), last = doc.LineOf(start + length);
				for (int l = first; l <= last; l++)
					change(doc.Paras[l]);
			});
		}

		private void Render()
		{
			Render(0, 0);
		}

		/// <summary>Shows the document in the RichTextBox and selects start, length.</summary>
		private void Render(int start, int length)
		{
			rendering = true;
			try
			{
				StringBuilder text = new StringBuilder(doc.Length);
				for (int i = 0; i < doc.Length; i++)
					text.Append(RtfCodec.Shown(doc.Text[i]));
				string want = text.ToString();
				base.Rtf = RtfCodec.WriteDisplay(doc, store, zoom);
				if (base.Text != want)
					base.Text = want;   // the text must match the document character for character
				shown = base.Text;
				// Mono's RichTextBox types on an empty line in its own font: each takes the font typed
				// there, as shown.
				for (int at = 0; at <= doc.Length; at++)
					if ((at == 0 || doc.Text[at - 1] == '\n') && (at == doc.Length || doc.Text[at] == '\n'))
					{
						TerFont f = store.Font(TypingFont(at));
						base.Select(at, 0);
						base.SelectionFont = new Font(f.Face, RtfCodec.DisplaySize(f, zoom) / 2f, f.FontStyle);
					}
				start = Math.Max(0, Math.Min(start, doc.Length));
				base.Select(start, Math.Max(0, Math.Min(length, doc.Length - start)));
				TerPicture bg;
				BackgroundImage = doc.Background > 0 && store.Pictures.TryGetValue(doc.Background, out bg) ? bg.Image : null;
				// Mono's RichTextBox fills its back colour over the background image: see-through, it shows it.
				if (BackgroundImage != null || BackColor == Color.Transparent)
					BackColor = BackgroundImage != null ? Color.Transparent : SystemColors.Window;
			}
			finally
			{
				rendering = false;
			}
		}

		// ------------------------------------------------------------------ keyboard and mouse

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			int command = 0;
			switch (keyData)
			{
				case Keys.Control | Keys.Z: command = 638; break;
				case Keys.Control | Keys.Y: command = 747; break;
				case Keys.Control | Keys.X: case Keys.Shift | Keys.Delete: command = 628; break;
				case Keys.Control | Keys.C: case Keys.Control | Keys.Insert: command = 629; break;
				case Keys.Control | Keys.V: case Keys.Shift | Keys.Insert: command = 630; break;
				case Keys.Control | Keys.A: command = 625; break;
				case Keys.Control | Keys.B: command = 648; break;
				case Keys.Control | Keys.I: command = 650; break;
				case Keys.Control | Keys.U: command = 649; break;
			}
			if (command != 0 && Focused)
			{
				TerCommand(command);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.Menu)
				RaiseAction(5, (int)e.KeyCode);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			int start, length;
			Selection(out start, out length);
			if (e.Button == MouseButtons.Left && length == 0 && doc.Length > 0)
			{
				int at = GetCharIndexFromPosition(e.Location);
				string target = null;
				foreach (int i in new[] { at, at - 1 })
					if (i >= 0 && i < doc.Length && store.Font(doc.Fonts[i]).Link != null && Over(i, e.Location))
					{
						target = store.Font(doc.Fonts[i]).Link;
						break;
					}
				if (target != null && Hypertext != null)
				{
					SubSystems.TE.tc.StrHyperlink link = new SubSystems.TE.tc.StrHyperlink { code = target };
					Hypertext(this, ref link);
				}
			}
			RaiseAction(1, e.Button == MouseButtons.Right ? 604 : 602);
		}

		/// <summary>Whether point lies on character i: right of its start, within its height.</summary>
		private bool Over(int i, Point point)
		{
			Point p = GetPositionFromCharIndex(i);
			TerFont f = store.Font(doc.Fonts[i]);
			using (Font shown = new Font(f.Face, f.Twips / 20f * zoom / 100, f.FontStyle))
				return p.X <= point.X + 1 && point.Y >= p.Y && point.Y < p.Y + shown.Height;
		}

		/// <summary>A double click selects the word under the pointer (Mono's RichTextBox takes in
		/// the word before as well when the pointer is at the start of a word).</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left || e.Clicks != 2)
				return;
			Pull();
			int start = Math.Max(0, Math.Min(GetCharIndexFromPosition(e.Location), doc.Length - 1)), end = start;
			while (start > 0 && char.IsLetterOrDigit(doc.Text[start - 1])) start--;
			while (end < doc.Length && char.IsLetterOrDigit(doc.Text[end])) end++;
			if (end > start)
				SetSelection(start, end - start);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			RaiseAction(1, 603);
		}

		private void RaiseAction(int type, int id)
		{
			if (Action != null)
				Action(this, type, id);
		}
	}
}
