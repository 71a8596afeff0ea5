using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.GameStates.Events
{
    /// <summary>
    /// Sent when the game entered its initial state.
    /// </summary>
    public class GameInitialStateEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when the game is ready to start.
    /// </summary>
    public class GameReadyEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when play started or resumed.
    /// </summary>
    public class GamePlayingEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when play stops, for a pause or the level's end.
    /// </summary>
    public class GamePlayingEndEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when play is paused.
    /// </summary>
    public class GamePausedEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when the game was won.
    /// </summary>
    public class GameWonEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when the game was lost.
    /// </summary>
    public class GameFailedEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when StartGame counted a new game.
    /// </summary>
    public class GameStartEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when the level was won.
    /// </summary>
    public class LevelSuccessEvent : CustomEvent
    {
    }

    /// <summary>
    /// Sent when the level was lost.
    /// </summary>
    public class LevelFailedEvent : CustomEvent
    {
    }
}
