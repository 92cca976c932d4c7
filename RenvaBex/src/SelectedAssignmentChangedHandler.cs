/*
 * Delegate signature passing the sender and an integer assignment key.
 */
namespace RenvaBex
{
    public delegate void SelectedAssignmentChangedHandler(object sender, int assignmentKey);
}
