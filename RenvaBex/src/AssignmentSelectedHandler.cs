using System.Data;

namespace RenvaBex
{
    /// <summary>
    /// Fires whenever the user selects an assignment in the assignments folder.
    /// </summary>
    public delegate void AssignmentSelectedHandler(object sender, DataRow assignment);
}
