/*
 * Pairs a custom sprite with a SpriteType for the inspector; because SpriteType has no None
 * member, its default value is Awesome.
 */
using System;
using UnityEngine;

namespace LanroTra.Systems.Feedback.Emoji
{
	[Serializable]
	public struct SpriteDetail
	{
		public Sprite CustomSprite;
		public SpriteType type;
	}

	public enum SpriteType
	{
		Awesome,
		Good,
		Great,
		Magnificent,
		Nice,
		Perfect,
		Terrific
	}
}
