using LanroTra.Systems.EventSystem;
using LanroTra.UI.UIGrid.Buttons;

namespace LanroTra.UI.UIGrid.Events
{
    /// <summary>
    /// Announces a ButtonManager to listeners. Dispatch happens inside Create.
    /// </summary>
    public class ButtonsActiveEvent : CustomEvent
    {
        public ButtonManager ButtonManager { get; private set; }

        public static ButtonsActiveEvent Create(ButtonManager buttonManager) => new ButtonsActiveEvent()
        {
            ButtonManager = buttonManager
        }.Dispatch();
    }
}
