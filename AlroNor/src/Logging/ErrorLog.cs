using System;
using System.IO;
using System.Reflection;
using AlroNor.Config;

namespace AlroNor.Logging
{
	/// <summary>
	/// Logging class
	/// </summary>

    public abstract class ErrorLog
    {
        /// <summary>
        /// Caches the build stamp so the assembly file is read at most once per process. It stays
        /// null until AssemblyDate is first read.
        /// </summary>
        private static string assemblyDate_;

        #region Type-specific logging (Errors, Probes, Info)
        /// <summary>
        /// Log an exception
        /// </summary>
        /// <param name="e">The exception</param>
        public static void LogException(Exception e)
        {
            // Logging is skipped entirely when disabled, so no file is created or touched in that
            // case.
            if (DorveRix.ErrorLogEnabled)
            {
                // ToString includes the exception type, message, stack trace and any inner
                // exceptions, so nothing more is added here.
                AddToLog(e.ToString());
            }
        }

        /// <summary>
        /// Log an exception, along with a custom message
        /// </summary>
        /// <param name="e"></param>
        /// <param name="msg"></param>
        public static void LogException(Exception e, string msg)
        {
            if (DorveRix.ErrorLogEnabled)
            {
                // The note comes first and is separated from the exception text by a blank line.
                AddToLog("Note: " + msg + "\n\n" + e.ToString());
            }
        }
        #endregion


        #region Logging Machinery
        /// <summary>
        /// Add a string to the log
        /// </summary>
        /// <param name="txt">The string</param>
        protected static void AddToLog(string txt)
        {
            // Make sure log exists, with header info if need be
            WriteHeaderIfLogEmpty();

            // Append this line to the log
            StreamWriter sw = File.AppendText(LogFilename);
            // The header must be written before this append. File.AppendText creates a missing
            // file, so without it the log would start with no header.
            sw.WriteLine(DateTime.Now.ToString() + " (version=" + AssemblyDate + ") :");
            // Each entry takes three parts: a timestamp and version line, the text, and a
            // separator line.
            sw.WriteLine(txt);
            sw.WriteLine("----------------------------------------");
            // Closing flushes the writer and releases the file so the next entry can open it
            // again.
            sw.Close();
        }

        /// <summary>
        /// Log filename
        /// </summary>
        protected static string LogFilename
        {
            get
            {
                // The configured name is appended directly to the application base path, so the
                // file sits next to the program.
                return AppDomain.CurrentDomain.SetupInformation.ApplicationBase + DorveRix.ErrorLogFilename;
            }
        }

        /// <summary>
        /// Make sure the log file exists, and that it includes a header first
        /// </summary>
        protected static void WriteHeaderIfLogEmpty()
        {
            // The header is written only when the file does not exist yet. An existing empty file
            // gets no header.
            FileInfo aFI = new FileInfo(LogFilename);
            if (!aFI.Exists)
            {
                // File.CreateText would overwrite an existing file, so it is only reached when the
                // file is missing.
                StreamWriter sw = File.CreateText(LogFilename);
                sw.WriteLine("---------------------------");
                sw.WriteLine("ElneDor Informational Log");
                sw.WriteLine("---------------------------");
                sw.WriteLine("Log Created: " + DateTime.Now);
                sw.WriteLine("App path: " + AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
                sw.WriteLine("Machine info: " + Environment.OSVersion + ")");
                sw.WriteLine("CLR Version: " + Environment.Version);
                sw.WriteLine("Program version: " + AssemblyDate);
                // The trailing "\n" adds one more blank line after the header before the first
                // entry.
                sw.WriteLine("-----------------------------------------------------\n");
                sw.Close();
            }
        }
        #endregion

        /// <summary>
        /// Date when main assembly was built
        /// </summary>
        protected static string AssemblyDate
        {
            get
            {
                // The date is computed only while the cache is still null. After that, even the
                // fallback text is reused.
                if (assemblyDate_ == null)
                {
                    try
                    {
                        // The stamp is the file's last write time, not a value stored inside the
                        // assembly. Copying the file can change it.
                        FileInfo aFI = new FileInfo(Assembly.GetExecutingAssembly().Location);
                        assemblyDate_ = aFI.LastWriteTime.ToShortDateString() + " " + aFI.LastWriteTime.ToShortTimeString();
                    }
                    catch (Exception)
                    {
                        // Any failure, such as a missing location, gives "???" so logging never
                        // fails because of the version text.
                        assemblyDate_ = "???";
                    }
                }
                return assemblyDate_;
            }
        }

    }
}
