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
        public List<string> ids;
    }
}
