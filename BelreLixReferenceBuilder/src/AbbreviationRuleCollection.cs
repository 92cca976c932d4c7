using System;
using System.Collections;
using System.Xml;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Collection of AbbreviationRule objects.
	/// </summary>
	public class AbbreviationRuleCollection : CollectionBase
	{
		/// <summary>
		/// AbbreviationRuleCollection constructor.
		/// </summary>
		public AbbreviationRuleCollection()
		{
		}

		/// <summary>
		/// Creator for AbbreviationRuleCollection.
		/// </summary>
		/// <param name="node">XML Node read from ReferenceBuilder.xml.</param>
		/// <param name="elementName">Name of XML element to look for rules in.</param>
		/// <returns>AbbreviationRuleCollection</returns>
		public static AbbreviationRuleCollection Create(XmlNode node,string elementName)
		{
			AbbreviationRuleCollection strArrlRules = null;

			try
			{
				// Created inside the try, so a rule node that fails to load leaves the rules read
				// before it in the returned collection. Errors are shown in the dialog, not
				// rethrown.
				strArrlRules	= new AbbreviationRuleCollection();
				foreach(XmlNode nodeRule in node.SelectNodes(elementName))
				{
					strArrlRules.Add(new AbbreviationRule(nodeRule));
				}
			}
			catch(Exception exp)
			{
				ErrorReportForm.ShowDialog(string.Empty,exp);
			}
			return strArrlRules;			
		}

		/// <summary>
		/// Adds new AbbreviationRule to end of AbbreviationRuleCollection.
		/// </summary>
		/// <param name="abbreviationRule">AbbreviationRule to add.</param>
		public void Add(AbbreviationRule abbreviationRule)
		{
			List.Add(abbreviationRule);
		}

		/// <summary>
		/// Default indexer for AbbreviationRuleCollection
		/// </summary>
		public virtual AbbreviationRule this[int index]
		{
			get
			{
				return (AbbreviationRule)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Apply all rules in AbbreviationRuleCollection to input text.
		/// </summary>
		/// <param name="text">Text to apply rules</param>
		/// <returns>Modified text.</returns>
		public string ApplyRules(string text)
		{
			try
			{
				// Rules run in list order, each on the output of the one before, so reordering the
				// XML can change the result. If a rule throws, the text from the rules already
				// applied is returned.
				foreach(AbbreviationRule rule in List)
				{
					text = rule.ApplyRule(text);
				}
			}
			catch(Exception exp)
			{
				ErrorReportForm.ShowDialog(string.Empty,exp);
			}
			return text;
		}

	}
}
