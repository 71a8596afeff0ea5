// Stand-in for the Elephant SDK: Init logs and reports the SDK initialized, then its remote config loaded (nothing comes
// from a server, so the config is empty).
using System;

namespace ElephantSDK
{
    public static class Elephant
    {
        public static event Action InitializedEvent;
        public static event Action RemoteConfigLoadedEvent;

        public static void Init()
        {
            UnityEngine.Debug.Log("Elephant initialized");
            InitializedEvent?.Invoke();
            RemoteConfigLoadedEvent?.Invoke();
        }
    }
}
