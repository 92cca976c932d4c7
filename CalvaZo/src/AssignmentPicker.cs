/*
 * Fills a drop-down with the active assignments when the form loads and preselects
 * SelectedAssignment. On OK, a chosen key that is neither -1 nor the current value becomes
 * SelectedAssignment. That key is also passed to AssociateAssignment when the owner is an
 * IElneDorDocument. The button's DialogResult closes the form in every case.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlroNor;

namespace CalvaZo
{
	/// <summary>
	/// Lets the user tie a document to one of the active assignments. OK with an assignment other
	/// than SelectedAssignment asks the owner window (an IElneDorDocument) to associate it.
	/// </summary>
	public class AssignmentPicker : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAssignment;
		private System.Windows.Forms.ComboBox cboAssignments;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private int selectedAssignment_ = -1;

		public AssignmentPicker()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The assignment the document is tied to now (-1 for none), selected when the dialog
		/// opens; after OK, the one chosen.
		/// </summary>
		public int SelectedAssignment
		{
			get
			{
				return selectedAssignment_;
			}
			set
			{
				selectedAssignment_ = value;
			}
		}

		private void AssignmentPicker_Load(object sender, System.EventArgs e)
		{
			try
			{
				// The first row is "-- Select --" with the key -1.
				cboAssignments.DataSource = DataAccess.GetAssignments(true, true);
				cboAssignments.DisplayMember = "Assignment";
				cboAssignments.ValueMember = "Assign_key";
				// This is set after DataSource and ValueMember because it is matched against
				// Assign_key; the default -1 selects the placeholder row.
				cboAssignments.SelectedValue = selectedAssignment_;
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// For example, with 5 stored, choosing 7 saves and associates 7. Choosing 5 again
				// or the -1 row changes nothing, and Cancel never runs this handler.
				int key = cboAssignments.SelectedValue == null ? -1 : Convert.ToInt32(cboAssignments.SelectedValue);
				if (key != -1 && key != selectedAssignment_)
				{
					selectedAssignment_ = key;
					if (this.Owner is IElneDorDocument)
					{
						((IElneDorDocument) this.Owner).AssociateAssignment(key);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}
		}

		private void InitializeComponent()
		{
			this.lblAssignment = new System.Windows.Forms.Label();
			this.cboAssignments = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAssignment
			// 
			this.lblAssignment.Location = new System.Drawing.Point(12, 15);
			this.lblAssignment.Name = "lblAssignment";
			this.lblAssignment.Size = new System.Drawing.Size(72, 16);
			this.lblAssignment.Text = "Assignment:";
			// 
			// cboAssignments
			// 
			this.cboAssignments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAssignments.Location = new System.Drawing.Point(84, 12);
			this.cboAssignments.Name = "cboAssignments";
			this.cboAssignments.Size = new System.Drawing.Size(256, 21);
			this.cboAssignments.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(184, 46);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(265, 46);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// AssignmentPicker
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(352, 81);
			this.Controls.Add(this.lblAssignment);
			this.Controls.Add(this.cboAssignments);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AssignmentPicker";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Associate with Assignment";
			this.Load += new System.EventHandler(this.AssignmentPicker_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
