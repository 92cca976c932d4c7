using System;
using System.Text;

namespace BelreLix
{
	/// <summary>
	/// Checks and tidies ten-character ISBNs.
	/// </summary>
	public class ISBNValidate
	{
		/// <summary>
		/// True when the ten characters carry a correct check digit: the sum of each digit times
		/// its weight, 10 down to 1, is a multiple of 11 (X stands for 10 in the last place).
		/// </summary>
		public static bool isValid(string isbn)
		{
			if (isbn.Length != 10)
				return false;
			int sum = 0;
			for (int i = 0; i < 10; i++)
			{
				int digit;
				if (isbn[i] == 'X' && i == 9)
					digit = 10;
				else if (Char.IsDigit(isbn[i]))
					digit = isbn[i] - '0';
				else
					return false;
				sum += digit * (10 - i);
			}
			return sum % 11 == 0;
		}

		/// <summary>
		/// Writes ten characters as group, publisher, title and check digit: 0306406152 gives
		/// 0-306-40615-2.
		/// </summary>
		public static string insertDashes(string isbn)
		{
			return isbn.Substring(0, 1) + "-" + isbn.Substring(1, 3) + "-" + isbn.Substring(4, 5) + "-" + isbn.Substring(9, 1);
		}

		/// <summary>
		/// Keeps only the digits and X of the text.
		/// </summary>
		public static string strip(string text)
		{
			StringBuilder result = new StringBuilder();
			foreach (char c in text.ToUpper())
			{
				if (Char.IsDigit(c) || c == 'X')
					result.Append(c);
			}
			return result.ToString();
		}

		/// <summary>
		/// The ISBN with dashes when it has ten characters, otherwise as it stands.
		/// </summary>
		public static string tidyWithDashes(string text)
		{
			string isbn = strip(text);
			return isbn.Length == 10 ? insertDashes(isbn) : text;
		}
	}
}
