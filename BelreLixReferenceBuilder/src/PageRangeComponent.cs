/*
 * Formats a page range from explicit parameters or from the row's PageStart and PageEnd fields. It
 * collapses, reorders or abbreviates the numbers as needed, and any error is shown in a dialog and
 * gives null.
 */
using System;
using System.Collections;
using AlroNor.XML;
using CalvaZo;
using AlroNor;
using AlroNor.NullableTypes;
using System.Xml;

namespace BelreLix.ReferenceBuilder
{
	public class PageRangeComponent : CitationComponent
	{
		public bool AbbreviatiateRangeEnd;

		public PageRangeComponent(XmlNode node) : base(node)
		{
			AbbreviatiateRangeEnd = (bool)XMLUtils.GetBoolAttribute(node, "AbbreviatiateRangeEnd", false, false);
		}

		public override string ToString( ReferenceFormats root, Style style, AlroNorSetTM.biblioRow citationRow, FormatterErrorLog errorLog, Hashtable parameters)
		{
			try
			{
				/* parameters list may include explicit parameters set by use, 
				 * these override any fields */
				NullableInt32 startPage = null;
				NullableInt32 endPage = null;
				// The row fields are not read when @StartPage is present. @EndPage is read only
				// alongside @StartPage, and with @StartPage alone a single page is output.
				if(parameters["@StartPage"] != null)
				{
					startPage = (NullableInt32)parameters["@StartPage"];
					if(parameters["@EndPage"] != null)
					{
						endPage = (NullableInt32)parameters["@EndPage"];
					}
				}
				else
				{
					startPage = root.GetFieldIntValue(style, citationRow, "PageStart");
					endPage = root.GetFieldIntValue(style, citationRow, "PageEnd");
				}

				if(startPage == null && endPage == null)
				{
					return null;
				}
				if(endPage == startPage)
				{
					endPage = null;
				}
				// A lone end page is moved to the start so a single number is still printed.
				if(startPage == null)
				{
					startPage = endPage;
					endPage = null;
				}
				if(endPage == null)
				{
					return startPage.ToString();
				}
				// An end page of -1 gives an open range, e.g. start 45 gives "45+".
				if(endPage == -1)
				{
					return startPage + "+";
				}

				/* Reverse the page numbers if necessary */
				if((int)startPage > (int)endPage)
				{
					errorLog.Add(new FormattingError(ErrorSeverity.Warning, "The end page entered for this reference was higher than the start page. The numbers you entered have been transposed, but you may wish to check your citation."));
					NullableInt32 temp = endPage;
					endPage = startPage;
					startPage = temp;
				}

				/* find out how much of the number can be cut off at the end */
				if(AbbreviatiateRangeEnd && (int)startPage > 99 && startPage.ToString().Length == endPage.ToString().Length)
				{
					int matchingIndex = 0;
					string startString = startPage.ToString();
					string endString = endPage.ToString();
					int i;
					for(i=0; i < startString.Length; i++)
					{
						if(startString[i] != endString[i])
						{
							break;
						}
						matchingIndex++;
					}
					return startPage + "-" + endString.Substring(matchingIndex);
				}
				return startPage + "-" + endPage;
			}
			catch(Exception e)
			{
				// Any exception, such as a parameter value that is not a NullableInt32, is shown
				// in a dialog and the component outputs nothing.
				ErrorReportForm.ShowDialog(string.Empty, e);
				return null;
			}
		}
	}
}
