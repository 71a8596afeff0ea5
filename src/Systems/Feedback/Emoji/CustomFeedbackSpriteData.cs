/*
 * A ScriptableObject asset, created from the editor's Create menu, that holds type-to-sprite
 * entries for emoji feedback lookups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Feedback.Emoji
{
    [CreateAssetMenu(fileName = "Custom_Feedback_Sprite_Data", menuName = "LanroTra/Feedback/Custom Feedback Sprite Data")]
    public class EmojiSpriteData : ScriptableObject
    {
        [SerializeField] private List<EmojiDetail> emojiDetails = new List<EmojiDetail>();

        public Sprite GetSprite(EmojiType emojiType)
        {
            // The first entry with a matching type wins, so later duplicates are ignored.
            return emojiDetails.Find(p => p.type == emojiType).emojiSprite;
        }
    }
}
