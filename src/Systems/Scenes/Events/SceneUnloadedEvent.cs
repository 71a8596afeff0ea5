/*
 * Event that carries a Scene. Create fetches an instance via CustomEvent's generic Create and then
 * sets Scene, which cannot be assigned outside this class.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes.Events
{
    public class SceneUnloadedEvent : CustomEvent
    {
        public Scene Scene { get; private set; }

        public static SceneUnloadedEvent Create(Scene scene)
        {
            SceneUnloadedEvent loadedEvent = Create<SceneUnloadedEvent>();
            loadedEvent.Scene = scene;
            return loadedEvent;
        }
    }
}
