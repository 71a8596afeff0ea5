using LanroTra.Systems.Input;
using LanroTra.UI.Cursors.Base;
using UnityEngine;

namespace LanroTra.UI.Cursors.Finger
{
	public class FingerCursorController : BaseCursorController
	{
		private BaseCursor cursor;
		private Vector2 size;

		private InputSystem _inputSystem;
		/// <summary>
		/// Resolved on first use, so the input system is fetched from whichever of OnEnable or
		/// OnDisable runs first.
		/// </summary>
		private InputSystem inputSystem => _inputSystem ?? (_inputSystem = InputSystem.Instance);

		private void Awake()
		{
			cursor = GetComponentInChildren<BaseCursor>(true);
		}

		private void Start()
		{
			Initialize();
		}

		private void OnEnable()
		{
			// Subscriptions are paired with the removals in OnDisable so a disabled cursor never
			// reacts to presses.
			inputSystem.OnDown += OnDown;
			inputSystem.OnUp += OnUp;
		}

		private void OnDisable()
		{
			inputSystem.OnDown -= OnDown;
			inputSystem.OnUp -= OnUp;
		}

		/// <summary>
		/// A press shows the cursor where it is, pressed; a release hides it.
		/// </summary>
		private void OnDown(Vector2 arg0)
		{
			cursor.SetActivation(true);
			cursor.SetPosition(arg0);
			cursor.SetState(true);
		}

		private void OnUp(Vector2 arg0)
		{
			cursor.SetState(false);
			cursor.SetActivation(false);
		}

		public override void Initialize()
		{
			// Requires cursor to be found in Awake, among this object's children.
			cursor.Initialize();
		}

		public override void DeInitialize()
		{
			cursor.DeInitialize();
		}

		public override void SetActive(bool activate)
		{
			// Switched off, the controller no longer follows presses, and its cursor hides.
			enabled = activate;
			cursor.SetActivation(false);
		}

		private void Update()
		{
		}

		private void Editor_OpenOrCloseFingerCursor()
		{
		}
	}
}
