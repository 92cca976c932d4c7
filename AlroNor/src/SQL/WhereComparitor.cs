/*
 * Serializable operators for a WHERE condition, from plain comparisons through IN, LIKE, CONTAINS
 * and EXISTS; None is 0.
 */
using System;

namespace AlroNor.SQL
{
	[Serializable()]
	public enum WhereComparitor
	{
		None = 0,
		Between = 1,
		GreaterThanOrEqualTo = 2,
		LessThanOrEqualTo = 3,
		GreaterThan = 4,
		LessThan = 5,
		Equals = 6,
		NotEquals = 7,
		IN = 8,
		Like = 9,
		Contains = 10,
		Exists = 11,
		PrecompiledCondition = 12

	}
}
