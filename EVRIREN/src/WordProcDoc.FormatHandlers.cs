using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CalvaZo;
using AlroNor;
using FenveRix;
using BelreLix;
using ZentaLor;
using SubSystems.TE;

namespace EVRIREN
{
	public partial class WordProcDoc : System.Windows.Forms.Form, CalvaZo.IElneDorDocument
	{
		#region Members

		private void OnBrItmFormatBoldClick(object sender, System.EventArgs e)
		{
			try
			{	
				// The editor toggles the style itself; the image only records the new state, 23
				// for on and 20 for off, and can fall out of step until the next cursor move
				// refreshes it.
				tern1.TerCommand(648); //- Toggle Bold
				//- if toggled ON -> Bold the font
				if (brItmFormatBold.ImageIndex != 23) brItmFormatBold.ImageIndex = 23;
				else brItmFormatBold.ImageIndex = 20;
			}
			catch(Exception exc)
			{  ErrorReportForm.ShowDialog(exc.Message,exc); }
		}

		private void OnBrItmFormatItalicClick(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(650);	//- Toggle Italic

				//- if toggled ON -> Italic the font
				if (brItmFormatItalic.ImageIndex != 24)  brItmFormatItalic.ImageIndex = 24;
				else brItmFormatItalic.ImageIndex = 22;
			}
			catch(Exception exc)
			{  ErrorReportForm.ShowDialog(exc.Message,exc); }
		}

		private void OnBrItmFormatUnderlineClick(object sender, System.EventArgs e)
		{
			try
			{ 
				tern1.TerCommand(649);  //- Toggle UnderLine

				//- if toggled ON -> UnderLine the font
				if (brItmFormatUnderline.ImageIndex != 25) brItmFormatUnderline.ImageIndex = 25;
				else brItmFormatUnderline.ImageIndex = 21;
			}
			catch(Exception exc)
			{  ErrorReportForm.ShowDialog(exc.Message,exc); }
		}
		private void cmbBrItmFont_Changed(object sender, Syncfusion.ComponentModel.SyncfusionPropertyChangedEventArgs e)
		{
			try
			{
				//- Set the font from the combo box - base on the selected text
				tern1.SetTerFont(cmbBrItmFont.TextBoxValue,true);
			}
			catch(Exception exc)
			{  ErrorReportForm.ShowDialog(exc.Message,exc); }
		}

		private void cmbBrItmFontSize_Changed(object sender, Syncfusion.ComponentModel.SyncfusionPropertyChangedEventArgs e)
		{
			try
			{
				// A size that is not a number throws here and is reported through the error dialog
				// instead of reaching the editor.
				int PointSize = Convert.ToInt32(cmbBrItmFontSize.TextBoxValue);
				//- Set the PoineSize from the combo box - base on the combo box selected value
				tern1.SetTerPointSize(PointSize,true);
			}
			catch(Exception exc)
			{  ErrorReportForm.ShowDialog(exc.Message,exc); }
		}

		private void OnBrItmAllignLeftClick(object sender, System.EventArgs e)
		{
			try
			{
				// 772 selects left alignment; the other three buttons go back to their normal
				// images so only one alignment shows as active.
				tern1.TerCommand(772); //-allignment left.
				//- set all the pictures back to thier original setting but the left
				brItmAllignLeft.ImageIndex = 28;
				brItmAllignCenter.ImageIndex = 16;
				brItmAllignRight.ImageIndex = 15;
				brItmAllignJustify.ImageIndex = 17;
			}
			catch(Exception exc)
			{  ErrorReportForm.ShowDialog(exc.Message,exc); }
		}

		private void OnBrItmAllignCenterClick(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(657); //-allignment center..
				//- set all the pictures back to thier original setting but the center
				brItmAllignLeft.ImageIndex = 14;
				brItmAllignCenter.ImageIndex = 30;
				brItmAllignRight.ImageIndex = 15;
				brItmAllignJustify.ImageIndex = 17;
			}
			catch(Exception exc)
			{  ErrorReportForm.ShowDialog(exc.Message,exc); }
		}

		private void OnBrItmAllignRightClick(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(658); //-allignment right.
				//- set all the pictures back to thier original setting but the right
				brItmAllignLeft.ImageIndex = 14;			
				brItmAllignCenter.ImageIndex = 16;
				brItmAllignRight.ImageIndex = 29;
				brItmAllignJustify.ImageIndex = 17;
			}
			catch(Exception exc)
			{  ErrorReportForm.ShowDialog(exc.Message,exc); }
		}

		private void OnBrItmAllignJustifyClick(object sender, System.EventArgs e)
		{
			try
			{
				tern1.TerCommand(663); //-allignment justify.
				//- set all the pictures back to thier original setting but the justify
				brItmAllignLeft.ImageIndex = 14;
				brItmAllignCenter.ImageIndex = 16;
				brItmAllignRight.ImageIndex = 15;
				brItmAllignJustify.ImageIndex = 31;
			}
			catch(Exception exc)
			{  ErrorReportForm.ShowDialog(exc.Message,exc); }
		}

		private void AssociateAssignmentFromOutline()
		{
			System.Data.DataRow dr = GetCurrentAssignmentResourceRow(DocumentFileName);

			// With no stored row and no current key (-1) there is nothing to associate, so nothing
			// is written.
			if(dr == null && currentAssignmentKey_ == -1)
				return;

			if(dr == null  && currentAssignmentKey_ != -1)
			{
				AlroNor.DataAccess.InsAssignmentResource(currentAssignmentKey_, string.Empty, DocumentFileName);
				brItmVwBuildBiBlio.Enabled = true;
				brItmVwRefresh.Enabled = true;
				brItmVwShowAssociation.Enabled = brItmVwShowAssociation.Checked = true;
				ShowAssociation(true);
				return;
			}
			else
			{
				// Only a differing key is written back; a matching key leaves the record and the
				// menu items as they are.
				if(currentAssignmentKey_ != System.Convert.ToInt32(dr["Assign_key"]))
				{//Different associated assignment key
					dr["Assign_key"] = currentAssignmentKey_;	
					// The property is set after the row is changed, so anything it triggers sees
					// the new key.
					CurrentAssignmentKey = currentAssignmentKey_;
					
					AlroNor.DataAccess.UpdAssignmentResource(System.Convert.ToInt32(dr["Assign_resource_key"]), currentAssignmentKey_, string.Empty, DocumentFileName);
					brItmVwBuildBiBlio.Enabled = true;
					brItmVwRefresh.Enabled = true;
					brItmVwShowAssociation.Enabled = brItmVwShowAssociation.Checked = true;
					ShowAssociation(true);
				}
			}
		}


		public void AssociateAssignment(int assignmentKey)
		{
			
			try
			{
				// The association is stored against the file name, so an unsaved document has to
				// be saved first to get a name.
				if (DocumentFileName == null || DocumentFileName == "")
				{
					FileSave();
				}

				System.Data.DataRow dr = GetCurrentAssignmentResourceRow(DocumentFileName);

				if(dr == null)
				{
					currentAssignmentKey_ = assignmentKey;
					AlroNor.DataAccess.InsAssignmentResource(currentAssignmentKey_, string.Empty, DocumentFileName);
					brItmVwBuildBiBlio.Enabled = true;
					brItmVwRefresh.Enabled = true;
					brItmVwShowAssociation.Enabled = brItmVwShowAssociation.Checked = true;
					ShowAssociation(true);
				}
				else
				{
					if(assignmentKey != System.Convert.ToInt32(dr["Assign_key"]))
					{//Different associated assignment key
						dr["Assign_key"] = assignmentKey;	
						CurrentAssignmentKey = assignmentKey;
						
						// currentAssignmentKey_ is passed here, not assignmentKey, so this relies
						// on the property setter above having already stored the new key in the
						// field.
						AlroNor.DataAccess.UpdAssignmentResource(System.Convert.ToInt32(dr["Assign_resource_key"]), currentAssignmentKey_, string.Empty, DocumentFileName);
						brItmVwBuildBiBlio.Enabled = true;
						brItmVwRefresh.Enabled = true;
						brItmVwShowAssociation.Enabled = brItmVwShowAssociation.Checked = true;
						ShowAssociation(true);
					}
				}
			}
			catch(Exception exc)
			{  ErrorReportForm.ShowDialog(exc.Message,exc); }
		}

		private void OnTernPositionChanged()
		{
			int nYTerPos = 0;
			int nXTerPos = 0;
			int RangeStart = 0;
			int RangeCount = 0;
			int nCurFont = 0;
			string strFontName ="";

			tern1.GetTerCursorPos(out nXTerPos,ref nYTerPos);
			nCurFont = tern1.TerGetCurFont(nXTerPos,nYTerPos);
			tern1.GetFontInfo(nCurFont, out strFontName, out RangeStart, out RangeCount);
			cmbBrItmFont.TextBoxValue = strFontName;
			// For this font query the point size comes back in the RangeStart slot, so it is shown
			// in the size combo as is.
			cmbBrItmFontSize.TextBoxValue = RangeStart.ToString();
			//- change the font buttons to bold -italic or underline by the font attributes
			if(RangeCount == 0)
			{
				brItmFormatBold.ImageIndex = 20;
				brItmFormatItalic.ImageIndex = 22;
				brItmFormatUnderline.ImageIndex = 21;
			}
			else if(RangeCount == 1)
			{
				brItmFormatBold.ImageIndex = 20;
				brItmFormatItalic.ImageIndex = 22;
				brItmFormatUnderline.ImageIndex = 25;
			}
			else if(RangeCount == 2)
			{
				brItmFormatBold.ImageIndex = 23;
				brItmFormatItalic.ImageIndex = 22;
				brItmFormatUnderline.ImageIndex = 21;
			}
			else if(RangeCount == 3)
			{
				brItmFormatBold.ImageIndex = 23;
				brItmFormatItalic.ImageIndex = 22;
				brItmFormatUnderline.ImageIndex = 25;
			}
			else if(RangeCount == 4)
			{
				brItmFormatBold.ImageIndex = 20;
				brItmFormatItalic.ImageIndex = 24;
				brItmFormatUnderline.ImageIndex = 21;
			}
			else if(RangeCount == 5)
			{
				brItmFormatBold.ImageIndex = 20;
				brItmFormatItalic.ImageIndex = 24;
				brItmFormatUnderline.ImageIndex = 25;
			}
			else if(RangeCount == 6)
			{
				brItmFormatBold.ImageIndex = 23;
				brItmFormatItalic.ImageIndex = 24;
				brItmFormatUnderline.ImageIndex = 21;
			}
			else if(RangeCount == 7)
			{
				brItmFormatBold.ImageIndex = 23;
				brItmFormatItalic.ImageIndex = 24;
				brItmFormatUnderline.ImageIndex = 25;
			}
			int nPara,SpaceBefore,SpaceAfter,Blank,LineSpace;
			int RightIndent, LeftIndent,FirstIndent,Tabs,TabPos,ParaFlags,Alignment;
			tern1.TerGetParaInfo(nXTerPos, out nPara, out SpaceBefore,out SpaceAfter,out Blank,out LineSpace,out RightIndent,out LeftIndent, out FirstIndent,out Tabs,out TabPos,out ParaFlags,out Alignment);
			//- change the alignment buttons to right center left or justify by the paragraph attributes
			if(Alignment == 1024)
			{
				brItmAllignLeft.ImageIndex = 28;
				brItmAllignCenter.ImageIndex = 16;				
				brItmAllignRight.ImageIndex = 15;
				brItmAllignJustify.ImageIndex = 17;
			}
			else if (Alignment == 1)
			{
				brItmAllignLeft.ImageIndex = 14;
				brItmAllignCenter.ImageIndex = 30;
				brItmAllignRight.ImageIndex = 15;
				brItmAllignJustify.ImageIndex = 17;
			}
			else if(Alignment == 2)
			{
				brItmAllignLeft.ImageIndex = 14;
				brItmAllignCenter.ImageIndex = 16;		
				brItmAllignRight.ImageIndex = 29;
				brItmAllignJustify.ImageIndex = 17;
			}
			else if (Alignment == 2048)
			{
				brItmAllignLeft.ImageIndex = 14;
				brItmAllignCenter.ImageIndex = 16;				
				brItmAllignRight.ImageIndex = 15;
				brItmAllignJustify.ImageIndex = 31;
			}
		}

		private void OnBrItmToolsSpellCheckClick(object sender, System.EventArgs e)
		{
			// Plain text output is switched on so the spell checker gets unformatted text and its
			// word positions line up with the positions passed back to the editor; RTF output must
			// be restored afterwards or later saves would write plain text.
			tern1.RTFOutput = false;
				
			SpellChecker.Text = tern1.Data;
			
			SpellChecker.SpellCheck();
			
			// Re-set RTF Output
			tern1.RTFOutput = true;
		}

		private void SpellCheckerDeletedWord(object sender, NetSpell.SpellChecker.SpellingEventArgs e)
		{
			string oldWord = e.Word.Trim(); // Trim extra spaces

			// The end position is the start plus the trimmed word length, so surrounding spaces
			// stay in the text.
			tern1.TerSearchReplace2(oldWord,  // Word to Replace
				string.Empty,		 // What to Replace Old Word with
				0x0004,  //  Remove Word
				e.TextIndex,		// Start Position
				e.TextIndex + oldWord.Length);	// End Position
		}

		private void SpellCheckerReplacedWord(object sender, NetSpell.SpellChecker.ReplaceWordEventArgs e)
		{
			string oldWord = e.Word.Trim(); // Trim extra spaces
			string newWord = e.ReplacementWord.Trim(); //Trim extra spaces

			tern1.TerSearchReplace2(
				oldWord,		// Word to Replace
				newWord,		// Word to replace it with
				0x0004,
				e.TextIndex,	// Start position of word
				e.TextIndex + oldWord.Length);	// End position of word
		}
		#endregion Members	

		#region Fact Exporting

		public System.Data.DataRow[] SelectedFacts
		{
			get
			{
				// grab the currently selected rows and put the factdata in our documentdata
				Syncfusion.Windows.Forms.Grid.GridRangeInfoList rangeList = gridFacts.Selections.GetSelectedRows(true, false);

				System.Collections.ArrayList list = new System.Collections.ArrayList();
				try
				{
					foreach(Syncfusion.Windows.Forms.Grid.GridRangeInfo range in rangeList)
					{
						// determine how will exporting (0 based though)
						for(int i = range.Top; i <= range.Bottom; i++)
						{
							// retrieve the actual fact data for this row
							System.Data.DataView dv = (System.Data.DataView)gridFacts.DataSource;
							// Grid row indices start at 1 because row 0 holds the header, while
							// the DataView is 0 based, so grid row 1 maps to dv[0]; dropping the
							// -1 would shift every exported fact down one row and overrun the view
							// on the last row.
							System.Data.DataRowView drv = dv[i-1]; // 0 based
							list.Add(drv.Row);
						}
					}
				}
				catch(Exception ex)
				{
					ErrorReportForm.ShowDialog(String.Empty, ex);
				}

				// When an error is reported, the rows gathered before it are still returned.
				return (DataRow[])list.ToArray(typeof(System.Data.DataRow));
			}
		}

		private void OnGridFactsMouseUp(object sender, MouseEventArgs e)
		{
			if((e.Button & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right)
			{
				// create a context menu, item for insert
				System.Windows.Forms.ContextMenu cm = new ContextMenu();
				// A new menu is built on every right click, so its handler always acts on the
				// selection at that moment.
				cm.MenuItems.Add("Insert into document", new EventHandler(this.OnInsertFactClicked));
				cm.Show(gridFacts, new Point(e.X, e.Y));
			}
		}

		private void OnInsertFactClicked(object sender, EventArgs e)
		{
			// determine if it has a citation attached to it
			// grab the currently selected rows and put the factdata in our documentdata
			foreach(System.Data.DataRow dr in this.SelectedFacts)
			{
				ExportedDataCollection edc = new ExportedDataCollection();
				// The label and description are joined with one space to form the inserted text.
				edc.Add(new ExportedData(dr["Label"].ToString() + " " + dr["Description"].ToString(), true));

				// export this fact from this location in the spread
				BiblioDB db = new BiblioDB();
				// Each fact's citations go along with it, so the text and its citations are
				// inserted together.
				AlroNor.AlroNorSetTM.biblioDataTable bdt = db.GetCitationsForFact(Convert.ToInt32(dr["Id"]));
				DataExportedArgs deArgs = new DataExportedArgs(edc);
				deArgs.AssociatedCitations = bdt;
				this.searchForm_FactExported(this, deArgs);
			}
		}

		#endregion
	}
}
