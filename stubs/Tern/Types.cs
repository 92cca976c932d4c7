// Stands in for the public types of Sub Systems' Tern control (SubSystems.TE) that the suite
// names: the TerCommands codes (namespace SubSystems), the hyperlink structure handed to the
// Hypertext event (namespace SubSystems.TE.tc) and the action kinds of the Action event.

namespace SubSystems
{
	/// <summary>
	/// The command codes the suite passes to Tern.TerCommand by name (it passes the others as
	/// numbers; Tern.TerCommand lists them all), and BOTTOM for Tern.TerPosBodyText.
	/// </summary>
	public enum TerCommands
	{
		BOTTOM = -1,
		TX_SELECTALL = 625,
		TX_CUT = 628,
		TX_COPY = 629,
		TX_PASTE = 630,
		TX_FIND = 633,
		TX_REPLACE = 636,
		TX_UNDO = 638,
		TX_PRINT = 643,
		TX_PAGEPROPERTY = 644,
		TX_BOLD = 648,
		TX_UNDERLINE = 649,
		TX_COLOR = 654,
		TX_CHARPROPERTY = 655,
		TX_LEFTALIGN = 656,
		TX_CENTERALIGN = 657,
		TX_RIGHTALIGN = 658,
		TX_RIGHTINDENT = 660,
		TX_FIRSTLINEINDENT = 661,
		TX_HANGINDENT = 662,
		TX_PARABORDERS = 691,
		TX_CHARBKCOLOR = 711,
		TX_PARALINESPACE = 720,
		TX_KEEPTOGETHER = 723,
		TX_KEEPNEXT = 724,
		TX_BULLETLIST = 729,
		TX_TABSETTINGS = 734,
		TX_WIDOWORPHAN = 743,
		TX_NORMALVIEW = 744,
		TX_REDO = 747,
		TX_LIST_NUMBERED = 748,
		TX_PARABKCOLOR = 749,
		TX_PAGEBREAKBEFORE = 773,
		TX_LIST_INCLEVEL = 797,
		TX_LIST_DECLEVEL = 798,
	}
}

namespace SubSystems.TE.tc
{
	/// <summary>A hypertext link the user clicked: code is its target (a URL or a file).</summary>
	public struct StrHyperlink
	{
		public string code;
	}
}

/// <summary>
/// Kinds of Tern.Action: C_CONTROL (1) for a mouse action or an inserted note (ids 602 click,
/// 603 double click, 604 right click, 606 footnote inserted), C_CARET_MOVEMENT (5) for the caret
/// moved by the keyboard (the id is the key code). The notes window names it without a namespace.
/// </summary>
public enum ET_TER_ACTION
{
	C_CONTROL = 1,
	C_CARET_MOVEMENT = 5,
}
