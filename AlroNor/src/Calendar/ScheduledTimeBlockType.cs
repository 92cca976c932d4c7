/*
 * Kinds of scheduled time block: a class lecture (0) or a lab (1).
 */
namespace AlroNor.Calendar
{
	public enum ScheduledTimeBlockType
	{
		ClassLecture = 0,
		Lab = 1
	}
}
