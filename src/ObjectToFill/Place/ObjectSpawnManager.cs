/*
 * Handles taps on the box grid: it either places the object in hand into free cells of one grid
 * layer, or takes a placed object back out and frees its cells. Take and Place both handle every
 * BoxGridInputEvent. Each acts only while the box is ready and not in transition, and those two
 * flags are set by the box-control, reset, ready, unready and level-load events. Place picks the
 * first z layer the footprint fits, then tries the exact-footprint strategy, then the
 * "ImprovedInput" strategy and then the "SecondInput" strategy, in that order. Each strategy that
 * succeeds ends in FindPlacePositionAndSetTrue, which writes objectID into the cells and records
 * them on the spawned container as multiPathIndex. Take reads multiPathIndex back to release those
 * cells. A cell value of 4 counts as empty throughout.
 */
using System.Collections;
using System.Collections.Generic;
using LanroTra.Fridge.Boxes;
using LanroTra.InputControl.Events;
using LanroTra.ObjectToFill.Events;
using LanroTra.ObjectToFill.ObjectDatas;
using LanroTra.Baskets;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.RemoteConfig;
using UnityEngine;
using LanroTra.Utilities;
using LanroTra.Fridge.Events;
using LanroTra.UI.UIGrid.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Utility.HelperClasses;

namespace LanroTra.ObjectToFill.Place
{
    public class ObjectSpawnManager : MonoBehaviour
    {
        private ObjectGridDataContainer objectGridDataContainer;
        /// <summary>
        /// Id of the object in hand, set by OnObjectPicked. It is the value written into cells on
        /// placement, and AvailableZ and IsUnderFilled also accept objectID + 3 as a compatible
        /// cell value.
        /// </summary>
        private int objectID;
        private Mesh objectMesh;
        private Material[] objectMaterials;
        /// <summary>
        /// Grid of the latest Place call. MiddleInput reads the grid from this field rather than
        /// from a parameter, so Place must set it before calling MiddleInput.
        /// </summary>
        private BaseBoxGrid baseBoxGridGlobal;
        /// <summary>
        /// Set from ToggleSpawnEvent. While it is true, the next Place call clears it and returns
        /// without spawning, so one toggle consumes exactly one tap.
        /// </summary>
        private bool isDespawn;
        /// <summary>
        /// Together with isBoxInTransition this gates both Take and Place: a tap is acted on only
        /// when isBoxReady is true and isBoxInTransition is false.
        /// </summary>
        private bool isBoxReady;
        private bool isBoxInTransition;
        /// <summary>
        /// Cells of the object taken most recently, rebuilt by Take. Placement may reuse one of
        /// these cells when it still holds objectID, through IsPlacedIndexCurrent.
        /// </summary>
        private List<(int, int)> passedIndexes = new List<(int, int)>();
        /// <summary>
        /// The entries of passedIndexes whose coordinates are both non-negative; these are the
        /// cells Take writes back and marks unoccupied.
        /// </summary>
        private List<(int, int)> nonDuplicatedPassedIndexes = new List<(int, int)>();
        /// <summary>
        /// World hit point of the latest Take or Place. HighestObject uses it to pick the side, so
        /// it must be set from the current hit before that call.
        /// </summary>
        private Vector3 hitPoint;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private LevelSystem _levelSystem;
        [SerializeField] private Material wrongMat;
        /// <summary>
        /// Source of the object in hand. A null GetSelectedObjectDataGridContainer means nothing is
        /// in hand, and both successful and failed placements set it to ObjectType.None.
        /// </summary>
        [SerializeField] private ObjectDataManager objectDataManager;
        /// <summary>
        /// The pieces the object pool has spawned for this manager and not yet taken back.
        /// </summary>
        private readonly List<ObjectGridDataContainer> placedItems = new List<ObjectGridDataContainer>();

        /// <summary>
        /// Resolved lazily on first use and cached, so Gybe is queried only once per instance.
        /// </summary>
        private RemoteConfigurationSystem remoteConfigurationSystem =>
            _remoteConfigurationSystem ??= Gybe.GetSystem<RemoteConfigurationSystem>();

        /// <summary>
        /// Cached the same way as remoteConfigurationSystem; only OnLevelLoad reads it.
        /// </summary>
        private LevelSystem levelSystem =>
            _levelSystem ??= Gybe.GetSystem<LevelSystem>();
        
        /// <summary>
        /// Both flags are read from remote config on each access, so a changed value applies on the
        /// next tap. They enable the second and third placement strategies in Place.
        /// </summary>
        private bool improvedInput => remoteConfigurationSystem.GetBool("ImprovedInput");
        private bool secondInput => remoteConfigurationSystem.GetBool("SecondInput");

        private void Awake()
        {
            // No tap is handled until a BoxReadyEvent or BoxControlResetEvent sets the box ready.
            isBoxReady = false;
        }

        private void OnEnable()
        {
            // Take and Place share the same event type. Place returns at once on hits on a placed
            // container, so a tap on a placed object is only ever taken.
            EventManager.RegisterHandler<BoxGridInputEvent>(Take);
            EventManager.RegisterHandler<BoxGridInputEvent>(Place);
            EventManager.RegisterHandler<ResetGridEvent>(ResetTarget);
            EventManager.RegisterHandler<ObjectPickEvent>(OnObjectPicked);
            EventManager.RegisterHandler<BoxControlInputEvent>(OnBoxControl);
            EventManager.RegisterHandler<BoxControlResetEvent>(OnBoxReset);
            EventManager.RegisterHandler<Code.Scripts.Fridge.Events.BoxReadyEvent>(OnBoxReady);
            EventManager.RegisterHandler<BoxUnreadyEvent>(OnBoxUnready);
            EventManager.RegisterHandler<ToggleSpawnEvent>(OnToggleSpawn);
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoad);
        }

        private void OnDisable()
        {
            // Removes the same ten handlers OnEnable added, so a disabled manager reacts to none
            // of these events.
            EventManager.UnregisterHandler<BoxGridInputEvent>(Take);
            EventManager.UnregisterHandler<BoxGridInputEvent>(Place);
            EventManager.UnregisterHandler<ResetGridEvent>(ResetTarget);
            EventManager.UnregisterHandler<ObjectPickEvent>(OnObjectPicked);
            EventManager.UnregisterHandler<BoxControlInputEvent>(OnBoxControl);
            EventManager.UnregisterHandler<BoxControlResetEvent>(OnBoxReset);
            EventManager.UnregisterHandler<Code.Scripts.Fridge.Events.BoxReadyEvent>(OnBoxReady);
            EventManager.UnregisterHandler<BoxUnreadyEvent>(OnBoxUnready);
            EventManager.UnregisterHandler<ToggleSpawnEvent>(OnToggleSpawn);
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoad);
        }

        /// <summary>
        /// The picked object goes to hand, and its id is the one written into the cells it fills.
        /// </summary>
        private void OnObjectPicked(ObjectPickEvent objectPickEvent)
        {
            // If no container is found for the type, objectID keeps its previous value.
            objectDataManager.SetObjectDataWithObjectType(objectPickEvent.GetObject().ObjectType);
            if (objectDataManager.GetSelectedObjectDataGridContainer != null)
                objectID = objectDataManager.GetSelectedObjectDataGridContainer.ObjectID;
        }

        private void Place(BoxGridInputEvent boxGridInputEvent)
        {
            // A tap on a placed object is Take's alone, and with nothing in hand there is nothing to
            // place.
            if (boxGridInputEvent.boxGridInput.hit.transform.TryGetComponent(out ObjectGridDataContainer _)
                || objectDataManager.GetSelectedObjectDataGridContainer == null)
                return;

            // Taps while the box is not ready or is moving are dropped silently.
            if (isBoxReady && !isBoxInTransition)
            {
                if (isDespawn)
                {
                    isDespawn = false;
                    return;
                }

                // The hit side belongs to the grid. The object is parented to the grid with world
                // position kept, so the localPosition set below is relative to the grid.
                BaseBoxGrid baseBoxGrid =
                    boxGridInputEvent.boxGridInput.hit.transform.GetComponentInParent<BaseBoxGrid>();
                ObjectGridDataContainer selected = objectDataManager.GetSelectedObjectDataGridContainer;
                // The spawned container is read straight after Send, so the code relies on the
                // pool handler filling spawnedGridDataContainer during the call. placedItems goes
                // along with the request so the spawned piece is tracked there.
                SpawnObjectPoolableEvent spawnEvent = SpawnObjectPoolableEvent.Create(new TransformData(selected.transform),
                    baseBoxGrid.transform, selected, null, null, null, 0, baseBoxGrid, null, objectID);
                spawnEvent.itemList = placedItems;
                EventManager.Send(spawnEvent);
                var objectDataGridContainer = spawnEvent.spawnedGridDataContainer.gameObject;
                ObjectGridDataContainer objectGridDataContainer =
                    objectDataGridContainer.GetComponent<ObjectGridDataContainer>();
                // Stored for MiddleInput, which reads the grid from this field.
                baseBoxGridGlobal = baseBoxGrid;
                hitPoint = boxGridInputEvent.boxGridInput.hit.point;
                
                // The side controller turns the world hit into clamped grid coordinates.
                // RightSideController, for example, rounds them and keeps x and y within 2..8.
                Vector3 projectedPos = boxGridInputEvent.boxGridInput.currentSide.ProjectGridPosition(hitPoint);
                // The footprint sizes come from the spawned object's data: the outer array length
                // gives xSize, the rows of its first entry give ySize, and the grids of the first
                // row give zSize.
                int xSize = objectGridDataContainer.objectDataArray.Length;
                int ySize = objectGridDataContainer.objectDataArray[0].objectRows.Length;
                int zSize = objectGridDataContainer.objectDataArray[0]
                    .objectRows[0].grids.Length;

                (int x, int y) index =
                    baseBoxGrid.GetIndex(baseBoxGrid.GetSide(projectedPos) == 0
                        ? baseBoxGrid.GetClosestSide(projectedPos) - 2
                        : baseBoxGrid.GetSide(projectedPos) - 2, projectedPos);
                int xStart = index.x;
                int yStart = index.y;

                // AvailableZ returns -1 when no layer fits. Every strategy below checks
                // IsZAvailable, so in that case the tap goes straight to the wrong-placement
                // branch at the end.
                int zIndex = AvailableZ(index, xSize, ySize, zSize, baseBoxGrid);

                (List<int> xList, List<int> yList) indexes = IsZAvailable(zIndex)
                    ? AvailableIndexes(index, zIndex, xSize, ySize, baseBoxGrid)
                    : (new List<int>(), new List<int>());
                // The first strategy is used only when every cell of the exact footprint is free.
                if (indexes.xList != null)
                    if (indexes.xList.Count == xSize * ySize)
                        if (indexes.yList.Count > 0)
                        {
                            // Example: for a 2×2 object tapped at (1, 3) with all cells free, the
                            // lists are x {1,1,2,2} and y {3,4,3,4}. The count of 4 equals
                            // xSize*ySize, so the object is anchored at cell (1, 3) on zIndex.
                            var firstPos = FindPlacePositionAndSetTrue(indexes.xList, indexes.yList,
                                zIndex,
                                baseBoxGrid, objectGridDataContainer, new List<int> { xStart, yStart, zIndex });

                            objectDataGridContainer.transform.localPosition = firstPos;
                            // The spawn event is sent only after localPosition is set, so its
                            // listeners see the final placement.
                            EventManager.Send(new ObjectSpawnEvent { placedObject = objectDataGridContainer });
                            return;
                        }

                if (improvedInput && IsZAvailable(zIndex))
                {
                    // Unlike the first strategy, this one accepts a partial footprint: any
                    // non-empty set of accepted cells is placed, unless the abort test below
                    // fires.
                    List<int> xList = new List<int>();
                    List<int> yList = new List<int>();
                    for (int xIndex = xStart; xIndex < xStart + xSize; xIndex++)
                    for (int yIndex = yStart; yIndex < yStart + ySize; yIndex++)
                    {
                        // A cell is accepted when it holds 4, or when it holds objectID and
                        // belonged to the object taken last.
                        bool isCurrent = IsPlacedIndexCurrent(xIndex, yIndex);
                        bool isSame = baseBoxGrid.GetXYIndexValue(zIndex, xIndex, yIndex, objectID);
                        bool isOccupied = baseBoxGrid.GetXYIndexValue(zIndex, xIndex, yIndex) != 4;
                        if (!isOccupied || isSame && isCurrent ||
                            baseBoxGrid.GetXYIndexValue(zIndex, xIndex, yIndex) == 4)
                        {
                            xList.Add(xIndex);
                            yList.Add(yIndex);
                        }
                        else if (improvedInput)
                        {
                            // A blocked cell whose row also appears in the footprint result makes
                            // the placement count as wrong: the cells flash and nothing is placed.
                            // The object goes back to the inventory and the placed copy is removed.
                            foreach (var indexItem in indexes.yList)
                            {
                                // Example: if the first strategy found cells in row 3 and a
                                // blocked cell also sits in row 3, the tap fails here even though
                                // other cells were accepted. If the first strategy found no cells,
                                // a blocked cell never aborts.
                                if (indexItem == yIndex)
                                {
                                    StartCoroutine(WrongFeedback(objectGridDataContainer, index, baseBoxGrid, zIndex));
                                    EventManager.Send(new ResetToInventoryEvent());
                                    objectDataManager.SetObjectDataWithObjectType(ObjectType.None);
                                    EventManager.Send(DespawnObjectPoolableEvent.Create(objectGridDataContainer, baseBoxGrid, placedItems));
                                    return;
                                }
                            }
                        }
                    }

                    if (xList.Count > 0 && yList.Count > 0)
                    {
                        // The object is anchored at the first accepted cell, which can differ from
                        // the tapped cell when that cell was blocked. firstCellIndex still records
                        // the tapped xStart and yStart.
                        var firstPos = FindPlacePositionAndSetTrue(xList, yList,
                            zIndex,
                            baseBoxGrid, objectGridDataContainer, new List<int> {xStart, yStart, zIndex});
                        
                        Debug.Log($"placed at {index}");

                        objectDataGridContainer.transform.localPosition = firstPos;
                        EventManager.Send(new ObjectSpawnEvent { placedObject = objectDataGridContainer });
                        return;
                    }
                }
                
                if (secondInput && IsZAvailable(zIndex))
                {
                    List<int> xList = new List<int>();
                    List<int> yList = new List<int>();
                    (xList, yList) = MiddleInput(index, zIndex);
                    if (xList.Count > 0 && yList.Count > 0)
                    {
                        // The layer-wide list can be much longer than the footprint;
                        // FindPlacePositionAndSetTrue trims it to the object's row × column count.
                        var firstPos = FindPlacePositionAndSetTrue(xList, yList,
                            zIndex,
                            baseBoxGrid, objectGridDataContainer, new List<int> { xStart, yStart, zIndex });

                        objectDataGridContainer.transform.localPosition = firstPos;
                        EventManager.Send(new ObjectSpawnEvent { placedObject = objectDataGridContainer });
                        return;
                    }
                }
                // This is reached only when every enabled strategy failed: the footprint flashes,
                // the object goes back to the inventory, and the placed copy is removed.
                StartCoroutine(WrongFeedback(objectGridDataContainer, index, baseBoxGrid, zIndex));
                EventManager.Send(new ResetToInventoryEvent());
                objectDataManager.SetObjectDataWithObjectType(ObjectType.None);
                EventManager.Send(DespawnObjectPoolableEvent.Create(objectGridDataContainer, baseBoxGrid, placedItems));
            }
        }

        private void Take(BoxGridInputEvent boxGridInputEvent)
        {
            // Uses the same ready and not-in-transition gate as Place.
            if (isBoxReady && !isBoxInTransition)
            {
                // Only hits on a placed container's own collider reach here; hits on the grid
                // itself belong to Place.
                if (boxGridInputEvent.boxGridInput.hit.transform.TryGetComponent(out ObjectGridDataContainer grid))
                {
                    var nature = grid.objectNature;
                    // Objects of nature Second are taken whole: the event carries the parent
                    // object and no cell indexes, and no grid cell is written.
                    if (nature == ObjectNature.Second)
                    {
                        Debug.Log("Second case");
                        EventManager.Send(new TakeObjectFromBoxEvent()
                        {
                            baseBoxGrid = boxGridInputEvent.boxGridInput.hit.transform.GetComponent<BaseBoxGrid>(),
                            index = (0, 0),
                            isCellBased = false,
                            posToReset = boxGridInputEvent.boxGridInput.hit.transform.gameObject.transform.position,
                            objectToSpawn = boxGridInputEvent.boxGridInput.hit.transform.parent.gameObject,
                            objectGridIndexAmount = new List<int>(),
                            isSecond = true
                        });
                        // The parent is destroyed directly. No DespawnObjectPoolableEvent is sent
                        // in this branch, so placedItems is not updated here.
                        Object.Destroy(boxGridInputEvent.boxGridInput.hit.transform.parent.gameObject);
                    }
                    else if (nature == ObjectNature.First)
                    {
                        // For objects of nature First, the tapped cell is resolved as in Place,
                        // the container on the nearest side is found, and each cell it filled is
                        // released.
                        Debug.Log("First case");
                        var baseBoxGrid =
                            boxGridInputEvent.boxGridInput.hit.transform.GetComponentInParent<BaseBoxGrid>();
                        List<int> indexList = new List<int>();

                        hitPoint = boxGridInputEvent.boxGridInput.hit.point;
                        Vector3 projectedPos =
                            boxGridInputEvent.boxGridInput.currentSide.ProjectGridPosition(hitPoint);
                        var index =
                            baseBoxGrid.GetIndex(baseBoxGrid.GetSide(projectedPos) == 0
                                    ? baseBoxGrid.GetClosestSide(projectedPos) - 2
                                    : baseBoxGrid.GetSide(projectedPos) - 2,
                                projectedPos);

                        // passedIndexes is never null in this class, so HighestObject takes its
                        // multiPathIndex branch and writes 4 into the container's recorded cells
                        // before the lists below are rebuilt.
                        var tempObj = HighestObject(index, baseBoxGrid);

                        // Exceptions while rebuilding the passed-cell lists are swallowed, so the
                        // lists may stay stale or empty.
                        try
                        {
                            // Clearing first means that afterwards IsPlacedIndexCurrent refers
                            // only to this taken object, which lets the next placement reuse its
                            // cells.
                            passedIndexes.Clear();
                            nonDuplicatedPassedIndexes.Clear();

                            // Duplicate pairs are skipped. Example: multiPathIndex
                            // {(1,2),(1,2),(2,2)} gives passedIndexes {(1,2),(2,2)}.
                            foreach (var p in tempObj.multiPathIndex)
                            {
                                if (!passedIndexes.Contains(((int) p.Item1, (int) p.Item2)))
                                    passedIndexes.Add(((int) p.Item1, (int) p.Item2));
                            }

                            // Every cell the object filled is released one by one below.
                            foreach (var i in passedIndexes)
                                if (i.Item1 >= 0 && i.Item2 >= 0)
                                    nonDuplicatedPassedIndexes.Add(i);
                                else
                                    Debug.Log("\"item1 or item2 is below 0\"");
                        }
                        catch
                        {
                            // ignored
                        }

                        // A firstCellIndex equal to Vector3.zero sends an empty index list, and
                        // this includes an object recorded at cell (0, 0) on layer 0.
                        indexList = !tempObj.firstCellIndex.Equals(Vector3.zero)
                            ? new List<int>()
                            {
                                (int) tempObj.firstCellIndex.x, (int) tempObj.firstCellIndex.y,
                                (int) tempObj.firstCellIndex.z
                            }
                            : new List<int>();

                        // Grid type 10 of the object's first cell marks cells that are restored to 11
                        // instead of 4 when released.
                        int tempObjectNaturalGridType = tempObj.objectDataArray[0]
                            .objectRows[0]
                            .grids[0].gridType;

                        // Each released cell is written on layer firstCellIndex.z, the layer
                        // recorded at placement, and is marked unoccupied there.
                        if (nonDuplicatedPassedIndexes != null && nonDuplicatedPassedIndexes.Count > 0)
                        {
                            foreach (var index1 in nonDuplicatedPassedIndexes)
                            {
                                baseBoxGrid.SetXYIndex((int) tempObj.firstCellIndex.z, index1.Item1,
                                    index1.Item2,
                                    tempObjectNaturalGridType == 10 ? 11 : 4);
                                baseBoxGrid.OccupySet(index1.Item1, index1.Item2, (int) tempObj.firstCellIndex.z, false);
                            }
                            
                            if (passedIndexes.Count == 1)
                            {
                                baseBoxGrid.OccupySet(passedIndexes[0].Item1, passedIndexes[0].Item2,
                                    (int)tempObj.firstCellIndex.z, false);
                            }

                            // With exactly one released cell, the recorded first cell is also
                            // marked unoccupied. It can be a different cell, because
                            // firstCellIndex holds the tapped index rather than necessarily a
                            // filled one.
                            if (nonDuplicatedPassedIndexes.Count == 1)
                            {
                                baseBoxGrid.OccupySet((int) tempObj.firstCellIndex.x, (int) tempObj.firstCellIndex.y,
                                    (int)tempObj.firstCellIndex.z,   false);
                            }
                        }
                        else
                        {
                            // With no usable passed cells, only the recorded first cell is reset
                            // to 4, using its z as the layer and its x and y as coordinates.
                            baseBoxGrid.SetXYIndex((int) tempObj.firstCellIndex.z, (int) tempObj.firstCellIndex.x,
                                (int) tempObj.firstCellIndex.y, 4);
                            baseBoxGrid.OccupySet((int) tempObj.firstCellIndex.x, (int) tempObj.firstCellIndex.y,
                                (int)tempObj.firstCellIndex.z, false);
                        }

                        // For z above 0 the index is (firstCellIndex.y, firstCellIndex.x).
                        // Otherwise it is items 3 and 2 of LastCellIndex, which the HighestObject
                        // callback fills with that same y and x.
                        EventManager.Send(new TakeObjectFromBoxEvent()
                        {
                            baseBoxGrid = baseBoxGrid,
                            index = tempObj.firstCellIndex.z > 0 ? ((int) tempObj.firstCellIndex.y, (int) tempObj.firstCellIndex.x) : (tempObj.LastCellIndex.Item3, tempObj.LastCellIndex.Item2),
                            posToReset = boxGridInputEvent.boxGridInput.hit.transform.gameObject.transform.position,
                            isCellBased = true,
                            objectToSpawn = boxGridInputEvent.boxGridInput.hit.transform.gameObject,
                            objectGridIndexAmount = indexList,
                            isSecond = false
                        });
                        // The taken container is despawned with the same placedItems list that
                        // Place passed when spawning it.
                        EventManager.Send(DespawnObjectPoolableEvent.Create(grid, baseBoxGrid, placedItems));
                    }
                }
            }
        }

        /// <summary>
        /// Finds the container on the side nearest the hit and stamps its last-cell indexes in the
        /// callback. It then writes 4 back into the cells the container covered.
        /// </summary>
        private ObjectGridDataContainer HighestObject((int, int) index, BaseBoxGrid baseBoxGrid)
        {
            // The side index is the closest side to hitPoint minus 2, so Take sets hitPoint from
            // the current hit before calling.
            var lastCellObj = baseBoxGrid.GetContainer(baseBoxGrid.GetClosestSide(hitPoint) - 2, current =>
            {
                ObjectGridDataContainer grid = current.GetComponent<ObjectGridDataContainer>();
                // This reduces to (index.Item1, index.Item2). For example, firstCellIndex.y 5 and
                // index.Item1 2 give 5 - (5 - 2) = 2.
                var lastCellIndex = (grid.firstCellIndex.y - (grid.firstCellIndex.y - index.Item1),
                    grid.firstCellIndex.x - (grid.firstCellIndex.x - index.Item2));

                // A tapped index in row or column 0 skips the update, so LastCellInputIndex and
                // LastCellIndex keep their earlier values.
                if (lastCellIndex.Item1 == 0 || lastCellIndex.Item2 == 0)
                    return;

                // LastCellInputIndex stores (z, tapped Item2, tapped Item1), and LastCellIndex
                // stores (z, firstCellIndex.x, firstCellIndex.y), all as ints.
                grid.LastCellInputIndex = ((int) grid.firstCellIndex.z, (int) lastCellIndex.Item2,
                    (int) lastCellIndex.Item1);
                grid.LastCellIndex = ((int) grid.firstCellIndex.z, (int) grid.firstCellIndex.x, (int) grid.firstCellIndex.y);
            });

            ObjectGridDataContainer firstObjectGridContainer =
                lastCellObj.transform.GetComponent<ObjectGridDataContainer>();


            if (passedIndexes != null)
            {
                var targetCoord = firstObjectGridContainer.multiPathIndex;

                for (int i = 0; i < targetCoord.Length; i++)
                {
                    // Every recorded cell is reset on layer LastCellIndex.Item1, which equals
                    // firstCellIndex.z once the callback has stored it.
                    baseBoxGrid.SetXYIndex(firstObjectGridContainer.LastCellIndex.Item1, (int) targetCoord[i].Item1,
                        (int) targetCoord[i].Item2, 4);
                }
            }
            else
            {
                (int, bool) zThingy = firstObjectGridContainer.firstCellIndex.z == 1
                    ? ((int) firstObjectGridContainer.firstCellIndex.z - 1, false)
                    : ((int) firstObjectGridContainer.LastCellIndex.Item1, true);

                baseBoxGrid.SetXYIndex(zThingy.Item2 ? zThingy.Item1 : (int) firstObjectGridContainer.firstCellIndex.z,
                    firstObjectGridContainer.LastCellIndex.Item2, firstObjectGridContainer.LastCellIndex.Item3, 4);
            }


            return firstObjectGridContainer;
        }

        #region InPlaceMethods

        private void ResetTarget(ResetGridEvent resetGridEvent)
        {
            Debug.Log("Reset");
            Debug.Log(
                $"{resetGridEvent.GetCurrentObjectGridDataContainer() == null} , {resetGridEvent.GetCurrentBaseBoxGrid() == null}");
            // Nothing is reset unless the event carries both a container and a grid.
            if (resetGridEvent.GetCurrentObjectGridDataContainer() != null &&
                resetGridEvent.GetCurrentBaseBoxGrid() != null)
            {
                var currentObjectDataContainer = resetGridEvent.GetCurrentObjectGridDataContainer();
                var currentBaseBoxGrid = resetGridEvent.GetCurrentBaseBoxGrid();

                // Without recorded path cells only one cell is reset on layers 0 and 1. It uses
                // firstCellIndex y then x when z is above 0, and otherwise LastCellInputIndex
                // items 3 and 2.
                if (currentObjectDataContainer.multiPathIndex == null)
                {
                    for (int z = 0; z < 2; z++)
                    {
                        currentBaseBoxGrid.SetXYIndex(z,
                            (int) (currentObjectDataContainer.firstCellIndex.z > 0
                                ? currentObjectDataContainer.firstCellIndex.y
                                : currentObjectDataContainer.LastCellInputIndex.Item3),
                            (int) (currentObjectDataContainer.firstCellIndex.z > 0
                                ? currentObjectDataContainer.firstCellIndex.x
                                : currentObjectDataContainer.LastCellInputIndex.Item2), resetGridEvent.GetGridType(z));
                        currentBaseBoxGrid.OccupySet(
                            (int) (currentObjectDataContainer.firstCellIndex.z > 0
                                ? currentObjectDataContainer.firstCellIndex.y
                                : currentObjectDataContainer.LastCellInputIndex.Item3),
                            (int) (currentObjectDataContainer.firstCellIndex.z > 0
                                ? currentObjectDataContainer.firstCellIndex.x
                                : currentObjectDataContainer.LastCellInputIndex.Item2), z, false);
                    }
                }
                else
                {
                    // Each path cell is reset on both layers to that layer's grid type from the
                    // event; for example, 3 path cells give 6 writes and 6 unoccupied marks.
                    for (int i = 0; i < currentObjectDataContainer.multiPathIndex.Length; i++)
                    {
                        for (int z = 0; z < 2; z++)
                        {
                            currentBaseBoxGrid.SetXYIndex(z, (int) currentObjectDataContainer.multiPathIndex[i].Item1,
                                (int) currentObjectDataContainer.multiPathIndex[i].Item2, resetGridEvent.GetGridType(z));
                            currentBaseBoxGrid.OccupySet((int) currentObjectDataContainer.multiPathIndex[i].Item1,
                                (int) currentObjectDataContainer.multiPathIndex[i].Item2, z, false);
                        }
                    }
                }
            }
        }

        private void ResetTargetByIndex((int, int) index)
        {
            Debug.Log($"indres: {index.Item1} {index.Item2}");
        }

        /// <summary>
        /// Writes objectID into every footprint cell on zIndex and marks it occupied; the two lists
        /// name the cells in pairs. It returns the world-to-local position of the first cell, and
        /// the object in hand is placed.
        /// </summary>
        private Vector3 FindPlacePositionAndSetTrue(List<int> xIndexList, List<int> yIndexList, int zIndex,
            BaseBoxGrid baseBoxGrid,
            ObjectGridDataContainer objectGridDataContainer, List<int> indexList)
        {
            // firstPos stays Vector3.zero if cellCount is 0.
            Vector3 firstPos = new Vector3();
            // Example: 36 accepted cells from MiddleInput and a 2-row, 3-column object give
            // min(36, 6) = 6, so only the first six pairs are filled. The selected container is
            // read here, before the hand is cleared at the end.
            var cellCount = Mathf.Min(xIndexList.Count, objectDataManager.GetSelectedObjectDataGridContainer.ObjectRowCount
                                                        * objectDataManager.GetSelectedObjectDataGridContainer.ObjectColumnCount);
            for (int i = 0; i < cellCount; i++)
            {
                baseBoxGrid.SetXYIndex(zIndex, xIndexList[i],
                    yIndexList[i], objectID);
                baseBoxGrid.OccupySet(xIndexList[i],
                    yIndexList[i], zIndex, true);
                // Only the first pair sets the returned position, which Place then assigns as
                // localPosition under the grid.
                if (i == 0)
                    firstPos =
                        baseBoxGrid.GetPositionFromIndex(zIndex,
                            xIndexList[i], yIndexList[i]);
            }

            // Stored as (x, y, z) into the vector's x, y, z, with the cells the object fills.
            objectGridDataContainer.firstCellIndex = new Vector3(indexList[0], indexList[1], indexList[2]);
            // multiPathIndex holds exactly the filled cells, which Take and ResetTarget later
            // release.
            objectGridDataContainer.multiPathIndex = new (int x, int y)[cellCount];
            for (int i = 0; i < cellCount; i++)
                objectGridDataContainer.multiPathIndex[i] = (xIndexList[i], yIndexList[i]);
            objectDataManager.SetObjectDataWithObjectType(ObjectType.None);

            return firstPos;
        }

        private bool IsPlaceble(List<int> xIndexList, List<int> yIndexList, int zIndex)
            => xIndexList.Count > 0 && yIndexList.Count > 0 && IsZAvailable(zIndex);

        /// <summary>
        /// -1 is the value AvailableZ returns when no layer fits.
        /// </summary>
        private bool IsZAvailable(int zIndex) => zIndex != -1;

        /// <summary>
        /// Returns the footprint cells from index onward that are free or reusable, as paired x and
        /// y lists. Both lists are empty when IsUnderFilled rejects the footprint.
        /// </summary>
        private (List<int>, List<int>) AvailableIndexes((int, int) index, int zIndex, int xSize, int ySize,
            BaseBoxGrid baseBoxGrid)
        {
            List<int> xList = new List<int>();
            List<int> yList = new List<int>();

            if (!IsUnderFilled(zIndex, index.Item1, index.Item1 + xSize, index.Item2, index.Item2 + ySize, index,
                    baseBoxGrid))
            {
                for (int x = index.Item1; x < index.Item1 + xSize; x++)
                for (int y = index.Item2; y < index.Item2 + ySize; y++)
                {
                    // break leaves only the inner y loop; the outer x loop keeps going, and each
                    // of its inner loops ends at once.
                    if (isDespawn || isBoxInTransition)
                        break;

                    // Negative coordinates are skipped, so a footprint hanging off the low edge
                    // yields fewer than xSize*ySize cells and fails the first strategy's count
                    // check.
                    if (x > -1 && y > -1)
                    {
                        bool isCurrent = IsPlacedIndexCurrent(x, y);
                        bool isSame = baseBoxGrid.GetXYIndexValue(zIndex, x, y, objectID);
                        bool isOccupied = baseBoxGrid.GetXYIndexValue(zIndex, x, y) != 4;
                        if (!isOccupied || (isSame && isCurrent))
                        {
                            xList.Add(x);
                            yList.Add(y);
                        }
                    }
                }
            }

            return (xList, yList);
        }


        /// <summary>
        /// Tries layers 0 to zSize - 1 and returns the first one whose layer data is large enough
        /// and whose footprint cells are all acceptable, otherwise -1.
        /// </summary>
        private int AvailableZ((int, int) index, int xSize, int ySize, int zSize, BaseBoxGrid baseBoxGrid)
        {
            for (int i = 0; i < zSize; i++)
            {
                baseBoxGrid.GetObjectData(baseBoxGrid.GetSide(index.Item2),
                    i, baseBoxGrid.GetSide(index.Item1) == 1 ? "right" : "left", out var objectDataArray);
                
                // Example: with 6 grids per row, index.Item1 4 and xSize 3 give 4 + 3 = 7 > 6, so
                // this layer is skipped.
                if (objectDataArray[0].objectRows.Length >= ySize && objectDataArray[0].objectRows[0].grids.Length >= xSize && index.Item1 + xSize <= objectDataArray[0].objectRows[0].grids.Length && index.Item2 + ySize <= objectDataArray[0].objectRows.Length)
                {
                    // tempVar remembers the last 7 or 11 seen, and starts at 0. With objectID 5,
                    // values 4, 5, 7, 8 and 11 pass; a 0 passes only while no 7 or 11 has been
                    // seen, so 0 then 7 passes but 7 then 0 blocks the layer.
                    int tempVar = 0;
                    bool isAvailable = true;

                    // The scan is y-outer, x-inner; the order matters only for tempVar.
                    for (int y = index.Item2; y < index.Item2 + ySize; y++)
                    for (int x = index.Item1; x < index.Item1 + xSize; x++)
                    {
                        int tempIndexValue = baseBoxGrid.GetXYIndexValue(i, x, y);
                        if (tempIndexValue == 7 || tempIndexValue == 11)
                        {
                            tempVar = tempIndexValue;
                        }
                        else if (tempIndexValue != 4 && tempIndexValue != objectID && tempIndexValue != tempVar && tempIndexValue != objectID + 3 )
                            isAvailable = false;
                    }

                    if (isAvailable)
                        return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns true to reject a footprint. Only footprint cells holding 4 are checked against
        /// their neighbours just outside the footprint, and a positive occupied z-sum there counts
        /// as a blocker.
        /// </summary>
        private bool IsUnderFilled(int zIndex, int xStart, int xEnd, int yStart, int yEnd, (int, int) index,
            BaseBoxGrid baseBoxGrid)
        {
            for (int y = yStart; y < yEnd; y++)
            for (int x = xStart; x < xEnd; x++)
                if (baseBoxGrid.GetXYIndexValue(zIndex, x, y) == 4)
                {
                    // Corner cells test only their diagonal outside neighbour; the top-left cell
                    // (xStart, yStart), for example, tests (xStart-1, yStart-1). Each test runs
                    // only if that neighbour lies inside the grid.
                    if (y == yStart && x == xStart && x - 1 >= 0 && y - 1 >= 0)
                    {
                        int occupiedZSum1 = baseBoxGrid.GetOccupiedZSum(x - 1, y - 1);
                        if (occupiedZSum1 > 0)
                        {
                            return true;
                        }
                    }

                    if (y == yStart && x == xEnd - 1 && y - 1 >= 0 && x + 1 < baseBoxGrid.GetXLength())
                    {
                        int occupiedZSum2 = baseBoxGrid.GetOccupiedZSum(x + 1, y - 1);
                        if (occupiedZSum2 > 0)
                        {
                            return true;
                        }
                    }

                    if (y == yEnd - 1 && x == xStart && y + 1 < baseBoxGrid.GetYLength() && x - 1 >= 0)
                    {
                        int occupiedZSum3 = baseBoxGrid.GetOccupiedZSum(x - 1, y + 1);
                        if (occupiedZSum3 > 0)
                        {
                            return true;
                        }
                    }

                    if (y == yEnd - 1 && x == xEnd - 1 && y + 1 < baseBoxGrid.GetYLength() &&
                        x + 1 < baseBoxGrid.GetXLength())
                    {
                        int occupiedZSum4 = baseBoxGrid.GetOccupiedZSum(x + 1, y + 1);
                        if (occupiedZSum4 > 0)
                        {
                            return true;
                        }
                    }

                    // Cells between the corners test the orthogonal outside neighbour; a cell on
                    // the yStart edge, for example, tests (x, yStart-1).
                    if (y == yStart && x > xStart && x < xEnd - 1 && y - 1 >= 0)
                    {
                        int occupiedZSum5 = baseBoxGrid.GetOccupiedZSum(x, y - 1);
                        if (occupiedZSum5 > 0)
                        {
                            return true;
                        }
                    }

                    if (x == xStart && y > yStart && y < yEnd - 1 && x - 1 >= 0)
                    {
                        int occupiedZSum6 = baseBoxGrid.GetOccupiedZSum(x - 1, y);
                        if (occupiedZSum6 > 0)
                        {
                            return true;
                        }
                    }

                    if (y == yEnd - 1 && x > xStart && x < xEnd - 1 && y + 1 < baseBoxGrid.GetYLength())
                    {
                        int occupiedZSum7 = baseBoxGrid.GetOccupiedZSum(x, y + 1);
                        if (occupiedZSum7 > 0)
                        {
                            return true;
                        }
                    }

                    if (x == xEnd - 1 && y > yStart && y < yEnd - 1 && x + 1 < baseBoxGrid.GetXLength())
                    {
                        int occupiedZSum8 = baseBoxGrid.GetOccupiedZSum(x + 1, y);
                        if (occupiedZSum8 > 0)
                        {
                            return true;
                        }
                    }
                }

            // Last, the tapped cell on zIndex is checked. With objectID 5, a value of 6 rejects
            // the footprint, while 4, 5, 7, 8 and 11 pass.
            int intialZIndexValue = baseBoxGrid.GetXYIndexValue(zIndex, index.Item1, index.Item2);

            return intialZIndexValue > 4 && intialZIndexValue != objectID + 3 && intialZIndexValue != 7 && intialZIndexValue != 11 && intialZIndexValue != objectID;
        }

        /// <summary>
        /// True for cells of the object taken most recently, which lets a re-placed object reuse
        /// cells that still carry its id.
        /// </summary>
        private bool IsPlacedIndexCurrent(int xIndex, int yIndex)
            => passedIndexes != null && passedIndexes.Contains((xIndex, yIndex));

        #endregion

        #region Middle Methods

        private (List<int>, List<int>) MiddleInput((int, int) index, int zIndex)
        {
            List<int> xList = new List<int>();
            List<int> yList = new List<int>();
            // The z loop runs twice but always reads zIndex, so each accepted cell appears twice,
            // with the whole second pass after the first. FindPlacePositionAndSetTrue takes pairs
            // from the front.
            for(int z = 0; z < 2; z++)
            for (int x = 0; x < 6; x++)
            for (int y = 0; y < 6; y++)
            {
                bool isCurrent = IsPlacedIndexCurrent(x, y);
                bool isSame = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y, objectID);
                bool isOccupied = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y) != 4;
                if (!isOccupied || (isSame && isCurrent))
                {
                    xList.Add(x);
                    yList.Add(y);
                }
            }

            if (!(xList.Count > 0 && yList.Count > 0))
            {
                xList.Clear();
                yList.Clear();
                var direction = AvailableDirection(index);
                // Filters by the tapped index: LeftUpD keeps cells with y above it, RightLowerD
                // with y below it, RightUpD with x below it, LeftLowerD with x above it, and AllD
                // keeps all. Direction.None leaves both lists empty.
                switch (direction)
                {
                    case Direction.LeftUpD:
                        for (int x = 0; x < 6; x++)
                        for (int y = 0; y < 6; y++)
                        {
                            bool isCurrent = IsPlacedIndexCurrent(x, y);
                            bool isSame = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y, objectID);
                            bool isOccupied = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y) != 4;
                            if (!isOccupied || (isSame && isCurrent))
                            {
                                if (y > index.Item2)
                                {
                                    xList.Add(x);
                                    yList.Add(y);
                                }
                            }
                        }

                        break;
                    case Direction.RightLowerD:
                        for (int x = 0; x < 6; x++)
                        for (int y = 0; y < 6; y++)
                        {
                            bool isCurrent = IsPlacedIndexCurrent(x, y);
                            bool isSame = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y, objectID);
                            bool isOccupied = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y) != 4;
                            if (!isOccupied || (isSame && isCurrent))
                            {
                                if (y < index.Item2)
                                {
                                    xList.Add(x);
                                    yList.Add(y);
                                }
                            }
                        }

                        break;
                    case Direction.RightUpD:
                        for (int x = 0; x < 6; x++)
                        for (int y = 0; y < 6; y++)
                        {
                            bool isCurrent = IsPlacedIndexCurrent(x, y);
                            bool isSame = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y, objectID);
                            bool isOccupied = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y) != 4;
                            if (!isOccupied || (isSame && isCurrent))
                            {
                                if (x < index.Item1)
                                {
                                    xList.Add(x);
                                    yList.Add(y);
                                }
                            }
                        }

                        break;
                    case Direction.LeftLowerD:
                        for (int x = 0; x < 6; x++)
                        for (int y = 0; y < 6; y++)
                        {
                            bool isCurrent = IsPlacedIndexCurrent(x, y);
                            bool isSame = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y, objectID);
                            bool isOccupied = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y) != 4;
                            if (!isOccupied || (isSame && isCurrent))
                            {
                                if (x > index.Item1)
                                {
                                    xList.Add(x);
                                    yList.Add(y);
                                }
                            }
                        }

                        break;
                    case Direction.AllD:
                        for (int x = 0; x < 6; x++)
                        for (int y = 0; y < 6; y++)
                        {
                            bool isCurrent = IsPlacedIndexCurrent(x, y);
                            bool isSame = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y, objectID);
                            bool isOccupied = baseBoxGridGlobal.GetXYIndexValue(zIndex, x, y) != 4;
                            if (!isOccupied || (isSame && isCurrent))
                            {
                                xList.Add(x);
                                yList.Add(y);
                            }
                        }

                        break;
                }
            }

            return (xList, yList);
        }


        private Direction AvailableDirection((int, int) index)
        {
            // The first matching rule wins. Example: (0, 3) gives AllD, (4, 0) and (5, 0) give
            // LeftLowerD, (5, 2) gives LeftUpD, and (3, 3) gives None.
            if (index.Item1 == 0 && index.Item2 >= 0 && index.Item2 <= 5)
            {
                return Direction.AllD;
            }

            if (index.Item2 == 0 && index.Item1 >= 0 && index.Item1 <= 5)
            {
                return Direction.LeftLowerD;
            }

            if (index.Item2 == 0 && index.Item1 == 0)
            {
                return Direction.RightLowerD;
            }

            if (index.Item2 == 0 && index.Item1 == 5)
            {
                return Direction.RightUpD;
            }

            if (index.Item1 == 5 && index.Item2 >= 0 && index.Item2 <= 5)
            {
                return Direction.LeftUpD;
            }

            return Direction.None;
        }

        private void IndexInitMiddle((int, int) index, int xStart, int yStart, int xEnd, int yEnd, List<int> xList,
            List<int> yList, int zIndex)
        {
            if (index.Item1 == 0 && index.Item2 >= 0 && index.Item2 <= 5)
            {
                for (int x = xStart; x < xEnd; x++)
                for (int y = yStart; y < yEnd; y++)
                    baseBoxGridGlobal.SetXYIndex(zIndex, x, y, 4);
            }

            if (index.Item2 == 0 && index.Item1 >= 0 && index.Item1 <= 5)
            {
                for (int x = xStart; x < xEnd; x++)
                for (int y = yStart; y >= 0; y--)
                    baseBoxGridGlobal.SetXYIndex(zIndex, x, y, 4);
            }

            if (index.Item2 == 0 && index.Item1 == 0)
            {
                for (int x = 0; x > -7; x--)
                for (int y = 0; y > -7; y--)
                    baseBoxGridGlobal.SetXYIndex(zIndex, x, y, 4);
                for (int x = yEnd - 1; x < 6; x++)
                for (int y = yEnd - 1; y < 6; y++)
                    baseBoxGridGlobal.SetXYIndex(zIndex, x, y, 4);
            }

            if (index.Item2 == 0 && index.Item1 == 5)
            {
                for (int x = 5; x > xStart; x--)
                for (int y = 0; y > -7; y--)
                    baseBoxGridGlobal.SetXYIndex(zIndex, x, y, 4);
                for (int x = xStart; x < xEnd; x++)
                for (int y = yStart; y < yEnd; y++)
                    baseBoxGridGlobal.SetXYIndex(zIndex, x, y, 4);
            }

            if (index.Item1 == 5 && index.Item2 >= 0 && index.Item2 <= 5)
            {
                for (int x = xStart; x >= 0; x--)
                for (int y = yStart; y < yEnd; y++)
                    baseBoxGridGlobal.SetXYIndex(zIndex, x, y, 4);
            }
        }

        #endregion

        private bool IsUpFilled(ObjectGridDataContainer objectGridDataContainer, BaseBoxGrid baseBoxGrid)
        {
            var initialIndexes = objectGridDataContainer.firstCellIndex;
            for (int z = 0; z < 2; z++)
            for (int i = 0; i < objectDataManager.GetSelectedObjectDataGridContainer.ObjectRowCount; i++)
            for (int j = 0; j < objectDataManager.GetSelectedObjectDataGridContainer.ObjectColumnCount; j++)
            {
                baseBoxGrid.SetXYIndex(z, (int) initialIndexes.y,
                    (int) initialIndexes.x, objectID);
            }

            return false;
        }

        /// <summary>
        /// Flashes the footprint cells inside the grid twice at 0.2 s intervals by lighting them up
        /// and down again.
        /// </summary>
        private IEnumerator WrongFeedback(ObjectGridDataContainer objectGridDataContainer,
            (int, int) index,
            BaseBoxGrid baseBoxGrid, int zIndex)
        {
            // Each of the two rounds waits 0.2 s, lights the area, waits 0.2 s and clears it, so
            // the whole feedback takes 0.8 s. The area is the container's column and row counts
            // from the tapped index.
            for (int i = 0; i < 2; i++)
            {
                yield return new WaitForSeconds(.2f);

                baseBoxGrid.SetTargetted(index, objectGridDataContainer.ObjectColumnCount, objectGridDataContainer.ObjectRowCount, true);
                yield return new WaitForSeconds(.2f);
                baseBoxGrid.SetTargetted(index, objectGridDataContainer.ObjectColumnCount, objectGridDataContainer.ObjectRowCount, false);
            }
        }

        private void OnToggleSpawn(ToggleSpawnEvent toggleSpawnEvent)
        {
            isDespawn = toggleSpawnEvent.IsDespawnAvalible;
        }

        private void OnLevelLoad(LevelLoadedEvent levelLoadedEvent)
        {
            // The first level starts with input blocked until a box-ready or reset event.
            if (levelSystem.CurrentLevelNumber < 2)
                isBoxInTransition = true;
        }

        private void OnBoxControl(BoxControlInputEvent boxControlInput)
        {
            // Box movement blocks all taps until a BoxReadyEvent or BoxControlResetEvent.
            isBoxInTransition = true;
            isBoxReady = false;
        }
        
        private void OnBoxReset(BoxControlResetEvent boxControlResetEvent)
        {
            // Has the same effect as OnBoxReady: taps are handled again.
            isBoxReady = true;
            isBoxInTransition = false;
        }

        private void OnBoxReady(Code.Scripts.Fridge.Events.BoxReadyEvent boxReadyEvent)
        {
            isBoxReady = true;
            isBoxInTransition = false;
        }

        private void OnBoxUnready(BoxUnreadyEvent boxUnreadyEvent)
        {
            // Clears only readiness; isBoxInTransition keeps its value.
            isBoxReady = false;
        }
    }
}
