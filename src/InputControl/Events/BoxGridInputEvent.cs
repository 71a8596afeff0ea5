using LanroTra.Fridge.Boxes;
using LanroTra.ObjectToFill.Place;
using UnityEngine;
using LanroTra.Systems.EventSystem;

namespace LanroTra.InputControl.Events
{
    /// <summary>
    /// Where a tap met a box grid: the hit, and the side of the box it came through.
    /// </summary>
    public struct BoxGridInput
    {
        public RaycastHit hit;
        public SideController currentSide;
    }

    public class BoxGridInputEvent : CustomEvent
    {
        public BaseBoxGrid BaseBoxGrid { get; private set; }
        public Vector3 HitPoint { get; private set; }
        public int InputId { get; private set; }
        public BoxGridInput boxGridInput { get; private set; }

        public static BoxGridInputEvent Create(BaseBoxGrid baseBoxGrid, Vector3 hitPoint, int inputID, BoxGridInput boxGridInput)
        {
            // All four fields are assigned on every Create, so values from an earlier use of the
            // instance never leak through.
            BoxGridInputEvent boxGridInputEvent = Create<BoxGridInputEvent>();
            boxGridInputEvent.BaseBoxGrid = baseBoxGrid;
            boxGridInputEvent.HitPoint = hitPoint;
            boxGridInputEvent.InputId = inputID;
            boxGridInputEvent.boxGridInput = boxGridInput;
            return boxGridInputEvent;
        }
    }
}
