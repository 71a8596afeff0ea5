/*
 * Abstract on-screen cursor that holds a normal sprite and a click sprite set in the inspector;
 * subclasses implement setup, teardown, placement, activation, and SetState, which receives
 * whether a touch is down.
 */
using UnityEngine;

namespace LanroTra.UI.Cursors.Base
{
    public abstract class BaseCursor : MonoBehaviour
    {
        #region Serializable Fields

        [SerializeField] protected Sprite normalState;
        [SerializeField] protected Sprite clickState;

        #endregion

        #region Functions

        #region Public Functions

        public abstract void Initialize();

        public abstract void DeInitialize();
        
        public abstract void SetPosition(Vector3 position);
        public abstract void SetState(bool isTouchDown);
        public abstract void SetActivation(bool activate);
        #endregion

        #endregion
    }
}
