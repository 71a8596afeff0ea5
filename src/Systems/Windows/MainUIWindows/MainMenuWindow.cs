using System.Collections;
using System.Collections.Generic;
using LanroTra.Systems.AudioManagement;
using LanroTra.Systems.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.SaveSystem;
using LanroTra.Systems.Popups;
using LanroTra.Systems.Rewarded.DailySpin;
using LanroTra.Systems.Stars.Events;
using LanroTra.Systems.Windows.Events;
using LanroTra.UI;
using LanroTra.UI.Events;
using LanroTra.UI.Panel.Reward;
using LanroTra.UI.Panel.Settings;
using Lean.Pool;
using TMPro;
using UnityEngine;



namespace LanroTra.Systems.Windows.MainUIWindows
{
    public class MainMenuWindow : BaseWindow
    {
        protected override IEnumerator AppearProgress()
        {
            yield return StartCoroutine(base.AppearProgress());
            
            FindObjectOfType<CloseAdButton>().gameObject.SetActive(true);

            // Waits one frame before the tag lookup below.
            yield return null;
            
            GameObject instance = GameObject.FindWithTag("SpinButtonEventHolder");

            // The first-play flag is stored as text, so it is compared with the literal "True".
            if (SaveSystemManager.Get().IsFirstGamePlay == "True")
            {
                string username = PlayerPrefs.GetString("Username");
                // The popup is anchored to the object tagged SpinButtonEventHolder, so that tag
                // must exist in the scene.
                PopupManager.AcceptReward(instance.transform, Resources.Load<Sprite>("Sprite/AcceptReward/PlayerAvatar"), username + " (you)", "Welcome to Galaxy Path!");
                AudioManager.Instance.PlaySfx("SFX_Success");

                // Gives the welcome popup time before the spin state is shown.
                yield return new WaitForSeconds(1.5f);
            }
            
            DailySpin dailySpin = new DailySpin(this);

            bool isSpinAvailable = dailySpin.IsSpinAvailable();
            
            dailySpin.UpdateSpinElementsState(isSpinAvailable);

            // The spin elements and the icon receive the same availability value.
            dailySpinIconState.isSpinAvailable(isSpinAvailable);

            if (isSpinAvailable)
            {
                yield return new WaitForSeconds(0.6f);

                // Only level-1 players get the pointing hand and the flashing spin button.
                if (SaveSystemManager.Get().GetPlayerLevel() == 1)
                {
                    GameObject spinEventHolder = GameObject.FindGameObjectWithTag("SpinButtonEventHolder");

                    GameObject spinButton = spinEventHolder.GetComponentInChildren<SpinButton>().Canvas;
                    // Assumes the holder has at least six children, with the hand prefab at index
                    // 5.
                    GameObject hand = spinEventHolder.transform.GetChild(5).gameObject;

                    // The hand is pooled and parented under the holder, so it follows the holder's
                    // transform.
                    LeanPool.Spawn(hand, spinEventHolder.transform.position, Quaternion.identity, spinEventHolder.transform);

                    spinButton.GetComponent<UiInteractableFlasher>().Flash();
                }
            }

        }
        
        protected override IEnumerator DisappearProgress()
        {
            // Leaving the menu always switches to SingleEmoji mode, and the base disappear is not
            // run.
            var nextState = GamePlayMode.SingleEmoji;
            var nextGameMode = new GamePlayModeEvent(nextState);
            stateEventChannel.Raise(nextGameMode);
            yield return null;
        }
    }
}
