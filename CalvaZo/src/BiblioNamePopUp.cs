/*
 * Builds a fixed dialog with a heading text box preset to "Bibliography", three alignment radio
 * buttons and OK/Cancel buttons. The buttons only set the DialogResult, through AcceptButton and
 * CancelButton. Callers read Title and the alignment flags after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// Asks for the bibliography's heading and where it stands: left, centred or right.
	/// </summary>
	public class BiblioNamePopUp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.RadioButton rbLeft;
		private System.Windows.Forms.RadioButton rbCenter;
		private System.Windows.Forms.RadioButton rbRight;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public BiblioNamePopUp()
		{
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.rbLeft = new System.Windows.Forms.RadioButton();
			this.rbCenter = new System.Windows.Forms.RadioButton();
			this.rbRight = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtTitle.SetBounds(12, 12, 270, 20);
			this.txtTitle.Name = "txtTitle";
			// Title returns this preset unchanged if the user does not edit the box.
			this.txtTitle.Text = "Bibliography";
			this.rbLeft.SetBounds(12, 40, 80, 20);
			this.rbLeft.Name = "rbLeft";
			this.rbLeft.Text = "&Left";
			this.rbCenter.SetBounds(100, 40, 80, 20);
			this.rbCenter.Name = "rbCenter";
			this.rbCenter.Text = "C&entre";
			// Centre starts checked and all three buttons share one container, so exactly one of
			// them is checked at any time.
			this.rbCenter.Checked = true;
			this.rbRight.SetBounds(188, 40, 80, 20);
			this.rbRight.Name = "rbRight";
			this.rbRight.Text = "&Right";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(126, 72, 75, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(207, 72, 75, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.Controls.AddRange(new Control[] { this.txtTitle, this.rbLeft, this.rbCenter, this.rbRight, this.btnOK, this.btnCancel });
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(294, 106);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "BiblioNamePopUp";
			this.Text = "Bibliography";
		}

		/// <summary>
		/// Returned exactly as typed, without trimming, so surrounding spaces reach the caller.
		/// </summary>
		public string Title
		{
			get { return txtTitle.Text; }
		}

		public bool AlignLeft
		{
			get { return rbLeft.Checked; }
		}

		/// <summary>
		/// No property reports right alignment; it is the case where AlignLeft and AlignCenter are
		/// both false.
		/// </summary>
		public bool AlignCenter
		{
			get { return rbCenter.Checked; }
		}
	}
}
