using LanroTra.Systems.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.BonusLevel
{
    /// <summary>
    /// Bonus level popup that adds nothing to the base window's appear hooks.
    /// </summary>
    public class BonusLevelWindow : BaseWindow
    {
        protected override void OnPreAppear()
        {
            base.OnPreAppear();
        }

        protected override void OnAppearingComplete()
        {
            base.OnAppearingComplete();
        }
    }
}
