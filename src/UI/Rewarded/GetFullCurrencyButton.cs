/*
 * Adds a rewarded-video button that becomes usable two seconds after a level reports it is
 * winnable with at least one star. The inherited OnEnable and OnDisable call the overridden hooks,
 * which add and remove the handler for that event. When a video succeeds, the button records the
 * reward in the star system and grants coins that grow as the lose count shrinks.
 */
using System.Collections;
using LanroTra.Grid.Events;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Publishing.RemoteConfig;
using TMPro;
using UnityEngine;
using LanroTra.Systems.Stars;

namespace LanroTra.UI.Rewarded
{
	public class GetFullCurrencyButton : PlayingCanvasButton
	{
		private bool isGameWinnable;

		private StarSystem _starSystem;
		private CurrencySystem _currencySystem;
		private RemoteConfigurationSystem _remoteConfigurationSystem;

		private StarSystem starSystem => _starSystem ?? (_starSystem = StarSystem.Instance);
		private CurrencySystem currencySystem => _currencySystem ?? (_currencySystem = CurrencySystem.Instance);
		/// <summary>
		/// This hides the base property of the same name and caches its result in this class's own
		/// field.
		/// </summary>
		private new RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem ?? (_remoteConfigurationSystem = RemoteConfigurationSystem.Instance);
		
		#region Unity events
		
		protected override void InternalInitiaize()
		{
			EventManager.RegisterHandler<LevelWinnableEvent>(OnGameWinnable);
			
		}

		protected override void InternalDeinitilize()
		{
			EventManager.UnregisterHandler<LevelWinnableEvent>(OnGameWinnable);
		}

		#endregion

		protected override void OnRewardedVideoSucess()
		{
			//Added new star
			int loseCout = starSystem.GetRewardedWinData.LoseCout;
			// The lose count is read before this call, so the coin reward uses the value from
			// before the update.
			starSystem.IncreaseRewardedWinData(loseCout);
			
			if (loseCout == 3)
			{
				// This gives one times goldReward for 3 losses, two times for 2 and three times
				// for 1. With goldReward 50 and a lose count of 1, the player gets 150 coins, and
				// any other count grants nothing.
				currencySystem.GetCurrency("coin").AddCurrency(remoteConfigurationSystem.GetFloat("goldReward", 0) * 1, true); 
			}
			else if (loseCout == 2)
			{
				currencySystem.GetCurrency("coin").AddCurrency(remoteConfigurationSystem.GetFloat("goldReward", 0) * 2, true);
			}
			else if (loseCout == 1)
			{
				currencySystem.GetCurrency("coin").AddCurrency(remoteConfigurationSystem.GetFloat("goldReward", 0) * 3, true);
			}
			
			Debug.DrawLine(new Vector3(0, 0, 0), new Vector3(1, 1, 1), Color.black, float.PositiveInfinity);
		}

		protected override void OnRewardedVideoFailOrSkipped()
		{
			base.OnRewardedVideoFailOrSkipped();
		}

		private void OnGameWinnable(LevelWinnableEvent levelWinnableEvent)
		{
			// A star count of zero neither shows nor hides the button, so it keeps whatever state
			// it had.
			isGameWinnable = levelWinnableEvent.Star > 0;
				
			if (isGameWinnable)
			{
				StartCoroutine(ButtonAppear());
			}
		}


		private IEnumerator ButtonAppear()
		{
			// The button stays non-interactable during this two-second delay before ActivateButton
			// enables it.
			yield return new WaitForSeconds(2f);
			ActivateButton();
		}
	}
}
