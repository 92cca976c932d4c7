using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// Asks for a hyperlink (the text shown and the file or address it leads to) and inserts it in
	/// place of txMain's selection; closes with OK once it is inserted.
	/// </summary>
	public class frmHyperlink : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.TextBox txtText;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.TextBox txtTarget;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// The text control the link goes into; set before the dialog is shown.
		/// </summary>
		public TXTextControl.TextControl txMain;

		public frmHyperlink()
		{
			InitializeComponent();
		}

		private void frmHyperlink_Load(object sender, EventArgs e)
		{
			// The selected text is offered as the link's text.
			if (txMain != null)
				txtText.Text = txMain.SelectedText;
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
					txtTarget.Text = dlg.FileName;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (txtTarget.Text.Trim() == string.Empty)
			{
				MessageBox.Show("Please enter the file or address the link leads to.", "Hyperlink", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtTarget.Focus();
				return;
			}
			txMain.HypertextLinks.Add(new TXTextControl.HypertextLink(txtText.Text, txtTarget.Text.Trim()));
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.lblText = new System.Windows.Forms.Label();
			this.txtText = new System.Windows.Forms.TextBox();
			this.lblTarget = new System.Windows.Forms.Label();
			this.txtTarget = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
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
			this.lblTarget.Text = "Link to:";
			// 
			// txtTarget
			// 
			this.txtTarget.Location = new System.Drawing.Point(100, 38);
			this.txtTarget.Name = "txtTarget";
			this.txtTarget.Size = new System.Drawing.Size(199, 20);
			this.txtTarget.TabIndex = 1;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(305, 36);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "&Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(224, 70);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(305, 70);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// frmHyperlink
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 105);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.txtText);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.txtTarget);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmHyperlink";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Insert Hyperlink";
			this.Load += new System.EventHandler(this.frmHyperlink_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
