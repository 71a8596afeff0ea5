/*
 * Creates one box for each BoxData, in list order, and returns them; an empty list spawns nothing
 * and returns an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Level
{
    /// <summary>
    /// Places a level's boxes.
    /// </summary>
    public static class BoxGenerator
    {
        public static List<GameObject> GenerateLevelBox(List<BoxData> boxDatas, Transform parent)
        {
            var boxes = new List<GameObject>();

            foreach (BoxData boxData in boxDatas)
            {
                GameObject box = Object.Instantiate(boxData.Prefab, boxData.TransformData.position, boxData.TransformData.rotation, parent);
                // Instantiate takes no scale, so the stored scale is set afterwards; as a local
                // scale it combines with the parent's scale.
                box.transform.localScale = boxData.TransformData.localScale;
                boxes.Add(box);
            }

            return boxes;
        }
    }
}
