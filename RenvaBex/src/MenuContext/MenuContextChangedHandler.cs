namespace RenvaBex.MenuContext
{
    /// <summary>
    /// Called whenever the MenuContext enabled status may have changed for tools on the tool bar.
    /// </summary>
    public delegate void MenuContextChangedHandler(object sender, MenuContextChangedArgs args);
}
