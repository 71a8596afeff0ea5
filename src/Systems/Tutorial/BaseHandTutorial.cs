/*
 * Base for hand-hint overlays. Each overlay resets its visuals before it appears and starts a
 * looping hint animation once the appear transition ends. It hides itself when the player gives
 * further input during play. Level events decide whether it stays alive: loading any level but the
 * first deactivates it, and loading the first level resets it. Subclasses supply the tween loop
 * through PlayTutorialAnimation. Each pass calls the next, until the window is disappearing or
 * hidden. Pool spawn and despawn callbacks reset or stop the overlay.
 */
using System.Collections;
using DG.Tweening;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Input;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Windows;
using Lean.Pool;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LanroTra.Systems.Tutorial
{
    public abstract class BaseHandTutorial : BaseWindow, IHandTutorial, IPoolable, IPointerDownHandler
    {
        [SerializeField] protected Image backgroundImage;
        [SerializeField] protected Image handImage;
        [SerializeField] protected RectTransform handRectTransform;
        [SerializeField] protected RectTransform textRectTransform;
        [SerializeField] protected TextMeshProUGUI text;
        /// <summary>
        /// Base tween length in seconds; subclasses multiply or divide it for individual steps.
        /// </summary>
        [SerializeField] protected float duration;
        /// <summary>
        /// Only half of this value is used, as the wait before the first animation pass.
        /// </summary>
        [SerializeField] protected float delayBetweenLoops;
        [SerializeField] protected Ease ease;

        public float Duration => duration;
        public float DelayBetweenLoops => delayBetweenLoops;
        public Ease Ease => ease;

        protected override void Initialize()
        {
            base.Initialize();
            // Activates the object and moves it to Unity's Default layer (0) before subscribing to
            // level and input events.
            gameObject.SetActive(true);
            gameObject.layer = 0;
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.RegisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
            EventManager.RegisterHandler<FirstInputEvent>(OnFirstInput);
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.UnregisterHandler<LevelUnloadedEvent>(OnLevelUnloaded);
            EventManager.UnregisterHandler<FirstInputEvent>(OnFirstInput);
        }

        private void OnLevelUnloaded(LevelUnloadedEvent obj)
        {
            // On the first level the loop is left running across the unload, so it survives into
            // the reload of the same level.
            if (LevelSystem.Instance.CurrentLevelNumber == 1)
            {
                return;
            }

            // This cancels only a pending PlayCoroutine wait; a tween chain that is already
            // running ends only through the visibility check in PlayTutorialAnimation.
            StopAllCoroutines();
        }

        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            // Any level but the first hides the tutorial outright instead of fading it.
            if (LevelSystem.Instance.CurrentLevelNumber != 1)
            {
                gameObject.SetActive(false);
                return;
            }

            // On level 1 the hand and text are made transparent again, so the next appearance
            // starts from the default look.
            SetDefaults();
        }

        protected virtual void SetDefaults()
        {
            // Alpha 0 hides the hand and text until the subclass tweens fade them in.
            handImage.color = new Color(1f, 1f, 1f, 0f);
            text.color = new Color(1f, 1f, 1f, 0f);
        }

        protected override void OnPreAppear()
        {
            SetDefaults();
            // The background starts as fully transparent black before each appearance.
            backgroundImage.color = new Color(0f, 0f, 0f, 0f);
        }

        private void OnFirstInput(FirstInputEvent obj)
        {
            // Only a non-first input while the game is playing dismisses the hint; the first input
            // and any input outside play are ignored.
            if (obj.IsFirst || !GameStates.GameStateSystem.Instance.IsGamePlaying)
            {
                return;
            }
            
            Disappear();
        }

        protected override void OnAppearingComplete()
        {
            base.OnAppearingComplete();
            // The loop starts only after the appear transition has finished; then
            // TutorialAppearingCompletedEvent tells other systems.
            PlayAnimation();
            EventManager.Send(TutorialAppearingCompletedEvent.Create());
        }

        protected override void OnDisappearingComplete()
        {
            base.OnDisappearingComplete();
            // Cancels any pending start delay before the object is deactivated.
            StopAllCoroutines();
            gameObject.SetActive(false);
        }

        public void OnSpawn()
        {
            // Lean Pool callback: a spawned instance starts reset and inactive until Appear is
            // called.
            SetDefaults();
            gameObject.SetActive(false);
        }

        public void OnDespawn()
        {
            StopAllCoroutines();
            gameObject.SetActive(false);
        }

        public virtual void PlayAnimation(bool isFirst = true, bool delay = true)
        {
            // The delay applies only to the first pass. With delayBetweenLoops 2 and delay true,
            // the first pass waits 1 second; repeat passes, or delay false, wait 0. WaitForSeconds
            // uses scaled time, so a slowed time scale stretches this wait.
            _ = StartCoroutine(PlayCoroutine(isFirst, delay && isFirst ? DelayBetweenLoops/2f : 0f));
        }

        private IEnumerator PlayCoroutine(bool isFirst = true, float delayTime = 0f)
        {
            yield return new WaitForSeconds(delayTime);
            PlayTutorialAnimation(isFirst);
        }

        /// <summary>
        /// Implementations run one pass and call themselves with false at its end. When isFirst is
        /// false, they return at once if the window is disappearing or not visible.
        /// </summary>
        protected abstract void PlayTutorialAnimation(bool isFirst = true);
        
        public void OnPointerDown(PointerEventData eventData)
        {
        }
    }
}
