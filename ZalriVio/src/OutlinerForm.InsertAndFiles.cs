/*
 * Implements the outliner form's insert, format and file commands, all acting on the editor's text
 * control and the outline tree. Citations go through a style pick, a picker dialog and a problem
 * check, then become a footnote or, when an assignment key is set, a field linked to that
 * assignment. Facts exported from a reusable popup are inserted with their citations the same way.
 * Outlines round-trip as XML, with a root holding the assignment key and format and nested Topic
 * elements mirroring the tree. The assignment key field and the cached citation style are shared
 * by the insert and file paths.
 */
namespace ZalriVio
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using DevExpress.XtraTreeList;
    using CalvaZo;
    using AlroNor;
    using FenveRix;
    using BelreLix;
    using EVRIREN;
    using NetSpell.SpellChecker;
    using DevExpress.XtraTreeList.Nodes;
    using BelreLix.ReferenceBuilder;
    using DevExpress.XtraTreeList.ViewInfo;
    using Graphics = System.Drawing.Graphics;
    using Keys = System.Windows.Forms.Keys;
    using Label = System.Windows.Forms.Label;
    using Rectangle = System.Drawing.Rectangle;
    using TextBox = System.Windows.Forms.TextBox;
    using Timer = System.Windows.Forms.Timer;
    using TreeList = DevExpress.XtraTreeList.TreeList;
    using View = DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo;
    using Form = System.Windows.Forms.Form;
    using Point = System.Drawing.Point;
    using Control = System.Windows.Forms.Control;
    using ComboBox = System.Windows.Forms.ComboBox;
    using ColorDialog = System.Windows.Forms.ColorDialog;
    using Style = BelreLix.ReferenceBuilder.Style;
    using Syncfusion.ComponentModel;
    using Syncfusion.Windows.Forms.Tools.XPMenus;
    using Syncfusion.Windows.Forms.Grid;
    using Syncfusion.Windows.Forms.Tools;

    /// <summary>
    /// Summary description for OutlinerForm.
    /// </summary>
    public partial class OutlinerForm : Form, IOutlinerForm, IElneDorDocument
    {
        #region Private Fields

        private DataTable dtCitations = new DataTable();
        /// <summary>
        /// Citation style cached by the first citation insert and reused by later ones; it also
        /// preselects the style in the style chooser.
        /// </summary>
        public Style tmpStyle = null;
        private bool isInitialPaint_ = true;
        /// <summary>
        /// The value -1 means no assignment is linked. It then forces citations into footnotes, and
        /// otherwise they go in as fields recorded against this key.
        /// </summary>
        private int currentAssignmentKey_ = -1;
        public bool canClose = true;
        /// <summary>
        /// Incremented once per citation inserted as a linked field; footnote inserts leave it
        /// unchanged.
        /// </summary>
        private int referenceCount = 0;
        /// <summary>
        /// Set when an outline is opened and written back as the format attribute when saving: true
        /// gives "Standard", false gives "Science".
        /// </summary>
        private bool IsStandardStyle = false;
        /// <summary>
        /// Fact search popup kept across clicks so it is built and subscribed only once while it
        /// stays undisposed.
        /// </summary>
        private FactsPopupForm searchForm = null;

        #endregion Private Fields

        #region Public Constructors

        public OutlinerForm()
        {
            // Controls must exist before NewOutline fills the outline table and tree.
            InitializeComponent();

            // The default level formatter applies until an opened file's format attribute replaces
            // it.
            NodeLevelFormatter = DefaultNodeLevelFormatter;

            NewOutline();

            // A new blank outline has no assignment, so the association view starts hidden.
            ShowAssociation(false);
        }

        #endregion Public Constructors

        #region Insert Handlers

        /// <summary>
        /// Inserts one citation chosen by the user. If the style dialog, picker, problem prompt or
        /// note dialog is declined, nothing is inserted. Any exception is shown in the error report
        /// form.
        /// </summary>
        private void brItmInsertCit_click(object sender, EventArgs e)
        {
            try
            {
                // The style dialog appears only on the first insert; later inserts reuse tmpStyle
                // without asking.
                if (tmpStyle == null)
                {
                    frmChooseRefFormatStyles formatStyles = new frmChooseRefFormatStyles();
                    formatStyles.ShowDialog();
                    tmpStyle = formatStyles.MyStyle;
                }

                CitationPicker picker = new CitationPicker(tmpStyle);
                picker.AllowPageEntry = true;
                picker.Owner = this;
                picker.Text = "Choose the references to insert into your paper...";
                picker.StartPosition = FormStartPosition.CenterParent;
                picker.ShowDialog();

                // Cancelling the picker ends the insert before any problem prompt or note choice.
                if (picker.DialogResult != DialogResult.OK)
                {
                    return;
                }

                string problems = GetFormattingProblems(picker.FormattedCitation.ErrorLog);
                // The prompt appears only when the error log has entries; answering No drops the
                // citation.
                if (problems.Length > 0 && MessageBox.Show("There were problems with this reference.\n\n" + problems +
                        "\nDo you still want to insert it into your document?", "Formatting problems:",
                        MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }

                string inTextRtf = picker.FormattedInTextCitation.CitationRTF;
                string citationRtf = picker.FormattedCitation.CitationRTF;

                NoteSelectionPopUp notePopup = new NoteSelectionPopUp();
                // Without an assignment the end note option is disabled and footnote preselected.
                // With one, end note is preselected but the user may still pick footnote.
                if (currentAssignmentKey_ == -1)
                {
                    notePopup.EnableEndNote = false;
                    notePopup.FootNoteChecked = true;
                }
                else
                {
                    notePopup.EndNoteChecked = true;
                }
                notePopup.StartPosition = FormStartPosition.CenterParent;

                if (notePopup.ShowDialog() == DialogResult.OK)
                {
                    // The document is marked changed only once the note dialog is confirmed, so a
                    // cancelled dialog leaves the dirty flag alone.
                    outlineElementEditor.IsDirty = true;
                    if (notePopup.FootNoteChecked)
                    {
                        citationRtf = citationRtf.Replace("\\ulnone", "");
                        citationRtf = citationRtf.Replace("\\ul", "");
                        outlineElementEditor.TextControl.TerInsertFootnote(inTextRtf, citationRtf, 528, true);
                        // Footnotes are renumbered after each insert so the new one takes its
                        // place in the sequence.
                        outlineElementEditor.AutoNumberFootNotes();
                    }
                    else
                    {
                        // The non-footnote choice inserts a field linked to the current assignment
                        // rather than a footnote.
                        InsertCitationField(picker.FormattedCitation, inTextRtf, tmpStyle);
                    }
                }
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Builds the list of errors and warnings of a formatted citation.
        /// </summary>
        /// <returns>an empty string when there are no problems</returns>
        private string GetFormattingProblems(FormatterErrorLog errorLog)
        {
            // An empty log short-circuits to an empty string, which callers treat as no problems
            // and insert without asking.
            if (errorLog.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder warnings = new StringBuilder();
            StringBuilder errors = new StringBuilder();
            // Each entry becomes a "- text" line in its severity's group. Any severity other than
            // Error or Warning throws, and the caller's catch then reports it instead of
            // inserting.
            foreach (FormattingError error in errorLog)
            {
                if (error.Severity == ErrorSeverity.Error)
                {
                    errors.Append("- " + error.Error + "\n");
                }
                else if (error.Severity == ErrorSeverity.Warning)
                {
                    warnings.Append("- " + error.Error + "\n");
                }
                else
                {
                    throw new Exception("Unrecognized severity of " + error.Severity);
                }
            }

            // Errors come first, and a blank line separates the groups only when both exist. For
            // one error "A" and one warning "B" the result is "Errors:\n- A\n\nWarnings:\n- B\n".
            StringBuilder problems = new StringBuilder();
            if (errors.Length > 0)
            {
                problems.Append("Errors:\n" + errors);
            }
            if (warnings.Length > 0)
            {
                if (problems.Length > 0)
                {
                    problems.Append("\n");
                }
                problems.Append("Warnings:\n" + warnings);
            }
            return problems.ToString();
        }

        /// <summary>
        /// Inserts a citation as a field linked to the current assignment.
        /// </summary>
        private void InsertCitationField(FormattedCitation keySource, string inTextRtf, Style style)
        {
            // The field name joins the citation key and the style name with '¡', so key 42 with a
            // style named "S1" gives "42¡S1". The in-text RTF is the visible field text.
            outlineElementEditor.TextControl.TerInsertTextInputField(keySource.CitationKey.ToString() + '¡' + style.Name,
                inTextRtf, 100, false, "Times New Roman", 250, 0, Color.Black, true, true);
            referenceCount++;
            // Records the citation against the current assignment, then refreshes the reference
            // list and switches to the citations tab so the new entry shows.
            DataAccess.InsUpdRefAssignment(keySource.CitationKey, currentAssignmentKey_);
            RefreshRefs();
            tabs.SelectedTab = tabCitations;
        }

        /// <summary>
        /// Joins the in-text form and the full citation with one space, so "[1]" and "Ref" give
        /// "[1] Ref", and passes it to InsertInlineCitation.
        /// </summary>
        private void InsertCitation(string FormattedInTextCitation, string FormattedCitation)
        {
            try
            {
                InsertInlineCitation(FormattedInTextCitation + " " + FormattedCitation);
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Assigns the string to the text control's Data property; errors are reported here, so
        /// they do not reach InsertCitation's own catch.
        /// </summary>
        private void InsertInlineCitation(string FormattedInTextCitation)
        {
            try
            {
                outlineElementEditor.TextControl.Data = FormattedInTextCitation;
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Same Data assignment as InsertInlineCitation, taking the full citation text instead of
        /// the in-text form.
        /// </summary>
        private void InsertFootnoteCitation(string FormattedCitation)
        {
            try
            {
                outlineElementEditor.TextControl.Data = FormattedCitation;
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Unlike most handlers here, a failure shows a plain error message box rather than the
        /// error report form.
        /// </summary>
        private void brItmInsertImage_Click(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(632);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "ElneDor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The link is inserted only when the popup is confirmed, using its text and target.
        /// </summary>
        private void brItmInsertHypLink_Click(object sender, EventArgs e)
        {
            try
            {
                HyperLinkPopUp linkPopup = new HyperLinkPopUp();
                linkPopup.StartPosition = FormStartPosition.CenterScreen;
                if (linkPopup.ShowDialog() == DialogResult.OK)
                {
                    outlineElementEditor.TextControl.TerInsertHyperlink(linkPopup.LinkText, linkPopup.LinkTarget, 0, true);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "TX Text Control Words");
            }
        }

        private void brItmInsertPgBrk_Click(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(670);
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void OnBrItmInsertPageNoClick(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(719);
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void OnBrItmInsertPageCountClick(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(752);
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void OnBrItmInsertDateTimeClick(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(770);
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void OnBrItmInsertTxtBxClick(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(767);
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void OnBrItmInsertBkgrdImageClick(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerSetBkPictId(-1, 0, true);
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Loads the current assignment's details and shows the fact search popup as a non-modal
        /// window owned by this form.
        /// </summary>
        private void brItmInsertFact_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable assignment = DataAccess.GetAssignmentDetails(currentAssignmentKey_);
                // The popup is rebuilt only when missing or disposed, so the FactExported handler
                // is attached once per instance and never doubles up.
                if (searchForm == null || searchForm.IsDisposed)
                {
                    searchForm = new FactsPopupForm();
                    searchForm.InsertFactsPanelEnabled = true;
                    searchForm.TopLevel = true;
                    searchForm.StartPosition = FormStartPosition.CenterScreen;
                    searchForm.Owner = this.FindForm();
                    searchForm.FactExported += new DataExportedHandler(searchForm_FactExported);
                }

                // The first row of the assignment details preselects the assignment; with no rows
                // the popup keeps whatever it had.
                if (assignment.Rows.Count > 0)
                {
                    searchForm.SelectedAssignment = assignment.Rows[0];
                }

                searchForm.Visible = true;
                searchForm.Show();
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Inserts exported facts, then their associated citations. Only entries flagged Bold are
        /// inserted; others are skipped.
        /// </summary>
        private void searchForm_FactExported(object sender, DataExportedArgs args)
        {
            try
            {
                foreach (ExportedData exported in args.Data)
                {
                    if (!exported.Bold)
                    {
                        continue;
                    }

                    outlineElementEditor.TextControl.InsertTerText(exported.Data, true);
                    if (args.AssociatedCitations.Count > 0)
                    {
                        // The style dialog is shown for each inserted fact that has citations.
                        // Returning null ends the whole handler, so later facts are not inserted
                        // and footnotes are not renumbered.
                        Style style = GetCitationStyle();
                        if (style == null)
                        {
                            return;
                        }

                        outlineElementEditor.IsDirty = true;
                        for (int index = 0; index < args.AssociatedCitations.Count; index++)
                        {
                            // Each citation is formatted twice with the chosen style: once in
                            // in-text form and once in full form, with the full form feeding the
                            // problem check and footnote text.
                            FormattedCitation inTextCitation = ReferenceFormats.FormatInTextCitation(style,
                                args.AssociatedCitations[index], new Hashtable());
                            FormattedCitation citation = ReferenceFormats.FormatCitation(style, args.AssociatedCitations[index]);

                            string problems = GetFormattingProblems(citation.ErrorLog);
                            if (problems.Length > 0 && MessageBox.Show("There were problems with this reference.\n\n" + problems +
                                    "\nDo you still want to insert it into your document?", "ElneDor",
                                    MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                continue;
                            }

                            // An empty full citation means no formatter matched this reference.
                            // The user may still insert it or skip only this citation.
                            if (citation.CitationRTF == string.Empty && MessageBox.Show(
                                    "Formatter not found for this reference.\nDo you still want to insert it into your document?",
                                    "ElneDor", MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                continue;
                            }

                            // As with the citation menu, no assignment means a footnote; otherwise
                            // a linked field keyed from the in-text citation is inserted.
                            if (currentAssignmentKey_ == -1)
                            {
                                outlineElementEditor.TextControl.TerInsertFootnote(inTextCitation.CitationRTF, citation.CitationRTF, 528, true);
                            }
                            else
                            {
                                InsertCitationField(inTextCitation, inTextCitation.CitationRTF, style);
                            }
                        }
                    }
                }

                // Renumbers once after all inserts rather than per footnote.
                outlineElementEditor.AutoNumberFootNotes();
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        #endregion Insert Handlers

        #region Format Handlers

        private void brItmFormatBold_Click(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(648);
                // The button image flips between two indexes on each click. The image tracks
                // clicks rather than reading the text's actual bold state, so it can disagree
                // after moving the caret.
                if (brItmFormatBold.ImageIndex != 23)
                {
                    brItmFormatBold.ImageIndex = 23;
                }
                else
                {
                    brItmFormatBold.ImageIndex = 20;
                }
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void brItmFormatItalic_Click(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(650);
                // Same click-toggled image flip as bold, using this button's own pair of indexes.
                if (brItmFormatItalic.ImageIndex != 24)
                {
                    brItmFormatItalic.ImageIndex = 24;
                }
                else
                {
                    brItmFormatItalic.ImageIndex = 22;
                }
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void brItmFormatUnderline_Click(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(649);
                // Same click-toggled image flip as bold, using this button's own pair of indexes.
                if (brItmFormatUnderline.ImageIndex != 25)
                {
                    brItmFormatUnderline.ImageIndex = 25;
                }
                else
                {
                    brItmFormatUnderline.ImageIndex = 21;
                }
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void cmbBrItmFont_Changed(object sender, SyncfusionPropertyChangedEventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.SetTerFont(cmbBrItmFont.TextBoxValue, true);
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void cmbBrItmFontSize_Changed(object sender, SyncfusionPropertyChangedEventArgs e)
        {
            try
            {
                // Non-integer text such as "10.5" makes Convert.ToInt32 throw, and the error
                // report form shows it with the size unchanged.
                int pointSize = Convert.ToInt32(cmbBrItmFontSize.TextBoxValue);
                outlineElementEditor.TextControl.SetTerPointSize(pointSize, true);
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void brItmAllignLeft_Click(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(772);
                // The four alignment buttons act as one group: the clicked button gets its
                // alternate image index, and the other three get the index they share in every
                // other alignment handler.
                brItmAllignLeft.ImageIndex = 28;
                brItmAllignCenter.ImageIndex = 16;
                brItmAllignRight.ImageIndex = 15;
                brItmAllignJustify.ImageIndex = 17;
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void brItmAllignCenter_Click(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(657);
                // Same grouping as left alignment, with the center button taking its alternate
                // image.
                brItmAllignLeft.ImageIndex = 14;
                brItmAllignCenter.ImageIndex = 30;
                brItmAllignRight.ImageIndex = 15;
                brItmAllignJustify.ImageIndex = 17;
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void brItmAllignRight_Click(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(658);
                // Same grouping as left alignment, with the right button taking its alternate
                // image.
                brItmAllignLeft.ImageIndex = 14;
                brItmAllignCenter.ImageIndex = 16;
                brItmAllignRight.ImageIndex = 29;
                brItmAllignJustify.ImageIndex = 17;
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void brItmAllignJustify_Click(object sender, EventArgs e)
        {
            try
            {
                outlineElementEditor.TextControl.TerCommand(663);
                // Same grouping as left alignment, with the justify button taking its alternate
                // image.
                brItmAllignLeft.ImageIndex = 14;
                brItmAllignCenter.ImageIndex = 16;
                brItmAllignRight.ImageIndex = 15;
                brItmAllignJustify.ImageIndex = 31;
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        #endregion Format Handlers

        #region Private Methods

        /// <summary>
        /// Returns the first assignment row linked to the resource file, or null when there is
        /// none.
        /// </summary>
        private DataRow GetCurrentAssignmentResourceRow(string filename)
        {
            DataTable dtRes = DataAccess.GetAssignmentOfResource(filename);
            if (dtRes.Rows.Count > 0)
            {
                return dtRes.Rows[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Starts a process for the given path. A Win32Exception, as when the file cannot be found,
        /// becomes a message; other exceptions reach the caller.
        /// </summary>
        public void OpenFile(string filename)
        {
            try
            {
                Process proc = new Process();
                proc.StartInfo.FileName = filename;
                proc.Start();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                MessageBox.Show("Could not find the file:\n\n" + filename, "Could not open file");
            }
        }

        /// <summary>
        /// Get the current user's citation style
        /// </summary>
        /// <returns>user's current citation style</returns>
        private Style GetCitationStyle()
        {
            // The dialog preselects the cached tmpStyle, but its result is only returned and is
            // not stored back into tmpStyle.
            frmChooseRefFormatStyles formatStyles = new frmChooseRefFormatStyles();
            formatStyles.MyStyle = tmpStyle;
            formatStyles.ShowDialog();
            return formatStyles.MyStyle;
        }

        /// <summary>
        /// Resets to a single empty topic: one table row whose RTF is an empty RTF document, plus
        /// one tree node under the focused node with default font values.
        /// </summary>
        private void NewOutline()
        {
            try
            {
                outlineDataTable.Clear();
                DataRow drow = outlineDataTable.NewRow();
                drow["ParentID"] = 0;
                drow["Name"] = "";
                drow["RTF"] = "{\\rtf1}";
                outlineDataTable.Rows.Add(drow);
                treeOutline.BeginUpdate();
                TreeListNode tln = null;
                tln = this.treeOutline.AppendNode(new object[0], treeOutline.FocusedNode);
                treeOutline.EndUpdate();
                tln["Name"] = "";
                tln["FontName"] = "MS Sans Serif";
                tln["FontSize"] = 8.25f;
                // Clearing the file name marks the outline as not tied to any file.
                CurrentFilename = null;
            }

            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        private void OpenOutline()
        {
            try
            {
                // On unsaved changes, Yes saves to the current file and then opens, No discards
                // and opens, and Cancel leaves everything as it is.
                if (this.outlineElementEditor.IsDirty)
                {
                    DialogResult result = MessageBox.Show("Save changes to " + this.Text + "?",
                        "Question", MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        this.outlineElementEditor.EndEdit();
                        this.treeOutline.EndCurrentEdit();
                        this.SaveOutline(this.currentFilename_);
                        this.treeOutline.BeginUpdate();
                    }

                    // Both Yes and No clear the dirty flag before the file dialog, so the outline
                    // being replaced is not offered for saving again.
                    if (result != DialogResult.Cancel)
                    {
                        outlineElementEditor.IsDirty = false;
                        openFileDialog.ShowDialog(this.FindForm());
                        // Loading runs only when the dialog holds a non-empty file name.
                        if ((openFileDialog.FileName != "") && (openFileDialog.FileName != null))
                        {
                            OpenOutline(openFileDialog.FileName);
                        }
                    }
                }
                else
                {
                    openFileDialog.ShowDialog(this.FindForm());

                    if ((openFileDialog.FileName != "") && (openFileDialog.FileName != null))
                    {
                        OpenOutline(openFileDialog.FileName);
                    }
                }

            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        public void NewOutlineFromTemplate(string filename)
        {
            try
            {
                this.OpenOutline(filename);
                //As we are opening a new outline or template, we need to make
                //sure that the CurrentFileName is Blank
                this.CurrentFilename = null;
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Loads an outline XML file into the tree and the side panels. A missing file leaves the
        /// tree alone, yet CurrentFilename is still set to the given path.
        /// </summary>
        public void OpenOutline(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    currentFilename_ = filename;
                    XmlTextReader xtr = new XmlTextReader(filename);
                    // With no resolver on the reader and the document, external resources the file
                    // references are not fetched while loading.
                    xtr.XmlResolver = null;
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.XmlResolver = null;
                    xdoc.Load(xtr);
                    XmlElement xele = xdoc.DocumentElement;

                    var currentAssignmentKey = xele.GetAttribute("assignmentKey");
                    var format = xele.GetAttribute("format");
                    // Only the exact value "Standard" selects the standard layout; "Science", a
                    // missing attribute or anything else selects the science formatter.
                    if (format == "Standard")
                    {
                        this.btnScientificFormat.Checked = false;
                        this.btnStandardFormat.Checked = true;
                        this.NodeLevelFormatter = this.StandardOutline;
                        this.IsStandardStyle = true;
                    }
                    else
                    {
                        this.btnScientificFormat.Checked = true;
                        this.btnStandardFormat.Checked = false;
                        this.NodeLevelFormatter = this.StandardScienceOutline;
                        this.IsStandardStyle = false;
                    }

                    // The field is reset to -1 here, and the following check reads the
                    // CurrentAssignmentKey property to enable or hide the bibliography and
                    // association items.
                    currentAssignmentKey_ = -1;
                    // Detaches the grid double-click handler before the panels are reloaded.
                    gridRefs.CellDoubleClick -= new GridCellClickEventHandler(OnGridRefsCellDoubleClick);
                    if (CurrentAssignmentKey != -1)
                    {
                        brItmVwBuildBiBlio.Enabled = true;
                        brItmVwShowAssociation.Enabled = true;
                        brItmVwShowAssociation.Checked = true;
                        ShowAssociation(true);
                    }
                    else
                    {
                        brItmVwBuildBiBlio.Enabled = false;
                        brItmVwShowAssociation.Enabled = false;
                        brItmVwShowAssociation.Checked = false;
                        ShowAssociation(false);
                    }

                    // Existing nodes are cleared before the file's top-level Topic elements are
                    // added, and the first node is opened in the editor only when at least one
                    // exists.
                    treeOutline.ClearNodes();

                    TreeListNode parentNode = null;
                    XmlNodeList nodes = xele.SelectNodes("Topic");
                    if (nodes.Count > 0)
                    {
                        this.AddNodes(nodes, parentNode);
                        outlineElementEditor.EditNode(treeOutline.Nodes[0]);
                    }

                    // The side panels are filled after the tree. Citations come from the root's
                    // Citations element; resources are looked up by the file name.
                    InitWebsites();
                    InitResources(filename);
                    InitCitations(xdoc.DocumentElement.SelectSingleNode("Citations"));
                    InitFacts();

                    xtr.Close();
                }
                this.CurrentFilename = filename;
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Adds nodes into the treeOutline control from an xml document element.
        /// </summary>
        /// <param name="Topics">The collection of topics to be added.</param>
        /// <param name="parentNode">The parent node to add the topics to.</param>
        private void AddNodes(XmlNodeList Topics, TreeListNode parentNode)
        {
            try
            {
                treeOutline.BeginUpdate();

                string Name, FontName, RTF;
                float FontSize;

                foreach (XmlElement elem in Topics)
                {
                    //Fill individual values
                    RTF = "";
                    Name = elem.GetAttribute("Name");
                    FontName = elem.GetAttribute("FontName");
                    if (elem.GetAttribute("FontSize") != "" && elem.GetAttribute("FontSize") != null)
                    {
                        FontSize = (float)Convert.ToDouble(elem.GetAttribute("FontSize"));
                    }
                    else
                    {
                        FontSize = 8.25f;
                    }

                    // A topic without an RTF child gets an empty RTF string.
                    XmlElement rtfElem = (XmlElement)elem.SelectSingleNode("RTF");
                    if (!(rtfElem == null))
                    {
                        RTF = rtfElem.InnerText;
                    }
                    //AddNode to Tree

                    TreeListNode node = treeOutline.AppendNode(new object[] { Name },
                        parentNode);
                    node["Name"] = Name;
                    node["FontName"] = FontName;
                    node["FontSize"] = FontSize;
                    node["RTF"] = RTF;

                    XmlNodeList inner = elem.SelectNodes("Topic");
                    if (inner.Count > 0)
                    {
                        this.AddNodes(inner, node);
                    }
                }

                treeOutline.EndUpdate();
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        /// <summary>
        /// Writes the tree to UTF-8 XML in the shape OpenOutline reads: an Outlines root with
        /// assignmentKey and format attributes, then one Topic element per top-level node.
        /// </summary>
        public void SaveOutlineToFile(string filename)
        {
            try
            {
                XmlTextWriter xtw = new XmlTextWriter(filename, System.Text.Encoding.UTF8);

                //Write Starting Content 
                if (!(xtw == null))
                {
                    xtw.Formatting = Formatting.Indented;
                    xtw.Indentation = 6;
                    xtw.Namespaces = false;
                    xtw.WriteStartDocument();
                    xtw.WriteStartElement("Outlines");
                    // The format attribute is "Standard" or "Science", and OpenOutline maps any
                    // value but "Standard" back to the science layout.
                    xtw.WriteAttributeString("assignmentKey", this.CurrentAssignmentKey.ToString());
                    if (this.IsStandardStyle)
                    {
                        xtw.WriteAttributeString("format", "Standard");
                    }
                    else
                    {
                        xtw.WriteAttributeString("format", "Science");
                    }
                    
                    //Write Outline Content
                    int count;
                    for (count = 0; count < treeOutline.Nodes.Count; count++)
                    {
                        TreeListNode currNode = treeOutline.Nodes[count];
                        TLS(currNode, xtw);
                    }

                    //Write Ending Content
                    xtw.WriteEndElement();
                    // Closing the writer ends the file; only exceptions thrown before this point
                    // are caught and reported.
                    xtw.Flush();
                    xtw.Close();

                }
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        // Used on each successive treenode to write out the outline content in xml form.
        private void TLS(TreeListNode Node, XmlTextWriter xtw)
        {
            try
            {
                // Writes one node as a Topic element with its font attributes and an RTF child
                // holding the node's RTF as CDATA.
                xtw.WriteStartElement("Topic");
                xtw.WriteAttributeString("Name", Node["Name"] as string);
                xtw.WriteAttributeString("FontName", Node["FontName"] as string);
                xtw.WriteAttributeString("FontSize", Convert.ToString(Node["FontSize"]));
                xtw.WriteAttributeString("FontHTMLColor", Node["FontHTMLColor"] as string);
                xtw.WriteStartElement("RTF");
                xtw.WriteCData(Node["RTF"] as string);
                xtw.WriteEndElement();
                // Children are written inside the parent's element before it closes, so the XML
                // nesting mirrors the tree depth.
                if (Node.HasChildren)
                {
                    int count;
                    for (count = 0; count < Node.Nodes.Count; count++)
                    {
                        TreeListNode currNode = Node.Nodes[count];
                        TLS(currNode, xtw);
                    }
                }
                xtw.WriteEndElement();
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        // Fills the values of a field of the node and its descendants into the ArrayList.
        private void processNodes(TreeListNode Node, string FieldName, ArrayList result)
        {
            try
            {
                result.Add(Node[FieldName]);

                foreach (TreeListNode _Node in Node.Nodes)
                {
                    if (_Node.HasChildren)
                    {
                        processNodes(_Node, FieldName, result);
                    }
                    else
                    {
                        result.Add(_Node[FieldName]);
                    }
                }

                if (result.Count == 0)
                {
                    result = null;
                }
            }
            catch (Exception exc)
            {
                ErrorReportForm.ShowDialog(exc.Message, exc);
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Opens the current file in a second outliner form from the factory and shows it
        /// non-modally in front.
        /// </summary>
        private void OpenOutLineInst()
        {
            IOutlinerForm tmpForm = OutlinerFormFactory.Create();
            // The assignment key is copied before the file is opened, so the new form starts the
            // load holding this form's key.
            tmpForm.CurrentAssignmentKey = currentAssignmentKey_;
            tmpForm.OpenOutline(CurrentFilename);
            Form frm = (Form)tmpForm;
            frm.MaximizeBox = true;
            frm.WindowState = FormWindowState.Normal;
            frm.Show();
            frm.BringToFront();
        }
    }
}
