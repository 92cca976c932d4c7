/*
 * Builds an HTML report of class notes and shows it inside the form. The user picks a report type,
 * optionally a class or a note title, and a date range, then Preview runs a query and turns each
 * returned row into a table row. Each row's RTF notes are converted to HTML. The page is written
 * to a temp file that rptCtrl navigates to. The combo handlers store the chosen filter in classId,
 * titleStr and typeComboSelectedVal, which PrepareScriptForFactsRpt reads. scriptStrBD holds the
 * page and is emptied at the start of every build.
 */
#region PROCESS CODE

#region Using Directives..
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
#endregion

namespace FenveRix
{	
	public class ClassNotesRpt : Form
	{
		#region Declaration

		/// <summary>
		/// Variables
		/// </summary>
		DataTable classTbl;
		DataTable parentTypeTbl;
		DataTable noteTitleTbl;
		
		/// <summary>
		/// Class filter; -2 is written whenever no specific class applies. It is passed to the data
		/// layer only when the type is 1.
		/// </summary>
		int classId = -1;
		string titleStr = string.Empty;
		/// <summary>
		/// Type combo's selected Id: -1 means no filter, 1 filters by class, 2 filters by note
		/// title, and any other value falls to the unfiltered query.
		/// </summary>
		int typeComboSelectedVal = 0;
		
		/// <summary>
		/// Created in InitializeComponent, rebuilt on each preview, then written out by
		/// SaveAsHtmlDoc.
		/// </summary>
		StringBuilder scriptStrBD;
		/// <summary>
		/// Static, so it is shared by every instance of the form; each write opens a new writer
		/// over the same temp file and closes it before navigating.
		/// </summary>
		static StreamWriter logWriter;
		
		/// <summary>
		/// Controls
		/// </summary>
		private System.Windows.Forms.Label typeLbl;
		private System.Windows.Forms.Label nameLbl;
		private System.Windows.Forms.ComboBox typeCombo;
		private System.Windows.Forms.ComboBox nameCombo;
		private System.Windows.Forms.Button previewBtn;
		private System.Windows.Forms.Button clsBtn;
		private System.Windows.Forms.Button printBtn;
		private System.Windows.Forms.Label fromLbl;
		private System.Windows.Forms.DateTimePicker fromDtPicker;
		private System.Windows.Forms.DateTimePicker toDtPicker;
		private System.Windows.Forms.Label toLbl;
		private System.Windows.Forms.Panel filterPnl;
		private System.Windows.Forms.Label lblMessage;
		/// <summary>
		/// Not added to any panel; it serves only to load each row's stored RTF notes and read them
		/// back for conversion.
		/// </summary>
		private System.Windows.Forms.RichTextBox txtNotes;
		private System.Windows.Forms.Panel mainPnl;
		private RenleDor.WebControl rptCtrl;
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor/Dispose

		public ClassNotesRpt()
		{			
			InitializeComponent();
			DataBinding();
		}

		/// <summary>
		/// Detaches the handlers wired in InitializeComponent and disposes the three lookup tables
		/// before the base form disposes its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( typeCombo != null )
				{
					typeCombo.SelectionChangeCommitted -= new System.EventHandler(this.OnTypeComboSelectionChangeCommitted);
				}
				if ( nameCombo != null )
				{
					nameCombo.SelectionChangeCommitted -= new EventHandler(this.OnNameComboSelectionChangeCommitted);
				}
				if ( previewBtn != null )
				{
					previewBtn.Click -= new System.EventHandler(this.OnPreviewBtnClick);
				}
				if ( clsBtn != null )
				{
					clsBtn.Click -= new System.EventHandler(this.OnClsBtnClick);
				}
				if ( printBtn != null )
				{
					printBtn.Click -= new EventHandler(this.OnPrintBtnClick);
				}
				if ( classTbl != null )
				{
					classTbl.Dispose();
				}
				if ( parentTypeTbl != null )
				{
					parentTypeTbl.Dispose();
				}
				if ( noteTitleTbl != null )
				{
					noteTitleTbl.Dispose();
				}
				if ( scriptStrBD != null )
				{
					scriptStrBD = null;
				}
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Methods

		#region PrepareScriptForFactsRpt
		public void PrepareScriptForFactsRpt()
		{
			try
			{
				// The cursor is reset both on success and in the catch, so a failed query or file
				// write does not leave the wait cursor showing.
				this.Cursor = Cursors.WaitCursor;
				// Page Starts
				string scriptHeaderString = @"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.0 Transitional//EN"" >" +
					"<HTML>" +
					"<HEAD>" +
					"</HEAD>" +
					"<body >" +
					@"<TABLE cellSpacing=""0"" cellPadding=""5"" width=""100%"" border=""0"">" +
					"<tr>" +
					"<td>" +
					"<b>" + "Class Note Details" + "</b>" +
					"</td>" +
					@"</TR>" +
					"</Table>" +
					@"<Table cellspacing=""0"" cellpadding=""5"" rules=""all"" border=""1"" bordercolordark=#909090 style=""width:100%;"">" +
					@"<tr align=""Center"">" +
					@"<th width = ""20%"">" +
					"<b>" + "Class" + "</b>" +
					"</th>" +
					@"<th width = ""15%"">" +
					"<b>" + "Title" + "</b>" +
					"</th>" +
					@"<th width = ""40%"">" +
					"<b>" + "Notes" + "</b>" +
					"</th>" +
					@"<th width = ""15%"">" +
					"<b>" + "Date" + "</b>" +
					"</th>" +
					"</tr>";				

				// Clearing first keeps a second preview from appending to the previous page.
				scriptStrBD.Remove(0, scriptStrBD.Length);
				scriptStrBD.Append(scriptHeaderString);
				
				// In title mode nameCombo is a Simple-style box, so reading its text here picks up
				// typing that was never committed through the selection event.
				if ( typeComboSelectedVal == 2 ) //NoteTitle
				{
					titleStr = nameCombo.Text;
				}
				else // No filter or Class
				{
					titleStr = string.Empty;
				}
				DataTable rptDataTbl;				
				// Example: type 1 with class 7 chosen queries by class 7; type 2 with "Homework"
				// typed queries by that title; -1 or any other value queries by an empty title
				// over the date range.
				switch ( typeComboSelectedVal )
				{
					case -1 : // No Filter
						rptDataTbl = AlroNor.DataAccess.GetClassNotesByTitleForRpt(string.Empty, fromDtPicker.Value, toDtPicker.Value);
						break;
					case 1 : // By Class
						rptDataTbl = AlroNor.DataAccess.GetClassNotesByClassForRpt(classId, fromDtPicker.Value, toDtPicker.Value);
						break;
					case 2 : // By Title
						rptDataTbl = AlroNor.DataAccess.GetClassNotesByTitleForRpt(titleStr, fromDtPicker.Value, toDtPicker.Value);
						break;
					default:
						rptDataTbl = AlroNor.DataAccess.GetClassNotesByTitleForRpt(string.Empty, fromDtPicker.Value, toDtPicker.Value);
						break;
				}
			
				// Each data row becomes one TR; with zero rows the page still shows the header
				// row.
				for ( int i = 0; i < rptDataTbl.Rows.Count; i ++ )
				{
					// Report Data Start					
					scriptStrBD.Append("<TR>");					
					PrepareDataForReport(rptDataTbl.Rows[i]);
					scriptStrBD.Append("</TR>");
					
				}

				//End of page
				scriptStrBD.Append("</BODY> </HTML>");

				SaveAsHtmlDoc();				
				
				this.Cursor = Cursors.Default;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
				this.Cursor = Cursors.Default;
			}
		}
		#endregion

		#region PrepareDataForReport()
		/// <summary>
		/// Appends four cells for one row. Class name and title are HTML-encoded, the notes are
		/// converted from RTF and inserted as markup, and the date uses its default string form.
		/// Each cell ends with &amp;nbsp; so an empty value still renders a visible cell. Errors
		/// are shown per row and the caller's loop continues.
		/// </summary>
		private void PrepareDataForReport(DataRow dRow)
		{
			try
			{
				string notes = string.Empty;
				// Assigning Rtf makes the RichTextBox parse the stored value; reading Rtf back
				// hands the converter the control's own RTF.
				txtNotes.Rtf = dRow["Notes"].ToString();
				
				RTFToHTML.RTFToHtml convObj = new RTFToHTML.RTFToHtml();
				convObj.RTF = txtNotes.Rtf;
				notes = convObj.GetHTML();
				

				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(WebUtility.HtmlEncode(dRow["ClassName"].ToString())+"&nbsp;");
				scriptStrBD.Append("</TD>");
				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(WebUtility.HtmlEncode(dRow["NoteTitle"].ToString())+"&nbsp;");
				scriptStrBD.Append("</TD>");
				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(notes + "&nbsp;");
				scriptStrBD.Append("</TD>");
				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(dRow["NoteDate"] + "&nbsp;");
				scriptStrBD.Append("</TD>");				
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}// End of PrepareDataForReport()

		#endregion
		#region SaveAsHtmlDoc
		/// <summary>
		/// Overwrites the same temp file each time (append is false) and points rptCtrl at it, so
		/// only the latest report is kept on disk.
		/// </summary>
		private void SaveAsHtmlDoc()
		{
			try
			{				
				string path = System.IO.Path.GetTempPath();
				string filePath = path + "ClassNotesRpt.html";                                                            				
				logWriter = new System.IO.StreamWriter(filePath, false);
				logWriter.Write(scriptStrBD.ToString());
				// Closing flushes the content before the viewer loads the file.
				logWriter.Close();                    
				rptCtrl.NavigateTo(filePath);
				rptCtrl.Focus();         
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion

		#region DataBinding
		/// <summary>
		/// Runs once from the constructor, after InitializeComponent. nameCombo starts bound to
		/// classes but stays hidden until a type other than -1 is chosen.
		/// </summary>
		private void DataBinding()
		{
			try
			{
				parentTypeTbl = AlroNor.DataAccess.GetAllParentTypesForClassNotes();
				classTbl = AlroNor.DataAccess.GetAllClasses(true, true);
				noteTitleTbl = AlroNor.DataAccess.GetAllNoteTitles();				
				
				typeCombo.DataSource = parentTypeTbl;				
				nameCombo.DataSource = classTbl;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}			
		}
		#endregion
		#region CreateBlankPage
		/// <summary>
		/// Called from InitializeComponent, so the viewer starts on an empty page in the same temp
		/// file the report later overwrites.
		/// </summary>
		private void CreateBlankPage()
		{			
			string path = System.IO.Path.GetTempPath();
			string filePath = path + "ClassNotesRpt.html";                                                            				
			logWriter = new System.IO.StreamWriter(filePath, false);
			logWriter.Write("<HTML></HTML>");
			logWriter.Close();                    
			rptCtrl.NavigateTo(filePath);
		}
		#endregion
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.scriptStrBD = new System.Text.StringBuilder();
			this.rptCtrl = new RenleDor.WebControl();
			this.typeLbl = new System.Windows.Forms.Label();
			this.nameLbl = new System.Windows.Forms.Label();
			this.typeCombo = new System.Windows.Forms.ComboBox();
			this.nameCombo = new System.Windows.Forms.ComboBox();
			this.previewBtn = new System.Windows.Forms.Button();
			this.clsBtn = new System.Windows.Forms.Button();
			this.printBtn = new System.Windows.Forms.Button();
			this.fromLbl = new System.Windows.Forms.Label();
			this.fromDtPicker = new System.Windows.Forms.DateTimePicker();
			this.toDtPicker = new System.Windows.Forms.DateTimePicker();
			this.toLbl = new System.Windows.Forms.Label();
			this.filterPnl = new System.Windows.Forms.Panel();
			this.lblMessage = new System.Windows.Forms.Label();
			this.txtNotes = new System.Windows.Forms.RichTextBox();
			this.mainPnl = new System.Windows.Forms.Panel();
			this.filterPnl.SuspendLayout();
			this.mainPnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// typeLbl
			// 
			this.typeLbl.Location = new System.Drawing.Point(8, 40);
			this.typeLbl.Name = "typeLbl";
			this.typeLbl.Size = new System.Drawing.Size(72, 24);
			this.typeLbl.Text = "Report By :";
			this.typeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// nameLbl
			// 
			this.nameLbl.Location = new System.Drawing.Point(224, 40);
			this.nameLbl.Name = "nameLbl";
			this.nameLbl.Size = new System.Drawing.Size(80, 24);
			this.nameLbl.Text = "Parent Form :";
			this.nameLbl.Visible = false;
			this.nameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// typeCombo
			// 
			this.typeCombo.DisplayMember = "Name";
			this.typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.typeCombo.Location = new System.Drawing.Point(88, 40);
			this.typeCombo.Name = "typeCombo";
			this.typeCombo.Size = new System.Drawing.Size(128, 21);
			this.typeCombo.TabIndex = 0;
			this.typeCombo.ValueMember = "Id";
			this.typeCombo.SelectionChangeCommitted += new System.EventHandler(this.OnTypeComboSelectionChangeCommitted);
			// 
			// nameCombo
			// 
			this.nameCombo.DisplayMember = "Name";
			this.nameCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.nameCombo.Location = new System.Drawing.Point(312, 40);
			this.nameCombo.Name = "nameCombo";
			this.nameCombo.Size = new System.Drawing.Size(128, 21);
			this.nameCombo.TabIndex = 1;
			this.nameCombo.Visible = false;
			this.nameCombo.ValueMember = "Id";
			this.nameCombo.SelectionChangeCommitted += new EventHandler(this.OnNameComboSelectionChangeCommitted);
			// 
			// previewBtn
			// 
			this.previewBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.previewBtn.Location = new System.Drawing.Point(496, 80);
			this.previewBtn.Name = "previewBtn";
			this.previewBtn.Size = new System.Drawing.Size(80, 24);
			this.previewBtn.TabIndex = 4;
			this.previewBtn.Text = "Preview";
			this.previewBtn.Click += new System.EventHandler(this.OnPreviewBtnClick);
			// 
			// clsBtn
			// 
			this.clsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.clsBtn.Location = new System.Drawing.Point(600, 80);
			this.clsBtn.Name = "clsBtn";
			this.clsBtn.Size = new System.Drawing.Size(80, 24);
			this.clsBtn.TabIndex = 5;
			this.clsBtn.Text = "Close";
			this.clsBtn.Click += new System.EventHandler(this.OnClsBtnClick);
			// 
			// printBtn
			// 
			this.printBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.printBtn.Location = new System.Drawing.Point(712, 80);
			this.printBtn.Name = "printBtn";
			this.printBtn.Size = new System.Drawing.Size(80, 24);
			this.printBtn.TabIndex = 6;
			this.printBtn.Text = "&Print";
			this.printBtn.Click += new EventHandler(this.OnPrintBtnClick);
			// 
			// fromLbl
			// 
			this.fromLbl.Location = new System.Drawing.Point(448, 40);
			this.fromLbl.Name = "fromLbl";
			this.fromLbl.Size = new System.Drawing.Size(40, 24);
			this.fromLbl.Text = "From :";
			this.fromLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fromDtPicker
			// 
			this.fromDtPicker.CustomFormat = "ddd, dd MMM yyyy";
			this.fromDtPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.fromDtPicker.Location = new System.Drawing.Point(504, 40);
			this.fromDtPicker.Value = System.DateTime.Now;
			this.fromDtPicker.Name = "fromDtPicker";
			this.fromDtPicker.Size = new System.Drawing.Size(120, 20);
			this.fromDtPicker.TabIndex = 2;
			this.fromDtPicker.MaxDate = System.DateTime.Now;
			// 
			// toDtPicker
			// 
			this.toDtPicker.CustomFormat = "ddd, dd MMM yyyy";
			this.toDtPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.toDtPicker.Location = new System.Drawing.Point(672, 40);
			this.toDtPicker.Value = DateTime.Now;
			this.toDtPicker.Name = "toDtPicker";
			this.toDtPicker.Size = new System.Drawing.Size(120, 20);
			this.toDtPicker.TabIndex = 3;
			this.toDtPicker.MaxDate = System.DateTime.Now;			
			// 
			// toLbl
			// 
			this.toLbl.Location = new System.Drawing.Point(632, 40);
			this.toLbl.Name = "toLbl";
			this.toLbl.Size = new System.Drawing.Size(32, 24);
			this.toLbl.Text = "To :";
			this.toLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// filterPnl
			// 
			this.filterPnl.Controls.Add(this.printBtn);
			this.filterPnl.Controls.Add(this.lblMessage);
			this.filterPnl.Controls.Add(this.typeLbl);
			this.filterPnl.Controls.Add(this.typeCombo);
			this.filterPnl.Controls.Add(this.nameLbl);
			this.filterPnl.Controls.Add(this.nameCombo);
			this.filterPnl.Controls.Add(this.fromLbl);
			this.filterPnl.Controls.Add(this.fromDtPicker);
			this.filterPnl.Controls.Add(this.toLbl);
			this.filterPnl.Controls.Add(this.toDtPicker);
			this.filterPnl.Controls.Add(this.previewBtn);
			this.filterPnl.Controls.Add(this.clsBtn);
			this.filterPnl.Dock = System.Windows.Forms.DockStyle.Top;
			this.filterPnl.Location = new System.Drawing.Point(0, 0);
			this.filterPnl.Name = "filterPnl";
			this.filterPnl.Size = new System.Drawing.Size(824, 120);
			// 
			// lblMessage
			// 
			this.lblMessage.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblMessage.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMessage.Location = new System.Drawing.Point(0, 0);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(824, 32);
			this.lblMessage.Text = "Class Notes Report";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtNotes
			// 
			this.txtNotes.BackColor = System.Drawing.Color.White;
			this.txtNotes.Font = new System.Drawing.Font("Arial", 10F);
			this.txtNotes.Location = new System.Drawing.Point(0, 0);
			this.txtNotes.Name = "txtNotes";
			this.txtNotes.Text = "";
			// 
			// rptCtrl
			//
			CreateBlankPage();
			this.rptCtrl.Dock = System.Windows.Forms.DockStyle.Fill;			
			// 
			// mainPnl
			// 
			this.mainPnl.BackColor = System.Drawing.SystemColors.Control;
			this.mainPnl.Controls.Add(this.rptCtrl);
			this.mainPnl.Controls.Add(this.filterPnl);
			this.mainPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPnl.Location = new System.Drawing.Point(0, 0);
			this.mainPnl.Name = "mainPnl";
			this.mainPnl.Size = new System.Drawing.Size(824, 614);
			// 
			// ClassNotesRpt
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(824, 614);
			this.Controls.Add(this.mainPnl);
			this.Name = "ClassNotesRpt";
			this.Text = "ClassNotes Report Filters";
			this.filterPnl.ResumeLayout(false);
			this.mainPnl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Events
		#region "On Type Combo Selection Change Commmitted"
		/// <summary>
		/// Resets the filter to none and stores the new type. It relabels nameCombo after the
		/// type's text and rebinds it: classes for 1, or note titles for 2 as a free-text box
		/// seeded with a single space.
		/// </summary>
		private void OnTypeComboSelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				classId = -2;
				titleStr = string.Empty;
				
				typeComboSelectedVal = Convert.ToInt32(typeCombo.SelectedValue);
				
				nameLbl.Text = typeCombo.Text + " :";

				if ( typeComboSelectedVal == 2 ) //NoteTitle
				{
					nameCombo.DropDownStyle = ComboBoxStyle.Simple;
				}
				else
				{
					nameCombo.DropDownStyle = ComboBoxStyle.DropDownList;
				}

				//To Hide NameLbl NameCombo
				if(typeComboSelectedVal == -1)
				{
					nameLbl.Visible = false;
					nameCombo.Visible = false;
				}
				else
				{
					nameLbl.Visible = true;
					nameCombo.Visible = true;
				}

				switch ( typeComboSelectedVal )
				{
					case -1 :					
						classId = -2;
						titleStr = string.Empty;

						break;
					case 1 :	//"Class"
						nameCombo.DataBindings.Clear();
						nameCombo.DataSource = classTbl;
						break;
					case 2 : //"Notes Title"
						classId = -2;
						nameCombo.DataBindings.Clear();
						nameCombo.DataSource = noteTitleTbl;
						titleStr = nameCombo.Text = " ";
						break;
				}
				
				// Programmatic selection does not raise SelectionChangeCommitted, so classId stays
				// -2 until the user picks a row.
				if ( typeComboSelectedVal != 2 )
				{			
					nameCombo.SelectedIndex = 0;
				}						
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region OnNameComboSelectionChangeCommitted
		/// <summary>
		/// Reads the type combo again rather than typeComboSelectedVal. For type 1, the first row
		/// maps to classId -2 and any other row to its Id; for example, the row with Id 12 sets
		/// classId 12. Types 2 and 3 take the combo text as the title.
		/// </summary>
		private void OnNameComboSelectionChangeCommitted( object sender, EventArgs e)
		{
			try
			{
				int _selectedVal = Convert.ToInt32(typeCombo.SelectedValue);
				switch(_selectedVal)
				{
					case 0:
						classId = -2;
						titleStr = string.Empty;

						break;
					case 1: // Class					
						titleStr = string.Empty;
						if(nameCombo.SelectedIndex == 0)
						{
							classId = -2;
						}
						else
						{
							classId = Convert.ToInt32(nameCombo.SelectedValue);
						}						
						break;
					case 2: // NoteTitle
					case 3:
						classId = -2;
						titleStr = nameCombo.Text.ToString();						
						break;
				}
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region "On Preview Button Click"

		private void OnPreviewBtnClick(object sender, System.EventArgs e)
		{
			try
			{
				// Compares dates only, so a range within a single day passes whatever the time;
				// both pickers are capped at the moment the form was built.
				if ( fromDtPicker.Value.Date > toDtPicker.Value.Date )
				{
					MessageBox.Show ( "Please Enter Valid Date Range","",MessageBoxButtons.OK, MessageBoxIcon.Information );
					fromDtPicker.Focus();	
					return;
				}
				PrepareScriptForFactsRpt ();
				
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion
		#region "On Close Button Click"
		private void OnClsBtnClick(object sender, System.EventArgs e)
		{
			try
			{
				Close();
				Dispose();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion

		#region "On Print Button Click"
		private void OnPrintBtnClick(object sender, System.EventArgs e)
		{
			// Prints the page rptCtrl currently shows, which is the blank page until a preview has
			// run.
			rptCtrl.Print();
		}
		#endregion

		#endregion

	}
}
#endregion PROCESS CODE
