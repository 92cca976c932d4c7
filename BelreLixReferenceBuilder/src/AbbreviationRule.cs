/*
 * Reads one abbreviation rule from XML attributes and rewrites text with it, either as a
 * regular-expression replacement or as a plain literal substring replacement.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using CalvaZo;
using AlroNor.XML;

namespace BelreLix.ReferenceBuilder
{
	public class AbbreviationRule
	{
		public string UnabbreviatedForm;
		public string AbbreviateTo;
		public bool UseRegex;
		public bool CaseSensitive;

		public AbbreviationRule( XmlNode node )
		{
			try
			{
				this.UnabbreviatedForm = XMLUtils.GetStringAttribute( node, "UnabbreviatedForm", true );
				this.AbbreviateTo = XMLUtils.GetStringAttribute( node, "AbbreviateTo", true );
				this.CaseSensitive = (bool)XMLUtils.GetBoolAttribute( node, "CaseSensitive", false, false );
				this.UseRegex = (bool)XMLUtils.GetBoolAttribute( node, "UseRegex", false, false );

				// Plain mode uses string.Replace, which always matches case exactly, so
				// case-insensitive matching is only allowed together with UseRegex.
				if( !this.CaseSensitive && !this.UseRegex )
				{
					throw new Exception( "Currently you can only have a caseinsensitive match with regex mode enabled. Set the 'CaseSensitive' attribute to true if you do not wish to use regex matching" );
				}
			}
			catch( Exception exception )
			{
				ErrorReportForm.ShowDialog( String.Empty, exception  );
			}
		}

		public string ApplyRule( string text )
		{
			try
			{
				// In regex mode UnabbreviatedForm is the pattern and AbbreviateTo the replacement,
				// so group references such as $1 work; if the replacement throws, text keeps its
				// incoming value and is returned unchanged.
				if( this.UseRegex )
				{
					text = Regex.Replace( text, this.UnabbreviatedForm, this.AbbreviateTo, (this.CaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase) );
				}
				else
				{
					text = text.Replace( this.UnabbreviatedForm, this.AbbreviateTo );
				}
			}
			catch( Exception exception )
			{
				ErrorReportForm.ShowDialog( String.Empty, exception  );
			}

			return text;
		}
	}
}
