/*
 * Checks whether a citation's author count lies within optional minimum and maximum bounds read
 * from XML, and builds collections of such constraints. The interface Evaluate splits the Authors
 * field on semicolons and passes the token count to the integer overload, which does the bound
 * test.
 */
using System;
using System.Xml;
using CalvaZo;
using AlroNor;
using AlroNor.XML;
using AlroNor.NullableTypes;
using static AlroNor.AlroNorSetTM;

namespace BelreLix.ReferenceBuilder
{

	public class AuthorCountConstraint : IConstraint
	{
		public NullableInt32 MinAuthors;
		public NullableInt32 MaxAuthors;

		public AuthorCountConstraint( XmlNode node )
		{
			this.MinAuthors = XMLUtils.GetIntAttribute( node, "MinAuthors", false, null );
			this.MaxAuthors = XMLUtils.GetIntAttribute( node, "MaxAuthors", false, null );
			// At least one bound is required, since a node with neither would accept every count.
			if( this.MinAuthors == null && this.MaxAuthors == null )
			{
				throw new XMLParseException( "Min authors and max authors cant both be null. If this is an empty condition then just remove this node", node );
			}
		}

		/// <summary>
		/// Builds one constraint per child matching the XPath in elementName, so zero matches give
		/// an empty collection; a child that fails to parse is reported and the collection built so
		/// far is returned.
		/// </summary>
		public static ConstraintCollection CreateCollection( XmlNode node, string elementName )
		{
			ConstraintCollection rtn = null;
			try
			{
				rtn = new ConstraintCollection();

				foreach( XmlNode childNode in node.SelectNodes( elementName ) )
				{
					rtn.Add( new AuthorCountConstraint( childNode ) );
				}
			}
			catch( Exception exception )
			{
				ErrorReportForm.ShowDialog( String.Empty, exception  );
			}

			return rtn;
		}

		/// <summary>
		/// Test whether a particular author count would pass this constraint
		/// </summary>
		/// <param name="authorCount"></param>
		/// <returns></returns>
		protected bool Evaluate( int authorCount )
		{
			try
			{
				// Both bounds are inclusive: with MinAuthors 2 and MaxAuthors 4, counts 2 to 4
				// pass while 1 and 5 fail, and a missing bound is not checked.
				if( this.MinAuthors != null && authorCount < (int)this.MinAuthors )
				{
					return false;
				}

				if( this.MaxAuthors != null && authorCount > (int)this.MaxAuthors )
				{
					return false;
				}
			}
			catch( Exception exception )
			{
				ErrorReportForm.ShowDialog( String.Empty, exception  );
			}
			
			return true;
		}

		#region IConstraint Members

		public bool Evaluate( ReferenceFormats root, Style style, biblioRow citationRow, FormatterErrorLog errorLog, System.Collections.Hashtable parameters )
		{
			string[] authors = null;
			try
			{
				authors = StringUtils.TokenizeStringIgnoringDelimetersAndWhiteSpace( root.GetFieldValue( style, citationRow, "Authors" ), ";" );
			}
			catch( Exception exception )
			{
				ErrorReportForm.ShowDialog( String.Empty, exception  );
			}

			return this.Evaluate( authors.Length );
		}

		#endregion
	}
}
