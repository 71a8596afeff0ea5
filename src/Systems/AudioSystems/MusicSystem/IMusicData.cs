/*
 * Extends IListenableData with a MusicType, and its Loop hides the inherited Loop.
 */
namespace LanroTra.Systems.AudioSystems.MusicSystem
{
    public interface IMusicData : IListenableData
    {
        bool Loop { get; }
        MusicType TypeEnum { get; }
    }
}
