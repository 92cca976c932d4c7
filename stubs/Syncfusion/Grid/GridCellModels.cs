// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: the cell types. A cell model (one per cell-type name in the
// model's CellModels) makes a renderer for each grid view; the renderer draws cells of its type
// and, for the current cell, shows the editor (a text box, a combo box, a date picker) or acts on
// a click (check boxes toggle, push buttons raise CellButtonClicked).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
	#region cell models

	/// <summary>The behaviour of one cell type for a model; makes the renderers.</summary>
	public abstract class GridCellModelBase
	{
		private readonly GridModel model_;
		private readonly Dictionary<GridControlBase, GridCellRendererBase> renderers_ = new Dictionary<GridControlBase, GridCellRendererBase>();

		protected GridCellModelBase(GridModel grid)
		{
			model_ = grid;
		}

		public GridModel Model { get { return model_; } }

		/// <summary>Makes the renderer that draws and edits cells of this type in a view.</summary>
		public abstract GridCellRendererBase CreateRenderer(GridControlBase control);

		internal GridCellRendererBase GetRenderer(GridControlBase control)
		{
			GridCellRendererBase r;
			if (!renderers_.TryGetValue(control, out r))
			{
				r = CreateRenderer(control);
				renderers_[control] = r;
			}
			return r;
		}

		internal void ForgetRenderer(GridControlBase control)
		{
			GridCellRendererBase r;
			if (renderers_.TryGetValue(control, out r))
			{
				r.DisposeEditor();
				renderers_.Remove(control);
			}
		}
	}

	/// <summary>Cells that show their text and cannot be edited.</summary>
	public class GridStaticCellModel : GridCellModelBase
	{
		public GridStaticCellModel(GridModel grid)
			: base(grid)
		{
		}

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new GridStaticCellRenderer(control, this);
		}
	}

	/// <summary>Header cells: raised buttons showing the column letter, row number or header
	/// text.</summary>
	internal class GridHeaderCellModel : GridStaticCellModel
	{
		internal GridHeaderCellModel(GridModel grid)
			: base(grid)
		{
		}

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new GridHeaderCellRenderer(control, this);
		}
	}

	/// <summary>Cells edited in a text box.</summary>
	public class GridTextBoxCellModel : GridCellModelBase
	{
		public GridTextBoxCellModel(GridModel grid)
			: base(grid)
		{
		}

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new GridTextBoxCellRenderer(control, this);
		}
	}

	/// <summary>
	/// Cells whose value, when it starts with "=", is a formula; the cell shows the result (see
	/// GridFormulaEngine for what formulas may hold) and its editor shows the formula.
	/// </summary>
	public class GridFormulaCellModel : GridTextBoxCellModel
	{
		public GridFormulaCellModel(GridModel grid)
			: base(grid)
		{
		}

		/// <summary>Works out the formulas of the range (of every cell, results being kept for
		/// the whole model) again and repaints.</summary>
		public void RecalculateRange(GridRangeInfo range, bool forceRecalculation)
		{
			Model.RecalculateFormulas();
		}
	}

	/// <summary>Cells that pick their value from a list (the style's DataSource, shown by
	/// DisplayMember, stored by ValueMember).</summary>
	public class GridComboBoxCellModel : GridTextBoxCellModel
	{
		private Size buttonBarSize_ = new Size(16, 0);

		public GridComboBoxCellModel(GridModel grid)
			: base(grid)
		{
		}

		/// <summary>The size of the drop-down button drawn in the cell; a height of 0 fills the
		/// cell's height.</summary>
		public Size ButtonBarSize
		{
			get { return buttonBarSize_; }
			set
			{
				buttonBarSize_ = value;
				Model.InvalidateViews();
			}
		}

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new GridComboBoxCellRenderer(control, this);
		}
	}

	/// <summary>Cells edited with a date picker.</summary>
	internal class GridMonthCalendarCellModel : GridTextBoxCellModel
	{
		internal GridMonthCalendarCellModel(GridModel grid)
			: base(grid)
		{
		}

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new GridMonthCalendarCellRenderer(control, this);
		}
	}

	/// <summary>Cells showing a check box; a click stores the checked or unchecked value.</summary>
	internal class GridCheckBoxCellModel : GridCellModelBase
	{
		internal GridCheckBoxCellModel(GridModel grid)
			: base(grid)
		{
		}

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new GridCheckBoxCellRenderer(control, this);
		}
	}

	/// <summary>Cells showing a button; a click raises the grid's CellButtonClicked.</summary>
	internal class GridPushButtonCellModel : GridCellModelBase
	{
		internal GridPushButtonCellModel(GridModel grid)
			: base(grid)
		{
		}

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new GridPushButtonCellRenderer(control, this);
		}
	}

	#endregion

	#region painting helpers

	internal static class GridCellPainter
	{
		/// <summary>A transparent grid leaves cells of the default window colour see-through.</summary>
		internal static void DrawBackground(Graphics g, Rectangle bounds, GridStyleInfo style, bool transparent)
		{
			BrushInfo interior = style.Interior;
			if (transparent && interior != null && interior.BackColor == SystemColors.Window)
				interior = null;
			if ((interior == null || !interior.Fill(g, bounds)) && !transparent)
				using (SolidBrush b = new SolidBrush(SystemColors.Window))
					g.FillRectangle(b, bounds);
			Image img = style.BackgroundImage;
			if (img != null)
			{
				System.Drawing.Drawing2D.GraphicsState state = g.Save();
				g.SetClip(bounds, System.Drawing.Drawing2D.CombineMode.Intersect);
				if (style.BackgroundImageMode == GridBackgroundImageMode.Stretch)
					g.DrawImage(img, bounds);
				else
					g.DrawImage(img, bounds.X, bounds.Y, img.Width, img.Height);
				g.Restore(state);
			}
			if (style.CellAppearance == GridCellAppearance.Raised && bounds.Width > 2 && bounds.Height > 2)
				ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.RaisedInner);
		}

		/// <summary>The area inside the style's border and text margins.</summary>
		internal static Rectangle ContentBounds(Rectangle bounds, GridStyleInfo style)
		{
			GridMarginsInfo bm = style.BorderMargins;
			GridMarginsInfo tm = style.TextMargins;
			int left = bm.Left + tm.Left + 2, right = bm.Right + tm.Right + 2;
			int top = bm.Top + tm.Top + 1, bottom = bm.Bottom + tm.Bottom + 1;
			return new Rectangle(bounds.X + left, bounds.Y + top,
				Math.Max(0, bounds.Width - left - right), Math.Max(0, bounds.Height - top - bottom));
		}

		internal static StringFormat MakeFormat(GridStyleInfo style, bool wrap)
		{
			StringFormat sf = new StringFormat();
			switch (style.HorizontalAlignment)
			{
				case GridHorizontalAlignment.Center: sf.Alignment = StringAlignment.Center; break;
				case GridHorizontalAlignment.Right: sf.Alignment = StringAlignment.Far; break;
				default: sf.Alignment = StringAlignment.Near; break;
			}
			switch (style.VerticalAlignment)
			{
				case GridVerticalAlignment.Middle: sf.LineAlignment = StringAlignment.Center; break;
				case GridVerticalAlignment.Bottom: sf.LineAlignment = StringAlignment.Far; break;
				default: sf.LineAlignment = StringAlignment.Near; break;
			}
			if (!wrap)
				sf.FormatFlags |= StringFormatFlags.NoWrap;
			sf.Trimming = style.HasValue("Trimming") ? style.Trimming : (wrap ? StringTrimming.Word : StringTrimming.None);
			return sf;
		}

		internal static Color TextColor(GridStyleInfo style)
		{
			Color c = style.TextColor;
			return c.IsEmpty ? SystemColors.WindowText : c;
		}

		/// <summary>Draws a cell's image (ImageList/ImageIndex) at the left and its text in the
		/// rest.</summary>
		internal static void DrawImageAndText(Graphics g, Rectangle content, GridStyleInfo style, string text)
		{
			ImageList il = style.ImageList;
			int index = style.ImageIndex;
			if (il != null && index >= 0 && index < il.Images.Count)
			{
				Image img = il.Images[index];
				int y = content.Y + Math.Max(0, (content.Height - img.Height) / 2);
				g.DrawImage(img, content.X, y, img.Width, img.Height);
				content = new Rectangle(content.X + img.Width + 2, content.Y, Math.Max(0, content.Width - img.Width - 2), content.Height);
			}
			DrawText(g, content, style, text);
		}

		/// <summary>Set while a grid prints on a printer under Mono, whose printing draws text
		/// 100/72 too large and too far out and drops text clipped to its box: the text is then
		/// scaled back and drawn unclipped.</summary>
		[ThreadStatic]
		internal static bool MonoPrinting;

		internal static void DrawText(Graphics g, Rectangle content, GridStyleInfo style, string text)
		{
			if (string.IsNullOrEmpty(text) || content.Width <= 0 || content.Height <= 0)
				return;
			using (StringFormat sf = MakeFormat(style, style.WrapText))
			using (SolidBrush brush = new SolidBrush(TextColor(style)))
			{
				System.Drawing.Drawing2D.GraphicsState state = g.Save();
				if (MonoPrinting)
				{
					g.ResetClip();
					g.ScaleTransform(0.72f, 0.72f);
					sf.FormatFlags |= StringFormatFlags.NoClip;
				}
				g.DrawString(text, style.Font.GdipFont, brush, content, sf);
				g.Restore(state);
			}
		}

		internal static Rectangle ButtonBounds(Rectangle bounds, Size buttonSize)
		{
			int w = buttonSize.Width > 0 ? buttonSize.Width : 16;
			int h = buttonSize.Height > 0 ? Math.Min(buttonSize.Height, bounds.Height - 2) : bounds.Height - 2;
			return new Rectangle(bounds.Right - w - 1, bounds.Y + 1, w, Math.Max(0, h));
		}
	}

	#endregion

	#region renderers

	/// <summary>
	/// Draws the cells of one type in one grid view and, for the current cell, runs the editor.
	/// ControlText is the text in the editor while the cell is edited, otherwise the cell's text.
	/// </summary>
	public abstract class GridCellRendererBase
	{
		private readonly GridControlBase grid_;
		private readonly GridCellModelBase model_;
		internal int editRow_ = -1;
		internal GridStyleInfo editStyle_;

		protected GridCellRendererBase(GridControlBase control, GridCellModelBase cellModel)
		{
			grid_ = control;
			model_ = cellModel;
		}

		public GridControlBase Grid { get { return grid_; } }

		public GridCellModelBase Model { get { return model_; } }

		/// <summary>The editing control (null for cells without one).</summary>
		public virtual Control Control { get { return null; } }

		public virtual string ControlText
		{
			get
			{
				GridCurrentCell cc = grid_.CurrentCell;
				if (!cc.HasCurrentCell)
					return string.Empty;
				return grid_.Model.GetCombinedCellStyle(cc.RowIndex, cc.ColIndex).Text;
			}
			set
			{
			}
		}

		/// <summary>Draws one cell: background, then content (OnDraw).</summary>
		internal void Draw(Graphics g, Rectangle bounds, int row, int col, GridStyleInfo style)
		{
			GridCellPainter.DrawBackground(g, bounds, style, grid_.TransparentBackground);
			OnDraw(g, bounds, row, col, style);
		}

		/// <summary>Draws the content of a cell (its text, box or button).</summary>
		protected virtual void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
		{
			Rectangle content = GridCellPainter.ContentBounds(clientRectangle, style);
			GridCellPainter.DrawImageAndText(g, content, style, grid_.IsFloatingText(rowIndex, colIndex) ? null : style.FormattedText);
		}

		/// <summary>Whether the cell may be edited with this renderer.</summary>
		internal virtual bool CanEdit(GridStyleInfo style)
		{
			return false;
		}

		/// <summary>Shows the editor over the cell with its value; with initialText, the editor
		/// starts with that text (typing into a cell) instead of the cell's.</summary>
		internal virtual void StartEdit(int row, int col, GridStyleInfo style, Rectangle bounds, string initialText)
		{
			editRow_ = row;
			editStyle_ = style;
		}

		/// <summary>Moves the editor with its cell (after scrolling or resizing).</summary>
		internal virtual void PlaceEditor(Rectangle bounds)
		{
		}

		internal virtual void FocusEditor()
		{
		}

		internal virtual void HideEditor()
		{
			editRow_ = -1;
			editStyle_ = null;
		}

		/// <summary>The value the editor holds, to be stored in the cell.</summary>
		internal virtual object GetEditedValue()
		{
			return null;
		}

		/// <summary>A click on a cell of this type (not through an editor); returns true when it
		/// acted on the cell.</summary>
		internal virtual bool OnCellClick(int row, int col, GridStyleInfo style, Rectangle bounds, Point location)
		{
			return false;
		}

		/// <summary>A key typed on a current cell that is not edited; returns true when it acted
		/// (a space toggles a check box).</summary>
		internal virtual bool OnCellKey(int row, int col, GridStyleInfo style, Keys key)
		{
			return false;
		}

		internal virtual void DisposeEditor()
		{
		}

		/// <summary>Wires an editing control to the grid's current-cell events.</summary>
		internal void HookEditor(Control c)
		{
			c.KeyDown += delegate(object sender, KeyEventArgs e) { grid_.OnEditorKeyDown(e); };
			c.KeyUp += delegate(object sender, KeyEventArgs e) { grid_.RaiseCurrentCellKeyUp(e); };
			c.KeyPress += delegate(object sender, KeyPressEventArgs e) { grid_.OnEditorKeyPress(e); };
			c.GotFocus += delegate { grid_.RaiseCurrentCellControlGotFocus(c); };
			// focus that goes from the editor to its own grid stays in the cell: the loss is told
			// once focus has settled, and only if it left the grid
			c.LostFocus += delegate
			{
				if (grid_.IsHandleCreated)
					grid_.BeginInvoke((MethodInvoker)delegate { if (!grid_.IsDisposed && !grid_.ContainsFocus) grid_.RaiseCurrentCellControlLostFocus(c); });
			};
		}
	}

	/// <summary>Draws static cells.</summary>
	internal class GridStaticCellRenderer : GridCellRendererBase
	{
		internal GridStaticCellRenderer(GridControlBase control, GridCellModelBase model)
			: base(control, model)
		{
		}
	}

	/// <summary>Draws header cells; the current row's header shows a marker, and a sorted column's
	/// header an arrow.</summary>
	internal class GridHeaderCellRenderer : GridStaticCellRenderer
	{
		internal GridHeaderCellRenderer(GridControlBase control, GridCellModelBase model)
			: base(control, model)
		{
		}

		protected override void OnDraw(Graphics g, Rectangle bounds, int rowIndex, int colIndex, GridStyleInfo style)
		{
			if (style.CellAppearance != GridCellAppearance.Raised && bounds.Width > 2 && bounds.Height > 2)
				ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.RaisedInner);
			Rectangle content = GridCellPainter.ContentBounds(bounds, style);
			GridCurrentCell cc = Grid.CurrentCell;
			if (colIndex == 0 && rowIndex > 0 && cc.HasCurrentCell && cc.RowIndex == rowIndex && Grid.ShowsRowMarker)
			{
				int cy = bounds.Y + bounds.Height / 2;
				int cx = bounds.X + 4;
				Point[] tri = { new Point(cx, cy - 4), new Point(cx + 4, cy), new Point(cx, cy + 4) };
				g.FillPolygon(Brushes.Black, tri);
				content = new Rectangle(content.X + 8, content.Y, Math.Max(0, content.Width - 8), content.Height);
			}
			int sort = rowIndex == 0 ? Grid.SortDirectionOf(colIndex) : 0;
			if (sort != 0 && content.Width > 12)
			{
				int cx = content.Right - 6;
				int cy = bounds.Y + bounds.Height / 2;
				Point[] tri = sort > 0
					? new Point[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) }
					: new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) };
				g.FillPolygon(Brushes.DimGray, tri);
				content = new Rectangle(content.X, content.Y, content.Width - 12, content.Height);
			}
			GridCellPainter.DrawImageAndText(g, content, style, style.FormattedText);
		}
	}

	/// <summary>The text box that edits a cell.</summary>
	public class GridTextBoxControl : TextBox
	{
		public GridTextBoxControl()
		{
			BorderStyle = BorderStyle.None;
		}

		/// <summary>Scrolls the text by the given number of lines (down when positive); the
		/// caret and selection stay.</summary>
		public void LineScroll(int lines)
		{
			if (!Multiline || TextLength == 0)
				return;
			int start = SelectionStart, length = SelectionLength;
			int first = GetLineFromCharIndex(GetCharIndexFromPosition(new Point(1, 1)));
			int target = Math.Max(0, Math.Min(Lines.Length - 1, first + lines));
			int index = GetFirstCharIndexFromLine(target);
			if (index < 0)
				return;
			SelectionStart = index;
			SelectionLength = 0;
			ScrollToCaret();
			SelectionStart = start;
			SelectionLength = length;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Enter:
				case Keys.Tab:
				case Keys.Escape:
				case Keys.Up:
				case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == (Keys.Control | Keys.V))
			{
				GridControlBase grid = Parent as GridControlBase;
				if (grid != null && grid.OnEditorPaste())
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}

	/// <summary>Draws text cells and edits them in a GridTextBoxControl.</summary>
	public class GridTextBoxCellRenderer : GridCellRendererBase
	{
		private GridTextBoxControl textBox_;
		private bool filling_;

		public GridTextBoxCellRenderer(GridControlBase control, GridCellModelBase cellModel)
			: base(control, cellModel)
		{
		}

		/// <summary>The text box of the cell being edited.</summary>
		public GridTextBoxControl TextBox
		{
			get
			{
				EnsureTextBox();
				return textBox_;
			}
		}

		public override Control Control { get { return TextBox; } }

		public override string ControlText
		{
			get
			{
				if (editRow_ >= 0 && textBox_ != null)
					return textBox_.Text;
				return base.ControlText;
			}
			set
			{
				if (editRow_ >= 0 && textBox_ != null)
				{
					textBox_.Text = value ?? string.Empty;
					Grid.CurrentCell.SetModified();
				}
			}
		}

		private void EnsureTextBox()
		{
			if (textBox_ != null)
				return;
			textBox_ = new GridTextBoxControl();
			textBox_.Visible = false;
			textBox_.TextChanged += delegate
			{
				if (!filling_ && editRow_ >= 0)
					Grid.CurrentCell.SetModified();
			};
			HookEditor(textBox_);
			Grid.Controls.Add(textBox_);
		}

		internal override bool CanEdit(GridStyleInfo style)
		{
			return true;
		}

		/// <summary>The text the editor starts with: the value as text (a formula as
		/// entered).</summary>
		protected virtual string GetEditText(GridStyleInfo style)
		{
			return style.Text;
		}

		internal override void StartEdit(int row, int col, GridStyleInfo style, Rectangle bounds, string initialText)
		{
			base.StartEdit(row, col, style, bounds, initialText);
			EnsureTextBox();
			filling_ = true;
			try
			{
				bool multi = style.WrapText || style.AllowEnter;
				textBox_.Multiline = multi;
				textBox_.AcceptsReturn = style.AllowEnter;
				textBox_.WordWrap = style.WrapText;
				textBox_.MaxLength = style.MaxLength > 0 ? style.MaxLength : 32767;
				textBox_.Font = style.Font.GdipFont;
				textBox_.ForeColor = GridCellPainter.TextColor(style);
				Color back = style.BackColor;
				textBox_.BackColor = back.IsEmpty || back.A < 255 ? SystemColors.Window : back;
				switch (style.HorizontalAlignment)
				{
					case GridHorizontalAlignment.Center: textBox_.TextAlign = HorizontalAlignment.Center; break;
					case GridHorizontalAlignment.Right: textBox_.TextAlign = HorizontalAlignment.Right; break;
					default: textBox_.TextAlign = HorizontalAlignment.Left; break;
				}
				textBox_.Text = initialText ?? GetEditText(style);
				PlaceEditor(bounds);
				textBox_.Visible = true;
				textBox_.BringToFront();
				textBox_.SelectionStart = textBox_.TextLength;
				textBox_.SelectionLength = 0;
			}
			finally
			{
				filling_ = false;
			}
		}

		internal override void PlaceEditor(Rectangle bounds)
		{
			if (textBox_ == null || editStyle_ == null)
				return;
			Rectangle content = GridCellPainter.ContentBounds(bounds, editStyle_);
			textBox_.Bounds = new Rectangle(content.X, content.Y, Math.Max(4, content.Width), Math.Max(textBox_.Multiline ? 4 : textBox_.PreferredHeight, content.Height));
		}

		internal override void FocusEditor()
		{
			if (textBox_ != null && textBox_.Visible)
				textBox_.Focus();
		}

		internal override void HideEditor()
		{
			base.HideEditor();
			if (textBox_ != null)
			{
				bool hadFocus = textBox_.Focused;
				textBox_.Visible = false;
				if (hadFocus)
					Grid.Focus();
			}
		}

		internal override object GetEditedValue()
		{
			string text = textBox_ == null ? string.Empty : textBox_.Text;
			return GridModel.ConvertTypedValue(text, editStyle_ == null ? null : editStyle_.CellValueType);
		}

		internal override void DisposeEditor()
		{
			if (textBox_ != null)
			{
				textBox_.Dispose();
				textBox_ = null;
			}
		}
	}

	/// <summary>Draws combo-box cells (with a drop-down button on the current cell) and edits
	/// them in a combo box.</summary>
	internal class GridComboBoxCellRenderer : GridCellRendererBase
	{
		private ComboBox combo_;
		private bool filling_;

		internal GridComboBoxCellRenderer(GridControlBase control, GridCellModelBase model)
			: base(control, model)
		{
		}

		public override Control Control
		{
			get
			{
				EnsureCombo();
				return combo_;
			}
		}

		public override string ControlText
		{
			get
			{
				if (editRow_ >= 0 && combo_ != null)
					return combo_.Text;
				return base.ControlText;
			}
			set
			{
				if (editRow_ >= 0 && combo_ != null)
				{
					combo_.Text = value ?? string.Empty;
					Grid.CurrentCell.SetModified();
				}
			}
		}

		private Size ButtonSize
		{
			get
			{
				GridComboBoxCellModel m = Model as GridComboBoxCellModel;
				return m == null ? new Size(16, 0) : m.ButtonBarSize;
			}
		}

		protected override void OnDraw(Graphics g, Rectangle bounds, int rowIndex, int colIndex, GridStyleInfo style)
		{
			Rectangle content = GridCellPainter.ContentBounds(bounds, style);
			GridCurrentCell cc = Grid.CurrentCell;
			bool current = cc.HasCurrentCell && cc.RowIndex == rowIndex && cc.ColIndex == colIndex && !style.ReadOnly;
			if (current)
			{
				Rectangle button = GridCellPainter.ButtonBounds(bounds, ButtonSize);
				if (button.Width > 0 && button.Height > 0)
					ControlPaint.DrawComboButton(g, button, ButtonState.Normal);
				content.Width = Math.Max(0, content.Width - button.Width);
			}
			GridCellPainter.DrawImageAndText(g, content, style, DisplayText(style));
		}

		/// <summary>The text for the value: the DisplayMember of the list entry whose ValueMember
		/// matches, or the formatted value.</summary>
		private static string DisplayText(GridStyleInfo style)
		{
			string text = style.FormattedText;
			if (style.DisplayMember.Length == 0 || style.ValueMember.Length == 0 || style.DataSource == null)
				return text;
			IList list = ListOf(style.DataSource);
			if (list == null)
				return text;
			object value = style.CellValue;
			foreach (object item in list)
			{
				object v = MemberOf(item, style.ValueMember);
				if (v != null && value != null && v.ToString() == value.ToString())
				{
					object d = MemberOf(item, style.DisplayMember);
					return d == null ? text : d.ToString();
				}
			}
			return text;
		}

		internal static IList ListOf(object source)
		{
			IListSource ls = source as IListSource;
			if (ls != null)
				return ls.GetList();
			return source as IList;
		}

		internal static object MemberOf(object item, string member)
		{
			if (item == null || string.IsNullOrEmpty(member))
				return item;
			PropertyDescriptor pd = TypeDescriptor.GetProperties(item).Find(member, true);
			return pd == null ? item : pd.GetValue(item);
		}

		private void EnsureCombo()
		{
			if (combo_ != null)
				return;
			combo_ = new ComboBox();
			combo_.Visible = false;
			combo_.SelectedIndexChanged += delegate
			{
				if (!filling_ && editRow_ >= 0)
					Grid.CurrentCell.SetModified();
			};
			combo_.TextChanged += delegate
			{
				if (!filling_ && editRow_ >= 0)
					Grid.CurrentCell.SetModified();
			};
			combo_.DropDownClosed += delegate
			{
				if (editRow_ >= 0)
					Grid.RaiseCurrentCellCloseDropDown(new PopupClosedEventArgs());
			};
			HookEditor(combo_);
			Grid.Controls.Add(combo_);
		}

		internal override bool CanEdit(GridStyleInfo style)
		{
			return true;
		}

		internal override void StartEdit(int row, int col, GridStyleInfo style, Rectangle bounds, string initialText)
		{
			base.StartEdit(row, col, style, bounds, initialText);
			EnsureCombo();
			filling_ = true;
			try
			{
				combo_.DataSource = null;
				combo_.Items.Clear();
				combo_.DropDownStyle = style.DropDownStyle == GridDropDownStyle.Exclusive ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
				combo_.Font = style.Font.GdipFont;
				IList list = ListOf(style.DataSource);
				string display = style.DisplayMember, valueMember = style.ValueMember;
				if (list != null)
					foreach (object item in list)
						combo_.Items.Add(new GridComboItem(item, MemberOf(item, valueMember.Length > 0 ? valueMember : null), MemberOf(item, display.Length > 0 ? display : null)));
				object value = style.CellValue;
				int found = -1;
				for (int i = 0; i < combo_.Items.Count; i++)
				{
					GridComboItem gi = (GridComboItem)combo_.Items[i];
					if (value != null && !(value is DBNull) && gi.Value != null && gi.Value.ToString() == value.ToString())
					{
						found = i;
						break;
					}
				}
				combo_.SelectedIndex = found;
				if (found < 0 && combo_.DropDownStyle == ComboBoxStyle.DropDown)
					combo_.Text = initialText ?? style.Text;
				else if (initialText != null && combo_.DropDownStyle == ComboBoxStyle.DropDown)
					combo_.Text = initialText;
				PlaceEditor(bounds);
				combo_.Visible = true;
				combo_.BringToFront();
			}
			finally
			{
				filling_ = false;
			}
		}

		internal override void PlaceEditor(Rectangle bounds)
		{
			if (combo_ != null)
				combo_.Bounds = new Rectangle(bounds.X, bounds.Y, Math.Max(20, bounds.Width), combo_.Height);
		}

		internal override void FocusEditor()
		{
			if (combo_ != null && combo_.Visible)
				combo_.Focus();
		}

		internal override void HideEditor()
		{
			base.HideEditor();
			if (combo_ != null)
			{
				bool hadFocus = combo_.Focused;
				combo_.DroppedDown = false;
				combo_.Visible = false;
				if (hadFocus)
					Grid.Focus();
			}
		}

		internal override object GetEditedValue()
		{
			GridComboItem item = combo_ == null ? null : combo_.SelectedItem as GridComboItem;
			if (item != null && (combo_.DropDownStyle == ComboBoxStyle.DropDownList || combo_.Text == item.ToString()))
				return item.Value;
			return combo_ == null ? string.Empty : GridModel.ConvertTypedValue(combo_.Text, editStyle_ == null ? null : editStyle_.CellValueType);
		}

		internal override bool OnCellClick(int row, int col, GridStyleInfo style, Rectangle bounds, Point location)
		{
			Rectangle button = GridCellPainter.ButtonBounds(bounds, ButtonSize);
			if (!button.Contains(location) || style.ReadOnly)
				return false;
			GridCurrentCell cc = Grid.CurrentCell;
			if (!cc.IsEditing)
				cc.BeginEdit(true);
			if (cc.IsEditing && combo_ != null)
				combo_.DroppedDown = true;
			return true;
		}

		internal override void DisposeEditor()
		{
			if (combo_ != null)
			{
				combo_.Dispose();
				combo_ = null;
			}
		}

		/// <summary>One entry of the list: shown by its display member, stored by its value.</summary>
		private sealed class GridComboItem
		{
			internal readonly object Value;
			private readonly object display_;

			internal GridComboItem(object item, object value, object display)
			{
				Value = value;
				display_ = display;
			}

			public override string ToString()
			{
				return display_ == null ? string.Empty : display_.ToString();
			}
		}
	}

	/// <summary>Draws date cells and edits them with a date picker.</summary>
	internal class GridMonthCalendarCellRenderer : GridCellRendererBase
	{
		// the suite's own picker: its drawn calendar shows the days in any font
		private Tools.DateTimePickerAdv picker_;
		private bool filling_;

		internal GridMonthCalendarCellRenderer(GridControlBase control, GridCellModelBase model)
			: base(control, model)
		{
		}

		public override Control Control
		{
			get
			{
				EnsurePicker();
				return picker_;
			}
		}

		public override string ControlText
		{
			get
			{
				if (editRow_ >= 0 && picker_ != null)
					return picker_.Value.ToShortDateString();
				return base.ControlText;
			}
			set
			{
				DateTime d;
				if (editRow_ >= 0 && picker_ != null && DateTime.TryParse(value, out d))
				{
					picker_.Value = d;
					Grid.CurrentCell.SetModified();
				}
			}
		}

		private void EnsurePicker()
		{
			if (picker_ != null)
				return;
			picker_ = new Tools.DateTimePickerAdv();
			picker_.Format = DateTimePickerFormat.Short;
			picker_.Visible = false;
			picker_.ValueChanged += delegate
			{
				if (!filling_ && editRow_ >= 0)
					Grid.CurrentCell.SetModified();
			};
			picker_.PopupClosed += delegate(object sender, PopupClosedEventArgs e)
			{
				if (editRow_ >= 0)
					Grid.RaiseCurrentCellCloseDropDown(e);
			};
			HookEditor(picker_);
			Grid.Controls.Add(picker_);
		}

		internal override bool CanEdit(GridStyleInfo style)
		{
			return true;
		}

		internal override void StartEdit(int row, int col, GridStyleInfo style, Rectangle bounds, string initialText)
		{
			base.StartEdit(row, col, style, bounds, initialText);
			EnsurePicker();
			filling_ = true;
			try
			{
				object v = style.CellValue;
				DateTime d;
				if (v is DateTime)
					picker_.Value = (DateTime)v;
				else if (v != null && !(v is DBNull) && DateTime.TryParse(v.ToString(), out d))
					picker_.Value = d;
				else
					picker_.IsNullDate = true;
				picker_.Font = style.Font.GdipFont;
				PlaceEditor(bounds);
				picker_.Visible = true;
				picker_.BringToFront();
			}
			finally
			{
				filling_ = false;
			}
		}

		internal override void PlaceEditor(Rectangle bounds)
		{
			if (picker_ != null)
				picker_.Bounds = new Rectangle(bounds.X, bounds.Y, Math.Max(40, bounds.Width), picker_.Height);
		}

		internal override void FocusEditor()
		{
			if (picker_ != null && picker_.Visible)
				picker_.Focus();
		}

		internal override void HideEditor()
		{
			base.HideEditor();
			if (picker_ != null)
			{
				bool hadFocus = picker_.ContainsFocus;
				picker_.Visible = false;
				if (hadFocus)
					Grid.Focus();
			}
		}

		internal override object GetEditedValue()
		{
			return picker_ == null || picker_.IsNullDate ? (object)DBNull.Value : picker_.Value.Date;
		}

		protected override void OnDraw(Graphics g, Rectangle bounds, int rowIndex, int colIndex, GridStyleInfo style)
		{
			Rectangle content = GridCellPainter.ContentBounds(bounds, style);
			GridCurrentCell cc = Grid.CurrentCell;
			if (cc.HasCurrentCell && cc.RowIndex == rowIndex && cc.ColIndex == colIndex && !style.ReadOnly)
			{
				Rectangle button = GridCellPainter.ButtonBounds(bounds, new Size(16, 0));
				ControlPaint.DrawComboButton(g, button, ButtonState.Normal);
				content.Width = Math.Max(0, content.Width - button.Width);
			}
			GridCellPainter.DrawImageAndText(g, content, style, style.FormattedText);
		}

		internal override bool OnCellClick(int row, int col, GridStyleInfo style, Rectangle bounds, Point location)
		{
			Rectangle button = GridCellPainter.ButtonBounds(bounds, new Size(16, 0));
			if (!button.Contains(location) || style.ReadOnly)
				return false;
			GridCurrentCell cc = Grid.CurrentCell;
			if (!cc.IsEditing)
				cc.StartEditing(true, null, true);
			if (cc.IsEditing && picker_ != null)
				picker_.ShowDropDown();
			return cc.IsEditing;
		}

		internal override void DisposeEditor()
		{
			if (picker_ != null)
			{
				picker_.Dispose();
				picker_ = null;
			}
		}
	}

	/// <summary>Draws check-box cells; a click or the space bar stores the other value.</summary>
	internal class GridCheckBoxCellRenderer : GridCellRendererBase
	{
		internal GridCheckBoxCellRenderer(GridControlBase control, GridCellModelBase model)
			: base(control, model)
		{
		}

		internal static bool IsChecked(GridStyleInfo style)
		{
			object v = style.CellValue;
			if (v is bool)
				return (bool)v;
			if (v == null || v is DBNull)
				return false;
			return string.Equals(v.ToString(), style.CheckBoxOptions.CheckedValue, StringComparison.OrdinalIgnoreCase);
		}

		private static Rectangle BoxBounds(Rectangle bounds, GridStyleInfo style)
		{
			int size = Math.Min(13, Math.Min(bounds.Width - 2, bounds.Height - 2));
			int x;
			if (style.HorizontalAlignment == GridHorizontalAlignment.Center && string.IsNullOrEmpty(style.Description))
				x = bounds.X + (bounds.Width - size) / 2;
			else
				x = bounds.X + 3;
			return new Rectangle(x, bounds.Y + (bounds.Height - size) / 2, Math.Max(0, size), Math.Max(0, size));
		}

		protected override void OnDraw(Graphics g, Rectangle bounds, int rowIndex, int colIndex, GridStyleInfo style)
		{
			Rectangle box = BoxBounds(bounds, style);
			if (box.Width > 2)
				ControlPaint.DrawCheckBox(g, box, (IsChecked(style) ? ButtonState.Checked : ButtonState.Normal)
					| (style.Enabled && !style.ReadOnly ? 0 : ButtonState.Inactive) | ButtonState.Flat);
			if (!string.IsNullOrEmpty(style.Description))
			{
				Rectangle text = new Rectangle(box.Right + 3, bounds.Y, Math.Max(0, bounds.Right - box.Right - 3), bounds.Height);
				GridCellPainter.DrawText(g, text, style, style.Description);
			}
		}

		internal override bool OnCellClick(int row, int col, GridStyleInfo style, Rectangle bounds, Point location)
		{
			if (!style.Clickable || style.ReadOnly || !style.Enabled)
				return false;
			Toggle(row, col, style);
			return true;
		}

		internal override bool OnCellKey(int row, int col, GridStyleInfo style, Keys key)
		{
			if (key != Keys.Space || style.ReadOnly || !style.Enabled)
				return false;
			Toggle(row, col, style);
			return true;
		}

		private void Toggle(int row, int col, GridStyleInfo style)
		{
			bool check = !IsChecked(style);
			object value;
			if (style.CellValue is bool || style.CellValueType == typeof(bool) || Grid.IsBooleanColumn(col))
				value = check;
			else
				value = check ? style.CheckBoxOptions.CheckedValue : style.CheckBoxOptions.UncheckedValue;
			Grid.CurrentCell.CommitValue(value);
		}
	}

	/// <summary>Draws push-button cells; a click raises the grid's CellButtonClicked.</summary>
	internal class GridPushButtonCellRenderer : GridCellRendererBase
	{
		internal GridPushButtonCellRenderer(GridControlBase control, GridCellModelBase model)
			: base(control, model)
		{
		}

		protected override void OnDraw(Graphics g, Rectangle bounds, int rowIndex, int colIndex, GridStyleInfo style)
		{
			Rectangle button = Rectangle.Inflate(bounds, -1, -1);
			if (button.Width > 4 && button.Height > 4)
				ControlPaint.DrawButton(g, button, style.Enabled ? ButtonState.Normal : ButtonState.Inactive);
			string text = style.FormattedText;
			if (string.IsNullOrEmpty(text))
				text = style.Description;
			GridStyleInfo centered = new GridStyleInfo(style);
			centered.HorizontalAlignment = GridHorizontalAlignment.Center;
			centered.VerticalAlignment = GridVerticalAlignment.Middle;
			GridCellPainter.DrawText(g, button, centered, text);
		}

		internal override bool OnCellClick(int row, int col, GridStyleInfo style, Rectangle bounds, Point location)
		{
			if (!style.Enabled || !style.Clickable)
				return false;
			Grid.RaiseCellButtonClicked(row, col);
			return true;
		}

		internal override bool OnCellKey(int row, int col, GridStyleInfo style, Keys key)
		{
			if (key != Keys.Space || !style.Enabled)
				return false;
			Grid.RaiseCellButtonClicked(row, col);
			return true;
		}
	}

	#endregion
}
