using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Feedback.Emoji
{
    [CreateAssetMenu(fileName = "Custom_Feedback_Sprite_Data", menuName = "LanroTra/Feedback/Custom Feedback Sprite Data")]
    public class EmojiSpriteData : ScriptableObject
    {
        /// <summary>
        /// Each EmojiType that gets shown needs an entry here; order decides which entry wins on
        /// duplicates.
        /// </summary>
        [SerializeField] private List<EmojiDetail> emojiDetails = new List<EmojiDetail>();

        public Sprite GetSprite(EmojiType emojiType)
        {
            // Find returns the first entry whose type matches.
            return emojiDetails.Find(p => p.emojiType == emojiType).sprite;
        }
    }

    [Serializable]
    public class EmojiDetail
    {
        public EmojiType emojiType;
        public Sprite sprite;
    }

    public enum EmojiType
    {
        Kiss = 0,
        Cool = 1,
        Cry = 2,
        Heartbroken = 3,
        Lenny = 4,
        Shocked = 5,
        Sunglasses = 6,
        Thinking = 7,
        Wow = 8
    }
}
