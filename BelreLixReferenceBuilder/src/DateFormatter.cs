/*
 * Maps the DateFormat attribute of a style node to one of four date layouts, and formats a dates
 * row through FuzzyDateFormatter with the pattern list for that layout.
 */
using System;
using AlroNor.XML;
using System.Xml;
using AlroNor;
using CalvaZo;

namespace BelreLix.ReferenceBuilder
{
	public class DateFormatter
	{
		public DateFormat DateFormat;

		public DateFormatter(XmlNode node)
		{
			// Enum.Parse is case-sensitive here, so the attribute must match a DateFormat member
			// name exactly or construction throws.
			DateFormat = (DateFormat)Enum.Parse(typeof(DateFormat), XMLUtils.GetStringAttribute(node, "DateFormat", true));
		}

		public string FormatDate(AlroNorSetTM.datesRow date)
		{
			// Each case passes a different number of patterns, from one for Year to four for
			// UniversalFormat; an enum value with no case throws.
			switch(DateFormat)
			{
				case DateFormat.UniversalFormat:
					return FuzzyDateFormatter.FormatDate(date, "d MMsf yyyy", "MMsf yyyy", "yyyy", "d MMsf");
				case DateFormat.MonthYear:
					return FuzzyDateFormatter.FormatDate(date, "MMM yyyy", "yyyy", "MMM \'????\'");
				case DateFormat.Year:
					return FuzzyDateFormatter.FormatDate(date, "yyyy");
				case DateFormat.YearMonthDate:
					return FuzzyDateFormatter.FormatDate(date, "yyyy\',\' MMMM d", "yyyy, MMMM", "\'????\', MMMM d");
				default:
					throw new Exception("Don't know how to format dateformat of " + DateFormat);
			}
		}
	}
}
