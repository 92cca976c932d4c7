namespace RenvaBex
{
    /// <summary>
    /// Called whenever a term is saved to the database.
    /// </summary>
    public delegate void TermAddedHandler(object sender, int termID);
}
