/*
 * Contract for an object that exposes one read-only AudioSource.
 */
using UnityEngine;

namespace LanroTra.Systems.AudioSystems
{
    public interface IListenable
    {
        AudioSource AudioSource { get; }
    }
}
