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
	    Sticker
    }
}
