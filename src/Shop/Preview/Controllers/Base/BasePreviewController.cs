/*
 * An abstract base for shop preview controllers. Subclasses must supply initialization, teardown,
 * and Show and Hide coroutines with an optional immediate flag. Visual updates and moving to a
 * transform do nothing unless a subclass overrides them.
 */
using System.Collections;
using UnityEngine;

namespace LanroTra.Shop.Preview.Controllers.Base
{
	public abstract class BasePreviewController : MonoBehaviour, IPreviewController
	{
		/// <summary>
		/// True while the preview is shown.
		/// </summary>
		protected bool isShow;

		public bool IsShown => isShow;

		public abstract void Initialize();
		public abstract void DeInitialize();

		public abstract IEnumerator Show(bool isImmediate = false);

		public abstract IEnumerator Hide(bool isImmediate = false);

		public virtual void UpdateVisual() { }

		protected void SetActiveness(bool isActive)
		{

		}

		public virtual IEnumerator MoveTo(Transform targetTransform, bool isImmediate = false)
		{
			yield break;
		}
	}
}
