/*
 * Holds form handlers for three actions: sending selected facts into the outline, putting the
 * cursor into the node editor's text, and accepting only ".seo" files from the open dialog.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using CalvaZo;
using AlroNor;
using FenveRix;
using BelreLix;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes.Operations;

    namespace ZalriVio
{
	public partial class OutlinerForm : Form, IOutlinerForm, IElneDorDocument
	{
		/// <summary>
		/// Each selected row is exported on its own, going through the same searchForm_FactExported
		/// path a search export uses, with the row's citations attached.
		/// </summary>
		private void OnInsertFactClicked(object sender, EventArgs e)
		{
			foreach (DataRow row in SelectedFacts)
			{
				ExportedDataCollection dataCollection = new ExportedDataCollection();
				// Label and description are joined with one space, so label "A1" and description
				// "Intro" become "A1 Intro".
				dataCollection.Add(new ExportedData(row["Label"].ToString() + " " + row["Description"].ToString(), true));

				// Convert.ToInt32 throws if the row's Id is not convertible to a whole number,
				// which stops the remaining rows.
				AlroNor.AlroNorSetTM.biblioDataTable dataTable = new BiblioDB().GetCitationsForFact(Convert.ToInt32(row["Id"]));

				DataExportedArgs args = new DataExportedArgs(dataCollection);
				args.AssociatedCitations = dataTable;
				searchForm_FactExported(this, args);
			}
		}

		private void TextControl_Click(object sender, EventArgs e)
		{
			if( this.treeOutline != null )
			{
				// The in-place editor is opened first, so the selected text control belongs to the
				// active editor.
				this.treeOutline.ShowEditor();
				this.outlineElementEditor.TextControl.Select();
			}
		}

		private void OnOpenFileDialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The check ignores case, so a file ending in ".SEO" is accepted as well; any other
			// extension keeps the dialog open.
			if( !openFileDialog.FileName.EndsWith(".seo", StringComparison.OrdinalIgnoreCase) )
			{
				e.Cancel = true;
			}
		}
    }
}
