/*
 * Builds a fixed-size two-choice dialog whose OK and Cancel buttons close it with their
 * DialogResult, and AcceptButton and CancelButton map Enter and Esc to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZentaLor {
	/// <summary>
	/// A modal dialog that asks which way Insert Cells moves the cells at the current cell.
	/// Callers read ShiftCellsDown after ShowDialog returns OK.
	/// </summary>
	public class InsCellPopUp:Form {
		private GroupBox grpInsert;
		private RadioButton rbShiftRight;
		private RadioButton rbShiftDown;
		private Button btnOk;
		private Button btnCancel;

		public InsCellPopUp() {
			InitializeComponent();
		}

		private void InitializeComponent() {
			this.grpInsert = new GroupBox();
			this.rbShiftRight = new RadioButton();
			this.rbShiftDown = new RadioButton();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.grpInsert.SuspendLayout();
			base.SuspendLayout();
			// 
			// grpInsert
			// 
			this.grpInsert.Controls.Add(this.rbShiftRight);
			this.grpInsert.Controls.Add(this.rbShiftDown);
			this.grpInsert.Location = new System.Drawing.Point(8, 8);
			this.grpInsert.Name = "grpInsert";
			this.grpInsert.Size = new System.Drawing.Size(176, 80);
			this.grpInsert.TabIndex = 0;
			this.grpInsert.TabStop = false;
			this.grpInsert.Text = "Insert";
			// 
			// rbShiftRight
			// 
			this.rbShiftRight.Location = new System.Drawing.Point(16, 20);
			this.rbShiftRight.Name = "rbShiftRight";
			this.rbShiftRight.Size = new System.Drawing.Size(144, 24);
			this.rbShiftRight.TabIndex = 1;
			this.rbShiftRight.Text = "Shift cells &right";
			// 
			// rbShiftDown
			// 
			this.rbShiftDown.Checked = true;
			this.rbShiftDown.Location = new System.Drawing.Point(16, 48);
			this.rbShiftDown.Name = "rbShiftDown";
			this.rbShiftDown.Size = new System.Drawing.Size(144, 24);
			this.rbShiftDown.TabIndex = 2;
			this.rbShiftDown.TabStop = true;
			this.rbShiftDown.Text = "Shift cells &down";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.FlatStyle = FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(16, 100);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "&Ok";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.FlatStyle = FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(104, 100);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "&Cancel";
			// 
			// InsCellPopUp
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(192, 136);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.grpInsert);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InsCellPopUp";
			this.ShowInTaskbar = false;
			this.Text = "Insert";
			this.grpInsert.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// True moves the cells below the current cell one row down; false moves the cells to its
		/// right one column right.
		/// </summary>
		public bool ShiftCellsDown {
			get {
				// Down starts checked, so a dialog accepted untouched gives true; the two buttons
				// share the group box, which keeps one of them checked.
				return rbShiftDown.Checked;
			}
		}
	}
}
