using System.Collections;
using LanroTra.Baskets;
using LanroTra.Baskets.RewardedBasket;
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

            // A rewarded basket opens on its ad first.
            if (basket.canWatchRewardedVideo)
            {
                basket.GetComponent<RewardedBasketRenderController>().RewardedVideoBoxClicked(basket.OpenRewarded, null);
                yield break;
            }

            if (basket.BasketObjectData.InLevelCount <= 0)
            {
                EventManager.Send(ObjectNotExistEvent.Create(objectID));
                yield break;
            }

            basket.SetInLevelCount(basket.BasketObjectData.InLevelCount - 1);
            EventManager.Send(ObjectPickEvent.Create(basket.GetBasketObject(), basket.transform.position));
        }
    }
}
