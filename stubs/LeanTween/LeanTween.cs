// Stand-in for LeanTween: value, scale and delayed-call tweens on the game's clock (run through the DOTween
// stand-in), cancelled by the object they were started on.
using System;
using DG.Tweening;
using UnityEngine;

public static class LeanTween
{
    /// <summary>Sizes LeanTween's tween pool; the stand-in keeps no pool.</summary>
    public static void init(int maxSimultaneousTweens)
    {
    }

    /// <summary>
    /// This call ignores the time scale. LeanTween's delayed calls follow Time.timeScale unless
    /// setIgnoreTimeScale is used.
    /// </summary>
    public static Tween delayedCall(float delayTime, Action callback) => DOVirtual.DelayedCall(delayTime, () => callback());

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback) =>
        new LTDescr(DOVirtual.DelayedCall(delayTime, () => callback(), false).SetTarget(gameObject));

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        var descr = new LTDescr(null);
        descr.tween = DOVirtual.Float(from, to, time, v => descr.onUpdate?.Invoke(v)).SetTarget(gameObject);
        return descr;
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        new LTDescr(gameObject.transform.DOScale(to, time).SetTarget(gameObject));

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time) => scale(rectTransform.gameObject, to, time);

    public static void cancel(GameObject gameObject) => DOTween.Kill(gameObject);
}

/// <summary>One running tween and its settings.</summary>
public class LTDescr
{
    internal Tween tween;
    internal Action<float> onUpdate;
    private int repeat = 1;

    internal LTDescr(Tween tween) => this.tween = tween;

    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { tween.OnComplete(() => onComplete()); return this; }
    public LTDescr setEaseOutBack() { tween.SetEase(Ease.OutBack); return this; }
    public LTDescr setIgnoreTimeScale(bool ignoreTimeScale) { tween.SetUpdate(ignoreTimeScale); return this; }
    public LTDescr setDelay(float delay) { tween.SetDelay(delay); return this; }
    public LTDescr setRepeat(int repeat) { this.repeat = repeat; tween.SetLoops(repeat); return this; }
    public LTDescr setLoopPingPong() { tween.SetLoops(repeat, LoopType.Yoyo); return this; }
}
