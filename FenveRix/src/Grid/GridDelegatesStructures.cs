/*
 * Declares two handler signatures for fact-row selection events, one carrying a single selected
 * row's arguments and one carrying several rows'.
 */
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;
using AlroNor;

namespace FenveRix.Grid
{
    public delegate void FactsRowSelectedHandler(object sender, FactsRowSelectedArgs args);
    public delegate void FactsRowsSelectedHandler(object sender, FactsRowsSelectedArgs args);
}
