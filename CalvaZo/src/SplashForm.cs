/*
 * Shows a splash window on its own background STA thread, with its own message loop, while the
 * calling thread keeps starting up. ShowSplashScreen starts that thread, and ShowForm builds the
 * form, publishes it in a static field and runs the loop. SetStatus and CloseForm are called from
 * other threads and hand their work to the splash thread through Invoke. Each status text is also
 * stamped into a static log that LogEntries exposes. On load the form reads a user name and
 * license key from a config XML next to the executable and sets the static trial flag from the
 * key.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Xml;
using System.Resources;

using System.Threading;

namespace CalvaZo
{
    public class SplashForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static log shared by all callers of AddLogEntry; it holds SplashFormLogEntry items in
        /// the order they were added.
        /// </summary>
        private static ArrayList logEntries_ = new ArrayList();
        /// <summary>
        /// MinValue means no entry yet; the first AddLogEntry replaces it, and every entry's
        /// elapsed time is measured from it.
        /// </summary>
        private static DateTime firstLogEntry_ = DateTime.MinValue;

        private const string CONFIG_FILE = @"\Config.xml";

        /// <summary>
        /// Set by OnSplashFormLoad: true when the LicenseKey value is blank or no LicenseKey node
        /// was found.
        /// </summary>
        public static bool isTrail=false;

        private System.ComponentModel.Container components = null;

        private Syncfusion.Windows.Forms.Tools.SplashPanel SpPanel;
        private System.Windows.Forms.Label lblNotify;
        private static SplashForm ms_frmSplash = null;
        private static Thread ms_oThread = null;

        // Current splash status
        private string m_sStatus;

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblLicencyKey;

         

        public SplashForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
       

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources =  
					new System.Resources.ResourceManager(typeof(SplashForm)) ;
            this.SpPanel = new Syncfusion.Windows.Forms.Tools.SplashPanel();
            this.lblLicencyKey = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblNotify = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SpPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SpPanel
            // 
            this.SpPanel.AnimationSpeed = 10;
            this.SpPanel.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.SpPanel.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
            this.SpPanel.Controls.Add(this.lblLicencyKey);
            this.SpPanel.Controls.Add(this.lblUserName);
            this.SpPanel.Controls.Add(this.lblNotify);
            this.SpPanel.Controls.Add(this.pictureBox1);
            this.SpPanel.DesktopAlignment = Syncfusion.Windows.Forms.Tools.SplashAlignment.Center;
            this.SpPanel.DiscreetLocation = new System.Drawing.Point(0, 0);
            this.SpPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SpPanel.Location = new System.Drawing.Point(2, 2);
            this.SpPanel.Name = "SpPanel";
            this.SpPanel.ShowAnimation = true;
            this.SpPanel.Size = new System.Drawing.Size(498, 322);
            this.SpPanel.SuspendAutoCloseWhenMouseOver = false;
            this.SpPanel.TabIndex = 0;
            this.SpPanel.Text = "splashPanel1";
            this.SpPanel.TimerInterval = 5000;
            // 
            // lblLicencyKey
            // 
            this.lblLicencyKey.Location = new System.Drawing.Point(0, 232);
            this.lblLicencyKey.Name = "lblLicencyKey";
            this.lblLicencyKey.Size = new System.Drawing.Size(496, 16);
            this.lblLicencyKey.TabIndex = 3;
            this.lblLicencyKey.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(352, 144);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(136, 16);
            this.lblUserName.TabIndex = 2;
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblNotify
            // 
            this.lblNotify.BackColor = System.Drawing.Color.SteelBlue;
            this.lblNotify.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblNotify.ForeColor = System.Drawing.Color.White;
            this.lblNotify.Location = new System.Drawing.Point(0, 298);
            this.lblNotify.Name = "lblNotify";
            this.lblNotify.Size = new System.Drawing.Size(498, 24);
            this.lblNotify.TabIndex = 1;
            this.lblNotify.Text = "Initializing...";
            this.lblNotify.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(500, 300);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // SplashForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(502, 326);
            this.ControlBox = false;
            this.Controls.Add(this.SpPanel);
            this.DockPadding.All = 2;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.OnSplashFormLoad);
            this.SpPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
         

        #endregion
        
        #region Public Static Methods/Properties

        // Show the splash screen, yo!
		public static void ShowSplashScreen()
        {
            // Make sure it's only launched once.
            // Overhead: Construct a new thread that runs the ShowForm method
            try
            {
                // Returns early once ShowForm has published a form.
                if (ms_frmSplash != null)
                    return;

                ms_oThread = new Thread(new ThreadStart(ShowForm));
                ms_oThread.IsBackground = true;
                // Windows Forms needs an STA thread for the message loop, and IsBackground lets
                // the process exit while this thread is still running.
                ms_oThread.ApartmentState = ApartmentState.STA;
                ms_oThread.Start();
            }
            catch(Exception exc)
            {
                ErrorReportForm.ShowDialog(String.Empty, exc);
            }
        }

        public static void AddLogEntry(string logEntry)
        {
            if(firstLogEntry_ == DateTime.MinValue)
            {
                firstLogEntry_ = DateTime.Now;
            }
            // Example: entries logged 1.5 s apart get elapsed times of 0 and 1.5 s.
            logEntries_.Add(new SplashFormLogEntry(DateTime.Now, logEntry, DateTime.Now - firstLogEntry_));
        }

        public static SplashFormLogEntry[] LogEntries
        {
            // Returns a typed copy, so entries added later do not appear in arrays already handed
            // out.
            get { return (SplashFormLogEntry[])logEntries_.ToArray(typeof(SplashFormLogEntry)); }
        }

        public static SplashForm SplashScreen
        {
            get { return ms_frmSplash; }
        }

        #endregion

        #region Public Static Methods
        // Called by the splash thread's start delegate
        private static void ShowForm()
        {
            SplashForm splash = new SplashForm();
            // The handle is made on this thread before the form is handed out, so SetStatus and
            // CloseForm can always marshal to it.
            IntPtr handle = splash.Handle;
            ms_frmSplash = splash;
            // Blocks this thread until the form closes, processing the Invoke calls from SetStatus
            // and CloseForm.
            Application.Run(ms_frmSplash);
        }

        // Close it. Supposed to be called by the [owner] thread
        public static void CloseForm()
        {
            // Make sure we do not operate if not previously instantiated. The form belongs to the
            // splash thread, so that thread hides it.
            if (ms_frmSplash != null)
                ms_frmSplash.Invoke(new MethodInvoker(ms_frmSplash.Hide));

            // With the field cleared, SetStatus returns without effect and ShowSplashScreen's
            // check no longer blocks a new launch.
            ms_oThread = null;          // we do not need these anymore
            ms_frmSplash = null;
        }

        /// <summary>
        /// Allow the user to set current status to indicate current progress
        /// </summary>
        /// <param name="newStatus">current state represented in words/description</param>
        public static void SetStatus(string newStatus)
        {
            // Read once into a local so the null check and the Invoke use the same form, even if
            // CloseForm clears the field meanwhile.
            SplashForm splash = ms_frmSplash;
            if (splash == null)
                return;

            // The label belongs to the splash thread, so that thread sets it.
            splash.Invoke(new MethodInvoker(delegate { splash.Notify = newStatus; }));
        }
        #endregion

        #region Public Properties

        public string Notify
        {
            set
            {
                // Each status is logged before it is shown, so LogEntries records the startup
                // steps with their timings.
                AddLogEntry(value);

                m_sStatus = value;
                this.lblNotify.Text = m_sStatus;
                // Refresh repaints the label right away instead of waiting for a later paint
                // message.
                this.lblNotify.Refresh();
            }
            get
            {
                return m_sStatus;
            }
        }

        #endregion

        private void ImgElneDor_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }

        private void OnSplashFormLoad(object sender, System.EventArgs e)
        {
            
            string strUserName	= string.Empty;
			string strLicencyNo	= string.Empty;
			
			// CONFIG_FILE starts with a backslash so it joins the startup folder, e.g. C:\App plus
			// \Config.xml.
			string filePath = System.Windows.Forms.Application.StartupPath  + CONFIG_FILE;
			XmlTextReader objXMLReader		= new XmlTextReader(filePath);
			// A null resolver keeps the reader from fetching external resources such as a
			// referenced DTD.
			objXMLReader.XmlResolver		= null;
			XmlDocument	objXMLFile			= new XmlDocument();
			objXMLFile.Load(objXMLReader);
			objXMLReader.Close();
			XmlElement root					= objXMLFile.DocumentElement;
			foreach(XmlNode node in root.ChildNodes)
			{

				// Matching is by attribute position: the first attribute holds the key name and
				// the second its value. The loop stops at LicenseKey, so a UserName node after it
				// is never read.
				if(node.Attributes[0].InnerXml	== "UserName")
				{
					strUserName = node.Attributes[1].Value;
				}
				else if(node.Attributes[0].InnerXml	== "LicenseKey")
				{
					strLicencyNo = node.Attributes[1].Value;
					break;
				}

			}
			this.lblUserName.Text		= strUserName;
			// Example: a key of "  " trims to empty, so isTrail becomes true.
			isTrail = strLicencyNo.Trim().Equals(String.Empty);
			this.lblLicencyKey.Text		= strLicencyNo;
			
        }
    }
}
