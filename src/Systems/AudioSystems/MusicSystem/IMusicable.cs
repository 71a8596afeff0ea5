/*
 * Listenable that also exposes a Music instance alongside its AudioSource.
 */
using UnityEngine;

namespace LanroTra.Systems.AudioSystems.MusicSystem
{
    public interface IMusicable : IListenable
    {
        Music Music { get; }
    }
}
