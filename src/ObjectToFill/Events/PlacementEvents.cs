using System.Collections.Generic;
using LanroTra.Fridge.Boxes;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.ObjectToFill.Events
{
    /// <summary>
    /// Sent when the object in hand has been placed in a box, with the placed object.
    /// </summary>
    public class ObjectSpawnEvent : CustomEvent
    {
        public GameObject placedObject;
    }

    /// <summary>
    /// Sent when the object in hand did not fit and goes back where it came from.
    /// </summary>
    public class ResetToInventoryEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when a placed object is taken out of its box, with the cell it was taken from and the
    /// object itself.
    /// </summary>
    public class TakeObjectFromBoxEvent : CustomEvent
    {
        public BaseBoxGrid baseBoxGrid;
        public (int, int) index;
        public bool isCellBased;
        public Vector3 posToReset;
        public GameObject objectToSpawn;
        public List<int> objectGridIndexAmount;
        public bool isSecond;
    }
}
