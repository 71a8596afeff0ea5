/*
 * Builds a small test menu whose two buttons both ask SceneSystem to load the same scene path.
 * After three seconds it tears the menu down and logs the SceneSystem instance ID. Start is a
 * coroutine, so the wait does not block the frame, and the cleanup runs even if no button was
 * pressed.
 */
using System.Collections;
using LanroTra.Systems.Menus;
using LanroTra.Systems.Scenes;
using LanroTra.Systems.Scenes.Events;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LanroTra.Systems.Scenes.Example
{
    public class GameSceneTest : MonoBehaviour
    {
        private IEnumerator Start()
        {
            IMenu menu = MenuSystem.Instance.Create("Scene Test Example");
            menu.OpenRoot();

            // Loads this same scene again, added to the open ones through LoadScene.
            IButton menuButton1 = menu.CreateButton("Load Next (0 sec)", _ =>
            {
                SceneSystem.Instance.LoadScene("Assets/Test/Scenes/Example/GameSceneTest.unity");
            });
            // Makes exactly the same LoadScene call as the first button, despite the different
            // label.
            IButton menuButton2 = menu.CreateButton("Replace (0 sec)", _ =>
            {
                SceneSystem.Instance.LoadScene("Assets/Test/Scenes/Example/GameSceneTest.unity");
            });

            // The buttons can only be pressed during this three-second window.
            yield return new WaitForSeconds(3.0f);
            // The root and buttons are removed before Destroy, so the menu is empty when it is
            // destroyed.
            menu.RemoveRoot();
            menu.RemoveElement(menuButton1);
            menu.RemoveElement(menuButton2);
            menu.Destroy();

            // Comparing this ID across reloads shows whether the same SceneSystem object survives
            // a scene load.
            Debug.Log("This scene's BaseSystem ID = " + SceneSystem.Instance.GetInstanceID());
            
        }
    }
}
