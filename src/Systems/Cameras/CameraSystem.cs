/*
 * Holds the UI, main and preview camera references and offers two tools: a camera shake, and a
 * conversion from main-camera world positions to pixel offsets on the UI camera.
 */
using UnityEngine;
using DG.Tweening;

namespace LanroTra.Systems.Cameras
{
    [DisallowMultipleComponent]
    public class CameraSystem : BaseSystem<CameraSystem>
    {
        private Camera uiCamera;
        private Camera mainCamera;
        private Camera previewCamera;

        public Camera UICamera => uiCamera;

        public Camera MainCamera => mainCamera;

        public Camera PreviewCamera => previewCamera;


        public override void Initialize()
        {
        }

        public void Shake(Camera camera = null, float duration = 1f, float strength = 0.25f, int vibrato = 25, int randomness = 90, bool fadeOut = true)
        {
            // Without a camera argument the shake targets Camera.main. The local position and
            // rotation are captured first and restored when the DOTween shake completes, so the
            // camera ends where it began.
            camera ??= Camera.main;
            var startPos = camera.transform.localPosition;
            var startRot = camera.transform.localRotation;

            camera.DOShakePosition(duration, strength, vibrato, randomness, fadeOut).OnComplete(()=>
            {
                camera.transform.localPosition = startPos;
                camera.transform.localRotation = startRot;
            });
        }

        // 3D World to 2D Canvas world point convert
        public Vector3 FromMainWorldPointToUIWorldPoint(Vector3 position)
        {
            var localPoint = new Vector2
            {
                x = UICamera.pixelWidth * 0.5f,
                y = UICamera.pixelHeight * 0.5f
            };

            // Viewport coordinates are scaled to UI pixels and measured from the centre, so
            // viewport (0.75, 0.5) on a 1920x1080 UI camera gives (480, 0, 0).
            var viewportPoint = MainCamera.WorldToViewportPoint(position);
            localPoint.x = ((viewportPoint.x * UICamera.pixelWidth) - localPoint.x);
            localPoint.y = ((viewportPoint.y * UICamera.pixelHeight) - localPoint.y);

            return localPoint;
        }
    }
}
