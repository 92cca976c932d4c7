/*
 * Hosts a CitationEditor in a fixed dialog for adding one new bibliography row to the dataset
 * given to its constructor. Each constructor starts the editor on a new citation of the given
 * type. Save, Cancel and Clear act through the editor, then close the form, set DialogResult or
 * raise events to the owner. The editor's events are passed on with this form as sender, and its
 * height changes resize the form. Hovering Clear or Cancel switches date validation off in the
 * editor's date fields. Dispose unhooks the handlers and also disposes the dataset.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using AlroNor;
using CalvaZo;


namespace BelreLix
{
	public class AddReferenceForm : System.Windows.Forms.Form
	{
		#region Event Handling
		public delegate void CancelClickedHandler(object sender, System.EventArgs e);
		public event CancelClickedHandler	CancelClicked;

		public delegate void ClearClickedHandler(object sender, System.EventArgs e);
		public event ClearClickedHandler	ClearClicked;

		public event NewControlAddedHandler	CtrlAdded;

		public delegate void ReferenceTypeChangedHandler(object sender, System.EventArgs e);
		public event ReferenceTypeChangedHandler ReferenceTypeChanged;
		#endregion

		#region Windows Controls
		private CitationEditor	citationEditor;
		private System.Windows.Forms.Panel pnlButtons;
		internal System.Windows.Forms.Button btnCancel;
		internal System.Windows.Forms.Button btnSave;
		internal System.Windows.Forms.Button btnClear;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Business Object Data
		/// <summary>
		/// The form takes ownership of this dataset: Dispose disposes it, so the caller should not
		/// keep using it after the form is disposed.
		/// </summary>
		private AlroNor.AlroNorSetTM	parentDataSet_;
		#endregion

		public AddReferenceForm(AlroNor.AlroNorSetTM parentDataSet, int citationTypeKey)
		{
			try
			{
				InitializeComponent();

				parentDataSet_ = parentDataSet;
				citationEditor.NewCitation(parentDataSet_.biblio, citationTypeKey);

				IconCache.SetWindowIcon(this, ElneDorIconType.ALROLIOBuildIcon);
			}
			catch(Exception ex)
			{
				// Construction errors are reported and swallowed, so the form object still exists
				// and may be shown with an editor that never received a citation.
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		public AddReferenceForm(AlroNor.AlroNorSetTM parentDataSet, System.Data.DataRow selectedRow, int citationTypeKey)
		{
			try
			{
				InitializeComponent();

				// The selected row is handed to the editor before NewCitation runs; apart from
				// this, the constructor matches the first one.
				citationEditor.CitationFromLOC = selectedRow;
				parentDataSet_ = parentDataSet;
				citationEditor.NewCitation(parentDataSet_.biblio, citationTypeKey);

				IconCache.SetWindowIcon(this, ElneDorIconType.ALROLIOBuildIcon);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		public void NewReference(int citationTypeKey)
		{
			// Starts a fresh citation without rebuilding the form. Unlike the constructors, it
			// passes no table to the editor.
			citationEditor.NewCitation(citationTypeKey);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(citationEditor != null)
				{
					// Handlers are detached before the editor is disposed, so the editor holds no
					// delegates pointing back at this form.
					citationEditor.CtrlAdded-=new NewControlAddedHandler(OnCitationEditorCtrlAdded);
					citationEditor.ReferenceTypeChanged-=new CitationEditor.ReferenceTypeChangedHandler(OnCitationEditorReferenceTypeChanged);
					citationEditor.PreferredHeightChanged-=new EventHandler(citationEditor_PreferredHeightChanged);
					citationEditor.Dispose();
				}

				if (btnClear != null)
				{
					btnClear.Click-=new EventHandler(btnClear_Click);
					btnClear.MouseEnter-=new EventHandler(OnBtnMouseEnter);
					btnClear.MouseLeave-=new EventHandler(OnBtnMouseLeave);
				}

				if (btnSave != null)
				{
					btnSave.Click-=new EventHandler(btnSave_Click);
				}

				if (btnCancel != null)
				{
					btnCancel.Click-=new EventHandler(btnCancel_Click);
					btnCancel.MouseEnter-=new EventHandler(OnBtnMouseEnter);
					btnCancel.MouseLeave-=new EventHandler(OnBtnMouseLeave);
				}

				if(parentDataSet_ != null)
				{
					parentDataSet_.Dispose();
				}

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public AlroNor.AlroNorSetTM.biblioRow Citation
		{
			get
			{
				// Only btnSave_Click sets OK, and only after Save returns without throwing. Use
				// EditingCitation to read the row without this check.
				if (this.DialogResult != DialogResult.OK)
				{
					throw new Exception("Cannot get the Citation unless DialogResult = OK");
				}

				return citationEditor.Citation;
			}
		}

		public AlroNor.AlroNorSetTM.biblioRow EditingCitation
		{
			get { return citationEditor.Citation; }
		}

		public CalvaZo.FuzzyDateParser LookupDateControl(string colName)
		{
			return citationEditor.LookupDateControl(colName);
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.citationEditor = new CitationEditor();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// citationEditor
			// 
			this.citationEditor.BackColor = System.Drawing.SystemColors.Control;
			this.citationEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.citationEditor.EnableCitationTypeDropdown = true;
			this.citationEditor.Location = new System.Drawing.Point(10, 10);
			this.citationEditor.Name = "citationEditor";
			this.citationEditor.Size = new System.Drawing.Size(444, 362);
			this.citationEditor.TabIndex = 5;
			this.citationEditor.CtrlAdded+=new NewControlAddedHandler(OnCitationEditorCtrlAdded);
			this.citationEditor.ReferenceTypeChanged+=new CitationEditor.ReferenceTypeChangedHandler(OnCitationEditorReferenceTypeChanged);
			this.citationEditor.PreferredHeightChanged+=new EventHandler(citationEditor_PreferredHeightChanged);
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnClear);
			this.pnlButtons.Controls.Add(this.btnSave);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.DockPadding.All = 50;
			this.pnlButtons.Location = new System.Drawing.Point(10, 372);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(444, 32);
			this.pnlButtons.TabIndex = 2;
			// 
			// btnClear
			// 
			this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClear.Location = new System.Drawing.Point(308, 6);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(56, 24);
			this.btnClear.TabIndex = 11;
			this.btnClear.Text = "C&lear";
			this.btnClear.Click+=new EventHandler(btnClear_Click);
			this.btnClear.MouseEnter+=new EventHandler(OnBtnMouseEnter);
			this.btnClear.MouseLeave+=new EventHandler(OnBtnMouseLeave);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(228, 6);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 24);
			this.btnSave.TabIndex = 10;
			this.btnSave.Text = "&Save";
			this.btnSave.Click+=new EventHandler(btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(369, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click+=new EventHandler(btnCancel_Click);
			this.btnCancel.MouseEnter+=new EventHandler(OnBtnMouseEnter);
			this.btnCancel.MouseLeave+=new EventHandler(OnBtnMouseLeave);
			// 
			// AddReferenceForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(464, 414);
			this.Controls.Add(this.citationEditor);
			this.Controls.Add(this.pnlButtons);
			this.DockPadding.All = 5;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AddReferenceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add New Reference";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code

		#region Event Handlers
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// If Save throws, DialogResult stays unchanged and no event is raised.
				citationEditor.Save();

				this.DialogResult = DialogResult.OK;

				// ReferenceTypeChanged is raised after every successful save, whether or not the
				// type changed.
				if (ReferenceTypeChanged != null)
				{
					ReferenceTypeChanged(this, EventArgs.Empty);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
				return;
			}

			// Close runs only when Save succeeds; a failed save keeps the form open so the
			// entry can be corrected.
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Unlike Save, Cancel closes the form even when CancelEdit or a listener throws.
				// In that case DialogResult may not have been set to Cancel.
				citationEditor.CancelEdit();

				this.DialogResult = DialogResult.Cancel;

				if (CancelClicked != null)
				{
					CancelClicked(this, EventArgs.Empty);
				}

				if (ReferenceTypeChanged != null)
				{
					ReferenceTypeChanged(this, EventArgs.Empty);
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}

			this.Close();
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			try
			{
				// When the owner listens to ClearClicked, clearing is left to the owner and the
				// form closes. With no listener, the editor is cleared in place and the form stays
				// open.
				if (ClearClicked != null)
				{
					ClearClicked(this, EventArgs.Empty);
					this.Close();
				}
				else
				{
					citationEditor.Clear();
				}
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void citationEditor_PreferredHeightChanged(object sender, EventArgs e)
		{
			// Resize to match the preferred height of the CitationEditor
			try
			{
				// The width is kept and the height is rebuilt from its parts. For example, a
				// preferred height of 362, a 32-pixel panel and padding of 5 top and 5 bottom give
				// 362 + 32 + 5 + 5 = 404.
				this.ClientSize = new Size(
					this.ClientSize.Width,
					citationEditor.PreferredHeight + pnlButtons.Height + this.DockPadding.Bottom + this.DockPadding.Top);
			}
			catch(Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		private void OnBtnMouseEnter(object sender, EventArgs e)
		{
			object tmp;

			// Since the user has hit either the "Clear" or "Cancel" buttons, turn off the
			// date validation until they move back to the CitationEditor.
			foreach(Control c in citationEditor.Controls[0].Controls[0].Controls)
			{
				// Index 1 of each row control is checked for a date parser. Rows whose second
				// child is anything else are left alone.
				tmp = c.Controls[1];

				if (tmp is CalvaZo.FuzzyDateParser)
				{
					((CalvaZo.FuzzyDateParser)tmp).ValidateDate = false;
				}
			}
		}

		private void OnBtnMouseLeave(object sender, EventArgs e)
		{
			object tmp;

			// The user has left the "Clear" or "Cancel" buttons, so turn the
			// date validation back on.
			foreach(Control c in citationEditor.Controls[0].Controls[0].Controls)
			{
				// This mirrors OnBtnMouseEnter over the same controls, so every date parser
				// switched off there is switched back on.
				tmp = c.Controls[1];

				if (tmp is CalvaZo.FuzzyDateParser)
				{
					((CalvaZo.FuzzyDateParser)tmp).ValidateDate = true;
				}
			}
		}

		private void OnCitationEditorCtrlAdded(object sender, NewControlEventArgs args)
		{
			// Simply pass it along to our event handlers.
			if (CtrlAdded != null)
			{
				// The editor's arguments are passed on unchanged, with this form as the sender.
				CtrlAdded(this, args);
			}
		}

		private void OnCitationEditorReferenceTypeChanged(object sender, EventArgs e)
		{
			if (ReferenceTypeChanged != null)
			{
				// A new EventArgs.Empty is sent rather than the editor's arguments, so listeners
				// see this form as the source.
				ReferenceTypeChanged(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
