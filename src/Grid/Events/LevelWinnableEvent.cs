using LanroTra.Systems.EventSystem;

namespace LanroTra.Grid.Events
{
    public class LevelWinnableEvent : CustomEvent
    {
        #region Static Methods

        /// <summary>
        /// Carries no data; LevelGridManager constructs it directly instead of calling Create.
        /// </summary>
        public static LevelWinnableEvent Create()
        {
            var initEvent = Create<LevelWinnableEvent>();

            return initEvent;
        }

        #endregion
    }
}
