/*
 * Shows one bibliography row in a CitationEditor with the type dropdown turned off. The form
 * closes with OK after a successful save, or with Cancel after the edit is dropped. The window's
 * client height follows the editor's preferred height plus the button strip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AlroNor;
using CalvaZo;

namespace BelreLix
{
	/// <summary>
	/// Edits a saved reference in the citation editor: Save stores the changes, Cancel drops them.
	/// The reference type stays as it is.
	/// </summary>
	public class EditCitationForm : System.Windows.Forms.Form
	{
		private CitationEditor citationEditor;
		private Panel pnlButtons;
		private Button btnSave;
		private Button btnCancel;

		public EditCitationForm(AlroNorSetTM.biblioRow citation)
		{
			try
			{
				InitializeComponent();
				citationEditor.Citation = citation;
				IconCache.SetWindowIcon(this, ElneDorIconType.ALROLIOBuildIcon);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void InitializeComponent()
		{
			this.citationEditor = new CitationEditor();
			this.pnlButtons = new Panel();
			this.btnSave = new Button();
			this.btnCancel = new Button();
			this.citationEditor.Dock = DockStyle.Fill;
			this.citationEditor.EnableCitationTypeDropdown = false;
			this.citationEditor.Name = "citationEditor";
			this.citationEditor.PreferredHeightChanged += new EventHandler(citationEditor_PreferredHeightChanged);
			this.btnSave.Location = new Point(288, 6);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 24);
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new EventHandler(btnSave_Click);
			this.btnCancel.Location = new Point(369, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 24);
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new EventHandler(btnCancel_Click);
			this.pnlButtons.Controls.Add(this.btnSave);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = DockStyle.Bottom;
			this.pnlButtons.Size = new Size(444, 32);
			this.ClientSize = new Size(464, 414);
			this.Controls.Add(this.citationEditor);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "EditCitationForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Edit Reference";
		}

		/// <summary>
		/// If Save throws, the error is reported and DialogResult stays unset, but the form still
		/// closes below.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				citationEditor.Save();
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			try
			{
				citationEditor.CancelEdit();
				this.DialogResult = DialogResult.Cancel;
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			// Close runs whether or not CancelEdit threw, after any error dialog has been
			// dismissed.
			this.Close();
		}

		private void citationEditor_PreferredHeightChanged(object sender, EventArgs e)
		{
			// Only the height changes. For example, a preferred height of 380 plus the 32-pixel
			// button panel gives a 412-pixel client area at the current width.
			this.ClientSize = new Size(this.ClientSize.Width, citationEditor.PreferredHeight + pnlButtons.Height);
		}
	}
}
