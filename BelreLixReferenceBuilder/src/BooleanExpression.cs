/*
 * Evaluates one condition on a citation: either a test on a single field value (empty, numeric,
 * trailing digit) or a comparison of that value with a literal or a second field value. Before a
 * comparison both values can have their whitespace removed and be lower-cased, and the operator is
 * read from the XML by name and parsed into ExpressionOperator.
 */
using System.Text.RegularExpressions;
using System.Xml;
using static AlroNor.AlroNorSetTM;
using AlroNor.XML;
using System;

/// +++++++++++++
/// 	Expression )
/// 	- Empty? )
/// 	- Not Empty? )
/// 	- Is a Number? )
/// 	- Is not a number? )
/// 	- Value3 Equals Value1? )
/// 	- Value3 Does not Equal Value1? )
/// 	- Value3 Contains Value1? )
/// 	- Value3 Does not Contains Value1? )
/// +++++++++++++
namespace BelreLix.ReferenceBuilder
{
	public class BooleanExpression : IBooleanExpression
	{
		public ExpressionOperator Operator;
		public bool CaseSensitive;
		public bool WhitespaceSensitive;

		public IExpressionComponent FieldValueExpression;
		public IExpressionComponent CompareTo;

		public BooleanExpression( XmlNode node )
		{
			// Enum.Parse is case-sensitive in this overload, so the Operator attribute must spell
			// an ExpressionOperator member exactly, otherwise construction throws.
			this.Operator = (ExpressionOperator)Enum.Parse( typeof(ExpressionOperator), XMLUtils.GetStringAttribute( node, "Operator", true ) );
			this.CaseSensitive = (bool)XMLUtils.GetBoolAttribute( node, "CaseSensitive", false, false );
			this.WhitespaceSensitive = (bool)XMLUtils.GetBoolAttribute( node, "WhitespaceSensitive", false, false );

			this.FieldValueExpression = new FieldValueExpression( node.SelectSingleNode( "FieldValueExpression" ) );
			
			// A Literal child takes precedence as the comparison value; otherwise the second
			// FieldValueExpression child, index 1, is used, the first being the tested value.
			if( node.SelectSingleNode( "Literal" ) != null )
			{
				this.CompareTo = new StringLiteralExpression( node.SelectSingleNode( "Literal" ) );
			}
			else if( node.SelectNodes( "FieldValueExpression" ).Count > 1 )
			{
				this.CompareTo = new FieldValueExpression( node.SelectNodes( "FieldValueExpression" )[1] );
			}

		}

		#region IExpression Members

		public bool Evaluate( ReferenceFormats root, Style style, biblioRow citationRow )
		{
			// Single-value operators are answered and returned inside this switch; every other
			// operator falls through to the two-value comparison below.
			switch( this.Operator )
			{
				case BelreLix.ReferenceBuilder.ExpressionOperator.Empty :
					return this.FieldValueExpression.IsEmpty( root, style, citationRow );
				case BelreLix.ReferenceBuilder.ExpressionOperator.NotEmpty :
					return !this.FieldValueExpression.IsEmpty( root, style, citationRow );
				case BelreLix.ReferenceBuilder.ExpressionOperator.IsANumber :
					string value = this.FieldValueExpression.GetStringValue( root, style, citationRow );
					if( value == null )
					{
						return false;
					}
					try
					{
						// double.Parse reads the value with the current culture's number format,
						// so which strings count as numbers depends on that culture.
						double.Parse( value );
						return true;
					}
					catch( FormatException )
					{
						return false;
					}
				case BelreLix.ReferenceBuilder.ExpressionOperator.IsNotANumber :
					value = this.FieldValueExpression.GetStringValue( root, style, citationRow );
					if( value == null )
					{
						return true;
					}
					try
					{
						double.Parse( value );
						return false;
					}
					catch( FormatException )
					{
						return true;
					}
				case BelreLix.ReferenceBuilder.ExpressionOperator.EndsWithNumericalDigit :
					string haystack = this.FieldValueExpression.GetStringValue( root, style, citationRow );
					if( haystack == null )
					{
						return false;
					}

					// Only the final character is checked: '2nd ed' fails while 'Vol 12' passes.
					return Regex.IsMatch( haystack, @"\d$" );

				case BelreLix.ReferenceBuilder.ExpressionOperator.DoesntEndWithNumericalDigit :
					haystack = this.FieldValueExpression.GetStringValue( root, style, citationRow );
					if( haystack == null )
					{
						return false;
					}

					return !Regex.IsMatch( haystack, @"\d$" );
			}

			string firstVal = this.FieldValueExpression.GetStringValue( root, style, citationRow );
			string secondVal = this.CompareTo.GetStringValue( root, style, citationRow );

			// Remove whitespace if it's a whitespace insensitive comparison
			if( !this.WhitespaceSensitive )
			{
				// With both options off, 'New  York' and 'newyork' compare equal, because
				// whitespace runs are removed first and both sides are then lower-cased.
				firstVal = (firstVal == null ? null : Regex.Replace( firstVal, @"\s+", "" ));
				secondVal = (secondVal == null ? null : Regex.Replace( secondVal, @"\s+", "" ));
			}

			// Convert to lower case if it's non case sensitive
			if( !this.CaseSensitive )
			{
				firstVal = ( firstVal==null?null:firstVal.ToLower() );
				secondVal = ( secondVal==null?null:secondVal.ToLower() );
			}

			// Handle nulls
			if(  firstVal != null )
			{
				switch( this.Operator )
				{
					case BelreLix.ReferenceBuilder.ExpressionOperator.Equals :
						return (firstVal == secondVal);
					case BelreLix.ReferenceBuilder.ExpressionOperator.NotEquals :
						return  (firstVal != secondVal);
					case BelreLix.ReferenceBuilder.ExpressionOperator.Contains :
						// A null CompareTo value is not contained in any value.
						return (secondVal != null && firstVal.IndexOf( secondVal ) != -1);
					case BelreLix.ReferenceBuilder.ExpressionOperator.DoesntContain :
						// A null comparison value is never contained, so DoesntContain is true for
						// it.
						return (secondVal == null || firstVal.IndexOf( secondVal ) == -1);
					default :
						throw new Exception( "Unrecognized expression operator of " + this.Operator );
				}
			}
			else
			{
				return false;
			}
		}

		#endregion

	}
}
