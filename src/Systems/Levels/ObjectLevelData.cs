using System.Collections;
using LanroTra.Baskets;
using LanroTra.ObjectToFill.Events;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.Systems.Levels
{
    /// <summary>
    /// A level's objects as the baskets hand them out, one piece a pick.
    /// </summary>
    public class ObjectLevelData
    {
        /// <summary>
        /// How long the basket's pulse plays before its piece comes out.
        /// </summary>
        private const float PICK_DELAY = 0.2f;

        private int objectID;

        /// <summary>
        /// The object whose next piece is asked for.
        /// </summary>
        public ObjectLevelData GetBasketObject(int objectId)
        {
            objectID = objectId;
            return this;
        }

        /// <summary>
        /// Hands the basket's next piece to the player; a basket with none left says so instead.
        /// </summary>
        public IEnumerator GetBasketObject(BasketController basket)
        {
            yield return new WaitForSeconds(PICK_DELAY);

            if (basket.BasketObjectData.InLevelCount <= 0)
            {
                EventManager.Send(ObjectNotExistEvent.Create(objectID));
                yield break;
            }

            basket.BasketObjectData.InLevelCount--;
            EventManager.Send(ObjectPickEvent.Create(basket.GetBasketObject(), basket.transform.position));
        }
    }
}
