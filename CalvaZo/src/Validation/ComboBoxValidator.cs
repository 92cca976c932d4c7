/*
 * Validates the text of either a ComboBox or a Syncfusion ComboBoxAdv, whichever the constructor
 * received, against the base class's empty-input and minimum-length settings. Errors rebuilds the
 * list on every read, and IsValid is true exactly when that list is empty.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using CalvaZo;
using AlroNor;
using AlroNor.NullableTypes;

namespace CalvaZo.Validation
{

	public class ComboBoxValidator : AbstractControlValidator {

		private ComboBox comboBox_;
		private ComboBoxAdv comboBoxAdv_;
		
		public ComboBoxValidator(ComboBox comboBox, string friendlyName) : base(friendlyName) {
			comboBox_=comboBox;
		}

		public ComboBoxValidator(ComboBoxAdv comboBox, string friendlyName) : base(friendlyName) {
			comboBoxAdv_=comboBox;
		}
		
		public override bool IsValid {
			get {
				return Errors.Count==0;
			}
		}

		private string Value{
			get{
				if (comboBox_!=null)        { return comboBox_.Text; }
				if (comboBoxAdv_!=null)		{ return comboBoxAdv_.Text; }
				throw new Exception("Couldnt find value");
			}
		}


		// doesnt support the IsNullable logic
		public bool IsNull {
			get {
				return (Value.Trim()=="");
			}
		}


		public override StringCollection Errors {
			get {
				StringCollection errors=new StringCollection();

				try {
					// Blank means whitespace only, so "  " counts as empty, while the length check
					// uses the untrimmed text. An exception shows the dialog and returns the
					// errors gathered so far.
					if(IsNull && !IsNullable)
						errors.Add(FriendlyName + " must have a value");
					else if (MinLength!=null && ((int) MinLength)>Value.Length)
						errors.Add(FriendlyName + " is too short");
				} catch (Exception e) {
					ErrorReportForm.ShowDialog(string.Empty, e);
				}	

				return errors;
			}
		}
	}
}
