using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// Modal report of an error: the caller's message (or, when it is empty, the exception's
	/// message) above the exception's full text, closed with OK. The caller carries on after it.
	/// </summary>
	public class ErrorReportForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.TextBox txtDetails;
		private System.Windows.Forms.Button btnOK;

		protected ErrorReportForm(string message, Exception e)
		{
			InitializeComponent();
			lblMessage.Text = (message == null || message.Length == 0) && e != null ? e.Message : message;
			txtDetails.Text = Convert.ToString(e);
		}

		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.txtDetails = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(12, 9);
			this.lblMessage.Size = new System.Drawing.Size(456, 40);
			this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// 
			// txtDetails
			// 
			this.txtDetails.Location = new System.Drawing.Point(12, 52);
			this.txtDetails.Size = new System.Drawing.Size(456, 180);
			this.txtDetails.Multiline = true;
			this.txtDetails.ReadOnly = true;
			this.txtDetails.ScrollBars = ScrollBars.Both;
			this.txtDetails.WordWrap = false;
			this.txtDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(393, 240);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			// 
			// ErrorReportForm
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(480, 275);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.txtDetails);
			this.Controls.Add(this.btnOK);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Error";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Shows the report and waits until it is closed. It never throws: a report that can't be
		/// shown (no display, say) goes to standard error instead.
		/// </summary>
		public static void ShowDialog(string message, Exception e)
		{
			try
			{
				using (ErrorReportForm form = new ErrorReportForm(message, e))
				{
					form.ShowDialog();
				}
			}
			catch (Exception ex)
			{
				try
				{
					Console.Error.WriteLine("Error: " + message + Environment.NewLine + e + Environment.NewLine + "(not shown: " + ex.Message + ")");
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
