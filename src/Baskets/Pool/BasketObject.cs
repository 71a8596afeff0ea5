/*
 * Represents one pooled object that sits in a basket. It exposes its inspector-set references
 * (grid data, rigidbody, shop details and visual) as read-only properties, and carries an integer
 * Identifier that links it to a basket slot. Refresh clears per-use state before reuse. Either
 * Init overload then sets the identifier, from the basket data's forced identifier or from a plain
 * integer.
 */
using LanroTra.Level;
using LanroTra.ObjectToFill.Place;
using LanroTra.Systems.GameStates.Events;
using LanroTra.UI.Events;
using UnityEngine;

namespace LanroTra.Baskets.Pool
{
    public class BasketObject : MonoBehaviour
    {
        [SerializeField] private ObjectGridDataContainer correspondingObject;
        [SerializeField] private Rigidbody rigidbody;
        [SerializeField] private ObjectType objectType;
        [SerializeField] private string groceryShopID;
        [SerializeField] private string groceryShopName;
        [SerializeField] private Sprite groceryShopImage;
        [SerializeField] private GameObject visualObj;
        [SerializeField] private ObjectGridData gridData;
        [SerializeField] private EBasketObjectType basketObjectType;
        /// <summary>
        /// Refresh sets this back to false, so a reused object does not carry a game-ended flag
        /// over from its earlier use.
        /// </summary>
        private bool isGameEnded;
        public ObjectGridDataContainer ObjectGridDataContainer => correspondingObject;
        public string GroceryShopName => groceryShopName;
        public string GroceryShopID => groceryShopID;
        public Sprite GroceryShopImage => groceryShopImage;
        public Rigidbody Rigidbody => rigidbody;

        public ObjectType ObjectType => objectType;
        public GameObject VisualObj => visualObj;
        public ObjectGridData GridData => gridData;
        public EBasketObjectType BasketObjectType => basketObjectType;

        /// <summary>
        /// The key that ties this object to a basket slot; -1 while it has none.
        /// </summary>
        public int Identifier { get; private set; } = -1;

        /// <summary>
        /// Clears what an earlier use of this pooled object left.
        /// </summary>
        public void Refresh()
        {
            isGameEnded = false;
            Identifier = -1;
        }

        /// <summary>
        /// Takes the identifier the basket slot forces on its object.
        /// </summary>
        public void Init(BasketData basketData)
        {
            // Takes the innermost identifier from the basket data's forced-identifier chain and
            // overwrites any value set before.
            Identifier = basketData.ForcedBasketIdentifier.identifier.identifier;
        }

        /// <summary>
        /// Returns the same instance so the call can be chained: Init(3) sets Identifier to 3 and
        /// hands back this object for further calls.
        /// </summary>
        public BasketObject Init(int identifier)
        {
            Identifier = identifier;
            return this;
        }

        private void OnEnable() { }

        private void OnDisable() { }

        private void OnGameWon(GameWonEvent gameWonEvent) { }

        private void OnSkip(RewardedVideoSuccessEvent rewardedVideoSuccessEvent) { }
    }
}
