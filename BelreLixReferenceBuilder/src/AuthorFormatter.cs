/*
 * Pairs author-count match rules with either a list formatter or a custom component collection,
 * both read from optional child elements; AuthorsComponent uses the first AuthorFormatter whose
 * rules match and prefers AuthorListFormatter when both are present.
 */
using System.Xml;

namespace BelreLix.ReferenceBuilder
{
	public class AuthorFormatter
	{
		public ConstraintCollection MatchRules;
		public ListFormatter AuthorListFormatter;
		public ComponentCollection CustomFormatter;


		public AuthorFormatter( XmlNode node )
		{
			if( node.SelectSingleNode( "AuthorListFormatter" ) != null ) 
			{
				this.AuthorListFormatter = new AuthorListFormatter( node.SelectSingleNode( "AuthorListFormatter" ) );
			}

			if( node.SelectSingleNode( "CustomFormatter" ) != null )
			{
				CustomFormatter = new ComponentCollection( node.SelectSingleNode( "CustomFormatter" ) );
			}

			this.MatchRules = ReferenceBuilder.AuthorCountConstraint.CreateCollection( node, "MatchRules/AuthorCountConstraint" );
		}
	}
}
