/*
 * Pairs a sprite with a prefab for each zoning entry. A ScriptableObject asset, created from the
 * Zoning/DataList menu, holds the list of entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Zoning
{
    [System.Serializable]
    public class ZoningData
    {
        public Sprite sprite;
        public GameObject prefab;
    }
    
    [CreateAssetMenu(fileName = "ZoningDataList", menuName = "Zoning/DataList")]
    public class ZoningDataList : ScriptableObject
    {
        public List<ZoningData> zoningDatas;
    }
}
