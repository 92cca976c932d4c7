// Stand-in for Infragistics UltraWinSchedule's calendar data (UltraCalendarInfo, Appointment):
// only the members the suite calls, written from its callers. Appointments are kept in memory and
// saved to and loaded from a plain XML file.
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Infragistics.Win.UltraWinSchedule
{
	public enum CalendarInfoCategories { All }

	public enum PropertyIds { Appointments }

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

		public Appointment(DateTime start, DateTime end)
		{
			StartDateTime = start;
			EndDateTime = end;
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
			owner_.OnChanged(PropertyIds.Appointments);
			return appointment;
		}

		public void Remove(Appointment appointment)
		{
			items_.Remove(appointment);
			owner_.OnChanged(PropertyIds.Appointments);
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
			owner_.OnChanged(PropertyIds.Appointments);
		}

		public IEnumerator GetEnumerator() { return items_.GetEnumerator(); }
	}

	public class UltraCalendarInfo
	{
		public readonly EventManager EventManager = new EventManager();
		public readonly AppointmentsCollection Appointments;
		public event CalendarInfoChangedEventHandler CalendarInfoChanged;

		public UltraCalendarInfo()
		{
			Appointments = new AppointmentsCollection(this);
		}

		/// <summary>The month that holds date.</summary>
		public Month GetMonth(DateTime date)
		{
			return new Month(date.Year, date.Month);
		}

		internal void OnChanged(PropertyIds propId)
		{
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
