/*
 * Formats a 1-based position as one level label: an optional opening parenthesis, the number in
 * the chosen style, a closing parenthesis and a terminator.
 */
using System;
using System.Text;

namespace ZalriVio.SectionEnumerator
{
	public class NodeLevelFormatterStyle
	{
		#region Constructor
		public NodeLevelFormatterStyle()
		{
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// A value below 1 throws here, before any formatting. With Parentheses, LowercaseLetters,
		/// value 3 and no terminator, the result is "(c)".
		/// </summary>
		public string FormatLevelNumber(int val) {
			if (val < 1)
				throw new ArgumentException("Val must be at least 1");

			StringBuilder sb = new StringBuilder();
			switch (this.WrapCharacters) {
				case WrapCharacters.Parentheses:
					sb.Append("(");
					break;
				case WrapCharacters.None:
					break;
				default:
					throw new Exception("Unrecognized wrapcharacters of " + this.WrapCharacters);

			}
			sb.Append(FormatNumber(this.NumberingStyle,val));
			switch (this.WrapCharacters) {
				case WrapCharacters.Parentheses:
					sb.Append(")");
					break;
				case WrapCharacters.None:
					break;
				default:
					throw new Exception("Unrecognized wrapcharacters of " + this.WrapCharacters);
			}
			sb.Append(this.Terminator);
			return sb.ToString();
		}

		/// <summary>
		/// Letters cover only 1 to 26, giving "???" beyond that. Lowercase letters reuse the
		/// uppercase path and lower-case the result. Errors, including a value below 1, are shown
		/// in the error dialog and return an empty string instead of throwing.
		/// </summary>
		public string FormatNumber(LevelNumberingStyle numberStyle, int val) {

			try {
				if (val < 1)
					throw new ArgumentException("Val must be at least 1");


				switch (numberStyle) {
					case LevelNumberingStyle.Numbers:
						return val.ToString();
					case LevelNumberingStyle.UppercaseLetters:
						if (val > 26)
							return "???";
						else {
							// 65 is the ascii value for A. So, if val is 1, s should be ascii 65 which is A.
							char c = (char)(65 + (val - 1));
							return c.ToString();
						}
					case LevelNumberingStyle.LowercaseRomanNumerals:
						return new RomanNumeral(val).ToString().ToLower();
					case LevelNumberingStyle.UppercaseRomanNumerals:
						return new RomanNumeral(val).ToString();
					case LevelNumberingStyle.LowercaseLetters:
						return FormatNumber(LevelNumberingStyle.UppercaseLetters, val).ToLower();
					default:
						throw new Exception("Unrecognized NodeLevelFormatterStyle of " + numberStyle);
				}
			} catch (Exception x) {
				CalvaZo.ErrorReportForm.ShowDialog(x.Message,x);
			}
			return string.Empty;
		}
		#endregion

		#region Public Fields - NumberingStyle
		private LevelNumberingStyle numberingStyle_;
		public LevelNumberingStyle NumberingStyle {
			get { return this.numberingStyle_; }
			set { this.numberingStyle_ = value; }
		}
		#endregion

		#region Public Fields - Terminator
		private string terminator_;
		/// <summary>
		/// A null terminator reads as "", so FormatLevelNumber can always append it.
		/// </summary>
		public string Terminator {
			get { if (this.terminator_ != null)
					return terminator_;
				else
					return "";
				}
			
			set { this.terminator_ = value; }
		}
		#endregion
		#region Public Fields - WrapCharacters
		private WrapCharacters wrapCharacters_;
		public WrapCharacters WrapCharacters {
			get { return this.wrapCharacters_; }
			set { this.wrapCharacters_ = value; }
		}
		#endregion
	}
}
