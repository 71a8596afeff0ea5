using DG.Tweening;
using LanroTra.Analytics.Data;
using LanroTra.Base.Events;
using LanroTra.Baskets.Pool;
using LanroTra.Shop.Grocery;
using LanroTra.Systems;
using LanroTra.Systems.Analytics;
using LanroTra.Systems.Analytics.Events;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Currency.Events;
using LanroTra.UI.GroceryShop.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

namespace LanroTra.UI.GroceryShop
{
    /// <summary>
    /// Shop entry bought with a single currency. It listens for currency updates only while active
    /// and not bought.
    /// </summary>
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
        protected GroceryShopSystem groceryShopSystem =>
            _groceryShopSystem ??= SystemManager.GetSystem<GroceryShopSystem>();

        private CanvasGroup canvasGroup =>
            _canvasGroup != null ? _canvasGroup : _canvasGroup = GetComponent<CanvasGroup>();

        protected virtual void OnDisable() => this.RemoveObserver(OnVisibleCurrencyUpdate, CurrencyUpdatedEvent.EventName);

        private void OnVisibleCurrencyUpdate(double arg1, bool arg2) => UpdateStatu();

        public void SetItem(BasketObject basketObject) {
            rewardObject = basketObject;

            itemImage.sprite = basketObject.sprite;
            nameText.text = basketObject.Name;

            // A price of zero hides the whole price holder, meaning the item is free.
            priceText.transform.parent.gameObject.SetActive(price != 0);
            SetPriceText();
            UpdateStatu();
        }

        public virtual void SetPriceText() => priceText.text = FormatHelper.Convert(price);
        public virtual void UpdateStatu()
        {
            // This may be called repeatedly, so the add must not duplicate the observer for these
            // callbacks to fire once.
            if(gameObject.activeSelf)
                this.AddObserver(OnVisibleCurrencyUpdate, CurrencyUpdatedEvent.EventName);

            var isBought = groceryShopSystem.CheckIfBought(rewardObject);
            var canAffordItem = groceryShopSystem.CanAffordItem(currencyData.currencyName, price);
            
            // A bought item keeps the active sprite even when the player cannot afford it any
            // more.
            buttonBackground.sprite = canAffordItem || isBought ? buttonActiveSprite : buttonDeactiveSprite;

            // Bought takes priority over affordability.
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
            // On failure the click is logged per currency and nothing is spent. Other price types
            // are logged as nothing.
            if (!groceryShopSystem.CanAffordItem(currencyData.currencyName, price))
            {
                switch (priceType)
                {
                    case GroceryShopItemPriceType.Coin:
                    {
                        AnalyticsHelper.LogClickScreenElement(
                            GenericScreenEvents.GroceryShopWindow,
                            GenericElementEvents.NotEnoughCoin,
                            rewardObject.name
                        );
                        break;
                    }
                    case GroceryShopItemPriceType.Diamond:
                    {
                        AnalyticsHelper.LogClickScreenElement(
                            GenericScreenEvents.GroceryShopWindow,
                            GenericElementEvents.NotEnoughDiamond,
                            rewardObject.name
                        );     
                        break;
                    }
                }
                return;
            }
            // Resources are consumed before BuyItem records the purchase. UpdateStatu then
            // switches the item to the bought state.
            groceryShopSystem.ConsumeResource(currencyData.currencyName, price);
            
            AnalyticsHelper.LogClickScreenElement(
                GenericScreenEvents.GroceryShopWindow,
                GenericElementEvents.ItemPurchaseSuccess,
                rewardObject.name
            );

            groceryShopSystem.BuyItem(rewardObject);
            UpdateStatu();
        }

        public virtual void SetAsBought()
        {
            // Once bought, the item stops listening because currency changes can no longer affect
            // it.
            this.RemoveObserver(OnVisibleCurrencyUpdate, CurrencyUpdatedEvent.EventName);
            
            boughtTick.SetActive(true);
            itemImage.color = Color.white.SetAlpha(.5f);
            
            buttonBackground.color = Color.white;
            transform.localScale = Vector3.one;
            
            priceText.transform.parent.gameObject.SetActive(false);
            // Disabling the Button blocks further clicks.
            GetComponent<Button>().enabled = false;
        }

        public virtual void SetAsDisable()
        {
            boughtTick.SetActive(false);
            itemImage.color = Color.white;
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
