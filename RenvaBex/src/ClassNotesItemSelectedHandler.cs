namespace RenvaBex
{
    /// <summary>
    /// Called whenever a class notes item has been selected on the organization tree.
    /// </summary>
    public delegate void ClassNotesItemSelectedHandler(object sender, ClassNotesItemSelectedArgs notesItem);
}
