/*
 * Hands a new icon to UIGridManager, which appends it to its icon list and rebuilds the whole
 * layout; the field stays publicly writable.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.UI.UIGrid.TouchInput;

namespace LanroTra.UI.UIGrid.Events
{
    public class UIGridAddEvent : CustomEvent
    {
        public UIGridObject UIGridObject;

        public static UIGridAddEvent Create(UIGridObject uiGridObject)
        {
            var uIGridAddEvent = new UIGridAddEvent()
            {
                UIGridObject = uiGridObject
            };
            EventManager.Send(uIGridAddEvent);
            return uIGridAddEvent;
        }
    }
}
