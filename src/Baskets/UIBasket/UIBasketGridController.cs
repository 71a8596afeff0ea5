/*
 * Builds the row of UI basket tiles from a list of basket data. One tile is made per entry. The
 * tile at index 1 becomes the middle tile and is clicked once every tile exists, and the layout is
 * then refreshed. DeInitialize clears each tile's selected flag and hides the grid.
 */
using System.Collections.Generic;
using DG.Tweening;
using LanroTra.Baskets.Pool;
using LanroTra.Level;
using LanroTra.ObjectToFill.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Inventory;
using LanroTra.UI.UIGrid.Events;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Baskets.UIBasket
{
    public class UIBasketGridController : MonoBehaviour
    {
        [SerializeField] private Tile tilePrefab;

        private ContentSizeFitter contentSizeFitter;

        private List<Tile> tiles;
        

        public Transform middleTile { get; private set; }

        private void Awake()
        {
            // GetComponent on a component searches its own GameObject, so the GridLayoutGroup and
            // the ContentSizeFitter must both sit on this object.
            contentSizeFitter = GetComponent<GridLayoutGroup>().GetComponent<ContentSizeFitter>();
        }

        /// <summary>
        /// Each call makes a new tile list and new tiles; the tiles of an earlier call go.
        /// </summary>
        public void Initialize(List<BasketData> basketDatas, Dictionary<BasketData,int> idDict)
        {
            // DeInitialize deactivates the object, so it is switched back on here.
            gameObject.SetActive(true);
            
            tiles?.ForEach(tile => Destroy(tile.gameObject));
            tiles = new List<Tile>();
            
            for (int i = 0; i < basketDatas.Count; i++)
            {
                Tile spawnedTile = Instantiate(tilePrefab, transform);
                spawnedTile.name = "UI BASKET";
                spawnedTile.Initialize(basketDatas[i]);
                tiles.Add(spawnedTile);

                // With three baskets (indices 0, 1, 2), the second one is the middle tile; with
                // only one basket, middleTile is not set.
                if (i == 1)
                {
                    spawnedTile.SetID(1);
                    middleTile = spawnedTile.transform;
                }else spawnedTile.SetID(0);
            }

            // The middle tile is clicked once every tile exists, so each of them learns the selection.
            if (tiles.Count > 1)
            {
                TileButtonController tileButtonController = tiles[1].GetComponent<TileButtonController>();
                tileButtonController.SendHandler(TileButtonController.TileButtonEvents.Clicked);
            }

            // Turning the fitter off and on again makes it resize for the newly created tiles.
            contentSizeFitter.enabled = false;
            contentSizeFitter.enabled = true;
        }

        public void DeInitialize()
        {
            // tiles is only created by Initialize, so this needs a prior Initialize call.
            for (int i = 0; i < tiles.Count; i++)
            {
                tiles[i].DeInitialize();
            }
            
            gameObject.SetActive(false);
        }
    }
}
