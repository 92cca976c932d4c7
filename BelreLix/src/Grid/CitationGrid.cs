/*
 * Declares three event-handler delegate types, each taking a sender and its own args type, for
 * selecting several citations, one citation, or a publication type.
 */
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using CalvaZo;
using AlroNor;

namespace BelreLix.Grid
{
	public delegate void CitationsSelectedHandler(object sender, CitationsSelectedArgs args);

	public delegate void CitationSelectedHandler(object sender, CitationSelectedArgs args);

	public delegate void PubTypeSelectedHandler(object sender, PubTypeSelectedArgs args);
}
