/*
 * Extends IListenableData with a SoundType alongside the integer Type.
 */
namespace LanroTra.Systems.AudioSystems.SoundSystem
{
    public interface ISoundData : IListenableData
    {
        SoundType TypeEnum { get; }
    }
}
