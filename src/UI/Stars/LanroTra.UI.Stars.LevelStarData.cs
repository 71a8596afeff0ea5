/*
 * Holds three per-level star ratios that are set in the inspector and exposed only through
 * read-only properties. The class is serializable, so it can be stored inside other serialized
 * data.
 */
using System;
using UnityEngine;

namespace LanroTra.UI.Stars
{
	[Serializable]
	public class LevelStarData
	{
		public float FirstStarGridRatio
		{
			get
			{
				return this.firstStarGridRatio;
			}
		}

		public float SecondStarGridRatio
		{
			get
			{
				return this.secondStarGridRatio;
			}
		}

		public float ThirdStarGridRatio
		{
			get
			{
				return this.thirdStarGridRatio;
			}
		}

		[SerializeField]
		private float firstStarGridRatio;

		[SerializeField]
		private float secondStarGridRatio;

		[SerializeField]
		private float thirdStarGridRatio;
	}
}
