using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanroTra.Systems.Publishing.RemoteConfig
{
    /// <summary>
    /// The remote configuration: a keyed store whose defaults ship with the game. The remote service
    /// sends no values, so the defaults hold.
    /// </summary>
    [DisallowMultipleComponent]
    public class RemoteConfigurationSystem : BaseSystem<RemoteConfigurationSystem>
    {
        [SerializeField] private RemoteConfigDefaults defaults;

        private RemoteConfigValue Find(string key) => defaults.Values.Find(value => value.key == key);

        /// <summary>
        /// The value under the key; false when the key has none.
        /// </summary>
        public bool GetBool(string key)
        {
            return Find(key) is RemoteConfigValue found && bool.Parse(found.value);
        }

        /// <summary>
        /// The number under the key, or the given default when the key has none.
        /// </summary>
        public float GetFloat(string key, float defaultValue)
        {
            return Find(key) is RemoteConfigValue found
                ? float.Parse(found.value, System.Globalization.CultureInfo.InvariantCulture)
                : defaultValue;
        }

        /// <summary>
        /// The numbers under the key, written with commas between them; none when the key has none.
        /// </summary>
        public List<int> GetIntList(string key)
        {
            return Find(key) is RemoteConfigValue found
                ? found.value.Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList()
                : new List<int>();
        }
    }

    /// <summary>
    /// The remote configuration values the game ships with.
    /// </summary>
    public class RemoteConfigDefaults : ScriptableObject
    {
        public List<RemoteConfigValue> Values = new List<RemoteConfigValue>();
    }

    [System.Serializable]
    public class RemoteConfigValue
    {
        public string key;
        public string value;
    }
}
