/*
 * Opens, saves or starts an outline from a template file, and exposes its current file name and
 * assignment key.
 */
namespace CalvaZo
{
    public interface IOutlinerForm
    {
        void OpenOutline(string filename);
        void NewOutlineFromTemplate(string filename);
        void SaveOutlineToFile(string fileName);
        string CurrentFilename { get; set; } 
        int CurrentAssignmentKey { get; set; }
    }
}
