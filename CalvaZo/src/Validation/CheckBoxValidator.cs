/*
 * Checks a group of check boxes against a CheckBoxValidatorRule and reports one fixed message when
 * the rule fails. The constructors store the boxes, rule and message. Every read of IsValid
 * recounts the checked boxes, and Errors calls IsValid, so results always reflect the boxes'
 * current state.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace CalvaZo.Validation {

	public class CheckBoxValidator : IValidator {

		private ArrayList checkBoxes_;
		private CheckBoxValidatorRule checkBoxValidatorRule_;
		private string errorMessageOnFail_;


		protected CheckBoxValidator() {
			checkBoxes_=new ArrayList();
		}

		public CheckBoxValidator(CheckBox checkbox, CheckBoxValidatorRule rule, string errorMessage) : this() {
			checkBoxes_.Add(checkbox);
			CheckBoxValidatorRule=rule;
			errorMessageOnFail_=errorMessage;
		}

		public CheckBoxValidator(CheckBox[] checkbox, CheckBoxValidatorRule rule, string errorMessage) : this() {
			checkBoxes_.AddRange(checkbox);
			CheckBoxValidatorRule=rule;
			errorMessageOnFail_=errorMessage;

		}

		public CheckBoxValidatorRule CheckBoxValidatorRule {
			get {
				return checkBoxValidatorRule_;
			}
			set {
				checkBoxValidatorRule_=value;
			}
		}


		public int NumberOfBoxesChecked {
			get {
				int numberChecked=0;
				foreach (object box in checkBoxes_) {

					if (box is CheckBox) {
						numberChecked+=((CheckBox) box).Checked?1:0;
					} else {
						throw new Exception("Unrecognized checkbox type of " + box.GetType());
					}
				}
				return numberChecked;
			}
		}

		public bool IsValid {
			get {
				CheckBoxValidatorRule rule=CheckBoxValidatorRule;

				// Only AtLeastOneChecked is handled. For example, three boxes with one checked
				// give a count of 1 and pass. Any other rule value throws, and Errors lets that
				// exception through because it has no catch.
				switch (rule) {

					case(CheckBoxValidatorRule.AtLeastOneChecked) :
						return (NumberOfBoxesChecked>=1);

					default:
						throw new Exception("Unrecognized rule of " + CheckBoxValidatorRule);
				}
			}
		}

		public StringCollection Errors {
			get {
				// Returns a new collection on each read, holding either the single stored message
				// or nothing.
				if (!IsValid) {
					StringCollection errors=new StringCollection();
					errors.Add(errorMessageOnFail_);
					return errors;
				} else {
					return new StringCollection();
				}
			}
		}
	}
}
