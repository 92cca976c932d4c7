// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.ComponentModel),
// written from the suite's callers: the property-changed notification the bar items raise.
using System.ComponentModel;

namespace Syncfusion.ComponentModel
{
	public delegate void SyncfusionPropertyChangedEventHandler(object sender, SyncfusionPropertyChangedEventArgs e);

	/// <summary>Names the property that changed.</summary>
	public class SyncfusionPropertyChangedEventArgs : PropertyChangedEventArgs
	{
		public SyncfusionPropertyChangedEventArgs(string propertyName)
			: base(propertyName)
		{
		}
	}
}
