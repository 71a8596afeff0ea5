/*
 * Emoji feedback: SetEmojiType stores a type and returns the component for chaining, and
 * OnPreAppear sets the Image sprite from the EmojiSpriteData lookup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Feedback.Emoji
{
    public class EmojiFeedback : BaseFeedback
    {
        [SerializeField] private Image image;
        [SerializeField] private EmojiSpriteData emojiSpriteData;
        /// <summary>
        /// Holds the type between SetEmojiType and OnPreAppear; if it is never set, it is the
        /// enum's default value.
        /// </summary>
        private EmojiType emojiType;
        
        public EmojiFeedback SetEmojiType(EmojiType emojiType)
        {
            this.emojiType = emojiType;
            return this;
        }

        protected override void SetDefaults()
        {
            
        }

        protected override void OnPreAppear()
        {
            image.sprite = emojiSpriteData.GetSprite(emojiType);
        }
    }
}
