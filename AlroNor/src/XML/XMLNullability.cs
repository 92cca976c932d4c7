namespace AlroNor.XML
{
	public enum XMLNullability
	{
		/// <summary>
		/// Zero allows empty content, so an unset value is the permissive option.
		/// </summary>
		CanBeEmpty = 0,
		MustBeNonEmpty = 1,
		/// <summary>
		/// The attribute must be present, but "" is a value (a delimiter may be empty).
		/// </summary>
		NotNull = CanBeEmpty
	}
}
