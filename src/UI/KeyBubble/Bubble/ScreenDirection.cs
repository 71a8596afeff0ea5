/*
 * Lists the four screen directions; Up comes first, so it is the default value.
 */
namespace LanroTra.UI.KeyBubble.Bubble
{
    public enum ScreenDirection
    {
        Up,
        Down,
        Left,
        Right
    }
}
