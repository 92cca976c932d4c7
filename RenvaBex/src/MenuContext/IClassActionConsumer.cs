namespace RenvaBex.MenuContext
{
	/// <summary>
	/// There is no None member, so the default value 0 is NewClass. An uninitialised ClassActions
	/// field therefore asks about NewClass, not about no action.
	/// </summary>
	public enum ClassActions { NewClass = 0, EditClass, DeleteClass };

    /// <summary>
    /// This interface is used to service class type actions (new, edit, etc.).
    /// </summary>
    public interface IClassActionConsumer
    {
        /// <returns>Returns true if class actions are enabled</returns>
        bool IsActionEnabled(ClassActions action);

        /// <summary>
        /// Creates a new class in the UI (does not save to the database).
        /// </summary>
        /// <returns>True if new class UI was successfully created.</returns>
        bool NewClass();

		/// <summary>
		/// Allows the user to edit existing classes based on which they have selected.
		/// </summary>
		/// <returns>True if successful, false otherwise.</returns>
		bool EditClass();

		/// <summary>
		/// Allows the user to delete existing classes based on which they have selected.
		/// </summary>
		/// <returns>True if successful, false otherwise.</returns>
		bool DeleteClass();

        /// <summary>
        /// Fires whenever the enabled status of the actions provided by this interface may have changed.
        /// </summary>
        event MenuContextChangedHandler MenuContextChanged;
    }
}
