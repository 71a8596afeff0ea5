using System;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Menus
{
    /// <summary>
    /// The menu's own GameObject is its root panel; its buttons are child GameObjects.
    /// </summary>
    public class Menu : MonoBehaviour, IMenu
    {
        public void OpenRoot()
        {
            gameObject.SetActive(true);
        }

        public void RemoveRoot()
        {
            gameObject.SetActive(false);
        }

        public IButton CreateButton(string text, Action<IButton> onClick)
        {
            GameObject buttonObject = new GameObject(text, typeof(RectTransform), typeof(Button), typeof(MenuButton));
            buttonObject.transform.SetParent(transform, false);

            MenuButton menuButton = buttonObject.GetComponent<MenuButton>();
            buttonObject.GetComponent<Button>().onClick.AddListener(() => onClick?.Invoke(menuButton));
            return menuButton;
        }

        public void RemoveElement(IButton element)
        {
            // Only buttons made by a menu are components; any other element is ignored.
            if (element is Component component)
                Destroy(component.gameObject);
        }

        public void Destroy()
        {
            Destroy(gameObject);
        }
    }
}
