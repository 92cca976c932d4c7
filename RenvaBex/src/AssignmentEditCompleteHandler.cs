namespace RenvaBex
{
    /// <summary>
    /// Called whenever an assignment is saved to the database.
    /// </summary>
    public delegate void AssignmentEditCompleteHandler(object sender, int assignmentID);
}
