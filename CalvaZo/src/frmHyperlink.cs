using System;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// Asks for a hyperlink (the text shown and the file or address it leads to) and, closed with
	/// OK, inserts it in place of txMain's selection.
	/// </summary>
	public class frmHyperlink : HyperLinkPopUp
	{
		/// <summary>
		/// The text control the link goes into; set before the dialog is shown.
		/// </summary>
		public TXTextControl.TextControl txMain;

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (this.DialogResult == DialogResult.OK && txMain != null)
				txMain.HypertextLinks.Add(new TXTextControl.HypertextLink(LinkText, LinkTarget.Trim()));
		}
	}
}
