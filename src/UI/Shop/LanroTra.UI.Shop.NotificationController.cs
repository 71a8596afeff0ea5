/*
 * Animates a notification badge. It hops out and back with a small shake when a level loads, snaps
 * to rest when the shop window opens, and reactivates its GameObject when the shop window closes.
 * Handlers are registered in OnEnable and removed in OnDisable. OnEnable also calls Add once for
 * each value in the currency system's ID dictionary.
 */
using System.Collections.Generic;
using DG.Tweening;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels.Events;
using LanroTra.UI.Events;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.UI.Shop
{
	public partial class NotificationController : MonoBehaviour
	{
		/// <summary>
		/// Fetches CurrencySystem.Instance on first use and caches it; a null result is asked for
		/// again on the next access.
		/// </summary>
		private CurrencySystem currencySystem
		{
			get
			{
				if (this._currencySystem == null)
				{
					this._currencySystem = CurrencySystem.Instance;
				}
				return this._currencySystem;
			}
		}

		private void OnEnable()
		{
			EventManager.RegisterHandler<ShopWindowClosedEvent>(this.OnShopWindowClosed);
			EventManager.RegisterHandler<LevelLoadedEvent>(this.OnLevelLoaded);
			EventManager.RegisterHandler<ShopWindowOpenedEvent>(this.OnShopWindowOpened);
			foreach (KeyValuePair<uint, string> keyValuePair in this.currencySystem.GetIdDictionary())
			{
				this.Add(keyValuePair.Value);
			}
		}

		private void OnDisable()
		{
			EventManager.UnregisterHandler<ShopWindowClosedEvent>(this.OnShopWindowClosed);
			EventManager.UnregisterHandler<LevelLoadedEvent>(this.OnLevelLoaded);
			EventManager.UnregisterHandler<ShopWindowOpenedEvent>(this.OnShopWindowOpened);
		}

		private void OnShopWindowClosed(ShopWindowClosedEvent obj)
		{
			base.gameObject.SetActive(true);
		}

		private void OnLevelLoaded(LevelLoadedEvent obj)
		{
			this.DoAnimation();
		}

		private void OnShopWindowOpened(ShopWindowOpenedEvent obj)
		{
			// Kills the badge's tweens, then snaps the badge back to rest.
			this.notficationRect.DOKill(false);
			this.notficationRect.SetLocalPositionAndRotation(new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
			this.notficationRect.localScale = new Vector3(1f, 1f, 1f);
		}

		/// <summary>
		/// The badge scales to 1.3 while jumping to (-38.5, 74) in 0.35 s. It then scales back to 1
		/// and jumps home with an arc of the opposite sign, then shakes around z by up to 15
		/// degrees for 0.1 s. Each step starts in the previous jump's OnComplete, so killing the
		/// badge's tweens stops the rest of the chain.
		/// </summary>
		private void DoAnimation()
		{
			this.notficationRect.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.35f);
			this.notficationRect.DOLocalJump(new Vector3(-38.5f, 74f, 0f), -5f, 1, 0.35f, false).OnComplete(delegate()
			{
				this.notficationRect.DOScale(new Vector3(1f, 1f, 1f), 0.2f);
				this.notficationRect.DOLocalJump(new Vector3(0f, 0f, 0f), 10f, 1, 0.35f, false).OnComplete(delegate()
				{
					this.notficationRect.DOScale(new Vector3(1f, 1f, 1f), 0.25f);
					this.notficationRect.DOShakeRotation(0.1f, new Vector3(0f, 0f, 15f), 10, 100f, false);
				});
			});
		}

		[SerializeField]
		private RectTransform notficationRect;

		[SerializeField]
		private Image image;

		private int index;

		private CurrencySystem _currencySystem;
	}
}
