using UnityEngine;

namespace LanroTra.Systems.Menus
{
    /// <summary>
    /// Builds menus in code, each under this system's transform.
    /// </summary>
    [DisallowMultipleComponent]
    public class MenuSystem : BaseSystem<MenuSystem>
    {
        #region Public Methods

        /// <summary>
        /// The menu is returned hidden; OpenRoot shows it.
        /// </summary>
        public IMenu Create(string menuName)
        {
            GameObject menuObject = new GameObject(menuName, typeof(RectTransform), typeof(Menu));
            menuObject.transform.SetParent(transform, false);
            menuObject.SetActive(false);

            return menuObject.GetComponent<Menu>();
        }
        #endregion
    }
}
