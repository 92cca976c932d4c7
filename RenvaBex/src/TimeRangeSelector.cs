/*
 * A user control that edits a start and end time with two Syncfusion time pickers and exposes the
 * range as a start value plus a length in minutes. StartTime maps an empty start picker to DBNull,
 * and PeriodLengthInMinutes derives the end time from the start. Each picker's ValueChanged is
 * relayed through a public delegate field, and subscriber exceptions are shown in an error dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace RenvaBex
{
    /// <summary>
    /// This is a control that allows editing of a time range using two drop-down time editors
    /// </summary>
    public class TimeRangeSelector : System.Windows.Forms.UserControl
    {
        private DateTimePickerAdv dtpStartTime;
        private System.Windows.Forms.Label label1;
        private DateTimePickerAdv dtpEndTime;

        /// <summary>
        /// These are plain public delegate fields rather than events; the start and end pickers'
        /// ValueChanged handlers raise them.
        /// </summary>
        public EventHandler StartTimeChanged;
        public EventHandler PeriodLengthInMinutesChanged;

        private System.ComponentModel.Container components = null;

        public TimeRangeSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hidden from the property grid and not written into designer code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object StartTime
        {
            get
            {
				if ( dtpStartTime.IsNullDate == false )
				{
					return this.dtpStartTime.Value;
				}
				else
				{
					return DBNull.Value;
				}
            }
            set
            {
				// Passing null throws; callers must pass DBNull.Value to clear the range.
				if ( value == null )
				{
					throw new Exception("Cant set to null");
				}

				// DBNull empties both pickers, so TimeIsNotSet becomes true and the length reads
				// 0. A DateTime moves only the start and leaves the end as it was.
				if ( value == DBNull.Value )
				{
					dtpStartTime.IsNullDate = true;
					dtpEndTime.IsNullDate = true;
				}
				else if ( value is DateTime )
				{
					this.dtpStartTime.Value = (DateTime)value;
				}
				else
				{
					throw new Exception("Not datetime!");
				}
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PeriodLengthInMinutes
        {
            get
            {
                // Either picker being empty gives 0, the same as a zero-length range; TimeIsNotSet
                // tells the two apart.
                if((this.dtpStartTime.IsNullDate == true) || (this.dtpEndTime.IsNullDate == true))
                {
                    return 0;
                }
                // Example: 09:00 to 10:30 gives 90. An end before the start gives a negative
                // count, and the int cast truncates partial minutes.
                TimeSpan span = this.dtpEndTime.Value - this.dtpStartTime.Value;
                return (int) span.TotalMinutes;
            }
            set
            {
				// Without a start time the value is ignored. Otherwise the end becomes the start
				// plus value minutes, e.g. 09:00 and 45 gives 09:45.
				if( this.StartTime != DBNull.Value )
				{
					this.dtpEndTime.Value = this.dtpStartTime.Value.AddMinutes( value );
				}
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TimeIsSetButIsZeroLength
        {
            get
            {
                // True only when both pickers hold values and they are equal, e.g. 09:00 to 09:00.
                return (this.dtpStartTime.IsNullDate == false)
                    && (this.dtpEndTime.IsNullDate == false)
                    && (this.dtpEndTime.Value == this.dtpStartTime.Value);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TimeIsNotSet
        {
            get
            {
                return (this.dtpStartTime.IsNullDate == true) || (this.dtpEndTime.IsNullDate == true);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Handlers are unhooked only on explicit disposal, and the null checks skip pickers
            // that were never created.
            if( disposing )
            {
                if ( this.dtpStartTime != null )
                {
                    this.dtpStartTime.ValueChanged -= new EventHandler(this.dtpStartTime_ValueChanged);
                }

                if ( this.dtpEndTime != null )
                {
                    this.dtpEndTime.ValueChanged -= new EventHandler(this.dtpEndTime_ValueChanged);
                }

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
			this.dtpStartTime = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
			this.label1 = new System.Windows.Forms.Label();
			this.dtpEndTime = new Syncfusion.Windows.Forms.Tools.DateTimePickerAdv();
			((System.ComponentModel.ISupportInitialize)(this.dtpStartTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpStartTime.Calendar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpEndTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpEndTime.Calendar)).BeginInit();
			this.SuspendLayout();
			// 
			// dtpStartTime
			// 
			this.dtpStartTime.Calendar.AllowMultipleSelection = false;
			this.dtpStartTime.Calendar.Culture = new System.Globalization.CultureInfo("");
			this.dtpStartTime.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
			this.dtpStartTime.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
																																	   System.Drawing.Color.AntiqueWhite,
																																	   System.Drawing.Color.PeachPuff}));
			this.dtpStartTime.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtpStartTime.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpStartTime.Calendar.Location = new System.Drawing.Point(0, 0);
			this.dtpStartTime.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtpStartTime.Calendar.Name = "monthCalendar";
			this.dtpStartTime.Calendar.NoneButton.Location = new System.Drawing.Point(180, 0);
			this.dtpStartTime.Calendar.Size = new System.Drawing.Size(252, 174);
			this.dtpStartTime.Calendar.SizeToFit = true;
			this.dtpStartTime.Calendar.TabIndex = 0;
			this.dtpStartTime.Calendar.ThemedEnabledGrid = true;
			this.dtpStartTime.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
			this.dtpStartTime.Calendar.TodayButton.Size = new System.Drawing.Size(180, 20);
			this.dtpStartTime.CustomFormat = "hh:mm tt";
			this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpStartTime.Location = new System.Drawing.Point(0, 0);
			this.dtpStartTime.Name = "dtpStartTime";
			this.dtpStartTime.NullString = "";
			this.dtpStartTime.ShowCheckBox = false;
			this.dtpStartTime.ShowDropButton = false;
			this.dtpStartTime.ShowUpDownOnFocus = true;
			this.dtpStartTime.Size = new System.Drawing.Size(80, 20);
			this.dtpStartTime.TabIndex = 7;
			this.dtpStartTime.ThemedChildControls = true;
			this.dtpStartTime.ThemesEnabled = true;
			this.dtpStartTime.Value = new System.DateTime(2000, 1, 1, 9, 0, 0, 0);
			this.dtpStartTime.VSLikeUpDown = true;
			this.dtpStartTime.ValueChanged += new EventHandler(this.dtpStartTime_ValueChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(84, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 23);
			this.label1.TabIndex = 6;
			this.label1.Text = "to";
			// 
			// dtpEndTime
			// 
			this.dtpEndTime.Calendar.AllowMultipleSelection = false;
			this.dtpEndTime.Calendar.Culture = new System.Globalization.CultureInfo("");
			this.dtpEndTime.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
			this.dtpEndTime.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, new Syncfusion.Drawing.BrushInfoColorArrayList(new System.Drawing.Color[] {
																																   System.Drawing.Color.AntiqueWhite,
																																   System.Drawing.Color.PeachPuff}));
			this.dtpEndTime.Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtpEndTime.Calendar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpEndTime.Calendar.Location = new System.Drawing.Point(0, 0);
			this.dtpEndTime.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
			this.dtpEndTime.Calendar.Name = "monthCalendar";
			this.dtpEndTime.Calendar.NoneButton.Location = new System.Drawing.Point(180, 0);
			this.dtpEndTime.Calendar.Size = new System.Drawing.Size(252, 174);
			this.dtpEndTime.Calendar.SizeToFit = true;
			this.dtpEndTime.Calendar.TabIndex = 0;
			this.dtpEndTime.Calendar.ThemedEnabledGrid = true;
			this.dtpEndTime.Calendar.TodayButton.Location = new System.Drawing.Point(0, 0);
			this.dtpEndTime.Calendar.TodayButton.Size = new System.Drawing.Size(180, 20);
			this.dtpEndTime.CustomFormat = "hh:mm tt";
			this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpEndTime.Location = new System.Drawing.Point(103, 0);
			this.dtpEndTime.Name = "dtpEndTime";
			this.dtpEndTime.NullString = "";
			this.dtpEndTime.ShowCheckBox = false;
			this.dtpEndTime.ShowDropButton = false;
			this.dtpEndTime.ShowUpDownOnFocus = true;
			this.dtpEndTime.Size = new System.Drawing.Size(80, 20);
			this.dtpEndTime.TabIndex = 8;
			this.dtpEndTime.ThemedChildControls = true;
			this.dtpEndTime.ThemesEnabled = true;
			this.dtpEndTime.Value = new System.DateTime(2000, 1, 1, 10, 0, 0, 0);
			this.dtpEndTime.VSLikeUpDown = true;
			this.dtpEndTime.ValueChanged += new EventHandler(this.dtpEndTime_ValueChanged);
			// 
			// TimeRangeSelector
			// 
			this.Controls.Add(this.dtpEndTime);
			this.Controls.Add(this.dtpStartTime);
			this.Controls.Add(this.label1);
			this.Name = "TimeRangeSelector";
			this.Size = new System.Drawing.Size(184, 21);
			((System.ComponentModel.ISupportInitialize)(this.dtpStartTime.Calendar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpStartTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpEndTime.Calendar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dtpEndTime)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Reports the change with this control as sender. A subscriber's exception is shown in the
        /// error report dialog and does not propagate back into the picker.
        /// </summary>
        private void dtpStartTime_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.StartTimeChanged != null)
                {
                    this.StartTimeChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception x)
            {
                CalvaZo.ErrorReportForm.ShowDialog(x.Message, x);
            }
        }

        /// <summary>
        /// A new end time changes the period length, so it is reported as
        /// PeriodLengthInMinutesChanged. Errors are handled the same way as for the start time.
        /// </summary>
        private void dtpEndTime_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.PeriodLengthInMinutesChanged != null)
                {
                    this.PeriodLengthInMinutesChanged(this, EventArgs.Empty);
                }
            }
            catch (Exception x)
            {
                CalvaZo.ErrorReportForm.ShowDialog(x.Message, x);
            }
        }


    }
}
