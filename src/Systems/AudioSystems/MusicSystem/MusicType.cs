/*
 * Music kinds. None is 0 and is the default, and Music1 is 1.
 */
namespace LanroTra.Systems.AudioSystems.MusicSystem
{
    public enum MusicType
    {
        None,
        Music1
    }
}
