// Stands in for TX Text Control's enumerations, hypertext link type and event arguments (an
// outside library no registry serves), with only the members the suite's callers use.
using System;

namespace TXTextControl
{
	public enum StringStreamType { RichTextFormat, PlainText }
	public enum BorderStyle { FixedSingle = 1 }
	public enum EditMode { ReadOnly = 1 }
	public enum ViewMode { Page, PageView }
	public enum ListType { None, Bullets, Decimal }
	public enum NumberFormat { ArabicNumbers, UpperAlpha, LowerAlpha, UpperRoman, LowerRoman }
	public enum ButtonBarBorderStyle { Hairline3D = 1 }
	public enum ButtonStyle { WhiteColors = 1 }
	/// <summary>A ButtonBar's buttons; 0 (the default) is an empty place.</summary>
	public enum Button { None, Cut, Copy, Find, Bold, Italic, Underlined, Left, Center, Right, DecreaseIndent, IncreaseIndent }

	/// <summary>A link: the text shown and the target (a file or an address) it leads to.</summary>
	public class HypertextLink
	{
		public HypertextLink(string text, string target)
		{
			Text = text;
			Target = target;
		}

		public string Text { get; internal set; }
		public string Target { get; private set; }
		internal int Start;
		internal int Length;
	}

	public class HypertextLinkEventArgs : EventArgs
	{
		public HypertextLinkEventArgs(HypertextLink link)
		{
			HypertextLink = link;
		}

		public HypertextLink HypertextLink { get; private set; }
	}

	public delegate void HypertextLinkEventHandler(object sender, HypertextLinkEventArgs e);
}
