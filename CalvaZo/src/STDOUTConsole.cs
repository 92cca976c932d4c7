/*
 * Shows everything written to Console.Out in a form. The constructor swaps Console.Out for a
 * GUITextWriter that appends to the text box, and Dispose puts the saved writer back. Each text
 * change starts a two-second timer whose tick appends a newline and stops it. When the check box
 * is ticked, each write throws after its text has been appended.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace CalvaZo
{
	public class STDOUTConsole : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtStdOut;
		private System.Windows.Forms.Button btnClear;
		
		/// <summary>
		/// Holds the writer that was Console.Out before this form replaced it, so that Dispose can
		/// restore it.
		/// </summary>
		private TextWriter oldWriter_;
		private CheckBox cbThrowExceptions;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;

		///<summary>
		/// Default constructor.
		///</summary>
		public STDOUTConsole()
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				// This must run before SetOut; otherwise the original writer is lost and Dispose
				// would reinstall the GUI writer.
				oldWriter_ = Console.Out;

				Console.SetOut ( new GUITextWriter ( txtStdOut, cbThrowExceptions ) );

				IconCache.SetWindowIcon ( this, ElneDorIconType.DefaultWindowIcon );
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			
			// This runs whether or not disposing is true, so console output stops reaching the
			// text box once the form is disposed.
			Console.SetOut ( oldWriter_ );

			if( disposing )
			{
				if (components != null)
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
				this.txtStdOut = new System.Windows.Forms.TextBox();
				this.btnClear = new System.Windows.Forms.Button();
				this.cbThrowExceptions = new System.Windows.Forms.CheckBox();
				this.timer1 = new System.Windows.Forms.Timer(this.components);
				this.SuspendLayout();
				// 
				// txtStdOut
				// 
				this.txtStdOut.Anchor = (System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
					| System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right);
				this.txtStdOut.Location = new System.Drawing.Point(8, 8);
				this.txtStdOut.Multiline = true;
				this.txtStdOut.Name = "txtStdOut";
				this.txtStdOut.ScrollBars = System.Windows.Forms.ScrollBars.Both;
				this.txtStdOut.Size = new System.Drawing.Size(496, 296);
				this.txtStdOut.TabIndex = 0;
				this.txtStdOut.Text = "";
				this.txtStdOut.TextChanged += new System.EventHandler(this.txtStdOut_TextChanged);
				// 
				// btnClear
				// 
				this.btnClear.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
					| System.Windows.Forms.AnchorStyles.Left);
				this.btnClear.Location = new System.Drawing.Point(168, 312);
				this.btnClear.Name = "btnClear";
				this.btnClear.Size = new System.Drawing.Size(336, 23);
				this.btnClear.TabIndex = 1;
				this.btnClear.Text = "Clear";
				this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
				// 
				// cbThrowExceptions
				// 
				this.cbThrowExceptions.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
				this.cbThrowExceptions.Location = new System.Drawing.Point(8, 312);
				this.cbThrowExceptions.Name = "cbThrowExceptions";
				this.cbThrowExceptions.Size = new System.Drawing.Size(144, 24);
				this.cbThrowExceptions.TabIndex = 2;
				this.cbThrowExceptions.Text = "Throw exception on use";
				// 
				// timer1
				// 
				this.timer1.Interval = 2000;
				this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
				// 
				// STDOUTConsole
				// 
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(512, 342);
				this.Controls.Add(this.cbThrowExceptions);
				this.Controls.Add(this.btnClear);
				this.Controls.Add(this.txtStdOut);
				this.Name = "STDOUTConsole";
				this.Text = "STDOUT";
				this.ResumeLayout(false);
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}
		}
		#endregion

		/// <summary>
		/// clean up
		/// </summary>
		private void btnClear_Click(object sender, System.EventArgs e)
		{
			txtStdOut.Clear();
		}

		/// <summary>
		/// Display new lines.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			txtStdOut.AppendText("\n");
			// Stop comes after AppendText because the append raises TextChanged, which calls Start
			// on the still-running timer. This Stop then ends it, so one tick does not re-arm the
			// timer.
			timer1.Stop();
		}

		/// <summary>
		/// Handle text changed events
		/// </summary>
		private void txtStdOut_TextChanged(object sender, System.EventArgs e)
		{
			timer1.Start();
		} // txtStdOut_TextChanged

		/// <summary>
		/// class GUITextWriter
		///
		/// A StringWriter that appends everything written to it to a text box, so that
		/// console output redirected to it is shown in the GUI. When the check box is
		/// checked, every write throws an exception.
		/// </summary>
		///
		public class GUITextWriter: StringWriter
		{
			public TextBoxBase textBox_;
			public CheckBox cb_;

			public GUITextWriter ( TextBoxBase textBox, CheckBox cb )
			{
				textBox_ = textBox;
				cb_ = cb;
			}

			public override void Write ( string str )
			{
				// The text is appended before the check, so a write that throws still appears in
				// the box.
				textBox_.AppendText ( str );
				
				if ( cb_.Checked )
				{
					throw new Exception ( "As requested an exception has been thrown" );
				}
			}

			public override void WriteLine ( string s )
			{
				textBox_.AppendText ( s + "\r\n" );

				if ( cb_.Checked )
				{
					throw new Exception ( "As requested an exception has been thrown" );
				}
			}

			public override void WriteLine ( int i )
			{
				textBox_.AppendText ( i + "\r\n" );

				if ( cb_.Checked )
				{
					throw new Exception ( "As requested an exception has been thrown" );
				}
			}

			public override void Write ( int i )
			{
				textBox_.AppendText ( i.ToString() );

				if ( cb_.Checked )
				{
					throw new Exception ( "As requested an exception has been thrown" );
				}
			}
		}
	}
}
