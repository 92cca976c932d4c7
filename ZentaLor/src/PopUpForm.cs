/*
 * Lays out a bold, right-aligned label beside one text box, with OK and Cancel bound to Enter and
 * Esc.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZentaLor {
	/// <summary>
	/// A modal dialog that asks for one value, such as the row height or the column width. The
	/// caller sets Text, LabelText and Value before ShowDialog and reads Value after OK.
	/// </summary>
	public class PopUpForm:Form {
		private Label lblValue;
		private TextBox txtValue;
		private Button btnOk;
		private Button btnCancel;

		public PopUpForm() {
			InitializeComponent();
		}

		private void InitializeComponent() {
			this.lblValue = new Label();
			this.txtValue = new TextBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			base.SuspendLayout();
			// 
			// lblValue
			// 
			this.lblValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)(0));
			this.lblValue.Location = new System.Drawing.Point(8, 16);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(96, 24);
			this.lblValue.TabIndex = 0;
			this.lblValue.TextAlign = ContentAlignment.MiddleRight;
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(112, 18);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(72, 20);
			this.txtValue.TabIndex = 1;
			this.txtValue.Text = "";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.FlatStyle = FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(24, 56);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "&Ok";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.FlatStyle = FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(112, 56);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			// 
			// PopUpForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(200, 92);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.txtValue);
			this.Controls.Add(this.lblValue);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PopUpForm";
			this.ShowInTaskbar = false;
			base.ResumeLayout(false);
		}

		public string LabelText {
			set {
				lblValue.Text = value;
			}
		}

		public string Value {
			get {
				// The text comes back as typed, unparsed and unchecked, so callers convert it and
				// must handle empty or non-numeric input.
				return txtValue.Text;
			}
			set {
				txtValue.Text = value;
			}
		}
	}
}
