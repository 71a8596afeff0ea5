/*
 * Base contract for Canvas-based UI windows: flags report initialization, visibility and an appear
 * or disappear in progress, Windows holds nested windows, and Appear and Disappear take an
 * optional delay and duration, both left null unless the caller passes them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Windows {
    public interface IWindow
    {
        public RenderMode CameraRenderMode { get; }

        public bool IsInitialized { get; }
        public bool IsVisible { get; }
        public bool IsAppearing { get; }
        public bool IsDisappearing { get; }


        public CanvasGroup CanvasGroup { get; }
        public Canvas Canvas { get; }
        public RectTransform RectTransform { get; }
        public List<IWindow> Windows { get; }

        
        public void SetActive(bool isActive = true);
        public void SetInteractible(bool isInteractible = true);
        public void SetActiveBlocker(bool activate);

        public void Appear(float? delay = null, float? duration = null);
        public void Disappear(float? delay = null, float? duration = null, bool disactivate = false);
    }
}
