namespace RenvaBex
{
    /// <summary>
    /// Called when the ClassHome's selected tab changes
    /// </summary>
    public delegate void ClassHomeSelectedTabChanged(object sender, ClassHomeTabs tab);
}
