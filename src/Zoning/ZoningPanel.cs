/*
 * Draws the zone strip. Show makes the canvas group opaque, then fills the current and next zone
 * pictures and the level cells from the level system's current level number. Hide only sets alpha
 * to zero. A zone holds as many levels as there are cells, and zone pictures repeat cyclically
 * through the data list.
 */
using System.Collections.Generic;
using LanroTra.Systems;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Publishing.RemoteConfig;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Zoning
{
    public class ZoningPanel : MonoBehaviour
    {
        CanvasGroup _canvasGroup;

        private CanvasGroup canvasGroup => _canvasGroup ??= GetComponent<CanvasGroup>();

        [SerializeField] Image currentZoneImage, nextZoneImage;

        [SerializeField] List<ZoningLevel> zoningLevels;

        [SerializeField, Space]
        ZoningDataList zoningDataList;

        LevelSystem _levelSystem;

        /// <summary>
        /// Unlike the other cached properties, the looked-up system is never stored, so each access
        /// calls GetSystem again.
        /// </summary>
        LevelSystem levelSystem => _levelSystem ?? Gybe.GetSystem<LevelSystem>();

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        private void OnGamePlayingEvent(GamePlayingEvent obj)
        {
        }

        private void OnLevelLoadedEvent(LevelLoadedEvent obj)
        {
        }

        /// <summary>
        /// The levels are shown a zone at a time: the zone of the current level and the next
        /// zone's pictures, and each level of the zone, the current one marked.
        /// </summary>
        private void SetValues()
        {
            int level = levelSystem.CurrentLevelNumber;
            // Level numbers start at 1. With 5 cells, levels 1 to 5 give zone 0 and level 6 gives
            // zone 1.
            int zone = (level - 1) / zoningLevels.Count;
            currentZoneImage.sprite = zoningDataList.zoningDatas[zone % zoningDataList.zoningDatas.Count].sprite;
            nextZoneImage.sprite = zoningDataList.zoningDatas[(zone + 1) % zoningDataList.zoningDatas.Count].sprite;
            for (int i = 0; i < zoningLevels.Count; i++)
            {
                // With 5 cells and zone 1, the cells show levels 6 to 10.
                int levelId = zone * zoningLevels.Count + i + 1;
                zoningLevels[i].SetLevel(levelId, levelId == level);
            }
        }

        public void Show()
        {
            canvasGroup.alpha = 1;
            SetValues();
        }

        public void Hide()
        {
            canvasGroup.alpha = 0;
        }

        public void SetZoning()
        {
        }
    }
}
