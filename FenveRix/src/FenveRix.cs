using System;
using System.Data;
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

	/// <summary>
	/// The collection a new fact goes in: a quick fact is a fact of the General collection.
	/// </summary>
	public enum FactTypes
	{
		QuickFact = 1
	}

	/// <summary>
	/// What the facts report lists facts by: the Ids of dbo.GetAllFactParentTypes.
	/// </summary>
	public enum ParentType
	{
		All = -1,
		Assignment = 1,
		Class = 2,
		Collection = 3,
		Subject = 4
	}

	/// <summary>
	/// The kind of fact a note's selected text becomes: a quick fact, with the text as its label
	/// or its description.
	/// </summary>
	public enum AppearsInType
	{
		Label = FactTypes.QuickFact
	}

	public class FactSearchCompleteArgs : EventArgs
	{
		public DataTable Results;
		public string Message;

		public FactSearchCompleteArgs(DataTable results, string message)
		{
			Results = results;
			Message = message;
		}
	}
}
