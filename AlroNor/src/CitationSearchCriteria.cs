/*
 * Holds the settings for a citation search as plain settable values: title text, an array of
 * author names, an optional publication type and two flags. Nothing here validates, combines or
 * applies them.
 */
namespace AlroNor
{
	/// <summary>
	/// Summary description for CitationSearchCriteria.
	/// </summary>
	public class CitationSearchCriteria
	{
		public CitationSearchCriteria()
		{
            // New criteria require every listed author by default, while the title flag keeps its
            // default of false.
            AllAuthorsMustBePresent = true;
		}

		//instance variables
		protected string title_;
		protected string[] authors_;
		protected bool allAuthorsMustBePresent_;
		protected bool titleMustStartWithTitleText_;
		/// <summary>
		/// The nullable wrapper lets the publication type be left unset.
		/// </summary>
		protected AlroNor.NullableTypes.NullableInt32 publicationType_;

		//properties
		public string Title
		{
			get {return title_;}
			set {title_ = value;}
		}

		public string[] Authors
		{
			get {return authors_;}
			set {authors_ = value;}
		}
		public AlroNor.NullableTypes.NullableInt32 PublicationType
		{
			get {return publicationType_;}
			set {publicationType_ = value;}
		}

        public bool AllAuthorsMustBePresent
        {
            get {return allAuthorsMustBePresent_;}
            set {allAuthorsMustBePresent_ = value;}
        }
		public bool TitleMustStartWithTitleText
		{
			get {return titleMustStartWithTitleText_;}
			set {titleMustStartWithTitleText_ = value;}
		}

		}
	
}
