/*
 * Drives one tab button of the skin shop. A click asks the window given through SetShop to switch
 * to this tab, and OnSelected and OnDeselected restyle the tab image. Selecting tints the image,
 * scales it up by a tenth, moves it to the selected anchored position, shows the stroke and hides
 * the background. Deselecting reverses each of those steps.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Shop;

public class ShopTabButton : MonoBehaviour
{
    [SerializeField]
    private ShopTabs shopTab;

    [SerializeField]
    private Image tabImage;

    [SerializeField] 
    private Color selectedColor;

    [SerializeField]
    private float animationTime;

    [SerializeField]
    private Vector2 selectedPosition;
    
    [SerializeField]
    private Vector2 deselectedPosition;

    [SerializeField]
    private Image background;

    [SerializeField]
    private GameObject stroke;

    private UnityEngine.UI.Button _connectedButton;

    private SkinShopWindow skinShopWindow;

    private Color deselectedColor;

    public ShopTabs ShopTab => shopTab;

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
        // The colour the image has at start is kept as the deselected colour, so Awake must run
        // before OnSelected first changes it.
        deselectedColor = tabImage.color;
        connectedButton.onClick.AddListener(OnClick);
    }

    public void SetShop(SkinShopWindow skinShopWindow)
    {
        this.skinShopWindow = skinShopWindow;
    }
    
    public void OnSelected()
    {
        tabImage.color = selectedColor;
        stroke.SetActive(true);
        background.enabled = false;
        // The scale is set outright rather than multiplied, so repeated selects stay at 1.1.
        tabImage.transform.localScale = Vector3.one * 1.1f;
        tabImage.rectTransform.anchoredPosition = selectedPosition;
    }

    public void OnDeselected()
    {
        tabImage.color = deselectedColor;
        tabImage.transform.localScale = Vector3.one;
        tabImage.rectTransform.anchoredPosition = deselectedPosition;
        stroke.SetActive(false);
        background.enabled = true;
    }
    
    public void OnClick()
    {
        skinShopWindow.ChangeShopTab(shopTab);
    }
}
