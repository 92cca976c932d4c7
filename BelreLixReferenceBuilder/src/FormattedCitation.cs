/*
 * Holds the result of formatting one citation: the style and publication type used, the citation
 * key, the title and authors copied from the row, the formatted RTF text and an error log.
 * ReferenceFormats creates and fills it. The style and publication type are fixed at construction;
 * the rest are set afterwards.
 */
namespace BelreLix.ReferenceBuilder
{
	public class FormattedCitation
	{
		protected Style style_;
		protected string publicationType_;
		protected int citationKey_;

		/// <summary>
		/// Backing store for both CitationRTF and SortString.
		/// </summary>
		protected string endReference_;
		protected string inTextReference_;
		protected string citationTitle_;
		protected string authors_;

		protected FormatterErrorLog errorLog_;

		public FormattedCitation(Style style, string pubType)
		{
			style_ = style;
			publicationType_ = pubType;
		}

		/// <summary>
		/// Used for in-text citations, so PublicationType stays null.
		/// </summary>
		public FormattedCitation(Style style)
		{
			style_ = style;
		}

		public int CitationKey
		{
			get 
			{ 
				return citationKey_; 
			}
			set 
			{ 
				citationKey_ = value; 
			}
		}

		public string CitationTitle
		{
			get 
			{ 
				return citationTitle_; 
			}
			set 
			{ 
				citationTitle_ = value; 
			}
		}

		public string Authors
		{
			get 
			{ 
				return authors_; 
			}
			set 
			{ 
				authors_ = value; 
			}
		}

		public FormatterErrorLog ErrorLog
		{
			get 
			{ 
				return errorLog_; 
			}
			set 
			{ 
				errorLog_ = value; 
			}
		}

		public Style Style
		{
			get 
			{ 
				return style_; 
			}
		}

		public string PublicationType
		{
			get 
			{ 
				return publicationType_; 
			}
		}

		public string CitationRTF
		{
			get 
			{ 
				return endReference_; 
			}
			set 
			{ 
				endReference_ = value; 
			}
		}

		/// <summary>
		/// Returns the same RTF text as CitationRTF, so sorting compares the formatted output,
		/// markup included.
		/// </summary>
		public string SortString
		{
			get
			{
				return endReference_;
			}
		}
	}
}
