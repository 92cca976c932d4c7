/*
 * Hosts an embedded web browser ActiveX control inside a fill-docked panel and exposes navigation
 * and printing to callers. Panel resizes are passed on to the browser's size through a handler
 * that the constructor wires up and Dispose removes. Navigate events are relayed to subscribers,
 * and exceptions from handlers, navigation and resizing are shown in an error dialog instead of
 * being thrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using AxSHDocVw;
using SHDocVw;
using CalvaZo;

namespace RenleDor
{
	public class WebControl : UserControl
	{
		#region Event Handling

        public event NavEventHandler Navigate;
			
		/// <summary>
		/// An exception thrown by any subscriber is caught here and shown in the error dialog, so
		/// it does not reach the caller.
		/// </summary>
		public void RaiseNavigateEvent(StartPageEventArgs args)
		{
            try
            {
                if (Navigate != null)
					Navigate(this, args);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

		#endregion

		#region Private Data Fields

		private AxWebBrowser axWebBrowser1;
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor

		public WebControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.panel1 != null)
					this.panel1.Resize -= new System.EventHandler(this.panel1_Resize);
			
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WebControl));
            this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.axWebBrowser1.ContainingControl = this;
            this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWebBrowser1.Enabled = true;
            this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.axWebBrowser1.OcxState = (System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState"));
            this.axWebBrowser1.Size = new System.Drawing.Size(824, 481);
            this.axWebBrowser1.TabIndex = 0;
            this.panel1.Controls.Add(this.axWebBrowser1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(824, 481);
            this.panel1.TabIndex = 1;
            base.Controls.Add(this.panel1);
            base.Name = "WebControl";
            base.Size = new System.Drawing.Size(824, 481);
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
            this.panel1.ResumeLayout(false);
            base.ResumeLayout(false);

        }
		#endregion

		#region Public Interface

		public void NavigateTo(string url)
		{
            try
            {
                object pvaIn = null;
                // One null object is passed by reference for all four optional COM arguments, so
                // flags, target frame, post data and headers are all left unset.
                axWebBrowser1.Navigate(url, ref pvaIn, ref pvaIn, ref pvaIn, ref pvaIn);
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }

		public void Print()
		{
			object pvaIn = null;
			// FullScreen is turned on before the print command and is not turned back off
			// afterwards.
			axWebBrowser1.FullScreen = true;
			axWebBrowser1.ExecWB(OLECMDID.OLECMDID_PRINT, OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT, ref pvaIn, ref pvaIn);
		}

		#endregion

		#region Event Handlers

		private void panel1_Resize(object sender, System.EventArgs e)
		{
            try
            {
                // Copies the panel's client size onto the browser control so that the browser
                // keeps filling the panel.
                axWebBrowser1.CtlWidth = panel1.ClientRectangle.Width;
                axWebBrowser1.CtlHeight = panel1.ClientRectangle.Height;
            }
            catch (Exception ex)
            {
                ErrorReportForm.ShowDialog(ex.Message, ex);
            }
        }
		#endregion
	}
}
