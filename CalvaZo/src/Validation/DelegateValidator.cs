using System.Collections.Specialized;

namespace CalvaZo.Validation {

	// this validator allows any arbitrary validation to be specified by a user supplied delegate
	public class DelegateValidator : IValidator {

		private ValidatorDelegate delegate_;

		public DelegateValidator(ValidatorDelegate vDelegate) {
			delegate_=vDelegate;
		}

		public bool IsValid {
			get {
				return (Errors.Count==0);
			}
		}

		public StringCollection Errors {
			get {
				// Invoked with no arguments on every read, so IsValid runs the delegate again; it
				// must return a StringCollection.
				return (StringCollection) delegate_.DynamicInvoke(new object[0]);
			}
		}
	}
}
