/*
 * Base for validators that check one form control. It holds the settings subclasses read when
 * building Errors: a friendly name used in messages, an optional minimum length, and whether empty
 * input is allowed. Subclasses supply Errors and IsValid; the shown subclasses derive IsValid from
 * Errors being empty.
 */
using System.Collections.Specialized;
using System.Windows.Forms;
using CalvaZo;
using AlroNor;
using AlroNor.NullableTypes;

namespace CalvaZo.Validation
{
    abstract public class AbstractControlValidator : IValidator
    {

        //-------------------- Protected fields ----------------------------------------------------

        protected NullableInt32 minLength_;
        /// <summary>
        /// Defaults to false, so a new validator rejects empty input until IsNullable is set to
        /// true.
        /// </summary>
        protected bool nullable_;

        // friendlyname is the name on the form, and will be used when reporting errors
        protected string friendlyName_;

        //-------------------- Public properties ---------------------------------------------------

        public string FriendlyName
        {
            get
            {
                return friendlyName_;
            }
            set
            {
                friendlyName_ = value;
            }
        }

        /// <summary>
        /// A null value means no minimum; subclasses compare it with the control's text length.
        /// </summary>
        public NullableInt32 MinLength
        {
            get
            {
                return minLength_;
            }
            set
            {
                minLength_ = value;
            }
        }

        public bool IsNullable
        {
            get
            {
                return nullable_;
            }
            set
            {
                nullable_ = value;
            }
        }



        //-------------------- Constructors --------------------------------------------------------

        public AbstractControlValidator(string friendlyName)
        {
            FriendlyName = friendlyName;
        }

        //-------------------- Abstract methods ----------------------------------------------------

        // like the IValidator abstract methods, repeated here for convenience

        abstract public bool IsValid
        {
            get;
        }

        abstract public StringCollection Errors
        {
            get;
        }
    }

}
