// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.ComponentModel),
// written from the suite's callers: the property-changed notification the bar items raise.
using System.ComponentModel;

namespace Syncfusion.ComponentModel
{
	public delegate void SyncfusionPropertyChangedEventHandler(object sender, SyncfusionPropertyChangedEventArgs e);

	/// <summary>Names the property that changed, with its old and new values.</summary>
	public class SyncfusionPropertyChangedEventArgs : PropertyChangedEventArgs
	{
		private readonly object oldValue_;
		private readonly object newValue_;

		public SyncfusionPropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
			: base(propertyName)
		{
			oldValue_ = oldValue;
			newValue_ = newValue;
		}

		internal object OldValue { get { return oldValue_; } }

		internal object NewValue { get { return newValue_; } }
	}
}
