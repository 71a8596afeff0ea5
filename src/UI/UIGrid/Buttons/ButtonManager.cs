using LanroTra.UI.UIGrid.Events;
using UnityEngine;

namespace LanroTra.UI.UIGrid.Buttons
{
    /// <summary>
    /// A set of on-screen buttons; while it is shown, taps go to its buttons and not to the fridge.
    /// It announces itself whenever it is shown or hidden.
    /// </summary>
    public class ButtonManager : MonoBehaviour
    {
        public bool IsActive => isActiveAndEnabled;

        private void OnEnable()
        {
            ButtonsActiveEvent.Create(this);
        }

        private void OnDisable()
        {
            ButtonsActiveEvent.Create(this);
        }
    }
}
