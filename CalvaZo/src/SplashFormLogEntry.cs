/*
 * Value type that pairs a log message with the wall-clock time it was recorded and the time
 * elapsed since initialization started.
 */
using System;

namespace CalvaZo
{
   
	/// <summary>
	/// Summary description for SplashFormLogEntry.
	/// </summary>
	public struct SplashFormLogEntry
	{
		public TimeSpan TimeFromInitializationStart;
		public DateTime Time;
		public string LogEntry;

		public SplashFormLogEntry ( DateTime time, string logEntry, TimeSpan timeFromZero )
		{
			Time = time;
			LogEntry = logEntry;
			TimeFromInitializationStart = timeFromZero;
		}
	}
}
