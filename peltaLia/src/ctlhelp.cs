using System;
using System.Drawing;
using System.Windows.Forms;

namespace peltaLia
{
	/// <summary>
	/// The pen window's help panel: how to connect the pen scanner and how to use its notes.
	/// frmPen shows it in its lower panel when Help is clicked, and its message for a pen that
	/// does not answer points here.
	/// </summary>
	public class ctlhelp : System.Windows.Forms.UserControl
	{
		private CalvaZo.SectionHeader helpHeading;
		private System.Windows.Forms.TextBox helpTxt;

		public ctlhelp()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.helpHeading = new CalvaZo.SectionHeader();
			this.helpTxt = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// helpHeading
			// 
			this.helpHeading.Dock = DockStyle.Top;
			this.helpHeading.Name = "helpHeading";
			this.helpHeading.Size = new System.Drawing.Size(280, 30);
			this.helpHeading.Title = "Pen Scanner Help";
			// 
			// helpTxt
			// 
			this.helpTxt.Dock = DockStyle.Fill;
			this.helpTxt.Multiline = true;
			this.helpTxt.ReadOnly = true;
			this.helpTxt.ScrollBars = ScrollBars.Vertical;
			this.helpTxt.BackColor = SystemColors.Window;
			this.helpTxt.Name = "helpTxt";
			this.helpTxt.Text = String.Join(Environment.NewLine, new string[] {
				"Connecting the pen scanner",
				"1. Connect the pen to a serial (COM) port of the computer and switch it on.",
				"2. Set the number of that COM port in Tools->Options (COM Port No).",
				"3. Click Import: the notes stored in the pen are listed with today's date.",
				"If the pen can't be reached, check the cable, that the pen is switched on and that",
				"the COM port number in Tools->Options is the port the pen is connected to.",
				"",
				"Working with the notes",
				"- Click a note in the list to read it from the pen into the note box.",
				"- Delete removes the selected note from the pen, after you confirm.",
				"- Facts shows the fact form below the note: select text in the note, right-click and",
				"  choose Label, Date, Description or a field of the collection to fill it.",
				"- References shows the reference form: select text in the note, right-click and",
				"  choose the field to fill, then click Save."});
			// 
			// ctlhelp
			// 
			this.Controls.Add(this.helpTxt);
			this.Controls.Add(this.helpHeading);
			this.Name = "ctlhelp";
			this.Size = new System.Drawing.Size(280, 352);
			this.ResumeLayout(false);
		}
	}
}
