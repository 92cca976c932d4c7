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

		public static bool ErrorLogEnabled
		{
			get
			{
				return bool.Parse(ConfigurationSettings.AppSettings["ErrorLogEnabled"].ToLower().Trim());
			}
		}

		/// <summary>
		/// Unlike the other flags, a missing or bad value means false rather than an exception.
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
