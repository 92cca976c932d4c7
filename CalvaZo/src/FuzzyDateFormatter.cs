/*
 * Formats date rows in which the day, month, year, weekday and century may each be missing. The
 * pattern overloads split a format string into tokens and replace letter runs with date parts. A
 * missing part makes that pattern return null, so the params overload moves on to the next
 * pattern. The pattern-free overload builds a weekday-month-day-year phrase and a century phrase
 * and joins them with StringUtils.
 */
using System;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;
using System.Globalization;
using static AlroNor.AlroNorSetTM;

namespace CalvaZo {
	public class FuzzyDateFormatter {
		public static string FormatDate(datesRow dateRow, params string[] formatStrings) {
			try {
				foreach (string f_str in formatStrings) {
					string ret = FormatDate(dateRow, f_str);
					if (ret != null) return ret;
				}
			} 
			catch (Exception exp) {
				ErrorReportForm.ShowDialog(String.Empty,exp);
			}
			return null;
		}
    
		public static string FormatDate(datesRow dateRow, string formatString) {
			// Tokens are letter runs, whitespace, quoted literals or other symbols, so "MMM d,
			// yyyy" splits into "MMM", " ", "d", ",", " ", "yyyy".
			MatchCollection matches = Regex.Matches(formatString,
				@"([a-zA-Z]+|\s+|\'.+?\'|[^a-zA-Z'\s]+)");
      
			StringBuilder formattedString = new StringBuilder();
			try {
				Regex quotedStringRegex = new Regex("^'(.+)'$");
				Regex SingleLetterRegex = new Regex("[a-zA-Z]+");
				foreach (Match match in matches) {
					if (quotedStringRegex.IsMatch(match.Value)) {
						// Group 1 drops the quotes, so 'of' appends of.
						formattedString.Append(quotedStringRegex.Match(match.Value).Groups[1]);
					}
					else if (SingleLetterRegex.IsMatch(match.Value)) {
						// a date component
						string component = FormatDateComponent(dateRow, match.Value);
						// One missing part rejects the whole pattern instead of printing a partial
						// date.
						if (component == null) return null;
						formattedString.Append(component);
					}
					else formattedString.Append(match.Value);
				}
			}
			catch (Exception exp) {
				ErrorReportForm.ShowDialog(String.Empty,exp);
			}
			// After a caught exception, the text built so far is returned.
			return formattedString.ToString();
		}
    
		public static string FormatDateComponent(datesRow dateRow, string dateComponent) {
			#pragma warning disable 164
			switch (dateComponent) {
				case ("d"):
					return (dateRow.IsDay_of_MonthNull()? null : dateRow.Day_of_Month.ToString());
				case("dd"): // 2 digits (pad to minimum length)
					// Single-digit days get a leading zero, so 7 becomes "07".
					return (dateRow.IsDay_of_MonthNull()? null : (dateRow.Day_of_Month.ToString().Length == 1? "0" : "") + dateRow.Day_of_Month.ToString());
				case ("M"):
					return (dateRow.IsMonthNull()? null : dateRow.Month.ToString());
				case ("MM"): // 2 digits (pad to minimum length)
					return (dateRow.IsMonthNull()? null : (dateRow.Month.ToString().Length == 1? "0" : "") + dateRow.Month.ToString());
				case ("MMM"): // Short month name
					// The year 2004 only supplies a valid date; a month outside 1 to 12 makes
					// DateTime throw.
					return (dateRow.IsMonthNull()? null : new DateTime(2004, dateRow.Month, 1).ToString("MMM"));
				case ("MMsf"): // Shortened month name (short form)
					if (dateRow.IsMonthNull()) return null;
					string monthName = new DateTime(2004, dateRow.Month, 1).ToString("MMMM");
					// Names longer than four letters are cut to three plus a dot, so "September"
					// becomes "Sep." and "June" stays.
					if (monthName.Length > 4) return monthName.Substring(0,3) + "."; else return monthName;
				case ("MMMM"): // Full month name
					return (dateRow.IsMonthNull()? null : new DateTime(2004, dateRow.Month, 1).ToString("MMMM"));
				case ("yyyy"): // Decimal year digits
					return (dateRow.IsYearNull()? null : dateRow.Year.ToString());
				// Unknown letter runs print "???" rather than null, so the pattern still succeeds.
				default: return "???";
			}
			#pragma warning restore 164
		}

		public static string FormatDate(datesRow dateRow) {
			if (dateRow == null) return "";
			ArrayList alFormattedDates = new ArrayList();
			try {
				string parenthAdd = (dateRow.Is_BC ? " " + dateRow.BC_String : (dateRow.Is_AD ? " AD" : ""));

				// Day_of_Week is cast to DayOfWeek, where 0 is Sunday.
				string dow = (dateRow.IsDay_of_WeekNull() ? "" : CultureInfo.CurrentCulture.DateTimeFormat.GetDayName((DayOfWeek)dateRow.Day_of_Week));
				string dom = (dateRow.IsDay_of_MonthNull() ? "" : AddNumericPostFix(dateRow.Day_of_Month));
				// MonthNames is zero-based, hence Month-1.
				string mon = (dateRow.IsMonthNull() ? "" : DateTimeFormatInfo.CurrentInfo.MonthNames[dateRow.Month-1]);

				string y;
				if (!dateRow.IsYearNull())
				{
					// Large years are formatted with digit grouping: 123,456,789
					if (dateRow.Year.ToString().Length > 4)
					{
						NumberFormatInfo nfi = new NumberFormatInfo();
						nfi.NumberDecimalDigits = 0;
						nfi.NumberGroupSizes = new int[]{3};
						// With group size 3 and no decimals, 123456789 becomes "123,456,789".
						y = dateRow.Year.ToString("n", nfi);
					}
					else
						y = dateRow.Year.ToString();
					// A one-digit year gets a leading zero, and years under four characters are
					// marked AD when no era is set.
					if (y.Length == 1) y = "0" + y;
					if (y.Length < 4 && parenthAdd == "") parenthAdd = " AD";
				}
				else y = "";

				string dateString;
				if (dom == "") dateString = String.Concat(mon, " ", y);
				else dateString = String.Concat(mon, " ", dom, ", ", y);

				dateString = String.Concat(dow, " ", dateString);

				// trim multiple spaces
				dateString=Regex.Replace(dateString,"\\s+"," ");
				// trim trailing/leading commas and spaces in the date
				dateString = dateString.Trim(' ',',');

				// The era suffix goes on the date only when there is no century; otherwise it goes
				// on the century phrase.
				if (dateString != "")
					if (dateRow.IsCenturyNull()) alFormattedDates.Add(dateString + parenthAdd);
					else alFormattedDates.Add(dateString);
			
				if (!dateRow.IsCenturyNull()) alFormattedDates.Add(AddNumericPostFix(dateRow.Century) + " Century" + parenthAdd);
			}
			catch (Exception exp) {
				ErrorReportForm.ShowDialog(String.Empty, exp);
			}
			return StringUtils.CreateCommaSeparatedList(alFormattedDates);
		}

		public static string AddNumericPostFix(int val) { return StringUtils.AddNumericPostFix(val); } 
	}
}
