using LanroTra.Fridge.Boxes;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.InputControl.Events
{
    public class BoxControlInputEvent : CustomEvent
    {
        public Vector3 newLocation { get; private set; }

        public BoxConroller BoxController { get; private set; }
        public BaseBoxGrid BaseBoxGrid { get; private set; }

        public static BoxControlInputEvent Create(BoxConroller boxController, BaseBoxGrid baseBoxGrid)
        {
            // Create supplies a new instance; both references are overwritten on every Create, so
            // none carry over from an earlier use.
            BoxControlInputEvent boxControlInputEvent = Create<BoxControlInputEvent>();
            boxControlInputEvent.BoxController = boxController;
            boxControlInputEvent.BaseBoxGrid = baseBoxGrid;
            return boxControlInputEvent;
        }
    }

    public class BoxControlResetEvent : CustomEvent
    {
        public static BoxControlResetEvent Create()
        {
            // Carries no data, so the new instance is returned with nothing set.
            return Create<BoxControlResetEvent>();
        }
    }
}
