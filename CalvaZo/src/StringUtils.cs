using System;
using System.Collections;
using System.Text;


using System.Text.RegularExpressions;

namespace CalvaZo
{
	/// <summary>
	/// Summary description for CalvaZo.
	/// </summary>
	public abstract class StringUtils
	{
		/// <summary>
		/// Returns a single string containg each of <code>items</code> followed by a newline.
		/// </summary>
		public static string CreateStringWithNewlines ( ICollection items )
		{
			// A newline goes between items, not after the last one. For example, {"a","b"} gives
			// "a\nb".
			return CreateDelimitedList ( items, "\n" );
		}


		/// <summary>
		/// Returns a single string containg each of <code>items + beginningOfEachLine</code> followed by a newline.
		/// </summary>
		public static string CreateStringWithNewlines ( ICollection items , string beginningOfEachLine )
		{
			// If items is null, the foreach throws inside the try, the error is reported, and an
			// empty string is returned.
			ArrayList toAdd = new ArrayList ();

			try
			{
				foreach ( Object obj in items )
				{
					toAdd.Add ( beginningOfEachLine + obj );
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}

			return CreateDelimitedList ( toAdd, "\n" );		
		}


		/// <summary>
		/// Splits strings at the user defined new line characters.
		/// </summary>
		public static string[] SplitStringAtNewLines ( string str )
		{
			// Only "\n" splits, so "\r\n" input leaves "\r" at the end of each part. A trailing
			// newline gives a final empty part: "a\nb\n" gives {"a","b",""}.
			return Regex.Split( str ,"\n" , RegexOptions.Singleline);
		}



		/// <summary>
		/// Tidy list takes a string like:
		//		"ac,,
		//		de ,
		//		, !! acd   ",
		// 
		// and makes it something like:
		//		"ac, de, !! acd"
		///
		/// <param name="list">The string that is to be tidied.</param>
		/// <param name="delimiterRegex">The delimiters to regard as whitespace and ignore.</param>
		/// <param name="preferredDelimiter">The delimiter to have between the words in the final string.</param>
		/// </summary>
		public static string TidyList ( string list , string delimiterRegex , string preferredDelimiter )
		{
			// The preferred delimiter is trimmed and then followed by one space, so "," joins
			// items as ", ". A null delimiterRegex or preferredDelimiter throws here.
			return CreateDelimitedList ( TokenizeStringIgnoringDelimetersAndWhiteSpace ( list , delimiterRegex.Trim() ) , preferredDelimiter.Trim() + " " );
		}



		/// <summary>
		/// Creates a nice string that could be added like:
		/// apple, pear, plum, "green fig"
		/// </summary>
		public static string CreateCommaSeparatedList ( ICollection data )
		{
		

			ArrayList arrayList = new ArrayList ();
			// A null data argument throws here, unlike CreateDelimitedList, which returns "" for
			// null.
			arrayList.AddRange ( data );

	
			return CreateCommaSeparatedList ( ( object [] ) arrayList.ToArray ( ) );
		}

		/// <summary>
		/// Creates a nice string that could be added like:
		/// apple, pear, plum, "green fig"
		/// </summary>
		public static string CreateCommaSeparatedList ( object [] items )
		{
			return CreateDelimitedList ( items, ", " );
		}
	

		/// <summary>
		/// Creates a nice string that could be added like:
		/// apple, pear, plum, "green fig"
		/// </summary>
		public static string CreateDelimitedList ( ICollection items , string delimiter )
		{
			if ( items == null)
			{
				return "";
			}

			if ( delimiter == null)
			{
				throw new ArgumentException ( "Hey delimeter cannot be null to create a delimited list. duh!" );
			}

			StringBuilder retval = new StringBuilder ( );

			try
			{
				foreach ( Object item in items )
				{
					// The delimiter depends on the text built so far, not on the item count. So
					// {"", "a"} gives "a", while {"a", ""} gives "a, ".
					if (retval.Length > 0)
					{
						retval.Append ( delimiter );
					}

					// A null item is shown as "<NULL>" rather than skipped.
					retval.Append ( ( item == null ) ? "<NULL>" : item.ToString () );
				}
			}
			catch (Exception ex)
			{
				// If enumeration fails partway, the items joined so far are returned.
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}

			return retval.ToString();
		}

		/// <summary>
		/// Convert strings like:
		//		"ac,,
		//		de ,
		//		, !! acd   ",
		// 
		// into the following string array:
		//		"ac", "de", "!! acd"
		///
		/// </summary>
		public static string[] SplitCommaSeparatedList ( string list )
		{
			ArrayList retval = new ArrayList();

			try
			{
				// A null list throws inside the try, so the caller gets an empty array after the
				// error report.
				foreach ( string s in list.Split(','))
				{
					string trimmed = s.Trim();

					if ( trimmed.Length > 0 )
					{
						retval.Add ( trimmed ); 
					}
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}

			return ( string[] ) retval.ToArray ( typeof ( string ) );
		}


		/// <summary>
		/// Break strings up into chunks ignoring multiple delimeters - this function
		/// makes sure that there is no empty string returned in the string array.
		///
		///	e.g. "1(2)3((4)" using the regex "\\(" would return the following array:
		///
		/// { "1" , "2" , "3" , "4" }
		/// </summary>
		public static string[] TokenizeStringIgnoringDelimetersAndWhiteSpace ( string list , string regex )
		{
			if ( list == null)
			{
				return new string[0];				
			}

			// This runs outside the try, so an invalid pattern throws to the caller. Text captured
			// by groups in the pattern is also kept as tokens.
			String [] parts = Regex.Split ( list , regex , RegexOptions.Singleline | RegexOptions.IgnoreCase );

			ArrayList retval = new ArrayList();
		
			try
			{
				foreach ( string s in parts )
				{
					string trimmed = s.Trim();
					
					if ( trimmed.Length > 0 )
					{
						retval.Add ( trimmed ); 
					}
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}

			return ( string[] ) retval.ToArray ( typeof ( string ) );
		}


		/// <summary>
		/// Convert a CAPITALISED TO A NICE string by only making the first character uppercase.
		/// </summary>
		/// <param name="name">The string to convert from.</param>
		public static string FormatName(string name)
		{
			// This runs outside the try, so a null name throws. "Smith,James" becomes "Smith,
			// James".
			string name2 = Regex.Replace(name, @"\,(\S+)", @", $1"); // convert 'Smith,James' into 'Smith, James'

			ArrayList retval = new ArrayList();

			try
			{
				string[] words = Regex.Split(name2, @"\s+");

				foreach (string s in words)
				{
					if (s.Length == 0)
					{
						continue;
					}

					// A lone letter gets a full stop ("j" gives "J."); a lone non-letter such as
					// "&" is kept as it is.
					if (s.Length == 1 && Char.IsLetter(s[0]))
					{
						retval.Add(s.ToUpper() + "."); // convert things like 'j smith' into 'J. Smith'
					}
					else
					{
						// Only the first character is raised; the rest of a word in capitals is
						// lowered, so "SMITH" becomes "Smith" while "McDonald" stays as given.
						retval.Add(Char.ToUpper(s[0]) + (s == s.ToUpper() ? s.Substring(1).ToLower() : s.Substring(1)));
					}
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}

			return StringUtils.CreateDelimitedList(retval, " ");
		}

		/// <summary>
		/// Convert a number into another number followed by its correct thing like:
		/// st, nd, rd, th.
		///
		///	e.g, 3 = 3rd, 4 = 4th
		/// </summary>
		public static string AddNumericPostFix ( int val )
		{
			string postfix = "th";

			// 11 to 13 in the last two digits take "th": 112 gives "112th" and 21 gives "21st".
			// Negative values always get "th", because the remainders are negative.
			if ( ( 10 <= val % 100 ) && ( val % 100 <= 19 ) )
				postfix = "th" ;
			else {
				switch ( val % 10 ) {
					case 1: postfix = "st"; break;
					case 2: postfix = "nd"; break;
					case 3: postfix = "rd"; break;
					default: postfix =  "th"; break;
				}
			}
			return val + postfix ;
		}






		/// <summary>
		/// Each '^' splits the template, and parameter i is appended after segment i, so
		/// placeholders are filled in order. Missing or null parameters leave a placeholder empty,
		/// and parameters beyond the segment count are ignored. A parameter for the last segment
		/// lands at the end: "A ^ B" with ("x","y") gives "A x By".
		/// </summary>
		public static string GenerateMessageString ( string messageNumber , params string [] paramStrings)
		{
			// A null template, or a null parameter array, throws because nothing here is guarded.
			string a = messageNumber;

			StringBuilder b = new StringBuilder ( a.Length );

			String [] bits = a.Split('^');
			int N = bits.Length;

			for ( int i = 0; i < N; ++i )
			{
				b.Append ( bits [ i ] );

				if ( i < paramStrings.Length && paramStrings [ i ] != null )
				{
					b.Append ( paramStrings [ i ] );
				}
				else
				{
					b.Append ( String.Empty );
				}
			}

			return b.ToString ();
		}
	}
}
