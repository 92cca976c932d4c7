// Stand-in for Syncfusion Essential Studio Windows Forms controls (Syncfusion.Styles), written
// from the suite's callers: how a style is applied to cells, and the dialog that edits a style
// object's properties.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Styles
{
	/// <summary>Override keeps the properties the new style leaves unset; Replace drops them.</summary>
	public enum StyleModifyType
	{
		Override,
		Replace
	}

	/// <summary>
	/// A dialog that edits the public properties of a style object in a property grid, with OK,
	/// Cancel and Apply buttons (Apply's Click is left to the caller).
	/// </summary>
	public class StyleInfoForm : Form
	{
		private readonly PropertyGrid propertyGrid_;
		private readonly Button okButton_;
		private readonly Button cancelButton_;
		private readonly Button applyButton_;

		public StyleInfoForm(object style)
		{
			Text = "Style";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 420);
			ShowInTaskbar = false;

			propertyGrid_ = new PropertyGrid();
			propertyGrid_.SelectedObject = style;
			propertyGrid_.SetBounds(8, 8, 344, 364);
			propertyGrid_.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			okButton_ = new Button();
			okButton_.Text = "OK";
			okButton_.DialogResult = DialogResult.OK;
			okButton_.SetBounds(116, 384, 75, 25);
			okButton_.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			cancelButton_ = new Button();
			cancelButton_.Text = "Cancel";
			cancelButton_.DialogResult = DialogResult.Cancel;
			cancelButton_.SetBounds(197, 384, 75, 25);
			cancelButton_.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			applyButton_ = new Button();
			applyButton_.Text = "Apply";
			applyButton_.SetBounds(278, 384, 75, 25);
			applyButton_.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			Controls.Add(propertyGrid_);
			Controls.Add(okButton_);
			Controls.Add(cancelButton_);
			Controls.Add(applyButton_);
			AcceptButton = okButton_;
			CancelButton = cancelButton_;
		}

		public Button ApplyButton
		{
			get { return applyButton_; }
		}
	}
}
