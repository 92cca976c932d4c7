namespace RenvaBex
{
    /// <summary>
    /// Class Editor Editing Mode
    /// </summary>
    public enum ClassEditorEditingMode { Editing, Adding }
}
