/*
 * Validates a TextBoxBase's text against the base class's empty-input and minimum-length settings,
 * with IsValid true exactly when Errors is empty.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using CalvaZo;
using AlroNor.NullableTypes;

namespace CalvaZo.Validation
{
	public class TextBoxValidator : CalvaZo.Validation.AbstractControlValidator {

		private System.Windows.Forms.TextBoxBase textBox_;

		public TextBoxValidator(TextBoxBase textField, string friendlyName) : base(friendlyName) {
			textBox_=textField;
		}

		public bool IsNull {
			get {
				return(textBox_.Text.Trim()=="");
			}
		}

		public override bool IsValid {
			get {
				return Errors.Count==0;
			}
		}

		public override StringCollection Errors {
			get {
				StringCollection errors=new StringCollection();

				try {			
					if(IsNull && !IsNullable)
						errors.Add(FriendlyName + " must have a value");
					else if (!IsNull && MinLength!=null && ((int) MinLength)>textBox_.Text.Length) {
						errors.Add("'" + FriendlyName + "' is too short");
					}
				} catch (Exception e) {
					ErrorReportForm.ShowDialog(string.Empty, e);
				}	
				return errors;
			}
		}
	}
}
