/*
 * Serializable undo-button pricing data: a money flag, a base cost, and an optional per-use
 * increment.
 */
using UnityEngine;

namespace LanroTra.UI.UIGrid.Buttons
{
    [System.Serializable]
    public class UndoButtonCost
    {
        public bool IsUndoCostMoney;
        public int buttonCost;
        public bool IsIncrementActive;
        public int costIncrement;
    }
}
