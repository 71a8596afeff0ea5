using UnityEngine;

namespace LanroTra.Systems.AudioSystems
{
    public interface IListenableData
    {
        /// <summary>
        /// A plain int here. Derived interfaces add TypeEnum with their own enum type.
        /// </summary>
        int Type { get; }
        string Name { get; }
        AudioClip Clip { get; }
        float Volume { get;  }
        float Pitch { get;  }
    }
}
