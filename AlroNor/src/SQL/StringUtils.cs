/*
 * Joins items into a delimited string using each item's ToString, with <NULL> written for null
 * items; a null collection gives an empty string and a null delimiter throws.
 */
using System;
using System.Text;
using System.Collections;

namespace AlroNor.SQL
{
	/// <summary>
	/// Summary description for StringUtils.
	/// </summary>
	public class StringUtils
	{
		public static string CreateCommaSeparatedList(object[] items)
		{
			return CreateDelimitedList(items, ", ");
		}

		/// <summary>
		/// Copies any collection into an array so it goes through the object[] overload; an
		/// ArrayList of "a", null and 3 gives "a, &lt;NULL&gt;, 3".
		/// </summary>
		public static string CreateCommaSeparatedList(ICollection data)
		{
			ArrayList temp = new ArrayList();
			temp.AddRange(data);

			return CreateCommaSeparatedList(temp.ToArray());
		}

		public static string CreateDelimitedList(ICollection items, string delimiter)
		{
			if(items == null) return "";
			if(delimiter == null) throw new ArgumentException("Hey delimeter cannot be null to create a delimited list. duh!");

			StringBuilder sb = new StringBuilder();
			foreach(object o in items)
			{
				// The delimiter goes before every item except the first, so an empty collection
				// gives an empty string.
				if(sb.Length > 0)
					sb.Append(delimiter);

				sb.Append(o == null ? "<NULL>" : o.ToString());
			}

			return sb.ToString();
		}
	}
}
