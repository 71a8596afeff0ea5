/*
 * Each preview method records the chosen item as PreviewedItem and starts the Show coroutine of
 * the fridge or magnet preview controller; only the fridge-skin variant first replaces the preview
 * fridge's materials. When the shop closes, it clears the item and starts Hide on both
 * controllers. It receives that event only while enabled.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.UI.Events;
using LanroTra.UI.Shop.Data;
using UnityEngine;

namespace LanroTra.Shop.Preview.Controllers
{
    /// <summary>
    /// Shows the item chosen in the shop: a fridge, box, basket or sticker skin on the preview fridge, a
    /// magnet on the magnet preview. Closing the shop ends the preview.
    /// </summary>
    public class ShopPreviewController : MonoBehaviour
    {
        [SerializeField] private PreviewFridgeController previewFridgeController;
        [SerializeField] private PreviewMagnetController previewMagnetController;
        [SerializeField] private MeshRenderer previewFridgeRenderer;

        public ShopItemDataSO PreviewedItem { get; private set; }

        private void Awake()
        {
            previewFridgeController.Initialize();
            previewMagnetController.Initialize();
        }

        private void OnEnable()
        {
            // Removed again in OnDisable, so a disabled controller neither clears PreviewedItem
            // nor hides the previews when the shop closes.
            EventManager.RegisterHandler<ShopWindowClosedEvent>(OnShopClosed);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<ShopWindowClosedEvent>(OnShopClosed);
        }

        public void PreviewFridgeMaterial(ShopItemDataSO shopItemData)
        {
            // The item's material array replaces the fridge renderer's current materials before
            // the fridge preview is shown.
            previewFridgeRenderer.materials = shopItemData.FridgeMat;
            Preview(shopItemData, previewFridgeController);
        }

        public void PreviewBoxMaterial(ShopItemDataSO shopItemData) => Preview(shopItemData, previewFridgeController);

        public void PreviewBasketMesh(ShopItemDataSO shopItemData) => Preview(shopItemData, previewFridgeController);

        public void PreviewSticker(ShopItemDataSO shopItemData) => Preview(shopItemData, previewFridgeController);

        public void PreviewFridgeMagnet(ShopItemDataSO shopItemData) => Preview(shopItemData, previewMagnetController);

        private void Preview(ShopItemDataSO shopItemData, Base.BasePreviewController previewController)
        {
            PreviewedItem = shopItemData;
            // Show runs as a coroutine owned by this component, so it stops if this GameObject is
            // deactivated.
            StartCoroutine(previewController.Show());
        }

        private void OnShopClosed(ShopWindowClosedEvent obj)
        {
            PreviewedItem = null;
            // Both controllers are hidden, whichever of them was showing.
            StartCoroutine(previewFridgeController.Hide());
            StartCoroutine(previewMagnetController.Hide());
        }
    }
}
