/*
 * Marks a page-indicator dot as current or not: it swaps the sprite and tweens the scale to
 * targetScale when selected, and back to one when deselected.
 */
using DG.Tweening;
using UnityEngine;

namespace LanroTra.UI.Shop;

public class ScrollDot : MonoBehaviour
{
	[SerializeField]
	private UnityEngine.UI.Image dotImage;

	[SerializeField]
	private Sprite selectedSprite;
	
	[SerializeField]
	private Sprite unselectedSprite;

	[SerializeField] 
	private Vector3 targetScale;

	[SerializeField] 
	private float time;

	public void Select()
	{
		dotImage.sprite = selectedSprite;
		// Killing running tweens first keeps an earlier scale tween from fighting this one when
		// Select and Deselect follow quickly.
		transform.DOKill();
		transform.DOScale(targetScale, time);
	}

	public void Deselect()
	{
		dotImage.sprite = unselectedSprite;
		transform.DOKill();
		transform.DOScale(Vector3.one, time);
	}
}
