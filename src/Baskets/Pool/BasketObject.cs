using DG.Tweening;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.GameStates.Events;
using LanroTra.UI.Events;
using Lofelt.NiceVibrations;
using UnityEngine;

namespace LanroTra.Baskets.Pool
{
    /// <summary>
    /// Pooled basket with its grid data, physics body and grocery shop details.
    /// </summary>
    public class BasketObject : MonoBehaviour
    {
        [SerializeField] private ObjectGridDataContainer correspondingObject;
        [SerializeField] private Rigidbody rigidbody;
        [SerializeField] private ObjectType objectType;
        [SerializeField] private string groceryShopID;
        [SerializeField] private string groceryShopName;
        [SerializeField] private Sprite groceryShopImage;
        /// <summary>
        /// Set once the level is won or skipped so later game logic on this basket can be stopped.
        /// </summary>
        private bool isGameEnded;
        public ObjectGridDataContainer ObjectGridDataContainer => null;
        public string GroceryShopName => null;
        public string GroceryShopID => null;
        public Sprite GroceryShopImage => null;
        public Rigidbody Rigidbody => null;

        public ObjectType ObjectType => default(ObjectType);

        /// <summary>
        /// Event subscriptions are tied to enable and disable because pooled objects are toggled
        /// rather than destroyed.
        /// </summary>
        private void OnEnable() { }

        private void OnDisable() { }

        private void OnGameWon(GameWonEvent gameWonEvent) { }

        /// <summary>
        /// Skipping a level through a rewarded video is handled like a win for this basket.
        /// </summary>
        private void OnSkip(RewardedVideoSuccessEvent rewardedVideoSuccessEvent) { }
    }
}
