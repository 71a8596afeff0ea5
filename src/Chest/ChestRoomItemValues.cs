/*
 * Plain holder for three item probabilities and a minimum and maximum currency amount.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace LanroTra.Chest
{
    public class ChestRoomItemValues
    {
        public float NoRWItemProbability;
        public float OneRWItemProbability;
        public float TwoRWItemProbability;
        public int MinimumCurrency;
        public int MaximumCurrency;
    }
}
