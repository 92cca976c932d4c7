using System;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// A menu item that carries the control it acts on, so one click handler can serve a menu
	/// built for several controls.
	/// </summary>
	public class ControlMenuItem : System.Windows.Forms.MenuItem
	{
		private Control control_;

		public Control Control
		{
			get
			{
				return control_;
			}
			set
			{
				control_ = value;
			}
		}
	}
}
