namespace LanroTra.Systems.Menus
{
    /// <summary>
    /// A button of an IMenu; it is handed back so the menu can remove it again.
    /// </summary>
    public interface IButton
    {
    }
}
