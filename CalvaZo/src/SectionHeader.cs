/*
 * User control that shows a title on a gradient label placed by a Syncfusion FlowLayout. A hidden
 * IndianRed panel holding a count label sits to the right of the title. The only public member of
 * its own is Title, which reads and writes the label text.
 */
namespace CalvaZo
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using Syncfusion.Windows.Forms;
	using Syncfusion.Windows.Forms.Grid;
	using Syncfusion.Windows.Forms.Tools;
	using Syncfusion.Drawing;
	/// <summary>
	/// SectionHeader Control Class. This Class implements a new callout that
	/// is displayed with sections of the main StudEdge Screen
	/// This is a user control - which in MS is:
	/// An inherited from UserControl, it represents an encapsulated unit of functionality, consisting
	/// of a GUI component and an associated block of code.
	///
	/// </summary>
	public class SectionHeader : System.Windows.Forms.UserControl
	{
		private Syncfusion.Windows.Forms.Tools.GradientLabel lblTitle;
		private Syncfusion.Windows.Forms.Tools.FlowLayout flowLayout1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label lblCnt;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public SectionHeader()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public string Title
		{
			get
			{
				return lblTitle.Text.Trim();
			}

			set
			{
				// The leading space indents the text, and the getter's Trim removes it again.
				// Setting "Sales" stores " Sales", and reading it back returns "Sales". Trim also
				// strips any spaces the caller supplied at either end.
				lblTitle.Text = " " + value;
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();				
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			try
			{
				this.components = new System.ComponentModel.Container();
				this.lblTitle = new Syncfusion.Windows.Forms.Tools.GradientLabel();
				this.flowLayout1 = new Syncfusion.Windows.Forms.Tools.FlowLayout(this.components);
				this.panel3 = new System.Windows.Forms.Panel();
				this.lblCnt = new System.Windows.Forms.Label();
				((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).BeginInit();
				this.panel3.SuspendLayout();
				this.SuspendLayout();
				// 
				// lblTitle
				// 
				this.lblTitle.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.BackwardDiagonal, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
                                                                                                                                               System.Drawing.SystemColors.Desktop, System.Drawing.SystemColors.Desktop}));
				this.lblTitle.BorderSides = System.Windows.Forms.Border3DSide.Left | System.Windows.Forms.Border3DSide.Top | System.Windows.Forms.Border3DSide.Right | System.Windows.Forms.Border3DSide.Bottom;
				this.lblTitle.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
				this.flowLayout1.SetConstraints(this.lblTitle, new Syncfusion.Windows.Forms.Tools.FlowLayoutConstraints(true, Syncfusion.Windows.Forms.Tools.HorzFlowAlign.Justify, Syncfusion.Windows.Forms.Tools.VertFlowAlign.Bottom, false, false, false));
				this.lblTitle.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblTitle.ForeColor = System.Drawing.Color.White;
				this.lblTitle.Location = new System.Drawing.Point(0, 1);
				this.flowLayout1.SetMinimumSize(this.lblTitle, new System.Drawing.Size(300, 32));
				this.lblTitle.Name = "lblTitle";
				this.flowLayout1.SetPreferredSize(this.lblTitle, new System.Drawing.Size(300, 30));
				this.lblTitle.Size = new System.Drawing.Size(427, 30);
				this.lblTitle.TabIndex = 9;
				this.lblTitle.Text = " ElneDor";
				this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// flowLayout1
				// 
				this.flowLayout1.Alignment = Syncfusion.Windows.Forms.Tools.FlowAlignment.ChildConstraints;
				this.flowLayout1.AutoHeight = true;
				this.flowLayout1.ContainerControl = this;
				// 
				// panel3
				// 
				this.panel3.BackColor = System.Drawing.Color.IndianRed;
				this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				this.panel3.Controls.Add(this.lblCnt);
				this.panel3.Location = new System.Drawing.Point(432, 0);
				this.panel3.Name = "panel3";
				this.panel3.Size = new System.Drawing.Size(72, 32);
				this.panel3.TabIndex = 20;
				this.panel3.Visible = false;
				// 
				// lblCnt
				// 
				this.lblCnt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				this.lblCnt.ForeColor = System.Drawing.Color.White;
				this.lblCnt.Location = new System.Drawing.Point(9, 9);
				this.lblCnt.Name = "lblCnt";
				this.lblCnt.TabIndex = 0;
				this.lblCnt.Text = "<inactive>";
				// 
				// SectionHeader
				// 
				this.Controls.Add(this.lblTitle);
				this.Controls.Add(this.panel3);
				this.Name = "SectionHeader";
				this.Size = new System.Drawing.Size(504, 32);
				((System.ComponentModel.ISupportInitialize)(this.flowLayout1)).EndInit();
				this.panel3.ResumeLayout(false);
				this.ResumeLayout(false);
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}


		}
		#endregion
	}
}
