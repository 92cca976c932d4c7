namespace RenvaBex
{
    /// <summary>
    /// Root image index list.
    /// </summary>
    public enum OrgCenterTreeImages { TermImage, Folder, Class = Folder, Assignment = 3, Notes }
}
