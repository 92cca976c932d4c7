using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace RenvaBex
{
	/// <summary>
	/// Asks before a class is deleted with everything that belongs to it (its schedule,
	/// assignments and class notes). Yes confirms, No keeps the class.
	/// </summary>
	public class DeleteConfirmation : Form
	{
		private Label lblMessage;
		private Button btnYes;
		private Button btnNo;

		public DeleteConfirmation()
		{
			Text = "Delete Class";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(400, 130);

			lblMessage = new Label();
			lblMessage.Location = new Point(12, 12);
			lblMessage.Size = new Size(376, 72);

			btnYes = new Button();
			btnYes.Text = "&Yes";
			btnYes.DialogResult = DialogResult.Yes;
			btnYes.Location = new Point(224, 94);
			btnNo = new Button();
			btnNo.Text = "&No";
			btnNo.DialogResult = DialogResult.No;
			btnNo.Location = new Point(312, 94);

			Controls.Add(lblMessage);
			Controls.Add(btnYes);
			Controls.Add(btnNo);
			AcceptButton = btnNo;
			CancelButton = btnNo;
		}

		/// <summary>The class (a GetClassDetails row) the question is about.</summary>
		public DataRow ClassToDelete
		{
			set
			{
				string name = (Convert.ToString(value["Department"]) + " " + Convert.ToString(value["Class_id"])).Trim();
				string desc = Convert.ToString(value["Class_description"]);
				if (desc.Length > 0)
					name = name.Length > 0 ? name + " - " + desc : desc;
				lblMessage.Text = "Delete the class \"" + name + "\"?\n\n"
					+ "Its schedule, assignments and class notes are deleted with it.";
			}
		}
	}
}
