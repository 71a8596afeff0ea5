using System.Collections.Generic;
using LanroTra.Fridge.Boxes;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.EventSystem;

namespace LanroTra.ObjectToFill.Events
{
    /// <summary>
    /// Sent when a placed object is taken off its box grid.
    /// </summary>
    public class DespawnObjectPoolableEvent : CustomEvent
    {
        public ObjectGridDataContainer ObjectGridDataContainer { get; private set; }
        /// <summary>
        /// The box grid the piece is taken from, and the list of pieces it was spawned into.
        /// </summary>
        public BaseBoxGrid boxGrid { get; private set; }
        public List<ObjectGridDataContainer> itemList { get; private set; }

        public static DespawnObjectPoolableEvent Create(ObjectGridDataContainer objectGridDataContainer, BaseBoxGrid baseBoxGrid, List<ObjectGridDataContainer> items)
        {
            DespawnObjectPoolableEvent evt = Create<DespawnObjectPoolableEvent>();
            evt.ObjectGridDataContainer = objectGridDataContainer;
            evt.boxGrid = baseBoxGrid;
            evt.itemList = items;
            return evt;
        }
    }
}
