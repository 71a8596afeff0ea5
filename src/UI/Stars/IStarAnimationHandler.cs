/*
 * Contract for star UI handlers: play the completion animation, reset the UI, and vibrate.
 */
namespace LanroTra.UI.Stars
{
    public interface IStarAnimationHandler
    {
        #region Functions

        public void PlayCompletedAnimation();
        public void ResetUI();
        public void Vibrate();

        #endregion
    }
}
