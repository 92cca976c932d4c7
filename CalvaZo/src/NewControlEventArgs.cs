using System;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// Names a control just added to a form, with the label shown beside it.
	/// </summary>
	public class NewControlEventArgs : System.EventArgs
	{
		protected Control control;
		protected string label;

		public NewControlEventArgs(Control control, string label)
		{
			this.control = control;
			this.label = label;
		}

		public Control Control
		{
			get
			{
				return control;
			}
		}

		public string Label
		{
			get
			{
				return label;
			}
		}
	}
}
