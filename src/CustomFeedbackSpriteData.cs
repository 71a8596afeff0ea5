/*
 * Holds a list of sprite entries edited in the Inspector and returns a sprite either by its kind
 * or at random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Systems.Feedback.Emoji;
using UnityEngine;

[CreateAssetMenu(fileName = "CustomFeedbackSpriteData", menuName = "Scriptable Objects/Custom Feedback Sprite Data")]
public class CustomFeedbackSpriteData : ScriptableObject
{
	public Sprite GetSprite(SpriteType spriteType)
	{
		return this.spriteDetails.FirstOrDefault((SpriteDetail p) => p.type == spriteType).CustomSprite;
	}

	public Sprite GetRandomSprite()
	{
		// Integer Random.Range excludes its upper bound, so the index stays inside the list, which
		// must not be empty.
		return this.spriteDetails[UnityEngine.Random.Range(0, this.spriteDetails.Count)].CustomSprite;
	}

	/// <summary>
	/// The kind of one of the sprites, picked at random.
	/// </summary>
	public SpriteType GetRandomSpriteType()
	{
		// Draws on its own, so calling this and GetRandomSprite can pick two different entries.
		return this.spriteDetails[UnityEngine.Random.Range(0, this.spriteDetails.Count)].type;
	}

	[SerializeField]
	private List<SpriteDetail> spriteDetails;
}
