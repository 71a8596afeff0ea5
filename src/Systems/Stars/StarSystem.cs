using LanroTra;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Fridge.Boxes;
using LanroTra.Fridge.Events;
using LanroTra.Level.Events;
using LanroTra.ObjectToFill.Events;
using LanroTra.Systems;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Save;
using TMPro;
using UnityEngine;

namespace LanroTra.Systems.Stars
{
	public class StarSystem : BaseSystem<StarSystem>
	{
		private RemoteConfigurationSystem _remoteConfigurationSystem;

		private int currentGridPlacedInNet;

		private int currentAllGrids;

		/// <summary>
		/// Read from outside only through CurrentProgressInLevel, which has no setter.
		/// </summary>
		private float currentProgressInLevel;

		private bool IsRWBasketLevel;

		private readonly List<BaseBoxGrid> grids = new List<BaseBoxGrid>();

		/// <summary>
		/// The label that shows the stars of the level being played.
		/// </summary>
		public TextMeshProUGUI starText;

		[SavedAs] private RewardedWinData rewardedWinData = new RewardedWinData();

		private RemoteConfigurationSystem remoteConfigurationSystem
		{
			get
			{
				return this._remoteConfigurationSystem;
			}
		}

		/// <summary>
		/// Other classes can read the star count but only this class can assign it.
		/// </summary>
		public int StarCountInCurrentLevel { get; private set; }

		public float CurrentProgressInLevel
		{
			get
			{
				return this.currentProgressInLevel;
			}
		}

		/// <summary>
		/// The stars of the last win, which the reward roulette multiplies.
		/// </summary>
		public int Current { get; private set; }

		public RewardedWinData GetRewardedWinData => rewardedWinData;

		public override void Initialize()
		{
			EventManager.RegisterHandler<IsRewardedBasketEvent>(OnRWExist);
			EventManager.RegisterHandler<LevelWinEvent>(OnLevelWin);
			EventManager.RegisterHandler<LevelUnloadedEvent>(OnLevelLoaded);
			EventManager.RegisterHandler<SpawnObjectPoolableEvent>(OnObjectSpawned);
			EventManager.RegisterHandler<DespawnObjectPoolableEvent>(OnObjectDespawned);
			EventManager.RegisterHandler<GridCountEvent>(OnGridCount);
			EventManager.RegisterHandler<FilledGridCountEvent>(OnFilledGridCount);
		}

		public override void DeInitialize()
		{
			EventManager.UnregisterHandler<IsRewardedBasketEvent>(OnRWExist);
			EventManager.UnregisterHandler<LevelWinEvent>(OnLevelWin);
			EventManager.UnregisterHandler<LevelUnloadedEvent>(OnLevelLoaded);
			EventManager.UnregisterHandler<SpawnObjectPoolableEvent>(OnObjectSpawned);
			EventManager.UnregisterHandler<DespawnObjectPoolableEvent>(OnObjectDespawned);
			EventManager.UnregisterHandler<GridCountEvent>(OnGridCount);
			EventManager.UnregisterHandler<FilledGridCountEvent>(OnFilledGridCount);
		}

		/// <summary>
		/// A win's stars are paid into the coin balance, counting up on its panel.
		/// </summary>
		public void AddStar(int count)
		{
			Current = count;
			CurrencySystem.Instance.GetCurrency("coin").AddCurrency(count, true);
		}

		/// <summary>
		/// Counts one more rewarded win after the given number.
		/// </summary>
		public void IncreaseRewardedWinData(int loseCount)
		{
			rewardedWinData.LoseCout = loseCount + 1;
			SaveSystem.Instance.Save(this);
		}

		private void OnRWExist(IsRewardedBasketEvent obj)
		{
			IsRWBasketLevel = true;
		}

		private void OnLevelWin(LevelWinEvent obj)
		{
			CalculateProgress();
		}

		private void OnLevelLoaded(LevelUnloadedEvent obj)
		{
			ResetValues();
		}

		private void OnObjectSpawned(SpawnObjectPoolableEvent obj)
		{
			CalculateProgress();
		}

		private void OnObjectDespawned(DespawnObjectPoolableEvent obj)
		{
			CalculateProgress();
		}

		private void OnFilledGridCount(FilledGridCountEvent filledGridCountEvent)
		{
			CalculateProgress();
		}

		/// <summary>
		/// A star for each third of the level's cells filled.
		/// </summary>
		private int CalculateStarCount()
		{
			return Mathf.FloorToInt(currentProgressInLevel * 3);
		}

		/// <summary>
		/// The filled share of the level's cells; the progress goes out whenever it changes.
		/// </summary>
		private void CalculateProgress()
		{
			currentAllGrids = grids.Sum(grid => grid.GridCount);
			currentGridPlacedInNet = grids.Sum(grid => grid.FilledGridCount);
			float progress = currentAllGrids > 0 ? (float)currentGridPlacedInNet / currentAllGrids : 0f;
			if (progress == currentProgressInLevel)
				return;

			currentProgressInLevel = progress;
			StarCountInCurrentLevel = CalculateStarCount();
			if (starText != null)
				starText.text = StarCountInCurrentLevel.ToString();
			EventManager.Send(StarProgressUpdateEvent.Create(currentProgressInLevel, StarCountInCurrentLevel));
		}

		private void ResetValues()
		{
			grids.Clear();
			currentProgressInLevel = 0;
			StarCountInCurrentLevel = 0;
			IsRWBasketLevel = false;
		}

		private void OnGridCount(GridCountEvent gridCountEvent)
		{
			if (!grids.Contains(gridCountEvent.BaseBoxGrid))
				grids.Add(gridCountEvent.BaseBoxGrid);
			CalculateProgress();
		}
	}

	/// <summary>
	/// How many rewarded wins the player has taken; each one pays less.
	/// </summary>
	[System.Serializable]
	public class RewardedWinData
	{
		public int LoseCout = 1;
	}
}
