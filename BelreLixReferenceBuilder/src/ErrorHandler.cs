/*
 * Describes an error to report, with a severity and message read from XML or given directly, and
 * turns it into a FormattingError for the error log.
 */
using System;
using System.Xml;
using AlroNor.XML;

namespace BelreLix.ReferenceBuilder
{
	
	public class ErrorHandler
	{

		public ErrorSeverity Severity;
		
		public string ErrorString;  

		public ErrorHandler(XmlNode node)
		{
			// The final true makes Enum.Parse ignore case, so "warning" and "Warning" both parse;
			// an unknown name throws.
			Severity = (ErrorSeverity)Enum.Parse(typeof(ErrorSeverity), XMLUtils.GetStringAttribute(node, "Severity", true),true);
			ErrorString = XMLUtils.GetStringAttribute(node, "ErrorString", true);  
		}

		public ErrorHandler(ErrorSeverity severity, string errorString)
		{
			Severity = severity;
			ErrorString = errorString;
		}

		public FormattingError ToFormattingError()
		{
			return new FormattingError(Severity, ErrorString);
		}
	}
}
