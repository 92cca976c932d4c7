using System.Windows.Forms;

namespace RenvaBex.MenuContext
{
    /// <summary>
    /// The default value 0 is SaveChanges. Both members are checked through IsActionEnabled before
    /// SaveChanges or DiscardChanges is called.
    /// </summary>
    public enum SaveChangesActions { SaveChanges = 0, DiscardChanges  };

    /// <summary>
    /// This interface is used to service save-changes actions (save and discard).
    /// </summary>
    public interface ISaveChangesActionConsumer
    {
        /// <returns>Returns true if save-changes actions are enabled</returns>
        bool IsActionEnabled(SaveChangesActions action);

        /// <summary>
        /// ConfirmSaveOrDiscardChanges prompts only when this is true. It is settable so callers
        /// can mark or clear pending edits.
        /// </summary>
        bool HasUnsavedChanges { get; set; }

        /// <summary>
        /// Allows the user to save pending modifications.
        /// </summary>
        /// <returns>True if successful, false otherwise.</returns>
        bool SaveChanges();

        /// <summary>
        /// Allows the user to discard changes.
        /// </summary>
        bool DiscardChanges();

        /// <summary>
        /// If this control has HasUnsavedChanges = true, prompt the user to discard or save before rollover.
        /// </summary>
        /// <returns>DialogResult.No if setting or changes were discarded and it's ok to continue.
        /// DialogResult.Yes if the user wants to save and return, DialogResult.Cancel if user cancels operation.</returns>
        DialogResult ConfirmSaveOrDiscardChanges();

        /// <summary>
        /// Fires whenever the enabled status of the actions provided by this interface may have changed.
        /// </summary>
        event MenuContextChangedHandler MenuContextChanged;
    }
}
