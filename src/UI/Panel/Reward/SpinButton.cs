using UnityEngine;

namespace LanroTra.UI.Panel.Reward
{
    /// <summary>
    /// The daily spin button; its canvas object is the part that flashes.
    /// </summary>
    public class SpinButton : MonoBehaviour
    {
        [SerializeField] private GameObject canvas;

        /// <summary>
        /// Falls back to the button's own GameObject when no canvas object is assigned.
        /// </summary>
        public GameObject Canvas => canvas != null ? canvas : gameObject;
    }
}
