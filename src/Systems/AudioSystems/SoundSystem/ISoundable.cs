/*
 * Listenable that exposes an array of Sound entries besides its AudioSource.
 */
namespace LanroTra.Systems.AudioSystems.SoundSystem
{
    public interface ISoundable : IListenable
    {
        Sound[] Sounds { get; }
    }
}
