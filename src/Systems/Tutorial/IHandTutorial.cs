using DG.Tweening;
using LanroTra.Systems.Windows;

namespace LanroTra.Systems.Tutorial
{
    /// <summary>
    /// A hand hint: a window whose animation loops with its timing.
    /// </summary>
    public interface IHandTutorial : IWindow
    {
        float Duration { get; }
        float DelayBetweenLoops { get; }
        Ease Ease { get; }
        void PlayAnimation(bool isFirst = true, bool delay = true);
    }
}
