// Part of the stand-in for Sub Systems' Tern control (SubSystems.TE): pages. The document is laid
// out on the page size and margins of its page setup (words wrapped, alignment, indents,
// spacing, lists, table rows with their cell widths, colours and borders, pictures, page breaks,
// header and footer, footnotes gathered at the end) for printing (TerCommand 643, straight to the
// default printer), the print preview dialog and the page count.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SubSystems.TE
{
	public partial class Tern
	{
		/// <summary>The number of pages and the page the caret is on.</summary>
		public bool TerGetPageCount(out int pages, out int currentPage)
		{
			Pull();
			using (Bitmap b = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(b))
			{
				g.PageUnit = GraphicsUnit.Inch;
				g.PageScale = 0.01f;
				Pages layout = new Pages(doc, store, g);
				pages = layout.Count;
				currentPage = layout.PageOfLine(doc.LineOf(Caret())) + 1;
			}
			return true;
		}

		/// <summary>Shows the pages in the print preview dialog.</summary>
		public bool TerPrintPreviewDlg()
		{
			using (PrintDocument document = Document())
			using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = document })
			{
				dialog.ShowDialog(FindForm());
			}
			return true;
		}

		/// <summary>Prints the pages on the default printer.</summary>
		private void Print()
		{
			using (PrintDocument document = Document())
				document.Print();
		}

		private PrintDocument Document()
		{
			Pull();
			TerDoc d = doc.Copy();
			PrintDocument document = new PrintDocument { DocumentName = fileName.Length > 0 ? fileName : "Document" };
			int w = d.PaperWidth * 100 / 1440, h = d.PaperHeight * 100 / 1440;
			// Mono's print preview turns no page for Landscape: the paper is given as it lies.
			bool wide = d.Landscape || w > h;
			document.DefaultPageSettings.PaperSize = new PaperSize("Custom", wide ? Math.Max(w, h) : Math.Min(w, h), wide ? Math.Min(w, h) : Math.Max(w, h));
			document.DefaultPageSettings.Margins = new Margins(d.MarginLeft * 100 / 1440, d.MarginRight * 100 / 1440, d.MarginTop * 100 / 1440, d.MarginBottom * 100 / 1440);
			Pages layout = null;
			int next = 0;
			document.BeginPrint += delegate { layout = null; next = 0; };
			document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				// Mono's printing draws text in points where the page is laid out in hundredths of
				// an inch (lines and pictures are right): text is measured and drawn at this scale.
				bool mono = Type.GetType("Mono.Runtime") != null && !((PrintDocument)sender).PrintController.IsPreview;
				if (layout == null)
				{
					if (mono) e.Graphics.ScaleTransform(0.72f, 0.72f);
					layout = new Pages(d, store, e.Graphics);
					e.Graphics.ResetTransform();
				}
				layout.Draw(e.Graphics, next, mono ? 0.72f : 1f);
				next++;
				e.HasMorePages = next < layout.Count;
			};
			return document;
		}

		/// <summary>The document laid out in pages, in hundredths of an inch.</summary>
		private sealed class Pages
		{
			private abstract class Op
			{
				public abstract void Draw(Graphics g, int page, int pages, float textScale);
			}

			private sealed class TextOp : Op
			{
				public string Text, Field;
				public Font Font;
				public Color Color, Back;
				public float X, Y, W, H;

				public override void Draw(Graphics g, int page, int pages, float textScale)
				{
					string text = Field == "PAGE" ? (page + 1).ToString() : Field == "NUMPAGES" ? pages.ToString() : Text;
					if (!Back.IsEmpty)
						using (Brush b = new SolidBrush(Back)) g.FillRectangle(b, X, Y, W, H);
					if (textScale != 1f)
						g.ScaleTransform(textScale, textScale);
					using (Brush b = new SolidBrush(Color.IsEmpty ? Color.Black : Color))
						g.DrawString(text, Font, b, X, Y, Format);
					g.ResetTransform();
				}
			}

			private sealed class BoxOp : Op
			{
				public RectangleF R;
				public Color Fill = Color.Empty, Line = Color.Empty;
				public float Width;

				public override void Draw(Graphics g, int page, int pages, float textScale)
				{
					if (!Fill.IsEmpty)
						using (Brush b = new SolidBrush(Fill)) g.FillRectangle(b, R);
					if (!Line.IsEmpty && Width > 0)
						using (Pen p = new Pen(Line, Width)) g.DrawRectangle(p, R.X, R.Y, R.Width, R.Height);
				}
			}

			private sealed class ImageOp : Op
			{
				public Image Image;
				public RectangleF R;

				public override void Draw(Graphics g, int page, int pages, float textScale)
				{
					if (Image != null) g.DrawImage(Image, R);
					else g.DrawRectangle(Pens.Gray, R.X, R.Y, R.Width, R.Height);
				}
			}

			private sealed class Piece
			{
				public string Text;
				public TerFont Font;
				public Font Gdi;
				public float Width, Height;
				public TerPicture Picture;
				public bool Space;
			}

			private static readonly StringFormat Format = MakeFormat();
			private readonly TerDoc doc;
			private readonly TerStore store;
			private readonly Graphics g;
			private readonly List<List<Op>> pages = new List<List<Op>>();
			private readonly List<int> linePage = new List<int>();
			private readonly Dictionary<int, Font> fonts = new Dictionary<int, Font>();
			private readonly RectangleF area;
			private float y;
			private readonly float paperW, paperH;

			private static StringFormat MakeFormat()
			{
				StringFormat f = (StringFormat)StringFormat.GenericTypographic.Clone();
				f.FormatFlags |= StringFormatFlags.NoClip | StringFormatFlags.MeasureTrailingSpaces;
				return f;
			}

			private static float U(int twips)
			{
				return twips / 14.4f;
			}

			public Pages(TerDoc doc, TerStore store, Graphics g)
			{
				this.doc = doc;
				this.store = store;
				this.g = g;
				float w = U(doc.PaperWidth), h = U(doc.PaperHeight);
				if (doc.Landscape && h > w) { float t = w; w = h; h = t; }
				paperW = w;
				paperH = h;
				area = new RectangleF(U(doc.MarginLeft), U(doc.MarginTop), Math.Max(100, w - U(doc.MarginLeft) - U(doc.MarginRight)),
					Math.Max(100, h - U(doc.MarginTop) - U(doc.MarginBottom)));
				NewPage();
				Lay();
			}

			public int Count
			{
				get { return pages.Count; }
			}

			public int PageOfLine(int line)
			{
				return line >= 0 && line < linePage.Count ? linePage[line] : 0;
			}

			public void Draw(Graphics graphics, int page, float textScale)
			{
				if (page < 0 || page >= pages.Count) return;
				foreach (Op op in pages[page])
					op.Draw(graphics, page, pages.Count, textScale);
			}

			private List<Op> Page
			{
				get { return pages[pages.Count - 1]; }
			}

			private void NewPage()
			{
				List<Op> page = new List<Op>();
				pages.Add(page);
				y = area.Top;
				TerPicture bg;
				if (doc.Background > 0 && store.Pictures.TryGetValue(doc.Background, out bg))
					page.Add(new ImageOp { Image = bg.Image, R = new RectangleF(0, 0, paperW, paperH) });
				HeaderFooter(doc.Header, area.Top / 2);
				HeaderFooter(doc.Footer, area.Bottom + (paperH - area.Bottom) / 2 - 10);
			}

			private void HeaderFooter(string text, float at)
			{
				if (string.IsNullOrEmpty(text)) return;
				Font f = GdiFont(0);
				foreach (string line in text.Split('\n'))
				{
					SizeF size = g.MeasureString(line, f, PointF.Empty, Format);
					Page.Add(new TextOp { Text = line, Font = f, X = area.Left + (area.Width - size.Width) / 2, Y = at, W = size.Width, H = size.Height });
					at += f.GetHeight(g);
				}
			}

			private Font GdiFont(int id)
			{
				Font f;
				if (!fonts.TryGetValue(id, out f))
				{
					TerFont t = store.Font(id);
					float size = t.Twips / 20f;
					if ((t.Style & (TerFont.Superscript | TerFont.Subscript)) != 0) size = size * 2 / 3;
					FontStyle style = t.FontStyle | (t.Link != null ? FontStyle.Underline : FontStyle.Regular);
					try { f = new Font(t.Face, Math.Max(1f, size), style); }
					catch (Exception) { f = new Font(FontFamily.GenericSansSerif, Math.Max(1f, size), style); }
					fonts[id] = f;
				}
				return f;
			}

			private void Lay()
			{
				List<string> notes = new List<string>();
				int pos = 0, number = 0;
				TerPara before = null;
				for (int line = 0; line < doc.Paras.Count; line++)
				{
					TerPara p = doc.Paras[line];
					int end = doc.LineEnd(line);
					if (p.PageBreakBefore && Page.Count > 0 && y > area.Top)
						NewPage();
					if (p.List == TerPara.Numbers)
						number = before != null && before.List == TerPara.Numbers && before.Level == p.Level ? number + 1 : 1;
					linePage.Add(pages.Count - 1);
					for (int i = pos; i < end; i++)
					{
						TerFont f = store.Font(doc.Fonts[i]);
						if (f.Note != null && (i + 1 == end || store.Font(doc.Fonts[i + 1]).Note != f.Note))
						{
							int s = i;
							while (s > pos && store.Font(doc.Fonts[s - 1]).Note == f.Note) s--;
							notes.Add(doc.Text.ToString(s, i + 1 - s) + " " + NoteText(f.Note));
						}
					}
					if (p.Row != null)
						Row(p, pos, end);
					else
						Paragraph(p, pos, end, p.List == TerPara.Bullets ? "\u2022" : p.List == TerPara.Numbers ? number + "." : null);
					before = p;
					pos = end + 1;
				}
				if (notes.Count > 0)
				{
					y += 20;
					if (y + 40 > area.Bottom) NewPage();
					Page.Add(new BoxOp { R = new RectangleF(area.Left, y, area.Width / 3, 0), Line = Color.Black, Width = 1 });
					y += 10;
					int font = store.Id(new TerFont { Twips = 200 });
					foreach (string note in notes)
					{
						TerDoc d = TerDoc.FromText(note, font, null);
						Paragraph(new TerPara(), 0, d.Length, null, d);
					}
				}
			}

			private string NoteText(string rtf)
			{
				TerDoc d = RtfCodec.Read(rtf, store, null, null);
				return d.Text.ToString().Replace('\n', ' ');
			}

			/// <summary>The pieces (words, spaces, pictures) of characters start..end of d.</summary>
			private List<Piece> Pieces(TerDoc d, int start, int end)
			{
				List<Piece> list = new List<Piece>();
				int i = start;
				while (i < end)
				{
					char c = d.Text[i];
					int id = d.Fonts[i];
					TerFont f = store.Font(id);
					if (c == TerDoc.ObjectMark)
					{
						TerPicture pic;
						store.Pictures.TryGetValue(f.Picture, out pic);
						list.Add(new Piece { Text = string.Empty, Font = f, Picture = pic, Width = pic != null ? U(pic.Width) : 20, Height = pic != null ? U(pic.Height) : 20 });
						i++;
						continue;
					}
					bool space = c == ' ' || c == '\t' || c == TerDoc.CellMark;
					int j = i;
					while (j < end && d.Fonts[j] == id && d.Text[j] != TerDoc.ObjectMark && (d.Text[j] == ' ' || d.Text[j] == '\t') == space && d.Text[j] != TerDoc.CellMark)
						j++;
					if (j == i) j = i + 1;
					string text = d.Text.ToString(i, j - i).Replace('\t', ' ').Replace(TerDoc.CellMark, ' ');
					if (c == '\t') text = "    ";
					Font gdi = GdiFont(id);
					SizeF size = g.MeasureString(text, gdi, PointF.Empty, Format);
					list.Add(new Piece { Text = text, Font = f, Gdi = gdi, Width = size.Width, Height = gdi.GetHeight(g), Space = space });
					i = j;
				}
				return list;
			}

			/// <summary>Pieces wrapped into lines of at most width (the first line firstWidth).</summary>
			private static List<List<Piece>> Wrap(List<Piece> pieces, float firstWidth, float width)
			{
				List<List<Piece>> lines = new List<List<Piece>> { new List<Piece>() };
				float used = 0, room = firstWidth;
				foreach (Piece p in pieces)
				{
					if (!p.Space && used + p.Width > room && lines[lines.Count - 1].Count > 0)
					{
						lines.Add(new List<Piece>());
						used = 0;
						room = width;
					}
					if (p.Space && lines[lines.Count - 1].Count == 0 && lines.Count > 1)
						continue;
					lines[lines.Count - 1].Add(p);
					used += p.Width;
				}
				return lines;
			}

			private void Paragraph(TerPara p, int start, int end, string label)
			{
				Paragraph(p, start, end, label, doc);
			}

			private void Paragraph(TerPara p, int start, int end, string label, TerDoc d)
			{
				y += U(p.SpaceBefore);
				float left = area.Left + U(p.LeftIndent), width = Math.Max(50, area.Width - U(p.LeftIndent) - U(p.RightIndent));
				float first = U(p.FirstIndent);
				List<List<Piece>> lines = Wrap(Pieces(d, start, end), width - Math.Max(0, first), width);
				float spacing = p.LineSpacing > 0 ? p.LineSpacing / 240f : 1f;
				float top = y;
				int pageAtTop = pages.Count;
				Font plain = GdiFont(start < end ? d.Fonts[start] : 0);
				for (int n = 0; n < lines.Count; n++)
				{
					List<Piece> line = lines[n];
					float h = plain.GetHeight(g);
					float w = 0;
					foreach (Piece piece in line) { h = Math.Max(h, piece.Height); w += piece.Width; }
					if (y + h > area.Bottom && y > area.Top)
					{
						NewPage();
						top = y;
					}
					float x = left + (n == 0 ? Math.Max(0, first) : 0);
					if (p.Align == TerPara.Center) x += (width - w) / 2;
					else if (p.Align == TerPara.Right) x += width - w - (n == 0 ? Math.Max(0, first) : 0);
					if (n == 0 && label != null)
						Page.Add(new TextOp { Text = label, Font = plain, X = left + first, Y = y, W = 0, H = h });
					foreach (Piece piece in line)
					{
						if (piece.Picture != null || piece.Font.Picture >= 0)
							Page.Add(new ImageOp { Image = piece.Picture != null ? piece.Picture.Image : null, R = new RectangleF(x, y + h - piece.Height, piece.Width, piece.Height) });
						else
							Page.Add(new TextOp
							{
								Text = piece.Text, Font = piece.Gdi, Field = piece.Font.FieldCode, X = x, W = piece.Width, H = piece.Height,
								Y = y + h - piece.Height - ((piece.Font.Style & TerFont.Superscript) != 0 ? piece.Height / 3 : 0),
								Color = piece.Font.Link != null && piece.Font.Color.IsEmpty ? Color.Blue : piece.Font.Color, Back = piece.Font.Back,
							});
						x += piece.Width;
					}
					y += h * spacing;
				}
				if ((p.Border || !p.Back.IsEmpty || p.Shading > 0) && pages.Count == pageAtTop)
				{
					Color fill = !p.Back.IsEmpty ? p.Back : p.Shading > 0 ? Shade(p.Shading) : Color.Empty;
					Page.Insert(0, new BoxOp { R = new RectangleF(left - 4, top - 2, width + 8, y - top + 4), Fill = fill, Line = p.Border ? Color.Black : Color.Empty, Width = 1 });
				}
				y += U(p.SpaceAfter);
			}

			private static Color Shade(int percent)
			{
				int v = 255 - 255 * Math.Min(100, percent) / 100;
				return Color.FromArgb(v, v, v);
			}

			private void Row(TerPara p, int start, int end)
			{
				const float pad = 5;
				List<List<List<Piece>>> cells = new List<List<List<Piece>>>();
				List<float> heights = new List<float>();
				float rowHeight = U(p.Row.Height);
				int s = start;
				for (int c = 0; c < p.Row.Cells.Count; c++)
				{
					int e = s;
					while (e < end && doc.Text[e] != TerDoc.CellMark) e++;
					float w = Math.Max(10, U(p.Row.Cells[c].Width) - 2 * pad);
					List<List<Piece>> lines = Wrap(Pieces(doc, s, e), w, w);
					float h = 2 * pad;
					foreach (List<Piece> line in lines)
					{
						float lh = GdiFont(s < doc.Length ? doc.Fonts[Math.Min(s, doc.Length - 1)] : 0).GetHeight(g);
						foreach (Piece piece in line) lh = Math.Max(lh, piece.Height);
						h += lh;
					}
					cells.Add(lines);
					heights.Add(h);
					rowHeight = Math.Max(rowHeight, h);
					s = e + 1;
				}
				if (y + rowHeight > area.Bottom && y > area.Top)
					NewPage();
				float x = area.Left + U(p.LeftIndent);
				for (int c = 0; c < cells.Count; c++)
				{
					TerCell cell = p.Row.Cells[c];
					float cw = U(cell.Width);
					Color fill = !cell.Back.IsEmpty ? cell.Back : cell.Shading > 0 ? Shade(cell.Shading) : Color.Empty;
					Page.Add(new BoxOp
					{
						R = new RectangleF(x, y, cw, rowHeight), Fill = fill, Width = U(cell.BorderWidth),
						Line = cell.BorderWidth > 0 ? (cell.BorderColor.IsEmpty ? Color.Black : cell.BorderColor) : Color.Empty,
					});
					float ly = y + pad;
					foreach (List<Piece> line in cells[c])
					{
						float lh = 0;
						foreach (Piece piece in line) lh = Math.Max(lh, piece.Height);
						float lx = x + pad;
						foreach (Piece piece in line)
						{
							if (piece.Gdi != null)
								Page.Add(new TextOp { Text = piece.Text, Font = piece.Gdi, Field = piece.Font.FieldCode, X = lx, Y = ly, W = piece.Width, H = piece.Height, Color = piece.Font.Color, Back = piece.Font.Back });
							else
								Page.Add(new ImageOp { Image = piece.Picture != null ? piece.Picture.Image : null, R = new RectangleF(lx, ly, piece.Width, piece.Height) });
							lx += piece.Width;
						}
						ly += lh;
					}
					x += cw;
				}
				y += rowHeight;
			}
		}
	}
}
