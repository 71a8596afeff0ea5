using UnityEngine;

namespace LanroTra.Systems.Publishing.RemoteConfig
{
    /// <summary>
    /// The remote configuration: a keyed store whose defaults ship with the game.
    /// </summary>
    [DisallowMultipleComponent]
    public class RemoteConfigurationSystem : BaseSystem<RemoteConfigurationSystem>
    {
    }
}
