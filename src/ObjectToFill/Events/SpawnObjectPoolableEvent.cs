/*
 * Event carrying what is needed to spawn one pooled piece into a box grid: placement, parent,
 * source grid data, per-axis index lists, a pitch constant, the target grid, a mesh and an object
 * ID. Create obtains the instance through the base CustomEvent Create<T>() and fills the privately
 * settable properties. The two public fields are not set by Create, so the sender assigns itemList
 * and the handler writes the spawned piece back. The event thereby carries results in both
 * directions.
 */
using LanroTra.Baskets.Pool;
using LanroTra.Fridge.Boxes;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.EventSystem;
using LanroTra.Utility.HelperClasses;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.ObjectToFill.Events
{
    public class SpawnObjectPoolableEvent : CustomEvent
    {
        public TransformData TransformData { get; private set; }
        public Transform ParentTransform { get; private set; }
        public ObjectGridDataContainer ObjectGridDataContainer { get; private set; }
        public List<int> XIndexList { get; private set; }
        public List<int> YIndexList { get; private set; }
        public List<int> ZIndexList { get; private set; }
        public int PitchConstant { get; private set; }
        public BaseBoxGrid BaseBoxGrid { get; private set; }
        public Mesh ObjectMesh { get; private set; }
        public int ObjectID { get; private set; }
        /// <summary>
        /// The sender's list of the pieces it has spawned, and the piece the pool spawned for this
        /// event, which the pool adds to that list.
        /// </summary>
        public List<ObjectGridDataContainer> itemList;
        public ObjectGridDataContainer spawnedGridDataContainer;

        /// <summary>
        /// The x, y and z lists are stored by reference, so changes the caller makes to them after
        /// Create are visible to handlers reading XIndexList, YIndexList and ZIndexList.
        /// </summary>
        public static SpawnObjectPoolableEvent Create(TransformData transformData,
                                                       Transform parentTarnsform,
                                                       ObjectGridDataContainer objectGridDataContainer,
                                                       List<int> x,
                                                       List<int> y,
                                                       List<int> z,
                                                       int pitchConstant,
                                                       BaseBoxGrid baseBoxGrid,
                                                       Mesh objectMesh,
                                                       int id)
        {
            // The instance comes from the base Create<T>(), so itemList and
            // spawnedGridDataContainer hold whatever state that call returns them with until the
            // caller sets them.
            SpawnObjectPoolableEvent evt = Create<SpawnObjectPoolableEvent>();
            evt.TransformData = transformData;
            evt.ParentTransform = parentTarnsform;
            evt.ObjectGridDataContainer = objectGridDataContainer;
            evt.XIndexList = x;
            evt.YIndexList = y;
            evt.ZIndexList = z;
            evt.PitchConstant = pitchConstant;
            evt.BaseBoxGrid = baseBoxGrid;
            evt.ObjectMesh = objectMesh;
            evt.ObjectID = id;
            return evt;
        }
    }
}
