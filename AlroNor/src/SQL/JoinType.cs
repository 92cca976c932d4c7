/*
 * Serializable kinds of SQL join: inner, left outer or right outer.
 */
using System;

namespace AlroNor.SQL
{	
	[Serializable()]
	public enum JoinType
	{
		Inner = 0,
		LeftOuter = 1,
		RightOuter = 2
	}
}
