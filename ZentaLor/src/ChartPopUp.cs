/*
 * A small modal dialog collects chart settings: a series type from a fixed drop-down list, whether
 * series run in rows or columns, a chart name and two axis titles. Ok and Cancel only set the
 * form's DialogResult, which closes a dialog shown with ShowDialog. The caller then checks that
 * result and reads the public properties, which read the controls directly.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Chart;

namespace ZentaLor {
	public class ChartPopUp:Form {
		private Button btnSave;
		private Label lblChartType;
		private ComboBox cmbChartType;
		private TextBox txtChartName;
		private RadioButton rbRows;
		private RadioButton rbCols;
		private TextBox txtXaxis;
		private TextBox txtYaxis;
		private Label lblSeries;
		private Label lblChartName;
		private Label lblXaxis;
		private Label lblYaxis;
		private Button btnClose;

		public ChartPopUp() {
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (ChartPopUp));
			this.txtChartName = new TextBox();
			this.lblChartType = new Label();
			this.btnSave = new Button();
			this.btnClose = new Button();
			this.cmbChartType = new ComboBox();
			this.rbRows = new RadioButton();
			this.rbCols = new RadioButton();
			this.lblSeries = new Label();
			this.lblChartName = new Label();
			this.lblXaxis = new Label();
			this.lblYaxis = new Label();
			this.txtXaxis = new TextBox();
			this.txtYaxis = new TextBox();
			base.SuspendLayout();
			// 
			// txtChartName
			// 
			this.txtChartName.Location = new System.Drawing.Point(96, 96);
			this.txtChartName.Name = "txtChartName";
			this.txtChartName.Size = new System.Drawing.Size(160, 20);
			this.txtChartName.MaxLength = 20;
			this.txtChartName.TabIndex = 4;
			this.txtChartName.Text = "";
			// 
			// lblChartType
			// 
			this.lblChartType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)(0));
			this.lblChartType.Location = new System.Drawing.Point(8, 24);
			this.lblChartType.Name = "lblChartType";
			this.lblChartType.Size = new System.Drawing.Size(80, 24);
			this.lblChartType.TabIndex = 0;
			this.lblChartType.Text = "Chart Type :";
			this.lblChartType.TextAlign = ContentAlignment.MiddleRight;
			// 
			// btnSave
			// 
			this.btnSave.FlatStyle = FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(80, 208);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 7;
			this.btnSave.Text = "&Ok";
			this.btnSave.Click += new EventHandler(this.OnSaveClick);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.FlatStyle = FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(176, 208);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 8;
			this.btnClose.Text = "&Cancel";
			this.btnClose.Click += new EventHandler(this.OnBtnCloseClick);
			// 
			// cmbChartType
			// 
			this.cmbChartType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbChartType.Items.AddRange(new object[] {
															  "Area",
															  "Bar",
															  "Column",
															  "Line",
															  "Pie",
															  "Pie3D",
															  "Scatter",
															  "Spline",
															  "SplineArea",
															  "StackingArea",
															  "StackingBar",
															  "StackingColumn",
															  "StepArea",
															  "StepLine"});
			this.cmbChartType.Location = new System.Drawing.Point(96, 24);
			this.cmbChartType.Name = "cmbChartType";
			this.cmbChartType.Size = new System.Drawing.Size(160, 21);
			this.cmbChartType.TabIndex = 1;
			this.cmbChartType.SelectedItem = "Column";
			// 
			// rbRows
			// 
			this.rbRows.Checked = true;
			this.rbRows.Location = new System.Drawing.Point(96, 64);
			this.rbRows.Name = "rbRows";
			this.rbRows.Size = new System.Drawing.Size(56, 24);
			this.rbRows.TabIndex = 2;
			this.rbRows.TabStop = true;
			this.rbRows.Text = "Rows";
			// 
			// rbCols
			// 
			this.rbCols.Location = new System.Drawing.Point(184, 64);
			this.rbCols.Name = "rbCols";
			this.rbCols.Size = new System.Drawing.Size(72, 24);
			this.rbCols.TabIndex = 3;
			this.rbCols.Text = "Columns";
			// 
			// lblSeries
			// 
			this.lblSeries.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)(0));
			this.lblSeries.Location = new System.Drawing.Point(8, 64);
			this.lblSeries.Name = "lblSeries";
			this.lblSeries.Size = new System.Drawing.Size(80, 24);
			this.lblSeries.TabIndex = 0;
			this.lblSeries.Text = "Series in :";
			this.lblSeries.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblChartName
			// 
			this.lblChartName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)(0));
			this.lblChartName.Location = new System.Drawing.Point(8, 96);
			this.lblChartName.Name = "lblChartName";
			this.lblChartName.Size = new System.Drawing.Size(80, 24);
			this.lblChartName.TabIndex = 0;
			this.lblChartName.Text = "Chart Name :";
			this.lblChartName.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblXaxis
			// 
			this.lblXaxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)(0));
			this.lblXaxis.Location = new System.Drawing.Point(8, 136);
			this.lblXaxis.Name = "lblXaxis";
			this.lblXaxis.Size = new System.Drawing.Size(80, 24);
			this.lblXaxis.TabIndex = 0;
			this.lblXaxis.Text = "X - Axis :";
			this.lblXaxis.TextAlign = ContentAlignment.MiddleRight;
			// 
			// lblYaxis
			// 
			this.lblYaxis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)(0));
			this.lblYaxis.Location = new System.Drawing.Point(8, 168);
			this.lblYaxis.Name = "lblYaxis";
			this.lblYaxis.Size = new System.Drawing.Size(80, 24);
			this.lblYaxis.TabIndex = 0;
			this.lblYaxis.Text = "Y - Axis :";
			this.lblYaxis.TextAlign = ContentAlignment.MiddleRight;
			// 
			// txtXaxis
			// 
			this.txtXaxis.Location = new System.Drawing.Point(96, 136);
			this.txtXaxis.Name = "txtXaxis";
			this.txtXaxis.Size = new System.Drawing.Size(160, 20);
			this.txtXaxis.TabIndex = 5;
			this.txtXaxis.MaxLength = 20;
			this.txtXaxis.Text = "";
			// 
			// txtYaxis
			// 
			this.txtYaxis.Location = new System.Drawing.Point(96, 168);
			this.txtYaxis.Name = "txtYaxis";
			this.txtYaxis.Size = new System.Drawing.Size(160, 20);
			this.txtYaxis.TabIndex = 6;
			this.txtYaxis.MaxLength = 20;
			this.txtYaxis.Text = "";
			// 
			// ChartPopUp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 262);
			this.Controls.Add(this.txtYaxis);
			this.Controls.Add(this.txtXaxis);
			this.Controls.Add(this.lblYaxis);
			this.Controls.Add(this.lblXaxis);
			this.Controls.Add(this.lblChartName);
			this.Controls.Add(this.lblSeries);
			this.Controls.Add(this.rbCols);
			this.Controls.Add(this.rbRows);
			this.Controls.Add(this.cmbChartType);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.lblChartType);
			this.Controls.Add(this.txtChartName);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChartPopUp";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Chart Wizard";
			base.ResumeLayout(false);

		}

		/// <summary>
		/// Setting DialogResult to OK closes a modally shown form and tells the caller to read the
		/// entered values.
		/// </summary>
		private void OnSaveClick(object sender,EventArgs e) {
			base.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// btnClose already carries DialogResult.Cancel, so this handler gives the same outcome.
		/// </summary>
		private void OnBtnCloseClick(object sender,EventArgs e) {
			base.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Text not matched below, including null when nothing is selected, falls back to Column;
		/// for example "Pie3D" gives ChartSeriesType.Pie3D.
		/// </summary>
		public ChartSeriesType ChartType {
			get {
				switch((string)cmbChartType.SelectedItem) {
					case "Area": return ChartSeriesType.Area;
					case "Bar": return ChartSeriesType.Bar;
					case "Bubble": return ChartSeriesType.Bubble;
					case "Candle": return ChartSeriesType.Candle;
					case "Column": return ChartSeriesType.Column;
					case "Custom": return ChartSeriesType.Custom;
					case "Gantt": return ChartSeriesType.Gantt;
					case "HiLo": return ChartSeriesType.HiLo;
					case "HiLoOpenClose": return ChartSeriesType.HiLoOpenClose;
					case "Line": return ChartSeriesType.Line;
					case "Pie": return ChartSeriesType.Pie;
					case "Pie3D": return ChartSeriesType.Pie3D;
					case "Radar": return ChartSeriesType.Radar;
					case "Scatter": return ChartSeriesType.Scatter;
					case "Spline": return ChartSeriesType.Spline;
					case "SplineArea": return ChartSeriesType.SplineArea;
					case "StackingArea": return ChartSeriesType.StackingArea;
					case "StackingBar": return ChartSeriesType.StackingBar;
					case "StackingColumn": return ChartSeriesType.StackingColumn;
					case "StepArea": return ChartSeriesType.StepArea;
					case "StepLine": return ChartSeriesType.StepLine;
					default: return ChartSeriesType.Column;
				}
			}
		}
		
		/// <summary>
		/// rbRows starts checked, so this is true until Columns is chosen.
		/// </summary>
		public Boolean SeriesInRows {
			get {
				return rbRows.Checked;
			}
		}

		/// <summary>
		/// Spaces are trimmed, so blank input yields an empty string.
		/// </summary>
		public string ChartName {
			get {
				return txtChartName.Text.Trim();
			}
		}

		public string XAxis {
			get {
				return txtXaxis.Text.Trim();
			}
		}

		public string YAxis {
			get {
				return txtYaxis.Text.Trim();
			}
		}
	}
}
