/*
 * Event that carries the Scene it concerns. The static Create obtains an instance through the base
 * generic Create and fills in Scene afterward.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes.Events
{
    public class GameSceneUnloadedEvent : CustomEvent
    {
        public Scene Scene { get; private set; }

        public static GameSceneUnloadedEvent Create(Scene scene)
        {
            GameSceneUnloadedEvent loadedEvent = Create<GameSceneUnloadedEvent>();
            loadedEvent.Scene = scene;
            return loadedEvent;
        }
    }
}
