/*
 * Abstract MonoBehaviour for cursor controllers, leaving Initialize, DeInitialize and SetActive to
 * subclasses.
 */
using UnityEngine;

namespace LanroTra.UI.Cursors.Base
{
    public abstract class BaseCursorController : MonoBehaviour
    {
        #region Functions

        #region Public Functions

        public abstract void Initialize();

        public abstract void DeInitialize();

        public abstract void SetActive(bool activate);

        #endregion

        #endregion
    }
}
