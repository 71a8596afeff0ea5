using UnityEngine;

namespace LanroTra.UI.Panel.Reward
{
    /// <summary>
    /// The daily spin icon, shown only while a spin is available.
    /// </summary>
    public class DailySpinIconState : MonoBehaviour
    {
        public void isSpinAvailable(bool isAvailable)
        {
            gameObject.SetActive(isAvailable);
        }
    }
}
