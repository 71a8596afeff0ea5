using UnityEngine;
using UnityEngine.EventSystems;

public class ToggleButton : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler
{
	public void Start()
	{
		ReliableOnClick.AddTouchListenerTo(this.toggle.ClickListener, delegate()
		{
			CursorManager.SetCursor(CURSOR_TYPE.FINGER);
		}, false);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		this.toggle.Toggle();
	}

	/// <summary>
	/// Raised on every pointer move, so one drag flips the state many times.
	/// </summary>
	public void OnDrag(PointerEventData eventData)
	{
		this.toggle.Toggle();
	}

	private ToggleController toggle;
}
