// Stand-in for LeanTween: delayed calls on the game's clock (run through the DOTween stand-in).
using System;
using DG.Tweening;

public static class LeanTween
{
    /// <summary>Sizes LeanTween's tween pool; the stand-in keeps no pool.</summary>
    public static void init(int maxSimultaneousTweens)
    {
    }

    public static Tween delayedCall(float delayTime, Action callback) => DOVirtual.DelayedCall(delayTime, () => callback());
}
