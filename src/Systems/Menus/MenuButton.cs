using UnityEngine;

namespace LanroTra.Systems.Menus
{
    /// <summary>
    /// Marks a button GameObject made by a Menu.
    /// </summary>
    public class MenuButton : MonoBehaviour, IButton
    {
    }
}
