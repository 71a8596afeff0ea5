/*
 * Carries no data; Create sends a new instance and returns it, so listeners learn only that it
 * happened.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.UI.UIGrid.Events
{
    public class UndoButtonRewardedVideoSuccessEvent : CustomEvent
    {
        public static UndoButtonRewardedVideoSuccessEvent Create()
        {
            var created = new UndoButtonRewardedVideoSuccessEvent();
            EventManager.Send(created);
            return created;
        }
    }
}
