using System;
using System.Configuration;

namespace AlroNor.Config
{
	public abstract class DorveRix
	{
		/// <summary>
		/// Throws when the setting is missing or not "true" or "false".
		/// </summary>
		public static bool SFPropagation
		{
			get
			{
				return bool.Parse(ConfigurationSettings.AppSettings["SFPropagation"].ToLower().Trim());
			}
		}

		public static string ErrorLogFilename
		{
			get
			{
				return ConfigurationSettings.AppSettings["ErrorLogFilename"];
			}
		}

		/// <summary>
		/// A missing value means no log: under Mono the setting was seen out of reach after the web
		/// services had been called, and the log is asked from catch blocks and the calendar's save
		/// thread, where an exception ends the program.
		/// </summary>
		public static bool ErrorLogEnabled
		{
			get
			{
				try
				{
				return bool.Parse(ConfigurationSettings.AppSettings["ErrorLogEnabled"].ToLower().Trim());
				}
				catch(Exception)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Like ErrorLogEnabled, a missing or bad value means false rather than an exception.
		/// </summary>
		public static bool DebugMenuEnabled
		{
			get
			{
				try
				{
				return bool.Parse(ConfigurationSettings.AppSettings["DebugMenuEnabled"].ToLower().Trim());
				}
				catch(Exception)
				{
					return false;
				}
			}
		}
	}
}
