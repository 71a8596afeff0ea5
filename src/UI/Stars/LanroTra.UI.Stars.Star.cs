/*
 * Forwards star completion and reset to an IStarAnimationHandler on the same GameObject. It tracks
 * whether the star is open, so a reset only runs after a completion.
 */
using UnityEngine;

namespace LanroTra.UI.Stars
{
	public class Star : MonoBehaviour
	{
		/// <summary>
		/// Once found, the handler is cached. While there is none, it is searched for again on each
		/// access, and every caller below copes with null.
		/// </summary>
		private IStarAnimationHandler starAnimationHandler
		{
			get
			{
				if (this._starAnimationHandler == null)
				{
					this._starAnimationHandler = base.GetComponent<IStarAnimationHandler>();
				}
				return this._starAnimationHandler;
			}
		}

		public void PlayCompletedAnimation()
		{
			// The star counts as opened even when no handler exists.
			this.isOpened = true;
			if (this.starAnimationHandler != null)
			{
				this.starAnimationHandler.PlayCompletedAnimation();
			}
			if (this.isVibrateEnabled && this.starAnimationHandler != null)
			{
				this.starAnimationHandler.Vibrate();
			}
		}

		public void ResetUI()
		{
			if (!this.isOpened)
			{
				return;
			}
			this.isOpened = false;
			if (this.starAnimationHandler == null)
			{
				return;
			}
			this.starAnimationHandler.ResetUI();
		}

		[SerializeField]
		private bool isVibrateEnabled;

		private IStarAnimationHandler _starAnimationHandler;

		private bool isOpened;
	}
}
