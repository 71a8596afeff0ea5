using System;

namespace LanroTra.Systems.Menus
{
    /// <summary>
    /// A menu built in code: a root panel whose buttons are added and removed one by one.
    /// </summary>
    public interface IMenu
    {
        #region Public Functions

        /// <summary>
        /// The root starts hidden, so nothing of the menu shows before this call.
        /// </summary>
        public void OpenRoot();
        public void RemoveRoot();

        /// <summary>
        /// The button is named by its text; a tap calls onClick with the button itself.
        /// </summary>
        public IButton CreateButton(string text, Action<IButton> onClick);
        public void RemoveElement(IButton element);
        public void Destroy();

        #endregion
    }
}
