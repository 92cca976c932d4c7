using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// Helpers for combo boxes.
	/// </summary>
	public class ComboBoxUtils
	{
		/// <summary>
		/// Makes the combo box as wide as its widest item, with room for the drop-down button.
		/// </summary>
		public static void ShrinkToFitContents(ComboBox comboBox)
		{
			int width = 0;
			foreach (object item in comboBox.Items)
				width = Math.Max(width, TextRenderer.MeasureText(comboBox.GetItemText(item), comboBox.Font).Width);
			comboBox.Width = width + SystemInformation.VerticalScrollBarWidth + 8;
		}
	}
}
