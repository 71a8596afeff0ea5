/*
 * Keeps a three-dimensional array of cells with precomputed positions for one box, plus counts of
 * total and filled cells, and keeps them in step with the rest of the game over the event bus. A
 * LevelLoadedEvent clears what was placed, rebuilds the cells and sends the fresh counts. Objects
 * are placed and removed through OnSpawnObject and OnDespawnObject. These mark a footprint on
 * layer 0 of the array, adjust FilledGridCount and send a FilledGridCountEvent, which this class
 * also hears and which clears isShaking. Targeting events flag cells for highlighting, while reset
 * and despawn events stop any tweens left on placed objects.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LanroTra.Fridge.Events;
using LanroTra.Grid;
using LanroTra.Grid.Events;
using LanroTra.InputControl.Events;
using LanroTra.ObjectToFill;
using LanroTra.ObjectToFill.Events;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.Levels;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.UI.UIGrid.Events;
using UnityEngine;

namespace LanroTra.Fridge.Boxes
{
    public partial class BaseBoxGrid : MonoBehaviour
    {
        /// <summary>
        /// Indexed [x, layer, depth]. Placement and GetGridIndexes use only layer 0, and a
        /// placement's yIndex lands in the third dimension.
        /// </summary>
        public GridClass[,,] grids;
        /// <summary>
        /// Counts occupied layer-0 cells. It goes up once per cell on placement, down once per
        /// recorded cell on removal, and back to zero on level load.
        /// </summary>
        public int FilledGridCount;
        public int GridCount;

        public GameObject Cube;

        [SerializeField] private int _sizeX;
        [SerializeField] private int _sizeY;
        [SerializeField] private int _sizeZ;
        [SerializeField] private float gridSize;
        [SerializeField] private float sideOffset;
        [SerializeField] private float shake;
        [SerializeField] private MeshRenderer meshRenderer;
        [SerializeField] private GameObject inputColliders;

        /// <summary>
        /// Spacing between neighbouring cells, equal to gridSize divided by 9; set in SetGrid.
        /// </summary>
        private float gridIncrement;
        /// <summary>
        /// Position of cell [0,0,0]. From here x grows with the first index, y grows with the
        /// second, and z shrinks with the third.
        /// </summary>
        private Vector3 gridStartPosition = new Vector3(0.5f, 4.5f, 4.5f);
        /// <summary>
        /// Transforms of the objects now in the grid; the shake and stop passes walk this list and
        /// skip destroyed entries.
        /// </summary>
        private List<Transform> placedObjects = new List<Transform>();
        /// <summary>
        /// While true, targeting events are ignored; every FilledGridCountEvent and BoxDespawnEvent
        /// sets it back to false.
        /// </summary>
        private bool isShaking;
        private float lastFeedbackTime;
        
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        /// <summary>
        /// Looked up from Gybe on first use and cached in the backing field; the level system below
        /// is cached the same way.
        /// </summary>
        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ?? (_remoteConfigurationSystem = Gybe.GetSystem<RemoteConfigurationSystem>());

        private LevelSystem _levelSystem;
        private LevelSystem levelSystem => _levelSystem ?? (_levelSystem = Gybe.GetSystem<LevelSystem>());

        /// <summary>
        /// Both flags are read from remote config on every access rather than cached.
        /// </summary>
        private bool isHelpAvalible => remoteConfigurationSystem.GetBool(RemoteConfigKeys.IsHelpAvailable);
        private bool secondInput => remoteConfigurationSystem.GetBool(RemoteConfigKeys.SecondInput);

        /// <summary>
        /// Handlers exist only while the component is enabled, and OnDisable removes the same six,
        /// so a disabled box misses level loads and targeting.
        /// </summary>
        private void OnEnable()
        {
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoad);
            EventManager.RegisterHandler<ToggleSpawnEvent>(OnDespawnToggle);
            EventManager.RegisterHandler<BoxControlResetEvent>(OnBoxReturn);
            EventManager.RegisterHandler<FilledGridCountEvent>(OnObjectSpawn);
            EventManager.RegisterHandler<GridTargettedEvent>(OnGridTargeted);
            EventManager.RegisterHandler<BoxDespawnEvent>(OnBoxDespawn);
        }

        
        private void OnDisable()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoad);
            EventManager.UnregisterHandler<ToggleSpawnEvent>(OnDespawnToggle);
            EventManager.UnregisterHandler<BoxControlResetEvent>(OnBoxReturn);
            EventManager.UnregisterHandler<FilledGridCountEvent>(OnObjectSpawn);
            EventManager.UnregisterHandler<GridTargettedEvent>(OnGridTargeted);
            EventManager.UnregisterHandler<BoxDespawnEvent>(OnBoxDespawn);
        }
        
        private void SetGrid()
        {
            grids = new GridClass[_sizeX, _sizeY, _sizeZ];
            // Example: gridSize 9 gives an increment of 1, so neighbouring cells sit one unit
            // apart on each axis before the side offset.
            gridIncrement = gridSize / 9;

            for (var i = 0; i < _sizeX; i++)
            {
                Vector3 position;
                position = gridStartPosition;
                position.x = gridStartPosition.x + gridIncrement * i;

                // At i = 0 the offset term is zero anyway. Later rows get a growing gap, so row i
                // sits i × (gridIncrement + sideOffset) from the start x.
                if (i > 0)
                    position.x = position.x + sideOffset * i;

                for (var j = 0; j < _sizeY; j++)
                {
                    for (var k = 0; k < _sizeZ; k++)
                    {
                        var grid = new GridClass();

                         Vector3 pos;
                        pos = position;
                        // Example with increment 1 and sideOffset 0.1: cell [2,1,3] lands at x 0.5
                        // + 2 + 0.2 = 2.7, y 5.5, z 1.5.
                        pos.y = position.y + gridIncrement * j;
                        pos.z = position.z - gridIncrement * k;

                        grid.WorldPosition = pos;
                        grids[i, j, k] = grid;
                    }
                }
            }
        }
        
        /// <summary>
        /// Finds the free layer-0 cell nearest to position among the allowed ones and returns its
        /// (x, depth) pair, or (-1, -1) when none qualifies. The x and depth are checked against
        /// passedIndexes separately, so any listed x combined with any listed depth counts. With
        /// [(0,1),(2,3)], cells (0,1), (0,3), (2,1) and (2,3) are all candidates.
        /// </summary>
        public (int xIndex, int yIndex) GetGridIndexes(Vector3 position, List<(int xIndex, int yIndex)> passedIndexes)
        {
                      
            var setIndex = (-1, -1);
            var closestDistance = Mathf.Infinity;
            
            for (int i = 0; i < grids.GetLength(0); i++)
            {
                // A row not named in the list yields (-1, -1), so the check below skips it.
                var firstSerie = passedIndexes.Where(x => x.xIndex == i).DefaultIfEmpty((-1, -1)).First();

                if (firstSerie != (-1, -1))
                    for (int j = 0; j < grids.GetLength(2); j++)
                    {
                        var secondSerie = passedIndexes.Where(x => x.yIndex == j).DefaultIfEmpty((-1, -1)).First();

                        if (secondSerie != (-1, -1))
                        {
                            var grid = grids[i, 0, j];
                            var distance = Vector3.Distance(position, grid.WorldPosition);
                            
                            // Strict less-than keeps the first cell found on a tie, which is the
                            // lowest x and then the lowest depth.
                            if (distance < closestDistance && grids[i, 0, j].PlacedObject == null)
                            {
                                setIndex = (i,j);
                                closestDistance = distance;
                            }
                        }
                    }
                else
                    continue;
                
            }
                  
            return setIndex;
        }
        
        
        /// <summary>
        /// Occupies a sizeX by sizeY footprint starting at gridIndex, along x and depth on layer 0;
        /// the caller must make sure it fits inside the array. Each cell is recorded on the
        /// container, so OnDespawnObject can free exactly those cells later.
        /// </summary>
        public void OnSpawnObject(ObjectGridDataContainer objectGridDataContainer)
        {
            var gridIndexes = objectGridDataContainer.gridIndex;

            for (int i = gridIndexes.xIndex; i < objectGridDataContainer.sizeX + gridIndexes.xIndex; i++)
            {
                for (int j = gridIndexes.yIndex; j < objectGridDataContainer.sizeY + gridIndexes.yIndex; j++)
                {
                    grids[i, 0, j].PlacedObject = objectGridDataContainer;
                    FilledGridCount += 1;

                    objectGridDataContainer.PushPlacedObjectIndex((i, 0, j));
                }
            }


            // Only the first two cells set the position. A width of 2 or more puts the object
            // halfway between its first cell and the next along x; otherwise a depth of 2 or more
            // does the same along depth, and a 1×1 object sits on its cell.
            if (objectGridDataContainer.sizeX > 1)
                objectGridDataContainer.transform.position = Vector3.Lerp(grids[gridIndexes.xIndex, 0, gridIndexes.yIndex].WorldPosition,
                    grids[gridIndexes.xIndex + 1, 0, gridIndexes.yIndex].WorldPosition, 0.5f);
            else if (objectGridDataContainer.sizeY > 1)
                objectGridDataContainer.transform.position = Vector3.Lerp(grids[gridIndexes.xIndex, 0, gridIndexes.yIndex].WorldPosition,
                    grids[gridIndexes.xIndex, 0, gridIndexes.yIndex + 1].WorldPosition, 0.5f);
            else
                objectGridDataContainer.transform.position = grids[gridIndexes.xIndex, 0, gridIndexes.yIndex].WorldPosition;

            placedObjects.Add(objectGridDataContainer.transform);
            // This event also reaches OnObjectSpawn in this class, which clears isShaking.
            EventManager.Send(FilledGridCountEvent.Create(this));
        }

        public void OnDespawnObject(ObjectGridDataContainer objectGridDataContainer)
        {
            var targetTransform = objectGridDataContainer.transform;

            // Uses the three-part indexes recorded at placement, so the layer is 0 and the depth
            // lands in zIndex.
            foreach (var indexs in objectGridDataContainer.GetPlacedIndexes())
            {
                grids[indexs.xIndex, indexs.yIndex, indexs.zIndex].PlacedObject = null;
                FilledGridCount -= 1;

                // Only the first pass removes the transform; later passes find it already gone.
                if(placedObjects.Contains(targetTransform))
                    placedObjects.Remove(targetTransform);
            }

            objectGridDataContainer.ClearPlacedObjectIndexer();
            EventManager.Send(FilledGridCountEvent.Create(this));
        }
        
        /// <summary>
        /// A level starts with every cell of the box counted and none filled.
        /// </summary>
        private void OnLevelLoad(LevelLoadedEvent levelLoadedEvent)
        {
            // Old placements are cleared before SetGrid replaces the array.
            ClearPlacedObjects();
            SetGrid();
            SetSides();
            // Counts every cell on every layer: a 5 × 1 × 3 box gives 15.
            GridCount = grids.Length;
            FilledGridCount = 0;
            inputColliders.SetActive(true);

            EventManager.Send(GridCountEvent.Create(GridCount, this, false));
            EventManager.Send(FilledGridCountEvent.Create(this));
        }
        
          /// <summary>
          /// The first object that is still tweening ends the whole pass, so objects after it are
          /// not shaken either.
          /// </summary>
          private void ShakeObjects()
        {
            foreach (var placedObject in placedObjects)
            {
                if (placedObject == null)
                    continue;
                
                if(DOTween.IsTweening(placedObject))
                    return;
                
                var sequence = DOTween.Sequence();
                // The first step adds shake degrees on local z. The next three rotate to the
                // absolute angles (0,0,2×shake), (0,0,−shake) and (0,0,0), so each object ends
                // level. timeScale 3 plays the 0.48 s of steps in 0.16 s.
                sequence.Append(placedObject.transform.DORotate(new Vector3(0, 0, 1 * shake), 0.09f, RotateMode.LocalAxisAdd));
                sequence.Append(placedObject.transform.DORotate(new Vector3(0, 0, 2 * shake), 0.15f));
                sequence.Append(placedObject.transform.DORotate(new Vector3(0, 0, -1 * shake), 0.15f));
                sequence.Append(placedObject.transform.DORotate(new Vector3(0, 0, 0), 0.09f));
                sequence.timeScale = 3;
            }
        }
        /// <summary>
        /// Kills the object's running shake, then snaps the rotation back to rest so a cut-short shake
        /// leaves no tilt.
        /// </summary>
        private void StopObjects()
        {
            foreach (var placedObject in placedObjects)
            {
                if (placedObject == null)
                    continue;

                if (!DOTween.IsTweening(placedObject))
                    continue;

                placedObject.DOKill();
                placedObject.transform.localRotation = Quaternion.identity;
            }
        }
        
        private void OnDeactive(ObjectPickEvent spawnDeactiveEvent)
        {
            StopObjects();
        }

        private void OnBoxReturn(BoxControlResetEvent boxControlReset)
        {
            StopObjects();
        }
        
        /// <summary>
        /// Runs on every filled-count change, including the ones this class sends, so any placement
        /// or removal ends the shaking state.
        /// </summary>
        private void OnObjectSpawn(FilledGridCountEvent objectPoolableEvent)
        {
            isShaking = false;
            lastFeedbackTime = objectPoolableEvent.LastTime;
        }
        
         /// <summary>
         /// A null XIndex means nothing is targeted, so the current highlight is kept. Every cell
         /// is rewritten to either targetted or not on each call.
         /// </summary>
         private void OnGridTargeted(GridTargettedEvent gridTargettedEvent)
        {
            if(gridTargettedEvent.XIndex == null || isShaking)
                return;
            
            var XIndex = (int) gridTargettedEvent.XIndex;
            // YIndex is cast without a null check, so an event with XIndex set must also carry
            // YIndex.
            var YIndex = (int) gridTargettedEvent.YIndex;
            
            
            for (var i = 0; i < grids.GetLength(0); i++)
            {
                for (var j = 0; j < grids.GetLength(1); j++)
                {
                    for (var k = 0; k < grids.GetLength(2); k++)
                    {
                        // IsRowTargetted is true for every x except 0 and 4, and then it lights
                        // every cell in the grid. At x 0 or 4 only the cells [XIndex, YIndex, any
                        // depth] light up. YIndex is matched against the second (layer) dimension
                        // here.
                        if(IsRowTargetted(XIndex) || i == XIndex && j == YIndex)
                            grids[i, j, k].isGridTargetted = true;
                        else
                            grids[i, j, k].isGridTargetted = false;
                    }
                }
            }
        }
        
        private void OnBoxDespawn(BoxDespawnEvent obj)
        {
            isShaking = false;
            StopObjects();
        }

        private bool IsRowTargetted(int xIndex)
        {
            return xIndex != 0 && xIndex != 4;
        }
        
        private bool IsColumnTargetted(int yIndex)
        {
            return yIndex != 0 && yIndex != 2;
        }
        
        /// <summary>
        /// Limits number to [min, max]: Clamp(7, 0, 4) is 4 and Clamp(-2, 0, 4) is 0. If min
        /// exceeds max, the result is min.
        /// </summary>
        private int Clamp(int number, int min, int max)
        {
            var result = Mathf.Max(Mathf.Min(number, max), min);
                  
            return result;
        }
        
        /// <summary>
        /// Checks only the lower bound, which is what tells the (-1, -1) no-cell result of
        /// GetGridIndexes apart from a real index.
        /// </summary>
        public bool IsInRange((int xIndex, int yIndex) index)
        {
            return index.xIndex > -1 && index.yIndex > -1 ? true : false;
        }
    }
}
