using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
#if FINGER_CURSOR_JOINED
using LanroTra.UI.Cursors.Finger;
#endif

public class ToggleButton : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler
{
	public void Start()
	{
		this.toggle.onValueChanged.AddListener(delegate
		{
#if FINGER_CURSOR_JOINED // Until the finger cursor is built (see Game.csproj), it is left out.
			FindObjectOfType<FingerCursorController>().SetActive(true);
#endif
		});
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		this.toggle.isOn = !this.toggle.isOn;
	}

	/// <summary>
	/// Raised on every pointer move, so one drag flips the state many times.
	/// </summary>
	public void OnDrag(PointerEventData eventData)
	{
		this.toggle.isOn = !this.toggle.isOn;
	}

	private Toggle toggle;
}
