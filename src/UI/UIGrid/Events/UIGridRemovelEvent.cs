/*
 * Names an icon for UIGridManager to take out of its list and destroy; that handler leaves the
 * layout table as it is.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.UI.UIGrid.TouchInput;

namespace LanroTra.UI.UIGrid.Events
{
    public class UIGridRemovelEvent : CustomEvent
    {
        public UIGridObject UIGridObject;

        public static UIGridRemovelEvent Create(UIGridObject uiGridObject)
        {
            var uIGridRemovelEvent = new UIGridRemovelEvent()
            {
                UIGridObject = uiGridObject
            };
            EventManager.Send(uIGridRemovelEvent);
            return uIGridRemovelEvent;
        }
    }
}
