// Stand-in for Infragistics UltraWinSchedule's calendar data (UltraCalendarInfo, Appointment, Day,
// the selection): only the members the suite calls, written from its callers. Appointments are kept
// in memory and saved to and loaded from a plain XML file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Infragistics.Win.UltraWinSchedule
{
	public enum CalendarInfoCategories { All }

	public enum PropertyIds { Appointments, SelectedDateRanges }

	public class PropChangeInfo
	{
		public PropertyIds PropId;
		public PropChangeInfo(PropertyIds propId) { PropId = propId; }
	}

	public class CalendarInfoChangedEventArgs : EventArgs
	{
		public PropChangeInfo PropChangeInfo;
		public CalendarInfoChangedEventArgs(PropChangeInfo info) { PropChangeInfo = info; }
	}

	public delegate void CalendarInfoChangedEventHandler(object sender, CalendarInfoChangedEventArgs e);

	public class AppointmentEventArgs : EventArgs
	{
		public readonly Appointment Appointment;
		public AppointmentEventArgs(Appointment appointment) { Appointment = appointment; }
	}

	public delegate void AppointmentEventHandler(object sender, AppointmentEventArgs e);

	public class AppointmentAction
	{
		public string Command = "";
		public bool Enabled = true;
	}

	public class Appointment
	{
		public DateTime StartDateTime;
		public DateTime EndDateTime;
		public string Subject = "";
		public bool AllDayEvent;
		public bool Locked;
		public readonly AppointmentAction Action = new AppointmentAction();
		public readonly Infragistics.Win.Appearance Appearance = new Infragistics.Win.Appearance();
		internal UltraCalendarInfo Owner;

		public Appointment(DateTime start, DateTime end)
		{
			StartDateTime = start;
			EndDateTime = end;
		}

		/// <summary>Whether it is in its calendar's SelectedAppointments.</summary>
		public bool Selected
		{
			get { return Owner != null && Owner.SelectedAppointments.Contains(this); }
			set
			{
				if (Owner == null || value == Selected) return;
				if (value) Owner.SelectedAppointments.Add(this);
				else Owner.SelectedAppointments.Remove(this);
			}
		}

		/// <summary>Whether it falls on the day of date (an appointment ending at midnight ends the day before).</summary>
		internal bool IsOn(DateTime date)
		{
			return StartDateTime < date.Date.AddDays(1) && (EndDateTime > date.Date || StartDateTime >= date.Date);
		}
	}

	/// <summary>A calendar day; Selected puts it in its calendar's SelectedDateRanges.</summary>
	public class Day
	{
		readonly UltraCalendarInfo owner;
		internal Day(UltraCalendarInfo owner, DateTime date) { this.owner = owner; Date = date.Date; }
		public DateTime Date { get; private set; }
		public bool Selected
		{
			get { return owner.SelectedDateRanges.Contains(Date); }
			set { if (value) owner.SelectedDateRanges.Add(Date); else owner.SelectedDateRanges.Remove(Date); }
		}
	}

	/// <summary>Appointments picked out of the calendar, in order of their start.</summary>
	public class AppointmentsSubsetCollection : IEnumerable
	{
		readonly List<Appointment> items;
		internal AppointmentsSubsetCollection(IEnumerable<Appointment> appointments)
		{
			items = new List<Appointment>(appointments);
			items.Sort((a, b) => a.StartDateTime.CompareTo(b.StartDateTime));
		}
		public int Count { get { return items.Count; } }
		public Appointment this[int index] { get { return items[index]; } }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>The selected appointments; each change raises AfterSelectedAppointmentsChange.</summary>
	public class SelectedAppointmentsCollection : CollectionBase
	{
		readonly UltraCalendarInfo owner;
		internal SelectedAppointmentsCollection(UltraCalendarInfo owner) { this.owner = owner; }
		public Appointment this[int index] { get { return (Appointment)InnerList[index]; } }
		public void Add(Appointment appointment) { if (!Contains(appointment)) List.Add(appointment); }
		internal bool Contains(Appointment appointment) { return InnerList.Contains(appointment); }
		internal void Remove(Appointment appointment) { if (Contains(appointment)) List.Remove(appointment); }
		protected override void OnInsertComplete(int index, object value) { owner.OnSelectionChanged(); }
		protected override void OnRemoveComplete(int index, object value) { owner.OnSelectionChanged(); }
		protected override void OnClearComplete() { owner.OnSelectionChanged(); }
	}

	/// <summary>The selected days; each change raises CalendarInfoChanged (SelectedDateRanges).</summary>
	public class SelectedDateRangesCollection
	{
		readonly UltraCalendarInfo owner;
		readonly List<DateTime> dates = new List<DateTime>();
		internal SelectedDateRangesCollection(UltraCalendarInfo owner) { this.owner = owner; }
		public int Count { get { return dates.Count; } }
		internal DateTime this[int index] { get { return dates[index]; } }
		public void Add(Day day) { Add(day.Date); }
		public void Add(DateTime date)
		{
			if (!Contains(date)) dates.Add(date.Date);
			owner.OnChanged(PropertyIds.SelectedDateRanges);
		}
		public void Clear()
		{
			dates.Clear();
			owner.OnChanged(PropertyIds.SelectedDateRanges);
		}
		internal bool Contains(DateTime date) { return dates.Contains(date.Date); }
		internal void Remove(DateTime date)
		{
			dates.Remove(date.Date);
			owner.OnChanged(PropertyIds.SelectedDateRanges);
		}
	}

	public class EventManager
	{
		public bool AllEventsEnabled = true;
	}

	public class AppointmentsCollection : IEnumerable
	{
		private readonly ArrayList items_ = new ArrayList();
		private readonly UltraCalendarInfo owner_;

		internal AppointmentsCollection(UltraCalendarInfo owner) { owner_ = owner; }

		public int Count { get { return items_.Count; } }

		public Appointment this[int index] { get { return (Appointment)items_[index]; } }

		public Appointment Add(Appointment appointment)
		{
			items_.Add(appointment);
			appointment.Owner = owner_;
			owner_.OnChanged(PropertyIds.Appointments);
			owner_.OnAdded(appointment);
			return appointment;
		}

		/// <summary>Removes the appointment, and so takes it out of the selection.</summary>
		public void Remove(Appointment appointment)
		{
			items_.Remove(appointment);
			owner_.SelectedAppointments.Remove(appointment);
			owner_.OnChanged(PropertyIds.Appointments);
			owner_.OnRemoved();
		}

		/// <summary>Adds an appointment from start to end with its subject.</summary>
		public Appointment Add(DateTime start, DateTime end, string subject)
		{
			Appointment a = new Appointment(start, end);
			a.Subject = subject;
			return Add(a);
		}

		public void Clear()
		{
			items_.Clear();
			owner_.SelectedAppointments.Clear();
			owner_.OnChanged(PropertyIds.Appointments);
		}

		public IEnumerator GetEnumerator() { return items_.GetEnumerator(); }
	}

	public class UltraCalendarInfo
	{
		public readonly EventManager EventManager = new EventManager();
		public readonly AppointmentsCollection Appointments;
		public readonly SelectedAppointmentsCollection SelectedAppointments;
		public readonly SelectedDateRangesCollection SelectedDateRanges;
		public event CalendarInfoChangedEventHandler CalendarInfoChanged;
		public event EventHandler AfterSelectedAppointmentsChange;
		public event EventHandler AfterAppointmentRemoved;
		public event AppointmentEventHandler AfterAppointmentAdded;
		/// <summary>Any change the views draw, whether events are enabled or not.</summary>
		internal event EventHandler Redraw;
		Day activeDay;

		public UltraCalendarInfo()
		{
			Appointments = new AppointmentsCollection(this);
			SelectedAppointments = new SelectedAppointmentsCollection(this);
			SelectedDateRanges = new SelectedDateRangesCollection(this);
		}

		/// <summary>The day the views work on (today until set).</summary>
		public Day ActiveDay
		{
			get { return activeDay ?? (activeDay = GetDay(DateTime.Today, true)); }
			set { activeDay = value; if (Redraw != null) Redraw(this, EventArgs.Empty); }
		}

		public Day GetDay(DateTime date, bool create)
		{
			// The create argument is ignored here and every call makes a new Day. UltraWinSchedule
			// instead hands back the calendar's own Day for the date, and with create false it may
			// return null.
			return new Day(this, date);
		}

		/// <summary>The appointments that fall between start and end.</summary>
		public AppointmentsSubsetCollection GetAppointmentsInRange(DateTime start, DateTime end)
		{
			List<Appointment> found = new List<Appointment>();
			foreach (Appointment a in Appointments)
				if (a.StartDateTime <= end && (a.EndDateTime > start || a.StartDateTime >= start))
					found.Add(a);
			return new AppointmentsSubsetCollection(found);
		}

		/// <summary>A new appointment from start to end in the appointment dialog, added on OK.</summary>
		public void DisplayAppointmentDialog(DateTime start, DateTime end, bool allDay)
		{
			Appointment appointment = new Appointment(start, end);
			appointment.AllDayEvent = allDay;
			using (AppointmentDialog dialog = new AppointmentDialog(this, appointment, false))
				dialog.ShowDialog();
		}

		internal void OnAdded(Appointment appointment)
		{
			if (EventManager.AllEventsEnabled && AfterAppointmentAdded != null)
				AfterAppointmentAdded(this, new AppointmentEventArgs(appointment));
		}

		internal void OnRemoved()
		{
			if (EventManager.AllEventsEnabled && AfterAppointmentRemoved != null)
				AfterAppointmentRemoved(this, EventArgs.Empty);
		}

		internal void OnSelectionChanged()
		{
			if (Redraw != null) Redraw(this, EventArgs.Empty);
			if (EventManager.AllEventsEnabled && AfterSelectedAppointmentsChange != null)
				AfterSelectedAppointmentsChange(this, EventArgs.Empty);
		}

		/// <summary>The month that holds date.</summary>
		public Month GetMonth(DateTime date)
		{
			return new Month(date.Year, date.Month);
		}

		internal void OnChanged(PropertyIds propId)
		{
			if (Redraw != null) Redraw(this, EventArgs.Empty);
			if (EventManager.AllEventsEnabled && CalendarInfoChanged != null)
				CalendarInfoChanged(this, new CalendarInfoChangedEventArgs(new PropChangeInfo(propId)));
		}

		public void Save(string fileName, CalendarInfoCategories categories)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("Calendar");
			doc.AppendChild(root);
			foreach (Appointment a in Appointments)
			{
				XmlElement e = doc.CreateElement("Appointment");
				e.SetAttribute("Start", XmlConvert.ToString(a.StartDateTime, XmlDateTimeSerializationMode.RoundtripKind));
				e.SetAttribute("End", XmlConvert.ToString(a.EndDateTime, XmlDateTimeSerializationMode.RoundtripKind));
				e.SetAttribute("Subject", a.Subject);
				e.SetAttribute("AllDayEvent", XmlConvert.ToString(a.AllDayEvent));
				e.SetAttribute("Locked", XmlConvert.ToString(a.Locked));
				e.SetAttribute("Command", a.Action.Command);
				e.SetAttribute("Enabled", XmlConvert.ToString(a.Action.Enabled));
				root.AppendChild(e);
			}
			doc.Save(fileName);
		}

		/// <summary>
		/// Replaces the appointments with those of the file; a missing file throws
		/// FileNotFoundException.
		/// </summary>
		public void Load(string fileName, CalendarInfoCategories categories)
		{
			if (!File.Exists(fileName))
				throw new FileNotFoundException("Calendar file not found", fileName);
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			bool enabled = EventManager.AllEventsEnabled;
			EventManager.AllEventsEnabled = false;
			try
			{
				Appointments.Clear();
				foreach (XmlElement e in doc.DocumentElement.SelectNodes("Appointment"))
				{
					Appointment a = new Appointment(
						XmlConvert.ToDateTime(e.GetAttribute("Start"), XmlDateTimeSerializationMode.RoundtripKind),
						XmlConvert.ToDateTime(e.GetAttribute("End"), XmlDateTimeSerializationMode.RoundtripKind));
					a.Subject = e.GetAttribute("Subject");
					a.AllDayEvent = XmlConvert.ToBoolean(e.GetAttribute("AllDayEvent"));
					a.Locked = XmlConvert.ToBoolean(e.GetAttribute("Locked"));
					a.Action.Command = e.GetAttribute("Command");
					a.Action.Enabled = XmlConvert.ToBoolean(e.GetAttribute("Enabled"));
					Appointments.Add(a);
				}
			}
			finally
			{
				EventManager.AllEventsEnabled = enabled;
			}
		}
	}
}
