/*
 * A report form that filters references by a chosen category, a chosen item in that category and a
 * date range, then shows the result as an HTML table. The constructor builds the controls, which
 * writes and shows a blank page, and then loads every lookup table. When the user commits a
 * category in typeCombo, the form resets the item ids and rebinds nameCombo to that category's
 * table. When the user commits an item, one of assignId, classId or typeId is set. Preview reads
 * typeComboSelectedVal and these ids to pick a data query. It then fills the shared scriptStrBD
 * buffer row by row, writes the buffer to a temp file and navigates rptCtrl to that file, which
 * Print then prints.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;

namespace FenveRix
{
	/// <summary>
	/// Form for filtering, previewing and printing the reference report.
	/// </summary>
	public class ReferenceRpt : System.Windows.Forms.Form
	{
		#region class level declaration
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
		private System.Windows.Forms.Panel mainPnl;
		private System.Windows.Forms.Label lblMessage;
		/// <summary>
		/// Created at field initialization, before InitializeComponent runs, so CreateBlankPage can
		/// navigate it while the layout is still being set up.
		/// </summary>
		RenleDor.WebControl	rptCtrl    = new RenleDor.WebControl();

		/// <summary>
		/// An id of -1 means no specific item is chosen. These ids are set by the nameCombo handler
		/// and reset whenever the category changes.
		/// </summary>
		private int classId     = -1;
		private int assignId    = -1;
		private int typeId      = -1;
		/// <summary>
		/// The typeCombo value from the last committed selection, which chooses the query. It
		/// starts at -1, so a preview before any choice takes the all-references path.
		/// </summary>
		private int typeComboSelectedVal = -1;

		DataTable classTbl;
		DataTable assignTbl;
		DataTable parentTypeTbl;
		DataTable refTypeTbl;
		DataTable authorsTbl;

		/// <summary>
		/// Holds the HTML across PrepareScriptForFactsRpt and PrepareDataForReport and is cleared
		/// at the start of each report.
		/// </summary>
		StringBuilder scriptStrBD = new StringBuilder();
		/// <summary>
		/// Reassigned for each file written and closed right after writing, so no file handle stays
		/// open between calls.
		/// </summary>
		private static StreamWriter logWriter;

		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor & Destructor
		public ReferenceRpt()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must follow InitializeComponent, because it assigns DataSource to combos created
			// there.
			DataBinding();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the cached tables and the report control and detaches the handlers wired in
			// InitializeComponent.
			if( disposing )
			{
				if(this.classTbl != null)
					classTbl.Dispose();

				if(this.assignTbl != null)
					assignTbl.Dispose();

				if(this.parentTypeTbl != null)
					parentTypeTbl.Dispose();

				if(this.refTypeTbl != null)
					refTypeTbl.Dispose();

				if(this.authorsTbl != null)
					authorsTbl.Dispose();

				if( rptCtrl!= null )
					rptCtrl.Dispose();

				if(this.typeCombo != null)
					this.typeCombo.SelectionChangeCommitted -= new System.EventHandler(this.OnTypeComboSelectionChangeCommitted);

				if(this.nameCombo != null)
					this.nameCombo.SelectionChangeCommitted -=new System.EventHandler(this.OnNameComboSelectionChangeCommitted);

				if(this.previewBtn != null)
					this.previewBtn.Click -= new System.EventHandler(this.OnPreviewBtnClick);

				if(this.clsBtn != null)
					this.clsBtn.Click -= new System.EventHandler(this.OnClsBtnClick);

				if(this.printBtn != null)
					this.printBtn.Click -= new System.EventHandler(this.OnPrintBtnClick);

				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Functions

		#region function to prepare script for generation of reference report
		/// <summary>
		///  prepare script for generation of reference report
		/// </summary>
		public void PrepareScriptForFactsRpt()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				string ScriptStr="<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\" >" + 
					"<HTML><HEAD></HEAD>" +
					"<body >" +
					"<TABLE cellSpacing=\"0\" cellPadding=\"5\" width=\"100%\" border=\"0\">" + 
					"<tr><td><b>Reference Details</b></td></TR></Table>" +
					"<table cellspacing=\"0\" cellpadding=\"5\" rules=\"all\" border=\"1\" bordercolordark=#909090 style=\"width:100%;\">" +
					"<tr align=\"Center\"><th width=\"20%\"><b>Author</b></th>" + 
					"<th width=\"20%\"><b>Class</b></th>" +
					"<th width=\"15%\"><b>Type</b></th>" +
					"<th width=\"30%\"><b>Title</b></th></tr>";

				// Clearing first keeps a second preview from appending to the previous report.
				scriptStrBD.Remove(0,scriptStrBD.Length);
				scriptStrBD.Append(ScriptStr);

				DataTable refTbl;
				// Case -1 and any unknown value fetch all references through the type query with
				// -1. Cases 1 to 3 pass the id chosen in nameCombo, which stays -1 when its first
				// row is chosen. Case 4 passes the typed author text instead of an id.
				switch(typeComboSelectedVal)
				{
					case -1:
						refTbl = AlroNor.DataAccess.GetRefsByTypeForRpt((int)-1,fromDtPicker.Value,toDtPicker.Value);
						break;

					case 1: // Assignments
						refTbl = AlroNor.DataAccess.GetRefsByAssignForRpt(assignId,fromDtPicker.Value,toDtPicker.Value);
						break;

					case 2: // Class
						refTbl = AlroNor.DataAccess.GetRefsByClassForRpt(classId,fromDtPicker.Value,toDtPicker.Value);
						break;

					case 3: // Reference Type
						refTbl = AlroNor.DataAccess.GetRefsByTypeForRpt(typeId,fromDtPicker.Value,toDtPicker.Value);
						break;

					case 4: // Author
						refTbl = AlroNor.DataAccess.GetRefsByAuthorForRpt(nameCombo.Text.ToString(),fromDtPicker.Value,toDtPicker.Value);
						break;

					default:
						refTbl = AlroNor.DataAccess.GetRefsByTypeForRpt(-1,fromDtPicker.Value,toDtPicker.Value);
						break;
				}

				// Each row becomes one table row with four cells. An empty result leaves only the
				// heading row.
				for(int j=0; j<refTbl.Rows.Count ; j++)
				{
					scriptStrBD.Append("<TR>");
					PrepareDataForReport(refTbl.Rows[j]);
					scriptStrBD.Append("</TR>");
				}
				scriptStrBD.Append("</BODY> </HTML>");
				SaveAsHtmlDoc();
				this.Cursor=Cursors.Default;
			}
			catch(Exception ex)	
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
				this.Cursor=Cursors.Default;
			}
		}
		#endregion

		#region Function to prepare data for reference report
		private void PrepareDataForReport(DataRow dRow)
		{
			try
			{
				scriptStrBD.Append("<TD>");
				// HtmlEncode makes characters such as < or & in the data show literally. The
				// trailing &nbsp; keeps an empty value from producing an empty cell.
				scriptStrBD.Append(System.Net.WebUtility.HtmlEncode(dRow["Authors"].ToString())+"&nbsp;");
				scriptStrBD.Append("</TD>");
				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(System.Net.WebUtility.HtmlEncode(dRow["Classname"].ToString())+"&nbsp;");
				scriptStrBD.Append("</TD>");
				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(System.Net.WebUtility.HtmlEncode(dRow["RefType"].ToString())+"&nbsp;");
				scriptStrBD.Append("</TD>");
				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(System.Net.WebUtility.HtmlEncode(dRow["Title"].ToString())+"&nbsp;");
				scriptStrBD.Append("</TD>");
			}
			catch(Exception ex)	
			{
				// An exception here shows the error and returns with the row partly written, and
				// the caller's loop goes on to the next row.
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		#endregion

		#region Function to save the report as html and display it
		/// <summary>
		/// Save the report as html and display it
		/// </summary>
		private void SaveAsHtmlDoc()
		{
			try
			{
				// Uses a fixed file name in the temp folder. Opening with append false overwrites
				// the file on every preview.
				string	strpath = Path.GetTempPath() ;
				string _xlsPath = strpath + "ReferenceRpt.html";
				logWriter  = new StreamWriter(_xlsPath,false);
				logWriter.Write(scriptStrBD.ToString());
				logWriter.Close();
				// Navigation happens only after Close, so the control reads the complete file.
				rptCtrl.NavigateTo(_xlsPath);
				rptCtrl.Focus();
			}
			catch(Exception ex)	
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		#endregion

		#region Function to bind data to combo
		private void DataBinding()
		{
			try
			{
				parentTypeTbl = AlroNor.DataAccess.GetAllRefParentTypes();
                classTbl = AlroNor.DataAccess.GetAllClasses(true,false);
				assignTbl = AlroNor.DataAccess.GetAllAssignments();
				refTypeTbl = AlroNor.DataAccess.GetAllRefTypes();
				authorsTbl = AlroNor.DataAccess.GetAllAuthors();

				// The Id values of parentTypeTbl drive every switch on the category. nameCombo
				// starts on assignTbl but stays hidden until a category is chosen.
				typeCombo.DataSource = parentTypeTbl;
				nameCombo.DataSource = assignTbl;
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		#endregion

		#region Function to create blank document for rptCtrl display
		/// <summary>
		/// Initialise the rprtCtrl with blank html
		/// </summary>
		private void CreateBlankPage()
		{
			// Writes an empty HTML document under a different name from the report file, so the
			// report area is blank before the first preview. It is called from
			// InitializeComponent.
			string	strpath = Path.GetTempPath() ;
			string _xlsPath = strpath + "AssignmentRpt.html";
			logWriter  = new StreamWriter(_xlsPath,false);
			logWriter.Write("<HTML></HTML>");
			logWriter.Close();
			rptCtrl.NavigateTo(_xlsPath);
		}
		#endregion

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReferenceRpt));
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
			this.mainPnl = new System.Windows.Forms.Panel();
			this.lblMessage = new System.Windows.Forms.Label();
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
			this.nameCombo.ValueMember = "Id";
			this.nameCombo.Visible = false;
			this.nameCombo.SelectionChangeCommitted += new System.EventHandler(this.OnNameComboSelectionChangeCommitted);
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
			this.printBtn.Click += new System.EventHandler(this.OnPrintBtnClick);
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
			this.toDtPicker.Value = System.DateTime.Now;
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
			this.lblMessage.Text = "Reference Report";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			CreateBlankPage();
			// 
			// rptCtrl
			// 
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
			// ReferenceRpt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(824, 614);
			this.Controls.Add(this.mainPnl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ReferenceRpt";
			this.Text = "Reference Report Filters";
			this.filterPnl.ResumeLayout(false);
			this.mainPnl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Events

		#region Eventhandler for SelectionChangeCommitted of typeCombo
		/// <summary>
		/// Event handler SelectionChangeCommitted of typeCombo
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTypeComboSelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				typeComboSelectedVal = Convert.ToInt32(typeCombo.SelectedValue);
				// Resets every id so an item chosen under an earlier category does not carry over
				// into the new query.
				assignId  = typeId = classId = -1;

				if(typeComboSelectedVal == 4) // Author
				{
					nameLbl.Text = typeCombo.Text + " :";
					// Simple style lets the user type an author name, which the report reads from
					// nameCombo.Text.
					nameCombo.DropDownStyle = ComboBoxStyle.Simple;
				}
				else
				{
					nameLbl.Text = typeCombo.Text + " :";
					nameCombo.DropDownStyle = ComboBoxStyle.DropDownList;
				}

				// -1 is the all option, which needs no second choice.
				if(typeComboSelectedVal == -1)  // id  = -1 means its for all so their is nothing for name combo
				{
					nameCombo.Visible = false;
					nameLbl.Visible   = false;
				}
				else
				{
					nameCombo.Visible = true;
					nameLbl.Visible   = true;
				}
				switch(typeComboSelectedVal)
				{
					case 1:  // Assignments
						// Clears property bindings only. The DataSource is replaced on the next
						// line.
						nameCombo.DataBindings.Clear();
						nameCombo.DataSource = assignTbl;
						break;

					case 2: // Class
						nameCombo.DataBindings.Clear();
						nameCombo.DataSource = classTbl;
						break;

					case 3: // Reference Type
						nameCombo.DataBindings.Clear();
						nameCombo.DataSource = refTypeTbl;
						break;

					case 4: // Author
						nameCombo.DataBindings.Clear();
						nameCombo.DataSource = authorsTbl;
						break;
				}
				// Selects the first row. Because this is set in code, SelectionChangeCommitted
				// does not fire, so the ids stay at -1 from the reset above.
				nameCombo.SelectedIndex  = 0;
			}
			catch(Exception ex)	
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		#endregion

		#region Eventhandler for SelectionChangeCommitted of nameCombo
		/// <summary>
		/// Event handler SelectionChangeCommitted of nameCombo
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnNameComboSelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				// Reads typeCombo again instead of typeComboSelectedVal. After a commit the two
				// hold the same value.
				int selectedVal = Convert.ToInt32(typeCombo.SelectedValue);
				// There is no case 4, because the author filter is taken from the combo text at
				// preview time.
				switch(selectedVal)
				{
					case 1:  // Assignments
						// Index 0 maps to -1, the same value as no choice, so the query is not
						// narrowed.
						if(nameCombo.SelectedIndex == 0)
							assignId = -1;
						else
							assignId  = Convert.ToInt32(nameCombo.SelectedValue);
						break;

					case 2: // Class
						if(nameCombo.SelectedIndex == 0)
							classId = -1;
						else
							classId  = Convert.ToInt32(nameCombo.SelectedValue);
						break;

					case 3: // Reference Type
						if(nameCombo.SelectedIndex == 0)
							typeId = -1;
						else
							typeId  = Convert.ToInt32(nameCombo.SelectedValue);
						break;
				}
			}
			catch(Exception ex)	
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		#endregion

		#region Event Handler for  Preview button
		/// <summary>
		/// Event Handler for Preview button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPreviewBtnClick(object sender, System.EventArgs e)
		{
			try
			{
				// Compares only the dates, so times within the same day are ignored. For example,
				// from 10:00 to 09:00 on one day passes the check.
				if(fromDtPicker.Value.Date > toDtPicker.Value.Date)
				{
					MessageBox.Show("Please Enter Valid Date Range","",MessageBoxButtons.OK,MessageBoxIcon.Information);
					fromDtPicker.Focus();
					return;
				}
				PrepareScriptForFactsRpt();
			}
			catch(Exception ex)	
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		#endregion

		#region Event Handler for  Close button
		/// <summary>
		/// Event Handler for Close button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClsBtnClick(object sender, System.EventArgs e)
		{
			try
			{
				// Closes the form and then disposes it, which runs the cleanup in Dispose.
				this.Close();
				this.Dispose();
			}
			catch(Exception ex)	
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		#endregion

		private void OnPrintBtnClick(object sender, System.EventArgs e)
		{
			// Prints whatever rptCtrl currently shows, which is the blank page if no preview has
			// run yet.
			rptCtrl.Print();
		}
		#endregion		
	}
}
