/*
 * Window contract for pop-ups that adds a handler for taps on the background.
 */
namespace LanroTra.Systems.PopUp
{
    public interface IPopUp : Windows.IWindow
    {
        #region Functions

        #region Public Functions
        
        public void OnBackgroundTap();

        #endregion


        #endregion
    }
}
