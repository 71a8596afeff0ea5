using System.Collections;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.Fridge.Boxes.RewardedBoxes
{
    /// <summary>
    /// The unlock effect of a rewarded box or basket: shown, placed, and hidden again after it
    /// has played, so its pool can reuse it.
    /// </summary>
    public class RewardedBoxParticleController : MonoBehaviour
    {
        [SerializeField] private float duration = 1f;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Appear(TransformData transformData)
        {
            transform.position = transformData.position;
            transform.rotation = transformData.rotation;
            transform.localScale = transformData.localScale;
            StartCoroutine(HideAfterPlay());
        }

        private IEnumerator HideAfterPlay()
        {
            yield return new WaitForSeconds(duration);
            gameObject.SetActive(false);
        }
    }
}
