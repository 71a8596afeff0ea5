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
	/// Raised on every pointer move; the drag's start flipped the state, so a move leaves it.
	/// </summary>
	public void OnDrag(PointerEventData eventData)
	{
	}

	[SerializeField]
	private Toggle toggle;
}
