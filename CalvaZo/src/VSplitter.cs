/*
 * Splits its client area between two child controls and keeps the split as a fraction, so the
 * panes rescale when the host resizes. The constructor stores that fraction, and Initialize builds
 * and docks the splitter. Dragging updates the fraction through SplitterOnMoving, OnResize
 * reapplies it to the first pane, and a double-click brings back the starting percentage. The
 * splitter's own SplitterMoved event is passed on to this control's subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms ;
using System.Drawing ;
using System.Runtime.CompilerServices ;
namespace CalvaZo

{
	/// <summary>
	/// Two-pane host: the left control docks left at a stored proportion of the client width, a
	/// 3-pixel splitter follows it and the right control fills the rest. HSplitter stacks the
	/// panes the same way by height.
	/// </summary>
	public class VSplitter: System.Windows.Forms.Control
	{
		#region Private Members
		private System.Windows.Forms.Control	leftCtrl = null ;
		private System.Windows.Forms.Control	rightCtrl = null ;
		private System.Windows.Forms.Splitter	splitter = null ;
		/// <summary>
		/// Share of Extent given to the first pane, for example 0.5 for half.
		/// </summary>
		private float							fProportion = .5F;
		/// <summary>
		/// Starting percentage, kept so a double-click can restore it.
		/// </summary>
		private int								initialPercent = 50;
		// Left for side-by-side panes, Top for HSplitter's panes one above the other.
		private System.Windows.Forms.DockStyle	edge = System.Windows.Forms.DockStyle.Left;
		#endregion

		#region Events
		public delegate void SplitterMovedEventHandler ( object sender, System.Windows.Forms.SplitterEventArgs e ) ;

		public event SplitterMovedEventHandler SplitterMoved;
		#endregion

		#region PublicMethods
		public VSplitter ( System.Windows.Forms.Control leftCtrl,
			int percent,
			System.Windows.Forms.Control rightCtrl )
			: this ( leftCtrl, percent, rightCtrl, System.Windows.Forms.DockStyle.Left )
		{
		}

		/// <summary>
		/// Any edge other than Left is measured by height rather than width. If leftCtrl is null,
		/// nothing is built and no child controls are added.
		/// </summary>
		protected VSplitter ( System.Windows.Forms.Control leftCtrl,
			int percent,
			System.Windows.Forms.Control rightCtrl,
			System.Windows.Forms.DockStyle edge )
		{
			this.edge = edge;
			if ( leftCtrl == null )
				return;

			Hide();
			SuspendLayout();
			this.leftCtrl = leftCtrl;
			this.rightCtrl = rightCtrl;
			// A percent of 30 gives a proportion of 0.3.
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
			this.splitter.Dock = edge;
			this.splitter.SplitterMoving += new System.Windows.Forms.SplitterEventHandler(this.SplitterOnMoving);
			// The first pane keeps at least 5 pixels and the filling pane at least 2.
			this.splitter.MinExtra = 2 ;
			this.splitter.MinSize = 5 ;
			// A 3 by 3 size gives a 3-pixel bar whichever edge it docks to.
			this.splitter.Size = new System.Drawing.Size ( 3, 3 ) ;

			leftCtrl.Dock = edge ;
			SetExtent ( leftCtrl, (int)(Extent * fProportion) ) ;
			leftCtrl.TabIndex = 0;
			splitter.TabIndex = 1;
			rightCtrl.TabIndex = 2;

			// Only the two panes take focus, so Tab moves between them.
			splitter.TabStop = false;
			this.TabStop = false;

			rightCtrl.Dock = System.Windows.Forms.DockStyle.Fill ;
			SetExtent ( rightCtrl, (int)(Extent * (1.0F-fProportion)) ) ;

			//	Events
			this.splitter.DoubleClick += new System.EventHandler(OnDoubleClick);
			this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(OnSplitterMoved);

			OnResize(EventArgs.Empty);
			// Docking runs from the end of the collection backwards: the first pane docks to the
			// edge first, then the splitter, and the Fill pane takes what is left.
			Controls.AddRange (new System.Windows.Forms.Control[] { rightCtrl, splitter, leftCtrl });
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
				// Only stored here; the panes change size at the next resize.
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
			// Multiplies before dividing in integers: 33 percent of a 400-pixel extent is
			// 13200/100 = 132.
			splitter.SplitPosition = initialPercent * Extent/100;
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
			// Catches only the exact ends 0 and 1, so the first pane never fully vanishes. At 0 on
			// a 400-pixel width it gets 20 pixels.
			if ( fProportion == 0.0F )
			{
				fProportion = .05F;
			}
			if ( fProportion == 1.0F )
			{
				fProportion = .95F;
			}
			// At a width of 400 and a proportion of 0.5, the first pane gets 200 pixels.
			SetExtent ( leftCtrl, (int)(Extent * fProportion) ) ;

			base.OnResize(ea);
			Invalidate();
			ResumeLayout();

		}

		private void SplitterOnMoving(object o, System.Windows.Forms.SplitterEventArgs e)
		{
			// Records the drag as a fraction so later resizes keep it. A SplitX of 120 on a width
			// of 400 gives 0.3.
			fProportion = (float)((edge == System.Windows.Forms.DockStyle.Left ? e.SplitX : e.SplitY)/(float)Extent) ;
		}

		// The client width, or height for panes one above the other.
		private int Extent
		{
			get { return edge == System.Windows.Forms.DockStyle.Left ? ClientSize.Width : ClientSize.Height; }
		}

		private void SetExtent ( System.Windows.Forms.Control ctrl, int extent )
		{
			if ( edge == System.Windows.Forms.DockStyle.Left )
				ctrl.Width = extent;
			else
				ctrl.Height = extent;
		}

		private void PanelOnResize(object sender, System.EventArgs e)
		{
			((System.Windows.Forms.Control)sender).Invalidate();
		}

		#endregion


		protected override void Dispose(bool disposing)
		{
			Events.Dispose();
			// Detaches the splitter handlers before the base class disposes the child controls.
			this.splitter.DoubleClick -= new System.EventHandler(OnDoubleClick);
			this.splitter.SplitterMoving -= new System.Windows.Forms.SplitterEventHandler(SplitterOnMoving);

			base.Dispose(disposing);
			GC.SuppressFinalize(this);
		}
	}
}
