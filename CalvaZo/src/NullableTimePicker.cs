/*
 * A user control that lets a time be present or absent. Either a time picker in a panel is shown
 * with a remove button, or only a specify button is shown. TimeSelected switches between the two
 * and raises NullableTimeValueChanged. NullableTimeValue turns the state into a DateTime or
 * DBNull.Value, and edits in the picker raise the same event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace CalvaZo
{
	/// <summary>
	/// Summary description for NullableTimePicker.
	/// </summary>
	public class NullableTimePicker : System.Windows.Forms.UserControl
	{
		private Syncfusion.Windows.Forms.Tools.DateTimePickerAdv timePicker;
		private System.Windows.Forms.Button btnSpecifyTime;
		private System.Windows.Forms.Button btnRemoveTime;

		// required designer variable
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel pnlTimePanel;
		// Event stuff
		public System.EventHandler NullableTimeValueChanged = null;

		/// <summary>
		/// Used to reset the picker whenever the value is cleared, so specifying a time again
		/// starts at noon unless this is changed.
		/// </summary>
		private TimeSpan defaultTime_ = new TimeSpan(12, 0, 0);

		private bool timeSelected_ = true;

		public TimeSpan DefaultTime
		{
			get
			{
				return this.defaultTime_;
			}
			set
			{
				this.defaultTime_ = value;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The state is stored in a field; the remove button's visibility must stay the opposite of the
		/// specify button and match the panel. Every set raises NullableTimeValueChanged, even when
		/// the value is unchanged.
		/// </summary>
		public bool TimeSelected
		{
			get
			{
				return this.timeSelected_;
			}
			set
			{
				this.timeSelected_ = value;
				btnRemoveTime.Visible = value;
				btnSpecifyTime.Visible = !value;
				pnlTimePanel.Visible = value;
				try
				{
					if (NullableTimeValueChanged != null)
					{
						NullableTimeValueChanged(this, EventArgs.Empty);
					}
				}
				catch (Exception ex)
				{
					ErrorReportForm.ShowDialog(String.Empty, ex);
				}

			}
		}




		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object NullableTimeValue
		{
			get
			{
				// Returns the picker's full DateTime, including its date part, so callers wanting
				// only the time take its TimeOfDay.
				if (this.TimeSelected)
				{
					return this.timePicker.Value;
				}
				else
				{
					return DBNull.Value;
				}
			}
			set
			{
				// A TimeSpan becomes a DateTime on the same fixed day used below, keeping only
				// hours, minutes and seconds. For example, 1 day 2:30 becomes 02:30.
				if (value is TimeSpan)
				{
					TimeSpan ts = (TimeSpan)value;
					value = new DateTime(2001, 1, 1, ts.Hours, ts.Minutes, ts.Seconds);
				}

				if (null == value)
				{
					throw new Exception("Cant set to null (must set to DBNull)");
				}
				else if (value == DBNull.Value)
				{
					// The change event is raised by TimeSelected before the picker is reset, and
					// handlers reading NullableTimeValue already get DBNull.Value.
					this.TimeSelected = false;
					// must set the timepicker to the default, otherwise when user specifies time, will be defaulted from the previous setting
					this.timePicker.Value = new DateTime(2001, 1, 1, DefaultTime.Hours, DefaultTime.Minutes, DefaultTime.Seconds);
				}
				else if (value is DateTime)
				{
					// The picker is set before TimeSelected, so the event raised by TimeSelected
					// sees the new time; listeners may be notified twice.
					this.timePicker.Value = (DateTime)value;
					this.TimeSelected = true;
				}
				else
				{
					throw new Exception("Must set a DateTime object!");
				}
			}
		}
    
		private void InitializeComponent()
		{
			this.timePicker = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
			this.btnSpecifyTime = new System.Windows.Forms.Button();
			this.btnRemoveTime = new System.Windows.Forms.Button();
			this.pnlTimePanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.timePicker)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timePicker.Calendar)).BeginInit();
			this.pnlTimePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// timePicker
			// 
			this.timePicker.BackColor = System.Drawing.Color.White;
			this.timePicker.Calendar.AllowMultipleSelection = false;
			this.timePicker.Calendar.Culture = new System.Globalization.CultureInfo("");
			this.timePicker.Calendar.DayNamesFont = new System.Drawing.Font("Verdana", 8F);
			this.timePicker.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
			this.timePicker.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.ForwardDiagonal, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] { System.Drawing.Color.AntiqueWhite, System.Drawing.Color.PeachPuff }));
			this.timePicker.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.timePicker.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.timePicker.Calendar.Location = new System.Drawing.Point(0, 0);
			this.timePicker.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.timePicker.Calendar.Name = "monthCalendar";
			this.timePicker.Calendar.NoneButton.Location = new System.Drawing.Point(180, 0);
			this.timePicker.Calendar.Size = new System.Drawing.Size(252, 174);
			this.timePicker.Calendar.SizeToFit = true;
			this.timePicker.Calendar.TabIndex = 0;
			this.timePicker.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
			this.timePicker.Calendar.TodayButton.Size = new System.Drawing.Size(180, 20);
			this.timePicker.CustomFormat = "hh:mm t";
			this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.timePicker.Location = new System.Drawing.Point(0, 0);
			this.timePicker.Name = "timePicker";
			this.timePicker.ShowCheckBox = false;
			this.timePicker.ShowDropButton = false;
			this.timePicker.ShowUpDown = true;
			this.timePicker.Size = new System.Drawing.Size(88, 20);
			this.timePicker.TabIndex = 6;
			this.timePicker.ThemesEnabled = true;
			this.timePicker.Value = new System.DateTime(2004, 3, 24, 12, 47, 45, 52);
			this.timePicker.VSLikeUpDown = true;
			this.timePicker.ValueChanged += new System.EventHandler(this.timePicker_ValueChanged);
			// 
			// btnSpecifyTime
			// 
			this.btnSpecifyTime.BackColor = System.Drawing.Color.Transparent;
			this.btnSpecifyTime.Location = new System.Drawing.Point(0, 0);
			this.btnSpecifyTime.Name = "btnSpecifyTime";
			this.btnSpecifyTime.Size = new System.Drawing.Size(130, 23);
			this.btnSpecifyTime.TabIndex = 7;
			this.btnSpecifyTime.TabStop = true;
			this.btnSpecifyTime.Text = "Click to Specify time";
			this.btnSpecifyTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnSpecifyTime.Visible = false;
			this.btnSpecifyTime.Click += new System.EventHandler(this.btnSpecifyTime_Click);
			// 
			// btnRemoveTime
			// 
			this.btnRemoveTime.BackColor = System.Drawing.Color.Transparent;
			this.btnRemoveTime.Location = new System.Drawing.Point(94, 0);
			this.btnRemoveTime.Name = "btnRemoveTime";
			this.btnRemoveTime.Size = new System.Drawing.Size(90, 23);
			this.btnRemoveTime.TabIndex = 8;
			this.btnRemoveTime.TabStop = true;
			this.btnRemoveTime.Text = "Remove time";
			this.btnRemoveTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnRemoveTime.Click += new System.EventHandler(this.btnRemoveTime_Click);
			// 
			// pnlTimePanel
			// 
			this.pnlTimePanel.BackColor = System.Drawing.SystemColors.Control;
			this.pnlTimePanel.Controls.Add(this.timePicker);
			this.pnlTimePanel.Location = new System.Drawing.Point(0, 0);
			this.pnlTimePanel.Name = "pnlTimePanel";
			this.pnlTimePanel.Size = new System.Drawing.Size(88, 20);
			this.pnlTimePanel.TabIndex = 9;
			// 
			// NullableTimePicker
			// 
			this.Controls.Add(this.btnRemoveTime);
			this.Controls.Add(this.btnSpecifyTime);
			this.Controls.Add(this.pnlTimePanel);
			this.Name = "NullableTimePicker";
			this.Size = new System.Drawing.Size(220, 23);
			((System.ComponentModel.ISupportInitialize)(this.timePicker.Calendar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timePicker)).EndInit();
			this.pnlTimePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}



		private void btnRemoveTime_Click(object sender, EventArgs e)
		{
			this.TimeSelected = false;
		}

		private void btnSpecifyTime_Click(object sender, EventArgs e)
		{
			this.TimeSelected = true;
		}

		/// <summary>
		/// Forwards picker edits even while TimeSelected is false, such as the reset done on
		/// clearing; handler exceptions go to the error dialog.
		/// </summary>
		private void timePicker_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				if (NullableTimeValueChanged != null)
				{
					NullableTimeValueChanged(this, EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				ErrorReportForm.ShowDialog(String.Empty, ex);
			}
		}
	}
}
