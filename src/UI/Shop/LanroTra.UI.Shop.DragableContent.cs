/*
 * Turns a finished drag over the shop into a page change on the linked MorePageShopMenu.
 * OnBeginDrag stores the press point and arms the swipe, and OnEndDrag stores the release point
 * and runs CheckDrag. A long enough horizontal swipe moves one page; any other drag snaps back to
 * the current page.
 */
using LanroTra.UI.Shop.Data;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LanroTra.UI.Shop
{
	public class DragableContent : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IEndDragHandler
	{
		public void OnBeginDrag(PointerEventData eventData)
		{
			this.firstPosition = eventData.pressPosition;
			this.currentTime = 0f;
			this.isSwipe = true;
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			this.lastPosition = eventData.position;
			this.CheckDrag();
		}

		private void CheckDrag()
		{
			if (this.isSwipe && this.currentTime <= this.MaxSwipeTime)
			{
				Vector3 vector = this.firstPosition - this.lastPosition;
				Vector3 vector2 = new Vector3(vector.x, vector.y, 0f);
				float num = Vector3.Angle(vector2, Vector3.right);
				// Vector3.Angle returns 0 to 180 degrees, so this accepts drags within 20 degrees
				// of horizontal in either direction.
				if (Mathf.Abs(num) <= 20f || Mathf.Abs(num - 180f) <= 20f)
				{
					// 8000 is a squared length, so the swipe must be longer than about 89.4 units.
					if (vector2.sqrMagnitude > 8000f)
					{
						// First minus last is positive in x when the pointer moved left, and that
						// calls GoPrevious.
						if (vector2.x > 0f)
						{
							this.connectedShopMenu.GoPrevious();
						}
						else
						{
							this.connectedShopMenu.GoNext();
						}
					}
					else
					{
						this.connectedShopMenu.GoToClosestPosition();
					}
				}
				else
				{
					this.connectedShopMenu.GoToClosestPosition();
				}
				this.isSwipe = false;
			}
		}

		[SerializeField]
		private MorePageShopMenu connectedShopMenu;

		[SerializeField]
		private float MaxSwipeTime = 0.25f;

		[SerializeField]
		private float currentTime;

		private Vector3 firstPosition;

		private Vector3 lastPosition;

		private bool isSwipe;
	}
}
