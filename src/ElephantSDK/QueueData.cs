using System.Collections.Generic;
using LanroTra.Systems.CoreSDK;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Scripting;
using Encryption = LanroTra.Systems.CoreSDK.Encryption;

namespace ElephantSDK
{
    /// <summary>
    /// Unity serializes public fields by name, so renaming queue loses any data already stored
    /// under that name.
    /// </summary>
    [System.Serializable]
    public class QueueData
    {
        public List<ElephantRequest> queue;
    }
}
