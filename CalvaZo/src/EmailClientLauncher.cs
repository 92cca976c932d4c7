using System;
using System.Diagnostics;

namespace CalvaZo
{
	/// <summary>
	/// Opens the user's mail program on a new message.
	/// </summary>
	public class EmailClientLauncher
	{
		/// <summary>
		/// Starts the program registered for mailto: links, addressed to emailAddress.
		/// </summary>
		public static void SendEmail(string emailAddress)
		{
			Process.Start("mailto:" + emailAddress);
		}
	}
}
