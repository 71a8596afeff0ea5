/*
 * Slows game time to a tenth of normal speed for a real-time delay, then puts it back to normal
 * speed.
 */
using System.Collections;
using UnityEngine;

namespace LanroTra.Systems.TimeScale
{
    public class TimeScaleSystem : BaseSystem<TimeScaleSystem>
    {
        private Coroutine slowCoroutine;
        public void SetSlower(float slowScale, float delay)
        {
            if (slowCoroutine != null)
            {
                StopCoroutine(slowCoroutine);
            }

            // Stopping the earlier run first makes a new call restart the delay, so an older
            // coroutine cannot reset the scale to 1 too early.
            slowCoroutine = StartCoroutine(SlowCoroutine(delay));
        }

        private IEnumerator SlowCoroutine(float delay)
        {
            SetTimeScale(0.1f);
            
            // The wait uses real time because a scaled wait would last ten times longer while the
            // scale is 0.1.
            yield return new WaitForSecondsRealtime(delay);

            SetTimeScale(1f);
        }

        public void SetTimeScale(float timeScale)
        {
            Time.timeScale = timeScale;
        }
    }
}
