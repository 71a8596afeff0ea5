/*
 * Pairs an emoji sprite with its kind for editing in the inspector; EmojiType lists the kinds,
 * with None as the zero default.
 */
using System;
using UnityEngine;

namespace LanroTra.Systems.Feedback.Emoji
{
	[Serializable]
	public struct EmojiDetail
	{
		public Sprite emojiSprite;
		public EmojiType type;
	}

	public enum EmojiType
	{
		None,
		Shy,
		LipOutFace,
		HeartEyes,
		GlassFace,
		SphereEyeLaugh,
		SlitEye,
		CrySmiling,
		ElipticalEye,
		SlitEye2,
		SweatingFace,
		LoudCrying,
		OneEyeSlit,
		Muck,
		RollCrySmiling,
		SimpleSmile,
		Sad
	}
}
