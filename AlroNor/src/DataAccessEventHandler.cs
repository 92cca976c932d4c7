/*
 * Event signature that passes a sender with its DataAccessEventArgs for data access events.
 */
namespace AlroNor{
	public delegate void DataAccessEventHandler(object sender,DataAccessEventArgs args);
}
