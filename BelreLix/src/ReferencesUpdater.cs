/*
 * Shows the installed reference styles in a grid, then asks a web service for the latest style
 * list and downloads selected or all styles into the XMLdefs folder. The constructor fills the
 * grid from ReferenceFormats. CheckForUpdates replaces the grid with the server list and keeps
 * that array in styleLookup_, so grid row i maps to entry i - 1. The download handlers call
 * UpdateStyle for each style, which writes the style file and, once per instance, the shared
 * schema and publication-type files; the handlers then reload ReferenceFormats. Row selection is
 * refused until a successful check has hidden the check button, and the public flags let a caller
 * set recovery mode and read the download outcome.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;

using CalvaZo;

using Syncfusion.Windows.Forms.Grid;

using AlroNor.com.elnedor.ws.xmldefinitions;

using BelreLix.ReferenceBuilder;

namespace BelreLix
{
	/// <summary>
	/// ControlBox is off, so btnClose_Click is the form's own way out and the place where the
	/// pending-updates prompt runs.
	/// </summary>
	public class ReferencesUpdater : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCheckForUpdates;
		private Syncfusion.Windows.Forms.Grid.GridControl gridStyles;
		private System.Windows.Forms.Button btnLoadStyles;
		/// <summary>
		/// Null until CheckForUpdates succeeds. After that it holds the service's array, one entry
		/// per grid data row, with data row i + 1 matching index i.
		/// </summary>
		private StyleDescription[] styleLookup_;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnDownloadAllUpdates;
		private System.Windows.Forms.Panel panel1;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblNoStyles;
		private System.Windows.Forms.Label lblStylesCurrentlyInstalled;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Reset at the start of each check and set when any server style is newer or missing
		/// locally. Read by btnClose_Click and by the download-all button's visibility rule.
		/// </summary>
		private bool availableUpdates_ = false;
		/// <summary>
		/// Per dialog instance. Set only after all three shared files have been written.
		/// </summary>
		private bool downloadedXSD_ = false;

		/// <summary>
		/// Read only in CheckForUpdates, where it can show the download-all button even with
		/// nothing newer.
		/// </summary>
		private bool recoveryMode_ = false;
		private bool atLeastOneStyleDownloaded_ = false;
		private bool userAttemptedDownload_ = false;

		// The XMLdefs folder beside the assemblies, where ReferenceFormats and PublicationDefinitions read them.
		private static readonly string xmlDefsDir_ = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).Directory.FullName + @"\XMLdefs";

		public ReferencesUpdater()
		{
			InitializeComponent();
			// Row 0 is the column-header row and column 0 is the row-header column, hidden by
			// RowHeaders = false. Data therefore sits in rows 1..RowCount and columns 1..3, as set
			// by ColCount.
			gridStyles[0, 1].Text = "Current Styles";
			gridStyles[0, 2].Text = "Description";
			gridStyles[0, 3].Text = "Your version";

			try
			{
				// Any failure while listing the installed styles is ignored, leaving an empty grid
				// that still shows its header text.
				ReferenceFormats.Reload();
				StyleCollection styles = ReferenceFormats.Formats.Styles;
				// RowCount excludes header row 0. For example, four styles give data rows 1 to 4.
				gridStyles.RowCount = styles.Count;
				lblNoStyles.Visible=(styles.Count == 0);
				for (int i=0; i<styles.Count; i++)
				{
					gridStyles[i + 1, 1].Text = styles[i].Name;
					gridStyles[i + 1, 2].Text = styles[i].Description;
					// This local date is the value CheckForUpdates later compares with the
					// server's LastUpdated.
					gridStyles[i + 1, 3].Text = styles[i].LastModified.ToShortDateString();
				}
			}
			catch (Exception)
			{}


			// Dispose detaches this same handler before the components are disposed.
			gridStyles.Model.SelectionChanged +=new GridSelectionChangedEventHandler(Model_SelectionChanged);

			IconCache.SetWindowIcon(this, ElneDorIconType.Crossed_arrows);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// True when called through Dispose(), where the managed controls and components are
			// released here.
			if( disposing )
			{
				if (styleLookup_!=null)
				{
					styleLookup_ = null;
				}
				
				if (this.gridStyles != null)
				{
					// The handlers are detached before components are disposed so that no grid or
					// button event reaches this form during teardown.
					this.gridStyles.Model.SelectionChanged -=new GridSelectionChangedEventHandler(Model_SelectionChanged);
					this.gridStyles.CurrentCellActivating -= new GridCurrentCellActivatingEventHandler(this.gridStyles_CurrentCellActivating);
				}

				if (this.btnLoadStyles != null)
				{
					this.btnLoadStyles.Click -= new System.EventHandler(this.btnLoadStyles_Click);
				}

				if (this.btnCheckForUpdates != null)
				{
					this.btnCheckForUpdates.Click -= new System.EventHandler(this.btnCheckForUpdates_Click);
				}

				if (this.btnClose != null)
				{
					this.btnClose.Click -= new System.EventHandler(this.btnClose_Click);
				}

				if (this.btnDownloadAllUpdates != null)
				{
					this.btnDownloadAllUpdates.Click -= new System.EventHandler(this.btnDownloadAllUpdates_Click);
				}

				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so the base Form always gets its own cleanup.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle1 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
			Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle2 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
			Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle3 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
			Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle4 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
			System.Resources.ResourceManager res = new System.Resources.ResourceManager(typeof(ReferencesUpdater));
			this.label1 = new System.Windows.Forms.Label();
			this.btnLoadStyles = new System.Windows.Forms.Button();
			this.btnCheckForUpdates = new System.Windows.Forms.Button();
			this.gridStyles = new Syncfusion.Windows.Forms.Grid.GridControl();
			this.label2 = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnDownloadAllUpdates = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.flowLayout1 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
			this.lblNoStyles = new System.Windows.Forms.Label();
			this.lblStylesCurrentlyInstalled = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.gridStyles)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(552, 28);
			this.label1.TabIndex = 0;
			this.label1.Text = "This feature allows you to check to see if there are more recent versions of the " +
				"reference style definitions available that you can use.  If rules change or are " +
				"refined then you can be sure to stay up to date.";
			// 
			// btnLoadStyles
			// 
			this.btnLoadStyles.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnLoadStyles.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnLoadStyles.Location = new System.Drawing.Point(65, 0);
			this.btnLoadStyles.Name = "btnLoadStyles";
			this.btnLoadStyles.Size = new System.Drawing.Size(136, 23);
			this.btnLoadStyles.TabIndex = 2;
			this.btnLoadStyles.Text = "&Download selected styles";
			this.btnLoadStyles.Visible = false;
			this.btnLoadStyles.Click += new System.EventHandler(this.btnLoadStyles_Click);
			// 
			// btnCheckForUpdates
			// 
			this.btnCheckForUpdates.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnCheckForUpdates.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCheckForUpdates.Location = new System.Drawing.Point(347, 0);
			this.btnCheckForUpdates.Name = "btnCheckForUpdates";
			this.btnCheckForUpdates.Size = new System.Drawing.Size(136, 23);
			this.btnCheckForUpdates.TabIndex = 3;
			this.btnCheckForUpdates.Text = "&Check for Updates";
			this.btnCheckForUpdates.Click += new System.EventHandler(this.btnCheckForUpdates_Click);
			// 
			// gridStyles
			// 
			this.gridStyles.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			gridBaseStyle1.Name = "Header";
			gridBaseStyle1.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			gridBaseStyle1.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			gridBaseStyle1.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			gridBaseStyle1.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.None);
			gridBaseStyle1.StyleInfo.CellType = "Header";
			gridBaseStyle1.StyleInfo.Font.Bold = true;
			gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
																																									 System.Drawing.Color.FromArgb(((System.Byte)(238)), ((System.Byte)(234)), ((System.Byte)(216))),
																																									 System.Drawing.Color.FromArgb(((System.Byte)(203)), ((System.Byte)(199)), ((System.Byte)(184)))}));
			gridBaseStyle1.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
			gridBaseStyle2.Name = "Column Header";
			gridBaseStyle2.StyleInfo.BaseStyle = "Header";
			gridBaseStyle2.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
			gridBaseStyle3.Name = "Row Header";
			gridBaseStyle3.StyleInfo.BaseStyle = "Header";
			gridBaseStyle3.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
			gridBaseStyle3.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Horizontal, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
																																									   System.Drawing.Color.FromArgb(((System.Byte)(238)), ((System.Byte)(234)), ((System.Byte)(216))),
																																									   System.Drawing.Color.FromArgb(((System.Byte)(203)), ((System.Byte)(199)), ((System.Byte)(184)))}));
			gridBaseStyle4.Name = "Standard";
			gridBaseStyle4.StyleInfo.AutoSize = true;
			gridBaseStyle4.StyleInfo.Font.Facename = "Tahoma";
			gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
			this.gridStyles.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
																										  gridBaseStyle1,
																										  gridBaseStyle2,
																										  gridBaseStyle3,
																										  gridBaseStyle4});
			this.gridStyles.ColCount = 3;
			this.gridStyles.ColWidths = ((Syncfusion.Windows.Forms.Grid.GridModelRowColSizeIndexer)(res.GetObject("gridStyles.ColWidths")));
			this.gridStyles.DefaultColWidth = 175;
			this.gridStyles.HScrollBehavior = Syncfusion.Windows.Forms.Grid.GridScrollbarMode.Disabled;
			this.gridStyles.ListBoxSelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridStyles.Location = new System.Drawing.Point(8, 96);
			this.gridStyles.Name = "gridStyles";
			this.gridStyles.Properties.BackgroundColor = Color.White;
			this.gridStyles.Properties.RowHeaders = false;
			this.gridStyles.RowCount = 0;
			this.gridStyles.ShowCurrentCellBorderBehavior = GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.gridStyles.Size = new System.Drawing.Size(548, 192);
			this.gridStyles.TabIndex = 5;
			this.gridStyles.Text = "gridControl1";
			this.gridStyles.VerticalThumbTrack = true;
			this.gridStyles.VScrollBehavior = GridScrollbarMode.Enabled;
			this.gridStyles.CurrentCellActivating += new GridCurrentCellActivatingEventHandler(this.gridStyles_CurrentCellActivating);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 43);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(432, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "You must be connected to the internet to use this feature.";
			// 
			// btnClose
			// 
			this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(488, 0);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(64, 23);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "&Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnDownloadAllUpdates
			// 
			this.btnDownloadAllUpdates.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnDownloadAllUpdates.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnDownloadAllUpdates.Location = new System.Drawing.Point(206, 0);
			this.btnDownloadAllUpdates.Name = "btnDownloadAllUpdates";
			this.btnDownloadAllUpdates.Size = new System.Drawing.Size(136, 23);
			this.btnDownloadAllUpdates.TabIndex = 2;
			this.btnDownloadAllUpdates.Text = "Download &All styles";
			this.btnDownloadAllUpdates.Visible = false;
			this.btnDownloadAllUpdates.Click += new System.EventHandler(this.btnDownloadAllUpdates_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.btnLoadStyles,
																				 this.btnDownloadAllUpdates,
																				 this.btnCheckForUpdates,
																				 this.btnClose});
			this.panel1.Location = new System.Drawing.Point(8, 296);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(552, 32);
			this.panel1.TabIndex = 6;
			// 
			// flowLayout1
			// 
			this.flowLayout1.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.Far;
			this.flowLayout1.ContainerControl = this.panel1;
			// 
			// lblNoStyles
			// 
			this.lblNoStyles.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblNoStyles.BackColor = System.Drawing.Color.White;
			this.lblNoStyles.Location = new System.Drawing.Point(176, 164);
			this.lblNoStyles.Name = "lblNoStyles";
			this.lblNoStyles.Size = new System.Drawing.Size(200, 40);
			this.lblNoStyles.TabIndex = 7;
			this.lblNoStyles.Text = "No styles currently installed. You must click \'Check for Updates\'";
			this.lblNoStyles.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblNoStyles.Visible = false;
			// 
			// lblStylesCurrentlyInstalled
			// 
			this.lblStylesCurrentlyInstalled.BackColor = System.Drawing.Color.MediumBlue;
			this.lblStylesCurrentlyInstalled.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblStylesCurrentlyInstalled.ForeColor = System.Drawing.Color.White;
			this.lblStylesCurrentlyInstalled.Location = new System.Drawing.Point(7,65);
			this.lblStylesCurrentlyInstalled.Name = "lblStylesCurrentlyInstalled";
			this.lblStylesCurrentlyInstalled.Size = new System.Drawing.Size(551, 24);
			this.lblStylesCurrentlyInstalled.TabIndex = 0;
			this.lblStylesCurrentlyInstalled.Text = " Currently Installed Styles : Click the button below to check for updates";
			this.lblStylesCurrentlyInstalled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.Color.MediumBlue;
			this.label4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.White;
			this.label4.Location = new System.Drawing.Point(7,65);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(551, 24);
			this.label4.TabIndex = 0;
			this.label4.Text = " Styles available for download";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// 
			// ReferencesUpdater
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(564, 328);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblNoStyles,
																		  this.label1,
																		  this.panel1,
																		  this.label2,
																		  this.gridStyles,
																		  this.lblStylesCurrentlyInstalled,
																		  this.label4});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "ReferencesUpdater";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Update Reference Styles";
			((System.ComponentModel.ISupportInitialize)(this.gridStyles)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCheckForUpdates_Click(object sender, System.EventArgs e)
		{
			CheckForUpdates();
		}
		
		public bool UserAttemptedDownload
		{
			get
			{
				return userAttemptedDownload_;
			}
			set
			{
				userAttemptedDownload_ = value;
			}
		}

		public bool AtLeastOneStyleDownloaded
		{
			get
			{
				return atLeastOneStyleDownloaded_;
			}
			set
			{
				atLeastOneStyleDownloaded_ = value;
			}
		}

		public bool RecoveryMode
		{
			get
			{
				return recoveryMode_;
			}
			set
			{
				recoveryMode_ = value;
			}
		}

		private void CheckForUpdates()
		{
			try
			{
				// Cleared before the service call. If GetLatestStyleList throws a WebException,
				// the flag stays false and the close prompt does not appear.
				availableUpdates_ = false;
				lblNoStyles.Visible = false;
				// label4 sits at the same location below this label in z-order, so hiding it shows
				// the "Styles available for download" heading.
				lblStylesCurrentlyInstalled.Visible=false;
				XMLDefinitions wsXMLDefs = new XMLDefinitions();
				// The timeout is in milliseconds, so each SOAP call is given about five seconds.
				wsXMLDefs.Timeout = 5001;
				// Each service call in this form passes 1.0 as its first argument.
				StyleDescription[] styles = wsXMLDefs.GetLatestStyleList(1.0);

				// An empty list still replaces the grid below, leaving it with no rows and no
				// download buttons.
				if (styles.Length == 0)
				{
					MessageBox.Show("Currently no updates are available on the server.\nPlease try again later", "Server down");
				}

				// The grid switches from showing installed styles to showing the server list. Its
				// rows now index into styleLookup_.
				gridStyles.RowCount = styles.Length;
				styleLookup_ = styles;
				gridStyles[0, 1].Text = "Style";
				// Column 2 keeps its "Description" header, because descriptions are shown in both
				// modes.
				gridStyles[0, 3].Text = "Update";
				for (int i=0; i<styles.Length; i++)
				{
					styleLookup_[i] = styles[i];
					gridStyles[i + 1, 1].Text = styles[i].Name;
					gridStyles[i + 1, 2].Text = styles[i].Description;
					try
					{
						// Check the version of the local style
						// The following call will generate a StyleNotFoundException if required
						ReferenceBuilder.Style s = ReferenceFormats.Formats.Styles[styles[i].Name];

						// A style whose dates are equal counts as neither newer nor older and
						// shows green.
						bool serverIsMoreRecent = (styles[i].LastUpdated > s.LastModified);
                        // Equal dates leave both flags false. If the server date is later, the row
                        // shows "* Available *" on red; if the local date is later, it shows "No
                        // update needed" on red.
                        bool serverIsLessRecent = (styles[i].LastUpdated < s.LastModified);

                        
                        if (serverIsMoreRecent)
						{
							availableUpdates_ = true;
						}
						gridStyles[i + 1, 3].Text = (serverIsMoreRecent ? "* Available *" : "No update needed");
						// Red marks any date mismatch, including a local copy newer than the
						// server's. Only a newer server copy sets availableUpdates_ and shows "*
						// Available *".
						gridStyles[i + 1, 3].BackColor = (serverIsMoreRecent ? Color.Red : serverIsLessRecent ? Color.Red : Color.LightGreen) ;
						gridStyles[i + 1, 3].TextColor = (serverIsMoreRecent ? Color.White : serverIsLessRecent ? Color.White : Color.Black);
					}
					catch (StyleNotFoundException)
					{
						// Style not found
						gridStyles[i + 1, 3].Text = "* New Style *";
						// A style the lookup cannot find locally is treated as new and counts as
						// an available update.
						gridStyles[i + 1, 3].BackColor = Color.Orange;
						availableUpdates_ = true;
					}
				}
				
				// Hidden after any check that does not throw, which also lets
				// Model_SelectionChanged accept row selections from now on.
				btnCheckForUpdates.Visible=false;
				// In recovery mode the download-all button is offered even when nothing is newer,
				// unless a download has already been attempted.
				btnDownloadAllUpdates.Visible = availableUpdates_ || (RecoveryMode && !this.UserAttemptedDownload);
			}
			catch (WebException)
			{
				// Only WebException is handled here. The check button stays visible, so the user
				// can retry.
				MessageBox.Show("Could not connect to ElneDor. Please check you are\nconnected to the internet, or try again later if you\ncontinue to experience problems.", "Problem connecting to ElneDor");			
			}
		}

		private void gridStyles_CurrentCellActivating(object sender, GridCurrentCellActivatingEventArgs e)
		{
			// Forcing column 0 on activation prevents in-cell editing, so clicks only select rows.
			e.ColIndex = 0;
		}

		/// <summary>
		/// Downloads each selected row's style in order, top to bottom within each selected range.
		/// </summary>
		private void btnLoadStyles_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Each range spans rows ri.Top to ri.Bottom inclusive. For example, rows 2 to 4
				// download styleLookup_[1] through styleLookup_[3].
				GridRangeInfoList selectedRows = gridStyles.Model.Selections.GetSelectedRows(true, false);
				foreach (GridRangeInfo ri in selectedRows)
				{
					for (int i = ri.Top; i <= ri.Bottom; i++)
					{
						// Grid row 0 is the header row, so grid row i maps to styleLookup_[i - 1].
						// Rows are only selectable after CheckForUpdates has filled styleLookup_,
						// because Model_SelectionChanged clears any selection while the check
						// button is still visible.
						StyleDescription s = styleLookup_[i - 1];
						this.UpdateStyle(1.0, s);

						// Set only after UpdateStyle returns, so a row whose download throws keeps
						// its earlier status text.
						gridStyles[i, 3].Text = "* Updated OK *";
						gridStyles[i, 3].TextColor= Color.White;
						gridStyles[i, 3].BackColor = Color.RoyalBlue;

					}
				}
				gridStyles.Model.Selections.Clear();
				// Model_SelectionChanged shows this button again when a new selection is made.
				this.btnLoadStyles.Visible=false;

				// The reload runs after all writes, so the in-memory style set only changes once
				// the whole batch has succeeded.
				ReferenceFormats.Reload();
			}
			catch (WebException)
			{
				MessageBox.Show("Could not connect to ElneDor. Please check you are\nconnected to the internet, or try again later if you\ncontinue to experience problems.", "Problem downloading updates");			
			}
		}

		/// <summary>
		/// Downloads and writes one style file, plus the shared files on the first success.
		/// Exceptions propagate to the calling handler, and the finally block always restores the
		/// cursor.
		/// </summary>
		protected void UpdateStyle(double version, StyleDescription style)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// Set before the download starts, so a failed attempt still counts as attempted
				// for the close prompt and the recovery-mode button.
				UserAttemptedDownload = true;

				XMLDefinitions wsXMLDefs = new XMLDefinitions();
				wsXMLDefs.Timeout = 5001;

				string content = wsXMLDefs.DownloadStyleDefinition(1.0, style.Filename);

				// Write this style to the XMLdefs dir
				Directory.CreateDirectory(xmlDefsDir_);
				// Created up front because two of the shared files are written into this
				// subfolder.
				Directory.CreateDirectory(xmlDefsDir_ + @"\PublicationTypes");
				// File.CreateText overwrites any existing file with the same name.
				StreamWriter stream = File.CreateText(GetStylePath(style.Filename));
				stream.Write(content);
				stream.Close();

				// The schema and publication-type files are shared by every style, so they are
				// fetched once per dialog instance, together with the first style downloaded. If
				// one of these downloads throws, the flag stays false and the next style retries
				// all three files.
				if (!downloadedXSD_)
				{
					content = wsXMLDefs.DownloadStylesXSD(1.0);
					stream = File.CreateText(xmlDefsDir_ + @"\ReferenceFormats.xsd");
					stream.Write(content);
					stream.Close();

					content = wsXMLDefs.DownloadPublicationTypesXSD(1.0);
					stream = File.CreateText(xmlDefsDir_ + @"\PublicationTypes\PublicationDefinitions.xsd");
					stream.Write(content);
					stream.Close();

					content = wsXMLDefs.DownloadPublicationTypesXML(1.0);
					stream = File.CreateText(xmlDefsDir_ + @"\PublicationTypes\PublicationDefinitions.xml");
					stream.Write(content);
					stream.Close();

					downloadedXSD_ = true;
				}

				// Reached only when every download and write above has succeeded.
				AtLeastOneStyleDownloaded = true;
			}
			finally
			{
				Cursor = Cursors.Default;
			}

		}

		private static string GetStylePath(string fileName)
		{
			// With xmlDefsDir_ as C:\App\XMLdefs, "A.xml" resolves to C:\App\XMLdefs\A.xml and
			// passes the test. "..\A.xml" resolves to C:\App\A.xml and fails.
			string baseDir = Path.GetFullPath(xmlDefsDir_) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName));
			// Keeps a server-supplied file name from escaping the XMLdefs folder, for example
			// through "..\" segments or a rooted path. The trailing separator on baseDir stops a
			// sibling folder such as "XMLdefs2" from passing the prefix test.
			if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
			{
				// This is not a WebException, so the download handlers' catch blocks do not handle
				// it.
				throw new InvalidDataException("Invalid style file name: " + fileName);
			}
			return fullPath;
		}

		/// <summary>
		/// Shows the download-selected button while rows are selected in server-list mode and hides
		/// it when the selection is empty.
		/// </summary>
		private void Model_SelectionChanged(object sender, Syncfusion.Windows.Forms.Grid.GridSelectionChangedEventArgs e)
		{
			try
			{
				// Selection is refused while the grid still lists installed styles, because
				// styleLookup_ has not been filled yet.
				if (gridStyles.Model.Selections.Count > 0)
				{
					if (btnCheckForUpdates.Visible)
					{
						gridStyles.Model.Selections.Clear();
						MessageBox.Show("This list shows currently installed styles." +
							"\n\nYou must click '" + 
							this.btnCheckForUpdates.Text.Replace("&", "") + 
							"' to check for updates.\n\nMake sure you are first connected to the internet.", 
							"Check for updates first");
					}
					else
					{
						this.btnLoadStyles.Visible=true;
					}
				}
				else
				{
					this.btnLoadStyles.Visible=false;
				}
			}
			catch (Exception ex)
			{
				// Errors raised in this handler are shown in the error report dialog instead of
				// leaving the event.
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
		}

		/// <summary>
		/// The button becomes visible only at the end of CheckForUpdates, so styleLookup_ is set by
		/// the time this runs.
		/// </summary>
		private void btnDownloadAllUpdates_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A WebException partway through stops the loop. Rows already marked keep their
				// downloaded files, and Reload is skipped for this pass.
				for (int i=0; i<styleLookup_.Length; i++)
				{
					StyleDescription s = styleLookup_[i];
					this.UpdateStyle(1.0, s);

					// Array index i maps to grid row i + 1, because row 0 is the header row.
					gridStyles[i + 1, 3].Text = "* Downloaded OK *";
					gridStyles[i + 1, 3].TextColor= Color.White;
					gridStyles[i + 1, 3].BackColor = Color.RoyalBlue;
				}
				gridStyles.Model.Selections.Clear();
				btnLoadStyles.Visible=false;
				// Both download buttons are hidden after a complete pass, so the same batch is not
				// offered again.
				btnDownloadAllUpdates.Visible=false;

				ReferenceFormats.Reload();
			}
			catch (WebException)
			{
				MessageBox.Show("Could not connect to ElneDor. Please check you are\nconnected to the internet, or try again later if you\ncontinue to experience problems.", "Problem downloading updates");			
			}
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The prompt only appears when updates exist and no download was tried. Any
				// exception is reported, and the form then closes anyway.
				if (this.availableUpdates_ && !UserAttemptedDownload)
				{
					// Answering No returns before Close, so the dialog stays open.
					if (MessageBox.Show("You have not downloaded any of the available updates!\n" +
						"Do you still want to close the update manager?", "Updates Pending!", MessageBoxButtons.YesNo) == DialogResult.No)
						return;
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(ex.Message, ex);
			}
			this.Close();
		}
	}
}
