/*
 * Opens the serialized URL through Application.OpenURL whenever the Button on the same GameObject
 * is clicked.
 */
using LanroTra.Utilities.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Utilities
{
    public class URLOpenerButton : MonoBehaviour
    {
        [SerializeField] private string urlToOpen;

        private Button _connectedButton;
        /// <summary>
        /// Uses the cached field if it is set, otherwise looks up the Button on this GameObject; if
        /// none is found, Awake adds no listener.
        /// </summary>
        private Button connectedButton => _connectedButton.IsNotNull() ? _connectedButton : GetComponent<Button>();
        private void Awake()
        {
            if (connectedButton)
            {
                connectedButton.onClick.AddListener(OnClick);
            }
        }

        private void OnClick()
        {
            Application.OpenURL(urlToOpen);
        }
    }
}
