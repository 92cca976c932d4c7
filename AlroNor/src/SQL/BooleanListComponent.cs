/*
 * Contract for objects that render themselves as a boolean list string for a given destination.
 */
namespace AlroNor.SQL
{	
	public interface BooleanListComponent
	{
		string ToBooleanListString(BooleanListDestination destination, object searchCondition_);
	}
}
