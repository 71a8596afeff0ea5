/*
 * A UI window base that, on Awake, registers itself with WindowSystem, runs the Initialize hook
 * and marks itself initialized, then unregisters on destroy. Showing and hiding run as coroutines
 * on this component. Appear activates the object, stops a running hide and starts the show
 * sequence, while Disappear starts the hide sequence and keeps its handle so a later Appear can
 * cancel it. Each sequence sets the state flags, calls a pre hook, switches raycast blocking and
 * IsVisible, waits on an overridable progress coroutine, then calls a completion hook. Subclasses
 * add animation by overriding these progress coroutines and hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Windows
{
    /// <summary>
    /// Unity adds a CanvasGroup when this component is added, so the CanvasGroup getter finds one,
    /// while Canvas and RectTransform have no such guarantee and may come back null.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public abstract class BaseWindow : MonoBehaviour, IWindow
    {
        [SerializeField] private RenderMode cameraRenderMode;
        [SerializeField] private GameObject blockerGameObject;

        private CanvasGroup canvasGroup;
        private Canvas canvas;
        private RectTransform rectTransform;
        private List<IWindow> windows;
        private Coroutine disappearCoroutine;
    
        public RenderMode CameraRenderMode => cameraRenderMode;
        public bool IsInitialized { get; protected set; }
        public bool IsVisible { get; protected set; }
        public bool IsAppearing { get; protected set; }
        public bool IsDisappearing { get; protected set; }

        public CanvasGroup CanvasGroup
        {
            get
            {
                // Unity's overloaded null check treats a destroyed component as null, so in that
                // case the cached reference is fetched again.
                if (canvasGroup == null)
                    canvasGroup = GetComponent<CanvasGroup>();
                return canvasGroup;
            }
        }

        public Canvas Canvas
        {
            get
            {
                if (canvas == null)
                    canvas = GetComponent<Canvas>();
                return canvas;
            }
        }

        public RectTransform RectTransform
        {
            get
            {
                if (rectTransform == null)
                    rectTransform = GetComponent<RectTransform>();
                return rectTransform;
            }
        }

        public List<IWindow> Windows
        {
            get
            {
                // Created empty on first access; nothing in this class adds to it.
                if (windows == null)
                    windows = new List<IWindow>();
                return windows;
            }
        }

        private void InternalInitialize()
        {
            // Registers with the window system, which finds windows by type.
            WindowSystem.Instance?.Add(this);
            Initialize();
            IsInitialized = true;
        }

        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// A subclass that overrides Awake must call the base version, or the window is neither
        /// registered nor marked initialized.
        /// </summary>
        protected virtual void Awake()
        {
            InternalInitialize();
        }

        protected virtual void Start()
        {
        }

        /// <summary>
        /// Overrides must call the base version, or the window system keeps a reference to the
        /// destroyed window.
        /// </summary>
        protected virtual void OnDestroy()
        {
            WindowSystem.Instance?.Remove(this);
        }
    
        public void SetActive(bool isActive = true)
        {
            gameObject.SetActive(isActive);
        }

        public void SetInteractible(bool isInteractable = true)
        {
            CanvasGroup.interactable = isInteractable;
        }

        public void SetBlocksRaycasts(bool blocksRaycasts = true)
        {
            CanvasGroup.blocksRaycasts = blocksRaycasts;
        }

        public void SetActiveBlocker(bool activate)
        {
            if (blockerGameObject != null)
                blockerGameObject.SetActive(activate);
        }

        public void Appear(float? delay = null, float? duration = null)
        {
            // The coroutine runs on this component, so calling this while the object is inactive
            // fails in Unity: the object is activated before it starts.
            SetActive(true);
            // A hide still running would deactivate the window once shown, so it stops here.
            if (disappearCoroutine != null)
                StopCoroutine(disappearCoroutine);
            StartCoroutine(AppearCoroutine(delay, duration));
        }

        protected IEnumerator AppearCoroutine(float? delay, float? duration)
        {
            IsAppearing = true;
            IsDisappearing = false;

            OnPreAppear();

            SetActive(true);
            // Raycasts are enabled before the progress coroutine runs, so the window already takes
            // input while it animates in.
            SetBlocksRaycasts(true);
            IsVisible = true;

            // Unity runs the nested enumerator to its end before resuming here, so the completion
            // hook follows the whole animation; the base progress finishes at once.
            yield return AppearProgress();
            OnAppearingComplete();
        }

        protected virtual void OnPreAppear()
        {
        }

        protected virtual IEnumerator AppearProgress()
        {
            yield break;
        }

        protected virtual void OnAppearingComplete()
        {
        }

        public void Disappear(float? delay = null, float? duration = null, bool disActivate = false)
        {
            disappearCoroutine = StartCoroutine(DisAppearCoroutine(delay, duration, disActivate));
        }

        protected IEnumerator DisAppearCoroutine(float? delay, float? duration, bool disactivate)
        {
            IsAppearing = false;
            IsDisappearing = true;

            OnPreDisappear();

            // Raycast blocking goes off before the hide animation so clicks pass through while it
            // plays; the interactable flag is left unchanged.
            SetBlocksRaycasts(false);
            IsVisible = false;

            yield return DisappearProgress();
            OnDisappearingComplete();


            // Deactivation comes after the completion hook, so the hook still runs on an active
            // object.
            if (disactivate)
                SetActive(false);
        }

        protected virtual void OnPreDisappear()
        {
        }

        protected virtual IEnumerator DisappearProgress()
        {
            yield break;
        }

        protected virtual void OnDisappearingComplete()
        {
        }
    }
}
