/*
 * Binds the styles in ReferenceFormats.Formats.Styles to a drop-down list shown by Name, and hands
 * the picked Style back through MyStyle. OK and Cancel do nothing but set the dialog result.
 * Because they are the AcceptButton and CancelButton, Enter and Escape close the dialog the same
 * way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BelreLix.ReferenceBuilder;

namespace BelreLix
{
	/// <summary>
	/// Asks for the reference style a document's citations are formatted in.
	/// </summary>
	public class frmChooseRefFormatStyles : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox cbStyles;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmChooseRefFormatStyles()
		{
			this.cbStyles = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			// DropDownList makes the selection always one of the bound styles, never typed text.
			this.cbStyles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbStyles.SetBounds(12, 12, 230, 21);
			this.cbStyles.Name = "cbStyles";
			// DisplayMember is set on the next line, so each Style object is listed by its Name.
			this.cbStyles.DataSource = ReferenceFormats.Formats.Styles;
			this.cbStyles.DisplayMember = "Name";
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(86, 44, 75, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(167, 44, 75, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.Controls.AddRange(new Control[] { this.cbStyles, this.btnOK, this.btnCancel });
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(254, 78);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmChooseRefFormatStyles";
			this.Text = "Reference Style";
		}

		/// <summary>
		/// The chosen style; set, the style shown first.
		/// </summary>
		public Style MyStyle
		{
			// The cast gives null when nothing is selected, for example when the style list is
			// empty.
			get { return (Style)cbStyles.SelectedItem; }
			set
			{
				// A null value is ignored, so the selection stays as it is instead of being
				// cleared.
				if (value != null)
					cbStyles.SelectedItem = value;
			}
		}
	}
}
