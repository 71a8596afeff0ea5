using LanroTra.Geolocation;
using LanroTra.Managers;
using LanroTra.UI;
using LanroTra.UI.Notifs;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Windows.MainUIWindows
{
    public class GameFailedWindow : BaseWindow
    {
        protected override IEnumerator AppearProgress()
        {
            yield return null;
        }

        protected override IEnumerator DisappearProgress()
        {
            yield return null;
        }

        /// <summary>
        /// Respawns the basket, counts a reload and restores the obstacle count.
        /// </summary>
        public void _RetryButton()
        {
            GameManager.Instance
                .SpawnBasket();

            SceneManager.Instance.AddReloadCount();

            ScoreSystem.Instance.RecoverObstacleCount();

            // The banner is hidden only for level type 1.
            if(SceneManager.Instance.GetCurrentLevelInfo.type == 1)
            {
                AdvertSystem.Instance.HideBanner();
            }
        }
    }
}
