/*
 * Defines the "money" analytics event, which carries a sender string and two doubles, transaction
 * and finalAmount, all set by its factory.
 */
using LanroTra.Systems.AnalyticsSystem;
using LanroTra.Systems.EventSystem;

namespace LanroTra.PublisherEvents
{
    public class MoneyEvent : CustomEvent
    {
        public string sender;
        public double transaction;
        public double finalAmount;

        /// <summary>
        /// Stores all three values verbatim; nothing checks that finalAmount is consistent with
        /// transaction, or that either is non-negative.
        /// </summary>
        public static MoneyEvent Create(string sender, double transaction, double finalAmount)
        {
            MoneyEvent moneyEvent = new MoneyEvent();
            moneyEvent.sender = sender;
            moneyEvent.transaction = transaction;
            moneyEvent.finalAmount = finalAmount;
            return moneyEvent;
        }

        /// <summary>
        /// When this constructor is called directly, sender is null and both amounts are 0.
        /// </summary>
        public MoneyEvent()
            : base("money", EventType.FE)
        {
        }
    }
}
