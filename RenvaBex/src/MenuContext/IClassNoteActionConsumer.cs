namespace RenvaBex.MenuContext
{
	/// <summary>
	/// The default value 0 is NewClassNote, so an unset field means NewClassNote. This set has no
	/// edit action, and both NewClassNote overloads share the NewClassNote flag.
	/// </summary>
	public enum ClassNoteActions { NewClassNote = 0, DeleteClassNote };

    /// <summary>
    /// This interface is used to service class note actions (new, delete).
    /// </summary>
    public interface IClassNoteActionConsumer
    {
        /// <returns>Returns true if class note actions are enabled</returns>
        bool IsActionEnabled(ClassNoteActions action);

        /// <summary>
        /// Creates a new class note record in the UI (does not save to the database).
        /// </summary>
        /// <returns>True if new class note UI was successfully created.</returns>
        bool NewClassNote();

		/// <summary>
		/// Creates a new class note record with the given notes in the UI (does not save to the database).
		/// </summary>
		/// <returns>True if new class note UI was successfully created.</returns>
		bool NewClassNote(string notes);

		/// <summary>
		/// Allows the user to delete the currently shown note.
		/// </summary>
		/// <returns>True if successful, false otherwise.</returns>
		bool DeleteClassNote();

        /// <summary>
        /// Fires whenever the enabled status of the actions provided by this interface may have changed.
        /// </summary>
        event MenuContextChangedHandler MenuContextChanged;
    }
}
