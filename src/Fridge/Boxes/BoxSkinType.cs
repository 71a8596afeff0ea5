/*
 * Lists three box skin variants. Default is 0, so an unset field reads as Default.
 */
namespace LanroTra.Fridge.Boxes
{
    public enum BoxSkinType
    {
        Default,
        Open,
        SemiOpen,
    }
}
