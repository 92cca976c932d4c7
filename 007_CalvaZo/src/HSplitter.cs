using System;
using System.Collections.Generic;
using System.Windows.Forms ;
using System.Drawing ;
using System.Runtime.CompilerServices ;
namespace CalvaZo

{
	/// <summary>
	/// Two-pane host, the horizontal twin of VSplitter: the top control docks at the top at a
	/// stored proportion of the client height, a 3-pixel splitter follows it and the bottom control
	/// fills the rest.
	/// </summary>
	public class HSplitter: System.Windows.Forms.Control
	{
		#region Private Members
		private System.Windows.Forms.Control	topCtrl = null ;
		private System.Windows.Forms.Control	bottomCtrl = null ;
		private System.Windows.Forms.Splitter	splitter = null ;
		private float							fProportion = .5F;
		private int								initialPercent = 50;
		#endregion

		#region Events
		public delegate void SplitterMovedEventHandler ( object sender, System.Windows.Forms.SplitterEventArgs e ) ;

		public event SplitterMovedEventHandler SplitterMoved;
		#endregion

		#region PublicMethods
		public HSplitter ( System.Windows.Forms.Control topCtrl,
			int percent,
			System.Windows.Forms.Control bottomCtrl )
		{
			// With a null top control nothing is built and the splitter field stays null, so
			// later resize or dispose calls would hit a null splitter.
			if ( topCtrl == null )
				return;

			Hide();
			SuspendLayout();
			this.topCtrl = topCtrl;
			this.bottomCtrl = bottomCtrl;
			// Percent becomes a fraction, e.g. 30 gives 0.3, so on a 600-pixel height the top pane
			// starts at 180 pixels.
			fProportion = (float)percent/100.0F;
			initialPercent = percent;
			
			Initialize();

			ResumeLayout();
			Show();
		}

		private void Initialize ()
		{
			this.splitter = new System.Windows.Forms.Splitter () ;
			this.splitter.BackColor = System.Drawing.Color.Silver ;
			this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.SplitterOnMoving);
			this.splitter.MinExtra = 2 ;
			this.splitter.MinSize = 5 ;
			this.splitter.Height = 3 ;

			topCtrl.Dock = System.Windows.Forms.DockStyle.Top ;
			topCtrl.Height = (int)(ClientSize.Height * fProportion) ;
			topCtrl.TabIndex = 0;
			splitter.TabIndex = 1;
			bottomCtrl.TabIndex = 2;

			splitter.TabStop = false;
			this.TabStop = false;

			bottomCtrl.Dock = System.Windows.Forms.DockStyle.Fill ;
			bottomCtrl.Height = (int)(ClientSize.Height * (1.0F-fProportion)) ;

			//	Events
			this.splitter.DoubleClick += new System.EventHandler(OnDoubleClick);
			this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(OnSplitterMoved);

			// Applies the proportion once before the controls are added, with the 0 and 1 edge
			// cases already clamped.
			OnResize(EventArgs.Empty);
			// Order matters for docking: the last control added docks first, so the top pane
			// takes its edge, then the splitter, and the fill control gets what remains.
			Controls.AddRange (new System.Windows.Forms.Control[] { bottomCtrl, splitter, topCtrl });
		}
		#endregion

		#region Properties

		public float SplitPortion
		{
			get
			{
				return fProportion;
			}
			set
			{
				fProportion = value;
			}
		}

		public System.Windows.Forms.Splitter Splitter
		{
			get
			{
				return splitter;
			}
		}
		#endregion

		#region EventHandlers

		private void OnDoubleClick(object sender, EventArgs evArgs)
		{
			// Double-click restores the starting percent of the current height, e.g. 50 on 800
			// pixels puts the splitter at 400.
			splitter.SplitPosition = initialPercent * ClientSize.Height/100;
		}

		private void OnSplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e )
		{
			if ( SplitterMoved != null )
			{
				SplitterMoved ( sender, e ) ;
			}
		}

		protected override void OnResize(EventArgs ea)
		{
			SuspendLayout();
			// A proportion of exactly 0 or 1 would hide a pane, so it is nudged to 5% or 95% of
			// the height.
			if ( fProportion == 0.0F )
			{
				fProportion = .05F;
			}
			if ( fProportion == 1.0F )
			{
				fProportion = .95F;
			}
			topCtrl.Height = (int)(ClientSize.Height * fProportion) ;

			base.OnResize(ea);
			Invalidate();
			ResumeLayout();

		}

		private void SplitterOnMoving(object o, System.Windows.Forms.SplitterEventArgs e)
		{
			// Keeps the proportion in step with the drag so later resizes scale the top pane
			// instead of keeping its pixel height; a zero client height gives infinity or NaN here.
			fProportion = (float)(e.SplitY/(float)ClientSize.Height) ;
		}

		private void PanelOnResize(object sender, System.EventArgs e)
		{
			((System.Windows.Forms.Control)sender).Invalidate();
		}

		#endregion


		protected override void Dispose(bool disposing)
		{
			Events.Dispose();
			this.splitter.DoubleClick -= new System.EventHandler(OnDoubleClick);
			this.splitter.SplitterMoving -= new System.Windows.Forms.SplitterEventHandler(SplitterOnMoving);

			base.Dispose(disposing);
			GC.SuppressFinalize(this);
		}
	}
}
