namespace LanroTra.Systems.Publishing
{
    /// <summary>
    /// The settings of one interstitial placement, as the publisher's scene holds them.
    /// </summary>
    [System.Serializable]
    public class InterstitialShowValues
    {
    }
}
