using System;
using System.ComponentModel;

namespace CalvaZo
{
	/// <summary>
	/// Tells whether the code runs inside a forms designer, where controls must not reach the
	/// database. False when the program runs.
	/// </summary>
	public class DesignModeHelper
	{
		public static bool DesignMode
		{
			get
			{
				return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
			}
		}
	}
}
