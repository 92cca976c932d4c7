/*
 * A start-page user control with a background picture, a column of link labels and a label showing
 * today's date. Two links act locally: one swaps the background image and one opens the help file.
 * The other three raise Navigate with a StartPageEventArgs that pairs a NavEventType with a name
 * or address, and the subscriber decides what to show. LoadBitmap lets the host set the background
 * by name through Utils.GetBitmap. LoadBitmap and each link handler catch exceptions and report
 * them through ErrorReportForm.ShowDialog instead of rethrowing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CalvaZo;


namespace RenleDor
{
	/// <summary>
	/// Start panel whose links either act locally or raise Navigate for the host to switch content.
	/// </summary>
	public class BitmapControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.LinkLabel lnkHowDoI;
		private System.Windows.Forms.LinkLabel lnkPenScanner;
		private System.Windows.Forms.LinkLabel lnkHelp;
		private System.Windows.Forms.LinkLabel lnkElneDor;
		private System.Windows.Forms.Label lblToday;
		private System.Windows.Forms.LinkLabel lnkGettingStarted;
		/// <summary>
		/// Raised only by the How Do I, Elnedor.com and Getting Started links; a subscriber reads
		/// the NavEventType in the arguments to choose what to load.
		/// </summary>
		public event NavEventHandler Navigate;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public BitmapControl()
		{
			// This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

			// Replaces the designer's fixed sample date, so the label shows the machine's current
			// date in its long local format once, at construction; it is not refreshed if the
			// control stays open past midnight.
			this.lblToday.Text = System.DateTime.Now.ToLongDateString();		
		}

		/// <summary>
		/// Failures are shown in a dialog and not rethrown, so the caller cannot tell whether the
		/// image changed.
		/// </summary>
		public void LoadBitmap(string  name) 
		{
			try 
			{
				// When Utils.GetBitmap returns null the current background is kept rather than
				// cleared.
				Bitmap bitmap = Utils.GetBitmap(name);
                if (bitmap != null)
                {
                    this.BackgroundImage = bitmap;
                }

			}
			catch (Exception e) 
			{
				ErrorReportForm.ShowDialog(e.Message,e);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is true, the designer's components container is released here, and
			// the base class then handles the control itself.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lnkHowDoI = new System.Windows.Forms.LinkLabel();
			this.lnkPenScanner = new System.Windows.Forms.LinkLabel();
			this.lnkHelp = new System.Windows.Forms.LinkLabel();
			this.lnkElneDor = new System.Windows.Forms.LinkLabel();
			this.lblToday = new System.Windows.Forms.Label();
			this.lnkGettingStarted = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// lnkHowDoI
			// 
			this.lnkHowDoI.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkHowDoI.BackColor = System.Drawing.Color.Transparent;
			this.lnkHowDoI.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkHowDoI.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkHowDoI.LinkColor = System.Drawing.Color.White;
			this.lnkHowDoI.Location = new System.Drawing.Point(19, 117);
			this.lnkHowDoI.Name = "lnkHowDoI";
			this.lnkHowDoI.Size = new System.Drawing.Size(136, 15);
			this.lnkHowDoI.TabIndex = 6;
			this.lnkHowDoI.TabStop = true;
			this.lnkHowDoI.Text = "How do I?...";
			this.lnkHowDoI.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkHowDoI.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHowDoI_LinkClicked);
			// 
			// lnkPenScanner
			// 
			this.lnkPenScanner.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkPenScanner.BackColor = System.Drawing.Color.Transparent;
			this.lnkPenScanner.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkPenScanner.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkPenScanner.LinkColor = System.Drawing.Color.White;
			this.lnkPenScanner.Location = new System.Drawing.Point(19, 140);
			this.lnkPenScanner.Name = "lnkPenScanner";
			this.lnkPenScanner.Size = new System.Drawing.Size(136, 15);
			this.lnkPenScanner.TabIndex = 7;
			this.lnkPenScanner.TabStop = true;
			this.lnkPenScanner.Text = "Pen Scanner";
			this.lnkPenScanner.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkPenScanner.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPenScanner_LinkClicked);
			// 
			// lnkHelp
			// 
			this.lnkHelp.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkHelp.BackColor = System.Drawing.Color.Transparent;
			this.lnkHelp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkHelp.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkHelp.LinkColor = System.Drawing.Color.White;
			this.lnkHelp.Location = new System.Drawing.Point(19, 163);
			this.lnkHelp.Name = "lnkHelp";
			this.lnkHelp.Size = new System.Drawing.Size(136, 15);
			this.lnkHelp.TabIndex = 4;
			this.lnkHelp.TabStop = true;
			this.lnkHelp.Text = "Help";
			this.lnkHelp.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHelp_LinkClicked);
			// 
			// lnkElneDor
			// 
			this.lnkElneDor.ActiveLinkColor = System.Drawing.Color.Yellow;
			this.lnkElneDor.BackColor = System.Drawing.Color.Transparent;
			this.lnkElneDor.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkElneDor.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lnkElneDor.LinkColor = System.Drawing.Color.White;
			this.lnkElneDor.Location = new System.Drawing.Point(19, 186);
			this.lnkElneDor.Name = "lnkElneDor";
			this.lnkElneDor.Size = new System.Drawing.Size(136, 15);
			this.lnkElneDor.TabIndex = 5;
			this.lnkElneDor.TabStop = true;
			this.lnkElneDor.Text = "Elnedor.com";
			this.lnkElneDor.VisitedLinkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.lnkElneDor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkElneDor_LinkClicked);
			// 
			// lblToday
			// 
			this.lblToday.BackColor = System.Drawing.Color.Transparent;
			this.lblToday.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblToday.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			this.lnkGettingStarted.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			// BitmapControl
			// 
			this.Controls.Add(this.lnkGettingStarted);
			this.Controls.Add(this.lblToday);
			this.Controls.Add(this.lnkHowDoI);
			this.Controls.Add(this.lnkPenScanner);
			this.Controls.Add(this.lnkHelp);
			this.Controls.Add(this.lnkElneDor);
			this.Name = "BitmapControl";
			this.Size = new System.Drawing.Size(824, 481);
			this.ResumeLayout(false);

		}
		#endregion

		private void lnkHowDoI_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Navigate has no null check; with no subscriber this throws, and the catch turns
				// that into an error dialog.
				Navigate(this,new StartPageEventArgs(NavEventType.LoadHowDoIControl,"HowDoI"));			
			}
			catch (Exception ex) 
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		private void lnkPenScanner_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Wraps the returned image in a new Bitmap, so a null from GetBitmap throws here
				// and lands in the error dialog instead of being skipped as in LoadBitmap.
				this.BackgroundImage = new Bitmap(Utils.GetBitmap("PenScanner"));
			}
			catch (Exception ex) 
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		private void lnkHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The help file is opened from Application.StartupPath.
				System.Windows.Forms.Help.ShowHelp(this,Application.StartupPath + "\\elnedor.chm");
			}
			catch (Exception ex) 
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		private void lnkElneDor_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// LoadUrl carries a web address as its payload, where the other event types carry
				// a page name.
				Navigate(this,new StartPageEventArgs(NavEventType.LoadUrl,"http://www.elnedor.com"));
			}
			catch (Exception ex) 
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}
		}

		private void lnkGettingStarted_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Asks the host for the start-page content, with "Getting Started" as the name
				// passed along.
				Navigate(this,new StartPageEventArgs(NavEventType.LoadStartPage,"Getting Started"));
			}
			catch (Exception ex) 
			{
				ErrorReportForm.ShowDialog(ex.Message,ex);
			}

		}
	}
}
