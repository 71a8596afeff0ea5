using LanroTra.Systems.EventSystem;
using LanroTra.UI.UIGrid.Buttons;

namespace LanroTra.UI.UIGrid.Events
{
    /// <summary>
    /// Announces a ButtonManager to listeners, and whether its buttons are shown. Sending happens
    /// inside Create.
    /// </summary>
    public class ButtonsActiveEvent : CustomEvent
    {
        public ButtonManager ButtonManager { get; private set; }
        public bool IsActive => ButtonManager.IsActive;

        public static ButtonsActiveEvent Create(ButtonManager buttonManager)
        {
            var buttonsActiveEvent = new ButtonsActiveEvent()
            {
                ButtonManager = buttonManager
            };
            EventManager.Send(buttonsActiveEvent);
            return buttonsActiveEvent;
        }
    }
}
