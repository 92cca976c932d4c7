/*
 * Converts a positive integer to upper-case Roman numerals by greedy subtraction over a value
 * table, largest first.
 */
using System;
using System.Text;

namespace ZalriVio
{
	/// <summary>A positive number written in upper-case Roman numerals (4 = IV, 1994 = MCMXCIV).</summary>
	public class RomanNumeral
	{
		/// <summary>
		/// Paired by index with numerals and kept in descending order, so subtractive pairs win
		/// first: 1994 gives M (994 left), CM (94), XC (4), IV.
		/// </summary>
		static readonly int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
		static readonly string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

		readonly int value;

		public RomanNumeral(int value)
		{
			// There is no upper bound: 4000 becomes MMMM, one M per thousand.
			if (value < 1)
				throw new ArgumentOutOfRangeException("value", "Roman numerals start at 1");
			this.value = value;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			int rest = value;
			for (int i = 0; i < values.Length; i++)
			{
				while (rest >= values[i])
				{
					sb.Append(numerals[i]);
					rest -= values[i];
				}
			}
			return sb.ToString();
		}
	}
}
