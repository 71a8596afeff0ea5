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
		private InputSystem inputSystem => _inputSystem ?? (_inputSystem = InputSystem.Get());

		private void Awake()
		{
			
		}

		private void Start()
		{
			
		}

		private void OnEnable()
		{
			// Subscriptions are paired with the removals in OnDisable so a disabled cursor never
			// reacts to presses.
			inputSystem.OnMainButtonPressed += OnDown;
			inputSystem.OnMainButtonReleased += OnUp;
		}

		private void OnDisable()
		{
			inputSystem.OnMainButtonPressed -= OnDown;
			inputSystem.OnMainButtonReleased -= OnUp;
		}

		private void OnDown(Vector2 arg0)
		{
			
		}

		private void OnUp(Vector2 arg0)
		{
			
		}

		public override void Initialize()
		{
			base.Initialize();

			// Requires cursor to be assigned before Initialize runs; the field is never set here,
			// so it is null otherwise.
			cursor.Initialise(this, transform);
		}

		public override void DeInitialize()
		{
			base.DeInitialize();
		}

		public override void SetActive(bool activate)
		{
			base.SetActive(activate);

			cursor.SetActive(activate);
		}

		private void Update()
		{
		}

		private void Editor_OpenOrCloseFingerCursor()
		{
		}
	}
}
