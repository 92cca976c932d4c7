/*
 * Handles the File, Edit and View menu and toolbar actions of a word-processor window whose text
 * lives in the tern1 editor control, plus assignment data held in the dtResources and
 * assignment_urls tables. Closing the window and opening another file run the same guard first.
 * The document counts as changed when the editor reports a modification or either table has
 * pending row changes, and the user then chooses to save, discard or cancel. Saving a named
 * document with an assignment key other than -1 also ends the grids' edits and writes the table
 * changes through DataAccess before accepting them. The zoom handlers keep seven check items and
 * the zoom combo text in step. The bibliography builder scans field markers in the editor's raw
 * data and appends numbered citations after a page break.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using System.Security.Principal;
using Microsoft.Win32;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using AlroNor;
using FenveRix;
using BelreLix.ReferenceBuilder;
using CalvaZo;
using NetSpell.SpellChecker;
using NetSpell.SpellChecker.Dictionary;
using NetSpell.SpellChecker.Dictionary.Phonetic;

namespace EVRIREN
{
	public partial class WordProcDoc : Form, IElneDorDocument
	{
		// ----------------------------- Public Property and Variable Declarations ------------------------
        public bool LoadFileOnCreate
        {
            // Write-only: the value is stored in m_LoadFileOnCreate and there is no getter.
            set
            {
                m_LoadFileOnCreate = value;
            }
        }
        /// <summary>
        /// Backed by currentFileName. The save paths compare it with an empty string to choose
        /// between saving in place and showing the Save dialog.
        /// </summary>
        public string DocumentFileName
        {
            get
            {
                return currentFileName;
            }
            set
            {
                currentFileName = value;
            }
        }
		
		// ----------------------------- End Public Property and Variable Declarations ------------------------

        public string TextData
        {
            // Write-only. Inserts the text into the editor and raises the editor's modified
            // notification, so the close and open prompts treat the document as changed, then sets
            // loadedFromPen.
            set
            {
                tern1.InsertTerText(value, true);
                tern1.FireModified((object)this);
                loadedFromPen = true;
            }
        }

        /// <summary>
        /// When true, the save paths skip the File.OpenRead probe of DocumentFileName before
        /// writing.
        /// </summary>
        public bool CreatedFromAssignment
        {
            get
            {
                return createdFromAssignment;
            }
            set
            {
                createdFromAssignment = value;
                // Setting the flag, even to its current value, raises the editor's modified
                // notification.
                tern1.FireModified((object)this);
            }
        }

        /// <summary>
        /// Opens at 75% zoom. The title uses the last path segment, so "C:\Docs\essay.rtf" shows
        /// "essay.rtf - ElneDor Word Processor Document".
        /// </summary>
        private void WordProcDoc_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The same editor command 744 is also sent at the start of both view-mode switches
                // below.
                tern1.TerCommand(744);
                OnBrItmVwZoom75Click(this, EventArgs.Empty);
                if (DocumentFileName != "")
                {
                    // Splitting on backslash and keeping the last piece gives the bare name. A
                    // name with no backslash is used whole.
                    string[] strFileNameParts = DocumentFileName.Split(new char[] { '\\' });
                    string sfilename = strFileNameParts[strFileNameParts.Length - 1];
                    this.Text = sfilename + " - ElneDor Word Processor Document";
                }
                // Spellchecker Code
                this.SpellChecker.Dictionary = this.wordDictionary;
                this.SpellChecker.SuggestionForm.Owner = this;
            }
            catch (Exception ex)
            {
                // A failure anywhere in loading is reported through ErrorReportForm, and the
                // window still opens.
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        public bool IsModified
        {
            get
            {
                // DataTable.GetChanges returns null when no rows are added, modified or deleted,
                // so each table counts only if it exists and has pending rows. Closing and opening
                // repeat this same three-part test inline.
                if (tern1.TerIsModified() ||
                    (dtResources != null && dtResources.GetChanges() != null) ||
                    (assignment_urls != null && assignment_urls.GetChanges() != null))
                {
                    return true;
                }
                return false;
            }
        }
		private void WordProcDoc_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Same change test as IsModified. An unchanged document closes with no prompt, and
				// canClose is left untouched.
				if (tern1.TerIsModified() ||
					(dtResources != null && dtResources.GetChanges() != null)||
						(assignment_urls != null &&  assignment_urls.GetChanges() != null ))
				{
					// The prompt names the document by the window title, for example "Save changes
					// to essay.rtf - ...?".
					DialogResult dr = MessageBox.Show("Save changes to " + this.Text + "?", "Question", MessageBoxButtons.YesNoCancel);
					if (dr == DialogResult.Yes)
					{
						try
						{
							// A named document is saved in place. An unnamed one goes through the
							// Save dialog below.
							if (!DocumentFileName.Equals(string.Empty))
							{
								if (!CreatedFromAssignment)
								{
									// Opening for read and closing at once checks that the file
									// can still be opened. A missing or locked file throws an
									// IOException, which is caught below and cancels the close.
									FileStream testFS = File.OpenRead(DocumentFileName);
									testFS.Close();
								}
								tern1.SaveTerFile(DocumentFileName);
								// A key of -1 marks no assignment, so only associated documents
								// write their grid data.
								if (currentAssignmentKey_ != -1)
								{
									// Ending the current cell and binder edits pushes any value
									// still being typed into the bound tables. Without this,
									// GetChanges would miss the last edit.
									resManagerGrid.CurrentCell.EndEdit();
									resManagerGrid.Binder.EndEdit();
									gridWebsites.CurrentCell.EndEdit();
									gridWebsites.Binder.EndEdit();
									if (dtResources != null && dtResources.GetChanges() != null)
									{
										DataAccess.InsUpdAssignmentResources(dtResources.GetChanges());
										// AcceptChanges clears the pending state, so IsModified
										// stops reporting these rows once they are written.
										dtResources.AcceptChanges();
									}
									if (assignment_urls.GetChanges() != null)
									{
										DataAccess.InsUpdAssignmentURLs(assignment_urls.GetChanges());
										assignment_urls.AcceptChanges();
									}
								}
							}
							else
							{
								SaveFileDialog SaveFileDlg = new SaveFileDialog();
								// The FileOk handler keeps the dialog open until the name ends in
								// .rtf or .txt.
								SaveFileDlg.Filter = "Rich Text Format(*.rtf)|*.rtf|Plain Text(*.txt)|*.txt|Plain Unicode Text(*.txt)|*.txt";
								SaveFileDlg.FileOk += new CancelEventHandler(OnSaveFileDlgFileOk);
								if (SaveFileDlg.ShowDialog() == DialogResult.OK)
								{
									DocumentFileName = SaveFileDlg.FileName;
									// FilterIndex is 1-based, so the first filter entry selects
									// output format 2, the second 0 and the third 5. The format is
									// set before SaveTerFile writes the file.
									if (SaveFileDlg.FilterIndex == 1)
									{
										tern1.TerSetOutputFormat(2);
									}
									else if (SaveFileDlg.FilterIndex == 2)
									{
										tern1.TerSetOutputFormat(0);
									}
									else if (SaveFileDlg.FilterIndex == 3)
									{
										tern1.TerSetOutputFormat(5);
									}
									tern1.SaveTerFile(DocumentFileName);
									// Documents loaded from preview are then linked to an
									// assignment through AssociateAssignmentFromOutline.
									if (m_LoadFromPreview == true)
									{
										AssociateAssignmentFromOutline();
									}
								}
							}
						}
						catch(IOException e1)
						{
                            // Any IOException, including one from the OpenRead probe, cancels the
                            // close. canClose = false records that the window stays open.
                            MessageBox.Show("Cannot save this file." + "It is opened externally." + "Please close that file to save changes.", "ElneDor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							e.Cancel = true;
							canClose = false;
							return;
						}
						catch (Exception saveEx)
						{
							// Other save failures are reported and also keep the window open.
							ErrorReportForm.ShowDialog(saveEx.Message, saveEx);
							e.Cancel = true;
							canClose = false;
							return;
						}
						// A dismissed Save dialog leaves the name empty, so nothing was written
						// and the close is cancelled.
						if (DocumentFileName == "")
						{
							e.Cancel = true;
							canClose = false;
						}
					}
					else if (dr == DialogResult.Cancel)
					{
						e.Cancel = true;
						canClose = false;
					}
                    else if (dr == DialogResult.No)
                    {
                        // Choosing No lets the close go ahead without saving. e.Cancel is left as
                        // it was.
                        canClose = true;
                    }
				}
			}
			catch (Exception ex)
			{
				// An error outside the save step is only reported, and e.Cancel keeps whatever
				// value it had reached.
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

        /// <summary>
        /// Acts on this window's own items and uses the argument only to test for null.
        /// </summary>
        public void EnableStandardToolbarButtons(WordProcDoc objActiveMdiChild)
        {
            try
            {
                bool enable = objActiveMdiChild != null;

                // save, print, print prw, find
                this.brItmSave.Enabled
                    = this.brItmPrintPrw.Enabled
                        = this.brItmPrint.Enabled
                            = this.brItmFind.Enabled = enable;

                if (enable == false)
                {
                    // Cut, copy, paste, undo and redo are only ever switched off here. A non-null
                    // argument leaves them as they were.
                    this.brItmCut.Enabled
                        = this.brItmCopy.Enabled
                            = this.brItmPaste.Enabled
                                = this.brItmUndo.Enabled
                                    = this.brItmRedo.Enabled = false;
                }

            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Empty body, so calls have no effect.
        /// </summary>
        public void HeaderFooterButtonEnable(bool Enable)
        {
        }


        #region Toolbar button handlers

        #region File MenuItem Handlers
        private void OnBrItmNewWPDocClick(object sender, System.EventArgs e)
        {
            try
            {
                // The new window is shown in normal state with this window's Owner, so it sits
                // alongside this one rather than inside it.
                WordProcDoc newMDIChild = new WordProcDoc();
                newMDIChild.MaximizeBox = true;
                newMDIChild.WindowState = FormWindowState.Normal;
                newMDIChild.Owner = this.Owner;
                newMDIChild.Show();
                newMDIChild.BringToFront();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void OnBrItmSaveClick(object sender, System.EventArgs e)
        {
            try
            {
                // FileSave does the work. Any exception it lets out is reported here.
                FileSave();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void OnBrItmOpenWPDocClick(object sender, System.EventArgs e)
        {
            try
            {
                // Same change test and save flow as WordProcDoc_Closing. A failed save here
                // returns early, so the current document stays loaded instead of cancelling a
                // close.
                if (tern1.TerIsModified() ||
                    (dtResources != null && dtResources.GetChanges() != null) ||
                    (assignment_urls != null && assignment_urls.GetChanges() != null))
                {
                    DialogResult dr = MessageBox.Show("Save changes to " + this.Text + "?", "Question", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes)
                    {
                        try
                        {
                            if (!DocumentFileName.Equals(string.Empty))
                            {
                                if (!CreatedFromAssignment)
                                {
                                    FileStream testFS = File.OpenRead(DocumentFileName);
                                    testFS.Close();
                                }
                                tern1.SaveTerFile(DocumentFileName);
                                if (currentAssignmentKey_ != -1)
                                {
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
                            }
                            else
                            {
                                SaveFileDialog SaveFileDlg = new SaveFileDialog();
                                SaveFileDlg.Filter = "Rich Text Format(*.rtf)|*.rtf|Plain Text(*.txt)|*.txt|Plain Unicode Text(*.txt)|*.txt";
                                SaveFileDlg.FileOk += new CancelEventHandler(OnSaveFileDlgFileOk);
                                if (SaveFileDlg.ShowDialog() == DialogResult.OK)
                                {
                                    DocumentFileName = SaveFileDlg.FileName;
                                    if (SaveFileDlg.FilterIndex == 1)
                                    {
                                        tern1.TerSetOutputFormat(2);
                                    }
                                    else if (SaveFileDlg.FilterIndex == 2)
                                    {
                                        tern1.TerSetOutputFormat(0);
                                    }
                                    else if (SaveFileDlg.FilterIndex == 3)
                                    {
                                        tern1.TerSetOutputFormat(5);
                                    }
                                    tern1.SaveTerFile(DocumentFileName);
                                    if (m_LoadFromPreview == true)
                                    {
                                        AssociateAssignmentFromOutline();
                                    }
                                }
                            }
                        }
                        catch (IOException e1)
                        {
                            MessageBox.Show("Cannot save this file." + "It is opened externally." + "Please close that file to save changes.", "ElneDor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            // After the message, the open is abandoned and the editor keeps its
                            // current text.
                            return;
                        }
                        if (DocumentFileName == "")
                        {
                            // A dismissed Save dialog also stops the open, so unsaved text is not
                            // replaced.
                            return;
                        }
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        // Cancel stops the open. No falls through and replaces the document
                        // without saving.
                        return;
                    }
                }
                OpenFileDialog OpenFileDlg = new OpenFileDialog();
                OpenFileDlg.Filter = "Rich Text Format(*.rtf)|*.rtf|Plain Text(*.txt)|*.txt|Plain Unicode Text(*.txt)|*.txt";
                // The FileOk handler accepts only .rtf and .txt names.
                OpenFileDlg.FileOk += new CancelEventHandler(OnOpenFileDlgFileOk);
                if (OpenFileDlg.ShowDialog() == DialogResult.OK)
                {
                    // The name is stored before reading, so later saves go to the opened file.
                    DocumentFileName = OpenFileDlg.FileName;
                    tern1.ReadTerFile(DocumentFileName);
                    if (DocumentFileName != "")
                    {
                        string[] strFileNameParts = DocumentFileName.Split(new char[] { '\\' });
                        string sfilename = strFileNameParts[strFileNameParts.Length - 1];
                        // A freshly opened file starts with no assignment. The key is reset to -1
                        // and the grid double-click handler is detached.
                        currentAssignmentKey_ = -1;
                        gridRefs.CellDoubleClick -= new GridCellClickEventHandler(OnGridRefsCellDoubleClick);
                        this.Text = sfilename + " - ElneDor Word Processor Document";
                    }
                    // With an assignment key, the bibliography, refresh and association items are
                    // enabled and the association panel is shown. Without one, all three are
                    // disabled and the panel is hidden.
                    if (CurrentAssignmentKey != -1)
                    {
                        this.brItmVwBuildBiBlio.Enabled = true;
                        this.brItmVwRefresh.Enabled = true;
                        this.brItmVwShowAssociation.Enabled = this.brItmVwShowAssociation.Checked = true;
                        ShowAssociation(true);
                    }
                    else
                    {
                        this.brItmVwBuildBiBlio.Enabled = false;
                        this.brItmVwRefresh.Enabled = false;
                        this.brItmVwShowAssociation.Enabled = this.brItmVwShowAssociation.Checked = false;
                        ShowAssociation(false);
                    }

                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        /// <summary>
        /// Only names ending in ".rtf" or ".txt" are accepted. The check ignores case, so
        /// "essay.RTF" is accepted too.
        /// </summary>
        private void OnOpenFileDlgFileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Setting Cancel to true keeps the dialog open, so the user must choose another name.
            if (((OpenFileDialog)sender).FileName.EndsWith(".rtf", StringComparison.OrdinalIgnoreCase) ||
                ((OpenFileDialog)sender).FileName.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }
        private void OnBrItmSaveAsClick(object sender, System.EventArgs e)
        {
            try
            {
                // Save As always prompts, even when the document already has a name.
                SaveFileDialog SaveFileDlg = new SaveFileDialog();
                SaveFileDlg.Filter = "Rich Text Format(*.rtf)|*.rtf|Plain Text(*.txt)|*.txt|Plain Unicode Text(*.txt)|*.txt";
                SaveFileDlg.FileOk += new CancelEventHandler(OnSaveFileDlgFileOk);
                if (SaveFileDlg.ShowDialog() == DialogResult.OK)
                {
                    // Same mapping as the save-on-close path: filter 1 gives format 2, filter 2
                    // gives 0 and filter 3 gives 5.
                    if (SaveFileDlg.FilterIndex == 1)
                    {
                        tern1.TerSetOutputFormat(2);
                    }
                    else if (SaveFileDlg.FilterIndex == 2)
                    {
                        tern1.TerSetOutputFormat(0);
                    }
                    else if (SaveFileDlg.FilterIndex == 3)
                    {
                        tern1.TerSetOutputFormat(5);
                    }
                    DocumentFileName = SaveFileDlg.FileName;
                    tern1.SaveTerFile(DocumentFileName);
                }
                // Runs even when the dialog was dismissed. The title is then rebuilt from the
                // unchanged current name.
                if (DocumentFileName != "")
                {
                    string[] strFileNameParts = DocumentFileName.Split(new char[] { '\\' });
                    string sfilename = strFileNameParts[strFileNameParts.Length - 1];
                    this.Text = sfilename + " - ElneDor Word Processor Document";
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        private void OnSaveFileDlgFileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Same extension rule as the Open dialog check. A name such as "notes.doc" keeps the
            // Save dialog open.
            if (((SaveFileDialog)sender).FileName.EndsWith(".rtf", StringComparison.OrdinalIgnoreCase) ||
                ((SaveFileDialog)sender).FileName.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }
        private void OnBrItmPageSetupClick(object sender, System.EventArgs e)
        {
            try
            {
                // Each of these handlers forwards one numeric command or call to tern1 and reports
                // any exception through ErrorReportForm.
                tern1.TerCommand(644);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }
        private void OnBrItmPrintPrwClick(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerPrintPreviewDlg();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }
        private void OnBrItmPrintClick(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerCommand(643);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }

        private void OnBrItmExitClick(object sender, System.EventArgs e)
        {
            try
            {
                // The window closes only when TerQueryExit returns true. Close then raises the
                // Closing handler, which runs the save prompt.
                if (tern1.TerQueryExit())
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }
        #endregion

        private void OnBtnAddUpdAssignmtClick(object sender, System.EventArgs e)
        {
            try
            {
                // An unnamed document is saved first, because the picker is only shown once a file
                // name exists.
                if (DocumentFileName == null || DocumentFileName == "")
                {
                    FileSave();
                }

                // If the save was cancelled, the name is still empty and the picker is skipped.
                if (DocumentFileName != null && DocumentFileName != "")
                {
                    AssignmentPicker pkr = new AssignmentPicker();
                    // The picker opens with the current assignment, or -1 when there is none,
                    // already selected.
                    pkr.SelectedAssignment = currentAssignmentKey_;
                    pkr.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void OnBtnEditHdrAndFooterClick(object sender, System.EventArgs e)
        {
            try
            {
                // Sends the same command, 677, as the View headers-and-footers handler.
                tern1.TerCommand(677);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        

        #region Edit Menu Handlers

        private void OnBrItmUndoClick(object sender, System.EventArgs e)
        {
            try
            {
                // Undo and redo send commands 638 and 747, with no check of what the editor can
                // undo.
                tern1.TerCommand(638);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void OnBrItmRedoClick(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerCommand(747);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void OnBrItmCutClick(object sender, System.EventArgs e)
        {
            try
            {
                // After the cut, AutoNumberFootNotes runs, as it also does after copy and paste.
                tern1.TerCommand(628);
                AutoNumberFootNotes();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void OnBrItmCopyClick(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerCommand(629);
                AutoNumberFootNotes();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void OnBrItmPasteClick(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerCommand(630);
                AutoNumberFootNotes();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }
        private void OnBrItmSelectAllClick(object sender, System.EventArgs e)
        {
            try
            {
                // Command 625 is also sent by both view-mode switches below.
                tern1.TerCommand(625);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }
        private void OnBrItmFindClick(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerCommand(633);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }
        private void OnBrItmReplaceClick(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerCommand(636);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }
        #endregion

        #region View Menu Handlers

        private void OnBrItmViewNormalClick(object sender, System.EventArgs e)
        {
            try
            {
                // Acts only when Normal is not already checked, so a second click sends nothing.
                if (brItmViewNormal.Checked == false)
                {
                    tern1.TerCommand(744);
                    // The two view items are kept exclusive: checking one unchecks the other.
                    brItmViewNormal.Checked = true;
                    brItmViewPageLayout.Checked = false;

                    // Sends command 625, then 659, then SelectTerText with all-zero positions to
                    // move the selection to the start.
                    tern1.TerCommand(625);
                    tern1.TerCommand(659);
                    tern1.SelectTerText(0, 0, 0, 0, true);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }

        private void OnBrItmViewPageLayoutClick(object sender, System.EventArgs e)
        {
            try
            {
                // Mirrors the Normal handler, but calls ParaLeftIndent(false, true) between
                // command 625 and moving the selection to the start.
                if (brItmViewPageLayout.Checked == false)
                {
                    tern1.TerCommand(744);
                    brItmViewNormal.Checked = false;
                    brItmViewPageLayout.Checked = true;
                    tern1.TerCommand(625);
                    tern1.ParaLeftIndent(false, true);
                    tern1.SelectTerText(0, 0, 0, 0, true);
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        private void OnBrItemViewHdrsAndFootersClick(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerCommand(677);
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, errors here go to a plain MessageBox rather than
                // ErrorReportForm.
                MessageBox.Show((ex.Message).ToString(), "TX Text Control Words");
            }
        }

        #region View-->Zoom Submenu Handlers
        private void OnBrItmVwZoom25Click(object sender, System.EventArgs e)
        {
            try
            {
                // Each zoom handler sets the editor zoom, checks only its own item of the seven
                // and writes the value with a percent sign into the combo. For example, 25 shows
                // as "25%".
                tern1.TerSetZoom(25);
                brItmVwZoom25.Checked = true;
                brItmVwZoom50.Checked = false;
                brItmVwZoom75.Checked = false;
                brItmVwZoom100.Checked = false;
                brItmVwZoom150.Checked = false;
                brItmVwZoom200.Checked = false;
                brItmVwZoom300.Checked = false;
                cmbBrItmZoom.TextBoxValue = Convert.ToString(25) + "%";
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }

        private void OnBrItmVwZoom50Click(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerSetZoom(50);
                brItmVwZoom25.Checked = false;
                brItmVwZoom50.Checked = true;
                brItmVwZoom75.Checked = false;
                brItmVwZoom100.Checked = false;
                brItmVwZoom150.Checked = false;
                brItmVwZoom200.Checked = false;
                brItmVwZoom300.Checked = false;
                cmbBrItmZoom.TextBoxValue = Convert.ToString(50) + "%";
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }

        private void OnBrItmVwZoom75Click(object sender, System.EventArgs e)
        {
            try
            {
                // WordProcDoc_Load calls this handler, so a new window starts with the 75 item
                // checked and "75%" in the combo.
                tern1.TerSetZoom(75);
                brItmVwZoom25.Checked = false;
                brItmVwZoom50.Checked = false;
                brItmVwZoom75.Checked = true;
                brItmVwZoom100.Checked = false;
                brItmVwZoom150.Checked = false;
                brItmVwZoom200.Checked = false;
                brItmVwZoom300.Checked = false;
                cmbBrItmZoom.TextBoxValue = Convert.ToString(75) + "%";
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }


        private void OnBrItmVwZoom100Click(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerSetZoom(100);
                brItmVwZoom25.Checked = false;
                brItmVwZoom50.Checked = false;
                brItmVwZoom75.Checked = false;
                brItmVwZoom100.Checked = true;
                brItmVwZoom150.Checked = false;
                brItmVwZoom200.Checked = false;
                brItmVwZoom300.Checked = false;
                cmbBrItmZoom.TextBoxValue = Convert.ToString(100) + "%";
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }


        private void OnBrItmVwZoom150Click(object sender, System.EventArgs e)
        {
            try
            {
                // For example, 150 sets the editor to 150, checks only brItmVwZoom150 and shows
                // "150%".
                tern1.TerSetZoom(150);
                brItmVwZoom25.Checked = false;
                brItmVwZoom50.Checked = false;
                brItmVwZoom75.Checked = false;
                brItmVwZoom100.Checked = false;
                brItmVwZoom150.Checked = true;
                brItmVwZoom200.Checked = false;
                brItmVwZoom300.Checked = false;
                cmbBrItmZoom.TextBoxValue = Convert.ToString(150) + "%";
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }


        private void OnBrItmVwZoom200Click(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerSetZoom(200);
                brItmVwZoom25.Checked = false;
                brItmVwZoom50.Checked = false;
                brItmVwZoom75.Checked = false;
                brItmVwZoom100.Checked = false;
                brItmVwZoom150.Checked = false;
                brItmVwZoom200.Checked = true;
                brItmVwZoom300.Checked = false;
                cmbBrItmZoom.TextBoxValue = Convert.ToString(200) + "%";
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }

        }


        private void OnBrItmVwZoom300Click(object sender, System.EventArgs e)
        {
            try
            {
                tern1.TerSetZoom(300);
                brItmVwZoom25.Checked = false;
                brItmVwZoom50.Checked = false;
                brItmVwZoom75.Checked = false;
                brItmVwZoom100.Checked = false;
                brItmVwZoom150.Checked = false;
                brItmVwZoom200.Checked = false;
                brItmVwZoom300.Checked = true;
                cmbBrItmZoom.TextBoxValue = Convert.ToString(300) + "%";
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        #endregion
        private void OnBrItmVwRefreshClick(object sender, System.EventArgs e)
        {
            try
            {
                // Reloads the websites, the resources for the current file name, the references
                // and the facts, in that order. An exception stops the remaining refreshes.
                RefreshWebsites();
                RefreshResources(this.DocumentFileName);
                RefreshRefs();
                RefreshFacts();
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        private void OnBrItmVwShowAssociationClick(object sender, System.EventArgs e)
        {
            try
            {
                // Flips the check mark, then shows or hides the association panel to match it.
                brItmVwShowAssociation.Checked = !brItmVwShowAssociation.Checked;
                ShowAssociation(brItmVwShowAssociation.Checked);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

        private void OnBtnCloseClick(object sender, System.EventArgs e)
        {
            // Hides the panel and clears the menu check, so the toggle stays in step with what is
            // shown.
            brItmVwShowAssociation.Checked = false;
            ShowAssociation(false);
        }

        private void OnBrItmVwBuildBiBlioClick(object sender, System.EventArgs e)
        {
            try
            {
                BiblioNamePopUp bibpu = new BiblioNamePopUp();

                bibpu.StartPosition = FormStartPosition.CenterParent;
                // Nothing is inserted unless the popup returns OK.
                if (bibpu.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    tern1.TerPosBodyText(-1, 1, true);
                    int PageCount = 0;
                    int FirstPage = 0;
                    tern1.TerGetPageCount(out PageCount, out FirstPage);
                    // The bibliography starts on a new page after the current body text.
                    tern1.TerPageBreak(true);

                    int cur = 0;
                    int end = 0;
                    string fmt = string.Empty;
                    // The raw data is captured before any bibliography text is inserted, so only
                    // markers already in the document are scanned.
                    string all = tern1.Data;
                    // Entries are numbered from 1. The number advances only when a citation is
                    // found.
                    int count = 1;
                    tern1.TerPosBodyText(-1, 1, true);

                    // The popup's flags choose one of three alignment commands. Left is tested
                    // first, then center, and anything else falls to the third.
                    if (bibpu.AlignLeft == true)
                    {
                        tern1.TerCommand(772);
                    }
                    else if (bibpu.AlignCenter == true)
                    {
                        tern1.TerCommand(657);
                    }
                    else
                    {
                        tern1.TerCommand(658);
                    }
                    tern1.TerCommand(648);
                    // The title is inserted between two 648 commands and followed by a blank line.
                    // Command 772, also used by the left-align branch, is then sent before the
                    // entries.
                    tern1.InsertTerText(bibpu.Title + "\n\n", true);
                    tern1.TerCommand(648);
                    tern1.TerCommand(772);
                    // Each pass handles one marker. cur advances past it, so the loop ends when no
                    // marker is left after cur.
                    while (all.IndexOf("{\\*\\ffname", cur) != -1)
                    {
                        // The marker text is 10 characters long, so adding 10 lands just after it.
                        // The field runs from there to the next closing brace.
                        cur = all.IndexOf("{\\*\\ffname", cur) + 10;
                        end = all.IndexOf("}", cur);
                        string fld = all.Substring(cur, end - cur);
                        int pos = fld.IndexOf("'a1");
                        // The text before "'a1", minus the one character just before it, is the
                        // key, and the text after it is the format. For example, "12\'a1xyz" gives
                        // key "12" and format "xyz".
                        string strkey = fld.Substring(0, pos - 1);
                        string fmtnew = fld.Substring(pos + 3);
                        BiblioDB oBiblio = new BiblioDB();
                        // The key is trimmed and parsed as an integer. A key that is not a number
                        // throws, which ends the build at the outer catch.
                        AlroNorSetTM.biblioRow newcitr = oBiblio.GetCitationByKey(Convert.ToInt32(strkey.Trim()));
                        // A key with no matching citation is skipped, and its number is not used.
                        if (newcitr != null)
                        {
                            ArrayList newcitarray = new ArrayList();

                            newcitarray.Add(ReferenceFormats.FormatCitation(fmtnew, newcitr).CitationRTF + "\n");
                            newcitarray.Sort();

                            // Builds one entry such as "1. " + formatted citation + newlines.
                            fmt = fmt + count + ". " + CalvaZo.StringUtils.CreateStringWithNewlines(newcitarray) + "\n";
                            int iulstart = fmt.IndexOf(@"\ul");
                            int iulend = fmt.IndexOf(@"\ulnone");
                            if (iulstart != -1)
                            {
                                string newfmt1 = fmt.Substring(0, iulstart);
                                string newfmt2 = fmt.Substring(iulstart + 3, iulend - (iulstart + 3));
                                string newfmt3 = fmt.Substring(iulend + 7);
                                fmt = fmt.Replace(@"\ul", "");
                                fmt = fmt.Replace(@"\ulnone", "");
                                tern1.InsertTerText(newfmt1 + " ", true);
                                tern1.TerCommand(649);
                                tern1.InsertTerText(newfmt2, true);
                                tern1.TerCommand(649);
                                tern1.InsertTerText(newfmt3, true);
                            }
                            else
                            {
                                // Without an underline run, the entry is inserted as one piece.
                                tern1.InsertTerText(fmt, true);
                            }
                            count = count + 1;
                        }
                        // Scanning resumes at the closing brace. fmt is cleared so each entry is
                        // built on its own.
                        cur = end;

                        fmt = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
        #endregion

        #endregion
        
        private string GetStringFormat(DataRow refRow)
        {
            // Joins Title and Authors with "   -  ". For example, Title "Essays" and Authors "A,
            // B" give "Essays   -  A, B".
            return refRow["Title"].ToString() + "   -  " + refRow["Authors"].ToString();

        }
    }
}
