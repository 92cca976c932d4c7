/*
 * Checks that reference formatting styles and publication definitions are loaded before a section
 * can continue, and opens the updater dialog when either is empty or reading them throws. Styles
 * are checked first, and the method returns false at once if the updater fetches none. Empty
 * definitions or any exception open the updater in recovery mode instead, and fresh counts of both
 * collections decide the result.
 */
using System;
using System.Windows.Forms;

namespace BelreLix
{
	public class ReferencesValidator
	{
		/// <summary>
		/// Returns true only when both collections are non-empty after any dialogs have run.
		/// </summary>
		public static bool CheckStylesExist()
		{
			ReferencesUpdater referenceUpdater;

			// This will ensure that the styles in the library are currently available
			// If they aren't, the user will be prompted to download or install them
			try
			{
				if(BelreLix.ReferenceBuilder.ReferenceFormats.Formats.Styles.Count == 0)
				{
					MessageBox.Show("There are no formatting styles currently installed.\n" +
						"You will need to download them to be able to continue.", "No reference styles");

					referenceUpdater = new ReferencesUpdater();
                    // The first-time download uses non-recovery mode, while the later paths use
                    // recovery mode.
                    referenceUpdater.RecoveryMode = false;
					referenceUpdater.ShowDialog();

					// If at least one style was downloaded, the code goes on to check the
					// definitions.
					if(!referenceUpdater.AtLeastOneStyleDownloaded)
					{
						if(!referenceUpdater.UserAttemptedDownload)
						{
							MessageBox.Show("You chose not to download styles at this time.\n" + 
								"You cannot continue with this section until you do.", "Styles not downloaded");

							return false;
						}
						else
						{
							MessageBox.Show("There was a problem downloading styles at this time.\n" +
								"You cannot continue with this section until you try again." +
								"If you continue having this problem you will need to \ncontact technical support." + "\n", 
								"Styles not downloaded");

							return false;
						}
					}
				}
				// This branch does not return early, so the final count check decides the result.
				if(AlroNor.PublicationDefinitions.PublicationDefinitions.Definitions.Count == 0)
				{
					MessageBox.Show("There are no formatting styles currently installed.\n" +
						"You will need to download them to be able to continue." +
						"\n\nDetailed error: Missing or invalid PublicationDefinitions", 
						"No reference styles");

					referenceUpdater = new ReferencesUpdater();
					referenceUpdater.RecoveryMode = true;
					referenceUpdater.ShowDialog();
				}
			}
			catch(Exception exc)
			{
				// Copies the full exception text to the clipboard, and passing true keeps it there
				// after the application exits.
				Clipboard.SetDataObject(exc.ToString(), true);

				MessageBox.Show("The reference styles appear to have become corrupted. You " +
					"\nwill need to download new styles or reinstall the original ones." + 
					"\n\nPlease see the troubleshooting section of our website at " +
					"\nhttp://www.referencehelp.example if downloading the styles does not " +
					"\nfix the problems you are having." +
					"\n\nClick 'Check for Updates' on the next screen after clicking 'OK.'", 
					"Problem loading styles");

				referenceUpdater = new ReferencesUpdater();
				referenceUpdater.RecoveryMode = true;
				referenceUpdater.ShowDialog();
			}

			// Counts are read again because the dialogs may have changed them, and a read that
			// throws gives false.
			try
			{
				return (BelreLix.ReferenceBuilder.ReferenceFormats.Formats.Styles.Count > 0 &&
					AlroNor.PublicationDefinitions.PublicationDefinitions.Definitions.Count > 0);
			}
			catch(Exception)
			{
				return false;
			}
		}
	}
}
