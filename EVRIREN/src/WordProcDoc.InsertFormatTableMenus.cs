/*
 * Handles the document window's zoom box, its Insert, Format and Table menu items, hyperlink
 * clicks, editor action notifications and saving. Nearly every handler forwards to the tern1
 * editor control, either through a numbered TerCommand or a dedicated Ter method, and catches any
 * exception so it is reported in a dialog rather than escaping the event. Citation inserts share
 * tmpStyle: a style chosen once through frmChooseRefFormatStyles is reused by later inserts.
 * currentAssignmentKey_ decides whether a citation becomes a footnote (-1) or an input field
 * recorded against the assignment, and footnote inserts are followed by AutoNumberFootNotes.
 * FileSave writes through tern1, updates the title and recent list, then commits pending
 * assignment grid edits to DataAccess.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SubSystems.TE;
using SubSystems.TE.tc;
using Syncfusion.ComponentModel;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using CalvaZo;
using FenveRix;
using BelreLix;
using Syncfusion.Grid;
using Syncfusion.Grid.Grouping;
using Syncfusion.Grid.Export;
using Syncfusion.Grid.Printing;
using Syncfusion.Grid.RowFilter;
using Syncfusion.Grid.DropDown;
using Syncfusion.Collections;
using Syncfusion.Windows.Forms.Grid;

using AlroNor;
using BelreLix.ReferenceBuilder;



namespace EVRIREN
{
	public partial class WordProcDoc : System.Windows.Forms.Form, CalvaZo.IElneDorDocument
	{
		/// <summary>
		/// Strips leading and trailing percent signs from the box text, so "150%" becomes "150",
		/// applies that value as the editor zoom, then checks the matching view menu item and
		/// unchecks the other six. A number outside the seven listed levels, such as 120, is still
		/// applied as zoom but leaves the menu checks unchanged. Empty or non-numeric text makes
		/// Convert.ToInt32 throw before any zoom is set, and the error dialog is shown instead.
		/// </summary>
		private void cmbBrItmZoom_Changed(object sender, SyncfusionPropertyChangedEventArgs e)
		{
			try
			{
				string trimChar = "%";
				string arrString = cmbBrItmZoom.TextBoxValue;
				string toTrimString = arrString.Trim(trimChar.ToCharArray());
				tern1.TerSetZoom(Convert.ToInt32(toTrimString));

				switch(Convert.ToInt32(toTrimString))
				{
					case 25:
						brItmVwZoom25.Checked = true;
						brItmVwZoom50.Checked = false;
						brItmVwZoom75.Checked = false;
						brItmVwZoom100.Checked = false;
						brItmVwZoom150.Checked = false;
						brItmVwZoom200.Checked = false;
						brItmVwZoom300.Checked = false;
						break;
					case 50:
						brItmVwZoom25.Checked = false;
						brItmVwZoom50.Checked = true;
						brItmVwZoom75.Checked = false;
						brItmVwZoom100.Checked = false;
						brItmVwZoom150.Checked = false;
						brItmVwZoom200.Checked = false;
						brItmVwZoom300.Checked = false;
						break;
					case 75:
						brItmVwZoom25.Checked = false;
						brItmVwZoom50.Checked = false;
						brItmVwZoom75.Checked = true;
						brItmVwZoom100.Checked = false;
						brItmVwZoom150.Checked = false;
						brItmVwZoom200.Checked = false;
						brItmVwZoom300.Checked = false;
						break;
					case 100:
						brItmVwZoom25.Checked = false;
						brItmVwZoom50.Checked = false;
						brItmVwZoom75.Checked = false;
						brItmVwZoom100.Checked = true;
						brItmVwZoom150.Checked = false;
						brItmVwZoom200.Checked = false;
						brItmVwZoom300.Checked = false;
						break;
					case 150:
						brItmVwZoom25.Checked = false;
						brItmVwZoom50.Checked = false;
						brItmVwZoom75.Checked = false;
						brItmVwZoom100.Checked = false;
						brItmVwZoom150.Checked = true;
						brItmVwZoom200.Checked = false;
						brItmVwZoom300.Checked = false;
						break;
					case 200:
						brItmVwZoom25.Checked = false;
						brItmVwZoom50.Checked = false;
						brItmVwZoom75.Checked = false;
						brItmVwZoom100.Checked = false;
						brItmVwZoom150.Checked = false;
						brItmVwZoom200.Checked = true;
						brItmVwZoom300.Checked = false;
						break;
					case 300:
						brItmVwZoom25.Checked = false;
						brItmVwZoom50.Checked = false;
						brItmVwZoom75.Checked = false;
						brItmVwZoom100.Checked = false;
						brItmVwZoom150.Checked = false;
						brItmVwZoom200.Checked = false;
						brItmVwZoom300.Checked = true;
						break;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmInsertFactClick(object sender, EventArgs e)
		{
			try
			{
				// searchForm is a field, so it holds the most recent popup; each click builds a
				// new form and subscribes the handler once to it. Facts come back through the
				// FactExported event, not through the dialog result.
				searchForm = new FactsPopupForm();
				searchForm.TopLevel = true;
				searchForm.Owner = this;
				searchForm.FactExported += new DataExportedHandler(searchForm_FactExported);
				searchForm.InsertFactsPanelEnabled = true;

				// When the document is tied to an assignment, the first row of its details
				// preselects it in the popup; GetAssignmentDetails must return at least one row,
				// or Rows[0] throws and the error dialog is shown.
				if (CurrentAssignmentKey != -1)
				{
					searchForm.SelectedAssignment = DataAccess.GetAssignmentDetails(CurrentAssignmentKey).Rows[0];
				}

				searchForm.StartPosition = FormStartPosition.CenterParent;
				searchForm.Text = "Insert Facts";
				if(searchForm.ShowDialog() == DialogResult.OK)
				{
					searchForm.Close();
				}
                
                //This is to refresh the textbox
                tern1.TerPosBodyText(-1, 1, true);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		// get a fact from the dataexported event from the popup
		private void searchForm_FactExported(object sender, DataExportedArgs args)
		{
			try
			{
				// Only items with Bold set are inserted; the others are skipped.
				// AssociatedCitations belongs to args rather than to each item, so every bold item
				// is followed by the same full list of citations.
				foreach(ExportedData data in args.Data)
				{
					if (!data.Bold)
						continue;

					tern1.InsertTerText(data.Data, true);
					if(args.AssociatedCitations.Count > 0)
					{
						// The style chooser is shown once per bold item that has citations, so
						// three bold items mean three prompts. Returning on null leaves the loop
						// and the method, so AutoNumberFootNotes is not reached for that batch.
						BelreLix.ReferenceBuilder.Style defaultStyle = GetCitationStyle();
						if(defaultStyle == null) return;// user hit cancel button, do not insert

						//This is because one fact can be associated with multiple sources and hence reference.
						for (int i = 0; i < args.AssociatedCitations.Count; ++i)
						{
							// Each citation is formatted twice with the same style: a short
							// in-text form and a full form. A new empty Hashtable is passed on
							// every call.
							FormattedCitation intextCitation = ReferenceFormats.FormatInTextCitation(defaultStyle, args.AssociatedCitations[i], new Hashtable());
							FormattedCitation citation = ReferenceFormats.FormatCitation(defaultStyle, args.AssociatedCitations[i]);

							//deal with errors
							FormatterErrorLog log = citation.ErrorLog;
							// Only the full citation's error log is examined.
							if (log.Count > 0)
							{
								StringBuilder warnBuilder = new StringBuilder();
								StringBuilder errorBuilder = new StringBuilder();
								// Entries are split into error and warning lists; any other
								// severity throws, which ends the whole batch in the catch below.
								foreach (FormattingError error in log)
								{
									if (error.Severity == ErrorSeverity.Error)
										errorBuilder.Append("- " + error.Error + "\n");
									else if (error.Severity == ErrorSeverity.Warning)
										warnBuilder.Append("- " + error.Error + "\n");
									else
										throw new Exception("Unrecognized severity of " + error.Severity.ToString());
								}
								StringBuilder message = new StringBuilder();
								if (errorBuilder.Length > 0)
									message.Append("Errors:\n" + errorBuilder);
								if (warnBuilder.Length > 0)
								{
									if (message.Length > 0)
										message.Append("\n");
									message.Append("Warnings:\n" + warnBuilder);
								}
								// With one error "x" and one warning "y" the message reads
								// "Errors:\n- x\n\nWarnings:\n- y\n". Answering No skips only this
								// citation; the loop goes on with the next one.
								if (message.Length > 0 && (MessageBox.Show("There were problems with this reference.\n\n" + message + "\nDo you still want to insert it into your document?", "ElneDor", MessageBoxButtons.YesNo) == DialogResult.No))
									continue;
							}

							// An empty full-citation RTF is treated as a missing formatter, and
							// the user must confirm before it is inserted.
							if (citation.CitationRTF == String.Empty
							   && MessageBox.Show("Formatter not found for this reference.\nDo you still want to insert it into your document?", "ElneDor", MessageBoxButtons.YesNo) == DialogResult.No)
							{
								continue;
							}

							// insert stuff
							if (currentAssignmentKey_ == -1) // not connected to assignment
							{
								// With no assignment, the in-text RTF goes into the body and the
								// full citation becomes a footnote.
								tern1.TerInsertFootnote(intextCitation.CitationRTF, citation.CitationRTF, 528, true);
							}
							else // connected to an assignment
							{
								// With an assignment, an input field is inserted whose name is the
								// citation key, the character with code 161 and the style name,
								// and whose shown text is the in-text RTF. The reference is then
								// counted, linked to the assignment in DataAccess, the reference
								// list is refreshed and the citations tab is brought forward.
								tern1.TerInsertTextInputField(intextCitation.CitationKey.ToString() + (char)161 + defaultStyle.Name, intextCitation.CitationRTF, 100, false, "Times New Roman", 250, 0, Color.Black, true, true);
								++referenceCount;
								DataAccess.InsUpdRefAssignment(intextCitation.CitationKey, currentAssignmentKey_);
								RefreshRefs();
								tabs.SelectedTab = tabCitations;
							}

						}
					}
					
				}

				// Runs once after all items, so footnotes added anywhere in the batch are
				// renumbered together.
				AutoNumberFootNotes();

			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmInsertFileClick(object sender, System.EventArgs e)
		{
			try
			{
				// get cursor position
				int iPos = 0, iPage = 0;
				// The caret's page and position are read before the file dialog opens, so the RTF
				// file goes in where the caret was when the item was clicked.
				tern1.GetTerCursorPos(out iPage, ref iPos);
				OpenFileDialog OpenRTFDialog = new OpenFileDialog();
				OpenRTFDialog.Filter = "Rich Text Format(*.rtf)|*.rtf";
				if(OpenRTFDialog.ShowDialog() == DialogResult.OK)
				{
					tern1.TerInsertRtfFile(OpenRTFDialog.FileName, iPage, iPos, true);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"TX Text Control Words");
			}
		}

		private void OnBrItmInsertCitClick(object sender, System.EventArgs e)
		{
			try
			{
				// cont becomes true when a style is already stored or the user picks one;
				// cancelling the chooser leaves tmpStyle null and nothing is inserted.
				bool cont = false;

				if(tmpStyle == null)
				{
					// formattedcitation = null if user does not pick anything
					frmChooseRefFormatStyles chfrm = new frmChooseRefFormatStyles();
					chfrm.StartPosition = FormStartPosition.CenterParent;
					if(chfrm.ShowDialog() == DialogResult.OK)
					{
						// Storing the choice in tmpStyle means later inserts skip the chooser
						// until OnBrItmFormatCitStylesClick replaces it.
						tmpStyle = chfrm.MyStyle;
						cont = true;
					}
				}
				else
				{
					cont = true;
				}

				if(cont)
				{
					CitationPicker citationPicker = new CitationPicker(tmpStyle);
					citationPicker.AllowPageEntry = true;
					citationPicker.Owner = this;
					citationPicker.Text = "Choose the references to insert into your paper...";
					citationPicker.StartPosition = FormStartPosition.CenterParent;
					citationPicker.ShowDialog();

					if(citationPicker.DialogResult == DialogResult.OK)
					{
						FormatterErrorLog log = citationPicker.FormattedCitation.ErrorLog;
						// Builds the same errors-then-warnings summary as the fact path, but here
						// answering No ends the whole insert.
						if(log.Count > 0)
						{
							StringBuilder warnBuilder = new StringBuilder();
							StringBuilder errorBuilder = new StringBuilder();
							foreach(FormattingError error in log)
							{
								if(error.Severity == ErrorSeverity.Error)
									errorBuilder.Append("- " + error.Error + "\n");
								else if(error.Severity == ErrorSeverity.Warning)
									warnBuilder.Append("- " + error.Error + "\n");
								else
									throw new Exception("Unrecognized severity of " + error.Severity.ToString());
							}
							StringBuilder message = new StringBuilder();
							if(errorBuilder.Length > 0)
								message.Append("Errors:\n" + errorBuilder);
							if(warnBuilder.Length > 0)
							{
								if(message.Length > 0)
									message.Append("\n");
								message.Append("Warnings:\n" + warnBuilder);
							}
							if(message.Length > 0 && (MessageBox.Show("There were problems with this reference.\n\n" + message + "\nDo you still want to insert it into your document?", "Formatting problems:", MessageBoxButtons.YesNo) == DialogResult.No))
								return;
						}
						string intextCitation = citationPicker.FormattedInTextCitation.CitationRTF;
						string citation = citationPicker.FormattedCitation.CitationRTF;
						//Bug Id #48355 Begin 
						//Make the endnote enabled by default for only assignments.
						NoteSelectionPopUp noteSel = new NoteSelectionPopUp();
						// Without an assignment the endnote option is disabled and footnote is
						// preselected; with an assignment endnote is preselected.
						if(currentAssignmentKey_ == -1)
						{
							noteSel.EnableEndNote = false;
							noteSel.FootNoteChecked = true;
						}
						else
							noteSel.EndNoteChecked = true;

						noteSel.StartPosition = FormStartPosition.CenterParent;
						//Bug Id #48355 
						if(noteSel.ShowDialog() == DialogResult.OK)
						{
							if(noteSel.FootNoteChecked)
							{
								//remove the formatting as we are not 
								//inserting it into text body

								citation = citation.Replace("\\ulnone","");
								citation = citation.Replace("\\ul", "");
								tern1.TerInsertFootnote(intextCitation, citation , 528, true);
								AutoNumberFootNotes();
							}
							else
							{
								// Same input-field form as the fact path: citation key, the
								// character with code 161 and the style name, recorded against
								// currentAssignmentKey_ and shown on the citations tab.
								tern1.TerInsertTextInputField(citationPicker.FormattedCitation.CitationKey.ToString() + (char)161 + tmpStyle.Name, intextCitation, 100, false, "Times New Roman", 250, 0, Color.Black, true, true);
								++referenceCount;
								DataAccess.InsUpdRefAssignment(citationPicker.FormattedCitation.CitationKey, currentAssignmentKey_);
								RefreshRefs();
								tabs.SelectedTab = tabCitations;
							}	
						}
					}
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Inserts a citation
		/// </summary>
		/// <param name="FormattedInTextCitation">The intext citation</param>
		/// <param name="FormattedCitation">The full citation</param>
		private void InsertCitation(string FormattedInTextCitation, string FormattedCitation)
		{
			// Inserts the in-text form and then the full form at the caret. Each helper has its
			// own catch, so a failure in the first still lets the second run.
			try
			{
				InsertInlineCitation(FormattedInTextCitation);
				InsertFootnoteCitation(FormattedCitation);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Inserts the Inline citation into the body.
		/// </summary>
		/// <param name="FormattedInTextCitation">The Intext citation about to be added.</param>
		private void InsertInlineCitation(string FormattedInTextCitation)
		{
			try
			{
				tern1.InsertTerText(FormattedInTextCitation, true);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Inserts the Outline citation into the body.
		/// </summary>
		/// <param name="FormattedCitation">The Outline citation about to be added.</param>
		private void InsertFootnoteCitation(string FormattedCitation)
		{
			try
			{
				// The full citation goes in at the caret through the same call as the in-text
				// form, into the body text rather than as a footnote.
				tern1.InsertTerText(FormattedCitation, true);

			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmInsertImageClick(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog pictureDialog = new OpenFileDialog();
				// Only .bmp and .jpg files are offered. The chosen picture is inserted only when
				// the dialog returns OK.
				pictureDialog.Filter = "Bitmap File(*.bmp)|*.bmp|JPEG Files(*.jpg)|*.jpg";
				if(pictureDialog.ShowDialog() == DialogResult.OK)
				{
					tern1.TerInsertPictureFile(pictureDialog.FileName, true, 0, true);
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmInsertHypLinkClick(object sender, System.EventArgs e)
		{
			try
			{
				HyperLinkPopUp hyperUrl= new HyperLinkPopUp();
				// Manual placement leaves the popup's position to its own Location setting rather
				// than centring it on this form.
				hyperUrl.StartPosition = FormStartPosition.Manual;
				if(hyperUrl.ShowDialog() == DialogResult.OK)
				{
					tern1.TerInsertHyperlink(hyperUrl.LinkText, hyperUrl.LinkTarget, 0, true);
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}


		private void OnBrItmInsertPgBrkClick(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerPageBreak(true);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// This and the following menu handlers each issue one numbered editor command and keep no
		/// state of their own; the number alone selects the editor action.
		/// </summary>
		private void OnBrItmInsertPageNoClick(object sender, System.EventArgs e)
		{
			try
			{
				// write page command
				tern1.TerCommand(719);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmInsertPageCountClick(object sender, System.EventArgs e)
		{
			try
			{
				// write page count command
				tern1.TerCommand(752);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmInsertDateTimeClick(object sender, System.EventArgs e)
		{
			try
			{
				// write date/time command
				tern1.TerCommand(770);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmInsertTxtBxClick(object sender, System.EventArgs e)
		{
			try
			{
				// insert text box on mouse position
				tern1.TerCommand(767);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmInsertBkgrdImageClick(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerSetBkPictId(-1, 0, true);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmFormatCitStylesClick(object sender, System.EventArgs e)
		{
			try
			{
				// Replaces the stored style used by later citation inserts with whatever the
				// chooser returns.
				tmpStyle = GetCitationStyle();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Preloads the chooser with the current style and ignores the dialog result, returning
		/// MyStyle as it stands when the dialog closes. The fact path treats a null result as
		/// cancel. With no catch of its own, any exception reaches the caller's catch.
		/// </summary>
		private BelreLix.ReferenceBuilder.Style GetCitationStyle()
		{
			frmChooseRefFormatStyles dlg = new frmChooseRefFormatStyles();
			dlg.MyStyle = tmpStyle;
			dlg.StartPosition = FormStartPosition.CenterParent;
			dlg.ShowDialog();
			return dlg.MyStyle;
		}


		private void OnBrItmFormatCharClick(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(655);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// The alignment, indent, keep, border, spacing and colour handlers below follow the same
		/// pattern: one numbered command sent to the editor.
		/// </summary>
		private void brItmLeftJst_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(656);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmCenter_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(657);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmRightJst_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(658);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmLeftIndent_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(659);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmRightIndent_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(660);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmHngIndent_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(662);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmKeepTogether_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(723);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmKeepNext_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(724);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmWindowCntrl_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(743);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmPageBrkBefore_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(773);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmBorder_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(691);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmParaSpace_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(720);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void brItmBgColor_Click(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(749);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmFormatTabClick(object sender, System.EventArgs e)
		{
			try
			{
				// set default tabstops
				tern1.TerCommand(734);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmFormatTxtClrClick(object sender, System.EventArgs e)
		{
			try
			{
				// set foreground color
				tern1.TerCommand(654);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmFormatTxtBgClrClick(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(711);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmFormatBultsNosIncLvlClick(object sender, System.EventArgs e)
		{
			try
			{
				// increment level
				tern1.TerCommand(797);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmFormatBultsNosDecLvlClick(object sender, System.EventArgs e)
		{
			try
			{
				// decrement level
				tern1.TerCommand(798);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmFormatBultsNos123Click(object sender, System.EventArgs e)
		{
			try
			{
				// set numerical format
				tern1.TerCommand(748);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmFormatBultsNosBulletsClick(object sender, System.EventArgs e)
		{
			try
			{
				// set dot format
				tern1.TerCommand(729);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableInsertClick(object sender, System.EventArgs e)
		{
			try
			{
				frmInsertTable dlg = new frmInsertTable();
				dlg.StartPosition = FormStartPosition.CenterParent;
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					tern1.TerCreateTable(dlg.Rows, dlg.Columns, true);
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableInsrtColClick(object sender, System.EventArgs e)
		{
			try
			{
				// insert column
				tern1.TerCommand(704);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableInsrtRowClick(object sender, System.EventArgs e)
		{
			try
			{
				// insert row
				tern1.TerCommand(695);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableDeleteCellsClick(object sender, System.EventArgs e)
		{
			try
			{
				// delete cells
				tern1.TerCommand(698);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableSplitCellsClick(object sender, System.EventArgs e)
		{
			try
			{
				// split cells
				tern1.TerCommand(696);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmMergeCellsClick(object sender, System.EventArgs e)
		{
			try
			{
				// merge cells
				tern1.TerCommand(697);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableRowTxtFlowClick(object sender, System.EventArgs e)
		{
			try
			{
				// row text flow
				tern1.TerCommand(791);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableRowHeightClick(object sender, System.EventArgs e)
		{
			try
			{
				// show row height
				tern1.TerCommand(703);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableCellWidthClick(object sender, System.EventArgs e)
		{
			try
			{
				// show cell width
				tern1.TerCommand(788);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableCellColorClick(object sender, System.EventArgs e)
		{
			try
			{
				// show cell color dialog
				tern1.TerCommand(765);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableCellShadingClick(object sender, System.EventArgs e)
		{
			try
			{
				// cell shading
				tern1.TerCommand(702);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableCellBorderColorClick(object sender, System.EventArgs e)
		{
			try
			{
				// cell border color
				tern1.TerCommand(786);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableCellBorderWidthClick(object sender, System.EventArgs e)
		{
			try
			{
				// cell border width
				tern1.TerCommand(701);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableSelCurColClick(object sender, System.EventArgs e)
		{
			try
			{
				// select current cell (column)
				tern1.TerCommand(751);
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBrItmTableGridlinesClick(object sender, System.EventArgs e)
		{
			try
			{
				// The command is sent first and the menu check toggled afterwards, so if the
				// command throws the check stays as it was. The check tracks clicks on this item
				// only.
				tern1.TerCommand(699);
				if(brItmTableGridlines.Checked)
				{
					brItmTableGridlines.Checked = false;
				}
				else
				{
					brItmTableGridlines.Checked = true;
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void tern1_Hypertext(object Sender, ref StrHyperlink link)
		{
			// A new process is built on every link click, using link.code as its target. Under
			// Mono the link is handed to xdg-open in quotes; elsewhere it is shell-executed
			// directly.
			System.Diagnostics.Process m_process = new System.Diagnostics.Process();
			// Mono's shell execute stops short of xdg-open: there xdg-open is given the link.
			m_process.StartInfo = Type.GetType("Mono.Runtime") == null ? new System.Diagnostics.ProcessStartInfo(link.code) : new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + link.code + "\"");
			// Web links are accepted with forward or back slashes after http or https. Any other
			// target must be an existing file; otherwise an error box is shown and nothing is
			// started. The method has no catch of its own.
			if (link.code.Trim().StartsWith(@"http:\\") || link.code.Trim().StartsWith("http://") || link.code.Trim().StartsWith(@"https:\\") || link.code.Trim().StartsWith("https://"))
			{
				m_process.Start();
			}
			else if (File.Exists(link.code))
			{
				m_process.Start();
			}
			else
				MessageBox.Show("Specified File Not Exits.It may be deleted / moved from its original location.", "Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		private void OnTernAction(object Sender, int ActionType, int ActionId)
		{

			// For action type 1 with ids 602 to 605, or any action type 5, OnTernPositionChanged
			// runs, but only when there is no selection. A null or empty selection both count as
			// none.
			if ((ActionType == 1 && (ActionId == 602 || ActionId == 603 || ActionId == 604 || ActionId == 605)) || (ActionType == 5))

			{
				if(tern1.TerGetTextSel() == null || tern1.TerGetTextSel().Equals(string.Empty))
				{
					OnTernPositionChanged();
				}            


			}		

			if(ActionType == 1 && ActionId == 606)
			{
				// Id 606 triggers footnote renumbering.
				AutoNumberFootNotes();
			}
		}      

		public void FileSave()
		{
			try
			{
				// An empty file name means the document was never saved, so a save dialog is shown
				// and the chosen output format applied. Otherwise the existing file is
				// overwritten.
				if (DocumentFileName.Equals(string.Empty))
				{
					//#10571 gets fixed
					SaveFileDialog saveDialog = new SaveFileDialog();
					// The FileOk handler runs when the user confirms a name and can cancel the
					// dialog before it returns OK.
					saveDialog.FileOk +=new CancelEventHandler(OnSaveFileDlgFileOk);     
					//Bug Id #48355
					saveDialog.Filter = "Rich Text Format(*.rtf)|*.rtf|Plain Text(*.txt)|*.txt|Plain Unicode Text(*.txt)|*.txt";

					if(saveDialog.ShowDialog() == DialogResult.OK)
					{
						//Make default filterIndex as  1:rtf
                        if ((saveDialog.FilterIndex) == 1)
                        {
                            tern1.TerSetOutputFormat(2);
                        }
                        else if ((saveDialog.FilterIndex) == 2)
                        {
                            tern1.TerSetOutputFormat(0);
                        }
                        else if ((saveDialog.FilterIndex) == 3)
                        {
                            tern1.TerSetOutputFormat(5);
                        }

						// The name is stored only on OK. A cancelled dialog leaves it empty, which
						// skips the title and recent-list update below.
						DocumentFileName = saveDialog.FileName;
						tern1.SaveTerFile(DocumentFileName);
					}
				}
				else
				{
					//check that file is not open externally if !CreatedFromAssignment
					if(!CreatedFromAssignment)
					{
						try
						{
							// Opening and closing the file for reading tests whether it can be
							// reached. Any IOException, including the file no longer existing,
							// stops the save with a warning before anything is written.
							FileStream fs = File.OpenRead(DocumentFileName);
							fs.Close();
						}
						catch(IOException)
						{
							System.Windows.Forms.MessageBox.Show("Cannot save this file.It is opened externally.Please close that file to save changes.", "ElneDor", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
							return;
						}
					}
					tern1.SaveTerFile(DocumentFileName);
				}

				if(!DocumentFileName.Trim().Equals(string.Empty))
				{
					// The title is the last backslash-separated segment plus a fixed suffix, so a
					// path ending in \docs\essay.rtf shows essay.rtf followed by the suffix. The
					// path is also recorded in the recent-documents list.
					string[] tempFullFile = DocumentFileName.Split('\\');
					string actualFile = tempFullFile[tempFullFile.Length - 1];
					Text = actualFile + " - ElneDor Word Processor Document";
					DataAccess.InsUpdRecentDocument(DocumentFileName, MRUDocumentType.Word);
				}

				if (currentAssignmentKey_ != -1)
				{
					// save resources
					resManagerGrid.CurrentCell.EndEdit();
					resManagerGrid.Binder.EndEdit();
					gridWebsites.CurrentCell.EndEdit();
					gridWebsites.Binder.EndEdit();
					if (dtResources != null && dtResources.GetChanges() != null)
					{
						DataAccess.InsUpdAssignmentResources(dtResources.GetChanges());
						dtResources.AcceptChanges();
					}

					if (assignment_urls.GetChanges() != null)
					{
						DataAccess.InsUpdAssignmentURLs(assignment_urls.GetChanges());
						assignment_urls.AcceptChanges();
					}
				}

				if (m_LoadFromPreview)
				{
					// Runs only when m_LoadFromPreview is set, and only after the document and
					// resources are saved.
					AssociateAssignmentFromOutline();
				}
			}
			catch(Exception ex)
			{
				// Any error from the save steps is shown in a plain message box, and the steps
				// after the failing one do not run.
				MessageBox.Show(ex.Message,"TX Text Control Words");
			}
		}
	}
}
