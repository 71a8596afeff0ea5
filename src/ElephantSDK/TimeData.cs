using LanroTra.Systems.CoreSDK;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Scripting;
using Encryption = LanroTra.Systems.CoreSDK.Encryption;

namespace ElephantSDK
{
    [System.Serializable]
    public class TimeData
    {
        /// <summary>
        /// Stored as long, so values beyond int's 2,147,483,647 limit fit without overflow.
        /// </summary>
        public long time;    
    }
}
