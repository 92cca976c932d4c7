/*
 * Lets the user pick a report scope (all facts, or one assignment, class, collection or subject)
 * and a date range, then builds an HTML table of matching facts and shows it in an embedded web
 * control for preview and printing. The constructor builds the controls and loads every lookup
 * table once. The type combo decides which table feeds the name combo, and the name combo stores
 * the chosen id in one of four id fields. Preview reads those fields, fetches the rows, appends
 * them to a shared StringBuilder, writes the text to a temp file and points the control at it.
 * Most steps catch their own errors and show them through ErrorReportForm.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Resources;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;
using AlroNor;
using CalvaZo;
using BelreLix;

namespace FenveRix
{
    /// <summary>
    /// Summary description for FactsRpt.
    /// </summary>
    public class FactsRpt : System.Windows.Forms.Form
    {
        /// <summary>
        /// Lookup tables loaded once in DataBinding: parentTypeTbl feeds the type combo, and the
        /// name combo is rebound to one of the other four. Dispose releases all five.
        /// </summary>
        private DataTable classTbl;
        private DataTable subjectTbl;
        private DataTable assignTbl;
        private DataTable collectionTbl;
        private DataTable parentTypeTbl;

		/// <summary>
		/// Holds the whole HTML page for the current preview. It is filled by
		/// PrepareScriptForFactsRpt and PrepareDataForReport, then written out by SaveAsHtmlDoc.
		/// </summary>
		private StringBuilder scriptStrBD = new StringBuilder();
        /// <summary>
        /// Shared by SaveAsHtmlDoc and CreateBlankPage, each of which opens, writes and closes a
        /// new writer, so none stays open between calls.
        /// </summary>
        private static StreamWriter logWriter;

        /// <summary>
        /// Selected parent ids, where -1 means none chosen. A type change resets all four, and a
        /// name choice sets at most one of them.
        /// </summary>
        private int classId = -1;
        private int subjectId = -1;
        private int assignId = -1;
        private int collectionId = -1;

        private System.Windows.Forms.Label typeLbl;
        private System.Windows.Forms.Label nameLbl;
        private System.Windows.Forms.ComboBox typeCombo;
        private System.Windows.Forms.ComboBox nameCombo;
        private System.Windows.Forms.Button previewBtn;
        private System.Windows.Forms.Button prntBtn;
        private System.Windows.Forms.Button clsBtn;
        private System.Windows.Forms.Label fromLbl;
        private System.Windows.Forms.DateTimePicker fromDtPicker;
        private System.Windows.Forms.DateTimePicker toDtPicker;
        private System.Windows.Forms.Label toLbl;
        private System.Windows.Forms.Panel filterPnl;
        private System.Windows.Forms.Panel mainPnl;
        private System.Windows.Forms.Label lblMessage;
        /// <summary>
        /// Browser-style control that shows the generated temp HTML file and prints it.
        /// </summary>
        private RenleDor.WebControl rptCtrl;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FactsRpt()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, because DataBinding assigns typeCombo.DataSource
            // and needs the combo to exist.
            this.DataBinding();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (classTbl != null)
                    classTbl.Dispose();
                if (subjectTbl  != null)
                    subjectTbl.Dispose();
                if (assignTbl != null)
                    assignTbl.Dispose();
                if (collectionTbl != null)
                    collectionTbl.Dispose();
                if (parentTypeTbl != null)
                    parentTypeTbl.Dispose();
                
                // Avoiding Leaks. Unattach External Event Handlers here.
                if( typeCombo != null )
                    typeCombo.SelectionChangeCommitted -= new EventHandler(OnTypeComboSelectionChangeCommitted);
                if( nameCombo != null )
                    nameCombo.SelectionChangeCommitted -= new EventHandler(OnNameComboSelectionChangeCommitted);
                if( previewBtn != null )
                    previewBtn.Click -= new EventHandler(OnPreviewBtnClick);
                if( clsBtn != null )
                    clsBtn.Click -= new EventHandler(OnClsBtnClick);
                
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// The query is chosen by the type combo's value: the All case and any unknown value both
		/// pass -1 for all four ids, and every other case passes the one matching id field.
		/// SelectionChangeCommitted fires only on a user action, so after a type change that id
		/// stays -1 until the user actually picks a name.
		/// </summary>
		public void PrepareScriptForFactsRpt()
		{
			try
			{
				string tableHeader;
				int pCtr;
				DataTable dt;
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

				tableHeader = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\" >" +
					"<HTML><HEAD></HEAD><body >" + "<TABLE  cellSpacing=\"0\" cellPadding=\"5\" width=\"100%\" " +
					"border=\"0\">"+"<tr><td>"+"<b>"+"Facts Details"+"</b>"+"</td></TR>"+"</table>"
					+ "<table cellspacing=\"0\" cellpadding=\"5\" rules=\"all\" border=\"1\" bordercolordark =\"#909090\" " +
					"style=\"width:100%;\">" +
					"<tr><th width = \"20%\"><b>Collection</b></th><th width=\"20%\"><b>Fact Label</b></th>" +
					"<th width=\"40%\"><b>Fact Description</b></th><th width=\"20%\"><b>Date</b></th></tr>";

				// Clearing first lets repeated previews reuse the builder without rows from an
				// earlier run.
				scriptStrBD.Remove(0,scriptStrBD.Length);
                scriptStrBD.Append(tableHeader);
				switch(Convert.ToInt32(this.typeCombo.SelectedValue))
				{
					case (int)ParentType.All:
						dt = DataAccess.GetFactsForRpt(-1, -1, -1, -1, fromDtPicker.Value,toDtPicker.Value);
					break;

					case (int)ParentType.Assignment:
						dt = DataAccess.GetFactsByAssignForRpt(assignId,fromDtPicker.Value,toDtPicker.Value);
					break;

					case (int)ParentType.Class:
						dt = DataAccess.GetFactsByClassForRpt(classId,fromDtPicker.Value,toDtPicker.Value);
					break;

					case (int)ParentType.Collection:
						dt = DataAccess.GetFactsByCollectionForRpt(collectionId,fromDtPicker.Value,toDtPicker.Value);
					break;

					case (int)ParentType.Subject:
						dt = DataAccess.GetFactsBySubjectForRpt(subjectId,fromDtPicker.Value,toDtPicker.Value);
					break;

					default:
						dt = DataAccess.GetFactsForRpt(-1, -1, -1, -1, fromDtPicker.Value,toDtPicker.Value);
					break;

				}

				// Each fact becomes one table row, and PrepareDataForReport appends its four
				// cells. An empty result leaves just the column headers.
				for (pCtr = 0; pCtr < dt.Rows.Count; pCtr++)
				{
					scriptStrBD.Append("<TR>");
					PrepareDataForReport(dt.Rows[pCtr]);
					scriptStrBD.Append("</TR>");
				}
				
				scriptStrBD.Append("</BODY> </HTML>");

				//	Save the String as HTML Document into Temp Directory to Preview Using WebBrowser Control.
				SaveAsHtmlDoc();
				// The cursor is reset here and in the catch block, so it does not stay as a wait
				// cursor after a failure.
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message , ex);
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}


		//*************************************************************************
		//	Function		:	PrepareDataForReport
		//	Parameters		:	dRow
		//	Description		:	Each Tuple is Shown as a Single row
		//*************************************************************************	
		private void PrepareDataForReport(DataRow dRow)
		{
			// Cells follow the header order: collection, label, description, date. If a column is
			// missing, the error dialog is shown and the row keeps only the cells already
			// appended, still closed by the caller's TR tag.
			try
			{
				scriptStrBD.Append("<TD>");
				// Each value is HTML-encoded so text containing <, > or & shows as text and does
				// not break the table markup. The trailing &nbsp; keeps an empty value from
				// leaving an empty cell.
				scriptStrBD.Append(WebUtility.HtmlEncode(dRow["CollectionName"].ToString()) + "&nbsp;");
				scriptStrBD.Append("</TD>");

				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(WebUtility.HtmlEncode(dRow["Label"].ToString()) + "&nbsp;");
				scriptStrBD.Append("</TD>");

				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(WebUtility.HtmlEncode(dRow["Description"].ToString()) + "&nbsp;");
				scriptStrBD.Append("</TD>");

				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(WebUtility.HtmlEncode(dRow["FactDate"].ToString()) + "&nbsp;");
				scriptStrBD.Append("</TD>");
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		//*************************************************************************
		//	Function		:	SaveAsHtmlDoc
		//	Parameters		:	None
		//	Description		:	Converts the String Data into HTML Source and Save
		//						into the Temp Directory
		//*************************************************************************	
		private void SaveAsHtmlDoc()
		{
			// Writes to FactsRpt.html in the user's temp folder, replacing any earlier report. The
			// writer is closed before NavigateTo so the control reads the complete file.
			try
			{
				string temporaryPath = Path.GetTempPath();
				string filename = temporaryPath +"FactsRpt.html";
		
				logWriter = new StreamWriter(filename, false);
				logWriter.Write(scriptStrBD.ToString());
				logWriter.Close();

				rptCtrl.NavigateTo(filename);
				rptCtrl.Focus();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		//*************************************************************************
		//	Function		:	DataBinding
		//	Parameters		:	None
		//	Description		:	Binds Necessary data to Master ComboBoxes
		//*************************************************************************	
		private void DataBinding()
		{
			// All four name-combo sources are fetched up front, so changing the type only rebinds
			// and runs no query. If one call throws, the tables after it stay null and the dialog
			// is shown.
			try
			{
				parentTypeTbl = DataAccess.GetAllFactParentTypes();
				
				classTbl = DataAccess.GetAllClasses(true, false);
				collectionTbl	= DataAccess.GetAllCollectionsForRpt();
				subjectTbl = DataAccess.GetAllSubjects();
				assignTbl = DataAccess.GetAllAssignments();

				typeCombo.DataSource = parentTypeTbl;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		//**********************************************************************
		//*		Function		:	CreateBlankPage
		//*		Parameters		:	None
		//**********************************************************************
		private void CreateBlankPage()
		{
			// Called from InitializeComponent so the control shows an empty page before any
			// preview. It writes AssignmentRpt.html, not the report file, and has no catch, so a
			// write error escapes the constructor.
			string temporaryPath = Path.GetTempPath();
			string filename = temporaryPath +"AssignmentRpt.html";
			
			logWriter = new StreamWriter(filename, false);
			logWriter.Write("<HTML></HTML>");
			logWriter.Close();

			rptCtrl.NavigateTo(filename);
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Both date pickers start at the current time with MaxDate set to that moment, so later
        /// dates cannot be picked. The name combo and its label start hidden.
        /// </summary>
        private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FactsRpt));
			this.rptCtrl = new RenleDor.WebControl();
			this.typeLbl = new System.Windows.Forms.Label();
			this.nameLbl = new System.Windows.Forms.Label();
			this.typeCombo = new System.Windows.Forms.ComboBox();
			this.nameCombo = new System.Windows.Forms.ComboBox();
			this.previewBtn = new System.Windows.Forms.Button();
			this.prntBtn = new System.Windows.Forms.Button();
			this.clsBtn = new System.Windows.Forms.Button();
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
            this.nameCombo.Text = "<All>";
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
			// rptCtrl
			// 
			this.rptCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CreateBlankPage();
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
			// prntBtn
			// 
			this.prntBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.prntBtn.Location = new System.Drawing.Point(712, 80);
			this.prntBtn.Name = "prntBtn";
			this.prntBtn.Size = new System.Drawing.Size(80, 24);
			this.prntBtn.TabIndex = 6;
			this.prntBtn.Text = "Print";
			this.prntBtn.Click += new System.EventHandler(this.OnPrntBtn_Click);
			// 
			// filterPnl
			// 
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
			this.filterPnl.Controls.Add(this.prntBtn);
			this.filterPnl.Controls.Add(this.clsBtn);
			this.filterPnl.Dock = System.Windows.Forms.DockStyle.Top;
			this.filterPnl.Location = new System.Drawing.Point(0, 0);
			this.filterPnl.Name = "filterPnl";
			this.filterPnl.Size = new System.Drawing.Size(560, 120);
			// 
			// lblMessage
			// 
			this.lblMessage.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblMessage.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMessage.Location = new System.Drawing.Point(0, 0);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(824, 32);
			this.lblMessage.Text = "Fact Report";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// FactsRpt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(824, 614);
			this.Controls.Add(this.mainPnl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FactsRpt";
			this.Text = "Facts Report Filters";
			this.filterPnl.ResumeLayout(false);
			this.mainPnl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

 
		/// <summary>
		/// Every type change resets all ids to -1. For any type other than All, it shows the name
		/// combo, sets the label to the type's display text plus " :", rebinds to the matching
		/// table and selects its first row.
		/// </summary>
		private void OnTypeComboSelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				int kind = Convert.ToInt32(typeCombo.SelectedValue);

				assignId = subjectId = collectionId = classId  = -1;

				if(kind == (int)ParentType.All)
				{
					if(nameCombo.Visible == true)
					{
						// Index 0 is selected before hiding, so the combo holds a known selection
						// when it is shown again.
						nameCombo.SelectedIndex = 0;
						nameCombo.Visible = false;
						nameLbl.Visible = false;
					}
				}
				else
				{
					nameCombo.Visible = true;
					nameLbl.Visible = true;
					nameLbl.Text = typeCombo.Text + " :";
				}

				switch(kind)
				{
					case (int)ParentType.All:
						assignId = subjectId = collectionId = classId  = -1;						
					break; 

					case (int)ParentType.Assignment:
						// Any simple bindings are cleared before the list source is swapped.
						nameCombo.DataBindings.Clear();
						nameCombo.DataSource	= assignTbl;
					break;

					case (int)ParentType.Class:
						nameCombo.DataBindings.Clear();
						nameCombo.DataSource	= classTbl;
					break;

					case (int)ParentType.Collection:
						nameCombo.DataBindings.Clear();
						nameCombo.DataSource	= collectionTbl;
					break;

					case (int)ParentType.Subject:
						nameCombo.DataBindings.Clear();
						nameCombo.DataSource	= subjectTbl;
					break;

					default:
					break;
				}

				// On an empty source, SelectedIndex 0 throws, and the catch below shows the error.
				if(nameCombo.Visible == true)
                    nameCombo.SelectedIndex = 0;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// Stores the chosen row's Id in the field for the current type and sets the other three to
		/// -1, so a preview reads exactly one parent id. For example, with the Subject type,
		/// picking a row whose Id is 7 gives subjectId 7 and leaves the rest at -1.
		/// </summary>
		private void OnNameComboSelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				int kind = Convert.ToInt32(typeCombo.SelectedValue);

				switch(kind)
				{
					case (int)ParentType.All:
						assignId = subjectId = collectionId = classId  = -1;						
					break; 

					case (int)ParentType.Assignment:
                        subjectId = collectionId = classId = -1;
						assignId = Convert.ToInt32(nameCombo.SelectedValue);
					break;

					case (int)ParentType.Class:
						assignId = subjectId = collectionId = -1;
						classId	= Convert.ToInt32(nameCombo.SelectedValue);
					break;

					case (int)ParentType.Collection:
						assignId = subjectId = classId  = -1;
						collectionId = Convert.ToInt32(nameCombo.SelectedValue);					
					break;

					case (int)ParentType.Subject:
						assignId = collectionId = classId  = -1;
						subjectId	= Convert.ToInt32(nameCombo.SelectedValue);
					break;

					default:
					break;
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnPreviewBtnClick(object sender, System.EventArgs e)
		{			
			try
			{
				// Only the dates are compared. Both pickers carry a time of day, so a same-day
				// range with a later from-time still passes, and equal dates are accepted.
				if(fromDtPicker.Value.Date <= toDtPicker.Value.Date)
					this.PrepareScriptForFactsRpt();
				else
					MessageBox.Show("Please Enter Valid Date Range", "",
						MessageBoxButtons.OK, MessageBoxIcon.Information);

			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnPrntBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Prints whatever page the control holds, which is the blank page if no preview
				// has run.
				rptCtrl.Print();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnClsBtnClick(object sender, System.EventArgs e)
		{		
			try
			{
				// Dispose after Close detaches the handlers and frees the lookup tables.
				this.Close();
				this.Dispose();
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
	}
}
