namespace AlroNor.XML
{
	public enum XMLNullability
	{
		/// <summary>
		/// Zero allows empty content, so an unset value is the permissive option.
		/// </summary>
		CanBeEmpty = 0,
		MustBeNonEmpty = 1	
	}
}
