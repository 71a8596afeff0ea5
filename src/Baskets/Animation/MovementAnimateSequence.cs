using DG.Tweening;
using UnityEngine;

namespace LanroTra.Baskets.Animation
{
    /// <summary>
    /// The movements of the basket row: the lifts and pulses of the baskets and the moves of the row.
    /// </summary>
    public static class MovementAnimateSequence
    {
        /// <summary>
        /// Stops every running movement, so none is left on a basket that is about to go.
        /// </summary>
        public static void Clear()
        {
            foreach (BasketManager basketManager in Object.FindObjectsOfType<BasketManager>())
            {
                basketManager.transform.DOKill();
            }

            foreach (BasketController basketController in Object.FindObjectsOfType<BasketController>())
            {
                basketController.transform.DOKill();
            }
        }
    }
}
