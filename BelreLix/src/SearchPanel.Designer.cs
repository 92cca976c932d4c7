namespace BelreLix
{
    partial class SearchPanel
    {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose( bool disposing )
      {
        if( disposing )
        {
          if ( locResultsDt != null ) locResultsDt.Dispose();
          if ( results_ != null ) results_.Dispose();
          if ( pnlBottomPanel != null ) pnlBottomPanel.SizeChanged -= new System.EventHandler( this.pnlBottomPanel_SizeChanged );
          if ( rbAllPublicationTypes != null ) rbAllPublicationTypes.CheckedChanged -= new System.EventHandler( this.rbAllPublicationTypes_CheckedChanged );
          if ( rbSpecifiedPublicationType != null ) rbSpecifiedPublicationType.CheckedChanged -= new System.EventHandler( this.rbSpecifiedPublicationType_CheckedChanged );
          if ( cbBibTypes != null ) cbBibTypes.SelectedIndexChanged -= new System.EventHandler( this.cbBibTypes_SelectedIndexChanged );
          if ( btnNew != null )         btnNew.Click -= new System.EventHandler(this.btnNew_Click);
          if ( btnSearch != null )         btnSearch.Click -= new System.EventHandler(this.btnSearch_Click);
          if ( btnClose != null ) btnClose.Click -= new System.EventHandler(this.btnClose_Click_1);
          if ( ISBNTxtBox != null ) ISBNTxtBox.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxKeyPress);
          if ( maxRecTxtBox != null ) maxRecTxtBox.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxKeyPress);
          if ( cbAuthorsSearchType != null ) cbAuthorsSearchType.SelectedIndexChanged -= new System.EventHandler( this.cbAuthorsSearchType_SelectedIndexChanged );
          if ( cbTitleSearchType != null ) cbTitleSearchType.SelectedIndexChanged -= new System.EventHandler( this.cbTitleSearchType_SelectedIndexChanged );
          if ( txtTitle != null ) txtTitle.TextChanged -= new System.EventHandler( this.txtTitle_TextChanged );
          if ( authorsEditor != null )
          {
            authorsEditor.AuthorListChanged -= new System.EventHandler( this.authorsEditor_AuthorListChanged );
            authorsEditor.Dispose();
          }
          if ( autoSearchTimer != null ) autoSearchTimer.Tick -= new System.EventHandler( this.autoSearchTimer_Tick );
          if ( components != null ) 
          {
            components.Dispose();
          }

        }
        base.Dispose( disposing );
      }
    

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlBottomPanel = new System.Windows.Forms.Panel();
            this.rbAllPublicationTypes = new System.Windows.Forms.RadioButton();
            this.rbSpecifiedPublicationType = new System.Windows.Forms.RadioButton();
            this.cbBibTypes = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.subjLbl = new System.Windows.Forms.Label();
            this.subjTxtBox = new System.Windows.Forms.TextBox();
            this.ISBNLbl = new System.Windows.Forms.Label();
            this.ISBNTxtBox = new System.Windows.Forms.TextBox();
            this.maxRecLbl = new System.Windows.Forms.Label();
            this.maxRecTxtBox = new System.Windows.Forms.TextBox();
            this.cbAuthorsSearchType = new System.Windows.Forms.ComboBox();
            this.cbTitleSearchType = new System.Windows.Forms.ComboBox();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.authorsEditor = new BelreLix.AuthorsEditor();
            this.popupControlContainer1 = new Syncfusion.Windows.Forms.PopupControlContainer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.autoSearchTimer = new System.Windows.Forms.Timer(this.components);
            this.flowLayout1 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
            this.autoComplete1 = new Syncfusion.Windows.Forms.Tools.AutoComplete();
            this.pnlTopPanel = new System.Windows.Forms.Panel();
            this.flowLayout2 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
            System.Windows.Forms.ContextMenu c = new System.Windows.Forms.ContextMenu();
            this.pnlBottomPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.authorsEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoComplete1)).BeginInit();
            this.pnlTopPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBottomPanel
            // 
            this.pnlBottomPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBottomPanel.BackColor = System.Drawing.SystemColors.Control;
            if (!forLOC)
            {
                this.pnlBottomPanel.Controls.Add(this.rbAllPublicationTypes);
                this.pnlBottomPanel.Controls.Add(this.rbSpecifiedPublicationType);
                this.pnlBottomPanel.Controls.Add(this.cbBibTypes);
            }
            else
            {
                this.pnlBottomPanel.Controls.Add(this.subjLbl);
                this.pnlBottomPanel.Controls.Add(this.subjTxtBox);
                this.pnlBottomPanel.Controls.Add(this.ISBNLbl);
                this.pnlBottomPanel.Controls.Add(this.ISBNTxtBox);
                this.pnlBottomPanel.Controls.Add(this.maxRecLbl);
                this.pnlBottomPanel.Controls.Add(this.maxRecTxtBox);    
            }    
            this.pnlBottomPanel.Controls.Add(panel1);

            this.pnlBottomPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pnlBottomPanel.Location = new System.Drawing.Point(5,48);
            this.pnlBottomPanel.Name = "pnlBottomPanel";
            this.pnlBottomPanel.Size = new System.Drawing.Size(710, 28);
            this.pnlBottomPanel.TabIndex = 1;
            this.pnlBottomPanel.SizeChanged += new System.EventHandler(this.pnlBottomPanel_SizeChanged);
            // 
            // rbAllPublicationTypes
            // 
            this.rbAllPublicationTypes.Checked = true;
            this.rbAllPublicationTypes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbAllPublicationTypes.Location = new System.Drawing.Point(0, 0);
            this.rbAllPublicationTypes.Name = "rbAllPublicationTypes";
            this.rbAllPublicationTypes.Size = new System.Drawing.Size(59, 24);
            this.rbAllPublicationTypes.TabIndex = 5;
            this.rbAllPublicationTypes.TabStop = true;
            this.rbAllPublicationTypes.Text = "All types";
            this.rbAllPublicationTypes.CheckedChanged += new System.EventHandler(this.rbAllPublicationTypes_CheckedChanged);
            // 
            // rbSpecifiedPublicationType
            // 
            this.rbSpecifiedPublicationType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.rbSpecifiedPublicationType.Location = new System.Drawing.Point(64, 4);
            this.rbSpecifiedPublicationType.Name = "rbSpecifiedPublicationType";
            this.rbSpecifiedPublicationType.Size = new System.Drawing.Size(103, 16);
            this.rbSpecifiedPublicationType.TabIndex = 6;
            this.rbSpecifiedPublicationType.Text = "Only pub. type of:";
            this.rbSpecifiedPublicationType.CheckedChanged += new System.EventHandler(this.rbSpecifiedPublicationType_CheckedChanged);
            // 
            // cbBibTypes
            // 
            this.cbBibTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBibTypes.Enabled = false;
            this.cbBibTypes.Location = new System.Drawing.Point(172, 2);
            this.cbBibTypes.Name = "cbBibTypes";
            this.cbBibTypes.Size = new System.Drawing.Size(148, 21);
            this.cbBibTypes.TabIndex = 7;
            this.cbBibTypes.SelectedIndexChanged += new System.EventHandler(this.cbBibTypes_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnNew);
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Location = new System.Drawing.Point(325, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(150, 25);
            this.panel1.TabIndex = 8;
            // 
            // btnNew
            // 
            this.btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnNew.Location = new System.Drawing.Point(0, 0);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(41, 23);
            this.btnNew.TabIndex = 8;
            this.btnNew.Text = "New";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSearch.Location = new System.Drawing.Point(46, 0);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(50, 23);
            this.btnSearch.TabIndex = 9;
            this.btnSearch.Text = "&Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClose.Location = new System.Drawing.Point(101, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(21, 23);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "X";
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click_1);
            // 
            // subjLbl
            // 
            this.subjLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.subjLbl.Location = new System.Drawing.Point(0, 0);
            this.subjLbl.Name = "subjLbl";
            this.subjLbl.Size = new System.Drawing.Size(50, 23);
            this.subjLbl.TabIndex = 0;
            this.subjLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.subjLbl.Text = "Subject :";
            // 
            // subjTxtBox
            // 
            this.subjTxtBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.subjTxtBox.Location = new System.Drawing.Point(55, 0);
            this.subjTxtBox.Name = "subjTxtBox";
            this.subjTxtBox.Size = new System.Drawing.Size(88, 20);
            this.subjTxtBox.TabIndex = 5;
            this.subjTxtBox.Text = "";
           
            // 
            // ISBNLbl
            // 
            this.ISBNLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ISBNLbl.Location = new System.Drawing.Point(145, 0);
            this.ISBNLbl.Name = "subjLbl";
            this.ISBNLbl.Size = new System.Drawing.Size(40, 23);
            this.ISBNLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ISBNLbl.Text = "ISBN :";
            // 
            // ISBNTxtBox
            // 
            this.ISBNTxtBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ISBNTxtBox.Location = new System.Drawing.Point(187, 0);
            this.ISBNTxtBox.Name = "subjTxtBox";
            this.ISBNTxtBox.Size = new System.Drawing.Size(88, 20);
            this.ISBNTxtBox.TabIndex = 6;
            this.ISBNTxtBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxKeyPress);
            this.ISBNTxtBox.MaxLength = 10;
            this.ISBNTxtBox.ContextMenu = c;

            // 
            // maxRecLbl
            // 
            this.maxRecLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.maxRecLbl.Location = new System.Drawing.Point(275, 0);
            this.maxRecLbl.Name = "subjLbl";
            this.maxRecLbl.Size = new System.Drawing.Size(70, 23);
            this.maxRecLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.maxRecLbl.Text = "Max Recs :";
            // 
            // maxRecTxtBox
            // 
            this.maxRecTxtBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.maxRecTxtBox.Location = new System.Drawing.Point(347, 0);
            this.maxRecTxtBox.Name = "subjTxtBox";
            this.maxRecTxtBox.Size = new System.Drawing.Size(40, 20);
            this.maxRecTxtBox.TabIndex = 7;
            this.maxRecTxtBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnTextBoxKeyPress);
            this.maxRecTxtBox.MaxLength = 4;
            this.maxRecTxtBox.ContextMenu = c;
            
            // 
            // cbAuthorsSearchType
            // 
            this.cbAuthorsSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAuthorsSearchType.Items.AddRange(new object[] {
                                                                   "At least one",
                                                                   "All of"});
            this.cbAuthorsSearchType.Location = new System.Drawing.Point(61, 24);
            this.cbAuthorsSearchType.Name = "cbAuthorsSearchType";
            this.cbAuthorsSearchType.Size = new System.Drawing.Size(88, 21);
            this.cbAuthorsSearchType.TabIndex = 3;
            this.cbAuthorsSearchType.TabStop = false;
            this.cbAuthorsSearchType.SelectedIndexChanged += new System.EventHandler(this.cbAuthorsSearchType_SelectedIndexChanged);
            if(forLOC)
              this.cbAuthorsSearchType.Enabled = false;  
            // 
            // cbTitleSearchType
            // 
            this.cbTitleSearchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTitleSearchType.Items.AddRange(new object[] {
                                                                   "Contains",
                                                                   "Starts with"});
            this.cbTitleSearchType.Location = new System.Drawing.Point(61, 1);
            this.cbTitleSearchType.Name = "cbTitleSearchType";
            this.cbTitleSearchType.Size = new System.Drawing.Size(88, 21);
            this.cbTitleSearchType.TabIndex = 1;
            this.cbTitleSearchType.TabStop = false;
            this.cbTitleSearchType.SelectedIndexChanged += new System.EventHandler(this.cbTitleSearchType_SelectedIndexChanged);
            if(forLOC)
              this.cbTitleSearchType.Enabled = false;    
            // 
            // txtTitle
            // 
            this.txtTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.autoComplete1.SetAutoComplete(this.txtTitle, (Syncfusion.Windows.Forms.Tools.AutoCompleteModes.AutoSuggest | Syncfusion.Windows.Forms.Tools.AutoCompleteModes.AutoAppend));
            this.txtTitle.Location = new System.Drawing.Point(152, 1);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(563, 20);
            this.txtTitle.TabIndex = 2;
            this.txtTitle.Text = "";
            this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(1, 26);
            this.label2.Name = "label2";
            this.label2.TabIndex = 4;
            this.label2.Text = "Author(s)";
            // 
            // authorsEditor
            //    
            this.authorsEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.authorsEditor.AuthorList = "";
            this.authorsEditor.Controls.Add(this.popupControlContainer1);
            this.authorsEditor.Location = new System.Drawing.Point(152, 24);
            this.authorsEditor.Name = "authorsEditor";
            this.authorsEditor.SaveNewAuthorsToDatabase = false;
            this.authorsEditor.SearchMode = true;
            this.authorsEditor.Size = new System.Drawing.Size(563, 20);
            this.authorsEditor.TabIndex = 4;
            this.authorsEditor.AuthorListChanged += new System.EventHandler(this.authorsEditor_AuthorListChanged);
            // 
            // popupControlContainer1
            // 
            this.popupControlContainer1.Location = new System.Drawing.Point(33, 9);
            this.popupControlContainer1.Name = "popupControlContainer1";
            this.popupControlContainer1.Size = new System.Drawing.Size(297, 169);
            this.popupControlContainer1.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(1, 5);
            this.label1.Name = "label1";
            this.label1.TabIndex = 6;
            this.label1.Text = "Title";
            // 
            // autoSearchTimer
            // 
            this.autoSearchTimer.Interval = 1100;
            this.autoSearchTimer.Tick += new System.EventHandler(this.autoSearchTimer_Tick);
            // 
            // flowLayout1
            // 
            this.flowLayout1.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Right;
            this.flowLayout1.AutoHeight = true;
            this.flowLayout1.BottomMargin = 3;
            this.flowLayout1.ContainerControl = this.pnlBottomPanel;
            this.flowLayout1.HorzFarMargin = 3;
            this.flowLayout1.VGap = 2;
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
            // pnlTopPanel
            // 
            this.pnlTopPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTopPanel.BackColor = System.Drawing.SystemColors.Control;
            this.pnlTopPanel.Controls.Add(this.cbAuthorsSearchType);
            this.pnlTopPanel.Controls.Add(this.cbTitleSearchType);
            this.pnlTopPanel.Controls.Add(this.txtTitle);
            this.pnlTopPanel.Controls.Add(this.label2);
            this.pnlTopPanel.Controls.Add(this.authorsEditor);
            this.pnlTopPanel.Controls.Add(this.label1);
            this.pnlTopPanel.Location = new System.Drawing.Point(0, 0);
            this.pnlTopPanel.Name = "pnlTopPanel";
            this.pnlTopPanel.Size = new System.Drawing.Size(716, 48);
            this.pnlTopPanel.TabIndex = 0;
            // 
            // flowLayout2
            // 
            this.flowLayout2.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Right;
            this.flowLayout2.ContainerControl = this.panel1;
            this.flowLayout2.VGap = 0;
            // 
            // SearchPanel
            // 
            this.Controls.Add(this.pnlTopPanel);
            this.Controls.Add(this.pnlBottomPanel);
            this.Name = "SearchPanel";
            this.Size = new System.Drawing.Size(717, 226);
            this.pnlBottomPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.authorsEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.autoComplete1)).EndInit();
            this.pnlTopPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flowLayout2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
