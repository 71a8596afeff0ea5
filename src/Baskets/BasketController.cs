/*
 * Shows one basket in a row of baskets, holding the pieces of one object kind and marking itself
 * as a rewarded or key basket. Create instantiates the prefab at the row's end and sends a spawn
 * request for the object. It then calls Initialize, which sets materials and the key marker, plays
 * the entrance tween and subscribes to BasketDespawnEvent, whose arrival destroys the basket.
 * Pooled pieces join BasketObjects through the global spawn event when their ID matches the first
 * held piece, and leave on despawn; that first entry supplies the basket's object ID and data.
 * SetInLevelCount stores the remaining count, reports it, and pays out a key when a key basket
 * reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LanroTra.ObjectToFill.Events;
using LanroTra.ObjectToFill.Pool;
using LanroTra.ObjectToFill.Place;
using LanroTra.Baskets.Pool;
using LanroTra.Chest.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Baskets
{
    public class BasketController : MonoBehaviour
    {
        /// <summary>
        /// The basket prefab, loaded from Resources.
        /// </summary>
        private const string PREFAB_PATH = "Baskets/Basket";
        /// <summary>
        /// Local x distance between neighbouring baskets; Create puts the nth child of the row at
        /// (n - 1) * 2.5, so the third child sits at x = 5.
        /// </summary>
        private const float BASKET_SPACING = 2.5f;

        /// <summary>
        /// Holds the host object, set by Create, and InLevelCount, the pieces left to hand out,
        /// which SetInLevelCount writes and BasketManager reads and increments.
        /// </summary>
        public BasketObjectData BasketObjectData;
        /// <summary>
        /// Set and cleared by BasketManager while this basket is raised as the one under the
        /// finger.
        /// </summary>
        public bool isOn = false;
        public bool isRewardedVideoBasket {get; private set;}
        /// <summary>
        /// While true, BasketManager's end check treats this basket as finished even with pieces
        /// left; OpenRewarded clears it.
        /// </summary>
        public bool canWatchRewardedVideo { get; private set; }
        private BoxCollider collider;

        /// <summary>
        /// Pieces currently shown in this basket; the first entry decides objectID and what the
        /// public getters return.
        /// </summary>
        private List<BasketObject> BasketObjects = new List<BasketObject>();
        private Vector3 baseBasketRotation;
        private bool isKeyBasket;
        /// <summary>
        /// Always the first entry in BasketObjects, so it throws when the list is empty;
        /// GetObjectData, GetBasketObject and GetObjectID depend on at least
        /// one object being held.
        /// </summary>
        private BasketObject basketObject
        {
            get
            {
                return BasketObjects[0];
            }
        }

        private int objectID
        {
            get
            {
                return basketObject.ObjectGridDataContainer.ObjectID;
            }
        }

        /// <summary>
        /// Counts held pieces whose GameObject is active in the hierarchy, which can differ from
        /// the stored BasketObjectData.InLevelCount.
        /// </summary>
        private int inLevelCount
        {
            get
            {
                return ActiveObjectCount();
            }
        }

        private RewardedBasket.RewardedBasketRenderController _rewardedBasketRenderController;
        /// <summary>
        /// Looks the component up on first use and caches it in the backing field.
        /// </summary>
        private RewardedBasket.RewardedBasketRenderController rewardedBasketRenderController
        {
            get
            {
                if (_rewardedBasketRenderController == null) _rewardedBasketRenderController = GetComponent<RewardedBasket.RewardedBasketRenderController>();
                return _rewardedBasketRenderController;
            }
        }

        [SerializeField] private MeshRenderer meshRenderer;
        [SerializeField] GameObject keyObject;
        
        /// <summary>
        /// Spawn and despawn handlers stay registered while the basket is enabled, so every enabled
        /// basket sees every pooled object and filters for itself.
        /// </summary>
        private void OnEnable()
        {
            EventManager.RegisterHandler<SpawnObjectPoolableEvent>(OnSpawn);
            EventManager.RegisterHandler<DespawnObjectPoolableEvent>(OnDespawn);
            EventManager.RegisterHandler<ObjectNotExistEvent>(OnObjectNotExist);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<SpawnObjectPoolableEvent>(OnSpawn);
            EventManager.UnregisterHandler<DespawnObjectPoolableEvent>(OnDespawn);
            EventManager.UnregisterHandler<ObjectNotExistEvent>(OnObjectNotExist);
        }

        /// <summary>
        /// Makes a basket at the end of the basket row, holding a copy of the object. The host is the
        /// object a bonus basket acts on.
        /// </summary>
        public static BasketController Create(BasketObject basketObject, BasketObject host = null)
        {
            Transform row = FindObjectOfType<BasketManager>().transform;
            // The row is the BasketManager's transform; its childCount already includes the new
            // basket, hence the minus one in the position.
            BasketController basket = Instantiate(Resources.Load<BasketController>(PREFAB_PATH), row);
            basket.transform.localPosition = Vector3.right * BASKET_SPACING * (row.childCount - 1);
            // For a plain basket host is null, so BasketObjectData.BasketObject is null too.
            basket.BasketObjectData = new BasketObjectData { BasketObject = host };

            if (basketObject != null)
                EventManager.Send(SpawnOnBasketEvent.Create(basketObject, new TransformData(basketObject.transform), basket));

            // Baskets made here start as neither rewarded nor key baskets; SetRewarded and
            // SetKeyBasket change that afterwards.
            basket.Initialize(false, false);

            return basket;
        }

        public void Initialize(bool isRewardedVideoBox, bool isKeyBasket)
        {
            // Kept so the spin in SpawnOn can snap back to it, whatever rotation the tween ends
            // on.
            baseBasketRotation = transform.eulerAngles;
            isRewardedVideoBasket = isRewardedVideoBox;
            this.isKeyBasket = isKeyBasket;
            if (isKeyBasket)
                keyObject.SetActive(true);
            if (isRewardedVideoBasket) meshRenderer.sharedMaterials = rewardedBasketRenderController.rewardedVideoCanvasRenderMaterial;
            else meshRenderer.sharedMaterials = rewardedBasketRenderController.normalCanvasRenderMaterial;
            SpawnOn();
            // Registered here rather than in OnEnable and removed by its own handler, so the
            // basket answers one BasketDespawnEvent and then destroys itself.
            EventManager.RegisterHandler<BasketDespawnEvent>(OnBasketDespawn);
        }

        private void OnBasketDespawn(BasketDespawnEvent obj)
        {
            EventManager.UnregisterHandler<BasketDespawnEvent>(OnBasketDespawn);
            Destroy(gameObject);
        }

        /// <summary>
        /// Half a second in, turns the box collider into a trigger for 0.1 s and then makes it
        /// solid again.
        /// </summary>
        private IEnumerator EnableCollider()
        {
            yield return new WaitForSeconds(.5f);
            collider = GetComponent<BoxCollider>();
            collider.isTrigger = true;
            yield return new WaitForSeconds(.1f);
            collider.isTrigger = false;
        }

        private void OnBasketReady(BasketsReadyEvent basketsReadyEvent)
        {
            StartCoroutine(EnableCollider());
        }

        private void SpawnOn()
        {
            // Punches the scale with four vibrations over 0.5 s while adding a quarter turn on z;
            // OnComplete resets the rotation so repeated calls never leave the basket tilted.
            transform.DOPunchScale(new Vector3(1.25f, 1.25f, 1.25f), .50f, 4).SetEase(Ease.InOutQuart);
            transform.DORotate(new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 90f), .5f, RotateMode.LocalAxisAdd).OnComplete(() =>
            {
                transform.eulerAngles = baseBasketRotation;
            });
        }

        private void OnSpawn(SpawnObjectPoolableEvent spawnObjectPoolableEvent)
        {
            // Every basket listens to the same spawn event; only the basket of the object's kind
            // takes it.
            if (spawnObjectPoolableEvent.ObjectGridDataContainer.TryGetComponent(out BasketObject basketObject)
                && spawnObjectPoolableEvent.ObjectID == objectID)
            {
                // Moves the piece onto the basket, parents it, lifts it 3.1 units and jumps it
                // down to local y 0.108 over one second with two bounces.
                basketObject.transform.position = transform.position;
                basketObject.transform.SetParent(transform);
                basketObject.transform.localPosition += new Vector3(0, 3.10f , 0);
                basketObject.transform.DOLocalJump(new Vector3(0, 0.108f, 0), 1, 2, 1);
                // Assigned rather than multiplied, so an object spawned again keeps its size.
                basketObject.transform.localScale = Vector3.one * 0.96f;
                BasketObjects.Add(basketObject);
            }
            
        }

        /// <summary>
        /// Drops a despawned piece of any kind; a piece not in the list leaves it unchanged.
        /// </summary>
        private void OnDespawn(DespawnObjectPoolableEvent despawnObjectPoolableEvent)
        {
            if (despawnObjectPoolableEvent.ObjectGridDataContainer.TryGetComponent(out BasketObject basketObject))
            {
                BasketObjects.Remove(basketObject);
            }
        }

        private void OnObjectNotExist(ObjectNotExistEvent objectNotExistEvent)
        {
            // Matches on the first held object's ID; DOKill completes the running tweens before
            // SpawnOn starts new ones on the same transform.
            if (BasketObjects.Count > 0 && objectNotExistEvent.objectID == objectID)
            {
                transform.DOKill(true);
                SpawnOn();
            }
        }
        private int ActiveObjectCount()
        {
            int tempCount = 0;
            foreach (BasketObject pair in BasketObjects)
            {
                if (pair.gameObject.activeInHierarchy)
                    tempCount++;
            }
            return tempCount;
        }

        private void NoObjectShake()
        {
        }

        public ObjectGridDataContainer GetObjectData()
        {
            return basketObject.ObjectGridDataContainer;
        }

        public BasketObject GetBasketObject()
        {
            return basketObject;
        }

        public int GetObjectID()
        {
            return objectID;
        }

        /// <summary>
        /// Adds without any ID check, which lets a first piece be placed so objectID can be read
        /// afterwards.
        /// </summary>
        public void AddToBasketObejctList(BasketObject basketObject)
        {
            BasketObjects.Add(basketObject);
        }

        /// <summary>
        /// Updates the flag and passes it to the render controller's Initialize; the materials
        /// chosen in Initialize are not reassigned here.
        /// </summary>
        public void SetRewarded(bool isRewarded)
        {
            isRewardedVideoBasket = isRewarded;
            rewardedBasketRenderController.Initialize(isRewarded);
        }
        
        public void SetCanWatch(bool canWatch)
        {
            canWatchRewardedVideo = canWatch;
        }
        
        /// <summary>
        /// The basket's count of pieces, which the level is told of.
        /// </summary>
        public void SetInLevelCount(int count)
        {
            BasketObjectData.InLevelCount = count;
            EventManager.Send(InLevelCountEvent.Create(GetObjectID(), count, GetBasketObject()));
            // A key basket gives its key once its last piece is taken.
            if (isKeyBasket && count == 0)
            {
                SetKeyBasket(false);
                EventManager.Send(AddKeyEvent.Create(1));
                EventManager.Send(KeyPickedEvent.Create(transform.position));
            }
        }

        /// <summary>
        /// Its ad watched, a rewarded basket puts its viewer back in the pool and hands out the
        /// pieces of the object it hosts, whose count the level is told of.
        /// </summary>
        public void OpenRewarded()
        {
            // Clearing canWatchRewardedVideo first makes BasketManager's end check count this
            // basket's pieces again.
            SetCanWatch(false);
            BasketObject viewer = GetBasketObject();
            BasketObjects.Remove(viewer);
            EventManager.Send(DespawnOnBasketEvent.Create(viewer));
            EventManager.Send(SpawnOnBasketEvent.Create(BasketObjectData.BasketObject, new TransformData(viewer.transform), this));
            // The stored count is unchanged; sending it again fires InLevelCountEvent and the key
            // check for the newly opened pieces.
            SetInLevelCount(BasketObjectData.InLevelCount);
        }

        /// <summary>
        /// Toggles both the flag that SetInLevelCount checks and the visible key marker.
        /// </summary>
        public void SetKeyBasket(bool key)
        {
            isKeyBasket = key;
            keyObject.SetActive(key);
        }
    }
}
