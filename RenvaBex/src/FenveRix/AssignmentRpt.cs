/*
 * A form that builds an HTML report of assignments between two dates and shows it in an embedded
 * web control. The constructor loads the type and class combos from DataAccess, and choosing a
 * class sets classId, with the first entry mapping to -1. Preview checks the date order, then
 * rebuilds the shared StringBuilder with a header table and one encoded row per detail record. It
 * writes the result to AssignmentRpt.html in the temp folder and navigates the control there. The
 * same file is first written as an empty page during initialization, and Print prints whatever
 * page the control currently shows.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using AlroNor;
using CalvaZo;
using FenveRix;


namespace FenveRix
{
	/// <summary>
	/// Summary description for AssignmentRpt.
	/// </summary>
	public class AssignmentRpt : System.Windows.Forms.Form
	{
		#region class variables
			private System.Windows.Forms.Label typeLbl;
			private System.Windows.Forms.Label nameLbl;
			private System.Data.DataTable classTbl;
			private System.Data.DataTable parentTypeTbl;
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
			/// Passed unchanged to GetAssignDetailsForRpt; it stays -1 until a class other than the
			/// first combo entry is chosen.
			/// </summary>
			private int classId=-1;
			/// <summary>
			/// Created once in InitializeComponent and reused by every preview; each build clears
			/// it first.
			/// </summary>
			private System.Text.StringBuilder scriptStrBD;
			/// <summary>
			/// Static, so all instances of the form share this field; each use opens, writes and
			/// closes the temp file.
			/// </summary>
			private static System.IO.StreamWriter logWriter = null;
				private RenleDor.WebControl rptCtrl;
			/// <summary>
			/// Required designer variable.
			/// </summary>
			private System.ComponentModel.Container components = null;
		#endregion

		public AssignmentRpt()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			DataBinding();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(nameCombo!=null)
				{
					nameCombo.SelectionChangeCommitted -=new EventHandler(OnNameComboSelectionChangeCommitted);
				}
				if(previewBtn!=null)
				{
					previewBtn.Click-=new EventHandler(OnPreviewBtnClick);
				
				}
				if(clsBtn!=null)
				{
					clsBtn.Click-=new EventHandler(OnClsBtnClick);
				}
				if(classTbl!=null)
				{
					classTbl.Dispose();
				}
				if(parentTypeTbl!=null)
				{
					parentTypeTbl.Dispose();
				}
				if(scriptStrBD!=null)
				{
					scriptStrBD=null;
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		public void PrepareScriptForAssignment()
		{
			try
			{
				this.Cursor=Cursors.WaitCursor;
				string script = @"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.0 Transitional//EN"" ><HTML><HEAD></HEAD><body ><TABLE cellSpacing=""0"" cellPadding=""5"" width=""100%"" border=""0""><tr><td><b>Assignment Details</b></td></TR></Table>" +
					@"<Table cellspacing=""0"" cellpadding=""5"" rules=""all"" border=""1"" bordercolordark=#909090 style=""width:100%;""><tr align=""Center""><th width = ""20%""><b>Class</b></th><th width = ""20%""><b>Assignment</b></th><th width = ""15%""><b>Type</b></th><th width = ""30%""><b>Resources<b></th><th width = ""15%""><b>Due Date</b></th></tr>";
				// Clears the previous report so a second preview does not append to the first.
				scriptStrBD.Remove(0,scriptStrBD.Length);
				
				scriptStrBD.Append(script);
				// The picker values are passed with their time of day, while the preview check
				// compares only the date parts.
				DataTable asgnDetailsTbl = DataAccess.GetAssignDetailsForRpt(classId,
					fromDtPicker.Value,toDtPicker.Value);
				for(int i=0;i<asgnDetailsTbl.Rows.Count;i++)
				{
					this.scriptStrBD.Append("<TR>");	
					this.PrepareDataForReport(asgnDetailsTbl.Rows[i]);
					this.scriptStrBD.Append("</TR>");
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
		
		/// <summary>
		/// Emits five cells in the header's column order, Class, Assignment, Type, Resources and
		/// Due Date. Each value is HTML-encoded and followed by a non-breaking space, so an empty
		/// value still gives the cell content. If a column is missing, the error is shown, the row
		/// is left partly built, and the caller still closes it.
		/// </summary>
		private void PrepareDataForReport(DataRow dRow)
		{
			try
			{
				
				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(System.Net.WebUtility.HtmlEncode(dRow["ClassName"].ToString())+"&nbsp;");
				scriptStrBD.Append("</TD>");
			
				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(System.Net.WebUtility.HtmlEncode(dRow["AssignName"].ToString())+"&nbsp;");
				scriptStrBD.Append("</TD>");
				
				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(System.Net.WebUtility.HtmlEncode(dRow["Assign_Type"].ToString()) +"&nbsp;");
				scriptStrBD.Append("</TD>");
				
				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(System.Net.WebUtility.HtmlEncode(dRow["ResName"].ToString()) +"&nbsp;");
				scriptStrBD.Append("</TD>");

				scriptStrBD.Append("<TD>");
				scriptStrBD.Append(System.Net.WebUtility.HtmlEncode(dRow["Due_date"].ToString())+"&nbsp;");
				scriptStrBD.Append("</TD>");



			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		
		private void SaveAsHtmlDoc()
		{
			try
			{
				
				string path=Path.GetTempPath();
				string finalPath=path+"AssignmentRpt.html";
				// Passing false overwrites the file rather than appending, so each preview
				// replaces the previous report at the same path.
				logWriter = new StreamWriter(finalPath,false);
				logWriter.Write(scriptStrBD.ToString());
				logWriter.Close();
				rptCtrl.NavigateTo(finalPath);
				rptCtrl.Focus();
			}
			catch(Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}
		
		private void DataBinding()
		{
			try
			{
				// typeCombo is disabled in the designer, so the entry with Id 2 selected here is
				// the only report type.
				parentTypeTbl=DataAccess.GetAllFactParentTypes();
				classTbl = DataAccess.GetAllClasses(true,false);
				typeCombo.DataSource			=parentTypeTbl;
				typeCombo.SelectedValue			=2;
				nameCombo.DataSource			=classTbl;
			}
			catch(Exception e)
			{
				CalvaZo.ErrorReportForm.ShowDialog(e.Message, e);
			}
		}
		
		/// <summary>
		/// Called from InitializeComponent, so the web control starts on an empty page before any
		/// preview has run.
		/// </summary>
		private void CreateBlankPage()
		{
			string path=Path.GetTempPath();
			string finalPath=path+"AssignmentRpt.html";
			logWriter = new StreamWriter(finalPath,false);
			logWriter.Write("<HTML></HTML>");
			logWriter.Close();
			rptCtrl.NavigateTo(finalPath);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AssignmentRpt));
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
			this.typeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nameLbl
			// 
			this.nameLbl.Location = new System.Drawing.Point(224, 40);
			this.nameLbl.Name = "nameLbl";
			this.nameLbl.Size = new System.Drawing.Size(80, 24);
			this.nameLbl.Text = "Class :";
			this.nameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.typeCombo.Enabled=false;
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
			this.nameCombo.SelectionChangeCommitted += new System.EventHandler(this.OnNameComboSelectionChangeCommitted);
			//
			// previewBtn
			//
			this.previewBtn.FlatStyle = FlatStyle.Flat;
			this.previewBtn.Location = new System.Drawing.Point(496, 80);
			this.previewBtn.Name = "previewBtn";
			this.previewBtn.Size = new System.Drawing.Size(80, 24);
			this.previewBtn.TabIndex = 4;
			this.previewBtn.Text = "Preview";
			this.previewBtn.Click += new System.EventHandler(this.OnPreviewBtnClick);
			// 
			// clsBtn
			// 
			this.clsBtn.FlatStyle = FlatStyle.Flat;
			this.clsBtn.Location = new System.Drawing.Point(600, 80);
			this.clsBtn.Name = "clsBtn";
			this.clsBtn.Size = new System.Drawing.Size(80, 24);
			this.clsBtn.TabIndex = 5;
			this.clsBtn.Text = "Close";
			this.clsBtn.Click += new System.EventHandler(this.OnClsBtnClick);
			// 
			// printBtn
			// 
			this.printBtn.FlatStyle = FlatStyle.Flat;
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
			this.fromLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// fromDtPicker
			// 			 
			this.fromDtPicker.CustomFormat = "ddd, dd MMM yyyy";
			this.fromDtPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.fromDtPicker.Location = new System.Drawing.Point(504, 40);
			this.fromDtPicker.Name = "fromDtPicker";
			this.fromDtPicker.Size = new System.Drawing.Size(120, 20);
			this.fromDtPicker.TabIndex = 2;
			this.fromDtPicker.Value = System.DateTime.Now;
			// 
			// toDtPicker
			// 			
			this.toDtPicker.CustomFormat = "ddd, dd MMM yyyy";
			this.toDtPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.toDtPicker.Location = new System.Drawing.Point(672, 40);
			this.toDtPicker.Name = "toDtPicker";
			this.toDtPicker.Size = new System.Drawing.Size(120, 20);
			this.toDtPicker.TabIndex = 3;
			this.toDtPicker.Value = System.DateTime.Now;
			// 
			// toLbl
			// 
			this.toLbl.Location = new System.Drawing.Point(632, 40);
			this.toLbl.Name = "toLbl";
			this.toLbl.Size = new System.Drawing.Size(32, 24);
			this.toLbl.Text = "To :";
			this.toLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.lblMessage.Text = "Assignment By Due Date Report";
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			CreateBlankPage();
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
			// AssignmentRpt
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(824, 614);
			this.Controls.Add(this.mainPnl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "AssignmentRpt";
			this.Text = "Assignments Report Filters";

			this.filterPnl.ResumeLayout(false);
			this.mainPnl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region event handle
			private void OnNameComboSelectionChangeCommitted(object sender, System.EventArgs e)
			{
				try
				{
					// The first entry maps to -1; any other entry uses its Id value.
					if(nameCombo.SelectedIndex==0)
					{
						classId=-1;
					}
					else
					{
						classId=Convert.ToInt32(nameCombo.SelectedValue);
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
				}
			}
			private void OnPreviewBtnClick(object sender,System.EventArgs e)
			{
				try
				{
					// Only dates are compared, so a from-time of 15:00 and a to-time of 09:00 on
					// the same day still pass.
					if(fromDtPicker.Value.Date <= toDtPicker.Value.Date)
					{
						PrepareScriptForAssignment();
					}
					else
					{
						MessageBox.Show("Please Enter Valid Date Range","",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
				}
			}
			private void OnClsBtnClick(object sender,System.EventArgs e)
			{
				try
				{
					this.Close();
					// The explicit Dispose unhooks the combo and button handlers and disposes both
					// tables.
					this.Dispose();
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(ex.Message, ex);
				}
			}
			private void OnPrintBtnClick(object sender,EventArgs e)
			{
				rptCtrl.Print();
			}
		#endregion
	}


}
