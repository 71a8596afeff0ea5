/*
 * Defines UI event types, each a CustomEvent subclass with a static Create factory that fills its
 * payload and stamps TimeStamp with Stopwatch.GetTimestamp(), a raw tick count of the
 * high-resolution timer rather than a DateTime. Payload properties have private setters, and
 * within this code only Create assigns them, so a created event's values stay fixed; the public
 * multiplier field is the exception. Events without a payload, such as RewardedVideoSuccessEvent
 * or TutorialEndEvent, carry nothing but the timestamp.
 */
using LanroTra.Fridge.Boxes;
using LanroTra.Systems.EventSystem;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace LanroTra.UI.Events
{
    public class GetFullCurrencyRewardedVideoSuccessEvent : CustomEvent
    {
        /// <summary>
        /// Unlike the other payloads, this is a public writable field, so a handler can change it
        /// after Create; Create copies the argument as given, with no range check.
        /// </summary>
        public int multiplier;

        public static GetFullCurrencyRewardedVideoSuccessEvent Create(int multiplier)
        {
            GetFullCurrencyRewardedVideoSuccessEvent customEvent = new GetFullCurrencyRewardedVideoSuccessEvent();
            customEvent.multiplier = multiplier;
            // The timestamp is in Stopwatch ticks; divide a difference of two timestamps by
            // Stopwatch.Frequency to get seconds.
            customEvent.TimeStamp = Stopwatch.GetTimestamp();

            return customEvent;
        }
    }

    public class RewardedVideoSuccessEvent : CustomEvent
    {
        public static RewardedVideoSuccessEvent Create()
        {
            RewardedVideoSuccessEvent customEvent = new RewardedVideoSuccessEvent();
            customEvent.TimeStamp = Stopwatch.GetTimestamp();

            return customEvent;
        }
    }

    public class SetGameOpenLoadingPercentageEvent : CustomEvent
    {
        public int Percentage { get; private set; }

        /// <summary>
        /// The value is stored as given, not clamped to 0–100; GameOpenLoading uses it as the upper
        /// limit its counter may climb to.
        /// </summary>
        public static SetGameOpenLoadingPercentageEvent Create(int percenatge)
        {
            SetGameOpenLoadingPercentageEvent customEvent = new SetGameOpenLoadingPercentageEvent();
            customEvent.Percentage = percenatge;
            customEvent.TimeStamp = Stopwatch.GetTimestamp();

            return customEvent;
        }
    }

    public class ShopItemPreviewedEvent : CustomEvent
    {
        public string ItemID { get; private set; }
        /// <summary>
        /// The caller's list is held by reference, so later changes to that list are seen by every
        /// handler of this event.
        /// </summary>
        public List<string> MagnetID { get; private set; }
        public BoxSkinType BoxSkinType { get; private set; }

        public static ShopItemPreviewedEvent Create(string itemID, List<string> magnetID, BoxSkinType boxSkinType)
        {
            ShopItemPreviewedEvent customEvent = new ShopItemPreviewedEvent();
            customEvent.ItemID = itemID;
            customEvent.MagnetID = magnetID;
            customEvent.BoxSkinType = boxSkinType;
            customEvent.TimeStamp = Stopwatch.GetTimestamp();

            return customEvent;
        }
    }

    public class ShopWindowClosedEvent : CustomEvent
    {
        public static ShopWindowClosedEvent Create()
        {
            ShopWindowClosedEvent customEvent = new ShopWindowClosedEvent();
            customEvent.TimeStamp = Stopwatch.GetTimestamp();

            return customEvent;
        }
    }

    public class ShopWindowOpenedEvent : CustomEvent
    {
        public ShopOpenPoint ShopOpenPoint { get; private set; }

        public static ShopWindowOpenedEvent Create(ShopOpenPoint shopOpenPoint)
        {
            ShopWindowOpenedEvent customEvent = new ShopWindowOpenedEvent();
            customEvent.ShopOpenPoint = shopOpenPoint;
            customEvent.TimeStamp = Stopwatch.GetTimestamp();

            return customEvent;
        }
    }

    public class ToggleButtonTweenCompleteEvent : CustomEvent
    {
        public static ToggleButtonTweenCompleteEvent Create()
        {
            ToggleButtonTweenCompleteEvent customEvent = new ToggleButtonTweenCompleteEvent();
            customEvent.TimeStamp = Stopwatch.GetTimestamp();

            return customEvent;
        }
    }

    public class TutorialEndEvent : CustomEvent
    {
        public static TutorialEndEvent Create()
        {
            TutorialEndEvent customEvent = new TutorialEndEvent();
            customEvent.TimeStamp = Stopwatch.GetTimestamp();

            return customEvent;
        }
    }

    public class TutorialEvent : CustomEvent
    {
        public int LevelIndex { get; private set; }
        /// <summary>
        /// True while the tutorial it announces is showing.
        /// </summary>
        public bool isActive { get; private set; }

        public static TutorialEvent Create(int levelIndex)
        {
            TutorialEvent customEvent = new TutorialEvent();
            customEvent.LevelIndex = levelIndex;
            // Create always marks the event active, and the private setter leaves no way outside
            // the class to produce an inactive TutorialEvent.
            customEvent.isActive = true;
            customEvent.TimeStamp = Stopwatch.GetTimestamp();

            return customEvent;
        }
    }
}
