/*
 * Builds two diagnostic text blocks, each line ending in \n. One holds the full names of the
 * assemblies that the entry assembly references. The other holds an OS, runtime and local-clock
 * summary.
 */
using System;
using System.Reflection;
using System.Text;

namespace CalvaZo
{
	/// <summary>
	/// Summary description for CalvaZo.
	/// </summary>
	public class ElneDorVersion
	{
		public static string Version
		{
			get
			{
				StringBuilder retval = new StringBuilder();

				try
				{
					// If any exception occurs here, the handler below passes it to
					// ErrorReportForm.ShowDialog, and the getter returns whatever names were
					// appended before the exception.
					AssemblyName[] names = Assembly.GetEntryAssembly().GetReferencedAssemblies();

					foreach ( AssemblyName name in names )
					{
						retval.Append(name.ToString() + "\n");
					}
				}
				catch (Exception ex)
				{
					ErrorReportForm.ShowDialog(String.Empty, ex);
				}

				return retval.ToString();
			}
		}

		public static string SystemInformation
		{
			get
			{
				StringBuilder retval = new StringBuilder();

				retval.Append ( "OS: " +  Environment.OSVersion.ToString () + "\n" );
				retval.Append ( "CLR: " +  Environment.Version.ToString () + "\n" );
				retval.Append ( "Machine Time: " + DateTime.Now + "\n" );
				
				return retval.ToString();
			}
		}
	}
}
