/*
 * Finds hand hints under the main canvas safe area and makes one from a prefab when none exists.
 * It shows the tap hint when level 1 loads and hides hints by type. The list of hints is rebuilt
 * from the hierarchy each time it is read, so newly created or inactive hints are included.
 */
using System.Collections.Generic;
using System.Linq;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using UnityEngine;

namespace LanroTra.Systems.Tutorial
{
    public class TutorialSystem : BaseSystem<TutorialSystem>
    {
        [SerializeField] private List<BaseHandTutorial> handTutorialPrefabs;

        private RectTransform safeAreaRectTransform =>
            WindowSystem.Instance.Get<StaticMainCanvas>().SafeAreaRectTransform;

        public List<BaseHandTutorial> HandTutorialPrefabs => handTutorialPrefabs; 
        /// <summary>
        /// Scans the safe area's children each time it is read, including inactive ones because of
        /// the true argument.
        /// </summary>
        private List<IHandTutorial> handTutorials =>
            safeAreaRectTransform.GetComponentsInChildren<IHandTutorial>(true).ToList();

        public override void Initialize()
        {
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        public override void DeInitialize()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            base.DeInitialize();
        }

        /// <summary>
        /// The first level shows the tap hint, made from its prefab the first time.
        /// </summary>
        private void OnLevelLoaded(LevelLoadedEvent obj)
        {
            if (LevelSystem.Instance.CurrentLevelNumber != 1)
                return;
            TapHandTutorial hand = handTutorials.OfType<TapHandTutorial>().FirstOrDefault()
                                   ?? ForceGet<TapHandTutorial>(handTutorialPrefabs.OfType<TapHandTutorial>().First());
            hand.Appear();
        }
        
        /// <summary>
        /// Returns an existing tutorial of type T when no prefab is given, or one of the type of
        /// the prefab; otherwise spawns one from the prefab.
        /// </summary>
        public T ForceGet<T>(IHandTutorial prefab = null) where T : IHandTutorial
        {
            IHandTutorial obj = handTutorials.FirstOrDefault(window =>
                (window is T && prefab == null) || (prefab != null && window.GetType() == prefab.GetType()));

            if (obj != null)
            {
                return (T) obj;
            }

            obj = Instantiate((BaseHandTutorial)(IHandTutorial)prefab, safeAreaRectTransform);
            // The added CanvasGroup keeps the spawned hint from taking clicks or blocking
            // raycasts, so touches reach the game beneath it.
            var canvasGroup = ((MonoBehaviour) obj).gameObject.AddComponent<CanvasGroup>();
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;

            return (T) obj;
        }

        public void Hide<T>(float? delay = null, float? duration = null) where T : IHandTutorial
        {
            // Only the first hint of type T that is also an IWindow is hidden; if there is none,
            // the call does nothing.
            if (handTutorials.FirstOrDefault(window => window is T) is IWindow obj)
            {
                obj.Disappear(delay, duration);
            }
        }
    }
}
