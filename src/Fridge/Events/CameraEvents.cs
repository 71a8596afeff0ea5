using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Fridge.Events
{
	/// <summary>
	/// Asks the camera to frame the box between the two corners, with the given field of view.
	/// </summary>
	public class CameraResetEvent : CustomEvent
	{
		public Vector3 Min { get; private set; }
		public Vector3 Max { get; private set; }
		public int FieldOfView { get; private set; }

		public static CameraResetEvent Create(Vector3 min, Vector3 max, int fieldOfView)
		{
			CameraResetEvent cameraResetEvent = Create<CameraResetEvent>();
			cameraResetEvent.Min = min;
			cameraResetEvent.Max = max;
			cameraResetEvent.FieldOfView = fieldOfView;
			return cameraResetEvent;
		}
	}

	/// <summary>
	/// Asks the camera to move to its new framing smoothly.
	/// </summary>
	public class SmoothCameraEvent : CustomEvent
	{
		public static SmoothCameraEvent Create()
		{
			return Create<SmoothCameraEvent>();
		}
	}
}
