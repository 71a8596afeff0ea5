/*
 * Shows one shop entry bought with a currency. SetItem fills the image and name from a
 * BasketObject. It then calls UpdateStatu, which asks the shared GroceryShopSystem whether the
 * item is owned and whether the currency covers price, and picks one of three looks. While the
 * object is active, UpdateStatu also keeps a subscription to the currency's visible-update event,
 * so the look follows balance changes until the item is bought or the object is disabled. A click
 * runs TryBuy, which checks again, spends the currency, records the purchase and refreshes the
 * look.
 */
using DG.Tweening;
using LanroTra.Baskets.Pool;
using LanroTra.Shop.Grocery;
using LanroTra.Systems;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Currency.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.GroceryShop
{
    public class GroceryShopUiItem : MonoBehaviour
    {
        private GroceryShopSystem _groceryShopSystem;

        [SerializeField] protected GroceryShopItemPriceType priceType;
        [SerializeField] private int price;
        [SerializeField] protected Image itemImage;
        [SerializeField] protected Image buttonBackground;
        [SerializeField] protected GameObject boughtTick;
        [SerializeField] private TextMeshProUGUI nameText;
        [SerializeField] private TextMeshProUGUI priceText;
        [SerializeField] private Sprite buttonActiveSprite;
        [SerializeField] private Sprite buttonDeactiveSprite;
        [SerializeField] private CurrencyData currencyData;
        protected BasketObject rewardObject;
        private CanvasGroup _canvasGroup;
        /// <summary>
        /// Fetched from the singleton on first use and kept; while the stored value is still null,
        /// each access fetches again.
        /// </summary>
        protected GroceryShopSystem groceryShopSystem =>
            _groceryShopSystem ??= GroceryShopSystem.Instance;

        /// <summary>
        /// Unity's overloaded != is used rather than ??, so a destroyed component counts as missing
        /// and is fetched again.
        /// </summary>
        private CanvasGroup canvasGroup =>
            _canvasGroup != null ? _canvasGroup : _canvasGroup = GetComponent<CanvasGroup>();

        protected virtual void OnDisable() => currencyData.OnVisibleCurrencyUpdate -= OnVisibleCurrencyUpdate;

        /// <summary>
        /// Both event arguments are ignored; any balance change just reruns UpdateStatu.
        /// </summary>
        private void OnVisibleCurrencyUpdate(double arg1, bool arg2) => UpdateStatu();

        public void SetItem(BasketObject basketObject) {
            rewardObject = basketObject;

            itemImage.sprite = basketObject.GroceryShopImage;
            nameText.text = basketObject.GroceryShopName;

            // The price label's parent holder is hidden for a zero price, so a free item shows no
            // price.
            priceText.transform.parent.gameObject.SetActive(price != 0);
            SetPriceText();
            UpdateStatu();
        }

        public virtual void SetPriceText() => priceText.text = price.ToString();
        public virtual void UpdateStatu()
        {
            if(gameObject.activeSelf)
            {
                // Removing before adding leaves exactly one subscription however often UpdateStatu
                // runs, for example after every purchase or balance change.
                currencyData.OnVisibleCurrencyUpdate -= OnVisibleCurrencyUpdate;
                currencyData.OnVisibleCurrencyUpdate += OnVisibleCurrencyUpdate;
            }

            var isBought = groceryShopSystem.CheckIfBought(rewardObject);
            var canAffordItem = groceryShopSystem.CanAffordItem(currencyData.Key, price);
            
            // An owned item keeps the active sprite even when unaffordable; only an unowned,
            // unaffordable item gets the inactive one.
            buttonBackground.sprite = canAffordItem || isBought ? buttonActiveSprite : buttonDeactiveSprite;

            // Ownership is checked first, so an owned item with a zero balance still shows as
            // bought.
            if (isBought)
                SetAsBought();
            else if (!canAffordItem)
                SetAsDisable();
            else
                SetAsAvailable();
        }

        public void Show()
        {
            gameObject.SetActive(true);

            canvasGroup.DOFade(1,.25f);
            transform.DOScale(1,.25f)
                .SetEase(Ease.OutBack);
        }
        public void Hide()
        {
            // Hide leaves the object active at zero alpha and scale, so its currency subscription
            // stays in place.
            canvasGroup.DOFade(0,.25f);
            transform.DOScale(0,.25f)
                .SetEase(Ease.OutBack);
        }

        public virtual void OnClicked()
        {
            TryBuy();
        }

        protected virtual void TryBuy()
        {
            // Without enough of the currency nothing is spent or bought.
            if (!groceryShopSystem.CanAffordItem(currencyData.Key, price))
            {
                return;
            }
            // Currency is spent before the purchase is recorded, and the following UpdateStatu
            // switches the entry to its bought look.
            groceryShopSystem.ConsumeResource(currencyData.Key, price);

            groceryShopSystem.BuyItem(rewardObject);
            UpdateStatu();
        }

        public virtual void SetAsBought()
        {
            // An owned entry no longer reacts to balance changes.
            currencyData.OnVisibleCurrencyUpdate -= OnVisibleCurrencyUpdate;
            
            boughtTick.SetActive(true);
            itemImage.color = new Color(1, 1, 1, .5f);
            
            buttonBackground.color = Color.white;
            transform.localScale = Vector3.one;
            
            priceText.transform.parent.gameObject.SetActive(false);
            // SetAsDisable and SetAsAvailable never re-enable the Button, so a bought entry stays
            // unclickable.
            GetComponent<Button>().enabled = false;
        }

        public virtual void SetAsDisable()
        {
            boughtTick.SetActive(false);
            itemImage.color = Color.white;
            // Only the texts are greyed; the background colour is left as it was.
            nameText.color = priceText.color = Color.grey;
        }

        public virtual void SetAsAvailable()
        {
            boughtTick.SetActive(false);
            itemImage.color = Color.white;
            
            nameText.color = Color.black;
            priceText.color = Color.white;
        }
    }
}
