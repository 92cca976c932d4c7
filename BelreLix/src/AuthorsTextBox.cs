/*
 * Multiline text box that raises a plain Enter as a KeyDown event instead of processing it, so
 * KeyDown handlers such as AuthorListController's see it.
 */
using System;
using System.Windows.Forms;

using CalvaZo;

namespace BelreLix
{
	/// <summary>
	/// Summary description for AuthorsTextBox.
	/// </summary>
	public class AuthorsTextBox : System.Windows.Forms.TextBox
	{
		public AuthorsTextBox()
		{
		}

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            try
            {
                // keyData includes modifier bits, so only Enter with no Shift, Ctrl or Alt
                // matches; returning true marks it handled and no line break is inserted.
                if(keyData == Keys.Enter) 
                {
                    this.OnKeyDown(new KeyEventArgs(keyData));
                    return true;
                }
            }

            catch(Exception exp)
            {
                ErrorReportForm.ShowDialog(exp.Message, exp);
            }
            return base.ProcessCmdKey(ref msg,keyData);
        }
	}
}
