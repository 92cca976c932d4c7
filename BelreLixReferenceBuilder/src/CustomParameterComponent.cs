/*
 * Outputs a caller-supplied parameter value, found by the ParameterName attribute in the
 * parameters table passed down through formatting.
 */
using System;
using System.Collections;
using AlroNor.XML;
using System.Xml;
using AlroNor;

namespace BelreLix.ReferenceBuilder
{
	public class CustomParameterComponent : CitationComponent
	{
		public string ParameterName;

		public CustomParameterComponent(XmlNode node) : base(node)
		{
			ParameterName = XMLUtils.GetStringAttribute(node, "ParameterName", true);
		}

		public override string ToString(ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters) 
		{
			// A null or empty table gives null rather than an error, so styles using this
			// component still format without parameters; a non-empty table lacking the name
			// throws.
			if(parameters == null || parameters.Count == 0)
			{
				return null;
			}
			object param = parameters[ParameterName];
			if(param == null)
			{
				throw new Exception("Couldn't find parameter named [" + ParameterName + "]");
			}

			return param.ToString();
		}

	}
}
