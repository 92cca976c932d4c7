// Part of the stand-in for Sub Systems' Tern control (SubSystems.TE): TerCommand, the command
// codes the suite sends (by TerCommands name or by number), each carried out on the document,
// with the small dialogs some of them open (font, colours, find and replace, paragraph spacing,
// tabs, borders, page setup, header and footer, table cells).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace SubSystems.TE
{
	public partial class Tern
	{
		private bool gridLines = true;
		private TerTable columnTable;
		private int columnIndex = -1, columnStart = -1, columnLength = -1;

		/// <summary>
		/// Carries out a command: 625 select all, 628 cut, 629 copy, 630 paste, 632 insert picture,
		/// 633 find, 636 replace, 638 undo, 643 print, 644 page setup, 648 bold, 649 underline,
		/// 650 italic, 654 text colour, 655 font, 656 and 772 left, 657 centre, 658 right, 663
		/// justify, 659 left indent, 660 right indent, 661 first line indent, 662 hanging indent,
		/// 670 page break, 677 header and footer, 691 paragraph border and shading, 695 insert row,
		/// 696 split cell, 697 merge cells, 698 delete cells, 699 table grid lines, 701 cell border
		/// width, 702 cell shading, 703 row height, 704 insert column, 711 text background colour,
		/// 719 page number, 720 paragraph spacing, 723 keep together, 724 keep with next, 729
		/// bullets, 734 tab stops, 743 widow and orphan control, 744 page or normal view, 747 redo,
		/// 748 numbering, 749 paragraph background colour, 751 select column, 752 page count, 765
		/// cell colour, 767 text box, 770 date and time, 773 page break before, 786 cell border
		/// colour, 788 cell width, 791 cell text flow, 797 and 798 list level up and down.
		/// False for a code not known or that had nothing to act on.
		/// </summary>
		public bool TerCommand(int command)
		{
			switch (command)
			{
				case 625: Pull(); SetSelection(0, doc.Length); return true;
				case 628: return Copy() && Cut();
				case 629: return Copy();
				case 630: return Paste();
				case 632: return InsertPictureDialog();
				case 633: FindDialog(false); return true;
				case 636: FindDialog(true); return true;
				case 638: Undo(undo, redo); return true;
				case 747: Undo(redo, undo); return true;
				case 643: Print(); return true;
				case 644: return PageSetupDialog();
				case 648: Toggle(TerFont.Bold); return true;
				case 649: Toggle(TerFont.Underline); return true;
				case 650: Toggle(TerFont.Italic); return true;
				case 654: return PickColor(false);
				case 711: return PickColor(true);
				case 655: return FontDialog();
				case 656:
				case 772: Paragraphs(p => p.Align = TerPara.Left); return true;
				case 657: Paragraphs(p => p.Align = TerPara.Center); return true;
				case 658: Paragraphs(p => p.Align = TerPara.Right); return true;
				case 663: Paragraphs(p => p.Align = TerPara.Justify); return true;
				case 659: return ParaLeftIndent(true, true);
				case 660: Paragraphs(p => p.RightIndent += 720); return true;
				case 661: Paragraphs(p => p.FirstIndent = p.FirstIndent > 0 ? 0 : 720); return true;
				case 662: Paragraphs(Hanging); return true;
				case 670: return TerPageBreak(true);
				case 677: return HeaderFooterDialog();
				case 691: return BorderDialog();
				case 720: return SpacingDialog();
				case 723: Paragraphs(p => p.KeepTogether = !p.KeepTogether); return true;
				case 724: Paragraphs(p => p.KeepNext = !p.KeepNext); return true;
				case 743: Paragraphs(p => p.WidowControl = !p.WidowControl); return true;
				case 773: Paragraphs(p => p.PageBreakBefore = !p.PageBreakBefore); return true;
				case 729: List(TerPara.Bullets); return true;
				case 748: List(TerPara.Numbers); return true;
				case 797: Level(1); return true;
				case 798: Level(-1); return true;
				case 734: return TabsDialog();
				case 744: PageMode = !PageMode; return true;
				case 749: return ParagraphColor();
				case 719: return InsertPageField("PAGE");
				case 752: return InsertPageField("NUMPAGES");
				case 767: return TextBoxDialog();
				case 770: return InsertTerText(DateTime.Now.ToString("g", CultureInfo.CurrentCulture), true);
				case 695: return InsertRow();
				case 696: return SplitCell();
				case 697: return MergeCells();
				case 698: return DeleteCells();
				case 699: gridLines = !gridLines; return true;
				case 701: return CellNumber("Cell Border Width", "Border width (points):", 0, 6, c => c.BorderWidth / 20, (c, v) => c.BorderWidth = v * 20);
				case 702: return CellNumber("Cell Shading", "Shading (percent):", 0, 100, c => c.Shading, (c, v) => c.Shading = v);
				case 703: return RowHeight();
				case 704: return InsertColumn();
				case 751: return SelectColumn();
				case 765: return CellColor(false);
				case 786: return CellColor(true);
				case 788: return CellNumber("Cell Width", "Width (hundredths of an inch):", 10, 2000, c => c.Width * 100 / 1440, (c, v) => c.Width = v * 1440 / 100);
				case 791: return ChangeCells(c => c.Vertical = !c.Vertical);
			}
			return false;
		}

		private static void Hanging(TerPara p)
		{
			if (p.FirstIndent < 0)
			{
				p.LeftIndent = Math.Max(0, p.LeftIndent + p.FirstIndent);
				p.FirstIndent = 0;
			}
			else
			{
				p.LeftIndent += 720;
				p.FirstIndent = -720;
			}
		}

		// ------------------------------------------------------------------ clipboard

		private bool Copy()
		{
			int start, length;
			Selection(out start, out length);
			if (length == 0)
				return false;
			TerDoc part = doc.Extract(start, length);
			try
			{
				DataObject data = new DataObject();
				data.SetData(DataFormats.Rtf, RtfCodec.Write(part, store));
				data.SetData(DataFormats.UnicodeText, PlainText(part));
				data.SetData(DataFormats.Text, PlainText(part));
				Clipboard.SetDataObject(data, true);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private bool Cut()
		{
			Edit(() => Collapse(ReplaceSelection()));
			return true;
		}

		private bool Paste()
		{
			string rtf = null, text = null;
			try
			{
				IDataObject data = Clipboard.GetDataObject();
				if (data != null && data.GetDataPresent(DataFormats.Rtf))
					rtf = data.GetData(DataFormats.Rtf) as string;
				if (rtf == null && data != null && data.GetDataPresent(DataFormats.UnicodeText))
					text = data.GetData(DataFormats.UnicodeText) as string;
				if (rtf == null && text == null && data != null && data.GetDataPresent(DataFormats.Text))
					text = data.GetData(DataFormats.Text) as string;
			}
			catch (Exception)
			{
				return false;
			}
			if (string.IsNullOrEmpty(rtf) && string.IsNullOrEmpty(text))
				return false;
			Edit(() =>
			{
				int at = ReplaceSelection();
				TerPara para = doc.Paras[doc.LineOf(at)];
				TerDoc d = !string.IsNullOrEmpty(rtf) ? RtfCodec.Read(rtf, store, store.Font(TypingFont(at)), para) : TerDoc.FromText(text, TypingFont(at), para);
				doc.Insert(at, d);
				Collapse(at + d.Length);
			});
			return true;
		}

		// ------------------------------------------------------------------ characters

		private bool FontDialog()
		{
			int start, length;
			Selection(out start, out length);
			TerFont now = store.Font(length > 0 ? doc.Fonts[start] : TypingFont(start));
			using (System.Windows.Forms.FontDialog dialog = new System.Windows.Forms.FontDialog())
			{
				dialog.ShowColor = true;
				dialog.Font = new Font(now.Face, now.Twips / 20f, now.FontStyle);
				dialog.Color = now.Color.IsEmpty ? Color.Black : now.Color;
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
					return false;
				Font chosen = dialog.Font;
				Color color = dialog.Color;
				Format(f =>
				{
					f.Face = chosen.Name;
					f.Twips = (int)Math.Round(chosen.SizeInPoints * 20);
					f.Style &= ~(TerFont.Bold | TerFont.Italic | TerFont.Underline);
					if (chosen.Bold) f.Style |= TerFont.Bold;
					if (chosen.Italic) f.Style |= TerFont.Italic;
					if (chosen.Underline) f.Style |= TerFont.Underline;
					f.Color = color.ToArgb() == Color.Black.ToArgb() ? Color.Empty : color;
				});
			}
			return true;
		}

		private bool PickColor(bool background)
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
					return false;
				Color c = dialog.Color;
				Format(f =>
				{
					if (background) f.Back = c.ToArgb() == Color.White.ToArgb() ? Color.Empty : c;
					else f.Color = c;
				});
			}
			return true;
		}

		private bool InsertPageField(string code)
		{
			int start, length;
			Selection(out start, out length);
			int pages, page;
			TerGetPageCount(out pages, out page);
			string value = code == "PAGE" ? page.ToString() : pages.ToString();
			Edit(() =>
			{
				int at = ReplaceSelection();
				TerFont f = store.Font(TypingFont(at)).Plain();
				f.FieldCode = code;
				TerDoc d = TerDoc.FromText(value, store.Id(f), doc.Paras[doc.LineOf(at)]);
				doc.Insert(at, d);
				Collapse(at + d.Length);
			});
			return true;
		}

		private bool InsertPictureDialog()
		{
			using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Pictures (*.bmp;*.jpg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png|All files (*.*)|*.*" })
			{
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
					return false;
				return TerInsertPictureFile(dialog.FileName, true, 0, true) > 0;
			}
		}

		// ------------------------------------------------------------------ paragraphs

		private void List(int kind)
		{
			int start, length;
			Selection(out start, out length);
			bool all = true;
			for (int l = doc.LineOf(start); l <= doc.LineOf(start + length); l++)
				if (doc.Paras[l].List != kind) all = false;
			Paragraphs(p =>
			{
				int indent = 360 * (p.Level + 1);
				if (all)
				{
					p.List = TerPara.NoList;
					p.LeftIndent = Math.Max(0, p.LeftIndent - indent);
					p.FirstIndent = 0;
				}
				else
				{
					if (p.List == TerPara.NoList)
					{
						p.LeftIndent += indent;
						p.FirstIndent = -360;
					}
					p.List = kind;
				}
			});
		}

		private void Level(int step)
		{
			Paragraphs(p =>
			{
				int level = Math.Max(0, Math.Min(8, p.Level + step));
				p.LeftIndent = Math.Max(0, p.LeftIndent + 360 * (level - p.Level));
				p.Level = level;
			});
		}

		private bool ParagraphColor()
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
					return false;
				Color c = dialog.Color;
				Paragraphs(p => p.Back = c.ToArgb() == Color.White.ToArgb() ? Color.Empty : c);
			}
			return true;
		}

		private TerPara CaretParagraph()
		{
			return doc.Paras[doc.LineOf(Caret())];
		}

		private bool SpacingDialog()
		{
			TerPara now = CaretParagraph();
			NumericUpDown before = Number(now.SpaceBefore / 20, 0, 200), after = Number(now.SpaceAfter / 20, 0, 200);
			ComboBox lines = Choice(new[] { "Single", "1.5 lines", "Double" }, now.LineSpacing >= 480 ? 2 : now.LineSpacing >= 360 ? 1 : 0);
			if (Ask("Paragraph Spacing", new[] { "Space before (points):", "Space after (points):", "Line spacing:" }, before, after, lines) != DialogResult.OK)
				return false;
			int b = (int)before.Value * 20, a = (int)after.Value * 20, s = new[] { 0, 360, 480 }[lines.SelectedIndex];
			Paragraphs(p => { p.SpaceBefore = b; p.SpaceAfter = a; p.LineSpacing = s; });
			return true;
		}

		private bool TabsDialog()
		{
			TerPara now = CaretParagraph();
			List<string> shownTabs = new List<string>();
			foreach (int t in now.Tabs)
				shownTabs.Add((t / 1440.0).ToString("0.##", CultureInfo.InvariantCulture));
			TextBox stops = new TextBox { Text = string.Join(" ", shownTabs.ToArray()) };
			if (Ask("Tabs", new[] { "Tab stops (inches):" }, stops) != DialogResult.OK)
				return false;
			List<int> tabs = new List<int>();
			foreach (string part in stops.Text.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				double inches;
				if (double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out inches) && inches > 0)
					tabs.Add((int)Math.Round(inches * 1440));
			}
			tabs.Sort();
			Paragraphs(p => p.Tabs = new List<int>(tabs));
			return true;
		}

		private bool BorderDialog()
		{
			TerPara now = CaretParagraph();
			CheckBox box = new CheckBox { Checked = now.Border };
			NumericUpDown shade = Number(now.Shading, 0, 100);
			if (Ask("Paragraph Border and Shading", new[] { "Border around:", "Shading (percent):" }, box, shade) != DialogResult.OK)
				return false;
			bool border = box.Checked;
			int shading = (int)shade.Value;
			Paragraphs(p => { p.Border = border; p.Shading = shading; });
			return true;
		}

		private bool TextBoxDialog()
		{
			TextBox text = new TextBox { Multiline = true, Height = 60 };
			if (Ask("Text Box", new[] { "Text:" }, text) != DialogResult.OK || text.Text.Length == 0)
				return false;
			Edit(() =>
			{
				int at = ReplaceSelection();
				int line = doc.LineOf(at);
				int font = TypingFont(at);
				TerDoc d = TerDoc.FromText("\n" + text.Text.Replace("\r\n", " ").Replace('\n', ' ') + "\n", font, doc.Paras[line]);
				d.Paras[1].Border = true;
				d.Paras[1].Row = null;
				doc.Insert(at, d);
				Collapse(at + d.Length);
			});
			return true;
		}

		private bool HeaderFooterDialog()
		{
			TextBox header = new TextBox { Multiline = true, Height = 40, Text = doc.Header.Replace("\n", "\r\n") };
			TextBox footer = new TextBox { Multiline = true, Height = 40, Text = doc.Footer.Replace("\n", "\r\n") };
			if (Ask("Header and Footer", new[] { "Header:", "Footer:" }, header, footer) != DialogResult.OK)
				return false;
			Edit(() =>
			{
				doc.Header = header.Text.Replace("\r\n", "\n");
				doc.Footer = footer.Text.Replace("\r\n", "\n");
			});
			return true;
		}

		private bool PageSetupDialog()
		{
			Func<int, NumericUpDown> inches = t => new NumericUpDown { Minimum = 0, Maximum = 50, DecimalPlaces = 2, Increment = 0.25m, Value = Math.Round(t / 1440m, 2) };
			NumericUpDown width = inches(doc.PaperWidth), height = inches(doc.PaperHeight);
			NumericUpDown left = inches(doc.MarginLeft), right = inches(doc.MarginRight), top = inches(doc.MarginTop), bottom = inches(doc.MarginBottom);
			CheckBox landscape = new CheckBox { Checked = doc.Landscape };
			if (Ask("Page Setup", new[] { "Paper width (in):", "Paper height (in):", "Left margin (in):", "Right margin (in):", "Top margin (in):", "Bottom margin (in):", "Landscape:" },
				width, height, left, right, top, bottom, landscape) != DialogResult.OK)
				return false;
			Func<NumericUpDown, int> twips = n => (int)Math.Round(n.Value * 1440);
			Edit(() =>
			{
				doc.PaperWidth = Math.Max(1440, twips(width));
				doc.PaperHeight = Math.Max(1440, twips(height));
				doc.MarginLeft = twips(left);
				doc.MarginRight = twips(right);
				doc.MarginTop = twips(top);
				doc.MarginBottom = twips(bottom);
				doc.Landscape = landscape.Checked;
			});
			return true;
		}

		// ------------------------------------------------------------------ find and replace

		private void FindDialog(bool replacing)
		{
			TextBox what = new TextBox { Text = TerGetTextSel() }, with = new TextBox();
			CheckBox matchCase = new CheckBox();
			Label status = new Label { AutoSize = true };
			List<string> labels = new List<string> { "Find what:" };
			List<Control> fields = new List<Control> { what };
			if (replacing) { labels.Add("Replace with:"); fields.Add(with); }
			labels.Add("Match case:"); fields.Add(matchCase);
			using (Form d = Dialog(replacing ? "Replace" : "Find", labels.ToArray(), fields.ToArray()))
			{
				Button ok = (Button)d.AcceptButton;
				ok.Text = "Find Next";
				ok.DialogResult = DialogResult.None;
				((Button)d.CancelButton).Text = "Close";
				int y = ok.Top + 30;
				status.Location = new Point(10, y + 4);
				d.Controls.Add(status);
				d.ClientSize = new Size(d.ClientSize.Width, y + (replacing ? 30 : 24));
				ok.Click += delegate { status.Text = FindNext(what.Text, matchCase.Checked) ? string.Empty : "Not found."; };
				if (replacing)
				{
					Button one = new Button { Text = "Replace", Location = new Point(134, y), Name = "Replace" };
					Button all = new Button { Text = "Replace All", Location = new Point(215, y), Name = "ReplaceAll" };
					status.Location = new Point(10, y + 34);
					d.ClientSize = new Size(d.ClientSize.Width, y + 56);
					one.Click += delegate
					{
						string sel = TerGetTextSel();
						if (what.Text.Length > 0 && string.Compare(sel, what.Text, !matchCase.Checked, CultureInfo.CurrentCulture) == 0)
						{
							if (with.Text.Length == 0)
								Edit(() => Collapse(ReplaceSelection()));
							else
								InsertTerText(with.Text, true);
						}
						status.Text = FindNext(what.Text, matchCase.Checked) ? string.Empty : "Not found.";
					};
					all.Click += delegate
					{
						int n = TerSearchReplace2(what.Text, with.Text, matchCase.Checked ? 4 : 0, 0, -1);
						status.Text = n + " replaced.";
					};
					d.Controls.Add(one);
					d.Controls.Add(all);
				}
				d.ShowDialog(FindForm());
			}
		}

		/// <summary>Selects the next place of what after the selection (from the start when there
		/// is none after it).</summary>
		private bool FindNext(string what, bool matchCase)
		{
			if (string.IsNullOrEmpty(what))
				return false;
			int start, length;
			Selection(out start, out length);
			string text = doc.Text.ToString();
			StringComparison how = matchCase ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
			int at = text.IndexOf(what, Math.Min(start + length, text.Length), how);
			if (at < 0)
				at = text.IndexOf(what, how);
			if (at < 0)
				return false;
			SetSelection(at, what.Length);
			return true;
		}

		// ------------------------------------------------------------------ tables

		/// <summary>The (line, cell) pairs a table command acts on: the selected column after 751,
		/// else the cells the selection covers in the rows it touches.</summary>
		private List<int[]> TargetCells()
		{
			int start, length;
			Selection(out start, out length);
			List<int[]> cells = new List<int[]>();
			int line = doc.LineOf(start);
			if (doc.Paras[line].Row == null)
				return cells;
			if (columnTable != null && columnTable == doc.Paras[line].Row.Table && start == columnStart && length == columnLength)
			{
				int first, last;
				doc.TableLines(line, out first, out last);
				for (int l = first; l <= last; l++)
					if (columnIndex < doc.Paras[l].Row.Cells.Count)
						cells.Add(new[] { l, columnIndex });
				return cells;
			}
			int endLine = doc.LineOf(start + length);
			for (int l = line; l <= endLine; l++)
			{
				if (doc.Paras[l].Row == null) continue;
				int from = l == line ? doc.CellAt(l, start) : 0;
				int to = l == endLine ? doc.CellAt(l, start + length) : doc.Paras[l].Row.Cells.Count - 1;
				for (int c = from; c <= to; c++)
					cells.Add(new[] { l, c });
			}
			return cells;
		}

		private bool ChangeCells(Action<TerCell> change)
		{
			List<int[]> cells = TargetCells();
			if (cells.Count == 0)
				return false;
			int start, length;
			Selection(out start, out length);
			Edit(() =>
			{
				foreach (int[] lc in cells)
					change(doc.Paras[lc[0]].Row.Cells[lc[1]]);
			});
			KeepColumn(start, length);
			return true;
		}

		private void KeepColumn(int start, int length)
		{
			if (columnStart == start && columnLength == length)
				SetSelection(start, length);
		}

		private bool CellNumber(string title, string label, int min, int max, Func<TerCell, int> get, Action<TerCell, int> set)
		{
			List<int[]> cells = TargetCells();
			if (cells.Count == 0)
				return false;
			NumericUpDown value = Number(get(doc.Paras[cells[0][0]].Row.Cells[cells[0][1]]), min, max);
			if (Ask(title, new[] { label }, value) != DialogResult.OK)
				return false;
			int v = (int)value.Value;
			return ChangeCells(c => set(c, v));
		}

		private bool CellColor(bool border)
		{
			if (TargetCells().Count == 0)
				return false;
			using (ColorDialog dialog = new ColorDialog())
			{
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
					return false;
				Color c = dialog.Color;
				return ChangeCells(cell =>
				{
					if (border) cell.BorderColor = c;
					else cell.Back = c;
				});
			}
		}

		private bool RowHeight()
		{
			List<int[]> cells = TargetCells();
			if (cells.Count == 0)
				return false;
			NumericUpDown value = Number(doc.Paras[cells[0][0]].Row.Height / 20, 0, 1000);
			if (Ask("Row Height", new[] { "Height (points, 0 = as the text needs):" }, value) != DialogResult.OK)
				return false;
			int h = (int)value.Value * 20;
			Edit(() =>
			{
				foreach (int[] lc in cells)
					doc.Paras[lc[0]].Row.Height = h;
			});
			return true;
		}

		private bool InsertRow()
		{
			int at = Caret();
			int line = doc.LineOf(at);
			TerRow row = doc.Paras[line].Row;
			if (row == null)
				return false;
			Edit(() =>
			{
				int start = doc.LineStart(line);
				// The new row comes before the caret's, with its cells, empty.
				TerDoc d = TerDoc.FromText(new string(TerDoc.CellMark, row.Cells.Count - 1) + "\n", start < doc.Length ? doc.Fonts[start] : 0, null);
				d.Paras[0] = doc.Paras[line].Copy();
				doc.Insert(start, d);
				Collapse(start);
			});
			return true;
		}

		private bool InsertColumn()
		{
			int at = Caret();
			int line = doc.LineOf(at);
			if (doc.Paras[line].Row == null)
				return false;
			int cell = doc.CellAt(line, at);
			Edit(() =>
			{
				int first, last;
				doc.TableLines(line, out first, out last);
				for (int l = first; l <= last; l++)
				{
					TerRow row = doc.Paras[l].Row;
					int c = Math.Min(cell, row.Cells.Count - 1);
					int s, e;
					doc.CellRange(l, c, out s, out e);
					row.Cells.Insert(c, row.Cells[c].Copy());
					doc.Insert(s, TerDoc.FromText(TerDoc.CellMark.ToString(), s < doc.Length ? doc.Fonts[s] : 0, null));
				}
				int cs, ce;
				doc.CellRange(line, cell, out cs, out ce);
				Collapse(cs);
			});
			return true;
		}

		private bool SplitCell()
		{
			int at = Caret();
			int line = doc.LineOf(at);
			TerRow row = doc.Paras[line].Row;
			if (row == null)
				return false;
			int cell = doc.CellAt(line, at);
			Edit(() =>
			{
				TerRow r = doc.Paras[line].Row;
				int s, e;
				doc.CellRange(line, cell, out s, out e);
				TerCell half = r.Cells[cell].Copy();
				r.Cells[cell].Width = Math.Max(1, r.Cells[cell].Width / 2);
				half.Width = Math.Max(1, half.Width - r.Cells[cell].Width);
				r.Cells.Insert(cell + 1, half);
				doc.Insert(e, TerDoc.FromText(TerDoc.CellMark.ToString(), s < doc.Length ? doc.Fonts[s] : 0, null));
				Collapse(e + 1);
			});
			return true;
		}

		private bool MergeCells()
		{
			List<int[]> cells = TargetCells();
			if (cells.Count == 0)
				return false;
			int line = cells[0][0];
			int from = cells[0][1], to = from;
			foreach (int[] lc in cells)
				if (lc[0] == line) to = Math.Max(to, lc[1]);
			TerRow row = doc.Paras[line].Row;
			if (to == from) to = from + 1;
			if (to >= row.Cells.Count)
				return false;
			Edit(() =>
			{
				TerRow r = doc.Paras[line].Row;
				for (int k = to - 1; k >= from; k--)
				{
					int s, e;
					doc.CellRange(line, k, out s, out e);
					r.Cells[from].Width += r.Cells[k + 1].Width;
					r.Cells.RemoveAt(k + 1);
					doc.Delete(e, 1);
				}
				int cs, ce;
				doc.CellRange(line, from, out cs, out ce);
				Collapse(cs);
			});
			return true;
		}

		private bool DeleteCells()
		{
			List<int[]> cells = TargetCells();
			if (cells.Count == 0)
				return false;
			Edit(() =>
			{
				for (int n = cells.Count - 1; n >= 0; n--)
				{
					int l = cells[n][0], c = cells[n][1];
					TerRow r = doc.Paras[l].Row;
					if (r.Cells.Count == 1)
					{
						DeleteLine(l);
						continue;
					}
					int s, e;
					doc.CellRange(l, c, out s, out e);
					r.Cells.RemoveAt(c);
					if (e < doc.LineEnd(l))
						doc.Delete(s, e - s + 1);      // the cell's text and the mark after it
					else
						doc.Delete(s - 1, e - s + 1);  // the last cell: the mark before it
				}
				Collapse(Math.Min(pendingStart, doc.Length));
			});
			columnTable = null;
			return true;
		}

		/// <summary>Takes out a whole line with its paragraph.</summary>
		private void DeleteLine(int line)
		{
			int s = doc.LineStart(line), e = doc.LineEnd(line);
			if (line < doc.LineCount - 1)
			{
				doc.Text.Remove(s, e - s + 1);
				doc.Fonts.RemoveRange(s, e - s + 1);
				doc.Paras.RemoveAt(line);
			}
			else if (line > 0)
			{
				doc.Text.Remove(s - 1, e - s + 1);
				doc.Fonts.RemoveRange(s - 1, e - s + 1);
				doc.Paras.RemoveAt(line);
			}
			else
			{
				doc.Text.Length = 0;
				doc.Fonts.Clear();
				doc.Paras[0] = new TerPara();
			}
		}

		/// <summary>Selects the caret's cell and makes the next cell command act on its whole
		/// column.</summary>
		private bool SelectColumn()
		{
			int at = Caret();
			int line = doc.LineOf(at);
			if (doc.Paras[line].Row == null)
				return false;
			columnIndex = doc.CellAt(line, at);
			columnTable = doc.Paras[line].Row.Table;
			int s, e;
			doc.CellRange(line, columnIndex, out s, out e);
			columnStart = s;
			columnLength = e - s;
			SetSelection(s, e - s);
			return true;
		}

		// ------------------------------------------------------------------ dialogs

		private DialogResult Ask(string title, string[] labels, params Control[] fields)
		{
			using (Form d = Dialog(title, labels, fields))
			{
				DialogResult answer = d.ShowDialog(FindForm());
				// Mono's NumericUpDown takes a typed number only on Enter in its box: the text is read.
				decimal typed;
				foreach (NumericUpDown n in fields.OfType<NumericUpDown>())
					if (decimal.TryParse(n.Text, out typed))
						n.Value = Math.Max(n.Minimum, Math.Min(n.Maximum, typed));
				return answer;
			}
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

		/// <summary>A dialog with a label and a field on each line, OK and Cancel.</summary>
		private static Form Dialog(string title, string[] labels, Control[] fields)
		{
			Form d = new Form
			{
				Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
				ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent,
			};
			int y = 10;
			for (int i = 0; i < fields.Length; i++)
			{
				d.Controls.Add(new Label { Text = labels[i], Location = new Point(10, y + 3), AutoSize = true });
				fields[i].Location = new Point(170, y);
				fields[i].Width = 150;
				fields[i].Name = "Field" + i;
				d.Controls.Add(fields[i]);
				y += Math.Max(28, fields[i].Height + 8);
			}
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(164, y + 4), Name = "OK" };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(245, y + 4), Name = "Cancel" };
			d.Controls.Add(ok);
			d.Controls.Add(cancel);
			d.AcceptButton = ok;
			d.CancelButton = cancel;
			d.ClientSize = new Size(330, y + 36);
			return d;
		}
	}
}
