using System;
using System.Windows.Forms;
using System.Resources;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Grid.GridBarCode;
using AlroNor;
using RenleDor;

namespace FenveRix
{
    /// <summary>
    /// Raised once a fact search has finished, with the outcome carried in the args.
    /// </summary>
    public delegate void FactSearchCompleteHandler(object sender, FactSearchCompleteArgs args);

    /// <summary>
    /// Tells a fact dialog whether it is creating a new fact or changing an existing one.
    /// </summary>
    public enum FactDialogEditMode
    {
        Adding,
        Editing
    }

	public delegate void DataExportedHandler(Object sender, DataExportedArgs args);
}
