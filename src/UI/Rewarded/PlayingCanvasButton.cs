/*
 * Provides a base class for buttons that play a rewarded video. OnEnable and OnDisable forward to
 * virtual hooks, so subclasses can subscribe and unsubscribe with the object's active state. The
 * window, level system, remote config and CanvasGroup are each looked up the first time they are
 * used and then cached.
 */
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Publishing.Advertising;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Windows;
using UnityEngine;
using Button = UnityEngine.UI.Button;

namespace LanroTra.UI.Rewarded
{
	public class PlayingCanvasButton : MonoBehaviour
	{
		[SerializeField] protected Button button;
		
		private IWindow _baseWindow;
        private LevelSystem _levelSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        private CanvasGroup _canvasGroup;
		
		#region Properties

		/// <summary>
		/// GetComponentInParent searches this object and then its ancestors for the window that the
		/// default fail handler closes.
		/// </summary>
		protected IWindow baseWindow => _baseWindow ?? (_baseWindow = GetComponentInParent<IWindow>());
        protected LevelSystem levelSystem => _levelSystem ?? (_levelSystem = LevelSystem.Instance);
        protected RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ?? (_remoteConfigurationSystem = RemoteConfigurationSystem.Instance);
        protected CanvasGroup canvasGroup => _canvasGroup ?? (_canvasGroup = GetComponent<CanvasGroup>());

        #endregion

        #region Unity events

        private void OnEnable()
        {
            InternalInitiaize();
        }

        private void OnDisable()
        {
           InternalDeinitilize();
        }

        #endregion

        #region Methods

        protected virtual void InternalInitiaize()
        {
        }

        protected virtual void InternalDeinitilize()
        {
        }

        public void _ShowRewardedAd()
		{
			// The same handler is passed for both the failure callback and the skipped callback,
			// so both outcomes close the window unless a subclass overrides it.
			EventManager.Send(ShowRewardedVideoEvent.Create(RewardedStatus.RewardedType.Tap, OnRewardedVideoSucess,
				OnRewardedVideoFailOrSkipped, OnRewardedVideoFailOrSkipped));
		}

		private void IsRewardedVideoReady(bool isReady)
		{
			// This only ever enables the button, and a value of false leaves the current state
			// unchanged.
			if (isReady)
			{
				button.interactable = true;
			}
		
		}

        protected virtual void OnRewardedVideoSucess()
        {
        }

        protected virtual void OnRewardedVideoFailOrSkipped()
        {
	        baseWindow.Disappear();
        }

        /// <summary>
        /// Calling this with no argument enables the button, and passing false disables it.
        /// </summary>
        protected void ActivateButton(bool activate = true)
        {
	        button.interactable = activate;
        }
        #endregion

        
	}
}
