/*
 * A fixed-size modal dialog that asks for a row count and a column count for a new table. The
 * constructor builds two labelled spinners, each starting at 2 with a minimum of 1, and OK and
 * Cancel buttons whose DialogResult closes the form. The caller shows the form, checks the result,
 * and then reads Rows and Columns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EVRIREN
{
	/// <summary>
	/// Asks for the number of rows and columns of a new table.
	/// </summary>
	public class frmInsertTable : System.Windows.Forms.Form
	{
		private System.Windows.Forms.NumericUpDown numRows;
		private System.Windows.Forms.NumericUpDown numColumns;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public frmInsertTable()
		{
			System.Windows.Forms.Label lblRows = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblColumns = new System.Windows.Forms.Label();
			this.numRows = new System.Windows.Forms.NumericUpDown();
			this.numColumns = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			lblRows.SetBounds(12, 14, 70, 20);
			lblRows.Text = "&Rows:";
			this.numRows.SetBounds(90, 12, 60, 20);
			this.numRows.Name = "numRows";
			// A minimum of 1 means Rows is never zero. The default NumericUpDown maximum of 100
			// still caps the count.
			this.numRows.Minimum = 1;
			this.numRows.Value = 2;
			lblColumns.SetBounds(12, 40, 70, 20);
			lblColumns.Text = "&Columns:";
			this.numColumns.SetBounds(90, 38, 60, 20);
			this.numColumns.Name = "numColumns";
			this.numColumns.Minimum = 1;
			this.numColumns.Value = 2;
			// When the form is shown modally, clicking this button closes it with OK, so no click
			// handler is needed.
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.SetBounds(12, 72, 75, 23);
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.SetBounds(93, 72, 75, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "Cancel";
			this.Controls.AddRange(new Control[] { lblRows, this.numRows, lblColumns, this.numColumns, this.btnOK, this.btnCancel });
			// Enter triggers OK and Escape triggers Cancel.
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(180, 106);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmInsertTable";
			this.Text = "Insert Table";
		}

		public int Rows
		{
			// The decimal is cast to int. With the default of zero decimal places the value is
			// always whole, so nothing is lost.
			get { return (int)numRows.Value; }
		}

		public int Columns
		{
			get { return (int)numColumns.Value; }
		}
	}
}
