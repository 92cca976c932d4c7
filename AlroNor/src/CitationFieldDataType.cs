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
		DateReference = 6,
		/// <summary>
		/// The names the editors and the style files use; String and Author name the same kinds as
		/// Text and AuthorList.
		/// </summary>
		String = Text,
		Author = AuthorList,
		None = 7,
		Date = 8,
		Int = 9,
		DateTime = 10
	}
}
