using LanroTra.Systems;
using LanroTra.Systems.Publishing.RemoteConfig;

namespace LanroTra.Baskets.UIBasket
{
    /// <summary>
    /// Whether the basket strip is shown in play, as the remote configuration says.
    /// </summary>
    public class UIBasketGridDataSystem : BaseSystem<UIBasketGridDataSystem>
    {
        public bool HasShown => RemoteConfigurationSystem.Instance.GetBool(RemoteConfigKeys.USE_UI_BASKET);
    }
}
