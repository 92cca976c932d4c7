/*
 * Collects the validators for a form and, on Validate, gathers all their messages into one message
 * box, returning whether the form passed. GetErrors walks the validators in the order they were
 * added. Validate punctuates each message and picks a singular or plural title.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace CalvaZo.Validation
{
	public class FormsValidator {

		public ArrayList validators_;
		public string errorBoxTitle_;

		public FormsValidator() {
			validators_=new ArrayList();
			ErrorBoxTitle="Incomplete or invalid form";
		}

		public void AddValidator(IValidator validator) {
			validators_.Add(validator);
		}


		public string ErrorBoxTitle {
			get {
				return errorBoxTitle_;
			}
			set {
				errorBoxTitle_=value;
			}
		}

		public bool Validate() {
			try {
				StringCollection errors=GetErrors();

				if (errors.Count>0) {

					// now add a trailing fullstop to all errors
					StringCollection punctuatedErrors=new StringCollection();

					foreach (string error in errors) {
						// Trailing full stops are stripped before one is added, so "Name is too
						// short..." becomes "Name is too short.".
						punctuatedErrors.Add(error.TrimEnd('.')+".");
					}

					MessageBox.Show("Please complete the following information:\n\n" + StringUtils.CreateStringWithNewlines(punctuatedErrors, " * "),
						errors.Count>1?ErrorBoxTitle.Replace("(s)","s"):ErrorBoxTitle.Replace("(s)",""));

					return false;
				} else {
					return true;
				}

			} catch (Exception e) {
				ErrorReportForm.ShowDialog(string.Empty, e);
				// A failure while validating counts as an invalid form.
				return false;
			}
		}

		public StringCollection GetErrors() {
			StringCollection errorsCollected=new StringCollection();

			try {
				foreach (IValidator control in validators_) {
					// Each read of Errors rebuilds the messages. Null entries become "<other
					// error>", and an exception keeps the errors gathered before it plus one "<other error>".
					if (control.Errors!=null) {
						foreach (string error in control.Errors) {
							errorsCollected.Add(error==null?"<other error>":error);
						}
					}
				}
			} catch (Exception e) {
				ErrorReportForm.ShowDialog(string.Empty, e);
				errorsCollected.Add("<other error>");
			}

			return errorsCollected;
		}
		
	}
}
