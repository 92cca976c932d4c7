/*
 * A Syncfusion TabControlAdv variant that swaps in a flat renderer for single-line tabs.
 * RendererChanged substitutes FlatTabPanelRenderer unless Multiline is set. The renderer fills the
 * tab strip with a horizontal gradient before the base drawing. Paint errors in either class are
 * shown in the error dialog instead of propagating. FlatTabPanelProperty reports Color.Empty as
 * the inactive tab colour.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Syncfusion.Windows.Forms.Tools;
using System.Windows.Forms;

namespace CalvaZo.Tabs.FlatTabs
{
	public class FlatTab : Syncfusion.Windows.Forms.Tools.TabControlAdv {


		/// <summary>
		/// Single-line tabs get the flat renderer and
		/// multiline tabs keep the offered renderer.
		/// </summary>
		protected override void RendererChanged(TabPanelRenderer rendererNew) {
			TabPanelRenderer rendererCustom=rendererNew;

			if(!Multiline)
				rendererCustom=new CalvaZo.Tabs.FlatTabs.FlatTabPanelRenderer(this);
			
			base.RendererChanged(rendererCustom);
		}

		protected override void OnPaint(PaintEventArgs e) {
			try {
				// Layout runs first so the background and renderer paint against current bounds.
				if(NeedLayout)
					this.Layout(e.Graphics, true);
				e.Graphics.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
				DrawPanelBackground(e.Graphics);
				Renderer.OnPaint (e.Graphics, e.ClipRectangle);
			} catch (Exception ex) {
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}		
	}

	public class FlatTabPanelRenderer : Syncfusion.Windows.Forms.Tools.SingleLineTabPanelRenderer {

		public FlatTabPanelRenderer(ITabControl tabControl) : base(tabControl) {
			PadY+=4;
		}

		public override void OnPaint(Graphics g, Rectangle clipRect)
		{
			try {
				// With no tab renderers nothing is drawn, not even the gradient.
				if(tabRenderers.Count <= 0)
					return;

				if(NeedLayout)
					Layout(g, true);

				RectangleF bounds=this.Bounds;

				LinearGradientBrush back=new LinearGradientBrush(bounds, SystemColors.Control, SystemColors.ControlDark, LinearGradientMode.Horizontal);

				// A two-point blend: the factor is 0 at the left edge and rises to 0.3 at the
				// right, so the fill goes only 30% of the way from Control toward ControlDark.
				Blend blend=new Blend(2);
				blend.Factors[0]=0.0f;
				blend.Factors[1]=0.3f;
				blend.Positions[0]=0.0f;
				blend.Positions[1]=1.0f;
				back.Blend=blend;

				g.FillRectangle(back, bounds);

				base.OnPaint(g, clipRect);
			} catch (Exception ex) {
				ErrorReportForm.ShowDialog(string.Empty, ex);
			}
		}

        public override Color DefaultTabPanelBackgroundColor()
        {
            return Color.Empty;
        }

        public override bool IsBackgroundSolid()
		{
			return false;
		}
	} // class

	public class FlatTabPanelProperty : TabPanelProperty2D {

		public override System.Drawing.Color DefaultInactiveTabColor(ITabPanelData panelData, ITabControl tabControl) {
            return Color.Empty;
		}

	}
}
