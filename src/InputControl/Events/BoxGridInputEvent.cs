using LanroTra.Fridge.Boxes;
using UnityEngine;
using LanroTra.Systems.EventSystem;

namespace LanroTra.InputControl.Events
{
    public class BoxGridInputEvent : CustomEvent
    {
        public BaseBoxGrid BaseBoxGrid { get; private set; }
        public Vector3 HitPoint { get; private set; }
        public int InputId { get; private set; }

        public static BoxGridInputEvent Create(BaseBoxGrid baseBoxGrid, Vector3 hitPoint, int inputID)
        {
            // All three fields are assigned on every Create, so values from an earlier use of the
            // instance never leak through.
            BoxGridInputEvent boxGridInputEvent = GetEvent<BoxGridInputEvent>();
            boxGridInputEvent.BaseBoxGrid = baseBoxGrid;
            boxGridInputEvent.HitPoint = hitPoint;
            boxGridInputEvent.InputId = inputID;
            return boxGridInputEvent;
        }
    }
}
