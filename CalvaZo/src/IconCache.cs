using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace CalvaZo
{
	/// <summary>
	/// The windows' icons, one per ElneDorIconType, read from this class's resources (keyed by
	/// the type's name) the first time they are asked for and kept.
	/// </summary>
	public class IconCache
	{
		private static Hashtable icons_ = new Hashtable();
		private static ResourceManager resources_ = new ResourceManager(typeof(IconCache));

		private IconCache()
		{
		}

		public static void SetWindowIcon(Form form, ElneDorIconType iconType)
		{
			Icon icon = (Icon) icons_[iconType];
			if (icon == null)
			{
				icon = (Icon) resources_.GetObject(iconType.ToString());
				icons_[iconType] = icon;
			}
			form.Icon = icon;
		}
	}
}
