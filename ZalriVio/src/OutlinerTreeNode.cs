using System;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;

namespace ZalriVio
{
	/// <summary>
	/// One outline entry. NodeFont is kept in the node's FontName and FontSize cells (which are
	/// saved with the outline); setting it raises NodeFontChanged.
	/// </summary>
	public class OutlinerTreeNode : TreeListNode
	{
		const string DefaultFontName = "MS Sans Serif";
		const float DefaultFontSize = 8.25f;

		public OutlinerTreeNode(int id, TreeListNodes owner) : base(id, owner)
		{
		}

		public event EventHandler NodeFontChanged;

		/// <summary>The entry's font from its cells; a missing name or size reads as MS Sans Serif 8.25.</summary>
		public Font NodeFont
		{
			get
			{
				string name = this["FontName"] as string;
				float size = DefaultFontSize;
				if (this["FontSize"] != null)
				{
					try { size = Convert.ToSingle(this["FontSize"]); } catch (FormatException) { }
				}
				return new Font(string.IsNullOrEmpty(name) ? DefaultFontName : name, size > 0 ? size : DefaultFontSize);
			}
			set
			{
				if (value == null) return;
				// The family asked for (a font missing here reads back under its substitute's Name).
				this["FontName"] = string.IsNullOrEmpty(value.OriginalFontName) ? value.Name : value.OriginalFontName;
				this["FontSize"] = value.SizeInPoints;
				if (NodeFontChanged != null) NodeFontChanged(this, EventArgs.Empty);
			}
		}
	}
}
