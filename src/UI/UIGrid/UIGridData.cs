/*
 * Inspector-editable pairing of a UI position with a grid object.
 */
using System;
using UnityEngine;

namespace LanroTra.UI.UIGrid
{
    [Serializable]
    public class UIGridData
    {
        #region Serializable Fields
        public Vector2 UIPosition;
        public UIGridObject GridObject;
        #endregion
    }
}
