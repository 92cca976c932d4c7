/*
 * How the terms of a boolean list combine: AND, OR or NOR.
 */
namespace AlroNor.SQL
{
	public enum BooleanListType
	{
		AND = 0,
		OR = 1,
		NOR = 2,
	}
}
