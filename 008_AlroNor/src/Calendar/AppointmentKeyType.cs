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
		ClassLab = 4
	}
}
