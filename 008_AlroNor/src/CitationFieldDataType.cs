namespace AlroNor{
	public enum CitationFieldDataType{
		/// <summary>
		/// Unknown is -1 so that zero stays a real kind; a default-initialised field reads as
		/// MultiColumnDataType, not Unknown.
		/// </summary>
		Unknown = -1,
		MultiColumnDataType = 0,
		Text = 1,
		AuthorList = 2,
		URL = 3,
		PageRange = 4,
		ISBN = 5,
		DateReference = 6
	}
}
