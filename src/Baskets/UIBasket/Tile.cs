/*
 * Drives one UI basket tile: its sprite, its count label and its selected state. The grid
 * controller calls Initialize and then SetID on each new tile, and a click hands the selection
 * from the previously selected tile to this one. Every enabled tile hears UIBasketSelectedEvent,
 * so all of them keep the same lastSelectedTile. InLevelCountEvent updates only the tile whose
 * basket transform matches the event's basket object's parent.
 */
using LanroTra.Baskets.Pool;
using LanroTra.ObjectToFill.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.UI.UIGrid.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace LanroTra.Baskets.UIBasket
{
    public class Tile : MonoBehaviour
    {
        [SerializeField] private Image objectImage;
        [SerializeField] private Image backgroundImage;

        [SerializeField] private Color selectionBackgroundColor;
        
        [SerializeField] private AnimationCurve shakeEase;
        
        /// <summary>
        /// The count shown on the label; OnPointerClick does nothing while it is zero.
        /// </summary>
        private int objectCount;
        private TMP_Text objectCountText;
        
        private BasketObject basketObject;
        private Transform basket;
        private bool isSelected;
        private Color defaultBackgroundColor;
        private int objectID;

        /// <summary>
        /// Starts as this tile in Initialize and is replaced by each UIBasketSelectedEvent, so
        /// every tile tracks the tile selected most recently.
        /// </summary>
        private Tile lastSelectedTile;

        private void Awake()
        {
            objectCountText = GetComponentInChildren<TMP_Text>();
            // The label stays hidden until Initialize gives it a count.
            objectCountText.enabled = false;
        }

        public void Initialize(Level.BasketData basketData)
        {
            isSelected = false;
            
            // Unity's SendMessageUpwards calls HandleBasketInitialize on components of this object
            // and its ancestors, passing this tile.
            SendMessageUpwards("HandleBasketInitialize",this);
            
            lastSelectedTile = this;
            base.GetComponent<BoxCollider>().enabled = true;
            // The color is read before SetID runs, so it still holds the prefab's background and
            // not the selection color.
            defaultBackgroundColor = backgroundImage.color;

            objectImage.sprite = basketData.BasketSprite;
            basketObject = basketData.BasketObject;
            // Tiles are matched by this parent transform, not by the basket object, because the
            // object a basket holds can change.
            basket = basketObject.transform.parent;
            objectCount = basketData.CorrespondingObjectLevelCount;
            objectCountText.enabled = true;
            
            UpdateObjectCountText();
        }
        
        public void DeInitialize()
        {
            isSelected = false;
        }

        private void OnEnable()
        {
            EventManager.RegisterHandler<ToggleSpawnEvent>(OnToggle);
            EventManager.RegisterHandler<SpawnedObjectsGridEvent>(OnSpawn);
            EventManager.RegisterHandler<DespawnedObjectsGridEvent>(OnDespawn);
            EventManager.RegisterHandler<ObjectNotExistEvent>(OnObjectNotExist);
            EventManager.RegisterHandler<UIBasketSelectedEvent>(OnUIBasketSelected);
            EventManager.RegisterHandler<InLevelCountEvent>(OnInLevelCount);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<ToggleSpawnEvent>(OnToggle);
            EventManager.UnregisterHandler<SpawnedObjectsGridEvent>(OnSpawn);
            EventManager.UnregisterHandler<DespawnedObjectsGridEvent>(OnDespawn);
            EventManager.UnregisterHandler<ObjectNotExistEvent>(OnObjectNotExist);
            EventManager.UnregisterHandler<UIBasketSelectedEvent>(OnUIBasketSelected);
            EventManager.UnregisterHandler<InLevelCountEvent>(OnInLevelCount);
        }

        private void OnToggle(ToggleSpawnEvent obj)
        {
        }
        
        private void OnSpawn(SpawnedObjectsGridEvent obj)
        {
        }
        
        private void OnDespawn(DespawnedObjectsGridEvent obj)
        {
        }

        private void OnObjectNotExist(ObjectNotExistEvent obj)
        {
        }

        /// <summary>
        /// The tile shows its own basket, the one its object was built in, so a second basket of the
        /// same grocery leaves it as it is: that basket's count, and the object it holds now, which
        /// changes when a rewarded basket opens.
        /// </summary>
        private void OnInLevelCount(InLevelCountEvent obj)
        {
            // This is a reference comparison of transforms, so a different object in the same
            // basket still passes.
            if (obj.BasketObject.transform.parent != basket) return;
            basketObject = obj.BasketObject;
            objectImage.sprite = basketObject.ObjectGridDataContainer.ObjectSprite;
            objectCount = obj.InLevelCount;
            UpdateObjectCountText();
        }

        private void OnUIBasketSelected(UIBasketSelectedEvent obj)
        {
            lastSelectedTile = obj.SelectedTile;
        }

        public void SetID(int id)
        {
            objectID = id;

            // ID 1 marks the middle tile, which gets the selection background and black count
            // text; any other ID sets the default background.
            if (objectID == 1)
            {
                objectCountText.color = Color.black;
                backgroundImage.color = selectionBackgroundColor;
            }else backgroundImage.color = defaultBackgroundColor;
            
        }
        
        private void UpdateObjectCountText()
        {
            objectCountText.SetText(objectCount.ToString());
        }
        
        private void UpdateBackgroundColor()
        {
            backgroundImage.color = defaultBackgroundColor;
        }
        
        public void OnPointerClick()
        {
            if (objectCount != 0)
            {
                lastSelectedTile.objectImage.enabled = true;
                objectImage.enabled = false;
                lastSelectedTile.transform.localScale = Vector3.one;
                lastSelectedTile.SetSelected(false);

                // The selected tile is drawn at 1.2 times its normal size; the previous one goes
                // back to scale 1.
                this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                
                SetSelected(true);
                // Every enabled tile receives this event, this one included, and stores this tile
                // as lastSelectedTile.
                EventManager.Send(UIBasketSelectedEvent.Create(this));
            }
        }
        
        private bool CheckForObjectCount()
        {
            if (objectCount == 5)
            {
                return true;
            }
            
            return false;
        }

        public void SetSelected(bool select)
        {
            isSelected = select;
        }
        public void OnDrag(PointerEventData eventData)
        {
            Debug.Log("Drag!");
        }
    }
}
