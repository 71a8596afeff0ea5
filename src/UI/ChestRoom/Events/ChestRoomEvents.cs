using LanroTra.Systems.EventSystem;
using LanroTra.UI.Shop.Data;

namespace LanroTra.UI.ChestRoom.Events
{
    /// <summary>
    /// Sent when the chest room opens after a won level.
    /// </summary>
    public class ChestRoomOpenedEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when a chest is opened; it costs the keys of one chest.
    /// </summary>
    public class ChestOpenedEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when a chest is tapped, or one has opened, without the keys for another.
    /// </summary>
    public class ChestLackOfKeysEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when the get-more ad has been watched, with the keys it gives.
    /// </summary>
    public class ChestRoomGetMoreKeysEvent : CustomEvent
    {
        public int Amount { get; private set; }

        public static ChestRoomGetMoreKeysEvent Create(int amount)
        {
            ChestRoomGetMoreKeysEvent evt = Create<ChestRoomGetMoreKeysEvent>();
            evt.Amount = amount;
            return evt;
        }
    }

    /// <summary>
    /// Sent when Continue leaves the chest room.
    /// </summary>
    public class ChestRoomCompletedEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when the room has picked its best prize; none when every prize is owned.
    /// </summary>
    public class BestPrizeSetEvent : CustomEvent
    {
        public ShopItemDataSO BestPrize { get; private set; }

        public static BestPrizeSetEvent Create(ShopItemDataSO bestPrize)
        {
            BestPrizeSetEvent evt = Create<BestPrizeSetEvent>();
            evt.BestPrize = bestPrize;
            return evt;
        }
    }
}
