using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// Asks which template a new document starts from: a blank one, or one of the files in the
	/// Templates folder of the document's kind beside the program (Templates\Outliner for outlines).
	/// </summary>
	public class NewDocumentForm : System.Windows.Forms.Form
	{
		private const string Blank = "(Blank)";

		private System.Windows.Forms.ListBox lstTemplates;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private string folder_;

		public NewDocumentForm()
		{
			this.lstTemplates = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lstTemplates.SetBounds(12, 12, 260, 160);
			this.lstTemplates.Name = "lstTemplates";
			this.lstTemplates.DoubleClick += delegate { this.btnOK.PerformClick(); };
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(116, 182, 75, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(197, 182, 75, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.Controls.AddRange(new Control[] { this.lstTemplates, this.btnOK, this.btnCancel });
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(284, 216);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NewDocumentForm";
			this.Text = "New Document";
		}

		/// <summary>
		/// The kind of document, which lists its templates.
		/// </summary>
		public TemplateType DocumentType
		{
			set
			{
				folder_ = Path.Combine(Path.Combine(Application.StartupPath, "Templates"), value.ToString());
				lstTemplates.Items.Clear();
				lstTemplates.Items.Add(Blank);
				if (Directory.Exists(folder_))
				{
					foreach (string file in Directory.GetFiles(folder_))
						lstTemplates.Items.Add(Path.GetFileName(file));
				}
				lstTemplates.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// The chosen template's file, or null for a blank document.
		/// </summary>
		public string ChosenTemplateName
		{
			get
			{
				if (lstTemplates.SelectedItem == null || (string)lstTemplates.SelectedItem == Blank)
					return null;
				return Path.Combine(folder_, (string)lstTemplates.SelectedItem);
			}
		}
	}
}
