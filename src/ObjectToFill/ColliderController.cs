/*
 * Switches between two serialized collider objects based on a remote-config boolean, which is read
 * each time the component is enabled. The config system is fetched lazily through Gybe.GetSystem
 * on first use and cached in a field, so OnEnable does not depend on it having been looked up
 * earlier.
 */
using UnityEngine;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Utility.HelperClasses;
using LanroTra.ObjectToFill.Pool;
using LanroTra.Systems;

namespace LanroTra.ObjectToFill
{
    public class ColliderController : MonoBehaviour
    {
        #region variable

        [SerializeField]
        private GameObject newInputCollider;

        [SerializeField]
        private GameObject oldInputCollider;

        private RemoteConfigurationSystem _remoteConfigurationSystem;

        private RemoteConfigurationSystem remoteConfigurationSystem
        {
            get
            {
                if (_remoteConfigurationSystem == null)
                {
                    _remoteConfigurationSystem = Gybe.GetSystem<RemoteConfigurationSystem>();
                }
                return _remoteConfigurationSystem;
            }
        }

        private bool secondInput
        {
            get
            {
                // The flag is not cached, so every read asks the config again, and a changed value
                // applies on the next enable.
                return remoteConfigurationSystem.GetBool(RemoteConfigKeys.ObjectPoolSecondColliderModeEnabled);
            }
        }

        #endregion variable


        private void OnEnable()
        {
            // The two calls use opposite values of the flag, so one collider is switched on and
            // the other off.
            newInputCollider.SetActive(secondInput);
            oldInputCollider.SetActive(!secondInput);
        }
    }
}
