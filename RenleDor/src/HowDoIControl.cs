/*
 * Start-page user control: ten tutorial buttons sit on buttonsPnl, which topPanel clips. Each
 * button click resets their colors, highlights the clicked one and shows a page from the Tutorial
 * folder in webControl in place of the picture. Three link labels raise Navigate with a
 * StartPageEventArgs pairing a NavEventType and a string, and another opens the help file; errors
 * in these four go to ErrorReportForm. The up/down picture scrolls buttonsPnl by 30 pixels, with
 * its Tag, its image and the lastTop and lastBottom fields changing together. Load sets the
 * background and a blank page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CalvaZo;
using AlroNor;

namespace RenleDor
{
	/// <summary>
	/// Start-page panel. The tutorial buttons show local pages in webControl, and the links raise
	/// Navigate or open the help file.
	/// </summary>
	public class HowDoIControl  : UserControl
	{
		/// <summary>
		/// Raised by lnkPenScanner, lnkElneDor and lnkGettingStarted with LoadControl, LoadUrl and
		/// LoadStartPage in turn; what happens next is up to the subscriber, since this control
		/// only passes the string along.
		/// </summary>
		public event NavEventHandler Navigate;

		/// <summary>
		/// Sized 288 by 350 inside topPanel, which is only 278 high, so everything below 278,
		/// including flashCardsBtn at 278..300, stays hidden until a scroll step moves the panel
		/// up.
		/// </summary>
		private System.Windows.Forms.Panel buttonsPnl;
		private System.Windows.Forms.Button termBtn;
		private System.Windows.Forms.Button ClassBtn;
		private System.Windows.Forms.Button FactBtn;
		private System.Windows.Forms.Button ReferenceBtn;
		private System.Windows.Forms.Button flashCardsBtn;
		private System.Windows.Forms.Button ClassNotesBtn;
		private System.Windows.Forms.Button outlineBtn;
		private System.Windows.Forms.Button AssignmentBtn;
		private System.Windows.Forms.Button wpDocBtn;
		private System.Windows.Forms.Button AddFactOrRefIntoDocBtn;
		private System.Windows.Forms.LinkLabel lnkHowDoI;
		private System.Windows.Forms.LinkLabel lnkPenScanner;
		private System.Windows.Forms.LinkLabel lnkHelp;
		private System.Windows.Forms.LinkLabel lnkElneDor;
		private System.Windows.Forms.PictureBox elneDorPicBx;
		private System.Windows.Forms.Label lblToday;
		private System.Windows.Forms.LinkLabel lnkGettingStarted;
		/// <summary>
		/// Starts hidden and is shown by the first tutorial button click; nothing in this class
		/// hides it again.
		/// </summary>
		private WebControl webControl;
		private System.Windows.Forms.Panel upDownPnl;
		private System.Windows.Forms.Panel topPanel;
		/// <summary>
		/// Its Tag starts as "down" in InitializeComponent and is the only state OnUpDownPicBxClick
		/// reads to pick a direction; its first image comes from the resources, not from
		/// UpDownImgList.
		/// </summary>
		private System.Windows.Forms.PictureBox upDownPicBx;
		private System.Windows.Forms.ImageList UpDownImgList;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Scroll window over buttonsPnl, in buttonsPnl coordinates. It starts at termBtn's top (8)
		/// and spans 270 pixels, ending at 278, the height of topPanel, which clips buttonsPnl.
		/// </summary>
		private int lastTop = 8;
		/// <summary>
		/// Both change only in OnUpDownPicBxClick, together with buttonsPnl.Top, so lastTop stays 8
		/// plus buttonsPnl.Top and lastBottom stays 278 minus it: Top 0 gives 8 and 278, Top -30
		/// gives -22 and 308.
		/// </summary>
		private int lastBottom = 8 + 270;

		/// <summary>
		/// Layout, colors and all event wiring come from InitializeComponent; the background bitmap
		/// and the first page are set later, in the Load handler.
		/// </summary>
		public HowDoIControl()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
			// Replaces the placeholder date set in InitializeComponent with the current date, in
			// the long date format of the current culture.
			lblToday.Text = DateTime.Now.ToLongDateString();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Detaches every handler wired in InitializeComponent before the child controls are
			// disposed.
			if( disposing )
			{
				if(this.AddFactOrRefIntoDocBtn != null)
					this.AddFactOrRefIntoDocBtn.Click -= new System.EventHandler(this.OnAddFactOrRefIntoDocBtnClick);
				if(this.wpDocBtn != null)
					this.wpDocBtn.Click -= new System.EventHandler(this.OnWpDocBtnClick);
				if(this.AssignmentBtn != null)
					this.AssignmentBtn.Click -= new System.EventHandler(this.OnAssignmentBtnClick);
				if(this.outlineBtn != null)
					this.outlineBtn.Click -= new System.EventHandler(this.OnOutlineBtnClick);
				if(this.ClassNotesBtn != null)
					this.ClassNotesBtn.Click -= new System.EventHandler(this.OnClassNotesBtnClick);
				if(this.flashCardsBtn != null)
					this.flashCardsBtn.Click -= new System.EventHandler(this.OnFlashCardsBtnClick);
				if(this.ReferenceBtn != null)
					this.ReferenceBtn.Click -= new System.EventHandler(this.OnReferenceBtnClick);
				if(this.FactBtn != null)
					this.FactBtn.Click -= new System.EventHandler(this.OnFactBtnClick);
				if(this.ClassBtn != null)
					this.ClassBtn.Click -= new System.EventHandler(this.OnClassBtnClick);
				if(this.termBtn != null)
					this.termBtn.Click -= new System.EventHandler(this.OnTermBtnClick);
				if(this.lnkPenScanner != null)
					this.lnkPenScanner.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPenScanner_LinkClicked);
				if(this.lnkHelp != null)
					this.lnkHelp.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHelp_LinkClicked);
				if(this.lnkElneDor != null)
					this.lnkElneDor.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkElneDor_LinkClicked);
				if(this.lnkGettingStarted != null)
					this.lnkGettingStarted.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkGettingStarted_LinkClicked);
				if(this.upDownPicBx != null)
					this.upDownPicBx.Click -= new System.EventHandler(this.OnUpDownPicBxClick);
				if(this != null)
					this.Load -= new System.EventHandler(this.OnHowDoIControlLoad);

				// UpDownImgList is the one component created with components as its container, so
				// this call disposes the image list.
				if(this.components != null)
					this.components.Dispose();
			}
			// Runs after the handlers are detached, so the controls are disposed last.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HowDoIControl));
			this.buttonsPnl = new System.Windows.Forms.Panel();
			this.AddFactOrRefIntoDocBtn = new System.Windows.Forms.Button();
			this.wpDocBtn = new System.Windows.Forms.Button();
			this.AssignmentBtn = new System.Windows.Forms.Button();
			this.outlineBtn = new System.Windows.Forms.Button();
			this.ClassNotesBtn = new System.Windows.Forms.Button();
			this.flashCardsBtn = new System.Windows.Forms.Button();
			this.ReferenceBtn = new System.Windows.Forms.Button();
			this.FactBtn = new System.Windows.Forms.Button();
			this.ClassBtn = new System.Windows.Forms.Button();
			this.termBtn = new System.Windows.Forms.Button();
			this.lnkHowDoI = new System.Windows.Forms.LinkLabel();
			this.lnkPenScanner = new System.Windows.Forms.LinkLabel();
			this.lnkHelp = new System.Windows.Forms.LinkLabel();
			this.lnkElneDor = new System.Windows.Forms.LinkLabel();
			this.elneDorPicBx = new System.Windows.Forms.PictureBox();
			this.lblToday = new System.Windows.Forms.Label();
			this.lnkGettingStarted = new System.Windows.Forms.LinkLabel();
			this.webControl = new RenleDor.WebControl();
			this.upDownPnl = new System.Windows.Forms.Panel();
			this.upDownPicBx = new System.Windows.Forms.PictureBox();
			this.topPanel = new System.Windows.Forms.Panel();
			this.UpDownImgList = new System.Windows.Forms.ImageList(this.components);
			this.buttonsPnl.SuspendLayout();
			this.upDownPnl.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonsPnl
			// 
			this.buttonsPnl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(144)), ((System.Byte)(196)));			
			this.buttonsPnl.Controls.Add(this.AddFactOrRefIntoDocBtn);
			this.buttonsPnl.Controls.Add(this.wpDocBtn);
			this.buttonsPnl.Controls.Add(this.AssignmentBtn);
			this.buttonsPnl.Controls.Add(this.outlineBtn);
			this.buttonsPnl.Controls.Add(this.ClassNotesBtn);
			this.buttonsPnl.Controls.Add(this.flashCardsBtn);
			this.buttonsPnl.Controls.Add(this.ReferenceBtn);
			this.buttonsPnl.Controls.Add(this.FactBtn);
			this.buttonsPnl.Controls.Add(this.ClassBtn);
			this.buttonsPnl.Controls.Add(this.termBtn);
			this.buttonsPnl.Location = new System.Drawing.Point(0, 0);
			this.buttonsPnl.Name = "buttonsPnl";
			this.buttonsPnl.Size = new System.Drawing.Size(288, 350);
			this.buttonsPnl.TabIndex = 0;
			// 
			// AddFactOrRefIntoDocBtn
			// 
			this.AddFactOrRefIntoDocBtn.Location = new System.Drawing.Point(24, 248);
			this.AddFactOrRefIntoDocBtn.Name = "AddFactOrRefIntoDocBtn";
			this.AddFactOrRefIntoDocBtn.Size = new System.Drawing.Size(250, 22);
			this.AddFactOrRefIntoDocBtn.TabIndex = 9;
			this.AddFactOrRefIntoDocBtn.Text = "Insert a Fact or Reference into a Document";
			this.AddFactOrRefIntoDocBtn.Click += new System.EventHandler(this.OnAddFactOrRefIntoDocBtnClick);
			// 
			// wpDocBtn
			// 
			this.wpDocBtn.Location = new System.Drawing.Point(24, 218);
			this.wpDocBtn.Name = "wpDocBtn";
			this.wpDocBtn.Size = new System.Drawing.Size(250, 22);
			this.wpDocBtn.TabIndex = 8;
			this.wpDocBtn.Text = "Create a Word Processor Document";
			this.wpDocBtn.Click += new System.EventHandler(this.OnWpDocBtnClick);
			// 
			// AssignmentBtn
			// 
			this.AssignmentBtn.Location = new System.Drawing.Point(24, 68);
			this.AssignmentBtn.Name = "AssignmentBtn";
			this.AssignmentBtn.Size = new System.Drawing.Size(250, 22);
			this.AssignmentBtn.TabIndex = 7;
			this.AssignmentBtn.Text = "Add an Assignment";
			this.AssignmentBtn.Click += new System.EventHandler(this.OnAssignmentBtnClick);
			// 
			// outlineBtn
			// 
			this.outlineBtn.Location = new System.Drawing.Point(24, 188);
			this.outlineBtn.Name = "outlineBtn";
			this.outlineBtn.Size = new System.Drawing.Size(250, 22);
			this.outlineBtn.TabIndex = 6;
			this.outlineBtn.Text = "Create an Outline";
			this.outlineBtn.Click += new System.EventHandler(this.OnOutlineBtnClick);
			// 
			// ClassNotesBtn
			// 
			this.ClassNotesBtn.Location = new System.Drawing.Point(24, 98);
			this.ClassNotesBtn.Name = "ClassNotesBtn";
			this.ClassNotesBtn.Size = new System.Drawing.Size(250, 22);
			this.ClassNotesBtn.TabIndex = 5;
			this.ClassNotesBtn.Text = "Enter Class Notes";
			this.ClassNotesBtn.Click += new System.EventHandler(this.OnClassNotesBtnClick);
			// 
			// flashCardsBtn
			// 
			this.flashCardsBtn.Location = new System.Drawing.Point(24, 278);
			this.flashCardsBtn.Name = "flashCardsBtn";
			this.flashCardsBtn.Size = new System.Drawing.Size(250, 22);
			this.flashCardsBtn.TabIndex = 4;
			this.flashCardsBtn.Text = "Create Flash Cards";
			this.flashCardsBtn.Click += new System.EventHandler(this.OnFlashCardsBtnClick);
			// 
			// ReferenceBtn
			// 
			this.ReferenceBtn.Location = new System.Drawing.Point(24, 158);
			this.ReferenceBtn.Name = "ReferenceBtn";
			this.ReferenceBtn.Size = new System.Drawing.Size(250, 22);
			this.ReferenceBtn.TabIndex = 3;
			this.ReferenceBtn.Text = "Enter a Reference into the Reference Manager";
			this.ReferenceBtn.Click += new System.EventHandler(this.OnReferenceBtnClick);
			// 
			// FactBtn
			// 
			this.FactBtn.Location = new System.Drawing.Point(24, 128);
			this.FactBtn.Name = "FactBtn";
			this.FactBtn.Size = new System.Drawing.Size(250, 22);
			this.FactBtn.TabIndex = 2;
			this.FactBtn.Text = "Enter a Fact into the Information Manager";
			this.FactBtn.Click += new System.EventHandler(this.OnFactBtnClick);
			// 
			// ClassBtn
			// 
			this.ClassBtn.Location = new System.Drawing.Point(24, 38);
			this.ClassBtn.Name = "ClassBtn";
			this.ClassBtn.Size = new System.Drawing.Size(250, 22);
			this.ClassBtn.TabIndex = 1;
			this.ClassBtn.Text = "Setup my Classes";
			this.ClassBtn.Click += new System.EventHandler(this.OnClassBtnClick);
			// 
			// termBtn
			// 
			this.termBtn.Location = new System.Drawing.Point(24, 8);
			this.termBtn.Name = "termBtn";
			this.termBtn.Size = new System.Drawing.Size(250, 22);
			this.termBtn.TabIndex = 0;
			this.termBtn.Text = "Setup a Term/Semester/Quarter";
			this.termBtn.Click += new System.EventHandler(this.OnTermBtnClick);
			// 
			// lnkHowDoI
			// 
			this.lnkHowDoI.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkHowDoI.BackColor = System.Drawing.Color.Transparent;
			this.lnkHowDoI.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkHowDoI.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkHowDoI.LinkColor = System.Drawing.Color.White;
			this.lnkHowDoI.Location = new System.Drawing.Point(19, 117);
			this.lnkHowDoI.Name = "lnkHowDoI";
			this.lnkHowDoI.Size = new System.Drawing.Size(136, 15);
			this.lnkHowDoI.TabIndex = 3;
			this.lnkHowDoI.TabStop = true;
			this.lnkHowDoI.Text = "How do I?...";
			this.lnkHowDoI.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			// 
			// lnkPenScanner
			// 
			this.lnkPenScanner.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkPenScanner.BackColor = System.Drawing.Color.Transparent;
			this.lnkPenScanner.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkPenScanner.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkPenScanner.LinkColor = System.Drawing.Color.White;
			this.lnkPenScanner.Location = new System.Drawing.Point(19, 140);
			this.lnkPenScanner.Name = "lnkPenScanner";
			this.lnkPenScanner.Size = new System.Drawing.Size(136, 15);
			this.lnkPenScanner.TabIndex = 3;
			this.lnkPenScanner.TabStop = true;
			this.lnkPenScanner.Text = "Pen Scanner";
			this.lnkPenScanner.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkPenScanner.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPenScanner_LinkClicked);
			// 
			// lnkHelp
			// 
			this.lnkHelp.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkHelp.BackColor = System.Drawing.Color.Transparent;
			this.lnkHelp.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkHelp.LinkColor = System.Drawing.Color.White;
			this.lnkHelp.Location = new System.Drawing.Point(19, 163);
			this.lnkHelp.Name = "lnkHelp";
			this.lnkHelp.Size = new System.Drawing.Size(136, 15);
			this.lnkHelp.TabIndex = 3;
			this.lnkHelp.TabStop = true;
			this.lnkHelp.Text = "Help";
			this.lnkHelp.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHelp_LinkClicked);
			// 
			// lnkElneDor
			// 
			this.lnkElneDor.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkElneDor.BackColor = System.Drawing.Color.Transparent;
			this.lnkElneDor.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkElneDor.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkElneDor.LinkColor = System.Drawing.Color.White;
			this.lnkElneDor.Location = new System.Drawing.Point(19, 186);
			this.lnkElneDor.Name = "lnkElneDor";
			this.lnkElneDor.Size = new System.Drawing.Size(136, 15);
			this.lnkElneDor.TabIndex = 3;
			this.lnkElneDor.TabStop = true;
			this.lnkElneDor.Text = "Elnedor.com";
			this.lnkElneDor.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkElneDor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkElneDor_LinkClicked);
			// 
			// elneDorPicBx
			// 
			this.elneDorPicBx.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.elneDorPicBx.Location = new System.Drawing.Point(480, 176);
			this.elneDorPicBx.Name = "elneDorPicBx";
			this.elneDorPicBx.Size = new System.Drawing.Size(304, 264);
			this.elneDorPicBx.TabIndex = 4;
			this.elneDorPicBx.TabStop = false;
			// 
			// lblToday
			// 
			this.lblToday.BackColor = System.Drawing.Color.Transparent;
			this.lblToday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblToday.Font = new System.Drawing.Font("Arial", 10F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblToday.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(112)), ((System.Byte)(185)));
			this.lblToday.Location = new System.Drawing.Point(525, 42);
			this.lblToday.Name = "lblToday";
			this.lblToday.Size = new System.Drawing.Size(264, 16);
			this.lblToday.TabIndex = 8;
			this.lblToday.Text = "Saturday, August 21, 2004";
			// 
			// lnkGettingStarted
			// 
			this.lnkGettingStarted.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkGettingStarted.BackColor = System.Drawing.Color.Transparent;
			this.lnkGettingStarted.Font = new System.Drawing.Font("Verdana", 9F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkGettingStarted.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkGettingStarted.LinkColor = System.Drawing.Color.White;
			this.lnkGettingStarted.Location = new System.Drawing.Point(19, 85);
			this.lnkGettingStarted.Name = "lnkGettingStarted";
			this.lnkGettingStarted.Size = new System.Drawing.Size(136, 15);
			this.lnkGettingStarted.TabIndex = 9;
			this.lnkGettingStarted.TabStop = true;
			this.lnkGettingStarted.Text = "Getting Started";
			this.lnkGettingStarted.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkGettingStarted.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkGettingStarted_LinkClicked);
			// 
			// webControl
			// 
			this.webControl.Location = new System.Drawing.Point(480, 176);
			this.webControl.Name = "webControl";
			this.webControl.Size = new System.Drawing.Size(304, 264);
			this.webControl.TabIndex = 0;
			this.webControl.Visible = false;
			// 
			// upDownPnl
			// 
			this.upDownPnl.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(144)), ((System.Byte)(196)));
			this.upDownPnl.Controls.Add(this.upDownPicBx);
			this.upDownPnl.Location = new System.Drawing.Point(245, 437);
			this.upDownPnl.Name = "upDownPnl";
			this.upDownPnl.Size = new System.Drawing.Size(124, 30);
			this.upDownPnl.TabIndex = 10;
			// 
			// upDownPicBx
			// 
			this.upDownPicBx.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
			this.upDownPicBx.Location = new System.Drawing.Point(64, 5);
			this.upDownPicBx.Name = "upDownPicBx";
			this.upDownPicBx.Size = new System.Drawing.Size(16, 19);
			this.upDownPicBx.TabIndex = 13;
			this.upDownPicBx.TabStop = false;
			this.upDownPicBx.Tag = "down";
			this.upDownPicBx.Click += new System.EventHandler(this.OnUpDownPicBxClick);
			// 
			// topPanel
			// 
			this.topPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(144)), ((System.Byte)(196)));
			this.topPanel.Controls.Add(this.buttonsPnl);
			this.topPanel.Location = new System.Drawing.Point(176, 160);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(288, 278);
			this.topPanel.TabIndex = 11;
			// 
			// UpDownImgList
			// 
			this.UpDownImgList.ImageSize = new System.Drawing.Size(16, 16);
			this.UpDownImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("UpDownImgList.ImageStream")));
			this.UpDownImgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// HowDoIControl
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(106)), ((System.Byte)(178)));			
			this.Controls.Add(this.upDownPnl);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.webControl);
			this.Controls.Add(this.elneDorPicBx);
			this.Controls.Add(this.lnkGettingStarted);
			this.Controls.Add(this.lblToday);
			this.Controls.Add(this.lnkHowDoI);
			this.Controls.Add(this.lnkPenScanner);
			this.Controls.Add(this.lnkHelp);
			this.Controls.Add(this.lnkElneDor);
			this.Name = "HowDoIControl";
			this.Size = new System.Drawing.Size(825, 481);
			this.Load += new System.EventHandler(this.OnHowDoIControlLoad);
			this.buttonsPnl.ResumeLayout(false);
			this.upDownPnl.ResumeLayout(false);
			this.topPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Resets every tutorial button to black, so that only the clicked one is highlighted
		/// afterwards.
		/// </summary>
		private void ApplyDefaultColor()
		{
			this.AddFactOrRefIntoDocBtn.ForeColor = Color.Black;
			this.wpDocBtn.ForeColor = Color.Black;
			this.AssignmentBtn.ForeColor = Color.Black;
			this.outlineBtn.ForeColor = Color.Black;
			this.ClassNotesBtn.ForeColor = Color.Black;
			this.flashCardsBtn.ForeColor = Color.Black;
			this.ReferenceBtn.ForeColor = Color.Black;
			this.FactBtn.ForeColor = Color.Black;
			this.ClassBtn.ForeColor = Color.Black;
			this.termBtn.ForeColor = Color.Black;
		}


		/// <summary>
		/// Loads a blank page first, so that webControl already holds a page before any button
		/// shows it.
		/// </summary>
		private void OnHowDoIControlLoad(object sender, System.EventArgs e)
		{
			// Fetched by name when the control loads; the link labels and lblToday have
			// transparent backgrounds, so they draw over this bitmap.
			this.BackgroundImage = Utils.GetBitmap("HowDoI");
			// Built the same way as the ten tutorial paths, StartupPath plus "\Tutorial\", so
			// moving that folder means changing all eleven strings.
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\Blank.htm");
		}

		private void lnkPenScanner_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Navigate has no null check. With no subscriber this throws, and the catch below
				// reports the error instead of crashing.
				Navigate(this, new StartPageEventArgs(NavEventType.LoadControl,
					"PenScanner"));
			}
			catch (Exception ex)
			{
				// Each link handler reports any exception this way, passing both the message and
				// the exception.
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void lnkHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The help file is opened from Application.StartupPath.
				Help.ShowHelp( this, Application.StartupPath + "\\elnedor.chm" );
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void lnkElneDor_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The URL is only passed on as LoadUrl; this control does not open it itself.
				Navigate(this, new StartPageEventArgs(NavEventType.LoadUrl,
                    "http://www.elnedor.com"));
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void lnkGettingStarted_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// LoadStartPage carries the same text the link shows as its string.
				Navigate(this, new StartPageEventArgs(NavEventType.LoadStartPage, 
					"Getting Started"));
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Each tutorial button highlights itself, then replaces the picture with webControl. Both
		/// share the same location and size, so webControl takes the picture's place. The page is
		/// read from the Tutorial folder under the startup path.
		/// </summary>
		private void OnTermBtnClick(object sender, System.EventArgs e)
		{
			// Resetting must come before the highlight: the other order would turn this button
			// black again, leaving no button white.
			ApplyDefaultColor();
			this.termBtn.ForeColor = Color.White;
			// The picture is never shown again in this class, so after the first click webControl
			// stays in its place.
			if(this.elneDorPicBx.Visible)
				this.elneDorPicBx.Visible = false;
			// Visible is set on every click, and NavigateTo runs even when the clicked button's
			// page is already shown.
			this.webControl.Visible = true;
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\term.htm");
		}

		private void OnClassBtnClick(object sender, System.EventArgs e)
		{
			ApplyDefaultColor();
			this.ClassBtn.ForeColor = Color.White;
			if(this.elneDorPicBx.Visible)
				this.elneDorPicBx.Visible = false;
			this.webControl.Visible = true;
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\Class.htm");
		}

		private void OnFactBtnClick(object sender, System.EventArgs e)
		{
			ApplyDefaultColor();
			this.FactBtn.ForeColor = Color.White;
			if(this.elneDorPicBx.Visible)
				this.elneDorPicBx.Visible = false;
			this.webControl.Visible = true;
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\Fact.htm");
		}

		private void OnReferenceBtnClick(object sender, System.EventArgs e)
		{
			ApplyDefaultColor();
			this.ReferenceBtn.ForeColor = Color.White;
			if(this.elneDorPicBx.Visible)
				this.elneDorPicBx.Visible = false;
			this.webControl.Visible = true;
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\Reference.htm");
		}

		private void OnFlashCardsBtnClick(object sender, System.EventArgs e)
		{
			ApplyDefaultColor();
			this.flashCardsBtn.ForeColor = Color.White;
			if(this.elneDorPicBx.Visible)
				this.elneDorPicBx.Visible = false;
			this.webControl.Visible = true;
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\FlashCards.htm");
		}

		private void OnClassNotesBtnClick(object sender, System.EventArgs e)
		{
			ApplyDefaultColor();
			this.ClassNotesBtn.ForeColor = Color.White;
			if(this.elneDorPicBx.Visible)
				this.elneDorPicBx.Visible = false;
			this.webControl.Visible = true;
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\ClassNotes.htm");
		}

		private void OnOutlineBtnClick(object sender, System.EventArgs e)
		{
			ApplyDefaultColor();
			this.outlineBtn.ForeColor = Color.White;
			if(this.elneDorPicBx.Visible)
				this.elneDorPicBx.Visible = false;
			this.webControl.Visible = true;
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\Outline.htm");
		}

		private void OnAssignmentBtnClick(object sender, System.EventArgs e)
		{
			ApplyDefaultColor();
			this.AssignmentBtn.ForeColor = Color.White;
			if(this.elneDorPicBx.Visible)
				this.elneDorPicBx.Visible = false;
			this.webControl.Visible = true;
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\Assignment.htm");
		}

		private void OnWpDocBtnClick(object sender, System.EventArgs e)
		{
			ApplyDefaultColor();
			this.wpDocBtn.ForeColor = Color.White;
			if(this.elneDorPicBx.Visible)
				this.elneDorPicBx.Visible = false;
			this.webControl.Visible = true;
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\WPDoc.htm");
		}

		private void OnAddFactOrRefIntoDocBtnClick(object sender, System.EventArgs e)
		{
			ApplyDefaultColor();
			this.AddFactOrRefIntoDocBtn.ForeColor = Color.White;
			if(this.elneDorPicBx.Visible)
				this.elneDorPicBx.Visible = false;
			this.webControl.Visible = true;
			// The page name differs from the button name here: this button loads Association.htm.
			this.webControl.NavigateTo(Application.StartupPath + "\\Tutorial\\Association.htm");
		}

		/// <summary>
		/// Scrolls buttonsPnl by one 30-pixel step inside topPanel. The Tag toggles between "down"
		/// and "Up", so only one step each way is possible. With the shown layout, flashCardsBtn's
		/// bottom is 300 and the window ends at 278, so one step down moves buttonsPnl.Top to -30
		/// and the window to -22..308. One step up restores 8..278.
		/// </summary>
		private void OnUpDownPicBxClick(object sender, System.EventArgs e)
		{
			// Any Tag other than "down", including "Up", takes the scroll-up branch.
			if(this.upDownPicBx.Tag.ToString().Equals("down"))
			{
				// Button Top and Bottom are relative to buttonsPnl and never change here. Only the
				// tracked window moves, so this compares the last button against the window's
				// current end.
				if(this.flashCardsBtn.Bottom > lastBottom)
				{
					// A negative Top shifts the panel up inside topPanel: going from 0 to -30,
					// flashCardsBtn moves from 278..300 to 248..270 in topPanel and comes into
					// view, while termBtn at 8 moves to -22 and is hidden.
					this.buttonsPnl.Top = this.buttonsPnl.Top - 30;
					lastBottom = lastBottom + 30;
					lastTop = lastTop - 30;
					// Image index 1 is shown while scrolled down, and index 0 while at the top.
					this.upDownPicBx.Image = this.UpDownImgList.Images[1];
					this.upDownPicBx.Tag = "Up";
				}
			}
			else
			{
				// The window moves back only while it starts above termBtn, that is, after a step
				// down.
				if(this.termBtn.Top > lastTop)
				{
					// Top returns to 0 and lastTop to 8; on a repeat click the check above fails
					// because termBtn.Top 8 is not greater than 8, so the panel never moves below
					// its starting place.
					this.buttonsPnl.Top = this.buttonsPnl.Top + 30;
					lastTop = lastTop + 30 ;
					lastBottom = lastBottom - 30;
					this.upDownPicBx.Image = this.UpDownImgList.Images[0];
					this.upDownPicBx.Tag = "down";
				}
				
			}
		}

		#endregion
	}
}
