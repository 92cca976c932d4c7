/*
 * Event signature that reports a sender and the ID of the changed class.
 */
namespace AlroNor.GlobalEvents
{
	public delegate void ClassChangedHandler(object sender, int classID);
}
