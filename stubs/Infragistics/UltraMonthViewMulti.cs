// Stand-in for Infragistics UltraWinSchedule's multi-month view (UltraMonthViewMulti) and its
// look (UltraCalendarLook, Infragistics.Win.Appearance), an outside library no registry serves:
// a plain control that draws MonthDimensions months from FirstMonth and shades the days its
// calendar data's appointments cover.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>Colours of a drawn part.</summary>
	public class Appearance
	{
		public Color BackColor = Color.Empty;
		public Color BackColorDisabled = Color.Empty;
		public Color ForeColor = Color.Empty;
		public Color ForeColorDisabled = Color.Empty;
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

	/// <summary>The appearances a calendar view draws with.</summary>
	public class UltraCalendarLook
	{
		public Appearance AppointmentAppearance { get; set; }
		public Appearance DayWithActivityAppearance { get; set; }
		public Appearance HolidayAppearance { get; set; }
		public Appearance MonthDayAppearance { get; set; }
		public Appearance MonthHeaderAppearance { get; set; }
		public Appearance SelectedDayAppearance { get; set; }
	}

	/// <summary>Several months side by side; days with appointments are shaded.</summary>
	public class UltraMonthViewMulti : Control, ISupportInitialize
	{
		UltraCalendarInfo calendarInfo;
		Month firstMonth;

		public UltraMonthViewMulti()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.UserPaint, true);
			MonthDimensions = new Size(1, 1);
			CalendarInfo = new UltraCalendarInfo();
			firstMonth = new Month(DateTime.Today.Year, DateTime.Today.Month);
		}

		public bool AllowFocus { get; set; }
		public bool AllowMonthPopup { get; set; }
		public bool AllowMonthSelection { get; set; }
		public bool AllowWeekSelection { get; set; }
		public ContentAlignment CalendarAlign { get; set; }
		public UltraCalendarLook CalendarLook { get; set; }

		public Size MonthDimensions { get; set; }

		public UltraCalendarInfo CalendarInfo
		{
			get { return calendarInfo; }
			set
			{
				if (calendarInfo != null) calendarInfo.CalendarInfoChanged -= OnCalendarInfoChanged;
				calendarInfo = value;
				if (calendarInfo != null) calendarInfo.CalendarInfoChanged += OnCalendarInfoChanged;
				Invalidate();
			}
		}

		public Month FirstMonth
		{
			get { return firstMonth; }
			set { firstMonth = value; Invalidate(); }
		}

		public void BeginInit() { }
		public void EndInit() { }

		void OnCalendarInfoChanged(object sender, CalendarInfoChangedEventArgs e) { Invalidate(); }

		bool HasAppointment(DateTime day)
		{
			if (calendarInfo == null) return false;
			foreach (Appointment a in calendarInfo.Appointments)
				if (a.StartDateTime.Date <= day && day <= a.EndDateTime.Date) return true;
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
			int months = Math.Max(1, MonthDimensions.Width * Math.Max(1, MonthDimensions.Height));
			int cols = Math.Max(1, MonthDimensions.Width);
			int w = ClientSize.Width / cols;
			int h = ClientSize.Height / Math.Max(1, MonthDimensions.Height);
			Color shade = Pick(CalendarLook == null ? null : CalendarLook.AppointmentAppearance, Color.LightYellow);
			DateTimeFormatInfo fmt = CultureInfo.CurrentCulture.DateTimeFormat;
			using (Brush text = new SolidBrush(ForeColor))
			using (Brush fill = new SolidBrush(shade))
			{
				DateTime first = firstMonth.FirstDay;
				for (int m = 0; m < months; m++)
				{
					DateTime month = first.AddMonths(m);
					Rectangle r = new Rectangle((m % cols) * w, (m / cols) * h, w, h);
					int rowH = Math.Max(1, r.Height / 8), cellW = Math.Max(1, r.Width / 7);
					g.DrawString(month.ToString("MMMM yyyy", fmt), Font, text, r.X + 2, r.Y);
					int offset = (int)month.DayOfWeek;
					int days = DateTime.DaysInMonth(month.Year, month.Month);
					for (int d = 0; d < days; d++)
					{
						int cell = offset + d;
						Rectangle c = new Rectangle(r.X + (cell % 7) * cellW, r.Y + rowH * (1 + cell / 7), cellW, rowH);
						if (HasAppointment(month.AddDays(d))) g.FillRectangle(fill, c);
						g.DrawString((d + 1).ToString(), Font, text, c.X, c.Y);
					}
				}
			}
		}
	}
}
