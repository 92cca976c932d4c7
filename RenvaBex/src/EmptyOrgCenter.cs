using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenvaBex
{
	/// <summary>
	/// The organization center's first-run card ("InitialSetup"), shown while there is no term or
	/// when the tree's "Add Term" item is chosen: a welcome line and the term editor
	/// (QuarterSemesterSetup) with a Save button. Save writes the term and raises TermAdded with
	/// its key.
	/// </summary>
	public class EmptyOrgCenter : UserControl
	{
		private Label lblWelcome;
		private QuarterSemesterSetup setup;
		private Button btnSave;

		/// <summary>Raised with the new term's key after it is saved.</summary>
		public event TermAddedHandler TermAdded;

		public EmptyOrgCenter()
		{
			lblWelcome = new Label();
			lblWelcome.Text = "Welcome to the Organization Center. Set up your first term (semester or quarter) "
				+ "to start adding classes, assignments and class notes.";
			lblWelcome.Location = new Point(8, 8);
			lblWelcome.Size = new Size(560, 36);
			Controls.Add(lblWelcome);

			btnSave = new Button();
			btnSave.Text = "Save";
			btnSave.Click += new EventHandler(btnSave_Click);
			Controls.Add(btnSave);
		}

		/// <summary>Starts a new term in the card's term editor.</summary>
		public void NewTerm()
		{
			// The editor reads its lists from the database, so it is made when first needed.
			if (setup == null)
			{
				setup = new QuarterSemesterSetup();
				setup.Location = new Point(8, lblWelcome.Bottom + 8);
				Controls.Add(setup);
				btnSave.Location = new Point(setup.Left, setup.Bottom + 8);
			}
			setup.NewTerm();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (setup == null || !setup.SaveTerm())
				return;
			if (TermAdded != null)
				TermAdded(this, setup.TermKey);
		}
	}
}
