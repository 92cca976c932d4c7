/*
 * A fixed-size modal dialog that collects link text and a target in two text boxes. OK and Cancel
 * set DialogResult and also answer the Enter and Escape keys. Callers read LinkText and LinkTarget
 * afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// Asks for a hyperlink: the text shown and the address it leads to. The editors insert it
	/// when the dialog closes with OK.
	/// </summary>
	public class HyperLinkPopUp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.TextBox txtText;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.TextBox txtTarget;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public HyperLinkPopUp()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The text shown for the link.
		/// </summary>
		public string LinkText
		{
			get
			{
				// The value is read live from the text box with no trimming or checks, so an empty
				// box gives an empty string.
				return txtText.Text;
			}
		}

		/// <summary>
		/// The address or file the link opens.
		/// </summary>
		public string LinkTarget
		{
			get
			{
				return txtTarget.Text;
			}
		}

		private void InitializeComponent()
		{
			this.lblText = new System.Windows.Forms.Label();
			this.txtText = new System.Windows.Forms.TextBox();
			this.lblTarget = new System.Windows.Forms.Label();
			this.txtTarget = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblText
			// 
			this.lblText.Location = new System.Drawing.Point(12, 15);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(88, 16);
			this.lblText.Text = "Text to display:";
			// 
			// txtText
			// 
			this.txtText.Location = new System.Drawing.Point(100, 12);
			this.txtText.Name = "txtText";
			this.txtText.Size = new System.Drawing.Size(280, 20);
			this.txtText.TabIndex = 0;
			// 
			// lblTarget
			// 
			this.lblTarget.Location = new System.Drawing.Point(12, 41);
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.Size = new System.Drawing.Size(88, 16);
			this.lblTarget.Text = "Address:";
			// 
			// txtTarget
			// 
			this.txtTarget.Location = new System.Drawing.Point(100, 38);
			this.txtTarget.Name = "txtTarget";
			this.txtTarget.Size = new System.Drawing.Size(280, 20);
			this.txtTarget.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(224, 70);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(305, 70);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// HyperLinkPopUp
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 105);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.txtText);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.txtTarget);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HyperLinkPopUp";
			this.ShowInTaskbar = false;
			this.Text = "Insert Hyperlink";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
