namespace RenvaBex
{
    /// <summary>
    /// Called whenever a class is saved to the database.
    /// </summary>
    public delegate void ClassEditCompleteHandler(object sender, int classID);
}
