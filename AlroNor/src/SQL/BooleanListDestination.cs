namespace AlroNor.SQL
{	
	/// <summary>
	/// This is used to determine where the string is going to be sent.
	/// SQLContains is for SQL contains searches against full text catalogs.
	/// IdiotProof is for boolean list to concatenated string.
	/// </summary>
	public enum BooleanListDestination
	{
		/// <summary>
		/// Values are explicit integers, so reordering members does not change their meaning; keep
		/// numbers stable when extending.
		/// </summary>
		SQLContains = 0,
		IdiotProof = 1,
		SQLLike = 2
	}
}
