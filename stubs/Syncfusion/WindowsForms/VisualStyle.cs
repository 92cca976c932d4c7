// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Windows.Forms),
// written from the suite's callers: the look a control is asked to take and the popup-closed
// notification shared by the drop-down controls.
using System;

namespace Syncfusion.Windows.Forms
{
	/// <summary>The look requested for a control; this stand-in draws every style the same way.</summary>
	public enum VisualStyle
	{
		Default,
		Office2003
	}

	/// <summary>How a popup was closed.</summary>
	public enum PopupCloseType
	{
		Canceled
	}

	public delegate void PopupClosedEventHandler(object sender, PopupClosedEventArgs e);

	public class PopupClosedEventArgs : EventArgs
	{
	}
}
