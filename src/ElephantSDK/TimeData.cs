/*
 * Serializable wrapper that holds a single long time value.
 */
using UnityEngine;

namespace ElephantSDK
{
    [System.Serializable]
    public class TimeData
    {
        public long time;    
    }
}
