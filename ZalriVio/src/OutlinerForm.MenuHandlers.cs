/*
 * Connects the outliner form's menu and toolbar commands to the rich text editor and the outline
 * tree. It also holds the properties that choose the numbering format, track the open file and
 * bind the outline table to the tree. Most handlers send one command to the editor's text control
 * inside a try block and pass any exception to ErrorReportForm, so a failed command shows a report
 * and the form stays open. Both save paths commit pending edits in the editor and then the tree
 * before writing. The assignment key setter and the refresh menu item run the same four refreshes
 * in the same order. The bibliography builder scans the editor's RTF for field markers, looks up
 * each citation by key and appends a numbered list under a title at the end of the document.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Data;

using SubSystems;
using CalvaZo;
using AlroNor;
using static AlroNor.AlroNorSetTM;
using BelreLix.ReferenceBuilder;
using FenveRix;
using EVRIREN;

using ZalriVio.SectionEnumerator;

namespace ZalriVio
{
	/// <summary>
	/// 
	/// </summary>
	public partial class OutlinerForm : System.Windows.Forms.Form, IOutlinerForm, IElneDorDocument
	{
		#region Properties
		/// <summary>
		/// 
		/// </summary>
		public NodeLevelFormatter NodeLevelFormatter
		{
			get
			{
				return nodeLevelFormatter_;
			}
			// Assigning a formatter first closes any open cell editor, so no edit box stays over a
			// row whose label is about to change; Refresh and Update then repaint the tree at once
			// with the new numbering.
			set
			{
				nodeLevelFormatter_ = value;
				treeOutline.CloseEditor();
				treeOutline.Refresh();
				treeOutline.Update();
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public NodeLevelFormatter DefaultNodeLevelFormatter
		{
			// The default is the numeric format from StandardScienceOutline; because that getter
			// builds a new formatter, each read returns a separate object.
			get
			{
				return StandardScienceOutline;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public NodeLevelFormatter StandardScienceOutline
		{
			get
			{
				// Builds a formatter with a single level style, plain numbers ending in ".", and
				// CumulativeFormat set to true; every depth beyond the first is left to how the
				// formatter applies that one style.
				ArrayList levels = new ArrayList();
				//level 1
				NodeLevelFormatterStyle level = new NodeLevelFormatterStyle();
				level.Terminator = ".";
				level.NumberingStyle = LevelNumberingStyle.Numbers;
				levels.Add(level);
				// ArrayList.ToArray with an element type returns a typed
				// NodeLevelFormatterStyle[], which is what the formatter's constructor takes; the
				// cast holds because only style objects are added.
				NodeLevelFormatter newFormatter = new NodeLevelFormatter((SectionEnumerator.NodeLevelFormatterStyle[])levels.ToArray(typeof(SectionEnumerator.NodeLevelFormatterStyle)));
				newFormatter.CumulativeFormat = true;
				return newFormatter;
			}
		}
		/// <summary>
		/// 
		/// </summary>
		public NodeLevelFormatter StandardOutline
		{
			get
			{
				// Builds six level styles, all ending in ".": uppercase Roman numerals, uppercase
				// letters, numbers, lowercase letters, then numbers and lowercase letters again
				// with parentheses added for levels 5 and 6.
				ArrayList levels = new ArrayList();
				//level 1
				NodeLevelFormatterStyle level = new NodeLevelFormatterStyle();
				level.Terminator = ".";
				level.NumberingStyle = LevelNumberingStyle.UppercaseRomanNumerals;
				levels.Add(level);

				//level 2
				level = new NodeLevelFormatterStyle();
				level.Terminator = ".";
				level.NumberingStyle = LevelNumberingStyle.UppercaseLetters;
				levels.Add(level);

				//level 3
				level = new NodeLevelFormatterStyle();
				level.Terminator = ".";
				level.NumberingStyle = LevelNumberingStyle.Numbers;
				levels.Add(level);

				//level 4
				level = new NodeLevelFormatterStyle();
				level.Terminator = ".";
				level.NumberingStyle = LevelNumberingStyle.LowercaseLetters;
				levels.Add(level);

				//level 5
				level = new NodeLevelFormatterStyle();
				level.Terminator = ".";
				// Levels 5 and 6 reuse the numbering styles of levels 3 and 4, so WrapCharacters
				// is the only thing that tells them apart.
				level.WrapCharacters = WrapCharacters.Parentheses;
				level.NumberingStyle = LevelNumberingStyle.Numbers;
				levels.Add(level);

				//level 6
				level = new NodeLevelFormatterStyle();
				level.Terminator = ".";
				level.WrapCharacters = WrapCharacters.Parentheses;
				level.NumberingStyle = LevelNumberingStyle.LowercaseLetters;
				levels.Add(level);

				NodeLevelFormatter newFormatter = new NodeLevelFormatter((SectionEnumerator.NodeLevelFormatterStyle[])levels.ToArray(typeof(SectionEnumerator.NodeLevelFormatterStyle)));
				// CumulativeFormat is false here and true in StandardScienceOutline; apart from
				// the level styles, this is the one setting the two formats differ in.
				newFormatter.CumulativeFormat = false;
				return newFormatter;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public string CurrentFilename
		{
			get
			{
				return currentFilename_;
			}
			set
			{
				// The field is stored before the window title is rebuilt, because the else branch
				// reads the name back through the getter.
				currentFilename_ = value;
				if (currentFilename_ == null)
				{
					// A null name means no file is attached yet, so the title shows the untitled
					// caption.
					this.FindForm().Text = "Untitled - ElneDor Outliner Document";
				}
				else
				{
					// The title is the file name without its last extension plus the fixed suffix;
					// for "notes.outline", LastIndexOf(".") is 5 and Substring(0, 5) gives
					// "notes".
					this.FindForm().Text = new FileInfo(this.CurrentFilename).Name.Substring(0, new FileInfo(this.CurrentFilename).Name.LastIndexOf(".")) + " - ElneDor Outliner Document";
				}
			}
		}

		#region ElneDor

		/// <summary>
		/// 
		/// </summary>
		public int CurrentAssignmentKey
		{
			get
			{
				// -1 means the key is not yet known; the first read looks up the resource row for
				// the current file and caches the key it finds.
				if (currentAssignmentKey_ == -1)
				{
					// A form with no file name is looked up by an empty string, so the lookup
					// never receives null.
					DataRow resourceRow = this.GetCurrentAssignmentResourceRow(currentFilename_ == null? string.Empty: currentFilename_);
					if (resourceRow != null)
					{//then resource already exists in database
						// When no row matches, the field stays -1, so the lookup runs again on
						// every later read until a row exists.
						currentAssignmentKey_ = Convert.ToInt32(resourceRow["Assign_key"]);
					}
				}
				return currentAssignmentKey_;
			}
			set
			{
				// The refreshes run only when the key actually changes, so setting the same value
				// twice reloads nothing.
				if (currentAssignmentKey_ != value)
				{
					currentAssignmentKey_ = value;
					// Websites, resources, references and facts are reloaded in the same order
					// that OnBrItmVwRefreshClick uses.
					this.RefreshWebsites();
					this.RefreshResources(currentFilename_);
					this.RefreshRefs();
					this.RefreshFacts();
				}
			}
		}

		#endregion

		private System.Data.DataTable DataTable
		{
			get
			{
				return outlineDataTable;
			}
			set
			{
				// The tree is bound to the default view of outlineDataTable, and PopulateColumns
				// then creates one column per table column; the lookups below by name depend on
				// these columns existing.
				treeOutline.DataSource = outlineDataTable.DefaultView;
				treeOutline.PopulateColumns();
				
				// A VisibleIndex of -1 hides the stored RTF and font columns, so only the
				// outline's own fields appear in the tree.
				treeOutline.Columns["RTF"].VisibleIndex = -1;
				treeOutline.Columns["FontName"].VisibleIndex = -1;
				treeOutline.Columns["FontSize"].VisibleIndex = -1;
				treeOutline.Columns["FontHTMLColor"].VisibleIndex = -1;
				
				// CanFocus is subtracted only when it is set, because subtracting a flag that is
				// absent from a flags enum would change other bits instead of clearing it.
				if ((treeOutline.Columns["Name"].Options & DevExpress.XtraTreeList.Columns.ColumnOptions.CanFocus)
					== DevExpress.XtraTreeList.Columns.ColumnOptions.CanFocus)
				{
					treeOutline.Columns["Name"].Options -= DevExpress.XtraTreeList.Columns.ColumnOptions.CanFocus;
				}

				// Widths are fitted before the full expand, so they are measured while the tree is
				// still collapsed.
				treeOutline.BestFitColumns();

				treeOutline.FullExpand();
			}
		}
		#endregion

		#region Event Listeners/Handlers

		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSaveOutline_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The editor commits first and then the tree, so text typed into the editor
				// reaches the tree's row before the tree's own edit is closed and the outline is
				// written.
				this.outlineElementEditor.EndEdit();
				this.treeOutline.EndCurrentEdit();
				// Saves to the current file name, which is null for an untitled outline.
				this.SaveOutline(this.CurrentFilename);
				this.treeOutline.ShowEditor();
				this.treeOutline.BeginUpdate();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSaveOutlineAs_Click(object sender, System.EventArgs e)
		{
			try
			{
                this.outlineElementEditor.EndEdit();
                this.treeOutline.EndCurrentEdit();
				// Passing null instead of the current name is the only difference from
				// btnSaveOutline_Click.
				this.SaveOutline(null);
				this.treeOutline.ShowEditor();
				this.treeOutline.BeginUpdate();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnNewOutline_Click(object sender, System.EventArgs e)
		{
			try
			{
				// NewOutlineInstance catches its own exceptions, so this outer catch sees only
				// failures outside that method.
				this.NewOutlineInstance();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		private void NewOutlineInstance()
		{
			try
			{
				// Each new outline opens in its own OutlinerForm window, and this form's data is
				// left as it is.
				OutlinerForm outlinerForm = new OutlinerForm();
				outlinerForm.MaximizeBox = true;
				outlinerForm.WindowState = FormWindowState.Normal;

				outlinerForm.Show();
				outlinerForm.BringToFront();

				// The new window is shown first, and then the new window's table is cleared.
				outlinerForm.outlineDataTable.Clear();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOpenOutline_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.OpenOutline();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmPageSetup_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Like the other editor commands below, this sends one command code to the text
				// control and lets the control run the dialog or action; any exception goes to the
				// error report dialog.
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_PAGEPROPERTY);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmPrint_Click(object sender, System.EventArgs e)
		{
			try
			{
				// PrintTree prints the outline tree, while Print and PrintPreview below work on
				// the editor's text.
				this.PrintTree();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmExit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Closes only this form, and any close-time checks the form has run as part of the
				// normal close.
				this.Close();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public void Print()
		{

			// Print and PrintPreview have no try block, so their exceptions reach whatever code
			// calls them.
			this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_PRINT);
		}

		/// <summary>
		/// 
		/// </summary>
		public void PrintPreview()
		{
			this.outlineElementEditor.TextControl.TerPrintPreviewDlg();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmUndo_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Undo and redo are run by the text control, so they cover edits to the editor's
				// text and not changes to the tree.
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_UNDO );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmRedo_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_REDO );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmCut_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Footnotes are renumbered after the cut, so the numbers stay in order once text
				// holding a footnote is removed.
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_CUT );
				outlineElementEditor.AutoNumberFootNotes();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The copy handler also renumbers footnotes, just as the cut and paste handlers
				// do.
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_COPY );
				outlineElementEditor.AutoNumberFootNotes();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmPaste_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Renumbering after the paste numbers any footnotes that came in with the pasted
				// text in sequence with the existing ones.
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_PASTE );
				this.outlineElementEditor.AutoNumberFootNotes();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmDel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Runs the same cut command and footnote renumbering as brItmCut_Click.
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_CUT );
				outlineElementEditor.AutoNumberFootNotes();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmSelectAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_SELECTALL );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmFind_Click(object sender, System.EventArgs e)
		{
			try
			{

				// Find and replace open the text control's own dialogs and search only the
				// editor's text.
				this.outlineElementEditor.TextControl.TerCommand( (int)TerCommands.TX_FIND );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmReplace_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_REPLACE);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAddUpdAssignmt_Click(object sender, EventArgs e)
		{
			try
			{
				// Unlike the save button, only the editor commits its edit here before the outline
				// is saved to its current file.
				this.outlineElementEditor.EndEdit();
				this.SaveOutline(this.CurrentFilename);
				// The picker opens only if canClose is true after the save has run, so an
				// assignment is changed only for a saved outline.
				if (this.canClose)
				{
					CalvaZo.AssignmentPicker assignmentPicker = new CalvaZo.AssignmentPicker();
					// This reads the field and not the CurrentAssignmentKey property, so no
					// database lookup runs here and a key that is still unresolved reaches the
					// picker as -1.
					assignmentPicker.SelectedAssignment = this.currentAssignmentKey_;
					assignmentPicker.ShowDialog(this);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmFormatChar_Click(object sender, System.EventArgs e)
		{
			
			try
			{
			
				// The character and paragraph format handlers below each map a menu item to one
				// text control command code.
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_CHARPROPERTY );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmLeftJst_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_LEFTALIGN );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmCenter_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_CENTERALIGN );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmRightJst_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_RIGHTALIGN );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmLeftIndent_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				// The left indent item sends the first-line indent command, which acts on the
				// current paragraph.
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_FIRSTLINEINDENT  );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmRightIndent_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_RIGHTINDENT  );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmHngIndent_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_HANGINDENT );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmKeepTogether_Click(object sender, System.EventArgs e)
		{
			
			try
			{
			
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_KEEPTOGETHER );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmKeepNext_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_KEEPNEXT );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmWindowCntrl_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_WIDOWORPHAN );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmPageBrkBefore_Click(object sender, System.EventArgs e)
		{
			
			try
			{
			
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_PAGEBREAKBEFORE );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmBorder_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_PARABORDERS );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmParaSpace_Click(object sender, System.EventArgs e)
		{
			
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_PARALINESPACE );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmBgColor_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_PARABKCOLOR );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmFormatRefStyles_Click(object sender, System.EventArgs e)
		{
		
			try
			{
			
				// The chosen citation style is kept in tmpStyle for later use and is not applied
				// to the text here.
				this.tmpStyle = this.GetCitationStyle();

			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmFormatTab_Click(object sender, System.EventArgs e)
		{
			
			try
			{
			
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_TABSETTINGS );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmFormatTxtClr_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_COLOR );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmFormatTxtBgClr_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_CHARBKCOLOR );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmFormatBultsNosIncLvl_Click(object sender, System.EventArgs e)
		{
			// increase level

			try
			{
				// The list handlers act on the paragraphs under the cursor or selection in the
				// editor.
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_LIST_INCLEVEL );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmFormatBultsNosDecLvl_Click(object sender, System.EventArgs e)
		{
			// decrease level
			
			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_LIST_DECLEVEL );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmFormatBultsNos123_Click(object sender, System.EventArgs e)
		{
			// 123

			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_LIST_NUMBERED );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmFormatBultsNosBullets_Click(object sender, System.EventArgs e)
		{

			// bullets

			try
			{
				this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_BULLETLIST );
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
				
		/// <summary>
		/// 	
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmViewNormal_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Nothing happens when the item is already checked; otherwise the view command
				// runs and the two view items swap their checked states like a radio pair.
				if(this.brItmViewNormal.Checked != true)
				{
					this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_NORMALVIEW );
					this.brItmViewNormal.Checked = true;
					this.brItmViewPageLayout.Checked = false;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmViewPageLayout_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				if(this.brItmViewPageLayout.Checked != true)
				{
					this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_NORMALVIEW );
					// The page layout item also sets the zoom to 75 percent after the view
					// command.
					this.outlineElementEditor.TextControl.TerSetZoom(75);
					this.brItmViewNormal.Checked = false;
					this.brItmViewPageLayout.Checked = true;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmVwZoom25_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Each zoom handler sets its percentage and then checks its own item and clears
				// the other six, so exactly one zoom item shows as checked.
				this.outlineElementEditor.TextControl.TerSetZoom(25);
				this.brItmVwZoom25.Checked = true;
				this.brItmVwZoom50.Checked = false;
				this.brItmVwZoom75.Checked = false;
				this.brItmVwZoom100.Checked = false;
				this.brItmVwZoom150.Checked = false;
				this.brItmVwZoom200.Checked = false;
				this.brItmVwZoom300.Checked = false;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmVwZoom50_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.outlineElementEditor.TextControl.TerSetZoom(50);
				this.brItmVwZoom25.Checked = false;
				this.brItmVwZoom50.Checked = true;
				this.brItmVwZoom75.Checked = false;
				this.brItmVwZoom100.Checked = false;
				this.brItmVwZoom150.Checked = false;
				this.brItmVwZoom200.Checked = false;
				this.brItmVwZoom300.Checked = false;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmVwZoom75_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.outlineElementEditor.TextControl.TerSetZoom(75);
				this.brItmVwZoom25.Checked = false;
				this.brItmVwZoom50.Checked = false;
				this.brItmVwZoom75.Checked = true;
				this.brItmVwZoom100.Checked = false;
				this.brItmVwZoom150.Checked = false;
				this.brItmVwZoom200.Checked = false;
				this.brItmVwZoom300.Checked = false;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmVwZoom100_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.outlineElementEditor.TextControl.TerSetZoom(100);
				this.brItmVwZoom25.Checked = false;
				this.brItmVwZoom50.Checked = false;
				this.brItmVwZoom75.Checked = false;
				this.brItmVwZoom100.Checked = true;
				this.brItmVwZoom150.Checked = false;
				this.brItmVwZoom200.Checked = false;
				this.brItmVwZoom300.Checked = false;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmVwZoom150_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.outlineElementEditor.TextControl.TerSetZoom(150);
				this.brItmVwZoom25.Checked = false;
				this.brItmVwZoom50.Checked = false;
				this.brItmVwZoom75.Checked = false;
				this.brItmVwZoom100.Checked = false;
				this.brItmVwZoom150.Checked = true;
				this.brItmVwZoom200.Checked = false;
				this.brItmVwZoom300.Checked = false;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmVwZoom200_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.outlineElementEditor.TextControl.TerSetZoom(200);
				this.brItmVwZoom25.Checked = false;
				this.brItmVwZoom50.Checked = false;
				this.brItmVwZoom75.Checked = false;
				this.brItmVwZoom100.Checked = false;
				this.brItmVwZoom150.Checked = false;
				this.brItmVwZoom200.Checked = true;
				this.brItmVwZoom300.Checked = false;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmVwZoom300_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.outlineElementEditor.TextControl.TerSetZoom(300);
				this.brItmVwZoom25.Checked = false;
				this.brItmVwZoom50.Checked = false;
				this.brItmVwZoom75.Checked = false;
				this.brItmVwZoom100.Checked = false;
				this.brItmVwZoom150.Checked = false;
				this.brItmVwZoom200.Checked = false;
				this.brItmVwZoom300.Checked = true;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBrItmVwShowAssociationClick(object sender, System.EventArgs e)
		{
			try
			{
				// The checked state is flipped first and the new value is passed on, so the menu
				// check mark and the visible panel always match.
				this.brItmVwShowAssociation.Checked = !this.brItmVwShowAssociation.Checked;
				this.ShowAssociation(this.brItmVwShowAssociation.Checked);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBrItmVwRefreshClick(object sender, System.EventArgs e)
		{
			try
			{
				// Reloads the four associated lists in the same order as the CurrentAssignmentKey
				// setter, without changing the key.
				this.RefreshWebsites();
				this.RefreshResources(this.currentFilename_);
				this.RefreshRefs();
				this.RefreshFacts();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBtnCloseClick(object sender, System.EventArgs e)
		{
			// The close button always hides the panel and clears the menu check, so a later menu
			// click shows it again.
			this.brItmVwShowAssociation.Checked = false;
			this.ShowAssociation(false);
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBrItmVwBuildBiBlioClick(object sender, System.EventArgs e)
		{
			try
			{
				BiblioNamePopUp form = new BiblioNamePopUp();
				form.StartPosition = FormStartPosition.CenterScreen;
				
				// Nothing is inserted unless the name dialog returns OK, and its Title and
				// alignment choices are read only in that case.
				if(form.ShowDialog() == DialogResult.OK)
				{
					int page = 0;
					int nPages = 0;

					// The cursor moves to the end of the body text and a page break is added, so
					// the bibliography starts on a new page after the existing content.
					this.outlineElementEditor.TextControl.TerPosBodyText( (int)TerCommands.BOTTOM, 1, true);
					this.outlineElementEditor.TextControl.TerGetPageCount(out page, out nPages);
					this.outlineElementEditor.TextControl.TerPageBreak(true);

					int citNofCntr = 0, fromPos = 0;
					string curLn = string.Empty;
					// The RTF is copied before the title and entries are inserted, so the scan
					// below reads only the citations that were already in the document.
					string RTF = this.outlineElementEditor.TextControl.Data;
					int lnCnt = 1;

					this.outlineElementEditor.TextControl.TerPosBodyText( (int)TerCommands.BOTTOM, 1, true);
					if(form.AlignLeft == true)
					{
						this.outlineElementEditor.TextControl.TerCommand(772);
					}
					else if(form.AlignCenter == true)
					{
						this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_CENTERALIGN );
					}
					else // right align
					{
						this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_RIGHTALIGN );	
					}
					// Bold is sent once before and once after the title text, acting as a switch,
					// so only the title and its two newlines are bold.
					this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_BOLD );
					this.outlineElementEditor.TextControl.InsertTerText(form.Title + "\n\n",true);
					this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_BOLD );
					this.outlineElementEditor.TextControl.TerCommand(772);

					// Each pass finds the next field marker at or after citNofCntr, and the loop
					// ends when no marker is left.
					while(RTF.IndexOf("{\\*\\ffname",citNofCntr) != -1)
					{
						

						// The index moves past the 10-character marker; for a marker at 100 the
						// content starts at 110, and a closing brace at 130 makes bibKeys the 20
						// characters from 110 to 129.
						citNofCntr = RTF.IndexOf("{\\*\\ffname",citNofCntr) + 10;
						fromPos = RTF.IndexOf("}",citNofCntr);
						
						string bibKeys = RTF.Substring(citNofCntr,(fromPos-citNofCntr));

						// The text before "'a1", minus the one character just before it, is the
						// citation key, and the text after it is the template passed to
						// FormatCitation.
						int ind = bibKeys.IndexOf("'a1");
						string bib = bibKeys.Substring(0, ind-1);
						string tmpl = bibKeys.Substring(ind+3);
						
						BiblioDB biblioDB = new BiblioDB();
						
						// A key that is not an integer makes Convert throw, and the outer catch
						// then ends the whole build and reports the error.
						AlroNor.AlroNorSetTM.biblioRow biblioRow = biblioDB.GetCitationByKey(Convert.ToInt32(bib.Trim()));

						// Entries whose key matches no citation are skipped, and the number is not
						// used up, so the list numbers stay consecutive.
						if(biblioRow != null)
						{	
							ReferenceFormats referenceFormat = ReferenceFormats.Formats;
							ArrayList rtfStrings= new ArrayList();
							rtfStrings.Add(ReferenceFormats.FormatCitation(tmpl, biblioRow).CitationRTF+"\n");
							rtfStrings.Sort();
							// Each entry is its number, ". ", the formatted citation RTF and a
							// newline, and each pass starts from an empty curLn.
							curLn = curLn + lnCnt.ToString() + ". " + StringUtils.CreateStringWithNewlines(rtfStrings) + "\n";

							int ulInd = curLn.IndexOf("\\ul");
							int ulNoneInd = curLn.IndexOf("\\ulnone");
							if(ulInd != -1)
							{
								string rmovSprat = curLn.Substring(0,ulInd);
								string blodAuthr =  curLn.Substring(ulInd + 3, ulNoneInd - (ulInd + 3));
								string blodAuthrRmng = curLn.Substring(ulNoneInd + 7);

								curLn = curLn.Replace("\\ul","");
								curLn = curLn.Replace("\\ulnone","");
								
								

								// The three parts are inserted in turn with underline switched on
								// only around the middle part, so the marked text is underlined in
								// the editor and the control words never appear as text.
								this.outlineElementEditor.TextControl.InsertTerText(rmovSprat + " ",true);
								this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_UNDERLINE );
								this.outlineElementEditor.TextControl.InsertTerText(blodAuthr,true);
								this.outlineElementEditor.TextControl.TerCommand((int)TerCommands.TX_UNDERLINE );
								this.outlineElementEditor.TextControl.InsertTerText(blodAuthrRmng,true);
							}
							else
							{
								this.outlineElementEditor.TextControl.InsertTerText(curLn,true);
							}
						
							lnCnt = lnCnt + 1;
						}

						// The search resumes at the closing brace of this field, so the same
						// marker is never read twice.
						citNofCntr = fromPos;
						curLn = string.Empty;
					}
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}


		/// <summary>
		/// 
		/// </summary>
		/// <param name="refRow"></param>
		/// <returns></returns>
		private string GetStringFormat(DataRow refRow)
		{
			// Joins title and authors with a fixed separator; Title "Tides" and Authors "Ames"
			// give "Tides   -  Ames".
			string strFormat = refRow["Title"].ToString() + "   -  " + refRow["Authors"].ToString();
			return strFormat;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void brItmInsertFile_Click(object sender, System.EventArgs e)
		{
		
			try
			{
				int row = 0;
				int column = 0;

				// The file is inserted at the current cursor column and row, read before the
				// dialog opens.
				this.outlineElementEditor.TextControl.GetTerCursorPos( out  column, ref row);
				OpenFileDialog openFileDialog = new OpenFileDialog();
				// The filter shows only .rtf files, and nothing is inserted if the dialog is
				// cancelled.
				openFileDialog.Filter = "Rich Text Format(*.rtf)|*.rtf" ;
				
				

				if(openFileDialog.ShowDialog() == DialogResult.OK)
				{
					outlineElementEditor.TextControl.TerInsertRtfFile(openFileDialog.FileName, column, row, true );
				}	 

			}
			catch(Exception exp)
			{
				// Errors here are shown in a plain message box and not in the error report dialog
				// that the other handlers use.
				MessageBox.Show(exp.Message, "TX Text Control Words");
			}

		}
		#endregion
	}
}
