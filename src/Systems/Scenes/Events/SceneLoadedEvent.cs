/*
 * Event that holds a Scene. Create calls the base generic Create for an instance and then assigns
 * Scene, whose setter is private.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes.Events
{
    public class SceneLoadedEvent : CustomEvent
    {
        public Scene Scene { get; private set; }

        public static SceneLoadedEvent Create(Scene scene)
        {
            SceneLoadedEvent loadedEvent = Create<SceneLoadedEvent>();
            loadedEvent.Scene = scene;
            return loadedEvent;
        }
    }
}
