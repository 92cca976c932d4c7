// Stand-in for Infragistics UltraWinSchedule's day, week and month views (UltraDayView,
// UltraWeekView, UltraMonthViewSingle) and their events, an outside library no registry serves:
// plain controls that draw their days as boxes listing each day's appointments, select the
// appointment or day clicked, find them again under a point, and delete the selected appointments
// on the Delete key unless a Before... event cancels it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	public enum TimeSlotInterval { ThirtyMinutes = 1 }

	public enum WeekendDisplayStyleEnum { Compressed = 1 }

	public class CancelableAppointmentEventArgs : CancelEventArgs
	{
		public readonly Appointment Appointment;
		public CancelableAppointmentEventArgs(Appointment appointment) { Appointment = appointment; }
	}

	public class BeforeAppointmentResizedEventArgs : CancelableAppointmentEventArgs
	{
		public BeforeAppointmentResizedEventArgs(Appointment appointment) : base(appointment) { }
	}

	public class CancelableAppointmentsEventArgs : CancelEventArgs
	{
		public readonly AppointmentsSubsetCollection Appointments;
		public CancelableAppointmentsEventArgs(AppointmentsSubsetCollection appointments) { Appointments = appointments; }
	}

	public class BeforeAppointmentsDeletedEventArgs : CancelableAppointmentsEventArgs
	{
		public BeforeAppointmentsDeletedEventArgs(AppointmentsSubsetCollection appointments) : base(appointments) { }
	}

	public class BeforeAppointmentEditEventArgs : CancelEventArgs { }

	public class BeforeActivitiesDeletedEventArgs : CancelEventArgs { }

	public class MoreActivityIndicatorClickedEventArgs : EventArgs
	{
		public readonly Day Day;
		public MoreActivityIndicatorClickedEventArgs(Day day) { Day = day; }
	}

	public delegate void BeforeAppointmentEditedEventHandler(object sender, CancelableAppointmentEventArgs e);
	public delegate void BeforeAppointmentResizedEventHandler(object sender, BeforeAppointmentResizedEventArgs e);
	public delegate void BeforeAppointmentsMovedEventHandler(object sender, CancelableAppointmentsEventArgs e);
	public delegate void BeforeAppointmentsDeletedEventHandler(object sender, BeforeAppointmentsDeletedEventArgs e);
	public delegate void BeforeAppointmentEditEventHandler(object sender, BeforeAppointmentEditEventArgs e);
	public delegate void BeforeActivitiesDeletedEventHandler(object sender, BeforeActivitiesDeletedEventArgs e);
	public delegate void MoreActivityIndicatorClickedEventHandler(object sender, MoreActivityIndicatorClickedEventArgs e);

	/// <summary>
	/// A view of days (those after the first selected day, else the active day): a box a day with
	/// its date and a line an appointment; a day with more than fit shows "more..." at its foot.
	/// </summary>
	public abstract class ScheduleView : CalendarView
	{
		protected ScheduleView()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
				| ControlStyles.UserPaint | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			Appearance = new Appearance();
		}

		public UIElementBorderStyle BorderStyle { get; set; }
		public bool AutoAppointmentDialog { get; set; }
		public Appearance Appearance { get; set; }

		/// <summary>The days drawn, given the day the view is on, and in how many columns.</summary>
		protected abstract DateTime[] Days(DateTime shown);
		protected abstract int Columns { get; }
		protected virtual string DayTitle(DateTime day) { return day.ToString("ddd d MMM", CultureInfo.CurrentCulture); }
		protected virtual void OnMoreActivity(Day day) { }
		/// <summary>Whether a handler cancels deleting the selected appointments.</summary>
		protected abstract bool CancelDelete(AppointmentsSubsetCollection selected);

		protected static DateTime WeekStart(DateTime day)
		{
			int back = ((int)day.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7;
			return day.Date.AddDays(-back);
		}

		/// <summary>A new font of the appearance's size.</summary>
		protected Font ViewFont
		{
			get { return new Font(Font.FontFamily, Appearance.FontData.SizeInPoints > 0 ? Appearance.FontData.SizeInPoints : Font.SizeInPoints); }
		}

		class Box { public Rectangle Bounds; public DateTime Day; public Appointment Appointment; public bool More; }

		/// <summary>What is drawn where: each day's box, then its appointments' lines and any "more".</summary>
		List<Box> Boxes()
		{
			List<Box> boxes = new List<Box>();
			if (CalendarInfo == null) return boxes;
			DateTime shown = CalendarInfo.SelectedDateRanges.Count > 0 ? CalendarInfo.SelectedDateRanges[0] : CalendarInfo.ActiveDay.Date;
			DateTime[] days = Days(shown);
			int cols = Columns, rows = (days.Length + cols - 1) / cols, line;
			using (Font font = ViewFont) line = font.Height + 2;
			int w = ClientSize.Width / cols, h = ClientSize.Height / Math.Max(1, rows);
			for (int i = 0; i < days.Length; i++)
			{
				Rectangle r = new Rectangle((i % cols) * w, (i / cols) * h, w, h);
				boxes.Add(new Box { Bounds = r, Day = days[i] });
				AppointmentsSubsetCollection apts = CalendarInfo.GetAppointmentsInRange(days[i], days[i].AddDays(1).AddTicks(-1));
				int fit = Math.Max(0, (r.Height - line) / line);
				for (int a = 0; a < Math.Min(apts.Count, fit); a++)
				{
					bool more = a == fit - 1 && apts.Count > fit;
					boxes.Add(new Box { Bounds = new Rectangle(r.X + 2, r.Y + line * (a + 1), r.Width - 4, line - 1), Day = days[i], Appointment = more ? null : apts[a], More = more });
				}
			}
			return boxes;
		}

		Box BoxAt(int x, int y)
		{
			Box found = null;
			foreach (Box b in Boxes())
				if (b.Bounds.Contains(x, y)) found = b;
			return found;
		}

		public Day GetDayFromPoint(int x, int y)
		{
			Box b = BoxAt(x, y);
			return b == null ? null : CalendarInfo.GetDay(b.Day, true);
		}

		public Appointment GetAppointmentFromPoint(int x, int y)
		{
			Box b = BoxAt(x, y);
			return b == null ? null : b.Appointment;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			Appearance look = CalendarLook == null ? null : CalendarLook.AppointmentAppearance;
			using (Font font = ViewFont)
			using (Font bold = new Font(font, FontStyle.Bold))
			using (StringFormat trim = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter })
				foreach (Box b in Boxes())
				{
					Rectangle r = b.Bounds;
					if (b.Appointment == null && !b.More)
					{
						bool selected = CalendarInfo.SelectedDateRanges.Contains(b.Day);
						g.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Control, r.X, r.Y, r.Width, bold.Height + 2);
						g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
						g.DrawString(DayTitle(b.Day), bold, selected ? SystemBrushes.HighlightText : SystemBrushes.ControlText, new RectangleF(r.X + 2, r.Y + 1, r.Width - 4, bold.Height), trim);
						continue;
					}
					if (b.More)
					{
						g.DrawString("more...", font, SystemBrushes.HotTrack, r, trim);
						continue;
					}
					Appointment a = b.Appointment;
					Color back = !a.Appearance.BackColor.IsEmpty ? a.Appearance.BackColor : look != null && !look.BackColor.IsEmpty ? look.BackColor : Color.White;
					using (Brush fill = new SolidBrush(back))
					using (Brush text = new SolidBrush(a.Appearance.ForeColor.IsEmpty ? Color.Black : a.Appearance.ForeColor))
					{
						g.FillRectangle(fill, r);
						g.DrawRectangle(a.Selected ? Pens.Black : SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
						g.DrawString((a.AllDayEvent ? "" : a.StartDateTime.ToShortTimeString() + " ") + a.Subject, font, text, r, trim);
					}
				}
		}

		/// <summary>
		/// A left click selects the appointment under it (Ctrl adds it to the selection), or
		/// makes the day under it the active and only selected day; "more..." raises its event.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (press) e = new MouseEventArgs(e.Button, 1, e.X, e.Y, e.Delta);
			Box b = e.Button == MouseButtons.Left ? BoxAt(e.X, e.Y) : null;
			if (b != null)
			{
				Focus();
				if (b.More)
					OnMoreActivity(CalendarInfo.GetDay(b.Day, true));
				else if (b.Appointment != null)
				{
					if ((ModifierKeys & Keys.Control) == 0) CalendarInfo.SelectedAppointments.Clear();
					b.Appointment.Selected = true;
				}
				else
				{
					CalendarInfo.SelectedAppointments.Clear();
					CalendarInfo.ActiveDay = CalendarInfo.GetDay(b.Day, true);
					CalendarInfo.SelectedDateRanges.Clear();
					CalendarInfo.SelectedDateRanges.Add(b.Day);
				}
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Whether the message handled is a press that is no double click: Mono counts on the
		/// clicks of a double click until the button comes up over the control, which it does not
		/// when the double click opened a dialog, and reports the next presses as double clicks.
		/// </summary>
		bool press;

		protected override void WndProc(ref Message m)
		{
			press = m.Msg == 0x201;
			base.WndProc(ref m);
			press = false;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && CalendarInfo != null && CalendarInfo.SelectedAppointments.Count > 0)
			{
				List<Appointment> selected = new List<Appointment>();
				foreach (Appointment a in CalendarInfo.SelectedAppointments) selected.Add(a);
				if (!CancelDelete(new AppointmentsSubsetCollection(selected)))
					foreach (Appointment a in selected) CalendarInfo.Appointments.Remove(a);
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}
	}

	/// <summary>One day.</summary>
	public class UltraDayView : ScheduleView
	{
		public TimeSlotInterval TimeSlotInterval { get; set; }
		public event BeforeAppointmentEditedEventHandler BeforeAppointmentEdited;
		public event BeforeAppointmentResizedEventHandler BeforeAppointmentResized;
		public event BeforeAppointmentsMovedEventHandler BeforeAppointmentsMoved;
		public event BeforeAppointmentsDeletedEventHandler BeforeAppointmentsDeleted;

		protected override DateTime[] Days(DateTime shown) { return new[] { shown }; }
		protected override int Columns { get { return 1; } }
		protected override string DayTitle(DateTime day) { return day.ToLongDateString(); }

		protected override bool CancelDelete(AppointmentsSubsetCollection selected)
		{
			BeforeAppointmentsDeletedEventArgs e = new BeforeAppointmentsDeletedEventArgs(selected);
			if (BeforeAppointmentsDeleted != null) BeforeAppointmentsDeleted(this, e);
			return e.Cancel;
		}
	}

	/// <summary>A view of several days, whose "more..." and deletes raise the activity events.</summary>
	public abstract class ActivityView : ScheduleView
	{
		public event BeforeAppointmentEditEventHandler BeforeAppointmentEdit;
		public event MoreActivityIndicatorClickedEventHandler MoreActivityIndicatorClicked;
		public event BeforeActivitiesDeletedEventHandler BeforeActivitiesDeleted;

		protected override void OnMoreActivity(Day day)
		{
			if (MoreActivityIndicatorClicked != null) MoreActivityIndicatorClicked(this, new MoreActivityIndicatorClickedEventArgs(day));
		}

		protected override bool CancelDelete(AppointmentsSubsetCollection selected)
		{
			BeforeActivitiesDeletedEventArgs e = new BeforeActivitiesDeletedEventArgs();
			if (BeforeActivitiesDeleted != null) BeforeActivitiesDeleted(this, e);
			return e.Cancel;
		}
	}

	/// <summary>The week of the day shown.</summary>
	public class UltraWeekView : ActivityView
	{
		protected override DateTime[] Days(DateTime shown)
		{
			DateTime[] days = new DateTime[7];
			for (int i = 0; i < 7; i++) days[i] = WeekStart(shown).AddDays(i);
			return days;
		}
		protected override int Columns { get { return 7; } }
	}

	/// <summary>The six weeks from the week the month of the day shown begins in.</summary>
	public class UltraMonthViewSingle : ActivityView
	{
		public WeekendDisplayStyleEnum WeekendDisplayStyle { get; set; }

		protected override DateTime[] Days(DateTime shown)
		{
			DateTime[] days = new DateTime[42];
			for (int i = 0; i < 42; i++) days[i] = WeekStart(new DateTime(shown.Year, shown.Month, 1)).AddDays(i);
			return days;
		}
		protected override int Columns { get { return 7; } }
		protected override string DayTitle(DateTime day) { return day.Day == 1 ? day.ToString("d MMM", CultureInfo.CurrentCulture) : day.Day.ToString(); }
	}
}
