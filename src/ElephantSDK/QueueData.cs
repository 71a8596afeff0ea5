/*
 * Serializable wrapper that holds a list of ElephantRequest entries as one object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElephantSDK
{
    [System.Serializable]
    public class QueueData
    {
        public List<ElephantRequest> queue;
    }
}
