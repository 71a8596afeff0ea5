/*
 * Lets a button switch the skin shop window to one category. SetShop must give it the window
 * before any click, because OnClick calls that window. OnSelected and OnDeselected only resize the
 * category image at once, with no tween.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Shop;

public class ShopCategoryButton : MonoBehaviour
{
    [SerializeField]
    private ShopCategory shopCategory;
    
    [SerializeField]
    private RectTransform shopCategoryImage;
    
    [SerializeField]
    private float animationTime;

    [SerializeField]
    private Vector2 selectedPosition;
    
    [SerializeField]
    private Vector2 deselectedPosition;

    private UnityEngine.UI.Button _connectedButton;

    private SkinShopWindow skinShopWindow;

    public ShopCategory ShopCategory => shopCategory;

    /// <summary>
    /// Looks up the Button on this object on first use and caches it.
    /// </summary>
    private UnityEngine.UI.Button connectedButton
    {
        get
        {
            if (_connectedButton == null)
                _connectedButton = GetComponent<UnityEngine.UI.Button>();
            return _connectedButton;
        }
    }

    private void Awake()
    {
        connectedButton.onClick.AddListener(OnClick);
    }

    public void SetShop(SkinShopWindow skinShopWindow)
    {
        this.skinShopWindow = skinShopWindow;
    }

    public void OnSelected()
    {
        // Both the selected and deselected vectors are applied as the image's size, not its
        // position.
        shopCategoryImage.sizeDelta = selectedPosition;
    }

    public void OnDeselected()
    {
        shopCategoryImage.sizeDelta = deselectedPosition;
    }

    public void OnClick()
    {
        skinShopWindow.ChangeCategory(shopCategory);
    }
}
