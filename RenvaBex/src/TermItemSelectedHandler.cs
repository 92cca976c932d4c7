namespace RenvaBex
{
    /// <summary>
    /// Called whenever a TermItem has been selected on the organization tree.
    /// </summary>
    public delegate void TermItemSelectedHandler(object sender, TermItemSelectedArgs item);
}
