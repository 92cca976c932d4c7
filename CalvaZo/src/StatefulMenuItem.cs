/*
 * Menu item with one extra object slot, Data, which stays null until assigned and is otherwise
 * just a plain field.
 */
using System;
using System.Windows.Forms;

namespace CalvaZo
{
	

	/// <summary>
	/// Summary description.
	/// </summary>
	public class StatefulMenuItem : MenuItem
	{
		protected Object data_;

		public StatefulMenuItem()
		{
		}

		public StatefulMenuItem ( string text ) : base(text)
		{
		}


		public Object Data
		{
			get
			{
				return data_;
			}
			
			set
			{
				data_ = value;
			}
		}
	}
}
