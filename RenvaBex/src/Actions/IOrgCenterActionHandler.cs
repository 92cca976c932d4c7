using System.Windows.Forms;

namespace RenvaBex.Actions
{
    /// <summary>
    /// Used to delegate back to the main form certain action handling (like popups).
    /// </summary>
    public interface IOrgCenterActionHandler
    {
        /// <summary>
        /// Returns true if the main form handled the action.
        /// </summary>
        bool PerformAction(OrgCenterAction action);
    }

    public enum OrgCenterRecordActionType { New, View, Delete, Edit, Popup }
    public enum OrgCenterRecordType { Term, Class, ClassNote, ClassNotesList, Assignment, AssignmentsList }

    /// <summary>
    /// Passes an action to be performed, for example to IOrgCenterActionHandler.PerformAction.
    /// </summary>
    public delegate void PerformActionDelegate(object sender, OrgCenterAction action);

}
