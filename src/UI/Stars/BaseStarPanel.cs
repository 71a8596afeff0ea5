/*
 * Base for star panels: keeps the inspector-assigned stars and resets each one; subclasses extend
 * ResetUI and call this base.
 */
using DG.Tweening;
using LanroTra.Baskets;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.UI.Stars
{
    public abstract class BaseStarPanel : MonoBehaviour
    {
        [SerializeField] protected Star[] stars;

        public virtual void ResetUI()
        {
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].ResetUI();
            }
        }
    }
}
