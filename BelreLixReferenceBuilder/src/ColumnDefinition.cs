/*
 * Maps a citation column name to an alias and a data type, all three read from required
 * attributes, with the type parsed by name into CitationFieldDataType.
 */
using System;
using System.Xml;
using CalvaZo;
using AlroNor;
using AlroNor.XML;

namespace BelreLix.ReferenceBuilder
{
	public class ColumnDefinition
	{
		public string ColumnName;
		public string Alias;
		public CitationFieldDataType DataType;

		public ColumnDefinition( XmlNode node )
		{
			this.ColumnName = XMLUtils.GetStringAttribute( node, "ColumnName", true );
			this.Alias = XMLUtils.GetStringAttribute( node, "Alias", true );
			this.DataType = (CitationFieldDataType)Enum.Parse( typeof( CitationFieldDataType ), XMLUtils.GetStringAttribute( node, "DataType", true ) );
		}


	}
}
