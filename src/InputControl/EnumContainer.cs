namespace LanroTra.InputControl
{
    /// <summary>
    /// The fridge door's two buttons and the states they can be in.
    /// </summary>
    public static class EnumContainer
    {
        public enum FridgeControlButtonType
        {
            OpenButton,
            CloseButton
        }

        public enum FridgeControlButtonState
        {
            Passive,
            Active
        }
    }
}
