/*
 * A user control that edits one day's schedule row: a frequency dropdown maps to a WeeksScheduled
 * string, and a TimeRangeSelector edits the start time and length. Assigning ClassSchedule builds
 * a sorted DataView over the row's table, moves its CurrencyManager onto that row, and binds the
 * selector and WeeksScheduled to the row's columns. User choices in the dropdown raise
 * WeeksScheduledChanged. CancelEdit undoes pending edits through the same manager. Hidden labels
 * and a button show the position and row state.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalvaZo;
using System.ComponentModel;
using Syncfusion.Windows.Forms;
namespace RenvaBex
{
	public class ClassDaySchedule : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ComboBox cbFrequency;
		private System.Windows.Forms.Label lblDayOfWeek;
		private System.Data.DataView dataView1;
		private TimeRangeSelector timeRangeSelector;
		private System.Data.DataRow scheduleRow_;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label2;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ClassDaySchedule()
		{
			InitializeComponent();
			// Index 0 maps to "All", so a new control reports every week until a row is bound.
			cbFrequency.SelectedIndex = 0;
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string WeeksScheduled
		{
			get
			{
				// Indices follow the dropdown item order: 0 every week, 1 the 1st/3rd weeks
				// ("Odd"), 2 the 2nd/4th weeks ("Even").
				switch ( cbFrequency.SelectedIndex )
				{
					case 0: return "All";
					case 1: return "Odd";
					case 2: return "Even";
					default: throw new Exception("Invalid selected index of " + cbFrequency.SelectedIndex );
				}
			}
			set
			{
				switch ( value )
				{
					// A null value falls through to "All" and selects index 0.
					case null:
					case "All":  cbFrequency.SelectedIndex = 0; break;
					case "Odd":  cbFrequency.SelectedIndex = 1; break;
					case "Even":  cbFrequency.SelectedIndex = 2; break;
					default: throw new Exception( "Invalid setting of [" + value + "] for WeeksScheduled");
				}
			}
		}

		public event EventHandler WeeksScheduledChanged;

		/// <summary>
		/// Hooked to SelectionChangeCommitted, so only user choices raise the event; setting
		/// SelectedIndex from code does not.
		/// </summary>
		private void cbFrequency_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Windows Forms binding listens for an event named after the property plus
				// "Changed", so this lets the WeeksScheduled binding copy the new value into the
				// row.
				if ( WeeksScheduledChanged != null ) WeeksScheduledChanged( this, EventArgs.Empty );
			}
			catch (Exception x )
			{
				ErrorReportForm.ShowDialog(x.Message, x );
			}
		}

		public void CancelEdit()
		{
			try
			{  
				// BindingContext hands back the manager that ClassSchedule positioned on the row,
				// so canceling reverts that row's bound fields, and Refresh pushes the restored
				// values back to the controls.
				CurrencyManager cmanager = (CurrencyManager) this.BindingContext[dataView1];
				cmanager.CancelCurrentEdit();
				cmanager.Refresh();

			}
			catch (Exception x )
			{
				ErrorReportForm.ShowDialog(x.Message, x );
			}
		}

		public TimeRangeSelector TimeRangeSelector { get { return timeRangeSelector; } }

		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public DataRow ClassSchedule
		{
			get { return scheduleRow_; }
			set
			{
				// Under Mono cleared bindings still pull into and are pushed from the previous view:
				// its suspended manager leaves them idle.
				if ( scheduleRow_ != null ) ((CurrencyManager) this.BindingContext[dataView1]).SuspendBinding();
				// The bindings are cleared before the new row is stored, so no control stays tied
				// to the previous view.
				timeRangeSelector.DataBindings.Clear();
				this.DataBindings.Clear();
				scheduleRow_ = value;

				// A null row leaves the control unbound.
				if ( scheduleRow_ == null ) return;

				dataView1 = new DataView( scheduleRow_.Table );
				dataView1.ApplyDefaultSort = true;
				// Find needs a sort; the view is sorted on the key. For example, keys 5, 3 and 9
				// sort as 9, 5, 3, so the row with key 5 is at position 1.
				dataView1.Sort = "ClassSchedule_key DESC";

				CurrencyManager cmanager = (CurrencyManager) this.BindingContext[dataView1];
				// Subscribing before Position is set lets label2 record this first move.
				cmanager.PositionChanged += new EventHandler(cm_PositionChanged);
				cmanager.Position = dataView1.Find( value["ClassSchedule_key"] );
				// Find returns -1 when no row in the view has the key, and the control then
				// refuses to bind.
				if ( cmanager.Position == -1 ) 
					throw new Exception("Key " + Convert.ToInt32( value["ClassSchedule_key"] ) + " not found in table");

				// Gives hidden label1 text such as "1<-pos key->5, size = 3/3", which compares the
				// view count with the table's row count.
				if ( value["ClassSchedule_key"] != null && value["ClassSchedule_key"] != DBNull.Value )
					label1.Text = cmanager.Position.ToString() +"<-pos key->" + 
					Convert.ToInt32( value["ClassSchedule_key"] ) +
					", size = " + cmanager.Count + "/" +  
					scheduleRow_.Table.Rows.Count;  

				// The bindings are added after the position is set, so they read the target row.
				timeRangeSelector.DataBindings.Add("StartTime", dataView1, "Lecture_Start" );
				timeRangeSelector.DataBindings.Add("PeriodLengthInMinutes", dataView1, "Lecture_minutes" );
				this.DataBindings.Add("WeeksScheduled", dataView1, "WeeksScheduled");

				cmanager.Refresh();
			}
		}

		public string DayName
		{
			get { return lblDayOfWeek.Text; }
			set { lblDayOfWeek.Text = value ; }
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( cbFrequency != null ) 
					cbFrequency.SelectionChangeCommitted -= new EventHandler(cbFrequency_SelectedIndexChanged);
				if ( button1 != null ) 
					button1.Click -= new EventHandler(button1_Click);
				// Disposes the view created by the last ClassSchedule assignment.
				if ( dataView1 != null ) dataView1.Dispose();
				if(components != null)
				{
					components.Dispose();
				}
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
			this.cbFrequency = new System.Windows.Forms.ComboBox();
			this.lblDayOfWeek = new System.Windows.Forms.Label();
			this.timeRangeSelector = new RenvaBex.TimeRangeSelector();
			this.dataView1 = new System.Data.DataView();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataView1)).BeginInit();
			this.SuspendLayout();
			// 
			// cbFrequency
			// 
			this.cbFrequency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFrequency.Items.AddRange(new object[] {
															 "Every week",
															 "Alternate weeks (1st, 3rd etc.)",
															 "Alternate weeks (2nd, 4th etc.)"});
			this.cbFrequency.Location = new System.Drawing.Point(36, 1);
			this.cbFrequency.Name = "cbFrequency";
			this.cbFrequency.Size = new System.Drawing.Size(227, 21);
			this.cbFrequency.TabIndex = 3;
			this.cbFrequency.SelectionChangeCommitted += new System.EventHandler(this.cbFrequency_SelectedIndexChanged);
			// 
			// lblDayOfWeek
			// 
			this.lblDayOfWeek.Location = new System.Drawing.Point(-26, 2);
			this.lblDayOfWeek.Name = "lblDayOfWeek";
			this.lblDayOfWeek.Size = new System.Drawing.Size(56, 17);
			this.lblDayOfWeek.TabIndex = 4;
			this.lblDayOfWeek.Text = "Wed";
			this.lblDayOfWeek.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			// 
			// timeRangeSelector
			// 
			this.timeRangeSelector.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.timeRangeSelector.Location = new System.Drawing.Point(268, 2);
			this.timeRangeSelector.Name = "timeRangeSelector";
			this.timeRangeSelector.Size = new System.Drawing.Size(184, 21);
			this.timeRangeSelector.TabIndex = 5;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(117, 1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(85, 23);
			this.label1.TabIndex = 6;
			this.label1.Text = "label1";
			this.label1.Visible = false;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(229, -1);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(15, 23);
			this.button1.TabIndex = 7;
			this.button1.Text = "button1";
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(341, 2);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 23);
			this.label2.TabIndex = 8;
			this.label2.Text = "label2";
			this.label2.Visible = false;
			// 
			// ClassDaySchedule
			// 
			this.Controls.Add(this.label2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.timeRangeSelector);
			this.Controls.Add(this.cbFrequency);
			this.Controls.Add(this.lblDayOfWeek);
			this.Name = "ClassDaySchedule";
			this.Size = new System.Drawing.Size(451, 24);
			((System.ComponentModel.ISupportInitialize)(this.dataView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// With no row bound, the resulting exception goes to the error dialog.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				MessageBox.Show(scheduleRow_.RowState.ToString());

			}
			catch (Exception x )
			{
				ErrorReportForm.ShowDialog(x.Message, x );
			}
		}

		/// <summary>
		/// Hidden label2 shows the manager's current position.
		/// </summary>
		private void cm_PositionChanged(object sender, EventArgs e)
		{
			try
			{
				CurrencyManager cmanager = (CurrencyManager) this.BindingContext[dataView1];
				label2.Text = cmanager.Position.ToString();
			}
			catch (Exception x )
			{
				ErrorReportForm.ShowDialog(x.Message, x );
			}
		}
	}
}
