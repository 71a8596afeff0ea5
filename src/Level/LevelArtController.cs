/*
 * Component holding serialized references for a normal background object and two background
 * positions, plus an unserialized background field.
 */
using UnityEngine;

namespace LanroTra.Level
{
    public class LevelArtController : MonoBehaviour
    {
        [SerializeField]
        private GameObject normalBackground;
        [SerializeField]
        private Vector3 normalBackgroundPos;
        [SerializeField]
        private Vector3 cartoonBackgroundPos;
        private GameObject background;

    }
}
