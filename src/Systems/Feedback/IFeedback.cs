/*
 * Extends the window contract with read-write animation settings: duration, scale, rotation angle
 * and repeat count, appear position, disappear anchor offset and whether disappearing also fades.
 */
using UnityEngine;

namespace LanroTra.Systems.Feedback
{

    public interface IFeedback : Windows.IWindow
    {
        #region Properties

        public float Duration { get; set; }
        public float Scale { get; set; }
        public float RotationAngle { get; set; }
        public int RotationRepeat { get; set; }

        public Vector3 AppearPosition { get; set; }
        public Vector2 DisappearAncOffset { get; set; }
        public bool HasFadeOffDisappear { get; set; }


        #endregion

        #region Functions

        #region Public Functions

        #endregion

        #endregion
    }
}
