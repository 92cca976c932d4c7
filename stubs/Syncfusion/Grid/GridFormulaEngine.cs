// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms.Grid),
// written from the suite's callers: the calculation behind formula cells. A formula cell whose
// value starts with "=" shows the formula's result. Formulas take numbers, "text", cell
// references in A1 style (column letters, then the row; "$" is allowed and ignored), ranges
// (A1:B3), the operators + - * / ^ (power) & (joins text) and the comparisons = <> < > <= >=,
// parentheses, and the functions SUM, AVERAGE, MIN, MAX, COUNT, COUNTA, PRODUCT, ABS, SQRT,
// ROUND, INT, MOD, POWER and IF. Results are kept until any cell of the model changes, so a
// formula is worked out again whenever a cell it depends on changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Syncfusion.Windows.Forms.Grid
{
	/// <summary>An error result of a formula, shown as its code (e.g. "#DIV/0!").</summary>
	internal sealed class GridFormulaError
	{
		internal static readonly GridFormulaError DivByZero = new GridFormulaError("#DIV/0!");
		internal static readonly GridFormulaError Value = new GridFormulaError("#VALUE!");
		internal static readonly GridFormulaError Name = new GridFormulaError("#NAME?");
		internal static readonly GridFormulaError Ref = new GridFormulaError("#REF!");
		internal static readonly GridFormulaError Num = new GridFormulaError("#NUM!");
		internal static readonly GridFormulaError Syntax = new GridFormulaError("#ERROR!");
		internal static readonly GridFormulaError Circular = new GridFormulaError("#CIRC!");

		private readonly string code_;

		private GridFormulaError(string code)
		{
			code_ = code;
		}

		public override string ToString()
		{
			return code_;
		}
	}

	/// <summary>Works out formula cells of one model and keeps their results.</summary>
	internal sealed class GridFormulaEngine
	{
		/// <summary>A cell range named in a formula (a single reference is a one-cell range).</summary>
		private sealed class CellRange
		{
			internal int Top, Left, Bottom, Right;

			internal bool IsSingle { get { return Top == Bottom && Left == Right; } }
		}

		/// <summary>An empty cell: 0 in arithmetic, left out by SUM, COUNT and the like.</summary>
		private sealed class Blank
		{
			internal static readonly Blank Instance = new Blank();
		}

		private readonly GridModel model_;
		private readonly Dictionary<long, object> results_ = new Dictionary<long, object>();
		private readonly HashSet<long> evaluating_ = new HashSet<long>();

		internal GridFormulaEngine(GridModel model)
		{
			model_ = model;
		}

		/// <summary>Forgets every kept result; the next look works them out again.</summary>
		internal void Invalidate()
		{
			results_.Clear();
		}

		internal static bool IsFormula(object value)
		{
			string s = value as string;
			return s != null && s.Length > 1 && s[0] == '=';
		}

		/// <summary>The result of the formula in the cell: a double, a string, a bool or a
		/// GridFormulaError.</summary>
		internal object GetResult(int row, int col, string formula)
		{
			long key = GridModel.Key(row, col);
			object result;
			if (results_.TryGetValue(key, out result))
				return result;
			if (evaluating_.Contains(key))
				return GridFormulaError.Circular;
			evaluating_.Add(key);
			try
			{
				result = Evaluate(formula.Substring(1));
			}
			finally
			{
				evaluating_.Remove(key);
			}
			results_[key] = result;
			return result;
		}

		/// <summary>Text for a result: numbers in the given format (or general), TRUE/FALSE,
		/// error codes.</summary>
		internal static string ResultToText(object result, string format)
		{
			if (result is double)
			{
				double d = (double)result;
				if (!string.IsNullOrEmpty(format))
				{
					try
					{
						return d.ToString(format, CultureInfo.CurrentCulture);
					}
					catch (FormatException)
					{
					}
				}
				return d.ToString("G15", CultureInfo.CurrentCulture);
			}
			if (result is bool)
				return (bool)result ? "TRUE" : "FALSE";
			return result == null ? string.Empty : result.ToString();
		}

		#region cell values

		/// <summary>The value a referenced cell gives a formula.</summary>
		private object CellResult(int row, int col)
		{
			if (row < 1 || col < 1 || row > model_.RowCount || col > model_.ColCount)
				return GridFormulaError.Ref;
			object raw = model_.GetCellValueForFormula(row, col);
			if (IsFormula(raw) && model_.IsFormulaCell(row, col))
				return GetResult(row, col, (string)raw);
			return FromRaw(raw);
		}

		private static object FromRaw(object raw)
		{
			if (raw == null || raw is DBNull)
				return Blank.Instance;
			if (raw is double || raw is int || raw is long || raw is decimal || raw is float || raw is short || raw is byte)
				return Convert.ToDouble(raw, CultureInfo.InvariantCulture);
			if (raw is bool)
				return raw;
			string s = raw.ToString();
			if (s.Trim().Length == 0)
				return Blank.Instance;
			double d;
			if (TryNumber(s, out d))
				return d;
			return s;
		}

		internal static bool TryNumber(string s, out double d)
		{
			s = s.Trim();
			return double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d)
				|| double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d);
		}

		/// <summary>Every value of a function argument (the cells of a range, or the value).</summary>
		private IEnumerable<object> Flatten(object arg)
		{
			CellRange r = arg as CellRange;
			if (r == null)
			{
				yield return arg;
				yield break;
			}
			for (int row = r.Top; row <= r.Bottom; row++)
				for (int col = r.Left; col <= r.Right; col++)
					yield return CellResult(row, col);
		}

		/// <summary>A single value from an operand: a one-cell range gives its cell's value.</summary>
		private object Scalar(object v)
		{
			CellRange r = v as CellRange;
			if (r == null)
				return v;
			if (!r.IsSingle)
				return GridFormulaError.Value;
			return CellResult(r.Top, r.Left);
		}

		private object ToNumber(object v)
		{
			v = Scalar(v);
			if (v is double || v is GridFormulaError)
				return v;
			if (v is Blank)
				return 0.0;
			if (v is bool)
				return (bool)v ? 1.0 : 0.0;
			double d;
			if (v is string && TryNumber((string)v, out d))
				return d;
			return GridFormulaError.Value;
		}

		private string ToText(object v)
		{
			v = Scalar(v);
			if (v is Blank)
				return string.Empty;
			return ResultToText(v, null);
		}

		#endregion

		#region parsing and evaluation

		private string text_;
		private int pos_;

		private object Evaluate(string formula)
		{
			string savedText = text_;
			int savedPos = pos_;
			text_ = formula;
			pos_ = 0;
			try
			{
				object v = ParseComparison();
				SkipSpaces();
				if (pos_ < text_.Length)
					return GridFormulaError.Syntax;
				v = Scalar(v);
				if (v is Blank)
					return 0.0;
				return v;
			}
			catch (FormatException)
			{
				return GridFormulaError.Syntax;
			}
			finally
			{
				text_ = savedText;
				pos_ = savedPos;
			}
		}

		private void SkipSpaces()
		{
			while (pos_ < text_.Length && char.IsWhiteSpace(text_[pos_]))
				pos_++;
		}

		private bool Accept(string op)
		{
			SkipSpaces();
			if (string.CompareOrdinal(text_, pos_, op, 0, op.Length) == 0)
			{
				pos_ += op.Length;
				return true;
			}
			return false;
		}

		private char Peek()
		{
			SkipSpaces();
			return pos_ < text_.Length ? text_[pos_] : '\0';
		}

		private object ParseComparison()
		{
			object left = ParseConcat();
			while (true)
			{
				string op = null;
				foreach (string candidate in new string[] { "<=", ">=", "<>", "=", "<", ">" })
					if (Accept(candidate))
					{
						op = candidate;
						break;
					}
				if (op == null)
					return left;
				object right = ParseConcat();
				left = Compare(op, left, right);
			}
		}

		private object Compare(string op, object a, object b)
		{
			a = Scalar(a);
			b = Scalar(b);
			if (a is GridFormulaError) return a;
			if (b is GridFormulaError) return b;
			int c;
			object na = ToNumber(a), nb = ToNumber(b);
			if (na is double && nb is double)
				c = ((double)na).CompareTo((double)nb);
			else
				c = string.Compare(ToText(a), ToText(b), StringComparison.CurrentCultureIgnoreCase);
			switch (op)
			{
				case "=": return c == 0;
				case "<>": return c != 0;
				case "<": return c < 0;
				case ">": return c > 0;
				case "<=": return c <= 0;
				default: return c >= 0;
			}
		}

		private object ParseConcat()
		{
			object left = ParseAdditive();
			while (Accept("&"))
			{
				object right = ParseAdditive();
				object l = Scalar(left), r = Scalar(right);
				if (l is GridFormulaError) left = l;
				else if (r is GridFormulaError) left = r;
				else left = ToText(l) + ToText(r);
			}
			return left;
		}

		private object ParseAdditive()
		{
			object left = ParseTerm();
			while (true)
			{
				char c = Peek();
				if (c != '+' && c != '-')
					return left;
				pos_++;
				object right = ParseTerm();
				left = Arithmetic(c, left, right);
			}
		}

		private object ParseTerm()
		{
			object left = ParsePower();
			while (true)
			{
				char c = Peek();
				if (c != '*' && c != '/')
					return left;
				pos_++;
				object right = ParsePower();
				left = Arithmetic(c, left, right);
			}
		}

		private object ParsePower()
		{
			object left = ParseUnary();
			while (Peek() == '^')
			{
				pos_++;
				object right = ParseUnary();
				left = Arithmetic('^', left, right);
			}
			return left;
		}

		private object ParseUnary()
		{
			char c = Peek();
			if (c == '-' || c == '+')
			{
				pos_++;
				object v = ToNumber(ParseUnary());
				if (v is double && c == '-')
					return -(double)v;
				return v;
			}
			return ParsePrimary();
		}

		private object Arithmetic(char op, object a, object b)
		{
			a = ToNumber(a);
			b = ToNumber(b);
			if (a is GridFormulaError) return a;
			if (b is GridFormulaError) return b;
			double x = (double)a, y = (double)b;
			switch (op)
			{
				case '+': return x + y;
				case '-': return x - y;
				case '*': return x * y;
				case '/':
					if (y == 0)
						return GridFormulaError.DivByZero;
					return x / y;
				default:
					double p = Math.Pow(x, y);
					if (double.IsNaN(p) || double.IsInfinity(p))
						return GridFormulaError.Num;
					return p;
			}
		}

		private object ParsePrimary()
		{
			char c = Peek();
			if (c == '(')
			{
				pos_++;
				object v = ParseComparison();
				if (!Accept(")"))
					throw new FormatException();
				return v;
			}
			if (c == '"')
			{
				pos_++;
				StringBuilder sb = new StringBuilder();
				while (true)
				{
					if (pos_ >= text_.Length)
						throw new FormatException();
					char ch = text_[pos_++];
					if (ch == '"')
					{
						if (pos_ < text_.Length && text_[pos_] == '"')
						{
							sb.Append('"');
							pos_++;
							continue;
						}
						break;
					}
					sb.Append(ch);
				}
				return sb.ToString();
			}
			if (char.IsDigit(c) || c == '.')
			{
				int start = pos_;
				while (pos_ < text_.Length && (char.IsDigit(text_[pos_]) || text_[pos_] == '.'))
					pos_++;
				if (pos_ < text_.Length && (text_[pos_] == 'e' || text_[pos_] == 'E'))
				{
					int save = pos_;
					pos_++;
					if (pos_ < text_.Length && (text_[pos_] == '+' || text_[pos_] == '-'))
						pos_++;
					if (pos_ < text_.Length && char.IsDigit(text_[pos_]))
						while (pos_ < text_.Length && char.IsDigit(text_[pos_]))
							pos_++;
					else
						pos_ = save;
				}
				double d;
				if (!double.TryParse(text_.Substring(start, pos_ - start), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					throw new FormatException();
				return d;
			}
			if (char.IsLetter(c) || c == '$')
			{
				int start = pos_;
				while (pos_ < text_.Length && (char.IsLetterOrDigit(text_[pos_]) || text_[pos_] == '$' || text_[pos_] == '_' || text_[pos_] == '.'))
					pos_++;
				string word = text_.Substring(start, pos_ - start);
				if (Peek() == '(')
				{
					pos_++;
					return CallFunction(word.ToUpperInvariant());
				}
				int row, col;
				if (TryCellReference(word, out row, out col))
				{
					CellRange r = new CellRange();
					r.Top = r.Bottom = row;
					r.Left = r.Right = col;
					if (Peek() == ':')
					{
						pos_++;
						SkipSpaces();
						int s2 = pos_;
						while (pos_ < text_.Length && (char.IsLetterOrDigit(text_[pos_]) || text_[pos_] == '$'))
							pos_++;
						int row2, col2;
						if (!TryCellReference(text_.Substring(s2, pos_ - s2), out row2, out col2))
							throw new FormatException();
						r.Top = Math.Min(row, row2);
						r.Bottom = Math.Max(row, row2);
						r.Left = Math.Min(col, col2);
						r.Right = Math.Max(col, col2);
					}
					return r;
				}
				string upper = word.ToUpperInvariant();
				if (upper == "TRUE")
					return true;
				if (upper == "FALSE")
					return false;
				return GridFormulaError.Name;
			}
			throw new FormatException();
		}

		/// <summary>Reads "B12" (or "$B$12") as row 12, column 2.</summary>
		internal static bool TryCellReference(string word, out int row, out int col)
		{
			row = 0;
			col = 0;
			string w = word.Replace("$", string.Empty).ToUpperInvariant();
			int i = 0;
			while (i < w.Length && w[i] >= 'A' && w[i] <= 'Z')
			{
				col = col * 26 + (w[i] - 'A' + 1);
				i++;
				if (col > 100000)
					return false;
			}
			if (i == 0 || i == w.Length)
				return false;
			for (int j = i; j < w.Length; j++)
				if (!char.IsDigit(w[j]))
					return false;
			return int.TryParse(w.Substring(i), NumberStyles.None, CultureInfo.InvariantCulture, out row) && row > 0;
		}

		/// <summary>
		/// The formula with its cell references moved as rows (or columns) were inserted (count
		/// above 0) or removed (count below 0) at index: references at or after the index move
		/// along; references to removed cells become #REF!. Text in quotes stays as it is.
		/// </summary>
		internal static string ShiftReferences(string formula, bool rows, int index, int count)
		{
			StringBuilder sb = new StringBuilder();
			int i = 0;
			bool inString = false;
			while (i < formula.Length)
			{
				char ch = formula[i];
				if (ch == '"')
				{
					inString = !inString;
					sb.Append(ch);
					i++;
					continue;
				}
				bool startsWord = !inString && (char.IsLetter(ch) || ch == '$') && (i == 0 || !(char.IsLetterOrDigit(formula[i - 1]) || formula[i - 1] == '_'));
				if (!startsWord)
				{
					sb.Append(ch);
					i++;
					continue;
				}
				int j = i;
				while (j < formula.Length && (char.IsLetterOrDigit(formula[j]) || formula[j] == '$' || formula[j] == '_' || formula[j] == '.'))
					j++;
				string word = formula.Substring(i, j - i);
				int k = j;
				while (k < formula.Length && char.IsWhiteSpace(formula[k]))
					k++;
				int row, col;
				if ((k < formula.Length && formula[k] == '(') || !TryCellReference(word, out row, out col))
				{
					sb.Append(word);
					i = j;
					continue;
				}
				int at = rows ? row : col;
				if (count < 0 && at >= index && at < index - count)
				{
					sb.Append(GridFormulaError.Ref.ToString());
					i = j;
					continue;
				}
				if (at >= index)
				{
					if (rows)
						row += count;
					else
						col += count;
				}
				bool colAbs = word.StartsWith("$");
				int digits = word.Length;
				while (digits > 0 && char.IsDigit(word[digits - 1]))
					digits--;
				bool rowAbs = digits > 0 && word[digits - 1] == '$' && digits - 1 > 0;
				sb.Append(colAbs ? "$" : "").Append(ColumnName(col)).Append(rowAbs ? "$" : "").Append(row);
				i = j;
			}
			return sb.ToString();
		}

		/// <summary>The letters of a column number: 1 is "A", 27 is "AA".</summary>
		internal static string ColumnName(int col)
		{
			StringBuilder sb = new StringBuilder();
			while (col > 0)
			{
				int rem = (col - 1) % 26;
				sb.Insert(0, (char)('A' + rem));
				col = (col - 1) / 26;
			}
			return sb.ToString();
		}

		private List<object> ParseArguments()
		{
			List<object> args = new List<object>();
			if (Accept(")"))
				return args;
			while (true)
			{
				args.Add(ParseComparison());
				if (Accept(",") || Accept(";"))
					continue;
				if (Accept(")"))
					return args;
				throw new FormatException();
			}
		}

		private object CallFunction(string name)
		{
			List<object> args = ParseArguments();
			switch (name)
			{
				case "SUM":
				case "AVERAGE":
				case "AVG":
				case "MIN":
				case "MAX":
				case "COUNT":
				case "PRODUCT":
					return Aggregate(name, args);
				case "COUNTA":
				{
					int n = 0;
					foreach (object a in args)
						foreach (object v in Flatten(a))
							if (!(v is Blank))
								n++;
					return (double)n;
				}
				case "ABS":
				case "SQRT":
				case "INT":
				{
					if (args.Count != 1)
						return GridFormulaError.Value;
					object v = ToNumber(args[0]);
					if (!(v is double))
						return v;
					double d = (double)v;
					if (name == "ABS")
						return Math.Abs(d);
					if (name == "INT")
						return Math.Floor(d);
					if (d < 0)
						return GridFormulaError.Num;
					return Math.Sqrt(d);
				}
				case "ROUND":
				case "MOD":
				case "POWER":
				{
					if (args.Count != 2 && !(name == "ROUND" && args.Count == 1))
						return GridFormulaError.Value;
					object a = ToNumber(args[0]);
					object b = args.Count > 1 ? ToNumber(args[1]) : (object)0.0;
					if (!(a is double)) return a;
					if (!(b is double)) return b;
					double x = (double)a, y = (double)b;
					if (name == "ROUND")
					{
						int digits = (int)y;
						if (digits >= 0)
							return Math.Round(x, Math.Min(15, digits), MidpointRounding.AwayFromZero);
						double f = Math.Pow(10, -digits);
						return Math.Round(x / f, MidpointRounding.AwayFromZero) * f;
					}
					if (name == "MOD")
					{
						if (y == 0)
							return GridFormulaError.DivByZero;
						return x - y * Math.Floor(x / y);
					}
					return Arithmetic('^', x, y);
				}
				case "IF":
				{
					if (args.Count < 2 || args.Count > 3)
						return GridFormulaError.Value;
					object cond = Scalar(args[0]);
					if (cond is GridFormulaError)
						return cond;
					bool truth;
					if (cond is bool)
						truth = (bool)cond;
					else
					{
						object n = ToNumber(cond);
						if (!(n is double))
							return GridFormulaError.Value;
						truth = (double)n != 0;
					}
					if (truth)
						return Scalar(args[1]);
					return args.Count > 2 ? Scalar(args[2]) : (object)false;
				}
				default:
					// Any function name not listed above gives #NAME? in this stub, whereas the
					// Syncfusion formula engine knows many more functions and works such formulas
					// out.
					return GridFormulaError.Name;
			}
		}

		/// <summary>SUM, AVERAGE, MIN, MAX, COUNT and PRODUCT over numbers and the numeric cells
		/// of ranges (text and empty cells in ranges are left out, as in a spreadsheet).</summary>
		private object Aggregate(string name, List<object> args)
		{
			double sum = 0, product = 1, min = double.MaxValue, max = double.MinValue;
			int count = 0;
			foreach (object a in args)
			{
				bool fromRange = a is CellRange && !((CellRange)a).IsSingle;
				foreach (object raw in Flatten(a))
				{
					object v = raw;
					if (v is GridFormulaError)
					{
						if (name == "COUNT")
							continue;
						return v;
					}
					if (v is Blank)
						continue;
					if (!(v is double))
					{
						if (fromRange || a is CellRange)
							continue;
						v = ToNumber(v);
						if (v is GridFormulaError)
						{
							if (name == "COUNT")
								continue;
							return v;
						}
					}
					double d = (double)v;
					sum += d;
					product *= d;
					min = Math.Min(min, d);
					max = Math.Max(max, d);
					count++;
				}
			}
			switch (name)
			{
				case "SUM": return sum;
				case "COUNT": return (double)count;
				case "PRODUCT": return count == 0 ? 0.0 : product;
				case "MIN": return count == 0 ? 0.0 : min;
				case "MAX": return count == 0 ? 0.0 : max;
				default:
					if (count == 0)
						return GridFormulaError.DivByZero;
					return sum / count;
			}
		}

		#endregion
	}
}
