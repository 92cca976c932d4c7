using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace RenvaBex
{
	/// <summary>
	/// The term editor as a window: a QuarterSemesterSetup with Save and Cancel. The organization
	/// center shows it modeless for New term (NewTerm) and Edit term (BindControls with the term's
	/// row). Save writes the term and raises TermAdded with its key, then closes.
	/// </summary>
	public class QuarterSemesterSetupForm : Form
	{
		private QuarterSemesterSetup setup;
		private Button btnSave;
		private Button btnCancel;

		/// <summary>Raised with the term's key after the term is saved.</summary>
		public event TermAddedHandler TermAdded;

		public QuarterSemesterSetupForm()
		{
			Text = "Term/Semester/Quarter";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;

			setup = new QuarterSemesterSetup();
			setup.Location = new Point(8, 8);

			btnSave = new Button();
			btnSave.Text = "Save";
			btnSave.Click += new EventHandler(btnSave_Click);
			btnCancel = new Button();
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);

			int buttonsTop = setup.Bottom + 8;
			btnCancel.Location = new Point(setup.Right - btnCancel.Width, buttonsTop);
			btnSave.Location = new Point(btnCancel.Left - btnSave.Width - 8, buttonsTop);
			ClientSize = new Size(setup.Right + 8, buttonsTop + btnSave.Height + 8);

			Controls.Add(setup);
			Controls.Add(btnSave);
			Controls.Add(btnCancel);
			AcceptButton = btnSave;
			CancelButton = btnCancel;
		}

		/// <summary>Starts a new term.</summary>
		public void NewTerm()
		{
			setup.NewTerm();
		}

		/// <summary>Edits the term of termsTbl's row (GetTermDetails).</summary>
		public void BindControls(DataTable termsTbl)
		{
			setup.BindControls(termsTbl);
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (!setup.SaveTerm())
				return;
			if (TermAdded != null)
				TermAdded(this, setup.TermKey);
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			setup.CancelEdit();
			Close();
		}
	}
}
