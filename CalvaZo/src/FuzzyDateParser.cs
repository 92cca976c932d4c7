using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlroNor;

namespace CalvaZo
{
	/// <summary>
	/// Edits a date that may be known only in part: "1869", "March 1869", "1 March 1869",
	/// "3/1/1869", "1869-03-01", "c. 500 BC", "19th century", "Monday, March 1, 1869". Date is the
	/// text as entered; DateRow, when set, is kept filled with the parts the text names (the parts
	/// it does not name are null), which is what FuzzyDateFormatter prints.
	/// </summary>
	public class FuzzyDateParser : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox txtDate;
		private System.Windows.Forms.CheckBox chkApprox;

		private AlroNorSetTM.datesRow dateRow_;
		private bool convertTwoDigitYears_;
		private bool validateDate_ = true;

		/// <summary>
		/// The parts of a date that the text names; -1 where it names none.
		/// </summary>
		private class DateParts
		{
			public int Day = -1;
			public int Month = -1;
			public int Year = -1;
			public int Century = -1;
			public int DayOfWeek = -1;
			public bool Approx;
			public bool BC;
			public bool AD;
			public string BCString;
		}

		public FuzzyDateParser()
		{
			InitializeComponent();
		}

		#region Properties

		/// <summary>
		/// The date as the user wrote it (trimmed).
		/// </summary>
		public string Date
		{
			get
			{
				return txtDate.Text.Trim();
			}
			set
			{
				txtDate.Text = value;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return txtDate.Text.Trim().Length == 0;
			}
		}

		/// <summary>
		/// The row that receives the parts of the date; filled at once and on every change.
		/// </summary>
		public AlroNorSetTM.datesRow DateRow
		{
			get
			{
				return dateRow_;
			}
			set
			{
				dateRow_ = value;
				FillDateRow();
			}
		}

		/// <summary>
		/// When true, a year written with one or two digits (and no era) is read as the
		/// culture's four-digit year: "3/1/69" is 1969.
		/// </summary>
		public bool AutomaticallyConvertTwoToFourDigitYears
		{
			get
			{
				return convertTwoDigitYears_;
			}
			set
			{
				convertTwoDigitYears_ = value;
				FillDateRow();
			}
		}

		/// <summary>
		/// Shows the "Approx." box, which marks the date approximate like a leading "c." does.
		/// </summary>
		public bool EnableApproximateFlag
		{
			get
			{
				return chkApprox.Visible;
			}
			set
			{
				chkApprox.Visible = value;
			}
		}

		/// <summary>
		/// When true, leaving the box with text that is no date shows a message and keeps the
		/// focus in the box.
		/// </summary>
		public bool ValidateDate
		{
			get
			{
				return validateDate_;
			}
			set
			{
				validateDate_ = value;
			}
		}

		#endregion

		/// <summary>
		/// Takes the text only when it reads as a date; returns whether it did.
		/// </summary>
		public bool TrySetDate(string text)
		{
			if (text == null || Parse(text) == null)
			{
				return false;
			}
			Date = text.Trim();
			return true;
		}

		#region Parsing

		private DateParts Parse(string text)
		{
			string s = text.Trim();
			if (s.Length == 0)
			{
				return null;
			}
			DateParts d = new DateParts();

			Match m = Regex.Match(s, @"^(c\.|ca\.?|circa|about|approx\.?|~)\s*", RegexOptions.IgnoreCase);
			if (m.Success)
			{
				d.Approx = true;
				s = s.Substring(m.Length);
			}

			// The era: "BC", "B.C.", "BCE" or "AD", "A.D.", "CE" after the date, or "AD" before it.
			m = Regex.Match(s, @"(?<![A-Za-z])(B\.?\s?C\.?(E\.?)?|A\.?\s?D\.?|C\.?E\.?)$", RegexOptions.IgnoreCase);
			if (!m.Success)
			{
				m = Regex.Match(s, @"^(A\.?\s?D\.?)(?![A-Za-z])", RegexOptions.IgnoreCase);
			}
			if (m.Success)
			{
				string era = m.Value.Trim();
				if (era.ToUpper().StartsWith("B"))
				{
					d.BC = true;
					d.BCString = era;
				}
				else
				{
					d.AD = true;
				}
				s = s.Remove(m.Index, m.Length).Trim();
			}

			m = Regex.Match(s, @"^(\d{1,2})\s*(st|nd|rd|th)?\s+century$", RegexOptions.IgnoreCase);
			if (m.Success)
			{
				d.Century = int.Parse(m.Groups[1].Value);
				return d.Century > 0 ? d : null;
			}

			int[] numbers = new int[3];
			int[] digits = new int[3];
			int count = 0;
			foreach (Match token in Regex.Matches(s, @"[^\W\d_]+|\d+"))
			{
				string t = token.Value;
				if (char.IsDigit(t[0]))
				{
					if (count == 3 || t.Length > 9)
					{
						return null;
					}
					numbers[count] = int.Parse(t);
					digits[count] = t.Length;
					count++;
				}
				else if (LookupName(t, CultureInfo.CurrentCulture.DateTimeFormat.MonthNames) != -1 && d.Month == -1)
				{
					d.Month = LookupName(t, CultureInfo.CurrentCulture.DateTimeFormat.MonthNames) + 1;
				}
				else if (LookupName(t, CultureInfo.CurrentCulture.DateTimeFormat.DayNames) != -1 && d.DayOfWeek == -1)
				{
					d.DayOfWeek = LookupName(t, CultureInfo.CurrentCulture.DateTimeFormat.DayNames);
				}
				else if (!Regex.IsMatch(t, "^(st|nd|rd|th|of|the)$", RegexOptions.IgnoreCase))
				{
					return null;
				}
			}

			int yearDigits = 0;
			if (d.Month != -1)
			{
				// With a month name: one number is the year; of two, the short one is the day.
				if (count == 1)
				{
					d.Year = numbers[0];
					yearDigits = digits[0];
				}
				else if (count == 2)
				{
					int day = digits[0] <= 2 ? 0 : 1;
					d.Day = numbers[day];
					d.Year = numbers[1 - day];
					yearDigits = digits[1 - day];
				}
				else if (count != 0)
				{
					return null;
				}
			}
			else if (count == 1)
			{
				d.Year = numbers[0];
				yearDigits = digits[0];
			}
			else if (count == 2)
			{
				// "1869-03" or "03/1869"
				int year = digits[0] >= 3 ? 0 : 1;
				d.Year = numbers[year];
				d.Month = numbers[1 - year];
				yearDigits = digits[year];
			}
			else if (count == 3)
			{
				if (digits[0] >= 3)
				{
					// "1869-03-01"
					d.Year = numbers[0];
					d.Month = numbers[1];
					d.Day = numbers[2];
					yearDigits = digits[0];
				}
				else
				{
					// Day and month in the order of the culture's short date pattern.
					string pattern = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
					bool dayFirst = pattern.IndexOf('d') < pattern.IndexOf('M');
					d.Day = dayFirst ? numbers[0] : numbers[1];
					d.Month = dayFirst ? numbers[1] : numbers[0];
					d.Year = numbers[2];
					yearDigits = digits[2];
				}
			}
			else if (d.DayOfWeek == -1)
			{
				return null;
			}

			if (d.Year != -1 && yearDigits <= 2 && convertTwoDigitYears_ && !d.BC && !d.AD)
			{
				d.Year = CultureInfo.CurrentCulture.Calendar.ToFourDigitYear(d.Year);
			}
			if (d.Year == 0 || d.Month == 0 || d.Month > 12 || d.Day == 0)
			{
				return null;
			}
			if (d.Day != -1)
			{
				// A year outside the calendar (or BC) is checked as a leap year.
				int year = d.Year >= 1 && d.Year <= 9999 && !d.BC ? d.Year : 2000;
				if (d.Month == -1 || d.Day > DateTime.DaysInMonth(year, d.Month))
				{
					return null;
				}
			}
			return d;
		}

		/// <summary>
		/// The index of the name (or of a name it abbreviates, three letters or more), or -1.
		/// </summary>
		private static int LookupName(string token, string[] names)
		{
			for (int i = 0; i < names.Length; i++)
			{
				if (names[i].Length > 0 && token.Length >= 3 && names[i].StartsWith(token, true, CultureInfo.CurrentCulture))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Puts the parts of the text into DateRow. Text that is no date leaves the row as it was;
		/// empty text empties it.
		/// </summary>
		private void FillDateRow()
		{
			if (dateRow_ == null)
			{
				return;
			}
			DateParts d = IsEmpty ? new DateParts() : Parse(txtDate.Text);
			if (d == null)
			{
				return;
			}
			if (d.Day == -1) dateRow_.SetDay_of_MonthNull(); else dateRow_.Day_of_Month = d.Day;
			if (d.Month == -1) dateRow_.SetMonthNull(); else dateRow_.Month = d.Month;
			if (d.Year == -1) dateRow_.SetYearNull(); else dateRow_.Year = d.Year;
			if (d.Century == -1) dateRow_.SetCenturyNull(); else dateRow_.Century = d.Century;
			if (d.DayOfWeek == -1) dateRow_.SetDay_of_WeekNull(); else dateRow_.Day_of_Week = d.DayOfWeek;
			if (d.BCString == null) dateRow_.SetBC_StringNull(); else dateRow_.BC_String = d.BCString;
			dateRow_.Is_BC = d.BC;
			dateRow_.Is_AD = d.AD;
			dateRow_.Is_Approx = d.Approx || (chkApprox.Visible && chkApprox.Checked);
		}

		#endregion

		#region Event handlers

		private void txtDate_TextChanged(object sender, System.EventArgs e)
		{
			FillDateRow();
		}

		private void chkApprox_CheckedChanged(object sender, System.EventArgs e)
		{
			FillDateRow();
		}

		private void txtDate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (validateDate_ && !IsEmpty && Parse(txtDate.Text) == null)
			{
				MessageBox.Show("\"" + Date + "\" is not a date. Write it like 1869, March 1869, 1 March 1869, 3/1/1869, c. 500 BC or 19th century.",
					"Date", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
			}
		}

		#endregion

		private void InitializeComponent()
		{
			this.txtDate = new System.Windows.Forms.TextBox();
			this.chkApprox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// txtDate
			// 
			this.txtDate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtDate.Name = "txtDate";
			this.txtDate.TabIndex = 0;
			this.txtDate.TextChanged += new System.EventHandler(this.txtDate_TextChanged);
			this.txtDate.Validating += new System.ComponentModel.CancelEventHandler(this.txtDate_Validating);
			// 
			// chkApprox
			// 
			this.chkApprox.Dock = System.Windows.Forms.DockStyle.Right;
			this.chkApprox.Name = "chkApprox";
			this.chkApprox.Size = new System.Drawing.Size(64, 20);
			this.chkApprox.TabIndex = 1;
			this.chkApprox.Text = "Approx.";
			this.chkApprox.CheckedChanged += new System.EventHandler(this.chkApprox_CheckedChanged);
			// 
			// FuzzyDateParser
			// 
			this.Controls.Add(this.txtDate);
			this.Controls.Add(this.chkApprox);
			this.Name = "FuzzyDateParser";
			this.Size = new System.Drawing.Size(200, 20);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
