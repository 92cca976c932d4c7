/*
 * Supplies a grid cell model whose nested renderer sets the style's trimming to an ellipsis before
 * handing drawing to the base renderer, so text that is too long is cut with a trailing ellipsis.
 */
using System;
using System.Drawing;
using Syncfusion.Windows.Forms.Grid;

namespace CalvaZo
{
	/// <summary>
	/// Grid cells ("EllipsisText") whose text, when it does not fit, ends with "...".
	/// </summary>
	public class EllipsisCellModel : GridStaticCellModel
	{
		public EllipsisCellModel(GridModel grid)
			: base(grid)
		{
		}

		public override GridCellRendererBase CreateRenderer(GridControlBase control)
		{
			return new EllipsisCellRenderer(control, this);
		}

		private class EllipsisCellRenderer : GridCellRendererBase
		{
			public EllipsisCellRenderer(GridControlBase control, GridCellModelBase model)
				: base(control, model)
			{
			}

			protected override void OnDraw(Graphics g, Rectangle clientRectangle, int rowIndex, int colIndex, GridStyleInfo style)
			{
				// This is set on the style passed in for this draw, before base.OnDraw reads it.
				style.Trimming = StringTrimming.EllipsisCharacter;
				base.OnDraw(g, clientRectangle, rowIndex, colIndex, style);
			}
		}
	}
}
