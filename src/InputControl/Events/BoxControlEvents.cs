using LanroTra.Fridge.Boxes;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.InputControl.Events
{
    public class BoxControlInputEvent : CustomEvent
    {
        public BoxConroller BoxController { get; private set; }
        public BaseBoxGrid BaseBoxGrid { get; private set; }

        public static BoxControlInputEvent Create(BoxConroller boxController, BaseBoxGrid baseBoxGrid)
        {
            // GetEvent supplies the instance; both references are overwritten on every Create, so
            // none carry over from an earlier use.
            BoxControlInputEvent boxControlInputEvent = GetEvent<BoxControlInputEvent>();
            boxControlInputEvent.BoxController = boxController;
            boxControlInputEvent.BaseBoxGrid = baseBoxGrid;
            return boxControlInputEvent;
        }
    }

    public class BoxControlResetEvent : CustomEvent
    {
        public static BoxControlResetEvent Create()
        {
            // Carries no data, so the instance from GetEvent is returned with nothing set.
            return GetEvent<BoxControlResetEvent>();
        }
    }
}
