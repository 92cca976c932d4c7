/*
 * Extender provider that gives text boxes Enabled and SearchMode properties. For the enabled box,
 * it shows an AuthorsPopupList while the caret is in the last entry of a semicolon-separated list.
 * SetEnabled(true) hooks the box's KeyDown and creates the single popup list; each key press then
 * decides from the caret position whether the popup is shown or hidden. Both properties are held
 * in single fields, so every extended control reports the same values and the obj argument is
 * ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalvaZo;

namespace BelreLix
{
	/// <summary>
	/// Summary description for AuthorListController.
	/// </summary>
	[ProvideProperty("Enabled", typeof(TextBoxBase)),
    ProvideProperty("SearchMode", typeof(TextBoxBase))]
    public class AuthorListController :System.ComponentModel.Component,System.ComponentModel.IExtenderProvider
	{
        private bool enabled_ = false;

        /// <summary>
        /// Created by the first SetEnabled(true); a second call throws, and the error is reported
        /// instead of raised.
        /// </summary>
        private AuthorsPopupList popupList_=null;

        private bool searchMode_ = false;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Adding itself to the container lets the container dispose this component along with its
        /// owner.
        /// </summary>
        public AuthorListController(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}
        public AuthorsPopupList PopupList { get {return this.popupList_;} }
		public AuthorListController()
		{
			InitializeComponent();
		}
		//provideExtender setter

        public void SetEnabled(object obj, bool enabled)
        {
            try
            {
                enabled_ = enabled;

                if(enabled)
                {
                    TextBoxBase textBox=(TextBoxBase) obj;
                    textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(textBox_KeyDown);

                    if(popupList_!=null)throw new Exception("Cant set popuplist more that once");

                    popupList_ = new AuthorsPopupList(textBox);
                }
            }
            catch(Exception exp)
            {
                ErrorReportForm.ShowDialog(exp.Message, exp);
            }

            
        }

        public void SetSearchMode(object obj, bool enabled)
        {
            searchMode_ = enabled;
        }
        //provideExtender getter
        public bool GetEnabled(object obj)
        {
            return enabled_ ;
        }
        public bool GetSearchMode(object obj)
        {
            return searchMode_;
        }
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		//IExtenderProvdier members. Which controls get properties.

        public bool CanExtend(object extendee)
        {

            return (extendee is TextBoxBase); // Only TextBoxes can have this extended property...

        }




        private void textBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {               
                if (e.KeyCode == Keys.Escape) 
                {            
                    return;
                }
        
                TextBoxBase textBox= (TextBoxBase) sender;

                // Modifier keys pressed on their own leave the popup as it is.
                if(e.KeyCode==Keys.ControlKey || e.KeyCode==Keys.ShiftKey || e.KeyCode==Keys.Menu)
                {
                    return;
                }
        
                // Find lastIndex of semi-colon
                int txtBoxLength = textBox.Text.IndexOf(";") != -1 ?
                                                    textBox.Text.LastIndexOf(";") + 1 :
                                                    0;
        		
                if (textBox.SelectionStart >= txtBoxLength)  
                {                        
                    if (!popupList_.PopupControl.IsShowing())
                    {            	
                        popupList_.PopupControl.ParentControl= (Control) textBox;
                        // The popup takes the text box's width and is placed 2 pixels below the
                        // box's parent. The parent's location is in grandparent coordinates, so
                        // the grandparent converts it to screen coordinates; the box must have
                        // both a parent and a grandparent.
                        popupList_.PopupControl.Size=new Size(textBox.Width, popupList_.PopupControl.Height);                        popupList_.PopupControl.ShowPopup
                            (textBox.Parent.Parent.PointToScreen(new System.Drawing.Point(textBox.Parent.Location.X,textBox.Parent.Bottom+2)));
                        // Search mode is copied into the popup list each time it is opened, so a
                        // change made while it is open applies from the next opening.
                        popupList_.SearchMode=searchMode_;
                    }        		
                    // Focus goes back to the text box so typing continues there after the popup
                    // appears.
                    textBox.Focus();
                }                
                else if (popupList_.PopupControl.IsShowing())
                {     
                    popupList_.PopupControl.HidePopup();
                }               
            }
            catch(Exception main_exp)
            {
                ErrorReportForm.ShowDialog(main_exp.Message, main_exp);
            }
        }

        private void txtBox_SizeChanged(object sender, System.EventArgs e)
        {
            try
            {               
                if(((Control)sender).Width!=popupList_.Width)
                {
                    popupList_.Width=((Control)sender).Width;
                }
            }
            catch(Exception exp)
            {
                ErrorReportForm.ShowDialog(exp.Message, exp);
            }
        }
	}
}
