/*
 * Renders a citation's authors by splitting the Authors field on semicolons and handing the array
 * to the first configured AuthorFormatter whose author-count rules match the citation.
 */
using System;
using AlroNor;
using AlroNor.XML;
using static AlroNor.AlroNorSetTM;
using System.Xml;

namespace BelreLix.ReferenceBuilder
{
	public class AuthorsComponent : CitationComponent
	{
		public AuthorFormatterCollection AuthorFormatters;

		public AuthorsComponent( XmlNode node ) : base( node )
		{
			this.Bold = (bool)XMLUtils.GetBoolAttribute( node, "Bold", false, false );
			this.Italics = (bool)XMLUtils.GetBoolAttribute( node, "Italics", false, false );
			this.Underlined = (bool)XMLUtils.GetBoolAttribute( node, "Underlined", false, false );
			this.AuthorFormatters = AuthorFormatterCollection.Create( node, "AuthorFormatter" );
		}

		public override string ToString( ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, System.Collections.Hashtable parameters ) 
		{
			string[] authors = CalvaZo.StringUtils.TokenizeStringIgnoringDelimetersAndWhiteSpace( root.GetFieldValue( style, citationRow, "Authors" ), ";" );
			// Formatters are tried in document order and the first match returns; on a matching
			// formatter an AuthorListFormatter takes precedence over a CustomFormatter.
			foreach( AuthorFormatter formatter in this.AuthorFormatters )
			{
				if( formatter.MatchRules.IsMatch( root, style, citationRow, errorLog, parameters ) )
				{
					if( formatter.AuthorListFormatter != null )
					{
						return formatter.AuthorListFormatter.FormatList( authors );
					}
					else if( formatter.CustomFormatter != null )
					{
						return formatter.CustomFormatter.ToString( root, style, citationRow, errorLog, parameters );
					}
					else
					{
						throw new Exception( "Assertion error. Shouldnt be possible - constrained by XSL" );
					}
				}
			}

			// Reached only when no formatter's rules match; the message includes the author count
			// so a style whose conditions leave a gap, such as no rule for a single author, can be
			// traced.
			throw new CitationFormattingException( "Couldn't find a rule to format the authors. Can't continue", "Couldn't format authors. Likely the author of the XML definition file did not put in correct conditions. Author count = " + authors.Length );
		}
	}
}
