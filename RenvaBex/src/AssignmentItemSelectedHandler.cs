namespace RenvaBex
{
    /// <summary>
    /// Called whenever an assignment item has been selected on the organization tree.
    /// </summary>
    public delegate void AssignmentItemSelectedHandler(object sender, AssignmentItemSelectedArgs item);
}
