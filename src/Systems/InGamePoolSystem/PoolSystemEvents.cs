using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.InGamePoolSystem
{
    /// <summary>
    /// Sent when a pool starts, so the pool system lists it.
    /// </summary>
    public class PoolSystemStartEvent : CustomEvent
    {
        public IDespawnablePoolController PoolController { get; private set; }

        public static PoolSystemStartEvent Create(IDespawnablePoolController poolController)
        {
            PoolSystemStartEvent poolSystemStartEvent = Create<PoolSystemStartEvent>();
            poolSystemStartEvent.PoolController = poolController;
            return poolSystemStartEvent;
        }
    }

    /// <summary>
    /// Sent when a pool shuts down, so the pool system drops it.
    /// </summary>
    public class PoolSystemShutdownEvent : CustomEvent
    {
        public IDespawnablePoolController PoolController { get; private set; }

        public static PoolSystemShutdownEvent Create(IDespawnablePoolController poolController)
        {
            PoolSystemShutdownEvent poolSystemShutdownEvent = Create<PoolSystemShutdownEvent>();
            poolSystemShutdownEvent.PoolController = poolController;
            return poolSystemShutdownEvent;
        }
    }
}
