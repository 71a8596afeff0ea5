/*
 * Lays out a level's item icons in a square table of cells, keeps their counts in step with the
 * level's baskets, and greys the icon under the grid while it is dragged. A level load builds one
 * icon per basket, then SetIconGrid rebuilds IconGrid, which links each cell to its icon and each
 * icon to its cell index; OnDrag, OnEndDrag and both relayout methods read that table. The icon
 * list, the baskets and IconGrid change only in event handlers, which are registered while the
 * component is enabled. An unload must come before the next load, since a load replaces the icon
 * list without destroying old icons.
 */
using System.Collections.Generic;
using LanroTra.Baskets;
using LanroTra.Level.Events;
using LanroTra.ObjectToFill.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.UIGrid.Events;
using LanroTra.UI.UIGrid.TouchInput;
using UnityEngine;

namespace LanroTra.UI.UIGrid
{
    public class UIGridManager : MonoBehaviour
    {
        /// <summary>
        /// Rebuilt by SetIconGrid as gridSize × gridSize cells, with index x + y * gridSize; it
        /// stays null until the first layout.
        /// </summary>
        public UIGridData[] IconGrid;
        /// <summary>
        /// Edge length of one square icon: the smaller of width and height divided by
        /// visibleGridCount, capped at maxImageSize.
        /// </summary>
        private float imageSize;
        private RectTransform gridRectTransform;
        /// <summary>
        /// Set by OnDrag and cleared by OnEndDrag.
        /// </summary>
        private bool IsDragged;

        /// <summary>
        /// Icons in layout order; each level load replaces this with a fresh list, so values set in
        /// the Inspector last only until then.
        /// </summary>
        [SerializeField] private List<UIGridObject> gridableObjects;
        [SerializeField] private RectTransform canvasRectTransform;
        /// <summary>
        /// Cells per side of IconGrid; visibleGridCount must not exceed it, or
        /// SetIconSizeAndPosition indexes past the table.
        /// </summary>
        [SerializeField] private int gridSize;
        [SerializeField] private int visibleGridCount;
        [SerializeField] private float maxImageSize;

        [SerializeField] private GameObject uiGridObjectPrefab;

        /// <summary>
        /// The level's baskets, one for each icon in load order.
        /// </summary>
        private List<BasketController> baskets = new List<BasketController>();

        private void Awake()
        {
            gridRectTransform = GetComponent<RectTransform>();
            var imageSizeX = gridRectTransform.rect.width / visibleGridCount;
            var imageSizeY = gridRectTransform.rect.height / visibleGridCount;
            // Example: a 600 × 400 rect with visibleGridCount 4 gives 150 and 100, so 100 is kept;
            // a maxImageSize of 80 then caps it at 80.
            imageSize = imageSizeX < imageSizeY ? imageSizeX : imageSizeY;
            imageSize = maxImageSize < imageSize ? maxImageSize : imageSize;
        }

        private void OnEnable()
        {
            // OnDisable undoes each registration with the same method, so a disabled manager
            // reacts to none of these events.
            EventManager.RegisterHandler<DragEvent>(OnDrag);
            EventManager.RegisterHandler<DragEndEvent>(OnEndDrag);
            EventManager.RegisterHandler<UIGridAddEvent>(OnAddToGrid);
            EventManager.RegisterHandler<UIGridRemovelEvent>(OnRemoveFromGrid);
            EventManager.RegisterHandler<LevelLoadUIGridEvent>(OnLevelLoad);
            EventManager.RegisterHandler<LevelUnloadUIGridEvent>(OnLevelUnload);
            EventManager.RegisterHandler<ToggleClickedEvent>(OnToggleClicked);
            // One handler can serve three event types because it reads only the baskets, never the
            // event.
            EventManager.RegisterHandler<ObjectPickEvent>(OnBasketCountChanged);
            EventManager.RegisterHandler<ResetToInventoryEvent>(OnBasketCountChanged);
            EventManager.RegisterHandler<TakeObjectFromBoxEvent>(OnBasketCountChanged);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<DragEvent>(OnDrag);
            EventManager.UnregisterHandler<DragEndEvent>(OnEndDrag);
            EventManager.UnregisterHandler<UIGridAddEvent>(OnAddToGrid);
            EventManager.UnregisterHandler<UIGridRemovelEvent>(OnRemoveFromGrid);
            EventManager.UnregisterHandler<LevelLoadUIGridEvent>(OnLevelLoad);
            EventManager.UnregisterHandler<LevelUnloadUIGridEvent>(OnLevelUnload);
            EventManager.UnregisterHandler<ToggleClickedEvent>(OnToggleClicked);
            EventManager.UnregisterHandler<ObjectPickEvent>(OnBasketCountChanged);
            EventManager.UnregisterHandler<ResetToInventoryEvent>(OnBasketCountChanged);
            EventManager.UnregisterHandler<TakeObjectFromBoxEvent>(OnBasketCountChanged);
        }

        private void OnEndDrag(DragEndEvent dragEndEvent)
        {
            // Resets every tint OnDrag may have greyed; destroyed icons compare equal to null in
            // Unity and are skipped.
            for (int i = 0; i < IconGrid.Length; i++)
            {
                if (IconGrid[i].GridObject != null)
                {
                    IconGrid[i].GridObject.Image.color = Color.white;
                    IconGrid[i].GridObject.TextMesh.color = Color.white;
                }
            }

            // Together these checks leave IsDragged false, whatever its value was.
            if (IsDragged == false)
            {
                return;
            }

            if (IsDragged == true)
            {
                IsDragged = false;
            }
        }

        private void OnRemoveFromGrid(UIGridRemovelEvent uiGridRemovelEvent)
        {
            // IconGrid is not rebuilt here, so the icon's cell keeps a link that compares equal to
            // null once Unity destroys the object.
            gridableObjects.Remove(uiGridRemovelEvent.UIGridObject);
            Destroy(uiGridRemovelEvent.UIGridObject.gameObject);
        }

        private void OnAddToGrid(UIGridAddEvent uiGridAddEvent)
        {
            // Appended after the level's icons, so the new icon takes the last placement turn in
            // SetIconGrid.
            gridableObjects.Add(uiGridAddEvent.UIGridObject);
            SetIconGrid();
        }

        private void OnLevelLoad(LevelLoadUIGridEvent levelLoadUIGridEvent)
        {
            // The old list is dropped without destroying its icons; OnLevelUnload must already
            // have cleared them.
            gridableObjects = new List<UIGridObject>();
            // Copies the basket list; its order pairs basket i with icon i in
            // OnBasketCountChanged.
            baskets = new List<BasketController>(levelLoadUIGridEvent.BasketData);

            for (int i = 0; i < levelLoadUIGridEvent.BasketData.Count; i++)
            {
                // Each icon gets its load order as its index, along with the data container it
                // represents and its basket's count.
                var gridObject = Instantiate(uiGridObjectPrefab, transform).GetComponent<UIGridObject>();
                gridObject.gameObject.
                    GetComponent<UISwiperHandler>()
                    .Initialize(i, levelLoadUIGridEvent.BasketData[i].GetObjectData());
                // The starting count is the basket's in-level count, and the label shows it.
                gridObject.InLevelCount = levelLoadUIGridEvent.BasketData[i].BasketObjectData.InLevelCount;
                gridObject.TextMesh.text = gridObject.InLevelCount.ToString();
                gridObject.Image.overrideSprite = levelLoadUIGridEvent.BasketData[i].GetObjectData().ObjectSprite;
                gridableObjects.Add(gridObject);
            }

            // Placement runs only once all icons exist, because each icon's cell depends on the
            // whole list.
            SetIconGrid();
        }

        /// <summary>
        /// A piece that leaves or comes back to a basket shows in its icon's count; an icon at zero
        /// hides and comes back with a piece.
        /// </summary>
        private void OnBasketCountChanged(CustomEvent basketCountEvent)
        {
            // Pairs icons and baskets by position and stops at the shorter list: with 3 icons and
            // 2 baskets, only icons 0 and 1 change.
            for (int i = 0; i < gridableObjects.Count && i < baskets.Count; i++)
            {
                gridableObjects[i].InLevelCount = baskets[i].BasketObjectData.InLevelCount;
                gridableObjects[i].TextMesh.text = gridableObjects[i].InLevelCount.ToString();
                gridableObjects[i].GridRect.gameObject.SetActive(gridableObjects[i].InLevelCount > 0);
            }
        }

        private void OnLevelUnload(LevelUnloadUIGridEvent levelUnloadedEvent)
        {
            // Walks backwards so that RemoveAt never shifts an icon not yet visited; IconGrid and
            // baskets are left as they were.
            for (var i = gridableObjects.Count - 1; i >= 0; i--)
            {
                Destroy(gridableObjects[i].gameObject);
                gridableObjects.RemoveAt(i);
            }
        }
        
        private void OnToggleClicked(ToggleClickedEvent toggleClickedEvent)
        {
            // Tests the old count, then lowers it: 3 shows 2 and 1 shows 0. At 0 the test fails,
            // but the count still drops to -1 and the label keeps its text.
            if (toggleClickedEvent.UIGridObject.InLevelCount-- >= 1)
                toggleClickedEvent.UIGridObject.TextMesh.text = toggleClickedEvent.UIGridObject.InLevelCount.ToString();

            if (toggleClickedEvent.UIGridObject.InLevelCount == 0)
            {
                toggleClickedEvent.UIGridObject.GridRect.gameObject.SetActive(false);
                // The layout waits 0.3 s; the hidden icon stays in gridableObjects, so it still
                // gets a cell.
                Invoke(nameof(SetIconGrid), 0.3f);
            }
        }
        
        private void SetIconGrid()
        {
            // Starts a fresh table on each call, dropping every earlier link from cell to icon.
            var gridCount = gridSize * gridSize;
            IconGrid = new UIGridData[gridCount];

            for (int x = 0; x < gridSize; x++)
            {
                for (int y = 0; y < gridSize; y++)
                {
                    // Row-major order: with gridSize 4, cell (1, 2) is index 9.
                    var gridIndex = x + y * gridSize;
                    IconGrid[gridIndex] = new UIGridData { UIPosition = new Vector2Int(x, y) };
                }
            }

            // Cell index for the icon being placed; it carries over as the starting point for the
            // next icon.
            int count = 0;

            for (int i = 0; i < gridableObjects.Count; i++)
            {
                var gridPosition = IconGrid[count].UIPosition;

                // A start column past the last visible one jumps to column 0 of the next row: with
                // gridSize 4 and visibleGridCount 3, cell (3, 0) gives count 4.
                if (gridPosition.x > visibleGridCount - 1)
                {
                    count = (int)((gridPosition.y + 1) * gridSize);
                    gridPosition = IconGrid[count].UIPosition;
                }
                else
                {
                    int squareCount = 0;
                    var curIndex = (int)(gridPosition.x + (gridPosition.y) * gridSize);

                    // Takes one step per icon in the list, wrapping past hidden columns, so each
                    // placement walks forward from the previous icon's cell.
                    for (var j = 0; j < gridableObjects.Count; j++)
                    {
                        gridPosition = IconGrid[curIndex].UIPosition;

                        while (gridPosition.x > visibleGridCount -1 )
                        {
                            squareCount++;
                            // A wrap moves to the start of the next row; squareCount counts the
                            // wraps.
                            curIndex = (int)((gridPosition.y + 1) * gridSize);
                            gridPosition = IconGrid[curIndex].UIPosition;
                        }
                        
                        if (gridableObjects.Count > j && gridableObjects[j].GridIndex == curIndex)
                        {
                            // When icon j already holds this cell, the position becomes (1, 1), so
                            // the next lines set curIndex to 1 + gridSize and then one more:
                            // gridSize 4 gives 6.
                            gridPosition = Vector2Int.one;
                        }
                        
                        curIndex = (int)(gridPosition.x + (gridPosition.y) * gridSize);
                        gridPosition = IconGrid[curIndex].UIPosition;
                        // Otherwise a step moves one cell to the right: index 5 becomes 6.
                        curIndex += 1;
                        gridPosition = IconGrid[curIndex].UIPosition;
                    }

                    gridPosition = IconGrid[curIndex].UIPosition;

                    // The cell where the walk ends is where this icon goes.
                    count = curIndex;
                }

                gridPosition = IconGrid[count].UIPosition;

                if (i < gridableObjects.Count)
                {
                    var gridableObject = gridableObjects[i];
                    // Reparents icons that came from OnAddToGrid; setting Transform.parent keeps
                    // the world position, and anchoredPosition is set below.
                    gridableObject.transform.parent = transform;

                    var newPosition = gridableObject.GridRect.anchoredPosition;
                    // UI y grows upward, so rows go down: cell (2, 1) with imageSize 80 sits at
                    // (160, -80).
                    newPosition.x = gridPosition.x * imageSize;
                    newPosition.y = -(gridPosition.y * imageSize);
                    #region Modification
                    // An icon that lands beyond the visible columns triggers a relayout; it keeps its
                    // own cell.
                    if (gridPosition.x > visibleGridCount-1 )
                    {
                        // SetPositions places up to twice the visible columns at two-thirds size;
                        // SetIconSizeAndPosition then re-places the first visibleGridCount columns
                        // at full size, so only the extra columns keep the smaller layout.
                        SetPositions();
                        SetIconSizeAndPosition();
                    }
                    #endregion
                    // These are set after the relayout calls, so those calls moved only icons
                    // placed earlier; this icon takes newPosition and is linked to its cell in
                    // both directions.
                    gridableObject.GridIndex = count;
                    gridableObject.GridRect.anchoredPosition = newPosition;
                    IconGrid[count].GridObject = gridableObject;
                }
            }
            
            // Runs last, so every icon ends up imageSize square with white tints, whatever size
            // the relayout methods gave it.
            for (int i = 0; i < gridableObjects.Count; i++)
            {
                SetSizes(gridableObjects[i]);
            }

        }

        private void SetIconSizeAndPosition()
        {
            // Recomputes imageSize as Awake does, so a resized rect is picked up.
            var imageSizeX = gridRectTransform.rect.width / visibleGridCount;
            var imageSizeY = gridRectTransform.rect.height / visibleGridCount;
            imageSize = imageSizeX < imageSizeY ? imageSizeX : imageSizeY;
            imageSize = maxImageSize < imageSize ? maxImageSize : imageSize;
            // Centres a block visibleGridCount cells wide: width 400, imageSize 80 and
            // visibleGridCount 4 give 200 - 160 = 40, with columns at 40, 120, 200 and 280.
            float startXPosition = (gridRectTransform.rect.width / 2) - (imageSize * visibleGridCount / 2);
            float startYPosition = (gridRectTransform.rect.height / 2) - (imageSize * visibleGridCount / 2);

            for (int x = 0; x < visibleGridCount; x++)
            {
                for (int y = 0; y < visibleGridCount; y++)
                {
                    var newPosition = new Vector2(startXPosition + x * imageSize,
                        -(startYPosition + y * imageSize));
                    var gridIndex = x + y * gridSize;
                    // Empty cells are skipped; only columns and rows below visibleGridCount are
                    // read.
                    if (IconGrid[gridIndex].GridObject == null) continue;
                    
                    IconGrid[gridIndex].GridObject.GridRect.anchoredPosition = newPosition;
                    
                    IconGrid[gridIndex].GridObject.GridRect.sizeDelta = new Vector2(imageSize, imageSize);
                }
            }
        }
        
        private void SetPositions()
        {
            var imageSizeX = gridRectTransform.rect.width / visibleGridCount;
            var imageSizeY = gridRectTransform.rect.height / visibleGridCount;
            imageSize = imageSizeX < imageSizeY ? imageSizeX : imageSizeY;
            imageSize = maxImageSize < imageSize ? maxImageSize : imageSize;
            // Two-thirds of the icon size: 90 becomes 60.
            var imageSizeMerge = imageSize - imageSize / 3;

            var startXPosition = (gridRectTransform.rect.width / 2) - (imageSizeMerge * visibleGridCount / 2);
            var startYPosition = (gridRectTransform.rect.height / 2) - (imageSizeMerge * visibleGridCount / 2);
            
            // Reads cells up to column 2 * visibleGridCount - 1 in each of the first
            // visibleGridCount rows.
            for (int x = 0; x < visibleGridCount * 2; x++)
            {
                for (int y = 0; y < visibleGridCount; y++)
                {
                    var newPosition = new Vector2((startXPosition + x * imageSizeMerge) + 84f,
                        -(startYPosition + y * imageSizeMerge));
                    var gridIndex = x + y * gridSize;
                    if (IconGrid[gridIndex].GridObject == null) continue;


                    IconGrid[gridIndex].GridObject.GridRect.anchoredPosition = newPosition;
                    IconGrid[gridIndex].GridObject.GridRect.sizeDelta = new Vector2(imageSizeMerge, imageSizeMerge);
                }
            }
        }

        private Vector2 FindClosestGridPosition()
        {
            // Works from the grid's own local position, not from the drag delta.
            var transformPosition = transform.localPosition;

            float toggleDistance = 0;

            // Finds the largest icon x, floored at 0 because the search starts there.
            for (int i = 0; i < gridableObjects.Count; i++)
            {
                if (gridableObjects[i].gameObject.transform.localPosition.x > toggleDistance)
                {
                    toggleDistance = gridableObjects[i].gameObject.transform.localPosition.x;
                }
            }

            // Column by truncation: a grid x of 0, a largest icon x of 240 and an imageSize of 80
            // give column 3.
            var gridPositionX = (int)((transformPosition.x + toggleDistance) / imageSize);

            // Once the largest icon x reaches the canvas width, the column uses the difference
            // instead of the sum.
            if (toggleDistance >= canvasRectTransform.rect.width)
            {
                gridPositionX = (int)((transformPosition.x - toggleDistance) / imageSize);
            }

            // Row from the grid's y, made non-negative: a y of -170 with imageSize 80 gives
            // (int)(-2.125) = -2, so row 2.
            var gridPositionY = Mathf.Abs((int)(transformPosition.y / imageSize));

            var gridPositions = new Vector2(gridPositionX, gridPositionY);
            return gridPositions;
        }
        private void OnDrag(DragEvent dragEvent)
        {
            IsDragged = true;

            // Clears the previous step's grey before marking the new cell.
            for (int i = 0; i < IconGrid.Length; i++)
            {
                if (IconGrid[i].GridObject != null)
                {
                    IconGrid[i].GridObject.Image.color = Color.white;
                    IconGrid[i].GridObject.TextMesh.color = Color.white;
                }
            }

            var gridPosition = FindClosestGridPosition();
            var gridPositionX = gridPosition.x;
            var gridPositionY = gridPosition.y;

            // Clamped, so any position off the table maps to cell 0 or to the last cell; column 3,
            // row 1 with gridSize 4 is index 7.
            var curIndex = Mathf.Clamp((int)gridPositionX + (int)(gridPositionY * gridSize), 0, IconGrid.Length - 1);
            var curGridObject = IconGrid[curIndex];

            if (curGridObject.GridObject != null)
            {
                curGridObject.GridObject.Image.color = Color.grey;
                curGridObject.GridObject.TextMesh.color = Color.grey;
            }
        }

        private void SetSizes(UIGridObject uiGridObject)
        {
            uiGridObject.GridRect.sizeDelta = new Vector2(imageSize, imageSize);
            // Label text is half the icon edge: 80 gives 40.
            uiGridObject.TextMesh.fontSize = imageSize / 2;
            uiGridObject.Image.color = Color.white;
            uiGridObject.TextMesh.color = Color.white;
        }
    }
}
