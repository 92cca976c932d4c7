/*
 * Builds a tree of boolean conditions from XML and evaluates it against a citation row. Each group
 * holds BooleanExpression leaves and nested groups, read from child elements in document order,
 * and combines their results with AND or OR. Nested groups read their own operator attribute, so
 * operators can differ at each depth.
 */
using System;
using System.Collections;
using System.Xml;
using AlroNor;
using AlroNor.XML;
using static AlroNor.AlroNorSetTM;


namespace BelreLix.ReferenceBuilder
{
	
	/// <summary>
	/// Combines child expressions and nested groups. Evaluation stops at the first child that
	/// decides the result.
	/// </summary>
	public class BooleanExpressionGroup : System.Collections.CollectionBase, IBooleanExpression
	{
		public BooleanOperator Operator;
		
		public BooleanExpressionGroup( XmlNode node )
		{
			// Enum.Parse throws if the BooleanOperator attribute names no BooleanOperator member,
			// and the match is case-sensitive.
			this.Operator = (BooleanOperator)Enum.Parse( typeof(BooleanOperator), XMLUtils.GetStringAttribute( node, "BooleanOperator", true ) );
			this.AddChildren( node );
		}

		/// <summary>
		/// The operator comes from the caller instead of an attribute. CitationComponent uses this
		/// to AND the Expression elements placed directly under a component.
		/// </summary>
		public BooleanExpressionGroup( BooleanOperator boperator, XmlNode node )
		{
			this.Operator = boperator;
			this.AddChildren( node );
		}
		public void AddChildren( XmlNode node )
		{
			try
			{
				// Only Expression and BooleanExpressionGroup child elements are used. Other
				// children are skipped.
				foreach( XmlNode child in node.ChildNodes )
				{
					if( child.Name == "Expression" )
					{
						this.List.Add( new BooleanExpression( child ) );
					}
					else if( child.Name == "BooleanExpressionGroup" )
					{
						this.List.Add( new BooleanExpressionGroup( child ) );
					}
				}
			}
			catch( Exception exception )
			{
                // If a child fails to parse, the error is shown and the children added before it
                // stay, so the group may be partial.
                CalvaZo.ErrorReportForm.ShowDialog(String.Empty, exception);
			}
		}

		#region IExpression Members

		public bool Evaluate(  ReferenceFormats root, Style style, biblioRow citationRow )
		{

			// An empty group is rejected, not treated as true or false.
			if( this.List.Count == 0 )
			{
				throw new Exception( "Can't evaluate a 0 length list" );
			}

			switch( this.Operator )
			{
				case BelreLix.ReferenceBuilder.BooleanOperator.AND :
					// Children are tried in document order, so with AND, any child after the first
					// false one is never evaluated.
					foreach( IBooleanExpression expression in this.List )
					{
						if( !expression.Evaluate( root, style, citationRow ) )
						{
							return false;
						}
					}
					return true;

				case BelreLix.ReferenceBuilder.BooleanOperator.OR :

					foreach( IBooleanExpression expression in this.List )
					{
						if( expression.Evaluate( root, style, citationRow ) )
						{
							return true;
						}
					}

					return false;
				default:
					throw new Exception( "Unrecognized boolean condition" );
			}
		}

		#endregion
	}
}
