using System;

namespace AlroNor.SQL
{	
	/// <summary>
	/// This is the flag used to determine the order of the terms after it is sorted.
	/// </summary>
	[Serializable()]
	public enum OrderBy
	{
		/// <summary>
		/// None is zero, so an unset OrderBy adds no sort direction.
		/// </summary>
		None = 0,
		Descending = 1,
		Ascending = 2
	}					
}
