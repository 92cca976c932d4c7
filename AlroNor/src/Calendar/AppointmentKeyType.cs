namespace AlroNor.Calendar
{
	/// <summary>
	/// A default AppointmentKeyType is GenericAppointment, since it holds zero.
	/// </summary>
	public enum AppointmentKeyType
	{
		GenericAppointment = 0,
		ClassLecture = 1,
		Assignment = 2,
		AssignmentTask = 3,
		ClassLab = 4,
		/// <summary>
		/// The shorter names the calendar and the org center read. A key written with either name
		/// of a value is parsed back by that same name.
		/// </summary>
		Generic = GenericAppointment,
		Task = AssignmentTask
	}
}
