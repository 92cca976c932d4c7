namespace RenvaBex
{
    /// <summary>
    /// Called whenever a class item has been selected on the organization tree.
    /// </summary>
    public delegate void ClassItemSelectedHandler(object sender, ClassItemSelectedArgs item);
}
