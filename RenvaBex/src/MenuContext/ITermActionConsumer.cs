namespace RenvaBex.MenuContext
{
	/// <summary>
	/// Term menu actions.
	/// </summary>
	public enum TermActions { AddTerm = 0, DeleteTerm, EditTerm };

	/// <summary>
	/// This interface is used to service term type actions (add, edit and delete).
	/// </summary>
	public interface ITermActionConsumer
	{
		/// <returns>Returns true if term actions are enabled</returns>
		bool IsActionEnabled(TermActions action);

		/// <summary>
		/// Matches TermActions.EditTerm. NewTerm matches TermActions.AddTerm. The enum order is
		/// Add, Delete, Edit, which differs from the other action enums.
		/// </summary>
		bool EditTerm();

		/// <summary>
		/// Allows a term to be added by the consumer.
		/// </summary>
		/// <returns>True if successful, false otherwise.</returns>
		bool NewTerm();

		/// <summary>
		/// Allow a term to be deleted by the consumer.
		/// </summary>
		/// <returns>True if successful, false otherwise.</returns>
		bool DeleteTerm();

		/// <summary>
		/// Fires whenever the enabled status of the actions provided by this interface may have changed.
		/// </summary>
		event MenuContextChangedHandler MenuContextChanged;
	}
}
