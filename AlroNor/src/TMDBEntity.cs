/*
 * Kinds of stored entity: term, class, assignment, and an assignment's resources or URLs.
 */
namespace AlroNor{
	public enum TMDBEntity{
		Term = 0,
		Class = 1,
		Assignment = 2,
		AssignmentResource = 3,
		AssignmentURLS = 4
	}
        
}
