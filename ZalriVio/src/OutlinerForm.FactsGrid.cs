/*
 * Sizes the facts grid's columns when its model asks: columns 1 and 4 get fixed widths, columns 2
 * and 3 share the remaining client width, and errors go to an error dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using CalvaZo;

namespace ZalriVio
{
	public partial class OutlinerForm : System.Windows.Forms.Form, IOutlinerForm, IElneDorDocument
	{
		private void OnModelQueryColWidth(object sender, Syncfusion.Windows.Forms.Grid.GridRowColSizeEventArgs e)
		{
			try
			{
				int width;

				switch (e.Index)
				{
					case 1:
						e.Size = 80;
						e.Handled = true;
						break;
					case 4:
						e.Size = 100;
						e.Handled = true;
						break;
					default:
						// Remainder after the current widths of columns 1 and 4, e.g. 500 - 80 -
						// 100 = 320.
						width = gridFacts.ClientRectangle.Width - 
							gridFacts.Model.ColWidths.GetSize(1) - 
							gridFacts.Model.ColWidths.GetSize(4);

						// Any other index stays unhandled, keeping the grid's own size.
						switch (e.Index)
						{
							case 2:
								e.Size = width / 2;
								e.Handled = true;
								break;
							case 3:
								// Taking the rest rather than another half gives column 3 the odd
								// pixel, so 321 splits into 160 and 161.
								e.Size = width - width / 2;
								e.Handled = true;
								break;
						}
						break;
				}
			}
			catch (Exception exc)
			{
				ErrorReportForm.ShowDialog(String.Empty, exc);
			}
		}

		private void Model_SelectionChanged(object sender, Syncfusion.Windows.Forms.Grid.GridSelectionChangedEventArgs e)
		{
		}

		#region Windows Forms Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
