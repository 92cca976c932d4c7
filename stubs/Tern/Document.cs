// Part of the stand-in for Sub Systems' Tern control (SubSystems.TE): the document it keeps. Tern
// speaks of lines, columns and font ids; this model keeps the text with one font id per character
// ('\n' between paragraphs), one paragraph record per paragraph, a shared font table and the
// pictures. A table row is one paragraph whose cells are apart by the cell mark.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace SubSystems.TE
{
	/// <summary>The character formatting one font id stands for.</summary>
	internal sealed class TerFont
	{
		// Style bits, as GetFontInfo reports them.
		public const int Underline = 1, Bold = 2, Italic = 4, Superscript = 16, Subscript = 32;
		/// <summary>A run kept whole: a field's or a note marker's text.</summary>
		public const int Protect = 512;
		/// <summary>A reference run (text input field, footnote marker) that is renumbered.</summary>
		public const int Reference = 1024;

		public string Face = "Arial";
		public int Twips = 240;            // size in twentieths of a point
		public int Style;
		public Color Color = Color.Empty;  // Empty = automatic (black)
		public Color Back = Color.Empty;
		public string FieldName;           // text input field: its name
		public string FieldCode;           // PAGE, NUMPAGES
		public string Note;                // footnote marker: the note's RTF
		public string Link;                // hypertext link target
		public int Picture = -1;           // picture object: its id

		public TerFont Copy()
		{
			return (TerFont)MemberwiseClone();
		}

		/// <summary>The same formatting with no field, note (nor its mark's superscript), link or
		/// picture attached.</summary>
		public TerFont Plain()
		{
			TerFont f = Copy();
			f.Style &= ~(Protect | Reference | (Note != null ? Superscript : 0));
			f.FieldName = f.FieldCode = f.Note = f.Link = null;
			f.Picture = -1;
			return f;
		}

		public bool Special
		{
			get { return (Style & (Protect | Reference)) != 0 || FieldName != null || FieldCode != null || Note != null || Link != null || Picture >= 0; }
		}

		public FontStyle FontStyle
		{
			get
			{
				FontStyle s = FontStyle.Regular;
				if ((Style & Bold) != 0) s |= FontStyle.Bold;
				if ((Style & Italic) != 0) s |= FontStyle.Italic;
				if ((Style & Underline) != 0) s |= FontStyle.Underline;
				return s;
			}
		}

		internal string Key()
		{
			return string.Join("\u0001", Face, Twips, Style, Color.ToArgb(), Color.IsEmpty, Back.ToArgb(), Back.IsEmpty,
				FieldName, FieldCode, Note, Link, Picture);
		}
	}

	internal sealed class TerCell
	{
		public int Width = 1440;           // twips
		public Color Back = Color.Empty;
		public int Shading;                // percent
		public int BorderWidth = 10;       // twips
		public Color BorderColor = Color.Empty;
		public bool Vertical;              // text flows top to bottom

		public TerCell Copy()
		{
			return (TerCell)MemberwiseClone();
		}
	}

	/// <summary>Rows that share one TerTable are one table.</summary>
	internal sealed class TerTable
	{
	}

	internal sealed class TerRow
	{
		public TerTable Table;
		public int Height;                 // twips, 0 = as the text needs
		public List<TerCell> Cells = new List<TerCell>();

		public TerRow Copy()
		{
			TerRow r = (TerRow)MemberwiseClone();
			r.Cells = new List<TerCell>();
			foreach (TerCell c in Cells)
				r.Cells.Add(c.Copy());
			return r;
		}
	}

	internal sealed class TerPara
	{
		public const int Left = 0, Center = 1, Right = 2, Justify = 3;
		public const int NoList = 0, Bullets = 1, Numbers = 2;

		public int Align;
		public int LeftIndent, RightIndent, FirstIndent;   // twips
		public int SpaceBefore, SpaceAfter, LineSpacing;   // twips; LineSpacing 0 = single
		public bool KeepTogether, KeepNext, WidowControl, PageBreakBefore, Border;
		public int Shading;                                // percent
		public Color Back = Color.Empty;
		public List<int> Tabs = new List<int>();           // twips
		public int List, Level;
		public TerRow Row;

		public TerPara Copy()
		{
			TerPara p = (TerPara)MemberwiseClone();
			p.Tabs = new List<int>(Tabs);
			if (Row != null)
				p.Row = Row.Copy();
			return p;
		}
	}

	internal sealed class TerPicture
	{
		public byte[] Data;
		public string Format;              // png, jpeg, emf, wmf, dib
		public int Width, Height;          // twips
		private Image image;

		public Image Image
		{
			get
			{
				if (image == null && (Format == "png" || Format == "jpeg"))
				{
					try { image = Image.FromStream(new System.IO.MemoryStream(Data)); }
					catch (Exception) { }
				}
				return image;
			}
		}
	}

	/// <summary>Font ids and pictures, shared by a control's document, its undo copies and its
	/// clipboard fragments.</summary>
	internal sealed class TerStore
	{
		public readonly List<TerFont> Fonts = new List<TerFont>();
		private readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		public readonly Dictionary<int, TerPicture> Pictures = new Dictionary<int, TerPicture>();

		public TerStore()
		{
			Id(new TerFont());
		}

		public int Id(TerFont f)
		{
			string key = f.Key();
			int id;
			if (!ids.TryGetValue(key, out id))
			{
				id = Fonts.Count;
				Fonts.Add(f.Copy());
				ids[key] = id;
			}
			return id;
		}

		public TerFont Font(int id)
		{
			return id >= 0 && id < Fonts.Count ? Fonts[id] : Fonts[0];
		}

		public int AddPicture(TerPicture p)
		{
			int id = Pictures.Count + 1;
			Pictures[id] = p;
			return id;
		}
	}

	/// <summary>
	/// The text (paragraphs apart by '\n', table cells by CellMark, a picture is one ObjectMark),
	/// one font id per character and one TerPara per paragraph; header, footer, background picture
	/// and page setup.
	/// </summary>
	internal sealed class TerDoc
	{
		public const char CellMark = '\u0007';
		public const char ObjectMark = '\uFFFC';

		public StringBuilder Text = new StringBuilder();
		public List<int> Fonts = new List<int>();
		public List<TerPara> Paras = new List<TerPara> { new TerPara() };
		public string Header = string.Empty, Footer = string.Empty;
		public int Background = -1;
		public bool BackgroundShownOnly;   // a picture id's (the notes editors'): shown and printed, not written
		public int PaperWidth = 12240, PaperHeight = 15840;
		public int MarginLeft = 1440, MarginRight = 1440, MarginTop = 1440, MarginBottom = 1440;
		public bool Landscape;

		public int Length
		{
			get { return Text.Length; }
		}

		public TerDoc Copy()
		{
			TerDoc d = (TerDoc)MemberwiseClone();
			d.Text = new StringBuilder(Text.ToString());
			d.Fonts = new List<int>(Fonts);
			d.Paras = new List<TerPara>();
			foreach (TerPara p in Paras)
				d.Paras.Add(p.Copy());
			return d;
		}

		public static TerDoc FromText(string text, int font, TerPara para)
		{
			TerDoc d = new TerDoc();
			text = text.Replace("\r\n", "\n").Replace('\r', '\n');
			d.Text.Append(text);
			for (int i = 0; i < text.Length; i++)
				d.Fonts.Add(font);
			d.Paras.Clear();
			for (int i = 0; i <= Count(text, '\n'); i++)
				d.Paras.Add(para == null ? new TerPara() : Clean(para.Copy()));
			return d;
		}

		private static TerPara Clean(TerPara p)
		{
			p.Row = null;
			p.PageBreakBefore = false;
			return p;
		}

		private static int Count(string s, char c)
		{
			int n = 0;
			foreach (char x in s)
				if (x == c) n++;
			return n;
		}

		// ----- lines (paragraphs) and columns -----

		public int LineCount
		{
			get { return Paras.Count; }
		}

		public int LineStart(int line)
		{
			int at = 0;
			for (int l = 0; l < line; l++)
			{
				int n = IndexOf('\n', at);
				if (n < 0) return Text.Length;
				at = n + 1;
			}
			return at;
		}

		public int LineEnd(int line)
		{
			int n = IndexOf('\n', LineStart(line));
			return n < 0 ? Text.Length : n;
		}

		public int LineOf(int pos)
		{
			int line = 0;
			for (int i = 0; i < pos && i < Text.Length; i++)
				if (Text[i] == '\n') line++;
			return line;
		}

		private int IndexOf(char c, int from)
		{
			for (int i = from; i < Text.Length; i++)
				if (Text[i] == c) return i;
			return -1;
		}

		public int Position(int line, int col)
		{
			if (line < 0) return Text.Length;
			line = Math.Min(line, Paras.Count - 1);
			int start = LineStart(line), end = LineEnd(line);
			return Math.Max(start, Math.Min(end, start + Math.Max(0, col)));
		}

		// ----- editing -----

		/// <summary>Takes out len characters at pos; paragraphs whose break goes are joined (the
		/// first one's settings stay).</summary>
		public void Delete(int pos, int len)
		{
			if (len <= 0) return;
			int line = LineOf(pos);
			int breaks = 0;
			for (int i = pos; i < pos + len; i++)
				if (Text[i] == '\n') breaks++;
			Text.Remove(pos, len);
			Fonts.RemoveRange(pos, len);
			Paras.RemoveRange(line + 1, breaks);
			Normalize(line);
		}

		/// <summary>
		/// Puts fragment f in at pos. The paragraph at pos is split around it: its first part ends
		/// with f's first paragraph (and takes f's settings when f has more than one), f's middle
		/// paragraphs come whole, and f's last part ends with the split paragraph's own end.
		/// </summary>
		public void Insert(int pos, TerDoc f)
		{
			int line = LineOf(pos);
			Text.Insert(pos, f.Text.ToString());
			Fonts.InsertRange(pos, f.Fonts);
			int n = f.Paras.Count;
			if (n > 1)
			{
				TerPara here = Paras[line];
				List<TerPara> add = new List<TerPara>();
				for (int i = 1; i < n - 1; i++)
					add.Add(f.Paras[i].Copy());
				add.Add(here);
				Paras[line] = f.Paras[0].Copy();
				// A fragment of plain text keeps the split paragraph's settings throughout.
				if (f.Paras[0].Row == null && here.Row != null)
					Paras[line] = here.Copy();
				// The split paragraph's page break stays before its first part.
				Paras[line].PageBreakBefore |= here.PageBreakBefore;
				here.PageBreakBefore = false;
				Paras.InsertRange(line + 1, add);
			}
			for (int l = line; l < line + n; l++)
				Normalize(l);
		}

		/// <summary>A copy of len characters at pos, with the settings of the paragraphs they come
		/// from.</summary>
		public TerDoc Extract(int pos, int len)
		{
			TerDoc d = new TerDoc();
			d.Text.Append(Text.ToString(pos, len));
			d.Fonts.AddRange(Fonts.GetRange(pos, len));
			d.Paras.Clear();
			int line = LineOf(pos);
			d.Paras.Add(Paras[line].Copy());
			for (int i = pos; i < pos + len; i++)
				if (Text[i] == '\n')
					d.Paras.Add(Paras[++line].Copy());
			return d;
		}

		/// <summary>A row has one cell for each stretch between cell marks; a paragraph that is not
		/// a row has tabs where a row's cell marks were.</summary>
		public void Normalize(int line)
		{
			if (line < 0 || line >= Paras.Count) return;
			TerPara p = Paras[line];
			int start = LineStart(line), end = LineEnd(line);
			if (p.Row == null)
			{
				for (int i = start; i < end; i++)
					if (Text[i] == CellMark) Text[i] = '\t';
				return;
			}
			int cells = 1;
			for (int i = start; i < end; i++)
				if (Text[i] == CellMark) cells++;
			while (p.Row.Cells.Count < cells)
				p.Row.Cells.Add(p.Row.Cells.Count > 0 ? p.Row.Cells[p.Row.Cells.Count - 1].Copy() : new TerCell());
			if (p.Row.Cells.Count > cells)
				p.Row.Cells.RemoveRange(cells, p.Row.Cells.Count - cells);
		}

		public void SetLine(int line, string text, int[] fonts)
		{
			int start = LineStart(line), end = LineEnd(line);
			text = (text ?? string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty);
			int fill = Fonts.Count > 0 && start < Fonts.Count ? Fonts[start] : 0;
			Text.Remove(start, end - start);
			Fonts.RemoveRange(start, end - start);
			Text.Insert(start, text);
			List<int> ids = new List<int>();
			for (int i = 0; i < text.Length; i++)
			{
				if (fonts != null && i < fonts.Length) fill = fonts[i];
				ids.Add(fill);
			}
			Fonts.InsertRange(start, ids);
			Normalize(line);
		}

		/// <summary>The cell of a row that position pos (on that row's line) is in.</summary>
		public int CellAt(int line, int pos)
		{
			int cell = 0;
			for (int i = LineStart(line); i < pos && i < Text.Length; i++)
				if (Text[i] == CellMark) cell++;
			return cell;
		}

		/// <summary>Start and end of cell number cell of the row on line.</summary>
		public void CellRange(int line, int cell, out int start, out int end)
		{
			start = LineStart(line);
			int lineEnd = LineEnd(line);
			for (int c = 0; c < cell; c++)
			{
				while (start < lineEnd && Text[start] != CellMark) start++;
				if (start < lineEnd) start++;
			}
			end = start;
			while (end < lineEnd && Text[end] != CellMark) end++;
		}

		/// <summary>The lines of the table the row on line belongs to.</summary>
		public void TableLines(int line, out int first, out int last)
		{
			TerTable t = Paras[line].Row.Table;
			first = last = line;
			while (first > 0 && Paras[first - 1].Row != null && Paras[first - 1].Row.Table == t) first--;
			while (last < Paras.Count - 1 && Paras[last + 1].Row != null && Paras[last + 1].Row.Table == t) last++;
		}
	}
}
