using DG.Tweening;
using LanroTra.Systems.Cameras;
using UnityEngine;

namespace LanroTra.Shop.Invoker.Commands.Visual
{
    /// <summary>
    /// Zooms the preview camera in on the shop preview: at once when immediate, else over ZOOM_TIME.
    /// </summary>
    public class ZoomCommand
    {
        private const float ZOOMED_FIELD_OF_VIEW = 30f;
        private const float ZOOM_TIME = 0.3f;

        public static ZoomCommand Instance { get; } = new ZoomCommand();

        public void Invoke(bool isImmediate = false)
        {
            Camera previewCamera = CameraSystem.Instance.PreviewCamera;
            if (isImmediate)
                previewCamera.fieldOfView = ZOOMED_FIELD_OF_VIEW;
            else
                DOTween.To(() => previewCamera.fieldOfView, fieldOfView => previewCamera.fieldOfView = fieldOfView, ZOOMED_FIELD_OF_VIEW, ZOOM_TIME);
        }
    }
}
