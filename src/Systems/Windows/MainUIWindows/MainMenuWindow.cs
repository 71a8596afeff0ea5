/*
 * Runs the main menu's appear and leave steps. On appearing, the menu turns the no-ads button back
 * on, greets a new user with a toast and a sound, then asks a daily spin object whether a spin is
 * free and passes that one answer to both the spin elements and the spin icon. On the first level,
 * a free spin also gets a pointing hand and a flash on the spin button. Leaving the menu starts
 * the game.
 */
using System.Collections;
using System.Collections.Generic;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Rewarded.DailySpin;
using LanroTra.UI;
using LanroTra.UI.Events;
using LanroTra.UI.Panel.Reward;
using Lean.Pool;
using TMPro;
using UnityEngine;



namespace LanroTra.Systems.Windows.MainUIWindows
{
    public class MainMenuWindow : BaseWindow
    {
        [SerializeField] private DailySpinIconState dailySpinIconState;

        protected override IEnumerator AppearProgress()
        {
            // The base appear runs to its end before any menu content is changed.
            yield return StartCoroutine(base.AppearProgress());
            
            WindowSystem.Instance.Get<StaticMainCanvas>().NoAdsButton.gameObject.SetActive(true);

            yield return null;
            
            GameObject instance = GameObject.FindWithTag("SpinButtonEventHolder");

            // Only a new user is welcomed.
            if (GameStateSystem.Instance.IsNewUser)
            {
                // The name comes from player prefs, so an unset key gives an empty name and the
                // toast still shows.
                string username = PlayerPrefs.GetString("Username");
                // The welcome is shown as a toast message, when the scene has a toast window.
                WindowSystem.Instance.Get<ToastMessageWindow>()?.ShowPanel(username + " (you)\nWelcome to " + Application.productName + "!");
                AudioSystems.SoundSystem.SoundSystem.Instance.PlayUI(name: "SFX_Success");

                // The spin check starts only after the 1.5-second welcome, so a new user sees the
                // greeting first.
                yield return new WaitForSeconds(1.5f);
            }
            
            DailySpin dailySpin = new DailySpin(this);

            // Availability is asked only once, so the spin elements and the icon always show the
            // same state.
            bool isSpinAvailable = dailySpin.IsSpinAvailable();
            
            dailySpin.UpdateSpinElementsState(isSpinAvailable);

            dailySpinIconState.isSpinAvailable(isSpinAvailable);

            if (isSpinAvailable)
            {
                yield return new WaitForSeconds(0.6f);

                // On level 1, a copy of the holder's child at index 5 is spawned from the pool at
                // the holder's position and parented to it, and the spin button's canvas flashes.
                if (LevelSystem.Instance.CurrentLevelNumber == 1)
                {
                    GameObject spinEventHolder = GameObject.FindGameObjectWithTag("SpinButtonEventHolder");

                    GameObject spinButton = spinEventHolder.GetComponentInChildren<SpinButton>().Canvas;
                    GameObject hand = spinEventHolder.transform.GetChild(5).gameObject;

                    LeanPool.Spawn(hand, spinEventHolder.transform.position, Quaternion.identity, spinEventHolder.transform);

                    spinButton.GetComponent<UiInteractableFlasher>().Flash();
                }
            }

        }
        
        protected override IEnumerator DisappearProgress()
        {
            // Leaving the menu always starts the game, and the base disappear is not
            // run.
            GameStateSystem.Instance.StartGame();
            yield return null;
        }
    }
}
