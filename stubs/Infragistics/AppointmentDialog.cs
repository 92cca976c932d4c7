// Stand-in for Infragistics UltraWinSchedule's appointment dialog (AppointmentDialog), an outside
// library no registry serves: a plain form that edits an appointment's subject, start, end and
// all-day flag; OK writes them back and adds a new appointment to the calendar.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Edits only the subject, start, end and all-day flag, whereas the UltraWinSchedule dialog
	/// also offers fields such as location, reminder and description.
	/// </summary>
	public class AppointmentDialog : Form
	{
		readonly UltraCalendarInfo calendarInfo;
		readonly Appointment appointment;
		readonly bool existing;
		readonly TextBox txtSubject = new TextBox();
		readonly DateTimePicker dtpStart = new DateTimePicker(), dtpEnd = new DateTimePicker();
		readonly CheckBox chkAllDay = new CheckBox();

		public AppointmentDialog(UltraCalendarInfo calendarInfo, Appointment appointment, bool isExistingAppointment)
		{
			this.calendarInfo = calendarInfo;
			this.appointment = appointment;
			existing = isExistingAppointment;
			Text = (appointment.Subject == "" ? "Untitled" : appointment.Subject) + " - Appointment";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(330, 150);
			txtSubject.Name = "txtSubject";
			txtSubject.Text = appointment.Subject;
			dtpStart.Name = "dtpStart";
			dtpEnd.Name = "dtpEnd";
			foreach (DateTimePicker p in new[] { dtpStart, dtpEnd })
			{
				p.Format = DateTimePickerFormat.Custom;
				p.CustomFormat = "yyyy-MM-dd HH:mm";
			}
			dtpStart.Value = appointment.StartDateTime;
			dtpEnd.Value = appointment.EndDateTime;
			chkAllDay.Name = "chkAllDay";
			chkAllDay.Text = "All day event";
			chkAllDay.Checked = appointment.AllDayEvent;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ok.Click += OnOk;
			AcceptButton = ok;
			CancelButton = cancel;
			int y = 10;
			foreach (Control[] row in new[] {
				new Control[] { new Label { Text = "Subject:" }, txtSubject },
				new Control[] { new Label { Text = "Start time:" }, dtpStart },
				new Control[] { new Label { Text = "End time:" }, dtpEnd },
				new Control[] { chkAllDay, ok, cancel } })
			{
				for (int i = 0; i < row.Length; i++)
				{
					row[i].SetBounds(i == 0 ? 10 : row.Length == 2 ? 90 : 90 + (i - 1) * 120, y, i == 0 ? 80 : row.Length == 2 ? 230 : 110, 23);
					Controls.Add(row[i]);
				}
				y += 30;
			}
		}

		void OnOk(object sender, EventArgs e)
		{
			appointment.Subject = txtSubject.Text;
			appointment.AllDayEvent = chkAllDay.Checked;
			DateTime start = chkAllDay.Checked ? dtpStart.Value.Date : dtpStart.Value, end = chkAllDay.Checked ? dtpEnd.Value.Date : dtpEnd.Value;
			appointment.StartDateTime = start;
			appointment.EndDateTime = end < start ? start : end;
			if (existing)
				calendarInfo.OnChanged(PropertyIds.Appointments);
			else
				calendarInfo.Appointments.Add(appointment);
		}
	}
}
