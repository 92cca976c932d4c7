/*
 * Hosts one AssignmentEditor control in a dialog window and turns its finish events into the
 * dialog's result. Callers set AssignmentId or call NewAssignment with a parent row and due time,
 * then show the form. A completed edit closes it with OK, and a cancelled edit closes it with
 * Cancel. Exceptions during setup are caught and shown in an error report dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CalvaZo;
using AlroNor.NullableTypes;
using System.Data;


namespace RenvaBex
{
	public class AssignmentEditorForm : System.Windows.Forms.Form
	{
		private AssignmentEditor assignmentEditor1;
		private System.ComponentModel.Container components = null;

		public AssignmentEditorForm()
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
                
				//set icon
				IconCache.SetWindowIcon(this, ElneDorIconType.AssignmentEditor);
			}
			catch (System.Exception er)
			{
				ErrorReportForm.ShowDialog(er.Message, er);
			}
		}

		public void NewAssignment(DataRow parentRow, DateTime dueTime)
		{
			try
			{
				// Exceptions from either step are caught and reported here, so the caller never
				// receives them.
				assignmentEditor1.ParentRow = parentRow;
				assignmentEditor1.NewAssignment(dueTime);
			}
			catch (System.Exception er)
			{
				ErrorReportForm.ShowDialog(er.Message, er);
			}
		}

		public int AssignmentId
		{
			get { return assignmentEditor1.AssignmentId; }
			set { assignmentEditor1.AssignmentId = value; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(assignmentEditor1 != null)
				{
					// Removing a new delegate instance works because delegates match by target and
					// method, so this undoes the subscriptions made in InitializeComponent.
					assignmentEditor1.AssigmentEditComplete -= new AssignmentEditCompleteHandler(OnAssignmentEditorEditComplete);
					assignmentEditor1.AssigmentEditCancelled -= new System.EventHandler(OnAssignmentEditorEditCancelled);
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.assignmentEditor1 = new RenvaBex.AssignmentEditor();
			this.SuspendLayout();
			// 
			// assignmentEditor1
			// 
			this.assignmentEditor1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.assignmentEditor1.AutoScroll = true;
			this.assignmentEditor1.BackColor = System.Drawing.SystemColors.Control;
			this.assignmentEditor1.Location = new System.Drawing.Point(3, 3);
			this.assignmentEditor1.Name = "assignmentEditor1";
			this.assignmentEditor1.SaveCancelPanelEnabled = true;
			this.assignmentEditor1.Size = new System.Drawing.Size(568, 463);
			this.assignmentEditor1.TabIndex = 0;
			this.assignmentEditor1.btnViewFacts.Location = new System.Drawing.Point(15, 9);
			this.assignmentEditor1.btnViewReferences.Location = new System.Drawing.Point(115, 9);
			this.assignmentEditor1.btnSave.Location = new System.Drawing.Point(350, 9);
			this.assignmentEditor1.btnCancelSave.Location = new System.Drawing.Point(450, 9);
            
			this.assignmentEditor1.AssigmentEditComplete += new AssignmentEditCompleteHandler(OnAssignmentEditorEditComplete);
			this.assignmentEditor1.AssigmentEditCancelled += new System.EventHandler(OnAssignmentEditorEditCancelled);
			// 
			// AssignmentEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(575, 470);
			this.Controls.Add(this.assignmentEditor1);
			this.Name = "AssignmentEditorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Class Assignment";
			this.ResumeLayout(false);

		}
		#endregion

		private void OnAssignmentEditorEditComplete(object sender, int assignmentID)
		{
			// When the form is shown with ShowDialog, this value becomes the caller's return
			// value.
			DialogResult = DialogResult.OK;
			this.Close();
		}
        
		private void OnAssignmentEditorEditCancelled(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
