/*
 * Moves a bubble in looping random paths between fixed and corner-like screen points while
 * gameplay runs. Initialize measures offsets from the screen size, then waits 0.1 seconds and for
 * the playing state before activating the object. The level-end, game-end and win events switch
 * the bubble off, and a completed rewarded ad restarts it. MoveBubble starts a 16-second path that
 * begins and ends at a base point, and each finished path chains a new random one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.GameStates.Events;
using LanroTra.UI.KeyBubble.Events;
using LanroTra.UI.UIGrid.Events;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.KeyBubble.Bubble
{
    public class BubbleMovementController : MonoBehaviour
    {
        [SerializeField] private RectTransform rectTransform;
        [SerializeField] private CanvasScaler canvasScaler;

        private float bubbleWidthOffset;
        private float bubbleHeightOffset;

        private Sequence sequence;

        private float screenWidth
        {
            get
            {
                // Example: reference height 1920 on a 960-pixel-tall screen gives ratio 2, so a
                // 540-pixel-wide screen reads 1080; minus the offset of 108 this leaves 972.
                var ratio = canvasScaler.referenceResolution.y / (float)Screen.height;
                return (Screen.width * ratio) - bubbleWidthOffset;
            }
        }

        private float screenHeight
        {
            get
            {
                var ratio = canvasScaler.referenceResolution.y / (float)Screen.height;
                return (Screen.height * ratio) - bubbleHeightOffset;
            }
        }

        /// <summary>
        /// Scales 50 units per 320 pixels of screen width, so a 640-pixel-wide screen gives 100.
        /// </summary>
        private float bannerOffset => Screen.width / 320f * 50f;
        public void Initialize() {
             // The offsets are recomputed from the current screen at every call: a fifth of the
             // width and a seventh of the height.
             bubbleWidthOffset = Screen.width / 5f;
             bubbleHeightOffset = Screen.height / 7f;
            DOTween.Kill(sequence, true);
            StartCoroutine(InitCoroutine());
        }

        private IEnumerator InitCoroutine()
        {
            yield return new WaitForSeconds(.1f); 
            // Polls once per frame, so the object appears only once gameplay is on.
            while (!GameStateSystem.Instance.IsGamePlaying)
            {
                yield return null;
            }
            gameObject.SetActive(true);
        }

        public void DeInitialize(bool isImmediate = false)
        {
            // Deactivating also unregisters all four event handlers through OnDisable.
            gameObject.SetActive(false);
            // ShowOut uses the default, so the level-end button hides the bubble without killing
            // its sequence, while game end and win kill it.
            if (isImmediate)
                sequence?.Kill();
        }
        
        /// <summary>
        /// Handlers exist only while the object is active, so events raised while it is hidden,
        /// including a completed rewarded ad, are not received.
        /// </summary>
        private void OnEnable() {
            EventManager.RegisterHandler<LevelEndButtonEvent>(OnLevelEndButton);
            EventManager.RegisterHandler<GamePlayingEndEvent>(OnGamePlayingEnd);
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<KeyBubbleRewardedAdCompletedEvent>(OnKeyBubbleRewardedAdCompleted);
        }
        private void OnDisable() {
            EventManager.UnregisterHandler<LevelEndButtonEvent>(OnLevelEndButton);
            EventManager.UnregisterHandler<GamePlayingEndEvent>(OnGamePlayingEnd);
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<KeyBubbleRewardedAdCompletedEvent>(OnKeyBubbleRewardedAdCompleted);
        }

        private void OnLevelEndButton(LevelEndButtonEvent obj)
        {
            ShowOut();
        }
        private void OnGamePlayingEnd(GamePlayingEndEvent obj) { DeInitialize(true); }
        private void OnGameWon(GameWonEvent obj) { DeInitialize(true); }

        private void OnKeyBubbleRewardedAdCompleted(KeyBubbleRewardedAdCompletedEvent obj)
        {
            Initialize();
        }

        public void MoveBubble()
        {
            Move(CreatePath().ToArray());
        }

        private void Move(Vector3[] path)
        {
            // The old sequence is killed uncompleted, so its OnComplete starts no second loop.
            // Then this call overwrites that sequence.
            sequence?.Kill();
            // The bubble jumps to the path's first point, the base point, before tweening.
            rectTransform.position = path[0];
            // The linear ease keeps the pace even across the 16 seconds, and each completion
            // builds a fresh random path, so the loop runs until killed.
            sequence = DOTween.Sequence()
                .Append(rectTransform.DOPath(path, 16.0f, PathType.CatmullRom).SetEase(Ease.Linear))
                .OnComplete(()=>Move(CreatePath().ToArray()));
        }

        public void ShowOut() {
            DeInitialize();
        }

        private List<Vector3> CreatePath()
        {
            var list = new List<Vector3>();
            // Six points, a base point, four random points and the base point again, so every loop
            // starts and ends at the same spot.
            list.Add(GetBasePoint());
            list.Add(GetRandomPoint());
            list.Add(GetRandomPoint());
            list.Add(GetRandomPoint());
            list.Add(GetRandomPoint());
            list.Add(GetBasePoint());
            return list;
        }

        private Vector2 GetBasePoint()
        {
            return new Vector2(-bubbleWidthOffset, bannerOffset);
        }

        private Vector2 GetRandomPoint()
        {
            // The integer Random.Range excludes its max: bagX is 0 or 1 with even odds, and bagY
            // is 0 to 3.
            var bagX = Random.Range(0, 2);
            var bagY = Random.Range(0, 4);
            var x = bagX == 0 ? screenWidth : 0;
            // y is bannerOffset three times in four and screenHeight only when bagY is 0, while x
            // is screenWidth or 0 evenly, giving four possible points.
            var y = bagY != 0 ? bannerOffset : screenHeight;
            return new Vector2(x, y);
        }
    }
}
