// Stand-in for Infragistics UltraWinSchedule's multi-month view (UltraMonthViewMulti) and its
// look (UltraCalendarLook, Infragistics.Win.Appearance), an outside library no registry serves:
// a plain control that draws MonthDimensions months from FirstMonth, shades the days its
// calendar data's appointments cover and selects the day clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { True = 1, False }

	public enum UIElementBorderStyle { Solid = 1, InsetSoft }

	public enum TextTrimming { EllipsisCharacter = 1 }

	public class FontData
	{
		public DefaultableBoolean Bold;
		public DefaultableBoolean Italic;
		public float SizeInPoints;
	}

	/// <summary>Colours, cursor and font of a drawn part.</summary>
	public class Appearance
	{
		public Color BackColor = Color.Empty;
		public Color BackColorDisabled = Color.Empty;
		public Color ForeColor = Color.Empty;
		public Color ForeColorDisabled = Color.Empty;
		public Cursor Cursor;
		public TextTrimming TextTrimming;
		public readonly FontData FontData = new FontData();
	}
}

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>A calendar month.</summary>
	public class Month
	{
		public Month(int year, int month) { Year = year; MonthNumber = month; }
		public int Year { get; private set; }
		public int MonthNumber { get; private set; }
		public DateTime FirstDay { get { return new DateTime(Year, MonthNumber, 1); } }
	}

	public enum ViewStyle { Office2003 = 1 }

	public class DayOfWeekLook
	{
		/// <summary>
		/// The day passed in is not kept in this stub, whereas the library's DayOfWeekLook belongs
		/// to that weekday.
		/// </summary>
		public DayOfWeekLook(DayOfWeek day) { }
		public Appearance Appearance { get; set; }
	}

	/// <summary>The appearances a calendar view draws with.</summary>
	public class UltraCalendarLook
	{
		public List<DayOfWeekLook> DaysOfWeekLook { get; } = new List<DayOfWeekLook>();
		public ViewStyle ViewStyle { get; set; }
		public Appearance AppointmentAppearance { get; set; }
		public Appearance DayWithActivityAppearance { get; set; }
		public Appearance HolidayAppearance { get; set; }
		public Appearance MonthDayAppearance { get; set; }
		public Appearance MonthHeaderAppearance { get; set; }
		public Appearance SelectedDayAppearance { get; set; }
	}

	/// <summary>What the calendar views share: their look and their calendar data, redrawn when it
	/// changes.</summary>
	public abstract class CalendarView : Control, ISupportInitialize
	{
		UltraCalendarInfo calendarInfo;

		public UltraCalendarLook CalendarLook { get; set; }

		public UltraCalendarInfo CalendarInfo
		{
			get { return calendarInfo; }
			set
			{
				if (calendarInfo != null) calendarInfo.Redraw -= OnRedraw;
				calendarInfo = value;
				if (calendarInfo != null) calendarInfo.Redraw += OnRedraw;
				Invalidate();
			}
		}

		public void BeginInit() { }
		public void EndInit() { }

		void OnRedraw(object sender, EventArgs e) { Invalidate(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing) CalendarInfo = null;
			base.Dispose(disposing);
		}
	}

	/// <summary>Several months side by side; days with appointments are shaded, selected days framed.</summary>
	public class UltraMonthViewMulti : CalendarView
	{
		Month firstMonth;

		public UltraMonthViewMulti()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.UserPaint, true);
			MonthDimensions = new Size(1, 1);
			CalendarInfo = new UltraCalendarInfo();
			firstMonth = new Month(DateTime.Today.Year, DateTime.Today.Month);
		}

		/// <summary>
		/// These five settings are only stored in this stub and nothing reads them, so focus, the
		/// month popup, month and week selection and alignment act the same whatever they hold,
		/// unlike the library's control.
		/// </summary>
		public bool AllowFocus { get; set; }
		public bool AllowMonthPopup { get; set; }
		public bool AllowMonthSelection { get; set; }
		public bool AllowWeekSelection { get; set; }
		public ContentAlignment CalendarAlign { get; set; }

		public Size MonthDimensions { get; set; }

		public Month FirstMonth
		{
			get { return firstMonth; }
			set { firstMonth = value; Invalidate(); }
		}


		/// <summary>Each drawn month's box, or with days each of its days' boxes.</summary>
		IEnumerable<KeyValuePair<DateTime, Rectangle>> Boxes(bool days)
		{
			int cols = Math.Max(1, MonthDimensions.Width), rows = Math.Max(1, MonthDimensions.Height);
			int w = ClientSize.Width / cols, h = ClientSize.Height / rows;
			for (int m = 0; m < cols * rows; m++)
			{
				DateTime month = firstMonth.FirstDay.AddMonths(m);
				Rectangle r = new Rectangle((m % cols) * w, (m / cols) * h, w, h);
				if (!days) { yield return new KeyValuePair<DateTime, Rectangle>(month, r); continue; }
				int rowH = Math.Max(1, r.Height / 8), cellW = Math.Max(1, r.Width / 7), offset = (int)month.DayOfWeek;
				for (int d = 0; d < DateTime.DaysInMonth(month.Year, month.Month); d++)
					yield return new KeyValuePair<DateTime, Rectangle>(month.AddDays(d),
						new Rectangle(r.X + ((offset + d) % 7) * cellW, r.Y + rowH * (1 + (offset + d) / 7), cellW, rowH));
			}
		}

		public Day GetDayFromPoint(int x, int y)
		{
			foreach (KeyValuePair<DateTime, Rectangle> day in Boxes(true))
				if (day.Value.Contains(x, y)) return CalendarInfo.GetDay(day.Key, true);
			return null;
		}

		/// <summary>A left click on a day makes it the active and only selected day.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Day day = e.Button == MouseButtons.Left && CalendarInfo != null ? GetDayFromPoint(e.X, e.Y) : null;
			if (day != null)
			{
				CalendarInfo.SelectedDateRanges.Clear();
				CalendarInfo.SelectedDateRanges.Add(day);
				CalendarInfo.ActiveDay = day;
			}
			base.OnMouseDown(e);
		}

		bool HasAppointment(DateTime day)
		{
			if (CalendarInfo == null) return false;
			foreach (Appointment a in CalendarInfo.Appointments)
				if (a.IsOn(day)) return true;
			return false;
		}

		static Color Pick(Appearance a, Color fallback)
		{
			return a != null && !a.BackColor.IsEmpty ? a.BackColor : fallback;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			// Of the look, only AppointmentAppearance's back colour is drawn in this stub; the
			// other appearances, ViewStyle and DaysOfWeekLook change nothing, unlike the library,
			// which draws with them.
			Color shade = Pick(CalendarLook == null ? null : CalendarLook.AppointmentAppearance, Color.LightYellow);
			DateTimeFormatInfo fmt = CultureInfo.CurrentCulture.DateTimeFormat;
			using (Brush text = new SolidBrush(ForeColor))
			using (Brush fill = new SolidBrush(shade))
			{
				foreach (KeyValuePair<DateTime, Rectangle> month in Boxes(false))
					g.DrawString(month.Key.ToString("MMMM yyyy", fmt), Font, text, month.Value.X + 2, month.Value.Y);
				foreach (KeyValuePair<DateTime, Rectangle> day in Boxes(true))
				{
					Rectangle c = day.Value;
					if (HasAppointment(day.Key)) g.FillRectangle(fill, c);
					if (CalendarInfo != null && CalendarInfo.SelectedDateRanges.Contains(day.Key))
						g.DrawRectangle(SystemPens.Highlight, c.X, c.Y, c.Width - 1, c.Height - 1);
					g.DrawString(day.Key.Day.ToString(), Font, text, c.X, c.Y);
				}
			}
		}
	}
}
