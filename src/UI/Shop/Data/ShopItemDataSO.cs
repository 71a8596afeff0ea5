using LanroTra.Fridge.Boxes;
using UnityEngine;

namespace LanroTra.UI.Shop.Data
{
    [CreateAssetMenu(fileName = "Shop Item", menuName = "ScriptableObjects/Shop/ShopItem")]
    public class ShopItemDataSO : ScriptableObject
    {
	    public string ItemID;
	    public Sprite ShopVisual;
	    public ShopTabs shopTab;
	    public ShopItemType ItemType;
	    public BoxSkinType BoxSkinType;
	    
	    [Header ("Fridge Mesh")]
	    public Mesh Mesh;
	    /// <summary>
	    /// Headers only label the inspector; BoxMat and StickerMat also show under this one.
	    /// </summary>
	    [Header ("Fridge Materials")]
	    public Material[] FridgeMat;
        public Material[] BoxMat;
        public Material StickerMat;
        [Header ("Shop")]
        public int Price;
        /// <summary>
        /// Owned: set in the data for the items a new player starts with, and rebuilt from the
        /// owned ids after a load.
        /// </summary>
        public bool IsUnlocked;
        /// <summary>
        /// The fridge slot a magnet item takes.
        /// </summary>
        public int ItemSlotID;
        /// <summary>
        /// One entry per rewarded video the item costs.
        /// </summary>
        public int[] RewardedAdCosts;
        /// <summary>
        /// The ids of the fridge magnets the item shows.
        /// </summary>
        public System.Collections.Generic.List<string> Magnets;
    }
    
    /// <summary>
    /// Serialized by number, so add new types at the end.
    /// </summary>
    public enum ShopItemType
    {
	    Fridge,
	    Magnet,
	    Box,
	    Basket,
	    Sticker,
	    Skins
    }
}
