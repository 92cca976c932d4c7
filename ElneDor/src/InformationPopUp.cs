/*
 * An options dialog that loads user details, a pen COM port number and a background image name
 * from Config.xml beside the executable, and three reminder durations from DataAccess, across four
 * tab pages. The Load handler fills the text boxes from the XML and the spinners through
 * PopulateData, which keeps the fetched table in dtReminConfig. OK checks the input, copies the
 * chosen image into the application's template folder, rewrites the XML and then calls SaveData,
 * which compares the spinners against that same table. PopulateData must therefore have run before
 * OK can save.
 */
using System;
using System.Data;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using AlroNor;
namespace ElneDor
{
	/// <summary>
	/// DialogResult becomes OK only after every check in OnBtnOkClick passes and both saves have
	/// run; Cancel sets it to Cancel and writes nothing.
	/// </summary>
	public class InformationPopUp : System.Windows.Forms.Form
	{
		#region class variables
		// XML file, element and attribute names
		private const string	CONFIG_FILE				= "\\Config.xml";
		/// <summary>
		/// These strings are compared exactly with the text of each config element's first
		/// attribute. An element whose name differs in case or spelling is never matched, so its
		/// field is neither loaded nor saved.
		/// </summary>
		private const string	USER_NAME				= "UserName";
		private const string	EMAIL					= "Email";
		private const string	COMPANY					= "Company";
		private const string	PORT_NO					= "COMPORT_NO";
		/// <summary>
		/// Both the load and the save loops break at the element with this name, so any element
		/// that follows it in Config.xml is never read or updated.
		/// </summary>
		private const string	IMG_FILE				= "BkgrdFile";

		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpName;
		private System.Windows.Forms.TabPage tpPen;
		private System.Windows.Forms.TabPage tpBkgrdImage;
		private System.Windows.Forms.Panel pnlButtons;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.TextBox txtCompany;
		private System.Windows.Forms.Label lblComPortNo;
		private System.Windows.Forms.TextBox txtComPortNo;
		private System.Windows.Forms.Label lblBkgrdFileName;
		private System.Windows.Forms.TextBox txtBkgrdFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.PictureBox picBxPreview;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button btnPicPreview;
		private System.Windows.Forms.Panel pnlPicBx;
		private System.Windows.Forms.TabPage tpRemainders;
		private System.Windows.Forms.GroupBox grpBxTime;
		private System.Windows.Forms.Label lblDefTime;
		private System.Windows.Forms.NumericUpDown numUpDownTime;
		private System.Windows.Forms.Label lbltimeMsg;
		private System.Windows.Forms.GroupBox grpBxColor;
		private System.Windows.Forms.Label lblRedMsg;
		private System.Windows.Forms.NumericUpDown numUpDownRed;
		private System.Windows.Forms.Label lblRed;
		private System.Windows.Forms.NumericUpDown numUpDownYellow;
		private System.Windows.Forms.Label lblYellow;
		private System.Windows.Forms.Label lblYellowMsg;
		private TextBox txtEmail;
		private Label label1;
		/// <summary>
		/// Holds the table from PopulateData and is reused by SaveData as the baseline for change
		/// detection. It stays null until the Load event has run.
		/// </summary>
		private DataTable dtReminConfig;
		#endregion
		/// <summary>
		/// Only builds the controls. Config values arrive when the Load event fires.
		/// </summary>
		public InformationPopUp()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The two click handlers wired in InitializeComponent are removed before the
				// components container is disposed.
				if (btnOk != null) this.btnOk.Click -= new System.EventHandler(this.OnBtnOkClick);
				if (btnCancel != null)this.btnCancel.Click -= new System.EventHandler(this.OnBtnCancelClick);
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InformationPopUp));
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tpName = new System.Windows.Forms.TabPage();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtCompany = new System.Windows.Forms.TextBox();
			this.lblCompany = new System.Windows.Forms.Label();
			this.tpPen = new System.Windows.Forms.TabPage();
			this.txtComPortNo = new System.Windows.Forms.TextBox();
			this.lblComPortNo = new System.Windows.Forms.Label();
			this.tpBkgrdImage = new System.Windows.Forms.TabPage();
			this.btnPicPreview = new System.Windows.Forms.Button();
			this.pnlPicBx = new System.Windows.Forms.Panel();
			this.picBxPreview = new System.Windows.Forms.PictureBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.txtBkgrdFile = new System.Windows.Forms.TextBox();
			this.lblBkgrdFileName = new System.Windows.Forms.Label();
			this.tpRemainders = new System.Windows.Forms.TabPage();
			this.grpBxColor = new System.Windows.Forms.GroupBox();
			this.lblYellowMsg = new System.Windows.Forms.Label();
			this.numUpDownYellow = new System.Windows.Forms.NumericUpDown();
			this.lblYellow = new System.Windows.Forms.Label();
			this.lblRedMsg = new System.Windows.Forms.Label();
			this.numUpDownRed = new System.Windows.Forms.NumericUpDown();
			this.lblRed = new System.Windows.Forms.Label();
			this.grpBxTime = new System.Windows.Forms.GroupBox();
			this.lbltimeMsg = new System.Windows.Forms.Label();
			this.numUpDownTime = new System.Windows.Forms.NumericUpDown();
			this.lblDefTime = new System.Windows.Forms.Label();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.tabControl1.SuspendLayout();
			this.tpName.SuspendLayout();
			this.tpPen.SuspendLayout();
			this.tpBkgrdImage.SuspendLayout();
			this.pnlPicBx.SuspendLayout();
			this.tpRemainders.SuspendLayout();
			this.grpBxColor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUpDownYellow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUpDownRed)).BeginInit();
			this.grpBxTime.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUpDownTime)).BeginInit();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(64, 32);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(67, 16);
			this.lblName.TabIndex = 4;
			this.lblName.Text = "User Name :";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(136, 32);
			this.txtName.MaxLength = 30;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(256, 20);
			this.txtName.TabIndex = 1;
			this.txtName.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(144, 8);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "&Ok";
			this.btnOk.Click += new System.EventHandler(this.OnBtnOkClick);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(224, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tpName);
			this.tabControl1.Controls.Add(this.tpPen);
			this.tabControl1.Controls.Add(this.tpBkgrdImage);
			this.tabControl1.Controls.Add(this.tpRemainders);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(472, 286);
			this.tabControl1.TabIndex = 0;
			// 
			// tpName
			// 
			this.tpName.Controls.Add(this.txtEmail);
			this.tpName.Controls.Add(this.label1);
			this.tpName.Controls.Add(this.txtCompany);
			this.tpName.Controls.Add(this.lblCompany);
			this.tpName.Controls.Add(this.lblName);
			this.tpName.Controls.Add(this.txtName);
			this.tpName.Location = new System.Drawing.Point(4, 22);
			this.tpName.Name = "tpName";
			this.tpName.Size = new System.Drawing.Size(464, 260);
			this.tpName.TabIndex = 0;
			this.tpName.Text = "Name";
			// 
			// txtEmail
			// 
			this.txtEmail.Location = new System.Drawing.Point(136, 112);
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(256, 20);
			this.txtEmail.TabIndex = 5;
			this.txtEmail.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(80, 112);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Email :";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtCompany
			// 
			this.txtCompany.Location = new System.Drawing.Point(136, 72);
			this.txtCompany.Name = "txtCompany";
			this.txtCompany.Size = new System.Drawing.Size(256, 20);
			this.txtCompany.TabIndex = 2;
			this.txtCompany.Text = "";
			// 
			// lblCompany
			// 
			this.lblCompany.Location = new System.Drawing.Point(64, 72);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Size = new System.Drawing.Size(64, 16);
			this.lblCompany.TabIndex = 3;
			this.lblCompany.Text = "Company :";
			this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tpPen
			// 
			this.tpPen.Controls.Add(this.txtComPortNo);
			this.tpPen.Controls.Add(this.lblComPortNo);
			this.tpPen.Location = new System.Drawing.Point(4, 22);
			this.tpPen.Name = "tpPen";
			this.tpPen.Size = new System.Drawing.Size(464, 260);
			this.tpPen.TabIndex = 2;
			this.tpPen.Text = "COM Port For Pen";
			// 
			// txtComPortNo
			// 
			this.txtComPortNo.Location = new System.Drawing.Point(108, 24);
			this.txtComPortNo.Name = "txtComPortNo";
			this.txtComPortNo.Size = new System.Drawing.Size(264, 20);
			this.txtComPortNo.TabIndex = 1;
			this.txtComPortNo.Text = "";
			this.txtComPortNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTxtComPortNoKeyPress);
			// 
			// lblComPortNo
			// 
			this.lblComPortNo.Location = new System.Drawing.Point(25, 24);
			this.lblComPortNo.Name = "lblComPortNo";
			this.lblComPortNo.Size = new System.Drawing.Size(80, 16);
			this.lblComPortNo.TabIndex = 2;
			this.lblComPortNo.Text = "COM Port No : ";
			this.lblComPortNo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tpBkgrdImage
			// 
			this.tpBkgrdImage.Controls.Add(this.btnPicPreview);
			this.tpBkgrdImage.Controls.Add(this.pnlPicBx);
			this.tpBkgrdImage.Controls.Add(this.btnBrowse);
			this.tpBkgrdImage.Controls.Add(this.txtBkgrdFile);
			this.tpBkgrdImage.Controls.Add(this.lblBkgrdFileName);
			this.tpBkgrdImage.Location = new System.Drawing.Point(4, 22);
			this.tpBkgrdImage.Name = "tpBkgrdImage";
			this.tpBkgrdImage.Size = new System.Drawing.Size(464, 260);
			this.tpBkgrdImage.TabIndex = 3;
			this.tpBkgrdImage.Text = "Background Image";
			// 
			// btnPicPreview
			// 
			this.btnPicPreview.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnPicPreview.Location = new System.Drawing.Point(200, 32);
			this.btnPicPreview.Name = "btnPicPreview";
			this.btnPicPreview.Size = new System.Drawing.Size(56, 23);
			this.btnPicPreview.TabIndex = 0;
			this.btnPicPreview.Text = "&Preview ";
			this.btnPicPreview.Click += new System.EventHandler(this.OnBtnPicPreviewClick);
			// 
			// pnlPicBx
			// 
			this.pnlPicBx.AutoScroll = true;
			this.pnlPicBx.Controls.Add(this.picBxPreview);
			this.pnlPicBx.Location = new System.Drawing.Point(8, 64);
			this.pnlPicBx.Name = "pnlPicBx";
			this.pnlPicBx.Size = new System.Drawing.Size(448, 170);
			this.pnlPicBx.TabIndex = 1;
			// 
			// picBxPreview
			// 
			this.picBxPreview.Location = new System.Drawing.Point(0, 0);
			this.picBxPreview.Name = "picBxPreview";
			this.picBxPreview.Size = new System.Drawing.Size(600, 400);
			this.picBxPreview.TabIndex = 3;
			this.picBxPreview.TabStop = false;
			// 
			// btnBrowse
			// 
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnBrowse.Location = new System.Drawing.Point(440, 8);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(24, 20);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "...";
			this.btnBrowse.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// txtBkgrdFile
			// 
			this.txtBkgrdFile.Location = new System.Drawing.Point(112, 8);
			this.txtBkgrdFile.Name = "txtBkgrdFile";
			this.txtBkgrdFile.Size = new System.Drawing.Size(327, 20);
			this.txtBkgrdFile.TabIndex = 1;
			this.txtBkgrdFile.Text = "";
			this.txtBkgrdFile.LostFocus += new System.EventHandler(this.OnTxtBkgrdFileLostFocus);
			// 
			// lblBkgrdFileName
			// 
			this.lblBkgrdFileName.Location = new System.Drawing.Point(3, 8);
			this.lblBkgrdFileName.Name = "lblBkgrdFileName";
			this.lblBkgrdFileName.Size = new System.Drawing.Size(104, 16);
			this.lblBkgrdFileName.TabIndex = 4;
			this.lblBkgrdFileName.Text = "Background Image: ";
			this.lblBkgrdFileName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tpRemainders
			// 
			this.tpRemainders.Controls.Add(this.grpBxColor);
			this.tpRemainders.Controls.Add(this.grpBxTime);
			this.tpRemainders.Location = new System.Drawing.Point(4, 22);
			this.tpRemainders.Name = "tpRemainders";
			this.tpRemainders.Size = new System.Drawing.Size(464, 260);
			this.tpRemainders.TabIndex = 4;
			this.tpRemainders.Text = "Reminders";
			// 
			// grpBxColor
			// 
			this.grpBxColor.Controls.Add(this.lblYellowMsg);
			this.grpBxColor.Controls.Add(this.numUpDownYellow);
			this.grpBxColor.Controls.Add(this.lblYellow);
			this.grpBxColor.Controls.Add(this.lblRedMsg);
			this.grpBxColor.Controls.Add(this.numUpDownRed);
			this.grpBxColor.Controls.Add(this.lblRed);
			this.grpBxColor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpBxColor.Location = new System.Drawing.Point(0, 88);
			this.grpBxColor.Name = "grpBxColor";
			this.grpBxColor.Size = new System.Drawing.Size(464, 172);
			this.grpBxColor.TabIndex = 1;
			this.grpBxColor.TabStop = false;
			this.grpBxColor.Text = "Duration of time for color alerts for assignments";
			// 
			// lblYellowMsg
			// 
			this.lblYellowMsg.Location = new System.Drawing.Point(240, 64);
			this.lblYellowMsg.Name = "lblYellowMsg";
			this.lblYellowMsg.Size = new System.Drawing.Size(184, 16);
			this.lblYellowMsg.TabIndex = 8;
			this.lblYellowMsg.Text = "day(s) before an assignment is due";
			this.lblYellowMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numUpDownYellow
			// 
			this.numUpDownYellow.Location = new System.Drawing.Point(192, 64);
			this.numUpDownYellow.Name = "numUpDownYellow";
			this.numUpDownYellow.Size = new System.Drawing.Size(40, 20);
			this.numUpDownYellow.TabIndex = 7;
			this.numUpDownYellow.Value = new System.Decimal(new int[] {
																		  3,
																		  0,
																		  0,
																		  0});
			this.numUpDownYellow.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumUpDownKeyPress);
			// 
			// lblYellow
			// 
			this.lblYellow.Location = new System.Drawing.Point(136, 64);
			this.lblYellow.Name = "lblYellow";
			this.lblYellow.Size = new System.Drawing.Size(48, 16);
			this.lblYellow.TabIndex = 6;
			this.lblYellow.Text = "Yellow :";
			this.lblYellow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblRedMsg
			// 
			this.lblRedMsg.Location = new System.Drawing.Point(240, 32);
			this.lblRedMsg.Name = "lblRedMsg";
			this.lblRedMsg.Size = new System.Drawing.Size(216, 16);
			this.lblRedMsg.TabIndex = 5;
			this.lblRedMsg.Text = "day(s) an assignment is due and Overdue";
			this.lblRedMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numUpDownRed
			// 
			this.numUpDownRed.Location = new System.Drawing.Point(192, 32);
			this.numUpDownRed.Name = "numUpDownRed";
			this.numUpDownRed.Size = new System.Drawing.Size(40, 20);
			this.numUpDownRed.TabIndex = 4;
			this.numUpDownRed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumUpDownKeyPress);
			// 
			// lblRed
			// 
			this.lblRed.Location = new System.Drawing.Point(144, 32);
			this.lblRed.Name = "lblRed";
			this.lblRed.Size = new System.Drawing.Size(40, 16);
			this.lblRed.TabIndex = 3;
			this.lblRed.Text = "Red :";
			this.lblRed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// grpBxTime
			// 
			this.grpBxTime.Controls.Add(this.lbltimeMsg);
			this.grpBxTime.Controls.Add(this.numUpDownTime);
			this.grpBxTime.Controls.Add(this.lblDefTime);
			this.grpBxTime.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpBxTime.Location = new System.Drawing.Point(0, 0);
			this.grpBxTime.Name = "grpBxTime";
			this.grpBxTime.Size = new System.Drawing.Size(464, 88);
			this.grpBxTime.TabIndex = 0;
			this.grpBxTime.TabStop = false;
			this.grpBxTime.Text = "Duration of time set for reminders";
			// 
			// lbltimeMsg
			// 
			this.lbltimeMsg.Location = new System.Drawing.Point(248, 32);
			this.lbltimeMsg.Name = "lbltimeMsg";
			this.lbltimeMsg.Size = new System.Drawing.Size(40, 16);
			this.lbltimeMsg.TabIndex = 2;
			this.lbltimeMsg.Text = "day(s)";
			this.lbltimeMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numUpDownTime
			// 
			this.numUpDownTime.Location = new System.Drawing.Point(192, 32);
			this.numUpDownTime.Name = "numUpDownTime";
			this.numUpDownTime.Size = new System.Drawing.Size(40, 20);
			this.numUpDownTime.TabIndex = 1;
			this.numUpDownTime.Value = new System.Decimal(new int[] {
																		14,
																		0,
																		0,
																		0});
			this.numUpDownTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumUpDownKeyPress);
			// 
			// lblDefTime
			// 
			this.lblDefTime.Location = new System.Drawing.Point(8, 32);
			this.lblDefTime.Name = "lblDefTime";
			this.lblDefTime.Size = new System.Drawing.Size(175, 23);
			this.lblDefTime.TabIndex = 0;
			this.lblDefTime.Text = "Duration of time set for reminders:";
			this.lblDefTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnOk);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 286);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(472, 40);
			this.pnlButtons.TabIndex = 1;
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Bitmap Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg";
			this.openFileDialog.InitialDirectory = "C:\\Program Files\\Microsoft Visual Studio .NET 2003\\Common7\\IDE\\Templates\\Backgr" +
				"oundTemplates";
			// 
			// InformationPopUp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(472, 326);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.pnlButtons);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InformationPopUp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Options";
			this.Load += new System.EventHandler(this.OnInformationPopUpLoad);
			this.tabControl1.ResumeLayout(false);
			this.tpName.ResumeLayout(false);
			this.tpPen.ResumeLayout(false);
			this.tpBkgrdImage.ResumeLayout(false);
			this.pnlPicBx.ResumeLayout(false);
			this.tpRemainders.ResumeLayout(false);
			this.grpBxColor.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numUpDownYellow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUpDownRed)).EndInit();
			this.grpBxTime.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numUpDownTime)).EndInit();
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#region event handlers
		/// <summary>
		/// The steps run in a fixed order: name check, image copy, red/yellow check, XML rewrite,
		/// then SaveData. Because the copy comes before the red/yellow check, an image is still
		/// copied when the dates are rejected.
		/// </summary>
		private void OnBtnOkClick(object sender, System.EventArgs e)
		{
			// A name that is empty or only whitespace switches to the Name tab and stops the save
			// before anything is touched.
			if(this.txtName.Text.Trim().Equals(string.Empty))
			{
				tabControl1.SelectedTab = tpName;
				MessageBox.Show("Please enter User Name", "ElneDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtName.Focus();
				return;
			}
			else
			{
				if(!txtBkgrdFile.Text.Trim().Equals(String.Empty))
				{
					string	strPicFilePath			= this.txtBkgrdFile.Text.Trim();
					// Both separators are accepted, and the last piece is the file name. For
					// example, "C:/a\b.bmp" splits into "C:", "a" and "b.bmp". A path ending in a
					// separator yields an empty name.
					string[] strArrPicFilePath		= strPicFilePath.Split('\\', '/');
					string strPicFile				= strArrPicFilePath[strArrPicFilePath.Length-1];
					// The chosen image is copied into the Templates\BackgroundTemplates folder
					// under the startup path, and only the file name goes to Config.xml. If a file
					// of that name is already there it is left as it is, even when its contents
					// differ. For example, picking D:\pics\sky.jpg stores "sky.jpg".
					if(!File.Exists(Application.StartupPath+"\\Templates\\BackgroundTemplates\\"+strPicFile))
						File.Copy(strPicFilePath, Application.StartupPath+"\\Templates\\BackgroundTemplates\\"+strPicFile, true);					
				}

				// Red must be strictly lower than yellow, because red covers due and overdue items
				// and yellow covers the days before them. Equal values are rejected too, e.g. red
				// 3 with yellow 3.
				if(numUpDownRed.Value >= numUpDownYellow.Value)
				{
					tabControl1.SelectedTab = tpRemainders;
					MessageBox.Show("Please give valid dates", "ElneDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
					numUpDownRed.Focus();
					return;
				}

				XmlTextReader	XmlReader	= new XmlTextReader(Application.StartupPath+CONFIG_FILE);
				XmlReader.XmlResolver		= null;
				XmlDocument		XmlEdtr		= new XmlDocument();
				// The file is read through its own reader so that XmlResolver can be set to null,
				// which stops DTDs and external entities from being fetched while it loads.
				XmlEdtr.Load(XmlReader);
				XmlElement element = XmlEdtr.DocumentElement;
				foreach( XmlNode node in element.ChildNodes)
				{
					// Each child element is matched by the text of its first attribute and updated
					// through its second, so the file must keep that attribute order. An element
					// with fewer than two attributes throws here.
					if(node.Attributes[0].InnerXml == USER_NAME)
						node.Attributes[1].Value = txtName.Text.Trim();
					else if(node.Attributes[0].InnerXml == EMAIL)
						node.Attributes[1].Value = txtEmail.Text.Trim();
					else if(node.Attributes[0].InnerXml == COMPANY)
						node.Attributes[1].Value = this.txtCompany.Text.Trim();
					else if(node.Attributes[0].InnerXml == PORT_NO)
						node.Attributes[1].Value = txtComPortNo.Text.Trim();
					else if(node.Attributes[0].InnerXml == IMG_FILE)
					{
						// This repeats the split used for the copy. An empty box gives a
						// one-element array holding "", so the stored image name becomes empty.
						string strImgFileName			= this.txtBkgrdFile.Text.Trim();
						string[] strArrImgFileName		= strImgFileName.Split('\\', '/');
						string strImgFile				= strArrImgFileName[strArrImgFileName.Length-1];
						node.Attributes[1].Value		= strImgFile;
						break;
					}
				}
				// The reader must be closed before the writer opens the same path, or the file is
				// still locked. The read-only flag is cleared so the overwrite can succeed.
				XmlReader.Close();
				File.SetAttributes(Application.StartupPath+CONFIG_FILE, FileAttributes.Normal);
				// The document is written back as UTF-8 over the same path it was read from.
				XmlTextWriter	XmlWriter	= new XmlTextWriter(Application.StartupPath+CONFIG_FILE, System.Text.UTF8Encoding.UTF8);
				XmlEdtr.Save(XmlWriter);
				// The reminder values go to DataAccess, not to Config.xml. This runs after the XML
				// save, so a failure here leaves the XML already written.
				SaveData();
				XmlWriter.Close();

				// Setting DialogResult on a form shown with ShowDialog closes it.
				this.DialogResult = DialogResult.OK;
			}
		}

		private void OnBtnCancelClick(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// The chosen path is only placed in the box. The picture box is not refreshed until
		/// Preview is clicked.
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog.ShowDialog()==DialogResult.OK)
				this.txtBkgrdFile.Text = openFileDialog.FileName;
		}

		private void OnInformationPopUpLoad(object sender, System.EventArgs e)
		{
			XmlTextReader		XmlReader	= new XmlTextReader(Application.StartupPath+CONFIG_FILE);
			XmlReader.XmlResolver			= null;
			XmlDocument			XmlEdtr		= new XmlDocument();
			XmlEdtr.Load(XmlReader);
			XmlElement element = XmlEdtr.DocumentElement;
			foreach( XmlNode node in element.ChildNodes)
			{
				// This uses the same attribute-position rule as the save loop: attribute 0 names
				// the setting and attribute 1 holds its value.
				if(node.Attributes[0].InnerXml == USER_NAME)
					txtName.Text		= node.Attributes[1].Value;
				else if(node.Attributes[0].InnerXml == EMAIL)
					txtEmail.Text		= node.Attributes[1].Value;
				else if(node.Attributes[0].InnerXml == COMPANY)
					txtCompany.Text		= node.Attributes[1].Value;
				else if(node.Attributes[0].InnerXml == PORT_NO)
					txtComPortNo.Text	= node.Attributes[1].Value;
				else if(node.Attributes[0].InnerXml == IMG_FILE)
				{
					// Loading stops at the image entry and puts the stored picture, in the
					// Templates\BackgroundTemplates folder, into txtBkgrdFile when it is there.
					// Path.Combine gives the picture box a path that the native image loader reads.
					string picture	= Path.Combine(Application.StartupPath, "Templates", "BackgroundTemplates", node.Attributes[1].Value.Trim());
					if(File.Exists(picture))
						txtBkgrdFile.Text	= picture;
					break;
				}
			}
			// Closed here so that OK can write the file again.
			XmlReader.Close();

			// This call reuses the preview handler, and is made only when the box holds a name.
			if(!txtBkgrdFile.Text.Trim().Equals(string.Empty))
				OnBtnPicPreviewClick(this, EventArgs.Empty);
			// This runs last so that dtReminConfig is filled before the user can press OK and
			// reach SaveData.
			PopulateData();
		}

		/// <summary>
		/// An empty box passes without checks. Unlike the other handlers, the text is tested
		/// untrimmed, so surrounding spaces make File.Exists and the extension test see a different
		/// name.
		/// </summary>
		private void OnTxtBkgrdFileLostFocus(object sender, System.EventArgs e)
		{
			if(!txtBkgrdFile.Text.Equals(string.Empty))
			{
				// A missing file and a wrong extension get the same message and reset. The box is
				// cleared, the preview is emptied, and the picture box shrinks back to the panel's
				// size.
				if(!File.Exists(txtBkgrdFile.Text))
				{
					MessageBox.Show("Please enter valid file name", "ElneDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
					txtBkgrdFile.Text			= string.Empty;
					picBxPreview.Image			= null;
					picBxPreview.Size			= pnlPicBx.Size;
					txtBkgrdFile.Focus();
					return;
				}
				// The extension test ignores case, so a name ending in ".JPG" passes as ".jpg" does.
				if((!txtBkgrdFile.Text.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase)) && (!txtBkgrdFile.Text.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase)) )
				{
					MessageBox.Show("Please enter valid file name", "ElneDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
					txtBkgrdFile.Text			= string.Empty;
					picBxPreview.Image			= null;
					picBxPreview.Size			= pnlPicBx.Size;
					txtBkgrdFile.Focus();
					return;
				}
			}
		}

		private void OnBtnPicPreviewClick(object sender, System.EventArgs e)
		{
			if(!txtBkgrdFile.Text.Trim().Equals(string.Empty))
			{
				// The old image is released from the picture box before the new file is opened.
				picBxPreview.Image			= null;
				// A copy of the picture is shown and the file closed: under Mono a picture box sized
				// to a picture read straight from its file draws nothing.
				using (Image picture = Image.FromFile(txtBkgrdFile.Text))
					picBxPreview.Image		= new Bitmap(picture);
				// The picture box is sized to the image so the auto-scrolling panel can scroll
				// over a larger picture.
				picBxPreview.Size			= picBxPreview.Image.Size;
			}
			else
			{
				// This branch is reached only when the box is empty or all whitespace. Resetting
				// the picture box to the panel's size removes the panel's scrollbars.
				MessageBox.Show("Please enter valid file name", "ElneDor", MessageBoxButtons.OK, MessageBoxIcon.Information);
				picBxPreview.Image			= null;
				picBxPreview.Size			= pnlPicBx.Size;
				txtBkgrdFile.Text			= string.Empty;
				txtBkgrdFile.Focus();
				return;
			}
		}

		private void OnTxtComPortNoKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			int charValue	= e.KeyChar;
			// Only the digits '0' to '9' (character codes 48 to 57) are let through. Backspace and
			// every other key are swallowed, so text can still arrive by pasting.
			if((charValue>=48)&&(charValue<=57))
				e.Handled	= false;
			else
				e.Handled	= true;
		}

		private void OnNumUpDownKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Typed keys are discarded, so the reminder values can change only through the spin
			// arrows and stay within the control's Minimum and Maximum.
			e.Handled = true;
		}
		#endregion
		#region user functions
		/// <summary>
		/// NumericUpDown throws ArgumentOutOfRangeException when a value falls outside Minimum and
		/// Maximum. The designer sets neither, so the defaults of 0 and 100 apply, and a stored
		/// value such as 120 would make loading fail.
		/// </summary>
		private void PopulateData()
		{
			/* Data of name, value table
				1. DefalutTimeAlerts
				2. DefalultRedColorAlert
				3. DefalultYellowColorAlert*/
			
			dtReminConfig = DataAccess.GetRemaindersConfiguration();
			// Rows are read by position: 0 is the reminder days, 1 is red and 2 is yellow. The
			// table must hold at least three rows in this order.
			numUpDownTime.Value		= Convert.ToDecimal(dtReminConfig.Rows[0]["Value"]);
			// Red and yellow are loaded without the red-below-yellow check. A stored pair such as
			// red 3 and yellow 2 shows as is and is rejected only when OK is pressed.
			numUpDownRed.Value		= Convert.ToDecimal(dtReminConfig.Rows[1]["Value"]);
			numUpDownYellow.Value	= Convert.ToDecimal(dtReminConfig.Rows[2]["Value"]);
		}

		/// <summary>
		/// Changes are measured against the table fetched at load time, not against the store's
		/// current contents. Each value is sent as its decimal text, e.g. a spinner at 14 sends
		/// "14", under the names listed in the block comment.
		/// </summary>
		private void SaveData()
		{
			/* Data of name, value table
				1. DefalutTimeAlerts
				2. DefalultRedColorAlert
				3. DefalultYellowColorAlert*/
			
			if(numUpDownTime.Value != Convert.ToDecimal(dtReminConfig.Rows[0]["Value"]))
				DataAccess.UpdateRemaindersConfig("DefalutTimeAlerts", numUpDownTime.Value.ToString());
			// A value is written back only when it differs from what was loaded, so unchanged
			// settings cause no update.
			if(numUpDownRed.Value != Convert.ToDecimal(dtReminConfig.Rows[1]["Value"]))
				DataAccess.UpdateRemaindersConfig("DefalultRedColorAlert", numUpDownRed.Value.ToString());
			if(numUpDownYellow.Value != Convert.ToDecimal(dtReminConfig.Rows[2]["Value"]))
				DataAccess.UpdateRemaindersConfig("DefalultYellowColorAlert", numUpDownYellow.Value.ToString());
		}
		#endregion
	}
}
