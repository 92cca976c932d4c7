/*
 * Holds the publication types a citation format applies to and the component collection that
 * renders it; Format delegates straight to that collection's ToRTFString, passing the error log
 * and parameters through.
 */
using System.Xml;
using AlroNor;
using static AlroNor.AlroNorSetTM;
using System.Collections;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Accepts citations as an input and formats them ready for consumption
	/// </summary>
	public class CitationFormatter
	{
		public PublicationTypeCollection CompatiblePublicationTypes;
		public ComponentCollection FormatDefinition;

		public CitationFormatter( XmlNode node )
		{
			this.CompatiblePublicationTypes = PublicationTypeCollection.Create( node, "CompatiblePublicationTypes/PublicationType" );
			this.FormatDefinition = new ComponentCollection( node.SelectSingleNode( "FormatDefinition" ) );
		}

		public string Format( ReferenceFormats root, Style style, biblioRow citation, FormatterErrorLog errorLog, Hashtable parameters )
		{
			return this.FormatDefinition.ToRTFString( root, style, citation, errorLog, parameters );
		}
	}
}
