/*
 * Static publish point for class and assignment change and delete notifications. Each Raise method
 * passes the ID, with a null sender, to the attached handlers and does nothing when none are
 * attached.
 */
namespace AlroNor.GlobalEvents
{
	public class OrgCenterGlobalEvents
	{
		public static event AssignmentChangedHandler AssignmentChanged;
		public static event ClassChangedHandler ClassChanged;
		public static event ClassChangedHandler ClassDeleted;
		public static event AssignmentChangedHandler AssignmentDeleted;

		public static void RaiseClassChangedEvent(int classID)
		{
			if(ClassChanged != null)
				ClassChanged(null, classID);
		}

		public static void RaiseClassDeletedEvent(int classID)
		{
			if(ClassDeleted != null)
				ClassDeleted(null, classID);
		}

		public static void RaiseAssignmentChangedEvent(int assignmentID)
		{
			if(AssignmentChanged != null)
				AssignmentChanged(null, assignmentID);
		}

		public static void RaiseAssignmentDeletedEvent(int classID)
		{
			if(AssignmentDeleted != null)
				AssignmentDeleted(null, classID);
		}
	}
}
