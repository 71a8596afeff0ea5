/*
 * Moves one box from its shelf to a spot set relative to a grid's first cell, and puts it back on
 * reset or level load. A BoxOpenEvent naming this inactive box starts SetBoxPosition, which
 * detaches the box, tweens it into place and sends the camera events at once. Only when the tween
 * ends does the box become active, turn its collider on and send BoxSetEvent and BoxReadyEvent. A
 * BoxControlResetEvent returns an active box, and each level load returns the box and disables its
 * collider until a GridSetReadyEvent. Both returns restore the rest pose captured in Awake.
 */
using Code.Scripts.Fridge.Events;
using DG.Tweening;
using LanroTra.CustomBridge;
using LanroTra.Fridge.Boxes.RewardedBoxes;
using LanroTra.Fridge.Events;
using LanroTra.Grid.Events;
using LanroTra.InputControl.Events;
using LanroTra.Level.Events;
using LanroTra.ObjectToFill.Events;
using LanroTra.UI.UIGrid.Events;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.EventSystem;
using UnityEngine;
using BralelixLib.Utilities;

namespace LanroTra.Fridge.Boxes
{
    public class BoxConroller : MonoBehaviour
    {
        /// <summary>
        /// Awake looks up the chain renderer only if this is true at that moment, even though
        /// Initialize can change the flag later.
        /// </summary>
        [SerializeField] private bool isRewardedVideoBox;
        /// <summary>
        /// Cleared on every level load. When it is true at the end of an opening and the package is
        /// active, RewardedVideoBoxOpenedEvent is sent.
        /// </summary>
        [SerializeField] private bool canWatchRewardedVideo;
        /// <summary>
        /// Offset added to the world position of cell [0,0,0] to get the opened position; angle
        /// below is the target rotation for DORotate.
        /// </summary>
        [SerializeField] private Vector3 position;
        [SerializeField] private Vector3 angle;
        [SerializeField] private float travelDuration;
        [SerializeField] private Collider pickCollider;

        /// <summary>
        /// Shelf parent: filled from the current parent on the first opening if unset, and used to
        /// reattach the box on reset.
        /// </summary>
        public Transform parentTransform;

        /// <summary>
        /// Cleared when the box is set in place, reset or reloaded.
        /// </summary>
        public bool IsBoxPicked = false;

        private Vector3 startPos;
        private Vector3 startAngle;

        public bool IsBoxActive { get; private set; }
        
        RewardedBoxRenderController chainRenderController;

        /// <summary>
        /// The rest pose under the shelf is captured once, when the box is made, and
        /// ResetBoxPosition restores it there. Only rewarded-video boxes look up the chain
        /// renderer; SetBoxPosition relies on this lookup when isRewardedVideoBox is set.
        /// </summary>
        private void Awake()
        {
            startPos = transform.localPosition;
            startAngle = transform.localEulerAngles;

            if (!isRewardedVideoBox)
                return;
            
            chainRenderController = GetComponentInChildren<RewardedBoxRenderController>();
        }

        private void OnEnable()
        {
            EventManager.RegisterHandler<LevelLoadUIGridEvent>(OnLevelLoad);
            EventManager.RegisterHandler<BoxOpenEvent>(OnBoxControl);
            EventManager.RegisterHandler<BoxControlResetEvent>(OnBoxResetControl);
            EventManager.RegisterHandler<GridSetReadyEvent>(OnGridSet);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<LevelLoadUIGridEvent>(OnLevelLoad);
            EventManager.UnregisterHandler<BoxOpenEvent>(OnBoxControl);
            EventManager.UnregisterHandler<BoxControlResetEvent>(OnBoxResetControl);
            EventManager.UnregisterHandler<GridSetReadyEvent>(OnGridSet);
        }

        public void Initialize(bool isRewardedVideoBox)
        {
            this.isRewardedVideoBox = isRewardedVideoBox;
        }

        private void SetBoxPosition(BaseBoxGrid baseBoxGrid)
        {
            // The parent must be captured before the box is detached below, or the reset has
            // nothing to reattach to.
            if (parentTransform == null)
                parentTransform = transform.parent;

            transform.DOScale(new Vector3(1, 1, 1), travelDuration);
            // Keeping the world position lets the tweens start from where the box appears on the
            // shelf.
            transform.SetParent(null, true);

            // Example: a cell at (0.5, 4.5, 4.5) with position (1, 0, -2) gives a target of (1.5,
            // 4.5, 2.5).
            var worldPos = baseBoxGrid.grids[0, 0, 0].WorldPosition;
            var newPos = worldPos + position;
            var newAngle = angle;

            var sequence = DOTween.Sequence();
            // OutBack with overshoot 0.5 lets the box pass the target slightly before settling,
            // and Join runs the rotation over the same time.
            sequence.Append(transform.DOMove(newPos, travelDuration).SetEase(Ease.OutBack, 0.5f));
            sequence.Join(transform.DORotate(newAngle, travelDuration).SetEase(Ease.OutSine));
            sequence.OnComplete(() =>
            {
                IsBoxActive = true;
                IsBoxPicked = false;
                pickCollider.enabled = true;

                EventManager.Send(BoxSetEvent.Create());
                // The box is in place, so its cells take objects now.
                EventManager.Send(BoxReadyEvent.Create());

                // Awake fetched chainRenderController only for rewarded boxes, so this guard keeps
                // other boxes from calling it.
                if(isRewardedVideoBox)
                    chainRenderController.Initialize(isRewardedVideoBox);

                SoundSystem.Instance.PlayUI(name: "box_open");
                
                // The rewarded event needs both an active package and canWatchRewardedVideo.
                if(!ActivationSystem.Instance.PackageIsActive)
                    return;

                if (canWatchRewardedVideo)
                    EventManager.Send(RewardedVideoBoxOpenedEvent.Create());
            });
            
                // This local hides the stored rest position and holds the configured offset
                // flattened to y = 0. It frames the camera along with the target and a point
                // offset (-6, 0, -5) from the grid origin. The camera events go out immediately,
                // so the camera moves while the box is still travelling.
                var startPos = position;
                startPos.y = 0;
                
                var boundPosition = 
                    LerpBetweenVectors.LerpBetweenVectorList.CalculateBounds(startPos, newPos,worldPos + new Vector3(-6, 0, -5));
                
                EventManager.Send(CameraResetEvent.Create(boundPosition[0], boundPosition[1], 55));
                EventManager.Send(SmoothCameraEvent.Create());
        }

        private void ResetBoxPosition()
        {
            // Local values are written first. SetParent with worldPositionStays false keeps them
            // as local values under the shelf parent, which restores the captured pose.
            transform.localEulerAngles = startAngle;
            transform.localPosition = startPos;
            transform.localScale = Vector3.one;

            if (parentTransform != null)
                transform.SetParent(parentTransform, false);
        }

        /// <summary>
        /// Only an inactive box that the event names moves, and only when a slot was given.
        /// </summary>
        private void OnBoxControl(BoxOpenEvent boxOpenEvent)
        {
            if (IsBoxActive)
                return;

            if (boxOpenEvent.BoxController != this)
                return;

            if (boxOpenEvent.BaseBoxGrid == null)
                return;

            SetBoxPosition(boxOpenEvent.BaseBoxGrid);
        }

        private void OnLevelLoad(LevelLoadUIGridEvent levelLoadUIGridEvent)
        {
            canWatchRewardedVideo = false;
            
            ResetBoxPosition();

            IsBoxActive = false;
            IsBoxPicked = false;
            // The collider stays off until GridSetReadyEvent turns it back on.
            pickCollider.enabled = false;
        }

        private void OnGridSet(GridSetReadyEvent gridSetReadyEvent)
        {
            pickCollider.enabled = true;
        }
        private void OnBoxResetControl(BoxControlResetEvent boxControlResetEvent)
        {
            // Only an active box returns, so repeated reset events change nothing.
            if (!IsBoxActive)
                return;

            IsBoxPicked = false;
            IsBoxActive = false;

            ResetBoxPosition();
        }
    }
}
