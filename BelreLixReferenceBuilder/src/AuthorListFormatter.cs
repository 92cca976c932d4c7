/*
 * Formats an array of author names into one string, optionally abbreviating given names, dropping
 * them, swapping to first-name-first order and truncating with an et-al suffix, then joins the
 * result through the base ListFormatter delimiter logic. Names are expected as 'Last, Given'
 * pairs, and each step leaves alone any entry that does not split into exactly two parts.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using CalvaZo;
using AlroNor.NullableTypes;
using AlroNor.XML;

namespace BelreLix.ReferenceBuilder
{
	public class AuthorListFormatter : ListFormatter
	{
		public NullableInt32 TruncateToNumAuthors;
		public string EtAlText;
		public bool EnforceFirstNameFirstSyntax;
		public bool LeaveLastNameFirstForFirstAuthor;
		public bool AbbreviateGivenNames;
		public bool ShowLastNameOnlyIfPossible;

		public AuthorListFormatter(XmlNode node) : base( node )
		{	
			EtAlText = XMLUtils.GetStringAttribute( node, "EtAlText", false );
			TruncateToNumAuthors = XMLUtils.GetIntAttribute( node, "TruncateToNumAuthors", false );

			// Can't have one without the other
			if( EtAlText != null || TruncateToNumAuthors != null )
			{
				if( EtAlText == null || TruncateToNumAuthors == null ) 
				{
					throw new Exception( "Cannot supply EtAlText or TruncateToNumAuthors without specifying the other" );
				}
			}

			this.AbbreviateGivenNames = (bool)XMLUtils.GetBoolAttribute( node, "AbbreviateGivenNames", false, false );
			this.ShowLastNameOnlyIfPossible = (bool)XMLUtils.GetBoolAttribute( node, "ShowLastNameOnlyIfPossible", false, false );
			this.EnforceFirstNameFirstSyntax = (bool)XMLUtils.GetBoolAttribute( node, "EnforceFirstNameFirstSyntax", false, false );
			this.LeaveLastNameFirstForFirstAuthor = (bool)XMLUtils.GetBoolAttribute( node, "LeaveLastNameFirstForFirstAuthor", false, false );

			// Leaving the first author last-name-first only has meaning when the swap to
			// first-name-first order is applied.
			if( LeaveLastNameFirstForFirstAuthor && !EnforceFirstNameFirstSyntax )
			{
				throw new Exception( "You cannot have LeaveLastNameFirstForFirstAuthor=true when EnforceFirstNameFirstSyntax=false" );
			}
		}
		
		/// <summary>
		/// Steps run in a fixed order and write back into the caller's authors array: abbreviation,
		/// then last-name-only, then the swap, so once ShowLastNameOnlyIfPossible removes the comma
		/// the swap finds one part and leaves the name alone.
		/// </summary>
		public override string FormatList( string[] authors )
		{
			string rtn = null;
			try
			{
				if( this.AbbreviateGivenNames )
				{
					for( int i = 0 ; i < authors.Length ; i++ )
					{
						string[] nameParts = StringUtils.SplitCommaSeparatedList( authors[i] );
						if( nameParts.Length == 2 )
						{
							// Each run of two or more letters, optionally followed by a period,
							// becomes its first letter plus a period, so a given-name part 'John
							// Paul' becomes 'J. P.' while an existing initial 'J.' is kept.
							authors[i] = nameParts[0] + ", " + Regex.Replace( nameParts[1], "([a-zA-Z])[a-zA-Z]+\\.?", "$1." ).Trim();
						}
					}
				}

				if( this.ShowLastNameOnlyIfPossible )
				{
					for( int i = 0 ; i < authors.Length ; i++ )
					{
						string[] nameParts = StringUtils.SplitCommaSeparatedList( authors[i] );
						if( nameParts.Length == 2 )
						{
							authors[i] = nameParts[0];
						}
					}
				}

				if( this.EnforceFirstNameFirstSyntax )
				{
					for( int i = 0 ; i < authors.Length ; i++ )
					{
						if( this.LeaveLastNameFirstForFirstAuthor && i == 0 )
						{
							continue;
						}

						string[] nameParts = StringUtils.SplitCommaSeparatedList( authors[i] );
						if( nameParts.Length == 2 )
						{
							authors[i] = nameParts[1] + " " + nameParts[0];
						}
					}
				}

				// With five authors, TruncateToNumAuthors 3 and EtAlText ' et al.', the first
				// three are joined and ' et al.' appended; a list of three or fewer raises here,
				// which the catch reports and turns into an empty string.
				if( this.TruncateToNumAuthors != null )
				{
					if( (int)this.TruncateToNumAuthors >= authors.Length )
					{
						throw new Exception( "Cannot truncate a list of length " + authors.Length + " to a length of " + this.TruncateToNumAuthors );
					}

					string[] truncatedList = new string[ (int)this.TruncateToNumAuthors ];
					Array.Copy( authors, truncatedList, truncatedList.Length );
					rtn = base.FormatList( truncatedList ) + this.EtAlText;
				}
				else
				{
					rtn = base.FormatList( authors );
				}
			}
			catch( Exception exception )
			{
				ErrorReportForm.ShowDialog( String.Empty, exception  );
				rtn = String.Empty;
			}

			return rtn;
		}
	}
}
