using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LanroTra.UI.Cursors.Finger;

public class ToggleButton : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler
{
	public void Start()
	{
		this.toggle.onValueChanged.AddListener(delegate
		{
			FindObjectOfType<FingerCursorController>().SetActive(true);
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
