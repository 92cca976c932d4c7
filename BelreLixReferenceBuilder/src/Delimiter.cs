using System;
using AlroNor.XML;
using System.Xml;
using AlroNor;

namespace BelreLix.ReferenceBuilder
{
	/// <summary>
	/// Summary description for Delimiter.
	/// </summary>
	public class Delimiter
	{
		/// <summary>
		/// The "standard" list delimiter 
		/// </summary>
		public string StandardDelimiter;

		/// <summary>
		/// The delimiter to use for the last item on the list
		/// </summary>
		public string SpecialLastDelimiter;

		/// <summary>
		/// The delimiter to use for a 2 item list
		/// </summary>
		public string SpecialTwoItemDelimiter;

		/// <summary>
		/// To use no delimiter at all
		/// </summary>
		
		public bool NoDelimiter;

		public Delimiter(XmlNode node)
		{
			StandardDelimiter = XMLUtils.GetStringAttribute(node, "StandardDelimiter", true, XMLNullability.NotNull);
			NoDelimiter = (bool)XMLUtils.GetBoolAttribute(node, "NoDelimiter", false, false);
			SpecialLastDelimiter = XMLUtils.GetStringAttribute(node, "SpecialLastDelimiter", false, null);
			SpecialTwoItemDelimiter = XMLUtils.GetStringAttribute(node, "SpecialTwoItemDelimiter", false, null);
		}

		/// <summary>
		/// Builds a plain delimiter; the special delimiters stay null, so StandardDelimiter is
		/// always used.
		/// </summary>
		public Delimiter(string delimiter)
		{
			StandardDelimiter = delimiter;
		}

		/// <summary>
		/// Returns the separator placed after item i. For 4 items, i runs from 0 to 2, and i = 2
		/// gives SpecialLastDelimiter when it is set.
		/// </summary>
		public string GetDelimiterForIndex(int i, int itemCount)
		{
			// A list of fewer than two items has no separators, so asking for one is an error.
			if(itemCount < 2)
			{
				throw new Exception("Invalid index. Must be 2 items or more to get a delimiter");
			}

			// A two-item list has exactly one separator, which takes priority over
			// SpecialLastDelimiter.
			if(itemCount == 2)
			{
				if(i != 0)
				{
					throw new Exception("Must use i = 0 for first delimiter in a 2 item collection");
				}
				if(SpecialTwoItemDelimiter != null)
				{
					return SpecialTwoItemDelimiter;
				}
				return StandardDelimiter;
			}
			if(i >= itemCount-1)
			{
				throw new Exception("Invalid delimiter index of " + i);
			}

			if(i == (itemCount-2) && SpecialLastDelimiter != null)
			{
				return SpecialLastDelimiter;
			}
											
			return StandardDelimiter;
		}
	}
}
