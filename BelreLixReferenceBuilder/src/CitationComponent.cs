/*
 * Base class for one piece of a formatted citation: it reads common formatting options, an
 * optional condition with an Else branch, abbreviations and an empty-value error from XML, and
 * wraps a subclass's raw ToString text in RTF control words. ToRTFString calls Evaluate, which
 * picks this component or the Else collection by the condition, and ToInternalRTFString produces
 * the text and passes it through ApplyFormattingAttributes. RTF codes are written with a backslash
 * placeholder so that ToRTFString can double every literal backslash in the text and then turn
 * only the placeholders back into single backslashes.
 */
using System;
using System.Text;
using System.Xml;
using CalvaZo;
using AlroNor;
using AlroNor.XML;
using static AlroNor.AlroNorSetTM;
using AlroNor.NullableTypes;
using System.Text.RegularExpressions;
using System.Collections;

namespace BelreLix.ReferenceBuilder
{
	public abstract class CitationComponent : ICitationComponent
	{
		public bool Bold;
		public bool Italics;
		public bool Underlined;
		public bool TerminateWithPeriodIfUnpunctuated;
		public PunctuationRule PunctuationRule;
		public bool ForceLowerCase;
		public bool RemoveAllWhiteSpace;
		public WrapCharacters WrapCharacters;
		public string CustomWrapCharacters;
		public string nodeName_;
		public ErrorHandler EmptyError;
		public AbbreviationRuleCollection Abbreviations;
		public IBooleanExpression Expression;
		public ComponentCollection Else;
		
		// This will allow us to differentiate between words that shouldn't be 
		// mangled by the UltimateRTF XSLT
		public static string ELNEDOR_BACKSLASH_ESCAPE = "{ElneDor:RTFBackslash}";

		public abstract string ToString( ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, System.Collections.Hashtable parameters );

		public CitationComponent( XmlNode node )
		{
			// A null node skips all parsing, leaving the options at their defaults and Expression
			// null.
			this.nodeName_ = ( node == null ? null : node.Name );

			if( node != null )
			{
				this.Bold = (bool)XMLUtils.GetBoolAttribute( node, "Bold", false, false );
				this.Italics = (bool)XMLUtils.GetBoolAttribute( node, "Italics", false, false );
				this.Underlined = (bool)XMLUtils.GetBoolAttribute( node, "Underlined", false, false );
				this.ForceLowerCase = (bool)XMLUtils.GetBoolAttribute( node, "ForceLowerCase", false, false );
				this.RemoveAllWhiteSpace = (bool)XMLUtils.GetBoolAttribute( node, "RemoveAllWhiteSpace", false, false );

				if( node.SelectSingleNode( "Abbreviations" ) != null )
				{
					this.Abbreviations = AbbreviationRuleCollection.Create( node.SelectSingleNode( "Abbreviations" ), "Abbreviation" );
				}

				this.TerminateWithPeriodIfUnpunctuated = (bool)XMLUtils.GetBoolAttribute( node, "TerminateWithPeriodIfUnpunctuated", false, false );
				// PunctuationRule defaults to InsideWrapCharacters and WrapCharacters to None when
				// the attributes are absent; a Custom wrap then requires CustomWrapCharacters.
				this.PunctuationRule = (PunctuationRule)Enum.Parse( typeof(PunctuationRule), XMLUtils.GetStringAttribute( node, "PunctuationRule", false, "InsideWrapCharacters" ) );
				this.WrapCharacters = (WrapCharacters)Enum.Parse( typeof(WrapCharacters), XMLUtils.GetStringAttribute( node, "WrapCharacters", false, "None" ) );
				if( this.WrapCharacters == WrapCharacters.Custom )
				{
					this.CustomWrapCharacters = XMLUtils.GetStringAttribute( node, "CustomWrapCharacters", true );
				}

				if( node.SelectSingleNode( "EmptyError" ) != null )
				{
					EmptyError = new ErrorHandler( node.SelectSingleNode( "EmptyError" ) );
				}

				// An ExpressionGroup child is used as it is; bare Expression children are gathered
				// into an AND group built from this node; with neither, a TrueExpression is used.
				if( node.SelectSingleNode( "ExpressionGroup" ) != null )
				{
					this.Expression = new BooleanExpressionGroup( node.SelectSingleNode( "ExpressionGroup" ) );
				}
				else if( node.SelectSingleNode( "Expression" ) != null )
				{
					this.Expression = new BooleanExpressionGroup( BooleanOperator.AND, node );
				}
				else
				{
					this.Expression = new TrueExpression();
				}

				if( node.SelectSingleNode( "Else" ) != null )
				{
					// An Else branch is rejected unless a condition was given.
					if( this.Expression is TrueExpression )
					{
						throw new Exception( "You cannot specify an Else clause without an Expression specified" );
					}
					Else = new ComponentCollection( node.SelectSingleNode( "Else" ) );
				}
			}
		}

		/// <summary>
		/// Applies the formatting attributes to the supplied piece of text. ( Abbreviations, Bold, Italics, ForceLowerCase )
		/// </summary>
		public string ApplyFormattingAttributes( string text )
		{
			// Return the text now. 
			if( text == null )
			{
				return null;
			}

			// Whitespace-only text returns an empty string before abbreviations, styling, the
			// period or wrap characters are applied.
			if( text.Trim() == "" )
			{
				return "";
			}

			// We want to get the abbrevations in BEFORE we apply bold/italics/etc
			// since we need to remove whitespace and forcelowercase before we do)
			if( this.Abbreviations != null )
			{
				text = this.Abbreviations.ApplyRules( text );
			}

			if( this.RemoveAllWhiteSpace )
			{
				text = Regex.Replace( text, @"\s+", "" );
			}

			if( this.ForceLowerCase )
			{
				text = text.ToLower();
			}

			// We need to find out whether $text ends with a period already, as 
			// this will preempt us from adding a period
			// The value is available in $endsWithPeriod
			StringBuilder stringBuilder = new StringBuilder();
			StringBuilder closingTags = new StringBuilder();
			bool endsWithPeriod = text.EndsWith(".");
						
			if( this.Italics == true )
			{
				stringBuilder.Append( "\\i" );
				closingTags.Insert( 0, "\\i0" );
			}

			if( this.Underlined == true )
			{
				stringBuilder.Append( @"\ul" );
				closingTags.Insert( 0, "\\ulnone" );
			}	

			if( this.Bold == true ) 
			{
				stringBuilder.Append( "\\b" );
				closingTags.Insert( 0, "\\b0" );
			}

			if( stringBuilder.Length > 0 )
			{
				// The trailing space ends the last RTF control word so it does not merge with the
				// following text.
				stringBuilder.Append( " " );
				closingTags.Append( " " );
			}
			
			// The replacing of escape characters is INSIDE the parameters here, as we don't want 
			// to escape the use of italics etc.
			string rtn = stringBuilder.ToString().Replace( @"\", CitationComponent.ELNEDOR_BACKSLASH_ESCAPE) + text + closingTags.ToString().Replace( @"\", CitationComponent.ELNEDOR_BACKSLASH_ESCAPE ); 

			// With Inside placement the period goes on before wrapping, so 'Title' with
			// DoubleQuotes gives '"Title."'; text already ending in a period, or output ending in
			// '!', '?', '.' or an ellipsis, gets none.
			if( !endsWithPeriod && this.TerminateWithPeriodIfUnpunctuated && this.PunctuationRule == BelreLix.ReferenceBuilder.PunctuationRule.InsideWrapCharacters && !rtn.EndsWith("!")
				&& !rtn.EndsWith("?") && !rtn.EndsWith(".") && !rtn.EndsWith("…") )
			{
				rtn += ".";
			}

			switch( this.WrapCharacters )
			{
				case BelreLix.ReferenceBuilder.WrapCharacters.SingleQuotes:
					rtn = "'" + rtn + "'";
					break;
				case BelreLix.ReferenceBuilder.WrapCharacters.DoubleQuotes:
					rtn = "\"" + rtn + "\"";
					break;				
				case BelreLix.ReferenceBuilder.WrapCharacters.Parentheses:
					rtn = "(" + rtn + ")";
					break;
				case BelreLix.ReferenceBuilder.WrapCharacters.AngledBrackets:
					rtn = "<" + rtn + ">";
					break;
				case BelreLix.ReferenceBuilder.WrapCharacters.SquareBrackets:
					rtn = "[" + rtn + "]";
					break;
				case BelreLix.ReferenceBuilder.WrapCharacters.CurlyBrackets:
					rtn = "{" + rtn + "}";
					break;
				case BelreLix.ReferenceBuilder.WrapCharacters.StraightDoubleQuotes:
					rtn = "\"" + rtn + "\"";
					break;
				case BelreLix.ReferenceBuilder.WrapCharacters.Custom:
					// Custom wrap characters are split in half, the first half going before and
					// the rest after: '<<>>' gives '<<' and '>>', while odd-length '(-)' gives '('
					// and '-)'.
					rtn = this.CustomWrapCharacters.Substring( 0, this.CustomWrapCharacters.Length/2 ) + rtn + this.CustomWrapCharacters.Substring( this.CustomWrapCharacters.Length/2 );
					break;
				case BelreLix.ReferenceBuilder.WrapCharacters.None:
					break;
			}

			// This needs to be here.  WrapCharacters and the punctuation need to be tightly coupled, as otherwise
			// we could get the following:
			// "Hello, World,"
			if( !endsWithPeriod && this.TerminateWithPeriodIfUnpunctuated && this.PunctuationRule == BelreLix.ReferenceBuilder.PunctuationRule.OutsideWrapCharacters )
			{
				rtn += ".";
			}

			return rtn;
		}

		#region ICitationComponent Members

		/// <summary>
		/// Returns the component's own text when Expression is true, otherwise the Else
		/// collection's text, or null when there is no Else; ToRTFString turns that null into an
		/// empty string.
		/// </summary>
		public string Evaluate( ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters )
		{

			if( this.Expression.Evaluate( root, style, citationRow ) )
			{
				return ToInternalRTFString( root, style, citationRow, errorLog, parameters );
			}
			else if( this.Else != null )
			{
				return this.Else.ToInternalRTFString( root, style, citationRow, errorLog, parameters );
			}
			else
			{
				return null;
			}
		}

		public string ToInternalRTFString( ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, System.Collections.Hashtable parameters )
		{
			string rtn = null;
			// Any exception from producing or formatting the text is discarded and null is
			// returned, so the component yields no text.
			try
			{
                rtn = this.ApplyFormattingAttributes(this.ToString(root, style, citationRow, errorLog, parameters));

					// A null or blank result adds the configured EmptyError to the error log, if
					// there is one, and the blank text is still returned.
					if(rtn == null || rtn.Trim().Length == 0)
					{
						if( this.EmptyError != null )
						{
							errorLog.Add( this.EmptyError.ToFormattingError() );
						}
					}
			}
			catch(Exception)
			{
			}
			return rtn;
		}

		public string ToRTFString( ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, System.Collections.Hashtable parameters )
		{
			// Evaluate has already applied the formatting attributes to this text.
			string rtn = Evaluate( root, style, citationRow, errorLog, parameters );
			// Example: a bold component with text 'a\b' arrives as placeholder + 'b a\b' +
			// placeholder + 'b0 ' and leaves as '\b a\\b\b0 ', keeping the formatting control
			// words while escaping the literal backslash.
			if( rtn != null )
			{
				// Escape backslashes in RTF
				return rtn.Replace( @"\" , @"\\" ).Replace( CitationComponent.ELNEDOR_BACKSLASH_ESCAPE, @"\" );
			}
			else
			{
				return String.Empty;
			}
		}

		#endregion
	}
}
