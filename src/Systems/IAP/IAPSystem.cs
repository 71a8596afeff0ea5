using LanroTra.PublisherEvents;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Purchasing;

namespace LanroTra.Systems.IAP
{
    public class IAPSystem : BaseSystem<IAPSystem>, IStoreListener
    {
        /// <summary>
        /// Static, so the store handles are shared by every instance. IsInitialized needs both of
        /// them set.
        /// </summary>
        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;

        public static string noAdsProductID;

        /// <summary>
        /// The store's id of the no-ads product on Android.
        /// </summary>
        [SerializeField] private string noAdsAndroidIAPID;

        /// <summary>
        /// Only a stored 1 counts as bought. A missing key reads as 0, so no-ads is off by default.
        /// </summary>
        public static bool IsNoAds => PlayerPrefs.GetInt("NoAds") == 1;

        public override void Initialize()
        {
            InitializePurchasing();
        }

        public void InitializePurchasing()
        {
            // The id is copied before the initialized check, so even a repeated call refreshes it
            // from the serialized field.
            noAdsProductID = noAdsAndroidIAPID;
            
            if (IsInitialized())
                return;

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Registered as non-consumable, so the store treats it as owned once bought and it can
            // be restored.
            builder.AddProduct(noAdsProductID, ProductType.NonConsumable);
            // The result arrives later through OnInitialized or OnInitializeFailed. Until then
            // IsInitialized is false and BuyProductID and RestorePurchases only log and stop.
            UnityPurchasing.Initialize(this, builder);
        }

        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        public void TryBuyNoAds()
        {
            EventManager.Send(IAPItemTappedEvent.Create(noAdsAndroidIAPID, "no_ads_button"));
            var requiredAdText = "Ads are already removed.";
            // The event only carries the two choices. Its handler picks one: BuyNoAds starts the
            // purchase, and the other shows the toast saying ads are already removed.
            var eligibleEvent =
                IsIAPEligibleEvent.Create(BuyNoAds, () => { WindowSystem.Instance.Get<ToastMessageWindow>()?.ShowPanel(requiredAdText); });

            EventManager.Send(eligibleEvent);
        }

        private void BuyNoAds()
        {
            BuyProductID(noAdsProductID);
        }

        private void BuyProductID(string productId)
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    UnityEngine.Debug.Log(string.Format("Purchasing product asychronously: '{0}'",
                        product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                else
                {
                    // ... report the product look-up failure situation  
                    UnityEngine.Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                UnityEngine.Debug.Log("BuyProductID FAIL. Not initialized.");
            }

        }

        public void RestorePurchases()
        {
            // If Purchasing has not yet been set up ...
            if (!IsInitialized())
            {
                // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
                UnityEngine.Debug.Log("RestorePurchases FAIL. Not initialized.");
                return;
            }

            UnityEngine.Debug.Log("RestorePurchases started ...");

            // ... begin restoring purchases
            UnityEngine.Debug.Log("RestorePurchases continuing: " + IsInitialized() + ". Attempting to restore purchases.");
            // Restoring goes through the Apple store extension. Purchases it restores come back
            // through ProcessPurchase like new ones.
            m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                UnityEngine.Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });

        }

        #region Services Implementations

        /// <summary>
        /// This is the only place the two store handles are assigned, and from here on
        /// IsInitialized is true.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            UnityEngine.Debug.Log("OnInitialized: PASS");

            // Overall Purchasing system, configured with products for this application.
            m_StoreController = controller;
            // Store specific subsystem, for accessing device-specific store features.
            m_StoreExtensionProvider = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
            UnityEngine.Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        /// <summary>
        /// Every purchase is announced with IAPItemPurchasedEvent first, known or not. This method
        /// never writes the "NoAds" preference that IsNoAds reads.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            Product purchasedProduct = args.purchasedProduct;
            UnityEngine.Debug.Log($"Purchase Complete - Product: {purchasedProduct.definition.id}");
            EventManager.Send(IAPItemPurchasedEvent.Create(args));


            // Only the no-ads id raises NoAdsBuyEvent. Complete is returned for unrecognized
            // products too, so neither kind is delivered again.
            if (purchasedProduct.definition.id == noAdsProductID)
            {
                EventManager.Send(NoAdsBuyEvent.Create());
            }


            // Or ... an unknown product has been purchased by this user.
            else
            {
                UnityEngine.Debug.Log(string.Format(
                    "ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, and when that save is delayed.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// The failure is only logged and forwarded as an event, with no retry here.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            UnityEngine.Debug.Log($"OnPurchaseFailed - Failed Reason : {failureReason}");
            EventManager.Send(IAPPaymentFailedEvent.Create(product, failureReason));
        }

        #endregion

    }
}
