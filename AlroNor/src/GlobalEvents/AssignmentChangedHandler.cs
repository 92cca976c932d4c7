/*
 * Event signature that reports a sender and the changed assignment's appointment ID.
 */
namespace AlroNor.GlobalEvents
{
	public delegate void AssignmentChangedHandler(object sender, int appointmentID);
}
