using System;

namespace CalvaZo
{
	/// <summary>
	/// Two-pane host, the horizontal twin of VSplitter: the top control docks at the top at a
	/// stored proportion of the client height, a 3-pixel splitter follows it and the bottom control
	/// fills the rest.
	/// </summary>
	public class HSplitter : VSplitter
	{
		public HSplitter ( System.Windows.Forms.Control topCtrl,
			int percent,
			System.Windows.Forms.Control bottomCtrl )
			: base ( topCtrl, percent, bottomCtrl, System.Windows.Forms.DockStyle.Top )
		{
		}
	}
}
