namespace RenvaBex
{
    /// <summary>
    /// Called whenever an assignments folder item has been (singly) selected in the organization tree.
    /// </summary>
    public delegate void AssignmentsFolderSelectedHandler(object sender, AssignmentsFolderSelectedArgs assignmentsFolder);
}
