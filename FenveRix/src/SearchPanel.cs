/*
 * A Windows Forms control that takes a search string, choices of which fact fields to search, and
 * optional subject and collection filters, then queries the data layer and raises SearchComplete
 * with the resulting table. The constructor builds the child controls and then binds the two
 * filter combo boxes. RunSearch runs from the Search button or the Enter key, and it reads the
 * filters only while the advanced panel is visible. Checking a filter box enables its combo box.
 * Unchecking it resets that combo box to its first item and disables it. Escape and the X button
 * hide the control without disposing it.
 */
using System;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

namespace FenveRix
{
	/// <summary>
	/// Searches facts and reports the results through the SearchComplete event
	/// </summary>
	public class SearchPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.TextBox txtSearchString;
		private System.Windows.Forms.CheckBox cbSearchFactDescription;
		private System.Windows.Forms.CheckBox cbSearchFactLabel;
		private Syncfusion.Windows.Forms.Tools.AutoComplete autoComplete1;
		private System.Windows.Forms.Label label1;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout1;
		private System.Windows.Forms.Button btnClose;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout3;
		private System.Windows.Forms.ComboBox cbSubjects;
		private System.Windows.Forms.LinkLabel lnkToggleAdvancedOptions;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout4;
		private System.Windows.Forms.ComboBox cbCollection;
		private System.Windows.Forms.CheckBox cbFilterBySubject;
		private System.Windows.Forms.CheckBox cbFilterByCollection;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Backing delegate for SearchComplete. It stays null until a handler is added, so
		/// RunSearch checks it before raising.
		/// </summary>
		private event FactSearchCompleteHandler factSearchComplete_;
		private System.Windows.Forms.Panel pnlSearchButtons;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout5;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout6;
		private System.Windows.Forms.Panel pnlAdvanced;
		private System.Windows.Forms.Panel pnlOptions;
		public SearchPanel()
		{
			InitializeComponent();
			// The combo boxes are bound outside design mode only, so the designer never calls the
			// data layer.
			if(!CalvaZo.DesignModeHelper.DesignMode)
			{
				InitializeComboBoxes();
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent reports its exceptions instead of throwing them, so any field
			// may still be null here. Each one is therefore checked before its handler is
			// detached.
			if(disposing)
			{
                if (btnClear != null)
                {
                    btnClear.Click -= new EventHandler(btnClear_Click);
                }
                if (btnSearch != null)
                {
                    btnSearch.Click -= new EventHandler(btnSearch_Click);
                }
                if (txtSearchString != null)
                {
                    txtSearchString.KeyDown -= new KeyEventHandler(txtSearchString_KeyDown);
                }
                if (btnClose != null)
                {
                    btnClose.Click -= new EventHandler(OnbtnCloseClick);
                }
                if (lnkToggleAdvancedOptions != null)
                {
                    lnkToggleAdvancedOptions.VisibleChanged -= new EventHandler(lnkToggleAdvancedOptions_VisibleChanged);
                    lnkToggleAdvancedOptions.LinkClicked -= new LinkLabelLinkClickedEventHandler(lnkToggleAdvancedOptions_LinkClicked);
                    lnkToggleAdvancedOptions.Dispose();
                }
                if (cbCollection != null)
                {
                    cbCollection.Click -= new EventHandler(cbCollection_Click);
                }
                if (cbFilterBySubject != null)
                {
                    cbFilterBySubject.CheckedChanged -= new EventHandler(cbFilterBySubject_CheckedChanged);
                }
                if (cbFilterByCollection != null)
                {
                    cbFilterByCollection.CheckedChanged -= new EventHandler(cbFilterByCollection_CheckedChanged);
                }
                if (autoComplete1 != null)
                {
                    autoComplete1 = null;
                }

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        public event FactSearchCompleteHandler SearchComplete
        {
            add { factSearchComplete_ += value; }
            remove { factSearchComplete_ -= value; }
        }

        private void InitializeComboBoxes()
        {
            // If a data call fails, the error is shown in a dialog and the remaining combo boxes
            // stay unbound.
            try
            {
                // DisplayMember and ValueMember must name columns of the table that is returned.
                cbSubjects.DataSource = AlroNor.DataAccess.GetFactSubjects(false);
                cbSubjects.DisplayMember = "subject";
                cbSubjects.ValueMember = "fact_subj_key";

                cbCollection.DataSource = AlroNor.DataAccess.GetAllCollectionsForCombo();
                cbCollection.ValueMember = "Id";
                cbCollection.DisplayMember = "Name";
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }

        }

        /// <summary>
        /// Because this is declared with new, it hides Control.Focus. A call through a SearchPanel
        /// reference puts the caret in the text box, while a call through a Control reference
        /// reaches the base method.
        /// </summary>
        public new void Focus()
        {
            txtSearchString.Focus();
        }

        /// <summary>
        /// Unchecking the filter boxes raises their CheckedChanged handlers when they were checked
        /// before. Those handlers reset and disable the combo boxes.
        /// </summary>
        public void ClearSearch()
        {
            txtSearchString.Text = "";
            cbSearchFactDescription.Checked = true;
            cbSearchFactLabel.Checked = true;
            cbFilterBySubject.Checked = false;
            cbFilterByCollection.Checked = false;
        }

        public void RunSearch()
        {
            try
            {
                string searchText = txtSearchString.Text;
                // A value of -1 tells GetFactsSearchResults not to filter on that field.
                int nSubjectId = -1, nCollectionId = -1; 

                // The text is added to the autocomplete history before the query runs, even when
                // the text is empty.
                autoComplete1.AddHistoryItem(searchText);

                if (pnlAdvanced.Visible)
                {
                    nSubjectId = cbFilterBySubject.Checked ? (int)cbSubjects.SelectedValue : -1;
                    // Worked cases: with the collection filter checked and a selected Id of 7, the
                    // result is 7. With the filter checked and a DBNull value, it is -2. With the
                    // filter unchecked, it is -1. The casts expect SelectedValue to hold a boxed
                    // int.
                    nCollectionId = cbFilterByCollection.Checked ? cbCollection.SelectedValue != DBNull.Value ? (int)cbCollection.SelectedValue : -2 : -1;             
                }

                System.Data.DataTable data = AlroNor.DataAccess.GetFactsSearchResults(searchText, cbSearchFactLabel.Checked, cbSearchFactDescription.Checked, nSubjectId, nCollectionId);

                // An empty table still raises the event, so subscribers receive it before the
                // message box appears and the text box is refocused.
                if (data.Rows.Count == 0)
                {
                    if (factSearchComplete_ != null)
                    {
                        factSearchComplete_(this, new FactSearchCompleteArgs(data, "Search Complete : No Results Found"));
                    }
                    MessageBox.Show("No facts found. Please try a different search!", "Search Failed");
                    txtSearchString.Focus();
                }
                else
                {
                    if (factSearchComplete_ != null)
                    {
                        factSearchComplete_(this, new FactSearchCompleteArgs(data, "Search Results"));
                    }
                }
            }
            catch (Exception ex)
            {
                CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
            }
        }

        /// <summary>
        /// Backing field for AlwaysShowAdvanced.
        /// </summary>
        private bool alwaysShowAdvanced_;
		public bool AlwaysShowAdvanced
		{
			get
			{
				return alwaysShowAdvanced_;
			}
			set
			{
				try
				{
					alwaysShowAdvanced_ = value;
					// When true, the toggle link is hidden and the advanced panel is forced open.
					// Setting it back to false shows the link again but does not change the
					// panel's visibility.
					if(value)
					{
						lnkToggleAdvancedOptions.Visible = false;
						// The handler is called directly so the parent's width is recalculated
						// even when setting Visible raises no VisibleChanged event.
						lnkToggleAdvancedOptions_VisibleChanged(this.lnkToggleAdvancedOptions, EventArgs.Empty);
						pnlAdvanced.Visible = true;
					}
					else
					{
						lnkToggleAdvancedOptions.Visible = true;
					}
				}
				catch(Exception ex)
				{
					CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
				}
			}
		}

		/// <summary>
		/// Shows or hides the Search, Clear and X buttons together by switching their containing
		/// panel.
		/// </summary>
		public bool ShowSearchButtons
		{
			get
			{
				return pnlSearchButtons.Visible;
			}
			set
			{
				pnlSearchButtons.Visible = value;
			}

		}

		/// <summary>
		/// Builds the designer layout with nested flow layouts. Any exception is shown in a dialog,
		/// and the constructor then carries on.
		/// </summary>
		private void InitializeComponent()
		{
			try
			{
				this.components = new System.ComponentModel.Container();
				this.btnClear = new System.Windows.Forms.Button();
				this.btnSearch = new System.Windows.Forms.Button();
				this.txtSearchString = new System.Windows.Forms.TextBox();
				this.cbSearchFactDescription = new System.Windows.Forms.CheckBox();
				this.cbSearchFactLabel = new System.Windows.Forms.CheckBox();
				this.autoComplete1 = new Syncfusion.Windows.Forms.Tools.AutoComplete();
				this.label1 = new System.Windows.Forms.Label();
				this.pnlSearchButtons = new System.Windows.Forms.Panel();
				this.btnClose = new System.Windows.Forms.Button();
				this.flowLayout1 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
				this.lnkToggleAdvancedOptions = new System.Windows.Forms.LinkLabel();
				this.cbSubjects = new System.Windows.Forms.ComboBox();
				this.cbCollection = new System.Windows.Forms.ComboBox();
				this.cbFilterBySubject = new System.Windows.Forms.CheckBox();
				this.cbFilterByCollection = new System.Windows.Forms.CheckBox();
				this.pnlAdvanced = new System.Windows.Forms.Panel();
				this.flowLayout2 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
				this.panel3 = new System.Windows.Forms.Panel();
				this.panel4 = new System.Windows.Forms.Panel();
				this.pnlOptions = new System.Windows.Forms.Panel();
				this.flowLayout3 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
				this.flowLayout4 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
				this.flowLayout5 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
				this.flowLayout6 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
				((System.ComponentModel.ISupportInitialize)(this.autoComplete1)).BeginInit();
				this.pnlSearchButtons.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).BeginInit();
				this.pnlAdvanced.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).BeginInit();
				this.panel3.SuspendLayout();
				this.panel4.SuspendLayout();
				this.pnlOptions.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.flowLayout3)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.flowLayout4)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.flowLayout5)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.flowLayout6)).BeginInit();
				this.SuspendLayout();
				// 
				// btnClear
				// 
				this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
				this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.btnClear.Location = new System.Drawing.Point(61, 0);
				this.btnClear.Name = "btnClear";
				this.btnClear.Size = new System.Drawing.Size(56, 23);
				this.btnClear.TabIndex = 11;
				this.btnClear.Text = "&Clear";
				this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
				// 
				// btnSearch
				// 
				this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
				this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.btnSearch.Location = new System.Drawing.Point(0, 0);
				this.btnSearch.Name = "btnSearch";
				this.btnSearch.Size = new System.Drawing.Size(56, 23);
				this.btnSearch.TabIndex = 5;
				this.btnSearch.Text = "&Search";
				this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
				// 
				// txtSearchString
				// 
				this.txtSearchString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right)));
				this.flowLayout5.SetConstraints(this.txtSearchString, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Stretch, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Center, false, false, false));
				this.txtSearchString.Location = new System.Drawing.Point(50, 1);
				this.flowLayout5.SetMinimumSize(this.txtSearchString, new System.Drawing.Size(208, 20));
				this.txtSearchString.Name = "txtSearchString";
				this.flowLayout5.SetPreferredSize(this.txtSearchString, new System.Drawing.Size(208, 20));
				this.txtSearchString.Size = new System.Drawing.Size(404, 20);
				this.txtSearchString.TabIndex = 4;
				this.txtSearchString.Text = "";
				this.txtSearchString.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchString_KeyDown);
				// 
				// cbSearchFactDescription
				// 
				this.cbSearchFactDescription.Checked = true;
				this.cbSearchFactDescription.CheckState = System.Windows.Forms.CheckState.Checked;
				this.cbSearchFactDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.cbSearchFactDescription.Location = new System.Drawing.Point(119, 0);
				this.cbSearchFactDescription.Name = "cbSearchFactDescription";
				this.cbSearchFactDescription.Size = new System.Drawing.Size(134, 17);
				this.cbSearchFactDescription.TabIndex = 1;
				this.cbSearchFactDescription.Text = "Search Fact Description";
				// 
				// cbSearchFactLabel
				// 
				this.cbSearchFactLabel.Checked = true;
				this.cbSearchFactLabel.CheckState = System.Windows.Forms.CheckState.Checked;
				this.cbSearchFactLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.cbSearchFactLabel.Location = new System.Drawing.Point(0, 0);
				this.cbSearchFactLabel.Name = "cbSearchFactLabel";
				this.cbSearchFactLabel.Size = new System.Drawing.Size(134, 17);
				this.cbSearchFactLabel.TabIndex = 0;
				this.cbSearchFactLabel.Text = "Search Fact Label";
				// 
				// autoComplete1
				// 
				this.autoComplete1.AccessibleDescription = null;
				this.autoComplete1.AccessibleName = null;
				this.autoComplete1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
				this.autoComplete1.AdjustHeightToItemCount = true;
				this.autoComplete1.AutoAddItem = false;
				this.autoComplete1.AutoSerialize = true;
				this.autoComplete1.CategoryName = "";
				this.autoComplete1.PreferredHeight = 200;
				// 
				// label1
				// 
				this.label1.Location = new System.Drawing.Point(0, 3);
				this.label1.Name = "label1";
				this.label1.Size = new System.Drawing.Size(45, 16);
				this.label1.TabIndex = 12;
				this.label1.Text = "Search";
				// 
				// pnlSearchButtons
				// 
				this.pnlSearchButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
				this.pnlSearchButtons.Controls.Add(this.btnSearch);
				this.pnlSearchButtons.Controls.Add(this.btnClear);
				this.pnlSearchButtons.Controls.Add(this.btnClose);
				this.pnlSearchButtons.Location = new System.Drawing.Point(459, 0);
				this.pnlSearchButtons.Name = "pnlSearchButtons";
				this.pnlSearchButtons.Size = new System.Drawing.Size(143, 23);
				this.pnlSearchButtons.TabIndex = 13;
				// 
				// btnClose
				// 
				this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
				this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.btnClose.Location = new System.Drawing.Point(122, 0);
				this.btnClose.Name = "btnClose";
				this.btnClose.Size = new System.Drawing.Size(21, 23);
				this.btnClose.TabIndex = 17;
				this.btnClose.Text = "X";
				this.btnClose.Click += new System.EventHandler(this.OnbtnCloseClick);
				// 
				// flowLayout1
				// 
				this.flowLayout1.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Right;
				this.flowLayout1.AutoHeight = true;
				this.flowLayout1.ContainerControl = this.pnlSearchButtons;
				this.flowLayout1.HorzNearMargin = 0;
				this.flowLayout1.HorzFarMargin = 0;
				// 
				// lnkToggleAdvancedOptions
				// 
				this.lnkToggleAdvancedOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
				this.lnkToggleAdvancedOptions.Location = new System.Drawing.Point(258, 2);
				this.lnkToggleAdvancedOptions.Name = "lnkToggleAdvancedOptions";
				this.lnkToggleAdvancedOptions.Size = new System.Drawing.Size(128, 13);
				this.lnkToggleAdvancedOptions.TabIndex = 14;
				this.lnkToggleAdvancedOptions.TabStop = true;
				this.lnkToggleAdvancedOptions.Text = "Show Advanced Options";
				this.lnkToggleAdvancedOptions.VisibleChanged += new System.EventHandler(this.lnkToggleAdvancedOptions_VisibleChanged);
				this.lnkToggleAdvancedOptions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkToggleAdvancedOptions_LinkClicked);
				// 
				// cbSubjects
				// 
				this.cbSubjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cbSubjects.Enabled = false;
				this.cbSubjects.Location = new System.Drawing.Point(58, 2);
				this.cbSubjects.Name = "cbSubjects";
				this.cbSubjects.Size = new System.Drawing.Size(101, 21);
				this.cbSubjects.TabIndex = 15;
				// 
				// cbCollection
				// 
				this.cbCollection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.cbCollection.Enabled = false;
				this.cbCollection.Location = new System.Drawing.Point(240, 2);
				this.cbCollection.Name = "cbCollection";
				this.cbCollection.Size = new System.Drawing.Size(102, 21);
				this.cbCollection.TabIndex = 17;
				this.cbCollection.Click += new System.EventHandler(this.cbCollection_Click);
				// 
				// cbFilterBySubject
				// 
				this.cbFilterBySubject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.cbFilterBySubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
				this.cbFilterBySubject.Location = new System.Drawing.Point(0, 0);
				this.cbFilterBySubject.Name = "cbFilterBySubject";
				this.cbFilterBySubject.Size = new System.Drawing.Size(52, 24);
				this.cbFilterBySubject.TabIndex = 19;
				this.cbFilterBySubject.Text = "Filter by subject";
				this.cbFilterBySubject.CheckedChanged += new System.EventHandler(this.cbFilterBySubject_CheckedChanged);
				// 
				// cbFilterByCollection
				// 
				this.cbFilterByCollection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.cbFilterByCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
				this.cbFilterByCollection.Location = new System.Drawing.Point(165, 0);
				this.cbFilterByCollection.Name = "cbFilterByCollection";
				this.cbFilterByCollection.Size = new System.Drawing.Size(70, 24);
				this.cbFilterByCollection.TabIndex = 19;
				this.cbFilterByCollection.Text = "Filter by Collection";
				this.cbFilterByCollection.CheckedChanged += new System.EventHandler(this.cbFilterByCollection_CheckedChanged);
				// 
				// pnlAdvanced
				// 
				this.pnlAdvanced.Controls.Add(this.cbFilterBySubject);
				this.pnlAdvanced.Controls.Add(this.cbSubjects);
				this.pnlAdvanced.Controls.Add(this.cbFilterByCollection);
				this.pnlAdvanced.Controls.Add(this.cbCollection);
				this.pnlAdvanced.Location = new System.Drawing.Point(50, 22);
				this.pnlAdvanced.Name = "pnlAdvanced";
				this.pnlAdvanced.Size = new System.Drawing.Size(360, 25);
				this.pnlAdvanced.TabIndex = 20;
				this.pnlAdvanced.Visible = false;
				// 
				// flowLayout2
				// 
				this.flowLayout2.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Left;
				this.flowLayout2.ContainerControl = this.pnlAdvanced;
				this.flowLayout2.HGap = 6;
				this.flowLayout2.HorzNearMargin = 0;
				this.flowLayout2.HorzFarMargin = 0;
				// 
				// panel3
				// 
				this.flowLayout3.SetConstraints(this.panel3, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Stretch, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Center, false, false, false));
				this.panel3.Controls.Add(this.label1);
				this.panel3.Controls.Add(this.txtSearchString);
				this.panel3.Controls.Add(this.pnlSearchButtons);
				this.panel3.Location = new System.Drawing.Point(0, 0);
				this.flowLayout3.SetMinimumSize(this.panel3, new System.Drawing.Size(336, 27));
				this.panel3.Name = "panel3";
				this.flowLayout3.SetPreferredSize(this.panel3, new System.Drawing.Size(336, 26));
				this.panel3.Size = new System.Drawing.Size(602, 26);
				this.panel3.TabIndex = 21;
				// 
				// panel4
				// 
				this.panel4.Controls.Add(this.cbSearchFactLabel);
				this.panel4.Controls.Add(this.cbSearchFactDescription);
				this.panel4.Controls.Add(this.lnkToggleAdvancedOptions);
				this.panel4.Location = new System.Drawing.Point(50, 0);
				this.flowLayout6.SetMinimumSize(this.panel4, new System.Drawing.Size(408, 17));
				this.panel4.Name = "panel4";
				this.flowLayout6.SetPreferredSize(this.panel4, new System.Drawing.Size(408, 17));
				this.panel4.Size = new System.Drawing.Size(408, 17);
				this.panel4.TabIndex = 21;
				// 
				// pnlOptions
				// 
				this.flowLayout3.SetConstraints(this.pnlOptions, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Stretch, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Center, true, false, false));
				this.pnlOptions.Controls.Add(this.panel4);
				this.pnlOptions.Controls.Add(this.pnlAdvanced);
				this.pnlOptions.Location = new System.Drawing.Point(0, 29);
				this.flowLayout3.SetMinimumSize(this.pnlOptions, new System.Drawing.Size(311, 73));
				this.pnlOptions.Name = "pnlOptions";
				this.flowLayout3.SetPreferredSize(this.pnlOptions, new System.Drawing.Size(311, 47));
				this.pnlOptions.Size = new System.Drawing.Size(602, 47);
				this.pnlOptions.TabIndex = 22;
				// 
				// flowLayout3
				// 
				this.flowLayout3.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Top;
				this.flowLayout3.AutoHeight = true;
				this.flowLayout3.BottomMargin = 2;
				this.flowLayout3.ContainerControl = this;
				this.flowLayout3.HorzNearMargin = 0;
				this.flowLayout3.HorzFarMargin = 0;
				this.flowLayout3.VGap = 3;
				// 
				// flowLayout4
				// 
				this.flowLayout4.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Left;
				this.flowLayout4.AutoHeight = true;
				this.flowLayout4.ContainerControl = this.panel4;
				this.flowLayout4.HorzNearMargin = 0;
				this.flowLayout4.HorzFarMargin = 0;
				this.flowLayout4.VGap = 2;
				// 
				// flowLayout5
				// 
				this.flowLayout5.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Top;
				this.flowLayout5.ContainerControl = this.panel3;
				this.flowLayout5.HorzNearMargin = 0;
				this.flowLayout5.HorzFarMargin = 0;
				// 
				// flowLayout6
				// 
				this.flowLayout6.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Top;
				this.flowLayout6.AutoHeight = true;
				this.flowLayout6.ContainerControl = this.pnlOptions;
				this.flowLayout6.HorzNearMargin = 50;
				this.flowLayout6.HorzNearMargin = 50;
				this.flowLayout6.HorzFarMargin = 0;
				// 
				// SearchPanel
				// 
				this.Controls.Add(this.panel3);
				this.Controls.Add(this.pnlOptions);
				this.Name = "SearchPanel";
				this.Size = new System.Drawing.Size(602, 78);
				((System.ComponentModel.ISupportInitialize)(this.autoComplete1)).EndInit();
				this.pnlSearchButtons.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).EndInit();
				this.pnlAdvanced.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).EndInit();
				this.panel3.ResumeLayout(false);
				this.panel4.ResumeLayout(false);
				this.pnlOptions.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.flowLayout3)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.flowLayout4)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.flowLayout5)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.flowLayout6)).EndInit();
				this.ResumeLayout(false);
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
			}

		}

		private void txtSearchString_KeyDown
			(
			object sender,
			System.Windows.Forms.KeyEventArgs e
			)
		{
			// Enter and Escape are checked separately. Enter runs the search, and Escape hides the
			// control in the same way as the X button.
			if(e.KeyCode == Keys.Enter)
			{
				RunSearch();
			}
			if(e.KeyCode == Keys.Escape)
			{
				this.Visible = false;
			}
		}

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            ClearSearch();
        }

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            RunSearch();
        }

		private void OnbtnCloseClick(object sender, System.EventArgs e)
		{
			this.Visible = false;
		}

		private void lnkToggleAdvancedOptions_LinkClicked
			(
			object sender,
			System.Windows.Forms.LinkLabelLinkClickedEventArgs e
			)
		{
			// The link text follows the new visibility state, so it always offers the opposite
			// action.
			pnlAdvanced.Visible = !pnlAdvanced.Visible;
			lnkToggleAdvancedOptions.Text = pnlAdvanced.Visible ? "Hide Advanced Options" : "Show Advanced Options";
		}

		private void cbCollection_Click
			(
			object sender, 
			System.EventArgs e
			)
		{
			// Checking the filter box raises cbFilterByCollection_CheckedChanged, which enables
			// the list.
			cbCollection.Visible = true;
			cbFilterByCollection.Checked = true;
		}

		private void cbFilterBySubject_CheckedChanged
			(
			object sender, 
			EventArgs e
			)
		{
			// Enabling only unlocks the combo box. RunSearch reads the selection when this box is
			// checked.
			if (cbFilterBySubject.Checked)
			{
				cbSubjects.Enabled = true;
			}
			else
			{
				// Going back to the first item before disabling means that a later re-enable
				// starts from the top of the list.
				cbSubjects.SelectedIndex = 0;
				cbSubjects.Enabled = false;
			}
		}

		private void cbFilterByCollection_CheckedChanged
			(
			object sender, 
			EventArgs e
			)
		{
			if (cbFilterByCollection.Checked)
			{
				cbCollection.Enabled = true;
			}
			else
			{
				// This mirrors the subject filter. RunSearch sends -1 while the box is unchecked,
				// whatever item is selected.
				cbCollection.SelectedIndex = 0;
				cbCollection.Enabled = false;
			}
		}

		private void lnkToggleAdvancedOptions_VisibleChanged
			(
			object sender, 
			System.EventArgs e)
		{
			try
			{
				// This resizes the link's parent to end at the link. With the designer values
				// (Left 258, Width 128), the parent is 386 wide when the link is visible and 258
				// wide when it is hidden.
				this.lnkToggleAdvancedOptions.Parent.Width = this.lnkToggleAdvancedOptions.Visible ?
					this.lnkToggleAdvancedOptions.Right : this.lnkToggleAdvancedOptions.Left;
			}
			catch (Exception ex)
			{
				CalvaZo.ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}

    }
}
