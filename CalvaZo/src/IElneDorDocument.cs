/*
 * Lets an assignment be tied to a document by its key, and declares the handler for added
 * controls.
 */
namespace CalvaZo
{
    public interface IElneDorDocument
    {
        void AssociateAssignment(int assignmentKey);
    }

    public delegate void NewControlAddedHandler(object sender, NewControlEventArgs args);
}
