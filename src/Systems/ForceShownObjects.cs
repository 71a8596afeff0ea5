using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems
{
    /// <summary>
    /// Unity serialization cannot take a bare list as a root object, so the ids are wrapped in a
    /// class.
    /// </summary>
    [Serializable]
    public class ForceShownObjects
    {
        /// <summary>
        /// The save key the list is kept under.
        /// </summary>
        public const string saveName = "ForceShownObjects";

        public List<string> ids = new List<string>();
    }
}
