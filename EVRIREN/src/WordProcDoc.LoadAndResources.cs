#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using SubSystems.TE;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.IO;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Grid;
using CalvaZo;
using System.Linq;
#endregion

namespace EVRIREN
{
	/// <summary>
	/// This class controls the word processor form where
	/// the student can edit and review the assignment.
	/// </summary>

	public partial class WordProcDoc : Form, IElneDorDocument
	{
		#region IElneDorDocument Members

		/// <summary>
		/// Sets whether the association controls should be shown or hidden.
		/// </summary>
		/// <param name="show"></param>
		public void ShowAssociation(bool show)
		{
			// Docking the text panel to the top and letting the tabs fill the rest only works
			// while the tabs are visible. The hide branch gives the whole area back to the text
			// panel.
			if (show)
			{
				pnlTabs.Visible = true;
				pnlTextControls.Dock = DockStyle.Top;
				pnlTabs.Dock = DockStyle.Fill;

				InitWebsites();
				InitResources(DocumentFileName);
				InitCitations();
				InitFacts();
				return;
			}
			pnlTabs.Visible = false;
			pnlTextControls.Dock = DockStyle.Fill;
		}

		#endregion

        #region Load/Save/Tern1 Window members

		/// <summary>
		/// Loads the icon associated with the buttons
		/// </summary>
		private void LoadIcons ()
		{
			this.imageList1.Images.Clear();

			// Overlay icons
			for (int i =0; i<35; i++)
				this.imageList1.Images.Add(GetIcon(i.ToString()));

			this.imageList1.TransparentColor = Color.Transparent;
		}

		/// <summary>
		/// Gets the specified icon from the corresponding assembly
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private Icon GetIcon(string name)
		{
			Assembly asm = Assembly.GetExecutingAssembly();
			// Resource names take the form <assembly>.Icons.<n>.ico.
			Stream s = asm.GetManifestResourceStream (asm.GetName().Name+".Icons."+name+".ico");
			return new Icon(s);
		}

		/// <summary>
		/// Loads the passed in RTF into the object for display.
		/// </summary>
		/// <param name="rtf"></param>
		public void LoadPreview(string rtf)
		{
			// Not used
		}
		#endregion

	
		/// <summary>
		/// Method to set auto-numbering when the superscript is applied
		/// </summary>
		void AutoNumberFootNotes()
		{
			try
			{
				int i = 0;
				// fnNumber is declared outside the line loop, so numbering runs on across the
				// whole document rather than restarting on each line.
				int fnNumber = 0;
				string line;
				string newLine = string.Empty;
				int[] nos;

				while(1>0)
				{
					// Each line is read until TerGetLine returns -1. nos holds one font id per
					// character of line, so the rebuilt text and the rebuilt id list must stay the
					// same length.
					int RetVal = tern1.TerGetLine (i, out line, out nos);

					if (RetVal == -1)break;

					ArrayList list = new ArrayList();
					int j = 0;
					int k = 0;
					while (j<nos.Length)
					{
						string fontname; int fontstyle; int fontcolor;
						tern1.GetFontInfo (nos[j], out fontname, out fontstyle, out fontcolor);

						// Characters in a run of the first pair of colours are dropped. Only the
						// run's last character, where the next character's colour differs, emits a
						// number. Each such run increments the count, so a marker "ab" followed by
						// plain text becomes "1".
						if(fontcolor == 1552 || fontcolor == 1536)
						{
							string fNameA; int fStyleA; int fColorA = 0;
							if (j + 1 < nos.Length)
								tern1.GetFontInfo(nos[j+1], out fNameA, out fStyleA, out fColorA);

							if((fontcolor == 1552 && fColorA!= 1552 ) || (fontcolor == 1536 && fColorA != 1536))
							{
								fnNumber++;
							
								newLine = newLine.Insert(newLine.Length, fnNumber.ToString());
								// One font id is added per digit so the id list keeps pace with
								// newLine. When fnNumber is 12, two copies of nos[j] are added.
								for(int ctr = 0; ctr < fnNumber.ToString().Length; ctr++)
								{
									list.Add(nos[j]);
								}
							}
						}
						else if(fontcolor == 2576 || fontcolor == 2560)
						{
							string fNameA; int fStyleA; int fColorA = 0;
							if (j + 1 < nos.Length)
								tern1.GetFontInfo(nos[j+1], out fNameA, out fStyleA, out fColorA);

							if((fontcolor == 2576 && fColorA!= 2576 ) || (fontcolor == 2560 && fColorA != 2560))
							{
								newLine = newLine.Insert(newLine.Length, fnNumber.ToString());
								for(int ctr = 0; ctr < fnNumber.ToString().Length; ctr++)
								{
									list.Add(nos[j]);
								}
							}
						}
						else
						{
							// Plain characters are copied through unchanged, together with their
							// own font id.
							newLine = newLine.Insert(newLine.Length, line[j].ToString());
							list.Add (nos[j]);
						}
						j++;
						k++;
					}

					Array array = list.ToArray(typeof(Int32));
					// The line is written back in place, so the next TerGetLine call at i + 1
					// reads the following line.
					tern1.TerSetLine (i, newLine, (int[])(array));
					
					line = string.Empty;
					newLine = string.Empty;
					array = null;
					list = null;
					nos = null;

					i = i + 1;
				}
			}
			catch(Exception exc)
			{
				// Any failure stops numbering at the line where it occurred. Lines already
				// rewritten stay rewritten.
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}


		/// <summary>
		/// Checks the data to see if we know how to drop the data, and puts the correct attachment
		/// type to the list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTabsDragDrop(object sender, DragEventArgs e)
		{
			// Transfer to attachments
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) 
            {
                // Dropped files are handed to the resource grid, which adds them as attachments.
                resManagerGrid.DragComplete(e);
			}
			// If it's a web page, we add it to the list of websites
			else if (e.Data.GetDataPresent("UniformResourceLocator")) 
			{
				try
				{
					// Access stream and get URL
					StringBuilder sb = new StringBuilder();
                    
					Stream URLstream = (Stream)e.Data.GetData("UniformResourceLocator");

					int read; 
					do 
					{
						// The URL data is read one byte at a time up to the first zero byte or the
						// end of the stream, and each byte becomes one char. Nothing after that
						// zero byte is used.
						read = URLstream.ReadByte();
						if (read>0) sb.Append((char)read);
					} while(read>0);

					URLstream.Close();

					// refresh and add the url
					tabs.SelectedTab = tabWebsites;
					// Focus index 2 places the caret in the grid after the add, so the user can
					// type straight away.
					AddUrl(sb.ToString(), 2);
				}
				catch(Exception exc)
				{
					throw exc;
				}

			}

		}
		/// <summary>
		/// If the drag operation contains dataformats that we can read, then
		/// we allow a link operation to occur.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTabsDragEnter(object sender, DragEventArgs e)
		{
			try
			{
                    // Both checks run. When a drag carries files and a URL, the URL check comes
                    // second, so the websites tab is selected. When neither format is present,
                    // Effect is left unchanged.
                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Link;
                    tabs.SelectedTab = tabResources;
                }

                    if (e.Data.GetDataPresent("UniformResourceLocator"))
                {
                    e.Effect = DragDropEffects.Link;
                    tabs.SelectedTab = tabWebsites;
                }
            }
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		/// <summary>
		/// Adds the specified URL to the grid.
		/// Optional focus to a particular column sets up the controls so the user can type
		/// immediately
		/// </summary>
		/// <param name="url"></param>
		/// <param name="focusIndex"></param>
		public void AddUrl(string url, Int32 focusIndex)
		{
			try
			{
				// Turn off active text control during an AddNew
                gridWebsites.CurrentCell.EndEdit();
				gridWebsites.Binder.EndEdit();

				CurrencyManager cmWeb = (CurrencyManager)this.BindingContext[assignment_urls.DefaultView];
				cmWeb.AddNew();
				
				DataRow row = ((DataRowView)cmWeb.Current).Row;
				row["URL"] = url;
				row["Assign_key"] = CurrentAssignmentKey;

				// URL and assignment key are set before EndCurrentEdit, so the row is committed
				// with its key already filled in.
				cmWeb.EndCurrentEdit();
				cmWeb.Refresh();

				// Some menu commands place the cursor in the grid
				if (focusIndex!=0)
				{
					// Sets focus to the row and enters edit mode
					gridWebsites.CurrentCell.MoveTo(gridWebsites.CurrentCell.RowIndex,focusIndex);
					// Any nonzero focusIndex is treated as a column to move to and edit. Zero
					// leaves focus where it was.
					gridWebsites.CurrentCell.BeginEdit(true);
					gridWebsites.Focus();

                    // Position cursor at end of the URL
                    GridTextBoxCellRenderer renderer = (GridTextBoxCellRenderer)gridWebsites.CurrentCell.Renderer;
                    // The caret goes to the end of the URL with nothing selected, so typing
                    // extends the URL rather than replacing it.
                    renderer.TextBox.SelectionStart = renderer.TextBox.Text.Length;
                    renderer.TextBox.SelectionLength = 0;
				}
                if (this.FindForm().MdiParent != null)
                {
                    this.FindForm().MdiParent.Activate();
                }
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}
		/// <summary>
		/// intialize the Websites tab.
		/// Sizes the columns correctly, and restores the website data into
		/// the datatable
		/// </summary>
		private void InitWebsites()
		{
			try
			{
				gridWebsites.Model.QueryColWidth += new GridRowColSizeEventHandler(GridWebsites_QueryColWidth);
				gridWebsites.Model.QueryCellFormattedText += new GridCellTextEventHandler(GridWebsites_QueryText);
				gridWebsites.CellClick -= new GridCellClickEventHandler (gridWebsites_CellClick);
				gridWebsites.CellClick += new GridCellClickEventHandler (gridWebsites_CellClick);			

				RefreshWebsites();
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}
		/// <summary>
		/// sets the grid up for viewing
		/// </summary>
		private void InitResources(string filename)
		{
			try
			{
				RefreshResources(filename);
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		
		/// <summary>
		/// Initializes the citation panel
		/// </summary>
		private void InitCitations()
		{
			try
			{
				// Size the columns
				gridRefs.Model.QueryColWidth += new GridRowColSizeEventHandler(OnRefsModelQueryColWidth);

				// Handle double click
				gridRefs.CellDoubleClick -= new GridCellClickEventHandler(OnGridRefsCellDoubleClick);
				gridRefs.CellDoubleClick += new GridCellClickEventHandler(OnGridRefsCellDoubleClick);

				RefreshRefs();
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		private void InitFacts()
		{
			try
			{
				gridFacts.Model.QueryColWidth += new Syncfusion.Windows.Forms.Grid.GridRowColSizeEventHandler(this.OnModelQueryColWidth);
				RefreshFacts();
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		/// <summary>
		/// Sizes the columns of the websites 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GridWebsites_QueryColWidth(object sender, GridRowColSizeEventArgs e)
		{
			try
			{
				// Column 0 is the row header. Returning before e.Handled is set leaves its width
				// to the grid.
				if(e.Index == 0)	// Size the RowHeaders
				{
					return;
				}
				else
				{
					// Adjust all the other column sizes
					switch(this.gridWebsites.GridBoundColumns[e.Index-1].HeaderText)
					{
						case "Website URL":
							// The view column gets a fixed 60 and the URL and note columns share
							// the rest. A client width of 460 gives 200 each.
							e.Size = (this.gridWebsites.ClientRectangle.Width-60) / 2 ;
							break;
						case "Note":
							e.Size = (this.gridWebsites.ClientRectangle.Width-60)/2 ;
							break;
						case "View Site":
							e.Size = 60;
							break;
						default:
						{
							// The widths are chosen by header text, so renaming a header lands
							// here. The exception is caught below and reported.
							throw new Exception("Column for 1 based index "+ e.Index + " not found. Did you change the column header for websites?");
						}
					}
				}
				e.Handled = true;
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		/// <summary>
		/// Sets the text of the URL button to be "view"
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GridWebsites_QueryText(object sender, GridCellTextEventArgs e)
		{
			try
			{
				// Cells of the view column always display "View" whatever value they hold.
				if(e.Style.Description == "View Site")
				{
					e.Text = "View";
					e.Handled = true;
				}
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		#region Control event handlers

		/// <summary>
		/// Goes to the URL when the grid button is clicked, or an error
		/// message if the URL does not exist
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gridWebsites_CellClick(object sender, GridCellClickEventArgs e)
		{
			
			try
			{
				// "Go" button in grid clicked
				if(e.RowIndex > 0 && e.ColIndex > 0 && gridWebsites.GridBoundColumns[e.ColIndex-1] == gbcGotoSite)
				{
					// The current row in the grid
					System.Data.DataView dataView = (DataView) gridWebsites.DataSource;
					System.Data.DataRowView drv = dataView[e.RowIndex-1] ; 
                    DataRow dr = (DataRow) drv.Row ;

					if(dr["URL"].ToString().Trim() == "")
					{
						MessageBox.Show("No URL entered!", "Missing URL");
						return;
					}
					else if(!(dr["URL"].ToString().ToLower().StartsWith("http://")) && !(dr["URL"].ToString().ToLower().StartsWith("ftp://")))
					{
						MessageBox.Show("Your URL is invalid. It must\nbegin with http:// or ftp://", "Invalid URL");
						return;
					}

					// Try to launch the required program
					try	
					{
						// The URL is handed to the shell, which opens it in whatever program is
						// registered for it.
						Process p = new Process();
						p.StartInfo.FileName = dr["URL"].ToString().Trim();
						p.Start();
					}
					catch(Exception)
					{
						MessageBox.Show("Could not go to the URL at this time. Please check\nthat your web browser is functioning correctly.", 
							"Could not perform action");
					}
				}
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		#endregion

		/// <summary>
		/// Do the actual data load and binding for the websites grid.
		/// </summary>
		private void RefreshWebsites()
		{
			try
			{
				// The assignments for this session and assignment
				assignment_urls = AlroNor.DataAccess.GetAssignmentDS(CurrentAssignmentKey).Tables[2];
				gridWebsites.DataSource = assignment_urls.DefaultView;
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}


		/// <summary>
		/// Does the fancy footwork when listing the CV files
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Model_QueryCellFormattedText(object sender, Syncfusion.Windows.Forms.Grid.GridCellTextEventArgs e)
		{
			if (e.Style.Description == "Filename")
			{
				// DBNull and empty values keep the grid's default text. Others show only the file
				// name part of the stored path.
				if(e.Value != System.DBNull.Value)
				{
					string v = (string) e.Value;
					try
					{
						if (v != "")
						{
							FileInfo fi = new FileInfo(v);
									
							// File name
							string r = fi.Name;		
									
							// Return text
							e.Text = r;
							e.Handled = true;
						}
					}
					catch(Exception)
					{
						// A value that FileInfo rejects falls back to the raw value.
						e.Handled = false;
					}
				}
			}
		}

		/// <summary>
		/// Loads the grid with the data, using a filter for only the doc
		/// </summary>
		private void RefreshResources(string filename)
		{
			try
			{
				// Attachments
				dtResources = AlroNor.DataAccess.GetAssignmentDS(currentAssignmentKey_).Tables[1];
				resManagerGrid.DataSourceTbl = dtResources;
                resManagerGrid.SetFilter("Assign_Key",currentAssignmentKey_ );
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		/// <summary>
		/// Opens the file using the corresponding reader
		/// </summary>
		/// <param name="filename"></param>
		public void OpenFile(string filename)
		{
			
			try	
			{		
				Process p = new Process();
				p.StartInfo.FileName = filename;
				p.Start();
			}
			catch (Win32Exception)
			{
				// Only Win32Exception is handled here, and it is reported as a missing file. Other
				// exceptions reach the caller.
				MessageBox.Show("Could not find the file:\n\n"+ filename, "Could not open file");
			}
		}

		/// <summary>
		/// Size the columns of the citations grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnRefsModelQueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			try
			{

				int rectWidth = 0;
				if (e.Index != 1)
					rectWidth = gridRefs.ClientRectangle.Width - gridRefs.Model.ColWidths.GetSize(1);
					
				switch(e.Index)
				{
					case 1 :
						e.Size = 100;
						e.Handled = true;
						break;

					case 2 :
						e.Size = rectWidth/2;
						e.Handled = true;
						break;

					case 3 :
						// Column 3 takes the remainder so an odd pixel is not lost. A width of 301
						// gives 150 and 151.
						e.Size = rectWidth - (rectWidth/2);
						e.Handled = true;
						break;
				}
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(string.Empty, exc);
			}
		}


		/// <summary>
		/// Opens the edit citation form for the row that was just double clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnGridRefsCellDoubleClick(object sender, Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs e)
		{
            // Double clicked on a row - edit it
            if (e.RowIndex > 0)
            {
                DataView dataView = (DataView)gridRefs.DataSource;
                DataRow row = dataView[e.RowIndex-1].Row;
                
                AlroNor.AlroNorSetTM.biblioRow bibRow =
                   new AlroNor.BiblioDB().GetCitationByKey(Convert.ToInt32(row["ReferenceId"]));

                BelreLix.EditCitationForm form = new BelreLix.EditCitationForm(bibRow);
                form.ShowDialog(this.FindForm());
                // The data is reloaded after the dialog closes so edits to the citation appear in
                // the grid.
                RefreshRefs();
            }
		}


		/// <summary>
		/// Loads the data from the DB for the refs tab
		/// </summary>
		private void RefreshRefs()
		{
			try
			{
                DataTable dtReferences = AlroNor.DataAccess.GetRefsForAssignment(CurrentAssignmentKey);
				gridRefs.DataSource = dtReferences.DefaultView;
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}

		/// <summary>
		/// Size the columns of the facts grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnModelQueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			try
			{
				int rectWidth = 0;
				if (e.Index != 1 && e.Index != 4)
					rectWidth = gridFacts.ClientRectangle.Width - gridFacts.Model.ColWidths.GetSize(1) - gridFacts.Model.ColWidths.GetSize(4);
					
				switch(e.Index)
				{
					case 1 :
					{
						e.Size = 80;
						e.Handled = true;
						break;
					}
					case 4 :
					{
						e.Size = 100;
						e.Handled = true;
						break;
					}
					case 2 :
					{
						e.Size = rectWidth/2;
						e.Handled = true;
						break;
					}
					case 3 :
					{
						e.Size = rectWidth - (rectWidth/2);
						e.Handled = true;
						break;
					}
				}
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(string.Empty, exc);
			}
		}

		/// <summary>
		/// Loads the data from the DB for the facts tab
		/// </summary>
		private void RefreshFacts()
		{
			try
			{
				DataTable dtFacts = AlroNor.DataAccess.GetFactsForAssignment(CurrentAssignmentKey);
				gridFacts.DataSource = dtFacts.DefaultView;
			}
			catch(Exception exc)
			{
				ErrorReportForm.ShowDialog(exc.Message, exc);
			}
		}
	}
}
