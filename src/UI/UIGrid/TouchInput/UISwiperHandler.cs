/*
 * Turns Unity drag callbacks on an icon into a DragEvent and a DragEndEvent, each carrying the
 * pointer delta, which UIGridManager uses to grey and then clear the icon under the grid;
 * Initialize writes a grid index and a data container onto the sibling UIGridObject.
 */
using LanroTra.UI.UIGrid.Events;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LanroTra.UI.UIGrid.TouchInput
{
    public class UISwiperHandler : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// The icon takes its place in the panel and the object it stands for.
        /// </summary>
        public void Initialize(int gridIndex, LanroTra.ObjectToFill.Place.ObjectGridDataContainer objectGridDataContainer)
        {
            UIGridObject gridObject = GetComponent<UIGridObject>();
            gridObject.GridIndex = gridIndex;
            // This replaces the container that UIGridObject.Awake fetched, because Awake already
            // ran when the icon was instantiated.
            gridObject.objectGridDataContainer = objectGridDataContainer;
        }

        public void OnDrag(PointerEventData eventData)
        {
            DragEvent.Create(eventData.delta);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            DragEndEvent.Create(eventData.delta);
        }
    }
}
