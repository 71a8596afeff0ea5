/*
 * Serializable holder of two string lists named keys and values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElephantSDK
{
    [System.Serializable]
    internal class RemoteParameters
    { 
        public List<string> keys;
        public List<string> values;
    }
}
