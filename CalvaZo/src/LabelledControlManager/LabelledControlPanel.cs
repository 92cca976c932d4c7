/*
 * Stacks LabelledControl rows from top to bottom in the order they are added, each at full client
 * width with CELLPADDING between rows. vPosOfNextControl_ is the only layout state, and Clear
 * resets it together with Controls, so rows added after Clear start again at the top.
 * AlignControlLeftSides and SetResizableControl act only on rows already present, so they belong
 * after the Add calls. Enter from any row is re-raised with the panel as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaZo.LabelledControlManager
{
	public class LabelledControlPanel : System.Windows.Forms.Panel {

		int vPosOfNextControl_;

		#region Constants
		private int CELLPADDING = 3;
		#endregion

		#region Private variables

		private System.ComponentModel.IContainer components;
		
		#endregion

		#region Constructors

		public LabelledControlPanel()
		{
			InitializeComponent();
			Clear();
		}


		private void InitializeComponent() {
			this.components=new System.ComponentModel.Container();
		}

		#endregion

		#region Public Methods

		public int TotalHeightOfComponents{
			get{
				return vPosOfNextControl_;
			}
		}

		// removes all controls on the panel, and sets up the next position to 0
		public void Clear() {
			Controls.Clear();
			vPosOfNextControl_=0;
		}

		// adds a new labelled control, and sets its position to be at the vPosOfNextControl
		public void Add(LabelledControl labelledControl) {
			labelledControl.Location=new Point(0, vPosOfNextControl_);
			// For example, rows 20 and 24 high are placed at 0 and 23, and TotalHeightOfComponents
			// then reads 50, which includes the trailing padding.
			vPosOfNextControl_+=labelledControl.Height+CELLPADDING;
			// The width is set at add time, and the Right anchor keeps it following the panel
			// afterwards.
			labelledControl.Width=ClientRectangle.Width;
			labelledControl.Anchor=AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

			labelledControl.Enter+=new EventHandler(labelledControl_Enter);

			Controls.Add(labelledControl);
		}

		public void FocusFirstControl() {
			if (Controls.Count>0) {
				((LabelledControl) Controls[0]).Focus();
			}
		}

		public void SetResizableControl(LabelledControl labelledControl) {
			try {
				bool isResizable=false;

				// Controls keeps add order, so rows above the chosen one keep their Top anchoring.
				// Rows below it anchor to Bottom and shift down as the chosen row stretches. A
				// child that is not a LabelledControl fails the loop cast and ends in the error
				// dialog.
				foreach (LabelledControl control in Controls) {
					if (control.Equals(labelledControl)) {
						control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
						isResizable=true;
					} else {
						if (isResizable)  control.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
					}
				}
			} catch (Exception e) {
				ErrorReportForm.ShowDialog(string.Empty, e);
			}
		}

		public void AlignControlLeftSides() {
			int maxWidth=0;
			
			foreach (Control container in Controls) {
				if (container is LabelledControl) {
					// The widest label wins. For example, labels of 40, 62 and 55 all become 62
					// and right-aligned, so every control starts at 66, because the LabelWidth
					// setter re-runs each row's layout.
					maxWidth=Math.Max(maxWidth, (container as LabelledControl).LabelWidth);
				}
			}

			foreach (Control container in Controls) {
				if (container is LabelledControl) {
					(container as LabelledControl).LabelAlign=ContentAlignment.TopRight;
					(container as LabelledControl).LabelWidth=maxWidth;
				}
			}

		}
		#endregion

		#region Public events

		private event EventHandler focusEnter_;

		// done this way so contained labelledControls can pass events back up to enclosing containers !

		public event EventHandler Enter {
			add{
				focusEnter_+=value;
			}

			remove{
				focusEnter_-=value;
			}

		}

		private void labelledControl_Enter(object sender, EventArgs e) {
			if(focusEnter_ != null) focusEnter_(this, e);
		}

		#endregion

	}
}
