/*
 * Names one clicked icon; UIGridManager then lowers that icon's count and updates its label, and
 * at zero hides the icon and lays out the grid again after 0.3 s.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.UI.UIGrid.TouchInput;

namespace LanroTra.UI.UIGrid.Events
{
    public class ToggleClickedEvent : CustomEvent
    {
        public UIGridObject UIGridObject { get; private set; }

        public static ToggleClickedEvent Create(UIGridObject uiGridObject)
        {
            var toggleClickedEvent = new ToggleClickedEvent()
            {
                UIGridObject = uiGridObject
            };
            EventManager.Send(toggleClickedEvent);
            return toggleClickedEvent;
        }
    }
}
