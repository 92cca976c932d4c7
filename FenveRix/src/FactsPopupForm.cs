/*
 * Lists facts for the user to pick and exports each picked one as text with its citations. The
 * list starts with all facts, and setting SelectedAssignment reloads it with that assignment's
 * facts. Insert raises FactExported once per picked fact, then closes the dialog with OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AlroNor;
using CalvaZo;

namespace FenveRix
{
	/// <summary>
	/// The facts a document or an assignment can take: all facts, or those of the selected
	/// assignment. Insert hands the chosen facts on through FactExported, each with the references
	/// it was taken from.
	/// </summary>
	public class FactsPopupForm : System.Windows.Forms.Form
	{
		public event DataExportedHandler FactExported;

		private ListBox lstFacts;
		private Panel pnlInsert;
		private Button btnInsert;
		private Button btnClose;
		private Label lblFacts;

		public FactsPopupForm()
		{
			InitializeComponent();
			ShowFacts(DataAccess.GetFactsForTree(-1, -1, -1, -1));
		}

		/// <summary>
		/// The assignment whose facts are listed.
		/// </summary>
		public DataRow SelectedAssignment
		{
			set
			{
				lblFacts.Text = "Facts of " + value["Assignment"];
				ShowFacts(DataAccess.GetFactsForAssignment(Convert.ToInt32(value["Assign_key"])));
			}
		}

		public bool InsertFactsPanelEnabled
		{
			set { pnlInsert.Visible = value; }
		}

		private void ShowFacts(DataTable facts)
		{
			lstFacts.DataSource = facts;
			lstFacts.DisplayMember = "Label";
			// Clears any selection the binding made, so Insert exports nothing until the user
			// picks facts.
			lstFacts.ClearSelected();
		}

		private void InitializeComponent()
		{
			this.lblFacts = new Label();
			this.lstFacts = new ListBox();
			this.pnlInsert = new Panel();
			this.btnInsert = new Button();
			this.btnClose = new Button();
			this.lblFacts.Dock = DockStyle.Top;
			this.lblFacts.Text = "Facts";
			this.lstFacts.Dock = DockStyle.Fill;
			this.lstFacts.Name = "lstFacts";
			this.lstFacts.SelectionMode = SelectionMode.MultiExtended;
			this.btnInsert.Location = new Point(118, 6);
			this.btnInsert.Name = "btnInsert";
			this.btnInsert.Text = "&Insert";
			this.btnInsert.Click += new EventHandler(btnInsert_Click);
			this.btnClose.Location = new Point(200, 6);
			this.btnClose.Name = "btnClose";
			this.btnClose.Text = "&Close";
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Click += delegate { Close(); };
			this.pnlInsert.Controls.Add(this.btnInsert);
			this.pnlInsert.Controls.Add(this.btnClose);
			this.pnlInsert.Dock = DockStyle.Bottom;
			this.pnlInsert.Height = 36;
			this.Controls.Add(this.lstFacts);
			this.Controls.Add(this.lblFacts);
			this.Controls.Add(this.pnlInsert);
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(284, 320);
			this.Name = "FactsPopupForm";
			this.Text = "Facts";
		}

		/// <summary>
		/// Each chosen fact as its label and description, with the references it comes from.
		/// </summary>
		private void btnInsert_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (DataRowView fact in lstFacts.SelectedItems)
				{
					string text = fact["Label"].ToString();
					// Label "Height" with description " 3 m " gives "Height: 3 m"; a blank
					// description leaves just the label.
					if (fact["Description"].ToString().Trim().Length > 0)
						text += ": " + fact["Description"].ToString().Trim();
					DataExportedArgs args = new DataExportedArgs(new ExportedData(text, true));
					AlroNorSetTM.biblioDataTable citations = new AlroNorSetTM().biblio;
					foreach (DataRow reference in DataAccess.GetFactReferences(Convert.ToInt32(fact["Id"])).Rows)
					{
						// A reference whose citation lookup returns null is skipped, so the table
						// can be empty.
						AlroNorSetTM.biblioRow citation = new BiblioDB().GetCitationByKey(Convert.ToInt32(reference["ReferenceId"]));
						if (citation != null)
							citations.ImportRow(citation);
					}
					args.AssociatedCitations = citations;
					if (FactExported != null)
						FactExported(this, args);
				}
				// Reached only when every fact was exported; on an exception the error is shown,
				// the form stays open and facts already sent stay sent.
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}
	}
}
