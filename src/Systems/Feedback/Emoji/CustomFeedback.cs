/*
 * A feedback element whose Image shows a sprite chosen by type from a sprite data asset.
 * SetEmojiType or RandomEmoji picks the type and returns the component for chaining. The sprite is
 * applied only in OnPreAppear, so the type must be chosen before that runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Feedback.Emoji
{
    public class CustomFeedback : BaseFeedback
    {
        [SerializeField] private Image image;
        [SerializeField] private CustomFeedbackSpriteData emojiSpriteDataData;
        /// <summary>
        /// If neither setter is called, this keeps the enum's default value.
        /// </summary>
        private SpriteType emojiType;
        
        public CustomFeedback SetEmojiType(SpriteType emojiType)
        {
            this.emojiType = emojiType;
            return this;
        }

        public CustomFeedback RandomEmoji()
        {
            emojiType = emojiSpriteDataData.GetRandomSpriteType();
            return this;
        }

        protected override void SetDefaults()
        {
            
        }

        protected override void OnPreAppear()
        {
            image.sprite = emojiSpriteDataData.GetSprite(emojiType);
        }
    }
}
