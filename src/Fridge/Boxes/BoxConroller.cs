using DG.Tweening;
using LanroTra.CustomBridge;
using LanroTra.Fridge.Boxes.RewardedBoxes;
using LanroTra.Fridge.Events;
using LanroTra.Grid.Events;
using LanroTra.InputControl.Events;
using LanroTra.Level.Events;
using LanroTra.ObjectToFill.Events;
using LanroTra.Sound;
using LanroTra.Systems.Miscellaneous;
using LanroTra.UI.UIGrid.Events;
using UnityEngine;
using UnityEngine.Serialization;
using BralelixLib.Utilities;

namespace LanroTra.Fridge.Boxes
{
    /// <summary>
    /// Moves a box from its shelf spot to the empty slot it was opened into, and puts it back on
    /// reset or on level load.
    /// </summary>
    public class BoxConroller : MonoBehaviour
    {
        [SerializeField] private bool isRewardedVideoBox;
        [SerializeField] private bool canWatchRewardedVideo;
        [SerializeField] private Vector3 position;
        [SerializeField] private Vector3 angle;
        [SerializeField] private float travelDuration;
        [SerializeField] private Collider pickCollider;

        public Transform parentTransform;

        public bool IsBoxPicked = false;

        private Vector3 startPos;
        private Vector3 startAngle;

        private bool IsBoxActive;
        
        RewardedBoxRenderController chainRenderController;

        /// <summary>
        /// Only rewarded-video boxes look up the chain renderer. SetBoxPosition relies on this
        /// lookup when isRewardedVideoBox is set.
        /// </summary>
        private void Awake()
        {
            if (!isRewardedVideoBox)
                return;
            
            chainRenderController = GetComponentInChildren<RewardedBoxRenderController>();
        }

        private void OnEnable()
        {
            EventAggregator.Subscribe<LevelLoadUIGridEvent>(OnLevelLoad);
            EventAggregator.Subscribe<BoxOpenEvent>(OnBoxControl);
            EventAggregator.Subscribe<BoxControlResetEvent>(OnBoxResetControl);
            EventAggregator.Subscribe<GridSetReadyEvent>(OnGridSet);
        }

        private void OnDisable()
        {
            EventAggregator.Unsubscribe<LevelLoadUIGridEvent>(OnLevelLoad);
            EventAggregator.Unsubscribe<BoxOpenEvent>(OnBoxControl);
            EventAggregator.Unsubscribe<BoxControlResetEvent>(OnBoxResetControl);
            EventAggregator.Unsubscribe<GridSetReadyEvent>(OnGridSet);
        }

        /// <summary>
        /// The rest pose is captured once, and ResetBoxPosition restores it as a local transform.
        /// </summary>
        private void Start()
        {
            startPos = transform.position;
            startAngle = transform.eulerAngles;
        }

        /// <summary>
        /// This must be called before Awake runs for the chain renderer lookup to follow the new
        /// value.
        /// </summary>
        public void Initialize(bool isRewardedVideoBox)
        {
            this.isRewardedVideoBox = isRewardedVideoBox;
        }

        private void SetBoxPosition(BaseBoxGrid baseBoxGrid)
        {
            // The original parent is kept so the box can be reparented on reset. The box is
            // detached from it with its world pose kept.
            if (parentTransform == null)
                parentTransform = transform.parent;

            transform.DOScale(new Vector3(1, 1, 1), travelDuration);
            transform.SetParent(null, true);

            // The target is an offset from the slot's first cell.
            var worldPos = baseBoxGrid.grids[0, 0, 0].WorldPosition;
            var newPos = worldPos + position;
            var newAngle = angle;

            var sequence = DOTween.Sequence();
            sequence.Append(transform.DOMove(newPos, travelDuration).SetEase(Ease.OutBack, 0.5f));
            sequence.Join(transform.DORotate(newAngle, travelDuration).SetEase(Ease.OutSine));
            // Picking is only allowed again once the move finishes, so a box in flight cannot be
            // grabbed.
            sequence.OnComplete(() =>
            {
                IsBoxActive = true;
                IsBoxPicked = false;
                pickCollider.enabled = true;

                if (EventAggregator.SubscriberExists<BoxSetEvent>())
                    EventAggregator.Post(this, BoxSetEvent.Create());

                if(isRewardedVideoBox)
                    chainRenderController.OnCheckChainRender();

                SoundManager.Instance.PlaySound2D("box_open");
                
                // If the package is not active, the rewarded video event is skipped. The sound and
                // the other steps still run.
                if(!ActivationSystem.Instance.PackageIsActive)
                    return;

                if (canWatchRewardedVideo)
                    EventAggregator.Post(this, RewardedVideoBoxOpenedEvent.Create());
            });
            
                // This local copy shadows the field, and its y is flattened to 0 before the camera
                // bounds are worked out.
                var startPos = position;
                startPos.y = 0;
                
                var boundPosition = 
                    LerpBetweenVectors.LerpBetweenVectorList.CalculateBounds(startPos, newPos,worldPos + new Vector3(-6, 0, -5));
                
                // The camera is framed around the path of the box, using a fixed field value of
                // 55.
                EventAggregator.Post(this, CameraResetEvent.Create(boundPosition[0], boundPosition[1], 55));
                EventAggregator.Post(this, SmoothCameraEvent.Create());
        }

        private void ResetBoxPosition()
        {
            transform.localEulerAngles = startAngle;
            transform.localPosition = startPos;
            transform.localScale = Vector3.one;

            if (parentTransform != null)
                transform.SetParent(parentTransform);
        }

        /// <summary>
        /// Only an inactive box whose instance id matches the event moves, and only when a slot was
        /// given.
        /// </summary>
        private void OnBoxControl(BoxOpenEvent boxOpenEvent)
        {
            if (IsBoxActive)
                return;

            if (boxOpenEvent.boxId != gameObject.GetInstanceID())
                return;

            if (boxOpenEvent.EmptySlot == null)
                return;

            SetBoxPosition(boxOpenEvent.EmptySlot);
        }

        /// <summary>
        /// A new level turns off the video option and disables picking until GridSetReadyEvent
        /// arrives.
        /// </summary>
        private void OnLevelLoad(LevelLoadUIGridEvent levelLoadUIGridEvent)
        {
            canWatchRewardedVideo = false;
            
            ResetBoxPosition();

            IsBoxActive = false;
            IsBoxPicked = false;
            pickCollider.enabled = false;
        }

        private void OnGridSet(GridSetReadyEvent gridSetReadyEvent)
        {
            pickCollider.enabled = true;
        }
        /// <summary>
        /// Only a box that has been opened returns to its rest pose.
        /// </summary>
        private void OnBoxResetControl(BoxControlResetEvent boxControlResetEvent)
        {
            if (!IsBoxActive)
                return;

            IsBoxPicked = false;
            IsBoxActive = false;

            ResetBoxPosition();
        }
    }
}
