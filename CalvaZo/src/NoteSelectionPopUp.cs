/*
 * A small modal dialog that offers two radio buttons, footnote or endnote, with OK and Cancel
 * mapped to Enter and Escape. Callers preset the choice and whether endnote is available through
 * the write-only setters, show the dialog, then read FootNoteChecked to learn the answer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// Asks whether a citation goes in a footnote or an endnote.
	/// </summary>
	public class NoteSelectionPopUp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton rbFootNote;
		private System.Windows.Forms.RadioButton rbEndNote;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public NoteSelectionPopUp()
		{
			this.rbFootNote = new System.Windows.Forms.RadioButton();
			this.rbEndNote = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.rbFootNote.SetBounds(12, 12, 100, 20);
			this.rbFootNote.Name = "rbFootNote";
			this.rbFootNote.Text = "&Footnote";
			this.rbEndNote.SetBounds(12, 36, 100, 20);
			this.rbEndNote.Name = "rbEndNote";
			this.rbEndNote.Text = "&Endnote";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(36, 66, 75, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(117, 66, 75, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			// Both radio buttons sit in the form's one control collection, which makes them a
			// single group, so checking one clears the other.
			this.Controls.AddRange(new Control[] { this.rbFootNote, this.rbEndNote, this.btnOK, this.btnCancel });
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(204, 100);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NoteSelectionPopUp";
			this.Text = "Insert Note";
		}

		/// <summary>
		/// This property is write-only, and disabling the endnote option does not clear its Checked
		/// state.
		/// </summary>
		public bool EnableEndNote
		{
			set { rbEndNote.Enabled = value; }
		}

		public bool FootNoteChecked
		{
			// This is false both when endnote was picked and when neither button was checked.
			get { return rbFootNote.Checked; }
			set { rbFootNote.Checked = value; }
		}

		public bool EndNoteChecked
		{
			set { rbEndNote.Checked = value; }
		}
	}
}
