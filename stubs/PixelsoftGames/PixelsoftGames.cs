// Stand-in for the Pixelsoft Games extensions (PixelsoftGames.Extensions.UnityObject): a scale tween run as a coroutine.
using System.Collections;
using UnityEngine;

namespace PixelsoftGames.Extensions.UnityObject
{
    public static class TransformExtensions
    {
        /// <summary>Moves localScale to the target over duration seconds of game time, one step a frame.</summary>
        public static IEnumerator ScaleTo(this Transform transform, Vector3 scale, float duration)
        {
            Vector3 start = transform.localScale;
            float elapsed = 0f;
            while (elapsed < duration)
            {
                yield return null;
                elapsed += Time.deltaTime;
                transform.localScale = Vector3.Lerp(start, scale, Mathf.Clamp01(elapsed / duration));
            }
            transform.localScale = scale;
        }
    }
}
