/*
 * Contract for a shop preview controller. Initialize and DeInitialize run synchronously, while
 * MoveTo, Show and Hide are coroutines that can each be told to finish immediately.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Shop.Preview.Controllers.Base
{
    public interface IPreviewController
    {
        public void Initialize();
        public void DeInitialize();
        public IEnumerator MoveTo(Transform targetTransform, bool isImmediate = false);
        public IEnumerator Show(bool isImmediate = false);
        public IEnumerator Hide(bool isImmediate = false);
        public void UpdateVisual();
    }
}
