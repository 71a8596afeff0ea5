/*
 * Unity component that only carries a string ID on its GameObject.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace LanroTra.Fridge.Magnet
{
    public class MagnetDataContainer : MonoBehaviour
    {
        public string ID;
    }
}
