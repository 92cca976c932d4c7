// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Tools),
// written from the suite's callers: a date and time picker that can hold no date (IsNullDate,
// shown as NullString), binds through BindableValue (DBNull for no date), keeps its value within
// MinValue and MaxValue, edits the value in a text box (typing, or the up and down keys and
// spin buttons on the date part under the caret) and drops down a month calendar with Today and
// None buttons.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
	/// <summary>
	/// One month drawn as a grid of days under a title with previous and next arrows. A click on a
	/// day (or Enter) picks it; the arrow keys move the selection, Page Up and Page Down the month.
	/// </summary>
	internal sealed class MonthGrid : Control
	{
		private DateTime selected_ = DateTime.Today;
		private DateTime month_ = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
		private DateTime min_ = DateTimePicker.MinimumDateTime;
		private DateTime max_ = DateTimePicker.MaximumDateTime;
		private CultureInfo culture_ = CultureInfo.CurrentCulture;
		private Font dayNamesFont_;
		private BrushInfo header_ = new BrushInfo();

		public event DateRangeEventHandler DatePicked;

		public MonthGrid()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
		}

		public DateTime Selected
		{
			get { return selected_; }
			set
			{
				selected_ = MonthCalendarAdv.Clamp(value.Date, min_, max_);
				month_ = new DateTime(selected_.Year, selected_.Month, 1);
				Invalidate();
			}
		}

		public DateTime MinDate { get { return min_; } }
		public DateTime MaxDate { get { return max_; } }

		public void SetRange(DateTime min, DateTime max)
		{
			min_ = min.Date;
			max_ = max.Date;
			Selected = selected_;
		}

		public CultureInfo Culture { get { return culture_; } set { culture_ = value ?? CultureInfo.CurrentCulture; Invalidate(); } }
		public Font DayNamesFont { get { return dayNamesFont_; } set { dayNamesFont_ = value; Invalidate(); } }
		public BrushInfo Header { get { return header_; } set { header_ = value ?? new BrushInfo(); Invalidate(); } }

		private DayOfWeek FirstDay
		{
			get { return culture_.DateTimeFormat.FirstDayOfWeek; }
		}

		private DateTime FirstCell
		{
			get
			{
				int back = ((int)month_.DayOfWeek - (int)FirstDay + 7) % 7;
				return month_.AddDays(-back);
			}
		}

		private int HeaderHeight { get { return Font.Height + 8; } }
		private int RowHeight { get { return Font.Height + 4; } }

		private Size Cell
		{
			get
			{
				int w = TextRenderer.MeasureText("Wed", dayNamesFont_ ?? Font).Width;
				w = Math.Max(w, TextRenderer.MeasureText("30", Font).Width) + 8;
				return new Size(Math.Max(w, (ClientSize.Width - 2) / 7), RowHeight);
			}
		}

		/// <summary>The size one month needs.</summary>
		public Size MonthSize
		{
			get
			{
				int w = TextRenderer.MeasureText("Wed", dayNamesFont_ ?? Font).Width;
				w = Math.Max(w, TextRenderer.MeasureText("30", Font).Width) + 8;
				return new Size(7 * w + 2, HeaderHeight + 7 * RowHeight + 4);
			}
		}

		private Rectangle PrevArrow { get { return new Rectangle(2, 2, HeaderHeight - 4, HeaderHeight - 4); } }
		private Rectangle NextArrow { get { return new Rectangle(ClientSize.Width - HeaderHeight + 2, 2, HeaderHeight - 4, HeaderHeight - 4); } }

		private Rectangle DayRect(int index)
		{
			Size cell = Cell;
			int x0 = Math.Max(1, (ClientSize.Width - 7 * cell.Width) / 2);
			int y0 = HeaderHeight + RowHeight + 2;
			return new Rectangle(x0 + (index % 7) * cell.Width, y0 + (index / 7) * cell.Height, cell.Width, cell.Height);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			Rectangle header = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
			if (!header_.Fill(g, header))
				using (SolidBrush b = new SolidBrush(SystemColors.ActiveCaption))
					g.FillRectangle(b, header);
			string title = month_.ToString("MMMM yyyy", culture_);
			using (Font bold = new Font(Font, FontStyle.Bold))
				TextRenderer.DrawText(g, title, bold, header, SystemColors.ActiveCaptionText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			ControlPaint.DrawScrollButton(g, PrevArrow, ScrollButton.Left, month_ > min_ ? ButtonState.Normal : ButtonState.Inactive);
			ControlPaint.DrawScrollButton(g, NextArrow, ScrollButton.Right, month_.AddMonths(1) <= max_ ? ButtonState.Normal : ButtonState.Inactive);

			Size cell = Cell;
			Font namesFont = dayNamesFont_ ?? Font;
			for (int i = 0; i < 7; i++)
			{
				Rectangle r = DayRect(i);
				r.Y = HeaderHeight;
				string name = culture_.DateTimeFormat.GetAbbreviatedDayName((DayOfWeek)(((int)FirstDay + i) % 7));
				TextRenderer.DrawText(g, name, namesFont, r, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			}
			int lineY = HeaderHeight + RowHeight;
			using (Pen p = new Pen(SystemColors.ControlDark))
				g.DrawLine(p, DayRect(0).Left, lineY, DayRect(6).Right, lineY);

			DateTime day = FirstCell;
			for (int i = 0; i < 42; i++, day = day.AddDays(1))
			{
				Rectangle r = DayRect(i);
				bool inMonth = day.Month == month_.Month;
				bool enabled = day >= min_ && day <= max_;
				Color color = !enabled || !inMonth ? SystemColors.GrayText : ForeColor;
				if (day == selected_)
				{
					g.FillRectangle(SystemBrushes.Highlight, Rectangle.Inflate(r, -1, -1));
					color = SystemColors.HighlightText;
				}
				if (day == DateTime.Today)
					g.DrawRectangle(Pens.Red, r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3);
				TextRenderer.DrawText(g, day.Day.ToString(culture_), Font, r, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			}
		}

		private void ShowMonth(DateTime month)
		{
			DateTime first = new DateTime(month.Year, month.Month, 1);
			if (first.AddMonths(1) <= min_ || first > max_)
				return;
			month_ = first;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button != MouseButtons.Left)
				return;
			if (PrevArrow.Contains(e.Location))
			{
				ShowMonth(month_.AddMonths(-1));
				return;
			}
			if (NextArrow.Contains(e.Location))
			{
				ShowMonth(month_.AddMonths(1));
				return;
			}
			DateTime day = FirstCell;
			for (int i = 0; i < 42; i++, day = day.AddDays(1))
				if (DayRect(i).Contains(e.Location))
				{
					if (day < min_ || day > max_)
						return;
					Selected = day;
					Pick();
					return;
				}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
				case Keys.PageUp: case Keys.PageDown: case Keys.Enter:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			try
			{
				switch (e.KeyCode)
				{
					case Keys.Left: Selected = selected_.AddDays(-1); break;
					case Keys.Right: Selected = selected_.AddDays(1); break;
					case Keys.Up: Selected = selected_.AddDays(-7); break;
					case Keys.Down: Selected = selected_.AddDays(7); break;
					case Keys.PageUp: Selected = selected_.AddMonths(-1); break;
					case Keys.PageDown: Selected = selected_.AddMonths(1); break;
					case Keys.Enter: Pick(); break;
					default: return;
				}
			}
			catch (ArgumentOutOfRangeException)
			{
			}
			e.Handled = true;
		}

		private void Pick()
		{
			if (DatePicked != null)
				DatePicked(this, new DateRangeEventArgs(selected_, selected_));
		}
	}

	/// <summary>
	/// A month calendar with a Today and a None button under it: the drop-down of a
	/// DateTimePickerAdv. DateSelected is raised when the user picks a day.
	/// </summary>
	public class MonthCalendarAdv : UserControl, ISupportInitialize
	{
		private readonly MonthGrid grid_;
		private readonly Panel buttonPanel_;
		private readonly Button todayButton_;
		private readonly Button noneButton_;
		private Font daysFont_;
		private BrushInfo daysHeaderInterior_ = new BrushInfo();
		private bool sizeToFit_;

		internal event DateRangeEventHandler DateSelected;

		public MonthCalendarAdv()
		{
			grid_ = new MonthGrid();
			grid_.Dock = DockStyle.Fill;
			grid_.DatePicked += new DateRangeEventHandler(grid_DatePicked);

			todayButton_ = new Button();
			todayButton_.Text = "Today";
			noneButton_ = new Button();
			noneButton_.Text = "None";

			buttonPanel_ = new Panel();
			buttonPanel_.Dock = DockStyle.Bottom;
			buttonPanel_.Height = 24;
			buttonPanel_.Controls.Add(todayButton_);
			buttonPanel_.Controls.Add(noneButton_);
			buttonPanel_.Layout += new LayoutEventHandler(buttonPanel_Layout);

			Controls.Add(grid_);
			Controls.Add(buttonPanel_);
			Size = new Size(252, 174);
		}

		/// <summary>The button that picks today's date.</summary>
		[Browsable(false)]
		public Button TodayButton { get { return todayButton_; } }

		/// <summary>The button that leaves the picker without a date.</summary>
		[Browsable(false)]
		public Button NoneButton { get { return noneButton_; } }

		/// <summary>The day shown as selected.</summary>
		internal DateTime SelectedDate
		{
			get { return grid_.Selected; }
			set { grid_.Selected = value; }
		}

		/// <summary>Only one day is ever picked: a date picker holds one value.</summary>
		public bool AllowMultipleSelection { get; set; }

		/// <summary>The culture of the day and month names and of the first day of the week.</summary>
		public CultureInfo Culture
		{
			get { return grid_.Culture; }
			set { grid_.Culture = value; }
		}

		public Font DayNamesFont
		{
			get { return grid_.DayNamesFont; }
			set { grid_.DayNamesFont = value; }
		}

		public Font DaysFont
		{
			get { return daysFont_; }
			set { daysFont_ = value; if (value != null) grid_.Font = value; }
		}

		/// <summary>The fill of the title row.</summary>
		public BrushInfo DaysHeaderInterior
		{
			get { return daysHeaderInterior_; }
			set { daysHeaderInterior_ = value ?? new BrushInfo(); grid_.Header = daysHeaderInterior_; }
		}

		/// <summary>The earliest day the calendar offers.</summary>
		public DateTime MinValue
		{
			get { return grid_.MinDate; }
			set { SetRange(value, grid_.MaxDate); }
		}

		internal void SetRange(DateTime min, DateTime max)
		{
			DateTime lo = Clamp(min.Date, DateTime.MinValue, DateTime.MaxValue.Date);
			DateTime hi = Clamp(max.Date, DateTime.MinValue, DateTime.MaxValue.Date);
			if (hi < lo)
				hi = lo;
			grid_.SetRange(lo, hi);
		}

		/// <summary>Whether the drop-down takes the calendar's own size.</summary>
		public bool SizeToFit { get { return sizeToFit_; } set { sizeToFit_ = value; } }

		/// <summary>
		/// This stub stores the style but never reads it, so the calendar always looks the same,
		/// whereas in Syncfusion the visual style selects how the control is drawn.
		/// </summary>
		public VisualStyle Style { get; set; }

		public bool ThemedEnabledGrid { get; set; }

		/// <summary>The size the drop-down needs: one month plus the button row.</summary>
		internal Size FitSize
		{
			get
			{
				Size s = grid_.MonthSize;
				return new Size(Math.Max(s.Width, 150), s.Height + buttonPanel_.Height);
			}
		}

		private void buttonPanel_Layout(object sender, LayoutEventArgs e)
		{
			int w = buttonPanel_.ClientSize.Width / 2;
			todayButton_.SetBounds(0, 0, w, buttonPanel_.ClientSize.Height);
			noneButton_.SetBounds(w, 0, buttonPanel_.ClientSize.Width - w, buttonPanel_.ClientSize.Height);
		}

		private void grid_DatePicked(object sender, DateRangeEventArgs e)
		{
			if (DateSelected != null)
				DateSelected(this, e);
		}

		internal void FocusGrid()
		{
			grid_.Focus();
		}

		internal static DateTime Clamp(DateTime value, DateTime min, DateTime max)
		{
			if (value < min)
				return min;
			if (value > max)
				return max;
			return value;
		}

		public void BeginInit()
		{
			SuspendLayout();
		}

		public void EndInit()
		{
			ResumeLayout(true);
		}
	}

	/// <summary>Two small arrow buttons; clicking the upper raises Up, the lower Down.</summary>
	internal sealed class SpinButtons : Control
	{
		public event EventHandler Up;
		public event EventHandler Down;
		private int pressed_;

		public SpinButtons()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			int h = Height / 2;
			Rectangle up = new Rectangle(0, 0, Width, h);
			Rectangle down = new Rectangle(0, h, Width, Height - h);
			if (up.Width > 0 && up.Height > 0)
				ControlPaint.DrawScrollButton(e.Graphics, up, ScrollButton.Up, pressed_ == 1 ? ButtonState.Pushed : (Enabled ? ButtonState.Normal : ButtonState.Inactive));
			if (down.Width > 0 && down.Height > 0)
				ControlPaint.DrawScrollButton(e.Graphics, down, ScrollButton.Down, pressed_ == -1 ? ButtonState.Pushed : (Enabled ? ButtonState.Normal : ButtonState.Inactive));
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			pressed_ = e.Y < Height / 2 ? 1 : -1;
			Invalidate();
			if (pressed_ == 1) { if (Up != null) Up(this, EventArgs.Empty); }
			else if (Down != null) Down(this, EventArgs.Empty);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			pressed_ = 0;
			Invalidate();
		}
	}

	/// <summary>
	/// The date and time picker. Value always holds a date; IsNullDate says the picker is empty,
	/// which shows NullString and reads back through BindableValue as DBNull. Setting Value
	/// clears IsNullDate and keeps the value within MinValue and MaxValue.
	/// </summary>
	public class DateTimePickerAdv : UserControl, ISupportInitialize
	{
		private readonly TextBox text_;
		private readonly CheckBox check_;
		private readonly Button dropButton_;
		private readonly SpinButtons spin_;
		private readonly MonthCalendarAdv calendar_;
		private PopupHost popup_;

		private DateTime value_ = DateTime.Now;
		private bool isNullDate_;
		private DateTime minValue_ = DateTime.MinValue;
		private DateTime maxValue_ = DateTime.MaxValue;
		private DateTimePickerFormat format_ = DateTimePickerFormat.Long;
		private string customFormat_;
		private string nullString_ = string.Empty;
		private bool showCheckBox_;
		private bool showDropButton_ = true;
		private bool showUpDown_;
		private bool showUpDownOnFocus_;
		private Font calendarFont_;
		private int initCount_;
		private bool updatingText_;
		private DateTime lastClosed_ = DateTime.MinValue;

		public event EventHandler ValueChanged;
		public event EventHandler BindableValueChanged;
		public event EventHandler BeforePopup;
		public event PopupClosedEventHandler PopupClosed;

		public DateTimePickerAdv()
		{
			BackColor = SystemColors.Window;
			BorderStyle = BorderStyle.Fixed3D;

			check_ = new CheckBox();
			check_.Checked = true;
			check_.Visible = false;
			check_.TabStop = false;
			check_.CheckedChanged += new EventHandler(check_CheckedChanged);

			text_ = new TextBox();
			text_.BorderStyle = BorderStyle.None;
			text_.KeyDown += new KeyEventHandler(text_KeyDown);
			text_.Leave += new EventHandler(text_Leave);
			text_.Enter += new EventHandler(text_Enter);

			spin_ = new SpinButtons();
			spin_.Visible = false;
			spin_.Up += new EventHandler(spin_Up);
			spin_.Down += new EventHandler(spin_Down);

			dropButton_ = new Button();
			dropButton_.TabStop = false;
			dropButton_.FlatStyle = FlatStyle.Flat;
			dropButton_.FlatAppearance.BorderSize = 0;
			dropButton_.Text = "\u25BC";
			dropButton_.Font = new Font(FontFamily.GenericSansSerif, 6f);
			dropButton_.Click += new EventHandler(dropButton_Click);

			calendar_ = new MonthCalendarAdv();
			calendar_.DateSelected += new DateRangeEventHandler(calendar_DateSelected);
			calendar_.TodayButton.Click += new EventHandler(todayButton_Click);
			calendar_.NoneButton.Click += new EventHandler(noneButton_Click);

			Controls.Add(text_);
			Controls.Add(check_);
			Controls.Add(spin_);
			Controls.Add(dropButton_);
			Size = new Size(150, 20);
			UpdateText();
		}

		/// <summary>The drop-down month calendar.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MonthCalendarAdv Calendar
		{
			get { return calendar_; }
		}

		/// <summary>The date and time held; setting it clears IsNullDate.</summary>
		public DateTime Value
		{
			get { return value_; }
			set { SetValue(value, false); }
		}

		/// <summary>Whether the picker holds no date.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsNullDate
		{
			get { return isNullDate_; }
			set
			{
				if (isNullDate_ == value)
					return;
				isNullDate_ = value;
				OnValueChangedInternal();
			}
		}

		/// <summary>The value for data binding: DBNull.Value when empty, else the DateTime.</summary>
		[Bindable(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object BindableValue
		{
			get
			{
				if (isNullDate_)
					return DBNull.Value;
				return value_;
			}
			set
			{
				if (value == null || value == DBNull.Value)
					IsNullDate = true;
				else if (value is DateTime)
					SetValue((DateTime)value, false);
				else
					SetValue(Convert.ToDateTime(value, CultureInfo.CurrentCulture), false);
			}
		}

		public DateTime MinValue
		{
			get { return minValue_; }
			set
			{
				minValue_ = value;
				if (maxValue_ < minValue_)
					maxValue_ = minValue_;
				ApplyRange();
			}
		}

		public DateTime MaxValue
		{
			get { return maxValue_; }
			set
			{
				maxValue_ = value;
				if (minValue_ > maxValue_)
					minValue_ = maxValue_;
				ApplyRange();
			}
		}

		private void ApplyRange()
		{
			calendar_.SetRange(minValue_, maxValue_);
			if (!isNullDate_ && (value_ < minValue_ || value_ > maxValue_))
				SetValue(value_, false);
		}

		public DateTimePickerFormat Format
		{
			get { return format_; }
			set { format_ = value; UpdateText(); }
		}

		public string CustomFormat
		{
			get { return customFormat_; }
			set { customFormat_ = value; UpdateText(); }
		}

		/// <summary>The text shown while the picker holds no date.</summary>
		public string NullString
		{
			get { return nullString_; }
			set { nullString_ = value ?? string.Empty; UpdateText(); }
		}

		/// <summary>Shows a check box; unchecking it leaves the picker without a date.</summary>
		public bool ShowCheckBox
		{
			get { return showCheckBox_; }
			set { showCheckBox_ = value; check_.Visible = value; PerformLayout(); }
		}

		public bool ShowDropButton
		{
			get { return showDropButton_; }
			set { showDropButton_ = value; dropButton_.Visible = value; PerformLayout(); }
		}

		public bool ShowUpDown
		{
			get { return showUpDown_; }
			set { showUpDown_ = value; UpdateSpinVisibility(); }
		}

		/// <summary>Shows the spin buttons only while the picker has the focus.</summary>
		public bool ShowUpDownOnFocus
		{
			get { return showUpDownOnFocus_; }
			set { showUpDownOnFocus_ = value; UpdateSpinVisibility(); }
		}

		public bool VSLikeUpDown { get; set; }
		/// <summary>
		/// This stub stores the flag but never reads it, whereas in Syncfusion ThemesEnabled makes
		/// the control draw with the operating system's visual themes.
		/// </summary>
		public bool ThemesEnabled { get; set; }
		public bool ThemedChildControls { get; set; }

		public Font CalendarFont
		{
			get { return calendarFont_; }
			set { calendarFont_ = value; if (value != null) calendar_.Font = value; }
		}

		/// <summary>The text shown; setting it reads a date from it (empty: no date).</summary>
		public override string Text
		{
			get { return text_ == null ? base.Text : text_.Text; }
			set
			{
				if (text_ == null)
					base.Text = value;
				else
					ParseText(value);
			}
		}

		/// <summary>The format string the value is shown with.</summary>
		private string EffectiveFormat
		{
			get
			{
				DateTimeFormatInfo fi = CultureInfo.CurrentCulture.DateTimeFormat;
				switch (format_)
				{
					case DateTimePickerFormat.Short: return fi.ShortDatePattern;
					case DateTimePickerFormat.Time: return fi.LongTimePattern;
					case DateTimePickerFormat.Custom:
						return string.IsNullOrEmpty(customFormat_) ? fi.LongDatePattern : customFormat_;
					default: return fi.LongDatePattern;
				}
			}
		}

		private void SetValue(DateTime value, bool fromUser)
		{
			DateTime v = value;
			if (v < minValue_) v = minValue_;
			if (v > maxValue_) v = maxValue_;
			bool changed = v != value_ || isNullDate_;
			value_ = v;
			isNullDate_ = false;
			if (changed)
				OnValueChangedInternal();
			else
				UpdateText();
		}

		private void OnValueChangedInternal()
		{
			UpdateText();
			if (showCheckBox_ && check_.Checked == isNullDate_)
				check_.Checked = !isNullDate_;
			if (initCount_ > 0)
				return;
			OnValueChanged(EventArgs.Empty);
			if (BindableValueChanged != null)
				BindableValueChanged(this, EventArgs.Empty);
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (ValueChanged != null)
				ValueChanged(this, e);
		}

		private string FormatValue()
		{
			try
			{
				return value_.ToString(EffectiveFormat, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				return value_.ToString(CultureInfo.CurrentCulture);
			}
		}

		private void UpdateText()
		{
			if (text_ == null)
				return;
			updatingText_ = true;
			try
			{
				int caret = text_.SelectionStart;
				text_.Text = isNullDate_ ? nullString_ : FormatValue();
				text_.SelectionStart = Math.Min(caret, text_.TextLength);
			}
			finally
			{
				updatingText_ = false;
			}
		}

		/// <summary>Reads typed text: empty (or NullString) empties the picker, a date sets it.</summary>
		private void ParseText(string s)
		{
			s = (s ?? string.Empty).Trim();
			if (s.Length == 0 || (nullString_.Length > 0 && s == nullString_.Trim()))
			{
				IsNullDate = true;
				UpdateText();
				return;
			}
			DateTime parsed;
			if (DateTime.TryParseExact(s, EffectiveFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out parsed)
				|| DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out parsed))
			{
				// A time-only format keeps the date part; a date-only format keeps the time.
				if (format_ == DateTimePickerFormat.Time || (format_ == DateTimePickerFormat.Custom && !HasDatePart(EffectiveFormat)))
					parsed = value_.Date + parsed.TimeOfDay;
				else if (!HasTimePart(EffectiveFormat))
					parsed = parsed.Date + value_.TimeOfDay;
				SetValue(parsed, true);
			}
			else
				UpdateText();
		}

		private static bool HasDatePart(string format)
		{
			foreach (Token t in Tokenize(format))
				if (t.Kind == 'd' || t.Kind == 'M' || t.Kind == 'y')
					return true;
			return false;
		}

		private static bool HasTimePart(string format)
		{
			foreach (Token t in Tokenize(format))
				if (t.Kind == 'h' || t.Kind == 'H' || t.Kind == 'm' || t.Kind == 's' || t.Kind == 't')
					return true;
			return false;
		}

		private struct Token
		{
			public char Kind;     // the pattern letter, or '\0' for literal text
			public string Pattern;
		}

		/// <summary>Splits a date format into its fields and literal parts.</summary>
		private static ArrayList Tokenize(string format)
		{
			ArrayList tokens = new ArrayList();
			int i = 0;
			while (i < format.Length)
			{
				char c = format[i];
				Token t = new Token();
				if ("dMyhHmstfFgz".IndexOf(c) >= 0)
				{
					int j = i;
					while (j < format.Length && format[j] == c)
						j++;
					t.Kind = c;
					t.Pattern = format.Substring(i, j - i);
					i = j;
				}
				else if (c == '\'' || c == '"')
				{
					int j = format.IndexOf(c, i + 1);
					if (j < 0) j = format.Length - 1;
					t.Kind = '\0';
					t.Pattern = format.Substring(i, j - i + 1);
					i = j + 1;
				}
				else if (c == '\\' && i + 1 < format.Length)
				{
					t.Kind = '\0';
					t.Pattern = format.Substring(i, 2);
					i += 2;
				}
				else
				{
					t.Kind = '\0';
					t.Pattern = c.ToString();
					i++;
				}
				tokens.Add(t);
			}
			return tokens;
		}

		/// <summary>The date field (pattern letter) shown at a caret position of the text.</summary>
		private char FieldAt(int caret)
		{
			if (isNullDate_)
				return 'd';
			int pos = 0;
			char last = '\0';
			foreach (Token t in Tokenize(EffectiveFormat))
			{
				string part;
				try
				{
					part = t.Pattern.Length == 1 && t.Kind != '\0' ? value_.ToString("%" + t.Pattern, CultureInfo.CurrentCulture) : value_.ToString(t.Pattern, CultureInfo.CurrentCulture);
				}
				catch (FormatException)
				{
					part = t.Pattern;
				}
				if (t.Kind != '\0')
				{
					last = t.Kind;
					if (caret >= pos && caret <= pos + part.Length)
						return t.Kind;
				}
				pos += part.Length;
			}
			return last == '\0' ? 'd' : last;
		}

		/// <summary>Moves the field under the caret one step up or down.</summary>
		private void Step(int step)
		{
			if (isNullDate_)
			{
				SetValue(DateTime.Now, true);
				return;
			}
			int caret = text_.SelectionStart;
			DateTime v = value_;
			try
			{
				switch (FieldAt(caret))
				{
					case 'y': v = v.AddYears(step); break;
					case 'M': v = v.AddMonths(step); break;
					case 'h':
					case 'H': v = v.AddHours(step); break;
					case 'm': v = v.AddMinutes(step); break;
					case 's': v = v.AddSeconds(step); break;
					case 't': v = v.AddHours(12 * step); break;
					default: v = v.AddDays(step); break;
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				return;
			}
			SetValue(v, true);
			text_.SelectionStart = Math.Min(caret, text_.TextLength);
		}

		private void text_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					ParseText(text_.Text);
					Step(1);
					e.Handled = true;
					break;
				case Keys.Down:
					if (e.Alt && showDropButton_)
						ShowDropDown();
					else
					{
						ParseText(text_.Text);
						Step(-1);
					}
					e.Handled = true;
					break;
				case Keys.F4:
					if (showDropButton_)
						ShowDropDown();
					e.Handled = true;
					break;
				case Keys.Enter:
					ParseText(text_.Text);
					e.Handled = true;
					break;
				case Keys.Escape:
					UpdateText();
					e.Handled = true;
					break;
			}
		}

		private void text_Leave(object sender, EventArgs e)
		{
			if (!updatingText_)
				ParseText(text_.Text);
			UpdateSpinVisibility();
		}

		private void text_Enter(object sender, EventArgs e)
		{
			UpdateSpinVisibility();
		}

		private void spin_Up(object sender, EventArgs e)
		{
			ParseText(text_.Text);
			Step(1);
			text_.Focus();
		}

		private void spin_Down(object sender, EventArgs e)
		{
			ParseText(text_.Text);
			Step(-1);
			text_.Focus();
		}

		private void check_CheckedChanged(object sender, EventArgs e)
		{
			if (!showCheckBox_)
				return;
			IsNullDate = !check_.Checked;
			text_.Enabled = check_.Checked;
		}

		private void UpdateSpinVisibility()
		{
			bool show = showUpDown_ || (showUpDownOnFocus_ && ContainsFocus);
			if (spin_.Visible != show)
			{
				spin_.Visible = show;
				PerformLayout();
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			UpdateSpinVisibility();
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			UpdateSpinVisibility();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			text_.Focus();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			Rectangle r = ClientRectangle;
			int x = r.Left + 1;
			int right = r.Right;
			int h = r.Height;
			if (showCheckBox_)
			{
				check_.SetBounds(x, r.Top, 16, h);
				x += 17;
			}
			if (dropButton_.Visible)
			{
				int w = Math.Min(16, Math.Max(0, right - x));
				dropButton_.SetBounds(right - w, r.Top, w, h);
				right -= w;
			}
			if (spin_.Visible)
			{
				int w = Math.Min(14, Math.Max(0, right - x));
				spin_.SetBounds(right - w, r.Top, w, h);
				right -= w;
			}
			int th = text_.PreferredHeight;
			text_.SetBounds(x, r.Top + Math.Max(0, (h - th) / 2), Math.Max(0, right - x - 1), Math.Min(th, h));
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			PerformLayout();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			BackColor = Enabled ? SystemColors.Window : SystemColors.Control;
		}

		private void dropButton_Click(object sender, EventArgs e)
		{
			if (popup_ != null && popup_.Visible)
				ClosePopup();
			else if ((DateTime.Now - lastClosed_).TotalMilliseconds > 300)
				ShowDropDown();
			// else: the click that closed the drop-down (by taking the focus from it) was this one.
		}

		/// <summary>Drops the calendar down under the picker, after raising BeforePopup.</summary>
		internal void ShowDropDown()
		{
			ParseText(text_.Text);
			if (BeforePopup != null)
				BeforePopup(this, EventArgs.Empty);
			calendar_.SelectedDate = isNullDate_ ? DateTime.Today : value_;
			if (popup_ == null || popup_.IsDisposed)
			{
				popup_ = new PopupHost();
				popup_.Deactivate += new EventHandler(popup_Deactivate);
				popup_.KeyDown += new KeyEventHandler(popup_KeyDown);
			}
			if (calendar_.Parent != popup_)
			{
				calendar_.Dock = DockStyle.Fill;
				popup_.Controls.Add(calendar_);
			}
			Size size = calendar_.FitSize;
			if (!calendar_.SizeToFit)
				size = new Size(Math.Max(size.Width, calendar_.Width), Math.Max(size.Height, calendar_.Height));
			popup_.ClientSize = size;
			Point location = PointToScreen(new Point(0, Height));
			Rectangle screen = Screen.FromControl(this).WorkingArea;
			if (location.Y + size.Height > screen.Bottom)
				location.Y = PointToScreen(Point.Empty).Y - size.Height;
			if (location.X + size.Width > screen.Right)
				location.X = Math.Max(screen.Left, screen.Right - size.Width);
			popup_.Location = location;
			Form owner = FindForm();
			if (owner != null && popup_.Owner != owner)
				popup_.Owner = owner;
			popup_.Show();
			popup_.Activate();
			calendar_.FocusGrid();
		}

		private void ClosePopup()
		{
			if (popup_ == null || !popup_.Visible)
				return;
			popup_.Hide();
			lastClosed_ = DateTime.Now;
			text_.Focus();
			if (PopupClosed != null)
				PopupClosed(this, new PopupClosedEventArgs());
		}

		private void popup_Deactivate(object sender, EventArgs e)
		{
			ClosePopup();
		}

		private void popup_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				ClosePopup();
				e.Handled = true;
			}
		}

		private void calendar_DateSelected(object sender, DateRangeEventArgs e)
		{
			PickDate(e.Start);
		}

		private void PickDate(DateTime day)
		{
			SetValue(day.Date + value_.TimeOfDay, true);
			ClosePopup();
		}

		private void todayButton_Click(object sender, EventArgs e)
		{
			PickDate(DateTime.Today);
		}

		private void noneButton_Click(object sender, EventArgs e)
		{
			IsNullDate = true;
			ClosePopup();
		}

		protected override Size DefaultSize
		{
			get { return new Size(150, 20); }
		}

		public void BeginInit()
		{
			initCount_++;
		}

		public void EndInit()
		{
			if (initCount_ > 0)
				initCount_--;
			UpdateText();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (popup_ != null && !popup_.IsDisposed)
				{
					popup_.Controls.Remove(calendar_);
					popup_.Dispose();
				}
				calendar_.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>The borderless window the calendar drops down in.</summary>
		private sealed class PopupHost : Form
		{
			public PopupHost()
			{
				FormBorderStyle = FormBorderStyle.FixedSingle;
				ControlBox = false;
				MinimizeBox = false;
				MaximizeBox = false;
				Text = string.Empty;
				ShowInTaskbar = false;
				StartPosition = FormStartPosition.Manual;
				KeyPreview = true;
			}
		}
	}
}
