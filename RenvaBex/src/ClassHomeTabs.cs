namespace RenvaBex
{
    /// <summary>
    /// List of possible tabs for the ClassHome control.
    /// </summary>
    public enum ClassHomeTabs { Summary, ClassNotes, AssignmentHome, SelectedAssignment, ClassSetup, NotesEditor }
}
