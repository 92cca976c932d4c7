/*
 * A panel that pairs a caption Label with one wrapped control. The label sits at the left and the
 * control starts at the label width plus padding, filling the rest of the width. The panel's
 * Height follows the control's. The constructor measures the title to set LabelWidth, and that
 * setter re-runs the layout. The inner control's Enter is re-raised through this panel's Enter
 * event with the panel as sender.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Graphics=System.Drawing.Graphics;
using System.Drawing.Drawing2D;

namespace CalvaZo.LabelledControlManager
{
	public class LabelledControl : System.Windows.Forms.Panel {

		#region Constants
		private int PADDING = 4;
		private int LABEL_V_OFFSET = 3;
		#endregion

		#region Private variables

		protected int labelWidth_;

		protected Label label_;
		protected Control control_;

		private System.ComponentModel.IContainer components;

		#endregion

		#region Constructors

		public LabelledControl(string title, Control control) {
			control_=control;
			label_=new Label();
			label_.Text=title;
			control_.Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;

			control_.Enter+=new EventHandler(control__Enter);

			label_.Location=new Point(0,LABEL_V_OFFSET);

			// now calc the label length
			RectangleF labelRect=FontUtils.MeasureString(this.CreateGraphics(), title, label_.Font);

			// The measured width is truncated and 12 is added. For example, a title measuring 50.7
			// gives a label width of 62, so the control starts at 66.
			LabelWidth=(int) labelRect.Width+12;

			Controls.Add(label_);
			Controls.Add(control_);
		}


		private void InitializeComponent() {
			this.components=new System.ComponentModel.Container();
		}

		#endregion

		#region Methods

		public void Focus() {
			control_.Focus();
			// For text boxes the caret is moved past the existing text, so typing after focus
			// appends rather than replacing.
			if(control_ is TextBoxBase) {
				((TextBoxBase) control_).SelectionStart=(control_ as TextBoxBase).Text.Length;
			}
		}

		private void LayoutLabelAndControl(){
			control_.Location=new Point(labelWidth_+PADDING, 0);
			// Uses the panel width at the time of the call; later resizes rely on the all-sides
			// anchoring set in the constructor.
			control_.Width=Width-control_.Left;
			Height=control_.Height;

		}

		#endregion

		#region Public attributes
			public int LabelWidth {
				get {
					return labelWidth_;
				}
				set {
						labelWidth_=value;
						label_.Width=value;	
						LayoutLabelAndControl();
				}
			}

			public ContentAlignment LabelAlign {
				set {
					label_.TextAlign=value;
				}
			}
		#endregion

		private void control__Enter(object sender, System.EventArgs e) {
			// Handlers receive this LabelledControl as sender, not the inner control.
			if(focusEnter_!=null) focusEnter_(this, e);
		}


		#region Public events

		private event EventHandler focusEnter_;

		public event EventHandler Enter {
			add{
				focusEnter_+=value;
			}

			remove{
				focusEnter_-=value;
			}

		}


		#endregion

	}
}
