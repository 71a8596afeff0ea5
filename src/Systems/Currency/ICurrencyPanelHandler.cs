namespace LanroTra.Systems.Currency
{
    /// <summary>
    /// A currency panel the shop can preview a balance on.
    /// </summary>
    public interface ICurrencyPanelHandler
    {
        void StopPreview();
    }
}
