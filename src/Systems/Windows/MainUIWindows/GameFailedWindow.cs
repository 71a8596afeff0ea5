/*
 * Shows the failed window when a LevelFailedEvent arrives and offers a retry. The handler is
 * registered in Initialize and removed in OnDestroy, so a destroyed window stops reacting.
 * Appearing and disappearing each yield once.
 */
using LanroTra.PublisherEvents;
using LanroTra.UI;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Scores;
using System.Collections;

namespace LanroTra.Systems.Windows.MainUIWindows
{
    public class GameFailedWindow : BaseWindow
    {
        protected override void Initialize()
        {
            EventManager.RegisterHandler<LevelFailedEvent>(OnLevelFailed);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unregistering here keeps the event manager from calling back into a destroyed
            // window.
            EventManager.UnregisterHandler<LevelFailedEvent>(OnLevelFailed);
        }

        private void OnLevelFailed(LevelFailedEvent levelFailedEvent) => Appear();

        protected override IEnumerator AppearProgress()
        {
            yield return null;
        }

        protected override IEnumerator DisappearProgress()
        {
            yield return null;
        }

        /// <summary>
        /// Reloads the same level, with its baskets, and restores the obstacle count.
        /// </summary>
        public void _RetryButton()
        {
            // The old level is unloaded before the reload. The obstacle count is restored after
            // the new level is built, and the window hides last.
            EventManager.Send(RestartButtonTappedEvent.Create());
            LevelSystem.Instance.LevelUnLoaded();
            LevelSystem.Instance.ConfigureAndLoadLevel();

            ScoreSystem.Instance.RecoverObstacleCount();

            Disappear();
        }
    }
}
