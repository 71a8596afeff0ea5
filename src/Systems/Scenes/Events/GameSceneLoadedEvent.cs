/*
 * Event that carries a Scene. Create gets an instance from CustomEvent's generic Create and then
 * sets Scene, which only this class can assign.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes.Events
{
    public class GameSceneLoadedEvent : CustomEvent
    {
        public Scene Scene { get; private set; }

        public static GameSceneLoadedEvent Create(Scene scene)
        {
            GameSceneLoadedEvent loadedEvent = Create<GameSceneLoadedEvent>();
            loadedEvent.Scene = scene;
            return loadedEvent;
        }
    }
}
