namespace RenvaBex.MenuContext
{
    /// <summary>
    /// None is 0, so a default or unset AssignmentActions value means no action. AddAssignment,
    /// EditAssignment and DeleteAssignment follow as 1, 2 and 3. Pass these values to
    /// IsActionEnabled before calling the matching method.
    /// </summary>
    public enum AssignmentActions { None = 0, AddAssignment, EditAssignment, DeleteAssignment };

    /// <summary>
    /// This interface is used to service assignment actions.
    /// </summary>
    public interface IAssignmentActionConsumer
    {
        /// <returns>Returns true if assignment actions are enabled</returns>
        bool IsActionEnabled(AssignmentActions action);

        /// <summary>
        /// Creates a new assignment record in the UI (does not save to the database).
        /// </summary>
        /// <returns>True if new assignment UI was successfully created.</returns>
        bool NewAssignment();

        /// <summary>
        /// Allows the user to edit the selected assignment.
        /// </summary>
        /// <returns>True if editing is allowed, false otherwise.</returns>
        bool EditAssignment();

        /// <summary>
        /// Allows the user to delete existing assignments based on which they have selected.
        /// </summary>
        /// <returns>True if successful, false otherwise.</returns>
        bool DeleteAssignment();

        /// <summary>
        /// Fires whenever the enabled status of the actions provided by this interface may have changed.
        /// </summary>
        event MenuContextChangedHandler MenuContextChanged;
    }
}
