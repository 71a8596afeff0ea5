using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Publishing.Advertising
{
    /// <summary>
    /// Asks for an interstitial ad at the given point in play.
    /// </summary>
    public class ShowInterstitialAdEvent : CustomEvent
    {
        public InterstitialType InterstitialType { get; private set; }

        public static ShowInterstitialAdEvent Create(InterstitialType interstitialType)
        {
            ShowInterstitialAdEvent showInterstitialAdEvent = Create<ShowInterstitialAdEvent>();
            showInterstitialAdEvent.InterstitialType = interstitialType;
            return showInterstitialAdEvent;
        }
    }
}
